/*
 * Loads the destination settings screen's state from a document profile and converts between
 * compression enum values and their localized display strings. The constructor copies values from
 * the in-use profile's DestinationSettings into fields. It also builds paired lists of format
 * icons and format values for each pixel type. It then runs SetFileProperties,
 * SetFileFormatAndCompression and SetOutPutTypeList, in that order. GetCompressionList and
 * GetCompressionValueList map in opposite directions using the same Strings resources. A display
 * string therefore maps back to the enum it came from as long as those resource strings are
 * distinct. GetPixelColor sets one of three colour flags from a pixel type.
 */
namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using TELDANEX.AlnoRix.Capture.Properties;
    using TELDANEX.AlnoRix.Capture.Util;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Media.Imaging;

    public partial class ConfigDestinatoinSettingViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Fills the view-model from the in-use profile. Each icon list it builds has a matching
        /// value list with entries in the same order, so position i in one matches position i in
        /// the other. For example, fileFormat24bit[2] is the Multipage TIFF entry and
        /// fileFormatvalue24bit[2] is MULTIPAGE_TIFF. Any new format must be added to both lists at
        /// the same position.
        /// </summary>
        public ConfigDestinatoinSettingViewModel(DocumentTypeBean ReadOnlydocumentProfile, DocumentTypeBean UsingdocumentProfileInfo, CommonFunc.CONFIG_MODE configMode, bool isDocumentTypeModify, bool isDocumentSaved, bool isJobSaved, bool isEditDriverProfile)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // If either profile is null, the constructor returns before any field is set. The
            // view-model is then left with null lists and default flags, and none of the Set
            // methods below run.
            if ((ReadOnlydocumentProfile == null) || (UsingdocumentProfileInfo == null))
            {
                return;
            }
            // Both profiles are stored, but every value loaded below comes from the in-use
            // profile. The read-only profile is only kept in its field here.
            this.m_UsingdocumentProfileInfo = UsingdocumentProfileInfo;
            this.m_ReadOnlydocumentProfile = ReadOnlydocumentProfile;
            this.m_ConfigMode = configMode;
            this.m_bIsDocumentTypeModify = isDocumentTypeModify;
            this.m_bIsDocumentSaved = isDocumentSaved;
            this.m_bIsJobSaved = isJobSaved;
            this.m_bIsEditDriverProfile = isEditDriverProfile;
            // The program path, argument, work folder and fixed-name flag are copied as they are
            // from the in-use profile's DestinationSettings.
            this.m_strProgramPath = this.m_UsingdocumentProfileInfo.DestinationSettings.m_strProgramPath;
            this.m_strArgument = this.m_UsingdocumentProfileInfo.DestinationSettings.m_strArgument;
            this.m_strApplicationWorkFolder = this.m_UsingdocumentProfileInfo.DestinationSettings.m_strApplicationWorkFolder;
            this.m_bUseFixedNameChecked = this.m_UsingdocumentProfileInfo.DestinationSettings.m_bUseFixedNameChecked;
            // 24-bit format choices: BMP, TIFF, Multipage TIFF and JPEG. The icon list and the
            // value list are filled in the same order.
            this.fileFormat24bit = new List<IconData>();
            this.fileFormatvalue24bit = new List<DocumentTypeBean.FILE_FORMAT>();
            this.fileFormat24bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_32.png")), Strings.FileFormatBMP));
            this.fileFormat24bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_32.png")), Strings.FileFormatTIFF));
            // Multipage TIFF reuses the TIFF icons at both sizes; only its label differs from the
            // TIFF entry.
            this.fileFormat24bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_32.png")), Strings.FileFormatMultipageTiff));
            this.fileFormat24bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_JPG_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_JPG_32.png")), Strings.FileFormatJpeg));
            this.fileFormatvalue24bit.Add(DocumentTypeBean.FILE_FORMAT.BITMAP);
            this.fileFormatvalue24bit.Add(DocumentTypeBean.FILE_FORMAT.TIFF);
            this.fileFormatvalue24bit.Add(DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF);
            this.fileFormatvalue24bit.Add(DocumentTypeBean.FILE_FORMAT.JPEG);
            // Same as the 24-bit lists with Multipage TIFF removed, leaving three entries: BMP,
            // TIFF, JPEG.
            this.fileFormatwithoutMultiff24bit = new List<IconData>();
            this.fileFormatvaluewithoutMultiff24bit = new List<DocumentTypeBean.FILE_FORMAT>();
            this.fileFormatwithoutMultiff24bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_32.png")), Strings.FileFormatBMP));
            this.fileFormatwithoutMultiff24bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_32.png")), Strings.FileFormatTIFF));
            this.fileFormatwithoutMultiff24bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_JPG_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_JPG_32.png")), Strings.FileFormatJpeg));
            this.fileFormatvaluewithoutMultiff24bit.Add(DocumentTypeBean.FILE_FORMAT.BITMAP);
            this.fileFormatvaluewithoutMultiff24bit.Add(DocumentTypeBean.FILE_FORMAT.TIFF);
            this.fileFormatvaluewithoutMultiff24bit.Add(DocumentTypeBean.FILE_FORMAT.JPEG);
            // The 8-bit lists hold the same four formats, in the same order, as the 24-bit lists.
            this.fileFormat8bit = new List<IconData>();
            this.fileFormat8bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_32.png")), Strings.FileFormatBMP));
            this.fileFormat8bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_32.png")), Strings.FileFormatTIFF));
            this.fileFormat8bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_32.png")), Strings.FileFormatMultipageTiff));
            this.fileFormat8bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_JPG_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_JPG_32.png")), Strings.FileFormatJpeg));
            this.fileFormatvalue8bit = new List<DocumentTypeBean.FILE_FORMAT>();
            this.fileFormatvalue8bit.Add(DocumentTypeBean.FILE_FORMAT.BITMAP);
            this.fileFormatvalue8bit.Add(DocumentTypeBean.FILE_FORMAT.TIFF);
            this.fileFormatvalue8bit.Add(DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF);
            this.fileFormatvalue8bit.Add(DocumentTypeBean.FILE_FORMAT.JPEG);
            this.fileFormatwithoutMultiff8bit = new List<IconData>();
            this.fileFormatwithoutMultiff8bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_32.png")), Strings.FileFormatBMP));
            this.fileFormatwithoutMultiff8bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_32.png")), Strings.FileFormatTIFF));
            this.fileFormatwithoutMultiff8bit.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_JPG_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_JPG_32.png")), Strings.FileFormatJpeg));
            this.fileFormatvaluewithoutMultiff8bit = new List<DocumentTypeBean.FILE_FORMAT>();
            this.fileFormatvaluewithoutMultiff8bit.Add(DocumentTypeBean.FILE_FORMAT.BITMAP);
            this.fileFormatvaluewithoutMultiff8bit.Add(DocumentTypeBean.FILE_FORMAT.TIFF);
            this.fileFormatvaluewithoutMultiff8bit.Add(DocumentTypeBean.FILE_FORMAT.JPEG);
            // The monochrome lists offer no JPEG, giving three entries: BMP, TIFF and Multipage
            // TIFF.
            this.fileFormatMonochro = new List<IconData>();
            this.fileFormatMonochro.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_32.png")), Strings.FileFormatBMP));
            this.fileFormatMonochro.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_32.png")), Strings.FileFormatTIFF));
            this.fileFormatMonochro.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_32.png")), Strings.FileFormatMultipageTiff));
            this.fileFormatvalueMonochro = new List<DocumentTypeBean.FILE_FORMAT>();
            this.fileFormatvalueMonochro.Add(DocumentTypeBean.FILE_FORMAT.BITMAP);
            this.fileFormatvalueMonochro.Add(DocumentTypeBean.FILE_FORMAT.TIFF);
            this.fileFormatvalueMonochro.Add(DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF);
            // Monochrome without Multipage TIFF leaves just two entries, BMP and TIFF.
            this.fileFormatwithoutMultiffMonochro = new List<IconData>();
            this.fileFormatwithoutMultiffMonochro.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_BMP_32.png")), Strings.FileFormatBMP));
            this.fileFormatwithoutMultiffMonochro.Add(new IconData(new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_16.png")), new BitmapImage(new Uri("pack://application:,,/assets/icn_Destination_TIF_32.png")), Strings.FileFormatTIFF));
            this.fileFormatvaluewithoutMultiffMonochro = new List<DocumentTypeBean.FILE_FORMAT>();
            this.fileFormatvaluewithoutMultiffMonochro.Add(DocumentTypeBean.FILE_FORMAT.BITMAP);
            this.fileFormatvaluewithoutMultiffMonochro.Add(DocumentTypeBean.FILE_FORMAT.TIFF);
            // Runs after all six pairs of format lists are filled. It receives the in-use
            // profile's release settings and its switch-by-code-sheet mode; format and compression
            // are set right after.
            this.SetFileProperties(this.m_UsingdocumentProfileInfo.ReleaseSettingsInfo, this.m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
            this.SetFileFormatAndCompression();
            this.m_bPrintPageCounter = this.m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter;
            this.m_bPrintBatchFolderPageCounter = this.m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintBatchFolderPageCounter;
            // The minimum digit count is held as text for the view, so an int of 4 becomes "4".
            this.m_strPcMinDigit = this.m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_iPcMinDigit.ToString();
            this.m_strNetworkID = this.m_UsingdocumentProfileInfo.DestinationSettings.m_NetworkFolder.m_strNetworkFolderID;
            this.m_strNetworkPassword = this.m_UsingdocumentProfileInfo.DestinationSettings.m_NetworkFolder.m_strNetworkFolderPassword;
            this.m_bNetworkWindowsAuth = this.m_UsingdocumentProfileInfo.DestinationSettings.m_NetworkFolder.m_bUseDefaultCred;
            // The network ID and password inputs are enabled only when default Windows credentials
            // are not used. When m_bUseDefaultCred is true, networkIsEnabled is false.
            this.networkIsEnabled = !this.m_UsingdocumentProfileInfo.DestinationSettings.m_NetworkFolder.m_bUseDefaultCred;
            this.CRSModel = new LinkSharpPoint();
            this.m_strSharePointURL = this.m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointURL;
            this.m_strID = this.m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointID;
            this.m_strSharePointPassword = this.m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointPassword;
            this.m_strSharePointLibraryUrl = this.m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointLibraryName;
            this.m_strSharePointContentsType = this.m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strContentType;
            this.m_bSharePointWindowsAuth = this.m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_bUseDefaultCred;
            // This follows the same rule as the network folder: the SharePoint ID inputs are
            // disabled while default credentials are in use.
            this.SharePointIDIsEnabled = !this.m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_bUseDefaultCred;
            // The library list is seeded with the stored library value, if there is one, and index
            // 0 selects it. Otherwise the list stays empty and index -1 means nothing is selected.
            // The library value must not be null here, since Equals is called on it.
            this._LibraryList = new List<string>();
            if (!this.m_strSharePointLibraryUrl.Equals(string.Empty))
            {
                this._LibraryList.Add(this.m_strSharePointLibraryUrl);
                this._iLibraryIndex = 0;
            }
            else
            {
                this._iLibraryIndex = -1;
            }
            // Raises the change notification for strLibraryList so that bindings re-read the list
            // and index just set.
            this.OnPropertyChanged("strLibraryList");
            // When the URL is not the CMIS repository endpoint and the library value contains a
            // slash, only the text after the last slash is kept. For "sites/docs/Shared" (length
            // 17), the last slash is at 10, so Substring(11, 6) gives "Shared". A trailing slash
            // gives an empty string. The library list above still holds the full value, because it
            // was filled before this trim.
            if (!this.m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories") && this.m_strSharePointLibraryUrl.Contains("/"))
            {
                int lastSlash = this.m_strSharePointLibraryUrl.LastIndexOf("/");
                this.m_strSharePointLibraryUrl = this.m_strSharePointLibraryUrl.Substring(lastSlash + 1, (this.m_strSharePointLibraryUrl.Length - lastSlash) - 1);
            }
            // The content type list follows the same pattern as the library list. IsNullOrEmpty is
            // used here, so a null content type just leaves the list empty with index -1.
            this._ContentTypeList = new List<string>();
            if (!string.IsNullOrEmpty(this.m_strSharePointContentsType))
            {
                this._ContentTypeList.Add(this.m_strSharePointContentsType);
                this._iContentsTypeIndex = 0;
            }
            else
            {
                this._iContentsTypeIndex = -1;
            }
            this.OnPropertyChanged("strContentsTypeList");
            // The FTP folder and context menu name are not loaded from the profile; they start
            // empty.
            this.m_strFtpFolder = string.Empty;
            this.m_strFtpContextMenuName = string.Empty;
            // The collection is created only if it does not already exist. If it does exist, the
            // entries below are appended to what it already holds.
            if (this._imprinterCompressionList == null)
            {
                this._imprinterCompressionList = new ObservableCollection<string>();
            }
            // With batch folder use on there are four imprinter choices, at indexes 0 to 3.
            // Otherwise only the first two exist, index 0 for not linked and index 1 for page
            // counter.
            if (this.m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder)
            {
                this._imprinterCompressionList.Add(Strings.LabelNotLinkImprinter);
                this._imprinterCompressionList.Add(Strings.CheckBoxPrintPageCounter);
                this._imprinterCompressionList.Add(Strings.RadioPrintBatchFolder);
                this._imprinterCompressionList.Add(Strings.CheckBoxPrintBatchFolderAndPage);
            }
            else
            {
                this._imprinterCompressionList.Add(Strings.LabelNotLinkImprinter);
                this._imprinterCompressionList.Add(Strings.CheckBoxPrintPageCounter);
            }
            // The selected index comes from the profile flags, checked in this order. Not linked
            // with the printer gives 0. The batch folder page counter flag gives 3. No page
            // counter gives 2. Any other case gives 1. The minimum-digit control stays visible
            // only for index 3. For example, linked with page counter true and batch folder page
            // counter false gives index 1 with the control hidden.
            this.ImprinterIminimumVisibility = Visibility.Visible;
            if (!this.m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter)
            {
                this.ImprinterSelectedCompressionIndex = 0;
                this.ImprinterIminimumVisibility = Visibility.Hidden;
            }
            else if (this.m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintBatchFolderPageCounter)
            {
                this.ImprinterSelectedCompressionIndex = 3;
                this.ImprinterIminimumVisibility = Visibility.Visible;
            }
            else if (!this.m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter)
            {
                this.ImprinterSelectedCompressionIndex = 2;
                this.ImprinterIminimumVisibility = Visibility.Hidden;
            }
            else
            {
                this.ImprinterSelectedCompressionIndex = 1;
                this.ImprinterIminimumVisibility = Visibility.Hidden;
            }
            // The output type list is set last, after all destination fields above have been
            // loaded.
            this.SetOutPutTypeList();
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets to true only the flag matching the pixel type: BIN sets isBM, GRAY8 sets isGray and
        /// COLOR24 sets isColor. It never sets any flag to false, so the caller must start all
        /// three at false. Any other pixel kind leaves all three flags unchanged.
        /// </summary>
        private void GetPixelColor(ref bool isColor, ref bool isGray, ref bool isBM, DocumentTypeBean.PIXEL_TYPE_KIND pixelType)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            switch (pixelType)
            {
                case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                    isBM = true;
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                    isGray = true;
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                    isColor = true;
                    break;
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Converts localized compression labels back to enum values by comparing each label
        /// against the Strings resources with String.Equals, which is ordinal and case-sensitive.
        /// Input order is kept. A label matching no resource is skipped, so the result can be
        /// shorter than the input. For example, the LZW label followed by an unknown string yields
        /// a list holding just LZW. A null entry in the list would throw, since Equals is called on
        /// it.
        /// </summary>
        private List<DocumentTypeBean.COMPRESSION_TYPE> GetCompressionValueList(List<string> CompressionList)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            List<DocumentTypeBean.COMPRESSION_TYPE> list = new List<DocumentTypeBean.COMPRESSION_TYPE>();
            foreach (string str in CompressionList)
            {
                // The checks run in a fixed order and the first match wins. If two resources ever
                // held the same text, the earlier branch would decide the value.
                if (str.Equals(Strings.CompressionNone))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.NONE);
                }
                else if (str.Equals(Strings.CompressionG4))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.G4);
                }
                else if (str.Equals(Strings.CompressionG3_1D))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.G3_1D);
                }
                else if (str.Equals(Strings.CompressionG3_2D))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.G3_2D);
                }
                else if (str.Equals(Strings.CompressionJBig))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.JBIG);
                }
                else if (str.Equals(Strings.CompressionLzw))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.LZW);
                }
                else if (str.Equals(Strings.CompressionPackbits))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.PACKBITS);
                }
                else if (str.Equals(Strings.CompressionJpeg))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.JPEG);
                }
                else if (str.Equals(Strings.CompressionProgressiveJpeg))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.PROGRESSIVEJPEG);
                }
                else if (str.Equals(Strings.StrConfigJPEG2000))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.JPEG2000);
                }
                else if (str.Equals(Strings.CompressionSoftwDetermined))
                {
                    list.Add(DocumentTypeBean.COMPRESSION_TYPE.SOFTWARE_DETERMINED);
                }
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return list;
        }

        /// <summary>
        /// Asks CommonFunc.GetCompressionList which compression types apply to the given file
        /// format, pixel type and multi-colour flag, then turns each type into its localized label.
        /// The labels keep the order of the types returned. Any type not among the cases below is
        /// dropped without a label. The labels produced here are the same strings
        /// GetCompressionValueList matches, so passing this result back through it gives the
        /// original types.
        /// </summary>
        private List<string> GetCompressionList(DocumentTypeBean.FILE_FORMAT fileFormat, DocumentTypeBean.PIXEL_TYPE_KIND pixelType, bool MultiColor)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            List<string> list = new List<string>();
            List<DocumentTypeBean.COMPRESSION_TYPE> compressionTypes = CommonFunc.GetCompressionList(fileFormat, pixelType, MultiColor);
            foreach (DocumentTypeBean.COMPRESSION_TYPE compression_type in compressionTypes)
            {
                // Each case adds exactly one label. If a new COMPRESSION_TYPE is to be offered, it
                // needs a case here and a matching branch in GetCompressionValueList; otherwise it
                // is silently omitted.
                switch (compression_type)
                {
                    case DocumentTypeBean.COMPRESSION_TYPE.SOFTWARE_DETERMINED:
                        list.Add(Strings.CompressionSoftwDetermined);
                        break;

                    case DocumentTypeBean.COMPRESSION_TYPE.PROGRESSIVEJPEG:
                        list.Add(Strings.CompressionProgressiveJpeg);
                        break;

                    case DocumentTypeBean.COMPRESSION_TYPE.PACKBITS:
                        list.Add(Strings.CompressionPackbits);
                        break;

                    case DocumentTypeBean.COMPRESSION_TYPE.NONE:
                        list.Add(Strings.CompressionNone);
                        break;

                    case DocumentTypeBean.COMPRESSION_TYPE.LZW:
                        list.Add(Strings.CompressionLzw);
                        break;

                    case DocumentTypeBean.COMPRESSION_TYPE.JPEG2000:
                        list.Add(Strings.StrConfigJPEG2000);
                        break;

                    case DocumentTypeBean.COMPRESSION_TYPE.JPEG:
                        list.Add(Strings.CompressionJpeg);
                        break;

                    case DocumentTypeBean.COMPRESSION_TYPE.JBIG:
                        list.Add(Strings.CompressionJBig);
                        break;

                    case DocumentTypeBean.COMPRESSION_TYPE.G4:
                        list.Add(Strings.CompressionG4);
                        break;

                    case DocumentTypeBean.COMPRESSION_TYPE.G3_2D:
                        list.Add(Strings.CompressionG3_2D);
                        break;

                    case DocumentTypeBean.COMPRESSION_TYPE.G3_1D:
                        list.Add(Strings.CompressionG3_1D);
                        break;
                }
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return list;
        }
    }
}
