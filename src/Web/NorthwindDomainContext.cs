namespace SilverlightApplication6.Web
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using SilverlightApplication6.Web;


    /// <summary>
    /// The 'NorthwindDomainContext' DomainContext.
    /// </summary>
    public sealed class NorthwindDomainContext : DomainContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class.
        /// </summary>
        public NorthwindDomainContext() : 
                this(new WebDomainClient<INorthwindDomainServiceContract>(new System.Uri("SilverlightApplication6-Web-NorthwindDomainService.svc", System.UriKind.Relative)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class with the
        /// specified service URI.
        /// </summary>
        /// <param name="serviceUri">URI of the DomainService.</param>
        public NorthwindDomainContext(System.Uri serviceUri) : 
                this(new WebDomainClient<INorthwindDomainServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NorthwindDomainContext"/> class with the
        /// specified <see cref="DomainClient"/> instance.
        /// </summary>
        /// <param name="domainClient">
        /// The <see cref="DomainClient"/> instance to be used by the <see cref="DomainContext"/>.
        /// Cannot be null.
        /// </param>
        public NorthwindDomainContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }

        /// <summary>
        /// Gets the <see cref="EntitySet{TEntity}"/> of Category entities that can be
        /// loaded and queried using this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<Category> Categories
        {
            get
            {
                // Each call returns the set from the container built in CreateEntityContainer, so
                // all readers share one set per entity type rather than a fresh copy.
                return base.EntityContainer.GetEntitySet<Category>();
            }
        }

        /// <summary>
        /// Gets the <see cref="EntitySet{TEntity}"/> of Employee entities that can be
        /// loaded and queried using this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<Employee> Employees
        {
            get
            {
                return base.EntityContainer.GetEntitySet<Employee>();
            }
        }

        /// <summary>
        /// Gets the <see cref="EntitySet{TEntity}"/> of Product entities that can be
        /// loaded and queried using this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<Product> Products
        {
            get
            {
                return base.EntityContainer.GetEntitySet<Product>();
            }
        }

        /// <summary>
        /// Gets the <see cref="EntitySet{TEntity}"/> of Supplier entities that can be
        /// loaded and queried using this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<Supplier> Suppliers
        {
            get
            {
                return base.EntityContainer.GetEntitySet<Supplier>();
            }
        }

        /// <summary>
        /// Creates a new <see cref="EntityQuery{TEntity}"/> that can be used to query the <see cref="Category"/> entities
        /// retrieved using the 'GetCategories' method.
        /// </summary>
        /// <returns>An <see cref="EntityQuery{TEntity}"/> that can be executed to retrieve Category.</returns>
        public EntityQuery<Category> GetCategoriesQuery()
        {
            // The name passed here must match this method's own name, and the parameter dictionary
            // must match its parameters, or validation of the call fails.
            this.ValidateMethod("GetCategoriesQuery", null);
            // The string names the server query operation, so it must stay in step with the
            // GetCategories operation in the service contract below.
            return base.CreateQuery<Category>("GetCategories", null, false, true);
        }

        /// <summary>
        /// Creates a new <see cref="EntityQuery{TEntity}"/> that can be used to query the <see cref="Employee"/> entities
        /// retrieved using the 'GetEmployees' method.
        /// </summary>
        /// <returns>An <see cref="EntityQuery{TEntity}"/> that can be executed to retrieve Employee.</returns>
        public EntityQuery<Employee> GetEmployeesQuery()
        {
            this.ValidateMethod("GetEmployeesQuery", null);
            // Query name must match the GetEmployees operation named in the contract.
            return base.CreateQuery<Employee>("GetEmployees", null, false, true);
        }

        /// <summary>
        /// Creates a new <see cref="EntityQuery{TEntity}"/> that can be used to query the <see cref="Product"/> entities
        /// retrieved using the 'GetProducts' method.
        /// </summary>
        /// <returns>An <see cref="EntityQuery{TEntity}"/> that can be executed to retrieve Product.</returns>
        public EntityQuery<Product> GetProductsQuery()
        {
            this.ValidateMethod("GetProductsQuery", null);
            // Query name must match the GetProducts operation named in the contract.
            return base.CreateQuery<Product>("GetProducts", null, false, true);
        }

        /// <summary>
        /// Creates a new <see cref="EntityQuery{TEntity}"/> that can be used to query the <see cref="Product"/> entities
        /// retrieved using the 'GetProductsByProductName' method.
        /// </summary>
        /// <param name="filter">Parameter 'filter' for the 'GetProductsByProductName' query.</param>
        /// <returns>An <see cref="EntityQuery{TEntity}"/> that can be executed to retrieve Product.</returns>
        public EntityQuery<Product> GetProductsByProductNameQuery(string filter)
        {
            // The parameter is keyed by its name "filter", which must match the server operation's
            // parameter name for the value to reach it.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // A null filter is still added to the dictionary; how it is treated is decided by the
            // server query, not here.
            parameters.Add("filter", filter);
            // Validation runs on the same dictionary that is then sent, so the checked values and
            // the sent values are the same.
            this.ValidateMethod("GetProductsByProductNameQuery", parameters);
            // The query name and its parameter dictionary must match the
            // BeginGetProductsByProductName contract entry for the request to map to it.
            return base.CreateQuery<Product>("GetProductsByProductName", parameters, false, true);
        }

        /// <summary>
        /// Creates a new <see cref="EntityQuery{TEntity}"/> that can be used to query the <see cref="Supplier"/> entities
        /// retrieved using the 'GetSuppliers' method.
        /// </summary>
        /// <returns>An <see cref="EntityQuery{TEntity}"/> that can be executed to retrieve Supplier.</returns>
        public EntityQuery<Supplier> GetSuppliersQuery()
        {
            this.ValidateMethod("GetSuppliersQuery", null);
            // Query name must match the GetSuppliers operation named in the contract.
            return base.CreateQuery<Supplier>("GetSuppliers", null, false, true);
        }

        /// <summary>
        /// Creates a new <see cref="NorthwindDomainContextEntityContainer"/> to be used by
        /// the <see cref="NorthwindDomainContext"/>
        /// </summary>
        /// <returns>A new <see cref="NorthwindDomainContextEntityContainer"/> instance.</returns>
        protected override EntityContainer CreateEntityContainer()
        {
            // The base context calls this to get its container; the sets and the operations they
            // permit are fixed here and do not change later.
            return new NorthwindDomainContextEntityContainer();
        }

        /// <summary>
        /// The <see cref="EntityContainer"/> for NorthwindDomainContext.
        /// </summary>
        internal sealed class NorthwindDomainContextEntityContainer : EntityContainer
        {
            public NorthwindDomainContextEntityContainer()
            {
                // Categories are created with no operations, so adding, removing or editing a
                // Category on the client is refused; the set is load-only.
                this.CreateEntitySet<Category>(EntitySetOperations.None);
                // Employees allow Add, Remove and Edit, so they are one of the two entity types
                // whose changes can go out through SubmitChanges.
                this.CreateEntitySet<Employee>((EntitySetOperations.Add | 
                                (EntitySetOperations.Remove | EntitySetOperations.Edit)));
                // Products allow Add, Remove and Edit as well; with Employees these are the only
                // sets that can hold pending changes.
                this.CreateEntitySet<Product>((EntitySetOperations.Add | 
                                (EntitySetOperations.Remove | EntitySetOperations.Edit)));
                // Suppliers are load-only like Categories, even though Product and Supplier link
                // to each other through an association.
                this.CreateEntitySet<Supplier>(EntitySetOperations.None);
            }
        }

        /// <summary>
        /// Contract for the service.
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface INorthwindDomainServiceContract
        {
            /// <summary>
            /// Begins an asynchronous operation.
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="asyncState">State of the provided asynchronous.</param>
            /// <returns>The IAsyncResult for the operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetCategories", ReplyAction="http://tempuri.org/NorthwindDomainService/GetCategoriesResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetCategoriesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetCategories(System.AsyncCallback callback, object asyncState);

            /// <summary>
            /// Ends an asynchronous operation returning the result of the operation.
            /// </summary>
            /// <param name="result">The result of the corresponding asynchronous operation.</param>
            /// <returns>The collection returned by the operation.</returns>
            QueryResult<Category> EndGetCategories(System.IAsyncResult result);

            /// <summary>
            /// Begins an asynchronous operation.
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="asyncState">State of the provided asynchronous.</param>
            /// <returns>The IAsyncResult for the operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetEmployees", ReplyAction="http://tempuri.org/NorthwindDomainService/GetEmployeesResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetEmployeesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetEmployees(System.AsyncCallback callback, object asyncState);

            /// <summary>
            /// Ends an asynchronous operation returning the result of the operation.
            /// </summary>
            /// <param name="result">The result of the corresponding asynchronous operation.</param>
            /// <returns>The collection returned by the operation.</returns>
            QueryResult<Employee> EndGetEmployees(System.IAsyncResult result);

            /// <summary>
            /// Begins an asynchronous operation.
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="asyncState">State of the provided asynchronous.</param>
            /// <returns>The IAsyncResult for the operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetProducts", ReplyAction="http://tempuri.org/NorthwindDomainService/GetProductsResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetProductsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetProducts(System.AsyncCallback callback, object asyncState);

            /// <summary>
            /// Ends an asynchronous operation returning the result of the operation.
            /// </summary>
            /// <param name="result">The result of the corresponding asynchronous operation.</param>
            /// <returns>The collection returned by the operation.</returns>
            QueryResult<Product> EndGetProducts(System.IAsyncResult result);

            /// <summary>
            /// Begins an asynchronous operation.
            /// </summary>
            /// <param name="filter">The value for the 'filter' parameter.</param>
            /// <param name="callback">The callback.</param>
            /// <param name="asyncState">State of the provided asynchronous.</param>
            /// <returns>The IAsyncResult for the operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetProductsByProductName", ReplyAction="http://tempuri.org/NorthwindDomainService/GetProductsByProductNameResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetProductsByProductNameDomainServiceFaul" +
                "t", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetProductsByProductName(string filter, System.AsyncCallback callback, object asyncState);
        
            /// <summary>
            /// Ends an asynchronous operation returning the result of the operation.
            /// </summary>
            /// <param name="result">The result of the corresponding asynchronous operation.</param>
            /// <returns>The collection returned by the operation.</returns>
            QueryResult<Product> EndGetProductsByProductName(System.IAsyncResult result);

            /// <summary>
            /// Begins an asynchronous operation.
            /// </summary>
            /// <param name="callback">The callback.</param>
            /// <param name="asyncState">State of the provided asynchronous.</param>
            /// <returns>The IAsyncResult for the operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/GetSuppliers", ReplyAction="http://tempuri.org/NorthwindDomainService/GetSuppliersResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/GetSuppliersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetSuppliers(System.AsyncCallback callback, object asyncState);

            /// <summary>
            /// Ends an asynchronous operation returning the result of the operation.
            /// </summary>
            /// <param name="result">The result of the corresponding asynchronous operation.</param>
            /// <returns>The collection returned by the operation.</returns>
            QueryResult<Supplier> EndGetSuppliers(System.IAsyncResult result);

            /// <summary>
            /// Begins an asynchronous operation.
            /// </summary>
            /// <param name="changeSet">The value for the 'changeSet' parameter.</param>
            /// <param name="callback">The callback.</param>
            /// <param name="asyncState">State of the provided asynchronous.</param>
            /// <returns>The IAsyncResult for the operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/NorthwindDomainService/SubmitChanges", ReplyAction="http://tempuri.org/NorthwindDomainService/SubmitChangesResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/NorthwindDomainService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginSubmitChanges(System.Collections.Generic.IEnumerable<ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);
        
            /// <summary>
            /// Ends an asynchronous operation returning the result of the operation.
            /// </summary>
            /// <param name="result">The result of the corresponding asynchronous operation.</param>
            /// <returns>The collection returned by the operation.</returns>
            System.Collections.Generic.IEnumerable<ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }
    }
}
