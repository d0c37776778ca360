// Client proxy of the SharePoint Webs web service (_vti_bin/Webs.asmx), with only the
// operations this library calls. The site itself is a host that is not part of this program.
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;

namespace SPLiberationLib.WebsWR
{
    /// <summary>
    /// Webs web service proxy.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "WebsSoap", Namespace = Webs.NS)]
    public class Webs : SoapHttpClientProtocol
    {
        internal const string NS = "http://schemas.microsoft.com/sharepoint/soap/";

        /// <summary>
        /// Returns the direct sub-sites of the site.
        /// </summary>
        [SoapDocumentMethod(NS + "GetWebCollection", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetWebCollection()
        {
            object[] results = this.Invoke("GetWebCollection", new object[0]);
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Returns every sub-site below the site.
        /// </summary>
        [SoapDocumentMethod(NS + "GetAllSubWebCollection", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetAllSubWebCollection()
        {
            object[] results = this.Invoke("GetAllSubWebCollection", new object[0]);
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Returns the title and address of one site.
        /// </summary>
        [SoapDocumentMethod(NS + "GetWeb", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetWeb(string webUrl)
        {
            object[] results = this.Invoke("GetWeb", new object[] { webUrl });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Returns the content types of the site.
        /// </summary>
        [SoapDocumentMethod(NS + "GetContentTypes", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetContentTypes()
        {
            object[] results = this.Invoke("GetContentTypes", new object[0]);
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Returns one content type of the site with its fields.
        /// </summary>
        [SoapDocumentMethod(NS + "GetContentType", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetContentType(string contentTypeId)
        {
            object[] results = this.Invoke("GetContentType", new object[] { contentTypeId });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Creates a content type and returns its ID.
        /// </summary>
        [SoapDocumentMethod(NS + "CreateContentType", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string CreateContentType(string displayName, string parentType, XmlNode newFields, XmlNode contentTypeProperties)
        {
            object[] results = this.Invoke("CreateContentType", new object[] { displayName, parentType, newFields, contentTypeProperties });
            return (string)results[0];
        }

        /// <summary>
        /// Updates a content type of the site.
        /// </summary>
        [SoapDocumentMethod(NS + "UpdateContentType", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode UpdateContentType(string contentTypeId, XmlNode contentTypeProperties, XmlNode newFields, XmlNode updateFields, XmlNode deleteFields)
        {
            object[] results = this.Invoke("UpdateContentType", new object[] { contentTypeId, contentTypeProperties, newFields, updateFields, deleteFields });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Deletes a content type of the site.
        /// </summary>
        [SoapDocumentMethod(NS + "DeleteContentType", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode DeleteContentType(string contentTypeId)
        {
            object[] results = this.Invoke("DeleteContentType", new object[] { contentTypeId });
            return (XmlNode)results[0];
        }
    }
}
