/*
 * Pairs an output file format with a compression type as a serializable struct, so it is copied on
 * assignment; default(SchemaInfo) leaves both enums at their zero values.
 */
using System.Runtime.Serialization;


namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// ZoneOCR对应
    /// </summary>
    [DataContract]
    public struct SchemaInfo
    {
        [DataMember]
        public DocumentTypeBean.FILE_FORMAT m_OutputFileType;

        [DataMember]
        public DocumentTypeBean.COMPRESSION_TYPE m_CompressionType;

        public SchemaInfo(DocumentTypeBean.FILE_FORMAT outputFileType, DocumentTypeBean.COMPRESSION_TYPE compressionType)
        {
            m_OutputFileType = outputFileType;
            m_CompressionType = compressionType;
        }
    }
}
