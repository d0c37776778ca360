/*
 * Handles the sub-dialogs of the save location editor: release API, SharePoint, network folder,
 * FTP folder, PDF/JPEG options and per-sharp counters, plus labels, widths and a flag that depend
 * on the code-sheet mode. The PDF/JPEG and counter dialogs open by adding a view to a panel on
 * view and setting BackgroudShow and the dialog's own visibility to Visible, and OK commands
 * collapse both again. The OK commands copy edit fields into m_UsingdocumentProfileInfo,
 * validating first for SharePoint and the network folder. The release API and network folder
 * Cancel commands instead reload the edit fields from the profile, so uncommitted input is lost.
 * newSPSFieldList is shared pending state: the release API and SharePoint OK commands apply it to
 * the profile's field list, and it is cleared and nulled once used or cancelled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using log4net;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Save location edit screen view model
    /// </summary>
    public partial class ConfigDestinatoinSettingViewModel : WorkspaceViewModel
    {
        #region ReleaseAPI Commands
        /// <summary>
        /// ReleaseAPISetting OK button command
        /// </summary>
        public ICommand OKReleaseAPISettingDialog
        {
            // Each read of this property builds a new RelayCommand and stores it in the shared
            // _Command field before returning it, so _Command only holds whichever command was
            // read last; every command property here follows the same pattern, and none uses the
            // command parameter.
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {

                    // Commits the six release API edit fields into the profile's m_ReleaseAPIInfo;
                    // the list rebuilding below reads back from the profile, so the profile is the
                    // single source for what the combos show afterwards.
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strURL = m_strRELEASEAPIURL;
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strID = m_strRELEASEAPIID;
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strPassword = m_strRELEASEAPIPassword;
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strLibraryName = m_strRELEASEAPILibraryUrl;
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strContentType = m_strRELEASEAPIContentsType;
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_bIsWindowsAuth = m_bRELEASEAPIWindowsAuth;

                    // The library combo is rebuilt to hold only the saved library name: a
                    // non-empty name becomes the single entry at index 0, an empty name leaves the
                    // list empty with index -1 so nothing is selected. The index backing field is
                    // set directly, so the change is announced by the explicit notification after
                    // it.
                    strReleaseAPILibraryList = new ObservableCollection<string>();
                    m_strRELEASEAPILibraryUrl = m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strLibraryName;
                    if (!m_strRELEASEAPILibraryUrl.Equals(string.Empty))
                    {
                        strReleaseAPILibraryList.Add(m_strRELEASEAPILibraryUrl);
                        _iRELEASEAPILibraryIndex = 0;
                    }
                    else
                    {
                        _iRELEASEAPILibraryIndex = -1;
                    }
                    OnPropertyChanged("iReleaseAPILibraryindex");

                    // Same rebuild for the content type combo: one entry selected at index 0, or
                    // an empty list with index -1.
                    strReleaseAPIContentsTypeList = new ObservableCollection<string>();
                    m_strRELEASEAPIContentsType = m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strContentType;
                    if (!m_strRELEASEAPIContentsType.Equals(string.Empty))
                    {
                        strReleaseAPIContentsTypeList.Add(m_strRELEASEAPIContentsType);
                        _iRELEASEAPIContentsTypeIndex = 0;
                    }
                    else
                    {
                        _iRELEASEAPIContentsTypeIndex = -1;
                    }
                    OnPropertyChanged("iReleaseAPIContentsTypeIndex");


                    // When no pending field list exists, the profile's field settings are left
                    // exactly as they are.
                    if (newSPSFieldList != null)
                    {
                        // a use list count greater than 0, first clear old use item 
                        if (this.m_UsingdocumentProfileInfo.FieldSettingsList.Count > 0)
                        {
                            // Before the field list is replaced, each current field's uses are
                            // removed through DeleteUsingForField, which takes the profile by ref
                            // so it can update it in place.
                            foreach (Field @field in this.m_UsingdocumentProfileInfo.FieldSettingsList)
                            {
                                Utilities.Instance.DeleteUsingForField(ref m_UsingdocumentProfileInfo, @field.m_strFieldID);
                            }
                        }

                        m_UsingdocumentProfileInfo.FieldSettingsList.Clear();

                        // Add item in the location metadata list
                        for (int iNewFieldIndex = 0; iNewFieldIndex < newSPSFieldList.Count; ++iNewFieldIndex)
                        {
                            // Copies pending fields in order and stops once the profile holds
                            // GlobalVariablesModel.m_bFieldMaxNumber entries; for example, with a
                            // limit of 10 and 15 pending fields, only the first 10 are kept.
                            if (m_UsingdocumentProfileInfo.FieldSettingsList.Count == GlobalVariablesModel.m_bFieldMaxNumber)
                            {
                                break;
                            }
                            m_UsingdocumentProfileInfo.FieldSettingsList.Add(newSPSFieldList[iNewFieldIndex]);
                        }

                        // The file name and folder path properties of all three sharps are
                        // re-announced so bindings re-read them against the replaced field list,
                        // and UpdateWizardMetaData then refreshes the metadata view.
                        OnPropertyChanged("SharpOneFileName");
                        OnPropertyChanged("SharpTwoFileName");
                        OnPropertyChanged("SharpThreeFileName");

                        OnPropertyChanged("SharpOneFolderPath");
                        OnPropertyChanged("SharpTwoFolderPath");
                        OnPropertyChanged("SharpThreeFolderPath");


                        UpdateWizardMetaData();
                    }
                    // Hides the overlay and the dialog, then clears and nulls the pending list so
                    // a later OK or Cancel does not apply it again.
                    BackgroudShow = Visibility.Collapsed;
                    ShowReleaseAPISetting = Visibility.Collapsed;
                    if (newSPSFieldList != null)
                    {
                        newSPSFieldList.Clear();
                        newSPSFieldList = null;
                    }

                    // Recomputes the save button state now that the profile has changed.
                    UpdateToolSaveButtonEnable();
                });
                return _Command;
            }
        }

        /// <summary>
        /// ReleaseAPISetting Cancel button command
        /// </summary>
        public ICommand CloseReleaseAPISettingDialog
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {
                    // Discards the edits by reloading the dialog fields from the values last
                    // committed to the profile. The first four go through their properties, while
                    // library and content type are written to backing fields and rebuilt into
                    // one-item or empty lists exactly as in the OK command.
                    ReleaseAPIURL = m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strURL;
                    ReleaseAPIID = m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strID;
                    ReleaseAPIPassword = m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strPassword;
                    CheckReleaseAPIWindowsAuth = m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_bIsWindowsAuth;

                    m_strRELEASEAPILibraryUrl = m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strLibraryName;
                    m_strRELEASEAPIContentsType = m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_strContentType;

                    strReleaseAPILibraryList = new ObservableCollection<string>();
                    if (!m_strRELEASEAPILibraryUrl.Equals(string.Empty))
                    {
                        strReleaseAPILibraryList.Add(m_strRELEASEAPILibraryUrl);
                        _iRELEASEAPILibraryIndex = 0;
                    }
                    else
                    {
                        _iRELEASEAPILibraryIndex = -1;
                    }
                    OnPropertyChanged("iReleaseAPILibraryindex");

                    strReleaseAPIContentsTypeList = new ObservableCollection<string>();
                    if (!m_strRELEASEAPIContentsType.Equals(string.Empty))
                    {
                        strReleaseAPIContentsTypeList.Add(m_strRELEASEAPIContentsType);
                        _iRELEASEAPIContentsTypeIndex = 0;
                    }
                    else
                    {
                        _iRELEASEAPIContentsTypeIndex = -1;
                    }
                    OnPropertyChanged("iReleaseAPIContentsTypeIndex");

                    // The pending field list is dropped without touching the profile's field
                    // settings.
                    if (newSPSFieldList != null)
                    {
                        newSPSFieldList.Clear();
                        newSPSFieldList = null;
                    }
                    BackgroudShow = Visibility.Collapsed;
                    ShowReleaseAPISetting = Visibility.Collapsed;

                    UpdateToolSaveButtonEnable();
                });
                return _Command;
            }
        }

        /// <summary>
        /// Obtain library button command
        /// </summary>
        public ICommand btnGetReleaseAPILibraryList
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {
                    GetReleaseAPILibraryList();
                });
                return _Command;
            }
        }

        /// <summary>
        /// Gets the Sharepoint Library list
        /// </summary>
        private void GetReleaseAPILibraryList()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Empties the library list and clears both combo selections, both on the view controls
            // and through the bound index properties. The content type list object is not replaced
            // here, only re-announced.
            strReleaseAPILibraryList = new ObservableCollection<string>();
            view.comboLibraryReleaseAPI.SelectedItem = null;
            view.comboContentsReleaseAPI.SelectedItem = null;
            iReleaseAPILibraryindex = -1;
            iReleaseAPIContentsTypeIndex = -1;
            OnPropertyChanged("strReleaseAPILibraryList");
            OnPropertyChanged("strReleaseAPIContentsTypeList");
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// Sets the Sharepoint Library
        /// </summary>
        private void SetReleaseAPILibrary()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// Gets the Sharepoint Contents Type list
        /// </summary>
        private void GetReleaseAPIContentsTypeList()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            ObservableCollection<String> _strContentsTypeList  = new ObservableCollection<String>(); ;

            Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFailedToConnectSharePoint, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);


            // Replaces the content type list with the empty collection created above and clears
            // its selection, both on the view and through iReleaseAPIContentsTypeIndex.
            strReleaseAPIContentsTypeList = _strContentsTypeList;
            view.comboContentsReleaseAPI.SelectedItem = null;
            iReleaseAPIContentsTypeIndex = -1;
            OnPropertyChanged("strReleaseAPIContentsTypeList");

            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the Sharepoint Contents Type 
        /// </summary>
        private void SetReleaseAPIContentsTypeList()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// Gets the Meta Data list
        /// </summary>
        private void GetReleaseAPIMetaDataList()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));


            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Clean Comboboxes
        /// </summary>
        private void cleanReleaseAPIList()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Replaces both release API lists with new empty collections; no selection index is
            // reset here.
            strReleaseAPILibraryList = new ObservableCollection<String>();
            strReleaseAPIContentsTypeList = new ObservableCollection<String>();

            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region 

        /// <summary>
        /// Use Fixed name
        /// </summary>
        public bool UseFixedNameChecked
        {
            get
            {
                return m_bUseFixedNameChecked;
            }
            set
            {
                // Besides its own change, announces EnabledApplicationBtnOK so the OK button
                // binding re-evaluates when this box is toggled.
                m_bUseFixedNameChecked = value;
                OnPropertyChanged("UseFixedNameChecked");
                OnPropertyChanged("EnabledApplicationBtnOK");
            }
        }

        public bool EnabledApplicationBtnOK
        {
            get
            {
                // The application dialog's OK is enabled only when both the program path and the
                // work folder are non-null and non-empty.
                if (string.IsNullOrEmpty(m_strProgramPath) ||
                    string.IsNullOrEmpty(m_strApplicationWorkFolder))
                    return false;
                return true;
            }
            // The setter ignores the assigned value and only raises the change notification, so
            // callers can force bindings to re-read the getter.
            set
            {
                OnPropertyChanged("EnabledApplicationBtnOK");
            }
        }

        public bool EnabledNetworkBtnOK
        {
            get
            {
                // No check now
                return true;
            }
            // As with EnabledApplicationBtnOK, assigning a value only raises the notification.
            set
            {
                OnPropertyChanged("EnabledNetworkBtnOK");
            }
        }
        #endregion

        public string DisplaySharp1
        {
            get
            {
                // The code-sheet mode is recomputed on every read from the release settings and
                // the profile's m_SwitchByCodeSheetMode; the mode-dependent properties here raise
                // no notification of their own.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE codeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(
                    m_UsingdocumentProfileInfo.ReleaseSettingsInfo,
                    m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);

                // In AUTOCOLOR_DETECT_STYLE mode the label is TextCodeSheetImage and
                // ConfigReleaseBW joined by a single space; in any other mode the plain TextSharp1
                // label is shown.
                string codeSheetConfig = Properties.Strings.TextCodeSheetImage + " " + Properties.Strings.ConfigReleaseBW;

                return codeSheetMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE ?
                    Properties.Strings.TextSharp1 : codeSheetConfig;
            }
        }

        public string DisplaySharp2
        {
            get
            {
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE codeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(
                    m_UsingdocumentProfileInfo.ReleaseSettingsInfo,
                    m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
                // Same rule as DisplaySharp1, with ConfigReleaseGrayScale and TextSharp2.
                string codeSheetConfig = Properties.Strings.TextCodeSheetImage + " " + Properties.Strings.ConfigReleaseGrayScale;
                return codeSheetMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE ?
                    Properties.Strings.TextSharp2 : codeSheetConfig;
            }
        }

        public string DisplaySharp3
        {
            get
            {
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE codeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(
                    m_UsingdocumentProfileInfo.ReleaseSettingsInfo,
                    m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
                // Same rule as DisplaySharp1, with ConfigReleaseColor and TextSharp3.
                string codeSheetConfig = Properties.Strings.TextCodeSheetImage + " " + Properties.Strings.ConfigReleaseColor;
                return codeSheetMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE ?
                    Properties.Strings.TextSharp3 : codeSheetConfig;
            }
        }

        public int SharpListWidth
        {
            get
            {
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE codeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(
                    m_UsingdocumentProfileInfo.ReleaseSettingsInfo,
                    m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
                // Auto-color mode widens this column from 120 to 210, a gain of 90 that matches
                // the 55 to 145 change in SharpColorWidth, so both columns grow by the same
                // amount.
                return codeSheetMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE ?
                    120 : 210;
            }
        }

        public int SharpColorWidth
        {
            get
            {
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE codeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(
                    m_UsingdocumentProfileInfo.ReleaseSettingsInfo,
                    m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
                return codeSheetMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE ?
                    55 : 145;
            }
        }

        public bool IsImprinterEnable
        {
            get
            {
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE codeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(
                    m_UsingdocumentProfileInfo.ReleaseSettingsInfo,
                    m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
                // The imprinter is disabled only in AUTOCOLOR_DETECT_STYLE mode; every other mode
                // returns true.
                return codeSheetMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE ? true : false;
            }
        }

        public ICommand AccessSettingCommand
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {
                    AccessSetting();
                });
                return _Command;
            }
        }

        /// <summary>
        /// OutPut PDF button command
        /// </summary>
        public ICommand BtnDlgOutPutPDF
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {
                    ConfigPdfJpegOptionView ftpView = new ConfigPdfJpegOptionView(m_UsingdocumentProfileInfo.PdfJpegOptionSettings);
                    // When the layout root is taller than 216, the option panel is capped at that
                    // height minus 216, so 700 gives a MaxHeight of 484. At 216 or less, the
                    // previous MaxHeight is kept.
                    if (view.layoutRoot.ActualHeight > 216)
                    {
                        view.PdfJpegOption.MaxHeight = view.layoutRoot.ActualHeight - 216;
                    }
                    // The option view, built from the profile's PdfJpegOptionSettings, is hosted
                    // by adding it to the PdfJpegOption panel; the overlay and the panel are then
                    // made visible.
                    view.PdfJpegOption.Children.Add(ftpView);

                    BackgroudShow = Visibility.Visible;
                    ShowPdfJpegOption = Visibility.Visible;
                    // Focus is queued on the dispatcher at Input priority rather than set
                    // immediately, so it runs after the higher-priority layout and render work for
                    // the newly visible view.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                        new Action(delegate ()
                        {
                            ftpView.JpegCompression.Focus();
                        }));
                });
                return _Command;
            }
        }

        /// <summary>
        /// FTP folder OK button command
        /// </summary>
        public ICommand FtpFolderOkCommand
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {
                    // Applies the FTP folder entered in the dialog through SetNewFolderOrFileName,
                    // passing the context menu name that opened it and an empty third argument,
                    // then closes the dialog and the overlay.
                    SetNewFolderOrFileName(m_strFtpContextMenuName, m_strFtpFolder, string.Empty);
                    ShowFtpFolderSettings = Visibility.Collapsed;
                    BackgroudShow = Visibility.Collapsed;

                    UpdateToolSaveButtonEnable();
                });
                return _Command;
            }
        }

        public ICommand FtpFolderCancelCommand
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {
                    // Cancel only hides the dialog and overlay; the entered folder is not applied
                    // and the save button state is not recomputed.
                    ShowFtpFolderSettings = Visibility.Collapsed;
                    BackgroudShow = Visibility.Collapsed;
                });
                return _Command;
            }
        }

        /// <summary>
        /// Counter settings button command
        /// </summary>
        public ICommand BtnDlgCounterSettingsSharpOne
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {

                    // Opens the counter dialog for sharp 1 on the first entry of
                    // m_FolderAndSchemaSettingList. The sharp 2 and 3 commands use entries 1 and
                    // 2, so the list must hold at least three entries.
                    ConfigDocumentPageCounterView CounterView = new ConfigDocumentPageCounterView(DocumentTypeBean.SHARP_TYPE.SHARP1, m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0]);
                    view.CounterSettings.Children.Add(CounterView);
                    if (view.layoutRoot.ActualHeight > 216)
                    {
                        // Same 216 cap as the PDF/JPEG panel: a 700-high layout root limits the
                        // counter panel to 484.
                        view.CounterSettings.MaxHeight = view.layoutRoot.ActualHeight - 216;
                    }
                    BackgroudShow = Visibility.Visible;
                    ShowCounterSettings = Visibility.Visible;

                    // Focus on the start value field is deferred for the same reason as in the
                    // PDF/JPEG dialog.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                        new Action(delegate()
                        {
                            CounterView.nud_dcStartValue.Focus();
                        }));
                });
                return _Command;
            }
        }

        /// <summary>
        /// Counter settings button command
        /// </summary>
        public ICommand BtnDlgCounterSettingsSharpTwo
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {

                    // Sharp 2 counter dialog, bound to the second folder-and-schema entry.
                    ConfigDocumentPageCounterView CounterView = new ConfigDocumentPageCounterView(DocumentTypeBean.SHARP_TYPE.SHARP2, m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1]);
                    view.CounterSettings.Children.Add(CounterView);

                    BackgroudShow = Visibility.Visible;
                    ShowCounterSettings = Visibility.Visible;
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                        new Action(delegate()
                        {
                            CounterView.nud_dcStartValue.Focus();
                        }));
                });
                return _Command;
            }
        }

        /// <summary>
        /// Counter settings button command
        /// </summary>
        public ICommand BtnDlgCounterSettingsSharpThree
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {

                    // Sharp 3 counter dialog, bound to the third folder-and-schema entry.
                    ConfigDocumentPageCounterView CounterView = new ConfigDocumentPageCounterView(DocumentTypeBean.SHARP_TYPE.SHARP3, m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2]);
                    view.CounterSettings.Children.Add(CounterView);

                    BackgroudShow = Visibility.Visible;
                    ShowCounterSettings = Visibility.Visible;
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                        new Action(delegate()
                        {
                            CounterView.nud_dcStartValue.Focus();
                        }));
                });
                return _Command;
            }
        }

        /// <summary>
        /// SharePointSetting OK button command
        /// </summary>
        public ICommand OKSharePointSettingDialog
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {
                    // Builds a new SharePoint settings object from the edit fields; it replaces
                    // the profile's settings only if validation passes further down.
                    SharePoint sps = new SharePoint();
                    sps.m_strSharePointURL = m_strSharePointURL;
                    sps.m_strSharePointID = m_strID;
                    sps.m_strSharePointPassword = m_strSharePointPassword;
                    sps.m_bUseDefaultCred = m_bSharePointWindowsAuth;

                    // For URLs without the CMIS repository path, the library value is cut to the
                    // text after its last slash. For "sites/a/Docs" the last slash is at 7, so
                    // Substring(8, 4) gives "Docs"; a value without a slash gives LastIndexOf -1
                    // and is kept whole.
                    if (!m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories"))
                    {
                        int iLibIndex = m_strSharePointLibraryUrl.LastIndexOf("/");
                        m_strSharePointLibraryUrl = m_strSharePointLibraryUrl.Substring(iLibIndex +1, m_strSharePointLibraryUrl.Length - iLibIndex -1);
                    }

                    string previousNormalLibrary = m_strSharePointLibraryUrl;

                    // strPrevLibraryUrl is overwritten with the trimmed value only when it already
                    // holds one. When it is null it stays null, and that null is what
                    // m_strSharePointLibraryUrl receives after a successful save.
                    if (strPrevLibraryUrl != null)
                    {
                        strPrevLibraryUrl = previousNormalLibrary;
                    }

                    //if non cmis, then just insert into the library name
                    if (m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories"))
                    {
                        // On a CMIS URL, the content type is cleared and the library name is
                        // stored as entered.
                        sps.m_strContentType = string.Empty;
                        strPrevContentTye = string.Empty;
                        sps.m_strSharePointLibraryName = previousNormalLibrary;
                    }
                    else
                    {
                        // Otherwise, the selected content type is kept and the library name is
                        // looked up by position. The display name's index in strLibraryList picks
                        // the entry at the same index in _LibraryList, so a match at index 2
                        // stores _LibraryList[2]. With no match, the name stays empty.
                        sps.m_strContentType = m_strSharePointContentsType;
                        strPrevContentTye = sps.m_strContentType;

                        sps.m_strSharePointLibraryName = string.Empty;

                        //select according to index
                    if (!string.IsNullOrEmpty(previousNormalLibrary))
                    {
                        for (int index = 0; index < strLibraryList.Count; index++)
                        {
                            if (strLibraryList[index] == previousNormalLibrary)
                            {
                                if (_LibraryList.Count > 0)
                                {
                                    sps.m_strSharePointLibraryName = _LibraryList[index];
                                    break;
                                }
                            }
                        }
                    }

                        // previousNormalLibrary now carries the looked-up name, which is what the
                        // rebuilt library list below will show.
                        previousNormalLibrary = sps.m_strSharePointLibraryName;
                    }

                    #region Check validate
                    // Failed validation returns with the dialog still open and the profile
                    // unchanged. The trimmed library value and strPrevContentTye set above keep
                    // their new values, and the pending field list is kept for a later attempt.
                    if (!Util.Utilities.Instance.CheckSharePointSettings(sps))
                    {
                        return;
                    }
                    #endregion
                    // Only after validation is the new object stored; the dialog and overlay then
                    // close and subViewNum is reset to 0.
                    m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint = sps;
                    BackgroudShow = Visibility.Collapsed;
                    ShowSharePointSetting = Visibility.Collapsed;
                    subViewNum = 0;

                    // For non-CMIS URLs only, the content type list is rebuilt to hold just the
                    // saved content type, selected at index 0, or left empty with index -1.
                    if (!m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories"))
                    {
                        _ContentTypeList = new List<string>();
                        // get updated Content Type 
                        m_strSharePointContentsType = strPrevContentTye;
                        if (!string.IsNullOrEmpty(sps.m_strContentType))
                        {
                            _ContentTypeList.Add(sps.m_strContentType);
                        }
                        OnPropertyChanged("strContentsTypeList");
                        if (!string.IsNullOrEmpty(sps.m_strContentType))
                        {
                            iContentsType = 0;
                        }
                        else
                        {
                            iContentsType = -1;
                        }
                    }

                    // The library list is rebuilt from previousNormalLibrary in the same
                    // one-item-or-empty way for both URL kinds.
                    _LibraryList.Clear();
                    m_strSharePointLibraryUrl = strPrevLibraryUrl;
                    
                    if (!string.IsNullOrEmpty(previousNormalLibrary))
                    {
                        _LibraryList.Add(previousNormalLibrary);
                    }
                    OnPropertyChanged("strLibraryList");
                    if (!string.IsNullOrEmpty(previousNormalLibrary))
                    {
                        iLibraryindex = 0;
                    }
                    else
                    {
                        iLibraryindex = -1;
                    }


                    // Uses are removed only for existing fields whose FieldFromSharpointID is
                    // absent from the pending list; then the profile's field list is replaced by
                    // all pending fields. No m_bFieldMaxNumber limit is checked on this path.
                    if (newSPSFieldList != null)
                    {
                        List<Field> fieldstoDelete = FindNonReservedSPSFields();
                        foreach (Field f in fieldstoDelete)
                        {
                            Utilities.Instance.DeleteUsingForField(ref m_UsingdocumentProfileInfo, f.m_strFieldID);
                        }

                        m_UsingdocumentProfileInfo.FieldSettingsList.Clear();
                        m_UsingdocumentProfileInfo.FieldSettingsList.AddRange(newSPSFieldList);


                        OnPropertyChanged("SharpOneFileName");
                        OnPropertyChanged("SharpTwoFileName");
                        OnPropertyChanged("SharpThreeFileName");

                        OnPropertyChanged("SharpOneFolderPath");
                        OnPropertyChanged("SharpTwoFolderPath");
                        OnPropertyChanged("SharpThreeFolderPath");


                        UpdateWizardMetaData();

                        // The pending list is cleared and nulled once applied.
                        newSPSFieldList.Clear();
                        newSPSFieldList = null;


                    }

                    UpdateToolSaveButtonEnable();
                });
                return _Command;
            }
        }

        /// <summary>
        /// Find SPS Fields that will not be rendered for the particular library
        /// </summary>
        /// <returns></returns>
        private List<Field> FindNonReservedSPSFields()
        {
            // Compares every current profile field with every pending field by
            // FieldFromSharpointID and returns those with no match; with an empty pending list,
            // every current field is returned. It reads newSPSFieldList without a null check, so
            // it must only be called while a pending list exists, as the SharePoint OK command
            // does.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            List<Field> fieldstoRemove = new List<Field>();
            bool found;
            foreach (Field currentField in m_UsingdocumentProfileInfo.FieldSettingsList)
            {
                found = false;
                for (int i = 0; i < newSPSFieldList.Count; i++)
                {
                    if (newSPSFieldList[i].FieldFromSharpointID.Equals(currentField.FieldFromSharpointID))
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    fieldstoRemove.Add(currentField);
                }
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return fieldstoRemove;
        }

        /// <summary>
        /// NetworkFolderSetting OK button command
        /// </summary>
        public ICommand OKNetworkForlderSettingDialog
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {
                    // Builds the network folder credentials from the ID, the password and the
                    // Windows-auth flag. On failed validation the dialog stays open and nothing is
                    // stored.
                    NetworkFolder nf = new NetworkFolder();
                    nf.m_strNetworkFolderID        = m_strNetworkID;
                    nf.m_strNetworkFolderPassword  = m_strNetworkPassword;
                    nf.m_bUseDefaultCred           = m_bNetworkWindowsAuth;
                    if (!Util.Utilities.Instance.CheckNetworkFolderSettings(nf))
                    {
                        return;
                    }
                    m_UsingdocumentProfileInfo.DestinationSettings.m_NetworkFolder = nf;
                    BackgroudShow = Visibility.Collapsed;
                    ShowNetworkForlderSetting = Visibility.Collapsed;
                    // subViewNum is reset to 0 on both OK and Cancel of this dialog, as in the
                    // SharePoint OK path.
                    subViewNum = 0;

                    UpdateToolSaveButtonEnable();
                });
                return _Command;
            }
        }

        /// <summary>
        /// NetworkFolderSetting Cancel button command
        /// </summary>
        public ICommand CloseNetworkForlderSettingDialog
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {
                    // Cancel reloads the three edit values from the stored network folder settings
                    // through their properties, discarding any edits, then closes the dialog.
                    strNetworkID = m_UsingdocumentProfileInfo.DestinationSettings.m_NetworkFolder.m_strNetworkFolderID;
                    strNetworkPassword = m_UsingdocumentProfileInfo.DestinationSettings.m_NetworkFolder.m_strNetworkFolderPassword;
                    CheckNetworkWindowsAuth = m_UsingdocumentProfileInfo.DestinationSettings.m_NetworkFolder.m_bUseDefaultCred;

                    BackgroudShow = Visibility.Collapsed;
                    ShowNetworkForlderSetting = Visibility.Collapsed;
                    subViewNum = 0;

                    UpdateToolSaveButtonEnable();
                });
                return _Command;
            }
        }

        /// <summary>
        /// Obtain library button command
        /// </summary>
        public ICommand btnGetLibraryList
        {
            get
            {
                _Command = new RelayCommand(delegate(object param)
                {
                    GetLibraryList();
                });
                return _Command;
            }
        }
    }
}
