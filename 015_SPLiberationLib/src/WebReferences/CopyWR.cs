// Client proxy of the SharePoint Copy web service (_vti_bin/Copy.asmx), with only the
// operations this library calls and the types they carry. The site itself is a host that is
// not part of this program.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SPLiberationLib.CopyWR
{
    /// <summary>
    /// Copy web service proxy.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "CopySoap", Namespace = Copy.NS)]
    public class Copy : SoapHttpClientProtocol
    {
        internal const string NS = "http://schemas.microsoft.com/sharepoint/soap/";

        /// <summary>
        /// Stores a file with its field values at each destination address.
        /// </summary>
        [SoapDocumentMethod(NS + "CopyIntoItems", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public uint CopyIntoItems(string SourceUrl, string[] DestinationUrls, FieldInformation[] Fields, [XmlElement(DataType = "base64Binary")] byte[] Stream, out CopyResult[] Results)
        {
            object[] results = this.Invoke("CopyIntoItems", new object[] { SourceUrl, DestinationUrls, Fields, Stream });
            Results = (CopyResult[])results[1];
            return (uint)results[0];
        }

        /// <summary>
        /// Reads a file and its field values.
        /// </summary>
        [SoapDocumentMethod(NS + "GetItem", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public uint GetItem(string Url, out FieldInformation[] Fields, [XmlElement(DataType = "base64Binary")] out byte[] Stream)
        {
            object[] results = this.Invoke("GetItem", new object[] { Url });
            Fields = (FieldInformation[])results[1];
            Stream = (byte[])results[2];
            return (uint)results[0];
        }
    }

    /// <summary>
    /// One field of an item with its value.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = Copy.NS)]
    public class FieldInformation
    {
        /// <summary>Type of the field.</summary>
        [XmlAttribute]
        public FieldType Type { get; set; }

        /// <summary>Name shown to users.</summary>
        [XmlAttribute]
        public string DisplayName { get; set; }

        /// <summary>Internal name.</summary>
        [XmlAttribute]
        public string InternalName { get; set; }

        /// <summary>Field ID.</summary>
        [XmlAttribute]
        public Guid Id { get; set; }

        /// <summary>Value as text.</summary>
        [XmlAttribute]
        public string Value { get; set; }
    }

    /// <summary>
    /// Field types of the service's schema.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = Copy.NS)]
    public enum FieldType
    {
        Invalid, Integer, Text, Note, DateTime, Counter, Choice, Lookup, Boolean, Number, Currency, URL,
        Computed, Threading, Guid, MultiChoice, GridChoice, Calculated, File, Attachments, User,
        Recurrence, CrossProjectLink, ModStat, AllDayEvent, Error,
    }

    /// <summary>
    /// Outcome of one destination of CopyIntoItems.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = Copy.NS)]
    public class CopyResult
    {
        /// <summary>Result code.</summary>
        [XmlAttribute]
        public CopyErrorCode ErrorCode { get; set; }

        /// <summary>Error text.</summary>
        [XmlAttribute]
        public string ErrorMessage { get; set; }

        /// <summary>Destination address.</summary>
        [XmlAttribute]
        public string DestinationUrl { get; set; }
    }

    /// <summary>
    /// Result codes of CopyIntoItems.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = Copy.NS)]
    public enum CopyErrorCode
    {
        Success, DestinationInvalid, DestinationMWS, SourceInvalid, DestinationCheckedOut, InvalidUrl, Unknown,
    }
}
