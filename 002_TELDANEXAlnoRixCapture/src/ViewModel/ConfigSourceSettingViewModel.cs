/*
 * Backs the scanner "Source" settings page. Check boxes and combo boxes read and write fields of a
 * working DocumentTypeBean, and each edit calls UpdateToolSaveButtonEnable, which compares that
 * bean with a read-only copy to set the toolbar Save button. Each combo's choice list is rebuilt
 * from the profile's release settings, with a parallel enum list so a selected index maps to a
 * bean value and back. Driver-profile edit, save and rename go through the scan process channel;
 * selecting a profile runs SetSelectedDriverProfile, which reloads release info and rebuilds the
 * lists. The view is held weakly, and most methods need it to be alive.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ConfigSourceSettingModelに格納するのロジック処理クラス
    /// </summary>
    public class ConfigSourceSettingViewModel : WorkspaceViewModel
    {
        #region 変数
        // ConfigSourceSettingView object
        public ConfigSourceSettingView view
        {
            // Returns null when no view was set or the view has been collected. The IsEnabled
            // setters and UpdateToolSaveButtonEnable check for null; the dialog handlers,
            // GetScannerList and AddAsteriskBeforDriverProfile use the result directly, so they
            // need a live view.
            get { if (_viewHolder == null || !_viewHolder.IsAlive) return null; return _viewHolder.Target as ConfigSourceSettingView; }
            // The WeakReference lets the view be collected while this view model is still
            // referenced. Setting null drops the holder, which the getter treats the same as a
            // dead reference.
            set
            {
                if (value == null)
                    _viewHolder = null;
                else
                    _viewHolder = new WeakReference(value);
            }
        }

        /// <summary>
        /// Working copy of the document type. Every option setter and SelectedIndex setter writes
        /// into it. It is passed by ref to Utilities.SetSelectedDriverProfile and
        /// GetScannerProfileList, so those calls may swap the instance this field points to.
        /// </summary>
        public DocumentTypeBean m_UsingdocumentProfileInfo;     //　メモリー上のデータ存储します
        /// <summary>
        /// Baseline that UpdateToolSaveButtonEnable compares the working copy against. This class
        /// assigns it only in the constructor.
        /// </summary>
        public DocumentTypeBean m_ReadOnlydocumentProfile;      //　ドキュメントタイプの情報（読込専用）
        /// <summary>
        /// Document-type channel of the scan process, set in the constructor. It serves scanner
        /// lists, driver-profile lists and selection, and the CheckOpenScanner / StopTwainMonitor
        /// pair around driver dialogs.
        /// </summary>
        public IDocumentTypeBean iDocumentTypeBean;
        /// <summary>
        /// Used with m_bIsJobSaved by the three IsEnabled*Profile setters. In EDIT mode with a
        /// saved job, an enabled profile button is still drawn at opacity 0.25.
        /// </summary>
        public CommonFunc.CONFIG_MODE m_ConfigMode;
        public bool m_bIsDocumentTypeModify;
        public bool m_bIsDocumentSaved;
        public bool m_bIsJobSaved;
        /// <summary>
        /// When true, GetDriverProfileList shows the selected profile with a leading asterisk.
        /// AddAsteriskBeforDriverProfile sets it for ISIS and clears it for TWAIN.
        /// SetSelectedDriverProfile clears it whenever it reloads release info.
        /// </summary>
        public bool m_bIsEditDriverProfile;

        /// <summary>
        /// Scanner entries as shown, with the port part stripped from each name. GetScannerList
        /// keeps this list in the same order as _scannerNameListOrg, which holds full names, so one
        /// combo index addresses the same scanner in both.
        /// </summary>
        private ObservableCollection<IconData> _scannerNameList = null;
        private ObservableCollection<IconData> _scannerNameListOrg = new ObservableCollection<IconData>();
        private ObservableCollection<string> _driverProfileList = null;
        private WeakReference _viewHolder;
        /// <summary>
        /// Blocks a second ShowDriverDialog while one is in progress. Set before the settings
        /// dialog opens; cleared by ShowScanDiaologWorkerCompleted or by the failure paths in
        /// ShowDriverDialog.
        /// </summary>
        private bool m_bIsDriverDialogsShowing;
        private ObservableCollection<IconData> _colorModeList;
        /// <summary>
        /// Each *ValueList holds, at the same position, the enum value for the IconData entry shown
        /// in the matching combo. The SelectedIndex properties convert between the two through
        /// IndexOf and the list indexer.
        /// </summary>
        private List<DocumentTypeBean.COLOR_MODE> _colorModeValueList = new List<DocumentTypeBean.COLOR_MODE>();
        private ObservableCollection<IconData> _resolutionList;
        private List<DocumentTypeBean.RESOLUTION_TYPE> _resolutionValueList = new List<DocumentTypeBean.RESOLUTION_TYPE>();
        private ObservableCollection<IconData> _paperSizeList;
        private List<DocumentTypeBean.PAPER_SIZE> _paperSizeValueList = new List<DocumentTypeBean.PAPER_SIZE>();
        private ObservableCollection<IconData> _paperSupplyList;
        private List<DocumentTypeBean.PAPER_SUPPLY> _paperSupplyValueList = new List<DocumentTypeBean.PAPER_SUPPLY>();
        private ObservableCollection<IconData> _continuousScanList;
        private List<DocumentTypeBean.CONTINUE_SCAN_MODE> _continuousScanValueList = new List<DocumentTypeBean.CONTINUE_SCAN_MODE>();
        /// <summary>
        /// Has no value list. Position 0 and 1 map directly to the boolean after-scan correction
        /// flag in AfterScanCorrectionSelectedIndex.
        /// </summary>
        private ObservableCollection<IconData> _afterScanCorrectionList;
        /// <summary>
        /// Last values passed to the IsEnabledRenameProfile, IsEnabledSaveProfile and
        /// IsEnabledEditProfile setters; they start as true.
        /// </summary>
        private bool bRenameProfileCheck = true;
        private bool bSaveProfileCheck = true;
        private bool bEditProfileCheck = true;
        private bool bAutoImageCheck;
        private bool bMultiFeedCheck;
        private bool bAfterScanCloseCheck;
        /// <summary>
        /// Holds whichever command was created last. Each read of EditDriverProfile,
        /// SaveDriverProfile or RenameDriverProfile builds a new RelayCommand and overwrites this
        /// field.
        /// </summary>
        private RelayCommand _Command;
        #endregion
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ReadOnlydocumentProfile">表示用ドキュメントタイプ情報クラス</param>
        /// <param name="UsingdocumentProfileInfo">使用ドキュメントタイプ情報クラス</param>
        public ConfigSourceSettingViewModel(DocumentTypeBean ReadOnlydocumentProfile,
                                            DocumentTypeBean UsingdocumentProfileInfo,
                                            CommonFunc.CONFIG_MODE configMode,
                                            bool isDocumentTypeModify,
                                            bool isDocumentSaved,
                                            bool isJobSaved,
                                            bool isEditDriverProfile)
        {
            // The steps run in a fixed order. The working profile is stored before SetDeviceEnable
            // runs, because that method writes through the MarkAIQCPage and MarkMultifeed setters
            // into the bean. The view is not attached yet, so the Save-button update inside those
            // setters does nothing here.
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            //Load Readonly documentProfile
            m_ReadOnlydocumentProfile = ReadOnlydocumentProfile;

            //Load UsingdocumentProfileInfo
            m_UsingdocumentProfileInfo = UsingdocumentProfileInfo;
            m_ConfigMode = configMode;
            m_bIsDocumentTypeModify = isDocumentTypeModify;
            m_bIsDocumentSaved = isDocumentSaved;

            // Gets the document-type channel from the scan process proxy. No exception is caught
            // here, so a failure to obtain the channel makes the constructor throw.
            iDocumentTypeBean = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetDocumentTypeBeanChannel(true);

            m_bIsJobSaved = isJobSaved;
            m_bIsEditDriverProfile = isEditDriverProfile;
            // The scanner name is passed in, but the result depends only on the two local check
            // strings and the working bean's release-after-scan flag.
            SetDeviceEnable(UsingdocumentProfileInfo.m_strScannerName);
            // Fills the layout height and width properties before the view binds to them; those
            // properties raise no change notification.
            SetTrivialProperties();
            m_bIsDriverDialogsShowing = false;
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Takes nothing from the passed view. All fields keep their initializers and the view
        /// holder stays empty; profile-backed properties need m_UsingdocumentProfileInfo, which
        /// this constructor does not set.
        /// </summary>
        public ConfigSourceSettingViewModel(ConfigSourceSettingView _view)
        {


        }

        #region 「Source」->「Option」->「Mark AIQC Page」
        /// <summary>
        /// 「Source」->「Option」->「Mark AIQC Page」
        /// </summary>
        public bool MarkAIQCPage
        {
            get
            {
                // Reads the working bean directly, so the check box always shows the current
                // in-memory value, even one set elsewhere through SetDeviceEnable.
                return m_UsingdocumentProfileInfo.m_bMarkAutomaticImageQualityChecker;
            }
            set
            {
                // The bean is written before UpdateToolSaveButtonEnable so that the comparison
                // with the read-only copy already sees the new value. The other option setters
                // follow the same order.
                m_UsingdocumentProfileInfo.m_bMarkAutomaticImageQualityChecker = value;
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("MarkAIQCPage");
            }
        }
        #endregion
        #region 「Source」->「Option」->「Mark Multifeed」
        /// <summary>
        /// 「Source」->「Option」->「Mark Multifeed」
        /// </summary>
        public bool MarkMultifeed
        {
            get
            {
                return m_UsingdocumentProfileInfo.m_bMarkMultifeed;
            }
            set
            {
                // SetDeviceEnable clears this through the setter while EnabledMarkMultifeed is
                // false, so the bean never keeps a multifeed mark that the UI cannot change.
                m_UsingdocumentProfileInfo.m_bMarkMultifeed = value;
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("MarkMultifeed");
            }
        }
        #endregion
        #region 「Source」->「Option」->「Mark Blank Pages」
        /// <summary>
        /// 「Source」->「Option」->「Mark Blank Pages」
        /// </summary>
        public bool MarkBlankPages
        {
            get
            {
                return m_UsingdocumentProfileInfo.m_bMarkBlankPages;
            }
            set
            {
                // Unlike the mark options above, this flag has no enable counterpart that
                // SetDeviceEnable clears; it is set only by the bound check box.
                m_UsingdocumentProfileInfo.m_bMarkBlankPages = value;
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("MarkBlankPages");
            }
        }
        #endregion

        #region 「Source」->「Option」->「QC by user after scan」

        /// <summary>
        /// 「Source」->「Option」->「QC by user after scan」
        /// </summary>
        public bool SkipQC
        {
            get
            {
                return this.m_UsingdocumentProfileInfo.m_bIsSkipQC;
            }

            set
            {
                this.m_UsingdocumentProfileInfo.m_bIsSkipQC = value;
                UpdateToolSaveButtonEnable();
                // The two derived properties below have no setters. Their getters are recomputed
                // from the working bean, so they are notified whenever SkipQC, ReleaseAfterScan or
                // SkipIndex changes.
                this.OnPropertyChanged("SkipQC");
                this.OnPropertyChanged("ReleaseAfterScanWarningShow");
                this.OnPropertyChanged("IsSkipIndexShow");
            }
        }
        #endregion

        #region 「Source」->「Option」->「Minimize Scan Window」
        /// <summary>
        /// 「Source」->「Option」->「Minimize Scan Window」
        /// </summary>
        public bool ScanWindowMinimize
        {
            get
            {
                return m_UsingdocumentProfileInfo.m_bScanWindowMinimize;
            }
            set
            {
                m_UsingdocumentProfileInfo.m_bScanWindowMinimize = value;
                // Minimizing the scan window and displaying scanned pages exclude each other.
                // Turning this on clears ScanDisplayPages; turning it off leaves ScanDisplayPages
                // as it is.
                if (value)
                {
                    ScanDisplayPages = false;
                }

                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ScanWindowMinimize");
            }
        }
        #endregion

        #region 「Source」->「Option」->「Close Window After Scan」
        /// <summary>
        /// 「Source」->「Option」->「Close Window After Scan」
        /// </summary>
        public bool AfterScanClose
        {
            get
            {
                return m_UsingdocumentProfileInfo.m_bAfterScanClose;
            }
            set
            {
                m_UsingdocumentProfileInfo.m_bAfterScanClose = value;
                // Closing the window after scan also turns page display off. Only ScanDisplayPages
                // turns this flag back off, and only while ReleaseAfterScan is set.
                if (value)
                {
                    ScanDisplayPages = false;
                }

                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("AfterScanClose");
            }
        }
        #endregion

        /// <summary>
        /// 「Source」->「Option」->「Release Scan Window After Scan」
        /// </summary>
        public bool ReleaseAfterScan
        {
            get
            {
                return m_UsingdocumentProfileInfo.m_bReleaseAfterScan;
            }
            set
            {
                m_UsingdocumentProfileInfo.m_bReleaseAfterScan = value;
                // Turning release on unlocks the Close Window After Scan check box and forces page
                // display off. Turning it off disables that check box but does not clear
                // AfterScanClose's stored value.
                if (value)
                {
                    ScanDisplayPages = false;
                    EnabledAfterScanClose = true;
                }
                else
                {
                    EnabledAfterScanClose = false;
                }

                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ReleaseAfterScan");
                this.OnPropertyChanged("ReleaseAfterScanWarningShow");
                this.OnPropertyChanged("IsSkipIndexShow");
            }
        }

        /// <summary>
        /// 「Source」->「Option」->「Skip Index」
        /// </summary>
        public bool SkipIndex
        {
            get
            {
                return m_UsingdocumentProfileInfo.SkipIndex;
            }
            set
            {
                // Changing SkipIndex raises ReleaseAfterScanWarningShow, because the
                // release-after-scan check runs against the whole working profile.
                m_UsingdocumentProfileInfo.SkipIndex = value;
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("SkipIndex");
                this.OnPropertyChanged("ReleaseAfterScanWarningShow");
            }
        }

        public bool IsSkipIndexShow
        {
            get
            {
                // Hidden outside the Pro version. In the Pro version ConfigCheckFunc decides from
                // the working profile whether Skip Index can be set.
                if (!GlobalVariablesModel.IsPSCProVersion())
                    return false;

                return ConfigCheckFunc.CanSetSkipIndex(m_UsingdocumentProfileInfo);
            }
        }

        public bool ReleaseAfterScanWarningShow
        {
            get
            {
                // No warning unless Release After Scan is on. With it on, the warning shows when
                // ConfigCheckFunc rejects the current profile for release after scan; the Pro flag
                // is passed along for that check.
                if (!ReleaseAfterScan)
                    return false;

                return !ConfigCheckFunc.CheckReleaseAfterScan(m_UsingdocumentProfileInfo, GlobalVariablesModel.IsPSCProVersion());
            }
        }

        public string ToolTipWarningMsg
        {
            get
            {
                // Fixed resource text used as the tooltip beside the release-after-scan warning.
                return Strings.MsgReleaseAfterScanWarning;
            }
        }
        /// <summary>
        /// 「Source」->「Option」->「Scan Display Page」
        /// </summary>
        public bool ScanDisplayPages
        {
            get
            {
                return m_UsingdocumentProfileInfo.m_bScanDisplayPages;
            }
            set
            {
                m_UsingdocumentProfileInfo.m_bScanDisplayPages = value;
                // Turning page display on clears ScanWindowMinimize. If release after scan is on,
                // it also clears AfterScanClose and then ReleaseAfterScan, in that order. The
                // ReleaseAfterScan(false) call also disables the close check box. None of these
                // setters calls back into this one with true, so the chain stops. Example: with
                // release and close both on, enabling page display leaves all three off.
                if (value)
                {
                    ScanWindowMinimize = false;
                    if (ReleaseAfterScan)
                    {
                        AfterScanClose = false;
                        ReleaseAfterScan = false;
                    }
                }

                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ScanDisplayPages");
            }
        }

        /// <summary>
        /// UI enable state only. It is not stored in the bean, so changing it does not touch the
        /// Save button.
        /// </summary>
        public bool EnabledAutomaticImageQuality
        {
            get
            {
                return bAutoImageCheck;
            }
            set
            {
                bAutoImageCheck = value;
                this.OnPropertyChanged("EnabledAutomaticImageQuality");
            }
        }

        public bool EnabledMarkMultifeed
        {
            get
            {
                return bMultiFeedCheck;
            }
            set
            {
                bMultiFeedCheck = value;
                this.OnPropertyChanged("EnabledMarkMultifeed");
            }
        }

        public bool EnabledAfterScanClose
        {
            // Driven by ReleaseAfterScan's setter and by SetDeviceEnable; the UI does not write
            // it.
            get { return bAfterScanCloseCheck; }
            set 
            { 
                bAfterScanCloseCheck = value;
                this.OnPropertyChanged("EnabledAfterScanClose");
            }
        }

        public bool IsEnabledEditProfile
        {
            get
            {
                return bEditProfileCheck;
            }
            set
            {
                // Only the button's opacity is changed here. The flag below is what the view binds
                // for the enabled state. Example: value true, saved job, EDIT mode gives 0.25;
                // value true in another mode gives 1; value false always gives 0.25. Without a
                // view, only the flag is stored.
                if (view != null)
                {
                    if (value)
                    {
                        if (m_bIsJobSaved && m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                        {
                            view.EditButton.Opacity = 0.25;
                        }
                        else
                        {
                            view.EditButton.Opacity = 1;
                        }
                    }
                    else
                    {
                        view.EditButton.Opacity = 0.25f;
                    }
                }

                bEditProfileCheck = value;
                this.OnPropertyChanged("IsEnabledEditProfile");
            }
        }

        public bool IsEnabledRenameProfile
        {
            get
            {
                return bRenameProfileCheck;
            }
            set
            {
                // Same opacity rule as IsEnabledEditProfile, applied to the view's RenameButton.
                if (view != null)
                {
                    if (value)
                    {
                        if (m_bIsJobSaved && m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                        {
                            view.RenameButton.Opacity = 0.25;
                        }
                        else
                        {
                            view.RenameButton.Opacity = 1;
                        }
                    }
                    else
                    {
                        view.RenameButton.Opacity = 0.25f;
                    }
                }

                bRenameProfileCheck = value;
                this.OnPropertyChanged("IsEnabledRenameProfile");
            }
        }

        public bool IsEnabledSaveProfile
        {
            get
            {
                return bSaveProfileCheck;
            }
            set
            {
                // Same opacity rule, applied to the profile SaveButton, not the toolbar Save
                // button that UpdateToolSaveButtonEnable drives.
                if (view != null)
                {
                    if (value)
                    {
                        if (m_bIsJobSaved && m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                        {
                            view.SaveButton.Opacity = 0.25;
                        }
                        else
                        {
                            view.SaveButton.Opacity = 1;
                        }
                    }
                    else
                    {
                        view.SaveButton.Opacity = 0.25f;
                    }
                }

                bSaveProfileCheck = value;
                this.OnPropertyChanged("IsEnabledSaveProfile");
            }
        }
        
        #region ComboBox
        /// <summary>
        /// ScannerList
        /// </summary>
        public ObservableCollection<IconData> ScannerNameList
        {
            get
            {
                // Port-stripped display names. The combo's selected index is also meaningful in
                // ScannerNameListOrg because both lists are built in the same order.
                return _scannerNameList;
            }
            set
            {
                _scannerNameList = value;
                this.OnPropertyChanged("ScannerNameList");
            }
        }

        public ObservableCollection<IconData> ScannerNameListOrg
        {
            get
            {
                return _scannerNameListOrg;
            }
            // Raises no change notification; only this class reads the list, by index, to get full
            // scanner names.
            set
            {
                _scannerNameListOrg = value;
            }
        }

        public ObservableCollection<IconData> ColorModeList
        {
            get
            {
                return _colorModeList;
            }
            set
            {
                _colorModeList = value;
                this.OnPropertyChanged("ColorModeList");
            }
        }

        public ObservableCollection<IconData> ResolutionList
        {
            get
            {
                return _resolutionList;
            }
            set
            {
                _resolutionList = value;
                this.OnPropertyChanged("ResolutionList");
            }
        }

        public ObservableCollection<IconData> PaperSupplyList
        {
            get
            {
                return _paperSupplyList;
            }
            set
            {
                _paperSupplyList = value;
                this.OnPropertyChanged("PaperSupplyList");
            }
        }

        public ObservableCollection<IconData> AfterScanCorrectionList
        {
            get
            {
                return _afterScanCorrectionList;
            }
            set
            {
                _afterScanCorrectionList = value;
                this.OnPropertyChanged("AfterScanCorrectionList");
            }
        }

        public ObservableCollection<IconData> ContinuousScanList
        {
            get
            {
                return _continuousScanList;
            }
            set
            {
                _continuousScanList = value;
                this.OnPropertyChanged("ContinuousScanList");
            }
        }

        public ObservableCollection<IconData> PaperSizeList
        {
            get
            {
                return _paperSizeList;
            }
            set
            {
                _paperSizeList = value;
                this.OnPropertyChanged("PaperSizeList");
            }
        }

        #region ComboBox SelectedIndex
        #region ScanModeSelectedIndex
        /// <summary>
        /// ScanModeComboBoxSelectedIndex
        /// </summary>
        public int ScanModeSelectedIndex
        {
            get
            {
                // Converts the bean's color mode to a combo position. If that mode is not among
                // the current choices, it falls back to the DRIVER entry. Example: the full list
                // BIN, GRAY8, COLOR24, AUTO, DRIVER maps COLOR24 to 2. After a duplex profile the
                // list is DRIVER only, so every mode maps to 0. Before GetColorModeList runs, the
                // value list is empty and the result is -1.
                int selectedIndex = _colorModeValueList.IndexOf(m_UsingdocumentProfileInfo.m_ColorMode);
                if (selectedIndex == -1)
                {
                    selectedIndex = _colorModeValueList.IndexOf(DocumentTypeBean.COLOR_MODE.DRIVER);
                }
                return selectedIndex;
            }
            set
            {
                // The driver profile combo is rewritten first, on every call, even when the index
                // is out of range. An index of -1, as a combo gives while its items are replaced,
                // leaves the bean's color mode unchanged.
                AddAsteriskBeforDriverProfile();
                if (value >= 0 && value < _colorModeValueList.Count)
                {
                    m_UsingdocumentProfileInfo.m_ColorMode = _colorModeValueList[value];
                }
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ScanModeSelectedIndex");
            }
        }
        #endregion

        #region ResolutionSelectedIndex
        /// <summary>
        /// ResolutionComboBoxSelectedIndex
        /// </summary>
        public int ResolutionSelectedIndex
        {
            get
            {
                // Same mapping as ScanModeSelectedIndex, using the resolution value list, with the
                // DRIVER entry as fallback.
                int selectedIndex = _resolutionValueList.IndexOf(m_UsingdocumentProfileInfo.m_Resolution);
                if (selectedIndex == -1)
                {
                    selectedIndex = _resolutionValueList.IndexOf(DocumentTypeBean.RESOLUTION_TYPE.DRIVER);
                }
                return selectedIndex;
            }
            set
            {
                // As with the color mode, any combo change first rewrites the driver profile
                // combo, and an out-of-range index leaves the bean's resolution unchanged.
                AddAsteriskBeforDriverProfile();
                if (value >= 0 && value < _resolutionValueList.Count)
                {
                    m_UsingdocumentProfileInfo.m_Resolution = _resolutionValueList[value];
                }
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ResolutionSelectedIndex");
            }
        }
        #endregion

        #region PaperSizeSelectedIndex
        /// <summary>
        /// PaperSizeComboBoxSelectedIndex
        /// </summary>
        public int PaperSizeSelectedIndex
        {
            get
            {
                // The position of a given size depends on the driver type. A4 is at 2 for TWAIN
                // but 3 for ISIS, where Executive is inserted before it. The value list must
                // therefore come from the same GetPaperSizeList call as the shown list.
                int selectedIndex = _paperSizeValueList.IndexOf(m_UsingdocumentProfileInfo.m_PaperSize);
                if (selectedIndex == -1)
                {
                    selectedIndex = _paperSizeValueList.IndexOf(DocumentTypeBean.PAPER_SIZE.DRIVER);
                }
                return selectedIndex;
            }
            set
            {
                // Rewrites the driver profile combo, then stores the size only for an index inside
                // the current value list.
                AddAsteriskBeforDriverProfile();
                if (value >= 0 && value < _paperSizeValueList.Count)
                {
                    m_UsingdocumentProfileInfo.m_PaperSize = _paperSizeValueList[value];
                }
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("PaperSizeSelectedIndex");
            }
        }
        #endregion

        #region PaperSupplySelectedIndex
        /// <summary>
        /// PaperSupplyComboBoxSelectedIndex
        /// </summary>
        public int PaperSupplySelectedIndex
        {
            get
            {
                // Same mapping for paper supply. On a flatbed or carrier-sheet profile, only the
                // DRIVER entry exists, so this returns 0.
                int selectedIndex = _paperSupplyValueList.IndexOf(m_UsingdocumentProfileInfo.m_PaperSupply);
                if (selectedIndex == -1)
                {
                    selectedIndex = _paperSupplyValueList.IndexOf(DocumentTypeBean.PAPER_SUPPLY.DRIVER);
                }
                return selectedIndex;
            }
            set
            {
                // Same guarded write as the other combos; -1 leaves the supply unchanged.
                AddAsteriskBeforDriverProfile();
                if (value >= 0 && value < _paperSupplyValueList.Count)
                {
                    m_UsingdocumentProfileInfo.m_PaperSupply = _paperSupplyValueList[value];
                }
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("PaperSupplySelectedIndex");
            }
        }
        #endregion

        #region ContinuousScanSelectedIndex
        /// <summary>
        /// continuousScanComboBoxSelectedIndex
        /// </summary>
        public int ContinuousScanSelectedIndex
        {
            get
            {
                // Maps the bean's continuous-scan mode through the value list that
                // GetContinuousScanList fills, with the DRIVER entry as fallback.
                int selectedIndex = _continuousScanValueList.IndexOf(m_UsingdocumentProfileInfo.m_DriverContinueScan);
                if (selectedIndex == -1)
                {
                    selectedIndex = _continuousScanValueList.IndexOf(DocumentTypeBean.CONTINUE_SCAN_MODE.DRIVER);
                }
                return selectedIndex;
            }
            set
            {
                // Same asterisk step and index guard as the other combos, writing
                // m_DriverContinueScan.
                AddAsteriskBeforDriverProfile();
                if (value >= 0 && value < _continuousScanValueList.Count)
                {
                    m_UsingdocumentProfileInfo.m_DriverContinueScan = _continuousScanValueList[value];
                }
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ContinuousScanSelectedIndex");
            }
        }
        #endregion

        #region AfterScanCorrectionSelectedIndex
        /// <summary>
        /// AfterScanCorrectionSelectedIndex
        /// </summary>
        public int AfterScanCorrectionSelectedIndex
        {
            get
            {
                // Index 0 is Enable and 1 is Disable, matching the order
                // GetAfterScanCorrectionList adds them in.
                if (m_UsingdocumentProfileInfo.m_bAfterScanCorrection)
                    return 0;

                return 1;
            }
            set
            {
                // Any index other than 0, including -1 from a cleared combo, stores false. This
                // setter skips AddAsteriskBeforDriverProfile, unlike the other combo setters.
                m_UsingdocumentProfileInfo.m_bAfterScanCorrection = value == 0 ? true : false;

                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("AfterScanCorrectionSelectedIndex");
            }
        }
        #endregion

        #region DriverProfileName
        public ObservableCollection<string> DriverProfileList
        {
            get
            {
                // Display names only. GetDriverProfileList returns the raw names separately, and
                // AddAsteriskBeforDriverProfile replaces this list with a single entry.
                return _driverProfileList;
            }
            set
            {
                _driverProfileList = value;
                this.OnPropertyChanged("DriverProfileList");
            }
        }
        #endregion
        #endregion

        #endregion

        /// <summary>
        /// Command パラメータ設定 
        /// </summary>
        /// <returns></returns>
        public ICommand EditDriverProfile
        {
            get
            {
                // A new command wrapping ShowDriverDialog is built on each read; the returned
                // instance also replaces _Command.
                _Command = new RelayCommand(param => this.ShowDriverDialog());
                return _Command;
            }

        }

        public ICommand SaveDriverProfile
        {
            get
            {
                // Wraps ShowSaveDriverDialog, which returns before the overwrite runs because the
                // work is queued on the dispatcher.
                _Command = new RelayCommand(param => this.ShowSaveDriverDialog());
                return _Command;
            }

        }

        public ICommand RenameDriverProfile
        {
            get
            {
                // Wraps ShowRenameDriverDialog; the boolean it returns is discarded by the
                // command.
                _Command = new RelayCommand(param => this.ShowRenameDriverDialog());
                return _Command;
            }

        }

        #region ShowSaveDriverDialog

        /// <summary>
        /// ドライバ情報を保存
        /// </summary>
        private  void ShowSaveDriverDialog()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Requires a live view. The busy animation is shown first.
            view.ScannngAnimation.Visibility = Visibility.Visible;

            // The work is queued on the main window's dispatcher at Input priority, so it runs
            // after this method has returned and its End log line is written. Render outranks
            // Input, so the animation's visibility change is rendered before the work begins.
            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                try
                {
                    // Opens the scanner before the overwrite. If this throws, the
                    // overwrite-failure message is shown, and the finally block still stops the
                    // TWAIN monitor.
                    iDocumentTypeBean.CheckOpenScanner(false);

                    string strNewDocumentName = string.Empty;
                    // DoOverWriteDriverProfile hands back the stored profile name through the ref
                    // argument. Only on true is the name kept in the bean and reapplied with
                    // release info, which rebuilds every combo list. On false the bean is
                    // untouched and only the animation is hidden.
                    if (Utilities.DoOverWriteDriverProfile(iDocumentTypeBean, m_UsingdocumentProfileInfo, ref strNewDocumentName, false))
                    {
                        m_UsingdocumentProfileInfo.m_strProfileSelected = strNewDocumentName;
                        SetSelectedDriverProfile(m_UsingdocumentProfileInfo.m_strProfileSelected, false, true);
                        this.view.SetDefaultDriverProfile(true, false);
                    }

                    view.ScannngAnimation.Visibility = Visibility.Hidden;
                }
                catch (Exception ex)
                {
                    // The message box result is not read; the catch only reports, logs and hides
                    // the animation.
                    Utilities.Instance.PSCMessageBox(Strings.MsgFailedInOverwriteDriverProfile, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);

                    LoggerPSC.Default.Error(string.Format("Failed to OnDriverProfileSelected.ErrorCode:{0}", ex.Message));

                    view.ScannngAnimation.Visibility = Visibility.Hidden;
                }
                finally
                {
                    try
                    {
                        // Runs whether the overwrite succeeded, returned false or threw. Its own
                        // failure is only logged, so no exception leaves the dispatcher callback.
                        iDocumentTypeBean.StopTwainMonitor();
                    }
                    catch (Exception StopTwainEx)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to OnDriverProfileSelected.ErrorCode:{0}", StopTwainEx.Message));
                    }
                }
            }));
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        /// <summary>
        /// ドライバプロファイル
        /// </summary>

        #region ShowRenamerDriverDialog

        /// <summary>
        /// ドライバプロファイルの名称を変更する
        /// </summary>
        public bool ShowRenameDriverDialog()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Unlike the save, the rename runs synchronously. A modal dialog owned by the main
            // window blocks until the user closes it.
            bool bRenameSuccess = false;
            try
            {
                view.ScannngAnimation.Visibility = Visibility.Visible;
                // The scanner is opened before the dialog so the dialog can work on its profiles.
                // Any failure here jumps to the catch, and the monitor is still stopped in the
                // finally block.
                iDocumentTypeBean.CheckOpenScanner(false);
                ConfigSourceforRenameDriverProfile dialog = new ConfigSourceforRenameDriverProfile(iDocumentTypeBean, m_UsingdocumentProfileInfo, false);
                dialog.Owner = App.mainWin;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                bool? isOk = false;
                isOk = dialog.ShowDialog();
                // ShowDialog returns a nullable bool; only an explicit true counts as a confirmed
                // rename. Closing the dialog leaves the result false and the bean unchanged.
                if (isOk == true)
                {
                    bRenameSuccess = true;
                    // The dialog's name is converted with the flag true, whereas the display
                    // conversions in this class pass false. The converted name is then reapplied
                    // with release info, so the combo lists are rebuilt.
                    m_UsingdocumentProfileInfo.m_strProfileSelected = CommonFunc.ConvertDriverProfileName(dialog.StrDriverProfileName, true);
                    SetSelectedDriverProfile(m_UsingdocumentProfileInfo.m_strProfileSelected, false, true);
                    this.view.SetDefaultDriverProfile(true, false);
                }
            }
            catch (Exception exep)
            {
                Utilities.Instance.PSCMessageBox(Strings.MsgFailedInSaveDriverProfile, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);

                LoggerPSC.Default.Error(string.Format("Failed to OnDriverProfileSelected.ErrorCode:{0}", exep.Message));
                // The result is true only if the dialog confirmed the rename and nothing after it
                // threw. SetSelectedDriverProfile catches its own errors, so here that means
                // SetDefaultDriverProfile did not throw.
                bRenameSuccess = false;
            }
            finally
            {
                try
                {
                    iDocumentTypeBean.StopTwainMonitor();
                }
                catch (Exception StopTwainEx)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to OnDriverProfileSelected.ErrorCode:{0}", StopTwainEx.Message));
                }
            }
            // Runs after the finally block, so the animation is hidden on both the success and the
            // failure path.
            view.ScannngAnimation.Visibility = Visibility.Hidden;
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bRenameSuccess;
        }
        #endregion

        #region  ShowDriverDialog
        /// <summary>
        /// ドライバ情報を編集
        /// </summary>
        public void ShowDriverDialog()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // TWAIN画面がすでに出力しているの場合、
                if (m_bIsDriverDialogsShowing)
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // TWAIN画面を出力し始める表示
                view.ScannngAnimation.Visibility = Visibility.Visible;
                // The flag is set before any remote call. Every exit path below clears it again:
                // the two catch blocks, or the completion handler.
                m_bIsDriverDialogsShowing = true;
                // The current profile is applied without reloading release info, so the driver
                // dialog opens on it and the combo lists stay as they are.
                SetSelectedDriverProfile(m_UsingdocumentProfileInfo.m_strProfileSelected, false, false);
                IScan scanChannel = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetScanChannel(true);
                // Asks the scan process to show the scanner's own settings dialog. The result
                // arrives later through the worker started on the next line.
                scanChannel.ShowScannerSettingsDialog(false);
                // Starts a background worker that runs WorkSpaceInstance's channel callback
                // routine. ShowScanDiaologWorkerCompleted is its completion handler, which
                // finishes the round and clears m_bIsDriverDialogsShowing.
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork), new RunWorkerCompletedEventHandler(ShowScanDiaologWorkerCompleted), true, null);
            }
            catch (FaultException<PSCProcException> fe)
            {
                m_bIsDriverDialogsShowing = false;
                LoggerPSC.Default.Error(string.Format("Failed to ShowDriverDialog.ErrorCode:{0}", fe.Detail.ErrorCode));
                EndDriverDialogOnError();
            }
            catch (Exception exp)
            {
                m_bIsDriverDialogsShowing = false;
                LoggerPSC.Default.Error(string.Format("Failed to ShowDriverDialog.ErrorCode:{0}", exp.Message));
                EndDriverDialogOnError();
            }
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        /// <summary>
        /// TWAIN画面を出力できない場合の後処理
        /// </summary>
        private void EndDriverDialogOnError()
        {
            try
            {
                // Stops the monitor first. A failure here is only logged, so the animation is
                // still hidden and the message still shown.
                iDocumentTypeBean.StopTwainMonitor();
            }
            catch (Exception StopTwainEx)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowDriverDialog.ErrorCode:{0}", StopTwainEx.Message));
            }
            if (view != null)
            {
                view.ScannngAnimation.Visibility = Visibility.Hidden;
            }
            // The generic failure text is formatted into MsgUnexpectedError; the same text is used
            // by the worker completion handler for one of its error codes.
            Utilities.Instance.PSCMessageBox(string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToShowScannerSettingDialog), Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
        }

        #region ShowScanDiaologWorkerCompleted
        /// <summary>
        /// TWAIN画面を出力し終わる後の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowScanDiaologWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The worker's result is expected to be a CallBackArgument. A non-null PSCProcEx in it
            // marks the round as failed, whichever message is chosen below.
            CallBackArgument cbArg = e.Result as CallBackArgument;
            bool isSuccess = true;
            if (cbArg.PSCProcEx != null)
            {
                switch (cbArg.PSCProcEx.ErrorCode)
                {
                    // Three error codes share the scanner-not-found message, built from the
                    // profile's scanner name, or an empty name when there is no bean. One other
                    // code gets the generic dialog-failure text. Any other code shows nothing but
                    // still counts as a failure.
                    case 1105:
                    case 1115:
                    case 2024:
                        string strScanner = (m_UsingdocumentProfileInfo != null) ? m_UsingdocumentProfileInfo.m_strScannerName : string.Empty;
                        string strMsg = Utilities.Instance.GetScannerNotFoundMsg(strScanner, LicenseTypes.NONE, false);
                        Utilities.Instance.PSCMessageBox(strMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case 1001:
                        string strTemp = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToShowScannerSettingDialog);
                        Utilities.Instance.PSCMessageBox(strTemp, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    default:
                        break;

                }
                isSuccess = false;
            }

            if (isSuccess)
            {
                // On success, the profile the user left selected in the driver dialog is read
                // back. An empty result, which GetSelectedDriveProfile returns when its query
                // fails, leaves the bean and lists unchanged.
                string strDriverProfileName = GetSelectedDriveProfile(false);

                if (strDriverProfileName != string.Empty)
                {
                    m_UsingdocumentProfileInfo.m_strProfileSelected = strDriverProfileName;
                    // The name is reapplied with release info so the combo lists match the new
                    // driver settings; the view is then told to refresh its default profile
                    // display.
                    SetSelectedDriverProfile(strDriverProfileName, false, true);
                    view.SetDefaultDriverProfile(false, true);
                }
            }
            try
            {
                // The TWAIN monitor is stopped after both success and failure, like the other
                // driver-dialog paths.
                iDocumentTypeBean.StopTwainMonitor();
            }
            catch (Exception StopTwainEx)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowDriverDialog.ErrorCode:{0}", StopTwainEx.Message));
            }

            // Set directly rather than through UpdateToolSaveButtonEnable, so the toolbar Save
            // button is enabled after any driver dialog round, including a failed one.
            view.ToolButtonView.SaveButton.IsEnabled = true;
            // Cleared only after the monitor is stopped, so a new ShowDriverDialog cannot start
            // while this round is still finishing.
            m_bIsDriverDialogsShowing = false;
            view.ScannngAnimation.Visibility = Visibility.Hidden;
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        /// <summary>
        /// ScannerOptions
        /// </summary>

        #region CheckScannerMultiStream
        /// <summary>
        /// スキャナはマルチストリームですかをチェック
        /// </summary>
        /// <returns>true：スキャナはマルチストリーム、false：マルチストリームではありません</returns>
        private bool CheckScannerMultiStream()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool bRtnValue = false;

            // True as soon as any release entry has the MULTI_IMAGE pixel kind. A null or empty
            // list gives false.
            if (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList != null)
            {
                foreach (PixelTypeInfo pixelTypeInfo in m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList)
                {
                    if (pixelTypeInfo.PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE) //Color(IR invisible)
                    {
                        bRtnValue = true;
                        break;
                    }
                }
            }

            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bRtnValue;
        }
        #endregion

        #region CheckScannerSwitchByCodeSheet
        /// <summary>
        /// スキャナはSwitchByCodeSheetですかをチェック
        /// </summary>
        /// <returns>true：スキャナはSwitchByCodeSheet、false：No</returns>
        private bool CheckScannerSwitchByCodeSheet()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The mode comes from CommonFunc, based on the release settings and the bean's own
            // switch mode. Any mode whose integer value is not -1 counts as switching by code
            // sheet.
            DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchMode = CommonFunc.GetSwitchByCodeSheetMode(m_UsingdocumentProfileInfo.ReleaseSettingsInfo, m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);

            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return (int)switchMode != -1;
        }
        #endregion

        #region CheckScannerAutoDetect
        /// <summary>
        /// スキャナはAutoDetectですかをチェック
        /// </summary>
        /// <returns>true：Autoだ、false：Auto出ない</returns>
        private bool CheckScannerAutoDetect()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool bRtnValue = false;

            // Same scan as CheckScannerMultiStream, but for the AUTOCOLOR_DETECT pixel kind.
            if (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList != null)
            {
                foreach (PixelTypeInfo pixelTypeInfo in m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList)
                {
                    if (pixelTypeInfo.PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT) //Color(IR Autodetect)
                    {
                        bRtnValue = true;
                        break;
                    }
                }
            }

            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bRtnValue;
        }
        #endregion

        #region CheckScannerDuplexSettings
        /// <summary>
        /// スキャナは双面モードになるかどうかをチェック
        /// </summary>
        /// <returns></returns>
        private bool CheckScannerDuplexSettings()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool bRtnValue = false;

            // Only the entry count is checked: exactly two release entries count as duplex,
            // whatever their kinds. One or three entries give false.
            if (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList != null && 
                m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count == 2)
            {
                bRtnValue = true;
            }

            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bRtnValue;
        }
        #endregion

        #region CheckScannerPaperLengthSettings
        /// <summary>
        /// スキャナが長尺モードになるかどうかをチェック
        /// </summary>
        /// <returns></returns>
        private bool CheckScannerPaperLengthSettings()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool bRtnValue = false;

            // Only the first release entry is inspected. A PAPER_LENGTH_JUDGE kind in a later
            // entry does not count.
            if (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList != null &&
                m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count > 0 &&
                m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE)
            {
                bRtnValue = true;
            }

            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bRtnValue;
        }
        #endregion

        #region GetColorModeList
        /// <summary>
        /// ColorMode　ComboBoxに必要なリストを作る
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IconData> GetColorModeList()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The backing field and the value list are replaced, not cleared, so positions from a
            // previous scanner cannot map to new values. ColorModeList is also set empty here,
            // then set again to the finished list below, giving two change notifications.
            _colorModeList = new ObservableCollection<IconData>();
            _colorModeValueList = new List<DocumentTypeBean.COLOR_MODE>();
            ColorModeList = new ObservableCollection<IconData>();
            // Fixed choices are offered only when release info exists and the profile is not
            // duplex, multi-stream or switching by code sheet. Otherwise only the DRIVER entry
            // exists. Example: a two-entry release list gives a single-item list, and
            // ScanModeSelectedIndex returns 0.
            if (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList != null && 
                !CheckScannerDuplexSettings() &&
                !CheckScannerMultiStream() &&
                !CheckScannerSwitchByCodeSheet())
            {
                _colorModeList.Add(GetIconData("pack://application:,,/assets/icn_Config_BW_16.png", "pack://application:,,/assets/icn_Config_BW_32.png", Strings.ConfigReleaseBW));
                _colorModeValueList.Add(DocumentTypeBean.COLOR_MODE.BIN);
                _colorModeList.Add(GetIconData("pack://application:,,/assets/icn_Config_gray_16.png", "pack://application:,,/assets/icn_Config_gray_32.png", Strings.ConfigReleaseGrayScale));
                _colorModeValueList.Add(DocumentTypeBean.COLOR_MODE.GRAY8);
                _colorModeList.Add(GetIconData("pack://application:,,/assets/icn_Config_color_16.png", "pack://application:,,/assets/icn_Config_color_32.png", Strings.ConfigReleaseColor));
                _colorModeValueList.Add(DocumentTypeBean.COLOR_MODE.COLOR24);
                _colorModeList.Add(GetIconData("pack://application:,,/assets/icn_Config_auto_16.png", "pack://application:,,/assets/icn_Config_auto_32.png", Strings.SPColorModeAutoDetect));
                _colorModeValueList.Add(DocumentTypeBean.COLOR_MODE.AUTO_COLOR_DETECT);
            }
            // The DRIVER entry is always added last, so the SelectedIndex fallback always finds
            // it.
            _colorModeList.Add(GetIconData("pack://application:,,/assets/icn_config_scannerDriver_16.png", "pack://application:,,/assets/icn_config_scannerDriver_32.png", Strings.SPDefault));
            _colorModeValueList.Add(DocumentTypeBean.COLOR_MODE.DRIVER);
            ColorModeList = _colorModeList;
            // Raised after both lists are complete, so the combo re-reads its index against the
            // new positions.
            this.OnPropertyChanged("ScanModeSelectedIndex");
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return _colorModeList;
        }
        #endregion

        #region GetContinuousScanList
        /// <summary>
        /// ContinuousScan のリストを作る
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IconData> GetContinuousScanList()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            _continuousScanList = new ObservableCollection<IconData>();
            // The three entries are fixed: Enable maps to MAN, Disable to OFF, and Default to
            // DRIVER, in that order.
            _continuousScanList.Add(GetIconData("pack://application:,,/assets/icn_Config_CS_enable_16.png", "pack://application:,,/assets/icn_Config_CS_enable_32.png", Strings.SPCommonEnable));
            _continuousScanValueList.Add(DocumentTypeBean.CONTINUE_SCAN_MODE.MAN);
            _continuousScanList.Add(GetIconData("pack://application:,,/assets/icn_Config_CS_disable_16.png", "pack://application:,,/assets/icn_Config_CS_disable_32.png", Strings.SPCommonDisable));
            _continuousScanValueList.Add(DocumentTypeBean.CONTINUE_SCAN_MODE.OFF);
            _continuousScanList.Add(GetIconData("pack://application:,,/assets/icn_config_scannerDriver_16.png", "pack://application:,,/assets/icn_config_scannerDriver_32.png", Strings.SPDefault));
            _continuousScanValueList.Add(DocumentTypeBean.CONTINUE_SCAN_MODE.DRIVER);

            ContinuousScanList = _continuousScanList;
            // The value list is not recreated here, unlike the other builders; the mapping relies
            // on the entries being appended in the order shown.
            this.OnPropertyChanged("ContinuousScanSelectedIndex");
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return _continuousScanList;
        }
        #endregion

        #region GetAfterScanCorrectionList
        /// <summary>
        /// AfterScanCorrection のリストを作ります
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IconData> GetAfterScanCorrectionList()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            _afterScanCorrectionList = new ObservableCollection<IconData>();
            // Only two entries and no value list. Their order defines the 0 = enabled, 1 =
            // disabled rule in AfterScanCorrectionSelectedIndex.
            _afterScanCorrectionList.Add(GetIconData("pack://application:,,/assets/icn_Config_ASC_enable_16.png", "pack://application:,,/assets/icn_Config_ASC_enable_32.png", Strings.SPCommonEnable));
            _afterScanCorrectionList.Add(GetIconData("pack://application:,,/assets/icn_Config_ASC_disable_16.png", "pack://application:,,/assets/icn_Config_ASC_disable_32.png", Strings.SPCommonDisable));
            AfterScanCorrectionList = _afterScanCorrectionList;
            this.OnPropertyChanged("AfterScanCorrectionSelectedIndex");
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return _afterScanCorrectionList;
        }
        #endregion

        #region GetPaperSupplyList
        /// <summary>
        /// 获得PaperSupply　リストを作る
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IconData> GetPaperSupplyList()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            _paperSupplyList = new ObservableCollection<IconData>();
            PaperSupplyList = new ObservableCollection<IconData>();
            _paperSupplyValueList = new List<DocumentTypeBean.PAPER_SUPPLY>();

            // Fixed choices need a scanner name and a supply type other than the three
            // carrier-sheet kinds. A FLATBED type then adds nothing, so flatbed and carrier-sheet
            // profiles offer only Default.
            if (!m_UsingdocumentProfileInfo.m_strScannerName.Equals(string.Empty) &&
                (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.PaperSupplyType != DocumentTypeBean.PAPER_SUPPLY_KIND.CARRIERSHEET_SPREAD) &&
                (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.PaperSupplyType != DocumentTypeBean.PAPER_SUPPLY_KIND.CARRIERSHEET_DUPLEXCLIPPING) &&
                (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.PaperSupplyType != DocumentTypeBean.PAPER_SUPPLY_KIND.CARRIERSHEET_SINGLECLIPPING))
            {
                bool isEnableBizCard = false;
                bool isEnableStandard = false;
                bool isEnableCarrierSheet = false;

                if (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.PaperSupplyType != DocumentTypeBean.PAPER_SUPPLY_KIND.FLATBED) //自動
                {
                    _paperSupplyList.Add(GetIconData("pack://application:,,/assets/icn_Config_simplex_16.png", "pack://application:,,/assets/icn_Config_simplex_32.png", Strings.SPPaperSupplySimplex));
                    _paperSupplyValueList.Add(DocumentTypeBean.PAPER_SUPPLY.SIMPLEX);
                    // All three flags are set false just above, so this condition holds and Duplex
                    // always follows Simplex. Example: a non-flatbed scanner gets Simplex, Duplex,
                    // Default at indexes 0, 1, 2.
                    if(!isEnableBizCard && !isEnableCarrierSheet && !isEnableStandard)
                    {
                        _paperSupplyList.Add(GetIconData("pack://application:,,/assets/icn_Config_duplex_16.png", "pack://application:,,/assets/icn_Config_duplex_32.png", Strings.SPPaperSupplyDuplex));
                        _paperSupplyValueList.Add(DocumentTypeBean.PAPER_SUPPLY.DUPLEX);
                    }

                }
            }
            _paperSupplyList.Add(GetIconData("pack://application:,,/assets/icn_config_scannerDriver_16.png", "pack://application:,,/assets/icn_config_scannerDriver_32.png", Strings.SPDefault));
            _paperSupplyValueList.Add(DocumentTypeBean.PAPER_SUPPLY.DRIVER);

            PaperSupplyList = _paperSupplyList;

            this.OnPropertyChanged("PaperSupplySelectedIndex");
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return _paperSupplyList;
        }
        #endregion

        #region GetPaperSizeList()
        /// <summary>
        /// PaperSize リストを作る
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IconData> GetPaperSizeList()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            _paperSizeList = new ObservableCollection<IconData>();
            PaperSizeList = new ObservableCollection<IconData>();
            _paperSizeValueList = new List<DocumentTypeBean.PAPER_SIZE>();

            // Fixed sizes need a scanner name, release info and a supply type other than the
            // carrier-sheet kinds. Otherwise the list is Default alone.
            if (!m_UsingdocumentProfileInfo.m_strScannerName.Equals(string.Empty))
            {
                if (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList != null &&
                    (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.PaperSupplyType != DocumentTypeBean.PAPER_SUPPLY_KIND.CARRIERSHEET_SPREAD) &&
                    (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.PaperSupplyType != DocumentTypeBean.PAPER_SUPPLY_KIND.CARRIERSHEET_DUPLEXCLIPPING) &&
                    (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.PaperSupplyType != DocumentTypeBean.PAPER_SUPPLY_KIND.CARRIERSHEET_SINGLECLIPPING))
                {
                    _paperSizeList.Add(GetIconData("pack://application:,,/assets/icn_Config_letter_16.png", "pack://application:,,/assets/icn_Config_letter_32.png", Strings.SPPaperSizeLetter));
                    _paperSizeValueList.Add(DocumentTypeBean.PAPER_SIZE.LETTER);
                    _paperSizeList.Add(GetIconData("pack://application:,,/assets/icn_Config_legal_16.png", "pack://application:,,/assets/icn_Config_legal_32.png", Strings.SPPaperSizeLegal));
                    _paperSizeValueList.Add(DocumentTypeBean.PAPER_SIZE.LEGAL);

                    // Executive is offered only with the ISIS driver. This shifts A4, A5 and Max
                    // one position later than under TWAIN.
                    if (Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.ISIS)
                    {
                        _paperSizeList.Add(GetIconData("pack://application:,,/assets/icn_Config_exective_16.png", "pack://application:,,/assets/icn_Config_exective_32.png", Strings.SPPaperSizeExcutive));
                        _paperSizeValueList.Add(DocumentTypeBean.PAPER_SIZE.EXECTIVE);
                    }

                    _paperSizeList.Add(GetIconData("pack://application:,,/assets/icn_Config_A4_16.png", "pack://application:,,/assets/icn_Config_A4_32.png", Strings.SPPaperSizeA4));
                    _paperSizeValueList.Add(DocumentTypeBean.PAPER_SIZE.A4);
                    _paperSizeList.Add(GetIconData("pack://application:,,/assets/icn_Config_A5_16.png", "pack://application:,,/assets/icn_Config_A5_32.png", Strings.SPPaperSizeA5));
                    _paperSizeValueList.Add(DocumentTypeBean.PAPER_SIZE.A5);
                    _paperSizeList.Add(GetIconData("pack://application:,,/assets/icn_config_max_16.png", "pack://application:,,/assets/icn_config_max_32.png", Strings.SPPaperSizeMax));
                    _paperSizeValueList.Add(DocumentTypeBean.PAPER_SIZE.MAX);
                }
            }

            // Default is last in every case: at index 6 for TWAIN and 7 for ISIS when the fixed
            // sizes are present, or index 0 when they are not.
            _paperSizeList.Add(GetIconData("pack://application:,,/assets/icn_config_scannerDriver_16.png", "pack://application:,,/assets/icn_config_scannerDriver_32.png", Strings.SPDefault));
            _paperSizeValueList.Add(DocumentTypeBean.PAPER_SIZE.DRIVER);

            PaperSizeList = _paperSizeList;

            this.OnPropertyChanged("PaperSizeSelectedIndex");
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return _paperSizeList;
        }
        #endregion

        #region GetResolutionList
        /// <summary>
        /// Resolutionリストを作る
        /// </summary>
        /// <returns>result</returns>
        public ObservableCollection<IconData> GetResolutionList()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            _resolutionList = new ObservableCollection<IconData>();
            _resolutionValueList = new List<DocumentTypeBean.RESOLUTION_TYPE>();
            ResolutionList = new ObservableCollection<IconData>();
            // Stricter than the color mode rule: auto color detection and paper-length judging in
            // the release info also remove the fixed resolutions. Example: a profile whose entries
            // include AUTOCOLOR_DETECT can still offer fixed color modes, but its resolution list
            // is Default only.
            if (m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList != null &&
                !CheckScannerDuplexSettings() &&
                !CheckScannerMultiStream() &&
                !CheckScannerAutoDetect() &&
                !CheckScannerPaperLengthSettings() &&
                !CheckScannerSwitchByCodeSheet())
            {

                // Six fixed resolutions from 150 to 600 dpi, in ascending order; their positions
                // define the ResolutionSelectedIndex mapping.
                _resolutionList.Add(GetIconData("pack://application:,,/assets/icn_Config_150_16.png", "pack://application:,,/assets/icn_Config_150_32.png", Strings.SPResolutionDraft));
                _resolutionValueList.Add(DocumentTypeBean.RESOLUTION_TYPE.DPI150);
                _resolutionList.Add(GetIconData("pack://application:,,/assets/icn_Config_200_16.png", "pack://application:,,/assets/icn_Config_200_32.png", Strings.SPResolutionNormal));
                _resolutionValueList.Add(DocumentTypeBean.RESOLUTION_TYPE.DPI200);
                _resolutionList.Add(GetIconData("pack://application:,,/assets/icn_Config_240_16.png", "pack://application:,,/assets/icn_Config_240_32.png", Strings.SPResolutionHNormal));
                _resolutionValueList.Add(DocumentTypeBean.RESOLUTION_TYPE.DPI240);
                _resolutionList.Add(GetIconData("pack://application:,,/assets/icn_Config_300_16.png", "pack://application:,,/assets/icn_Config_300_32.png", Strings.SPResolutionFine));
                _resolutionValueList.Add(DocumentTypeBean.RESOLUTION_TYPE.DPI300);
                _resolutionList.Add(GetIconData("pack://application:,,/assets/icn_Config_400_16.png", "pack://application:,,/assets/icn_Config_400_32.png", Strings.SPResolutionSFine));
                _resolutionValueList.Add(DocumentTypeBean.RESOLUTION_TYPE.DPI400);
                _resolutionList.Add(GetIconData("pack://application:,,/assets/icn_Config_600_16.png", "pack://application:,,/assets/icn_Config_600_32.png", Strings.SPResolutionExcellent));
                _resolutionValueList.Add(DocumentTypeBean.RESOLUTION_TYPE.DPI600);
            }

            _resolutionList.Add(GetIconData("pack://application:,,/assets/icn_config_scannerDriver_16.png", "pack://application:,,/assets/icn_config_scannerDriver_32.png", Strings.SPDefault));
            _resolutionValueList.Add(DocumentTypeBean.RESOLUTION_TYPE.DRIVER);

            ResolutionList = _resolutionList;
            this.OnPropertyChanged("ResolutionSelectedIndex");
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return _resolutionList;
        }
        #endregion

        #region SetDeviceEnable
        /// <summary>
        /// デバイス毎にチェックBOXの状態を設定する
        /// </summary>
        /// <param name="strScannerName">ScannerName</param>
        public void SetDeviceEnable(string strScannerName)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string strAutoImageCheck = string.Empty; //機能は廃止する
            string strMultiFeedCheck = string.Empty; //機能は廃止する

            // An empty or "0" string turns the feature off: the check box is disabled and the mark
            // is cleared in the bean. Both strings start empty, so that branch is the one taken.
            if (strAutoImageCheck.Equals("0") || strAutoImageCheck.Equals(string.Empty))
            {
                EnabledAutomaticImageQuality = false;
                MarkAIQCPage = false;
            }
            else
            {
                EnabledAutomaticImageQuality = true;
            }

            if (strMultiFeedCheck.Equals("0") || strMultiFeedCheck.Equals(string.Empty))
            {
                EnabledMarkMultifeed = false;
                MarkMultifeed = false;
            }
            else
            {
                EnabledMarkMultifeed = true;
            }

            // The close-after-scan check box is usable only while release after scan is set, the
            // same rule the ReleaseAfterScan setter applies on later changes.
            EnabledAfterScanClose = m_UsingdocumentProfileInfo.m_bReleaseAfterScan;
            // IsSkipIndexShow has no setter, so it is notified explicitly once the bean values
            // above are in place.
            this.OnPropertyChanged("IsSkipIndexShow");
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        /// <summary>
        /// ドライバ設定
        /// </summary>

        #region GetIconPath
        public class IconData
        {    
            #region プロパティ

            /// <summary>
            /// The small image shown in the combo item. The builders pass the 16-pixel or 24-pixel
            /// asset here, and the larger one as DisplayIconPath.
            /// </summary>
            public BitmapImage IconPath { get; set; }
            public BitmapImage DisplayIconPath { get; set; }
            public string TextSettings { get; set; }

            /// <summary>
            /// Set only for scanner entries. GetScannerList compares it when matching the profile's
            /// scanner against the installed ones.
            /// </summary>
            public DocumentTypeBean.DRIVER_TYPE DriverType { get; set; }

            #endregion

            #region コンストラクタ

            public IconData(BitmapImage striconPath, BitmapImage strdisplayIconPath, string strtextSettings)
            {
                this.IconPath = striconPath;
                this.DisplayIconPath = strdisplayIconPath;
                this.TextSettings = strtextSettings;
            }

            /// <summary>
            /// Used where the entry belongs to a specific driver type; GetScannerIconDate sets the
            /// same property after construction instead.
            /// </summary>
            public IconData(BitmapImage striconPath, BitmapImage strdisplayIconPath, string strtextSettings, DocumentTypeBean.DRIVER_TYPE driverType)
            {
                this.IconPath = striconPath;
                this.DisplayIconPath = strdisplayIconPath;
                this.TextSettings = strtextSettings;
                this.DriverType = driverType;
            }

            #endregion
        }      

        #region ドライバ設定
        /// <summary>
        /// アイコンデータを作る
        /// </summary>
        /// <param name="iconUriPath">アイコンのパス</param>
        /// <param name="displayUriIconPath">表示用アイコンのパス</param>
        /// <param name="text">表示文字列</param>
        /// <returns></returns>
        private IconData GetIconData(string iconUriPath, string displayUriIconPath, string text)
        {
            IconData iconData = null;
            try
            {
                // The Uri is either a pack URI for a built-in asset or an absolute file path from
                // GetScannerIconPath. Both BitmapImage loads happen here.
                iconData = new IconData(new BitmapImage(new Uri(iconUriPath)), new BitmapImage(new Uri(displayUriIconPath)), text);
            }
            catch (Exception exp)
            {
                // If either image fails to load, the entry keeps its text with empty bitmaps, so
                // the combo still shows the label; the failure is only logged.
                iconData = new IconData(new BitmapImage(), new BitmapImage(), text);
                LoggerPSC.Default.Error(string.Format("Failed to GetIconData.ErrorCode:{0}", exp.Message));
            }
            return iconData;
        }

        /// <summary>
        /// スキャナのアイコンのパスを取得する
        /// </summary>
        /// <param name="scannerName">スキャナ名</param>
        /// <param name="iconUriPath">アイコンのパス</param>
        /// <param name="displayUriIconPath">表示用アイコンのパス</param>
        private void GetScannerIconPath(string scannerName, out string iconUriPath, out string displayUriIconPath)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Both out values start empty and stay empty unless a name matches and both icon files
            // are found.
            iconUriPath = string.Empty;
            displayUriIconPath = string.Empty;
            string tmpIconUriPath = string.Empty;
            string tmpDisplayUriIconPath = string.Empty;
            string CurrentDir = CommonFunc.CurrentDirectory;
            
            // Matching is by substring, and the first matching check wins. A name containing two
            // listed codes takes the icon of the earlier check, so reordering these branches can
            // change which icon a scanner gets.
            if (scannerName.Contains("6140") || scannerName.Contains("6130"))
            {
                tmpIconUriPath = "icn_config_fi6140_24.png";
                tmpDisplayUriIconPath = "icn_config_fi6140_64.png";
            }
            else if (scannerName.Contains("6240") || scannerName.Contains("6230"))
            {
                tmpIconUriPath = "icn_config_fi6240_24.png";
                tmpDisplayUriIconPath = "icn_config_fi6240_64.png";
            }
            else if (scannerName.Contains("6670"))
            {
                tmpIconUriPath = "icn_config_fi6670a_24.png";
                tmpDisplayUriIconPath = "icn_config_fi6670a_64.png";
            }
            else if (scannerName.Contains("6770"))
            {
                tmpIconUriPath = "icn_config_fi6770a_24.png";
                tmpDisplayUriIconPath = "icn_config_fi6770a_64.png";
            }
            else if (scannerName.Contains("6800"))
            {
                tmpIconUriPath = "icn_config_fi6800_24.png";
                tmpDisplayUriIconPath = "icn_config_fi6800_64.png";
            }
            else if (scannerName.Contains("6400") || scannerName.Contains("6420"))
            {
                // These two codes reuse the same icon files as the branch above.
                tmpIconUriPath = "icn_config_fi6800_24.png";
                tmpDisplayUriIconPath = "icn_config_fi6800_64.png";
            }
            else if (scannerName.Contains("7180") || scannerName.Contains("7160"))
            {
                tmpIconUriPath = "icn_config_fi7180_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7180_64.png";
            }
            else if (scannerName.Contains("7280") || scannerName.Contains("7260"))
            {
                tmpIconUriPath = "icn_config_fi7280_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7280_64.png";
            }
            else if (scannerName.Contains("7460"))
            {
                tmpIconUriPath = "icn_config_fi7460_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7460_64.png";
            }
            else if (scannerName.Contains("7480"))
            {
                tmpIconUriPath = "icn_config_fi7480_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7480_64.png";
            }
            else if (scannerName.Equals(Strings.ConfigProfileSelected))
            {
                // The placeholder text used when a profile has no scanner gets the not-supported
                // icon, unless an earlier substring check already matched it.
                tmpIconUriPath = "icn_config_notSupported_24.png";
                tmpDisplayUriIconPath = "icn_config_notSupported_64.png";
            }
            else if (scannerName.Contains("5530"))
            {
                tmpIconUriPath = "icn_config_fi5530c2_24.png";
                tmpDisplayUriIconPath = "icn_config_fi5530c2_64.png";
            }
            else if (scannerName.Contains("5950"))
            {
                tmpIconUriPath = "icn_config_fi5950_24.png";
                tmpDisplayUriIconPath = "icn_config_fi5950_64.png";
            }
            else if (scannerName.Contains("65F") || scannerName.Contains("65f"))
            {
                // Case is handled here by testing both spellings. The last two checks use a
                // case-insensitive IndexOf instead.
                tmpIconUriPath = "icn_config_fi65f_24.png";
                tmpDisplayUriIconPath = "icn_config_fi65f_64.png";
            }
            else if (scannerName.Contains("6750"))
            {
                tmpIconUriPath = "icn_config_fi6750s_24.png";
                tmpDisplayUriIconPath = "icn_config_fi6750s_64.png";
            }
            else if (scannerName.Contains("6110"))
            {
                tmpIconUriPath = "icn_config_fi6110_24.png";
                tmpDisplayUriIconPath = "icn_config_fi6110_64.png";
            }
            else if (scannerName.Contains("7025"))
            {
                tmpIconUriPath = "icn_config_fi7025_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7025_64.png";
            }
            else if (scannerName.Contains("7030"))
            {
                tmpIconUriPath = "icn_config_fi7030_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7030_64.png";
            }
            else if (scannerName.Contains("7140"))
            {
                tmpIconUriPath = "icn_config_fi7140_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7140_64.png";
            }
            else if (scannerName.Contains("7240"))
            {
                tmpIconUriPath = "icn_config_fi7240_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7240_64.png";
            }
            else if (scannerName.Contains("SP-1120"))
            {
                tmpIconUriPath = "icn_config_sp1120_24.png";
                tmpDisplayUriIconPath = "icn_config_sp1120_64.png";
            }
            else if (scannerName.Contains("SP-1125"))
            {
                tmpIconUriPath = "icn_config_sp1125_24.png";
                tmpDisplayUriIconPath = "icn_config_sp1125_64.png";
            }
            else if (scannerName.Contains("SP-1130"))
            {
                tmpIconUriPath = "icn_config_sp1130_24.png";
                tmpDisplayUriIconPath = "icn_config_sp1130_64.png";
            }
            else if (scannerName.Contains("SP-1425"))
            {
                tmpIconUriPath = "icn_config_sp1425_24.png";
                tmpDisplayUriIconPath = "icn_config_sp1425_64.png";
            }
            else if (scannerName.Contains("SP30F") || scannerName.Contains("SP30f"))
            {
                tmpIconUriPath = "icn_config_sp30f_24.png";
                tmpDisplayUriIconPath = "icn_config_sp30f_64.png";
            }
            else if (scannerName.Contains("7135"))
            {
                tmpIconUriPath = "icn_config_fi7135_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7135_64.png";
            }
            else if (scannerName.Contains("7130"))
            {
                tmpIconUriPath = "icn_config_fi7130_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7130_64.png";
            }
            else if (scannerName.Contains("7125"))
            {
                tmpIconUriPath = "icn_config_fi7125_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7125_64.png";
            }
            else if (scannerName.Contains("7120"))
            {
                tmpIconUriPath = "icn_config_fi7120_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7120_64.png";
            }
            else if (scannerName.Contains("7235"))
            {
                tmpIconUriPath = "icn_config_fi7235_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7235_64.png";
            }
            else if (scannerName.Contains("7230"))
            {
                tmpIconUriPath = "icn_config_fi7230_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7230_64.png";
            }
            else if (scannerName.Contains("7225"))
            {
                tmpIconUriPath = "icn_config_fi7225_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7225_64.png";
            }
            else if (scannerName.Contains("7220"))
            {
                tmpIconUriPath = "icn_config_fi7220_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7220_64.png";
            }
            else if (scannerName.Contains("7700"))
            {
                tmpIconUriPath = "icn_config_fi7700_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7700_64.png";
            }
            else if (scannerName.Contains("7600"))
            {
                tmpIconUriPath = "icn_config_fi7600_24.png";
                tmpDisplayUriIconPath = "icn_config_fi7600_64.png";
            }
            else if (scannerName.IndexOf("fi-400f", StringComparison.OrdinalIgnoreCase) >= 0)
            {  
                tmpIconUriPath = "icn_config_fi400f_24.png";
                tmpDisplayUriIconPath = "icn_config_fi400f_64.png";
            }
            else if (scannerName.IndexOf("fi-600f", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                tmpIconUriPath = "icn_config_fi600f_24.png";
                tmpDisplayUriIconPath = "icn_config_fi600f_64.png";
            }

            // The file names are turned into absolute paths under the application's assets folder.
            // Both paths are returned only if both files exist; otherwise the caller gets two
            // empty strings.
            if (!string.IsNullOrEmpty(tmpIconUriPath) && !string.IsNullOrEmpty(tmpDisplayUriIconPath))
            {
                tmpIconUriPath = Path.Combine(CurrentDir, "assets", tmpIconUriPath);
                tmpDisplayUriIconPath = Path.Combine(CurrentDir, "assets", tmpDisplayUriIconPath);
                if (File.Exists(tmpIconUriPath) && File.Exists(tmpDisplayUriIconPath))
                {
                    iconUriPath = tmpIconUriPath;
                    displayUriIconPath = tmpDisplayUriIconPath;
                }
            }
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
         
        #region GetScannerIconDate
        /// <summary>
        /// スキャナ情報を得る
        /// </summary>
        /// <param name="scannerName"></param>
        /// <param name="driverType"></param>
        /// <returns></returns>
        private IconData GetScannerIconDate(string ScannerName, DocumentTypeBean.DRIVER_TYPE driverType)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            IconData iconData = null;
            string strIconPath = string.Empty;
            string strDisplayIconPath = string.Empty;
            // Builds the icon paths from the scanner name. If either path is empty, the entry gets
            // empty bitmaps, whose UriSource is null.
            GetScannerIconPath(ScannerName, out strIconPath, out strDisplayIconPath);
            if (!string.IsNullOrEmpty(strIconPath) && !string.IsNullOrEmpty(strDisplayIconPath))
            {
                iconData = GetIconData(strIconPath,strDisplayIconPath, ScannerName);
            }
            else
            {
                iconData = new IconData(new BitmapImage(), new BitmapImage(), ScannerName);
            }
            // The driver type is applied after either branch, so every scanner entry carries one
            // for the matching done in GetScannerList.
            iconData.DriverType = driverType;
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return iconData;
        }
        #endregion
        #endregion

        #region SetDefaultScanner
        /// <summary>
        /// ScannerList
        /// </summary>
        public void SetDefaultScanner()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Builds one-entry lists from the profile alone, without querying installed scanners.
            // Both lists are replaced, but only ScannerNameList notifies the view.
            ScannerNameList = new ObservableCollection<IconData>();
            ScannerNameListOrg = new ObservableCollection<IconData>();
            DocumentTypeBean.DRIVER_TYPE orgDriverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;
            orgDriverType = Utilities.Instance.GetDriverType();

            if (m_UsingdocumentProfileInfo.m_strScannerName.Equals(string.Empty))
            {               
                // With no scanner in the profile, the full-name list gets an empty name while the
                // display list gets the placeholder text. This keeps index 0 aligned in both
                // lists.
                ScannerNameListOrg.Add(GetScannerIconDate(string.Empty, orgDriverType));
                ScannerNameList.Add(GetScannerIconDate(Strings.ConfigProfileSelected, orgDriverType));
            }
            else
            {               
                ScannerNameListOrg.Add(GetScannerIconDate(m_UsingdocumentProfileInfo.m_strScannerName, orgDriverType));
                // The full name goes into the Org list and the port-stripped name into the display
                // list, at the same index.
                ScannerNameList.Add(GetScannerIconDate(Utilities.GetScannerNameWithoutPort(m_UsingdocumentProfileInfo.m_strScannerName), orgDriverType));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region GetScannerList
        /// <summary>
        /// ScannerList
        /// </summary>
        public void GetScannerList()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string[] installedTwainList = null;
            // Both backing fields are cleared without notification. If the scanner query fails,
            // they remain null.
            _scannerNameList = null;
            _scannerNameListOrg = null;
            DocumentTypeBean.DRIVER_TYPE orgDriverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;
            orgDriverType = Utilities.Instance.GetDriverType();
            try
            {
                // The query runs under the driver type from the global settings, then the driver
                // type in effect before the call is restored.
                iDocumentTypeBean.SetDriverType(GlobalVariablesModel.settings.m_DriverType);
                installedTwainList = iDocumentTypeBean.GetScannerList();
                iDocumentTypeBean.SetDriverType(orgDriverType);
            }
            catch (FaultException<PSCProcException> fe)
            {
                // A fault shows one of two messages depending on the product type. Execution then
                // continues with a null list, so no scanner lists are built.
                if (GlobalVariablesModel.GetPSCProductType() != PSCProductType.AlnoRixIP)
                {
                    Utilities.Instance.PSCMessageBox(Strings.MsgFailedToRealGetScannerList, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                }
                else
                {
                    Utilities.Instance.PSCMessageBox(Strings.MsgFailedToGetScannerList, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                }
                LoggerPSC.Default.Error(string.Format("Failed to GetScannerList.ErrorCode:{0}", fe.Detail.ErrorCode));
            }
            catch (Exception exp)
            {
                // Any other exception is only logged, and the method returns with both lists still
                // null.
                LoggerPSC.Default.Error(string.Format("Failed to GetScannerList.Error:{0}", exp.Message));
                LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            }

            if (installedTwainList != null)
            {
                _scannerNameList = new ObservableCollection<IconData>();
                _scannerNameListOrg = new ObservableCollection<IconData>();

                // The two loops run over the same array in the same order, so display entry i and
                // full-name entry i describe the same scanner.
                for (int i = 0; i < installedTwainList.Length; i++)
                {
                    _scannerNameList.Add(GetScannerIconDate(Utilities.GetScannerNameWithoutPort(installedTwainList[i]), GlobalVariablesModel.settings.m_DriverType));
                }
                ScannerNameList = _scannerNameList;

                for (int i = 0; i < installedTwainList.Length; i++)
                {
                    _scannerNameListOrg.Add(GetScannerIconDate(installedTwainList[i], GlobalVariablesModel.settings.m_DriverType));
                }
                ScannerNameListOrg = _scannerNameListOrg;

                if (m_UsingdocumentProfileInfo.m_strScannerName.Equals(string.Empty))
                {
                    // With no scanner in the profile, a placeholder is inserted at 0 in both
                    // lists, keeping them aligned, and selected.
                    _scannerNameList.Insert(0, GetScannerIconDate(Strings.ConfigProfileSelected, GlobalVariablesModel.settings.m_DriverType));
                    ScannerNameList = _scannerNameList;
                    _scannerNameListOrg.Insert(0, GetScannerIconDate(string.Empty, GlobalVariablesModel.settings.m_DriverType));
                    ScannerNameListOrg = _scannerNameListOrg;                   
                    view.ComboScannerList.SelectedIndex = 0;
                }
                else
                {
                    // The profile's entry is built with the current driver type, while the
                    // installed entries use the settings' type. A match therefore also needs these
                    // two types to agree.
                    var tmpData = GetScannerIconDate(m_UsingdocumentProfileInfo.m_strScannerName, orgDriverType);
                    // The first pass requires the same icon URI, driver type and exact name.
                    // Entries without an icon have a null UriSource, so two icon-less entries pass
                    // the URI test.
                    IconData scannerData = _scannerNameListOrg.Where(scanner =>
                        scanner.IconPath.UriSource == tmpData.IconPath.UriSource &&
                        scanner.DriverType == tmpData.DriverType &&
                        tmpData.TextSettings.Equals(scanner.TextSettings)).FirstOrDefault();
                    if(scannerData == null)
                    {
                        // The second pass compares names with their port part removed. Example:
                        // the same scanner recorded under a different port still matches here.
                        scannerData = _scannerNameListOrg.Where(scanner =>
                            scanner.IconPath.UriSource == tmpData.IconPath.UriSource &&
                            scanner.DriverType == tmpData.DriverType &&
                            CheckIsSamescanner(tmpData.TextSettings, scanner.TextSettings)).FirstOrDefault();
                    }
                    //scannerData will be null , if connected scanners not contains the scanner which is setting info in profile.
                    if (scannerData == null)
                    {
                        // A profile scanner not found among the installed ones is inserted at 0 in
                        // both lists, keeping them aligned, and selected so the profile's choice
                        // stays visible.
                        _scannerNameListOrg.Insert(0, tmpData);
                        ScannerNameListOrg = _scannerNameListOrg;
                        _scannerNameList.Insert(0, GetScannerIconDate(Utilities.GetScannerNameWithoutPort(m_UsingdocumentProfileInfo.m_strScannerName), orgDriverType));
                        ScannerNameList = _scannerNameList;
                        view.ComboScannerList.SelectedIndex = 0;
                    }
                    else
                    {
                        // The index found in the full-name list is applied to the combo, which
                        // works because both lists share the same order.
                        view.ComboScannerList.SelectedIndex = _scannerNameListOrg.IndexOf(scannerData);
                    }
                   
                }
            }
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        /// <summary>
        /// ドライバプロファイルリスト
        /// </summary>
        #region GetDriverProfileList
        /// <summary>
        /// ドライバプロファイルのリストを取得する
        /// </summary>
        /// <param name="isStopMonitor"></param>
        /// <returns></returns>
        public string[] GetDriverProfileList(bool isStopMonitor)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string[] driverProfileList = null;
            _driverProfileList = null;
            try
            {
                // The bean is passed by ref, so the reference in m_UsingdocumentProfileInfo may be
                // replaced. Only fault exceptions are caught here; any other exception reaches the
                // caller.
                driverProfileList = iDocumentTypeBean.GetScannerProfileList(ref m_UsingdocumentProfileInfo, true, isStopMonitor);
            }
            catch (FaultException<PSCProcException> fe)
            {
                string strScanner = (m_UsingdocumentProfileInfo != null) ? m_UsingdocumentProfileInfo.m_strScannerName : string.Empty;
                string strMsg = Utilities.Instance.GetScannerNotFoundMsg(strScanner, LicenseTypes.NONE, false);
                // After a fault, the list stays null, so the method returns null and
                // DriverProfileList keeps its previous value.
                Utilities.Instance.PSCMessageBox(strMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to GetScannerList.ErrorCode:{0}", fe.Detail.ErrorCode));
            }

            if (driverProfileList != null && driverProfileList.Length > 0)
            {
                _driverProfileList = new ObservableCollection<string>();
                // Only the first name gets special handling. ISIS shows it raw. Under TWAIN, a
                // name starting with "000" is shown as the current-setting label, and any other
                // name is shown raw.
                if (Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.ISIS)
                {
                    _driverProfileList.Add(driverProfileList[0]);
                    
                }
                //For TWAIN target,driver profile name of "System Setting" is not convertable.
                else if(driverProfileList[0].StartsWith("000"))
                {
                    _driverProfileList.Add(Strings.CurrentSetting);
                }
                else
                {
                    _driverProfileList.Add(driverProfileList[0]);
                }

                // Every later name goes through ConvertDriverProfileName with the flag false, the
                // display direction used throughout this class.
                for (int i = 1; i < driverProfileList.Length; i++)
                {
                    _driverProfileList.Add(CommonFunc.ConvertDriverProfileName(driverProfileList[i],false));
                }

                List<string> list = new List<string>();
                list.AddRange(driverProfileList);
                // The selected profile is looked up among the raw names, and the same index is
                // used in the display list because both are in the same order. Example: with three
                // names and the selection equal to the third, slot 2 becomes "*" plus its
                // converted name.
                int nameIndex = list.IndexOf(m_UsingdocumentProfileInfo.m_strProfileSelected);
                if (nameIndex > -1)
                {
                    if (m_bIsEditDriverProfile)
                    {
                        // Because the asterisk text is built from the raw selected name, a
                        // selected first entry loses the current-setting label while it is marked
                        // as edited.
                        _driverProfileList[nameIndex] = CommonFunc.ConvertDriverProfileName(m_UsingdocumentProfileInfo.m_strProfileSelected,false).Insert(0, "*");
                    }
                }

                DriverProfileList = _driverProfileList;
            }

            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            // Returns the raw names, not the display strings, so callers can match against the
            // names stored in the bean.
            return driverProfileList;
        }
        #endregion

        /// <summary>
        /// 選択するドライバプロファイル
        /// </summary>

        #region GetSelectedDriveProfile
        /// <summary>
        /// 選択するドライバプロファイル
        /// </summary>
        /// <param name="isStopMonitor"></param>
        /// <returns></returns>
        public string GetSelectedDriveProfile(bool isStopMonitor)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string driverProfileName = string.Empty;
            try
            {
                // Under TWAIN, a name starting with "000" is reported as the current-setting
                // label, the same rule GetDriverProfileList applies to its first entry.
                driverProfileName = iDocumentTypeBean.GetSelectedSettingFile(isStopMonitor);
                //Twainの場合
                if (Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.TWAIN &&
                    driverProfileName != null &&
                    driverProfileName.StartsWith("000"))
                {
                    driverProfileName = Strings.CurrentSetting;
                }
            }
            catch (FaultException<PSCProcException> fe)
            {
                // Every exception is logged and an empty string is returned;
                // ShowScanDiaologWorkerCompleted treats an empty result as "nothing to apply".
                LoggerPSC.Default.Error(string.Format("Failed to GetScannerList.ErrorCode:{0}", fe.Detail.ErrorCode));
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetScannerList.ErrorCode:{0}", exp.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return driverProfileName;
        }
        #endregion

        #region SetSelectedDriverProfile
        /// <summary>
        /// SelectedDriveProfileを設定する
        /// </summary>
        /// <param name="SelectedDriverName"></param>
        /// <param name="isStopMonitor"></param>
        /// <param name="needGetReleaseInfo"></param>
        /// <returns></returns>
        public bool SetSelectedDriverProfile(string SelectedDriverName, bool isStopMonitor, bool needGetReleaseInfo)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigScanParamSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The wizard is updated first, so it receives the bean as it is before this
                // selection is applied. It needs a live view; a missing view throws, and the catch
                // below returns false.
                UpdateWizardSource();
                // Applies the name to the working bean; the bean is passed by ref, so the field
                // may afterwards point to a different instance.
                Utilities.Instance.SetSelectedDriverProfile(ref m_UsingdocumentProfileInfo, SelectedDriverName, isStopMonitor, needGetReleaseInfo);

                // Only a reload rebuilds the four dependent combo lists. The continuous-scan and
                // correction lists do not depend on release info, so their indexes are only
                // re-notified. Clearing the edit flag drops the asterisk on the next
                // GetDriverProfileList.
                if (needGetReleaseInfo)
                {
                    GetColorModeList();
                    GetResolutionList();
                    GetPaperSizeList();
                    GetPaperSupplyList();
                    this.OnPropertyChanged("AfterScanCorrectionSelectedIndex");
                    this.OnPropertyChanged("ContinuousScanSelectedIndex");
                    m_bIsEditDriverProfile = false;
                }
                UpdateToolSaveButtonEnable();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetSelectedDriverProfile.Error:{0}", ex.Message));
                // Any failure, including one from the list builders, is logged and reported as
                // false; the finally block still writes the End log.
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            return true;
        }
        #endregion

        #region CheckIsSamescanner
        private bool CheckIsSamescanner(string srcScanner, string dstScanner)
        {
            bool rtnValue = false;
            LoggerPSC.Default.Debug(string.Format("ConfigScanParamSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                //set IP address for scanner name
                string scannerNameSrc = Utilities.GetScannerNameWithoutPort(srcScanner);
                string scannerNameDst = Utilities.GetScannerNameWithoutPort(dstScanner);
                // Compares the port-stripped names with an exact, case-sensitive equality. If
                // GetScannerNameWithoutPort throws, the result is false.
                rtnValue = scannerNameSrc.Equals(scannerNameDst);
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckIsSamescanner.ErrorCode:{0}", exp.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            return rtnValue;
        }
        #endregion
        #region AddAsteriskBeforDriverProfile
        /// <summary>
        /// プロファイルプロパティを編集するとき、ドライバプロファイルの前に自動に*を追加する
        /// </summary>
        private void AddAsteriskBeforDriverProfile()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // BIsSystemSelect is true while the combo is repopulated and is reset afterward. Every
            // SelectedIndex setter except the correction one passes through here, so each needs a
            // live view.
            view.BIsSystemSelect = true;
            // ウィンドォ表示
            if (this != null)
            {
                // With no scanner in the profile, the driver profile combo is left as it is.
                if (!m_UsingdocumentProfileInfo.m_strScannerName.Equals(string.Empty))
                {
                    // Replaces the combo contents with one entry built from the selected profile.
                    // Under ISIS it is prefixed with "*" and marked as edited; under TWAIN it is
                    // shown plain and the edit mark is cleared. Example: ISIS profile P becomes
                    // the single item "*" plus the converted name of P.
                    DriverProfileList = new ObservableCollection<string>();
                    if (Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.ISIS)
                    {
                        m_bIsEditDriverProfile = true;
                        DriverProfileList.Add(CommonFunc.ConvertDriverProfileName(m_UsingdocumentProfileInfo.m_strProfileSelected,false).Insert(0, "*"));
                    }
                    else
                    {//For TWAIN
                        m_bIsEditDriverProfile = false;
                        DriverProfileList.Add(CommonFunc.ConvertDriverProfileName(m_UsingdocumentProfileInfo.m_strProfileSelected,false));                      
                    }
                    // The single entry is selected so the combo shows it immediately.
                    view.ComboDriverProfileList.SelectedIndex = 0;
                }
            }
            view.BIsSystemSelect = false;
            LoggerPSC.Default.Debug(string.Format("ConfigSourceSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region UpdateToolSaveButtonEnable
        /// <summary>
        /// [Save]ボタンの状態をチェックする
        /// </summary>
        /// <returns></returns>
        private void UpdateToolSaveButtonEnable()
        {
            if (view != null)
            {
                // The current enabled state is passed in together with both beans, and
                // IsDocumentTypeModify's result replaces it. Without a view nothing happens.
                view.ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(m_ReadOnlydocumentProfile, m_UsingdocumentProfileInfo, view.ToolButtonView.SaveButton.IsEnabled);
            }

        }
        #endregion

        #region ScanModeSelectEnable プロパティ
        /// <summary>
        /// These five flags are set together by UpdateScanParameterEnable and bound to the combos'
        /// enabled state.
        /// </summary>
        private bool _scanModeSelectEnable;
        public bool ScanModeSelectEnable
        {
            get
            {
                return _scanModeSelectEnable;
            }
            set
            {
                _scanModeSelectEnable = value;
                this.OnPropertyChanged("ScanModeSelectEnable");
            }
        }
        #endregion
        #region ResolutionSelectEnable プロパティ
        private bool _resolutionSelectEnable;
        public bool ResolutionSelectEnable
        {
            get
            {
                return _resolutionSelectEnable;
            }
            set
            {
                _resolutionSelectEnable = value;
                this.OnPropertyChanged("ResolutionSelectEnable");
            }
        }
        #endregion
        #region PaperSizeSelectEnable プロパティ
        private bool _paperSizeSelectEnable;
        public bool PaperSizeSelectEnable
        {
            get
            {
                return _paperSizeSelectEnable;
            }
            set
            {
                _paperSizeSelectEnable = value;
                this.OnPropertyChanged("PaperSizeSelectEnable");
            }
        }
        #endregion
        #region PaperSupplySelectEnable プロパティ
        private bool _paperSupplySelectEnable;
        public bool PaperSupplySelectEnable
        {
            get
            {
                return _paperSupplySelectEnable;
            }
            set
            {
                _paperSupplySelectEnable = value;
                this.OnPropertyChanged("PaperSupplySelectEnable");
            }
        }
        #endregion
        #region ContinuousScanSelectEnable プロパティ
        private bool _continuousScanSelectEnable;
        public bool ContinuousScanSelectEnable
        {
            get
            {
                return _continuousScanSelectEnable;
            }
            set
            {
                _continuousScanSelectEnable = value;
                this.OnPropertyChanged("ContinuousScanSelectEnable");
            }
        }
        #endregion

        #region IsAfterScanCorrectionShow プロパティ
        /// <summary>
        /// AfterScanCorrection を表示するかどうか
        /// </summary>
        public bool IsAfterScanCorrectionShow 
        { 
            get
            {
                // Shown only when both conditions hold: the Pro version and the ISIS driver.
                return GlobalVariablesModel.IsPSCProVersion() &&
                    Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.ISIS;
            }
         }
        #endregion

        /// <summary>
        /// QCのUIを表示するどうか
        /// </summary>
        #region IsEnableQCShow プロパティ
        public bool IsEnableQCShow
        {
            // QC options are visible only in the Pro version.
            get { return GlobalVariablesModel.IsPSCProVersion() ; }
        }
        #endregion

        #region IsDriverRenameShow プロパティ
        /// <summary>
        /// ドライバ名「Rename」ボタンが表示するどうか
        /// </summary>
        public bool IsDriverRenameShow { get { return Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.ISIS; } }
        #endregion

        #region IsDriverSaveShow プロパティ
        /// <summary>
        /// ドライバ名「Save」ボタンが表示するどうか
        /// </summary>
        public bool IsDriverSaveShow { get { return Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.ISIS; } }
        #endregion

        #region UpdateWizardSource
        /// <summary>
        /// ウィザードソースアップデート
        /// </summary>
        private void UpdateWizardSource()
        {
            // The view itself must exist; only a missing wizard view model is tolerated.
            if (view.WizardPanelView.VM != null)
            {
                view.WizardPanelView.VM.UpdateWizardSource(m_UsingdocumentProfileInfo);
            }
        }
        #endregion

        #region UpdateScanParameterEnable
        /// <summary>
        /// ドライバ名ーの切替する場合、ドキュメント設定の状態を設定する
        /// </summary>
        public void UpdateScanParameterEnable()
        {
            // All five scan-parameter combos are enabled under ISIS and disabled under any other
            // driver type.
            if (Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.ISIS)
            {
                //ドキュメント設定は利用できる状態に設定する
                ScanModeSelectEnable = true;
                ResolutionSelectEnable = true;
                PaperSizeSelectEnable = true;
                PaperSupplySelectEnable = true;
                ContinuousScanSelectEnable = true;
            }
            else
            {
                ScanModeSelectEnable = false;
                ResolutionSelectEnable = false;
                PaperSizeSelectEnable = false;
                PaperSupplySelectEnable = false;
                ContinuousScanSelectEnable = false;
            }
        }
        #endregion

        #region UpdateDriverTypeChangedShow
        /// <summary>
        /// ドライバ名ーの切替する場合、Renameボタンと「save」ボタンの表示を切替します
        /// </summary>
        public void UpdateDriverTypeChangedShow()
        {
            // The two visibility properties have no setters and read the driver type on each get,
            // so they are notified explicitly when the driver type changes.
            this.OnPropertyChanged("IsDriverRenameShow");
            this.OnPropertyChanged("IsDriverSaveShow");
            UpdateScanParameterEnable();
        }
        #endregion

        #region プロパティ
        #region SetTrivialProperties
        #region ScannerPara範囲(240x320)
        /// <summary>
        /// Keeps its initial value; SetTrivialProperties does not set it. Like the other layout
        /// values below, its setter raises no change notification, so changes made after the view
        /// has bound are not shown.
        /// </summary>
        private double paraValueTextHeight = 35;
        public double ParaValueTextHeight
        {
            get
            {
                return paraValueTextHeight;
            }
            set
            {
                paraValueTextHeight = value;
            }
        }
        #endregion
        #region Main範囲(640x320)
        /// <summary>
        /// The initial value is replaced in the full constructor by the title row height plus the
        /// value row height plus 130.
        /// </summary>
        private double mainRow0Height = 250;
        public double MainRow0Height
        {
            get
            {
                return mainRow0Height;
            }
            set
            {
                mainRow0Height = value;
            }
        }
        #endregion
        #region Main範囲(640x240)
        /// <summary>
        /// Replaced in the full constructor by the display option height plus 47.
        /// </summary>
        private double mainRow3Height = 132;
        public double MainRow3Height
        {
            get
            {
                return mainRow3Height;
            }
            set
            {
                mainRow3Height = value;
            }
        }
        #endregion
        #region SCanner範囲(160x320)
        /// <summary>
        /// Replaced in the full constructor by the title row height plus the value row height plus
        /// 55.
        /// </summary>
        private double scannerRowHeight = 175;
        public double ScannerRowHeight
        {
            get
            {
                return scannerRowHeight;
            }
            set
            {
                scannerRowHeight = value;
            }
        }
        #endregion
        #region ScannerBorder範囲(160x320)
        /// <summary>
        /// Replaced in the full constructor by the title row height plus the value row height plus
        /// 10.
        /// </summary>
        private double scannerBorderHeight = 120;
        public double ScannerBorderHeight
        {
            get
            {
                return scannerBorderHeight;
            }
            set
            {
                scannerBorderHeight = value;
            }
        }
        #endregion

        #region scannerPara.ParaTitle範囲(640x320)
        private double paraTitleRowHeight = 30;
        public double ParaTitleRowHeight
        {
           get
            {
                return paraTitleRowHeight;
            }
           set
            {
                paraTitleRowHeight = value;
            }
        }
        #endregion

        #region scannerPara.ParaValue範囲(640x320)
        private double paraValueRowHeight = 80;
        public double ParaValueRowHeight
        {
            get
            {
                return paraValueRowHeight;
            }
            set
            {
                paraValueRowHeight = value;
            }
        }
        #endregion

        #region displayOptions.SourceDisplayRow範囲(640x80)
        /// <summary>
        /// Replaced in the full constructor by the display option height plus 10.
        /// </summary>
        private double displayRowHeight = 90;
        public double DisplayRowHeight
        {
            get
            {
                return displayRowHeight;
            }
            set
            {
                displayRowHeight = value;
            }
        }
        #endregion

        #region displayOptions範囲(640x80)
        private double displayOptionHeight = 80;
        public double DisplayOptionHeight
        {
            get
            {
                return displayOptionHeight;
            }
            set
            {
                displayOptionHeight = value;
            }
        }
        #endregion

        #region Option範囲(120x80)
        private double optionWidth = 80;
        public double OptionWidth
        {
            get
            {
                return optionWidth;
            }
            set
            {
                optionWidth = value;
            }
        }
        #endregion

        public void SetTrivialProperties()
        {
            // Source of the base layout sizes. Every other height here is derived from its title
            // row, value row and display option heights by a fixed offset.
            SourceView_TrivialProperties tmpSourceViewModel = new SourceView_TrivialProperties();
            this.ParaTitleRowHeight = tmpSourceViewModel.ParaTitleRowHeight;
            this.ParaValueRowHeight = tmpSourceViewModel.ParaValueRowHeight;
            // Worked example with a title row of 30 and a value row of 80: the border is 120, the
            // scanner row 165 and the first main row 240. A display option height of 80 gives a
            // display row of 90 and a fourth main row of 127.
            this.ScannerBorderHeight = tmpSourceViewModel.ParaTitleRowHeight + tmpSourceViewModel.ParaValueRowHeight + 10;
            this.ScannerRowHeight = tmpSourceViewModel.ParaTitleRowHeight + tmpSourceViewModel.ParaValueRowHeight + 55;
            this.MainRow0Height = tmpSourceViewModel.ParaTitleRowHeight + tmpSourceViewModel.ParaValueRowHeight + 130;
            this.DisplayOptionHeight = tmpSourceViewModel.DisplayOptionHeight;
            this.DisplayRowHeight = tmpSourceViewModel.DisplayOptionHeight + 10;
            this.MainRow3Height = tmpSourceViewModel.DisplayOptionHeight + 47;
            this.OptionWidth = tmpSourceViewModel.OptionWidth;
        }
        #endregion
        #endregion
    }
}
