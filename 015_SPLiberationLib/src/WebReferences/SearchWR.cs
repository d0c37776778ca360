// Client proxy of the SharePoint Search web service (_vti_bin/Search.asmx), with only the
// operation this library calls. The site itself is a host that is not part of this program.
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace SPLiberationLib.SearchWR
{
    /// <summary>
    /// Search web service proxy.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "QueryServiceSoap", Namespace = QueryService.NS)]
    public class QueryService : SoapHttpClientProtocol
    {
        internal const string NS = "urn:Microsoft.Search";

        /// <summary>
        /// Returns the managed properties of the search index.
        /// </summary>
        [SoapDocumentMethod(NS + "/GetSearchMetadata", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet GetSearchMetadata()
        {
            object[] results = this.Invoke("GetSearchMetadata", new object[0]);
            return (DataSet)results[0];
        }
    }
}
