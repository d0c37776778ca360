// Client proxy of the SharePoint Views web service (_vti_bin/Views.asmx), with only the
// operations this library calls. The site itself is a host that is not part of this program.
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;

namespace SPLiberationLib.ViewsWR
{
    /// <summary>
    /// Views web service proxy.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ViewsSoap", Namespace = Views.NS)]
    public class Views : SoapHttpClientProtocol
    {
        internal const string NS = "http://schemas.microsoft.com/sharepoint/soap/";

        /// <summary>
        /// Returns one view of a list.
        /// </summary>
        [SoapDocumentMethod(NS + "GetView", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetView(string listName, string viewName)
        {
            object[] results = this.Invoke("GetView", new object[] { listName, viewName });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Returns the views of a list.
        /// </summary>
        [SoapDocumentMethod(NS + "GetViewCollection", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetViewCollection(string listName)
        {
            object[] results = this.Invoke("GetViewCollection", new object[] { listName });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Updates a view of a list.
        /// </summary>
        [SoapDocumentMethod(NS + "UpdateView", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode UpdateView(string listName, string viewName, XmlNode viewProperties, XmlNode query, XmlNode viewFields, XmlNode aggregations, XmlNode formats, XmlNode rowLimit)
        {
            object[] results = this.Invoke("UpdateView", new object[] { listName, viewName, viewProperties, query, viewFields, aggregations, formats, rowLimit });
            return (XmlNode)results[0];
        }
    }
}
