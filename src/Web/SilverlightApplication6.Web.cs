/*
 * Defines client-side entity types for a categories-and-employees model, with private fields
 * exposed through properties whose attributes mark keys, validation limits and serialization. Each
 * data-property setter follows one path: an equal value is ignored; otherwise the entity is told a
 * member is about to change, the incoming value is validated against the property's attributes,
 * the field is stored and the change is announced. Navigation properties are built lazily on first
 * read and find related entities with filter methods that compare key and foreign-key values.
 * Employee links to itself: Employee1 and Employees1 are the two ends of one ReportsTo association
 * and keep each other in step.
 */
namespace SilverlightApplication6.Web {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The 'Category' entity class.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/SilverlightApplication6.Web")]
    public sealed class Category : Entity {
        
        #region CategoryID
        
        /// <summary>
        /// Backing store for CategoryID; GetIdentity returns this field directly, so it also serves
        /// as the entity's identity.
        /// </summary>
        private int _categoryID;
        
        /// <summary>
        /// Key marks the identity member, RoundtripOriginal keeps its original value to accompany
        /// updates, and DataMember includes it in serialization.
        /// </summary>
        [RoundtripOriginal()]
        [Key()]
        [DataMember()]
        public int CategoryID {
            get {
                return this._categoryID;
            }
            set {
                // Assigning the current value returns here with no validation and no change
                // events, so a repeated set has no effect.
                if ((this._categoryID != value)) {
                    // Changing is raised before validation and assignment, so the pair brackets
                    // the whole edit.
                    this.RaiseDataMemberChanging("CategoryID");
                    // The incoming value is checked, not the stored one, since the field is still
                    // unchanged at this point.
                    this.ValidateProperty("CategoryID", value);
                    this._categoryID = value;
                    // Raised only after the field holds the new value, so listeners reading
                    // CategoryID see the update.
                    this.RaiseDataMemberChanged("CategoryID");
                }
            }
        }
        #endregion
        
        #region CategoryName
        
        private string _categoryName;
        
        /// <summary>
        /// A 16-character CategoryName exceeds StringLength(15), and Required rejects a null or
        /// empty name.
        /// </summary>
        [StringLength(15)]
        [DataMember()]
        [Required()]
        public string CategoryName {
            get {
                return this._categoryName;
            }
            set {
                // String inequality compares text, so assigning another string instance with the
                // same characters is not treated as a change.
                if ((this._categoryName != value)) {
                    this.RaiseDataMemberChanging("CategoryName");
                    this.ValidateProperty("CategoryName", value);
                    this._categoryName = value;
                    this.RaiseDataMemberChanged("CategoryName");
                }
            }
        }
        #endregion
        
        #region Description
        
        private string _description;
        
        [DataMember()]
        public string Description {
            get {
                return this._description;
            }
            set {
                if ((this._description != value)) {
                    this.RaiseDataMemberChanging("Description");
                    this.ValidateProperty("Description", value);
                    this._description = value;
                    this.RaiseDataMemberChanged("Description");
                }
            }
        }
        #endregion
        
        #region Picture
        
        private byte[] _picture;
        
        [DataMember()]
        public byte[] Picture {
            get {
                return this._picture;
            }
            set {
                // Arrays compare by reference: a new array with identical bytes counts as a
                // change, while editing bytes inside the current array never reaches this setter.
                if ((this._picture != value)) {
                    this.RaiseDataMemberChanging("Picture");
                    this.ValidateProperty("Picture", value);
                    this._picture = value;
                    this.RaiseDataMemberChanged("Picture");
                }
            }
        }
        #endregion
        
        #region Navigation Properties
        
        /// <summary>
        /// Created on first read of Products and then reused for the life of the entity.
        /// </summary>
        private EntityCollection<Product> _products;
        
        /// <summary>
        /// The association pairs this category's CategoryID with each product's CategoryID;
        /// XmlIgnore keeps the collection out of XML serialization.
        /// </summary>
        [Association("Category_Product", "CategoryID", "CategoryID")]
        [XmlIgnore()]
        public EntityCollection<Product> Products {
            get {
                if ((this._products == null)) {
                    // The collection gets this category as owner and three callbacks:
                    // FilterProducts decides membership, while AttachProducts and DetachProducts
                    // run when products are added or removed.
                    this._products = new EntityCollection<Product>(this, "Products", this.FilterProducts, this.AttachProducts, this.DetachProducts);
                }
                return this._products;
            }
        }
        
        private void AttachProducts(Product entity) {
            // Adding a product to Products points the product back at this category, so both ends
            // agree.
            entity.Category = this;
        }
        
        private void DetachProducts(Product entity) {
            // Removing a product clears its Category reference rather than moving it to another
            // category.
            entity.Category = null;
        }
        
        /// <summary>
        /// Example: a category with CategoryID 4 includes a product whose CategoryID is 4 and
        /// excludes one whose CategoryID is 5.
        /// </summary>
        private bool FilterProducts(Product entity) {
            // A product with a null CategoryID never matches, even a category with ID 0.
            return (entity.CategoryID == this.CategoryID);
        }
        #endregion
        
        /// <summary>
        /// Computes a key for this entity.
        /// </summary>
        /// <returns>A value that uniquely identifies this entity instance.</returns>
        public override object GetIdentity() {
            // Returns the boxed key field; two Category instances with CategoryID 3 yield equal
            // identities.
            return this._categoryID;
        }
    }
    
    /// <summary>
    /// The 'Employee' entity class.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/SilverlightApplication6.Web")]
    public sealed class Employee : Entity {
        
        #region Address
        
        /// <summary>
        /// Address and the other optional text fields carry only StringLength, so null is accepted
        /// while longer text is rejected, such as a 61-character Address.
        /// </summary>
        private string _address;
        
        [DataMember()]
        [StringLength(60)]
        public string Address {
            get {
                return this._address;
            }
            set {
                if ((this._address != value)) {
                    this.RaiseDataMemberChanging("Address");
                    this.ValidateProperty("Address", value);
                    this._address = value;
                    this.RaiseDataMemberChanged("Address");
                }
            }
        }
        #endregion
        
        #region BirthDate
        
        /// <summary>
        /// Nullable DateTime compares with lifted operators in the setter: null to null is no
        /// change, null to a date is one.
        /// </summary>
        private System.Nullable<System.DateTime> _birthDate;
        
        [DataMember()]
        public System.Nullable<System.DateTime> BirthDate {
            get {
                return this._birthDate;
            }
            set {
                if ((this._birthDate != value)) {
                    this.RaiseDataMemberChanging("BirthDate");
                    this.ValidateProperty("BirthDate", value);
                    this._birthDate = value;
                    this.RaiseDataMemberChanged("BirthDate");
                }
            }
        }
        #endregion
        
        #region City
        
        private string _city;
        
        [DataMember()]
        [StringLength(15)]
        public string City {
            get {
                return this._city;
            }
            set {
                if ((this._city != value)) {
                    this.RaiseDataMemberChanging("City");
                    this.ValidateProperty("City", value);
                    this._city = value;
                    this.RaiseDataMemberChanged("City");
                }
            }
        }
        #endregion
        
        #region Country
        
        private string _country;
        
        [StringLength(15)]
        [DataMember()]
        public string Country {
            get {
                return this._country;
            }
            set {
                if ((this._country != value)) {
                    this.RaiseDataMemberChanging("Country");
                    this.ValidateProperty("Country", value);
                    this._country = value;
                    this.RaiseDataMemberChanged("Country");
                }
            }
        }
        #endregion
        
        #region EmployeeID
        
        /// <summary>
        /// Employee identity, and the value that other employees' ReportsTo refers to.
        /// </summary>
        private int _employeeID;
        
        [RoundtripOriginal()]
        [Key()]
        [DataMember()]
        public int EmployeeID {
            get {
                return this._employeeID;
            }
            set {
                if ((this._employeeID != value)) {
                    this.RaiseDataMemberChanging("EmployeeID");
                    this.ValidateProperty("EmployeeID", value);
                    this._employeeID = value;
                    this.RaiseDataMemberChanged("EmployeeID");
                }
            }
        }
        #endregion
        
        #region Extension
        
        private string _extension;
        
        [DataMember()]
        [StringLength(4)]
        public string Extension {
            get {
                return this._extension;
            }
            set {
                if ((this._extension != value)) {
                    this.RaiseDataMemberChanging("Extension");
                    this.ValidateProperty("Extension", value);
                    this._extension = value;
                    this.RaiseDataMemberChanged("Extension");
                }
            }
        }
        #endregion
        
        #region FirstName
        
        private string _firstName;
        
        /// <summary>
        /// FirstName needs a non-empty value of at most 10 characters; LastName below allows up to
        /// 20.
        /// </summary>
        [DataMember()]
        [Required()]
        [StringLength(10)]
        public string FirstName {
            get {
                return this._firstName;
            }
            set {
                if ((this._firstName != value)) {
                    this.RaiseDataMemberChanging("FirstName");
                    this.ValidateProperty("FirstName", value);
                    this._firstName = value;
                    this.RaiseDataMemberChanged("FirstName");
                }
            }
        }
        #endregion
        
        #region HireDate
        
        private System.Nullable<System.DateTime> _hireDate;
        
        [DataMember()]
        public System.Nullable<System.DateTime> HireDate {
            get {
                return this._hireDate;
            }
            set {
                if ((this._hireDate != value)) {
                    this.RaiseDataMemberChanging("HireDate");
                    this.ValidateProperty("HireDate", value);
                    this._hireDate = value;
                    this.RaiseDataMemberChanged("HireDate");
                }
            }
        }
        #endregion
        
        #region HomePhone
        
        private string _homePhone;
        
        [StringLength(24)]
        [DataMember()]
        public string HomePhone {
            get {
                return this._homePhone;
            }
            set {
                if ((this._homePhone != value)) {
                    this.RaiseDataMemberChanging("HomePhone");
                    this.ValidateProperty("HomePhone", value);
                    this._homePhone = value;
                    this.RaiseDataMemberChanged("HomePhone");
                }
            }
        }
        #endregion
        
        #region LastName
        
        private string _lastName;
        
        [DataMember()]
        [Required()]
        [StringLength(20)]
        public string LastName {
            get {
                return this._lastName;
            }
            set {
                if ((this._lastName != value)) {
                    this.RaiseDataMemberChanging("LastName");
                    this.ValidateProperty("LastName", value);
                    this._lastName = value;
                    this.RaiseDataMemberChanged("LastName");
                }
            }
        }
        #endregion
        
        #region Notes
        
        private string _notes;
        
        [DataMember()]
        public string Notes {
            get {
                return this._notes;
            }
            set {
                if ((this._notes != value)) {
                    this.RaiseDataMemberChanging("Notes");
                    this.ValidateProperty("Notes", value);
                    this._notes = value;
                    this.RaiseDataMemberChanged("Notes");
                }
            }
        }
        #endregion
        
        #region Photo
        
        private byte[] _photo;
        
        [DataMember()]
        public byte[] Photo {
            get {
                return this._photo;
            }
            set {
                if ((this._photo != value)) {
                    this.RaiseDataMemberChanging("Photo");
                    this.ValidateProperty("Photo", value);
                    this._photo = value;
                    this.RaiseDataMemberChanged("Photo");
                }
            }
        }
        #endregion
        
        #region PhotoPath
        
        private string _photoPath;
        
        [DataMember()]
        [StringLength(255)]
        public string PhotoPath {
            get {
                return this._photoPath;
            }
            set {
                if ((this._photoPath != value)) {
                    this.RaiseDataMemberChanging("PhotoPath");
                    this.ValidateProperty("PhotoPath", value);
                    this._photoPath = value;
                    this.RaiseDataMemberChanged("PhotoPath");
                }
            }
        }
        #endregion
        
        #region PostalCode
        
        private string _postalCode;
        
        [StringLength(10)]
        [DataMember()]
        public string PostalCode {
            get {
                return this._postalCode;
            }
            set {
                if ((this._postalCode != value)) {
                    this.RaiseDataMemberChanging("PostalCode");
                    this.ValidateProperty("PostalCode", value);
                    this._postalCode = value;
                    this.RaiseDataMemberChanged("PostalCode");
                }
            }
        }
        #endregion
        
        #region Region
        
        private string _region;
        
        [StringLength(15)]
        [DataMember()]
        public string Region {
            get {
                return this._region;
            }
            set {
                if ((this._region != value)) {
                    this.RaiseDataMemberChanging("Region");
                    this.ValidateProperty("Region", value);
                    this._region = value;
                    this.RaiseDataMemberChanged("Region");
                }
            }
        }
        #endregion
        
        #region ReportsTo
        
        /// <summary>
        /// Foreign key to the manager's EmployeeID; null means no manager. It is written both
        /// directly and by the Employee1 setter.
        /// </summary>
        private System.Nullable<int> _reportsTo;
        
        /// <summary>
        /// RoundtripOriginal keeps the prior ReportsTo value available when the employee is
        /// updated.
        /// </summary>
        [RoundtripOriginal()]
        [DataMember()]
        public System.Nullable<int> ReportsTo {
            get {
                return this._reportsTo;
            }
            set {
                if ((this._reportsTo != value)) {
                    this.RaiseDataMemberChanging("ReportsTo");
                    this.ValidateProperty("ReportsTo", value);
                    this._reportsTo = value;
                    this.RaiseDataMemberChanged("ReportsTo");
                }
            }
        }
        #endregion
        
        #region Title
        
        private string _title;
        
        [DataMember()]
        [StringLength(30)]
        public string Title {
            get {
                return this._title;
            }
            set {
                if ((this._title != value)) {
                    this.RaiseDataMemberChanging("Title");
                    this.ValidateProperty("Title", value);
                    this._title = value;
                    this.RaiseDataMemberChanged("Title");
                }
            }
        }
        #endregion
        
        #region TitleOfCourtesy
        
        private string _titleOfCourtesy;
        
        [StringLength(25)]
        [DataMember()]
        public string TitleOfCourtesy {
            get {
                return this._titleOfCourtesy;
            }
            set {
                if ((this._titleOfCourtesy != value)) {
                    this.RaiseDataMemberChanging("TitleOfCourtesy");
                    this.ValidateProperty("TitleOfCourtesy", value);
                    this._titleOfCourtesy = value;
                    this.RaiseDataMemberChanged("TitleOfCourtesy");
                }
            }
        }
        #endregion
        
        #region Navigation Properties
        
        /// <summary>
        /// Lazy reference to the employee named by ReportsTo; it is created on the first read of
        /// Employee1, which the Employee1 setter also triggers.
        /// </summary>
        private EntityRef<Employee> _employee1;
        
        /// <summary>
        /// IsForeignKey marks this end as holding the key: ReportsTo here points at EmployeeID on
        /// the other end.
        /// </summary>
        [Association("Employee_Employee", "ReportsTo", "EmployeeID", IsForeignKey=true)]
        [XmlIgnore()]
        public Employee Employee1 {
            get {
                if ((this._employee1 == null)) {
                    // The EntityRef gets this employee as owner and FilterEmployee1 as its match
                    // test; unlike an EntityCollection it takes no attach or detach callbacks.
                    this._employee1 = new EntityRef<Employee>(this, "Employee1", this.FilterEmployee1);
                }
                return this._employee1.Entity;
            }
            set {
                // Reading through the getter, not the field, ensures _employee1 exists before the
                // steps below use it.
                Employee previousValue = this.Employee1;
                // The equality check also ends recursion: the attach and detach callbacks call
                // this setter again, and those nested calls find the value already in place.
                if ((previousValue != value)) {
                    this.ValidateProperty("Employee1", value);
                    if ((previousValue != null)) {
                        // The reference is cleared before Remove because Remove runs
                        // DetachEmployees1 on the old manager, which sets Employee1 to null again;
                        // with the reference already null, that nested call sees no change and
                        // returns.
                        this._employee1.Entity = null;
                        previousValue.Employees1.Remove(this);
                    }
                    if ((value != null)) {
                        // Example: giving employee 7 the manager whose EmployeeID is 2 sets
                        // ReportsTo to 2 through its own setter, with that setter's validation and
                        // change events.
                        this.ReportsTo = value.EmployeeID;
                    }
                    else{
                        // Removing the manager stores null, not 0, so FilterEmployee1 matches no
                        // employee.
                        this.ReportsTo = default(Nullable<int>);
                    }
                    // The reference is set before Add, so the nested call that AttachEmployees1
                    // makes back into this setter finds previousValue equal to value and does
                    // nothing.
                    this._employee1.Entity = value;
                    if ((value != null)) {
                        // Puts this employee into the new manager's Employees1 so the other end of
                        // the association lists it.
                        value.Employees1.Add(this);
                    }
                    // Employee1 is not a data member, so only a property-changed notification is
                    // raised here; the data-member events come from the ReportsTo assignment
                    // above.
                    this.RaisePropertyChanged("Employee1");
                }
            }
        }
        
        private bool FilterEmployee1(Employee entity) {
            // Compares int with int?: ReportsTo 2 matches the employee whose EmployeeID is 2, and
            // a null ReportsTo matches none.
            return (entity.EmployeeID == this.ReportsTo);
        }
        
        /// <summary>
        /// Holds the employees whose ReportsTo equals this EmployeeID; it is built lazily, as
        /// Products is in Category.
        /// </summary>
        private EntityCollection<Employee> _employees1;
        
        /// <summary>
        /// Same association name as Employee1 with the keys swapped, which marks the two properties
        /// as opposite ends of one relationship.
        /// </summary>
        [Association("Employee_Employee", "EmployeeID", "ReportsTo")]
        [XmlIgnore()]
        public EntityCollection<Employee> Employees1 {
            get {
                if ((this._employees1 == null)) {
                    this._employees1 = new EntityCollection<Employee>(this, "Employees1", this.FilterEmployees1, this.AttachEmployees1, this.DetachEmployees1);
                }
                return this._employees1;
            }
        }
        
        private void AttachEmployees1(Employee entity) {
            // Runs the full Employee1 setter on the added employee, which sets its ReportsTo to
            // this EmployeeID and removes it from any previous manager's Employees1.
            entity.Employee1 = this;
        }
        
        private void DetachEmployees1(Employee entity) {
            // Removing an employee from this list sets its manager to null, which also sets its
            // ReportsTo to null.
            entity.Employee1 = null;
        }
        
        private bool FilterEmployees1(Employee entity) {
            // An employee with a null ReportsTo never matches, even against EmployeeID 0.
            return (entity.ReportsTo == this.EmployeeID);
        }
        #endregion
        
        /// <summary>
        /// Computes a key for this entity.
        /// </summary>
        /// <returns>A value that uniquely identifies this entity instance.</returns>
        public override object GetIdentity() {
            // The key field alone identifies an employee; ReportsTo and the other fields play no
            // part.
            return this._employeeID;
        }
    }
}
