/*
 * Turns one document-type profile into a flat, ordered list of display rows for a summary sheet.
 * Each row carries a title, a value, an indent level and an optional warning tooltip. The
 * constructor stores the profile and driver type; SetInformationList then sizes the row width and
 * walks the profile in a fixed section order (name, source, destination, metadata, separation),
 * adding every row through AddSummaryItem. Private helpers map enum values, flags and ID-based
 * name tokens to display strings. Destination checks can raise the public warning flag, and the
 * view is held only through a weak reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Model;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Result sheet model
    /// </summary>
    public class ConfigDocInfoSummaryViewModel : WorkspaceViewModel {
        /// <summary>
        /// DocumentTypeBean of source profile
        /// </summary>
        public DocumentTypeBean m_DocumentTypeInfo;

        /// <summary>
        /// DocumentTypeBean in edting
        /// </summary>
        public DocumentTypeBean m_UsingdocumentProfileInfo;

        /// <summary>
        /// Current Driver Type
        /// </summary>
        public DocumentTypeBean.DRIVER_TYPE m_DriverType;
        
        /// <summary>
        /// The Flag of the warning flag
        /// </summary>
        public bool bWarnningFlag = false;

        /// <summary>
        /// ConfigDocInfoSummaryView of this view model
        /// </summary>        
        private WeakReference _viewHolder;

        /// <summary>
        /// Gets or sets ConfigDocInfoSummaryView of this view model.
        /// </summary>        
        public ConfigDocInfoSummaryView view
        {
            get 
            {
                // Returns null both when no view was ever set and when the view object has already
                // been garbage-collected, so every caller has to test the result for null before
                // using it.
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                else
                {
                    // The as cast also yields null if the referenced object is not a
                    // ConfigDocInfoSummaryView.
                    return _viewHolder.Target as ConfigDocInfoSummaryView;
                }
            }
            set 
            {
                // Assigning null drops the holder entirely rather than wrapping null, so the
                // getter's test on _viewHolder covers both the cleared and the collected case.
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    // A WeakReference does not keep its target alive, so holding the view here
                    // does not stop it from being collected once nothing else references it.
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// The length of the display Information 
        /// </summary>
        private double m_dShowSummaryInfoLength = 1600;

        /// <summary>
        /// The List Display Information
        /// </summary>
        private ObservableCollection<ConfigDocInfoSummaryListItemViewModel> docInfoSummaryItemSource = new ObservableCollection<ConfigDocInfoSummaryListItemViewModel>();

        /// <summary>
        /// Gets or sets The List Display Information
        /// </summary>
        public ObservableCollection<ConfigDocInfoSummaryListItemViewModel> DocInfoSummaryItemSource
        {
            get
            {
                return this.docInfoSummaryItemSource;
            }

            set
            {
                // Replacing the whole collection raises a change notification so bindings pick up
                // the new instance; rows added later to the existing collection rely on
                // ObservableCollection's own notifications instead.
                this.docInfoSummaryItemSource = value;
                OnPropertyChanged("DocInfoSummaryItemSource");
            }
        }

        /// <summary>
        /// The instance of the ConfigDocInfoSummaryViewModel
        /// </summary>
        /// <param name="docType">The profile information for editing(document type bean)</param>
        /// <param name="driverType">The driver type of current scanner.</param>
        public ConfigDocInfoSummaryViewModel(DocumentTypeBean docType, DocumentTypeBean.DRIVER_TYPE driverType)
        {
            // With a null profile neither field is set, so m_UsingdocumentProfileInfo stays null
            // and m_DriverType keeps its default; SetInformationList dereferences the profile from
            // its first step, so it may only be called when a profile was given.
            if (null != docType)
            {
                this.m_UsingdocumentProfileInfo = docType;

                // m_DriverType later decides whether the after-scan-correction row appears (TWAIN
                // only) and whether Patch 4 and Patch 6 can be listed in patch code descriptions.
                this.m_DriverType = driverType;
            }
        }

        /// <summary>
        /// Add the Summary Item
        /// </summary>
        /// <param name="strTitle">The name of the menu</param>
        /// <param name="strText">The name of the content</param>
        /// <param name="iMenuLevel">The levels of the menu level(TitleLine style: 0, Display Content without marks: 1, 2-style Menu: 2, 3-style Menu:3,Target style menu: 4)</param>
        /// <param name="bIsShowTextColon"> Whether to display full-width colon</param>
        /// <param name="bWarningToopTipVisibility"> Mark should show or not </param>
        /// <param name="strShowMSG"> Mark information should show string </param>
        private void AddSummaryItem(string strTitle, string strText, int iMenuLevel, bool bIsShowTextColon = true, bool bWarningToopTipVisibility = false, string strShowMSG = "")
        {
            //Instance Configuration information
            ConfigDocInfoSummaryListItemViewModel item = new ConfigDocInfoSummaryListItemViewModel();

            //Set the length
            item.DLineLength = this.m_dShowSummaryInfoLength + 400;

            //Set the menu
            item.StrTbxMenuTitle = strTitle;

            //Set the contents menu
            item.StrTbxMenuContent = strText;

            //Set the full-width colon
            if (bIsShowTextColon)
            {
                // Every row's line length is the current summary width plus 400, read at the
                // moment the row is created; after GetSummaryWidth has run all rows share one
                // width, e.g. the starting 1600 gives 2000. Hidden, unlike Collapsed, keeps the
                // colon's space in the layout, so the value column does not shift when the colon
                // is off.
                item.TextColonVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                item.TextColonVisibility = System.Windows.Visibility.Hidden;
            }

            // Set the menu
            if(0 == iMenuLevel)
            {  
                // Set TitleLine styl
                item.TitleLineVisibility = Visibility.Visible;

                // Level 0 is a section heading: the title line shows, the menu block is hidden,
                // and MenuTitleMargin is left at the item's default.
                item.MenuVisibility = Visibility.Hidden;
            }
            else if (1 == iMenuLevel)
            {   
                // Set display Content without marks
                item.TitleLineVisibility = Visibility.Hidden;

                // Level 1 rows sit flush left with zero margin; levels 2, 3 and 4 indent the title
                // by 12, 25 and 38 units respectively, which gives nested settings their stepped
                // look.
                item.MenuVisibility = Visibility.Visible;

                item.MenuTitleMargin = new Thickness(0, 0, 0, 0);
            }
            else if (2 == iMenuLevel)
            {   
                // Set  2-style Menu
                item.TitleLineVisibility = Visibility.Hidden;

                item.MenuVisibility = Visibility.Visible;

                item.MenuTitleMargin = new Thickness(12, 0, 0, 0);
            }
            else if (3 == iMenuLevel)
            {   
                // Set 3-style Menu
                item.TitleLineVisibility = Visibility.Hidden;

                item.MenuVisibility = Visibility.Visible;

                item.MenuTitleMargin = new Thickness(25, 0, 0, 0);
            }
            else if (4 == iMenuLevel)
            {
                // Set Target style menu
                item.TitleLineVisibility = Visibility.Hidden;

                item.MenuVisibility = Visibility.Visible;

                // Any iMenuLevel outside 0 to 4 matches no branch, so the item keeps whatever
                // visibility and margin defaults ConfigDocInfoSummaryListItemViewModel gives it.
                item.MenuTitleMargin = new Thickness(38, 0, 0, 0);
            }

            // Set mark information
            if (bWarningToopTipVisibility && strShowMSG != "")
            {
                // The warning marker needs both the flag and a non-empty message; a true flag with
                // an empty message falls to the else branch and shows no marker.
                item.WarningToolTipVisibility = System.Windows.Visibility.Visible;

                item.ToolTipIsEnabled = true;

                // The highlight colour is passed as a hex colour string, and the message becomes
                // the tooltip text shown for the marker.
                item.ShowWarningMSGColor = "#FFF977";

                item.ShowWarningMSGString = strShowMSG;
            }
            else
            {
                // Marker hidden and tooltip disabled together keep the warning fully off;
                // ShowWarningMSGColor and ShowWarningMSGString are then left at their defaults.
                item.WarningToolTipVisibility = System.Windows.Visibility.Hidden;

                item.ToolTipIsEnabled = false;
            }

            //Add information
            this.DocInfoSummaryItemSource.Add(item);
        }

        /// <summary>
        /// Set Information List
        /// </summary>
        public void SetInformationList() 
        {
            // The order of calls fixes the order of sections on the sheet, because each step only
            // appends rows to DocInfoSummaryItemSource. GetSummaryWidth must run first, since
            // AddSummaryItem reads m_dShowSummaryInfoLength as each row is created. Nothing here
            // clears the collection, so a second call appends a second copy of every row.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Set length
            GetSummaryWidth();

            // Set Config Name
            SetConfigNameInfoList();

            // Set Config Input
            SetConfigSourceInfoList();

            // Set Config Output
            SetConfigDestinationInfoList();

            // Set Config Metadata
            SetConfigMetaDataInfoList();

            // Set Config Division
            SetConfigSeparationInfoList();

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set general information List 
        /// </summary>
        private void SetConfigNameInfoList()
        {
            // The first call adds the section heading (level 0, empty value); every later row in
            // this section is a level-1 row read straight from the profile.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            AddSummaryItem(Strings.LabelDocTypeName, "", 0);
            AddSummaryItem(Strings.LabelDocTypeName, m_UsingdocumentProfileInfo.m_strDocumentTypeName, 1);
            AddSummaryItem(Strings.LabelDocTypeDescription, m_UsingdocumentProfileInfo.m_strDescComment, 1);

            // HotKeyToString turns the stored hotkey into display text; an empty result is treated
            // as no hotkey, and StrConfigOnlyNone is shown instead of a blank value.
            if(Utilities.Instance.HotKeyToString(m_UsingdocumentProfileInfo.m_strHotKey) != String.Empty)
            {
                AddSummaryItem(Strings.SettingDialogHotkeyLabelHotkey, Utilities.Instance.HotKeyToString(m_UsingdocumentProfileInfo.m_strHotKey), 1);
            }
            else
            {
                AddSummaryItem(Strings.SettingDialogHotkeyLabelHotkey, Strings.StrConfigOnlyNone, 1);
            }

            // Only HIGH maps to the high label; every other priority value is shown as normal.
            if(m_UsingdocumentProfileInfo.m_ProfilePriority == DocumentTypeBean.PROFILE_PRIORITY.HIGH)
            {
                AddSummaryItem(Strings.LabelPriority, Strings.ConfigNameSetingDateRulesHigh, 1);
            }
            else
            {
                AddSummaryItem(Strings.LabelPriority, Strings.ConfigNameSetingDateRulesNormal, 1);
            }

            // Only PUBLIC shows StrConfigYes; any other profile type shows StrConfigOnlyNone.
            if (m_UsingdocumentProfileInfo.m_ProfileType == DocumentTypeBean.PROFILE_TYPE.PUBLIC)
            {
                AddSummaryItem(Strings.ConfigNameCkbOperator, Strings.StrConfigYes, 1);
            }
            else
            {
                AddSummaryItem(Strings.ConfigNameCkbOperator, Strings.StrConfigOnlyNone, 1);
            }
            AddSummaryItem(Strings.LabelBatchName, m_UsingdocumentProfileInfo.BatchNameSettings.BatchName, 1);
            
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set the input class information
        /// </summary>
        private void SetConfigSourceInfoList()
        {
            // Rows are grouped under level-1 headings written without a colon (scan parameters,
            // then scan options and operation pattern), with the individual settings at level 2
            // beneath each heading.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            AddSummaryItem(Strings.ConfigWizardSource, "", 0);
            AddSummaryItem(Strings.ConfigWizardSource, Utilities.GetScannerNameWithoutPort(m_UsingdocumentProfileInfo.m_strScannerName), 1);
            AddSummaryItem(Strings.LabelScanParameters, "", 1, false);

            // A colour mode outside the five tested values adds no row at all, unlike resolution
            // below, which falls back to SPDefault.
            if (m_UsingdocumentProfileInfo.m_ColorMode == DocumentTypeBean.COLOR_MODE.AUTO_COLOR_DETECT)
            {
                AddSummaryItem(Strings.LabelSPColorMode, Strings.SPColorModeAutoDetect, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_ColorMode == DocumentTypeBean.COLOR_MODE.BIN)
            {
                AddSummaryItem(Strings.LabelSPColorMode, Strings.ConfigReleaseBW, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_ColorMode == DocumentTypeBean.COLOR_MODE.COLOR24)
            {
                AddSummaryItem(Strings.LabelSPColorMode, Strings.ConfigReleaseColor, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_ColorMode == DocumentTypeBean.COLOR_MODE.DRIVER)
            {
                AddSummaryItem(Strings.LabelSPColorMode, Strings.SPDefault, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_ColorMode == DocumentTypeBean.COLOR_MODE.GRAY8)
            {
                AddSummaryItem(Strings.LabelSPColorMode, Strings.ConfigReleaseGrayScale, 2);
            }

            // Each fixed DPI value maps to its own quality label; any other resolution value shows
            // SPDefault.
            if (m_UsingdocumentProfileInfo.m_Resolution == DocumentTypeBean.RESOLUTION_TYPE.DPI150)
            {
                AddSummaryItem(Strings.ToolTipResolution, Strings.SPResolutionDraft, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_Resolution == DocumentTypeBean.RESOLUTION_TYPE.DPI200)
            {
                AddSummaryItem(Strings.ToolTipResolution, Strings.SPResolutionNormal, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_Resolution == DocumentTypeBean.RESOLUTION_TYPE.DPI240)
            {
                AddSummaryItem(Strings.ToolTipResolution, Strings.SPResolutionHNormal, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_Resolution == DocumentTypeBean.RESOLUTION_TYPE.DPI300)
            {
                AddSummaryItem(Strings.ToolTipResolution, Strings.SPResolutionFine, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_Resolution == DocumentTypeBean.RESOLUTION_TYPE.DPI400)
            {
                AddSummaryItem(Strings.ToolTipResolution, Strings.SPResolutionSFine, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_Resolution == DocumentTypeBean.RESOLUTION_TYPE.DPI600)
            {
                AddSummaryItem(Strings.ToolTipResolution, Strings.SPResolutionExcellent, 2);
            }
            else
            {
                AddSummaryItem(Strings.ToolTipResolution, Strings.SPDefault, 2);
            }

            // Paper sizes not matched here add no row. MAX is tested before EXECTIVE, LEGAL and
            // LETTER, so a MAX profile shows SPDefault.
            if (m_UsingdocumentProfileInfo.m_PaperSize == DocumentTypeBean.PAPER_SIZE.A3)
            {
                AddSummaryItem(Strings.LabelSPPaperSize, Strings.SPPaperSizeA3, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_PaperSize == DocumentTypeBean.PAPER_SIZE.A4)
            {
                AddSummaryItem(Strings.LabelSPPaperSize, Strings.SPPaperSizeA4, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_PaperSize == DocumentTypeBean.PAPER_SIZE.A5)
            {
                AddSummaryItem(Strings.LabelSPPaperSize, Strings.SPPaperSizeA5, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_PaperSize == DocumentTypeBean.PAPER_SIZE.MAX)
            {
                AddSummaryItem(Strings.LabelSPPaperSize, Strings.SPDefault, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_PaperSize == DocumentTypeBean.PAPER_SIZE.EXECTIVE)
            {
                AddSummaryItem(Strings.LabelSPPaperSize, Strings.SPPaperSizeExcutive, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_PaperSize == DocumentTypeBean.PAPER_SIZE.LEGAL)
            {
                AddSummaryItem(Strings.LabelSPPaperSize, Strings.SPPaperSizeLegal, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_PaperSize == DocumentTypeBean.PAPER_SIZE.LETTER)
            {
                AddSummaryItem(Strings.LabelSPPaperSize, Strings.SPPaperSizeLetter, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_PaperSize == DocumentTypeBean.PAPER_SIZE.MAX)
            {
                AddSummaryItem(Strings.LabelSPPaperSize, Strings.SPPaperSizeMax, 2);
            }

            // Only DRIVER, DUPLEX and SIMPLEX produce a sides row; other supply values add
            // nothing.
            if (m_UsingdocumentProfileInfo.m_PaperSupply == DocumentTypeBean.PAPER_SUPPLY.DRIVER)
            {
                AddSummaryItem(Strings.LabelSPSides, Strings.SPDefault, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_PaperSupply == DocumentTypeBean.PAPER_SUPPLY.DUPLEX)
            {
                AddSummaryItem(Strings.LabelSPSides, Strings.SPPaperSupplyDuplex, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_PaperSupply == DocumentTypeBean.PAPER_SUPPLY.SIMPLEX)
            {
                AddSummaryItem(Strings.LabelSPSides, Strings.SPPaperSupplySimplex, 2);
            } 

            // MAN shows enabled and OFF shows disabled; every other continuous-scan mode shows
            // SPDefault.
            if (m_UsingdocumentProfileInfo.m_DriverContinueScan == DocumentTypeBean.CONTINUE_SCAN_MODE.MAN)
            {
                AddSummaryItem(Strings.ScanContinue, Strings.SPCommonEnable, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_DriverContinueScan == DocumentTypeBean.CONTINUE_SCAN_MODE.OFF)
            {
                AddSummaryItem(Strings.ScanContinue, Strings.SPCommonDisable, 2);
            }
            else
            {
                AddSummaryItem(Strings.ScanContinue, Strings.SPDefault, 2);
            }

            // The after-scan-correction row appears only in the Pro edition with a TWAIN driver;
            // otherwise it is left out entirely rather than shown as disabled.
            if (GlobalVariablesModel.IsPSCProVersion() && m_DriverType == DocumentTypeBean.DRIVER_TYPE.TWAIN)
            {
                if (m_UsingdocumentProfileInfo.m_bAfterScanCorrection)
                {
                    AddSummaryItem(Strings.LabelSPASC, Strings.SPCommonEnable, 2);
                }
                else
                {
                    AddSummaryItem(Strings.LabelSPASC, Strings.SPCommonDisable, 2);
                }
            }

            // The selected driver profile forms a level-1 row of its own, placed between the scan
            // parameters group and the scan options group.
            AddSummaryItem(Strings.TextProfile, CommonFunc.ConvertDriverProfileName(m_UsingdocumentProfileInfo.m_strProfileSelected, false), 1);

            AddSummaryItem(Strings.TextScanOptions, "", 1, false);
            // GetBoolShowString renders the boolean as display text, so these rows always appear
            // and show the flag's state rather than disappearing when it is false.
            AddSummaryItem(Strings.ButtonLiteralBlankPageView, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.m_bMarkBlankPages), 2);

            AddSummaryItem(Strings.TextOperationPattern, "", 1, false);
            AddSummaryItem(Strings.ManualReleaseDisplayImagePartTwo, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.m_bScanDisplayPages), 2);
            AddSummaryItem(Strings.CheckBoxReleaseAfterScan, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.m_bReleaseAfterScan), 2);

            // The skip-index row is indented to level 3, under the release-after-scan row, and
            // appears only in Pro when ConfigCheckFunc.CanSetSkipIndex allows it for this profile.
            if(GlobalVariablesModel.IsPSCProVersion() && ConfigCheckFunc.CanSetSkipIndex(m_UsingdocumentProfileInfo))
            {
                AddSummaryItem(Strings.ChkSkipIndex, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.SkipIndex), 3);
            }

            AddSummaryItem(Strings.CheckBoxMinimizeDuringScanning, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.m_bScanWindowMinimize), 2);

            // This row is added only in the Pro edition and shows m_bIsSkipQC through
            // GetBoolShowString.
            if (GlobalVariablesModel.IsPSCProVersion())
            {
                AddSummaryItem(Strings.CheckBoxEnableQC, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.m_bIsSkipQC), 2);
            }

            AddSummaryItem(Strings.CheckBoxExitAfterScan, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.m_bAfterScanClose), 2);

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set the output class information
        /// </summary>
        private void SetConfigDestinationInfoList()
        {
            // Works in four passes: rows for the chosen release target, shared rows (JPEG quality,
            // overwrite, batch folder), a uniqueness check over the enabled output slots that may
            // add a warning row, and then rows per enabled slot describing file format,
            // compression and path.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // release is read once and drives every target-dependent choice in this method.
            DocumentTypeBean.LINKING_TYPE release = m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo;

            AddSummaryItem(Strings.ExpanderDestination, Strings.SPCommonDisable, 0, false);

            // NONE shows only the target row; each other handled target adds a level-1 group
            // heading with its settings at level 2.
            if (release == DocumentTypeBean.LINKING_TYPE.NONE)
            {
                AddSummaryItem(Strings.ExpanderDestination, Strings.RadioNone, 1);
            }
            else if (release == DocumentTypeBean.LINKING_TYPE.NETWORK)
            {
                AddSummaryItem(Strings.ExpanderDestination, Strings.CheckboxNetworkFolder, 1);
                AddSummaryItem(Strings.LabelNetworkFolderOptions, "", 1, false);
                // The network folder group lists only the stored folder ID, under the FtpUserName
                // label.
                AddSummaryItem(Strings.FtpUserName, m_UsingdocumentProfileInfo.DestinationSettings.m_NetworkFolder.m_strNetworkFolderID, 2);
            }
            else if (release == DocumentTypeBean.LINKING_TYPE.FTP)
            {
                AddSummaryItem(Strings.ExpanderDestination, Strings.RadioFTP, 1);

                AddSummaryItem(Strings.TextFtpSetting, "", 1, false);
                AddSummaryItem(Strings.FtpHostName, m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings.m_strFtpHostName, 2);
                // Port number and timeouts are numeric values converted with ToString for display.
                AddSummaryItem(Strings.FtpPortNumber, m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings.m_iFtpPortNumber.ToString(), 2);

                // Anonymous FTP replaces the user name with the FTPAnonymous label; the stored
                // user name is not shown in that case.
                if (m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings.m_bDoFtpAnonymous)
                {
                    AddSummaryItem(Strings.LabID, Strings.FTPAnonymous, 2);
                }
                else
                {
                    AddSummaryItem(Strings.LabID, m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings.m_strFtpUserName, 2);
                }

                // Each timeout title is built as FtpTabTimeOut, left parenthesis, the timeout kind
                // and right parenthesis, so the session and data-transfer rows share one prefix.
                AddSummaryItem(Strings.FtpTabTimeOut+Strings.StatusMsg_LeftParentheses + Strings.FtpTimeOutSession + Strings.StatusMsg_RightParentheses, m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings.m_sFtpSessionTimeOut.ToString(), 2);
                AddSummaryItem(Strings.FtpTabTimeOut + Strings.StatusMsg_LeftParentheses + Strings.FtpTimeOutDataTransfer + Strings.StatusMsg_RightParentheses, m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings.m_sFtpDataTransferTimeOut.ToString(), 2);

            }
            else if (release == DocumentTypeBean.LINKING_TYPE.SPS)
            {
                AddSummaryItem(Strings.ExpanderDestination, Strings.RadioSharePoint, 1);

                AddSummaryItem(Strings.LabelSharePointOptions, "", 1, false);
                AddSummaryItem(Strings.LabURL, m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointURL, 2);
                AddSummaryItem(Strings.LabID, m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointID, 2);
                AddSummaryItem(Strings.LabLibraryName, m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointLibraryName, 2);
                AddSummaryItem(Strings.LabContentsType, m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strContentType, 2);

            }
            else if (release == DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION)
            {
                AddSummaryItem(Strings.ExpanderDestination, Strings.RadioAPP, 1);

                AddSummaryItem(Strings.TextAppSetting, "", 1, false);
                AddSummaryItem(Strings.TextAppPath, m_UsingdocumentProfileInfo.DestinationSettings.m_strProgramPath, 2);
                AddSummaryItem(Strings.TextParameter, m_UsingdocumentProfileInfo.DestinationSettings.m_strArgument, 2);
                AddSummaryItem(Strings.TextApplicationWorkFolder, m_UsingdocumentProfileInfo.DestinationSettings.m_strApplicationWorkFolder, 2);
                AddSummaryItem(Strings.ChkOtherAppUseFixedName, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.DestinationSettings.m_bUseFixedNameChecked), 2);
            }
            else if (release == DocumentTypeBean.LINKING_TYPE.RELEASEAPI && GlobalVariablesModel.IsPSCProVersion())
            {
                // This branch applies only in the Pro edition; in other editions a RELEASEAPI
                // target matches no branch and adds no target row.
                AddSummaryItem(Strings.ExpanderDestination, Strings.RadioSharePoint, 1);
                AddSummaryItem(Strings.LabURL, m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strURL, 2);
                AddSummaryItem(Strings.LabID, m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strID, 2);
                AddSummaryItem(Strings.LabelWindowsAuth, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_bIsWindowsAuth), 2);
                AddSummaryItem(Strings.LabLibraryName, m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strLibraryName, 2);
                AddSummaryItem(Strings.LabContentsType, m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strContentType, 2);
            }

            // The JPEG compression heading sits at level 2 and its quality at level 3; the quality
            // enum is cast to int so its numeric value is displayed.
            AddSummaryItem(Strings.TextCompressionJPEG, "", 2, false);
            AddSummaryItem(Strings.ScanSuspendComboImageQuality, ((int)m_UsingdocumentProfileInfo.PdfJpegOptionSettings.m_JpegQuality).ToString(), 3);

            // SharePoint and Release API targets always show overwrite as StrConfigUseYes,
            // whatever m_bOverWrite holds; for other targets the flag picks between
            // StrConfigUseYes and FtpDisplayDialog.
            if (DocumentTypeBean.LINKING_TYPE.SPS == release || DocumentTypeBean.LINKING_TYPE.RELEASEAPI == release)
            {
                AddSummaryItem(Strings.TextSameNameOverWrite, Strings.StrConfigUseYes, 2);
            }
            else if (m_UsingdocumentProfileInfo.m_bOverWrite)
            {
                AddSummaryItem(Strings.TextSameNameOverWrite, Strings.StrConfigUseYes, 2);
            }
            else
            {
                AddSummaryItem(Strings.TextSameNameOverWrite, Strings.FtpDisplayDialog, 2);
            }

            // The batch-folder flag is shown only for targets outside SharePoint, FTP, Release API
            // and another application, such as NONE or NETWORK; those four targets show
            // StrConfigOnlyNone instead.
            if (DocumentTypeBean.LINKING_TYPE.SPS != release && DocumentTypeBean.LINKING_TYPE.FTP != release && DocumentTypeBean.LINKING_TYPE.RELEASEAPI != release && DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION != release )
            {
                AddSummaryItem(Strings.CheckBoxUseBatchFolder, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder), 2);
            }
            else
            {
                AddSummaryItem(Strings.CheckBoxUseBatchFolder, Strings.StrConfigOnlyNone, 2);
            }            

            // Both flags accumulate across all enabled slots: one slot that trips a check is
            // enough to raise the warning for the whole destination.
            bool bUniqueFileName = false;
            bool bUniqueFolderNmae = false;
            // When another application receives files under a fixed name, the check is skipped and
            // no uniqueness warning can arise.
            if (!(DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION == release && m_UsingdocumentProfileInfo.DestinationSettings.m_bUseFixedNameChecked))
            {
                for (int iSharp = 0; iSharp < m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList.Count; iSharp++)
                {
                    // The three counter flags are reset for each slot and filled by reference
                    // through CheckPageCounterOrDocumentCounter, first with the folder pattern and
                    // false, then with the image file name pattern and true.
                    bool existCounter = false;
                    bool bExistPageCount = false;
                    bool bExistDocumentCount = false;
                    if (m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[iSharp].m_bUseOutputFolder)
                    {
                        // The folder pattern is skipped for SharePoint, Release API and
                        // another-application targets; for those only the file name pattern can
                        // set the counter flags.
                        if( !(DocumentTypeBean.LINKING_TYPE.SPS == release || DocumentTypeBean.LINKING_TYPE.RELEASEAPI == release || DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION == release))
                        {
                            CommonFunc.CheckPageCounterOrDocumentCounter(m_UsingdocumentProfileInfo, m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[iSharp].m_strOutputFolder, false, ref existCounter, ref bExistPageCount, ref bExistDocumentCount);
                        }

                        CommonFunc.CheckPageCounterOrDocumentCounter(m_UsingdocumentProfileInfo, m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[iSharp].m_strImageFileName, true, ref existCounter, ref bExistPageCount, ref bExistDocumentCount);

                        // A slot with no counter is treated as a possible name clash. Multi-page
                        // TIFF, PDF and PDF/A slots escape the warning if a page counter was found
                        // or the file name contains the literal text Document Separator Value; any
                        // other format warns at once. Example: a TIFF slot whose patterns hold no
                        // counter sets bUniqueFileName.
                        if (!existCounter)
                        {
                            if (m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[iSharp].m_OutputFileType == DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF ||
                                m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[iSharp].m_OutputFileType == DocumentTypeBean.FILE_FORMAT.PDF ||
                                m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[iSharp].m_OutputFileType == DocumentTypeBean.FILE_FORMAT.PDF_A)
                            {
                                if (!bExistPageCount && m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[iSharp].m_strImageFileName.IndexOf("Document Separator Value") < 0)
                                {
                                    bUniqueFileName = true;
                                }
                            }
                            else
                            {
                                bUniqueFileName = true;
                            }
                        }

                        // For FTP, SharePoint and Release API targets the folder warning depends
                        // on the list's second entry (index 1) using an output folder and on no
                        // document counter having been found for the current slot.
                        if (DocumentTypeBean.LINKING_TYPE.FTP == release || DocumentTypeBean.LINKING_TYPE.SPS == release || DocumentTypeBean.LINKING_TYPE.RELEASEAPI == release)
                        {
                            if (m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_bUseOutputFolder && (!bExistDocumentCount))
                            {
                                bUniqueFolderNmae = true;
                            }
                        }
                    }
                }
            }

            // When both warnings apply they are joined by a newline, MsgUniqueFileName first; with
            // only the folder warning the message holds MsgSameFileNameNoMulti alone.
            string warningMSG = string.Empty;
            if (bUniqueFileName || bUniqueFolderNmae)
            {
                if (bUniqueFileName)
                {
                    warningMSG += Strings.MsgUniqueFileName;
                }

                if (bUniqueFolderNmae)
                {
                    if (warningMSG.Equals(string.Empty))
                    {
                        warningMSG += Strings.MsgSameFileNameNoMulti;
                    }
                    else
                    {
                        warningMSG += "\n" + Strings.MsgSameFileNameNoMulti;
                    }
                }

                // The warning row has no value and carries the message as its tooltip.
                // bWarnningFlag is only ever set to true in this class, so once raised it stays
                // true for the rest of this view model's life.
                bWarnningFlag = true;
                AddSummaryItem(Strings.ReleaseDestination, "", 2, false, true, warningMSG);
            }
            else
            {
                // Without a warning the same row shows its colon and no marker.
                AddSummaryItem(Strings.ReleaseDestination, "", 2, true);
            }

            // The code sheet mode is derived once from the release settings and the stored mode,
            // and it decides how each slot is labelled below.
            DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(m_UsingdocumentProfileInfo.ReleaseSettingsInfo, m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);

            Destination destination = m_UsingdocumentProfileInfo.DestinationSettings;
            // Second pass over the slots: only slots with m_bUseOutputFolder set produce rows.
            for (int iSharp = 0; iSharp < destination.m_FolderAndSchemaSettingList.Count; iSharp++)
            {
                if (destination.m_FolderAndSchemaSettingList[iSharp].m_bUseOutputFolder)
                {
                    string strCodeSheetStatus = string.Empty;
                    // In auto-colour-detect style slots 0, 1 and 2 are labelled black-and-white,
                    // grayscale and colour, and the label goes into the detail row's title rather
                    // than into a row of its own; any higher index leaves the label empty.
                    if(DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE == switchByCodeSheetMode)
                    {
                        switch (iSharp)
                        {
                            case 0:
                                strCodeSheetStatus = Strings.TextCodeSheetImage + " " + Strings.ConfigReleaseBW;
                                break;
                            case 1:
                                strCodeSheetStatus = Strings.TextCodeSheetImage + " " + Strings.ConfigReleaseGrayScale;
                                break;
                            case 2:
                                strCodeSheetStatus = Strings.TextCodeSheetImage + " " + Strings.ConfigReleaseColor;
                                break;
                        }
                    }
                    else
                    {
                        // Otherwise each of the first three slots gets a header row whose value
                        // describes its front side; GetFileProperties takes a 1-based slot number,
                        // hence 1, 2 and 3.
                        if (iSharp == 0)
                        {
                            AddSummaryItem(Strings.TextSharp1, GetFileProperties(1,true), 2);
                        }
                        else if (iSharp == 1)
                        {
                            AddSummaryItem(Strings.TextSharp2, GetFileProperties(2, true), 2);
                        }
                        else if (iSharp == 2)
                        {
                            AddSummaryItem(Strings.TextSharp3, GetFileProperties(3, true), 2);
                        }

                        // The back side is listed as an extra untitled row only when
                        // GetFileProperties returns text for it, i.e. when that slot outputs its
                        // back side.
                        string strBackSide = GetFileProperties(iSharp + 1, false);

                        if (!strBackSide.Equals(string.Empty))
                        {
                            AddSummaryItem("", strBackSide, 2, false);
                        }
                    }

                    // CheckDestinationFolderPath decides the too-long-name warning for this slot;
                    // when it returns true the warning flag is set and the detail row carries
                    // MsgTooLongNameWarning as its tooltip.
                    bool bCheckDestinationFolderPath = ConfigCheckFunc.CheckDestinationFolderPath(m_UsingdocumentProfileInfo, iSharp);

                    // The path fragment either begins with a comma and space or is empty, so it is
                    // appended directly after the compression value, giving format, compression,
                    // then folder and file name.
                    string showdestinationfolderpath = GetDestinationFolderPathForShow(destination, iSharp);

                    if(bCheckDestinationFolderPath)
                    {
                        bWarnningFlag = true;
                        AddSummaryItem(DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE == switchByCodeSheetMode ? strCodeSheetStatus : "", GetFileExt(destination.m_FolderAndSchemaSettingList[iSharp].m_OutputFileType) + ", " + GetCompressionValue(destination.m_FolderAndSchemaSettingList[iSharp].m_CompressionType)
                                        + showdestinationfolderpath, 2, false, true, Strings.MsgTooLongNameWarning);
                    }
                    else
                    {
                        AddSummaryItem(DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE == switchByCodeSheetMode ? strCodeSheetStatus : "", GetFileExt(destination.m_FolderAndSchemaSettingList[iSharp].m_OutputFileType) + ", " + GetCompressionValue(destination.m_FolderAndSchemaSettingList[iSharp].m_CompressionType)
                                        + showdestinationfolderpath, 2);
                    }
                }
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set the metadata class information
        /// </summary>
        private void SetConfigMetaDataInfoList()
        {
            // The section holds two groups: the per-field rows from SetFieldList under the
            // index-mode heading, then the index-file output settings.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            AddSummaryItem(Strings.ConfigWizardMetaData, "", 0);
            AddSummaryItem(Strings.LabelIndexModeTitle, "", 1, false);

            SetFieldList();

            AddSummaryItem(Strings.ConfigMetaDataIndexFile, "", 1, false);

            // When index output is off only a single StrConfigOnlyNone row is added, and the file
            // type, delimiter, file name and overwrite rows are all skipped.
            if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bOutputIndexInfo)
            {
                AddSummaryItem(Strings.TextOutPutIndexInformation, Strings.StrConfigYes, 2);
                AddSummaryItem(Strings.ConfigMetaDataRadiobtnDocument, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bOutputIndexInfoEachDocument), 2);
                if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_IndexInfoFileType == DocumentTypeBean.INDEXINGINFO_FILETYPE.CSV)
                {
                    AddSummaryItem(Strings.TextIndexFileType, Strings.IndexInfoFileExtentionCSV, 2);
                    // The separator is compared as stored text: a comma, the two-character text
                    // backslash-t, and a semicolon have named labels; anything else is shown as
                    // StrOther plus LabelColon plus a space and the stored value.
                    if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator == ",")
                    {
                        AddSummaryItem(Strings.strDelimiter, Strings.StrComma, 2);
                    }
                    else if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator == "\\t")
                    {
                        AddSummaryItem(Strings.strDelimiter, Strings.StrTab, 2);
                    }
                    else if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator == ";")
                    {
                        AddSummaryItem(Strings.strDelimiter, Strings.StrSemicolon, 2);
                    }
                    else
                    {
                        string strOtherSeparator = Strings.StrOther + Strings.LabelColon;
                        // The stored token SPACE is not printed literally; it becomes a single
                        // trailing space after the Other label. Example: a stored | shows as
                        // StrOther + LabelColon + space + |.
                        if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator == "SPACE")
                        {
                            strOtherSeparator = strOtherSeparator + " ";
                        }
                        else
                        {
                            strOtherSeparator = strOtherSeparator + " " + m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator;
                        }

                        AddSummaryItem(Strings.strDelimiter, strOtherSeparator, 2);
                    }
                }
                else if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_IndexInfoFileType == DocumentTypeBean.INDEXINGINFO_FILETYPE.UNICODE_TEXT)
                {
                    AddSummaryItem(Strings.TextIndexFileType, Strings.IndexInfoFileExtentionTXT, 2);
                }
                else if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_IndexInfoFileType == DocumentTypeBean.INDEXINGINFO_FILETYPE.XML)
                {
                    AddSummaryItem(Strings.TextIndexFileType, Strings.IndexInfoFileExtentionXML, 2);
                }

                // m_bAutomatically chooses between the generated index file name and the name
                // entered by the user.
                if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bAutomatically)
                {
                    AddSummaryItem(Strings.LabelFileName, m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexAutomaticallyFileName, 2);
                }
                else
                {
                    AddSummaryItem(Strings.LabelFileName, m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexFileName, 2);
                }

                // FTP targets get no overwrite row. SharePoint and Release API always show
                // StrOverWrite; other targets follow m_bIndexInfoOverwrite and show
                // ConfigButtonAdd when it is false.
                if (DocumentTypeBean.LINKING_TYPE.FTP != m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo)
                {
                    if (DocumentTypeBean.LINKING_TYPE.SPS == m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo || DocumentTypeBean.LINKING_TYPE.RELEASEAPI == m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo || m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bIndexInfoOverwrite)
                    {
                        AddSummaryItem(Strings.ConfigMetaDataCkbOverwrite, Strings.StrOverWrite, 2);
                    }
                    else
                    {
                        AddSummaryItem(Strings.ConfigMetaDataCkbOverwrite, Strings.ConfigButtonAdd, 2);
                    }
                }
            }
            else
            {
                AddSummaryItem(Strings.TextOutPutIndexInformation, Strings.StrConfigOnlyNone, 2);
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set the class division information
        /// </summary>
        private void SetConfigSeparationInfoList()
        {
            // Document separation shows only the first method found in the order blank page, page
            // count, patch code or barcode, OCR; if several flags are set the later ones are not
            // listed. Batch separation repeats the same layout from BatchSeparator, but only in
            // Pro.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            AddSummaryItem(Strings.ButtonWizardDocSeparate, "", 0);

            #region Document Division
            if (m_UsingdocumentProfileInfo.DocSeparator.m_bUseBlankPageSep)
            {
                AddSummaryItem(Strings.LabelSepDetectDoc, Strings.StrBlankPage, 1);

                // Each method adds a level-1 heading without colon named after the method,
                // followed by its own settings at level 2.
                AddSummaryItem(Strings.StrBlankPage, "", 1, false);

                if (m_UsingdocumentProfileInfo.DocSeparator.m_bRemoveBlankPageSep)
                {
                    AddSummaryItem(Strings.StrBlankPage, Strings.StrConfigUseRemove, 2, false);
                }
                else
                {
                    AddSummaryItem(Strings.StrBlankPage, Strings.StrConfigUseNoRemove, 2, false);
                }
            }
            else if (m_UsingdocumentProfileInfo.DocSeparator.m_bUsePageCountSep)
            {
                AddSummaryItem(Strings.LabelSepDetectDoc, Strings.StrPageCount, 1);

                AddSummaryItem(Strings.StrPageCount, "", 1, false);

                AddSummaryItem(Strings.ToolTipPageNo, m_UsingdocumentProfileInfo.DocSeparator.m_sPageCountSepNumber.ToString(), 2);
            }
            else if (m_UsingdocumentProfileInfo.DocSeparator.m_bUsePatchCodeSep || m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep)
            {
                string strShow = string.Empty;
                // Patch code and barcode can both be on; the detection row then joins the two
                // labels with StatusMsg_ModeBrackets, and each method still gets its own group
                // below.
                if (m_UsingdocumentProfileInfo.DocSeparator.m_bUsePatchCodeSep && m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep)
                {
                    strShow = Strings.ToolTipPatchSep + Strings.StatusMsg_ModeBrackets + Strings.CheckConfigBarcode;
                }
                else if(m_UsingdocumentProfileInfo.DocSeparator.m_bUsePatchCodeSep)
                {
                    strShow = Strings.ToolTipPatchSep;
                }
                else if (m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep)
                {
                    strShow = Strings.CheckConfigBarcode;
                }

                AddSummaryItem(Strings.LabelSepDetectDoc, strShow, 1);

                if (m_UsingdocumentProfileInfo.DocSeparator.m_bUsePatchCodeSep)
                {
                    AddSummaryItem(Strings.ToolTipPatchSep, "", 1, false);

                    if (m_UsingdocumentProfileInfo.DocSeparator.m_bRemovePatchCodeSep) 
                    {
                        AddSummaryItem(Strings.ToolTipPatchSep, Strings.StrConfigUseRemove, 2);
                    }
                    else
                    {
                        AddSummaryItem(Strings.ToolTipPatchSep, Strings.StrConfigUseNoRemove, 2);
                    }
                    
                    // The patch code list depends on m_DriverType because Patch 4 and Patch 6 are
                    // listed only for TWAIN drivers.
                    AddSummaryItem(Strings.ConfigMetaDataAttributeType, GetPatchCodeTypeString(m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep,m_DriverType), 2);
                }

                if (m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep)
                {
                    AddSummaryItem(Strings.CheckConfigBarcode, "", 1, false);                    

                    if (m_UsingdocumentProfileInfo.DocSeparator.m_bRemoveBarcodeSep)
                    {
                        AddSummaryItem(Strings.CheckConfigBarcode, Strings.StrConfigUseRemove, 2);
                    }
                    else
                    {
                        AddSummaryItem(Strings.CheckConfigBarcode, Strings.StrConfigUseNoRemove, 2);
                    }

                    // With a field-driven barcode only the referenced field's name is shown, and
                    // nothing is added when the ID no longer resolves to a field; otherwise the
                    // detection area and enabled barcode types are listed.
                    if (m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeField)
                    {
                        string fieldName = GetFieldName(m_UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId);
                        if (!fieldName.Equals(string.Empty))
                        {
                            AddSummaryItem(Strings.CheckboxSepUseField, fieldName, 2);
                        }
                    }
                    else
                    {
                        AddSummaryItem(Strings.TextArea, GetDectRangeShowString(m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.BarcodeSepRange), 2);
                    
                        AddSummaryItem(Strings.ConfigBarcodeTest, GetBarcodeTypeString(m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep), 2);
                    }
                }
            }
            else if (m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrSep)
            {
                AddSummaryItem(Strings.LabelSepDetectDoc, Strings.LabelZonalOCR, 1);

                AddSummaryItem(Strings.LabelZonalOCR, "", 1, false);

                if (m_UsingdocumentProfileInfo.DocSeparator.m_bRemoveOcrSep)
                {
                    AddSummaryItem(Strings.LabelZonalOCR, Strings.StrConfigUseRemove, 2);
                }
                else
                {
                    AddSummaryItem(Strings.LabelZonalOCR, Strings.StrConfigUseNoRemove, 2);
                }

                // An empty OCR value shows StrConfigUseNone rather than a blank cell.
                if (m_UsingdocumentProfileInfo.DocSeparator.m_strOcrValue == string.Empty)
                {
                    AddSummaryItem(Strings.LabelOCRValue, Strings.StrConfigUseNone, 2);
                }
                else
                {
                    AddSummaryItem(Strings.LabelOCRValue, m_UsingdocumentProfileInfo.DocSeparator.m_strOcrValue, 2);
                }

                if (m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrField)
                {
                    string fieldName = GetFieldName(m_UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId);
                    if (!fieldName.Equals(string.Empty))
                    {
                        AddSummaryItem(Strings.CheckboxSepUseField, fieldName, 2);
                    }
                }
                else
                {
                    // Without a linked field the OCR zone is described through ShowOCRSetting,
                    // nested at level 2.
                    ShowOCRSetting(m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep, 2);
                }
            }
            else
            {
                AddSummaryItem(Strings.LabelSepDetectDoc, Strings.StrConfigUseNone, 1);
            }
            #endregion

            // Batch separation rows are added only in the Pro edition; in other editions the
            // method returns here after the document separation rows.
            if(!GlobalVariablesModel.IsPSCProVersion())
            {
                return;
            }

            #region Batch Division
            // Same structure as document separation above, but read from BatchSeparator and titled
            // with LabelSepDetectBatch.
            if (m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBlankPageSep)
            {
                AddSummaryItem(Strings.LabelSepDetectBatch, Strings.StrBlankPage, 1);

                AddSummaryItem(Strings.StrBlankPage, "", 1, false);

                if (m_UsingdocumentProfileInfo.BatchSeparator.m_bRemoveBlankPageSep)
                {
                    AddSummaryItem(Strings.StrBlankPage, Strings.StrConfigUseRemove, 2, false);
                }
                else
                {
                    AddSummaryItem(Strings.StrBlankPage, Strings.StrConfigUseNoRemove, 2, false);
                }
            }
            else if (m_UsingdocumentProfileInfo.BatchSeparator.m_bUsePageCountSep)
            {
                AddSummaryItem(Strings.LabelSepDetectBatch, Strings.StrPageCount, 1);

                AddSummaryItem(Strings.StrPageCount, "", 1, false);

                AddSummaryItem(Strings.ToolTipPageNo, m_UsingdocumentProfileInfo.BatchSeparator.m_sPageCountSepNumber.ToString(), 2);
            }
            else if (m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep || m_UsingdocumentProfileInfo.BatchSeparator.m_bUsePatchCodeSep)
            {
                string strShow = string.Empty;
                if (m_UsingdocumentProfileInfo.BatchSeparator.m_bUsePatchCodeSep && m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep)
                {
                    strShow = Strings.ToolTipPatchSep + Strings.StatusMsg_ModeBrackets + Strings.CheckConfigBarcode;
                }
                else if(m_UsingdocumentProfileInfo.BatchSeparator.m_bUsePatchCodeSep)
                {
                    strShow = Strings.ToolTipPatchSep;
                }
                else if (m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep)
                {
                    strShow = Strings.CheckConfigBarcode;
                }

                AddSummaryItem(Strings.LabelSepDetectBatch, strShow, 1);

                if (m_UsingdocumentProfileInfo.BatchSeparator.m_bUsePatchCodeSep)
                {
                    AddSummaryItem(Strings.ToolTipPatchSep, "", 1, false);

                    if (m_UsingdocumentProfileInfo.BatchSeparator.m_bRemovePatchCodeSep) 
                    {
                        AddSummaryItem(Strings.ToolTipPatchSep, Strings.StrConfigUseRemove, 2);
                    }
                    else
                    {
                        AddSummaryItem(Strings.ToolTipPatchSep, Strings.StrConfigUseNoRemove, 2);
                    }
                    
                    AddSummaryItem(Strings.ConfigMetaDataAttributeType, GetPatchCodeTypeString(m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep, m_DriverType), 2);
                }

                if (m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep)
                {
                    AddSummaryItem(Strings.CheckConfigBarcode, "", 1, false);                    

                    if (m_UsingdocumentProfileInfo.BatchSeparator.m_bRemoveBarcodeSep)
                    {
                        AddSummaryItem(Strings.CheckConfigBarcode, Strings.StrConfigUseRemove, 2);
                    }
                    else
                    {
                        AddSummaryItem(Strings.CheckConfigBarcode, Strings.StrConfigUseNoRemove, 2);
                    }

                    if (m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeField)
                    {
                        string fieldName = GetFieldName(m_UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId);
                        if (!fieldName.Equals(string.Empty))
                        {
                            AddSummaryItem(Strings.CheckboxSepUseField, fieldName, 2);
                        }
                    }
                    else
                    {
                        AddSummaryItem(Strings.TextArea, GetDectRangeShowString(m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.BarcodeSepRange), 2);

                        AddSummaryItem(Strings.ConfigBarcodeTest, GetBarcodeTypeString(m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep), 2);
                    }
                }
            }
            else if (m_UsingdocumentProfileInfo.BatchSeparator.m_bUseOcrSep)
            {
                AddSummaryItem(Strings.LabelSepDetectBatch, Strings.LabelZonalOCR, 1);

                AddSummaryItem(Strings.LabelZonalOCR, "", 1, false);

                if (m_UsingdocumentProfileInfo.BatchSeparator.m_bRemoveOcrSep)
                {
                    AddSummaryItem(Strings.LabelZonalOCR, Strings.StrConfigUseRemove, 2);
                }
                else
                {
                    AddSummaryItem(Strings.LabelZonalOCR, Strings.StrConfigUseNoRemove, 2);
                }

                if (m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrValue == string.Empty)
                {
                    AddSummaryItem(Strings.LabelOCRValue, Strings.StrConfigUseNone, 2);
                }
                else
                {
                    AddSummaryItem(Strings.LabelOCRValue, m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrValue, 2);
                }

                if (m_UsingdocumentProfileInfo.BatchSeparator.m_bUseOcrField)
                {
                    string fieldName = GetFieldName(m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId);
                    if (!fieldName.Equals(string.Empty))
                    {
                        AddSummaryItem(Strings.CheckboxSepUseField, fieldName, 2);
                    }
                }
                else
                {
                    ShowOCRSetting(m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep, 2);
                }
            }
            else
            {
                AddSummaryItem(Strings.LabelSepDetectBatch, Strings.StrConfigUseNone, 1);
            }
            #endregion

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set the field to get information
        /// </summary>
        private void SetFieldList()
        {
            // Writes a block of rows per field in list order, with an empty level-2 spacer row
            // between blocks but not before the first. The whole loop is inside one try, so an
            // exception in one field stops all later fields, keeps the rows already added, logs
            // the message, and lets the remaining sections of SetInformationList continue.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                for (int iIndex = 0; iIndex < m_UsingdocumentProfileInfo.FieldSettingsList.Count; iIndex++)
                {
                    if (iIndex != 0)
                    {
                        AddSummaryItem("", "", 2, false);
                    }

                    AddSummaryItem(Strings.ConfigMetaDataAttributeName, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_strFieldName, 2);

                    AddSummaryItem(Strings.ConfigMetaDataAttributeType, GetFieldTypeString(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex]), 2);

                    // The field type is read once here and picks the type-specific rows further
                    // down.
                    DocumentTypeBean.FIELD_TYPE m_FieldType = m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_FieldType;

                    // Processing only in Pro
                    if (GlobalVariablesModel.IsPSCProVersion())
                    {
                        // In Pro, reference info for JSON value and split fields comes directly
                        // after the type row.
                        SetRefFieldInfo(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex]);

                        // The hide-field row is shown only for optional fields that
                        // ConfigCheckFunc allows to be hidden and that use no rules.
                        if (!m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_bRequire &&
                        ConfigCheckFunc.CanFieldSetHide(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex]) && !ConfigCheckFunc.IsFieldUsingRules(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex]))
                        {
                            AddSummaryItem(Strings.CheckboxHideField, Utilities.GetBoolShowString(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_bIsHideField), 2);
                        }

                        AddSummaryItem(Strings.ConfigMetaDataAttributeAttribute, GetFieldAttributeShowString(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex]), 2);
                    }

                    // OCR fields reuse ShowOCRSetting; barcode and JSON parsing fields both hold a
                    // BarCode object, so they show the same area and barcode-type rows.
                    if (m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                    {
                        ShowOCRSetting(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].OcrSetting, 2);

                    }
                    else if (m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                    {
                        BarCode barCode = m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].BarcodeSetting;
                        AddSummaryItem(Strings.TextArea, GetDectRangeShowString(barCode.BarcodeSepRange), 2);

                        AddSummaryItem(Strings.ConfigBarcodeTest, GetBarcodeTypeString(barCode), 2);
                    }

                    else if (m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                    {
                        // Manual entry shows its detect range and the OCR language taken from the
                        // field's OcrSetting; in Pro it adds the ICR mode and, for every mode
                        // other than simple text, underlined text and text in frame, the expected
                        // text length.
                        AddSummaryItem(Strings.TextArea, GetDectRangeShowString(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].ManualEntryDetectRange), 2);

                        AddSummaryItem(Strings.ConfigOcrSettingLanguageTitle, Utilities.GetLanguageString(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].OcrSetting.iOCRLanguage), 2);

                        if (GlobalVariablesModel.IsPSCProVersion())
                        {
                            DocumentTypeBean.ICR_MODETYPE icrModeType = m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].ManualEntryIcrModeType;
                            AddSummaryItem(Strings.ShowToolTipTextOptions, GetIcrModeTypeString(icrModeType), 2);
                            if (icrModeType != DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT &&
                                icrModeType != DocumentTypeBean.ICR_MODETYPE.UNDERLINEDTEXT &&
                                icrModeType != DocumentTypeBean.ICR_MODETYPE.TEXTINFRAME)
                            {
                                AddSummaryItem(Strings.ShowToolTipTextLength, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].ManualEntryIcrTextLength.ToString(), 2);
                            }
                        }
                    }
                    else if (m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                    {
                        BarCode barCode = m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].JSONParsingSetting;
                        AddSummaryItem(Strings.TextArea, GetDectRangeShowString(barCode.BarcodeSepRange), 2);

                        AddSummaryItem(Strings.ConfigBarcodeTest, GetBarcodeTypeString(barCode), 2);
                    }

                    // Outside Pro only the applied-to-all-pages row can follow, and only when
                    // m_bAllPagesApplied is set; Pro instead lists lookup, choice list, split,
                    // SharePoint column and validation rows.
                    if (!GlobalVariablesModel.IsPSCProVersion())
                    {
                        if (m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_bAllPagesApplied)
                        {
                            AddSummaryItem(Strings.ConfigMetaDataIndexApplied, Strings.ConfigMetaDataAppliedPages, 2);
                        }
                    }
                    else
                    {
                        if (ConfigCheckFunc.CanFieldSetupDatabaseLookup(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex]))
                        {
                            AddSummaryItem(Strings.LabelDBLookupInfo, "", 2, false);
                            // Database lookup details sit at level 3 under the level-2 heading
                            // above, which is written without a colon.
                            AddSummaryItem(Strings.LabelODBC, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].DatabaseLookup.m_strDataSource, 3);
                            AddSummaryItem(Strings.LabID, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].DatabaseLookup.m_strUserName, 3);
                            AddSummaryItem(Strings.LabelTable, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].DatabaseLookup.m_strTable, 3);
                            AddSummaryItem(Strings.LabelLookupField, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].DatabaseLookup.m_strChoiceField, 3);
                        }

                        if (m_FieldType == DocumentTypeBean.FIELD_TYPE.CHOICE_LIST && m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].ChoiceList.m_bImportFromDatabase)
                        {

                            // Choice-list database details are shown only for choice-list fields
                            // whose values are imported from a database, using the same four-row
                            // layout as the lookup block.
                            AddSummaryItem(Strings.LabelChoiceListInfo, "", 2, false);
                            AddSummaryItem(Strings.LabelODBC, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].ChoiceList.m_ChoiceListDataBase.m_strDataSource, 3);
                            AddSummaryItem(Strings.LabID, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].ChoiceList.m_ChoiceListDataBase.m_strUserName, 3);
                            AddSummaryItem(Strings.LabelTable, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].ChoiceList.m_ChoiceListDataBase.m_strTable, 3);
                            AddSummaryItem(Strings.LabelLookupField, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].ChoiceList.m_ChoiceListDataBase.m_strChoiceField, 3);
                        }

                        if (m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                        {
                            // Split info is listed only for barcode fields.
                            SetFieldSplitInfo(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex]);
                        }

                        // SharePoint column info is requested for every field; SetFieldSPSColInfo
                        // returns without adding rows when the field has no SPSColumnInfo.
                        SetFieldSPSColInfo(m_UsingdocumentProfileInfo.FieldSettingsList[iIndex], m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo);

                        if (m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_bUseCharacterMask)
                        {
                            AddSummaryItem(Strings.ConfigMetaDataRulesCharacter, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_strUseCharacterRulesMask, 2);
                        }

                        if (m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_bUseLength)
                        {
                            // Example: min 1 and max 20 gives ConfigMetaDataRulesMin + LabelColon
                            // + 1, a space, then ConfigMetaDataRulesMax + LabelColon + 20.
                            string strLenShow = Strings.ConfigMetaDataRulesMin + Strings.LabelColon +
                                      m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_iMinLength.ToString() + " " +
                                      Strings.ConfigMetaDataRulesMax + Strings.LabelColon +
                                      m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_iMaxLength.ToString();
                            AddSummaryItem(Strings.ConfigMeatDataRulesLength, strLenShow, 2);
                        }

                        if (m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_bUseNumericValue)
                        {
                            // The numeric limits are doubles converted with ToString, so their
                            // format follows the current culture, e.g. 0.5 and 99.5.
                            string strShow = Strings.ConfigMetaDataRulesMin + Strings.LabelColon +
                                      m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_dMinNumericValue.ToString() + " " +
                                      Strings.ConfigMetaDataRulesMax + Strings.LabelColon +
                                      m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_dMaxNumericValue.ToString();
                            AddSummaryItem(Strings.ConfigMetaDataRulesNumeric, strShow, 2);
                        }
                        // In Pro the applied page number row is added for every field, shown as
                        // the stored integer.
                        AddSummaryItem(Strings.ConfigMetaDataIndexApplied, m_UsingdocumentProfileInfo.FieldSettingsList[iIndex].m_iAppliedPageNo.ToString(), 2);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFieldList.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Display OCR Settings
        /// </summary>
        /// <param name="ocr">Settings OCR</param>
        /// <param name="iMenuLevel">Menu Level</param>
        private void ShowOCRSetting(OCR ocr,int iMenuLevel)
        {
            // Shared by OCR fields and OCR separators; iMenuLevel lets each caller nest the rows.
            // The ICR mode row is Pro-only, and the text length row is left out for the simple
            // text, underlined text and text in frame modes.
            AddSummaryItem(Strings.TextArea, GetDectRangeShowString(ocr.OcrSepRange), iMenuLevel);

            AddSummaryItem(Strings.ConfigOcrSettingLanguageTitle, Utilities.GetLanguageString(ocr.iOCRLanguage), iMenuLevel);

            // Process for PSC Pro
            if(GlobalVariablesModel.IsPSCProVersion())
            {
                AddSummaryItem(Strings.ShowToolTipTextOptions, GetIcrModeTypeString(ocr.iIcrModeType), iMenuLevel);

                if(ocr.iIcrModeType != DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT &&
                    ocr.iIcrModeType != DocumentTypeBean.ICR_MODETYPE.UNDERLINEDTEXT &&
                    ocr.iIcrModeType != DocumentTypeBean.ICR_MODETYPE.TEXTINFRAME)
                {
                    AddSummaryItem(Strings.ShowToolTipTextLength, ocr.iIcrTextLength.ToString(), iMenuLevel);
                }
            }
        }

        /// <summary>
        /// Get Field Attribute
        /// </summary>
        /// <param name="field">Field</param>
        /// <returns>String Of Field Attribute</returns>
        private string GetFieldAttributeShowString(Field field)
        {
            // A null field shows StrConfigUseNone, the same text as a field with no attributes.
            if (null == field)
            {
                return Strings.StrConfigUseNone;
            }

            // Up to four attributes (required, read-only, sticky, database lookup) are joined with
            // StatusMsg_ModeBrackets; each later item is prefixed with the separator. Example:
            // read-only and sticky only gives separator + ReadOnly + separator + Sticky, and the
            // leading separator is then trimmed.
            string strAttribute = string.Empty;

            if (field.m_bRequire)
            {
                strAttribute = Strings.ConfigMetaDataAttributeRequired;
            }

            if (field.m_bReadOnly)
            {
                strAttribute = strAttribute + Strings.StatusMsg_ModeBrackets + Strings.ConfigMetaDataAttributeReadOnly;
            }

            if (field.m_bSticky)
            {
                strAttribute = strAttribute + Strings.StatusMsg_ModeBrackets + Strings.ConfigMetaDataAttributeSticky;
            }

            if (ConfigCheckFunc.CanFieldSetupDatabaseLookup(field))
            {
                strAttribute = strAttribute + Strings.StatusMsg_ModeBrackets + Strings.MetaDataDatabaseLookup;
            }

            if (string.IsNullOrEmpty(strAttribute))
            {
                strAttribute = Strings.StrConfigUseNone;
            }
            else
            {
                // TrimStart removes any leading characters that occur in the separator, not just
                // one copy of the separator string.
                strAttribute = strAttribute.TrimStart(Strings.StatusMsg_ModeBrackets.ToCharArray());
            }

            return strAttribute;
        }
        /// <summary>
        /// Get Detect Range ShowString Of OCR
        /// </summary>
        /// <param name="range">Detect Range</param>
        /// <returns>DetectRange ShowString</returns>
        private string GetDectRangeShowString(DetectRange range)
        {
            // A null range gives an empty string, which leaves the area row's value blank.
            if (null == range)
            {
                return string.Empty;
            }

            // The edges appear in the order top, left, right, bottom. Example: top 10, left 20,
            // right 300, bottom 80 gives left parenthesis, 10, 20, 300, 80 separated by
            // strCommaSymbol, then right parenthesis.
            return Strings.StatusMsg_LeftParentheses + range.m_iDetectRangeTop + Strings.strCommaSymbol +
                range.m_iDetectRangeLeft + Strings.strCommaSymbol + range.m_iDetectRangeRight + Strings.strCommaSymbol +
                range.m_iDetectRangeBottom + Strings.StatusMsg_RightParentheses;
        }

        /// <summary>
        /// Set SPS Col Info
        /// </summary>
        /// <param name="field">Source field definition</param>
        private void SetFieldSPSColInfo(Field field, DocumentTypeBean.LINKING_TYPE linkType)
        {
            // Adds a level-2 heading, then a level-3 type row and type-specific details. linkType
            // only decides the SharePoint-only rows (enforce unique, date formats, percent
            // display); decimal places and currency format show for any target.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            if (null == field || null == field.SPSColumnInfo)
            {
                return;
            }

            bool IsSPS = (DocumentTypeBean.LINKING_TYPE.SPS == linkType);

            AddSummaryItem(Strings.SPSTypePanelInfoText, "", 2);
            switch (field.SPSColumnInfo.ColumnType)
            {
                case SPSColType.CURRENCY:
                    AddSummaryItem(Strings.ConfigMetaDataAttributeType, Strings.LabelSPSFieldTypeCurrency, 3);

                    if (IsSPS)
                    {
                        AddSummaryItem(Strings.SPSEnforceUniqueText, Utilities.GetBoolExShowString(field.SPSColumnInfo.EnforceUniqueValue), 3);
                    }

                    AddSummaryItem(Strings.SPSDeciPlacesText, Utilities.GetSPSDecimalShowString(field.SPSColumnInfo.Decimals), 3);

                    AddSummaryItem(Strings.SPSCurrencyFormatText, Utilities.GetCurrencyFormatShowString(field.SPSColumnInfo.CurrencyFormat), 3);
                    break;
                case SPSColType.DATETIME:
                    AddSummaryItem(Strings.ConfigMetaDataAttributeType, Strings.LabelTime, 3);

                    if (IsSPS)
                    {
                        AddSummaryItem(Strings.SPSEnforceUniqueText, Utilities.GetBoolExShowString(field.SPSColumnInfo.EnforceUniqueValue), 3);

                        AddSummaryItem(Strings.SPSDateTimeFormatText, Utilities.GetSPSDateFormatShowString(field.SPSColumnInfo.DateTimeFormat), 3);

                        AddSummaryItem(Strings.SPSDateDisplayFormatText, Utilities.GetSPSDateDisplayFormatShowString(field.SPSColumnInfo.DateTimeDisplayFormat), 3);
                    }

                    break;
                case SPSColType.NUMBER:
                    AddSummaryItem(Strings.ConfigMetaDataAttributeType, Strings.LabelSPSFieldTypeNumber, 3);

                    if (IsSPS)
                    {
                        AddSummaryItem(Strings.SPSEnforceUniqueText, Utilities.GetBoolExShowString(field.SPSColumnInfo.EnforceUniqueValue), 3);
                    }

                    AddSummaryItem(Strings.SPSDeciPlacesText, Utilities.GetSPSDecimalShowString(field.SPSColumnInfo.Decimals), 3);

                    if (IsSPS)
                    {
                        AddSummaryItem(Strings.SPSShowAsPerText, Utilities.GetBoolShowString(field.SPSColumnInfo.NumShowAsPercent), 3);
                    }

                    break;
                case SPSColType.OTHER:
                case SPSColType.TEXT:
                    AddSummaryItem(Strings.ConfigMetaDataAttributeType, Strings.LabelSPSFieldTypeText, 3);

                    if (IsSPS)
                    {
                        // For text columns EnforceUniqueValue is nullable, and the row is added
                        // only when it holds a value.
                        if (field.SPSColumnInfo.EnforceUniqueValue.HasValue)
                        {
                            AddSummaryItem(Strings.SPSEnforceUniqueText, Utilities.GetBoolExShowString(field.SPSColumnInfo.EnforceUniqueValue), 3);
                        }
                    }

                    break;
                case SPSColType.BOOL:
                    AddSummaryItem(Strings.ConfigMetaDataAttributeType, Strings.LabelSPSFieldTypeBoolean, 3);

                    break;
                // NONE and any unlisted column type fall back to the text type label with no
                // further detail rows.
                case SPSColType.NONE:
                    AddSummaryItem(Strings.ConfigMetaDataAttributeType, Strings.LabelSPSFieldTypeText, 3);

                    break;
                default:
                    AddSummaryItem(Strings.ConfigMetaDataAttributeType, Strings.LabelSPSFieldTypeText, 3);

                    break;
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set Reference Field Info
        /// </summary>
        /// <param name="field">Source field definition</param>
        private void SetRefFieldInfo(Field field)
        {
            // Only JSON value and split fields have a referenced field; other types add nothing.
            // The referenced field is found by ID through ConfigDocTypeFunc.FindFieldById, and a
            // missing one adds no row.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            if (null == field)
            {
                return;
            }

            if (DocumentTypeBean.FIELD_TYPE.JSONVALUE == field.m_FieldType)
            {
                Field refField = ConfigDocTypeFunc.FindFieldById(m_UsingdocumentProfileInfo, field.m_strRefJSONPARSINGFieldID);

                if (null != refField)
                {
                    AddSummaryItem(Strings.SummaryInfoJSONParsingFieldText, refField.m_strFieldName, 2);
                }
            }
            else if (DocumentTypeBean.FIELD_TYPE.SPLIT == field.m_FieldType)
            {
                Field refField = ConfigDocTypeFunc.FindFieldById(m_UsingdocumentProfileInfo, field.m_strRefSplitFieldID);

                if (null != refField)
                {
                    AddSummaryItem(Strings.SummaryInfoSplitedText, refField.m_strFieldName, 2);

                    // The split type of the referenced source field, not of this field, decides
                    // the row. For CUSTOMIZE the character range is shown, e.g. start 3 and end 7
                    // gives 3 - 7; otherwise the split item number this field uses.
                    if (SPLITTYPE.CUSTOMIZE == refField.SplitSetting.Type)
                    {
                        string showInfo = field.m_iRefCustomSplitStart + " - " + field.m_iRefCustomSplitEnd;
                        AddSummaryItem(Strings.SummaryInfoSplitCharText, showInfo, 2);
                    }
                    else
                    {
                        AddSummaryItem(Strings.SummaryInfoSplitNoText, field.m_iRefSplitFieldUseNo.ToString(), 2);
                    }
                }
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set Field Split Info
        /// </summary>
        /// <param name="field">Source field definition</param>
        private void SetFieldSplitInfo(Field field)
        {
            // Whether split is in use is decided by ConfigCheckFunc.IsFieldUseSplit; when it is, a
            // level-3 rule row and a detail row follow. A split type other than CHAR, WORD or
            // CUSTOMIZE adds only the StrConfigYes row.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            if (ConfigCheckFunc.IsFieldUseSplit(field))
            {
                AddSummaryItem(Strings.ChkBoxUseSplit, Strings.StrConfigYes, 2);

                if(SPLITTYPE.CHAR == field.SplitSetting.Type)
                {
                    AddSummaryItem(Strings.SummaryInfoSplitRuleText, Strings.SplitCharText, 3);

                    AddSummaryItem(Strings.SummaryInfoSplitCharTypeInfo, field.SplitSetting.m_strCharacter, 3);
                }
                else if(SPLITTYPE.WORD == field.SplitSetting.Type)
                {
                    AddSummaryItem(Strings.SummaryInfoSplitRuleText, Strings.ConfigMeatDataRulesLength, 3);

                    AddSummaryItem(Strings.SummaryInfoSplitLengthTypeInfo, field.SplitSetting.m_iWordLength.ToString(), 3);
                }
                else if (SPLITTYPE.CUSTOMIZE == field.SplitSetting.Type)
                {
                    AddSummaryItem(Strings.SummaryInfoSplitRuleText, Strings.ConfigMeatDataRulesLength, 3);

                    AddSummaryItem(Strings.SummaryInfoSplitLengthTypeInfo, Strings.SplitCustomizeText, 3);
                }
            }
            else
            {
                AddSummaryItem(Strings.ChkBoxUseSplit, Strings.StrConfigOnlyNone, 2);
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Get Release Info 
        /// </summary>
        /// <param name="iIndex">level</param> 
        /// <param name="bIsFront">Front Or Back</param>
        /// <returns>Release Info</returns>
        private string GetFileProperties(int iIndex, bool bIsFront)
        {
            // Describes one side of output slot iIndex (1-based). GetDetailFileProperties is given
            // the use-output-folder flags of the first three slots, so the slot list needs at
            // least three entries. The result is empty when the detail list has fewer than iIndex
            // entries or the requested side is not output.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strttileProperties = string.Empty;

            DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(m_UsingdocumentProfileInfo.ReleaseSettingsInfo,m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);

            List<ReleaseDetailSettingsInfo> detailReleaseSettings = Utilities.Instance.GetDetailFileProperties(m_UsingdocumentProfileInfo.ReleaseSettingsInfo, m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_bUseOutputFolder, 
                m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_bUseOutputFolder, m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_bUseOutputFolder,
                m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
            if (detailReleaseSettings.Count >= iIndex)
            {
                if (bIsFront)
                {
                    // The side label TabFront is added only when both sides are output; a
                    // front-only slot starts straight with the colour description.
                    if (detailReleaseSettings[iIndex - 1].m_bOutPutFront)
                    {
                        if (detailReleaseSettings[iIndex - 1].m_bOutPutBack)
                        {
                            strttileProperties = Strings.TabFront;
                        }

                        // When the pixel kind is auto-colour-detect, or code sheet switching is
                        // OFF, the text is LabelSPColorMode followed by every mode in
                        // BasicFrontPixelList. Example: both sides on with list BIN, COLOR24 gives
                        // TabFront, LabelSPColorMode, ConfigReleaseBW, ConfigReleaseColor joined
                        // by comma and space.
                        if (detailReleaseSettings[iIndex - 1].FrontPixel == DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT || switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF)
                        {
                            if (strttileProperties.Equals(""))
                            {
                                strttileProperties = Strings.LabelSPColorMode;
                            }
                            else
                            {
                                strttileProperties += ", " + Strings.LabelSPColorMode;
                            }

                            for (int indey = 0; indey < detailReleaseSettings[iIndex - 1].BasicFrontPixelList.Count; indey++)
                            {
                                strttileProperties += ", " + GetOutPutColorMode(detailReleaseSettings[iIndex - 1].BasicFrontPixelList[indey]);
                            }
                        }
                        else if (detailReleaseSettings[iIndex - 1].FrontPixel == DocumentTypeBean.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE)
                        {
                            // Paper-length judging uses only the first two list entries, the first
                            // under TabLong and the second under TabShort; any further entries are
                            // ignored.
                            for (int indey = 0; indey < detailReleaseSettings[iIndex - 1].BasicFrontPixelList.Count; indey++)
                            {
                                if (indey == 0)
                                {
                                    if (strttileProperties.Equals(""))
                                    {
                                        strttileProperties = Strings.TabLong;
                                    }
                                    else
                                    {
                                        strttileProperties += ", " + Strings.TabLong;
                                    }

                                    strttileProperties += ", " + GetOutPutColorMode(detailReleaseSettings[iIndex - 1].BasicFrontPixelList[0]);
                                }
                                else if (indey == 1)
                                {
                                    if (strttileProperties.Equals(""))
                                    {
                                        strttileProperties = Strings.TabShort;
                                    }
                                    else
                                    {
                                        strttileProperties += ", " + Strings.TabShort;
                                    }

                                    strttileProperties += ", " + GetOutPutColorMode(detailReleaseSettings[iIndex - 1].BasicFrontPixelList[1]);
                                }
                            }
                        }
                        else
                        {
                            // Any other pixel kind is shown as a single colour mode, after the
                            // side label if there is one.
                            if (strttileProperties.Equals(""))
                            {
                                strttileProperties = GetOutPutColorMode(detailReleaseSettings[iIndex - 1].FrontPixel);
                            }
                            else
                            {
                                strttileProperties = strttileProperties + ", " + GetOutPutColorMode(detailReleaseSettings[iIndex - 1].FrontPixel);
                            }
                        }
                    }
                }
                else
                {
                    // The back side mirrors the front logic using BackPixel and
                    // BasicBackPixelList, with TabBack as the label when both sides are output.
                    if (detailReleaseSettings[iIndex-1].m_bOutPutBack)
                    {
                        if (detailReleaseSettings[iIndex - 1].m_bOutPutFront)
                        {
                            strttileProperties = Strings.TabBack; ;
                        }

                        if (detailReleaseSettings[iIndex - 1].BackPixel == DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT || switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF)
                        {
                            if (strttileProperties.Equals(""))
                            {
                                strttileProperties = Strings.LabelSPColorMode;
                            }
                            else
                            {
                                strttileProperties += ", " + Strings.LabelSPColorMode;
                            }

                            for (int indey = 0; indey < detailReleaseSettings[iIndex - 1].BasicBackPixelList.Count; indey++)
                            {
                                strttileProperties += ", " + GetOutPutColorMode(detailReleaseSettings[iIndex - 1].BasicBackPixelList[indey]);
                            }
                        }
                        else if (detailReleaseSettings[iIndex - 1].BackPixel == DocumentTypeBean.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE)
                        {
                            for (int indey = 0; indey < detailReleaseSettings[iIndex - 1].BasicBackPixelList.Count; indey++)
                            {
                                if (indey == 0)
                                {
                                    if (strttileProperties.Equals(""))
                                    {
                                        strttileProperties = Strings.TabLong;
                                    }
                                    else
                                    {
                                        strttileProperties += ", " + Strings.TabLong;
                                    }

                                    strttileProperties += ", " + GetOutPutColorMode(detailReleaseSettings[iIndex - 1].BasicBackPixelList[0]);
                                }
                                else if (indey == 1)
                                {
                                    if (strttileProperties.Equals(""))
                                    {
                                        strttileProperties = Strings.TabShort;
                                    }
                                    else
                                    {
                                        strttileProperties += ", " + Strings.TabShort;
                                    }

                                    strttileProperties += ", " + GetOutPutColorMode(detailReleaseSettings[iIndex - 1].BasicBackPixelList[1]);
                                }
                            }
                        }
                        else
                        {
                            if (strttileProperties.Equals(""))
                            {
                                strttileProperties = GetOutPutColorMode(detailReleaseSettings[iIndex - 1].BackPixel);
                            }
                            else
                            {
                                strttileProperties = strttileProperties + ", " + GetOutPutColorMode(detailReleaseSettings[iIndex - 1].BackPixel);
                            }
                        }
                    }
                }
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return strttileProperties;
        }

        /// <summary>
        /// Get Destination Folder Path For Show
        /// </summary>
        /// <param name="destinationSettings">destination Settings</param>
        /// <param name="iSharp">Level</param>
        /// <returns>Show Of Destination Folder Path</returns>
        private string GetDestinationFolderPathForShow(Destination destinationSettings, int iSharp)
        {
            // Returns a fragment starting with a comma and space, to be appended after the
            // compression value, or an empty string for a null destination, a missing list or an
            // out-of-range index.
            if (null == destinationSettings ||
                null == destinationSettings.m_FolderAndSchemaSettingList ||
                iSharp < 0 ||
                iSharp >= destinationSettings.m_FolderAndSchemaSettingList.Count)
            {
                return string.Empty;
            }

            string strDestinationFolderPath = string.Empty;

            string folder = destinationSettings.m_FolderAndSchemaSettingList[iSharp].m_strOutputFolder;
            string imageName = destinationSettings.m_FolderAndSchemaSettingList[iSharp].m_strImageFileName;

            // SharePoint and Release API show only the file name pattern; another application
            // shows it unless a fixed name is used, in which case nothing is appended; all other
            // targets show folder then file name. Field tags in both are turned from IDs into
            // names.
            if (DocumentTypeBean.LINKING_TYPE.SPS == destinationSettings.m_ReleaseTo || DocumentTypeBean.LINKING_TYPE.RELEASEAPI == destinationSettings.m_ReleaseTo)
            {
                strDestinationFolderPath = ", " + FileNameIDTurnToName(imageName);
            }
            else if (DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION == destinationSettings.m_ReleaseTo)
            {
                if (!destinationSettings.m_bUseFixedNameChecked)
                {
                    strDestinationFolderPath = ", " + FileNameIDTurnToName(imageName);
                }
            }
            else
            {
                strDestinationFolderPath = ", " + FileNameIDTurnToName(folder) + ", " + FileNameIDTurnToName(imageName);
            }

            return strDestinationFolderPath;
        }

        /// <summary>
        /// Get Field Name
        /// </summary>
        /// <param name="strFieldID">Field ID</param>
        /// <returns>String of Field Name</returns>
        private string GetFieldName(string strFieldID)
        {
            // Returns an empty string when no field has this ID; callers test for empty and then
            // skip the row.
            Field usingFindField = ConfigDocTypeFunc.FindFieldById(m_UsingdocumentProfileInfo, strFieldID);

            if (null == usingFindField)
            {
                return string.Empty;
            }

            return usingFindField.m_strFieldName;
        }

        /// <summary>
        /// Get Compression Value
        /// </summary>
        /// <param name="compressionType">type of compression</param>
        /// <returns>String Of Compression Types</returns>
        private string GetCompressionValue(DocumentTypeBean.COMPRESSION_TYPE compressionType)
        {
            // Compression types not listed leave the result empty, so the detail row then shows
            // nothing between the commas.
            string strCompressionValue = string.Empty;

            switch (compressionType)
            {
                case DocumentTypeBean.COMPRESSION_TYPE.SOFTWARE_DETERMINED:
                    strCompressionValue = Strings.CompressionSoftwDetermined;
                    break;
                case DocumentTypeBean.COMPRESSION_TYPE.PROGRESSIVEJPEG:
                    strCompressionValue = Strings.CompressionProgressiveJpeg;
                    break;
                case DocumentTypeBean.COMPRESSION_TYPE.PACKBITS:
                    strCompressionValue = Strings.CompressionPackbits;
                    break;
                case DocumentTypeBean.COMPRESSION_TYPE.NONE:
                    strCompressionValue = Strings.CompressionNone;
                    break;
                case DocumentTypeBean.COMPRESSION_TYPE.LZW:
                    strCompressionValue = Strings.CompressionLzw;
                    break;
                case DocumentTypeBean.COMPRESSION_TYPE.JPEG2000:
                    strCompressionValue = Strings.StrConfigJPEG2000;
                    break;
                case DocumentTypeBean.COMPRESSION_TYPE.JPEG:
                    strCompressionValue = Strings.CompressionJpeg;
                    break;
                case DocumentTypeBean.COMPRESSION_TYPE.JBIG:
                    strCompressionValue = Strings.CompressionJBig;
                    break;
                case DocumentTypeBean.COMPRESSION_TYPE.G4:
                    strCompressionValue = Strings.CompressionG4;
                    break;
                case DocumentTypeBean.COMPRESSION_TYPE.G3_2D:
                    strCompressionValue = Strings.CompressionG3_2D;
                    break;
                case DocumentTypeBean.COMPRESSION_TYPE.G3_1D:
                    strCompressionValue = Strings.CompressionG3_1D;
                    break;
            }

            return strCompressionValue;
        }

        /// <summary>
        /// Get File Format
        /// </summary>
        /// <param name="iFileType">File Type</param>
        /// <returns>File Format String</returns>
        public string GetFileExt(DocumentTypeBean.FILE_FORMAT iFileType)
        {
            // Formats not listed return an empty string.
            string strFileExt = string.Empty;

            switch (iFileType)
            {
                case DocumentTypeBean.FILE_FORMAT.BITMAP:
                    strFileExt = Strings.StrConfigWindowsBitmap;
                    break;
                case DocumentTypeBean.FILE_FORMAT.TIFF:
                    strFileExt = Strings.StrConfigTaggedImageFileFormat;
                    break;
                case DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF:
                    strFileExt = Strings.StrConfigMultiPageTaggedImageFileFormat;
                    break;
                case DocumentTypeBean.FILE_FORMAT.JPEG2000:
                    strFileExt = Strings.StrConfigJPEG2000;
                    break;
                case DocumentTypeBean.FILE_FORMAT.JPEG:
                    strFileExt = Strings.StrConfigJPEGFile;
                    break;
                case DocumentTypeBean.FILE_FORMAT.PDF:
                    strFileExt = Strings.StrConfigPDFFile;
                    break;
                case DocumentTypeBean.FILE_FORMAT.SINGLEPAGE_PDF:
                    strFileExt = Strings.StrConfigSinglePagePDFFile;
                    break;
                case DocumentTypeBean.FILE_FORMAT.PDF_A:
                    strFileExt = Strings.StrConfigPDFAFile;
                    break;
                case DocumentTypeBean.FILE_FORMAT.SINGLEPAGE_PDF_A:
                    strFileExt = Strings.StrConfigSinglePagePDFAFile;
                    break;
            }

            return strFileExt;
        }

        /// <summary>
        /// Get OutPutColorMode
        /// </summary>
        /// <param name="colorMode">Color Mode</param>
        /// <returns>String Of Color Mode</returns>
        private string GetOutPutColorMode(DocumentTypeBean.PIXEL_TYPE_KIND colorMode)
        {
            // Only BIN, GRAY8 and COLOR24 have their own labels; every other pixel kind,
            // AUTOCOLOR_DETECT included, falls to the default and shows the black-and-white label.
            string strColorMode = string.Empty;

            switch(colorMode)
            {
                case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                    strColorMode = Strings.ConfigReleaseBW;
                    break;
                case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                    strColorMode = Strings.ConfigReleaseGrayScale;
                    break;
                case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                    strColorMode = Strings.ConfigReleaseColor;
                    break;
                default:
                    strColorMode = Strings.ConfigReleaseBW;
                    break;
            }

            return strColorMode;
        }

        /// <summary>
        /// Get Field Type
        /// </summary>
        /// <param name="fieldSource">Source Field</param>
        /// <returns>String Of  Field Type</returns>
        private string GetFieldTypeString(Field fieldSource)
        {
            // Field types not listed give an empty string. SYSTEM fields are labelled by their
            // system value type, and a system value type not listed also gives an empty string.
            string strFieldType = string.Empty;

            switch (fieldSource.m_FieldType)
            {
                case DocumentTypeBean.FIELD_TYPE.BARCODE:
                    strFieldType = Strings.CheckConfigBarcode;
                    break;
                case DocumentTypeBean.FIELD_TYPE.CHOICE_LIST:
                    strFieldType = Strings.MetaDataChoiceList;
                    break;
                case DocumentTypeBean.FIELD_TYPE.COMBINATION:
                    strFieldType = Strings.MetaDataCombinationMetaData;
                    break;
                case DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP:
                    strFieldType = Strings.MetaDataDatabaseFillin;
                    break;
                case DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY:
                    strFieldType = Strings.StrManualEntry;
                    break;
                case DocumentTypeBean.FIELD_TYPE.OCR:
                    strFieldType = Strings.LabelZonalOCR;
                    break;
                case DocumentTypeBean.FIELD_TYPE.SPLIT:
                    strFieldType = Strings.MetaDataSplit;
                    break;
                case DocumentTypeBean.FIELD_TYPE.JSONPARSING:
                    strFieldType = Strings.MetaDataJSONParsing;
                    break;
                case DocumentTypeBean.FIELD_TYPE.JSONVALUE:
                    strFieldType = Strings.MetaDataJSONValue;
                    break;
                case DocumentTypeBean.FIELD_TYPE.SYSTEM:

                    if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.BATCH_NAME)
                    {
                        strFieldType = Strings.LabelBatchName;
                    }
                    else if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE)
                    {
                        strFieldType = Strings.MetaDataDate;
                    }
                    else if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.DOCUMENT_NUMBER)
                    {
                        strFieldType = Strings.LabelDocumentCounter;
                    }
                    else if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.ENVIRONMENT_VALUE)
                    {
                        strFieldType = Strings.StrEnviroment;
                    }
                    else if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.ORIGINAL_FILE_NAME)
                    {
                        strFieldType = Strings.MetaDataOriginalFileName;
                    }
                    else if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.OUTPUT_SIDE)
                    {
                        strFieldType = Strings.strNameRule13;
                    }
                    else if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.PAGE_NUMBER)
                    {
                        strFieldType = Strings.LabelPageCounter;
                    }
                    else if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.PROFILE_NAME)
                    {
                        strFieldType = Strings.MetaDataProfileName;
                    }
                    else if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.STATION_NAME)
                    {
                        strFieldType = Strings.MetaDataStationName;
                    }
                    else if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.TIME)
                    {
                        strFieldType = Strings.MetaDataTime;
                    }
                    else if (fieldSource.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.USER_NAME)
                    {
                        strFieldType = Strings.MetaDataUserName;
                    }
                    
                    break;
            }

            return strFieldType;
        }

        /// <summary>
        /// Get Barcode Type
        /// </summary>
        /// <param name="BarcodeType">Barcode</param>
        /// <returns>String Of Barcode Type</returns>
        private string GetBarcodeTypeString(BarCode BarcodeType)
        {
            // Enabled barcode types are appended with StatusMsg_ModeBrackets as separator, the
            // leading separator is trimmed, and no enabled type yields StrConfigUseNone. Example:
            // only QR and Data Matrix gives BarcodeSettingCodeQR + separator + BarcodeDataMatrix.
            string strattribute = string.Empty;
            if (BarcodeType.IsBarcodeTypeUpcEanJan)
            {
                strattribute = Strings.BarcodeSettingUPC;
            }


            if (BarcodeType.IsBarcodeTypeCode39)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.BarcodeSettingCode39;
            }

            if (BarcodeType.IsBarcodeTypeCode128)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.BarcodeSettingCode128;
            }

            if (BarcodeType.IsBarcodeTypeCodabar)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.BarcodeSettingCodeNW7;
            }

            if (BarcodeType.IsBarcodeTypeITF)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.BarcodeSettingCodeITF;
            }

            if (BarcodeType.IsBarcodeTypePDF417)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.BarcodePDF417;
            }

            if (BarcodeType.IsBarcodeTypeQRCode)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.BarcodeSettingCodeQR;
            }

            if (BarcodeType.IsBarcodeTypeDataMatrix)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.BarcodeDataMatrix;
            }

            if (BarcodeType.IsBarcodeTypeAztecCode)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.BarcodeAztecCode;
            }

            if (string.IsNullOrEmpty(strattribute))
            {
                strattribute = Strings.StrConfigUseNone;
            }
            else
            {
                strattribute = strattribute.TrimStart(Strings.StatusMsg_ModeBrackets.ToCharArray());
            }

            return strattribute;
        }

        /// <summary>
        /// Get Patch Code Type
        /// </summary>
        /// <param name="patchcode">Patch Code</param>
        /// <param name="driverType">The Driver Type</param>
        /// <returns>String of Patch Code Type</returns>
        private string GetPatchCodeTypeString(PatchCode patchcode, DocumentTypeBean.DRIVER_TYPE driverType)
        {
            // A null patch code gives StrConfigUseNone. Patch 4 and Patch 6 are listed only for
            // TWAIN drivers even when their flags are set, so the same profile can read
            // differently under another driver type.
            string strattribute = string.Empty;

            if (null == patchcode)
            {
                return Strings.StrConfigUseNone;
            }

            if (patchcode.IsPatchcodeTypePatch1)
            {
                strattribute += Strings.PatchCodePatch1;
            }

            if (patchcode.IsPatchcodeTypePatch2)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.PatchCodePatch2;
            }

            if (patchcode.IsPatchcodeTypePatch3)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.PatchCodePatch3;
            }

            if (driverType == DocumentTypeBean.DRIVER_TYPE.TWAIN && patchcode.IsPatchcodeTypePatch4)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.PatchCodePatch4;
            }

            if (patchcode.IsPatchcodeTypePatchT)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.PatchCodePatchT;
            }

            if (driverType == DocumentTypeBean.DRIVER_TYPE.TWAIN && patchcode.IsPatchcodeTypePatch6)
            {
                strattribute = strattribute + Strings.StatusMsg_ModeBrackets + Strings.PatchCodePatch6;
            }

            if (string.IsNullOrEmpty(strattribute))
            {
                strattribute = Strings.StrConfigUseNone;
            }
            else
            {
                strattribute = strattribute.TrimStart(Strings.StatusMsg_ModeBrackets.ToCharArray());
            }

            return strattribute;
        }

        /// <summary>
        /// Get Icr Mode Type String
        /// </summary>
        /// <param name="icrModeType">Icr Mode Type</param>
        /// <returns>String Of Icr Mode Type</returns>
        private string GetIcrModeTypeString(DocumentTypeBean.ICR_MODETYPE icrModeType)
        {
            // Modes not listed return an empty string, which leaves the ICR mode row's value
            // blank.
            string strIcrModeType = string.Empty;

            switch(icrModeType)
            {
                case DocumentTypeBean.ICR_MODETYPE.CHARBOXSERIES:
                    strIcrModeType = Strings.ShowToolTipCharBoxSeries;
                    break;
                case DocumentTypeBean.ICR_MODETYPE.COMBINFRAME:
                    strIcrModeType = Strings.ShowToolTipCombInFrame;
                    break;
                case DocumentTypeBean.ICR_MODETYPE.GREYBOXES:
                    strIcrModeType = Strings.ShowToolTipGreyBoxes;
                    break;
                case DocumentTypeBean.ICR_MODETYPE.PARTIONEDFRAME:
                    strIcrModeType = Strings.ShowToolTipPartionedFrame;
                    break;
                case DocumentTypeBean.ICR_MODETYPE.SIMPLECOMB:
                    strIcrModeType = Strings.ShowToolTipSimpleComb;
                    break;
                case DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT:
                    strIcrModeType = Strings.ShowToolTipSimpleText;
                    break;
                case DocumentTypeBean.ICR_MODETYPE.TEXTINFRAME:
                    strIcrModeType = Strings.ShowToolTipTextInFrame;
                    break;
                case DocumentTypeBean.ICR_MODETYPE.UNDERLINEDTEXT:
                    strIcrModeType = Strings.ShowToolTipUnderlinedText;
                    break;
            }

            return strIcrModeType;
        }

        /// <summary>
        /// File Name ID TurnTo FileName
        /// </summary>
        /// <param name="strFileName">File name</param>
        /// <returns>File Name</returns>
        private string FileNameIDTurnToName(string strFileName)
        {
            // Rewrites each <Field - id> tag to <Field - name> for every field in the profile.
            // Example: with a field of ID F1 named Invoice, Scan_<Field - F1> becomes Scan_<Field
            // - Invoice>. Tags whose ID matches no field are left as they are.
            try
            {
                // The Contains test skips the loop entirely for names without any field tag.
                if (strFileName.Contains("<Field - "))
                {
                    foreach (Field fieldInfo in m_UsingdocumentProfileInfo.FieldSettingsList)
                    {
                        string tagId = "<Field - " + fieldInfo.m_strFieldID + ">";
                        string tagName = "<Field - " + fieldInfo.m_strFieldName + ">";
                        strFileName = strFileName.Replace(tagId, tagName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as one from a null input string, is logged and an empty
                // string returned, so the row simply omits that part of the path.
                LoggerPSC.Default.Error(string.Format("Failed to FileNameIDTurnToName.ErrorCode:{0}", ex.Message));

                return string.Empty;
            }

            return strFileName;
        }

        /// <summary>
        /// Get Summary Width
        /// </summary>
        private void GetSummaryWidth()
        {
            // Estimates the widest row at 8.1 pixels per character and raises
            // m_dShowSummaryInfoLength whenever an estimate exceeds it; the value never drops
            // below its starting 1600. Example: a 250-character slot description gives 2025, so
            // every row is then created with line length 2425.
            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Each character into the 8.1 pixels;
            double sSummaryWidthSet = 8.1;
            // Length of information
            double iSummaryLength = 0;

            List<FolderAndNameSchema> FolderAndSchemaSettingList = m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList;
            for (int i = 0; i < FolderAndSchemaSettingList.Count; i++)
            {
                if (FolderAndSchemaSettingList[i].m_bUseOutputFolder)
                {
                    // Display path information
                    string showdestinationfolderpath = GetDestinationFolderPathForShow(m_UsingdocumentProfileInfo.DestinationSettings, i);
                    
                    //File Properties
                    string strBackSide = GetFileProperties(i+1, false);
                        
                    // The estimate for each enabled slot is built from the file format, the
                    // back-side text, the compression value and the path fragment, the same parts
                    // the detail rows are built from.
                    iSummaryLength = ( GetFileExt(FolderAndSchemaSettingList[i].m_OutputFileType)
                                + strBackSide +  ", " + GetCompressionValue(FolderAndSchemaSettingList[i].m_CompressionType) + strBackSide
                                + showdestinationfolderpath).Length;

                    if (this.m_dShowSummaryInfoLength < (iSummaryLength * sSummaryWidthSet))
                    {
                        this.m_dShowSummaryInfoLength = iSummaryLength * sSummaryWidthSet;
                    }
                    
                }
            }

            // Information length of the length of the metadata
            foreach (Field fieldInfo in m_UsingdocumentProfileInfo.FieldSettingsList)
            {
                // Field names are measured as well, so a long field name can widen the sheet; e.g.
                // a 300-character name gives 2430.
                if (this.m_dShowSummaryInfoLength < (fieldInfo.m_strFieldName.Length * sSummaryWidthSet))
                {
                    this.m_dShowSummaryInfoLength = fieldInfo.m_strFieldName.Length * sSummaryWidthSet;
                }
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocInfoSummaryViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
