
/*
 * Turns the mode values held in GlobalVariablesModel into the boolean visibility properties of the
 * two page view's toolbar. Each Set...Visibility method works on one group of flags. It first
 * clears every flag in the group, then sets the single flag that matches the current mode, so at
 * most one flag per group is true and an unmatched mode leaves the whole group false.
 * SetDisplaySharpButtonColor fills the three display sharp icons from DisplaySharpColorList.
 * UpdateMenuItem only raises PropertyChanged so bindings re-read the enable getters. The last two
 * methods use the left and right check states to reach the child image viewer or the page indexes.
 * All failures are logged and swallowed, never rethrown.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Util;


using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Reflection;
using System.Windows;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;


namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// View model of the two page image view.
    /// </summary>
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Sets the Mark Mode Visibility
        /// </summary>
        private void SetMarkVisibility()
        {
            // The Start and End debug lines name the running method through
            // MethodBase.GetCurrentMethod(). The End line sits outside the try, so it is still
            // written after an exception has been caught and logged.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Both flags are cleared before the test. If m_MarkMode is neither MARK nor
                // UNMARK, both stay false and neither mark indicator shows.
                MarkModeVisibility = false;
                UnmarkModeVisibility = false;
                if (GlobalVariablesModel.m_MarkMode == Const.MARK_MODE.MARK)
                    MarkModeVisibility = true;
                else if (GlobalVariablesModel.m_MarkMode == Const.MARK_MODE.UNMARK)
                    UnmarkModeVisibility = true;
            }
            catch (Exception ex)
            {
                // Only the message is logged and the method returns normally, so a failure can
                // leave the flags cleared but not set.
                LoggerPSC.Default.Error("Failed to SetMarkVisibility.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the UndoRedo Mode Visibility
        /// </summary>
        private void SetUndoRedoVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Same clear-then-set pattern as the mark flags: any other m_UndoRedoMode value
                // leaves both undo and redo hidden.
                UndoModeVisibility = false;
                RedoModeVisibility = false;
                if (GlobalVariablesModel.m_UndoRedoMode == Const.UNDOREDO_MODE.UNDO)
                    UndoModeVisibility = true;
                else if (GlobalVariablesModel.m_UndoRedoMode == Const.UNDOREDO_MODE.REDO)
                    RedoModeVisibility = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to SetUndoRedoVisibility.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the Display Mode Visibility
        /// </summary>
        private void SetDisplayModeVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // All four display mode flags are reset first. The else-if chain then sets at most
                // one of them, chosen by m_DisplayMode from SuspendJobBean.DISPLAY_MODE.
                BrowseModeVisibility = false;
                ThumbnailModeVisibility = false;
                FullPageModeVisibility = false;
                TwoPageModeVisibility = false;

                // A DISPLAY_MODE value outside these four leaves every display flag false.
                if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.BROWSE)
                    BrowseModeVisibility = true;
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.THUMBNAIL)
                    ThumbnailModeVisibility = true;
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.FULLPAGE)
                    FullPageModeVisibility = true;
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.TWOPAGE)
                    TwoPageModeVisibility = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to SetDisplayModeVisibility.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the FitTo Mode Visibility
        /// </summary>
        private void SetFittoModeVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The three fit-to flags are reset before either mode value is consulted.
                FitToScaleModeVisibility = false;
                FitToWidthModeVisibility = false;
                FitToWholeModeVisibility = false;
                // m_TempFitToMode takes precedence, and m_FitToMode is only a fallback used when
                // the temporary value matches none of the three modes. For example, temp =
                // FITTOWIDTH with m_FitToMode = FITTOSCALE shows only the width flag.
                if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOSCALE)
                    FitToScaleModeVisibility = true;
                else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWIDTH)
                    FitToWidthModeVisibility = true;
                else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWHOLE)
                    FitToWholeModeVisibility = true;
                else
                {
                    // The fallback uses separate ifs instead of else-if. Because m_FitToMode can
                    // equal only one value, at most one flag is still set, and a non-matching
                    // value leaves all three false.
                    if (GlobalVariablesModel.m_FitToMode == Const.FITTO_MODE.FITTOSCALE)
                        FitToScaleModeVisibility = true;
                    if (GlobalVariablesModel.m_FitToMode == Const.FITTO_MODE.FITTOWIDTH)
                        FitToWidthModeVisibility = true;
                    if (GlobalVariablesModel.m_FitToMode == Const.FITTO_MODE.FITTOWHOLE)
                        FitToWholeModeVisibility = true;
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to SetFittoModeVisibility.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the Filter Mode Visibility
        /// </summary>
        private void SetFilterVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // All six filter flags are reset before the match.
                FilterOffVisibility = false;
                FilterMultifeedVisibility = false;
                FilterAIQCVisibility = false;
                FilterBlankPageVisibility = false;
                FilterMarkViewVisibility = false;
                FilterUnindexedVisibility = false;
                // Exactly one filter flag becomes true when m_FilterMode matches one of the six
                // SuspendJobBean.FILTER_MODE values compared below; otherwise all stay false.
                if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTEROFF)
                    FilterOffVisibility = true;
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERMULTIFEED)
                    FilterMultifeedVisibility = true;
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERAIQC)
                    FilterAIQCVisibility = true;
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERBLANCKPAGE)
                    FilterBlankPageVisibility = true;
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERMARK)
                    FilterMarkViewVisibility = true;
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERUNINDEXED)
                    FilterUnindexedVisibility = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to SetFilterVisibility.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the DisplaySharp Mode Visibility
        /// </summary>
        private void SetDisplaySharpVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The three display sharp flags are cleared, then the one matching
                // m_DisplaySharpMode is set.
                DisplaySharp1ModeVisibility = false;
                DisplaySharp2ModeVisibility = false;
                DisplaySharp3ModeVisibility = false;

                if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP1)
                    DisplaySharp1ModeVisibility = true;
                else if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP2)
                    DisplaySharp2ModeVisibility = true;
                else if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP3)
                    DisplaySharp3ModeVisibility = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to SetDisplaySharpVisibility.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the File mode Visibility
        /// </summary>
        private void SetFileVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                InsertFileModeVisibility = false;
                PrintModeVisibility = false;
                if (GlobalVariablesModel.m_FileMode == Const.FILE_MODE.INSERTFILE)
                    InsertFileModeVisibility = true;
                else if (GlobalVariablesModel.m_FileMode == Const.FILE_MODE.PRINT)
                    PrintModeVisibility = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to SetFileVisibility.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the DisplaySharp Icon Color
        /// </summary>
        private void SetDisplaySharpButtonColor()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // A null list skips the whole update, so DisplaySharp1Color to DisplaySharp3Color
                // keep whatever values they had.
                if (DisplaySharpColorList != null)
                {
                    DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByValue;
                    // The switch-by-code-sheet mode comes from the suspended job bean when the
                    // view was entered from the batch manager. In every other scan-from-view mode
                    // it comes from the document type bean.
                    if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                        switchByValue = GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode;
                    else
                        switchByValue = GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;

                    // Each slot is filled only if the list is long enough. With two entries, slots
                    // 1 and 2 are updated and DisplaySharp3Color keeps its old value; entries past
                    // the third are ignored.
                    if (DisplaySharpColorList.Count >= 1)
                        DisplaySharp1Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[0], switchByValue);
                    if (DisplaySharpColorList.Count >= 2)
                        DisplaySharp2Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[1], switchByValue);
                    if (DisplaySharpColorList.Count >= 3)
                        DisplaySharp3Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[2], switchByValue);
                }
            }
            catch (Exception ex)
            {
                // The message here says SetDisplaySharpColor, not the method's own name, which
                // matters when searching logs.
                LoggerPSC.Default.Error("Failed to SetDisplaySharpColor.Error:" + ex.Message);
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Update Menu Item.
        /// </summary>
        public void UpdateMenuItem()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // No values change here. Raising PropertyChanged for each name makes bound
                // controls call the getters again, which recompute the enabled state. Any new
                // enable property that must follow state changes needs a line in this list.
                OnPropertyChanged("IsDeleteEnabled");
                OnPropertyChanged("IsRotate90Enabled");
                OnPropertyChanged("IsRotateNegative90Enabled");
                OnPropertyChanged("IsRotate180Enabled");
                OnPropertyChanged("IsCutEnabled");
                OnPropertyChanged("IsCopyEnabled");
                OnPropertyChanged("IsPasteEnabled");
                OnPropertyChanged("IsPlusEnabled");
                OnPropertyChanged("IsMinusEnabled");
                OnPropertyChanged("IsFitToWholeEnabled");
                OnPropertyChanged("IsFitToWidthEnabled");
                OnPropertyChanged("IsFitToScaleEnabled");
                OnPropertyChanged("IsMagnifierEnabled");
                OnPropertyChanged("IsMarkEnabled");
                OnPropertyChanged("IsUnmarkEnabled");
                OnPropertyChanged("IsAddScanEnabled");
                OnPropertyChanged("IsAssistedAddScanEnabled");
                OnPropertyChanged("IsReplaceScanEnabled");
                OnPropertyChanged("IsAssistedReplaceScanEnabled");
                OnPropertyChanged("IsSplitDocEnabled");
                OnPropertyChanged("IsInsertFileEnabled");
                OnPropertyChanged("IsDisplaySharp1Enabled");
                OnPropertyChanged("IsDisplaySharp2Enabled");
                OnPropertyChanged("IsDisplaySharp3Enabled");
                OnPropertyChanged("IsFullPageViewEnabled");
                OnPropertyChanged("IsTwoPageViewEnabled");
                OnPropertyChanged("IsBrowseEnabled");
                OnPropertyChanged("IsThumbnailViewEnabled");
                // The navigation properties are refreshed together with the menu enables, so
                // anything that calls UpdateMenuItem also updates the Next and Previous buttons.
                OnPropertyChanged("CanNext");
                OnPropertyChanged("CanNextDoc");
                OnPropertyChanged("CanPrevious");
                OnPropertyChanged("CanPreviousDoc");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to UpdateMenuItem.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Control the enable of nav button with current select image.
        /// </summary>
        private void UpdateNavigationButtonEnable()
        {
            // Without a view there is no child viewer to update, and the method does nothing.
            if (view != null)
            {
                // Get whether or not the image of left and right.
                Nullable<bool> _isCheckedLeft = this.isCheckedLeft;
                // The left side wins: the right viewer is considered only in the else branch. If
                // both sides are checked, only the left viewer's buttons are updated.
                if (_isCheckedLeft.GetValueOrDefault()
                    && _isCheckedLeft.HasValue
                    && view.ImageViewer != null)
                {
                    // DataContext is cast with as. If the left viewer's context is not a
                    // ScanMultiImageViewModel, the method ends without trying the right viewer,
                    // because the else branch was not taken.
                    ScanMultiImageViewModel leftModel = view.ImageViewer.DataContext as ScanMultiImageViewModel;
                    if (leftModel != null)
                    {
                        // Set the enable of nav button with the left image.
                        leftModel.SetNavigationButtonEnabled();
                        // The child view model computes its own navigation enables, so this view
                        // model just hands the work to it.
                        return;
                    }
                }
                else
                {
                    // Reached when the left side is not checked (false or null) or the left viewer
                    // is null.
                    Nullable<bool> _isCheckedRight = this.isCheckedRight;
                    if (_isCheckedRight.GetValueOrDefault()
                         && _isCheckedRight.HasValue
                         && view.ImageViewerRight != null)
                    {
                        // As on the left side, a DataContext of another type is ignored silently.
                        ScanMultiImageViewModel rightModel = view.ImageViewerRight.DataContext as ScanMultiImageViewModel;
                        if (rightModel != null)
                        {
                            // Set the nav enabled of right image in two page image view.
                            rightModel.SetNavigationButtonEnabled();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Obtains the selected viewer's pageindex list.
        /// </summary>
        /// <param name="pageIndexList">Indexes of selected element.</param>
        private void GetSelectedItemPageIndexLst(out List<int> pageIndexList)
        {
            // A new list is created on every call, so it is empty when neither side is checked.
            pageIndexList = new List<int>();
            //Get left viewer's pageindex when selected            
            Nullable<bool> _isCheckedLeft = this.isCheckedLeft;
            if (_isCheckedLeft.GetValueOrDefault()
                && _isCheckedLeft.HasValue)
            {
                // The left viewer maps to the current page index and the right viewer to the next
                // one. Left is added first, so both checked gives [m_iCurrentPageIndexInScanJob,
                // m_iNextPageIndexInScanJob].
                pageIndexList.Add(m_iCurrentPageIndexInScanJob);
            }
            //Get right viewer's pageindex when selected
            Nullable<bool> _isCheckedRight = this.isCheckedRight;
            if (_isCheckedRight.GetValueOrDefault()
                && _isCheckedRight.HasValue)
            {
                pageIndexList.Add(m_iNextPageIndexInScanJob);
            }
        }

    }
}
