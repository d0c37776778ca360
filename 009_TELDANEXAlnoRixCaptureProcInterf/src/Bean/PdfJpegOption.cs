/*
 * Holds PDF and JPEG output options, and its constructor sets the defaults: quality RATE3 for PDF
 * and RATE4 for JPEG, searchable PDF, OCR of only the top page, high compression and the open
 * password all off, and an empty password.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
    public class PdfJpegOption
    {
        public PdfJpegOption()
        {
            m_PdfImageQuality = DocumentTypeBean.PDF_IMAGE_QUALITY.RATE3;
            m_bColorHighCompression = false;
            m_bOcrOnlyTopPage = false;

            m_bAddPasswdToOpen = false;
            m_bSavePasswdToOpen = false;
            m_strPasswdToOpen = string.Empty;

            m_JpegQuality = DocumentTypeBean.JPEG_QUALITY.RATE4;

            m_bSearchablePDF = false;
            // The searchable PDF language is taken from CommonFunc.GetLanguageId when the object
            // is built, not when a PDF is written.
            m_SearchablePDFLanguage = CommonFunc.GetLanguageId();
        }

        /// <summary>
        /// Deserialized instances skip the constructor, so members missing from the data get type
        /// defaults, not the values set above.
        /// </summary>
        [DataMember]
        public DocumentTypeBean.JPEG_QUALITY m_JpegQuality { get; set; }

        [DataMember]
        public bool m_bSearchablePDF { get; set; }

        [DataMember]
        public DocumentTypeBean.LANG_ID_TYPE m_SearchablePDFLanguage { get; set; }

        [DataMember]
        public DocumentTypeBean.PDF_IMAGE_QUALITY m_PdfImageQuality { get; set; }

        [DataMember]
        public bool m_bColorHighCompression { get; set; }

        [DataMember]
        public bool m_bOcrOnlyTopPage { get; set; }

        [DataMember]
        public bool m_bAddPasswdToOpen { get; set; }

        [DataMember]
        public bool m_bSavePasswdToOpen { get; set; }

        [DataMember]
        public string m_strPasswdToOpen { get; set; }
    }
}
