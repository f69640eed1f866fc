/*
 * Defines the client-side Supplier entity, the one side of its association with Product. Its
 * scalar setters follow the same sequence as Product's: skip unchanged values, raise the changing
 * notification, validate against the property's attributes, store, then raise the changed
 * notification. The Products collection is created on first read and wired to three private
 * callbacks. FilterProducts picks products whose SupplierID equals this supplier's. AttachProducts
 * and DetachProducts forward adds and removes to Product.Supplier, whose setter maintains the
 * foreign key and the back reference. GetIdentity exposes SupplierID as the key.
 */
namespace SilverlightApplication6.Web
{
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices;
    using System.ServiceModel.DomainServices.Client;
    using System.Xml.Serialization;


    /// <summary>
    /// 'Supplier' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/SilverlightApplication6.Web")]
    public sealed class Supplier : Entity
    {

        private string _address;

        private string _city;

        private string _companyName;

        private string _contactName;

        private string _contactTitle;

        private string _country;

        private string _fax;

        private string _homePage;

        private string _phone;

        private string _postalCode;

        /// <summary>
        /// Backing collection for Products, null until the Products getter first runs.
        /// </summary>
        private EntityCollection<Product> _products;

        private string _region;

        /// <summary>
        /// Key, matched against Product.SupplierID by FilterProducts and returned by GetIdentity.
        /// </summary>
        private int _supplierID;
        /// <summary>
        /// Initializes a new instance of the <see cref="Supplier"/> class.
        /// </summary>
        public Supplier()
        {
        }

        /// <summary>
        /// Gets or sets the 'Address' value.
        /// </summary>
        [StringLength(60)]
        [DataMember()]
        public string Address
        {
            get
            {
                return this._address;
            }
            set
            {
                // Equal strings skip everything below. Otherwise the changing notification is
                // raised before validation and the changed notification after the field is
                // written, the order every setter in this class uses.
                if ((this._address != value))
                {
                    this.RaiseDataMemberChanging("Address");
                    // StringLength(60) sets a maximum only: 60 characters pass, 61 fail, and null
                    // or empty values pass.
                    this.ValidateProperty("Address", value);
                    this._address = value;
                    this.RaiseDataMemberChanged("Address");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'City' value.
        /// </summary>
        [StringLength(15)]
        [DataMember()]
        public string City
        {
            get
            {
                return this._city;
            }
            set
            {
                if ((this._city != value))
                {
                    this.RaiseDataMemberChanging("City");
                    // A 16-character city exceeds the limit of 15. Null passes because City is not
                    // Required.
                    this.ValidateProperty("City", value);
                    this._city = value;
                    this.RaiseDataMemberChanged("City");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'CompanyName' value.
        /// </summary>
        [Required()]
        [StringLength(40)]
        [DataMember()]
        public string CompanyName
        {
            get
            {
                return this._companyName;
            }
            set
            {
                if ((this._companyName != value))
                {
                    this.RaiseDataMemberChanging("CompanyName");
                    // Required rejects null and, by default, empty or whitespace-only strings.
                    // StringLength caps the name at 40 characters.
                    this.ValidateProperty("CompanyName", value);
                    this._companyName = value;
                    this.RaiseDataMemberChanged("CompanyName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'ContactName' value.
        /// </summary>
        [StringLength(30)]
        [DataMember()]
        public string ContactName
        {
            get
            {
                return this._contactName;
            }
            set
            {
                if ((this._contactName != value))
                {
                    this.RaiseDataMemberChanging("ContactName");
                    this.ValidateProperty("ContactName", value);
                    this._contactName = value;
                    this.RaiseDataMemberChanged("ContactName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'ContactTitle' value.
        /// </summary>
        [StringLength(30)]
        [DataMember()]
        public string ContactTitle
        {
            get
            {
                return this._contactTitle;
            }
            set
            {
                if ((this._contactTitle != value))
                {
                    this.RaiseDataMemberChanging("ContactTitle");
                    // ContactTitle and ContactName both allow up to 30 characters.
                    this.ValidateProperty("ContactTitle", value);
                    this._contactTitle = value;
                    this.RaiseDataMemberChanged("ContactTitle");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Country' value.
        /// </summary>
        [StringLength(15)]
        [DataMember()]
        public string Country
        {
            get
            {
                return this._country;
            }
            set
            {
                if ((this._country != value))
                {
                    this.RaiseDataMemberChanging("Country");
                    // Country, City and Region share the 15-character limit.
                    this.ValidateProperty("Country", value);
                    this._country = value;
                    this.RaiseDataMemberChanged("Country");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Fax' value.
        /// </summary>
        [StringLength(24)]
        [DataMember()]
        public string Fax
        {
            get
            {
                return this._fax;
            }
            set
            {
                if ((this._fax != value))
                {
                    this.RaiseDataMemberChanging("Fax");
                    // Fax and Phone share the same 24-character limit.
                    this.ValidateProperty("Fax", value);
                    this._fax = value;
                    this.RaiseDataMemberChanged("Fax");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'HomePage' value.
        /// </summary>
        [DataMember()]
        public string HomePage
        {
            get
            {
                return this._homePage;
            }
            set
            {
                if ((this._homePage != value))
                {
                    this.RaiseDataMemberChanging("HomePage");
                    // No validation attribute is declared on HomePage, so any string, including
                    // null, is accepted.
                    this.ValidateProperty("HomePage", value);
                    this._homePage = value;
                    this.RaiseDataMemberChanged("HomePage");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Phone' value.
        /// </summary>
        [StringLength(24)]
        [DataMember()]
        public string Phone
        {
            get
            {
                return this._phone;
            }
            set
            {
                if ((this._phone != value))
                {
                    this.RaiseDataMemberChanging("Phone");
                    this.ValidateProperty("Phone", value);
                    this._phone = value;
                    this.RaiseDataMemberChanged("Phone");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'PostalCode' value.
        /// </summary>
        [StringLength(10)]
        [DataMember()]
        public string PostalCode
        {
            get
            {
                return this._postalCode;
            }
            set
            {
                if ((this._postalCode != value))
                {
                    this.RaiseDataMemberChanging("PostalCode");
                    // Ten characters is the maximum; an 11-character code fails validation.
                    this.ValidateProperty("PostalCode", value);
                    this._postalCode = value;
                    this.RaiseDataMemberChanged("PostalCode");
                }
            }
        }

        /// <summary>
        /// Gets the 'Products' collection.
        /// </summary>
        [Association("Supplier_Product", "SupplierID", "SupplierID")]
        [XmlIgnore()]
        public EntityCollection<Product> Products
        {
            get
            {
                // The collection is built on first access and reused afterwards, so every caller
                // gets the same instance.
                if ((this._products == null))
                {
                    // The three callbacks give the collection its behaviour: FilterProducts
                    // decides membership from keys, AttachProducts runs when a product is added,
                    // and DetachProducts runs when one is removed.
                    this._products = new EntityCollection<Product>(this, "Products", this.FilterProducts, this.AttachProducts, this.DetachProducts);
                }
                return this._products;
            }
        }

        /// <summary>
        /// Gets or sets the 'Region' value.
        /// </summary>
        [StringLength(15)]
        [DataMember()]
        public string Region
        {
            get
            {
                return this._region;
            }
            set
            {
                if ((this._region != value))
                {
                    this.RaiseDataMemberChanging("Region");
                    this.ValidateProperty("Region", value);
                    this._region = value;
                    this.RaiseDataMemberChanged("Region");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'SupplierID' value.
        /// </summary>
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public int SupplierID
        {
            get
            {
                return this._supplierID;
            }
            set
            {
                // Integer comparison, so setting the same SupplierID again raises no
                // notifications.
                if ((this._supplierID != value))
                {
                    this.RaiseDataMemberChanging("SupplierID");
                    // This setter updates only the key; products already in the collection keep
                    // their own SupplierID.
                    this.ValidateProperty("SupplierID", value);
                    this._supplierID = value;
                    this.RaiseDataMemberChanged("SupplierID");
                }
            }
        }

        /// <summary>
        /// Attaches the specified 'Product' entity to this instance.
        /// </summary>
        /// <param name="entity">The 'Product' entity.</param>
        private void AttachProducts(Product entity)
        {
            // Delegates to Product.Supplier, whose setter copies SupplierID into the product,
            // detaches any previous supplier and adds the product to this.Products. Any nested
            // assignment of the same supplier returns at once because the reference already
            // matches.
            entity.Supplier = this;
        }

        /// <summary>
        /// Detaches the specified 'Product' entity from this instance.
        /// </summary>
        /// <param name="entity">The 'Product' entity.</param>
        private void DetachProducts(Product entity)
        {
            // Delegates to Product.Supplier = null, which clears the product's reference and sets
            // its SupplierID to null. If this collection calls back during that step, the nested
            // setter finds the reference already null and returns.
            entity.Supplier = null;
        }

        /// <summary>
        /// Filter used by the 'Products' collection to determine if a given 'Product' entity should be considered part of the collection.
        /// </summary>
        private bool FilterProducts(Product entity)
        {
            // Product.SupplierID is int? and this key is int. SupplierID 7 on both sides matches,
            // while a product with a null SupplierID is never a member.
            return (entity.SupplierID == this.SupplierID);
        }

        /// <summary>
        /// Gets the identity of this Supplier instance.
        /// </summary>
        public override object GetIdentity()
        {
            // Returns the key boxed as an object. Because it reads the field, changing SupplierID
            // changes the identity.
            return this._supplierID;
        }
    }
}
