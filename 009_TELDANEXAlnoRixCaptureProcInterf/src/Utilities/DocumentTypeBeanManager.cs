/*
 * Builds a DocumentTypeBean from a named XML settings file and returns it through a lazily created
 * shared instance. Load_DocumentTypeSettings reads the XML and creates a fresh bean. It fills the
 * bean section by section through LoadSettings, using the node path constants below, then adds the
 * field list and release info. Finally it merges the matching document profile and the icon list
 * from PSCSettings. A file that cannot be loaded raises a WCF fault instead of returning.
 */
using System;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Xml;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public partial class DocumentTypeBeanManager
    {
        /// <summary>
        /// Each successful load replaces this with a new bean, so results never merge with those of
        /// an earlier load on the shared instance.
        /// </summary>
        private DocumentTypeBean documentTypeBean = null;
        /// <summary>
        /// Document separation paths: the base node is loaded first, then its OCR, Barcode and
        /// Patchcode children, in that order.
        /// </summary>
        internal const string NODE_DOCSEPARATOR = @"Separation/DocSeparator";
        internal const string NODE_DOCSEPARATOROCR = @"Separation/DocSeparator/OCR";
        internal const string NODE_DOCSEPARATORBARCODE = @"Separation/DocSeparator/Barcode";
        internal const string NODE_DOCSEPARATORPATCHCODE = @"Separation/DocSeparator/Patchcode";

        /// <summary>
        /// Batch separation paths, loaded with the same node order as the document separation
        /// paths.
        /// </summary>
        internal const string NODE_BATCHSEPARATOR = @"Separation/BatchSeparator";
        internal const string NODE_BATCHSEPARATOROCR = @"Separation/BatchSeparator/OCR";
        internal const string NODE_BATCHSEPARATORBARCODE = @"Separation/BatchSeparator/Barcode";
        internal const string NODE_BATCHSEPARATORPATCHCODE = @"Separation/BatchSeparator/Patchcode";

        /// <summary>
        /// Each folder-and-schema path is paired with its own sharp type: SharpOne with SHARP1,
        /// SharpTwo with SHARP2 and SharpThree with SHARP3.
        /// </summary>
        internal const string NODE_SHARPONE = @"FolderAndSchemaList/SharpOne";
        internal const string NODE_SHARPTWO = @"FolderAndSchemaList/SharpTwo";
        internal const string NODE_SHARPTHREE = @"FolderAndSchemaList/SharpThree";

        private static DocumentTypeBeanManager instance;

        public static DocumentTypeBeanManager Instance
        {
            get
            {
                // Created on first access; every later call returns the same object, so all
                // callers share the bean field.
                if (DocumentTypeBeanManager.instance == null)
                    DocumentTypeBeanManager.instance = new DocumentTypeBeanManager();
                return DocumentTypeBeanManager.instance;
            }
        }

        /// <summary>
        /// Pick up configuration information
        /// </summary>
        /// <param name="strXmlName">Configuration file name</param>
        /// <returns>Document Type Settings Parameter</returns>
        public DocumentTypeBean Load_DocumentTypeSettings(
            string strXmlName,
            PSCSettings pscSettings,
            string strWorkFolder = "")
        {
            // strWorkFolder is passed through as given, empty by default; a null document sends
            // control to the fault branch below.
            XmlDocument xmlDocument = XmlTool.Instance.LoadXmlSettings(strXmlName, strWorkFolder);

            if (xmlDocument != null)
            {
                // The bean is created with the TWAIN driver type here regardless of the file's
                // contents.
                documentTypeBean = new DocumentTypeBean(DocumentTypeBean.DRIVER_TYPE.TWAIN);

                // Every general and separation section is loaded under SHARP1; only the
                // folder-and-schema block uses the other sharp types.
                LoadSettings(xmlDocument, @"Name", DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, @"Source", DocumentTypeBean.SHARP_TYPE.SHARP1); //driver is twain

                LoadSettings(xmlDocument, @"Destination", DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, @"Destination/SharePoint", DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, @"Destination/ReleaseAPI", DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, @"Destination/NetworkFolder", DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, @"Destination/Ftp", DocumentTypeBean.SHARP_TYPE.SHARP1);

                //FolderAndImprinter
                LoadSettings(xmlDocument, @"Destination/BatchFolderAndImprinter", DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, @"IndexInfo", DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, @"PdfJpegQuality", DocumentTypeBean.SHARP_TYPE.SHARP1);

                #region /Separation/DocSeparator/...
                LoadSettings(xmlDocument, NODE_DOCSEPARATOR, DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, NODE_DOCSEPARATOROCR, DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, NODE_DOCSEPARATORBARCODE, DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, NODE_DOCSEPARATORPATCHCODE, DocumentTypeBean.SHARP_TYPE.SHARP1);
                #endregion

                #region /Separation/BatchSeparator/...
                LoadSettings(xmlDocument, NODE_BATCHSEPARATOR, DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, NODE_BATCHSEPARATOROCR, DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, NODE_BATCHSEPARATORBARCODE, DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, NODE_BATCHSEPARATORPATCHCODE, DocumentTypeBean.SHARP_TYPE.SHARP1);
                #endregion

                #region /FolderAndSchemaList/...
                LoadSettings(xmlDocument, NODE_SHARPONE, DocumentTypeBean.SHARP_TYPE.SHARP1);
                LoadSettings(xmlDocument, NODE_SHARPTWO, DocumentTypeBean.SHARP_TYPE.SHARP2);
                LoadSettings(xmlDocument, NODE_SHARPTHREE, DocumentTypeBean.SHARP_TYPE.SHARP3);
                #endregion

                documentTypeBean.FieldSettingsList = GetFieldListSettings(xmlDocument, "Field");

                documentTypeBean.ReleaseSettingsInfo = GetReleaseSettingInfo(xmlDocument);

                // dpIndex stays -1 when no profile's XML file name matches. For example, with
                // profiles "A.xml" and "B.xml" and strXmlName "B.xml", dpIndex becomes 1.
                int dpIndex = -1;
                foreach (DocumentProfileInfo dp in pscSettings.DocumentProfileList)
                {
                    // Equals compares case-sensitively, so "a.xml" will not match "A.xml"; break
                    // keeps the first match.
                    if (dp.m_strDocumentXmlFileName.Equals(strXmlName))
                    {
                        dpIndex = pscSettings.DocumentProfileList.IndexOf(dp);
                        break;
                    }
                }

                if (dpIndex != -1)
                {
                    LoadPscSettingsPart(pscSettings.DocumentProfileList[dpIndex]);
                }

                // The icon list is copied whether or not a matching profile was found.
                documentTypeBean.m_strIconList = pscSettings.m_strIconList;
            }
            else
            {
                // The error is raised as a FaultException carrying a PSCProcException with error
                // code 10012, so callers never receive a null bean.
                PSCProcException ex = new PSCProcException();
                ex.ErrorCode = 10012;
                throw new System.ServiceModel.FaultException<PSCProcException>(ex);
            }

            return documentTypeBean;
        }
    }
}
