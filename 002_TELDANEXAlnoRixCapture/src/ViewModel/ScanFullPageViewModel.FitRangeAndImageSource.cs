/*
 * Sizes the scanned-page image to fit its layout and keeps the toolbar buttons, stream selectors
 * and page-mark flags in step with the page being shown. ChangeFullRange and ChangeWideRange work
 * out a display size from the image and layout dimensions, store a zoomScale clamped to the 0.25
 * to 4.0 range, pass the size to ViewerSizeChange and then let SetSliderValue enable the zoom
 * buttons from that zoomScale. SetMultiImageSource loads a page into the viewer, refreshes the
 * mark flags through SetMarkState and rebuilds the field panel. When no PageInfo is given it also
 * calls CountCheckedDocuments, which sets the button states and calls SetSliderValue and
 * SetMultiStream. SetNoImageButtonStatus is the matching all-disabled state for when no image is
 * available. Every method catches and logs its own exceptions instead of passing them on to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    ///  Model of ScanFullPageView.
    /// </summary>
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        #region public Methods

        /// <summary>
        /// Change Image Display to Full Range
        /// </summary>
        public void ChangeFullRange()
        {
            // Each method logs a Start and an End debug line named after itself, so an End with no
            // preceding Start or a Start with no End shows where a call left early or failed.
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // Fitting needs a loaded viewer source, which must have either a URI or a stream,
                // and a decoded image whose dimensions can be read; if any link in that chain is
                // missing the method does nothing and leaves zoomScale as it was.
                if (IsFitToWholeEnabled == false ||
                    view == null ||
                    view.ImageViewer == null ||
                    view.ImageViewer.VM == null ||
                    view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null ||
                    view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null ||
                    (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null) ||
                    ViewImageInstance.getImage() == null)
                {
                    // The End line is written here because the return skips the closing log at the
                    // bottom, and it also skips the slider refresh.
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
                    return;
                }

                // Get Width and Height
                double width = ViewImageInstance.getImage().Width;
                double height = ViewImageInstance.getImage().Height;
                double tempwidth = 0;
                double tempheight = 0;
                double imgScale = 0;
                // imgScale is the aspect ratio as height over width, so a value above 1 means a
                // portrait image and a value below 1 means a landscape image.
                imgScale = height / width;

                // For a portrait image the height is fitted first. For example, a 1000x2000 image
                // (imgScale 2) in an 800x600 layout gives tempheight 600 and newWidth 300, which
                // fits, so zoomScale is 300/1000 = 0.3 and the viewer is sized to 300x600.
                if (width < height)
                {
                    tempheight = view.layout_Main.ActualHeight;
                    double newWidth = 0;
                    newWidth = tempheight / imgScale;
                    // If filling the layout height would make the image wider than the layout, the
                    // width becomes the limit and the height is derived from it instead.
                    if (newWidth > view.layout_Main.ActualWidth)
                    {
                        tempwidth = view.layout_Main.ActualWidth;
                        // The cast to int drops the fractional part, so the derived height can be
                        // up to one unit smaller than the exact ratio.
                        tempheight = (int)(tempwidth * imgScale);
                    }
                    else
                    {
                        tempwidth = newWidth;
                    }

                    // Zoom factor
                    zoomScale = tempwidth / width;

                    // Only zoomScale is clamped; the size passed to ViewerSizeChange keeps its
                    // unclamped fit value. SetSliderValue compares against these same two bounds.
                    if (zoomScale >= 4.0)
                    {
                        zoomScale = 4.0;
                    }
                    else if (zoomScale <= 0.25)
                    {
                        zoomScale = 0.25;
                    }
                    ViewerSizeChange(tempwidth, tempheight);
                }
                else
                {
                    // For a landscape or square image the names are swapped: tempheight holds the
                    // fitted display width and tempwidth holds the display height. For example, a
                    // 2000x1000 image (imgScale 0.5) in an 800x600 layout gives 800 and newHeight
                    // 400, which fits, so zoomScale is 800/2000 = 0.4 and the viewer is sized to
                    // 800x400.
                    tempheight = view.layout_Main.ActualWidth;
                    double newHeight = 0;
                    newHeight = tempheight * imgScale;
                    // If filling the layout width would overflow the layout height, the height is
                    // fixed to the layout and the width is recomputed from it, again truncated to
                    // a whole number.
                    if (newHeight > view.layout_Main.ActualHeight)
                    {
                        tempwidth = view.layout_Main.ActualHeight;
                        tempheight = (int)(tempwidth / imgScale);
                    }
                    else
                    {
                        tempwidth = newHeight;
                    }

                    // Zoom factor
                    zoomScale = tempheight / width;

                    // zoomScale divides tempheight by the image width here because in this branch
                    // tempheight is the displayed width.
                    if (zoomScale >= 4.0)
                    {
                        zoomScale = 4.0;
                    }
                    else if (zoomScale <= 0.25)
                    {
                        zoomScale = 0.25;
                    }
                    // The arguments are swapped to match the swapped names, so that
                    // ViewerSizeChange still receives the width first and the height second.
                    ViewerSizeChange(tempheight, tempwidth);
                }
            }
            catch (Exception exception)
            {
                LoggerPSC.Default.Error(string.Format("Failed to changeFullRange.ErrorCode:{0}", exception.Message));
            }
            // This also runs after a caught exception, using whatever zoomScale holds at that
            // point. It is skipped while draw-zone, magnifier or zoom-on-rectangle mode is active.
            if (IsDrawZoneChecked == false &&
                !IsMagnifierChecked &&
                !IsZoomOnRectangleChecked)
            {
                SetSliderValue();
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        ///  Change Image Display to Width Range
        /// </summary>
        public void ChangeWideRange()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                if (IsFitToWidthEnabled == false || view == null || view.ImageViewer == null || view.ImageViewer.VM == null || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null || (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null) || ViewImageInstance.getImage() == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
                    return;
                }

                // Get Width and Height
                double nWidth = 0;
                // Width fit always starts from the full layout width, and the height follows from
                // the aspect ratio.
                nWidth = (double)view.layout_Main.ActualWidth;
                double height = ViewImageInstance.getImage().Height;
                double width = ViewImageInstance.getImage().Width;
                double scale = 0;
                scale = height / width;
                // For example, an 800-wide layout and a 1000x2000 image (scale 2) give a newHeight
                // of 1600.
                double newHeight = nWidth * scale;

                // If the scaled image is taller than the visible viewport, a vertical scroll bar
                // will take up space. The width is therefore reduced by the system scroll bar
                // width and the height is recomputed, so no horizontal scroll bar is needed.
                if (view.scrollViewer1.ViewportHeight < newHeight)
                {
                    nWidth -= SystemParameters.VerticalScrollBarWidth;
                    newHeight = nWidth * scale;
                }

                // Zoom factor
                zoomScale = nWidth / width;

                if (zoomScale >= 4.0)
                {
                    zoomScale = 4.0;
                }
                else if (zoomScale <= 0.25)
                {
                    zoomScale = 0.25;
                }
                // Here zoomScale is clamped but the size is not, so the viewer keeps the exact
                // fitted width.
                ViewerSizeChange(nWidth, newHeight);
            }
            catch (Exception exception)
            {
                LoggerPSC.Default.Error(string.Format("Failed to changeWideRange.ErrorCode:{0}", exception.Message));
            }
            if (IsDrawZoneChecked == false &&
                !IsMagnifierChecked &&
                !IsZoomOnRectangleChecked)
            {
                SetSliderValue();
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        ///  The state of button process when no image
        /// </summary>
        public void SetNoImageButtonStatus()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // Every editing, viewing and zoom command is turned off. IsDrawZoneEnabled and
                // IsFilterOffEnabled are not changed here, and neither is
                // IsAfterScanCorrectionEnabled when ASC replace is off.
                IsAddScanEnabled = false;
                // With ASC replace on, the ASC field area is shown at height 170 and its
                // correction button is disabled; otherwise the area is hidden at height 136.
                // CountCheckedDocuments uses the same pair of heights.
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
                IsBrowseEnabled = false;
                IsThumbnailViewEnabled = false;
                IsTwoPageViewEnabled = false;
                IsMinusEnabled = false;
                IsPlusEnabled = false;
                IsFitToScaleEnabled = false;
                IsFitToWidthEnabled = false;
                IsFitToWholeEnabled = false;
                // The magnifier is cleared from the view before its button is disabled, so no
                // magnifier overlay is left on screen that can no longer be turned off.
                if (view != null)
                {
                    view.ClearMagnifer();
                }
                IsMagnifierEnabled = false;
                IsZoomOnRectangleEnabled = false;
                IsDisplaySharp1Enabled = false;
                IsDisplaySharp2Enabled = false;
                IsDisplaySharp3Enabled = false;
                IsInsertFileEnabled = false;
                IsPrintEnabled = false;
            }
            catch (Exception exception)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetNoImageButtonStatus.ErrorCode:{0}", exception.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// The state of button process when document is checked.
        /// </summary>
        public void CountCheckedDocuments()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // Browsing is always allowed once a page is shown. Thumbnail and two-page views
                // are turned off in index mode.
                IsBrowseEnabled = true;
                if (WorkSpaceInstance.Instance.CheckIsIndexMode())
                {
                    IsThumbnailViewEnabled = false;
                    IsTwoPageViewEnabled = false;
                }
                else
                {
                    IsThumbnailViewEnabled = true;
                    IsTwoPageViewEnabled = true;
                }

                // Set Slider
                SetSliderValue();
                IsFitToScaleEnabled = true;
                IsFitToWidthEnabled = true;
                IsFitToWholeEnabled = true;
                IsMagnifierEnabled = true;
                IsZoomOnRectangleEnabled = true;
                IsFilterOffEnabled = true;
                IsPrintEnabled = true;

                // Set sharp panel
                int iMaxMultiNum = WorkSpaceInstance.Instance.GetCurrentPageMaxStreamCount(m_iCurrentPageIndexInScanJob);
                SetMultiStream(iMaxMultiNum);

                // Release settings come from the suspended job when the scan was opened from the
                // batch manager, and from the document type otherwise. They are only used in the
                // insert-file check further down.
                ReleaseSettingsInfo releaseSettingsInfo = (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo);
                // Page editing commands are only enabled while stream 1 is displayed; for any
                // other stream they are disabled and the field event block is shown.
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    // Cut is disabled when only one page is displayed, and enabled for two or
                    // more.
                    if (GlobalVariablesModel.m_iDisplaySharpTotalCount == 1)
                    {
                        IsCutEnabled = false;
                    }
                    else
                    {
                        IsCutEnabled = true;
                    }

                    IsPasteEnabled = GlobalVariablesModel.m_bCanPaste;

                    IsAddScanEnabled = true;
                    if (m_bASCReplaceEnabled)
                    {
                        ASCFiledModeVisibility = true;
                        ASCModeViewHeight = 170;
                        IsAfterScanCorrectionEnabled = true;
                    }
                    else
                    {
                        ASCFiledModeVisibility = false;
                        ASCModeViewHeight = 136;
                    }
                    // The assisted scan buttons are only turned on here, never turned off, so if
                    // m_bHasCheckedAssistedScan is set they keep their previous state.
                    if (!m_bHasCheckedAssistedScan)
                    {
                        IsAssistedAddScanEnabled = true;
                    }
                    IsReplaceScanEnabled = true;
                    if (!m_bHasCheckedAssistedScan)
                    {
                        IsAssistedReplaceScanEnabled = true;
                    }
                    IsRotate90Enabled = true;
                    IsRotateNegative90Enabled = true;
                    IsRotate180Enabled = true;
                    // Draw zone follows whether the current field index allows it.
                    if (WorkSpaceInstance.Instance.CheckIsDrawZoneEnabled(GlobalVariablesModel.MFIELD.m_iFieldIndex))
                    {
                        IsDrawZoneEnabled = true;
                    }
                    else
                    {
                        IsDrawZoneEnabled = false;
                    }
                    FieldEventBlockVisibility = false;
                    IsDeleteEnabled = true;
                    IsCopyEnabled = true;
                    IsSplitDocEnabled = true;
                    // SetMarkState reads the page again and sets Mark or Unmark according to the
                    // page's mark state, because the stream-1 condition it checks holds on this
                    // path.
                    SetMarkState();
                }
                else
                {
                    IsAddScanEnabled = false;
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
                    IsDrawZoneEnabled = false;
                    // The field event block is shown while a non-primary stream is displayed.
                    FieldEventBlockVisibility = true;
                    IsDeleteEnabled = false;
                    IsCutEnabled = false;
                    IsCopyEnabled = false;
                    IsPasteEnabled = false;
                    IsSplitDocEnabled = false;
                    IsMarkEnabled = false;
                    IsUnmarkEnabled = false;
                }

                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE swichByCodeSheetMode = (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode);
                // The code-sheet switch mode is taken from the same source as the release settings
                // and then resolved against them by CommonFunc.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE swichByCodeSheetMode_Image = CommonFunc.GetSwitchByCodeSheetMode(
                                                                                                                releaseSettingsInfo,
                                                                                                                swichByCodeSheetMode);
                // Inserting a file is allowed only when ASC replace is off and either the previous
                // maximum stream count was 1 or the resolved mode is not multi-image style.
                if ((GlobalVariablesModel.m_iOldMaxMultiStreamCount == 1 ||
                    swichByCodeSheetMode_Image != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE) &&
                    !m_bASCReplaceEnabled)
                {
                    IsInsertFileEnabled = true;
                }
                else
                {
                    IsInsertFileEnabled = false;
                }
            }
            catch (Exception exception)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CountCheckedDocuments.ErrorCode:{0}", exception.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Set multi sharp state
        /// </summary>
        public void SetMultiStream(int iMaxMultiNum)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // The button colours are refreshed before the enable flags change.
                SetDisplaySharpButtonColor();
                // With a single stream only the first selector is disabled and all three panel
                // checks are cleared; the enable states of selectors 2 and 3 are left as they
                // were.
                if (iMaxMultiNum == 1)
                {
                    IsDisplaySharp1Enabled = false;
                    if (IsDisplaySharp1PanelChecked == true)
                    {
                        IsDisplaySharp1PanelChecked = false;
                    }
                    if (IsDisplaySharp2PanelChecked == true)
                    {
                        IsDisplaySharp2PanelChecked = false;
                    }
                    if (IsDisplaySharp3PanelChecked == true)
                    {
                        IsDisplaySharp3PanelChecked = false;
                    }
                }
                else
                {
                    // With several streams all three selectors are enabled first, then the one for
                    // the stream on screen is disabled so it cannot be chosen again. For example,
                    // stream number 2 leaves 1 and 3 enabled.
                    IsDisplaySharp1Enabled = true;
                    IsDisplaySharp2Enabled = true;
                    IsDisplaySharp3Enabled = true;

                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                    {
                        IsDisplaySharp1Enabled = false;
                    }
                    else if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 2)
                    {
                        IsDisplaySharp2Enabled = false;
                    }
                    else if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 3)
                    {
                        IsDisplaySharp3Enabled = false;
                    }
                }

                // The view rebuilds its stream panel for the same count.
                if (view != null)
                {
                    view.UpdateMultiStream(iMaxMultiNum);
                }
            }
            catch (Exception exception)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetMultiStream.ErrorCode:{0}", exception.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// The image that set multi sharp
        /// </summary>
        /// <param name="bUpdateDBFillin">If update db fillin or not</param>
        /// <param name="bScanDispalyPage">Is ScanDisplay or not</param>
        /// <param name="pageInfo">Page information, or null to read the current page</param>
        public void SetMultiImageSource(bool bUpdateDBFillin = false, bool bScanDispalyPage = false, PageInfo pageInfo = null)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // The previous page image is released before a new model is built, so the decoded
                // image held by ViewImageInstance does not outlive the page that is being
                // replaced.
                ViewImageInstance.DisposeImage();

                var model = new ScanMultiImageModel();
                // A negative page index means no page is selected, so the viewer gets an empty
                // source list.
                if (m_iCurrentPageIndexInScanJob < 0)
                {
                    model.SourcePaths = new List<BitmapImage>();
                }
                else
                {
                    // The display page count is only refreshed when the current page is read from
                    // the workspace, not when the caller supplies its own PageInfo.
                    if (pageInfo == null)
                    { 
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount(); 
                    }
                    model.SetMultiSourcePath(m_iCurrentPageIndexInScanJob, m_iCurrentPageIndex, pageInfo, bScanDispalyPage);
                }

                //set mark state
                SetMarkState(pageInfo);

                // SetMarkState has already been called with the same pageInfo, so a supplied
                // PageInfo drives both the images and the mark flags.
                if (view != null &&
                    view.ImageViewer != null)
                {
                    view.ImageViewer.SetModel(model);

                    // If the first source has neither a URI nor a stream, there is no image to
                    // fit, so the image is released and the viewer is sized to the whole layout.
                    if (model.SourcePaths != null &&
                        model.SourcePaths.Count > 0 &&
                        model.SourcePaths[0] != null &&
                        model.SourcePaths[0].UriSource == null &&
                        model.SourcePaths[0].StreamSource == null)
                    {
                        ViewImageInstance.DisposeImage();
                        ViewerSizeChange(view.layout_Main.ActualWidth, view.layout_Main.ActualHeight);
                    }
                    // DelayLoad is called with false after the model is set, whether or not the
                    // first source was empty.
                    view.ImageViewer.DelayLoad(false);

                    // A new ScanFieldViewModel is created and attached to the right panel on each
                    // call where fields exist, replacing the previous one.
                    if (WorkSpaceInstance.Instance.CheckIsExistField())
                    {
                        // Get ScanFieldView
                        var scanFieldView = view.RightPanel;

                        // Set ViewModel
                        scanFieldView.DataContext = new ScanFieldViewModel(scanFieldView);
                        // The selected field is looked up by its stored ID, and the current image
                        // field by an empty ID, both for the current page; this is skipped when no
                        // page is selected.
                        if (m_iCurrentPageIndexInScanJob >= 0)
                        {
                            GlobalVariablesModel.MFIELD.m_selectedField = this.ScanChannel.GetField(m_iCurrentPageIndexInScanJob, GlobalVariablesModel.MFIELD.m_strFieldID);
                            GlobalVariablesModel.MFIELD.m_currentImageField = this.ScanChannel.GetField(m_iCurrentPageIndexInScanJob, string.Empty);
                        }
                        // The cast cannot fail here because the DataContext was set to a
                        // ScanFieldViewModel just above.
                        if (bUpdateDBFillin)
                        {
                            var scanFieldViewModel = scanFieldView.DataContext as ScanFieldViewModel;
                            scanFieldViewModel.UpdateDBFillinField(false);
                        }
                    }
                }

                // Any magnifier overlay from the previous page is cleared from the view.
                if (view != null)
                {
                    view.ClearMagnifer();
                }

                // Button states are only recalculated when the current page was loaded. Callers
                // that pass a PageInfo keep the existing button states.
                if (pageInfo == null)
                {
                    /* button status */
                    CountCheckedDocuments();
                }
            }
            catch (Exception exception)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetMultiImageSource.ErrorCode:{0}", exception.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the page mark flags and the Mark/Unmark buttons from the page's MarkState bit mask.
        /// When no PageInfo is given, it is fetched for the current page through ScanChannel, and a
        /// missing page counts as unmarked (state 0). Any nonzero state counts as marked. At most
        /// one display flag is set, checked in the order 2, 4, 1, 8; for example, a state of 6 sets
        /// only PageMarkAIQC. Mark/Unmark are only changed while stream 1 is displayed. A service
        /// fault shows an error message; any other error is only logged. Change notifications for
        /// Mark/Unmark are raised in all cases, including after an error.
        /// </summary>
        public void SetMarkState(PageInfo pageInfo = null)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                try
                {
                    if (pageInfo == null)
                    {
                        pageInfo = this.ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob);
                    }

                    int iMarkState = 0;
                    if (pageInfo != null)
                    {
                        iMarkState = pageInfo.MarkState;
                    }

                    bool isMarkPage = iMarkState == 0 ? false : true;

                    // On other streams the Mark and Unmark buttons keep whatever state they
                    // already had.
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                    {
                        IsMarkEnabled = !isMarkPage;
                        IsUnmarkEnabled = isMarkPage;
                    }

                    // All four flags are reset first, so a page with none of the four bits set
                    // shows no mark.
                    PageMarkAIQC = false;
                    PageMarkUserMarked = false;
                    PageMarkMultifeed = false;
                    PageMarkBlankPage = false;

                    if ((iMarkState & 2) != 0)
                    {
                        PageMarkAIQC = true;
                    }
                    else if ((iMarkState & 4) != 0)
                    {
                        PageMarkUserMarked = true;
                    }
                    else if ((iMarkState & 1) != 0)
                    {
                        PageMarkMultifeed = true;
                    }
                    else if ((iMarkState & 8) != 0)
                    {
                        PageMarkBlankPage = true;
                    }
                    // Change notifications for the four flags are raised here in one place after
                    // they are set.
                    OnPropertyChanged("PageMarkAIQC");
                    OnPropertyChanged("PageMarkUserMarked");
                    OnPropertyChanged("PageMarkMultifeed");
                    OnPropertyChanged("PageMarkBlankPage");

                }
                catch (System.ServiceModel.FaultException<PSCProcException> exc)
                {
                    // A fault returned by the scan service channel is shown to the user as a
                    // set-mark-state error, besides being logged.
                    Utilities.Instance.ShowScanErrorMessage(exc.Detail, CommonFunc.PROCESS_TYPE.PROCESS_SETMARKSTATE);
                    LoggerPSC.Default.Error(string.Format("Failed to SetMarkState.ErrorCode:{0}", exc.Detail.ErrorCode));
                }
                catch (Exception exc)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Mark Check(ScanFullPage).Error:{0}", exc.Message));
                }
            }
            finally
            {
                // This runs on success and on failure, so bindings always re-read the Mark and
                // Unmark states.
                OnPropertyChanged("IsMarkEnabled");
                OnPropertyChanged("IsUnmarkEnabled");
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Initialize Slider
        /// </summary>
        public void SetSliderValue()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // The bounds are the same ones the fit methods clamp to. At 4.0 or above only zoom
                // out is possible, at 0.25 or below only zoom in, and in between both are
                // possible; for example, 0.4 enables both.
                if (zoomScale >= 4.0)
                {
                    IsPlusEnabled = false;
                    IsMinusEnabled = true;
                }
                else if (zoomScale <= 0.25)
                {
                    IsPlusEnabled = true;
                    IsMinusEnabled = false;
                }
                else
                {
                    IsPlusEnabled = true;
                    IsMinusEnabled = true;
                }
            }
            catch (Exception exception)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetSliderValue.ErrorCode:{0}", exception.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }
        #endregion public Methods
    }
}
