/*
 * Computes display sizes and zoom factors for the two side-by-side image panes of a two-page scan
 * view, and loads the page pair into them. Each fit method (fit whole, fit width, natural size,
 * rectangle zoom) does the same calculation twice. It works once for the left pane with zoomScale,
 * layout_MainLeft and scrollViewer1, and once for the right pane with zoomScaleRight,
 * layout_MainRight and scrollViewerRight, and passes the result to ViewerSizeChange or
 * ViewerSizeChangeRight. A pane with no image, or whose first source has neither a URI nor a
 * stream, is sized to its layout's current size instead. Where a factor is fitted to the layout it
 * is clamped to 0.25..4. SetMultiImageSource loads the left page, then SetPageIndex decides which
 * page goes on the right and loads it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Animation;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Resizes both panes from their stored zoom factors without recalculating them. A pane
        /// with a loaded source gets image size times zoomScale or zoomScaleRight, and one without
        /// gets its layout's current size. Exceptions are logged and swallowed, so a failure on the
        /// left pane also skips the right pane.
        /// </summary>
        public void SetZoomScaleToView()
        {
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The slider is refreshed only when neither the magnifier nor the rectangle zoom
                // mode is active. Here that happens before any resizing and even before the view
                // null check.
                if (!this.IsMagnifierChecked && !this.IsZoomOnRectangleChecked)
                {
                    this.SetSliderValue();
                }
                //Get the image view.
                if (view == null)
                {
                    //Get the image view failed and return.
                    LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

                    // Without a view there are no layouts or viewers to size, so the method ends
                    // after writing its End log.
                    return;
                }

                // The left pane is handled only if its viewer, the viewer's VM and that VM's model
                // all exist; otherwise it is left as it is.
                if (view.ImageViewer != null && view.ImageViewer.VM != null && view.ImageViewer.VM.model != null)
                {
                    if (null != ViewImageInstance.getImage()
                    && null != view.ImageViewer.VM.GetCurrentMultiImageControlViewModel()
                    && null != view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1)
                    {
                        // Image dimensions are used only when the current control's first source
                        // actually has a URI or a stream behind it. An empty source falls back to
                        // the layout size.
                        if (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                            || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                        {
                            //get Image Width & Image Height
                            double width = ViewImageInstance.getImage().Width;
                            // Height is scaled and width is derived from the aspect ratio, which
                            // is the same as scaling both sides. Example: a 2000x1000 image with
                            // zoomScale 0.5 gives rate 2, height 500 and width 1000.
                            double height = ViewImageInstance.getImage().Height;
                            //calculate rate
                            double rate = width / height;
                            //calculate zoom-in or zoom-out height
                            double zoomInOutHeight = height * this.zoomScale;
                            //calculate zoom-in or zoom-out width
                            double zoomInOutWidth = zoomInOutHeight * rate;
                            //call layout changed
                            this.ViewerSizeChange(zoomInOutWidth, zoomInOutHeight);
                        }
                        else
                        {
                            // Source present but with neither URI nor stream: the pane fills
                            // layout_MainLeft at its current laid-out size.
                            this.ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                        }
                    }
                    else
                    {
                        // No left image or no source object: the same layout-filling fallback.
                        this.ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                    }

                }

                // The right pane repeats the left pane's steps with getImageRight, zoomScaleRight,
                // layout_MainRight and ViewerSizeChangeRight. It is checked on its own, so a
                // missing left viewer does not stop it.
                if (view.ImageViewerRight != null && view.ImageViewerRight.VM != null && view.ImageViewerRight.VM.model != null)
                {
                    if (null != ViewImageInstance.getImageRight()
                        && null != view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel()
                        && null != view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1)
                    {
                        if (view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                            || view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                        {
                            //get Image Width & Image Height
                            double width = ViewImageInstance.getImageRight().Width;
                            // Example: a 1000x1500 right image with zoomScaleRight 2 gives height
                            // 3000 and width 3000 * (1000/1500) = 2000.
                            double height = ViewImageInstance.getImageRight().Height;
                            //calculate rate
                            double rate = width / height;
                            //calculate zoom-in or zoom-out height
                            double zoomInOutHeight = height * this.zoomScaleRight;
                            //calculate zoom-in or zoom-out width
                            double zoomInOutWidth = zoomInOutHeight * rate;
                            //call layout changed
                            this.ViewerSizeChangeRight(zoomInOutWidth, zoomInOutHeight);
                        }
                        else
                        {
                            // Right source without URI or stream: the pane fills layout_MainRight
                            // at its current size.
                            this.ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                        }
                    }
                    else
                    {
                        // No right image or no source object: the same layout-filling fallback.
                        this.ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                    }
                }
            }
            catch (Exception ex)
            {
                //setZoomScaleToView failed.
                LoggerPSC.Default.Error(String.Format("Failed to setZoomScaleToView.ErrorCode:{0}", ex.Message));
            }
            // Reached after success and after a caught exception, but not after the early return
            // above.
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Fit to whole: fits each pane's image completely inside its layout while keeping the
        /// aspect ratio. The resulting factor is stored in zoomScale or zoomScaleRight, and the
        /// pane is resized to the fitted size.
        /// </summary>
        public void ChangeFullRange()
        {
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            #region Try catch handle

            try
            {
                // Check full range checkbox status
                if (null != this.IsFitToWholeEnabled && false == this.IsFitToWholeEnabled.GetValueOrDefault() || this.view == null)
                {
                    LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    // This return exits before the slider refresh at the end of the method, so the
                    // slider is not updated when the fit is skipped.
                    return;
                }
                #region
                // The left pane needs its viewer, VM and model before it is fitted; otherwise only
                // the right pane is processed.
                if (view.ImageViewer != null && view.ImageViewer.VM != null && view.ImageViewer.VM.model != null)
                {
                    if (null != ViewImageInstance.getImage()
                        && null != view.ImageViewer.VM.GetCurrentMultiImageControlViewModel()
                        && null != view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1)
                    {
                        if (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                            || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                        {
                            double imageWidth = ViewImageInstance.getImage().Width;
                            double imageHeight = ViewImageInstance.getImage().Height;

                            double targetX = 0;
                            double targetY = 0;

                            double _rate = 0;
                            // _rate is height over width, the inverse of the ratio used in
                            // SetZoomScaleToView, so width = height / _rate and height = width *
                            // _rate.
                            _rate = imageHeight / imageWidth;

                            //determine whether is portrait or landscape
                            if (imageWidth < imageHeight)
                            {
                                //if portrait,calculate base on its height 
                                targetX = view.layout_MainLeft.ActualHeight;

                                //get temporary deviation
                                double _deviaValue = 0;
                                // In the portrait branch targetX carries the height and targetY
                                // the width. The image is first fitted to the layout height, and
                                // the width follows from it. Example: a 1000x2000 image in an
                                // 800x600 layout gives rate 2, targetX 600 and width 600/2 = 300.
                                // That fits within 800, so targetY is 300 and zoomScale is
                                // 300/1000 = 0.3.
                                _deviaValue = targetX / _rate;

                                //if the temporary deviation is greater than view's width
                                if (_deviaValue > view.layout_MainLeft.ActualWidth)
                                {
                                    targetY = view.layout_MainLeft.ActualWidth;
                                    // The derived width overflows, so the width is pinned to the
                                    // layout width and the height is recomputed, truncated to a
                                    // whole number. Example: a 1000x1100 image in a 400x600 layout
                                    // gives deviation 545.45 > 400, then targetY 400 and targetX
                                    // (int)440 = 440, so zoomScale is 0.4.
                                    targetX = (int)(targetY * _rate);
                                }
                                else
                                {
                                    targetY = _deviaValue;
                                }

                                // The factor is always measured on the width: displayed width over
                                // image width.
                                this.zoomScale = targetY / imageWidth;

                                // The clamp applies only to the stored factor. ViewerSizeChange
                                // below receives the fitted sizes as computed.
                                if (this.zoomScale >= 4)
                                {
                                    this.zoomScale = 4;
                                }
                                else if (this.zoomScale <= 0.25)
                                {
                                    this.zoomScale = 0.25;
                                }

                                // Arguments are passed as (targetY, targetX) so the call still
                                // gets width first and height second under the portrait naming.
                                this.ViewerSizeChange(targetY, targetX);
                            }
                            else
                            {
                                //if landscape, calculate base width
                                targetX = view.layout_MainLeft.ActualWidth;

                                //get temporary deviation
                                double _deviaValue = 0;
                                // The landscape branch, which also takes square images because the
                                // portrait test is strict, fits to the layout width first.
                                // Example: a 2000x1000 image in an 800x600 layout gives rate 0.5,
                                // targetX 800 and height 400. That fits within 600, so targetY is
                                // 400 and zoomScale is 800/2000 = 0.4.
                                _deviaValue = targetX * _rate;

                                //if the temporary deviation is greater than view's height
                                if (_deviaValue > view.layout_MainLeft.ActualHeight)
                                {
                                    targetY = view.layout_MainLeft.ActualHeight;
                                    // The derived height overflows, so the height is pinned to the
                                    // layout height and the width is recomputed and truncated.
                                    // Example: a 2000x1800 image in an 800x600 layout gives 720 >
                                    // 600, then targetY 600 and targetX (int)666.67 = 666, so
                                    // zoomScale is 666/2000 = 0.333.
                                    targetX = (int)(targetY / _rate);
                                }
                                else
                                {
                                    targetY = _deviaValue;
                                }

                                this.zoomScale = targetX / imageWidth;

                                if (this.zoomScale >= 4)
                                {
                                    this.zoomScale = 4;
                                }
                                else if (this.zoomScale <= 0.25)
                                {
                                    this.zoomScale = 0.25;
                                }

                                // Here targetX is already the width and targetY the height, so no
                                // swap is needed.
                                this.ViewerSizeChange(targetX, targetY);
                            }
                        }
                        else
                        {
                            // Left source without URI or stream: the pane fills its layout.
                            this.ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                        }
                    }
                    else
                    {
                        // No left image or no source object: the pane fills its layout.
                        this.ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                    }
                }


                // The right pane is fitted independently against layout_MainRight, so the two
                // panes can end up with different factors when their images differ in shape.
                if (view.ImageViewerRight != null && view.ImageViewerRight.VM != null && view.ImageViewerRight.VM.model != null)
                {
                    if (null != ViewImageInstance.getImageRight()
                        && null != view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel()
                        && null != view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1)
                    {
                        if (view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                            || view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                        {
                            double imageWidth = ViewImageInstance.getImageRight().Width;
                            double imageHeight = ViewImageInstance.getImageRight().Height;

                            double targetX = 0;
                            double targetY = 0;

                            double _rate = 0;
                            // The ratio for the right image, as on the left: height over width.
                            _rate = imageHeight / imageWidth;

                            //determine whether is portrait or landscape
                            if (imageWidth < imageHeight)
                            {
                                //if portrait,calculate base on its height 
                                targetX = view.layout_MainRight.ActualHeight;

                                //get temporary deviation
                                double _deviaValue = 0;
                                _deviaValue = targetX / _rate;

                                //if the temporary deviation is greater than view's width
                                if (_deviaValue > view.layout_MainRight.ActualWidth)
                                {
                                    targetY = view.layout_MainRight.ActualWidth;
                                    // Same overflow rule as the left portrait case, with
                                    // layout_MainRight's width as the limit.
                                    targetX = (int)(targetY * _rate);
                                }
                                else
                                {
                                    targetY = _deviaValue;
                                }

                                // Stored in zoomScaleRight; the left factor is not touched by the
                                // right pane.
                                this.zoomScaleRight = targetY / imageWidth;

                                if (this.zoomScaleRight >= 4)
                                {
                                    this.zoomScaleRight = 4;
                                }
                                else if (this.zoomScaleRight <= 0.25)
                                {
                                    this.zoomScaleRight = 0.25;
                                }

                                // Width first (targetY) and height second (targetX), as in the
                                // left portrait case.
                                this.ViewerSizeChangeRight(targetY, targetX);
                            }
                            else
                            {
                                //if landscape, calculate base width
                                targetX = view.layout_MainRight.ActualWidth;

                                //get temporary deviation
                                double _deviaValue = 0;
                                _deviaValue = targetX * _rate;

                                //if the temporary deviation is greater than view's height
                                if (_deviaValue > view.layout_MainRight.ActualHeight)
                                {
                                    targetY = view.layout_MainRight.ActualHeight;
                                    // The right landscape image is pinned to layout_MainRight's
                                    // height when its width-based height overflows.
                                    targetX = (int)(targetY / _rate);
                                }
                                else
                                {
                                    targetY = _deviaValue;
                                }

                                this.zoomScaleRight = targetX / imageWidth;

                                if (this.zoomScaleRight >= 4)
                                {
                                    this.zoomScaleRight = 4;
                                }
                                else if (this.zoomScaleRight <= 0.25)
                                {
                                    this.zoomScaleRight = 0.25;
                                }

                                // Landscape right pane, passed in plain (width, height) order.
                                this.ViewerSizeChangeRight(targetX, targetY);
                            }
                        }
                        else
                        {
                            // Right source without URI or stream: the pane fills layout_MainRight.
                            this.ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                        }
                    }
                    else
                    {
                        // No right image or no source object: the pane fills layout_MainRight.
                        this.ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                //changeFullRange failed.
                LoggerPSC.Default.Error(String.Format("Failed to changeFullRange.ErrorCode:{0}", ex.Message));
            }
            // The slider refresh sits outside the try block. It runs after both factors have been
            // recomputed, and also after a caught exception.
            if (!this.IsMagnifierChecked && !this.IsZoomOnRectangleChecked)
            {
                this.SetSliderValue();
            }
            #endregion

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Fit to width: scales each pane's image to its layout width and lets the height run past
        /// the layout, where it can scroll. The factor is recomputed for each pane with a loaded
        /// source.
        /// </summary>
        public void ChangeWideRange()
        {
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            #region Try catch handle

            try
            {
                // Check wide range checkbox status
                if (null != this.IsFitToWidthEnabled && false == this.IsFitToWidthEnabled.GetValueOrDefault() || this.view == null)
                {
                    LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                #region
                if (view.ImageViewer != null && view.ImageViewer.VM != null && view.ImageViewer.VM.model != null)
                {
                    if (null != ViewImageInstance.getImage()
                     && null != view.ImageViewer.VM.GetCurrentMultiImageControlViewModel()
                     && null != view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1)
                    {
                        if (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                            || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                        {
                            //get Image Width & Image Height
                            double width = ViewImageInstance.getImage().Width;
                            double height = ViewImageInstance.getImage().Height;
                            //get View width
                            double targetX = view.layout_MainLeft.ActualWidth;
                            //calculate rate
                            double _rate = 0;
                            // Height over width, so the fitted height is the fitted width times
                            // _rate.
                            _rate = height / width;

                            //calculate height
                            double _deviaValue = targetX * _rate;

                            //determine whether is vertical scroll bar on viewer
                            if (view.scrollViewer1.ViewportHeight < _deviaValue)
                            {
                                // If the fitted height is taller than the scroll viewer's visible
                                // height, a vertical scroll bar takes room, so its system width is
                                // taken off the available width and the height is recomputed.
                                // Example: a 1000x2000 image with layout width 800 gives height
                                // 1600. With a 600 viewport and a 17-wide bar, the width becomes
                                // 783 and the height 1566.
                                targetX -= System.Windows.SystemParameters.VerticalScrollBarWidth;
                                _deviaValue = targetX * _rate;
                            }

                            // Factor on the width after the scroll bar adjustment; in the example,
                            // 783/1000 = 0.783.
                            this.zoomScale = targetX / width;

                            if (this.zoomScale >= 4)
                            {
                                this.zoomScale = 4;
                            }
                            else if (this.zoomScale <= 0.25)
                            {
                                this.zoomScale = 0.25;
                            }
                            // The height passed here is not limited to the layout height, so tall
                            // images overflow and scroll.
                            this.ViewerSizeChange(targetX, _deviaValue);
                        }
                        else
                        {
                            // Left source without URI or stream: the pane fills its layout.
                            this.ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                        }
                    }
                    else
                    {
                        // No left image or no source object: the pane fills its layout.
                        this.ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                    }

                }
                // The right pane repeats the fit-to-width steps with layout_MainRight and
                // zoomScaleRight.
                if (view.ImageViewerRight != null && view.ImageViewerRight.VM != null && view.ImageViewerRight.VM.model != null)
                {
                    if (null != ViewImageInstance.getImageRight()
                     && null != view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel()
                     && null != view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1)
                    {
                        if (view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                            || view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                        {
                            //get Image Width & Image Height
                            double width = ViewImageInstance.getImageRight().Width;
                            double height = ViewImageInstance.getImageRight().Height;
                            //get View width
                            double targetX = view.layout_MainRight.ActualWidth;
                            //calculate rate
                            double _rate = 0;
                            _rate = height / width;

                            //calculate height
                            double _deviaValue = targetX * _rate;

                            //determine whether is vertical scroll bar on viewer
                            if (view.scrollViewerRight.ViewportHeight < _deviaValue)
                            {
                                // The scroll bar check for the right pane uses scrollViewerRight's
                                // viewport, not the left one.
                                targetX -= System.Windows.SystemParameters.VerticalScrollBarWidth;
                                _deviaValue = targetX * _rate;
                            }

                            // The right factor comes from the right pane's possibly narrowed
                            // width.
                            this.zoomScaleRight = targetX / width;

                            if (this.zoomScaleRight >= 4)
                            {
                                this.zoomScaleRight = 4;
                            }
                            else if (this.zoomScaleRight <= 0.25)
                            {
                                this.zoomScaleRight = 0.25;
                            }
                            // Right pane resized to the layout width and the derived, possibly
                            // overflowing, height.
                            this.ViewerSizeChangeRight(targetX, _deviaValue);
                        }
                        else
                        {
                            // Right source without URI or stream: the pane fills layout_MainRight.
                            this.ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                        }
                    }
                    else
                    {
                        // No right image or no source object: the pane fills layout_MainRight.
                        this.ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                //changeWideRange failed.
                LoggerPSC.Default.Error(String.Format("Failed to changeWideRange.ErrorCode:{0}", ex.Message));
            }
            // Slider refresh after both width fits, skipped by the early return above.
            if (!this.IsMagnifierChecked && !this.IsZoomOnRectangleChecked)
            {
                this.SetSliderValue();
            }
            #endregion

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Natural size: shows each loaded image at its pixel size by setting the factor to exactly
        /// 1 and sizing the pane to the image width and height. There is no clamping and no layout
        /// check.
        /// </summary>
        public void ChangeFullScale()
        {
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            #region Try catch handle

            try
            {
                // Check full scale checkbox status
                if (null != this.IsFitToScaleEnabled && false == this.IsFitToScaleEnabled.GetValueOrDefault() || this.view == null)
                {
                    LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                #region
                if (view.ImageViewer != null && view.ImageViewer.VM != null && view.ImageViewer.VM.model != null)
                {
                    if (null != ViewImageInstance.getImage()
                         && null != view.ImageViewer.VM.GetCurrentMultiImageControlViewModel()
                         && null != view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1)
                    {
                        if (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                            || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                        {
                            double imageHeight = ViewImageInstance.getImage().Height;
                            double imageWidth = ViewImageInstance.getImage().Width;

                            // The factor is set directly to 1 rather than computed, so the slider
                            // refresh below sees 100%.
                            this.zoomScale = 1;
                            this.ViewerSizeChange(imageWidth, imageHeight);
                        }
                        else
                        {
                            // Left source without URI or stream: the pane fills its layout, and
                            // zoomScale keeps its previous value.
                            this.ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                        }
                    }
                    else
                    {
                        // No left image or no source object: the pane fills its layout, and
                        // zoomScale is unchanged.
                        this.ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                    }
                }

                if (view.ImageViewerRight != null && view.ImageViewerRight.VM != null && view.ImageViewerRight.VM.model != null)
                {
                    if (null != ViewImageInstance.getImageRight()
                         && null != view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel()
                         && null != view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1)
                    {
                        if (view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                            || view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                        {
                            double imageHeight = ViewImageInstance.getImageRight().Height;
                            double imageWidth = ViewImageInstance.getImageRight().Width;

                            // The right factor is also reset to 1 for the right image.
                            this.zoomScaleRight = 1;
                            this.ViewerSizeChangeRight(imageWidth, imageHeight);
                        }
                        else
                        {
                            // Right source without URI or stream: the pane fills its layout, and
                            // zoomScaleRight is unchanged.
                            this.ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                        }
                    }
                    else
                    {
                        // No right image or no source object: the pane fills its layout, and
                        // zoomScaleRight is unchanged.
                        this.ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                //changeFullScale failed.
                LoggerPSC.Default.Error(String.Format("Failed to changeFullScale.ErrorCode:{0}", ex.Message));
            }
            // Slider refresh after the factors were set to 1, unless an early return happened.
            if (!this.IsMagnifierChecked && !this.IsZoomOnRectangleChecked)
            {
                this.SetSliderValue();
            }
            #endregion

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Starts a rectangle zoom at the origin (0,0) with bLeft true. With bSetSize true only the
        /// left pane is magnified, because the right branch requires bLeft to be false. With
        /// bSetSize false both panes are refreshed regardless.
        /// </summary>
        public void ChangeZoomOnRectangleRange(bool bSetSize)
        {
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The inner method logs its own exceptions, so this catch sees only what escapes
                // it.
                ChangeZoomOnRectangleRange(new Point(0, 0), bSetSize, true);
            }
            catch (Exception ex)
            {
                //changeZoomOnrectangleRange failed.
                LoggerPSC.Default.Error(String.Format("Failed to ChangeZoomOnRectangleRange.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// With bSetSize true, magnifies one pane (bLeft picks which) so the drawn rectangle,
        /// zoomOnRectangleWidth/Height or their Right variants, fills the layout. It then scrolls
        /// to zoomPoint scaled by the same rate and stores that offset. With bSetSize false, it
        /// reapplies the current factors to both panes and scrolls each back to its stored offset.
        /// </summary>
        public void ChangeZoomOnRectangleRange(Point zoomPoint, bool bSetSize, bool bLeft)
        {
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            #region Try catch handle
            try
            {
                // Get the image view.
                if (this.view == null)
                {
                    // Get the image view failed since the image view is null.
                    LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    // No view means no scroll viewers or layouts, so nothing is changed.
                    return;
                }

                // Determine whether the boolean value bSetSize is true or not.
                if (bSetSize)
                {
                    // The left branch is checked only when a left image exists. The right branch
                    // below has its own checks, so a missing left image does not block it.
                    if (null != ViewImageInstance.getImage())
                    {
                        if (bLeft && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() != null && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 != null)
                        {
                            if (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                            || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                            {
                                // Get Image width and Image Height.
                                double width = ViewImageInstance.getImage().Width;
                                double height = ViewImageInstance.getImage().Height;
                                // rate is the magnification step from calculateRateMagnify; _rate
                                // below is the image's width-over-height ratio.
                                double rate = 0.0;

                                // Calculate rate multiply.
                                double _rate = width / height;
                                double _height = 0;
                                double _width = 0;

                                // Determine whether is portrait or landscape.
                                if (this.zoomOnRectangleWidth >= this.zoomOnRectangleHeight)
                                {
                                    // A rectangle at least as wide as it is tall is matched on
                                    // width: the rate is layout width over rectangle width, capped
                                    // by calculateRateMagnify.
                                    rate = this.calculateRateMagnify(zoomScale, true, bLeft);
                                    _height = height * this.zoomScale * rate;
                                    // Example: a 2000x1000 image, zoomScale 0.5, an 800x600 layout
                                    // and a 200x100 rectangle give rate 800/200 = 4. Since 0.5*4 =
                                    // 2 is within 4, the rate stays 4, the height is 1000*0.5*4 =
                                    // 2000 and the width is 2000*2 = 4000.
                                    _width = _height * _rate;
                                }
                                else
                                {
                                    rate = this.calculateRateMagnify(zoomScale, false, bLeft);
                                    _width = width * this.zoomScale * rate;
                                    // A taller rectangle is matched on height. Example: a
                                    // 1000x2000 image, zoomScale 0.5, layout height 600 and a
                                    // 100x150 rectangle give rate 4, width 1000*0.5*4 = 2000 and
                                    // height 2000/0.5 = 4000.
                                    _height = _width / _rate;
                                }

                                // The factor is updated only when the image width and both new
                                // sizes are positive. Otherwise the else path resizes and scrolls
                                // with the old factor.
                                if (width > 0 && _width > 0 && _height > 0)
                                {
                                    // Continuing the wide example, 4000/2000 = 2. A rate capped by
                                    // calculateRateMagnify keeps this at or below 4 before the
                                    // clamp.
                                    this.zoomScale = _width / width;

                                    if (this.zoomScale >= 4)
                                    {
                                        this.zoomScale = 4;
                                    }
                                    else if (this.zoomScale <= 0.25)
                                    {
                                        this.zoomScale = 0.25;
                                    }

                                    // Call change zoom-in or zoom-out size method.
                                    this.ViewerSizeChange(_width, _height);

                                    // Recalculate beginpoint since there are two modes which are portrait and landscape.
                                    this.coodinatePointX = rate * zoomPoint.X;
                                    // The offset is zoomPoint scaled by the same rate as the
                                    // image. Example: point (100,50) with rate 4 gives offsets
                                    // (400,200). They are kept in coodinatePointX/Y so a later
                                    // call with bSetSize false can return to them.
                                    this.coodinatePointY = rate * zoomPoint.Y;

                                    this.view.scrollViewer1.ScrollToHorizontalOffset(this.coodinatePointX);
                                    // Scrolling happens after the resize call, so the offsets
                                    // apply to the magnified content.
                                    this.view.scrollViewer1.ScrollToVerticalOffset(this.coodinatePointY);

                                }
                                else
                                {
                                    // Same resize and scroll as above, but zoomScale is left
                                    // unchanged.
                                    this.ViewerSizeChange(_width, _height);

                                    // Recalculate beginpoint since there are two modes which are portrait and landscape.
                                    this.coodinatePointX = rate * zoomPoint.X;
                                    // The offset is still stored here, so a later restore uses it.
                                    this.coodinatePointY = rate * zoomPoint.Y;

                                    this.view.scrollViewer1.ScrollToHorizontalOffset(this.coodinatePointX);
                                    this.view.scrollViewer1.ScrollToVerticalOffset(this.coodinatePointY);
                                }
                            }
                        }
                    }

                    // The right pane is magnified only when bLeft is false, and every check sits
                    // in one combined condition. If any part fails, nothing happens for the right
                    // pane.
                    if (null != ViewImageInstance.getImageRight()
                        && false == bLeft
                        && view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel() != null
                        && view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1 != null
                        && (view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                            || view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null))
                    {
                        // Get Image width and Image Height.
                        double width = ViewImageInstance.getImageRight().Width;
                        // Right image dimensions; its zoomScaleRight and right rectangle are used
                        // below.
                        double height = ViewImageInstance.getImageRight().Height;
                        double rate = 0.0;

                        // Calculate rate multiply.
                        double _rate = width / height;
                        double _height = 0;
                        double _width = 0;

                        // Determine whether is portrait or landscape.
                        if (this.zoomOnRectangleWidthRight >= this.zoomOnRectangleHeightRight)
                        {
                            // The width match for the right pane uses zoomOnRectangleWidthRight
                            // through calculateRateMagnify with bLeft false.
                            rate = this.calculateRateMagnify(zoomScaleRight, true, bLeft);
                            _height = height * this.zoomScaleRight * rate;
                            _width = _height * _rate;
                        }
                        else
                        {
                            rate = this.calculateRateMagnify(zoomScaleRight, false, bLeft);
                            _width = width * this.zoomScaleRight * rate;
                            // Height match for a tall right rectangle; _height = _width divided by
                            // the width-over-height ratio.
                            _height = _width / _rate;
                        }

                        if (width > 0 && _width > 0 && _height > 0)
                        {
                            // The new right factor is displayed width over image width, then
                            // clamped to 0.25..4.
                            this.zoomScaleRight = _width / width;

                            if (this.zoomScaleRight >= 4)
                            {
                                this.zoomScaleRight = 4;
                            }
                            else if (this.zoomScaleRight <= 0.25)
                            {
                                this.zoomScaleRight = 0.25;
                            }

                            // Call change zoom-in or zoom-out size method.
                            this.ViewerSizeChangeRight(_width, _height);

                            // Recalculate beginpoint since there are two modes which are portrait and landscape.
                            this.coodinatePointXRight = rate * zoomPoint.X;
                            // Stored in the Right offset fields, separate from the left pane's
                            // offsets.
                            this.coodinatePointYRight = rate * zoomPoint.Y;

                            this.view.scrollViewerRight.ScrollToHorizontalOffset(this.coodinatePointXRight);
                            // Scroll the right viewer after its resize.
                            this.view.scrollViewerRight.ScrollToVerticalOffset(this.coodinatePointYRight);

                        }
                        else
                        {
                            // Resize and scroll without updating zoomScaleRight when a size came
                            // out non-positive.
                            this.ViewerSizeChangeRight(_width, _height);

                            // Recalculate beginpoint since there are two modes which are portrait and landscape.
                            this.coodinatePointXRight = rate * zoomPoint.X;
                            // The offset is stored even on this path.
                            this.coodinatePointYRight = rate * zoomPoint.Y;

                            this.view.scrollViewerRight.ScrollToHorizontalOffset(this.coodinatePointXRight);
                            this.view.scrollViewerRight.ScrollToVerticalOffset(this.coodinatePointYRight);
                        }
                    }
                }
                else
                {
                    // Restore path: the left pane is resized from its current zoomScale and
                    // scrolled to the stored offsets.
                    if (null != ViewImageInstance.getImage() && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() != null
                        && view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 != null)
                    {
                        if (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                        || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                        {
                            // Get Image width and Image Height.
                            double width = ViewImageInstance.getImage().Width;
                            double height = ViewImageInstance.getImage().Height;

                            double _rate = width / height;
                            double _height = 0;
                            double _width = 0;

                            // Example: a 2000x1000 image with zoomScale 2 gives width 4000 and
                            // height 4000/2 = 2000.
                            _width = width * this.zoomScale;
                            _height = _width / _rate;
                            this.ViewerSizeChange(_width, _height);
                            this.view.scrollViewer1.ScrollToHorizontalOffset(this.coodinatePointX);
                            // Offsets come from coodinatePointX/Y, last written by a bSetSize call
                            // or elsewhere in the class.
                            this.view.scrollViewer1.ScrollToVerticalOffset(this.coodinatePointY);
                        }
                        else
                        {
                            // Left source without URI or stream: the pane fills its layout and no
                            // scroll is applied.
                            this.ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                        }
                    }
                    else
                    {
                        // No left image or no source object: the pane fills its layout.
                        this.ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                    }

                    // Unlike the bSetSize path, the right pane is restored here whatever bLeft
                    // says.
                    if (null != ViewImageInstance.getImageRight() && view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel() != null
                        && view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1 != null)
                    {
                        if (view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource != null
                        || view.ImageViewerRight.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource != null)
                        {
                            // Get Image width and Image Height.
                            double width = ViewImageInstance.getImageRight().Width;
                            double height = ViewImageInstance.getImageRight().Height;

                            double _rate = width / height;
                            double _height = 0;
                            double _width = 0;

                            // Width from zoomScaleRight; height derived from the right image's
                            // ratio.
                            _width = width * this.zoomScaleRight;
                            _height = _width / _rate;
                            this.ViewerSizeChangeRight(_width, _height);
                            this.view.scrollViewerRight.ScrollToHorizontalOffset(this.coodinatePointXRight);
                            // Scroll the right viewer to its stored offsets.
                            this.view.scrollViewerRight.ScrollToVerticalOffset(this.coodinatePointYRight);
                        }
                        else
                        {
                            // Right source without URI or stream: the pane fills its layout.
                            this.ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                        }
                    }
                    else
                    {
                        // No right image or no source object: the pane fills its layout.
                        this.ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                    }
                }
            }
            catch (Exception ex)
            {
                //changeZoomOnrectangleRange failed.
                LoggerPSC.Default.Error(String.Format("Failed to ChangeZoomOnRectangleRange.ErrorCode:{0}", ex.Message));
            }
            #endregion

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Calculate rate multiply,if beyond 400% reset it to 400%
        /// </summary>
        private double calculateRateMagnify(double tempZoomScale, bool WidthFlag, bool bLeft)
        {
            // Returns the factor that makes the chosen rectangle side fill the chosen layout side.
            // WidthFlag picks width or height, and bLeft picks the pane.
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Starts at 1 and is returned as 1 if an exception is thrown before it is reassigned,
            // for example when view is null.
            double rate = 1;
            try
            {
                // Calculate rate multiply.
                if (!bLeft)
                {
                    if (WidthFlag)
                    {
                        // Right pane, width match. Example: layout width 800 over rectangle width
                        // 200 gives 4.
                        rate = view.layout_MainRight.ActualWidth / this.zoomOnRectangleWidthRight;
                    }
                    else
                    {
                        // Right pane, height match: layout height over rectangle height.
                        rate = this.view.layout_MainRight.ActualHeight / this.zoomOnRectangleHeightRight;
                    }
                }
                else
                {
                    if (WidthFlag)
                    {
                        // Left pane, width match against zoomOnRectangleWidth.
                        rate = this.view.layout_MainLeft.ActualWidth / this.zoomOnRectangleWidth;
                    }
                    else
                    {
                        // Left pane, height match against zoomOnRectangleHeight.
                        rate = this.view.layout_MainLeft.ActualHeight / this.zoomOnRectangleHeight;
                    }
                }

                //if beyond 400% reset it to 400%
                if (tempZoomScale * rate > 4)
                {
                    // The rate is reduced so that tempZoomScale * rate equals 4. Example:
                    // tempZoomScale 2 with rate 4 gives 8 > 4, so the rate becomes 2. A zero
                    // rectangle side with a positive layout side gives an infinite ratio, which
                    // this cap also turns into 4/tempZoomScale.
                    rate = 4 / tempZoomScale;
                }
            }
            catch (Exception ex)
            {
                //calculateRateMagnify failed.
                LoggerPSC.Default.Error(String.Format("Failed to calculateRateMagnify.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            // Callers multiply image size by zoom factor and this rate, so the product stays
            // within 4 when the cap applies.
            return rate;
        }

        /// <summary>
        /// Loads the left pane, then lets SetPageIndex choose and load the right pane, and finally
        /// clears the magnifier.
        /// </summary>
        public void SetMultiImageSource(PageInfo pageInfo = null, bool bScanDispalyPage = false)
        {
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // During scan display with isCheckedRight true, the incoming page becomes the left
                // display page. Otherwise the previously stored pageInfoDisplayPageLeft is loaded
                // again.
                if (bScanDispalyPage && this.isCheckedRight == true)
                {
                    this.pageInfoDisplayPageLeft = pageInfo;
                }
                // The left pane is loaded before SetPageIndex, so the right-pane decision runs
                // afterwards.
                this.SetMultiImageSourceLeft(this.pageInfoDisplayPageLeft, bScanDispalyPage);
                // Passes the current index fields; SetPageIndex writes the same values back and
                // recomputes the next page from them.
                this.SetPageIndex(m_iCurrentPageIndexInScanJob, m_iCurrentPageIndex, pageInfo, bScanDispalyPage);
                if (view != null)
                {
                    // The magnifier is cleared only after both panes have been loaded.
                    view.ClearMagnifer();
                }
            }
            catch (Exception ex)
            {
                //Failed to setMultiImageSource.
                LoggerPSC.Default.Error(String.Format("Failed to SetMultiImageSource.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Records the current page indices, decides whether a second page is paired on the right,
        /// and loads the right pane.
        /// </summary>
        public void SetPageIndex(int iIndexInScanJob, int iIndex, PageInfo pageInfo = null, bool bScanDispalyPage = false)
        {
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                m_iCurrentPageIndex = iIndex;
                m_iCurrentPageIndexInScanJob = iIndexInScanJob;
                // With pageInfo supplied, pairing depends only on isCheckedLeft, and the next
                // scan-job index is taken from pageInfo.PageIndex.
                if (pageInfo != null)
                {
                    if (this.isCheckedLeft == true)
                    {
                        m_iNextPageIndex = m_iCurrentPageIndex + 1;
                        m_iNextPageIndexInScanJob = pageInfo.PageIndex;
                    }
                    else
                    {
                        // Both next-page fields are set to -1 when no page is paired.
                        m_iNextPageIndex = -1;
                        m_iNextPageIndexInScanJob = -1;
                    }
                }
                else
                {
                    // Without pageInfo, the workspace is asked for the scan-job index that follows
                    // the current one.
                    int iIndexRight = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);

                    // Pairing needs a next index of 0 or more and the same SeparatorIndex on both
                    // pages. Short-circuit keeps GetPageInfo from being called with a negative
                    // index. Example: current page 5 and page 6 both with SeparatorIndex 2 gives
                    // next index current+1 and scan-job index 6. If page 6 has SeparatorIndex 3,
                    // both fields become -1.
                    if (iIndexRight >= 0 && ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex
                        == ScanChannel.GetPageInfo(iIndexRight).SeparatorIndex)
                    {
                        m_iNextPageIndex = m_iCurrentPageIndex + 1;
                        m_iNextPageIndexInScanJob = iIndexRight;
                    }
                    else
                    {
                        m_iNextPageIndex = -1;
                        m_iNextPageIndexInScanJob = -1;
                    }
                }
                // The right pane is loaded in every branch, with the same pageInfo and display
                // flag this method received.
                SetMultiImageSourceRight(pageInfo, bScanDispalyPage);
            }
            catch (Exception ex)
            {
                // Failed to NextPage.
                LoggerPSC.Default.Error(String.Format("Failed to NextPage.ErrorCode:{0}", ex.Message));
            }

            // Reached after success or a logged exception.
            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
