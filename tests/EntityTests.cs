/*
 * Checks that entity setters throw ValidationException on values that break the rules and keep
 * their old value. It also checks that each reference, its foreign key and the matching collection
 * stay consistent whichever side is changed, and that WebContext.Current points at a newly built
 * context.
 */
using System.ComponentModel.DataAnnotations;
using SilverlightApplication6.Web;
using Xunit;

namespace SilverlightApplication6.Tests
{
    public class EntityTests
    {
        [Fact]
        public void SettersRefuseValuesThatBreakTheRules()
        {
            var product = new Product { ProductName = "Chang", UnitPrice = 19m, UnitsInStock = 18 };

            Assert.Throws<ValidationException>(() => product.ProductName = null);
            // "Chai" has four characters and is refused, while the five-character "Chang" set
            // above is accepted, so five is an allowed length.
            Assert.Equal("Length must be between 5 and 32 characters", Assert.Throws<ValidationException>(() => product.ProductName = "Chai").Message);
            Assert.Throws<ValidationException>(() => product.UnitPrice = 1001m);
            // 17 is refused and the earlier 18 was accepted.
            Assert.Equal("Must be even", Assert.Throws<ValidationException>(() => product.UnitsInStock = 17).Message);
            // The earlier throws left every property as first set, so a refused value never
            // overwrites the stored one.
            Assert.Equal(("Chang", 19m, (short?)18), (product.ProductName, product.UnitPrice, product.UnitsInStock));

            Assert.Throws<ValidationException>(() => new Category().CategoryName = "");
            Assert.Throws<ValidationException>(() => new Supplier().CompanyName = new string('x', 41));
            Assert.Throws<ValidationException>(() => new Employee().Extension = "12345");
        }

        [Fact]
        public void ProductAndCategoryStayInStep()
        {
            var beverages = new Category { CategoryID = 1, CategoryName = "Beverages" };
            var chang = new Product { ProductName = "Chang" };

            chang.Category = beverages;
            Assert.Equal(1, chang.CategoryID);
            Assert.Contains(chang, beverages.Products);

            // Clearing the reference also clears the key and removes the product from the old
            // category's collection.
            chang.Category = null;
            Assert.Null(chang.CategoryID);
            Assert.Empty(beverages.Products);

            var chai = new Product();
            // Adding from the collection side fills in both the reference and the key.
            beverages.Products.Add(chai);
            Assert.Same(beverages, chai.Category);
            Assert.Equal(1, chai.CategoryID);
        }

        [Fact]
        public void EmployeeAndManagerStayInStep()
        {
            var fuller = new Employee { EmployeeID = 2 };
            var davolio = new Employee { EmployeeID = 1 };

            davolio.Employee1 = fuller;
            Assert.Equal(2, davolio.ReportsTo);
            Assert.Contains(davolio, fuller.Employees1);

            // Removing from the manager's collection clears both ReportsTo and Employee1 on the
            // subordinate.
            fuller.Employees1.Remove(davolio);
            Assert.Null(davolio.ReportsTo);
            Assert.Null(davolio.Employee1);
            Assert.Empty(fuller.Employees1);
        }

        [Fact]
        public void CurrentIsTheWebContextCreated()
        {
            var context = new WebContext();
            Assert.Same(context, WebContext.Current);
        }
    }
}
