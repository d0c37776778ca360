/*
 * Runs the replace, assisted add, assisted replace and after-scan correction flows of the scan
 * thumbnail view model. The assisted entry points switch the global scan mode and then start a
 * BackgroundWorker. Its work marshals a capability check onto the UI dispatcher and stores the
 * result in assistedScanEnabled, and its completion handler then calls DoAddScan or DoReplaceScan.
 * DoReplaceScan turns the checked thumbnails into a start index and a page count, asks ScanChannel
 * to replace them, and hands off to a scan process worker. That worker's completion compares page
 * and group counts with the values taken before the scan, then rebuilds the view model and selects
 * the new pages. After-scan correction sends only the indices of qualifying checked pages, then
 * rebuilds and restores the earlier selection; the flows share GlobalVariablesModel.m_ScanMode,
 * assistedScanEnabled, Worker and the handler fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Threading;

//Custom Using
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using System.ServiceModel;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Windows.Media.Animation;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        #region Methods
        /// <summary>
        /// Button Assited Add Scan Proccess
        /// </summary>
        private void AssistedAddScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Both flags must be true; otherwise the method returns before the global scan
                // mode or the button state is touched.
                if (this.ButtonEnabled == false || this.IsAssistedAddScanEnabled == false)
                {
                    return;
                }

                // The mode is set before the worker starts because Worker_AssistedScanWork reads
                // GlobalVariablesModel.m_ScanMode to choose its error message.
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.ASSISTEDADDSCAN;
                SetScanVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ASSISTEDADDSCAN);

                // When m_bHasCheckedAssistedScan is true no check runs and no scan starts; the
                // else branch only resets the buttons.
                if (!this.m_bHasCheckedAssistedScan)
                {
                    // A new BackgroundWorker is created on each call and the doHandler and
                    // compHandler fields are overwritten, so the later detach steps in the
                    // completion methods act on this worker and these delegates.
                    this.Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_AssistedScanWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;

                    // Runs once the capability check has finished, because the DoWork body waits
                    // on a synchronous Dispatcher.Invoke. BackgroundWorker raises this on the
                    // thread that started it when that thread has a synchronization context.
                    // Removing chgHandler, which is never attached here, is a no-op for a C#
                    // event.
                    compHandler = new RunWorkerCompletedEventHandler
                            (
                                (param0, param1) =>
                                {

                                    if (this.Worker != null)
                                    {
                                        Worker.RunWorkerCompleted -= compHandler;
                                        Worker.DoWork -= doHandler;
                                        Worker.ProgressChanged -= chgHandler;
                                    }
                                    // A scan starts only when the check succeeded and the add-scan
                                    // flag is still set; in every other case the buttons are reset
                                    // and no scan runs.
                                    if (this.assistedScanEnabled == true && this.IsAddScanEnabled == true)
                                    {
                                        DoAddScan();
                                    }
                                    else
                                    {
                                        ResetButtonStatus(false, false);
                                    }
                                }
                            );

                    Worker.RunWorkerCompleted += compHandler;

                    // The worker was created a few lines above, so it is not busy here;
                    // RunWorkerAsync would throw InvalidOperationException on a busy worker.
                    if (!this.Worker.IsBusy)
                    {
                        try
                        {
                            this.Worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                }
                else
                {
                    ResetButtonStatus(false, false);
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AssistedAddScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// DoWork runs on a pool thread, but the whole check runs inside Dispatcher.Invoke on the
        /// main window's UI thread, so the pool thread waits until assistedScanEnabled is set. The
        /// Action&lt;string&gt; receives the empty string passed at the end and does not use it.
        /// </summary>
        private void Worker_AssistedScanWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>
                    (
                    delegate(string str)
                    {
                        try
                        {
                            // On success the document bean is put into scan mode true;
                            // DoReplaceScan later reads this through GetScanMode to disable the
                            // cancel button.
                            if (ScanChannel.IsAssistedScanEnable())
                            {
                                assistedScanEnabled = true;
                                DocumentBeanChannel.SetScanMode(true);
                            }
                            else
                            {
                                assistedScanEnabled = false;
                                // The unsupported message depends on the global mode, so the
                                // caller must set m_ScanMode before this runs.
                                if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.AFTERSCANCORRECTION)
                                {
                                    Utilities.Instance.PSCMessageBox(Strings.MsgNotSupportASCPSIPSetting, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                                }
                                else
                                {
                                    Utilities.Instance.PSCMessageBox(Strings.MsgAssistScanUnsupport, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                                }
                            }
                        }
                        catch (FaultException<PSCProcException> e1)
                        {
                            // A service fault counts as "not supported": assistedScanEnabled
                            // becomes false, so the completion handler resets the buttons instead
                            // of scanning.
                            assistedScanEnabled = false;
                            Utilities.Instance.ShowScanErrorMessage(e1.Detail, CommonFunc.PROCESS_TYPE.ASSISTEDADDSCAN);
                            LoggerPSC.Default.Error(string.Format("Failed to Worker_AssistedScanWork.ErrorCode:{0}", e1.Message));
                        }
                    }
                    ), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_AssistedScanWork.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// ScanThumbnail Area Instert Scan Proccess
        /// </summary>
        private void ReplaceScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Same guard pattern as the assisted entry points, here checking the replace-scan
                // flag.
                if (this.ButtonEnabled == false || this.IsReplaceScanEnabled == false)
                {
                    return;
                }

                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.REPLACESCAN;
                SetScanVisibility();
                // Main window events stay blocked until ReplaceScanWorkerCompleted runs, or until
                // an early exit or a catch in DoReplaceScan unblocks them.
                SetMainWindowEventBlock(true);
                SetButtonStatus(CommonFunc.PROCESS_TYPE.REPLACESCAN);
                // An earlier assisted check may have left DocumentBeanChannel in scan mode true; a
                // plain replace sets it back to false before scanning.
                if (this.assistedScanEnabled == true)
                {
                    DocumentBeanChannel.SetScanMode(false);
                }
                DoReplaceScan();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// Shared by the plain replace and the assisted-replace completion handler, so it must not
        /// assume either caller's setup beyond the scan mode already being set.
        /// </summary>
        private void DoReplaceScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                int allReplaceScanCount = 0;
                List<ScanThumbnailItemViewModel> itemViewModelList = this.itemViewModel.Cast<ScanThumbnailItemViewModel>().ToList();
                List<ScanThumbnailItemViewModel> selectedItemList = new List<ScanThumbnailItemViewModel>();
                // These counts are the baseline that ReplaceScanWorkerCompleted compares against
                // to decide whether the scan produced anything.
                int oldPageCount = ScanChannel.GetPageCount();
                int oldGroupCount = ScanChannel.GetGroupCount();
                int firstCheckedIndex = -1;


                // Without a document type nothing is scanned; the block and the buttons set by the
                // caller are undone here.
                if (GlobalVariablesModel.documentTypeBean == null)
                {
                    SetMainWindowEventBlock(false);
                    ResetButtonStatus(true, true);
                    return;
                }

                EventLogInfo eventInfo = new EventLogInfo(Const.EVENT_LOG_KIND.STARTSCAN,
                                                                Const.EVENT_LOG_MSG.REPLACE_SCAN);
                Utilities.Instance.PSCReportEvent(eventInfo, false);

                // In assisted scan mode the main window's cancel button is disabled for the
                // duration of the scan.
                if (DocumentBeanChannel.GetScanMode() && App.mainWin != null)
                {
                    App.mainWin.btnCancel.IsEnabled = false;
                }

                // selectedItemList keeps the display order of the checked items, so its first and
                // last entries are the first and last checked thumbnails.
                foreach (ScanThumbnailItemViewModel item in itemViewModelList)
                {
                    if (item.isChecked == true)
                    {
                        selectedItemList.Add(item);
                    }
                }

                // This becomes both the start index passed to ScanChannel.ReplaceScan and the
                // insert index used later to select the new images.
                firstCheckedIndex = GetFirstCheckedInScanJob(itemViewModelList);
                // DCScanCount is the number of index slots the last checked thumbnail spans, taken
                // as the gap to the next thumbnail's IndexItem. For example, IndexItem 7 followed
                // by 10 gives 3. If nothing is checked, looking up the last selected item throws
                // ArgumentOutOfRangeException, and the general catch unblocks the window and
                // resets the buttons.
                int DCScanCount = 0;
                {
                    // Get ScanCount
                    int lastSelectedIndex = itemViewModelList.IndexOf(selectedItemList[selectedItemList.Count() - 1]);
                    {
                        int lastImgInc = itemViewModelList[lastSelectedIndex].IndexItem;
                        {
                            if (lastSelectedIndex + 1 <= itemViewModelList.Count - 1)
                            {
                                int nextImgincr = itemViewModelList[lastSelectedIndex + 1].IndexItem;
                                DCScanCount = nextImgincr - lastImgInc;
                            }
                            else
                            {
                                // The last thumbnail has no successor, so its span comes from
                                // GetPageStreamCounter with its IndexItem and the page count taken
                                // before the scan.
                                DCScanCount = Utilities.Instance.GetPageStreamCounter(lastImgInc, oldPageCount);
                            }

                            // Get min and max index selected
                            {
                                int minSelectedIndex = 0;
                                int maxSelectedIndex = 0;
                                {
                                    if (selectedItemList != null && selectedItemList.Count > 0)
                                    {
                                        minSelectedIndex = selectedItemList[0].IndexItem;
                                        maxSelectedIndex = selectedItemList[selectedItemList.Count() - 1].IndexItem;
                                        int maxSelectedMultiImgNum = (int)selectedItemList[selectedItemList.Count() - 1].MultiImageNumber;
                                        // Extends the end of the range to the last slot of the
                                        // last checked thumbnail. For example, selected IndexItems
                                        // 4 and 7 with DCScanCount 3 and MultiImageNumber 1 give a
                                        // maximum of 7 + 3 - 1 = 9.
                                        maxSelectedIndex += DCScanCount - maxSelectedMultiImgNum;

                                        // Inclusive range size; in the same example 9 - 4 + 1 = 6
                                        // slots, indices 4 through 9. This local is separate from
                                        // the field of the same name that
                                        // ReplaceScanWorkerCompleted sets.
                                        allReplaceScanCount = maxSelectedIndex - minSelectedIndex + 1;
                                    }
                                    LoggerPSC.Default.Info(string.Format("ScanThumbnailViewModel.cs S0C003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                                    this.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.REPLACESCAN);
                                    ScanChannel.ReplaceScan(firstCheckedIndex, allReplaceScanCount, true);
                                    LoggerPSC.Default.Info(string.Format("ScanThumbnailViewModel.cs E0C003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));

                                    // Carries the baseline counts and the insert index that
                                    // ReplaceScanWorkerCompleted reads back from e.Result.
                                    CallBackArgument callBackArg = new CallBackArgument();
                                    callBackArg.scanThumbnailViewModel = this;
                                    callBackArg.iOldPageCount = oldPageCount;
                                    callBackArg.iOldGroupCount = oldGroupCount;
                                    callBackArg.iInsertIndex = firstCheckedIndex;


                                    // The method returns with the window still blocked;
                                    // Worker_ScanDisplayEndWork and ReplaceScanWorkerCompleted
                                    // finish the flow.
                                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart
                                        (
                                            this.Worker_ScanDisplayEndWork,
                                            ReplaceScanWorkerCompleted,
                                            true,
                                            callBackArg
                                        );
                                }
                            }
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> e)
            {
                Utilities.Instance.ShowScanErrorMessage(e.Detail, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                // A service fault is shown to the user, the checked documents are recounted, and
                // the window and buttons are released; the general catch below releases them
                // without a message.
                this.CountCheckedDocuments(1, false);
                SetMainWindowEventBlock(false);
                ResetButtonStatus(true, true);
                LoggerPSC.Default.Error(string.Format("Failed to DoReplaceScan.ErrorCode:{0}", e.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                SetMainWindowEventBlock(false);
                ResetButtonStatus(true, true);
                LoggerPSC.Default.Error(string.Format("Failed to DoReplaceScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// Completion of the replace scan run. It reports any error, decides from the page and
        /// group counts whether anything was scanned, refreshes the thumbnails, and always releases
        /// the window.
        /// </summary>
        private void ReplaceScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                CallBackArgument callBackArg = e.Result as CallBackArgument;
                // An error is reported, but the count comparison below still runs, so a run that
                // ended with an error yet changed the counts still refreshes the thumbnails.
                if (callBackArg.PSCProcEx != null)
                {
                    // Both codes show the same unregistered 2D barcode message and take priority
                    // over the cancellation check.
                    if (callBackArg.PSCProcEx.ErrorCode == 10031 ||
                        callBackArg.PSCProcEx.ErrorCode == 10054)
                    {
                        Utilities.Instance.PSCMessageBox(Strings.Msg2DBarcodeUnreg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    }
                    else if (GlobalVariablesModel.m_bIsScanCancelled)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        Utilities.Instance.PSCMessageBox(Strings.MsgCancelScan, Const.MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(callBackArg.PSCProcEx, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                    }

                }

                // Both counts are read from DataDictionary under the enum names as string keys,
                // and the (int) unboxing requires that the stored objects are boxed ints.
                int newPageCount = (int)callBackArg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.PageCount.ToString()].Object;
                int newGroupCount = (int)callBackArg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.GroupCount.ToString()].Object;

                // Check if scan done and scan on
                if (newPageCount != callBackArg.iOldPageCount || newGroupCount != callBackArg.iOldGroupCount)
                {
                    // The page delta is the number of new images to select. For example, old 20
                    // and new 23 give 3 images selected from the insert index; a change in the
                    // group count alone gives 0.
                    this.allReplaceScanCount = newPageCount - callBackArg.iOldPageCount;

                    // The edit is closed before SetScanViewModel rebuilds the items, and
                    // SelectNewImage runs against the rebuilt list.
                    ScanChannel.DoneEdit();

                    this.SetScanViewModel();

                    this.SelectNewImage(callBackArg.iInsertIndex, this.allReplaceScanCount);
                    if (this.view != null)
                    {
                        // Loaded priority runs after pending data binding and render work, so
                        // scrolling happens once the rebuilt thumbnails are laid out.
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
                        {
                            this.view.ScrollView();
                        }));
                    }
                }
                else
                {
                    //Check if scan on, but no images are scanned
                    this.CountCheckedDocuments(1, false);
                }

                // Runs whether or not anything was scanned, undoing the block set in ReplaceScan.
                SetMainWindowEventBlock(false);
                ResetButtonStatus(true, true);
                // Detaches the delegates stored in the handler fields from the current worker so a
                // later worker run does not invoke them again.
                if (this.Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }

            }
            catch (FaultException<PSCProcException> e1)
            {
                Utilities.Instance.ShowScanErrorMessage(e1.Detail, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScanWorkerComplete.ErrorCode:{0}", e1.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScanWorkerComplete.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// Button Assited Replace Scan Proccess
        /// </summary>
        private void AssistedReplaceScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Same guard pattern, checking the assisted-replace flag.
                if (this.ButtonEnabled == false || this.IsAssistedReplaceScanEnabled == false)
                {
                    return;
                }

                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.ASSISTEDREPLACESCAN;
                SetScanVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ASSISTEDREPLACESCAN);

                // Same structure as AssistedAddScan; only the completion action differs.
                if (!m_bHasCheckedAssistedScan)
                {
                    this.Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_AssistedScanWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;

                    compHandler = new RunWorkerCompletedEventHandler
                            (
                                (param0, param1) =>
                                {

                                    if (this.Worker != null)
                                    {
                                        Worker.RunWorkerCompleted -= compHandler;
                                        Worker.DoWork -= doHandler;
                                        Worker.ProgressChanged -= chgHandler;
                                    }
                                    // Buttons are reset before the decision; DoReplaceScan later
                                    // calls ResetButtonStatus(true, true) when it releases the
                                    // buttons or finishes.
                                    ResetButtonStatus(false, false);
                                    // Replace proceeds only when the check succeeded and the
                                    // replace-scan flag is set.
                                    if (this.assistedScanEnabled == true && this.IsReplaceScanEnabled == true)
                                    {
                                        DoReplaceScan();
                                    }
                                    else
                                    {
                                        ResetButtonStatus(false, false);
                                    }
                                }
                            );

                    Worker.RunWorkerCompleted += compHandler;

                    if (!this.Worker.IsBusy)
                    {
                        try
                        {
                            this.Worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                }
                else
                {
                    ResetButtonStatus(false, false);
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AssistedReplaceScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// Button After Scan Correction Proccess
        /// </summary>
        private void AfterScanCorrection()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (this.ButtonEnabled == false || this.IsAfterScanCorrectionEnabled == false)
                {
                    return;
                }

                // Worker_AssistedScanWork uses this mode to show the ASC/PSIP-specific unsupported
                // message.
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.AFTERSCANCORRECTION;
                SetScanVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);

                // Unlike the assisted entry points, no capability check runs here; scan mode is
                // switched on directly before the correction scan.
                if (!m_bHasCheckedAssistedScan)
                {
                    DocumentBeanChannel.SetScanMode(true);
                    DoAfterScanCorrection();
                }
                else
                {
                    ResetButtonStatus(false, false);
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrection.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        private void DoAfterScanCorrection()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The selection is saved because the completion handler rebuilds the view model;
                // SetSelectedItem restores it afterwards.
                this.afterScanCorrectionSelectedItem = GetSelectedItemList();
                List<ScanThumbnailItemViewModel> itemViewModelList = this.itemViewModel.Cast<ScanThumbnailItemViewModel>().ToList();
                List<int> indexList = new List<int>();
                foreach(ScanThumbnailItemViewModel item in itemViewModelList)
                {
                    if (item.isChecked == true)
                    {
                        int pagecount = ScanChannel.GetPageCount();
                        // Only pages with Filtered true and StreamCount 1 are sent; other checked
                        // pages are skipped without notice. For example, checked pages 3, 5 and 8,
                        // where page 5 has StreamCount 2, send [3, 8].
                        PageInfo foundpage = ScanChannel.GetPageInfo(item.IndexItem);
                        if(foundpage != null && foundpage.Filtered == true && foundpage.StreamCount == 1)
                        {
                            indexList.Add(item.IndexItem);
                        }
                    }
                }
                // When no page qualifies, nothing is sent: scan mode is switched back off and the
                // buttons are reset.
                if (indexList != null && indexList.Count > 0)
                {
                    // The indices go to ASCReplaceScan first; the worker then runs with a null
                    // argument, and AfterScanCorrectionWorkerComplete expects a CallBackArgument
                    // in e.Result.
                    ScanChannel.ASCReplaceScan(indexList.ToArray(), true);
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart
                        (
                            WorkSpaceInstance.Instance.Worker_ChannelCallBackWork,
                            this.AfterScanCorrectionWorkerComplete,
                            true,
                            null
                        );
                }
                else
                {
                    DocumentBeanChannel.SetScanMode(false);
                    ResetButtonStatus(true, true);
                }
            }
            catch (FaultException<PSCProcException> e1)
            {
                Utilities.Instance.ShowScanErrorMessage(e1.Detail, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                // On a service fault the error is shown, the checked documents are recounted and
                // the buttons are reset with (false, true); the general catch below only logs.
                this.CountCheckedDocuments(1, false);
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrection.ErrorCode:{0}", e1.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrection.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// Completion of the correction run. Unlike the replace path there is no count comparison,
        /// so the thumbnails are refreshed even after an error.
        /// </summary>
        private void AfterScanCorrectionWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                CallBackArgument callBackArg = e.Result as CallBackArgument;
                if (callBackArg.PSCProcEx != null)
                {
                    Utilities.Instance.ShowScanErrorMessage(callBackArg.PSCProcEx, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                }

                // The edit is closed before the rebuild, matching the replace completion order.
                ScanChannel.DoneEdit();

                this.SetScanViewModel();

                // Reapplies the selection captured in DoAfterScanCorrection to the rebuilt items.
                SetSelectedItem(this.afterScanCorrectionSelectedItem);
                if (this.view != null)
                {
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
                    {
                        this.view.ScrollView();
                    }));
                }

                // Buttons are re-enabled and the current worker's handler fields are detached, as
                // in ReplaceScanWorkerCompleted.
                ResetButtonStatus(true, true);
                if (this.Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (FaultException<PSCProcException> e1)
            {
                Utilities.Instance.ShowScanErrorMessage(e1.Detail, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrectionWorkerComplete.ErrorCode:{0}", e1.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrectionWorkerComplete.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        #endregion
    }
}
