/*
 * Turns the application-wide mode values held in GlobalVariablesModel into the screen's per-button
 * flags and icons, and resizes the image viewer for rectangle zoom. Each Set…Visibility method
 * first clears every flag in its group and then turns on the one that matches the current global
 * mode, so at most one flag per group ends up true. UpdateMenuItem only raises change
 * notifications, so bindings read the enabled-state getters again. ChangeZoomOnRectangleRange uses
 * calculateRateMagnify and the instance fields zoomScale, zoomOnRectangleWidth,
 * zoomOnRectangleHeight and coodinatePointX/Y, which persist between calls. Every method logs
 * Start and End, and logs an exception instead of letting it escape.
 */
using System;
using System.Windows;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// <para>クラス名：ScanFullPageViewModel</para>
    /// <para>クラス概要：スキャン処理画面のViewModelのクラス</para>
    /// </summary>
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// <para>メソッド名：SetMarkVisibility</para>
        /// <para>メソッド概要：チェックマークの設定表示解除設定処理</para>
        /// <para>引数：なし</para>
        /// <para>戻り値：なし</para>
        /// </summary>
        private void SetMarkVisibility()
        {
            // The Start and End debug lines bracket the try block, so End is still logged after an
            // exception has been caught and logged.
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Both flags are cleared first so a previous mode's button never stays lit; when
                // the global mark mode is neither MARK nor UNMARK, both stay false.
                MarkModeVisibility = false;
                UnmarkModeVisibility = false;
                // Only one flag can be set because the checks form an else-if chain on a single
                // value.
                if (GlobalVariablesModel.m_MarkMode == Const.MARK_MODE.MARK)
                {
                    MarkModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_MarkMode == Const.MARK_MODE.UNMARK)
                {
                    UnmarkModeVisibility = true;
                }
            }
            catch(Exception ec)
            {
                // The exception is logged and swallowed, so the caller carries on; flags cleared
                // before the failure stay cleared.
                LoggerPSC.Default.Error(String.Format("Failed to SetMarkVisibility.ErrorCode:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// <para>メソッド名：SetUndoRedoVisibility</para>
        /// <para>メソッド概要：Undo/Redoの設定表示解除設定処理</para>
        /// <para>引数：なし</para>
        /// <para>戻り値：なし</para>
        /// </summary>
        private void SetUndoRedoVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The same reset-then-select pattern applies: any undo/redo mode other than UNDO
                // or REDO leaves both buttons off.
                UndoModeVisibility = false;
                RedoModeVisibility = false;
                if (GlobalVariablesModel.m_UndoRedoMode == Const.UNDOREDO_MODE.UNDO)
                {
                    UndoModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_UndoRedoMode == Const.UNDOREDO_MODE.REDO)
                {
                    RedoModeVisibility = true;
                }
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetUndoRedoVisibility.ErrorCode:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// <para>メソッド名：SetDisplayModeVisibility</para>
        /// <para>メソッド概要：参照(一時保存)/サムネイル/全ページ/２ページモードの設定表示解除設定処理</para>
        /// <para>引数：なし</para>
        /// <para>戻り値：なし</para>
        /// </summary>
        private void SetDisplayModeVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // All four display-mode flags are cleared first; an unlisted display mode leaves
                // every one of them false.
                BrowseModeVisibility = false;
                ThumbnailModeVisibility = false;
                FullPageModeVisibility = false;
                TwoPageModeVisibility = false;
                if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.BROWSE)
                {
                    BrowseModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.THUMBNAIL)
                {
                    ThumbnailModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.FULLPAGE)
                {
                    FullPageModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.TWOPAGE)
                {
                    TwoPageModeVisibility = true;
                }
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetDisplayModeVisibility.ErrorCode:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// <para>メソッド名：SetFittoModeVisibility</para>
        /// <para>メソッド概要：比率でフィット、横幅でフィット、全体でフィットの設定表示解除設定処理</para>
        /// <para>引数：なし</para>
        /// <para>戻り値：なし</para>
        /// </summary>
        private void SetFittoModeVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Clearing all three fit flags first means the fallback below starts from a known
                // state.
                FitToScaleModeVisibility = false;
                FitToWidthModeVisibility = false;
                FitToWholeModeVisibility = false;
                // A temporary fit mode takes precedence; the stored m_FitToMode is consulted only
                // when m_TempFitToMode matches none of the three fit values.
                if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOSCALE)
                {
                    FitToScaleModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWIDTH)
                {
                    FitToWidthModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWHOLE)
                {
                    FitToWholeModeVisibility = true;
                }
                else
                {
                    // Fallback to the persistent fit mode; these are separate if statements rather
                    // than an else-if chain, each comparing the same value against a different
                    // constant.
                    if (GlobalVariablesModel.m_FitToMode == Const.FITTO_MODE.FITTOSCALE)
                    {
                        FitToScaleModeVisibility = true;
                    }
                    if (GlobalVariablesModel.m_FitToMode == Const.FITTO_MODE.FITTOWIDTH)
                    {
                        FitToWidthModeVisibility = true;
                    }
                    if (GlobalVariablesModel.m_FitToMode == Const.FITTO_MODE.FITTOWHOLE)
                    {
                        FitToWholeModeVisibility = true;
                    }
                }
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetFittoModeVisibility.ErrorCode:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// <para>メソッド名：SetFilterVisibility</para>
        /// <para>メソッド概要：フィルタOFF/マルチフィード/AIQC/空白ページ/マーク参照/未索引の設定表示解除設定処理</para>
        /// <para>引数：なし</para>
        /// <para>戻り値：なし</para>
        /// </summary>
        private void SetFilterVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // All six filter flags are reset before one is chosen from m_FilterMode; a value
                // outside the six listed leaves them all false.
                FilterOffVisibility = false;
                FilterMultifeedVisibility = false;
                FilterAIQCVisibility = false;
                FilterBlankPageVisibility = false;
                FilterMarkViewVisibility = false;
                FilterUnindexedVisibility = false;
                if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTEROFF)
                {
                    FilterOffVisibility = true;
                }
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERMULTIFEED)
                {
                    FilterMultifeedVisibility = true;
                }
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERAIQC)
                {
                    FilterAIQCVisibility = true;
                }
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERBLANCKPAGE)
                {
                    FilterBlankPageVisibility = true;
                }
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERMARK)
                {
                    FilterMarkViewVisibility = true;
                }
                else if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERUNINDEXED)
                {
                    FilterUnindexedVisibility = true;
                }
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetFilterVisibility.ErrorCode:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// <para>メソッド名：SetDisplaySharpVisibility</para>
        /// <para>メソッド概要：鮮明化1/鮮明化2/鮮明化3の設定表示解除設定処理</para>
        /// <para>引数：なし</para>
        /// <para>戻り値：なし</para>
        /// </summary>
        private void SetDisplaySharpVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The three sharpening flags follow the same pattern; an unmatched
                // m_DisplaySharpMode value shows none of them selected.
                DisplaySharp1ModeVisibility = false;
                DisplaySharp2ModeVisibility = false;
                DisplaySharp3ModeVisibility = false;
                if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP1)
                {
                    DisplaySharp1ModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP2)
                {
                    DisplaySharp2ModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP3)
                {
                    DisplaySharp3ModeVisibility = true;
                }
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetDisplaySharpVisibility.ErrorCode:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// <para>メソッド名：SetFileVisibility</para>
        /// <para>メソッド概要：ファイル挿入/印刷の設定表示解除設定処理</para>
        /// <para>引数：なし</para>
        /// <para>戻り値：なし</para>
        /// </summary>
        private void SetFileVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Insert-file and print are cleared together; any other file mode leaves both off.
                InsertFileModeVisibility = false;
                PrintModeVisibility = false;
                if (GlobalVariablesModel.m_FileMode == Const.FILE_MODE.INSERTFILE)
                {
                    InsertFileModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_FileMode == Const.FILE_MODE.PRINT)
                {
                    PrintModeVisibility = true;
                }
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetFileVisibility.ErrorCode:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// <para>メソッド名：SetDisplaySharpButtonColor</para>
        /// <para>メソッド概要：鮮明化セクションのボタンを色替え</para>
        /// <para>引数：なし</para>
        /// <para>戻り値：なし</para>
        /// </summary>
        private void SetDisplaySharpButtonColor()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // When the list is null nothing is assigned, and the three icon properties keep
                // whatever values they already had.
                if (DisplaySharpColorList != null)
                {
                    // When the scan was opened from the batch manager, the code-sheet switch mode
                    // comes from the suspended job; otherwise it comes from the document type. The
                    // chosen mode is passed to every icon lookup below.
                    DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCSMode = GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                    // Each icon is set only if the list is long enough, so a list of two entries
                    // updates icons 1 and 2 and leaves icon 3 unchanged; entries past the third
                    // are ignored.
                    if (DisplaySharpColorList.Count >= 1)
                    {
                        this.DisplaySharp1Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[0], switchByCSMode);
                    }
                    if (DisplaySharpColorList.Count >= 2)
                    {
                        this.DisplaySharp2Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[1], switchByCSMode);
                    }
                    if (DisplaySharpColorList.Count >= 3)
                    {
                        this.DisplaySharp3Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[2], switchByCSMode);
                    }
                }
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetDisplaySharpColor.Error:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>メニュー項目の状態を更新</summary>
        public void UpdateMenuItem()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // No values change here; raising PropertyChanged makes bound controls read each
                // getter again. A new enabled-state property must be added to this list, or its
                // control will not refresh when this method is called.
                base.OnPropertyChanged("IsDeleteEnabled");
                base.OnPropertyChanged("IsRotate90Enabled");
                base.OnPropertyChanged("IsRotateNegative90Enabled");
                base.OnPropertyChanged("IsRotate180Enabled");
                base.OnPropertyChanged("IsCutEnabled");
                base.OnPropertyChanged("IsCopyEnabled");
                base.OnPropertyChanged("IsPasteEnabled");
                base.OnPropertyChanged("IsPlusEnabled");
                base.OnPropertyChanged("IsMinusEnabled");
                base.OnPropertyChanged("IsFitToWholeEnabled");
                base.OnPropertyChanged("IsFitToWidthEnabled");
                base.OnPropertyChanged("IsFitToScaleEnabled");
                base.OnPropertyChanged("IsMagnifierEnabled");
                base.OnPropertyChanged("IsMarkEnabled");
                base.OnPropertyChanged("IsUnmarkEnabled");
                base.OnPropertyChanged("IsAddScanEnabled");
                base.OnPropertyChanged("IsAssistedAddScanEnabled");
                base.OnPropertyChanged("IsReplaceScanEnabled");
                base.OnPropertyChanged("IsAssistedReplaceScanEnabled");
                base.OnPropertyChanged("IsSplitDocEnabled");
                base.OnPropertyChanged("IsInsertFileEnabled");
                base.OnPropertyChanged("IsDisplaySharp1Enabled");
                base.OnPropertyChanged("IsDisplaySharp2Enabled");
                base.OnPropertyChanged("IsDisplaySharp3Enabled");
                base.OnPropertyChanged("IsFullPageViewEnabled");
                base.OnPropertyChanged("IsTwoPageViewEnabled");
                base.OnPropertyChanged("IsBrowseEnabled");
                base.OnPropertyChanged("IsThumbnailViewEnabled");
                // The navigation availability properties are refreshed along with the menu items.
                base.OnPropertyChanged("CanNext");
                base.OnPropertyChanged("CanNextDoc");
                base.OnPropertyChanged("CanPrevious");
                base.OnPropertyChanged("CanPreviousDoc");
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to UpdateMenuItem.ErrorCode:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void ChangeZoomOnRectangleRange(bool bSetSize)
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Delegates with the origin as the zoom point, so with bSetSize true both scroll
                // offsets become 0; with false the point is not used.
                ChangeZoomOnRectangleRange(new System.Windows.Point(0, 0), bSetSize);
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to ChangeZoomOnRectangleRange.Error:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void ChangeZoomOnRectangleRange(System.Windows.Point zoomPoint, bool bSetSize)
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The method returns early when the view, the viewer, its current multi-image view
                // model or its first source is missing, when that source has neither a URI nor a
                // stream, or when there is no current image.
                if (view == null || view.ImageViewer == null || view.ImageViewer.VM == null || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null || (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null || ViewImageInstance.getImage() == null))
                {
                    // The End line is logged here because the return leaves the try block and
                    // skips the End log at the bottom.
                    LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                double imageActualWidth = ViewImageInstance.getImage().Width; 
                double imageActualHeight = ViewImageInstance.getImage().Height; 
                double tmpWidth = 0.0;
                // The width-to-height ratio converts the computed height back into a width in both
                // branches below.
                double imageRatio = imageActualWidth / imageActualHeight;
                if (bSetSize)
                {
                    double maxWidth = 0.0;
                    double maxHeight = 0.0;
                    // A rectangle at least as wide as it is tall is fitted by width; a taller one
                    // is fitted by height, through calculateRateMagnify.
                    if (zoomOnRectangleWidth >= zoomOnRectangleHeight)
                    {
                        tmpWidth = calculateRateMagnify(zoomScale, true);
                        // Example: image 1000 wide by 2000 high (ratio 0.5), zoomScale 1, layout
                        // 800 wide, rectangle 200 by 100 gives tmpWidth 4; maxWidth = 2000*1*4 =
                        // 8000 and maxHeight = 8000*0.5 = 4000.
                        maxWidth = imageActualHeight * zoomScale * tmpWidth;
                        maxHeight = maxWidth * imageRatio;
                    }
                    else
                    {
                        tmpWidth = calculateRateMagnify(zoomScale, false);
                        maxHeight = imageActualWidth * zoomScale * tmpWidth;
                        maxWidth = maxHeight / imageRatio;
                    }
                    // In both branches this works out to the old zoomScale times tmpWidth; in the
                    // example, 4000/1000 = 4.
                    zoomScale = maxHeight / imageActualWidth;

                    // zoomScale is kept within 0.25 to 4 for later calls. calculateRateMagnify
                    // already caps the product at 4, so only the lower bound can actually cut a
                    // value here. The sizes passed to ViewerSizeChange in this call come from the
                    // values computed above.
                    if (zoomScale >= 4.0)
                    {
                        zoomScale = 4.0;
                    }
                    else if (zoomScale <= 0.25)
                    {
                        zoomScale = 0.25;
                    }

                    // The height is passed before the width.
                    ViewerSizeChange(maxHeight, maxWidth);
                    // The clicked point is scaled by the same factor as the image, so the spot
                    // under the rectangle stays in view. For example, point (50, 30) with factor 4
                    // scrolls to (200, 120). The offsets are stored for use by the else branch on
                    // later calls.
                    coodinatePointX = tmpWidth * zoomPoint.X;
                    coodinatePointY = tmpWidth * zoomPoint.Y;
                    view.scrollViewer1.ScrollToHorizontalOffset(coodinatePointX);
                    view.scrollViewer1.ScrollToVerticalOffset(coodinatePointY);
                }
                else //起動時
                {
                    double maxWidth = 0.0;
                    double maxHeight = 0.0;
                    // This branch reapplies the stored zoom. Example: an image 1000 by 2000 at
                    // zoomScale 0.5 gives maxHeight 500 and maxWidth 500/0.5 = 1000.
                    maxHeight = imageActualWidth * zoomScale;
                    maxWidth = maxHeight / imageRatio;
                    ViewerSizeChange(maxHeight, maxWidth);
                    // The scroll position saved by an earlier rectangle zoom is restored instead
                    // of being recomputed.
                    view.scrollViewer1.ScrollToHorizontalOffset(coodinatePointX);
                    view.scrollViewer1.ScrollToVerticalOffset(coodinatePointY);
                }
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to ChangeZoomOnRectangleRange.ErrorCode:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        //現在の画像の大きさから長方形領域にフィットする倍率計算
        private double calculateRateMagnify(double tempZoomScale, bool WidthFlag)
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Starts at 1.0, which means no change. If an exception is thrown before tmp is
            // assigned, for example because view is null, 1.0 is returned.
            double tmp = 1.0;
            try
            {
                if (WidthFlag == true)
                {
                    // The magnification is the layout size divided by the rectangle size. A layout
                    // 800 wide and a rectangle 200 wide give 4.
                    tmp = view.layout_Main.ActualWidth / zoomOnRectangleWidth;
                }
                else
                {
                    tmp = view.layout_Main.ActualHeight / zoomOnRectangleHeight;
                }

                // The result is capped so the resulting zoom never goes above 4. With
                // tempZoomScale 1 and a ratio of 8, tmp becomes 4/1 = 4, and the product is
                // exactly 4.
                if (tempZoomScale * tmp > 4.0)
                {
                    tmp = 4 / tempZoomScale;
                }
            }
            catch (Exception ec)
            {
                LoggerPSC.Default.Error(String.Format("Failed to calculateRateMagnify.ErrorCode:{0}", ec.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return tmp;
        }
    }
}
