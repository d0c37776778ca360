// Client proxy of the SharePoint Lists web service (_vti_bin/Lists.asmx), with only the
// operations this library calls. The site itself is a host that is not part of this program.
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;

namespace SPLiberationLib.ListsWR
{
    /// <summary>
    /// Lists web service proxy.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ListsSoap", Namespace = Lists.NS)]
    public class Lists : SoapHttpClientProtocol
    {
        internal const string NS = "http://schemas.microsoft.com/sharepoint/soap/";

        /// <summary>
        /// Returns the lists of the site.
        /// </summary>
        [SoapDocumentMethod(NS + "GetListCollection", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetListCollection()
        {
            object[] results = this.Invoke("GetListCollection", new object[0]);
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Returns the schema of one list.
        /// </summary>
        [SoapDocumentMethod(NS + "GetList", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetList(string listName)
        {
            object[] results = this.Invoke("GetList", new object[] { listName });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Adds, updates and deletes fields of a list.
        /// </summary>
        [SoapDocumentMethod(NS + "UpdateList", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode UpdateList(string listName, XmlNode listProperties, XmlNode newFields, XmlNode updateFields, XmlNode deleteFields, string listVersion)
        {
            object[] results = this.Invoke("UpdateList", new object[] { listName, listProperties, newFields, updateFields, deleteFields, listVersion });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Returns the content types of a list.
        /// </summary>
        [SoapDocumentMethod(NS + "GetListContentTypes", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetListContentTypes(string listName, string contentTypeId)
        {
            object[] results = this.Invoke("GetListContentTypes", new object[] { listName, contentTypeId });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Returns one content type of a list with its fields.
        /// </summary>
        [SoapDocumentMethod(NS + "GetListContentType", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetListContentType(string listName, string contentTypeId)
        {
            object[] results = this.Invoke("GetListContentType", new object[] { listName, contentTypeId });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Adds a site content type to a list.
        /// </summary>
        [SoapDocumentMethod(NS + "ApplyContentTypeToList", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode ApplyContentTypeToList(string webUrl, string contentTypeId, string listName)
        {
            object[] results = this.Invoke("ApplyContentTypeToList", new object[] { webUrl, contentTypeId, listName });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Updates a content type of a list.
        /// </summary>
        [SoapDocumentMethod(NS + "UpdateContentType", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode UpdateContentType(string listName, string contentTypeId, XmlNode contentTypeProperties, XmlNode newFields, XmlNode updateFields, XmlNode deleteFields, string addToView)
        {
            object[] results = this.Invoke("UpdateContentType", new object[] { listName, contentTypeId, contentTypeProperties, newFields, updateFields, deleteFields, addToView });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Removes a content type from a list.
        /// </summary>
        [SoapDocumentMethod(NS + "DeleteContentType", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode DeleteContentType(string listName, string contentTypeId)
        {
            object[] results = this.Invoke("DeleteContentType", new object[] { listName, contentTypeId });
            return (XmlNode)results[0];
        }
    }
}
