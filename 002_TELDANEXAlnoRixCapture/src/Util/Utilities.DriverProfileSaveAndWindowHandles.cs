/*
 * Gathers profile, page and window helpers for the partial Utilities class. Saving a driver
 * profile starts in CheckSaveDriverProfile. It calls SaveDriverProfile to confirm with the user
 * and write the profile, then SetSelectedDriverProfile to send the chosen name to the driver
 * channel and read back release settings. The page helpers read page records from ScanChannel by
 * index and compare StreamCount and SeparatorIndex between a page and the pages after it. The
 * window lookups enumerate top-level windows with EnumWindows; their callbacks write the found
 * handle into the processWnd table and the matched process id into PSCProWindowProcessId, which
 * the calling method then reads. The static helpers at the end turn stored profile values into
 * display strings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Data;
using System.Globalization;
using System.Text;
using System.Linq;

using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// The common module..
    /// </summary>
    public partial class Utilities {

        /// <summary>
        /// The Check Config is modified before doing other step 
        /// And if Config is modified,then giving user to decide save or not
        /// </summary> 
        /// <returns>Check Config whether modified is success</returns>
        public bool CheckSaveDriverProfile(ref DocumentTypeBean m_UsingdocumentProfileInfo, UsingforDocmentprofileSave usingforDocmentprofileInfo, ref bool bIsEditDriverProfile)
        {
            // Returns true without saving when the selected name fails the length check, or when
            // the profile is neither being edited nor the current-setting entry "000". Otherwise
            // the result is whatever SaveDriverProfile reports, so a user who answers No to the
            // save question gets false.
            bool bRes = true;
            // ignore 0:Current Setting. user still can save profile even if current setting. 
            int sepindex = m_UsingdocumentProfileInfo.m_strProfileSelected.IndexOf(":");
            // sepindex becomes the position just before the first colon. For example, "001 : Name"
            // has its colon at 4, giving 3. With no colon, or a colon at position 0, it falls back
            // to 3. The check below then needs the name to be longer than that, so a colon-less
            // name of three characters or fewer is skipped.
            if (sepindex >= 1)
            {
                --sepindex;
            }
            else
            {
                sepindex = 3;
            }
            if (!string.IsNullOrEmpty(m_UsingdocumentProfileInfo.m_strProfileSelected) && m_UsingdocumentProfileInfo.m_strProfileSelected.Length > sepindex)
            {
                // Only an edited profile or the current-setting entry is offered for saving; the
                // index taken from the name is compared with the three-character text "000".
                if ((bIsEditDriverProfile) || (CommonFunc.GetDriverProfileIndexFromName(m_UsingdocumentProfileInfo.m_strProfileSelected).Equals("000")))
                {
                    if (SaveDriverProfile(ref m_UsingdocumentProfileInfo, false ))
                    {
                        // The wizard caption and selection are refreshed only when the call did
                        // not come from the source view; otherwise the source view updates its own
                        // selection and default profile. If neither view matches, only the edit
                        // flag below is reset.
                        if (usingforDocmentprofileInfo.WizardView != null && !usingforDocmentprofileInfo.bIsSourceView)
                        {
                            // The caption is the scanner name without its port, a newline, then
                            // the converted profile name; m_strProfileSelected already holds the
                            // name the save just chose.
                            usingforDocmentprofileInfo.WizardView.VM.WizardSource = GetScannerNameWithoutPort(m_UsingdocumentProfileInfo.m_strScannerName) + "\n" + CommonFunc.ConvertDriverProfileName(m_UsingdocumentProfileInfo.m_strProfileSelected, true);
                            // Passing false for isStopMonitor and true for needGetReleaseInfo
                            // re-reads the release settings of the saved profile into
                            // m_UsingdocumentProfileInfo.
                            SetSelectedDriverProfile(ref m_UsingdocumentProfileInfo, m_UsingdocumentProfileInfo.m_strProfileSelected, false, true);
                            if (bIsEditDriverProfile)
                            {
                                // An edited profile also marks its release settings as changed,
                                // even if the read above did not.
                                m_UsingdocumentProfileInfo.m_bReleaseSettingInfoChange = true;
                            }
                        }
                        else if (usingforDocmentprofileInfo.SourceView != null && usingforDocmentprofileInfo.bIsSourceView)
                        {
                            usingforDocmentprofileInfo.SourceView.VM.SetSelectedDriverProfile(m_UsingdocumentProfileInfo.m_strProfileSelected, false, true);
                            usingforDocmentprofileInfo.SourceView.SetDefaultDriverProfile(true, false);
                        }
                   
                        // Clearing the caller's edit flag through ref means a later call for the
                        // same non-"000" profile returns true without prompting.
                        bIsEditDriverProfile = false;//save and change selected driver profile.
                        bRes = true;
                    }
                    else
                    {
                        // A declined question, a cancelled rename dialog or a failed overwrite all
                        // arrive here as false.
                        bRes = false;
                    }

                    // The TWAIN monitor is stopped whether the save succeeded, failed or was
                    // declined; a failure here is only logged and does not change the result.
                    try
                    {
                        IDocumentTypeBean channel_doctypebean = CommunicationTool.Instance.GetProc().GetDocumentTypeBeanChannel(true);
                        channel_doctypebean.StopTwainMonitor();
                    }
                    catch (Exception ex)
                    {

                        LoggerPSC.Default.Error(String.Format("Failed to CheckSaveDriverProfile.ErrorCode:{0}", ex.Message));
                    }
                }
            }
            return bRes;
            }
        /// <summary>
        /// The other drivers selected
        /// </summary> 
        /// <returns>Selected driver profile</returns>
        public bool SetSelectedDriverProfile(ref DocumentTypeBean m_UsingdocumentProfileInfo, string SelectedDriverName, bool isStopMonitor, bool needGetReleaseInfo)
        {
            // Returns false only when a call on the driver channel throws. A release-info read
            // that reports false still returns true, after marking the bean as changed.
            LoggerPSC.Default.Debug(String.Format("Utilities.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                IDocumentTypeBean channel_doctypebean = CommunicationTool.Instance.GetProc().GetDocumentTypeBeanChannel(true);
                // For a TWAIN driver, any current-setting entry is sent as the fixed text "000 :
                // Current Setting", whatever label the caller passed, so every "000" name maps to
                // one driver setting name.
                if (Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.TWAIN
                && CommonFunc.GetDriverProfileIndexFromName(SelectedDriverName).Equals("000"))
                {
                    //use 000 for driver selected setting:current setting
                    //until user select current setting to do other action, then it can really became current setting.
                    channel_doctypebean.SetDriverSelectedSettingFile("000 : Current Setting");
                }
                else
                {
                    // Non-TWAIN drivers, and every profile other than "000", receive the caller's
                    // name unchanged.
                    channel_doctypebean.SetDriverSelectedSettingFile(SelectedDriverName);
                }

                // When the release settings are read, the ref parameter replaces the caller's bean
                // with the driver's copy.
                if (needGetReleaseInfo)
                {
                    // The read returns a nullable result; only an explicit false sets
                    // m_bReleaseSettingInfoChange, while true and null leave the flag as it was.
                    bool? bReleaseInfoResult = channel_doctypebean.GetReleaseSettingInfoFromDriver(ref m_UsingdocumentProfileInfo, isStopMonitor, true);
                    if (bReleaseInfoResult != null && !(bool)bReleaseInfoResult)
                    {
                        m_UsingdocumentProfileInfo.m_bReleaseSettingInfoChange = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The end marker is logged on both the failure and the success path so Start and
                // End stay paired in the debug log.
                LoggerPSC.Default.Error(String.Format("Failed to SetSelectedDriverProfile.Error:{0}", ex.Message));
                LoggerPSC.Default.Debug(String.Format("Utilities.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return false;
            }
            LoggerPSC.Default.Debug(String.Format("Utilities.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return true;
        }


        /// <summary>
        /// The Save KVS
        /// </summary> 
        /// <returns>Execute Save KVS success or not</returns>
        private bool SaveDriverProfile(ref DocumentTypeBean m_UsingdocumentProfileInfo ,bool isStopMonitor)
        {
            // Starts as false, so answering No to the question returns false with nothing written.
            bool bRes = false;

            IDocumentTypeBean channel_doctypebean = CommunicationTool.Instance.GetProc().GetDocumentTypeBeanChannel(true);
    
            // The question is shown before the scanner is checked, so a No never touches the
            // scanner.
            MessageBoxResult boxResult = Instance.PSCMessageBox(Properties.Strings.MsgSaveScannerDriverProfile, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
           
           
            if (boxResult == MessageBoxResult.Yes)
            {

                try
                {
                    // CheckOpenScanner runs inside the try, so if it throws, the user sees the
                    // failure message and false is returned.
                    channel_doctypebean.CheckOpenScanner(isStopMonitor);

                    // The current-setting entry has no profile file to overwrite, so it is saved
                    // under a new name chosen in the rename dialog; any other profile is
                    // overwritten in place.
                    if (CommonFunc.GetDriverProfileIndexFromName(m_UsingdocumentProfileInfo.m_strProfileSelected).Equals("000"))
                    {
                        // The dialog is owned by the main window and centred on it, so it opens
                        // above the application.
                        ConfigSourceforRenameDriverProfile CVProfile = new ConfigSourceforRenameDriverProfile(channel_doctypebean, m_UsingdocumentProfileInfo,isStopMonitor);
                        CVProfile.Owner = App.mainWin;
                        CVProfile.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                        bool? ret = false;
                        // ShowDialog returns null or false when the dialog is closed without
                        // confirming; bRes then stays false and the selected name is unchanged.
                        ret = CVProfile.ShowDialog();
                        if (ret != null && (bool)ret)
                        {
                            bRes = true;
                            // The dialog's name is converted before it is stored as the new
                            // selection; CheckSaveDriverProfile later applies the same conversion
                            // for the caption.
                            m_UsingdocumentProfileInfo.m_strProfileSelected = CommonFunc.ConvertDriverProfileName(CVProfile.StrDriverProfileName, true);
                        }
                    }
                    else
                    {
                        string strOutFileName = string.Empty;

                        // DoOverWriteDriverProfile fills strOutFileName, which replaces the
                        // selected name only when the overwrite succeeds.
                        bRes = DoOverWriteDriverProfile(channel_doctypebean, m_UsingdocumentProfileInfo, ref strOutFileName, isStopMonitor);
                        if (bRes == true)
                        {
                            m_UsingdocumentProfileInfo.m_strProfileSelected = strOutFileName;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception after the Yes answer shows an error box, is logged and returns
                    // false.
                    Instance.PSCMessageBox(Properties.Strings.MsgFailedInSaveDriverProfile, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);

                    LoggerPSC.Default.Error(string.Format("Failed to SaveDriverProfile.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
            return bRes;
        
        }

        
    

        /// <summary>
        /// Get document Profile image index
        /// </summary>
        /// <returns>Index of Profile image</returns>
        public int GetDocumentProfileImageIndex(ConfigImage fieldImage)
        {
            // -1 is returned only when there are no pages or the page count cannot be read.
            int iIndex = -1; 
            try
            {
                
                int pageCount = ScanChannel.GetPageCount();
                for (int i = 0; i < pageCount; i++)
                {
                    // Only the file-name part of each page's temp path is compared with
                    // m_strPageFileName, and the first match wins. For example, temp files p0.tif
                    // and p1.tif with m_strPageFileName "p1.tif" return 1.
                    if (fieldImage.m_strPageFileName == Path.GetFileName(ScanChannel.GetPageInfo(i).TempFilePath))
                    {
                        iIndex = i;
                        return iIndex;//return the matched index
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception in the search is logged and falls through to the fallback below
                // rather than returning.
                LoggerPSC.Default.Error(string.Format("Failed to GetDocumentProfileImageIndex.Error:{0}", ex.Message));
            }

            //if Name not matched, get the count and match the index directly
            try
            {
                // With no match, any page count above zero yields index 0, so an unmatched image
                // maps to the first page; zero pages keeps -1.
                if (ScanChannel.GetPageCount() > 0)
                {
                    iIndex = 0;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetDocumentProfileImageIndex-GetPageCount.Error:{0}", ex.Message));
            }
            
            return iIndex;
        }

        /// <summary>
        /// exist PorfileConfigJob
        /// </summary>
        public bool ExistsPorfileConfigJob(string profileFileName)
        {
            // True only when the ConfigJob XML exists and the BackupData.xml of the backup it
            // names is also present; any exception gives false.
            bool isExist=false;

            try
            {
                // The profile folder is named after the file name without its extension; for
                // example, "Invoice.xml" maps to the subfolder "Invoice" of the profile folder. An
                // empty result returns false before any file access.
                string oldDocTypeName = Path.GetFileNameWithoutExtension(profileFileName);
                if (string.IsNullOrEmpty(oldDocTypeName))
                {
                    return false;
                }
                
                string profilesFolder =GlobalVariablesModel.GetProfileFolder();
                string oldProfilePath =Path.Combine(profilesFolder ,oldDocTypeName);
                
                string configJobPath = SuspendJobBeanManager.Instance.GetJobXMLPath(oldProfilePath, "ConfigJob");
                if (File.Exists(configJobPath))
                {
                    // The loaded job supplies m_BackupNo, which selects the backup temp folder
                    // that must hold BackupData.xml.
                    SuspendJobBean configJobInfo = SuspendJobBeanManager.Instance.LoadJobBean(configJobPath);
                    string strSuspendXMLPath = Path.Combine(SuspendJobBeanManager.Instance.GetJobBackupTempFolderPath(oldProfilePath, configJobInfo.m_BackupNo), "BackupData.xml");
                    if (File.Exists(strSuspendXMLPath))
                    {
                        isExist = true;
                    }
                }
            }
            catch (Exception ex)
            {
                isExist = false;
            }
            return isExist;
        }

        /// <summary>
        /// delete PorfileConfigJob
        /// </summary>
        public bool DeleteProfileConfigJob(string profileFileName)
        {
            // Returns true when no exception occurs, including when neither folder exists. On a
            // failure, part of the content may already be deleted and false is returned.
            bool bres = false;

            try
            {
                    // The profile subfolder is derived the same way as in ExistsPorfileConfigJob.
                    string oldDocTypeName = Path.GetFileNameWithoutExtension(profileFileName);
                    
                    string profilesFolder =GlobalVariablesModel.GetProfileFolder();
                    string oldProfilePath =Path.Combine(profilesFolder ,oldDocTypeName);

                    //delete Configjob Folder
                    string strConfigJobPath = Path.Combine(oldProfilePath, "ConfigJob");

                    //delete Temp Folder
                    string strConfigJobTempPath = Path.Combine(oldProfilePath, "Temp");
                    // Both folders are deleted with their contents, ConfigJob first; if that
                    // deletion throws, the Temp folder is left in place.
                    if (Directory.Exists(strConfigJobPath))
                    {
                        Directory.Delete(strConfigJobPath, true);
                    }

                    if (Directory.Exists(strConfigJobTempPath))
                    {
                        Directory.Delete(strConfigJobTempPath, true);
                    }
                    bres = true;
                }
            catch (Exception ex)
            {
                bres = false;
            }
            return bres;

        }

        /// <summary>
        /// delete the using fields info while the field was deleted from the settings of image filed list
        /// </summary>
        public void DeleteUsingForField(ref DocumentTypeBean UsingdocumentProfileInfo, string strFieldID)
        {
            // Edits the bean in place; an exception part-way is logged and leaves the changes made
            // so far.
            try
            {
                #region delete separator-field related settings
                // The outer test skips the work only when both IDs are empty. Each ID is then
                // cleared separately, so a separator can lose its barcode field while keeping its
                // OCR field.
                if (UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId != string.Empty
                    || UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId != string.Empty)
                {
                    if (UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId == strFieldID)
                    {
                        UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId = "";
                    }
                    if (UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId == strFieldID)
                    {
                        UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId = "";
                    }
                }
                #endregion

                #region delete batch splicing settings
                // The batch separator follows the same rule as the document separator above.
                if (UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId != string.Empty
                    || UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId != string.Empty)
                {
                    if (UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId == strFieldID)
                    {
                        UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId = "";
                    }
                    if (UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId == strFieldID)
                    {
                        UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId = "";
                    }
                }
                #endregion

                #region delete field-replaced character string in folder and filename settings
                // Field references in naming schemas are the token "<Field - id>". With ID "3",
                // "<Field - 3>_scan" becomes "_scan". Every occurrence is removed and the rest of
                // the text is kept.
                string strCompareFieldID = "<Field - " + strFieldID + ">";
                foreach (FolderAndNameSchema folderAndNameScrhema in UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList)
                {

                    // Only entries with m_bUseOutputFolder set are cleaned; other entries keep the
                    // token in their file name and both folder strings.
                    if (folderAndNameScrhema.m_bUseOutputFolder)
                    {
                        if (folderAndNameScrhema.m_strImageFileName.Contains(strCompareFieldID))
                        {
                            folderAndNameScrhema.m_strImageFileName = folderAndNameScrhema.m_strImageFileName.Replace(strCompareFieldID, "");

                        }

                        if (folderAndNameScrhema.m_strOutputShowFolder.Contains(strCompareFieldID))
                        {
                            folderAndNameScrhema.m_strOutputShowFolder = folderAndNameScrhema.m_strOutputShowFolder.Replace(strCompareFieldID, "");

                        }
                        if (folderAndNameScrhema.m_strOutputFolder.Contains(strCompareFieldID))
                        {
                            folderAndNameScrhema.m_strOutputFolder = folderAndNameScrhema.m_strOutputFolder.Replace(strCompareFieldID, "");

                        }

                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DeleteUsingForField.ErrorCode:{0}", ex.Message));
            }
        }
    /// <summary>
    /// Get the window handle of current process.
    /// </summary>
    /// <returns>The window handle</returns>
        public IntPtr GetCurrentWindowHandle()
        {
            // The table is created on first use and emptied on every call, so a handle found by an
            // earlier call is never returned.
            if (processWnd == null)
            {
                processWnd = new Hashtable();
            }
            processWnd.Clear();

            IntPtr wnd = IntPtr.Zero;
            // The current process id is passed through EnumWindows as lParam, so the callback can
            // match windows against it.
            uint processID = (uint)Process.GetCurrentProcess().Id;
            object lastActiveWnd = processWnd[processID];
            
            // EnumWindows returns false when the callback stops it, and the callback sets the last
            // error to 0 just before stopping. A false result with error 0 therefore means a
            // window was found and stored under this process id; any other outcome returns
            // IntPtr.Zero.
            bool result = EnumWindows(new Utilities.WNDENUMPROC(EnumWindowsCurrent), processID);
            if (!result && Marshal.GetLastWin32Error() == 0)
            {
                lastActiveWnd = processWnd[processID];
                if (lastActiveWnd != null)
                {
                    wnd = (IntPtr)lastActiveWnd;
                }
            }
            
            return wnd;
        }

        /// <summary>
        /// Get the AlnoRixCapture Pro window handle.
        /// </summary>
        /// <returns>The window handle</returns>
        public IntPtr GetPSCProWindowHandle()
        {
            // Looks for the window in other processes only; the own process id is passed so the
            // callbacks can skip its windows.
            if (processWnd == null)
            {
                processWnd = new Hashtable();
            }
            processWnd.Clear();

            IntPtr wnd = IntPtr.Zero;

            uint processID = (uint)Process.GetCurrentProcess().Id;
            object lastActiveWnd = processWnd[processID];

            // The first pass matches on GetWinTitleInfo. Only if it finishes without a match
            // (true) does a second pass look for the basic main-window title. A match in either
            // pass ends that pass with false.
            bool result = EnumWindows(new Utilities.WNDENUMPROC(EnumWindowsProc), processID);
            if (result)
            {
                result = EnumWindows(new Utilities.WNDENUMPROC(EnumPSCWindowsProc), processID);
            }
            // The handle is read from the table under PSCProWindowProcessId, the id the matching
            // callback recorded. That field is not cleared in this method, so it keeps the id set
            // by the most recent match of any callback.
            if (!result && Marshal.GetLastWin32Error() == 0 && PSCProWindowProcessId != 0)
            {
                lastActiveWnd = processWnd[PSCProWindowProcessId];
                if (lastActiveWnd != null)
                {
                    wnd = (IntPtr)lastActiveWnd;
                }
            }
            return wnd;
        }

        /// <summary>
        /// Get the window handle of current process.
        /// </summary>
        /// <param name="hwnd">The handle of current window.</param>
        /// <param name="lParam">The current process id.</param>
        /// <returns>Is there any window handle to query</returns>
        private bool EnumWindowsCurrent(IntPtr hwnd, uint lParam)
        {
            // Skips child windows and windows of other processes. For the process given in lParam,
            // it matches when the whole title contains GetWinTitleInfo.
            uint procId = 0;
            string winTitle = TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.GetWinTitleInfo();
            if (GetParent(hwnd) == IntPtr.Zero)
            {
                GetWindowThreadProcessId(hwnd, ref procId);

                if (procId == lParam)
                {
                    StringBuilder title = new StringBuilder(512);
                    // The title is read into a 512-character buffer, so at most 511 characters of
                    // a longer title are compared.
                    GetWindowText(hwnd, title, title.Capacity);
                    string titleText = title.ToString();

                        if (titleText.Contains(winTitle))
                        {
                            // Stores the id and handle for the caller, sets the last error to 0 so
                            // the caller can tell this stop from a failure, and returns false to
                            // end the enumeration.
                            PSCProWindowProcessId = procId;
                            processWnd[procId] = hwnd;
                            SetLastError(0);
                            return false;
                        }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Get the AlnoRixCapture Pro window handle.
        /// </summary>
        private bool EnumWindowsProc(IntPtr hwnd, uint lParam)
        {
            // Matches a top-level window of another process whose title, from its last dash on,
            // contains GetWinTitleInfo and whose process has exactly the process name checked
            // below.
            try
            {
                
                uint procId = 0;
                string winTitle = TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.GetWinTitleInfo();
                if (GetParent(hwnd) == IntPtr.Zero)
                {
                    GetWindowThreadProcessId(hwnd, ref procId);

                    if (procId != lParam)
                    {
                        StringBuilder title = new StringBuilder(512);
                        GetWindowText(hwnd, title, title.Capacity);
                        string titleText = title.ToString();
                        // Only the part from the last dash onward is compared; for example, "Scan1
                        // - Main" becomes "- Main", so any text before the last dash is ignored.
                        if (titleText.Contains("-"))
                        {
                            titleText = titleText.Substring(titleText.LastIndexOf("-"));
                        }
                        string processName = string.Empty;
                        // GetProcessById throws when the process is no longer running; the catch
                        // then logs and returns false, which ends the enumeration without setting
                        // the last error to 0.
                        Process Ss = Process.GetProcessById((int)procId);
                        if (Ss != null)
                        {
                            processName = Ss.ProcessName;
                        }

                        if (titleText.Contains(winTitle) && processName.Equals("TELDANEX.AlnoRix.Capture"))
                        {
                            PSCProWindowProcessId = procId;
                            processWnd[procId] = hwnd;
                            SetLastError(0);
                            return false;
                        }
                    }
                }
                  
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to EnumWindowsProc.Error:{0}", ex.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the AlnoRixCapture Pro window handle.
        /// </summary>
        private bool EnumPSCWindowsProc(IntPtr hwnd, uint lParam)
        {
            // Applies the same test as EnumWindowsProc, but against MainWindowTitleBasic, and it
            // rejects a title that also contains MainWindowTitleLite.
            try
            {

                uint procId = 0;
                string winTitle = Properties.Strings.MainWindowTitleBasic;
                if (GetParent(hwnd) == IntPtr.Zero)
                {
                    GetWindowThreadProcessId(hwnd, ref procId);

                    if (procId != lParam)
                    {
                        StringBuilder title = new StringBuilder(512);
                        GetWindowText(hwnd, title, title.Capacity);
                        string titleText = title.ToString();
                        if (titleText.Contains("-"))
                        {
                            titleText = titleText.Substring(titleText.LastIndexOf("-"));
                        }
                        string processName = string.Empty;
                        Process Ss = Process.GetProcessById((int)procId);
                        if (Ss != null)
                        {
                            processName = Ss.ProcessName;
                        }

                        // The Lite exclusion matters because a title containing both strings would
                        // otherwise pass the basic-title test.
                        if (titleText.Contains(winTitle) && !titleText.Contains(Properties.Strings.MainWindowTitleLite) && processName.Equals("TELDANEX.AlnoRix.Capture"))
                        {
                            PSCProWindowProcessId = procId;
                            processWnd[procId] = hwnd;
                            SetLastError(0);
                            return false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to EnumWindowsProc.Error:{0}", ex.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the bool string from the (bool?) data .
        /// </summary>
        /// <param name="b">The bool? data</param>
        /// <returns>The bool string</returns>
        public static string GetBoolExShowString(bool? b)
        {
            // A null value is shown the same way as false.
            if (!b.HasValue)
            {
                return GetBoolShowString(false);
            }
            else
            {
                return GetBoolShowString((bool)b);
            }
            
        }

        /// <summary>
        /// Get the bool string from the bool data .
        /// </summary>
        /// <param name="b">The bool data</param>
        /// <returns>The bool string</returns>
        public static string GetBoolShowString(bool b)
        {
            // False maps to StrConfigOnlyNone and true to StrConfigYes.
            if (!b)
            {
                return Properties.Strings.StrConfigOnlyNone;
            }
            else
            {
                return Properties.Strings.StrConfigYes;
            }
        }

        /// <summary>
        /// Get the display string for the SPS Decimal
        /// </summary>
        /// <param name="str">The value in profile setting file</param>
        /// <returns>The display string</returns>
        public static string GetSPSDecimalShowString(string str)
        {
            // A null or empty value shows the automatic-decimal label; any other value is shown
            // unchanged.
            if (string.IsNullOrEmpty(str))
            {
                return Properties.Strings.LabelSPSAutoDecimal;
            }
            else
            {
                 return str;
               
            }
        }

        /// <summary>
        /// Get the display string for the SPS Date Format
        /// </summary>
        /// <param name="str">The value in profile setting file</param>
        /// <returns>The display string</returns>
        public static string GetSPSDateFormatShowString(string str)
        {
            // Only the exact, case-sensitive value "DateTime" shows the with-time label; null,
            // empty or any other value shows the without-time label.
            if (str == "DateTime")
            {
                return Properties.Strings.LabelSPSDateFormatWithTime;
            }
            else
            {
                return Properties.Strings.LabelSPSDateFormatWithoutTime;
            }
        }

        /// <summary>
        /// Get the display string for the SPS Date Display Format
        /// </summary>
        /// <param name="str">The value in profile setting file</param>
        /// <returns>The display string</returns>
        public static string GetSPSDateDisplayFormatShowString(string str)
        {
            // Only the exact value "Relative" shows the friendly label; every other value, null
            // included, shows the standard one.
            if (str == "Relative")
            {
                return Properties.Strings.LabelDateDsipFormatFriendly;
            }
            else
            {
                return Properties.Strings.LabelDateDsipFormatStandard;
            }
        }

        /// <summary>
        /// Get the display string for the SPS Currency Format
        /// </summary>
        /// <param name="lcid">The lcid data in profile setting file</param>
        /// <returns>The display string</returns>
        public static string GetCurrencyFormatShowString(int lcid)
        {
            // The CultureInfo constructor throws for an lcid that is not a known culture, and any
            // exception yields an empty string.
            try
            {
                return new CurrencyCultureInfo(new CultureInfo(lcid)).ToString();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// To substring for different character dependent on the length per string. 
        /// </summary>
        /// <param name="s">The string.</param>
        /// <param name="length">Dependent on the length.</param>
        /// <param name="isOverLength">is dependent on the length.</param>
        /// <returns>The special comparison string.</returns>
        public static String Substring(String s, Int32 length, out Boolean isOverLength)
        {
            // Display width is measured from the UTF-16 little-endian bytes. Each character counts
            // 1 for its low byte and 1 more if its high byte is non-zero, so characters up to
            // U+00FF count 1 and all others count 2. For example, "abΩ" has bytes 61 00 62 00 A9
            // 03 and width 4.
            isOverLength = false;

            // Encode.
            byte[] allChar = Encoding.Unicode.GetBytes(s);

            String rtn = string.Empty;
            // This compares the display length counted as above, so isOverLength is true only
            // when the whole string does not fit within length.
            if (allChar.Where((b, idx) => idx % 2 == 0 || b > 0).Count() <= length)
            {
                isOverLength = false;
                rtn = s;
            }
            else
            {
                // Walks the bytes, adding width, until the width reaches length; i then points
                // just past the last byte examined.
                int len = 0;
                int i = 0;
                for (; i < allChar.GetLength(0) && len < length; ++i)
                {
                    if (i % 2 == 0)
                    {
                        ++len;
                    }
                    else
                    {
                        if (allChar[i] > 0)
                        {
                            ++len;
                        }
                    }
                }

                // An odd i means the loop stopped right after a character's low byte. If that
                // character's high byte is non-zero it would count 2, so i steps back and the
                // character is dropped; otherwise i steps forward to keep it whole. For example,
                // "abΩ" with length 3 stops at i 5 (byte 03), steps back to 4 and returns "ab".
                if (i % 2 == 1)
                {
                    if (allChar[i] > 0)
                    {
                        --i;
                    }
                    else
                    {
                        ++i;
                    }
                }

                isOverLength = true;
                rtn = Encoding.Unicode.GetString(allChar, 0, i);
            }

            return rtn;
        }

        /// <summary>
        /// Judge the last page for stream 
        /// </summary>
        /// <returns>whether the last page for stream</returns>
        public bool IsStreamLstPage(int pageIndex)
        {
            // A page is the last of its stream when no later page has the same StreamCount. With
            // StreamCount values 1, 2, 1, page 0 is not last and page 2 is. A null page info
            // returns true, and an exception returns false.
            LoggerPSC.Default.Debug(String.Format("Utilities.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            bool isLst = true;
            try
            {
                int count = ScanChannel.GetPageCount();
                PageInfo pageInfo = ScanChannel.GetPageInfo(pageIndex);//avoid getting null
                if (pageInfo != null)
                {
                    for (int i = pageIndex + 1; i < count; i++)
                    {
                        PageInfo infoTmp = ScanChannel.GetPageInfo(i);
                        if (infoTmp.StreamCount == pageInfo.StreamCount)
                        {
                            isLst = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isLst = false;
                LoggerPSC.Default.Error(String.Format("Failed to IsStreamLstPage.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("Utilities.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return isLst;
        }

        /// <summary>
        /// Judge the last separator for stream 
        /// </summary>
        /// <returns>whether the last separator for stream</returns>
        public bool IsSeparatorLstPage(int pageIndex)
        {
            // A later page makes this page "not last" only when both its StreamCount and its
            // SeparatorIndex match. A null page info returns true, and an exception returns false.
            LoggerPSC.Default.Debug(String.Format("Utilities.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            bool isLst = true;
            try
            {
                int count = ScanChannel.GetPageCount();
                PageInfo pageInfo = ScanChannel.GetPageInfo(pageIndex);//avoid getting null
                if (pageInfo != null)
                {
                    for (int i = pageIndex + 1; i < count; i++)
                    {
                        PageInfo infoTmp = ScanChannel.GetPageInfo(i);
                        if (infoTmp.StreamCount == pageInfo.StreamCount
                            && infoTmp.SeparatorIndex == pageInfo.SeparatorIndex)
                        {
                            isLst = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isLst = false;
                LoggerPSC.Default.Error(String.Format("Failed to IsSeparatorLstPage.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("Utilities.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return isLst;
        }

        /// <summary>
        /// Get the fields whose values need checking
        /// </summary>
        /// <returns>The fields that need checking</returns>
        public List<Field> GetNeedCheckFieldList(Field[] fieldLst, Field[] fieldSettings)
        {
            // Copies each setting's SPSColumnInfo onto the field with the same m_strFieldID,
            // changing the passed fieldLst items themselves; a field without a matching setting
            // keeps its own SPSColumnInfo.
            List<Field> needCheckFieldList = new List<Field>();
            try
            {
                foreach (Field fieldItem in fieldLst)
                {
                    foreach (Field fieldSttingItem in fieldSettings)
                    {
                        if (fieldItem.m_strFieldID == fieldSttingItem.m_strFieldID)
                        {
                            fieldItem.SPSColumnInfo = fieldSttingItem.SPSColumnInfo;
                            break;
                        }
                    }
                }

                // A field is kept when any of its input rules is on, or its column type is
                // date-time, bool, number or currency; on any exception an empty list is returned
                // instead.
                needCheckFieldList = fieldLst.Where(s => s.m_bRequire
                    || s.m_bUseLength
                    || s.m_bUseNumericValue
                    || s.m_bUseCharacterMask
                    || s.SPSColumnInfo.ColumnType == SPSColType.DATETIME
                    || s.SPSColumnInfo.ColumnType == SPSColType.BOOL
                    || s.SPSColumnInfo.ColumnType == SPSColType.NUMBER
                    || s.SPSColumnInfo.ColumnType == SPSColType.CURRENCY).ToList();
            }
            catch (Exception ex)
            {
                needCheckFieldList = new List<Field>();
                LoggerPSC.Default.Error(String.Format("Failed to GetNeedCheckFieldList.Error:{0}", ex.Message));
            }

            return needCheckFieldList;
        }

        /// <summary>
        /// Gets the page stream counter.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="pageCount">The page count.</param>
        /// <returns></returns>
        public int GetPageStreamCounter(int pageIndex, int pageCount)
        {
            // Starts from the page's own StreamCount, and values of 3 or more are returned as they
            // are. Below 3, each following page adds 1 until a page with StreamCount 1 (not
            // counted) or 3 (counted, then stop). StreamCount values 1, 2, 2, 3, 1 from page 0
            // give 1 + 3 = 4. Exceptions from ScanChannel are not caught here.
            int counter = 0;
            PageInfo pageInfo = ScanChannel.GetPageInfo(pageIndex);
            counter = pageInfo.StreamCount;
            if (counter < 3)
            {
                for (int i = pageIndex + 1; i < pageCount; i++)
                {
                    pageInfo = ScanChannel.GetPageInfo(i);

                    if (pageInfo.StreamCount == 1)
                    {
                        break;
                    }
                    else
                    {
                            counter = counter + 1;
                    }

                    if (pageInfo.StreamCount == 3)
                    {
                        break;
                    }
                }
            }
            return counter;
        }
        /// <summary>
        /// GetThreadCultureInfo
        /// </summary>
        ///<returns>CultureInfo</returns>
        public static System.Globalization.CultureInfo GetThreadCultureInfo()
        {
            // Returns the culture of the calling thread at the moment of the call.
            return System.Globalization.CultureInfo.CurrentCulture;
        }
        /// <summary>
        /// Get MaxDocumentProfileNumber
        /// </summary>
        /// <returns>MaxDocumentProfileNumber</returns>
        public int GetMaxDocumentProfileNumber()
        {
            // #1 initialize 
            int iMaxDocumentProfileNumber = CommonFunc.MAX_DOCTYPE_NUM;

            // CommonFunc.MAX_DOCTYPE_NUM remains the result only when reading the limit throws.
            // Server mode takes the limit from StorageProfileFunc; otherwise it comes from the
            // loaded settings.
            try
            {
                // #3.1 Server mode
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    iMaxDocumentProfileNumber = TELDANEX.AlnoRix.Capture.Util.StorageProfileFunc.Instance.GetMaxDocumentProfileNumber();
                }
                else
                {
                    iMaxDocumentProfileNumber = GlobalVariablesModel.settings.m_iMaxDocumentProfileNumber;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetMaxDocumentProfileNumber.Error:{0}", ex.Message));
            }

            return iMaxDocumentProfileNumber;
        }

        /// <summary>
        /// GetGetDefaultFieldType
        /// </summary>
        /// <returns>FIELD_TYPE of DocumentTypeBean</returns>
        public static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE GetDefaultFieldType()
        {
            // Always OCR, whatever the profile or product.
            return DocumentTypeBean.FIELD_TYPE.OCR ;
        }
        /// <summary>
        /// GetSummaryTitleString
        /// </summary>
        /// <param name="documentTypeBean">documentTypeBean</param>
        /// <returns>the content of SummaryTitleString</returns>
        public static String GetSummaryTitleString(DocumentTypeBean documentTypeBean)
        {

            // A null bean, or an unmodified sample profile, yields the plain label.
            String doctypename = Properties.Strings.LabelDocTypeName;
            if (documentTypeBean != null)
            {
                // The three sample files count as samples only while their scanner name is empty.
                // Any other XML name, or a sample with a scanner set, can get a creator suffix.
                // The name comparison is exact and case-sensitive.
                if (!(documentTypeBean.m_strDocumentTypeXmlName.Equals("DocTypeSample1.XML") ||
                      documentTypeBean.m_strDocumentTypeXmlName.Equals("DocTypeSample2.XML") ||
                      documentTypeBean.m_strDocumentTypeXmlName.Equals("DocTypeSample3.XML")) ||
                      (documentTypeBean.m_strDocumentTypeXmlName.Equals("DocTypeSample1.XML") && !documentTypeBean.m_strScannerName.Equals(string.Empty) ||
                      (documentTypeBean.m_strDocumentTypeXmlName.Equals("DocTypeSample2.XML") && !documentTypeBean.m_strScannerName.Equals(string.Empty) ||
                      (documentTypeBean.m_strDocumentTypeXmlName.Equals("DocTypeSample3.XML") && !documentTypeBean.m_strScannerName.Equals(string.Empty)))))
                {

                    // on new profile The value of m_iCreateProfileLicenseNum could be 1or2 when first time save the profile .
                    //1:FCPA, 2:Basic 
                    if (documentTypeBean.m_iCreateProfileLicenseNum == 0
                        && GlobalVariablesModel.GetPSCProductType() != AlnoRix.Capture.Proc.Interface.Bean.PSCLicense.PSCProductType.AlnoRixCaptureAccel)
                    {
                        // A suffix naming the creator is added only when the running product type
                        // is not the one paired with that license number; a license number outside
                        // 0 to 2 keeps the plain label.
                        doctypename = Properties.Strings.LabelDocTypeName + " " + Properties.Strings.StrTextCreateByPro;
                    }
                    else if (documentTypeBean.m_iCreateProfileLicenseNum == 1
                        && GlobalVariablesModel.GetPSCProductType() != AlnoRix.Capture.Proc.Interface.Bean.PSCLicense.PSCProductType.AlnoRixCaptureFCPAAccel)
                    {
                        doctypename = Properties.Strings.LabelDocTypeName + " " + Properties.Strings.StrTextCreateByFcpaBasic;
                    }
                    else if (documentTypeBean.m_iCreateProfileLicenseNum == 2
                        && GlobalVariablesModel.GetPSCProductType() != AlnoRix.Capture.Proc.Interface.Bean.PSCLicense.PSCProductType.AlnoRixCaptureBasicAccel)
                    {
                        doctypename = Properties.Strings.LabelDocTypeName + " " + Properties.Strings.StrTextCreateByBasic;
                    }

                }
                else
                {
                    doctypename = Properties.Strings.LabelDocTypeName;
                }
            }

            return doctypename;
        }

    }
}
