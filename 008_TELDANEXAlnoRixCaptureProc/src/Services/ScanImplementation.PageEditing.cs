/*
 * Exposes page and separator editing of the scanned batch held in PermanetBatch through the IScan
 * service interface. Most methods log a Debug Start line, forward the call to PermanetBatch, log
 * any error, rethrow it as a FaultException<PSCProcException> with INVALID_SCANNER_STATUS, and log
 * End in a finally block. InsertScan is different: it sets ProcessType and a profile flag, then
 * queues the scan on the main window's dispatcher and returns at once. Its scan result goes to
 * twainInsertScan_RunWorkerCompleted, and its failures go to DoAfterOperation instead of being
 * thrown. GetPageInfo returns null on failure, and DoBatchSuspend has no exception handling. The
 * ReplaceScan overload and ASCReplaceScan only shape their arguments for the four-argument
 * ReplaceScan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.API;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;
using System.ServiceModel;
using System.ComponentModel;
using DetectProc = TELDANEX.AlnoRix.Capture.DetectProc.Interface;
using System.Windows.Forms;
using PageInfo = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo;

namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    /// <summary>
    /// ScanImplementation
    /// </summary>
    public partial class ScanImplementation : IScan
    {
        #region Public method.

        /// <summary>
        /// InsertScan
        /// </summary>
        /// <param name="pageIndex">The index of page to be inserted.</param>
        /// <param name="doCheck2DBarcode">True to do check 2D barcode, otherwise false.</param>
        public void InsertScan(int pageIndex, bool doCheck2DBarcode)
        {
            // Only the state changes and the queuing run on the calling thread. The scan itself
            // runs later inside the dispatcher lambda, so the caller never sees an exception from
            // the scanner. The End log is written inside the lambda, so it marks the end of the
            // queued job, not the moment this method returns.
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // ProcessType is set before the scan is queued. DoBatchSuspend reads it and returns
            // true only for BATCH_SCAN_AFTER_EDIT, so an insert scan never counts as a suspendable
            // batch.
            ProcessType = CommonFunc.PROCESS_TYPE.PAGE_INSERT;
            // The flag is cleared on the shared profile before the job is queued.
            // PermanetBatch.InsertScan below receives the same profile object, so it sees the flag
            // already false.
            PermanetBatchProfile.DoScanDisplayPages = false;
            // This runs on the calling thread before BeginInvoke, so it runs in the context of the
            // incoming call rather than inside the queued job.
            SetCallBackChannel();
            // BeginInvoke does not wait for the job. The lambda captures pageIndex and
            // doCheck2DBarcode and runs at Normal priority on the main window's UI thread.
            App.mainWin.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The flag is cleared at the start of every queued insert job, before any scanner
                // call is made.
                isPageScanHasEx = false;
                // psce stays null when the scan starts without error. Each catch below sets it,
                // and a non-null value sends the job down the error path after the try.
                PSCProcException psce = null;
                try
                {
                    // The scanner and license check comes first. If it throws, no image file is
                    // prepared and PermanetBatch.InsertScan is never called.
                    ProcFunc.CheckScannerByLicense(PermanetBatchProfile.ScannerName, PermanetBatchProfile, PermanetReadOnlySettings);
                    if (doCheck2DBarcode)
                    {
                        // The image file is prepared only when the 2D barcode check is requested,
                        // and always before the scan starts.
                        this.InitCreateImageFile();
                    }
                    // The window is raised to topmost before scanning. Only the error path below
                    // resets it; a scan that starts without error leaves it set here.
                    MainWin.Topmost = true;
                    // This starts the scan and registers twainInsertScan_RunWorkerCompleted as the
                    // completion handler, so scan results arrive there rather than back in this
                    // lambda. If the call returns without throwing, psce stays null and the job
                    // ends without calling DoAfterOperation.
                    this.PermanetBatch.InsertScan(pageIndex, this.PermanetBatchProfile, this.GetThumbnailFactor(), doCheck2DBarcode, false, 0,
                        new RunWorkerCompletedEventHandler(this.twainInsertScan_RunWorkerCompleted));
                }
                catch (FaultException<PSCProcException> fact)
                {
                    // A fault that already carries PSCProcException detail reuses that detail
                    // object. Its error code is overwritten with DETECT_SCANNER_ERROR whatever it
                    // held before, and nothing is logged in this branch.
                    psce = fact.Detail;
                    psce.ErrorCode = (int)PSCProcStatusCode.DETECT_SCANNER_ERROR;
                }
                catch (API.Util.PSCException e)
                {
                    // Only a TWAIN driver can get a retry. Every other driver type falls to the
                    // else branch, which logs the error and converts it without an explicit status
                    // code, unlike the general catch further down.
                    if (PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
                    {
                        // Only the DETECT_SCANNER_ERROR and SCANNING_IS_INTERRUPTED codes are
                        // worth a port change. Any other code is logged and converted in the same
                        // way as for a non-TWAIN driver.
                        if (e.ErrCode == (int)PSCProcStatusCode.DETECT_SCANNER_ERROR || e.ErrCode == (int)PSCProcStatusCode.SCANNING_IS_INTERRUPTED)
                        {
                            // When ChangeScannerPort returns true, the insert scan is tried again
                            // with the same arguments and the same completion handler. When it
                            // returns false, the original PSCException is the one that gets
                            // reported.
                            if (ProcFunc.ChangeScannerPort(PermanetBatchProfile, PermanetReadOnlySettings, true, true))
                            {
                                try
                                {
                                    // There is only one retry. If it throws, the new exception is
                                    // logged and reported with INVALID_SCANNER_STATUS, and the
                                    // first exception is not kept.
                                    this.PermanetBatch.InsertScan(pageIndex, this.PermanetBatchProfile, this.GetThumbnailFactor(), doCheck2DBarcode, false, 0,
                                        new RunWorkerCompletedEventHandler(this.twainInsertScan_RunWorkerCompleted));
                                }
                                catch (Exception ex)
                                {
                                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to InsertScan", ex));
                                    psce = ProcFunc.GetPSCProcEx(ex, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS);
                                }
                            }
                            else
                            {
                                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to InsertScan", e));
                                psce = ProcFunc.GetPSCProcEx(e);
                            }
                        }
                        else
                        {
                            LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to InsertScan", e));
                            psce = ProcFunc.GetPSCProcEx(e);
                        }
                    }
                    else
                    {
                        LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to InsertScan", e));
                        psce = ProcFunc.GetPSCProcEx(e);
                    }
                }
                catch (Exception e)
                {
                    // This catches everything not handled above, including exceptions from
                    // InitCreateImageFile. They are reported with INVALID_SCANNER_STATUS.
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to InsertScan", e));
                    psce = ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS);
                }
                // The job runs on the dispatcher with no caller left to throw to. Failures are
                // therefore reported through DoAfterOperation, after topmost is cleared so the
                // window does not stay above others on error.
                if (psce != null)
                {
                    MainWin.Topmost = false;
                    DoAfterOperation(psce, null);
                }
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }), System.Windows.Threading.DispatcherPriority.Normal);

            return;
        }

        /// <summary>
        /// ReplaceScan
        /// </summary>
        /// <param name="pageIndex">The index of page to be replaced.</param>
        /// <param name="replacePageCount">Define the page number to be replaced.</param>
        /// <param name="doCheck2DBarcode">True to do check 2D barcode, otherwise false.</param>
        public void ReplaceScan(int pageIndex, int replacePageCount, bool doCheck2DBarcode)
        {
            // A single index is wrapped in a one-element array. For example, pageIndex 4 becomes {
            // 4 }, and replacePageCount is passed through unchanged.
            int[] pageIndexList = new int[]
            {
                pageIndex
            };
            // This overload passes false as the third argument, while ASCReplaceScan passes true.
            // The two entry points differ only in that flag and in how the count is chosen.
            ReplaceScan(pageIndexList, replacePageCount, false, doCheck2DBarcode);
            return;
        }

        /// <summary>
        /// ASCReplaceScan
        /// </summary>
        /// <param name="pageIndexes">The index of pageIndex to be replaced.</param>
        public void ASCReplaceScan(int[] pageIndexes, bool doCheck2DBarcode)
        {
            // The replace count is fixed at 1 whatever the array length is. For example, { 2, 5 }
            // is forwarded with count 1 and the flag set to true.
            ReplaceScan(pageIndexes, 1, true, doCheck2DBarcode);
            return;
        }

        /// <summary>
        /// CancelScan
        /// </summary>
        public void CancelScan()
        {
            // From here on, most methods share one shape: a Start log, a direct call on
            // PermanetBatch, a catch that logs and wraps the error, and a finally that logs End
            // whether the call returns or throws.
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                this.PermanetBatch.CancelScan();
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to CancelScan", e));
                // The error is logged first and then wrapped in a typed fault with
                // INVALID_SCANNER_STATUS, so the service client receives a PSCProcException rather
                // than a raw exception.
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// GetPageInfo
        /// </summary>
        public PageInfo GetPageInfo(int pageIndex)
        {
            // Unlike its neighbours, this method swallows every error and returns null without
            // logging it. Callers must check the result for null.
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The API page info is converted to the interface bean type. The PageInfo alias at
                // the top points at the bean type, which is why the API type is written out in
                // full here.
                API.Batch.PageInfo apiPageInfo = this.PermanetBatch.GetPageInfo(pageIndex);
                return ProcFunc.ConvertPageInfoToCapture(apiPageInfo);
            }
            catch
            {
                // The bare catch also covers a null PermanetBatch and an index the batch rejects.
                // All of them look the same to the caller: a null result.
                return null;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// GetScanStreamCount.
        /// </summary>
        /// <param name="pageSide">An enumerable constant that specifies the page side.</param>
        /// <returns>Return the scanner stream if successful.</returns>
        public int GetScanStreamCount(PageInfo.PAGE_SIDE pageSide)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The interface page side value is converted to the API enum before the batch is
                // queried.
                return this.PermanetBatch.GetScanStreamCount(ProcFunc.ConvertPageSideToAPI(pageSide));
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetScanStreamCount", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// GetGroupCount
        /// </summary>
        public int GetGroupCount()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The group count returned is the batch's document separator count, not a
                // separately stored value.
                return this.PermanetBatch.DocSepCount;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetGroupCount", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// GetPageCount
        /// </summary>
        public int GetPageCount()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // This is the only method here that checks PermanetBatch for null, and it returns
                // 0 when there is no batch. The other methods reach the catch through a
                // NullReferenceException and throw a fault instead.
                if (this.PermanetBatch != null)
                {
                    return this.PermanetBatch.PageCount;
                }
                return 0;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetPageCount", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// GetSeparatorString
        /// </summary>
        public string GetSeparatorString(int separatorIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            try
            {
                // The caller's index is one-based and is shifted to zero-based. For example,
                // separatorIndex 1 reads separator 0, and separatorIndex 0 asks the batch for
                // index -1.
                API.Batch.SeparatorInfo sepInfo = this.PermanetBatch.GetDocSeparatorInfo(separatorIndex - 1);
                return sepInfo.SeparatorString;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetSeparatorString", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// GetBatchSeparatorString
        /// </summary>
        public string GetBatchSeparatorString(int separatorIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Batch separators are looked up with the index unchanged, unlike
                // GetSeparatorString, which subtracts one. The two methods use different index
                // bases.
                API.Batch.SeparatorInfo batchSepInfo = this.PermanetBatch.GetBatchSeparatorInfo(separatorIndex);
                return batchSepInfo.SeparatorString;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetBatchSeparatorString", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// DeletePage
        /// </summary>
        public void DeletePage(int[] pageIndexs)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The whole index array is forwarded in one call, so each listed page is deleted
                // by a single batch operation.
                this.PermanetBatch.DeleteStreamOnePage(pageIndexs);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DeletePage", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// RotateImage
        /// </summary>
        public void RotateImage(int pageIndex, DocumentTypeBean.ROTATE_DEGREES degrees)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Rotate takes an array, so the single page is wrapped in a one-element list.
                List<int> rotateList = new List<int>();
                rotateList.Add(pageIndex);
                // ORIENTATION_0 is the fallback. Any degrees value that is not CCW90, CW180 or
                // CW90 still reaches Rotate, with ORIENTATION_0 as the orientation.
                API.Batch.PageInfo.PAGE_ORIENTATION rotateDir = API.Batch.PageInfo.PAGE_ORIENTATION.ORIENTATION_0;
                switch (degrees)
                {
                    case DocumentTypeBean.ROTATE_DEGREES.CCW90:
                        // Orientations are measured clockwise, as CW90 maps to 90 and CW180 to
                        // 180. A counter-clockwise quarter turn therefore equals a clockwise turn
                        // of 270.
                        rotateDir = API.Batch.PageInfo.PAGE_ORIENTATION.ORIENTATION_270;
                        break;
                    case DocumentTypeBean.ROTATE_DEGREES.CW180:
                        rotateDir = API.Batch.PageInfo.PAGE_ORIENTATION.ORIENTATION_180;
                        break;
                    case DocumentTypeBean.ROTATE_DEGREES.CW90:
                        rotateDir = API.Batch.PageInfo.PAGE_ORIENTATION.ORIENTATION_90;
                        break;
                    default:
                        break;
                }

                // All four outcomes of the switch reach this call, so a rotate request always goes
                // to the batch unless building the list throws.
                this.PermanetBatch.Rotate(rotateList.ToArray(), rotateDir);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to RotateImage", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// IsEnableRedo
        /// </summary>
        /// <returns>True if it can be Redo, otherwise false.</returns>
        public bool IsEnableRedo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The answer comes straight from the batch's own undo/redo history, and this class
                // adds no state of its own.
                return this.PermanetBatch.IsEnableRedo();
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to IsEnableRedo", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// IsEnableUndo
        /// </summary>
        /// <returns>True if it can be Undo, otherwise false.</returns>
        public bool IsEnableUndo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                return this.PermanetBatch.IsEnableUndo();
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to IsEnableUndo", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// DoneEdit
        /// </summary>
        public void DoneEdit()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The batch is told that editing is finished. Any error it raises is returned to
                // the client as a fault.
                this.PermanetBatch.DoneEdit();
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DoneEdit", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// EditUndo
        /// </summary>
        public void EditUndo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Undo and Redo below act on the history kept by PermanetBatch. IsEnableUndo and
                // IsEnableRedo report whether either step is currently possible.
                this.PermanetBatch.Undo();
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to EditUndo", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// EditRedo
        /// </summary>
        public void EditRedo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                this.PermanetBatch.Redo();
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to EditRedo", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// CutPage
        /// </summary>
        public void CutPage(int[] pageIndexList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Cut and copy take an array of page indexes, while PastePage takes one target
                // index. This method forwards the array as is.
                this.PermanetBatch.CutPage(pageIndexList);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to CutPage", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// CopyPage
        /// </summary>
        public void CopyPage(int[] pageIndexList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                this.PermanetBatch.CopyPage(pageIndexList);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to CopyPage", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// PastePage
        /// </summary>
        public void PastePage(int pageIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Only the target index is passed. The pages to paste are whatever the batch took
                // from an earlier CutPage or CopyPage.
                this.PermanetBatch.PastePage(pageIndex);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to PastePage", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// DoBatchSuspend
        /// </summary>
        public bool DoBatchSuspend()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // result starts false. For example, a BATCH_SCAN_AFTER_EDIT process with 3 pages
            // returns true, while the same process with 0 pages, or a PAGE_INSERT process with any
            // page count, returns false.
            bool result = false;
            // This has no try block, so a null PermanetBatch is not mapped to a fault here. The
            // page count is read only when ProcessType is BATCH_SCAN_AFTER_EDIT, the scan of a
            // profile with batch separators.
            if (this.ProcessType == CommonFunc.PROCESS_TYPE.BATCH_SCAN_AFTER_EDIT && this.PermanetBatch.PageCount > 0)
            {
                result = true;
            }
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// Mark
        /// </summary>
        public void Mark(int pageIndex, PageInfo.MARK_STATE markState)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                List<int> markList = new List<int>();
                markList.Add(pageIndex);
                // The cast converts the enum by its underlying number. The interface and API
                // MARK_STATE enums must therefore keep the same numeric value for each state.
                this.PermanetBatch.Mark(markList.ToArray(), (API.Batch.PageInfo.MARK_STATE)markState);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to Mark", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Unmark
        /// </summary>
        public void Unmark(int pageIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                List<int> markList = new List<int>();
                markList.Add(pageIndex);
                // A single page is wrapped in a one-element array for the batch call. UnmarkAll
                // below needs no index.
                this.PermanetBatch.Unmark(markList.ToArray());
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to Unmark", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// UnmarkAll
        /// </summary>
        public void UnmarkAll()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                this.PermanetBatch.UnmarkAll();
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to UnmarkAll", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// AddSeparator
        /// </summary>
        public void AddSeparator(string separatorString)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Only the separator string is passed, with no index, so the batch decides where
                // the new separator goes.
                this.PermanetBatch.AddDocSeparator(separatorString);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to AddSeparator", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// InsertSeparator
        /// </summary>
        public void InsertSeparator(int index, string separatorString, DocumentTypeBean.SEP_INSERT_MODE sepInsertMode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The insert mode is converted by its numeric value, so SEP_INSERT_MODE and
                // INSERT_SEP_MODE must use the same value for each mode.
                BatchInfo.INSERT_SEP_MODE insertSepMode = (BatchInfo.INSERT_SEP_MODE)sepInsertMode;
                this.PermanetBatch.InsertDocSeparator(index, separatorString, insertSepMode);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to InsertSeparator", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// DeleteSeparator
        /// </summary>
        public void DeleteSeparator(int sepIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // sepIndex is passed unchanged, unlike GetSeparatorString, which subtracts one
                // before its lookup.
                this.PermanetBatch.DeleteDocSep(sepIndex);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DeleteSeparator", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// UpdateSeparatorString
        /// </summary>
        public void UpdateSeparatorString(int sepIndex, string separatorString)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The separator text is replaced at sepIndex, passed unchanged, in the same way as
                // DeleteSeparator.
                this.PermanetBatch.EditDocSep(sepIndex, separatorString);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to UpdateSeparatorString", e));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(e, (int)PSCProcStatusCode.INVALID_SCANNER_STATUS));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        #endregion
    }
}
