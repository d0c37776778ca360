/*
 * Backs the destination-settings screen. It validates SharePoint connection fields, loads library
 * and content-type lists through CRSModel, restores earlier combo selections, and exposes the
 * folder path and file name for each of the three output slots, indexed 0 to 2. Field placeholders
 * are stored with field IDs and shown with field names: getters convert IDs to names, and setters
 * convert names back to IDs before writing into m_UsingdocumentProfileInfo. The path and file-name
 * setters then rerun ConfigCheckFunc.CheckDestinationFolderPath for that slot's warning flag and
 * call UpdateToolSaveButtonEnable, which compares the working profile with
 * m_ReadOnlydocumentProfile. GetLibraryList has to copy credentials into CRSModel and connect
 * before GetContentsTypeList can fill content types, because the latter reads credentials and
 * libraries back from CRSModel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Model;
using SPLiberationLib;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ConfigDestinatoinSettingViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Checks the PDF and pdf a exist.
        /// </summary>
        /// <returns></returns>
        private Boolean CheckPdfAndPdfAExist()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // bHadPdf is set by a JPEG or TIFF slot and bHadPdfit by a PDF or PDF/A slot. Only
            // slots with m_bUseOutputFolder set are counted.
            bool bHadPdf = false;
            bool bHadPdfit = false;
            foreach (FolderAndNameSchema SchemaBean in m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList)
            {
                if (SchemaBean.m_bUseOutputFolder == true)
                {
                    if (SchemaBean.m_OutputFileType == DocumentTypeBean.FILE_FORMAT.PDF
                        || SchemaBean.m_OutputFileType == DocumentTypeBean.FILE_FORMAT.PDF_A)
                    {
                        bHadPdfit = true;
                    }
                    if (SchemaBean.m_OutputFileType == DocumentTypeBean.FILE_FORMAT.JPEG
                        || SchemaBean.m_OutputFileType == DocumentTypeBean.FILE_FORMAT.TIFF)
                    {
                        bHadPdf = true;
                    }
                }
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            // The result is true only when the enabled slots contain both groups. For example,
            // slot 0 PDF with slot 1 TIFF gives true, while two PDF slots give false because no
            // JPEG or TIFF slot was seen.
            if (bHadPdf)
                return bHadPdfit;
            else
                return false;
        }

        /// <summary>
        /// Gets the library list.
        /// </summary>
        public void GetLibraryList()
        {
            // Validates the connection fields, copies them into CRSModel, connects, and fills
            // _LibraryList for the library combo. Each validation failure shows an error box and
            // returns, leaving the current lists and selections untouched.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:StartEnd", MethodBase.GetCurrentMethod()));
            // The checks compare against the empty string exactly, so a URL made only of spaces
            // passes and goes on to the connection attempt.
            if (strURL.Equals(""))
            {
                Utilities.Instance.PSCMessageBox(Strings.MsgEmptySharePointUrl, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            }

            // ID and password are required only when Windows authentication is off. With it on,
            // empty values are passed through to CRSModel unchanged.
            if (strID.Equals("") && !CheckSharePointWindowsAuth)
            {
                Utilities.Instance.PSCMessageBox(Strings.MsgEmptySharePointID, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            }

            if (strPassword.Equals("") && !CheckSharePointWindowsAuth)
            {
                Utilities.Instance.PSCMessageBox(Strings.MsgEmptySharePointPass, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            }

            // These values must be copied before ConnectToSite, which takes them from CRSModel.
            // GetContentsTypeList later reads the credentials from CRSModel rather than from these
            // view model fields.
            CRSModel.strURL = strURL;
            CRSModel.strID = strID;
            CRSModel.strPassword = strPassword;
            CRSModel.bWindowsAuth = CheckSharePointWindowsAuth;

            // On a failed connection, both lists, both selected indexes, the stored library URL
            // and the stored content type are cleared, so no selection from an earlier site
            // survives. The two notifications make the combos rebind to the empty lists.
            if (!CRSModel.ConnectToSite())
            {
                Utilities.Instance.PSCMessageBox(Strings.MsgFailedToConnectSharePoint, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                _LibraryList = new List<string>();
                _ContentTypeList = new List<string>();
                iLibraryindex = -1;
                iContentsType = -1;
                m_strSharePointContentsType = "";
                m_strSharePointLibraryUrl = "";
                OnPropertyChanged("strLibraryList");
                OnPropertyChanged("strContentsTypeList");

                LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            }

            // For a URL containing the CMIS repositories endpoint, the model's own string list is
            // used as is. Otherwise the library names are built from the DocUrl of each
            // DocumentInfoPacket, in the model's order.
            if (strURL.Contains("_vti_bin/cmis/rest?getRepositories"))
            {
                _LibraryList = CRSModel._LibraryList;
            }
            else
            {
                _LibraryList = new List<string>();
                foreach (DocumentInfoPacket doclibrary in CRSModel.LibraryList)
                {
                    _LibraryList.Add(doclibrary.DocUrl);
                }
            }
            OnPropertyChanged("strLibraryList");
            // The new list is published first, then the selection is reset to -1. The user must
            // pick a library again before GetContentsTypeList will run a lookup.
            iLibraryindex = -1;
            UpdateToolSaveButtonEnable();

            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Gets the contents type list.
        /// </summary>
        public void GetContentsTypeList()
        {
            // Loads content types for the library held in m_strSharePointLibraryUrl, using the
            // credentials left in CRSModel, and republishes them with no selection.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            
            // No lookup runs when no library is selected, the model is not initialised, or the URL
            // is a CMIS endpoint. RebackLibValue may then restore the previous library. The
            // content-type list is emptied only in the no-selection and CMIS cases, not for an
            // uninitialised model.
            if ((iLibraryindex == -1) || !CRSModel.isInitialed() || m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories"))
            {
                RebackLibValue();
                if ((iLibraryindex == -1) || (m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories")))
                {
                    _ContentTypeList = new List<string>();
                    OnPropertyChanged("strContentsTypeList");
                    iContentsType = -1;
                }
                LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            }
            // Returns quietly when CRSModel has no URL, for instance before GetLibraryList has
            // copied the fields.
            if (string.IsNullOrEmpty(CRSModel.strURL))
            {
                LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            }
            // The lookup proceeds with Windows authentication, or with both ID and password
            // present. Any other combination returns without a message.
            if ((!string.IsNullOrEmpty(CRSModel.strID) && !string.IsNullOrEmpty(CRSModel.strPassword) && !CRSModel.bWindowsAuth)
                || (CRSModel.bWindowsAuth))
            {
                // iMarkLib becomes the index of the first library whose DocUrl contains the stored
                // URL. It is -1 when no URL is stored or the model has no libraries. If none
                // matches, the loop ends with iMarkLib equal to LibraryList.Count (3 for three
                // libraries), and that value is passed on.
                int iMarkLib = 0;
                if (!string.IsNullOrEmpty(m_strSharePointLibraryUrl))
                {
                    if (CRSModel.LibraryList != null && CRSModel.LibraryList.Count > 0)
                    {
                        iMarkLib = 0;
                        for (; iMarkLib < CRSModel.LibraryList.Count; iMarkLib++)
                        {
                            // The match is a substring test, so a stored URL found inside several
                            // library URLs picks the first one in list order.
                            if (CRSModel.LibraryList[iMarkLib].DocUrl.Contains(m_strSharePointLibraryUrl))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        iMarkLib = -1;
                    }
                }
                else
                {
                    iMarkLib = -1;
                }

                // bIsCancelTo, set by the cancel command, suppresses the error box on failure. In
                // both cases the existing content-type list is kept.
                if (!CRSModel.GetContentsTypeList(iMarkLib))
                {
                    if (!bIsCancelTo)
                        Utilities.Instance.PSCMessageBox(Strings.MsgFailedToConnectSharePoint, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);


                    LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
            }
            else
            {
                LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            }
            // The list is rebuilt from the Name of each ContentInfoPacket, and the selection is
            // reset to -1 so a stale index never points into the new list.
            _ContentTypeList = new List<string>();
            foreach (ContentInfoPacket contenttype in CRSModel.ContentsTypelist)
            {
                _ContentTypeList.Add(contenttype.Name);
            }
            OnPropertyChanged("strContentsTypeList");
            iContentsType = -1;
            UpdateToolSaveButtonEnable();

            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reback the Library value.
        /// </summary>
        private void RebackLibValue()
        {
            // Acts only while bMarkLibraryReback is set, and clears that flag first so one request
            // restores once. It puts the library combo back to strPrevLibraryUrl, or clears it.
            // Nothing changes when the view is missing or the combo has no selection.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (bMarkLibraryReback)
                {
                    bMarkLibraryReback = false;
                    // When no previous URL was recorded, the current selection is dropped and the
                    // stored library URL emptied.
                    if ((view != null) && (view.comboLibrary.SelectedItem != null) && string.IsNullOrEmpty(strPrevLibraryUrl))
                    {
                        m_strSharePointLibraryUrl = string.Empty;
                        view.comboLibrary.SelectedItem = null;
                    }
                    else if ((view != null) && (view.comboLibrary.SelectedItem != null) && !string.IsNullOrEmpty(strPrevLibraryUrl))
                    {
                        bool bMarkSucess = false;
                        foreach (string docURl in strLibraryList)
                        {
                            if (docURl == strPrevLibraryUrl)
                            {
                                bMarkSucess = true;
                                // The combo is assigned only when its current item differs from
                                // the previous URL. When the URL is found but already selected,
                                // bMarkSucess is still true, so the clearing step below is
                                // skipped.
                                if (view.comboLibrary.SelectedItem.ToString() != strPrevLibraryUrl)
                                {
                                    m_strSharePointLibraryUrl = strPrevLibraryUrl;
                                    view.comboLibrary.SelectedItem = strPrevLibraryUrl;
                                    break;
                                }
                            }
                        }
                        // If the previous URL is not among the current libraries, the selection
                        // and the stored library URL are both cleared.
                        if (!bMarkSucess)
                        {
                            m_strSharePointLibraryUrl = string.Empty;
                            view.comboLibrary.SelectedItem = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is only logged, so the caller continues as if the restore had
                // finished.
                LoggerPSC.Default.Error(string.Format("Failed to RebackLibValue.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Gets the column list.
        /// </summary>
        public void GetColumnList()
        {
            // Performs no lookup of its own. When bMarkContentTypeReback is set, it restores the
            // content-type combo to strPrevContentTye, or clears it when there is none, and
            // records the current library URL as strPrevLibraryUrl.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Strat", MethodBase.GetCurrentMethod()));
            if (bMarkContentTypeReback)
            {
                // With no previous content type, the combo and stored type are cleared and the
                // current library URL becomes the previous one.
                if ((view != null) && (view.comboContents.SelectedItem != null) && string.IsNullOrEmpty(strPrevContentTye))
                {
                    m_strSharePointContentsType = string.Empty;
                    strPrevLibraryUrl = m_strSharePointLibraryUrl;
                    view.comboContents.SelectedItem = null;

                }
                else if ((view != null) && (view.comboContents.SelectedItem != null) && !string.IsNullOrEmpty(strPrevContentTye))
                {
                    foreach (string strCntType in strContentsTypeList)
                    {
                        // Unlike the library restore, a previous content type that is missing from
                        // the list leaves the combo and stored type as they are.
                        if ((strCntType == strPrevContentTye) && (view.comboContents.SelectedItem.ToString() != strPrevContentTye))
                        {
                            m_strSharePointContentsType = strPrevContentTye;
                            strPrevLibraryUrl = m_strSharePointLibraryUrl;
                            view.comboContents.SelectedItem = strPrevContentTye;
                            break;
                        }
                    }
                }
                // Both restore flags are cleared together, so a pending library restore is dropped
                // once the content-type restore has run.
                bMarkContentTypeReback = false;
                bMarkLibraryReback = false;
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #region ICommand members

        /// <summary>
        /// Gets Close share point setting dialog.
        /// </summary>
        /// <value>The close custom setting dialog.</value>
        public ICommand CloseSharePointSettingDialog
        {
            get
            {
                // Each read of the property builds a new RelayCommand and stores it in _Command.
                // Running it discards the SharePoint dialog's edits: URL, ID, password and the
                // Windows-auth flag are reloaded from the saved profile into both the view model
                // and CRSModel.
                _Command = new RelayCommand(param =>
                {
                    if (newSPSFieldList != null)
                    {
                        newSPSFieldList.Clear();
                        newSPSFieldList = null;
                    }
                    // The typed URL is kept in strSharePointurl before strURL is overwritten with
                    // the saved profile URL.
                    strSharePointurl = strURL;
                    strURL = m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointURL;
                    CRSModel.strURL = strURL;
                    strID = m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointID;
                    CRSModel.strID = m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointID;
                    strPassword = m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointPassword;
                    CRSModel.strPassword = m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointPassword;
                    CheckSharePointWindowsAuth = m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_bUseDefaultCred;
                    CRSModel.bWindowsAuth = m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_bUseDefaultCred;
                    // Setting bIsCancelTo silences the connection error box in
                    // GetContentsTypeList.
                    bIsCancelTo = true;
                    // The library list is cut down to the saved library name, if any. Index 0 then
                    // selects that entry, and an empty saved name leaves an empty list with index
                    // -1. The content-type list below follows the same pattern.
                    _LibraryList.Clear();
                    if (!string.IsNullOrEmpty(m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointLibraryName))
                    {
                        _LibraryList.Add(m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointLibraryName);
                    }
                    OnPropertyChanged("strLibraryList");
                    // A recorded previous library URL takes precedence over the current one, and
                    // the result becomes the new previous value. The content type is handled the
                    // same way further down.
                    if (!string.IsNullOrEmpty(strPrevLibraryUrl))
                    {
                        m_strSharePointLibraryUrl = strPrevLibraryUrl;
                    }
                    if (!string.IsNullOrEmpty(m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strSharePointLibraryName))
                    {
                        iLibraryindex = 0;
                    }
                    else
                    {
                        iLibraryindex = -1;
                    }
                    strPrevLibraryUrl = m_strSharePointLibraryUrl;
                    _ContentTypeList = new List<string>();
                    if (!string.IsNullOrEmpty(m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strContentType))
                    {
                        _ContentTypeList.Add(m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strContentType);
                    }
                    OnPropertyChanged("strContentsTypeList");
                    if (!string.IsNullOrEmpty(strPrevContentTye))
                    {
                        m_strSharePointContentsType = strPrevContentTye;
                    }
                    if (!string.IsNullOrEmpty(m_UsingdocumentProfileInfo.DestinationSettings.m_SharePoint.m_strContentType))
                    {
                        iContentsType = 0;
                    }
                    else
                    {
                        iContentsType = -1;
                    }
                    strPrevContentTye = m_strSharePointContentsType;
                    // Collapsing the background and the SharePoint panel and setting subViewNum to
                    // 0 close the dialog. The save button is rechecked last so it reflects the
                    // reloaded values.
                    BackgroudShow = Visibility.Collapsed;
                    ShowSharePointSetting = Visibility.Collapsed;
                    subViewNum = 0;
                    UpdateToolSaveButtonEnable();
                });

                return _Command;
            }
        }

        #endregion
        #region [DestinationProperty]

        /// <summary>
        /// Visibility
        /// </summary>
        public Visibility ShowFtpFolderSettings
        {
            get
            {
                return this.showFtpFolderSettings;
            }
            set
            {
                // Like the other visibility setters here, this rechecks the save button before
                // notifying the view.
                this.showFtpFolderSettings = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ShowFtpFolderSettings");
            }
        }

        /// <summary>
        /// Visibility
        /// </summary>
        public Visibility ShowCounterSettings
        {
            get
            {
                return this.showCounterSettings;
            }
            set
            {
                this.showCounterSettings = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ShowCounterSettings");
            }
        }

        /// <summary>
        /// Visibility
        /// </summary>
        public Visibility ShowPdfJpegOption
        {
            get
            {
                return this.showPdfJpegOption;
            }
            set
            {
                this.showPdfJpegOption = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ShowPdfJpegOption");
            }
        }

        public Visibility SharpTwoVisbility
        {
            get
            {
                // Visible only when slot 1 has m_bUseOutputFolder set. The index assumes the list
                // holds at least two slots.
                var destinationSettings = this.m_UsingdocumentProfileInfo.DestinationSettings;
                bool isShow = destinationSettings.m_FolderAndSchemaSettingList[1].m_bUseOutputFolder;
                return isShow ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility SharpThreeVisbility
        {
            get
            {
                // Same rule for slot 2, assuming at least three slots.
                var destinationSettings = this.m_UsingdocumentProfileInfo.DestinationSettings;
                bool isShow = destinationSettings.m_FolderAndSchemaSettingList[2].m_bUseOutputFolder;
                return isShow ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets or sets the background show.
        /// </summary>
        /// <value>
        /// The background show.
        /// </value>
        public Visibility BackgroudShow
        {
            get
            {
                return backgroudShow;
            }
            set
            {
                backgroudShow = value;
                this.OnPropertyChanged("BackgroudShow");
            }
        }

        /// <summary>
        /// Gets or sets the show share point setting.
        /// </summary>
        /// <value>
        /// The show share point setting.
        /// </value>
        public Visibility ShowSharePointSetting
        {
            get
            {
                return this.showSharePointSetting;
            }
            set
            {
                this.showSharePointSetting = value;
                // Setting the visibility also moves keyboard focus to the URL box, so view must
                // already be assigned when this setter runs.
                view.textURL.Focus();
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ShowSharePointSetting");
            }
        }

        /// <summary>
        /// Gets or sets the show ftp setting.
        /// </summary>
        /// <value>
        /// The show ftp setting.
        /// </value>
        public Visibility ShowFtpSetting
        {
            get
            {
                return this.showFtpSetting;
            }
            set
            {
                this.showFtpSetting = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ShowFtpSetting");
            }
        }

        /// <summary>
        /// Gets or sets the show ext app setting.
        /// </summary>
        /// <value>
        /// The show ext app setting.
        /// </value>
        public Visibility ShowExtAppSetting
        {
            get
            {
                return this.showExtAppSetting;
            }
            set
            {
                this.showExtAppSetting = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ShowExtAppSetting");
            }
        }

        /// <summary>
        /// Gets or sets the show network forlder setting.
        /// </summary>
        /// <value>
        /// The show network forlder setting.
        /// </value>
        public Visibility ShowNetworkForlderSetting
        {
            get
            {
                return this.showNetworkForlderSetting;
            }
            set
            {
                this.showNetworkForlderSetting = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ShowNetworkForlderSetting");
            }
        }
        

        /// <summary>
        /// Gets or sets a value indicating whether [is one warning message show].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is one warning message show]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSharpOneWarningMessageShow
        {
            get
            {
                return this.m_isSharpOneWarningMessageShow;
            }
            set
            {
                // Set by the slot 0 path and file-name setters from the CheckDestinationFolderPath
                // result. The two flags below do the same for slots 1 and 2.
                this.m_isSharpOneWarningMessageShow = value;
                this.OnPropertyChanged("IsSharpOneWarningMessageShow");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is two warning message show].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is two warning message show]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSharpTwoWarningMessageShow
        {
            get
            {
                return this.m_isSharpTwoWarningMessageShow;
            }
            set
            {
                this.m_isSharpTwoWarningMessageShow = value;
                this.OnPropertyChanged("IsSharpTwoWarningMessageShow");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is three warning message show].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is three warning message show]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSharpThreeWarningMessageShow
        {
            get
            {
                return this.m_isSharpThreeWarningMessageShow;
            }
            set
            {
                this.m_isSharpThreeWarningMessageShow = value;
                this.OnPropertyChanged("IsSharpThreeWarningMessageShow");
            }
        }

        /// <summary>
        /// The value of ReleaseAPI_IsRequiresAccess_AllowFoldering
        /// </summary>
        public bool ReleaseAPI_IsRequiresAccess_AllowFoldering
        {
            get
            {
                Boolean flag = false;
                if (this.DestinationReleaseAPI && this.m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_bIsRequiresAccess)
                {
                    return flag;
                }
                return false;
            }
        }

        /// <summary>
        /// The value of SharpOneFolderPath
        /// </summary>
        public string SharpOneFolderPath
        {
            get
            {
                // Reads through GetSharpFoderPath, which converts stored field IDs to names for
                // display.
                return this.GetSharpFoderPath(DocumentTypeBean.SHARP_TYPE.SHARP1);
            }
            set
            {
                // Stores the value through SetSharpFoderPath and takes its check result as slot
                // 0's warning flag. The other path and file-name setters follow this pattern for
                // their own slot.
                this.IsSharpOneWarningMessageShow = this.SetSharpFoderPath(value, DocumentTypeBean.SHARP_TYPE.SHARP1);
                this.OnPropertyChanged("SharpOneFolderPath");
            }
        }

        /// <summary>
        /// The value of SharpTwoFolderPath
        /// </summary>
        public string SharpTwoFolderPath
        {
            get
            {
                return this.GetSharpFoderPath(DocumentTypeBean.SHARP_TYPE.SHARP2);
            }
            set
            {
                this.IsSharpTwoWarningMessageShow = this.SetSharpFoderPath(value, DocumentTypeBean.SHARP_TYPE.SHARP2);
                this.OnPropertyChanged("SharpTwoFolderPath");
            }
        }

        /// <summary>
        /// The value of SharpThreeFolderPath
        /// </summary>
        public string SharpThreeFolderPath
        {
            get
            {
                return this.GetSharpFoderPath(DocumentTypeBean.SHARP_TYPE.SHARP3);
            }
            set
            {
                this.IsSharpThreeWarningMessageShow = this.SetSharpFoderPath(value, DocumentTypeBean.SHARP_TYPE.SHARP3);
                this.OnPropertyChanged("SharpThreeFolderPath");
            }
        }

        /// <summary>
        /// The value of SharpOneFileName
        /// </summary>
        public string SharpOneFileName
        {
            get
            {
                return this.GetSharpFileName(DocumentTypeBean.SHARP_TYPE.SHARP1);
            }
            set
            {
                this.IsSharpOneWarningMessageShow = this.SetSharpFileName(value, DocumentTypeBean.SHARP_TYPE.SHARP1);
                this.OnPropertyChanged("SharpOneFileName");
            }
        }

        /// <summary>
        /// The value of SharpTwoFileName
        /// </summary>
        public string SharpTwoFileName
        {
            get
            {
                return this.GetSharpFileName(DocumentTypeBean.SHARP_TYPE.SHARP2);
            }
            set
            {
                this.IsSharpTwoWarningMessageShow = this.SetSharpFileName(value, DocumentTypeBean.SHARP_TYPE.SHARP2);
                this.OnPropertyChanged("SharpTwoFileName");
            }
        }

        /// <summary>
        /// The value of SharpThreeFileName
        /// </summary>
        public string SharpThreeFileName
        {
            get
            {
                return this.GetSharpFileName(DocumentTypeBean.SHARP_TYPE.SHARP3);
            }
            set
            {
                this.IsSharpThreeWarningMessageShow = this.SetSharpFileName(value, DocumentTypeBean.SHARP_TYPE.SHARP3);
                this.OnPropertyChanged("SharpThreeFileName");
            }
        }

        public Boolean IsBatchSeparatorValueShow
        {
            get
            {
                // Computed on every read from IsPSCProVersion; no stored value backs it.
                return GlobalVariablesModel.IsPSCProVersion();
            }
        }

        /// <summary>
        /// Gets the selected sharps folder path.
        /// </summary>
        /// <param name="sharpType">Type of the sharp.</param>
        /// <returns></returns>
        private string GetSharpFoderPath(DocumentTypeBean.SHARP_TYPE sharpType)
        {
            // The enum value is cast straight to the slot index in m_FolderAndSchemaSettingList.
            // Folder, network folder and the two Release API conditions show m_strOutputFolder,
            // and FTP shows m_strOutputShowFolderForFTP. Any other destination shows an empty
            // string.
            int index = (int)sharpType;
            string folderPathShow = string.Empty;
            FolderAndNameSchema folderAndNameSchema = this.m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[index];
            if (this.DestinationFolder
                || this.DestinationNetworkFolder
                || this.ReleaseAPI_IsRequiresAccess_AllowFoldering
                || (this.DestinationReleaseAPI && !this.m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_bIsRequiresAccess))
            {
                folderPathShow = this.FileNameIDTurnToName(folderAndNameSchema.m_strOutputFolder);
            }
            else if (this.DestinationFtp)
            {
                folderPathShow = this.FileNameIDTurnToName(folderAndNameSchema.m_strOutputShowFolderForFTP);
            }
            return folderPathShow;
        }

        /// <summary>
        /// Sets the selected sharps folder path.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="sharpType">Type of the sharp.</param>
        /// <returns></returns>
        private bool SetSharpFoderPath(string value, DocumentTypeBean.SHARP_TYPE sharpType)
        {
            int index = (int)sharpType;
            bool isSharpWarningMessageShow = false;
            bool isSave = false;
            FolderAndNameSchema folderAndNameSchema = this.m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[index];

            if (this.DestinationFolder
                || this.DestinationNetworkFolder
                || this.ReleaseAPI_IsRequiresAccess_AllowFoldering
                || (this.DestinationReleaseAPI && !this.m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_bIsRequiresAccess))
            {
                // Only spaces are trimmed from both ends, not tabs. Field names are turned back
                // into IDs, and the same ID form goes to m_strOutputFolder and to the display
                // copy.
                isSave = true;

                string idName = this.FileNameNameTurnToID(value.Trim(' '));
                folderAndNameSchema.m_strOutputFolder = idName;
                folderAndNameSchema.m_strOutputShowFolder = idName;
            }
            else if (this.DestinationFtp)
            {
                // For FTP, m_strOutputFolder and the FTP display copy are written, and
                // m_strOutputShowFolder is left unchanged.
                isSave = true;

                string idName = this.FileNameNameTurnToID(value.Trim(' '));
                folderAndNameSchema.m_strOutputFolder = idName;
                folderAndNameSchema.m_strOutputShowFolderForFTP = idName;
            }
            else if (this.DestinationSharePoint)
            {
                // SharePoint and application destinations store nothing, but they still rerun the
                // check so the warning flag is refreshed.
                isSave = true;
            }
            else if (this.DestinationApplication)
            {
                isSave = true;
            }

            // If no destination flag is set, the value is dropped and false is returned, which
            // hides that slot's warning through the calling property setter.
            if (isSave)
            {
                isSharpWarningMessageShow = ConfigCheckFunc.CheckDestinationFolderPath(this.m_UsingdocumentProfileInfo, index);
                this.UpdateToolSaveButtonEnable();
            }

            return isSharpWarningMessageShow;
        }

        /// <summary>
        /// Gets the selected sharps the filename.
        /// </summary>
        /// <param name="sharpType">Type of the sharp.</param>
        /// <returns></returns>
        private string GetSharpFileName(DocumentTypeBean.SHARP_TYPE sharpType)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int index = (int)sharpType;
            string strFileName = string.Empty;
            var Destination = this.m_UsingdocumentProfileInfo.DestinationSettings;
            // When the application destination uses a fixed name, an empty string is shown.
            // Otherwise the slot's stored name is shown with field IDs replaced by names.
            if (!(this.DestinationApplication && Destination.m_bUseFixedNameChecked))
            {
                strFileName = this.FileNameIDTurnToName(Destination.m_FolderAndSchemaSettingList[index].m_strImageFileName);
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return strFileName;
        }

        /// <summary>
        /// Sets the selected sharp the filename.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="sharpType">Type of the sharp.</param>
        /// <returns></returns>
        private bool SetSharpFileName(string value, DocumentTypeBean.SHARP_TYPE sharpType)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int index = (int)sharpType;
            bool isSharpWarningMessageShow = false;

            var Destination = this.m_UsingdocumentProfileInfo.DestinationSettings;
            // Under the same fixed-name condition the value is ignored and false is returned,
            // which clears the slot's warning flag through the calling setter.
            if (!(this.DestinationApplication && Destination.m_bUseFixedNameChecked))
            {
                string idName = this.FileNameNameTurnToID(value.Trim(' '));
                Destination.m_FolderAndSchemaSettingList[index].m_strImageFileName = idName;
                isSharpWarningMessageShow = ConfigCheckFunc.CheckDestinationFolderPath(this.m_UsingdocumentProfileInfo, index);
                this.UpdateToolSaveButtonEnable();
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return isSharpWarningMessageShow;
        }

        /// <summary>
        /// Checks all sharps warning message shows.
        /// </summary>
        public void CheckAllSharpWarningMessageShow()
        {
            // Rechecks slots 0, 1 and 2 in turn and sets each warning flag through its property,
            // so each raises its own change notification.
            this.IsSharpOneWarningMessageShow = ConfigCheckFunc.CheckDestinationFolderPath(this.m_UsingdocumentProfileInfo, 0);
            this.IsSharpTwoWarningMessageShow = ConfigCheckFunc.CheckDestinationFolderPath(this.m_UsingdocumentProfileInfo, 1);
            this.IsSharpThreeWarningMessageShow = ConfigCheckFunc.CheckDestinationFolderPath(this.m_UsingdocumentProfileInfo, 2);
        }

        /// <summary>
        /// Updates the tool save button enable.
        /// </summary>
        public void UpdateToolSaveButtonEnable()
        {
            // The button's current enabled state is passed with both profiles, and
            // IsDocumentTypeModify returns the new state. With no view attached, nothing happens.
            if (this.view != null)
            {
                this.view.ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(m_ReadOnlydocumentProfile, m_UsingdocumentProfileInfo, this.view.ToolButtonView.SaveButton.IsEnabled);
            }
        }

        /// <summary>
        /// Filenames the ID turn to name.
        /// </summary>
        /// <param name="strFileName">Name of the string file.</param>
        /// <returns></returns>
        private string FileNameIDTurnToName(string strFileName)
        {
            // Placeholders have the form <Field - X>. For each field, its ID form is replaced with
            // its name form; for example, <Field - 3> becomes <Field - Invoice> for a field with
            // ID 3 and name Invoice. Strings without the prefix are returned unchanged.
            if (strFileName.Contains(@"<Field - "))
            {
                foreach (Field field in this.m_UsingdocumentProfileInfo.FieldSettingsList)
                {
                    string strOldValue = @"<Field - " + field.m_strFieldID + @">";
                    string strNewValue = @"<Field - " + field.m_strFieldName + @">";
                    strFileName = strFileName.Replace(strOldValue, strNewValue);
                }
            }
            return strFileName;
        }

        /// <summary>
        /// Filenames the name turn to ID.
        /// </summary>
        /// <param name="strFileName">Name of the string file.</param>
        /// <returns></returns>
        private string FileNameNameTurnToID(string strFileName)
        {
            // Reverse of FileNameIDTurnToName, used before values are stored so the profile keeps
            // IDs. Each pass works on the previous pass's output in FieldSettingsList order, so a
            // name form that equals another field's ID form can be rewritten again by a later
            // pass.
            if (strFileName.Contains(@"<Field - "))
            {
                foreach (Field field in this.m_UsingdocumentProfileInfo.FieldSettingsList)
                {
                    string strOldValue = @"<Field - " + field.m_strFieldID + @">";
                    string strNewValue = @"<Field - " + field.m_strFieldName + @">";
                    strFileName = strFileName.Replace(strNewValue, strOldValue);
                }
            }
            return strFileName;
        }

        private string GetFolderOrFileName(string ContextName)
        {
            // Compares ContextName with the names of elements in the view and returns the display
            // value of the matching slot's folder path or file name. A name that matches none of
            // them returns an empty string.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string name = string.Empty;
            if (ContextName.Equals(this.view.SharpOneFolderContextMenu.Name))
            {
                name = this.SharpOneFolderPath;
            }
            else if (ContextName.Equals(this.view.SharpOneFileNameContextMenu.Name))
            {
                name = this.SharpOneFileName;
            }
            else if (ContextName.Equals(this.view.SharpTwoFolderContextMenu.Name))
            {
                name = this.SharpTwoFolderPath;
            }
            else if (ContextName.Equals(this.view.SharpTwoFileNameContextMenu.Name))
            {
                name = this.SharpTwoFileName;
            }
            else if (ContextName.Equals(this.view.SharpThreeFolderContextMenu.Name))
            {
                name = this.SharpThreeFolderPath;
            }
            else if (ContextName.Equals(this.view.SharpThreeFileNameButton.Name))
            {
                name = this.SharpThreeFileName;
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return name;
        }
        #endregion [ICommand members]
        
    }
}
