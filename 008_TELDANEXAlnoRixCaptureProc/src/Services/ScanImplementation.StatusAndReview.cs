/*
 * Keeps the scan service's job status bookkeeping, restores a suspended job for review, clears
 * upload work folders, rebuilds per-document page lists for release, and runs replacement scans.
 * DoReview calls GetBeans to load the job XML and profile into CurrentSuspendJobBean and
 * CurrentDocumentTypeBean, then restores the batch from the job's backup folder. Each failure on
 * that path is logged and thrown as an Exception whose message is the integer error code.
 * ReplaceScan sets up the WCF callback channel and queues the actual insert scan on the main
 * window's dispatcher. There the single-page overload reports failures through DoAfterOperation,
 * using the shared replaceScanArgs. SetSuspendJobBeanStatus moves a job bean to its next stage,
 * and the two SetPageIndexList overloads rewrite page index arrays passed by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Resources;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.ServiceModel;

using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Util;

using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using TELDANEX.AlnoRix.Capture.DetectProc.Interface;
using SPLiberationLib;

namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    #region Service Memo
    /*
           PSCはWPFアプリであるため、ScanのようにこのクラスのメソッドがMainのメソッドを直接実行してしまうと、
         ウィンドウの更新処理が滞りGUIの画面が機能しない状態になる。
           一部のメソッドは小道具（メッセージ表示）やMainWinの変数をいじる程度のため、直接実行でもスレッド切り替え
         でも問題ないが、スレッドを切り替えるとよけいに複雑になるため、Dispatcher.BeginInvokeで通常優先度で実行し
         ている。　BeginInvoke()で非同期優先度に設定するとウィンドウ未更新で画面が機能しない状態になる。
     */
    #endregion

    public partial class ScanImplementation : IScan
    {
        #region Privete Tool

        #region Status Control

        /// <summary>
        /// 開放系メソッド実行前のプロセス状態を記憶する。
        /// </summary>
        /// <param name="releaseExecState"></param>
        /// <param name="jobID"></param>
        private void SetReleaseExecState(CommonFunc.RELEASE_EXEC_STATE releaseExecState, string jobID)
        {
            //[ScanApp]
            try
            {
                // State is stored only while the main window's process key is the RELEASE key;
                // under any other key the call changes nothing. Any exception is logged with the
                // job ID and not rethrown, so callers never see a failure from here.
                if (MainWin.ProcKey.Equals(CommonFunc.PROC_KEY.RELEASE.ToString()))
                {
                    ReleaseExecState = releaseExecState;
                    ReleaseExecJobID = jobID;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetReleaseExecState.Error:{0},JobID = {1}", ex.Message, jobID));
            }

        }

        /// <summary>
        /// 連携先種別に応じたアップロード用の作業一時領域をすべて削除する。
        /// </summary>
        /// <param name="linkingType">連携先種別</param>
        private void DeleteAllUploadFolder(DocumentTypeBean.LINKING_TYPE linkingType)
        {
            // Linking types not handled by the switch leave this list empty, so nothing is deleted
            // for them.
            var folders = new List<string>();
            switch (linkingType)
            {
                case DocumentTypeBean.LINKING_TYPE.FTP:

                    // The formatter is a path template that keeps "{0}". It expands to three FTP
                    // folders, numbered 1 to 3.
                    var formatter = CommonFunc.GetTempDirectoryForUplaod(PermanetSettings, PermanetReadOnlySettings, "PSC_FTP_S{0}");
                    folders.Add(string.Format(formatter, 1));
                    folders.Add(string.Format(formatter, 2));
                    folders.Add(string.Format(formatter, 3));
                    break;

                // RELEASEAPI and SPS share one work folder built from the "PSCRelease" template.
                case DocumentTypeBean.LINKING_TYPE.RELEASEAPI:
                case DocumentTypeBean.LINKING_TYPE.SPS:
                    folders.Add(CommonFunc.GetTempDirectoryForUplaod(PermanetSettings, PermanetReadOnlySettings, "PSCRelease"));

                    break;
            }

            foreach (var folder in folders)
            {
                // Passing true and no index files means RELEASEAPI folders are deleted as well and
                // no index files are set aside.
                DeleteUploadFolder(linkingType, folder, true, null);
            }
        }
       
        /// <summary>
        /// SAP連携用の作業一時領域を削除する
        /// </summary>
        /// <param name="linkingType">連携先種別</param>
        /// <param name="folderName">フォルダ名称</param>
        /// <param name="isDeleteReleaseApiDll">リリースAPIのDll削除フラグ</param>
        /// <param name="indexFilePathList">退避するIndexファイルのパス一覧</param>
        private void DeleteUploadFolder(DocumentTypeBean.LINKING_TYPE linkingType, string folderName, bool isDeleteReleaseApiDll, string[] indexFilePathList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                
                // && binds tighter than ||, so SPS and FTP folders are always
                // processed. RELEASEAPI is processed only when isDeleteReleaseApiDll is true.
                if (linkingType == DocumentTypeBean.LINKING_TYPE.SPS
                    || linkingType == DocumentTypeBean.LINKING_TYPE.FTP
                    || linkingType == DocumentTypeBean.LINKING_TYPE.RELEASEAPI && isDeleteReleaseApiDll == true)
                {

                    // IndexTempFile.Clear is called for this folder both before the new entries
                    // are built and after they are recovered, so the delete runs between two
                    // clears of the same folder.
                    IndexTempFile.Clear(folderName);

                    var indexTempFiles = new List<IndexTempFile>();

                    //Index ファイル処理
                    if (indexFilePathList != null && indexFilePathList.Length > 0)
                    {
                        foreach (string s in indexFilePathList)
                        {
                            // Each IndexTempFile is built from its path and this folder before the
                            // recursive delete, and RecoverIndexFile is called on it only after
                            // the delete. This lets the listed index files be handled across the
                            // removal of the folder that may hold them.
                            var indexTempFile = new IndexTempFile(s, folderName);
                            indexTempFiles.Add(indexTempFile);
                        }

                    }

                    if (Directory.Exists(folderName))
                    {
                        // The delete is recursive, removing every file and subfolder; a folder
                        // that does not exist is skipped rather than treated as an error.
                        Directory.Delete(folderName, true);
                    }

                    foreach (var indexTempFile in indexTempFiles)
                    {
                        indexTempFile.RecoverIndexFile();
                    }

                    IndexTempFile.Clear(folderName);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one partway through the delete or the recovery, is only
                // logged; the remaining steps are skipped and the caller continues.
                LoggerPSC.Default.Error(string.Format(ex.Message + " Failed to delete uploaded folder"));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Prepares a suspended job for review. It resets scan flags, optionally loads the job and
        /// profile beans through GetBeans, and then restores the batch pages from the backup named
        /// by the job's backup number. When bGetBeans is false, CurrentSuspendJobBean and
        /// CurrentDocumentTypeBean from an earlier call are used as they are. Config job scans take
        /// their work folder from strProfileFolderName.
        /// </summary>
        private void DoReview(string batchJobID, bool bGetBeans = true, string strProfileFolderName = "")
        {
            m_isImageFromScanView = false;
            bIsSetSelectedSettingFile = false;
            ProcessType = CommonFunc.PROCESS_TYPE.REVIEW;

            InitBatchSepaSuspInfoBeanlst();

            if (bGetBeans)
            {
                if (!m_IsConfigJobScan)
                {
                    GetBeans(batchJobID);

                    // Only the normal path checks the profile load result, because the config-job
                    // path of GetBeans does not load a document type bean.
                    if (!CurrentDocumentTypeBean.IsLoadBatchProfileSucceed)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to DoReview.ERROR_CODE:{0}", (int)ERROR_CODE.ERROR_MSG_FAILED_TO_RESTORE_PROFILE));
                        throw new Exception(((int)ERROR_CODE.ERROR_MSG_FAILED_TO_RESTORE_PROFILE).ToString());
                    }
                }
                else
                    GetBeans(batchJobID, true, strProfileFolderName);
            }

            var suspendJobBean = CurrentSuspendJobBean;
            var workFolder = !m_IsConfigJobScan ? GetJobWorkFolder() : GetJobWorkFolder(true, strProfileFolderName);

            // The backup folder is chosen by the bean's backup number, and BackupData.xml inside
            // it must exist before any batch state is reset.
            var backupTempFilder = SuspendJobBeanManager.Instance.GetJobBackupTempFolderPath(workFolder, suspendJobBean.m_BackupNo);
            var xmlPath = Path.Combine(backupTempFilder, "BackupData.xml");

            if (!File.Exists(xmlPath))
            {
                LoggerPSC.Default.Error(String.Format("Failed to Review5.ERROR_CODE:{0}", (int)ERROR_CODE.ERROR_MSG_FAILED_TO_RESTORE_BACKDATA));
                throw new Exception(((int)ERROR_CODE.ERROR_MSG_FAILED_TO_RESTORE_BACKDATA).ToString());
            }

            XmlTool xmlTool = XmlTool.Instance;

            string jobXmlPath = SuspendJobBeanManager.Instance.GetJobXMLPath(workFolder, batchJobID);

            // Because this runs only after the backup file is found, a missing backup throws
            // before the batch profile info is reset.
            if (!m_IsConfigJobScan)
                ResetBatchProfileInfo();

            try
            {
                // Any exception from Restore, whatever its type, is replaced by the restore-backup
                // error code, and its own message is not logged.
                PermanetBatch.Restore(backupTempFilder, PermanetBatchProfile);
            }
            catch
            {
                LoggerPSC.Default.Error(String.Format("Failed to Review9.ERROR_CODE:{0}", (int)ERROR_CODE.ERROR_MSG_FAILED_TO_RESTORE_BACKDATA));
                throw new Exception(((int)ERROR_CODE.ERROR_MSG_FAILED_TO_RESTORE_BACKDATA).ToString());
            }

            int pageCount = PermanetBatch.PageCount;
            // A restore that yields zero pages is treated as the same failure as a missing backup.
            if (pageCount == 0)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Review11.ERROR_CODE:{0}", (int)ERROR_CODE.ERROR_MSG_FAILED_TO_RESTORE_BACKDATA));
                throw new Exception(((int)ERROR_CODE.ERROR_MSG_FAILED_TO_RESTORE_BACKDATA).ToString());
            }
            // A blank scanner name in the restored profile is filled from the name saved in the
            // job bean when that one is non-empty.
            if (PermanetBatchProfile.ScannerName.Equals(string.Empty) && !string.IsNullOrEmpty(suspendJobBean.m_ScannerName))
                PermanetBatchProfile.ScannerName = suspendJobBean.m_ScannerName;
            if (PermanetBatchProfile.ScannerName.Equals(string.Empty))
            {
                if (suspendJobBean.m_ScannerName == string.Empty)
                {
                    try
                    {
                        var driverType = PermanetBatchProfile.DriverType;
                    }
                    catch (Exception e)
                    {
                        LoggerPSC.Default.Error(String.Format("Review Failed to get other scanner name:{0}", e.Message));
                    }
                }
                else
                    PermanetBatchProfile.ScannerName = suspendJobBean.m_ScannerName;

            }

        }

        /// <summary>
        /// Loads the suspended job's XML into CurrentSuspendJobBean after checking the work folder
        /// path and its free disk space. For a normal job it then loads the profile named by the
        /// bean's m_DocType into CurrentDocumentTypeBean. Each failed check is logged and thrown as
        /// an Exception carrying the integer error code.
        /// </summary>
        private void GetBeans(string batchJobID, bool bIsConfigJobScan = false, string strDocumentTypeFolderName = "")
        {
            var workFolder = GetJobWorkFolder(bIsConfigJobScan, strDocumentTypeFolderName);

            // Spaces are removed before the empty check, so a path of only spaces, such as "   ",
            // counts as no shared folder configured.
            if (workFolder.Replace(" ", "").Equals(string.Empty))
            {
                LoggerPSC.Default.Error(String.Format("Failed to Review1.ERROR_CODE:{0}", (int)ERROR_CODE.ERROR_MSG_NO_SHARE_FOLDER_PATH));
                throw new Exception(((int)ERROR_CODE.ERROR_MSG_NO_SHARE_FOLDER_PATH).ToString());
            }
            if (!CommonFunc.CheckDiskFreeSpace(workFolder))
            {
                LoggerPSC.Default.Error(String.Format("Failed to Review2.ERROR_CODE:{0}", (int)ERROR_CODE.ERROR_MSG_RELEASE_FOLDER_DISK_FULL));
                throw new Exception(((int)ERROR_CODE.ERROR_MSG_RELEASE_FOLDER_DISK_FULL).ToString());
            }

            string xmlFolderPath = SuspendJobBeanManager.Instance.GetJobXMLPath(workFolder, batchJobID);
            
            // The job XML must already exist; a missing file is logged with its path so the
            // failing job can be located.
            if (!File.Exists(xmlFolderPath))
            {
                LoggerPSC.Default.Error(String.Format("Failed to Review3.ERROR_CODE:{0}, {1}", (int)ERROR_CODE.ERROR_MSG_FAILED_TO_RESTORE_JOBINFO_FILE, xmlFolderPath));
                throw new Exception(((int)ERROR_CODE.ERROR_MSG_FAILED_TO_RESTORE_JOBINFO_FILE).ToString());
            }

            // The loaded bean replaces CurrentSuspendJobBean before the profile checks, so it
            // stays set even if a later check throws.
            SuspendJobBean suspendJobBean = SuspendJobBeanManager.Instance.LoadJobBean(xmlFolderPath);
            CurrentSuspendJobBean = suspendJobBean;

            // For config job scans the else branch loads no profile. It only sets m_DocType to the
            // folder name without its extension plus ".XML", so "Invoice.dat" becomes
            // "Invoice.XML".
            if (!bIsConfigJobScan)
            {
                XmlTool xmlTool = XmlTool.Instance;

                var docPath = Path.Combine(CommonFunc.GetProfileFolder(PermanetSettings, PermanetReadOnlySettings), suspendJobBean.m_DocType);

                // The profile file must exist and must not be reported in use by FileIsUsed before
                // it is read.
                if (!File.Exists(docPath) ||
                    ProcFunc.FileIsUsed(docPath, false))
                {
                    LoggerPSC.Default.Error(String.Format("Failed to Review4.ERROR_CODE:{0}", (int)ERROR_CODE.ERROR_MSG_FAILED_TO_LOAD_PROFILE));
                    throw new Exception(((int)ERROR_CODE.ERROR_MSG_FAILED_TO_LOAD_PROFILE).ToString());
                }

                // TWAIN is only the starting value handed by reference to GetDocumentTypeBean.
                DocumentTypeBean.DRIVER_TYPE driverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;

                CurrentDocumentTypeBean = CurrentDocTypeBeanImplementation.GetDocumentTypeBean(suspendJobBean.m_DocType, PermanetSettings, false, ref driverType);
            }
            else
                CurrentSuspendJobBean.m_DocType = Path.GetFileNameWithoutExtension(strDocumentTypeFolderName) + ".XML";
        }

        /// <summary>
        /// SelectCommonSettingFile結果により、プロセス状態を記憶する。
        /// </summary>
        /// <param name="suspendExecState"></param>
        /// <param name="jobID"></param>
        private void SetSuspendExecState(CommonFunc.SUSPEND_EXEC_STATE suspendExecState, string jobID)
        {
            //[ScanApp]
            try
            {
                // Same rule as SetReleaseExecState but keyed on SUSPEND: outside the suspend
                // process nothing is stored, and exceptions are only logged.
                if (MainWin.ProcKey.Equals(CommonFunc.PROC_KEY.SUSPEND.ToString()))
                {
                    SuspendExecState = suspendExecState;
                    SuspendExecJobID = jobID;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetSuspendExecState.Error:{0},JobID = {1}", ex.Message, jobID));
            }
        }

        #endregion

        /// <summary>
        /// 完了画面へ遷移した際、SuspendJobBeanのJobStateプロパティを更新する
        /// </summary>
        /// <param name="suspendJobBean"></param>
        /// <param name="jumpQC"></param>
        private void SetSuspendJobBeanStatus(SuspendJobBean suspendJobBean, bool bIsCompleteBatch, bool jumpQC)
        {
            try
            {
                
                //JobStateとJobStatus，JobTempStatusを確認し，プロパティに設定する

                SuspendJobBean.JOB_STATE jobState;
                SuspendJobBean.JOB_STATUS jobStatus;
                // jobTempStatus starts as the current status so that unhandled states keep
                // m_JobStatus unchanged; each handled state overwrites it with LOCKED.
                SuspendJobBean.JOB_STATUS jobTempStatus = suspendJobBean.m_JobStatus; 

                // A complete SCAN or TEST_SCAN goes to its index stage when jumpQC is true and to
                // its QC stage otherwise. A complete QC stage goes to its index stage. An
                // incomplete stage, and any index stage, stays where it is with SUSPEND, and
                // jumpQC matters only in the scan stages.
                switch (suspendJobBean.m_JobState)
                {
                    case SuspendJobBean.JOB_STATE.SCAN:
                        jobTempStatus = SuspendJobBean.JOB_STATUS.LOCKED;
                        if (bIsCompleteBatch && jumpQC == true) //スキャン完了⇒検証
                        {
                            jobState = SuspendJobBean.JOB_STATE.INDEX;
                            jobStatus = SuspendJobBean.JOB_STATUS.WAITING;
                        }
                        else if (bIsCompleteBatch) //スキャン完了⇒分割
                        {
                            jobState = SuspendJobBean.JOB_STATE.QC;
                            jobStatus = SuspendJobBean.JOB_STATUS.WAITING;
                        }
                        else //スキャン(実行中)⇒スキャン
                        {
                            jobState = SuspendJobBean.JOB_STATE.SCAN;
                            jobStatus = SuspendJobBean.JOB_STATUS.SUSPEND;
                        }
                        break;
                    case SuspendJobBean.JOB_STATE.QC:
                        jobTempStatus = SuspendJobBean.JOB_STATUS.LOCKED;
                        if (bIsCompleteBatch) //分割完了⇒検証
                        {
                            jobState = SuspendJobBean.JOB_STATE.INDEX;
                            jobStatus = SuspendJobBean.JOB_STATUS.WAITING;
                        }
                        else //分割(実行中)⇒分割
                        {
                            jobState = SuspendJobBean.JOB_STATE.QC;
                            jobStatus = SuspendJobBean.JOB_STATUS.SUSPEND;
                        }
                        break;
                    case SuspendJobBean.JOB_STATE.INDEX:
                        jobTempStatus = SuspendJobBean.JOB_STATUS.LOCKED;
                        jobState = SuspendJobBean.JOB_STATE.INDEX;
                        jobStatus = SuspendJobBean.JOB_STATUS.SUSPEND;
                        break;
                    case SuspendJobBean.JOB_STATE.TEST_SCAN:
                        jobTempStatus = SuspendJobBean.JOB_STATUS.LOCKED;
                        if (bIsCompleteBatch && jumpQC == true) //(修正)⇒検証
                        {
                            jobState = SuspendJobBean.JOB_STATE.TEST_INDEX;
                            jobStatus = SuspendJobBean.JOB_STATUS.WAITING;
                        }
                        else if (bIsCompleteBatch) //(修正)⇒分割
                        {
                            jobState = SuspendJobBean.JOB_STATE.TEST_QC;
                            jobStatus = SuspendJobBean.JOB_STATUS.WAITING;
                        }
                        else //(修正)(実行中)⇒(修正)
                        {
                            jobState = SuspendJobBean.JOB_STATE.TEST_SCAN;
                            jobStatus = SuspendJobBean.JOB_STATUS.SUSPEND;
                        }
                        break;
                    case SuspendJobBean.JOB_STATE.TEST_QC:
                        jobTempStatus = SuspendJobBean.JOB_STATUS.LOCKED;
                        if (bIsCompleteBatch) //(修正)⇒検証
                        {
                            jobState = SuspendJobBean.JOB_STATE.TEST_INDEX;
                            jobStatus = SuspendJobBean.JOB_STATUS.WAITING;
                        }
                        else //(修正)(実行中)⇒(修正)
                        {
                            jobState = SuspendJobBean.JOB_STATE.TEST_QC;
                            jobStatus = SuspendJobBean.JOB_STATUS.SUSPEND;
                        }
                        break;
                    case SuspendJobBean.JOB_STATE.TEST_INDEX:
                        jobTempStatus = SuspendJobBean.JOB_STATUS.LOCKED;
                        jobState = SuspendJobBean.JOB_STATE.TEST_INDEX;
                        jobStatus = SuspendJobBean.JOB_STATUS.SUSPEND;
                        break;
                    // States outside the six handled ones keep their state, and both their status
                    // and temp status end up equal to the current status.
                    default:
                        jobState = suspendJobBean.m_JobState;
                        jobStatus = suspendJobBean.m_JobStatus;
                        break;
                }
                // The computed next status goes to m_JobTempStatus, while m_JobStatus receives
                // LOCKED for the handled states. Example: SCAN with bIsCompleteBatch and jumpQC
                // true leaves m_JobState INDEX, m_JobStatus LOCKED and m_JobTempStatus WAITING.
                suspendJobBean.m_JobState = jobState;
                suspendJobBean.m_JobStatus = jobTempStatus;
                suspendJobBean.m_JobTempStatus = jobStatus;
            }
            catch(Exception ex)
            {
                //ここでError出してもJobやり直しの処理自体が動かないので
                LoggerPSC.Default.Error(string.Format("Failed to SetSuspendJobBeanStatus.Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 通話系メソッド（サーバ⇒クライアント）の場合、コールバックチャンネルをセットする
        /// </summary>
        private void SetCallBackChannel()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // OperationContext.Current is set only while a WCF operation is executing. Outside one
            // the lookup throws, the error is only logged, and ScanCallBack keeps its previous
            // value.
            try
            {
                //コールバック通信の場合は、コールバックチャンネルをセットする
                this.ScanCallBack = OperationContext.Current.GetCallbackChannel<IEvent>();

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCallBackChannel.Error:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }


        /// <summary>
        /// ReleasePage()で利用する。
        /// SAP作文連携パターンの場合、重複要素を削る"pageIndexList"リストを修正するのと、
        /// "docPageLst"用に画像化時に利用する保存画像インデックスのリストをセッティングする
        /// </summary>
        /// <param name="releasePages"></param>
        /// <param name="savePageIndexes"></param>
        /// <param name="pageIndexList"></param>
        private void SetPageIndexList(String[] releasePages, int[][] savePageIndexes, ref int[] pageIndexList, ref Dictionary<int, System.Collections.Generic.List<int>> docPageLst, DocumentTypeBean.FILE_FORMAT fileFormat)
        {
            // Equal lengths mean the release pages already map one to one onto pageIndexList, so
            // both outputs are left as passed in.
            if (releasePages.Length == pageIndexList.Length)
                return;

            var indexList = new List<int>();

            // savePageIndexes needs a non-empty entry for every release page; this overload has no
            // catch, so a short or empty array throws to the caller.
            for (int r = 0; r < releasePages.Length; r++)
            {
                var savePageIndex = savePageIndexes[r];
                // The last saved index of each release page decides which document separation that
                // page belongs to.
                var tartgetPageIndex = savePageIndex[savePageIndex.Length - 1];

                switch (fileFormat)
                {
                    case DocumentTypeBean.FILE_FORMAT.PDF:
                    case DocumentTypeBean.FILE_FORMAT.TIFF:
                    case DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF:

                        // An existing dictionary is kept and added to, unlike the other overload,
                        // which always replaces it for these formats.
                        if (docPageLst == null)
                            docPageLst = new Dictionary<int, System.Collections.Generic.List<int>>();

                        var pageInfo = App.mainWin.PermanetBatch.GetPageInfo(tartgetPageIndex);
                        var docSepaIndex = pageInfo.DocSepIndex;

                        // The target page itself is in savePageIndex, so this loop always finds a
                        // match and adds exactly one index per release page. Example:
                        // savePageIndex [3,4,5] with separation indexes 1,2,2 gives target 5 in
                        // separation 2. The first match is then 4, so 4 is added and docPageLst[4]
                        // becomes [4,5].
                        foreach (var index in savePageIndex)
                        {
                            pageInfo = App.mainWin.PermanetBatch.GetPageInfo(index);
                            if (pageInfo.DocSepIndex == docSepaIndex)
                            {
                                indexList.Add(index);
                                docPageLst[index] = new System.Collections.Generic.List<int>();
                                // Pages are chosen by value, keeping every saved index not less
                                // than the matched one; a repeated key overwrites the earlier
                                // list.
                                docPageLst[index].AddRange(savePageIndex.Where((p) => p >= index).ToArray());
                                break;
                            }
                        }

                        break;

                    default:
                        // Other formats keep one entry per release page, its last saved index, and
                        // leave docPageLst untouched.
                        indexList.Add(tartgetPageIndex);
                        break;
                }
            }

            // pageIndexList now holds exactly one entry per release page, in release-page order.
            pageIndexList = indexList.ToArray();
        }

        /// <summary>
        /// ReleasePage()で利用する。
        /// SAP作文連携パターンの場合、重複要素を削る"pageIndexList"リストを修正し、
        /// "docPageLst"用の画像化時に利用する保存画像インデックスのリストをセッティングする
        /// </summary>
        /// <param name="releasePages"></param>
        /// <param name="pageIndexList"></param>
        private void SetPageIndexList(String[] releasePages, ref int[] pageIndexList, 
            ref Dictionary<int, System.Collections.Generic.List<int>> docPageLst, DocumentTypeBean.FILE_FORMAT fileFormat)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // As in the other overload, equal lengths leave both arrays untouched; the finally
                // block still writes the end log.
                if (releasePages.Length == pageIndexList.Length)
                    return;

                switch (fileFormat)
                {
                    case DocumentTypeBean.FILE_FORMAT.PDF:
                    case DocumentTypeBean.FILE_FORMAT.TIFF:
                    case DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF:

                        // For image formats docPageLst is always replaced, discarding what the
                        // caller passed; for other formats it stays as passed in, possibly null.
                        docPageLst = new Dictionary<int, System.Collections.Generic.List<int>>();

                        var docSepaIndexDict = new Dictionary<int, int>();

                        var docSepaCount = PermanetBatch.DocSepCount;

                        // Separation indexes are treated as 1-based: separation n is stored under
                        // key n-1. The first page seen for each separation starts its list and is
                        // recorded in docSepaIndexDict, and later pages of it are appended.
                        for (int i = 0; i <= pageIndexList.Length - 1; i++)
                        {
                            var pageIndex = pageIndexList[i];
                            var pageInfo = PermanetBatch.GetPageInfo(pageIndex);
                            if (!docSepaIndexDict.ContainsKey(pageInfo.DocSepIndex))
                            {
                                docPageLst[pageInfo.DocSepIndex - 1] = new System.Collections.Generic.List<int>();
                                docPageLst[pageInfo.DocSepIndex - 1].Add(pageIndex);
                                docSepaIndexDict[pageInfo.DocSepIndex] = pageIndex;
                            }
                            else
                            {
                                docPageLst[pageInfo.DocSepIndex - 1].Add(pageIndex);
                            }

                            // On reaching a page in the last separation, every index in
                            // pageIndexList with a greater value is appended to that document and
                            // the loop stops. Example: pages [0,1,2,3] in separations 1,1,2,2 with
                            // DocSepCount 2 give docPageLst {0:[0,1], 1:[2,3]}.
                            if (pageInfo.DocSepIndex == docSepaCount)
                            {
                                docPageLst[pageInfo.DocSepIndex - 1].AddRange(
                                    pageIndexList.Where((p) => p > pageIndex).ToArray());
                                break;
                            }
                        }

                        // pageIndexList shrinks to the first page of each separation; in the
                        // example above it becomes [0,2].
                        pageIndexList = docSepaIndexDict.Values.ToArray();

                        break;
                    default:
                        break;
                }

                // With a single release page only the first document is kept: one index and the
                // list under key 0.
                if (releasePages.Length == 1)
                {
                    var firstIndex = pageIndexList[0];
                    pageIndexList = new int[] { firstIndex };
                    // docPageLst can still be null here when the format is not an image format and
                    // the caller passed null.
                    if (docPageLst != null)
                    {
                        var firstDocPageLst = docPageLst[0];
                        docPageLst.Clear();
                        docPageLst[0] = firstDocPageLst;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike most helpers here, the error is logged and rethrown, so the caller sees
                // it.
                LoggerPSC.Default.Error(string.Format("Failed to SetPageIndexList.Error:{0}", ex.Message));
                throw;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// ドキュメント単位ページ差替スキャン処理
        /// </summary>
        private void ReplaceScan(int[] pageIndexes, int replacePageCount, bool doAfterScanCorrection, bool doCheck2DBarcode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            ProcessType = CommonFunc.PROCESS_TYPE.ADD_SCAN;
            PermanetBatchProfile.DoScanDisplayPages = false;

            //通信の場合
            SetCallBackChannel();

            // SetCallBackChannel has already run on the calling thread, where the WCF operation
            // context exists. The scan itself is queued with BeginInvoke, so this method returns
            // before scanning starts.
            var dispatcher = App.mainWin.Dispatcher;

            //UIの処理をするため、UIスレッド上でメソッドを実行する
            dispatcher.BeginInvoke(
            new Action(
            () =>
            {
                // replaceScanArgs captures the page count before the insert. The single-page
                // overload reads its NewGroupCount and NewPageCount when reporting an error, so it
                // must be set before that call.
                replaceScanArgs = new ReplaceScanArgs(PermanetBatch.PageCount, pageIndexes, doAfterScanCorrection, replacePageCount, doCheck2DBarcode);
                isPageScanHasEx = false;

                MainWin.Topmost = true;

                // Only the first entry of pageIndexes is used as the insertion point; the whole
                // array is kept in replaceScanArgs. The returned exception is ignored because
                // failures are already reported through DoAfterOperation.
                ReplaceScan(pageIndexes[0], replacePageCount, doAfterScanCorrection, doCheck2DBarcode);

                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }),
            DispatcherPriority.Normal, null);
        }

        /// <summary>
        /// ドキュメント単位ページ差替スキャン処理
        /// </summary>
        private PSCProcException ReplaceScan(int pageIndex, int replacePageCount, bool doAfterScanCorrection, bool doCheck2DBarcode)
        {
            // Returns null when the insert scan starts without error; otherwise the error is also
            // reported through DoAfterOperation before it is returned.
            PSCProcException pscEx = null;

            try
            {
                //スキャナドライバの読込チェック
                ProcFunc.CheckScannerByLicense(PermanetBatchProfile.ScannerName, PermanetBatchProfile, PermanetReadOnlySettings);

                //スキャンイメージの登録
                PermanetBatch.InsertScan(pageIndex, PermanetBatchProfile, GetThumbnailFactor(), 
                                         doCheck2DBarcode, doAfterScanCorrection, replacePageCount, 
                                         twainReplaceScan_RunWorkerCompleted);
            }
            catch (FaultException<PSCProcException> Ex)
            {
                // A service fault keeps its detail, but its error code is always overwritten with
                // the selected-scanner error.
                pscEx = Ex.Detail;
                pscEx.ErrorCode = (int)ERROR_CODE.ERROR_SELECTED_SCANNER;
            }
            catch (PSCException ex)
            {
                bool isScanRetried = false;

                // For TWAIN, a missing-port or scanner-name error triggers one attempt to find the
                // scanner port again. If ChangeScannerPort succeeds, the insert is retried once
                // and only the retry's outcome is reported.
                if (PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
                {
                    //ポートが無いエラーの場合は、スキャナポートを再取得する
                    if (ex.ErrCode == (int)ERROR_CODE.ERROR_SELECTED_SCANNER || 
                        ex.ErrCode == (int)ERROR_CODE.ERROR_SCANNER_NAME)
                    {
                        if (ProcFunc.ChangeScannerPort(PermanetBatchProfile, PermanetReadOnlySettings, true, true))
                        {
                            isScanRetried = true;
                            try
                            {
                                //スキャンイメージの登録
                                PermanetBatch.InsertScan(pageIndex, PermanetBatchProfile, GetThumbnailFactor(), 
                                                         doCheck2DBarcode, doAfterScanCorrection, replacePageCount, 
                                                         twainReplaceScan_RunWorkerCompleted);
                            }
                            catch (Exception e)
                            {
                                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to ReplaceScan", e));
                                pscEx = ProcFunc.GetPSCProcEx(e, (int)ERROR_CODE.ERROR_UNANTICIPATED);
                            }
                        }
                    }
                }

                // Without a retry (non-TWAIN driver, another error code, or a failed port change)
                // the original exception is converted with its own code.
                if (!isScanRetried)
                {
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to ReplaceScan", ex));
                    pscEx = ProcFunc.GetPSCProcEx(ex);
                }
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to AddScan", Ex));
                // Any other exception is reported as unanticipated.
                pscEx = ProcFunc.GetPSCProcEx(Ex, (int)ERROR_CODE.ERROR_UNANTICIPATED);
            }
            

            if (pscEx != null)
            {
                // On failure the window stops being kept on top, and the counts from
                // replaceScanArgs are sent along with the error.
                MainWin.Topmost = false;
                var data = new Dictionary<string, GenericData>();
                data.Add(CommonFunc.GENERIC_DATA_KEY.GroupCount.ToString(), new GenericData(this.replaceScanArgs.NewGroupCount));
                data.Add(CommonFunc.GENERIC_DATA_KEY.PageCount.ToString(), new GenericData(this.replaceScanArgs.NewPageCount));

                DoAfterOperation(pscEx, data);
            }


            return pscEx;
        }

        #endregion

        /// <summary>
        /// Returns the choice list text of the field whose ID equals filedId in the current
        /// document type. The loop does not stop at a match, so with duplicate IDs the last one
        /// wins. No match gives an empty string, and so does any exception raised while reading the
        /// field settings.
        /// </summary>
        private string GetChoiceListString(string filedId)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            try
            {
                string choiceList = string.Empty;
                foreach (var item in CurrentDocumentTypeBean.FieldSettingsList)
                {
                    if (item.m_strFieldID == filedId)
                    {
                        choiceList = item.ChoiceList.m_strChoiceList;
                    }
                }

                return choiceList;
            }
            catch
            {
                return string.Empty;

            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }

        }
    }
}
