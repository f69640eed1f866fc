namespace SilverlightApplication6.Web
{
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;


    /// <summary>
    /// Contains application-specific context related to a Web request.
    /// </summary>
    public sealed class WebContext : WebContextBase
    {
        /// <summary>
        /// Gets the secure current Web context instance.
        /// </summary>
        public static new WebContext Current
        {
            get
            {
                // The cast throws InvalidCastException if the registered context is a different
                // WebContextBase type.
                return ((WebContext)(WebContextBase.Current));
            }
        }
    }
}
