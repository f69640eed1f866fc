/*
 * Exercises NorthwindDomainContext against the running service. The tests cover each query and
 * what it merges into the context's sets, the limits on the Categories set, and submits that
 * insert, update and delete rows. Each test runs inside OnDispatcher and calls Pump after starting
 * operations, so their results are applied before the asserts. Each submit test then loads a fresh
 * context to prove what the service kept, rather than what the client tracked.
 */
using System;
using System.Linq;
using SilverlightApplication6.Web;
using Xunit;

namespace SilverlightApplication6.Tests
{
    public class DomainContextTests : WithService
    {
        [Fact]
        public void QueriesLoadTheServiceRows() => OnDispatcher(() =>
        {
            var context = new NorthwindDomainContext();
            context.Load(context.GetCategoriesQuery());
            context.Load(context.GetEmployeesQuery());
            context.Load(context.GetProductsQuery());
            context.Load(context.GetSuppliersQuery());
            // The service matches with Contains, which is ordinal and case-sensitive. No OrderBy
            // is composed, so the expected order is the order of the service's rows.
            var byName = context.Load(context.GetProductsByProductNameQuery("Ch"));
            Pump();

            Assert.Equal(4, context.Categories.Count());
            Assert.Equal(6, context.Employees.Count());
            Assert.Equal(11, context.Products.Count());
            Assert.Equal(5, context.Suppliers.Count());
            Assert.Equal(new[] { "Chai", "Chang", "Chef Anton's Cajun Seasoning", "Chef Anton's Gumbo Mix", "Chartreuse verte" },
                byName.Entities.Select(p => p.ProductName));
            // Merge returns the instance already tracked under a row's identity. The by-name
            // results are therefore the same objects that the plain Products load holds, whichever
            // of the two loads completed first.
            Assert.All(byName.Entities, p => Assert.Contains(p, context.Products));
            Assert.Equal("Exotic Liquids", context.Products.First().Supplier.CompanyName);

            Category beverages = context.Categories.First();
            // Both calls throw because the Categories set is created without the Edit and Add
            // operations; Require rejects them before anything changes.
            Assert.Throws<InvalidOperationException>(() => beverages.CategoryName = "Drinks");
            Assert.Throws<InvalidOperationException>(() => context.Categories.Add(new Category { CategoryID = 9, CategoryName = "Produce" }));
        });

        [Fact]
        public void SubmittedChangesAreKeptByTheService() => OnDispatcher(() =>
        {
            var context = new NorthwindDomainContext();
            context.Load(context.GetProductsQuery());
            Pump();
            // One update, one delete and one insert go in a single submit, so the change set
            // carries all three kinds of entry.
            context.Products.Single(p => p.ProductID == 2).UnitPrice = 21m;
            context.Products.Remove(context.Products.Single(p => p.ProductID == 3));
            context.Products.Add(new Product { ProductID = 77, ProductName = "Original Frankfurter grüne Soße", UnitPrice = 13m });
            var submit = context.SubmitChanges();
            Pump();
            Assert.False(submit.HasError);

            var fresh = new NorthwindDomainContext();
            fresh.Load(fresh.GetProductsQuery());
            Pump();
            Assert.Equal(21m, fresh.Products.Single(p => p.ProductID == 2).UnitPrice);
            Assert.DoesNotContain(fresh.Products, p => p.ProductID == 3);
            Assert.Equal("Original Frankfurter grüne Soße", fresh.Products.Single(p => p.ProductID == 77).ProductName);
        });

        [Fact]
        public void ASubmitWhoseRowIsGoneFailsWithTheServiceMessage() => OnDispatcher(() =>
        {
            var first = new NorthwindDomainContext();
            var second = new NorthwindDomainContext();
            first.Load(first.GetProductsQuery());
            second.Load(second.GetProductsQuery());
            Pump();
            // The first context deletes product 4 at the service, so the second context's tracked
            // copy of it becomes stale.
            first.Products.Remove(first.Products.Single(p => p.ProductID == 4));
            first.SubmitChanges();
            Pump();

            // The second submit holds updates to products 4 and 1. The service checks every
            // non-insert key before applying any entry, so the whole submit fails and product 1
            // keeps its price of 18.
            second.Products.Single(p => p.ProductID == 4).UnitPrice = 30m;
            second.Products.Single(p => p.ProductID == 1).UnitPrice = 20m;
            var submit = second.SubmitChanges();
            // Marking the error as handled in Completed keeps Complete from rethrowing it on the
            // dispatcher.
            submit.Completed += (sender, e) => submit.MarkErrorAsHandled();
            Pump();

            Assert.Equal("Product 4 was not found.", submit.Error.Message);
            var fresh = new NorthwindDomainContext();
            fresh.Load(fresh.GetProductsQuery());
            Pump();
            Assert.Equal(18m, fresh.Products.Single(p => p.ProductID == 1).UnitPrice);
        });
    }
}
