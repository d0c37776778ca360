// Client proxy of the SharePoint Dws web service (_vti_bin/Dws.asmx), with only the
// operation this library calls. The site itself is a host that is not part of this program.
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace SPLiberationLib.DwsWR
{
    /// <summary>
    /// Dws web service proxy.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "DwsSoap", Namespace = Dws.NS)]
    public class Dws : SoapHttpClientProtocol
    {
        internal const string NS = "http://schemas.microsoft.com/sharepoint/soap/dws/";

        /// <summary>
        /// Creates a folder; the URL is relative to the site.
        /// </summary>
        [SoapDocumentMethod(NS + "CreateFolder", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string CreateFolder(string url)
        {
            object[] results = this.Invoke("CreateFolder", new object[] { url });
            return (string)results[0];
        }
    }
}
