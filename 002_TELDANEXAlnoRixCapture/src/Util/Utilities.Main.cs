using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// The main window's menus, buttons and status bar; the profile list, temp folders, hot key
    /// and language texts; the checks of the release settings.
    /// </summary>
    public partial class Utilities
    {
        #region Main window

        /// <summary>
        /// Enables or disables the six menu items of the main window.
        /// </summary>
        public void SetMainWindowMenuStatus(bool bOverView, bool bAbout, bool bOnlineHelp,
            bool bConfigureProfile, bool bExitConfiguration, bool bLaunchAdminUtility)
        {
            try
            {
                MainWindowViewModel mainWindowViewModel = WorkSpaceInstance.Instance.getMainWindowInstance();
                if (mainWindowViewModel != null)
                {
                    mainWindowViewModel.OverViewIsEnable = bOverView;
                    mainWindowViewModel.AboutIsEnable = bAbout;
                    mainWindowViewModel.OnlineHelpIsEnable = bOnlineHelp;
                    mainWindowViewModel.ConfigureProfileIsEnable = bConfigureProfile;
                    mainWindowViewModel.ExitConfigurationIsEnable = bExitConfiguration;
                    mainWindowViewModel.LaunchAdminUtilityIsEnable = bLaunchAdminUtility;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetMainWindowMenuStatus.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Enables or disables the mode buttons of the main window. Scan mode is enabled only on a
        /// scan terminal.
        /// </summary>
        public void SetMainWindowButtonEnabled(bool bIsEnable)
        {
            try
            {
                if (App.mainWin != null)
                {
                    App.mainWin.ScanMode.IsEnabled = bIsEnable && IsScanTerminal();
                    App.mainWin.QCMode.IsEnabled = bIsEnable;
                    App.mainWin.IndexMode.IsEnabled = bIsEnable;
                    App.mainWin.BatchManagerMode.IsEnabled = bIsEnable;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetMainWindowButtonEnabled.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Shows the message of the running jobs in the status bar (empty: none is running).
        /// </summary>
        public void SetMainWindowStatusMessage(string strMessage)
        {
            try
            {
                if (App.mainWin != null)
                {
                    App.mainWin.Dispatcher.Invoke(new Action(() =>
                    {
                        App.mainWin.StatusJobRunningMessage.Text = strMessage;
                    }), DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetMainWindowStatusMessage.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Asks before the program ends while jobs still run.
        /// </summary>
        /// <returns>true: the program may end</returns>
        public bool CheckExitMessage()
        {
            if (GlobalVariablesModel.GetJobWorkingCount() == 0)
            {
                return true;
            }
            return PSCMessageBox(Strings.MsgExitWithWorkingJob, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        #endregion

        #region Profile list and folders

        /// <summary>
        /// Reads the profile list again: from the storage server when bFromServer is set and the
        /// program runs with one, else from the profile folder.
        /// </summary>
        public void UpdateDocumentProfileList(bool bFromServer)
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (bFromServer && GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    GlobalVariablesModel.settings.DocumentProfileList = StorageProfileFunc.Instance.GetDocumentProfileList(true);
                }
                else
                {
                    GlobalVariablesModel.settings.DocumentProfileList = PSCSettingsManager.Instance.LoadProfileList(GlobalVariablesModel.GetProfileFolder()).DocumentProfileList;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateDocumentProfileList.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Deletes what a temp folder holds; the folder itself stays, and so does the job backup
        /// folder (CommonFunc.DEFAULT_DIRECTORYNAME) that completed and suspended jobs are reviewed
        /// from. What cannot be deleted now is left for the next time.
        /// </summary>
        public void ClearTempFolder(string strFolderPath)
        {
            if (string.IsNullOrEmpty(strFolderPath) || !Directory.Exists(strFolderPath))
            {
                return;
            }
            foreach (string strDir in Directory.GetDirectories(strFolderPath))
            {
                if (Path.GetFileName(strDir) == CommonFunc.DEFAULT_DIRECTORYNAME)
                {
                    continue;
                }
                try
                {
                    Directory.Delete(strDir, true);
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to ClearTempFolder.Error:{0}", ex.Message));
                }
            }
            foreach (string strFile in Directory.GetFiles(strFolderPath))
            {
                try
                {
                    File.Delete(strFile);
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to ClearTempFolder.Error:{0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// The temp folder the release process saves the pages in before it uploads them.
        /// </summary>
        public string GetReleaseTempFolder()
        {
            return CommonFunc.GetTempDirectoryForUplaod(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings, "PSCRelease");
        }

        /// <summary>
        /// Checks, before a scan starts a batch, that the job share folder is there and has room.
        /// </summary>
        /// <param name="bCancel">true: the scan came from the command line that ends the program</param>
        /// <returns>true: the batch may start</returns>
        public bool CheckSimulateBatchStart(out bool bCancel)
        {
            bCancel = false;
            string strJobFolder = GlobalVariablesModel.GetJobShareFolder();
            if (string.IsNullOrEmpty(strJobFolder) || !Directory.Exists(strJobFolder))
            {
                PSCMessageBox(Strings.MsgNoShareFolderPath, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
            }
            else if (!WorkSpaceInstance.Instance.CheckDiskFreeSpace(strJobFolder))
            {
                PSCMessageBox(Strings.MsgReleaseFolderDiskFull, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
            }
            else
            {
                return true;
            }
            bCancel = GlobalVariablesModel.m_bCommandLineScan && GlobalVariablesModel.m_bCommandLineExit;
            return false;
        }

        /// <summary>
        /// Whether the edited profile differs from the saved one (or is already marked changed).
        /// </summary>
        public bool IsDocumentTypeModify(DocumentTypeBean readOnlyBean, DocumentTypeBean usingBean, bool bIsEnable)
        {
            return bIsEnable || !CommonFunc.DeepValueCompare(readOnlyBean, usingBean);
        }

        #endregion

        #region Hot key and languages

        /// <summary>
        /// The display text of a hot key (empty when none is set).
        /// </summary>
        public string HotKeyToString(string SetString)
        {
            try
            {
                return CommonFunc.HotKeyToShowString(SetString ?? string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to HotKeyToString.ErrorCode:{0}", ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// The OCR languages, in the order of their display names' list.
        /// </summary>
        public List<DocumentTypeBean.LANG_ID_TYPE> GetOCRLanguageValueList()
        {
            List<DocumentTypeBean.LANG_ID_TYPE> list = new List<DocumentTypeBean.LANG_ID_TYPE>();
            foreach (DocumentTypeBean.LANG_ID_TYPE lang in Enum.GetValues(typeof(DocumentTypeBean.LANG_ID_TYPE)))
            {
                if (lang != DocumentTypeBean.LANG_ID_TYPE.NONE)
                {
                    list.Add(lang);
                }
            }
            return list;
        }

        /// <summary>
        /// The display names of the OCR languages.
        /// </summary>
        public List<string> GetOCRLanguageList()
        {
            List<string> list = new List<string>();
            foreach (DocumentTypeBean.LANG_ID_TYPE lang in GetOCRLanguageValueList())
            {
                list.Add(GetLanguageString(lang));
            }
            return list;
        }

        /// <summary>
        /// The display names of the OCR languages, for a combo box.
        /// </summary>
        public List<string> GetOCRLanguageSource()
        {
            return GetOCRLanguageList();
        }

        /// <summary>
        /// The languages of a searchable PDF, in the order of their display names' list.
        /// </summary>
        public List<DocumentTypeBean.LANG_ID_TYPE> GetPDFSearchableLanguageValueList()
        {
            return GetOCRLanguageValueList();
        }

        /// <summary>
        /// The display names of the languages of a searchable PDF.
        /// </summary>
        public List<string> GetPdfSearchableLanguageList()
        {
            return GetOCRLanguageList();
        }

        /// <summary>
        /// The display name of a language.
        /// </summary>
        public static string GetLanguageString(DocumentTypeBean.LANG_ID_TYPE lang)
        {
            try
            {
                return new CultureInfo((int)lang).DisplayName;
            }
            catch (Exception)
            {
                return lang.ToString();
            }
        }

        /// <summary>
        /// The language of a display name (English when none has it).
        /// </summary>
        public static DocumentTypeBean.LANG_ID_TYPE GetLanguageID(string strLanguage)
        {
            foreach (DocumentTypeBean.LANG_ID_TYPE lang in Enum.GetValues(typeof(DocumentTypeBean.LANG_ID_TYPE)))
            {
                if (lang != DocumentTypeBean.LANG_ID_TYPE.NONE && GetLanguageString(lang) == strLanguage)
                {
                    return lang;
                }
            }
            return DocumentTypeBean.LANG_ID_TYPE.ENGLISH;
        }

        #endregion

        #region Release settings checks

        /// <summary>
        /// Checks the FTP connection settings; shows the message of the first fault.
        /// </summary>
        public bool CheckFtpSettings(Ftp ftp)
        {
            string errorCode = string.Empty;
            if (ftp == null || string.IsNullOrEmpty(ftp.m_strFtpHostName))
            {
                errorCode = "SX04001E";
            }
            else if (ftp.m_iFtpPortNumber <= 0 || ftp.m_iFtpPortNumber > 65535)
            {
                errorCode = "SX04002E";
            }
            else if (!ftp.m_bDoFtpAnonymous && string.IsNullOrEmpty(ftp.m_strFtpUserName))
            {
                errorCode = "SX04004E";
            }
            else if (ftp.m_bDoFtpAnonymous && string.IsNullOrEmpty(ftp.m_strEmailAddresses))
            {
                errorCode = "SX04005E";
            }
            else if (ftp.m_bDoFtpSetUpTimeOut && ftp.m_sFtpSessionTimeOut <= 0)
            {
                errorCode = "SX04007E";
            }
            else if (ftp.m_bDoFtpSetUpTimeOut && ftp.m_sFtpDataTransferTimeOut <= 0)
            {
                errorCode = "SX04008E";
            }

            if (errorCode.Length > 0)
            {
                ShowConfigErrorMessage(errorCode);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the SharePoint connection settings; shows the message of the first fault.
        /// </summary>
        public bool CheckSharePointSettings(SharePoint sps)
        {
            string errorCode = string.Empty;
            if (sps == null || string.IsNullOrEmpty(sps.m_strSharePointURL))
            {
                errorCode = "SX04011E";
            }
            else if (!sps.m_bUseDefaultCred && string.IsNullOrEmpty(sps.m_strSharePointID))
            {
                errorCode = "SX04012E";
            }
            else if (!sps.m_bUseDefaultCred && string.IsNullOrEmpty(sps.m_strSharePointPassword))
            {
                errorCode = "SX04013E";
            }

            if (errorCode.Length > 0)
            {
                ShowConfigErrorMessage(errorCode);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the logon of the network folder: without the Windows logon a user name is needed.
        /// </summary>
        public bool CheckNetworkFolderSettings(NetworkFolder nf)
        {
            if (nf == null || (!nf.m_bUseDefaultCred && string.IsNullOrEmpty(nf.m_strNetworkFolderID)))
            {
                ShowConfigErrorMessage("SX04004E");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the destination settings of a profile; shows the message of the first fault.
        /// </summary>
        public bool CheckDestinatoinSetting(DocumentTypeBean documentTypeBean)
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool blChkResult = true;
            try
            {
                Destination dest = documentTypeBean.DestinationSettings;
                DocumentTypeBean.LINKING_TYPE releaseTo = dest.m_ReleaseTo;

                // The connection of the destination
                if (releaseTo == DocumentTypeBean.LINKING_TYPE.FTP)
                {
                    blChkResult = CheckFtpSettings(dest.m_FtpSettings);
                }
                else if (releaseTo == DocumentTypeBean.LINKING_TYPE.SPS)
                {
                    blChkResult = CheckSharePointSettings(dest.m_SharePoint);
                }
                else if (releaseTo == DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION && string.IsNullOrEmpty(dest.m_strProgramPath))
                {
                    ShowConfigErrorMessage("SX04034E");
                    blChkResult = false;
                }

                // The folder and file name schemas of the outputs in use
                bool bAnyOutput = false;
                for (int i = 0; blChkResult && i < dest.m_FolderAndSchemaSettingList.Count; i++)
                {
                    FolderAndNameSchema schema = dest.m_FolderAndSchemaSettingList[i];
                    if (!schema.m_bUseOutputFolder)
                    {
                        continue;
                    }
                    bAnyOutput = true;
                    bool bNeedFolder = releaseTo != DocumentTypeBean.LINKING_TYPE.SPS && releaseTo != DocumentTypeBean.LINKING_TYPE.RELEASEAPI;
                    if ((bNeedFolder && string.IsNullOrEmpty(schema.m_strOutputFolder)) || string.IsNullOrEmpty(schema.m_strImageFileName))
                    {
                        ShowConfigErrorMessage("SX04049E");
                        blChkResult = false;
                    }
                    else if ((bNeedFolder && !CheckFolderPathIsEmpty(schema, documentTypeBean)) || !CheckFileNameIsEmpty(schema, documentTypeBean))
                    {
                        ShowConfigErrorMessage("SX04042E");
                        blChkResult = false;
                    }
                    else if (bNeedFolder && !CheckFolderFileNameNGCharRecter(releaseTo, schema.m_strOutputFolder, true, documentTypeBean))
                    {
                        ShowConfigErrorMessage("SX04018E_0", "/?*\":<>|");
                        blChkResult = false;
                    }
                    else if (!CheckFolderFileNameNGCharRecter(releaseTo, schema.m_strImageFileName, false, documentTypeBean))
                    {
                        ShowConfigErrorMessage("SX04018E_1", "/?*\":<>|");
                        blChkResult = false;
                    }
                    else if (bNeedFolder && releaseTo != DocumentTypeBean.LINKING_TYPE.FTP
                        && !CheckFolderStringNGPath(releaseTo, schema.m_strOutputFolder, documentTypeBean))
                    {
                        PSCMessageBox(Strings.MsgReleaseFolderCannotAccess, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        blChkResult = false;
                    }
                }

                if (blChkResult && !bAnyOutput)
                {
                    ShowConfigErrorMessage("SX04049E");
                    blChkResult = false;
                }
                else if (blChkResult && !CheckDisplayEditPageDuringAutoRelease(documentTypeBean))
                {
                    ShowConfigErrorMessage("SX04062E");
                    blChkResult = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckDestinatoinSetting.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
            return blChkResult;
        }

        #endregion
    }
}
