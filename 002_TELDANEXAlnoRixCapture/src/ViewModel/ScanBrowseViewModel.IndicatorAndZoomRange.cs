/*
 * Works out where a vertical insertion indicator sits in the page list, sizes the image viewer for
 * zoom and fit modes, loads one page's images and mark flags into the viewer, and switches the
 * main window between test and normal batch layouts. These members share the fields
 * iVerticalIndicatorIndex, itemViewModel, zoomScale and view. Each fit method computes a target
 * size from the image and the layout area, clamps zoomScale to 0.25–4.0, and resizes through
 * ViewerSizeChange. After that, SetSliderValue updates the plus and minus buttons, unless the
 * magnifier or zoom-on-rectangle mode is checked. Every method catches its own exceptions and logs
 * them, and service faults also raise a scan error message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Diagnostics;
using System.ServiceModel.Channels;
using TELDANEX.AlnoRix.Capture.View;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Windows.Interop;
using System.ServiceModel;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using System.Reflection;


namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ScanBrowseViewModel
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Set Vertical Indicator Group-Index(View Model)
        /// </summary>
        public int GetVerticalIndicatorGroupIndex()
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The result starts at -1 and stays -1 when no branch matches, for example when index
            // 0 has its indicator checked. A negative indicator index yields the group count. A
            // position between two pages of different separator groups, where the earlier page's
            // after-indicator is checked, yields that earlier page's separator index. An end
            // position or an unchecked gap yields the last page's separator index if its
            // after-indicator is checked, and the group count otherwise.
            int iIndex = -1;
            try
            {
                // A negative indicator index skips all page lookups and answers with the group
                // count.
                if (iVerticalIndicatorIndex < 0)
                {
                    iIndex = ScanChannel.GetGroupCount();
                }
                else if (iVerticalIndicatorIndex > 0 && iVerticalIndicatorIndex < this.itemViewModel.Count
                    && ScanChannel.GetPageInfo(itemViewModel[iVerticalIndicatorIndex - 1].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(itemViewModel[iVerticalIndicatorIndex].IndexItem).SeparatorIndex
                    && itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked == true)
                {
                    // Example: pages 2 and 3 have separator indices 1 and 2, the indicator is at
                    // 3, and page 2's after-indicator is checked, so the result is 1.
                    iIndex = ScanChannel.GetPageInfo(itemViewModel[iVerticalIndicatorIndex - 1].IndexItem).SeparatorIndex;
                }
                else if (iVerticalIndicatorIndex == this.itemViewModel.Count
                    || (iVerticalIndicatorIndex == 0 && itemViewModel[0].IndicatorIsChecked != true)
                    || (iVerticalIndicatorIndex > 0 && iVerticalIndicatorIndex < this.itemViewModel.Count
                    && itemViewModel[iVerticalIndicatorIndex].IndicatorIsChecked != true && itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked != true))
                {
                    // Only the end position (index equal to the item count) can reuse the last
                    // page's group. The other two conditions of this branch always fall through to
                    // the group count.
                    if (iVerticalIndicatorIndex == this.itemViewModel.Count && itemViewModel[this.itemViewModel.Count - 1].IndicatorAfterIsChecked == true)
                    {
                        iIndex = ScanChannel.GetPageInfo(itemViewModel[this.itemViewModel.Count - 1].IndexItem).SeparatorIndex;
                    }
                    else
                    {
                        iIndex = ScanChannel.GetGroupCount();
                    }
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to GetVerticalIndicatorGroupIndex.ErrorCode:{0}"
                        , ex.Detail.ErrorCode));

                // Invoke runs the message on the main window's dispatcher at Background priority
                // and blocks this method until the delegate finishes. The string argument passed
                // to the lambda is not used.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                {
                    Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, PROCESS_TYPE.PROCESS_TYPE_SCAN);
                }), "");
            }
            catch (Exception ex)
            {
                // Any other exception, including an out-of-range index into itemViewModel, is only
                // logged, and the method returns -1.
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to GetVerticalIndicatorGroupIndex.ErrorCode:{0}"
                        , ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return iIndex;
        }

        /// <summary>
        /// Set Vertical Indicator Page-Index(View Model)
        /// </summary>
        public int GetVerticalIndicatorPageIndex()
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Returns the indicator position when the page there has its indicator checked or the
            // page before it has its after-indicator checked. Returns 0 for a checked first page.
            // Otherwise it returns the last checked index when pages are selected, and -1 when
            // none are.
            int iIndex = -1;

            try
            {
                // Index 0 is kept out of this branch because it would read itemViewModel[-1].
                if (iVerticalIndicatorIndex > 0 && iVerticalIndicatorIndex < itemViewModel.Count &&
                    (itemViewModel[iVerticalIndicatorIndex].IndicatorIsChecked == true ||
                        itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked == true))
                {
                    iIndex = iVerticalIndicatorIndex;
                }
                else if (iVerticalIndicatorIndex == 0 && itemViewModel[0].IndicatorIsChecked == true)
                {
                    iIndex = 0;
                }
                else if (SelectedPageCount > 0)
                {
                    // GetLastCheckedIndex runs on the UI thread. Because Invoke is synchronous,
                    // the captured iIndex is assigned before the return below reads it.
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                    {
                        iIndex = GetLastCheckedIndex();
                    }), "");

                }

            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to GetVerticalIndicatorPageIndex.ErrorCode:{0}"
                        , ex.Detail.ErrorCode));

                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                {
                    Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, PROCESS_TYPE.PROCESS_TYPE_SCAN);
                }), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to GetVerticalIndicatorPageIndex.ErrorCode:{0}"
                        , ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return iIndex;
        }

        /// <summary>
        /// 画像サイズを調整する (View Model)
        /// </summary>
        public void SetZoomScaleToView()
        {
            // Applies the current zoomScale to the image. The height becomes image height times
            // zoomScale, and the width follows the aspect ratio. Example: an 800×1000 image at
            // zoomScale 0.5 gives dScale 0.8, dHeight 500 and dWidth 400.
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Unlike the fit methods, the buttons are updated before the size change and
                // before the image check, so they refresh even when no image is shown.
                if (IsMagnifierChecked == false && IsZoomOnRectangleChecked == false)
                        SetSliderValue();

                // Resizing goes ahead only when the current multi-image control has a first source
                // backed by a URI or a stream, and ViewImageInstance holds a loaded image.
                if (view == null || view.ImageViewer == null || view.ImageViewer.VM == null || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null
                    || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null
                    || (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null)
                    || ViewImageInstance.getImage() == null
                    )
                {
                    LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                var width = ViewImageInstance.getImage().Width;
                var height = ViewImageInstance.getImage().Height;
                var dScale = width / height;
                var dHeight = height * zoomScale;
                var dWidth = dHeight * dScale;

                ViewerSizeChange(dWidth, dHeight);                
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to SetZoomScaleToView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Gives the multi-image control, MainGrid and ImageViewer the same width and height, and
        /// then calls DisplayRect(false) once all three sizes are assigned. Callers pass width
        /// first, then height.
        /// </summary>
        private void ViewerSizeChange(double width, double height)
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // MainGrid is not part of this null check, so a null MainGrid would throw and land
                // in the catch.
                if (view == null || view.ImageViewer == null || view.ImageViewer.multiImageControl == null)
                {
                    LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                view.ImageViewer.multiImageControl.Height = height;
                view.ImageViewer.multiImageControl.Width = width;
                view.MainGrid.Height = height;
                view.MainGrid.Width = width;
                view.ImageViewer.Height = height;
                view.ImageViewer.Width = width;

                view.ImageViewer.DisplayRect(false);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to ViewerSizeChange.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// FitToScaleの処理を行う
        /// </summary>
        public void ChangeFullScale()
        {
            // Fit-to-scale shows the image at its own pixel width and height and resets zoomScale
            // to 1.0. It does nothing unless IsFitToScaleEnabled is true and an image is loaded.
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "CommonPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if ((IsFitToScaleEnabled == false) || (view == null || view.ImageViewer == null || view.ImageViewer.VM == null || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null
                    || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null
                    || (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null)
                    || ViewImageInstance.getImage() == null
                    ))
                {
                    // This early return inside the try also skips the button update below, so the
                    // plus/minus state is left as it was.
                    LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                    var height = ViewImageInstance.getImage().Height;
                    var width = ViewImageInstance.getImage().Width;

                    zoomScale = 1.0;
                    this.ViewerSizeChange(width, height);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to changeFullScale.ErrorCode:{0}", ex.Message));
            }

            // This runs after success or after a caught exception, so the buttons reflect
            // zoomScale even if resizing failed partway.
            if (IsMagnifierChecked == false && IsZoomOnRectangleChecked == false)
                SetSliderValue();

            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "CommonPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// FitToWholeの処理を行う
        /// </summary>
        public void ChangeFullRange()
        {
            // Fit-to-whole scales the image to fit entirely inside layout_Main and clamps
            // zoomScale to 0.25–4.0. The two branches swap the meaning of newWidth and newHeight,
            // which matters if either one is changed.
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if ((IsFitToWholeEnabled == false) || (view == null || view.ImageViewer == null || view.ImageViewer.VM == null || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null
                    || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null
                    || (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null)
                    || ViewImageInstance.getImage() == null
                    ))
                {
                    LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                var width = ViewImageInstance.getImage().Width;
                var height = ViewImageInstance.getImage().Height;
                var newWidth = 0.0;
                var newHeight = 0.0;
                var rate = 0.0;
                // The rate is height over width, for example 2.0 for a 1000×2000 portrait image.
                rate = height / width;

                // Portrait case: fill the layout height first, and if the resulting width
                // overflows, fill the layout width instead. Example: a 1000×2000 image in a
                // 600×800 layout gives newHeight 800 and tmp 400, which fits, so the viewer
                // becomes 400×800 and zoomScale becomes 0.4.
                if (width < height)  // Image Ratio Width < Height
                {
                    newHeight = view.layout_Main.ActualHeight;
                    var tmp = 0.0;
                    tmp = newHeight / rate;
                    if (tmp > view.layout_Main.ActualWidth)
                    {
                        newWidth = view.layout_Main.ActualWidth;
                        // The fallback height is truncated to a whole number, while the fitted
                        // width keeps its fraction.
                        newHeight = (int)(newWidth * rate);
                    }
                    else
                        newWidth = tmp;
                    zoomScale = newWidth / width;
                    // The clamp changes only zoomScale, which SetSliderValue and
                    // SetZoomScaleToView read. The size passed below is the unclamped fit.
                    if (zoomScale >= 4.0)
                        zoomScale = 4.0;
                    else if (zoomScale <= 0.25)
                        zoomScale = 0.25;

                    this.ViewerSizeChange(newWidth, newHeight);
                }
                else
                {
                    // Landscape or square case: here newHeight holds the target width (the layout
                    // width), and newWidth holds the target height. Example: a 2000×1000 image in
                    // a 600×800 layout gives 600 wide, tmp 300 high, which fits, so zoomScale =
                    // 600/2000 = 0.3.
                    newHeight = view.layout_Main.ActualWidth;
                    var tmp = 0.0;
                    tmp = newHeight * rate; 
                    if (tmp > view.layout_Main.ActualHeight)
                    {
                        newWidth = view.layout_Main.ActualHeight;
                        // If the height overflows, the layout height becomes the height, and the
                        // width is that height divided by the rate, truncated to a whole number.
                        newHeight = (int)(newWidth / rate);
                    }
                    else
                        newWidth = tmp;
                    zoomScale = newHeight / width;
                    if (zoomScale >= 4.0)
                        zoomScale = 4.0;
                    else if (zoomScale <= 0.25)
                        zoomScale = 0.25;

                    // The arguments are swapped on purpose, so that the viewer receives the target
                    // width first and the target height second.
                    this.ViewerSizeChange(newHeight, newWidth);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to changeFullRange.ErrorCode:{0}", ex.Message));
            }

            if (IsMagnifierChecked == false && IsZoomOnRectangleChecked == false)
                        SetSliderValue();

            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// FitToWidthの処理を行う
        /// </summary>
        public void ChangeWideRange()
        {
            // Fit-to-width sets the image width to the width of layout_Main and derives the height
            // from the aspect ratio. It runs only when IsFitToWidthEnabled is true and an image is
            // loaded.
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if ((IsFitToWidthEnabled == false) || (view == null || view.ImageViewer == null || view.ImageViewer.VM == null || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null
                    || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null
                    || (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null)
                    || ViewImageInstance.getImage() == null
                    ))
                {
                    LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                var newWidth = 0.0;
                newWidth = view.layout_Main.ActualWidth;

                var height = ViewImageInstance.getImage().Height;
                var width = ViewImageInstance.getImage().Width;
                var rate = 0.0;
                rate = height / width;

                var newHeight = newWidth * rate;

                // If the scaled image is taller than the scroll viewer's viewport, a vertical
                // scrollbar will take up room, so the width is reduced by the system scrollbar
                // width and the height is recomputed. Example: with a layout width of 1000, an
                // 800×1600 image and a 17-pixel scrollbar, the width becomes 983, the height 1966
                // and zoomScale about 1.23.
                if (view.scrollViewer1.ViewportHeight < newHeight)
                {
                    newWidth = newWidth - SystemParameters.VerticalScrollBarWidth; //scrollbar for windows 10
                    newHeight = newWidth * rate;
                }

                // The clamp affects only zoomScale; the size passed to ViewerSizeChange stays as
                // computed.
                zoomScale = newWidth / width;
                if (zoomScale >= 4.0)
                    zoomScale = 4.0;
                else if (zoomScale <= 0.25)
                    zoomScale = 0.25;

                this.ViewerSizeChange(newWidth, newHeight);                
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to changeWideRange.ErrorCode:{0}", ex.Message));
            }

            if (IsMagnifierChecked == false && IsZoomOnRectangleChecked == false)
                        SetSliderValue();

            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 画像をセットする
        /// </summary>
        public void SetMultiImageSource(int iIndexInScanJob, int iIndex, PageInfo pageInfo = null, bool bScanDispalyPage = false)
        {
            // Shows the image area, releases the previous image and builds a new
            // ScanMultiImageModel for the page. It hands the model to the viewer and starts
            // loading. It then reads the page's mark state into the four PageMark flags and clears
            // the magnifier.
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                this.MImageVisibility = true;

                // The current image is released before a new model is built, so the viewer never
                // holds the old and new pages at once.
                ViewImageInstance.DisposeImage();

                ScanMultiImageModel model = new ScanMultiImageModel();

                // A negative job index produces an empty source list, which leaves the viewer with
                // nothing to show.
                if (iIndexInScanJob < 0)
                {
                    model.SourcePaths = new List<BitmapImage>();
                }
                else
                {
                    // The global display count is updated with the current item count before the
                    // model resolves its sources.
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = itemViewModel.Count;                
                    model.SetMultiSourcePath(iIndexInScanJob, iIndex, pageInfo, bScanDispalyPage);
                }

                if (view != null && view.ImageViewer != null)
                {
                    view.ImageViewer.SetModel(model);


                    // A first source with neither a URI nor a stream counts as no image. The image
                    // is released again, and the viewer is sized to the whole layout area instead
                    // of to an image.
                    if (model.SourcePaths != null && model.SourcePaths.Count > 0 && 
                        model.SourcePaths[0] != null && model.SourcePaths[0].UriSource == null && model.SourcePaths[0].StreamSource == null
                        )
                    {
                        ViewImageInstance.DisposeImage();
                        ViewerSizeChange(view.layout_Main.ActualWidth, view.layout_Main.ActualHeight);
                    }

                    view.ImageViewer.DelayLoad(false);
                }
                // A page info passed in by the caller is used as is. Only when it is null is it
                // fetched from the scan channel by job index.
                if(pageInfo == null)
                    pageInfo = ScanChannel.GetPageInfo(iIndexInScanJob);
                if (pageInfo != null)
                {
                    //Mark
                    int iMark = pageInfo.MarkState;
                    // All four flags are cleared first, so a page with no marks shows none, and
                    // stale flags from the previous page disappear.
                    PageMarkAIQC = false;
                    PageMarkUserMarked = false;
                    PageMarkMultifeed = false;
                    PageMarkBlankPage = false;

                    // Only the lowest set bit among 1, 2, 4 and 8 is shown, in the order
                    // multifeed, AIQC, user mark, blank page. Example: MarkState 6 sets only
                    // PageMarkAIQC.
                    if ((iMark & 1) != 0)
                    {
                        PageMarkMultifeed = true;
                    }
                    else if ((iMark & 2) != 0)
                    {
                        PageMarkAIQC = true;
                    }
                    else if ((iMark & 4) != 0)
                    {
                        PageMarkUserMarked = true;
                    }
                    else if ((iMark & 8) != 0)
                    {
                        PageMarkBlankPage = true;
                    }

                    // Change notifications are raised for all four flags, including the ones reset
                    // to false.
                    OnPropertyChanged("PageMarkAIQC");
                    OnPropertyChanged("PageMarkUserMarked");
                    OnPropertyChanged("PageMarkMultifeed");
                    OnPropertyChanged("PageMarkBlankPage");
                }

                if (view != null)
                {
                    view.ClearMagnifer();
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                // Here the fault message is shown directly on the calling thread, not through the
                // dispatcher as in the indicator methods.
                Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, PROCESS_TYPE.PROCESS_TYPE_UNKOWN);
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to SetMultiImageSource.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to SetMultiImageSource.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #region Branch

        /// <summary>
        /// スライダーの値を設定する
        /// </summary>
        public void SetSliderValue()
        {
            // Enables the zoom plus/minus buttons from zoomScale alone; no slider value is
            // assigned here. At 4.0 or above only minus stays enabled, at 0.25 or below only plus,
            // and in between both. Example: zoomScale exactly 4.0 disables plus.
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (zoomScale >= 4.0)
                {
                    this.IsPlusEnabled = false;
                    this.IsMinusEnabled = true;
                }
                else if (zoomScale <= 0.25)
                {
                    this.IsPlusEnabled = true;
                    this.IsMinusEnabled = false;
                }
                else
                {
                    this.IsPlusEnabled = true;
                    this.IsMinusEnabled = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to SetSliderValue.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        public void SetConfigTestModeView(SuspendJobBean.JOB_STATE JobState)
        {
            // Test mode applies when the scan started from a configuration test, or when the job
            // state is one of the three test states. Otherwise the normal complete, cancel and
            // suspend captions are restored.
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (GlobalVariablesModel.m_ScanFromViewMode == SCANFROMVIEW_MODE.FROMCONFIGTEST || JobState == SuspendJobBean.JOB_STATE.TEST_SCAN
                    || JobState == SuspendJobBean.JOB_STATE.TEST_QC || JobState == SuspendJobBean.JOB_STATE.TEST_INDEX)
                {
                    //Mainwindow TextScan Mode
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Normal, new Action<string>((s) =>
                    {
                        // The menu, the exit list and the regular mode buttons with their split
                        // lines are hidden. SplitLine1 is the only split line of this group that
                        // stays visible.
                        App.mainWin.MainWinMenu.Visibility = System.Windows.Visibility.Collapsed;

                        App.mainWin.ExitDocListView.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.SplitLine1.Visibility = System.Windows.Visibility.Visible;
                        App.mainWin.ScanMode.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.SplitLine2.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.QCMode.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.SplitLine3.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.IndexMode.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.SplitLine4.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.BatchManagerMode.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.SplitLine5.Visibility = System.Windows.Visibility.Collapsed;

                        // In test mode the cancel button gets the test-exit caption, and the
                        // suspend button is hidden.
                        CancelBatchName = Properties.Strings.ButtonTestExit;
                        SuspendBatchVisibility = false;
                        // The configuration-test origin is checked before the job state, so it
                        // selects the test-scan layout whatever the job state is.
                        if (GlobalVariablesModel.m_ScanFromViewMode == SCANFROMVIEW_MODE.FROMCONFIGTEST || JobState == SuspendJobBean.JOB_STATE.TEST_SCAN)
                        {
                            CompleteBatchName = Properties.Strings.ButtonTestCompleteScan;
                            if (App.mainWin != null)
                            {
                                // Only the test-scan layout resets the information bar to its
                                // normal brush. The QC and index layouts leave its background
                                // unchanged.
                                App.mainWin.MainWindowInformationBar.Background = GlobalVariablesModel.m_brushInfoBarNormal;
                                App.mainWin.TestScanMode.Visibility = System.Windows.Visibility.Visible;
                                App.mainWin.TestScanMode.IsChecked = true;
                                App.mainWin.SplitLine6.Visibility = System.Windows.Visibility.Visible;
                                App.mainWin.TestQCMode.Visibility = System.Windows.Visibility.Collapsed;
                                App.mainWin.SplitLine7.Visibility = System.Windows.Visibility.Collapsed;
                                App.mainWin.TestIndexMode.Visibility = System.Windows.Visibility.Collapsed;
                                App.mainWin.SplitLine8.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                        else if (JobState == SuspendJobBean.JOB_STATE.TEST_QC)
                        {
                            // Test QC shows only the QC test toggle, checked, with its split line.
                            // The scan and index toggles are collapsed.
                            CompleteBatchName = Properties.Strings.ButtonTestCompleteQC;
                            if (App.mainWin != null)
                            {
                                App.mainWin.TestScanMode.Visibility = System.Windows.Visibility.Collapsed;
                                App.mainWin.SplitLine6.Visibility = System.Windows.Visibility.Collapsed;
                                App.mainWin.TestQCMode.Visibility = System.Windows.Visibility.Visible;
                                App.mainWin.TestQCMode.IsChecked = true;
                                App.mainWin.SplitLine7.Visibility = System.Windows.Visibility.Visible;
                                App.mainWin.TestIndexMode.Visibility = System.Windows.Visibility.Collapsed;
                                App.mainWin.SplitLine8.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                        else if (JobState == SuspendJobBean.JOB_STATE.TEST_INDEX)
                        {
                            // Test index shows only the index test toggle, checked, with its split
                            // line. The scan and QC toggles are collapsed.
                            CompleteBatchName = Properties.Strings.ButtonTestCompleteIndex;
                            if (App.mainWin != null)
                            {
                                App.mainWin.TestScanMode.Visibility = System.Windows.Visibility.Collapsed;
                                App.mainWin.SplitLine6.Visibility = System.Windows.Visibility.Collapsed;
                                App.mainWin.TestQCMode.Visibility = System.Windows.Visibility.Collapsed;
                                App.mainWin.SplitLine7.Visibility = System.Windows.Visibility.Collapsed;
                                App.mainWin.TestIndexMode.Visibility = System.Windows.Visibility.Visible;
                                App.mainWin.TestIndexMode.IsChecked = true;
                                App.mainWin.SplitLine8.Visibility = System.Windows.Visibility.Visible;
                            }
                        }
                    }), "");
                }
                else
                {
                    // The normal-mode captions and suspend visibility are set on the calling
                    // thread. The main window's mode buttons are not changed in this branch.
                    CompleteBatchName = Properties.Strings.btnCompleteBatch;
                    CancelBatchName = Properties.Strings.btnCancelBatch;
                    SuspendBatchVisibility = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to SetConfigTestModeView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format(CultureInfo.InvariantCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

    }
}
