/*
 * Defines the client-side Product entity that a DomainContext loads, tracks and submits as a data
 * contract. Every scalar setter follows one sequence: skip an unchanged value, raise the changing
 * notification, validate against the property's attributes, store the field, then raise the
 * changed notification. Category and Supplier are references held in lazily created EntityRef
 * objects. Their setters keep the CategoryID and SupplierID foreign keys, and the other side's
 * Products collection, in step with the reference. GetIdentity exposes ProductID as the key.
 */
namespace SilverlightApplication6.Web
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices;
    using System.ServiceModel.DomainServices.Client;
    using System.Xml.Serialization;


    /// <summary>
    /// 'Product' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/SilverlightApplication6.Web")]
    public sealed class Product : Entity
    {

        /// <summary>
        /// Holds the Category reference. It stays null until the Category getter first runs, which
        /// creates it with FilterCategory as its match test.
        /// </summary>
        private EntityRef<Category> _category;

        private Nullable<int> _categoryID;

        private bool _discontinued;

        /// <summary>
        /// Key value. GetIdentity returns it, so it is what distinguishes one Product from another
        /// in the entity container.
        /// </summary>
        private int _productID;

        private string _productName;

        private string _quantityPerUnit;

        private Nullable<short> _reorderLevel;

        /// <summary>
        /// Holds the Supplier reference. It is created on the first read of Supplier, with
        /// FilterSupplier as its match test.
        /// </summary>
        private EntityRef<Supplier> _supplier;

        /// <summary>
        /// Foreign key compared against the supplier's SupplierID by FilterSupplier and by
        /// Supplier.FilterProducts. A null value matches no supplier.
        /// </summary>
        private Nullable<int> _supplierID;

        private Nullable<decimal> _unitPrice;

        private Nullable<short> _unitsInStock;

        private Nullable<short> _unitsOnOrder;
        /// <summary>
        /// Initializes a new instance of the <see cref="Product"/> class.
        /// </summary>
        public Product()
        {
        }

        /// <summary>
        /// Gets or sets the 'Category' value.
        /// </summary>
        [Association("Category_Product", "CategoryID", "CategoryID", IsForeignKey=true)]
        [XmlIgnore()]
        public Category Category
        {
            get
            {
                // Lazy creation means a Product that never touches Category allocates no
                // EntityRef. The setter relies on this getter to create it.
                if ((this._category == null))
                {
                    this._category = new EntityRef<Category>(this, "Category", this.FilterCategory);
                }
                return this._category.Entity;
            }
            set
            {
                // Reading through the getter rather than the field guarantees _category exists
                // before the lines below write _category.Entity.
                Category current = this.Category;
                if ((current != value))
                {
                    // Validation runs before any state changes, so the old category is still
                    // attached at this point.
                    this.ValidateProperty("Category", value);
                    if ((current != null))
                    {
                        // The reference is cleared before the old category's collection is
                        // updated. Any callback from that collection that reads Category therefore
                        // already sees null.
                        this._category.Entity = null;
                        current.Products.Remove(this);
                    }
                    if ((value != null))
                    {
                        // The key is copied before the reference is set, so the new entity matches
                        // FilterCategory. For example, assigning a Category whose CategoryID is 3
                        // sets CategoryID to 3.
                        this.CategoryID = value.CategoryID;
                    }
                    else
                    {
                        // Assigning null clears the foreign key to null rather than to zero.
                        this.CategoryID = default(Nullable<int>);
                    }
                    this._category.Entity = value;
                    if ((value != null))
                    {
                        // Adds this product to the new category's Products so both sides of the
                        // association agree.
                        value.Products.Add(this);
                    }
                    // Uses RaisePropertyChanged, not the data-member events, because Category is
                    // not a data member. The change is tracked through CategoryID.
                    this.RaisePropertyChanged("Category");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'CategoryID' value.
        /// </summary>
        [RoundtripOriginal()]
        [DataMember()]
        public Nullable<int> CategoryID
        {
            get
            {
                return this._categoryID;
            }
            set
            {
                // This is a lifted nullable comparison: null to null is equal and skipped, while
                // null to 0 counts as a change.
                if ((this._categoryID != value))
                {
                    // The changing and changed notifications bracket the assignment: handlers of
                    // the first see the old value, handlers of the second see the new one.
                    this.RaiseDataMemberChanging("CategoryID");
                    this.ValidateProperty("CategoryID", value);
                    this._categoryID = value;
                    this.RaiseDataMemberChanged("CategoryID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Discontinued' value.
        /// </summary>
        [DataMember()]
        public bool Discontinued
        {
            get
            {
                return this._discontinued;
            }
            set
            {
                if ((this._discontinued != value))
                {
                    this.RaiseDataMemberChanging("Discontinued");
                    this.ValidateProperty("Discontinued", value);
                    this._discontinued = value;
                    this.RaiseDataMemberChanged("Discontinued");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'ProductID' value.
        /// </summary>
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public int ProductID
        {
            get
            {
                return this._productID;
            }
            set
            {
                if ((this._productID != value))
                {
                    this.RaiseDataMemberChanging("ProductID");
                    this.ValidateProperty("ProductID", value);
                    this._productID = value;
                    this.RaiseDataMemberChanged("ProductID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'ProductName' value.
        /// </summary>
        [Required()]
        [StringLength(32, ErrorMessage="Length must be between 5 and 32 characters", MinimumLength=5)]
        [DataMember()]
        public string ProductName
        {
            get
            {
                return this._productName;
            }
            set
            {
                if ((this._productName != value))
                {
                    this.RaiseDataMemberChanging("ProductName");
                    // Checks Required and StringLength. For example, "Chai" (4 characters) is
                    // below the 5 minimum, "Chang" (5) passes, and null fails Required.
                    this.ValidateProperty("ProductName", value);
                    this._productName = value;
                    this.RaiseDataMemberChanged("ProductName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'QuantityPerUnit' value.
        /// </summary>
        [StringLength(20)]
        [DataMember()]
        public string QuantityPerUnit
        {
            get
            {
                return this._quantityPerUnit;
            }
            set
            {
                if ((this._quantityPerUnit != value))
                {
                    this.RaiseDataMemberChanging("QuantityPerUnit");
                    this.ValidateProperty("QuantityPerUnit", value);
                    this._quantityPerUnit = value;
                    this.RaiseDataMemberChanged("QuantityPerUnit");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'ReorderLevel' value.
        /// </summary>
        [DataMember()]
        public Nullable<short> ReorderLevel
        {
            get
            {
                return this._reorderLevel;
            }
            set
            {
                if ((this._reorderLevel != value))
                {
                    this.RaiseDataMemberChanging("ReorderLevel");
                    this.ValidateProperty("ReorderLevel", value);
                    this._reorderLevel = value;
                    this.RaiseDataMemberChanged("ReorderLevel");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Supplier' value.
        /// </summary>
        [Association("Supplier_Product", "SupplierID", "SupplierID", IsForeignKey=true)]
        [XmlIgnore()]
        public Supplier Supplier
        {
            get
            {
                // Created lazily, as for Category, with FilterSupplier as the match test.
                if ((this._supplier == null))
                {
                    this._supplier = new EntityRef<Supplier>(this, "Supplier", this.FilterSupplier);
                }
                return this._supplier.Entity;
            }
            set
            {
                // Read through the getter so _supplier is non-null before _supplier.Entity is
                // written below.
                Supplier current = this.Supplier;
                if ((current != value))
                {
                    this.ValidateProperty("Supplier", value);
                    if ((current != null))
                    {
                        // Clearing the reference first stops recursion. current.Products.Remove
                        // invokes Supplier.DetachProducts, which sets Supplier to null; that inner
                        // call sees current already null, equal to value, and does nothing.
                        this._supplier.Entity = null;
                        current.Products.Remove(this);
                    }
                    if ((value != null))
                    {
                        // Copy the key before setting the reference so FilterSupplier matches.
                        // Assigning a supplier with SupplierID 7 sets SupplierID to 7; assigning
                        // null sets it to null.
                        this.SupplierID = value.SupplierID;
                    }
                    else
                    {
                        this.SupplierID = default(Nullable<int>);
                    }
                    this._supplier.Entity = value;
                    if ((value != null))
                    {
                        // value.Products.Add invokes Supplier.AttachProducts, which assigns
                        // Supplier = this again. Because the reference already holds value, that
                        // inner call is a no-op.
                        value.Products.Add(this);
                    }
                    this.RaisePropertyChanged("Supplier");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'SupplierID' value.
        /// </summary>
        [RoundtripOriginal()]
        [DataMember()]
        public Nullable<int> SupplierID
        {
            get
            {
                return this._supplierID;
            }
            set
            {
                if ((this._supplierID != value))
                {
                    this.RaiseDataMemberChanging("SupplierID");
                    this.ValidateProperty("SupplierID", value);
                    this._supplierID = value;
                    this.RaiseDataMemberChanged("SupplierID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'UnitPrice' value.
        /// </summary>
        [Display(Name="Prijs")]
        [Range(0, 1000)]
        [DataMember()]
        public Nullable<decimal> UnitPrice
        {
            get
            {
                return this._unitPrice;
            }
            set
            {
                if ((this._unitPrice != value))
                {
                    this.RaiseDataMemberChanging("UnitPrice");
                    // Range(0, 1000) is inclusive: 0 and 1000 pass, while 1000.01 and -1 fail.
                    // Null is not range-checked.
                    this.ValidateProperty("UnitPrice", value);
                    this._unitPrice = value;
                    this.RaiseDataMemberChanged("UnitPrice");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'UnitsInStock' value.
        /// </summary>
        [CustomValidation(typeof(MyValidator), "IsEven")]
        [DataMember()]
        public Nullable<short> UnitsInStock
        {
            get
            {
                return this._unitsInStock;
            }
            set
            {
                if ((this._unitsInStock != value))
                {
                    this.RaiseDataMemberChanging("UnitsInStock");
                    // Validated by the method named in the CustomValidation attribute on this
                    // property.
                    this.ValidateProperty("UnitsInStock", value);
                    this._unitsInStock = value;
                    this.RaiseDataMemberChanged("UnitsInStock");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'UnitsOnOrder' value.
        /// </summary>
        [DataMember()]
        public Nullable<short> UnitsOnOrder
        {
            get
            {
                return this._unitsOnOrder;
            }
            set
            {
                if ((this._unitsOnOrder != value))
                {
                    this.RaiseDataMemberChanging("UnitsOnOrder");
                    this.ValidateProperty("UnitsOnOrder", value);
                    this._unitsOnOrder = value;
                    this.RaiseDataMemberChanged("UnitsOnOrder");
                }
            }
        }

        /// <summary>
        /// Filter used by the 'Category' EntityRef to determine if the 'Category' value should be changed.
        /// </summary>
        private bool FilterCategory(Category entity)
        {
            // Compares against this product's current CategoryID, so the match follows whatever
            // key the product holds at the time of the call.
            return (entity.CategoryID == this.CategoryID);
        }

        /// <summary>
        /// Filter used by the 'Supplier' EntityRef to determine if the 'Supplier' value should be changed.
        /// </summary>
        private bool FilterSupplier(Supplier entity)
        {
            // Compares an int? with the supplier's int. A product with SupplierID 7 matches
            // supplier 7, and a null SupplierID matches no supplier.
            return (entity.SupplierID == this.SupplierID);
        }

        /// <summary>
        /// Gets the identity of this Product instance.
        /// </summary>
        public override object GetIdentity()
        {
            // Returns the key boxed as an object. Because it reads the field, changing ProductID
            // changes the identity.
            return this._productID;
        }
    }
}
