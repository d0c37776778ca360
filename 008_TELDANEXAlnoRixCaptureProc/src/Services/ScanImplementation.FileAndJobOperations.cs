/*
 * Connects the scan service's incoming calls to the shared batch (PermanetBatch), the batch
 * profile and the main window. Page, file, filter and count operations run on the calling thread.
 * They check files with CheckFile before the batch changes and turn failures into
 * FaultException<PSCProcException>; DocumentAddFile instead returns its error in the result
 * dictionary. Release, Suspend, BatchSuspend and the scanner settings dialog first call
 * SetCallBackChannel, then queue their work on MainWin's dispatcher and return at once, handing
 * the outcome to DoAfterOperation later. SetCallBackResult stores the answers the client sends
 * back in fields and then raises getCallBackResult. Scan starts set the shared ProcessType before
 * calling ConfigScan.
 */
using DotCMIS.Client;
using DotCMIS.Enums;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.DetectProc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using Point = System.Windows.Point;
using PageInfo = TELDANEX.AlnoRix.Capture.API.Batch.PageInfo;

namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    /// <summary>
    /// スキャンに関するサービスを実装するクラス
    /// </summary>
    public partial class ScanImplementation : IScan
    {
        #region 公開会員関数

        public void MoveImage(int pageIndex, int[] pageMoveIndexList, DocumentTypeBean.SEP_INSERT_MODE insertMode)
        {
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            try
            {
                // The conversion goes by numeric value, so SEP_INSERT_MODE and MOVE_IMAGE_MODE
                // must keep the same underlying numbers for each mode, or the batch receives a
                // different move mode than the client asked for.
                BatchInfo.MOVE_IMAGE_MODE tempSepMode = (BatchInfo.MOVE_IMAGE_MODE)insertMode;
                PermanetBatch.MoveImage(pageIndex, pageMoveIndexList, tempSepMode);
                return;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to MoveImage", ex));
                // Any failure reaches the client as a FaultException carrying a PSCProcException
                // built from the caught exception. The same code value is used by every file and
                // page method in this class.
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        public void AddFile(string[] imageFullPath)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            Exception errorEx = null;
            try
            {
                // ファイルチェック
                CheckFile(imageFullPath, DocumentTypeBean.FILE_PROCESS_TYPE.ADD);

                // This flag receives AddFile's out value (whether the page limit was passed), which is not read
                // afterwards.
                bool buildXMLThumbnailCoordinates = false;
                // データ追加
                PermanetBatch.AddFile(imageFullPath, GetThumbnailFactor(), true, out buildXMLThumbnailCoordinates);

                return;
            }
            catch (Exception ex)
            {
                if (errorEx != null)
                {
                    ex = errorEx;
                }

                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to AddFile", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }

        }

        public Dictionary<string, GenericData> DocumentAddFile(int pageIndex, string[] imageFullPath) 
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            PSCProcException tempPSCProcExceptionResult= null;
            Exception errorEx = null;
            int Result = 0;

            try
            {
                // ファイルチェック
                CheckFile(imageFullPath, DocumentTypeBean.FILE_PROCESS_TYPE.INSERT);

                // データ追加
                PermanetBatch.DocumentAddFile(pageIndex, imageFullPath, ref Result, GetThumbnailFactor());

                // Unlike the other file methods, this one reports failure through the returned
                // dictionary rather than a fault. On success the exception entry holds null, so
                // callers must check DOCUMENT_ADD_ERR_EXCEP before trusting DOCUMENT_ADD_INDEX.
                return new Dictionary<string, GenericData>
                {
                    {CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_INDEX.ToString(), new GenericData(Result)},
                    {CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString(), new GenericData(tempPSCProcExceptionResult)}
                };


            }
            catch (Exception ex)
            {
                if (errorEx != null)
                {
                    ex = errorEx;
                }

                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DocumentAddFile", ex));

                // The fault is built but not thrown. It travels back in the dictionary under
                // DOCUMENT_ADD_ERR_EXCEP, so the client call itself completes normally.
                tempPSCProcExceptionResult= ProcFunc.GetPSCProcEx(ex, 10033);

                return new Dictionary<string, GenericData>
                {
                    {CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_INDEX.ToString(), new GenericData(Result)},
                    {CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString(), new GenericData(tempPSCProcExceptionResult)}
                };
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }

        }

        public void InsertFile(int pageIndex, string[] imageFullPath)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            Exception errorEx = null;
            try
            {
                // ファイルチェック
                CheckFile(imageFullPath, DocumentTypeBean.FILE_PROCESS_TYPE.INSERT);

                // ファイル挿入処理呼び出し
                PermanetBatch.InsertFile(pageIndex, imageFullPath, GetThumbnailFactor());

                return;
            }
            catch (Exception ex)
            {
                if (errorEx != null)
                {
                    ex = errorEx;
                }
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to InsertFile", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }

        }

        public void UpdateManualInputBatchFolder(ref DocumentTypeBean documentTypeBean, string batchFolderName)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // The manager updates the bean through ref, resolving the folder against the profile
            // folder taken from the permanent and read-only settings. The caller's bean reference
            // may therefore be replaced or changed when this returns.
            DocumentTypeBeanManager.Instance.UpdateManualInputBatchFolder(
                                                                            ref documentTypeBean,
                                                                            batchFolderName,
                                                                            CommonFunc.GetProfileFolder(PermanetSettings, PermanetReadOnlySettings),
                                                                            false
                                                                         );

            // Only the manual-input batch folder is copied into CurrentDocumentTypeBean; no other
            // change the manager made to the bean is carried over. Exceptions here are not turned
            // into a PSCProcException fault, and the End log is skipped when one occurs.
            CurrentDocumentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_strManualInputBatchFolder = documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_strManualInputBatchFolder;
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void SetCallBackResult(Dictionary<string, GenericData> args = null)
        {
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // A null argument counts as an empty set: no field changes, but getCallBackResult is
            // still set to true below.
            if (args == null)
            {
                args = new Dictionary<string, GenericData>();
            }

            // Each key is optional. A missing key leaves the matching field at its previous value,
            // and a value that does not parse falls back to a default. For example, "True" gives
            // messageResult true, while "yes" fails to parse and gives false.
            if (args.ContainsKey(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString()))
            {
                bool msgResult = false;
                if (bool.TryParse(args[CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString()].Object.ToString(),out msgResult))
                {
                    messageResult = msgResult;
                }
                else
                {
                    messageResult = false;
                }
            }

            if (args.ContainsKey(CommonFunc.GENERIC_DATA_KEY.PDFPassword.ToString()))
            {
                pdfPassword = args[CommonFunc.GENERIC_DATA_KEY.PDFPassword.ToString()].Object.ToString();
            }

            if (args.ContainsKey(CommonFunc.GENERIC_DATA_KEY.FTP_APPLYALL.ToString()))
            {
                bool ftpParameterApply = false;
                if (bool.TryParse(args[CommonFunc.GENERIC_DATA_KEY.FTP_APPLYALL.ToString()].Object.ToString(), out ftpParameterApply))
                {
                    // "True" becomes DIALOG_RESULT.OK, and "False" or any unparsable text becomes
                    // ID_CANCEL. The field is stored as an int, not a bool.
                    ftpDlgApply = ftpParameterApply ? (int)ConnDlg.DIALOG_RESULT.OK : (int)ConnDlg.DIALOG_RESULT.ID_CANCEL;
                }
                else
                {
                    ftpDlgApply = (int)ConnDlg.DIALOG_RESULT.ID_CANCEL;
                }
            }

            if (args.ContainsKey(CommonFunc.GENERIC_DATA_KEY.FTP_RESULT.ToString()))
            {
                int ftpHasRetried = 0;
                if (int.TryParse(args[CommonFunc.GENERIC_DATA_KEY.FTP_RESULT.ToString()].Object.ToString(), out ftpHasRetried))
                {
                    ftpDlgResult = ftpHasRetried;
                }
                else
                {
                    // A non-integer FTP result defaults to OK. A parsed integer is stored as is,
                    // with no check that it is a defined DIALOG_RESULT value.
                    ftpDlgResult = (int)ConnDlg.DIALOG_RESULT.OK;
                }
            }

            if (args.ContainsKey(CommonFunc.GENERIC_DATA_KEY.LockScannerProfileResult.ToString()))
            {
                int lockScannerProfileResult = -1;
                if (int.TryParse(args[CommonFunc.GENERIC_DATA_KEY.LockScannerProfileResult.ToString()].Object.ToString(), out lockScannerProfileResult))
                {
                    LockScannerProfileResult = lockScannerProfileResult;
                }
                else
                {
                    // -1 is both the starting value and the fallback, so text that does not parse
                    // and a literal -1 from the client are stored the same way.
                    LockScannerProfileResult = -1;
                }
            }
            // The flag is set only after all the fields above are written, so anything that checks
            // it sees the values from this call.
            getCallBackResult = true;
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        ///作成されたページ分割枚数を取得する
        /// </summary>
        public int GetSeparatorPageCount(int streamCounter, int sepIndex)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            try
            {
                int separatorCount = 0;

                // Assumes pages are ordered by ascending StreamCounter. The loop stops at the
                // first page whose counter is larger than the one requested. For example, with
                // counters [1, 1, 2, 2, 3] and streamCounter 2, pages 0 to 3 are checked, page 4
                // ends the loop, and only pages 2 and 3 are counted when their DocSepIndex equals
                // sepIndex.
                for (int i = 0; i < PermanetBatch.PageCount; i++)
                {
                    PageInfo pi = PermanetBatch.GetPageInfo(i);

                    if (pi.StreamCounter > streamCounter)
                    {
                        break;
                    }

                    if (pi.StreamCounter == streamCounter && pi.DocSepIndex == sepIndex)
                    {
                        separatorCount++;
                    }
                }

                // Returns 0 when no page matches, including when the batch is empty.
                return separatorCount;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetSeparatorPageCount", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        public void Release(DocumentTypeBean documentTypeBean, string jobID, bool isBatchRelease, string tempFolderPath)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The callback channel is captured while the incoming call is still running, before
            // the work moves to the UI thread.
            SetCallBackChannel();
            // プロシージャの呼び出しが成功しました。
            // このメソッドを終了する前に外枠画面をUIスレッドに送信します。
            MainWin.Dispatcher.BeginInvoke(new Action(() =>
            {
                // 内部処理を呼び出す
                DoRelease(documentTypeBean, jobID, isBatchRelease, tempFolderPath);

            }), DispatcherPriority.Normal, null);
        }

        public bool IsImageFromScanView()
        {
            return m_isImageFromScanView;
        }

        public void ShowScannerSettingsDialog(bool isBackToPrevStatus)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            SetCallBackChannel();

            // Declared outside the lambda and captured by it. It is set only inside the queued
            // work, after this method has already returned.
            PSCProcException procEx = null;
            // 待機状態
            MainWin.Dispatcher.BeginInvoke(new Action(() =>
            {
                // TWAINダイアログを表示
                try
                {
                    // Only the TWAIN driver type is checked against the disk-import permission
                    // and the scanner license. Other driver types go straight to the dialog.
                    if (PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
                    {
                        // A scanner name that contains "Import" marks the selection as the import
                        // source. That source skips the license check below but is rejected when
                        // disk import is not allowed.
                        bool isFromWIA = PermanetBatchProfile.ScannerName.Contains("Import");                        
                        if (!ProcFunc.IsDiskImportAllowed(MainWin.PermanetReadOnlySettings))
                        {
                            //Standardで WIA/DiskImportが禁止の場合は選択できないのでエラー
                            if (isFromWIA)
                            {
                                LoggerPSC.Default.Error(String.Format("Failed to ShowScannerSettingsDialog:{0}", PSCMessageID.PSC_1105_EC_PROHIBITED_DISK_IMPORT));
                                throw new Exception(PSCMessageID.PSC_1105_EC_PROHIBITED_DISK_IMPORT.ToString()); 
                            }
                        }

                        // スキャナー選択しているドライバーが許可ライセンスがなければ例外が発生する
                        if (!isFromWIA && !PSCLicenseFuncForProc.CheckScannerIsAvaliable(PermanetBatchProfile.ScannerName))
                        {
                            LoggerPSC.Default.Error(String.Format("Failed to ShowScannerSettingsDialog:{0}", PSCMessageID.PSC_1105_EC_PROHIBITED_DISK_IMPORT));
                            throw new Exception(PSCMessageID.PSC_1105_EC_PROHIBITED_DISK_IMPORT.ToString());
                        }
                    }
                    
                    // The window is made topmost before the driver dialog opens and is reset only
                    // on the failure path here. On success, the completion handler passed to
                    // ShowScanSettingsDialog takes over.
                    MainWin.Topmost = true;
                    PermanetBatchProfile.ShowScanSettingsDialog(handle, twainWorker_RunWorkerCompleted);
                }
                catch (Exception ex)
                {
                    MainWin.Topmost = false;
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to ShowScannerSettingsDialog", ex));
                    procEx = ProcFunc.GetPSCProcEx(ex, 10033);
                    // The call has already returned to the client, so the error is reported
                    // through DoAfterOperation instead of a thrown fault.
                    DoAfterOperation(procEx, null);
                }

                LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }), DispatcherPriority.Normal, null);
        }

        public void ReleasePage(bool isOnlyRemoveCopyData)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            //作成したすべてのバッチと生成したすべてのファイル(XML, JPEG, PDF, など)を削除します。
            try
            {
                // Errors are wrapped into a fault without an error log entry, and the End debug
                // line is written only when the release succeeds.
                PermanetBatch.ReleasePage();
            }
            catch (Exception e)
            {
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, 10033));
            }

            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary> 分割スキャン時の処理
        /// </summary>
        public void SeparatorScan(DocumentTypeBean documentTypeBean, DocumentTypeBean.SEPARATOR_TYPE sepType)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // Only DOC_SEPARATOR selects the synchronous splitter mode; every other separator type
            // selects the asynchronous one.
            if (sepType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
            {
                ProcessType = CommonFunc.PROCESS_TYPE.BatchSplitterScanSync;
            }
            else
            {
                ProcessType = CommonFunc.PROCESS_TYPE.BatchSplitterScanAsync;
            }

            // ProcessType is shared state and is assigned before ConfigScan is called, in the same
            // way as FieldScan does below.
            ConfigScan(documentTypeBean);
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));                
        }

        public void FieldScan(DocumentTypeBean documentTypeBean)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            ProcessType = CommonFunc.PROCESS_TYPE.FieldScanProc;

            ConfigScan(documentTypeBean);
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void Suspend(SuspendJobBean suspendJobBean, bool bTempFileSort, bool bIsCompleteBatch, bool jumpQC, bool isClearFilter)
        {
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            SetCallBackChannel();
            // プロシージャの呼び出しが成功しました。
            // このメソッドを終了する前に外枠画面をUIスレッドに送信します。
            MainWin.Dispatcher.BeginInvoke(new Action(() =>
            {
                PSCProcException procEx = null;
                
                // 内部処理を呼び出す
                SetSuspendJobBeanStatus(suspendJobBean, bIsCompleteBatch, jumpQC);
                // Calls the inner Suspend overload with no batch-separator list. Its
                // PSCProcException result is passed to DoAfterOperation to report back to the
                // client.
                procEx = Suspend(suspendJobBean, null, bTempFileSort, false, isClearFilter);
                
                DoAfterOperation(procEx);

            }), DispatcherPriority.Normal, null);
            // This End line is logged when the work has only been queued, so it usually appears
            // before the suspend itself has run.
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void Review(string batchJobID)
        {
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The flag is cleared before the review is queued, marking it as a normal job review.
            // ConfigReview sets the same flag to true.
            m_IsConfigJobScan = false;
            ReviewBeginInvoke(batchJobID, false, "");
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void BatchSuspend(string batchFolderName, bool isTestScan, bool bChangeJobState = false, bool jumpQC = false)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            SetCallBackChannel();
            // プロシージャの呼び出しが成功しました。
            // このメソッドを終了する前に外枠画面をUIスレッドに送信します。
            MainWin.Dispatcher.BeginInvoke(new Action(() =>
            {
                PSCProcException procEx = null;
                var results = new Dictionary<string, GenericData>();

                // バッチサスペンド
                if (DoBatchSuspend())
                {
                    // The job bean is built from the current document type and the scan start time
                    // stored when the scan began.
                    SuspendJobBean bean = CreateBatchSeparatorScanSuspendJobBean(CurrentDocumentTypeBean, ScanStartTime, isTestScan);

                    // An empty or null batchFolderName keeps the manual-input folder set by
                    // CreateBatchSeparatorScanSuspendJobBean.
                    if (!string.IsNullOrEmpty(batchFolderName))
                    {
                        bean.m_ManualInputBatchFolder = batchFolderName;
                    }
                    if (bChangeJobState)
                    {
                        SetSuspendJobBeanStatus(bean, true, jumpQC);
                    }
                    // BatchSepaSuspInfoBeanlst supplies the job IDs read below. It is indexed at 0
                    // after this call, so this path expects the list to hold at least one entry.
                    procEx = Suspend(bean, BatchSepaSuspInfoBeanlst, true);

                    results.Add(CommonFunc.GENERIC_DATA_KEY.FirstJobID.ToString(), new GenericData(BatchSepaSuspInfoBeanlst[0].m_JobID));

                    string jobIDs = string.Empty;

                    foreach (var batchsepaInfoBean in BatchSepaSuspInfoBeanlst)
	                {
                        // The IDs are joined in list order, each followed by a semicolon. For
                        // example, jobs A and B give "A;B;", with a trailing separator.
                        jobIDs = jobIDs + batchsepaInfoBean.m_JobID + ";";
	                }

                    results.Add(CommonFunc.GENERIC_DATA_KEY.JobIDs.ToString(), new GenericData(jobIDs));
                }

                DoAfterOperation(procEx, results);

            }), DispatcherPriority.Normal, null);            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public bool MoveProcWindowLocation(int top, int left)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            try
            {
                // Top and Left are set directly on the calling thread. Any exception is logged
                // with its message and turned into a false return rather than a fault.
                MainWin.Top = top;
                MainWin.Left = left;
                return true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to MoveProcWindowLocation.ErrorCode:{0}", ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        public void SetFilter(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.FILTER_KIND filterType)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The filter value is cast across two FILTER_KIND enums by its numeric value, so
                // the two enums must keep matching numbers.
                PermanetBatch.SetFilter((API.Batch.PageInfo.FILTER_KIND)filterType);
            }
            catch (Exception e)
            {
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, 10033));
            }

            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// クイックスキャン失敗時のくろーるバックキャンセル
        /// </summary>
        /// <returns></returns>
        public bool CancelRestore()
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // No restore work is done; the method returns true without touching the batch.
            bool RetVal = true;

            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return RetVal;
        }

        public void UpdateDocumentTypeBean(DocumentTypeBean documentTypeBean)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            try
            {
                // The current bean is replaced before the profile reset. If
                // ResetBatchProfileForConfigScan throws, CurrentDocumentTypeBean already holds the
                // new bean even though a fault is returned.
                CurrentDocumentTypeBean = documentTypeBean;
                ResetBatchProfileForConfigScan(documentTypeBean);
            }
            catch (Exception ex)
            {
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }

            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ASCが使用可能かどうか
        /// </summary>
        public bool IsASCEnable(bool bAfterScanCorrection, ReleaseSettingsInfo releaseSettingsInfo)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            bool bIsEnable = true;
            
            try
            {
                // The && operators short-circuit: when bAfterScanCorrection is false, the driver
                // and release settings are never queried. Any exception from those checks also
                // gives false.
                bIsEnable = bAfterScanCorrection &&
                            PermanetBatch.CheckIsASCDriverSupport() &&
                            CommonFunc.IsAssistedScanEnableFromReleaseSettings(releaseSettingsInfo);
            }
            catch (Exception)
            {
                bIsEnable = false;
            }

            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bIsEnable;
       }

        /// <summary>
        /// 設定ファイルのジョブの確認画面を表示
        /// </summary>
        /// <param name="profileFileName"></param>
        public void ConfigReview(string profileFileName)
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));

            m_IsConfigJobScan = true;

            // A config review has no batch job ID, so the fixed ID "ConfigJob" is passed with the
            // profile file name, and the flag above marks the scan as a config job.
            ReviewBeginInvoke("ConfigJob", true, profileFileName);

            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// 実行状態をアイドルに設定する
        /// </summary>
        public void SetExeToIdle(string jobId)
        {
            // Only the SUSPEND process key marks the suspend state as finished; any other key
            // marks the release state as finished for the given job.
            if (MainWin.ProcKey.Equals(CommonFunc.PROC_KEY.SUSPEND.ToString()))
            {
                SetSuspendExecState(CommonFunc.SUSPEND_EXEC_STATE.FIN, jobId);
            }
            else
            {
                SetReleaseExecState(CommonFunc.RELEASE_EXEC_STATE.FIN, jobId);
            }
        }
        /// <summary>
        /// すべてのページの対象となる画像済み取ったON/OFFPAGE、ON/OFFPAGE、サイド非表示ページ、チャンネルのインデックスを取得する
        /// </summary>
        /// <param name="pageIndex">対象のPAGEインデックス</param>
        /// <returns>対象PAGEのすべてのストリームの実インデックス</returns>
        public int[] GetPageAllStreamRealIndexs(int pageIndex)
        {
            // The batch's list is copied into a new array for the service result.
            List<int> info = PermanetBatch.GetPageAllStreamRealIndexs(pageIndex);
            return info.ToArray();
        }
        #endregion 公開会員関数

        #region おプライベート会員関数
        private void InitScanEvent()
        {
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // The handlers are registered through a static BatchInfo call, so they apply to scan
            // events in general rather than to one batch instance. One checks AIQC or multi-feed
            // support, and the other handles a scan that stops with a jam.
            BatchInfo.SetCommonScanEvents(
                                            new BatchInfo.CheckAiqcMarkHandler(DoCheckSupportAIQCOrMultiFeed),
                                            new BatchInfo.StopWithJamHandler(ScanJam)
                                         );
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        private void GetFieldXmlOutputInfo(string fieldID, ref string result)
        {
            // Looks up the field among the current document type's field settings using
            // PermanetStrings, and writes the text into result through ref.
            ProcFunc.GetFieldXmlOutputInfo(fieldID, CurrentDocumentTypeBean.FieldSettingsList, PermanetStrings, ref result);
        }

        private void InitCreateImageFile()
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // The thumbnail counter is reset to 0 before the image-creation thread is initialized,
            // so counting starts over for the new creation run.
            MainWin.CreateThumbnailCnt = 0;
            ThreadCreateImage.Init();
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        private void CheckThumbnailThreadCompleted()
        {            
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            CreateThumbnailDialog dialog = new CreateThumbnailDialog();
            // ShowDialog is modal and blocks until the thumbnail dialog closes, so the caller does
            // not continue until it is dismissed.
            dialog.ShowDialog();
            LoggerPSC.Default.Debug(String.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }        
        #endregion おプライベート会員関数

    }
}
