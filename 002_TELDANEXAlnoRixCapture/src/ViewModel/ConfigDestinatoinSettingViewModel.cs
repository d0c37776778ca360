/*
 * Holds the state behind a destination settings screen. Three parallel slots, named Sharp One, Two
 * and Three, each keep front and back pixel kinds, a file format list and a compression list with
 * selected indexes, and drop-down open flags. Further fields hold SharePoint, release API, network
 * folder, FTP and counter settings, plus the Visibility values that show or hide each settings
 * group. The view is held only through a weak reference, so this view model does not keep a
 * discarded view alive. The document type channel is looked up again on every read rather than
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// [ClassOverview]
    /// Config Destination Setting List class
    /// [Function]
    /// Config Destination Setting List class Bind XMAL Code
    /// </summary>
    
    public partial class ConfigDestinatoinSettingViewModel : WorkspaceViewModel
    {        
        /// <summary>
        /// Two document type beans of the same type are held side by side as public fields, so any
        /// caller can replace either one directly.
        /// </summary>
        public TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean m_UsingdocumentProfileInfo;
        public TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean m_ReadOnlydocumentProfile;
       
        public TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.CONFIG_MODE m_ConfigMode;
        public bool m_bIsDocumentTypeModify;
        public bool m_bIsDocumentSaved;
        public bool m_bIsJobSaved;
        public bool m_bIsEditDriverProfile = false;       
        /// <summary>
        /// Null when no view has been assigned or null was assigned. Otherwise it wraps the view
        /// without keeping it from being collected.
        /// </summary>
        private WeakReference _viewHolder;
        private string m_strProgramPath;
        private string m_strArgument;
        private string m_strApplicationWorkFolder;    
        private bool m_bUseFixedNameChecked;
        public TELDANEX.AlnoRix.Capture.Util.FtpFolder ftpFolder;
        
        private RelayCommand _Command;
        
        // Sharp 1
        private bool m_bFrontAndBackSharpOne;
        /// <summary>
        /// Each slot keeps front and back pixel kinds, a pixel kind tied to its file format, and
        /// two flags. The same pattern repeats for slots Two and Three, so a change to one slot's
        /// fields usually has to be mirrored in the other two.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PIXEL_TYPE_KIND FrontPixelSharpOne;
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PIXEL_TYPE_KIND BackPixelSharpOne;
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PIXEL_TYPE_KIND FileFormatPixelSharpOne;
        private bool m_bMultiColorSharpOne;
        // Sharp 2
        private bool m_bFrontAndBackSharpTwo;
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PIXEL_TYPE_KIND FrontPixelSharpTwo;
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PIXEL_TYPE_KIND BackPixelSharpTwo;
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PIXEL_TYPE_KIND FileFormatPixelSharpTwo;
        private bool m_bMultiColorSharpTwo;
        // Sharp 3
        private bool m_bFrontAndBackSharpThree;
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PIXEL_TYPE_KIND FrontPixelSharpThree;
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PIXEL_TYPE_KIND BackPixelSharpThree;
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PIXEL_TYPE_KIND FileFormatPixelSharpThree;
        private bool m_bMultiColorSharpThree;
        
        /// <summary>
        /// Format choices shown for each slot as IconData. They sit alongside the FILE_FORMAT value
        /// lists declared further down.
        /// </summary>
        List<IconData> _sharpOneFileFormatList;
        List<IconData> _sharpTwoFileFormatList;
        List<IconData> _sharpThreeFileFormatList;
        
        /// <summary>
        /// These selection indexes have no initializer, so they start at 0, unlike the folder and
        /// name indexes below, which start at -1.
        /// </summary>
        private int _sharpOneFileFormatIndex;
        private int _sharpTwoFileFormatIndex;
        private int _sharpThreeFileFormatIndex;
                   
        // All compression List
        List<string> _sharpOneCompressionList;
        List<string> _sharpTwoCompressionList;
        List<string> _sharpThreeCompressionList;
        
        /// <summary>
        /// Compression selection indexes also default to 0, which points at the first entry once a
        /// compression list is filled.
        /// </summary>
        private int _sharpOneCompressionIndex;
        private int _sharpTwoCompressionIndex;
        private int _sharpThreeCompressionIndex;
        
        // File Setting
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FILE_FORMAT> _sharpOneFileFormatValueList;
        /// <summary>
        /// Per-slot FILE_FORMAT values kept next to the displayed icon lists. The COMPRESSION_TYPE
        /// lists below follow the same per-slot layout.
        /// </summary>
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FILE_FORMAT> _sharpTwoFileFormatValueList;
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FILE_FORMAT> _sharpThreeFileFormatValueList;
        
        // Compression Setting
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.COMPRESSION_TYPE> _sharpOneCompressionValueList;
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.COMPRESSION_TYPE> _sharpTwoCompressionValueList;
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.COMPRESSION_TYPE> _sharpThreeCompressionValueList;
        
        /// <summary>
        /// Candidate format sets per pixel depth: 24-bit, 8-bit and monochrome. Each depth has a
        /// plain set and a withoutMultiff set, and every set is an IconData list paired with a
        /// FILE_FORMAT list.
        /// </summary>
        List<IconData> fileFormat24bit ;
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FILE_FORMAT> fileFormatvalue24bit;
       
        List<IconData> fileFormatwithoutMultiff24bit ;
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FILE_FORMAT> fileFormatvaluewithoutMultiff24bit;
        
        List<IconData> fileFormat8bit ;
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FILE_FORMAT> fileFormatvalue8bit ;
        
        List<IconData> fileFormatwithoutMultiff8bit ;
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FILE_FORMAT> fileFormatvaluewithoutMultiff8bit ;
        
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FILE_FORMAT> fileFormatvalueMonochro  ;
        List<IconData> fileFormatMonochro ;
        
        List<IconData> fileFormatwithoutMultiffMonochro ;
        List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FILE_FORMAT> fileFormatvaluewithoutMultiffMonochro  ;

        // Counter
        private bool m_bPrintPageCounter;
        private bool m_bPrintBatchFolderPageCounter;
        /// <summary>
        /// The minimum digit count for the page counter is held as a string, so this field does not
        /// enforce that it is numeric.
        /// </summary>
        private string m_strPcMinDigit;
                
        // SharePoint Label
        private List<string> _LibraryList;
        /// <summary>
        /// Library and content type names for SharePoint. Their selections are tracked by
        /// _iLibraryIndex and _iContentsTypeIndex, which start at -1.
        /// </summary>
        private List<string> _ContentTypeList;
        private List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field> newSPSFieldList;
        
        // SharePoint TextBox
        public string m_strSharePointLibraryUrl;       
        private string m_strID;
        public string m_strSharePointURL;
        private string m_strSharePointPassword;      
        private string m_strSharePointContentsType;
        private bool m_bSharePointWindowsAuth;
        
        // OCR
        private bool m_bRELEASEAPIWindowsAuth;
        /// <summary>
        /// Public flags that start false and can be set from outside this class.
        /// </summary>
        public bool bMarkLibraryReback = false;
        public bool bMarkContentTypeReback = false;
        public bool bIsCancelTo = false;
        
        // Network Folder
        private string m_strNetworkID;
        private string m_strNetworkPassword;
        private bool m_bNetworkWindowsAuth;
        
        public string m_strFtpFolder;
        private string m_strFtpContextMenuName;
        
        private int subViewNum;  
        /// <summary>
        /// The setter accepts 0 to 6 only. For example, assigning 7 or -1 is ignored and the
        /// previous value stays, with no exception raised.
        /// </summary>
        public int SubViewNum
        {
            get
            {
                return subViewNum;
            }
            set
            {
                if(value >= 0 && value < 7)
                {
                    subViewNum = value;
                }
            }
        }

        private TELDANEX.AlnoRix.Capture.Util.LinkSharpPoint CRSModel;

        /// <summary>
        /// The getter casts Target with as, so a view collected between the IsAlive check and the
        /// read yields null rather than throwing. The setter wraps each non-null view in a new
        /// WeakReference, and a null clears the holder.
        /// </summary>
        public TELDANEX.AlnoRix.Capture.View.ConfigDestinatoinSettingView view
        {
            get
            {
                return (_viewHolder != null && _viewHolder.IsAlive) ? (_viewHolder.Target as TELDANEX.AlnoRix.Capture.View.ConfigDestinatoinSettingView) : null;
            }
            set
            {
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    _viewHolder = new WeakReference(value);
                }
            }
        }
        /// <summary>
        ///CmBtn setting
        ///To indicate whether the drop down box is open
        /// </summary>
        public bool _sharpOneFolderContextMenuIsOpen;
        /// <summary>
        /// One public open flag per slot for its folder drop-down and its file name drop-down, six
        /// flags in all.
        /// </summary>
        public bool _sharpOneFileNameContextMenuIsOpen;
        public bool _sharpTwoFolderContextMenuIsOpen;
        public bool _sharpTwoFileNameContextMenuIsOpen;
        public bool _sharpThreeFolderContextMenuIsOpen;
        public bool _sharpThreeFileNameContextMenuIsOpen;
        // Initialization information
        public ConfigDestinatoinSettingViewModel(TELDANEX.AlnoRix.Capture.View.ConfigDestinatoinSettingView _view)
        {
        }

        /// <summary>
        /// Each read calls CommunicationTool.Instance.GetProc with the SCAN key and asks the result
        /// for its document type bean channel. Repeated reads repeat the lookup.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                return TELDANEX.AlnoRix.Capture.Model.CommunicationTool.Instance.GetProc(TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetDocumentTypeBeanChannel(true);
            }
        }

        // SharePoint library index
        private int _iLibraryIndex = -1;
        // SharePoint Contents Type index
        private int _iContentsTypeIndex = -1;

        // OCRSharePoint library str
        private ObservableCollection<string> _RELEASEAPILibraryList = new ObservableCollection<string>();
        // OCRSharePoint Contents Type str
        private ObservableCollection<string> _ReleaseAPIContentsTypeList = new ObservableCollection<string>();        
        // OCRSharePoint library index
        private int _iRELEASEAPILibraryIndex = -1;
        // OCRSharePoint Contents Type index
        private int _iRELEASEAPIContentsTypeIndex = -1;
        
        // OCR url
        private string m_strRELEASEAPIURL = string.Empty;
        /// <summary>
        /// Release API text fields start as empty strings rather than null, so they can be compared
        /// or measured before any value is loaded.
        /// </summary>
        private string m_strRELEASEAPIID = string.Empty;
        private string m_strRELEASEAPIPassword = string.Empty;
        private string m_strRELEASEAPILibraryUrl = string.Empty;
        private string m_strRELEASEAPIContentsType = string.Empty;
        public bool m_ReleaseAPISelectionChangedType = true;

        public string strPrevLibraryUrl = string.Empty;
        private string strPrevContentTye = string.Empty;
        public string strSharePointurl = string.Empty;

        /// <summary>
        ///CmBtn setting
        /// Sharp 1 2 3
        ///Folder Name Selected Value
        ///File Name Selected Value
        /// </summary>
        public int m_iSharpOneFolderIndex = -1;
        /// <summary>
        /// All six folder and name indexes start at -1, the index WPF selectors use for no
        /// selection. This lets a slot with nothing chosen be told apart from one whose first entry
        /// (index 0) is chosen.
        /// </summary>
        public int m_iSharpOneNameIndex = -1;
        public int m_iSharpTwoFolderIndex = -1;
        public int m_iSharpTwoNameIndex = -1;
        public int m_iSharpThreeFolderIndex = -1;
        public int m_iSharpThreeNameIndex = -1;

        /// <summary>
        ///ImprinterPrint setting
        /// Imprinter compression type
        /// Imprinter selected compression index
        /// ImprinterIminimum visibility
        /// </summary>
        private ObservableCollection<String> _imprinterCompressionList = new ObservableCollection<String>();
        private int _imprinterSelectedCompressionIndex = -1;
        /// <summary>
        /// Hidden keeps the element's layout space, unlike Collapsed. Showing the imprinter or
        /// Windows authentication controls later therefore does not shift the neighbouring
        /// controls.
        /// </summary>
        private System.Windows.Visibility _imprinterIminimumVisibility = System.Windows.Visibility.Hidden;

        private int outPutTypeIndex = -1;        
        private System.Windows.Visibility showReleaseAPIWindowsAuth = System.Windows.Visibility.Hidden;
        // OCR visibility
        private System.Windows.Visibility showReleaseAPISetting = System.Windows.Visibility.Collapsed;
        /// <summary>
        /// The destination-specific groups start Collapsed and take no space, so none of these
        /// panels appears until its Visibility is set to Visible.
        /// </summary>
        private System.Windows.Visibility showFtpFolderSettings = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility showCounterSettings = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility showPdfJpegOption = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility backgroudShow = System.Windows.Visibility.Collapsed;

        System.Windows.Visibility showSharePointSetting = System.Windows.Visibility.Collapsed;
        System.Windows.Visibility showFtpSetting = System.Windows.Visibility.Collapsed;
        System.Windows.Visibility showExtAppSetting = System.Windows.Visibility.Collapsed;
        
        private System.Windows.Visibility showNetworkForlderSetting = System.Windows.Visibility.Collapsed;
        
        /// <summary>
        /// Starts as an empty collection, so it can be bound before any FTP folders are added.
        /// </summary>
        private ObservableCollection<TELDANEX.AlnoRix.Capture.View.PropertyNodeItem> ftpFolderList = new ObservableCollection<TELDANEX.AlnoRix.Capture.View.PropertyNodeItem>();
       
        /// <summary>
        /// Unlike the other collections here, this one has no initializer and is null until
        /// assigned.
        /// </summary>
        private ObservableCollection<ConfigDestinationOutPutTypeViewModel> listOutPutType;
        /// <summary>
        /// With no initializer this takes the enum default, Visibility.Visible, so it starts shown
        /// while the other groups start Collapsed or Hidden.
        /// </summary>
        private System.Windows.Visibility showReleaseConnect;
        /// <summary>
        /// The enabled flags default to false, so the controls bound to them start disabled until
        /// set.
        /// </summary>
        private bool releaseAPIIDIsEnabled;
        /// <summary>
        /// Warning flags for each slot start false, meaning no warning message is shown at first.
        /// </summary>
        private bool m_isSharpOneWarningMessageShow = false;
        private bool m_isSharpTwoWarningMessageShow = false;
        private bool m_isSharpThreeWarningMessageShow = false;
        private bool sharePointIDIsEnabled;
        private bool networkIsEnabled;
    }
}
