namespace ComboxInDataForm
{
    using ComboxInDataForm.Web;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// Provides access to the current web context of the application.
    /// </summary>
    public sealed class WebContext : System.ServiceModel.DomainServices.Client.ApplicationServices.WebContextBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebContext"/> class.
        /// </summary>
        public WebContext()
        {
        }
        
        /// <summary>
        /// Gets the current instance of the <see cref="WebContext"/> type.
        /// </summary>
        public static new WebContext Current
        {
            get
            {
                // The cast assumes the context registered at startup is this type; any other
                // WebContextBase instance makes the cast throw InvalidCastException.
                return ((WebContext)(System.ServiceModel.DomainServices.Client.ApplicationServices.WebContextBase.Current));
            }
        }
    }
}
