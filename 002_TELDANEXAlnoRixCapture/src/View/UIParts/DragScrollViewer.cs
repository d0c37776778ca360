/*
 * Extends ScrollViewer so that pressing and moving the mouse or a finger pans the content,
 * followed by a glide that slows after release. Most pointer handlers ask IsCanDoDrag whether the
 * hosting view, found from the first workspace entry by SearchParentView, has its magnifier, zoom
 * and draw-zone check boxes set so that panning is allowed. A press copies the pointer into all
 * three point fields and sets _mouseDown; the first move after it sets _isDragging and starts a 10
 * ms DispatcherTimer. Each tick scrolls by the last recorded step; once dragging ends, ticks decay
 * Momentum until its length is zero, then stop the timer.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;

using Common = TELDANEX.AlnoRix.Capture.Proc.Interface;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// DragScrollViewer
    /// </summary>
    public class DragScrollViewer : ScrollViewer
    {
        /// <summary>
        /// Vector
        /// </summary>
        private class Vector
        {
            /// <summary>
            /// Length of Vector
            /// </summary>
            public double Length
            {
                // Euclidean length, e.g. (3, 4) gives 5; TickDragScroll treats a length of exactly
                // 0 as the end of the glide. This nested Vector hides System.Windows.Vector inside
                // DragScrollViewer.
                get { return Math.Sqrt(X * X + Y * Y); }
            }

            /// <summary>
            /// Vector
            /// </summary>
            /// <param name="x">double</param>
            /// <param name="y">double</param>
            public Vector(double x, double y)
            {
                X = x;
                Y = y;
            }

            /// <summary>
            /// Vector
            /// </summary>
            /// <param name="vector">Vector</param>
            /// <param name="scalar">double</param>
            /// <returns>Vector</returns>
            public static Vector operator *(Vector vector, double scalar)
            {
                // Scales both components; TickDragScroll uses it through *= to shrink Momentum,
                // e.g. (10, -5) * 0.8 gives (8, -4).
                return new Vector(vector.X * scalar, vector.Y * scalar);
            }

            /// <summary>
            /// X
            /// </summary>
            public double X { get; set; }

            /// <summary>
            /// Y
            /// </summary>
            public double Y { get; set; }
        }

        /// <summary>
        /// スクロール可否フラグ
        /// </summary>
        public static bool bIsCanScroll = true;
        
        /// <summary>
        /// _dragScrollTimer
        /// </summary>
        private DispatcherTimer _dragScrollTimer;
        /// <summary>
        /// _previousPreviousPoint
        /// </summary>
        private Point _previousPreviousPoint;
        /// <summary>
        /// _previousPoint
        /// </summary>
        private Point _previousPoint;
        /// <summary>
        /// _currentPoint
        /// </summary>
        private Point _currentPoint;
        /// <summary>
        /// _mouseDown
        /// </summary>
        private bool _mouseDown;
        /// <summary>
        /// _isDragging
        /// </summary>
        private bool _isDragging;
        /// <summary>
        /// _friction
        /// </summary>
        private double _friction = 0.8;

        /// <summary>
        /// Momentum
        /// </summary>
        private Vector Momentum { get; set; }

        /// <summary>
        /// Velocity
        /// </summary>
        private Vector Velocity
        {
            // Latest pointer step: position from the newest input event minus the position saved
            // at the last tick, e.g. current (120, 50) and previous (100, 60) give (20, -10).
            get { return new Vector(_currentPoint.X - _previousPoint.X, _currentPoint.Y - _previousPoint.Y); }
        }

        /// <summary>
        /// PreviousVelocity
        /// </summary>
        private Vector PreviousVelocity
        {
            get
            {
                // Step between the two previous ticks; TickDragScroll scrolls by this, so
                // scrolling trails the pointer by one tick. All points are taken relative to this
                // control, so scrolling the content does not change them.
                return new Vector(_previousPoint.X - _previousPreviousPoint.X,
                    _previousPoint.Y - _previousPreviousPoint.Y);
            }
        }

        /// <summary>
        /// Friction
        /// </summary>
        public double Friction
        {
            get { return _friction; }
            // Clamps to 0..1, e.g. 1.5 becomes 1 and -0.2 becomes 0. The glide multiplies Momentum
            // by 1 - Friction / 4 each tick, so the factor ranges from 0.75 (Friction 1) to 1
            // (Friction 0, no slowing).
            set { _friction = Math.Min(Math.Max(value, 0), 1); }
        }

        /// <summary>
        /// ScanBrowseView
        /// </summary>
        private ScanBrowseView scanBrowseView;

        /// <summary>
        /// ScanFullPageView
        /// </summary>
        private ScanFullPageView scanFullPageView;
        /// <summary>
        /// ScanTwoPageView
        /// </summary>
        private ScanTwoPageView scanTwoPageView;
        /// <summary>
        /// ConfigMetaDataSettingView
        /// </summary>
        private ConfigMetaDataSettingView KeyWordView;
        /// <summary>
        /// ConfigSeparationSettingView
        /// </summary>
        private ConfigSeparationSettingView SeparateView;

        /// <summary>
        /// SearchParentView
        /// </summary>
        /// <returns>void</returns>
        private void SearchParentView()
        {
            // Exceptions are logged, not rethrown, so a failed lookup cannot break the input
            // handler that called it.
            try
            {
                // These four references are cleared before each lookup so one found for an earlier
                // workspace entry is not reused after another kind of view becomes first.
                scanFullPageView = null;
                scanTwoPageView = null;
                SeparateView = null;
                KeyWordView = null;
                // Only the first workspace entry decides which view type is looked up; a null or
                // empty list leaves the references as cleared above.
                ObservableCollection<WorkspaceViewModel> list = WorkSpaceInstance.Instance.getInstance();
                if (list != null)
                {
                    if (list.Count > 0 && (list[0].GetType() != null))
                    {
                        // Matching is by substring of the entry's runtime type name in this order,
                        // so the first contained name wins; the view is then found from this
                        // control through Util.Utilities.SearchParentItem.
                        if (list[0].GetType().ToString().Contains("ScanBrowseView"))
                        {
                            this.scanBrowseView = Util.Utilities.SearchParentItem<ScanBrowseView>(this);
                        }
                        else if (list[0].GetType().ToString().Contains("ScanFullPageView"))
                        {
                            this.scanFullPageView = Util.Utilities.SearchParentItem<ScanFullPageView>(this);
                        }
                        else if (list[0].GetType().ToString().Contains("ScanTwoPageView"))
                        {
                            this.scanTwoPageView = Util.Utilities.SearchParentItem<ScanTwoPageView>(this);
                        }
                        else if (list[0].GetType().ToString().Contains("ConfigMetaDataSettingView"))
                        {
                            this.KeyWordView = Util.Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                        }
                        else if (list[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                        {
                            this.SeparateView = Util.Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Utilities.LoggerPSC.Default.Error(string.Format("Failed to SearchParentView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Go to drag
        /// </summary>
        /// <returns>bool</returns>
        private bool IsCanDoDrag()
        {
            // Checks run in a fixed order (browse, full page, two page, separation, metadata), and
            // the first passing one returns true, skipping later checks and their side effects.
            // IsChecked == false means a box whose IsChecked is null blocks panning as if ticked.
            // Any exception yields false.
            try
            {
                if (scanBrowseView != null && scanBrowseView.checkBoxMagnifier.IsChecked == false &&
                            scanBrowseView.checkBoxZoomOnRectangle.IsChecked == false)
                    return true;
                // Side effect, separate from the result: when drawing a zone with a non-negative
                // field index and the ICR setting visible, if the scroll offsets differ from the
                // stored dHorizontalOffset/dVerticalOffset and rectField has positive size,
                // CreateICRSetting is called. This runs on every pointer event reaching this
                // check.
                if (scanFullPageView != null && scanFullPageView.checkBoxDrawZone.IsChecked == true &&
                    GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0)
                {
                    if (this.scanFullPageView != null && this.scanFullPageView.VM != null && this.scanFullPageView.bIsICRSettingVisible)
                    {
                        if (this.scanFullPageView.dHorizontalOffset != this.scanFullPageView.scrollViewer1.HorizontalOffset
                            || this.scanFullPageView.dVerticalOffset != this.scanFullPageView.scrollViewer1.VerticalOffset)
                        {
                            //With picture auto regression
                            if (this.scanFullPageView.ImageViewer != null && this.scanFullPageView.ImageViewer.rectField != null
                                && this.scanFullPageView.ImageViewer.rectField.Width > 0 && this.scanFullPageView.ImageViewer.rectField.Height > 0)
                            {
                                WorkSpaceInstance.Instance.CreateICRSetting(this.scanFullPageView);
                            }
                        }
                    }
                }
                // The full-page view allows panning only with magnifier, draw-zone and
                // zoom-on-rectangle all unticked; the browse and two-page checks have no draw-zone
                // condition.
                if (scanFullPageView != null && scanFullPageView.checkBoxMagnifier.IsChecked == false &&
                             scanFullPageView.checkBoxDrawZone.IsChecked == false &&
                             scanFullPageView.checkBoxZoomOnRectangle.IsChecked == false)
                    return true;
                if (scanTwoPageView != null && scanTwoPageView.checkBoxMagnifier.IsChecked == false &&
                           scanTwoPageView.checkBoxZoomOnRectangle.IsChecked == false)
                    return true;
                // Same ICR side effect as for the full-page view, applied to the separation view's
                // ScanRectView.
                if (SeparateView != null && SeparateView.VM.ScanRectView.checkBoxDrawZone.IsChecked == true)
                {
                    if (this.SeparateView.VM.ScanRectView != null && this.SeparateView.VM.ScanRectView.VM != null && this.SeparateView.VM.ScanRectView.bIsICRSettingVisible)
                    {
                        if (this.SeparateView.VM.ScanRectView.dHorizontalOffset != this.SeparateView.VM.ScanRectView.scrollViewer1.HorizontalOffset
                            || this.SeparateView.VM.ScanRectView.dVerticalOffset != this.SeparateView.VM.ScanRectView.scrollViewer1.VerticalOffset)
                        {
                            //With picture auto regression
                            if (this.SeparateView.VM.ScanRectView.ImageViewer != null && this.SeparateView.VM.ScanRectView.ImageViewer.rectField != null
                                && this.SeparateView.VM.ScanRectView.ImageViewer.rectField.Width > 0 && this.SeparateView.VM.ScanRectView.ImageViewer.rectField.Height > 0)
                            {
                                WorkSpaceInstance.Instance.CreateICRSetting(this.SeparateView.VM.ScanRectView);
                            }
                        }
                    }
                }
                if (this.SeparateView != null)
                {
                    // Reads ScanRectView through a cast of DataContext; if DataContext is not a
                    // ConfigSeparationSettingViewModel the cast throws and the catch returns
                    // false.
                    ConfigScanRectSetting scanrectView = ((ConfigSeparationSettingViewModel)this.SeparateView.DataContext).ScanRectView;

                    if (scanrectView.checkBoxMagnifier.IsChecked == false &&
                            scanrectView.checkBoxDrawZone.IsChecked == false &&
                            scanrectView.checkBoxZoomOnRectangle.IsChecked == false)
                        return true;
                }
                // Same ICR side effect, applied to the metadata view's indexView.
                if (KeyWordView != null && KeyWordView.VM.indexView.checkBoxDrawZone.IsChecked == true)
                {
                    if (this.KeyWordView.VM.indexView != null && this.KeyWordView.VM.indexView.VM != null && this.KeyWordView.VM.indexView.bIsICRSettingVisible)
                    {
                        if (this.KeyWordView.VM.indexView.dHorizontalOffset != this.KeyWordView.VM.indexView.scrollViewer1.HorizontalOffset
                            || this.KeyWordView.VM.indexView.dVerticalOffset != this.KeyWordView.VM.indexView.scrollViewer1.VerticalOffset)
                        {
                            //With picture auto regression
                            if (this.KeyWordView.VM.indexView.ImageViewer != null && this.KeyWordView.VM.indexView.ImageViewer.rectField != null
                                && this.KeyWordView.VM.indexView.ImageViewer.rectField.Width > 0 && this.KeyWordView.VM.indexView.ImageViewer.rectField.Height > 0)
                            {
                                WorkSpaceInstance.Instance.CreateICRSetting(this.KeyWordView.VM.indexView);
                            }
                        }
                    }
                }
                if (this.KeyWordView != null)
                {
                    ConfigScanRectSetting indexView = ((ConfigMetaDataSettingViewModel)this.KeyWordView.DataContext).indexView;

                    if (indexView.checkBoxMagnifier.IsChecked == false &&
                            indexView.checkBoxDrawZone.IsChecked == false &&
                            indexView.checkBoxZoomOnRectangle.IsChecked == false)
                        return true;
                }
                // No located view allowed panning, for example when SearchParentView matched
                // nothing.
                return false;
            }
            catch (Exception ex)
            {
                Common.Utilities.LoggerPSC.Default.Error(string.Format("Failed to IsCanDoDrag.ErrorCode:{0}", ex.Message));
            }
            return false;
        }

        /// <summary>
        /// OnMouseLeave
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        /// <returns>void</returns>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            // Leaving the control ends the drag; if the pointer was dragging, the step before the
            // latest becomes glide momentum so the content keeps moving. No IsCanDoDrag check is
            // made here.
            CancelDrag(this.PreviousVelocity);
        }

        /// <summary>
        /// OnPreviewMouseLeftButtonDown
        /// </summary>
        /// <param name="e">MouseButtonEventArgs</param>
        /// <returns>void</returns>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // bIsCanScroll is static, so clearing it disables press-to-pan for every
            // DragScrollViewer at once; within this class only this mouse handler reads it, not
            // the touch handlers.
            if (bIsCanScroll)
            {
                this.SearchParentView();
                if (IsCanDoDrag())
                {
                    // All three points start equal, so Velocity and PreviousVelocity are zero
                    // until the pointer moves; zeroing Momentum means a glide left from an earlier
                    // drag no longer moves the content.
                    _currentPoint = _previousPoint = this._previousPreviousPoint = e.GetPosition(this);
                    this.Momentum = new Vector(0, 0);
                    BeginDrag();
                }
            }
        }

        /// <summary>
        /// OnPreviewMouseMove
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        /// <returns>void</returns>
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            this.SearchParentView();
            if (this.IsCanDoDrag())
            {
                // Recorded on every allowed move, pressed or not; TickDragScroll samples it at its
                // own pace.
                _currentPoint = e.GetPosition(this);

                // The first move after an accepted press switches to dragging and starts the
                // timer; later moves only update _currentPoint.
                if (_mouseDown && !_isDragging)
                {
                    _isDragging = true;
                    this.DragScroll();
                }
            }
        }

        /// <summary>
        /// OnPreviewMouseUp
        /// </summary>
        /// <param name="e">MouseButtonEventArgs</param>
        /// <returns>void</returns>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            // Reacts to any mouse button, and ends the drag only if IsCanDoDrag still returns true
            // at release; otherwise the drag stays active until OnMouseLeave.
            if (IsCanDoDrag())
            {
                CancelDrag(PreviousVelocity);
            }
        }

        /// <summary>
        /// OnPreviewTouchDown
        /// </summary>
        /// <param name="e">TouchEventArgs</param>
        /// <returns>void</returns>
        protected override void OnPreviewTouchDown(TouchEventArgs e)
        {
            SearchParentView();
            if (IsCanDoDrag())
            {
                // Touch shares the mouse's fields and flags, so a press from either starts the
                // same drag state.
                _currentPoint = _previousPoint = this._previousPreviousPoint = new Point(e.GetTouchPoint(this).Position.X, e.GetTouchPoint(this).Position.Y);
                this.Momentum = new Vector(0, 0);
                BeginDrag();
            }
        }

        /// <summary>
        /// OnPreviewTouchMove
        /// </summary>
        /// <param name="e">TouchEventArgs</param>
        /// <returns>void</returns>
        protected override void OnPreviewTouchMove(TouchEventArgs e)
        {
            // Unlike the mouse-move handler, this does not call SearchParentView first; it relies
            // on the views found at the last lookup.
            if (IsCanDoDrag())
            {
                _currentPoint = new Point(e.GetTouchPoint(this).Position.X, e.GetTouchPoint(this).Position.Y);

                if (_mouseDown && !_isDragging)
                {
                    _isDragging = true;
                    DragScroll();
                }

            }
        }

        /// <summary>
        /// OnPreviewTouchUp
        /// </summary>
        /// <param name="e">TouchEventArgs</param>
        /// <returns>void</returns>
        protected override void OnPreviewTouchUp(TouchEventArgs e)
        {
            if (IsCanDoDrag())
            {
                CancelDrag(PreviousVelocity);
            }
        }

        /// <summary>
        /// BeginDrag
        /// </summary>
        /// <returns>void</returns>
        private void BeginDrag()
        {
            try
            {
                // Only marks the press; the timer starts at the first move, so a plain click does
                // not scroll.
                _mouseDown = true;
                this.Cursor = Cursors.ScrollAll;
            }
            catch (Exception ex)
            {
                Common.Utilities.LoggerPSC.Default.Error(string.Format("Failed to BeginDrag.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// CancelDrag
        /// </summary>
        /// <param name="velocityToUse">Vector</param>
        /// <returns>void</returns>
        private void CancelDrag(Vector velocityToUse)
        {
            try
            {
                // Momentum is taken only if the pointer moved after the press; a press and release
                // without movement keeps the zero Momentum set at press, so nothing glides.
                if (_isDragging)
                {
                    Momentum = velocityToUse;
                }

                _isDragging = false;
                _mouseDown = false;
                this.Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                Common.Utilities.LoggerPSC.Default.Error(string.Format("Failed to CancelDrag.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// DragScroll
        /// </summary>
        /// <returns>void</returns>
        protected void DragScroll()
        {
            try
            {
                // At most one timer exists; if a glide from an earlier drag is still running, the
                // new drag reuses that timer.
                if (_dragScrollTimer == null)
                {
                    _dragScrollTimer = new DispatcherTimer();
                    _dragScrollTimer.Tick += this.TickDragScroll;
                    // DispatcherTimer raises Tick on the UI dispatcher, so ticks never run
                    // concurrently with the input handlers that change the points.
                    _dragScrollTimer.Interval = new TimeSpan(0, 0, 0, 0, 10);
                    _dragScrollTimer.Start();
                }
            }
            catch (Exception ex)
            {
                Common.Utilities.LoggerPSC.Default.Error(string.Format("Failed to DragScroll.ErrorCode:{0}",ex.Message));
            }
        }

        /// <summary>
        /// TickDragScroll
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        /// <returns>void</returns>
        private void TickDragScroll(object sender, EventArgs e)
        {
            try
            {
                // Three states: while dragging, follow the pointer; after release, glide on
                // Momentum; once Momentum has length 0, stop and release the timer.
                if (_isDragging)
                {
                    // TransformToVisual(this) is the identity, so bounds spans (0, 0) to
                    // RenderSize; in a 400 x 300 control the point (410, 20) is outside and this
                    // tick does not scroll.
                    var visual = this.TransformToVisual(this);
                    var origin = visual.Transform(new Point(0, 0));
                    var bounds = new Rect(origin, this.RenderSize);

                    if (bounds.Contains(this._currentPoint))
                    {
                        this.PerformScroll(this.PreviousVelocity);
                    }


                    // If the press has ended while still dragging, the drag is ended here with the
                    // newest step as momentum.
                    if (!this._mouseDown)
                    {
                        this.CancelDrag(this.Velocity);
                    }
                    // Shifting the history after scrolling makes PreviousVelocity the step made
                    // during the last tick interval.
                    _previousPreviousPoint = _previousPoint;
                    _previousPoint = _currentPoint;
                }
                else if (Momentum.Length > 0)
                {
                    // With the default friction 0.8 the factor is 0.8: a 10 px step glides 8, 6.4,
                    // 5.12 px on the following ticks.
                    Momentum *= 1 - (_friction / 4.0);
                    this.PerformScroll(this.Momentum);
                }
                else
                {
                    if (_dragScrollTimer != null)
                    {
                        // The handler is detached and the field nulled so DragScroll creates a
                        // fresh timer for the next drag.
                        _dragScrollTimer.Tick -= TickDragScroll;
                        _dragScrollTimer.Stop();
                        _dragScrollTimer = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Utilities.LoggerPSC.Default.Error(string.Format("Failed to TickDragScroll.ErrorCode:{0}",ex.Message));
            }
        }

        /// <summary>
        /// CancelDrag
        /// </summary>
        /// <returns>void</returns>
        private void CancelDrag()
        {
            // This overload clears only _isDragging and takes Velocity as momentum; _mouseDown and
            // the cursor are left unchanged.
            try
            {
                _isDragging = false;
                this.Momentum = this.Velocity;
            }
            catch (Exception ex)
            {
                Common.Utilities.LoggerPSC.Default.Error(string.Format("Failed to CancelDrag.ErrorCode:{0}",ex.Message));
            }
        }

        /// <summary>
        /// PerformScroll
        /// </summary>
        /// <param name="displacement">Vector</param>
        /// <returns>void</returns>
        private void PerformScroll(Vector displacement)
        {
            try
            {
                // Subtracting makes the content follow the pointer: dragging down 15 px from
                // offset 100 gives 85. The lower bound is 0, e.g. offset 10 minus 15 gives 0.
                double newVerticalOffset = Math.Max(0, this.VerticalOffset - displacement.Y);
                this.ScrollToVerticalOffset(newVerticalOffset);

                double newHorizontalOffset = Math.Max(0, this.HorizontalOffset - displacement.X);
                this.ScrollToHorizontalOffset(newHorizontalOffset);
            }
            catch (Exception ex)
            {
                Common.Utilities.LoggerPSC.Default.Error(string.Format("Failed to PerformScroll.ErrorCode:{0}", ex.Message));
            }
        }

    }
}
