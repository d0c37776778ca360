/*
 * Writes audit messages about scanning, page deletion, batches, QC, indexing and release to the
 * scan process's event log, and to the storage server when the app runs with one, depending on
 * per-event switches in the global settings. It also toggles the Close command of window system
 * menus, writes the ScanEvent.dat profile list, grants BUILTIN\Users full control of it, and
 * launches a helper program that reads it. It checks path strings piece by piece against Windows
 * device names and builds the imprinter page-counter sample text. It also cancels a running job
 * review according to its current stage. Most methods read the shared GlobalVariablesModel, and
 * most catch and log exceptions instead of passing them to the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Diagnostics;
using System.ServiceModel;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

using SPLiberationLib;

using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;

namespace TELDANEX.AlnoRix.Capture.Util
{
    public partial class Utilities
    {
        /// <summary>
        /// Sends one event to its outputs according to logInfo.Log_Kind. Informational kinds build
        /// a message from a Strings resource and pass it to ReportEvent on the scan process's
        /// DocumentTypeBean channel. Most of them also pass it to the storage server. Multifeed,
        /// blank-page skip and unknown kinds go through PSCMessageBox instead. Nothing is written
        /// unless the global switch m_bOutPutEventLog and the switch for that kind are both on.
        /// </summary>
        public void PSCReportEvent(EventLogInfo logInfo, bool bIsFromConfig = false)
        {
            try
            {
                // The UI culture is set before anything else so that the Strings resources read
                // below resolve in the configured language. It is set even for calls from
                // configuration, which return right after.
                Thread.CurrentThread.CurrentUICulture = GetThreadCultureInfo();

                // Calls made from configuration change only the thread culture and log nothing.
                if (bIsFromConfig == true)
                {
                    return;
                }

                // Each kind has its own settings switch, so turning off one kind's logging does
                // not affect the others.
                switch (logInfo.Log_Kind)
                {
                    #region StartScan
                    case Const.EVENT_LOG_KIND.STARTSCAN:
                        {
                            // Both the master event-log switch and the scan-event switch must be
                            // on. Otherwise the scan start is silently skipped.
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog && GlobalVariablesModel.settings.m_bOutPutScanEventLog)
                            {
                                string strMessage = "";
                                string strMsgKey = "";

                                // Add, insert and add-document scans share one message. An unknown
                                // Msg_Kind falls back to the batch-scan text, the same as
                                // BATCH_SCAN.
                                switch (logInfo.Msg_Kind)
                                {
                                    case Const.EVENT_LOG_MSG.ADD_SCAN:
                                    case Const.EVENT_LOG_MSG.INSERT_SCAN:
                                    case Const.EVENT_LOG_MSG.ADD_DOCUMENT_SCAN:
                                        strMsgKey = Strings.EventLogAddScan;
                                        break;
                                    case Const.EVENT_LOG_MSG.REPLACE_SCAN:
                                        strMsgKey = Strings.EventLogReplaceScan;
                                        break;
                                    case Const.EVENT_LOG_MSG.SAMPLE_SCAN:
                                        strMsgKey = Strings.EventLogSampleScan;
                                        break;
                                    case Const.EVENT_LOG_MSG.BATCH_SCAN:
                                        strMsgKey = Strings.EventLogBatchScan;
                                        break;
                                    default:
                                        strMsgKey = Strings.EventLogBatchScan;
                                        break;
                                }

                                // This case formats with the global m_strJobID, while the later
                                // batch, QC, indexing and release cases use logInfo.JobId from the
                                // event itself.
                                strMessage = String.Format(strMsgKey, GlobalVariablesModel.m_strJobID);

                                // The scan process handle is fetched again for every event rather
                                // than kept. A failure here or in ReportEvent lands in the catch
                                // below and only gets logged.
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);
                                // Only when the app runs with a server is the same text also
                                // forwarded through StorageProfileFunc, so standalone runs write
                                // to the local event log only.
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer == true)
                                {
                                    StorageProfileFunc.Instance.ReportEvent(strMessage);
                                }

                            }
                            break;
                        }
                    #endregion
                    #region Delete
                    case Const.EVENT_LOG_KIND.DELETE:
                        {
                            // Page cut and page delete events have their own switch, and unlike
                            // the scan events they are never forwarded to the server.
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog && GlobalVariablesModel.settings.m_bOutPutPageDeletedEventLog)
                            {
                                string strMsg = "";

                                // Any delete message other than PAGE_CUT is reported with the
                                // page-delete text.
                                switch (logInfo.Msg_Kind)
                                {
                                    case Const.EVENT_LOG_MSG.PAGE_CUT:
                                        strMsg = Strings.EventLogPageCut;
                                        break;
                                    case Const.EVENT_LOG_MSG.PAGE_DELETE:
                                        strMsg = Strings.EventLogPageDelete;
                                        break;
                                    default:
                                        strMsg = Strings.EventLogPageDelete;
                                        break;
                                }

                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMsg, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);
                            }
                            break;
                        }
                    #endregion
                    #region Jam
                    // A jam is the only case here that writes a WARNING entry instead of
                    // INFORMATION, and it uses a fixed text with no job id.
                    case Const.EVENT_LOG_KIND.JAM:
                        {
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog &&
                                GlobalVariablesModel.settings.m_bOutPutJamEventLog)
                            {
                                String strMessage = Strings.EventLogScanStopJam;
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.WARNING);
                            }
                            break;
                        }
                    #endregion
                    #region Multifeed
                    // Multifeed goes through PSCMessageBox with the event's own Log_Content. The
                    // last argument is true when general message logging is on, or when event
                    // logging and multifeed logging are both on.
                    case Const.EVENT_LOG_KIND.MULTIFEED:
                        {
                            PSCMessageBox(logInfo.Log_Content, Const.MESSAGE_TYPE.ERROR, GlobalVariablesModel.settings.m_bOutPutMessageLog || (GlobalVariablesModel.settings.m_bOutPutEventLog && GlobalVariablesModel.settings.m_bOutPutMultifeedEventLog));
                            break;

                        }
                    #endregion
                    #region AllPageBlankSkip
                    // Same routing as multifeed, but shown as a warning and gated by the
                    // other-error switch instead of a multifeed one.
                    case Const.EVENT_LOG_KIND.ALLPAGEBLANKSKIP:
                        {

                            PSCMessageBox(logInfo.Log_Content, Const.MESSAGE_TYPE.WARNING, GlobalVariablesModel.settings.m_bOutPutMessageLog || (GlobalVariablesModel.settings.m_bOutPutEventLog && GlobalVariablesModel.settings.m_bOutPutOtherErrorLogEvent));
                            break;

                        }
                    #endregion
                    #region Batch
                    // From here to END_RELEASE each case follows one pattern: check its switch,
                    // format a Strings template with logInfo.JobId, write it as INFORMATION, then
                    // forward it to the server when running with one.
                    case Const.EVENT_LOG_KIND.CREATE_BATCH:
                        {
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog &&
                                GlobalVariablesModel.settings.m_bOutPutCreatedBatchLog)
                            {
                                // The template gets one argument. For a JobId of, say, "J42", a
                                // template "Batch {0} created" would yield "Batch J42 created".
                                string strMessage = String.Format(Strings.EventLogCreateBatch, logInfo.JobId);
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);

                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer == true)
                                {
                                    StorageProfileFunc.Instance.ReportEvent(strMessage);
                                }
                            }
                            break;
                        }
                    // START_SCAN is a separate kind from STARTSCAN above, with its own switch and
                    // the event's own job id.
                    case Const.EVENT_LOG_KIND.START_SCAN:
                        {
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog &&
                                GlobalVariablesModel.settings.m_bOutPutStartScanLog)
                            {
                                string strMessage = String.Format(Strings.EventLogStartScan, logInfo.JobId);
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer == true)
                                {
                                    StorageProfileFunc.Instance.ReportEvent(strMessage);
                                }
                            }
                            break;
                        }
                    case Const.EVENT_LOG_KIND.END_SCAN:
                        {
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog &&
                                GlobalVariablesModel.settings.m_bOutPutEndScanLog)
                            {
                                string strMessage = String.Format(Strings.EventLogEndScan, logInfo.JobId);
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer == true)
                                {
                                    StorageProfileFunc.Instance.ReportEvent(strMessage);
                                }
                            }
                            break;
                        }
                    case Const.EVENT_LOG_KIND.START_QC:
                        {
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog &&
                                GlobalVariablesModel.settings.m_bOutPutStartQCLog)
                            {
                                string strMessage = String.Format(Strings.EventLogStartQC, logInfo.JobId);
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer == true)
                                {
                                    StorageProfileFunc.Instance.ReportEvent(strMessage);
                                }
                            }
                            break;
                        }
                    case Const.EVENT_LOG_KIND.END_QC:
                        {
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog &&
                                GlobalVariablesModel.settings.m_bOutPutEndQCLog)
                            {
                                string strMessage = String.Format(Strings.EventLogEndQC, logInfo.JobId);
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer == true)
                                {
                                    StorageProfileFunc.Instance.ReportEvent(strMessage);
                                }
                            }
                            break;
                        }
                    case Const.EVENT_LOG_KIND.START_INDEXING:
                        {
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog &&
                                GlobalVariablesModel.settings.m_bOutPutStartIndexingLog)
                            {
                                string strMessage = String.Format(Strings.EventLogStartIndex, logInfo.JobId);
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer == true)
                                {
                                    StorageProfileFunc.Instance.ReportEvent(strMessage);
                                }
                            }
                            break;
                        }
                    case Const.EVENT_LOG_KIND.END_INDEXING:
                        {
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog &&
                                GlobalVariablesModel.settings.m_bOutPutEndIndexingLog)
                            {
                                string strMessage = String.Format(Strings.EventLogEndIndex, logInfo.JobId);
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer == true)
                                {
                                    StorageProfileFunc.Instance.ReportEvent(strMessage);
                                }
                            }

                            break;
                        }
                    case Const.EVENT_LOG_KIND.START_RELEASE:
                        {
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog &&
                                GlobalVariablesModel.settings.m_bOutPutStartReleaseLog)
                            {
                                string strMessage = String.Format(Strings.EventLogStartRelease, logInfo.JobId);
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer == true)
                                {
                                    StorageProfileFunc.Instance.ReportEvent(strMessage);
                                }
                            }
                            break;
                        }
                    case Const.EVENT_LOG_KIND.END_RELEASE:
                        {
                            if (GlobalVariablesModel.settings.m_bOutPutEventLog &&
                                GlobalVariablesModel.settings.m_bOutPutEndReleaseLog)
                            {
                                string strMessage = String.Format(Strings.EventLogEndRelease, logInfo.JobId);
                                var docCreateProc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false);
                                docCreateProc.GetDocumentTypeBeanChannel(true).ReportEvent(strMessage, (int)DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION);
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer == true)
                                {
                                    StorageProfileFunc.Instance.ReportEvent(strMessage);
                                }
                            }
                            break;
                        }
                    #endregion
                    // Any kind not listed, including ones added later to EVENT_LOG_KIND, is shown
                    // as an error through PSCMessageBox, gated by the other-error switch.
                    default:
                        PSCMessageBox(logInfo.Log_Content, Const.MESSAGE_TYPE.ERROR, GlobalVariablesModel.settings.m_bOutPutMessageLog || (GlobalVariablesModel.settings.m_bOutPutEventLog && GlobalVariablesModel.settings.m_bOutPutOtherErrorLogEvent));
                        break;
                }
            }
            catch (Exception exc)
            {
                // Errors are only logged, so callers never learn whether an event was written.
                LoggerPSC.Default.Error(string.Format("Failed to PSCReportEvent.ErrorCode:{0}", exc.Message));
            }
        }

        /// <summary>
        /// Keeps the main window's Exit menu item and the Close command in its system menu in step,
        /// so both ways of closing are enabled or disabled together.
        /// </summary>
        public void ChangeMainWindowMenuItemEnabled(bool bIsEnable)
        {
            try
            {
                // GetSystemMenu with 0 returns the window's current system menu instead of
                // resetting it. The handle comes from the WPF main window through
                // WindowInteropHelper.
                IntPtr hMenu = GetSystemMenu(new WindowInteropHelper(Application.Current.MainWindow).Handle, 0);
                // The main window is cast with "as". If it is not a MainWindow, the MenuExit
                // access throws and the exception is only logged, so the system-menu change is
                // skipped as well.
                if (bIsEnable)
                {
                    (Application.Current.MainWindow as MainWindow).MenuExit.IsEnabled = true;
                    // SC_CLOSE, MF_ENABLED
                    EnableMenuItem(hMenu, 0xF060, 0);
                }
                else
                {
                    (Application.Current.MainWindow as MainWindow).MenuExit.IsEnabled = false;
                    // SC_CLOSE, MF_DISABLED | MF_GRAYED
                    EnableMenuItem(hMenu, 0xF060, 3);
                }
            }
            catch (Exception exc)
            {
                LoggerPSC.Default.Error(exc.Message);
            }
        }

        /// <summary>
        /// Only disables the Close command of the given fill-in window's system menu. Nothing here
        /// enables it again.
        /// </summary>
        public void ChangeFieldDBFillinWindowMenuItemEnabled(ScanFieldDBFillinView scanFieldDBFillinView)
        {
            try
            {
                // The window's Win32 handle must already exist for the menu call to act on it.
                IntPtr hMenu = GetSystemMenu(new WindowInteropHelper(scanFieldDBFillinView).Handle, 0);
                // SC_CLOSE, MF_DISABLED | MF_GRAYED
                EnableMenuItem(hMenu, 0xF060, 3);
            }
            catch (Exception exc)
            {
                LoggerPSC.Default.Error(exc.Message);
            }
        }

        /// <summary>
        /// 更新ScanEvent.dat文件
        /// </summary>
        public void SetEventScanDAT()
        {
            // Rebuilds ScanEvent.dat from the event-scan file list, opens its permissions, and
            // then starts ScandAllDLCmd.exe with "/e". This order means the helper only runs after
            // the file is fully written.
            try
            {
                string filePath = CommonFunc.SettingFilesDirectory;
                filePath = Path.Combine(filePath, "ScanEvent.dat");
                // The old file is deleted first, so a shorter list does not leave stale trailing
                // bytes behind. OpenOrCreate alone would not truncate it.
                if (File.Exists(filePath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    fileInfo.Delete();
                }
                FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);
                // Encoding.Default writes in the system's default code page, not UTF-8, so any
                // reader of the file must use the same encoding.
                StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);
                // Writes one line per entry of m_strEventScanFileList, in list order, so line i of
                // the file matches entry i of the list.
                for (int i = 0; i < GlobalVariablesModel.settings.m_strEventScanFileList.Count; i++)
                {
                    string strTemp = GlobalVariablesModel.settings.m_strEventScanFileList[i];
                    string strIndexName = "";
                    // Finds the first profile whose XML file name equals the entry exactly
                    // (case-sensitive) and takes its display name. With no match the line stays
                    // empty but is still written, which keeps the line positions aligned.
                    for (int j = 0; j < GlobalVariablesModel.settings.DocumentProfileList.Count; j++)
                    {
                        if (GlobalVariablesModel.settings.DocumentProfileList[j].m_strDocumentXmlFileName.Equals(strTemp))
                        {
                            strIndexName = GlobalVariablesModel.settings.DocumentProfileList[j].m_strDocumentName;
                            break;
                        }
                        else
                        {
                            strIndexName = "";
                        }
                    }
                    // Lines end with a bare "\n", not "\r\n". For entries matching profiles "A"
                    // and "B" the file holds "A\nB\n".
                    strIndexName += "\n";
                    streamWriter.Write(strIndexName);
                }
                // Closing the writer flushes its buffer to disk before permissions change and the
                // helper reads the file.
                streamWriter.Close();
                fileStream.Close();
                // Grants BUILTIN\Users access so the file stays readable and writable by other
                // accounts, such as whoever runs the helper.
                SetAccount(filePath);

                // Only args[0] is set, and the other nine slots stay null. StartProcess turns each
                // null into a lone space and trims the result, so the command line is just "/e".
                String[] args = new String[10];
                String strFilePath = Const.CURRENTDIRECTORY + "ScandAllDLCmd.exe";
                args[0] = "/e";
                // The helper is started without waiting. Its return value is ignored, so a missing
                // executable goes unnoticed here.
                StartProcess(strFilePath, args);

            }
            catch (Exception exc)
            {
                LoggerPSC.Default.Error(exc.Message);
            }
        }

        /// <summary>
        /// SetAccountAuthorities
        /// </summary>
        /// <param name="filePath"></param>
        public void SetAccount(String filePath)
        {
            // Adds an Allow rule giving the built-in Users group FullControl to the file's
            // existing access list. The list is read, changed and written back, so other rules are
            // kept.
            try
            {
                // A missing file is a no-op. Permission errors are only logged.
                if (File.Exists(filePath))
                {
                    FileInfo df = new FileInfo(filePath);
                    FileSecurity fs = df.GetAccessControl();
                    // The group is identified by its well-known SID rather than by name, so the
                    // rule still applies on Windows installs in other languages.
                    fs.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
                    df.SetAccessControl(fs);
                }
            }
            catch (Exception exc)
            {
                LoggerPSC.Default.Error(exc.Message);
            }
        }
        /// <summary>
        /// check the same file
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public bool CheckSameFile(string strPath)
        {
            // Answers whether strPath is free of an existing directory. It returns false only when
            // a directory already exists there, and an existing plain file does not count.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));

            try
            {
                // Directory.Exists is false for files and for paths it cannot access, so those
                // cases return true.
                if (System.IO.Directory.Exists(strPath))
                {
                    LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                    return false;
                }
            }
            catch (Exception exc)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckSameFile.ErrorCode:{0}", exc.Message));
            }


            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// create image string
        /// </summary>
        /// <param name="bPrintPageCounter"></param>
        /// <param name="sDriverType"></param>
        /// <param name="iPageStartValue"></param>
        /// <param name="iPcMinDigit"></param>
        /// <returns></returns>
        public string MakeImprinterSampleString(bool bPrintPageCounter, short sDriverType, int iPageStartValue, int iPcMinDigit)
        {
            // Builds the page-counter sample for the imprinter preview. The result is an empty
            // string when counter printing is off or formatting fails.
            string sPageCounter = string.Empty;
            string strSampleFormat = string.Empty;

            if (bPrintPageCounter == true)
            {
                try
                {
                    // create counter string with max ("99999999") or with actual value
                    strSampleFormat = string.Empty;
                    // Values up to 99999999 use the caller's minimum digit count. Larger values
                    // are always shown as 8 digits.
                    if (iPageStartValue > 99999999)
                    {

                        strSampleFormat = "{0:D" + 8.ToString() + "}";

                        // limit on 99999999
                        if (sDriverType == 0)
                        {
                            // Driver type 0 wraps the counter to its last 8 digits. For example,
                            // 123456789 % 100000000 = 23456789, shown as "23456789".
                            sPageCounter += string.Format(strSampleFormat, iPageStartValue % 100000000);
                        }
                        else
                        {
                            // Every other driver type caps the counter instead, so 123456789 is
                            // shown as "99999999".
                            sPageCounter += string.Format(strSampleFormat, 99999999);
                        }
                    }
                    else
                    {
                        // "D" pads with leading zeros up to iPcMinDigit. For example, start 42
                        // with 5 digits gives "00042", while a number longer than the digit count
                        // is never cut.
                        strSampleFormat = "{0:D" + iPcMinDigit.ToString() + "}";
                        sPageCounter += string.Format(strSampleFormat, iPageStartValue);
                    }
                }
                catch (Exception exc)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to make imprinter sample string.Error:{0}", exc.Message));
                }
            }

            return sPageCounter;
        }

        /// <summary>
        /// Walks a path string one separator-delimited piece at a time and passes each piece to
        /// CheckStringForWindowsDevice. The first false result makes the whole method return false,
        /// and it returns true once every piece has passed.
        /// </summary>
        public bool CheckFileNameWindowsDevice(string strFileName)
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));

            int nIndex = 0;
            bool bResult = false;
            string strFilePath = strFileName;
            string strTmp = string.Empty;

            try
            {
                // Backslash is the separator whenever the string contains one. Forward slashes are
                // used only when there is no backslash at all, and a string with neither is
                // checked whole.
                nIndex = strFilePath.IndexOf("\\");
                if (nIndex >= 0)
                {
                    // Each pass either strips a leading separator or takes the piece before the
                    // next separator and removes it. The loop ends when no separator is left in
                    // the remaining text.
                    while (nIndex >= 0)
                    {
                        strTmp = string.Empty;
                        // A separator at position 0 is removed and the whole rest of the string is
                        // checked. This is also how the last piece, after the final separator,
                        // gets checked.
                        if (nIndex == 0)
                        {
                            strFilePath = strFilePath.Remove(nIndex, 1);
                            bResult = CheckStringForWindowsDevice(strFilePath);
                            if (bResult == false)
                            {
                                LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                                return false;
                            }
                            nIndex = strFilePath.IndexOf("\\");
                        }
                        else
                        {
                            // The piece before the separator. For "abc\def" it is "abc". After
                            // "abc" is removed the text is "\def", the next pass hits position 0,
                            // and "def" is checked.
                            strTmp = strFilePath.Substring(0, nIndex);
                            // A piece holding only one of "<" and ">" is not checked alone. It is
                            // checked joined with a further slice of the string, and that joined
                            // text is then removed instead.
                            if ((strTmp.IndexOf("<") >= 0 && strTmp.IndexOf(">") < 0) || (strTmp.IndexOf("<") < 0 && strTmp.IndexOf(">") >= 0))
                            {
                                string strWork = strFilePath.Replace(strTmp, @"");
                                if (strWork.IndexOf("\\") >= 0)
                                {
                                    string strTmp2 = strFilePath.Substring(0, strWork.IndexOf("\\"));
                                    bResult = CheckStringForWindowsDevice(strTmp + strTmp2);
                                    if (bResult == false)
                                    {
                                        LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                                        return false;
                                    }
                                    strFilePath = strFilePath.Replace(strTmp + strTmp2, @"");
                                }
                            }
                            else
                            {
                                // An ordinary piece is checked on its own.
                                bResult = CheckStringForWindowsDevice(strTmp);
                                if (bResult == false)
                                {
                                    LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                                    return false;
                                }
                                // Replace removes the checked text from the remaining string,
                                // which leaves its following separator at the front for the next
                                // pass.
                                strFilePath = strFilePath.Replace(strTmp, @"");
                            }
                            nIndex = strFilePath.IndexOf("\\");
                        }
                    }
                }
                else
                {
                    // The forward-slash branch repeats the backslash logic step for step with "/"
                    // as the separator.
                    nIndex = strFilePath.IndexOf("/");
                    if (nIndex >= 0)
                    {
                        while (nIndex >= 0)
                        {
                            strTmp = string.Empty;
                            if (nIndex == 0)
                            {
                                strFilePath = strFilePath.Remove(nIndex, 1);
                                bResult = CheckStringForWindowsDevice(strFilePath);
                                if (bResult == false)
                                {
                                    LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                                    return false;
                                }
                                nIndex = strFilePath.IndexOf("/");
                            }
                            else
                            {
                                strTmp = strFilePath.Substring(0, nIndex);
                                if ((strTmp.IndexOf("<") >= 0 && strTmp.IndexOf(">") < 0) || (strTmp.IndexOf("<") < 0 && strTmp.IndexOf(">") >= 0))
                                {
                                    string strWork = strFilePath.Replace(strTmp, @"");
                                    if (strWork.IndexOf("/") >= 0)
                                    {
                                        string strTmp2 = strFilePath.Substring(0, strWork.IndexOf("/"));
                                        bResult = CheckStringForWindowsDevice(strTmp + strTmp2);
                                        if (bResult == false)
                                        {
                                            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                                            return false;
                                        }
                                        strFilePath = strFilePath.Replace(strTmp + strTmp2, @"");
                                    }
                                }
                                else
                                {
                                    bResult = CheckStringForWindowsDevice(strTmp);
                                    if (bResult == false)
                                    {
                                        LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                                        return false;
                                    }
                                    strFilePath = strFilePath.Replace(strTmp, @"");
                                }
                                nIndex = strFilePath.IndexOf("/");
                            }
                        }
                    }
                    else
                    {
                        // No separator of either kind: the entire name is a single piece.
                        bResult = CheckStringForWindowsDevice(strFilePath);
                        if (bResult == false)
                        {
                            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                            return false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckFileNameWindowsDevice.ErrorCode:{0}", exc.Message));
            }


            // Reached when every piece passed, and also after an exception has been logged.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
            return true;
        }


        /// <summary>
        /// launch a program
        /// </summary>
        /// <param name="filename">the path of program to launch</param>
        /// <param name="args">arguments to launch program</param>
        /// <returns></returns>
        public bool StartProcess(string filename, string[] args)
        {
            // Starts an executable directly, without the shell, and does not wait for it to exit.
            // It returns false only when the file does not exist.
            try
            {
                if (!File.Exists(filename))
                {
                    return false;
                }

                // The arguments are joined with single spaces and not quoted, so an argument that
                // contains a space reaches the program as two arguments.
                string strProcArg = "";
                foreach (String strArg in args)
                {
                    strProcArg += strArg + @" ";
                }
                // Trim drops the trailing space and any spaces left by null or empty entries. For
                // example, {"/e", null} becomes "/e".
                strProcArg = strProcArg.Trim();

                Process fileProcess = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(filename, strProcArg);
                fileProcess.StartInfo = startInfo;
                // With UseShellExecute false, filename must name an executable file itself and not
                // a document opened through a file association.
                fileProcess.StartInfo.UseShellExecute = false;
                fileProcess.Start();
            }
            catch (Exception exc)
            {
                LoggerPSC.Default.Error(exc.Message);
            }

            return true;
        }

        /// <summary>
        /// cancel the job review
        /// </summary>
        public void CancelReview()
        {
            // Stops a job review at whatever stage it is in. It raises the global stop flag first,
            // then either cancels the active download or restore, or leaves a cancel request flag
            // for code that polls it.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // Set before the stage-specific cancel, so the flag is already up even if that
                // call throws.
                GlobalVariablesModel.stopReivew = true;
                switch (GlobalVariablesModel.reviewProgress)
                {
                    // During download the transfer is cancelled through the worker key stored when
                    // the download began.
                    case Const.JOB_REIVEW_PROGRESS.DOWNLOAD_JOB:
                        TransmissionFunc.Instance.CancelDownloadJob(GlobalVariablesModel.downloadWorkerKey);
                        break;
                    // During review the scan process is told to cancel its restore.
                    case Const.JOB_REIVEW_PROGRESS.REVIEW_JOB:
                        ScanChannel.CancelRestore();
                        break;
                    // For any other stage nothing is interrupted directly. The m_bDoCancelReview
                    // flag is left for the review flow to pick up.
                    default:
                        GlobalVariablesModel.m_bDoCancelReview = true;
                        break;
                }
                LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
            }
            catch (FaultException<PSCProcException> exc)
            {
                // A fault coming back from the scan process falls back to the same polled cancel
                // flag, so the review still stops later.
                GlobalVariablesModel.m_bDoCancelReview = true;

                // The PSCProcException carried in the fault detail is shown to the user through
                // the usual scan error dialog.
                var pscEx = exc.Detail;
                ShowScanErrorMessage(pscEx, CommonFunc.PROCESS_TYPE.NONE, false);
                LoggerPSC.Default.Error(string.Format("Failed to Review.ErrorCode:{0}", exc.Message));
            }
            catch (Exception exc)
            {
                // Any other failure also falls back to the flag, but it is only logged and not
                // shown.
                GlobalVariablesModel.m_bDoCancelReview = true;

                LoggerPSC.Default.Error(string.Format("Failed to Review.ErrorCode:{0}", exc.Message));
            }
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }
    }
}
