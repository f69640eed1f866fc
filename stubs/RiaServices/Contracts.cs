// Small working replacement of the WCF RIA Services client library: the attributes and the data
// contracts that travel between a domain context and its domain service.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Client;

namespace System.ServiceModel.DomainServices
{
    [DataContract(Name = "QueryResultOf{0}", Namespace = "DomainServices")]
    public sealed class QueryResult<T>
    {
        [DataMember]
        public List<T> RootResults { get; set; }
    }

    public enum EntityOperationType
    {
        Insert,
        Update,
        Delete
    }

    [DataContract(Namespace = "DomainServices")]
    public sealed class ChangeSetEntry
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public EntityOperationType Operation { get; set; }

        [DataMember]
        public Entity Entity { get; set; }

        /// <summary>The entity as it was loaded, for an update.</summary>
        [DataMember]
        public Entity OriginalEntity { get; set; }
    }

    [DataContract(Namespace = "DomainServices")]
    public sealed class DomainServiceFault
    {
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}

namespace System.ServiceModel.DomainServices.Client
{
    /// <summary>Marks a member whose original value goes back to the service with an update.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }

    [Flags]
    public enum EntitySetOperations
    {
        None = 0,
        Add = 1,
        Edit = 2,
        Remove = 4
    }
}

namespace System.ServiceModel.Web
{
    /// <summary>The operation is sent as an HTTP GET, its parameters in the query string.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class WebGetAttribute : Attribute
    {
    }
}

namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        private static WebContextBase _current;

        protected WebContextBase()
        {
            _current = this;
        }

        public static WebContextBase Current =>
            _current ?? throw new InvalidOperationException("No WebContext has been created.");
    }
}
