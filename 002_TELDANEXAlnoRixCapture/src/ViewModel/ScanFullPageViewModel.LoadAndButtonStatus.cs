/*
 * Prepares the full-page scan screen when it opens, and locks its controls while an operation
 * runs. LoadAndSetView first resets the shared modes in GlobalVariablesModel from the suspended
 * job. It then lays out the toolbar according to whether the layout has fields, picks the starting
 * page, and rebuilds the image source and toolbar. LoadFromOtherView does a lighter reload that
 * reuses the page indices already stored in GlobalVariablesModel. Both loaders handle failure the
 * same way: they show an error box, call RestoreJob(false) and return false. The public
 * SetButtonStatus marks editing operations and forwards to the workspace, while the private
 * overload disables nearly every command, checkbox and navigation control.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.View;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using SPLiberationLib;
using System.Reflection;
using System.ServiceModel;
using System.Linq;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        #region Public Method
        /// <summary>
        /// Load and set screen view.
        /// </summary>
        /// <returns></returns>
        public bool LoadAndSetView()
        {
            // A Start entry is written here and an End entry in the finally block, so the End line
            // is logged on the success path and on both false-returning catch paths.
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                //Set GlobalVariable

                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    // Show message use BatchFolder
                    App.mainWin.Dispatcher.BeginInvoke(
                            System.Windows.Threading.DispatcherPriority.Input, new Action(
                                delegate ()
                                {
                                    // The batch-folder notice is queued at Input priority, so it
                                    // runs after the current load work instead of during it. It
                                    // appears only when IsSupportBatchFolder accepts the release
                                    // destination together with a flag that is true when a manual
                                    // batch folder name was entered.
                                    if (CommonFunc.IsSupportBatchFolder(
                                        GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo,
                                        !string.IsNullOrEmpty(GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder)))
                                    {
                                        string bachFolderInfoMsg = string.Format(Strings.MsgUseBatchFolderInfo, GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder);
                                        // The Yes/No result is not read, so this box only informs
                                        // and never changes the load.
                                        Utilities.Instance.PSCMessageBox(bachFolderInfoMsg, MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                                    }
                                }));

                    //Get FilterMode
                    GlobalVariablesModel.m_FilterMode = GlobalVariablesModel.suspendJobBean.m_FilterMode;

                    //Get displaysharp mode
                    GlobalVariablesModel.SetCurrentMultiStreamAndDisplaySharpMode(GlobalVariablesModel.suspendJobBean.m_DisplaySharp);
                }

                //Set ScanMode
                if (GlobalVariablesModel.suspendJobBean.IsQCJobBean() || GlobalVariablesModel.suspendJobBean.IsIndexJobBean())
                    GlobalVariablesModel.m_ScanMode = SCAN_MODE.REPLACESCAN;
                else
                    GlobalVariablesModel.m_ScanMode = SCAN_MODE.ADDSCAN;
                // On every load these edit, mark, undo/redo, display, fit and file modes return to
                // fixed defaults, whatever the previous screen had selected.
                GlobalVariablesModel.m_RotateMode = EDITROTATE_MODE.ROTATE90;
                GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.DELETE;
                GlobalVariablesModel.m_MarkMode = MARK_MODE.MARK;
                GlobalVariablesModel.m_UndoRedoMode = UNDOREDO_MODE.UNDO;
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.FULLPAGE;
                GlobalVariablesModel.m_FitToMode = FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_TempFitToMode = FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_FileMode = FILE_MODE.INSERTFILE;
                // The job starts out unedited and cut/copy data is not pasteable. SetButtonStatus
                // sets the edited flag back to true once an editing operation runs.
                GlobalVariablesModel.m_bEditedBatchJob = false;
                GlobalVariablesModel.m_bCanPaste = false;
                SetConfigTestModeView();
                // The flag decides whether the start page is later overridden from the job's
                // selected pages. It stays false only when the layout has fields and this is the
                // Pro version.
                bool bDisplayFieldView = false;
                //Set Mouse Event
                GlobalVariablesModel.MFIELD.m_iFieldIndex = -1;
                GlobalVariablesModel.MFIELD.m_strFieldID = string.Empty;
                GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.BATCHMANAGERTOFULLPAGE;
                // There are two fixed toolbar layouts. With fields, every panel's left margin is
                // shifted right to make room, for example Mark moves from 190 to 236 and File from
                // 790 to 837, and the field column gets 265 pixels.
                if (WorkSpaceInstance.Instance.CheckIsExistField())
                {  //layout has fields
                    MarkPanelMargin = new System.Windows.Thickness(236, -6, 0, 0);
                    UndoRedoPanelMargin = new System.Windows.Thickness(294, -6, 0, 0);
                    BrowsePanelMargin = new System.Windows.Thickness(361, -6, 0, 0);
                    FitToViewPanelMargin = new System.Windows.Thickness(535, -6, 0, 0);
                    FilterOffPanelMargin = new System.Windows.Thickness(708, -6, 0, 0);
                    DsharpPanelMargin = new System.Windows.Thickness(767, -6, 0, 0);
                    FilePanelMargin = new System.Windows.Thickness(837, -6, 0, 0);

                    //Show FILED
                    if (view != null && view.FieldView != null) view.FieldView.Width = new System.Windows.GridLength(265, System.Windows.GridUnitType.Pixel);
                    // The Pro version gets a half-height field-mode area (68 instead of 136) with
                    // its view-mode part hidden.
                    if (GlobalVariablesModel.IsPSCProVersion())
                    {
                        FieldModeViewHeight = 68;
                        FieldViewModeVisibility = false;
                    }
                    else
                    {
                        FieldModeViewHeight = 136;
                        FieldViewModeVisibility = true;
                    }
                    DrawZoneModeVisibility = true;
                    FieldVisibility = true;
                    if (!GlobalVariablesModel.IsPSCProVersion())
                        bDisplayFieldView = true;

                    // The start page is the first page holding a field. The matching scan-job
                    // index is derived from that page index.
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                    GlobalVariablesModel.m_iCurrentIndex = WorkSpaceInstance.Instance.GetFirstFieldPageIndex();
                    // A negative result, such as -1, falls back to page 0. The scan-job index is
                    // still recomputed from it, so the two indices stay paired.
                    if (GlobalVariablesModel.m_iCurrentIndex >= 0)
                    {
                        m_iCurrentPageIndex = GlobalVariablesModel.m_iCurrentIndex;
                        GlobalVariablesModel.m_iCurrentIndexScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iCurrentIndexScanJob;
                    }
                    else
                    {
                        GlobalVariablesModel.m_iCurrentIndex = 0;
                        m_iCurrentPageIndex = GlobalVariablesModel.m_iCurrentIndex;
                        GlobalVariablesModel.m_iCurrentIndexScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iCurrentIndexScanJob;
                    }
                }
                else
                {  //layout has no field
                    // This no-field layout uses a top offset of -6. The same layout in
                    // LoadFromOtherView uses -4.
                    MarkPanelMargin = new System.Windows.Thickness(190, -6, 0, 0);
                    UndoRedoPanelMargin = new System.Windows.Thickness(248, -6, 0, 0);
                    BrowsePanelMargin = new System.Windows.Thickness(314, -6, 0, 0);
                    FitToViewPanelMargin = new System.Windows.Thickness(490, -6, 0, 0);
                    FilterOffPanelMargin = new System.Windows.Thickness(665, -6, 0, 0);
                    DsharpPanelMargin = new System.Windows.Thickness(722, -6, 0, 0);
                    FilePanelMargin = new System.Windows.Thickness(790, -6, 0, 0);
                    // A width of 0 collapses the field column entirely.
                    if (view != null && view.FieldView != null) view.FieldView.Width = new System.Windows.GridLength(0, System.Windows.GridUnitType.Pixel);
                    FieldModeViewHeight = 136;
                    FieldViewModeVisibility = true;
                    bDisplayFieldView = true;
                }

                //Set bFieldOrMarkImageFromFile
                bImageFromFile = !GlobalVariablesModel.IsPSCProVersion() &&
                                 GlobalVariablesModel.suspendJobBean.m_ImageFromFile;

                #region Set main image
                //Get main image page index
                if (bDisplayFieldView && GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    // This runs only when loading from the batch manager with the field view
                    // shown. It maps in the opposite direction from above: it starts from a
                    // scan-job index and derives the page index through GetCurrentIndex,
                    // overriding the start page chosen earlier.
                    List<int> ListSelectedPages = new List<int>();
                    // The empty list is replaced at once by the job's list, which may be null;
                    // that is why the null check follows.
                    ListSelectedPages = GlobalVariablesModel.suspendJobBean.m_ListSelectedPagesIndex;
                    if (ListSelectedPages != null && ListSelectedPages.Count > 0)
                    {
                        // Only the first entry counts. For example, selected pages [5, 2] make
                        // scan-job index 5 the start page and ignore 2.
                        GlobalVariablesModel.m_iCurrentIndexScanJob = ListSelectedPages[0];
                        m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iCurrentIndexScanJob;
                        GlobalVariablesModel.m_iCurrentIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                        m_iCurrentPageIndex = GlobalVariablesModel.m_iCurrentIndex;
                    }
                    else
                    {
                        // With no selection, both indices reset to 0 instead of keeping the
                        // first-field page picked above.
                        GlobalVariablesModel.m_iCurrentIndex = 0;
                        GlobalVariablesModel.m_iCurrentIndexScanJob = 0;
                        m_iCurrentPageIndex = GlobalVariablesModel.m_iCurrentIndex;
                        m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iCurrentIndexScanJob;
                    }
                }
                #endregion

                // This is called only after both page indices have been settled by the branches
                // above.
                SetMultiImageSource(false, false, null);
                SetToolBarButtonVisibility();
                RefreshFilterMode();
                // Menu status is deferred at Input priority like the earlier notice, so it is
                // applied after this method returns.
                App.mainWin.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Input, new Action(
                        delegate ()
                        {
                            Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                        }));

                if (App.mainWin != null)
                {
                    // Activate is retried once if it returns false; the result of the retry is not
                    // checked.
                    if (!App.mainWin.Activate())
                        App.mainWin.Activate();
                }
                return true;
            }
            catch (FaultException<PSCProcException> prex)
            {
                // A service fault and any other exception are handled the same way: error box,
                // log, RestoreJob(false) and a false return. Only the fault branch also logs the
                // fault's ErrorCode.
                string msgErr = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(msgErr, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanFullPageViewModel.{0}", prex.Message));
                WorkSpaceInstance.Instance.RestoreJob(false);
                LoggerPSC.Default.Error(string.Format("Failed to LoadAndSetView.ErrorCode:{0}", prex.Detail.ErrorCode));
                return false;
            }
            catch (Exception ex)
            {
                // The generic catch shows the same message and restores the job, but has no error
                // code to log.
                string msgErr = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(msgErr, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanFullPageViewModel.{0}", ex.Message));
                WorkSpaceInstance.Instance.RestoreJob(false);
                return false;
            }
            finally
            {
                // Because this is in finally, the End entry is also written when the method
                // returns false.
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End",
                    MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Load from other view.
        /// </summary>
        /// <returns></returns>
        public bool LoadFromOtherView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The four panels are fetched only to check that at least one exists. If the
                // workspace returns null for all of them, the method returns false before changing
                // anything and without showing an error.
                ScanBrowseViewModel browsePanel = WorkSpaceInstance.Instance.getBrowseView();
                ScanThumbnailViewModel thumnailPanel = WorkSpaceInstance.Instance.getThumbnailView();
                ScanFullPageViewModel fullPagePanel = WorkSpaceInstance.Instance.getFullPageView();
                ScanTwoPageViewModel twoPagePanel = WorkSpaceInstance.Instance.getTwoPageView();

                if (browsePanel == null && thumnailPanel == null && fullPagePanel == null && twoPagePanel == null)
                    return false;
                // This is the same field and no-field layout as in LoadAndSetView, but neither the
                // page indices nor the start page are recomputed here.
                if (WorkSpaceInstance.Instance.CheckIsExistField())
                {
                    MarkPanelMargin = new System.Windows.Thickness(236, -6, 0, 0);
                    UndoRedoPanelMargin = new System.Windows.Thickness(294, -6, 0, 0);
                    BrowsePanelMargin = new System.Windows.Thickness(361, -6, 0, 0);
                    FitToViewPanelMargin = new System.Windows.Thickness(535, -6, 0, 0);
                    FilterOffPanelMargin = new System.Windows.Thickness(708, -6, 0, 0);
                    DsharpPanelMargin = new System.Windows.Thickness(767, -6, 0, 0);
                    FilePanelMargin = new System.Windows.Thickness(837, -6, 0, 0);
                    if (view != null && view.FieldView != null) view.FieldView.Width = new System.Windows.GridLength(265, System.Windows.GridUnitType.Pixel);
                    if (GlobalVariablesModel.IsPSCProVersion())
                    {
                        FieldModeViewHeight = 68;
                        FieldViewModeVisibility = false;
                    }
                    else
                    {
                        FieldModeViewHeight = 136;
                        FieldViewModeVisibility = true;
                    }
                    DrawZoneModeVisibility = true;
                    FieldVisibility = true;
                }
                else
                {
                    // This no-field layout uses a top offset of -4, unlike the -6 used in
                    // LoadAndSetView.
                    MarkPanelMargin = new System.Windows.Thickness(190, -4, 0, 0);
                    UndoRedoPanelMargin = new System.Windows.Thickness(248, -4, 0, 0);
                    BrowsePanelMargin = new System.Windows.Thickness(314, -4, 0, 0);
                    FitToViewPanelMargin = new System.Windows.Thickness(490, -4, 0, 0);
                    FilterOffPanelMargin = new System.Windows.Thickness(665, -4, 0, 0);
                    DsharpPanelMargin = new System.Windows.Thickness(722, -4, 0, 0);
                    FilePanelMargin = new System.Windows.Thickness(790, -4, 0, 0);
                    if (view != null && view.FieldView != null) view.FieldView.Width = new System.Windows.GridLength(0, System.Windows.GridUnitType.Pixel);
                    FieldModeViewHeight = 136;
                    FieldViewModeVisibility = true;
                }

                // Page indices are copied from GlobalVariablesModel as the previous view left
                // them, keeping the user on the same page.
                m_iCurrentPageIndex = GlobalVariablesModel.m_iCurrentIndex;
                m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iCurrentIndexScanJob;
                // Here the image source is rebuilt before SetConfigTestModeView runs, the reverse
                // of the order in LoadAndSetView.
                SetMultiImageSource(false, false, null);

                SetConfigTestModeView();
                SetToolBarButtonVisibility();

                // Undo and Redo state is read from ScanChannel instead of being reset, so edits
                // made in the previous view can still be undone.
                IsUndoEnabled = ScanChannel.IsEnableUndo();
                IsRedoEnabled = ScanChannel.IsEnableRedo();

                App.mainWin.Dispatcher.BeginInvoke(
                                   System.Windows.Threading.DispatcherPriority.Input, new Action(
                                       delegate ()
                                       {
                                           Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                                       }));

                if (App.mainWin != null)
                {
                    if (!App.mainWin.Activate())
                        App.mainWin.Activate();
                }
                return true;
            }
            catch (FaultException<PSCProcException> prex)
            {
                // Failure handling matches LoadAndSetView, and the fault branch logs this method's
                // name alongside the ErrorCode.
                string msgErr = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(msgErr, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanFullPageViewModel.{0}", prex.Message));
                WorkSpaceInstance.Instance.RestoreJob(false);
                LoggerPSC.Default.Error(string.Format("Failed to LoadFromOtherView.ErrorCode:{0}", prex.Detail.ErrorCode));
                return false;
            }
            catch (Exception ex)
            {
                string msgErr = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(msgErr, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanFullPageViewModel.{0}", ex.Message));
                WorkSpaceInstance.Instance.RestoreJob(false);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End",
                        MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Set Status of some buttons as Checked or Unchecked
        /// </summary>
        /// <param name="iScanType"></param>
        public void SetButtonStatus(CommonFunc.PROCESS_TYPE iScanType, bool bResetFieldSelected = true)
        {
            // Unlike the loaders, this method never shows an error box. Failures are only logged
            // and the caller gets no signal.
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Complete, suspend and cancel batch are disabled on every call, including REFRESH
                // and GETFOLDERSIZE.
                ButtonEnabled = false;
                IsCompleteBatchEnabled = false;
                IsSuspendBatchOpenEnabled = false;
                IsCancelBatchEnabled = false;

                // Every process type except BROWSE, UNDO, REDO, REFRESH and GETFOLDERSIZE marks
                // the batch job as edited. For example, ADD sets the flag and UNDO does not.
                if (iScanType != CommonFunc.PROCESS_TYPE.BROWSE &&
                    iScanType != CommonFunc.PROCESS_TYPE.UNDO &&
                    iScanType != CommonFunc.PROCESS_TYPE.REDO &&
                    iScanType != CommonFunc.PROCESS_TYPE.REFRESH &&
                    iScanType != CommonFunc.PROCESS_TYPE.GETFOLDERSIZE )
                    GlobalVariablesModel.m_bEditedBatchJob = true;

                // All storyboards are unchecked through NONE before the workspace call.
                // bResetFieldSelected is passed through so callers can keep the selected field.
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE, bResetFieldSelected, false);

                // REFRESH and GETFOLDERSIZE stop here. ADD, SANE_ADD, REPLACE and SANE_REPLACE
                // also skip the workspace call even though they were marked edited above. Every
                // other type, such as UNDO or BROWSE, is forwarded.
                switch (iScanType)
                {
                    case CommonFunc.PROCESS_TYPE.REFRESH:
                    case CommonFunc.PROCESS_TYPE.GETFOLDERSIZE:
                        break;
                    default:
                        if (iScanType != CommonFunc.PROCESS_TYPE.ADD &&
                            iScanType!= CommonFunc.PROCESS_TYPE.SANE_ADD &&
                            iScanType != CommonFunc.PROCESS_TYPE.REPLACE &&
                            iScanType != CommonFunc.PROCESS_TYPE.SANE_REPLACE)
                        {
                            WorkSpaceInstance.Instance.SetButtonStatus(iScanType);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception is swallowed after logging, so the End entry below is always
                // reached.
                LoggerPSC.Default.Error(string.Format("Failed to InitButtonStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End",
                        MethodBase.GetCurrentMethod()));
        }///SetButtonStatus

        /// <summary>
        /// Set ASC,Replase,Rotate,Delete,Cut,Paste,Undo/Redo,Mark buttons status
        /// </summary>
        /// <param name="bScanSet">set True when Scan button Clicked</param>
        private void SetButtonStatus(bool bScanSet = false)
        {
            // This overload is used while a scan or an edit is in progress and only ever disables
            // controls; it never re-enables any.
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Unlike the public overload, it always marks the job edited and turns off all six
                // main-window menu entries.
                GlobalVariablesModel.m_bEditedBatchJob = true;
                Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);

                // bScanSet chooses which viewing tools are disabled: magnifier and zoom-rectangle
                // during a scan, the three fit-to buttons otherwise. The other group keeps its
                // current state.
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
                // When after-scan-correction replace is on, the ASC field-mode area is shown at
                // height 170 and the correction command is disabled. Otherwise the area is hidden
                // at 136, and IsAfterScanCorrectionEnabled is left as it was.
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
                IsMergeDocEnabled = false;
                IsMarkEnabled = false;
                IsUnmarkEnabled = false;
                IsUndoEnabled = false;
                IsRedoEnabled = false;
                IsBrowseEnabled = false;
                IsThumbnailViewEnabled = false;
                IsTwoPageViewEnabled = false;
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
                // This is set to true together with the disables, in the same call as all the
                // command flags above.
                FieldEventBlockVisibility = true;

                // The bound properties above change whether or not a view is attached, but the
                // panel checkboxes are disabled directly only when the view exists.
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
                    view.checkBoxFullPagePanel.IsEnabled = false;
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
                    // Page and document navigation and page-number entry are disabled only if the
                    // image viewer's DataContext is a ScanMultiImageViewModel; otherwise the cast
                    // yields null and this step is skipped.
                    ScanMultiImageViewModel multiImageViewModel = view.ImageViewer.DataContext as ScanMultiImageViewModel;
                    if (multiImageViewModel != null)
                    {
                        multiImageViewModel.CanNext = false;
                        multiImageViewModel.CanNextDoc = false;
                        multiImageViewModel.CanPrevious = false;
                        multiImageViewModel.CanPreviousDoc = false;
                        multiImageViewModel.EnterNumberTextBoxEnabled = false;
                    }
                }
            }
            catch (FaultException<PSCProcException> prex)
            {
                // A service fault is shown through ShowScanErrorMessage with process type NONE.
                // Any other exception is only logged, and neither is rethrown.
                Utilities.Instance.ShowScanErrorMessage(prex.Detail, CommonFunc.PROCESS_TYPE.NONE);
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", prex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End",
                        MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
