/*
 * Runs an "add scan" on the thumbnail list and refreshes the list when the scan ends. AddScan
 * checks that the buttons allow it, blocks the main window and hands over to DoAddScan. DoAddScan
 * reads the position of the vertical insert indicator, its adorners and the separator groups, and
 * from them picks DocumentAddScan, InsertScan or a plain AddScan on ScanChannel. It then starts a
 * worker: Worker_ScanDisplayEndWork polls off the UI thread until the scan ends, and
 * AddScanWorkerCompleted compares page and group counts with those taken before the scan to
 * rebuild, select and scroll. The counts and the insert index travel in a CallBackArgument, while
 * GlobalVariablesModel and m_iCurrentScanCount are shared by all the steps.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Entry point for the add-scan command, and a silent no-op while ButtonEnabled or
        /// IsAddScanEnabled is false. The scan mode, the window block and the button state are all
        /// set before DoAddScan runs. DoAddScan catches its own exceptions, so the catch here
        /// mostly covers these setup steps: it unblocks the window so the UI is not left frozen.
        /// </summary>
        private void AddScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (ButtonEnabled == false || IsAddScanEnabled == false)
                {
                    return;
                }
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.ADDSCAN;
                SetScanVisibility();
                SetMainWindowEventBlock(true);
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PROCESS_SCAN);
                // With assisted scanning on, the channel's scan mode is switched off before
                // dispatching, so the GetScanMode check in DoAddScan sees false and leaves the
                // cancel button alone.
                if (assistedScanEnabled == true)
                {
                    DocumentBeanChannel.SetScanMode(false);
                }
                DoAddScan();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AddScan.ErrorCode:{0}", ex.Message));
                SetMainWindowEventBlock(false);
                ResetButtonStatus(true, true);
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Chooses where the new pages go and starts the scan on ScanChannel, then starts the
        /// background worker whose completion handler unblocks the UI. Each branch calls
        /// SetScanDisplayInfo with the matching process type just before the channel call.
        /// </summary>
        private void DoAddScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Stays -1 unless an insert branch needs the IndexItem to insert before.
            int iNextIndex = -1;
            try
            {
                LoggerPSC.Default.Info(string.Format("ScanThumbnailViewModel.cs S0C002 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean == null ? null : GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                // Without a document type or an item list nothing is scanned and no worker is
                // started. The block and buttons must be undone here, because no completion
                // handler will ever run to do it.
                if (GlobalVariablesModel.documentTypeBean == null || itemViewModel == null)
                {
                    SetMainWindowEventBlock(false);
                    ResetButtonStatus(true, false);
                    return;
                }
                // These counts are taken before scanning. The completion handler subtracts them
                // from the new counts to find how many pages arrived, e.g. 10 before and 13 after
                // gives 3 new pages.
                int iOldPageCount = ScanChannel.GetPageCount();
                int iOldGroupCount = ScanChannel.GetGroupCount();
                int iIndexInsert = GetVerticalIndicatorPageIndex();

                EventLogInfo info = new EventLogInfo(Const.EVENT_LOG_KIND.STARTSCAN, Const.EVENT_LOG_MSG.ADD_SCAN);
                Utilities.Instance.PSCReportEvent(info, false);

                if (DocumentBeanChannel.GetScanMode() && App.mainWin != null)
                {
                    App.mainWin.btnCancel.IsEnabled = false;
                }

                // The indicator sits on an item that has a successor. For example, with Count 5
                // and index 2, iNextIndex starts as item[3].IndexItem.
                if (iIndexInsert >= 0 && iIndexInsert < itemViewModel.Count - 1)
                {
                    iNextIndex = itemViewModel[iIndexInsert + 1].IndexItem;
                    // First case: the item before the indicator belongs to another separator group
                    // and shows its after-adorner, so the pages are appended to that previous
                    // item's document. The iIndexInsert > 0 test short-circuits before
                    // item[iIndexInsert - 1] is read.
                    if (iIndexInsert > 0 &&
                        ScanChannel.GetPageInfo(itemViewModel[iIndexInsert - 1].IndexItem).SeparatorIndex !=
                        ScanChannel.GetPageInfo(itemViewModel[iIndexInsert].IndexItem).SeparatorIndex &&
                        itemViewModel[iIndexInsert - 1].AdornerVisibleAfter)
                    {
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_DOCADDSCAN);
                        ScanChannel.DocumentAddScan(itemViewModel[iIndexInsert - 1].IndexItem, true);
                    }
                    else if (SelectedPageCount > 0 &&
                             ScanChannel.GetPageInfo(itemViewModel[iIndexInsert].IndexItem).SeparatorIndex !=
                             ScanChannel.GetPageInfo(iNextIndex).SeparatorIndex)
                    {
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_DOCADDSCAN);
                        ScanChannel.DocumentAddScan(itemViewModel[iIndexInsert].IndexItem, true);
                    }
                    else
                    {
                        // Otherwise a plain insert. With no selection it goes before the indicator
                        // item itself, and with a selection before the item after it. For example,
                        // with index 2 and no selection the call is InsertScan(item[2].IndexItem);
                        // with a selection it is InsertScan(item[3].IndexItem).
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.INSERT_SCAN);
                        if (SelectedPageCount <= 0)
                        {
                            iNextIndex = itemViewModel[iIndexInsert].IndexItem;
                        }
                        ScanChannel.InsertScan(iNextIndex, true);
                    }
                }
                else if (iIndexInsert == itemViewModel.Count - 1)
                {
                    // With no selection and the before-adorner showing on the last item, the pages
                    // are inserted ahead of it.
                    if (itemViewModel.Count > 0 && SelectedPageCount <= 0 && itemViewModel[iIndexInsert].AdornerVisible)
                    {
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.INSERT_SCAN);
                        iNextIndex = itemViewModel[iIndexInsert].IndexItem;
                        ScanChannel.InsertScan(iNextIndex, true);
                    }
                    else if (itemViewModel.Count > 1)
                    {
                        // The after-adorner on the last item or on the one before it decides
                        // between joining the previous document, when the two sit in different
                        // separator groups, and inserting before the last item, when they share a
                        // group.
                        if (SelectedPageCount <= 0 && (itemViewModel[iIndexInsert].AdornerVisibleAfter ||
                            itemViewModel[iIndexInsert - 1].AdornerVisibleAfter))
                        {
                            if (ScanChannel.GetPageInfo(itemViewModel[iIndexInsert].IndexItem).SeparatorIndex !=
                                ScanChannel.GetPageInfo(itemViewModel[iIndexInsert - 1].IndexItem).SeparatorIndex)
                            {
                                SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_DOCADDSCAN);
                                ScanChannel.DocumentAddScan(itemViewModel[iIndexInsert - 1].IndexItem, true);
                            }
                            else
                            {
                                SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.INSERT_SCAN);
                                iNextIndex = itemViewModel[iIndexInsert].IndexItem;
                                ScanChannel.InsertScan(iNextIndex, true);
                            }
                        }
                        else if (iIndexInsert == itemViewModel.Count - 1 &&
                                 ScanChannel.GetPageInfo(
                                     itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex <
                                 iOldGroupCount)
                        {
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_DOCADDSCAN);
                            ScanChannel.DocumentAddScan(itemViewModel[itemViewModel.Count - 1].IndexItem, true);
                        }
                        else
                        {
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_SCAN);
                            ScanChannel.AddScan(true);
                        }
                    }
                    else if (itemViewModel.Count == 1)
                    {
                        if (SelectedPageCount <= 0 && itemViewModel[iIndexInsert].AdornerVisible)
                        {
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.INSERT_SCAN);
                            iNextIndex = itemViewModel[iIndexInsert].IndexItem;
                            ScanChannel.InsertScan(iNextIndex, true);
                        }
                        else if (SelectedPageCount <= 0 && itemViewModel[iIndexInsert].AdornerVisibleAfter)
                        {
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_DOCADDSCAN);
                            ScanChannel.DocumentAddScan(
                                itemViewModel[itemViewModel.Count - 1].IndexItem, true);
                        }
                        else if (
                            ScanChannel.GetPageInfo(itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex <
                            iOldGroupCount)
                        {
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_DOCADDSCAN);
                            ScanChannel.DocumentAddScan(
                                itemViewModel[itemViewModel.Count - 1].IndexItem, true);
                        }
                        else
                        {
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_SCAN);
                            ScanChannel.AddScan(true);
                        }
                    }
                    else
                    {
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_SCAN);
                        ScanChannel.AddScan(true);
                    }
                }
                else if (itemViewModel.Count == 1 && itemViewModel[0].AdornerVisibleAfter)
                {
                    if (ScanChannel.GetPageInfo(itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex
                        < iOldGroupCount)
                    {
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_DOCADDSCAN);
                        ScanChannel.DocumentAddScan(itemViewModel[itemViewModel.Count - 1].IndexItem, true);
                    }
                    else
                    {
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_SCAN);
                        ScanChannel.AddScan(true);
                    }
                }
                else if (itemViewModel[itemViewModel.Count - 1].AdornerVisibleAfter &&
                         ScanChannel.GetPageInfo(itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex <
                         iOldGroupCount)
                {
                    SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_DOCADDSCAN);
                    ScanChannel.DocumentAddScan(itemViewModel[itemViewModel.Count - 1].IndexItem, true);
                }
                else
                {
                    SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.PROCESS_SCAN);
                    ScanChannel.AddScan(true);
                }
                LoggerPSC.Default.Info(string.Format("ScanThumbnailViewModel.cs E0C002 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                // The argument carries the pre-scan counts and the insert index to both worker
                // handlers, and the worker hands it back as e.Result on every path. The handler
                // signatures match BackgroundWorker's DoWork and RunWorkerCompleted events. The
                // main window stays blocked until the completion handler runs.
                CallBackArgument arg = new CallBackArgument();
                arg.scanThumbnailViewModel = this;
                arg.iOldPageCount = iOldPageCount;
                arg.iOldGroupCount = iOldGroupCount;
                arg.iInsertIndex = iIndexInsert;
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true).WorkerStart(Worker_ScanDisplayEndWork, AddScanWorkerCompleted, true, arg);
            }
            catch (FaultException<PSCProcException> fe)
            {
                // A proc fault while dispatching shows the scan error and recounts the checked
                // documents before unblocking. The generic catch below resets buttons with a
                // second argument of true instead.
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.PROCESS_SCAN);
                CountCheckedDocuments(1, false);
                SetMainWindowEventBlock(false);
                ResetButtonStatus(true, false);
                LoggerPSC.Default.Error(string.Format("Failed to execAdd.ErrorCode:{0}", fe.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DoAddScan.ErrorCode:{0}", ex.Message));
                SetMainWindowEventBlock(false);
                ResetButtonStatus(true, true);
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Runs when the worker finishes. It reports any scan error first, and then still rebuilds,
        /// selects and scrolls for whatever pages did arrive.
        /// </summary>
        private void AddScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                CallBackArgument callBackArgument = e.Result as CallBackArgument;
                // PSCProcEx is filled when the scan reported an error. Two specific error codes
                // get a dedicated message, the cancel flag gets an informational one, and anything
                // else goes to the generic scan error dialog.
                if (((CallBackArgument)callBackArgument).PSCProcEx != null)
                {
                    if (((CallBackArgument)callBackArgument).PSCProcEx.ErrorCode == 10031
                       || ((CallBackArgument)callBackArgument).PSCProcEx.ErrorCode == 10054)
                    {
                        Utilities.Instance.PSCMessageBox(Strings.Msg2DBarcodeUnreg,
                                           Const.MESSAGE_TYPE.ERROR,
                                           MessageBoxButton.YesNo);
                    }
                    else if (GlobalVariablesModel.m_bIsScanCancelled)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        Utilities.Instance.PSCMessageBox(Strings.MsgCancelScan,
                                           Const.MESSAGE_TYPE.INFOMATION,
                                           MessageBoxButton.YesNo);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(((CallBackArgument)callBackArgument).PSCProcEx, CommonFunc.PROCESS_TYPE.PROCESS_SCAN);
                    }
                }
                // Recomputes the first page to select from the list as it is now, mirroring
                // DoAddScan. At the end, or with an out-of-range index, it falls back to
                // iOldPageCount, the first index appended pages take. For example, 10 old pages
                // plus 3 scanned gives SelectNewImage(10, 3).
                int iNextIndex = -1;
                if (((CallBackArgument) callBackArgument).iInsertIndex >= 0 &&
                    ((CallBackArgument) callBackArgument).iInsertIndex < itemViewModel.Count - 1)
                {
                    if (SelectedPageCount <= 0)
                    {
                        iNextIndex = itemViewModel[((CallBackArgument) callBackArgument).iInsertIndex].IndexItem;
                    }
                    else
                    {
                        iNextIndex =
                            itemViewModel[((CallBackArgument) callBackArgument).iInsertIndex + 1].IndexItem;
                    }
                }
                else if (itemViewModel.Count > 0 && ((CallBackArgument) callBackArgument).iInsertIndex == itemViewModel.Count - 1)
                {
                    if (SelectedPageCount <= 0)
                    {
                        iNextIndex = itemViewModel[((CallBackArgument) callBackArgument).iInsertIndex].IndexItem;
                    }
                    else
                    {
                        iNextIndex = ((CallBackArgument) callBackArgument).iOldPageCount;
                    }
                }
                else
                {
                    iNextIndex = ((CallBackArgument) callBackArgument).iOldPageCount;
                }

                int iNewPageCount = ScanChannel.GetPageCount();
                int iNewGroupCount = ScanChannel.GetGroupCount();

                // To end the scanning session if scanning aborts abnormal with an exception error code as a module.
                // To refresh the view if scanning finishes as same as the device as a module.
                if (iNewPageCount != ((CallBackArgument) callBackArgument).iOldPageCount || iNewGroupCount != ((CallBackArgument) callBackArgument).iOldGroupCount)
                {
                    ScanChannel.DoneEdit();
                    // A full rebuild happens when pages were not displayed during the scan, when
                    // pages were placed inside existing content (insert or doc-add), or in virtual
                    // duplex mode.
                    if (!GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages || 
                        GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.INSERT_SCAN || 
                        GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.PROCESS_DOCADDSCAN ||
                        GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo.PaperSupplyType ==
                        DocumentTypeBean.PAPER_SUPPLY_KIND.VIRTUAL_DUPLEX)
                    {
                        SetScanViewModel();
                        // For a doc-add the new pages sit inside a document, so their first index
                        // is taken from the data dictionary rather than from iNextIndex.
                        if (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.PROCESS_DOCADDSCAN)
                        {
                            SelectNewImage(
                                ((int) ((CallBackArgument) callBackArgument).DataDictionary[
                                    CommonFunc.GENERIC_DATA_KEY.DOCUMENT_APP_ADD_PAGE_FIRST_INSERT_INDEX.ToString()]
                                    .Object), iNewPageCount - ((CallBackArgument) callBackArgument).iOldPageCount);
                        }
                        else
                        {
                            SelectNewImage(iNextIndex, iNewPageCount - ((CallBackArgument) callBackArgument).iOldPageCount);
                        }
                    }
                    else
                    {
                        // Progressive display path: the list was filled while scanning, so it is
                        // rebuilt only when the worker set bDoRefresh. A trailing empty separator
                        // is then added, and the pages from iOldPageCount onward are selected.
                        if (((CallBackArgument) callBackArgument).bDoRefresh)
                        {
                            SetScanViewModel();
                        }
                        ScanThumbnailLineViewModel tempSingleLine = createEmptySeparator(int.Parse(strLastGroup), -1,
                                        ref iLineIndex, ref strLastGroup, ref iUnitCnt);
                        if (tempSingleLine != null)
                        {
                            SingleLine = tempSingleLine;
                            LastSingleLine = null;
                        }
                        SelectNewImageInScannning(((CallBackArgument) callBackArgument).iOldPageCount, iNewPageCount - ((CallBackArgument) callBackArgument).iOldPageCount);
                    }

                    // The scroll is queued at Input priority, which WPF ranks below Render and
                    // Loaded. It therefore runs after the rebuilt list has gone through layout.
                    App.mainWin.Dispatcher.BeginInvoke(
                        DispatcherPriority.Input,
                        new Action(() =>
                        {
                            if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages &&
                                GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.PROCESS_SCAN)
                            {
                                // Refreshes the screen to outbreak the restriction of generating view items of Virtualizing Stack Panel.
                                RefreshScrollViewer();
                            }
                            else
                            {
                                if (view != null)
                                {
                                    view.ScrollView();
                                }
                            }
                        }));
                }
                else
                {
                    CountCheckedDocuments(1, false);
                }
                // Runs on both count paths, so the window is always released once the scan has
                // ended without an exception.
                SetMainWindowEventBlock(false);
                ResetButtonStatus(true, false);

                // To release the events of Worker
                if (Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (FaultException<PSCProcException> fe)
            {
                // Failures while refreshing still unblock the window and reset the buttons, so the
                // UI is not left locked.
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.PROCESS_SCAN);
                LoggerPSC.Default.Error(string.Format("Failed to AddScanWorkerCompleted.ErrorCode:{0}", fe.Detail.ErrorCode));
                SetMainWindowEventBlock(false);
                ResetButtonStatus(true, true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AddScanWorkerCompleted.ErrorCode:{0}", ex.Message));
                SetMainWindowEventBlock(false);
                ResetButtonStatus(true, true);
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

		/// <summary>
		/// Background-thread wait for the scan to end. Phase one polls each second until
		/// OperationCompleted, blinking the status text. Phase two runs only for a plain scan with
		/// pages displayed during scanning, and waits until the displayed count is reached or a
		/// stop flag arrives.
		/// </summary>
		private void Worker_ScanDisplayEndWork(object sender, DoWorkEventArgs e)
		{
			LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
			try
			{
				CallBackArgument arg = e.Argument as CallBackArgument;
				int iOldPageCount = arg.iOldPageCount;
				{
					// The flag is captured by the queued lambdas and flipped on the UI thread, so
					// the status line alternates between two texts about once a second.
					bool bBlinkTimer = true;
					while (true)
					{
						// When the operation completes, the number of pages this scan added is
						// stored; for example, 10 pages before and 14 now gives 4. Every mode
						// except progressive plain scanning returns at once.
						if (arg == null || arg.OperationCompleted)
						{
							m_iCurrentScanCount = ScanChannel.GetPageCount() - iOldPageCount;
							if (!GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages || GlobalVariablesModel.m_pScanType != CommonFunc.PROCESS_TYPE.PROCESS_SCAN)
							{
								e.Result = arg;
								return;
							}
							break;
						}

						if (App.mainWin != null && GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages && GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.PROCESS_SCAN)
						{
							// UI controls may only be touched on their own thread, so the text
							// change is posted to the dispatcher. SystemIdle is the lowest
							// priority above Inactive, so the blink never delays real UI work.
							App.mainWin.Dispatcher.BeginInvoke(
								DispatcherPriority.SystemIdle,
								new Action(() =>
								{
									if (bBlinkTimer)
									{
										App.mainWin.StatusMessage.Text = Strings.SettingDialogLogfileLabelScan;
										bBlinkTimer = false;
									}
									else
									{
										App.mainWin.StatusMessage.Text = Strings.MsgScanningTitle;
										bBlinkTimer = true;
									}
								}));
						}
						Thread.Sleep(TimeSpan.FromSeconds(1));
					}
				}
				while (true)
				{
					bool bDoRefresh = false;
					// The refresh flag arrives in the data dictionary when a page error stopped the scan. It is copied to
					// bDoRefresh so the completion handler knows whether to rebuild the list.
					if (arg != null && arg.DataDictionary != null && arg.DataDictionary.ContainsKey(CommonFunc.GENERIC_DATA_KEY.IS_BATCH_SCAN_PAGE_STOP_SCAN.ToString()))
					{
						bDoRefresh = bool.Parse(arg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.IS_BATCH_SCAN_PAGE_STOP_SCAN.ToString()].Object.ToString());
						((CallBackArgument)arg).bDoRefresh = bDoRefresh;
					}

					// The loop exits once the stop flag is true or m_iCurrentScanCount equals
					// m_iSanDisplayCount, for example 4 and 4. Both values are read again on each
					// one-second pass.
					if (bDoRefresh || m_iCurrentScanCount == GlobalVariablesModel.m_iSanDisplayCount)
					{
						e.Result = arg;
						return;
					}

					Thread.Sleep(TimeSpan.FromSeconds(1));
				}
			}
			catch (FaultException<PSCProcException> fe)
			{
				// The worker is off the UI thread, so the error dialog is marshalled through the
				// application dispatcher. Result is still set to the argument so the completion
				// handler receives its CallBackArgument.
				Application.Current.Dispatcher.BeginInvoke(
					new Action(() => Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.INVALID)));
				LoggerPSC.Default.Error(string.Format("Failed to Worker_ScanDisplayEndWork.ErrorCode:{0}", fe.Detail.ErrorCode));
				e.Result = e.Argument;
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to Worker_ScanDisplayEndWork.ErrorCode:{0}", ex.Message));
				e.Result = e.Argument;
			}
			finally
			{
				LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
			}
		}

        /// <summary>
        /// Scrolls the thumbnail list to its end. With item-based scrolling, which a virtualizing
        /// panel uses, the vertical offset counts items, so an offset equal to the line count lands
        /// past the last line.
        /// </summary>
        private void RefreshScrollViewer()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (view != null && view.list != null && linedItemsSource != null)
                {
                    // Update the display
                    ScrollViewer scr = Util.WorkSpaceInstance.Instance.GetScrollViewer(view.list) as ScrollViewer;
                    scr.ScrollToVerticalOffset(Enumerable.Count(linedItemsSource));
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Refresh ScrollViewer Failed", e.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Selects the pages numbered iIndexInsert up to iIndexInsert + iChangedCount - 1. Each
        /// item reached is unchecked first, and each matching item is checked through its PageVal,
        /// read as a 1-based list position. For example, (10, 3) checks the items with IndexItem
        /// 10, 11 and 12, and the last of these becomes the shift-select anchor and the focused
        /// item.
        /// </summary>
        private void SelectNewImageInScannning(int iIndexInsert, int iChangedCount)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                List<ScanThumbnailItemViewModel> chekedlist = new List<ScanThumbnailItemViewModel>();
                foreach (ScanThumbnailItemViewModel item in this.itemViewModel)
                {
                    item.isChecked = false;
                    if (item.IndexItem >= iIndexInsert && item.IndexItem < iIndexInsert + iChangedCount)
                    {
                        this.itemViewModel[int.Parse(item.PageVal) - 1].isChecked = true;
                        chekedlist.Add(this.itemViewModel[int.Parse(item.PageVal) - 1]);
                        shiftSelectFirstIndex = int.Parse(item.PageVal) - 1;
                        this.m_iScanItemFocusedIndex = int.Parse(item.PageVal) - 1;
                    }
                    // The break assumes IndexItem rises along the list. Items after the break item
                    // keep their check state and their TotalPage, and the break item has already
                    // been unchecked.
                    if (item.IndexItem >= iIndexInsert + iChangedCount)
                    {
                        break;
                    }
                    item.TotalPage = this.itemViewModel.Count.ToString();
                }
                // Only the newly checked items are passed on, so the checked-document count
                // reflects the fresh selection.
                CountCheckedDocuments(1, false, false, chekedlist);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SelectNewImageInScannning.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

		/// <summary>
		/// Forwards the scan type to the workspace. When pages are displayed during scanning and
		/// the type is one of the three named ones, it resets preModel. A PROCESS_SCAN also
		/// snapshots the front and back stream counts. Errors are logged and swallowed, so the scan
		/// dispatch in DoAddScan goes on.
		/// </summary>
		private void SetScanDisplayInfo(CommonFunc.PROCESS_TYPE iScanType)
		{
			LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
			try
			{
				Util.WorkSpaceInstance.Instance.SetScanDisplayInfo(iScanType);
				if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages)
				{
					if (iScanType == CommonFunc.PROCESS_TYPE.PROCESS_ADDSCAN
						 || iScanType == CommonFunc.PROCESS_TYPE.PROCESS_INSERTSCAN
						 || iScanType == CommonFunc.PROCESS_TYPE.PROCESS_SCAN
						 )
					{
						if (iScanType == CommonFunc.PROCESS_TYPE.PROCESS_SCAN)
						{
							m_iFront = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.FRONT_SIDE);
							m_iBack = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.BACK_SIDE);
						}
						
						this.preModel = new ScanThumbnailItemModel();
					}
				}
			}
			catch (Exception e)
			{
				LoggerPSC.Default.Error(string.Format("Failed to SetScanDisplayInfo.ErrorCode:{0}", e.Message));
			}
			LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

		}
    }
}
