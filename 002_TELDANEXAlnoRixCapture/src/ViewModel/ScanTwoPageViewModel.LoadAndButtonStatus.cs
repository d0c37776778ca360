/*
 * Prepares the two-page scan view when it is entered and switches its toolbar between a busy state
 * and an idle state. LoadAndSetView is the entry from job selection or the batch manager: it
 * copies filter and display settings from the suspended job bean into GlobalVariablesModel, resets
 * the edit modes to defaults, places one or two selected pages on the left and right, and then
 * refreshes the toolbar and menus. LoadFromOtherView instead reuses the page indices already held
 * in GlobalVariablesModel. The SetButtonStatus overloads turn controls off before an operation,
 * and ResetButtonStatus turns ButtonEnabled and the batch buttons back on afterwards. A failed
 * load shows an error box, logs the error, calls RestoreJob(false) and returns false.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows.Controls.Primitives;

using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using Ctrl = TELDANEX.AlnoRix.Capture.Control.Interface;
using static TELDANEX.AlnoRix.Capture.Util.Const;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Load and Set view (from JobSelect, RestoreJob, Insert Job ...)
        /// </summary>
        /// <returns></returns>
        public bool LoadAndSetView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Every exception is caught below, so the finally block writes the End debug line
            // whether the method returns true or false.
            try
            {

                // Job-bean settings are applied only on entry from the batch manager; other entry
                // paths keep the filter and display-sharp modes already set.
                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    // BeginInvoke only queues the prompt on the UI thread, so loading continues
                    // and returns without waiting for it, and the Yes/No answer is not used.
                    App.mainWin.Dispatcher.BeginInvoke(
                    DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        // The check takes the job's release destination and whether a manual batch
                        // folder was entered, that is, a non-null and non-empty string.
                        bool bIsSupportBatchFolder = CommonFunc.IsSupportBatchFolder(
                                                            GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo,
                                                            !string.IsNullOrEmpty(GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder)
                                                            );
                        if (bIsSupportBatchFolder)
                        {
                            // The prompt text shows the manual batch folder path from the job
                            // bean.
                            string str = string.Format(Strings.MsgUseBatchFolderInfo,
                                                        GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder);
                            Utilities.Instance.PSCMessageBox(str,
                                                            MESSAGE_TYPE.INFOMATION,
                                                            MessageBoxButton.YesNo,
                                                            null);
                        }
                    }));


                    //Set FilterMode;DisplaySharp mode
                    GlobalVariablesModel.m_FilterMode = GlobalVariablesModel.suspendJobBean.m_FilterMode;
                    // The display-sharp mode also comes from the job bean, so the view opens with
                    // the sharpening the suspended job had.
                    GlobalVariablesModel.SetCurrentMultiStreamAndDisplaySharpMode(GlobalVariablesModel.suspendJobBean.m_DisplaySharp);
                }

                // QC and index jobs start in replace-scan mode; every other job starts in add-scan
                // mode.
                if (GlobalVariablesModel.suspendJobBean.IsQCJobBean() ||
                    GlobalVariablesModel.suspendJobBean.IsIndexJobBean())
                {
                    GlobalVariablesModel.m_ScanMode = SCAN_MODE.REPLACESCAN;
                }
                else
                {
                    GlobalVariablesModel.m_ScanMode = SCAN_MODE.ADDSCAN;
                }

                // These defaults are set on every call whatever the entry path, so leftover
                // rotate, delete, mark, undo and fit modes from an earlier job do not carry over.
                GlobalVariablesModel.m_RotateMode = EDITROTATE_MODE.ROTATE90;
                GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.DELETE;
                GlobalVariablesModel.m_MarkMode = MARK_MODE.MARK;
                GlobalVariablesModel.m_UndoRedoMode = UNDOREDO_MODE.UNDO;
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.TWOPAGE;
                GlobalVariablesModel.m_FitToMode = FITTO_MODE.FITTOWHOLE; //Set default
                GlobalVariablesModel.m_TempFitToMode = FITTO_MODE.FITTOWHOLE; //Set default
                GlobalVariablesModel.m_FileMode = FILE_MODE.INSERTFILE;
                // The job counts as unedited right after loading; SetButtonStatus sets this flag
                // to true once an editing operation starts.
                GlobalVariablesModel.m_bEditedBatchJob = false;
                GlobalVariablesModel.m_bCanPaste = false;

                //Set property for config test mode
                SetConfigTestModeView();

                // Page loading and the filter refresh are skipped only when the
                // reviewing-display-page setting is on and entry is from the batch manager. Entry
                // from anywhere else passes this check, but the inner test then allows it only the
                // filter refresh.
                if (!GlobalVariablesModel.ReadOnlySettings.m_bReviewingDisplayPage ||
                    GlobalVariablesModel.m_ScanFromViewMode != Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                    {
                        // Images count as coming from a file only in the non-Pro version and only
                        // when the job bean says so.
                        bImageFromFile = !GlobalVariablesModel.IsPSCProVersion() && GlobalVariablesModel.suspendJobBean.m_ImageFromFile;
                        // The new list is replaced at once, so listPages refers to the bean's own
                        // list of selected pages.
                        List<int> listPages = new List<int>();
                        listPages = GlobalVariablesModel.suspendJobBean.m_ListSelectedPagesIndex;
                        if ((listPages != null) && (listPages.Count > 0))
                        {
                            // The selected index is in scan-job numbering, and GetCurrentIndex
                            // converts it to the workspace index used for display. Both forms are
                            // stored, globally and locally.
                            GlobalVariablesModel.m_iCurrentIndexScanJob = listPages[0];
                            m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iCurrentIndexScanJob;
                            GlobalVariablesModel.m_iCurrentIndex =
                                WorkSpaceInstance.Instance.GetCurrentIndex(
                                    m_iCurrentPageIndexInScanJob);
                            m_iCurrentPageIndex = GlobalVariablesModel.m_iCurrentIndex;

                            // The first selected page always goes to the left image, which is then
                            // checked.
                            SetMultiImageSourceLeft(null, false);
                            isCheckedLeft = true;

                            // Only exactly two selected pages fill both sides. For example, with
                            // the list [4, 9], if GetCurrentIndex(4) gives 3, the right page gets
                            // workspace index 4 and scan-job index 9.
                            if (listPages.Count == 2)
                            {
                                // Get next page
                                m_iNextPageIndex = m_iCurrentPageIndex + 1;
                                m_iNextPageIndexInScanJob = listPages[1];
                                SetMultiImageSourceRight(null, false);
                                isCheckedRight = true;
                            }
                            else
                            {
                                // With one selected page, or three or more, only the first page is
                                // placed, through SetPageIndex.
                                SetPageIndex(m_iCurrentPageIndexInScanJob, m_iCurrentPageIndex, null, false);
                            }
                        }
                        else
                        {
                            // With no selection, or a null list, both the workspace index and the
                            // scan-job index start at page 0.
                            GlobalVariablesModel.m_iCurrentIndex = 0;
                            m_iCurrentPageIndex = GlobalVariablesModel.m_iCurrentIndex;

                            GlobalVariablesModel.m_iCurrentIndexScanJob = 0;
                            m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iCurrentIndexScanJob;

                            SetMultiImageSource(null, false);
                        }
                    }

                    // Set filterMode status
                    RefreshFilterMode();                                       
                }
                // Toolbar visibility is refreshed on every path, including the one where page
                // loading was skipped.
                SetToolBarButtonVisibility();


                // Input priority is lower than Normal, so this menu update runs after pending
                // Normal-priority work such as the batch-folder prompt queued above.
                App.mainWin.Dispatcher.BeginInvoke(
                        DispatcherPriority.Input,
                        new Action(() =>
                        {
                            Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                        }));                

                if (App.mainWin != null)
                {
                    // Activate returns false when the window could not be brought to the
                    // foreground, and in that case it is tried once more.
                    if (!App.mainWin.Activate())
                    {
                        App.mainWin.Activate();
                    }
                }
                return true;
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault carrying PSCProcException is handled exactly like any other
                // exception: error box, log, RestoreJob(false), then false.
                string strMsg = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(strMsg,
                    MESSAGE_TYPE.ERROR,
                    MessageBoxButton.YesNo,
                    null);
                LoggerPSC.Default.Error("Failed to Load ScanTwoPageViewModel." + ex.Message);
                // Recovery goes to the workspace through RestoreJob(false), and the false return
                // tells the caller that the view was not loaded.
                WorkSpaceInstance.Instance.RestoreJob(false);
                return false;
            }
            catch (Exception ex)
            {
                string strMsg = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(strMsg,
                    MESSAGE_TYPE.ERROR,
                    MessageBoxButton.YesNo,
                    null);
                LoggerPSC.Default.Error("Failed to Load ScanTwoPageViewModel." + ex.Message);
                WorkSpaceInstance.Instance.RestoreJob(false);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Load and Set view (switch or restore view, restore referencing job)
        /// </summary>
        /// <returns></returns>
        public bool LoadFromOtherView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // All four view models are fetched only to check that at least one exists. The
                // method gives up only when every getter returns null.
                ScanBrowseViewModel BrowseVM = WorkSpaceInstance.Instance.getBrowseView();
                ScanThumbnailViewModel ThumbnailVM = WorkSpaceInstance.Instance.getThumbnailView();
                ScanFullPageViewModel FullPageVM = WorkSpaceInstance.Instance.getFullPageView();
                ScanTwoPageViewModel TwoPageVM = WorkSpaceInstance.Instance.getTwoPageView();

                if ((BrowseVM == null) && (ThumbnailVM == null) && (FullPageVM == null) && (TwoPageVM == null))
                {
                    return false;
                }

                // No selection or default modes are applied here. The current indices are taken as
                // other views or an earlier load left them in GlobalVariablesModel.
                m_iCurrentPageIndex = GlobalVariablesModel.m_iCurrentIndex;
                m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iCurrentIndexScanJob;
                // The image is rebuilt from these indices in the same way as the no-selection path
                // of LoadAndSetView.
                SetMultiImageSource(null, false);

                SetConfigTestModeView();
                SetToolBarButtonVisibility();
                // Undo and redo reflect the scan channel's actual history rather than being reset,
                // because editing state survives a view switch.
                IsRedoEnabled = ScanChannel.IsEnableRedo();
                IsUndoEnabled = ScanChannel.IsEnableUndo();

                App.mainWin.Dispatcher.BeginInvoke(
                        DispatcherPriority.Input,
                        new Action(() =>
                        {
                            Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                        }));

                if (App.mainWin != null)
                {
                    if (!App.mainWin.Activate())
                    {
                        App.mainWin.Activate();
                    }
                }
                return true;
            }
            catch (FaultException<PSCProcException> ex)
            {
                string strMsg = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(strMsg,
                    MESSAGE_TYPE.ERROR,
                    MessageBoxButton.YesNo,
                    null);
                LoggerPSC.Default.Error("Failed to Load ScanTwoPageViewModel." + ex.Message);
                WorkSpaceInstance.Instance.RestoreJob(false);

                // The fault's error code is logged as well, after the general failure message.
                LoggerPSC.Default.Error(string.Format("Failed to LoadFromOtherView.ErrorCode:{0}", ex.Detail.ErrorCode));
                return false;
            }
            catch (Exception ex)
            {
                string strMsg = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(strMsg,
                    MESSAGE_TYPE.ERROR,
                    MessageBoxButton.YesNo,
                    null);
                LoggerPSC.Default.Error("Failed to Load ScanTwoPageViewModel." + ex.Message);
                WorkSpaceInstance.Instance.RestoreJob(false);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Set Button status
        /// </summary>
        private void SetButtonStatus(CommonFunc.PROCESS_TYPE iScanType)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The main buttons and the complete, suspend and cancel batch buttons are turned
                // off first for every process type.
                ButtonEnabled = false;
                IsCompleteBatchEnabled = false;
                IsSuspendBatchOpenEnabled = false;
                IsCancelBatchEnabled = false;

                // Every type except display-sharp 1 to 3, add scan and paste marks the job as
                // edited. For example, REPLACESCAN sets the flag, while DISPLAYSHARP2 leaves it
                // unchanged.
                if (iScanType != CommonFunc.PROCESS_TYPE.DISPLAYSHARP1 &&
                    iScanType != CommonFunc.PROCESS_TYPE.DISPLAYSHARP2 &&
                    iScanType != CommonFunc.PROCESS_TYPE.DISPLAYSHARP3 &&
                    iScanType != CommonFunc.PROCESS_TYPE.ADD_SCAN &&
                    iScanType != CommonFunc.PROCESS_TYPE.PASTE)
                {
                    GlobalVariablesModel.m_bEditedBatchJob = true;
                }

                // All storyboard toggles are unchecked before the operation starts.
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ALL);

                // Add scan and paste do nothing further here, and neither do the four scan-related
                // types in the default branch. Every other type, including the display-sharp ones,
                // is passed to the workspace's own SetButtonStatus.
                switch (iScanType)
                {
                    case CommonFunc.PROCESS_TYPE.ADD_SCAN:
                        break;
                    case CommonFunc.PROCESS_TYPE.PASTE:
                        break;
                    default:
                        if (iScanType == CommonFunc.PROCESS_TYPE.ASSISTEDADDSCAN ||
                            iScanType == CommonFunc.PROCESS_TYPE.REPLACESCAN ||
                            iScanType == CommonFunc.PROCESS_TYPE.ASSISTEDREPLACESCAN ||
                            iScanType == CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION)
                        {
                            //Nothing
                        }
                        else
                        {
                            WorkSpaceInstance.Instance.SetButtonStatus(iScanType);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the caller carries on with the operation even if some
                // buttons were not updated.
                LoggerPSC.Default.Error(string.Format("Failed to InitButtonStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set Button status for scan
        /// </summary>
        /// <param name="bScanSet">If true, not disable Magnifier, ZoomOnRectangle button.
        ///                        This import for scan panel can use Magnifier, ZoomOnRectangle during scan </param>
        private void SetButtonStatus(bool bScanSet = false)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Unlike the other overload, this one always marks the job as edited.
                GlobalVariablesModel.m_bEditedBatchJob = true;
                // Every main-window menu entry is disabled while the operation runs.
                Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);

                // When bScanSet is true, magnifier and zoom-on-rectangle are disabled and the
                // fit-to buttons keep their state. When it is false, the three fit-to buttons are
                // disabled and magnifier and zoom keep theirs.
                if (bScanSet)
                {
                    IsMagnifierEnabled = false;
                    IsZoomOnRectangleEnabled = false;
                }
                else
                {
                    IsFitToScaleEnabled = false;
                    IsFitToWidthEnabled = false;
                    IsFitToWholeEnabled = false;
                }

                IsAddScanEnabled = false;

                // When ASC replace is enabled, the ASC field panel is shown at height 170 and
                // after-scan correction is disabled. Otherwise the panel is hidden at height 136
                // and IsAfterScanCorrectionEnabled keeps its value.
                if (m_bASCReplaceEnabled) 
                {
                    ASCFiledModeVisibility = true;
                    ASCModeViewHeight = 170;
                    IsAfterScanCorrectionEnabled = false;
                }
                else
                {
                    ASCFiledModeVisibility = false;
                    ASCModeViewHeight = 136;
                }

                IsAssistedAddScanEnabled = false;
                IsReplaceScanEnabled = false;
                IsAssistedReplaceScanEnabled = false;

                IsRotate90Enabled = false;
                IsRotateNegative90Enabled = false;
                IsRotate180Enabled = false;

                IsDeleteEnabled = false;
                IsCutEnabled = false;
                IsCopyEnabled = false;
                IsPasteEnabled = false;
                IsSplitDocEnabled = false;

                IsMarkEnabled = false;
                IsUnmarkEnabled = false;

                IsUndoEnabled = false;
                IsRedoEnabled = false;

                IsBrowseEnabled = false;
                IsThumbnailViewEnabled = false;
                IsFullPageViewEnabled = false;

                IsMinusEnabled = false;
                IsPlusEnabled = false;
                IsFilterOffEnabled = false;
                IsDisplaySharp1Enabled = false;
                IsDisplaySharp2Enabled = false;
                IsDisplaySharp3Enabled = false;
                IsInsertFileEnabled = false;
                IsPrintEnabled = false;
                IsCompleteBatchEnabled = false;
                IsSuspendBatchOpenEnabled = false;
                IsCancelBatchEnabled = false;

                // The check boxes are disabled directly on the view's elements rather than through
                // bound properties, so this part is skipped when no view is attached and only the
                // properties above change.
                if (view != null)
                {
                    view.checkBoxScanPanel.IsEnabled = false;
                    view.checkBoxAssistedAddScanPanel.IsEnabled = false;
                    view.checkBoxReplaceScanPanel.IsEnabled = false;
                    view.checkBoxAssistedReplaceScanPanel.IsEnabled = false;
                    view.checkBoxAfterScanCorrectionPanel.IsEnabled = false;

                    view.checkBoxReplacePanel.IsEnabled = false;
                    view.checkBoxAssistedReplacePanel.IsEnabled = false;
                    view.checkBoxASCorrectionPanel.IsEnabled = false;

                    view.checkBoxAddScanPanel.IsEnabled = false;
                    view.checkBoxAssistedAddPanel.IsEnabled = false;

                    view.checkBoxRotatePanel.IsEnabled = false;
                    view.checkBoxRotateNegative90Panel.IsEnabled = false;
                    view.checkBoxRotate180Panel.IsEnabled = false;

                    view.checkBoxEditPanel.IsEnabled = false;
                    view.checkBoxCutPanel.IsEnabled = false;
                    view.checkBoxCopyPanel.IsEnabled = false;
                    view.checkBoxPastePanel.IsEnabled = false;
                    view.checkBoxSplitDocPanel.IsEnabled = false;
                    view.checkBoxMergeDocPanel.IsEnabled = false;

                    view.checkBoxMarkPanel.IsEnabled = false;
                    view.checkBoxUnmarkPanel.IsEnabled = false;

                    view.checkBoxUndoRedoPanel.IsEnabled = false;
                    view.checkBoxRedoPanel.IsEnabled = false;

                    view.checkBoxTwoPagePanel.IsEnabled = false;

                    view.checkBoxFitToScalePanel.IsEnabled = false;
                    view.checkBoxFitToViewPanel.IsEnabled = false;
                    view.checkBoxFitToWholePanel.IsEnabled = false;
                    view.checkBoxFilterOffPanel.IsEnabled = false;
                    view.checkBoxMultifeedPanel.IsEnabled = false;
                    view.checkBoxAIQCPanel.IsEnabled = false;
                    view.checkBoxBlankPagePanel.IsEnabled = false;
                    view.checkBoxMarkViewPanel.IsEnabled = false;
                    view.checkBoxUnindexedPanel.IsEnabled = false;

                    view.checkBoxDisplaySharp1Panel.IsEnabled = false;
                    view.checkBoxDisplaySharp2Panel.IsEnabled = false;
                    view.checkBoxDisplaySharp3Panel.IsEnabled = false;
                    view.checkBoxFilePanel.IsEnabled = false;
                    view.checkBoxPrintPanel.IsEnabled = false;

                    view.checkBoxLeft.IsEnabled = false;
                    view.checkBoxRight.IsEnabled = false;
                    // Page and document navigation and page-number entry are disabled only when
                    // the image viewer's DataContext is a ScanMultiImageViewModel.
                    ScanMultiImageViewModel VM = view.ImageViewer.DataContext as ScanMultiImageViewModel;
                    if (VM != null)
                    {
                        VM.CanNext = false;
                        VM.CanNextDoc = false;
                        VM.CanPrevious = false;
                        VM.CanPreviousDoc = false;
                        VM.EnterNumberTextBoxEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other overload, failures are logged and not rethrown.
                LoggerPSC.Default.Error(string.Format("Failed to SetButtonStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reset Button status
        /// </summary>
        public void ResetButtonStatus(bool bIsScan, bool checkUndoStatus)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The menu gets the same six flags that the load methods set, which undoes the
                // all-false state set by SetButtonStatus.
                Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                // SystemIdle is a very low priority, so main-window focus is restored only after
                // the dispatcher has finished other pending work; the empty string argument is
                // ignored by the action.
                App.mainWin.Dispatcher.BeginInvoke(
                        DispatcherPriority.SystemIdle,
                        new Action<string>((s) =>
                        {
                            Application.Current.MainWindow.Focus();
                        }), "");

                // Only ButtonEnabled and the three batch buttons are set back here; the individual
                // Is*Enabled properties cleared by the bool overload are not restored by this
                // method.
                ButtonEnabled = true;
                IsCompleteBatchEnabled = true;
                IsSuspendBatchOpenEnabled = true;
                IsCancelBatchEnabled = true;

                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }

                // Undo and redo are queried from the scan channel only on request; otherwise they
                // keep whatever values they had.
                if (checkUndoStatus)
                {
                    IsUndoEnabled = ScanChannel.IsEnableUndo();
                    IsRedoEnabled = ScanChannel.IsEnableRedo();
                }

                // Scan cleanup restores the scan hotkey, clears the scanning and stop-hotkey flags
                // and sets m_bIsScanCancelled to true.
                if (bIsScan)
                {
                    Utilities.Instance.SetDoScanHotKey();
                    GlobalVariablesModel.m_bIsScanStopHotkey = false;
                    GlobalVariablesModel.m_bIsScanning = false;
                    GlobalVariablesModel.m_bIsScanCancelled = true;

                    if (App.mainWin != null)
                    {
                        App.mainWin.btnCancel.IsEnabled = true;
                    }

                    // The event block is hidden and the window made resizable again only when the
                    // document type displays pages during scanning.
                    if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages)
                    {
                        if (App.mainWin != null && App.mainWin.VM != null)
                        {
                            App.mainWin.VM.EventBlockVisibility = false;
                            App.mainWin.ResizeMode = System.Windows.ResizeMode.CanResize;
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault's detail is shown to the user through the scan error message;
                // other exceptions are only logged.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.ALL, false);
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
