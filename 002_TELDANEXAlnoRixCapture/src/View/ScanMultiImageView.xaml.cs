/*
 * Drives a WPF control that shows one scanned page, overlays zone rectangles and handles paging
 * and zone drawing. Nearly every method branches on the runtime type name of the first entry in
 * the shared workspace list, so one control serves the full-page, two-page and two configuration
 * screens. Paging methods update static and view-model page indices, redraw zones and debounce the
 * image swap through an 800 ms timer that calls EnterJumpPage. Mouse down, move and up draw or
 * move a zone; on release its screen position becomes an image-pixel detect range that is stored
 * or sent through the scan channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.IO;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Util;
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.View.Controller;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using System.Windows.Threading;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ScanMultiImageView.xaml the interaction logic
    /// </summary>
    public partial class ScanMultiImageView : UserControl
    {
        #region Properties

        /// <summary>
        /// Registered on ScanMultiImageView with a default of true, so a control instance that
        /// never sets it reports true through the IsDrag wrapper and to any XAML binding on it.
        /// </summary>
        public static readonly DependencyProperty IsDragProperty =
            DependencyProperty.Register("IsDrag", typeof(bool), typeof(ScanMultiImageView), new UIPropertyMetadata(true));

        /// <summary>
        /// Every conversion between detect ranges and screen positions compares
        /// CommonFunc.GetLanguageId() with this value. When they match, horizontal edges are
        /// mirrored across the image width: a range with left 100 and right 300 on a
        /// 1000-pixel-wide image is drawn from 700 to 900, and a box drawn from 700 to 900 is
        /// stored back as 100 to 300.
        /// </summary>
        private const int ARABIC_LANGUAGE_ID = 1025;

        /// <summary>
        /// Holds the pending debounced page change. delayPageChange stops whatever timer is here
        /// before creating a new one, and the Tick handler nulls it after firing once, so a burst
        /// of paging clicks within 800 ms ends in a single EnterJumpPage call for the last
        /// requested page.
        /// </summary>
        DispatcherTimer pageChangeDispatcherTimer;

        /// <summary>
        /// Built in CreatePageController and kept as a field so ReleaseEvent can unsubscribe the
        /// same delegate instance that was attached to the page-number text box.
        /// </summary>
        KeyEventHandler handlerEnter;

        /// <summary>
        /// Paging bar created by CreatePageController; ReleaseEvent detaches this control's
        /// handlers from it. It is null until CreatePageController runs, and ReleaseEvent checks
        /// for that.
        /// </summary>
        private ScanMultiImageController controller;
        /// <summary>
        /// The on-screen zone overlays. ViewBase_Loaded fills it with rectField through
        /// rectField19, twenty ExRectangle elements, and slot i is paired with
        /// VM.itemViewModelRect[i] when zones are drawn, dragged and committed. rectField at slot 0
        /// is also the single rectangle used on the configuration screens. Fields beyond the number
        /// of slots get a view model in SetFieldZoneView but no overlay.
        /// </summary>
        public List<ExRectangle> listExRectangle = new List<ExRectangle>();
        /// <summary>
        /// The four paging button handlers are stored for the same reason as handlerEnter:
        /// ReleaseEvent must remove the exact delegates CreatePageController attached to the
        /// controller's Prev, Next, PrevDocPage and NextDocPage buttons.
        /// </summary>
        public RoutedEventHandler handlerPrev;
        public RoutedEventHandler handlerNext;
        public RoutedEventHandler handlerPrevDocPage;
        public RoutedEventHandler handlerNextDocPage;

        /// <summary>
        /// Press position relative to this control, written by ContentPanel_Started on both the
        /// configuration and full-page screens.
        /// </summary>
        private Point startPoint = new Point(0, 0);
        private Point startWinPoint = new Point(0, 0);
        private Point endWinPoint = new Point(0, 0);
        private Point mouseUpPoint = new Point(0, 0);
        private Point mouseUpPointSepBar = new Point(0, 0);
        /// <summary>
        /// Anchor of the current drag, in this control's coordinates. ContentPanel_Started sets it
        /// to the press point; ContentPanel_Delta measures the rectangle or move offset from it and
        /// hit-tests it against the selected zone; UpdateFullPageFieldZoneView reads it for the
        /// same hit test before ContentPanel_Up overwrites it with the release point.
        /// </summary>
        private Point previousPoint = new Point(0, 0);
        /// <summary>
        /// Mouse-down arguments saved on the configuration screens. SetRectField reads them on the
        /// first mouse move to place rectField with zero size at the reported position, then sets
        /// this back to null, so later moves in the same drag only resize the rectangle.
        /// </summary>
        private MouseButtonEventArgs eToGetMousePoint;
        /// <summary>
        /// Pixel size of the current page image, taken from Source1 in SetModel. The configuration
        /// zone math divides detect ranges by these, GetRectPoint uses their aspect ratio, and the
        /// mirrored-language branches subtract from dImageWidth. They keep their previous value (0
        /// before any image) when SetModel finds no loaded image.
        /// </summary>
        private double dImageHeight;
        private double dImageWidth;
        /// <summary>
        /// True between a press that starts a drag and the end of that drag. ContentPanel_Delta and
        /// ContentPanel_Up return early while it is false; SelectArea_END clears it, as do the
        /// draw-zone-off checks in Delta and Up.
        /// </summary>
        private bool mouseDownFlag;
        /// <summary>
        /// Starts true and is set again by ViewBase_Loaded. DisplayRect runs UpdateLayout and
        /// re-links VM.view only while it is true, then clears it after every call, so that layout
        /// pass runs once after each load rather than on every redraw.
        /// </summary>
        private bool bLoaded = true;
        /// <summary>
        /// Scan-job index of the page shown before the latest full-page navigation. The navigation
        /// methods set it just before moving; EnterJumpPage fetches page info for it and for the
        /// new page and refreshes DB fill-in fields when their SeparatorIndex values differ. Starts
        /// at 0.
        /// </summary>
        private int m_iBeforeIndexInScanJob;
        /// <summary>
        /// The 1-based page number passed to the previous EnterJumpPage call. On the full-page and
        /// configuration screens a larger new number plays the forward image change, an equal or
        /// smaller one the backward change.
        /// </summary>
        private int iBeforePageNumber;

        /// <summary>
        /// Fetched anew on each read: it calls CommunicationTool.Instance.GetProc for the scan
        /// process and asks it for its scan channel, so a method that reads ScanChannel several
        /// times makes that lookup several times. Several methods below catch
        /// FaultException&lt;PSCProcException&gt; around calls made through it and show a scan
        /// error message.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.IScan ScanChannel
        {
            get { return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, string.Empty, string.Empty).GetScanChannel(true); }
        }

        public bool IsDrag
        {
            get { return (bool)GetValue(IsDragProperty); }
            set { SetValue(IsDragProperty, value); }
        }

        /// <summary>
        /// Typed view of DataContext: null whenever DataContext is not a ScanMultiImageViewModel,
        /// and setting it replaces DataContext. Most methods dereference VM without a null check,
        /// so SetModel, which creates one on demand, is expected to have run first.
        /// </summary>
        public ScanMultiImageViewModel VM
        {
            get { return DataContext as ScanMultiImageViewModel; }
            set { this.DataContext = value; }
        }

        #endregion

        /// <summary>
        /// Failures in InitializeComponent are logged and not rethrown, so a control built this way
        /// may lack its named XAML parts; later access to them then fails inside each method's own
        /// try block and is logged there.
        /// </summary>
        public ScanMultiImageView()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanMultiImageView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Set model for viewmodel.
        /// </summary>
        /// <param name="model">Model for multi image.</param>
        public void SetModel(ScanMultiImageModel model)
        {
            // Creates the view model on first use, hands it the model, and when the model lists at
            // least one source path records the current image's pixel size in dImageHeight and
            // dImageWidth. With a null model or empty SourcePaths only the model is set; when the
            // current image has neither a URI nor a stream source the method returns without
            // touching the stored size. Exceptions are logged.
            try
            {
                if (this.VM == null)
                {
                    this.VM = new ScanMultiImageViewModel();
                }
                this.VM.SetModel(model);
                if (model != null && model.SourcePaths != null && model.SourcePaths.Count > 0)
                {
                    // GetCurrentMultiImageControlViewModelForRect supplies the image whose pixel
                    // size the zone geometry below is based on.
                    var vm = this.VM.GetCurrentMultiImageControlViewModelForRect();

                    // In the case of image did not load
                    if (vm == null || vm.Source1 == null || (vm.Source1 != null && vm.Source1.UriSource == null && vm.Source1.StreamSource == null))
                    {
                        return;
                    }

                    if (vm.Source1 != null)
                    {
                        // PixelHeight and PixelWidth are device pixels rather than the DIP-based
                        // Height and Width, matching how detect ranges are divided by pixel size
                        // elsewhere: an image 2480 pixels wide at 300 dpi gives dImageWidth 2480,
                        // not its layout width of about 794.
                        this.dImageHeight = vm.Source1.PixelHeight;
                        this.dImageWidth = vm.Source1.PixelWidth;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetModel.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Delay load.
        /// </summary>
        public void DelayLoad(bool bRightImage = false)
        {
            try
            {
                // Queued at DispatcherPriority.Loaded, so it runs after pending layout work on the
                // UI thread rather than inside the caller. The surrounding try only guards the
                // BeginInvoke call; an exception inside the queued action is not caught here. The
                // action wraps the current image in a new control view model, sizes
                // multiImageControl from it and passes the current bitmap to ViewImageInstance.
                this.Dispatcher.BeginInvoke((System.Action)(() =>
                {
                    // Only Source1 is copied into the new view model, so the image control
                    // receives a separate instance from the one VM holds.
                    ScanMultiImageControlViewModel temp = new ScanMultiImageControlViewModel();
                    temp.Source1 = this.VM.GetCurrentMultiImageControlViewModel().Source1;

                    this.multiImageControl.SetVM(temp);
                    if (temp.Source1 != null)
                    {
                        if (temp.Source1.UriSource != null || temp.Source1.StreamSource != null)
                        {
                            // Width and Height of a BitmapImage are in device-independent units,
                            // so the control takes the image's layout size scaled by
                            // documentRatio: an image 816 by 1056 units with ratio 0.5 gives a
                            // control 408 by 528.
                            this.multiImageControl.Width = temp.Source1.Width * this.VM.model.documentRatio;
                            this.multiImageControl.Height = temp.Source1.Height * this.VM.model.documentRatio;

                            // GetCurrentImage is asked again for the bitmap handed to
                            // ViewImageInstance; bRightImage sends it to the right-hand slot
                            // through setImageRight, otherwise setImage is used. An image with
                            // neither URI nor stream source skips both the resize and this
                            // hand-off.
                            BitmapImage img = this.VM.GetCurrentImage().Source1;
                            if (bRightImage)
                            {
                                ViewImageInstance.setImageRight(img);
                            }
                            else
                            {
                                ViewImageInstance.setImage(img);
                            }

                            return;
                        }
                    }

                    return;

                }), System.Windows.Threading.DispatcherPriority.Loaded);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DelayLoad.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Craete paging view.
        /// </summary>
        /// <returns>PagingView.</returns>
        public UserControl CreatePageController(bool bFromConfig = false)
        {
            // Builds a new paging bar on each call, binds it to VM, links VM back to this view,
            // and wires its four buttons and the page-number text box to the navigation methods.
            // Only one of the two text boxes gets the Enter handler, chosen by the Arabic style
            // flag. If something throws part way, whatever this.controller holds at that point is
            // returned.
            try
            {
                // bFromConfig is passed straight to the controller's constructor; its effect lies
                // in that class.
                this.controller = new ScanMultiImageController(bFromConfig);
                this.controller.DataContext = this.VM;

                if (this.VM != null)
                {
                    // VM.view lets the view model call back into this control; DisplayRect
                    // refreshes the same link after its first layout pass.
                    this.VM.view = this;
                }

                this.handlerPrev = new RoutedEventHandler((s, e) =>
                {
                    this.PreviousImage();
                });
                this.handlerNext = new RoutedEventHandler((s, e) =>
                {
                    this.NextImage();
                });
                this.handlerPrevDocPage = new RoutedEventHandler((s, e) =>
                {
                    this.PreviousDocImage();
                });
                this.handlerNextDocPage = new RoutedEventHandler((s, e) =>
                {
                    this.NextDocImage();
                });
                // Handles Enter in the page-number box; other keys are ignored. The typed 1-based
                // number is parsed, ignored when a field is selected or when it names the page
                // already shown, range-checked against SumNumber, and then either routed through
                // the field-aware full-page path with a delayed jump or applied directly with
                // EnterJumpPage. Any exception, including a non-numeric entry, clears the box and
                // is logged.
                this.handlerEnter = new KeyEventHandler((s, e) =>
                {
                    if (e.Key == Key.Return)
                    {
                        var textBox = s as System.Windows.Controls.TextBox;
                        string strTemp = textBox.Text;
                        try
                        {
                            // While a field is selected (m_iFieldIndex of 0 or more) typed page
                            // jumps are ignored and the text stays as typed.
                            if (GlobalVariablesModel.MFIELD.m_iFieldIndex > -1)
                            {
                                return;
                            }
                            // int.Parse throws on empty or non-numeric text such as "abc"; the
                            // catch below then clears the box.
                            int number = int.Parse(strTemp);
                            ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                            if (WList != null && WList.Count > 0)
                            {
                                // Entered numbers are 1-based and the stored indices 0-based, so
                                // typing 3 while m_iCurrentPageIndex is 2 returns at once and
                                // leaves everything untouched. The configuration screens make the
                                // same comparison against the index reported by
                                // ConfigScanRectSetting.
                                if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                                {
                                    if (ScanFullPageViewModel.m_iCurrentPageIndex == number - 1)
                                    {
                                        return;
                                    }
                                }
                                else if (WList[0].GetType().ToString().Contains("ScanTwoPageViewModel"))
                                {
                                    if (ScanTwoPageViewModel.m_iCurrentPageIndex == number - 1)
                                    {
                                        return;
                                    }
                                }
                                else if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView") || WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                                {
                                    ConfigScanRectSetting cfgScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                                    if (cfgScanRect != null && cfgScanRect.VM != null)
                                    {
                                        if (cfgScanRect.VM.GetVMCurrentPageIndex() == number - 1)
                                        {
                                            return;
                                        }
                                    }
                                }
                            }
                            // Out-of-range input jumps to the catch so the box is cleared: with
                            // SumNumber 10, both 0 and 11 are rejected, 1 to 10 pass.
                            if (number <= 0 || number > this.VM.SumNumber)
                            {
                                throw new Exception();
                            }
                            // Full-page mode with fields present maps the page number to its
                            // scan-job index; a negative result means no such page and nothing
                            // happens. Otherwise the static indices and VM.Index change at once,
                            // the image swap goes through the 800 ms timer and zones are redrawn
                            // immediately.
                            if (WList != null &&
                                    WList.Count > 0 &&
                                    WList[0].GetType().ToString().Contains("ScanFullPageViewModel") &&
                                    WorkSpaceInstance.Instance.CheckIsExistField())
                            {
                                int targetIndex = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(number - 1);
                                if (targetIndex >= 0)
                                {
                                    // PREVIOUSNEXTDOC makes the next SetFullPageFieldZoneView
                                    // reset the mode to DEFAULT and re-sync the full-page view
                                    // through SetPageIndex with FIELD_CHANGE instead of drawing
                                    // zones.
                                    GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.PREVIOUSNEXTDOC;
                                    // Saved before the static index changes so EnterJumpPage can
                                    // compare the separator of the old page with that of the new
                                    // one.
                                    this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                                    ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = targetIndex;
                                    ScanFullPageViewModel.m_iCurrentPageIndex = number - 1;
                                    this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex;
                                    delayPageChange(number);
                                    DisplayRect();
                                }
                            }
                            else
                            {
                                // On the configuration screens the screen's own current page index
                                // and image source are set to the new page before the image
                                // control is switched.
                                if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView") || WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                                {
                                    SetJumpPageNumForConfig(number);
                                }
                                // In this path the jump happens immediately, without the timer
                                // that the field-aware path uses.
                                EnterJumpPage(number);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Clearing the box is the only visible sign of a rejected or failed
                            // entry; the reason goes only to the log.
                            textBox.Text = string.Empty;
                            TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to CreatePageController.ErrorCode:{0}", ex.Message));
                        }
                    }
                });

                this.controller.Prev.Click += this.handlerPrev;
                this.controller.Next.Click += this.handlerNext;
                this.controller.PrevDocPage.Click += this.handlerPrevDocPage;
                this.controller.NextDocPage.Click += this.handlerNextDocPage;
                // The Arabic style layout has its own text box, and the Enter handler goes on just
                // that one; ReleaseEvent removes it from both.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    this.controller.EnterNumberTextBoxForArabic.KeyDown += this.handlerEnter;
                }
                else
                {
                    this.controller.EnterNumberTextBox.KeyDown += this.handlerEnter;
                }

                return this.controller;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CreatePageController.ErrorCode:{0}", ex.Message));
            }
            return this.controller;
        }

        /// <summary>
        /// Release Event 
        /// </summary>
        public void ReleaseEvent()
        {
            // Detaches all handlers CreatePageController attached. Both text boxes are
            // unsubscribed because only one of them was subscribed, depending on the style flag;
            // removing a handler that was never added leaves the event unchanged. Does nothing
            // when no controller was created.
            try
            {
                if (this.controller != null)
                {
                    this.controller.Prev.Click -= this.handlerPrev;
                    this.controller.Next.Click -= this.handlerNext;
                    this.controller.PrevDocPage.Click -= this.handlerPrevDocPage;
                    this.controller.NextDocPage.Click -= this.handlerNextDocPage;
                    this.controller.EnterNumberTextBox.KeyDown -= this.handlerEnter;
                    this.controller.EnterNumberTextBoxForArabic.KeyDown -= this.handlerEnter;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReleaseEvent.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Release memoery stream source.
        /// </summary>
        public void ReleaseMemoryStream()
        {
            // Releases the bitmaps held by the three image slots of multiImageControl: each slot's
            // stream source, if any, is closed and disposed, the slot's source and its Image
            // element's Source are cleared and the Image reference dropped. The model's
            // SourcePaths list is then emptied and set to null, so code reading it afterwards
            // finds null. A forced garbage collection follows.
            try
            {
                if (this.multiImageControl != null)
                {
                    if (this.multiImageControl.image0 != null && this.multiImageControl.image0.MySource != null)
                    {
                        if (this.multiImageControl.image0.MySource.StreamSource != null)
                        {
                            this.multiImageControl.image0.MySource.StreamSource.Close();
                            this.multiImageControl.image0.MySource.StreamSource.Dispose();
                        }
                        this.multiImageControl.image0.MySource = null;
                        if (this.multiImageControl.image0.image != null)
                        {
                            this.multiImageControl.image0.image.Source = null;
                            this.multiImageControl.image0.image = null;
                        }
                    }

                    if (this.multiImageControl.image1 != null && this.multiImageControl.image1.MySource != null)
                    {
                        if (this.multiImageControl.image1.MySource.StreamSource != null)
                        {
                            this.multiImageControl.image1.MySource.StreamSource.Close();
                            this.multiImageControl.image1.MySource.StreamSource.Dispose();
                        }
                        this.multiImageControl.image1.MySource = null;
                        if (this.multiImageControl.image1.image != null)
                        {
                            this.multiImageControl.image1.image.Source = null;
                            this.multiImageControl.image1.image = null;
                        }
                    }

                    if (this.multiImageControl.image2 != null && this.multiImageControl.image2.MySource != null)
                    {
                        if (this.multiImageControl.image2.MySource.StreamSource != null)
                        {
                            this.multiImageControl.image2.MySource.StreamSource.Close();
                            this.multiImageControl.image2.MySource.StreamSource.Dispose();
                        }
                        this.multiImageControl.image2.MySource = null;
                        if (this.multiImageControl.image2.image != null)
                        {
                            this.multiImageControl.image2.image.Source = null;
                            this.multiImageControl.image2.image = null;
                        }
                    }

                    if (this.VM != null && this.VM.model != null && this.VM.model.SourcePaths != null)
                    {
                        this.VM.model.SourcePaths.Clear();
                        this.VM.model.SourcePaths = null;
                    }
                }
                // GC.Collect forces an immediate collection of all generations, so memory held by
                // the dropped bitmaps is reclaimed here rather than at the next natural
                // collection.
                GC.Collect();
                GC.SuppressFinalize(true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReleaseMemoryStream.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns a DispatcherTimer set to 800 ms but not started. Created on the calling thread,
        /// it ticks on that thread's dispatcher; the paging calls come from UI events, so ticks
        /// arrive on the UI thread.
        /// </summary>
        private DispatcherTimer createTimer()
        {
            DispatcherTimer timer = new DispatcherTimer();
            try
            {
                timer.Interval = TimeSpan.FromMilliseconds(800);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to createTimer.ErrorCode:{0}", ex.Message));
            }
            return timer;
        }

        /// <summary>
        /// Debounces page changes: any running timer is stopped, and a new one is created whose
        /// Tick handler stops itself, clears the field and calls EnterJumpPage with pageNumber.
        /// Three Next clicks 300 ms apart therefore produce one EnterJumpPage call, about 800 ms
        /// after the third click, for the page the third click chose; the index changes and zone
        /// redraws of the earlier clicks still happen immediately.
        /// </summary>
        private void delayPageChange(int pageNumber)
        {
            try
            {
                if (this.pageChangeDispatcherTimer != null)
                {
                    this.pageChangeDispatcherTimer.Stop();
                }
                this.pageChangeDispatcherTimer = createTimer();
                // The handler captures pageNumber, so each timer carries the page it was created
                // for.
                this.pageChangeDispatcherTimer.Tick += (object param0, EventArgs param1) =>
                {
                    // Stopping first keeps the timer from ticking again every 800 ms; nulling the
                    // field lets the next call start clean.
                    this.pageChangeDispatcherTimer.Stop();
                    this.pageChangeDispatcherTimer = null;
                    EnterJumpPage(pageNumber);
                };
                this.pageChangeDispatcherTimer.Start();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to delayPageChange.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Next the image.
        /// </summary>
        public void NextImage()
        {
            // Moves one page forward when VM.CanNext allows. Two-page and configuration screens
            // step to the next scan-job index and map it to a display index; full-page mode does
            // the same, except that a selected field that is neither sticky nor applied to all
            // pages makes it ask GetNextDocIndexInScanJob instead, passing the field's zero-based
            // applied page. A successful move ends with the debounced jump to the new 1-based page
            // and a zone redraw; a negative lookup returns with nothing changed.
            try
            {
                if (this.VM.CanNext)
                {
                    // Only the first workspace entry is inspected; its runtime type name, tested
                    // by substring, chooses the branch.
                    ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                    if (WList[0].GetType().ToString().Contains("ScanTwoPageViewModel"))
                    {
                        // The lookup starts from VM.IndexInScanJob; a negative answer means there
                        // is no next page, so the method returns before touching any index.
                        int iIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(this.VM.IndexInScanJob);
                        if (iIndexInScanJob < 0)
                        {
                            return;
                        }
                        // The two-page statics are updated alongside VM so the two-page screen and
                        // this control agree on the current page.
                        ScanTwoPageViewModel.m_iCurrentPageIndexInScanJob = iIndexInScanJob;
                        ScanTwoPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                        this.VM.Index = ScanTwoPageViewModel.m_iCurrentPageIndex;
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                    else if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        // Field-aware stepping needs both a selected field (index 0 or more) and
                        // fields in the job; otherwise the plain page-by-page branch below runs,
                        // and the next redraw clears the selected field.
                        if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0 &&
                            WorkSpaceInstance.Instance.CheckIsExistField())
                        {
                            GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.PREVIOUSNEXTDOC;
                            // m_iAppliedPageNo is 1-based, so a field applied to page 2 gives
                            // iAppliedPageIndex 1.
                            Field field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[GlobalVariablesModel.MFIELD.m_iFieldIndex];
                            int iAppliedPageIndex = field.m_iAppliedPageNo - 1;
                            // Sticky and all-pages fields advance one page at a time; other fields
                            // pass iAppliedPageIndex to GetNextDocIndexInScanJob.
                            if (field.m_bSticky || field.m_bAllPagesApplied)
                            {
                                int iIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                                if (iIndexInScanJob < 0)
                                {
                                    return;
                                }
                                this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                                ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iIndexInScanJob;
                                ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                                // Index is set one below the new page index because the shared
                                // code after the branch checks the bound and then adds one back.
                                // With new page index 4 and SumNumber 10, Index becomes 3, passes
                                // the check, and ends at 4 with CurrentNumber 5.
                                this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex - 1;
                            }
                            else
                            {
                                int iIndexInScanJob = WorkSpaceInstance.Instance.GetNextDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, iAppliedPageIndex);
                                if (iIndexInScanJob < 0)
                                {
                                    return;
                                }
                                this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                                ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iIndexInScanJob;
                                ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                                this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex - 1;
                            }
                        }
                        else
                        {
                            // BROWSETOFULLPAGE makes the next SetFullPageFieldZoneView clear the
                            // selected field ID and index and re-sync the full-page view.
                            GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.BROWSETOFULLPAGE;
                            int iIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                            if (iIndexInScanJob < 0)
                            {
                                return;
                            }
                            this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                            ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iIndexInScanJob;
                            ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                            this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex - 1;
                        }

                        // Returns without starting the jump when Index is -1 (the new page index
                        // was 0) or at or past SumNumber - 1; with SumNumber 10 and a new page
                        // index of 10, Index 9 meets the bound and the method returns. The static
                        // indices have already been updated at that point.
                        if (this.VM.Index >= this.VM.SumNumber - 1 || this.VM.Index == -1)
                        {
                            return;
                        }
                        this.VM.Index = this.VM.Index + 1;
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                    else if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView"))
                    {
                        // Configuration screens keep their own m_iCurrentPageIndex on the screen's
                        // view model; it is passed to the scan-job lookup and replaced by the
                        // display index of the result.
                        ConfigMetaDataSettingView cfgMetaDataSettingView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                        if (cfgMetaDataSettingView != null)
                        {
                            ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)cfgMetaDataSettingView.DataContext;
                            if (vm != null)
                            {
                                int iIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(vm.m_iCurrentPageIndex);
                                if (iIndexInScanJob < 0)
                                {
                                    return;
                                }
                                vm.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                                // The minus-one then plus-one pair leaves Index equal to the new
                                // m_iCurrentPageIndex.
                                this.VM.Index = vm.m_iCurrentPageIndex - 1;
                                this.VM.Index = this.VM.Index + 1;
                                this.VM.CurrentNumber = this.VM.Index + 1;
                                ConfigScanRectSetting parentVM = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                                if (parentVM != null)
                                {
                                    // SetMultiImageSource loads the new page into the parent
                                    // configuration control, with the same index for both of its
                                    // arguments.
                                    parentVM.VM.SetMultiImageSource(vm.m_iCurrentPageIndex, vm.m_iCurrentPageIndex);
                                }
                            }
                        }
                    }
                    else if (WList[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                    {
                        ConfigSeparationSettingView cfgSeparationSettingView = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                        if (cfgSeparationSettingView != null)
                        {
                            ConfigSeparationSettingViewModel vm = (ConfigSeparationSettingViewModel)cfgSeparationSettingView.DataContext;
                            if (vm != null)
                            {
                                int iIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(vm.m_iCurrentPageIndex);
                                if (iIndexInScanJob < 0)
                                {
                                    return;
                                }
                                vm.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                                this.VM.Index = vm.m_iCurrentPageIndex - 1;
                                this.VM.Index = this.VM.Index + 1;
                                this.VM.CurrentNumber = this.VM.Index + 1;
                                ConfigScanRectSetting parentVM = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                                if (parentVM != null)
                                {
                                    parentVM.VM.SetMultiImageSource(vm.m_iCurrentPageIndex, vm.m_iCurrentPageIndex);
                                }
                            }
                        }
                    }

                    // Index is 0-based; the timer and EnterJumpPage work with 1-based page
                    // numbers.
                    this.delayPageChange(this.VM.Index + 1);
                    this.DisplayRect();
                }
            }
            catch (FaultException<PSCProcException> fe)
            {
                // FaultException<PSCProcException> comes back from the scan process; its Detail is
                // shown to the user as a scan error as well as logged, while other exceptions are
                // only logged.
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE._LOCAL, false);
                LoggerPSC.Default.Error(string.Format("Failed to NextImage.ErrorCode:{0}", fe.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to NextImage.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Next the document image.
        /// </summary>
        public void NextDocImage()
        {
            // Moves to the next document. With CanNextDoc, full-page mode calls
            // GetNextDocIndexInScanJob from the current scan-job index, passing the selected
            // non-sticky field's zero-based applied page or 0, and two-page mode passes 0. Without
            // CanNextDoc, full-page mode with a selected field calls GetPreviousDocIndexInScanJob
            // with third argument true. The debounced jump and redraw at the end run whenever no
            // early return fires, including when nothing moved, which re-shows the current page.
            try
            {
                ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                if (this.VM.CanNextDoc)
                {
                    // CurrentNumber is first synced to the current Index so the display is right
                    // even if the lookup below fails and the method returns.
                    this.VM.CurrentNumber = this.VM.Index + 1;
                    if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        // PREVIOUSNEXTDOC makes the redraw re-sync the full-page view instead of
                        // drawing zones.
                        GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.PREVIOUSNEXTDOC;
                        int iTargetIndexInScanJob = -1;
                        if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0 &&
                            WorkSpaceInstance.Instance.CheckIsExistField())
                        {
                            int iIndex = 0;
                            Field field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[GlobalVariablesModel.MFIELD.m_iFieldIndex];
                            // Sticky and all-pages fields keep iIndex 0; a field applied to page 3
                            // passes 2.
                            if (!field.m_bSticky && !field.m_bAllPagesApplied)
                            {
                                iIndex = field.m_iAppliedPageNo - 1;
                            }
                            iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetNextDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, iIndex);
                        }
                        else
                        {
                            iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetNextDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, 0);
                        }
                        if (iTargetIndexInScanJob < 0)
                        {
                            return;
                        }
                        this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iTargetIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iTargetIndexInScanJob);
                        this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex;

                        // Here Index is the new page index itself, so only an Index equal to
                        // SumNumber or -1 stops the jump.
                        if (this.VM.Index >= this.VM.SumNumber || this.VM.Index == -1)
                        {
                            return;
                        }
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                    else if (WList[0].GetType().ToString().Contains("ScanTwoPageViewModel"))
                    {
                        // Two-page mode ignores fields and passes 0; the two-page statics are
                        // updated for that screen.
                        int iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetNextDocIndexInScanJob(ScanTwoPageViewModel.m_iCurrentPageIndexInScanJob, 0);
                        if (iTargetIndexInScanJob < 0)
                        {
                            return;
                        }
                        ScanTwoPageViewModel.m_iCurrentPageIndexInScanJob = iTargetIndexInScanJob;
                        ScanTwoPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iTargetIndexInScanJob);
                        this.VM.Index = ScanTwoPageViewModel.m_iCurrentPageIndex;
                        if (this.VM.Index >= this.VM.SumNumber || this.VM.Index == -1)
                        {
                            return;
                        }
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                }
                else
                {
                    // Reached when CanNextDoc is false. Only full-page mode acts here, and only
                    // with a selected field; with none, iTargetIndexInScanJob stays -1 and the
                    // method returns.
                    if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        int iTargetIndexInScanJob = -1;
                        if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0 &&
                            WorkSpaceInstance.Instance.CheckIsExistField())
                        {
                            int iIndex = 0;
                            Field field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[GlobalVariablesModel.MFIELD.m_iFieldIndex];
                            if (!field.m_bSticky && !field.m_bAllPagesApplied)
                            {
                                iIndex = field.m_iAppliedPageNo - 1;
                            }
                            iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, iIndex, true);
                        }
                        if (iTargetIndexInScanJob < 0)
                        {
                            return;
                        }
                        this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iTargetIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iTargetIndexInScanJob);
                        this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex;

                        if (this.VM.Index >= this.VM.SumNumber || this.VM.Index == -1)
                        {
                            return;
                        }
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                }
                // Index + 1 converts to the 1-based page number the timer expects.
                this.delayPageChange(this.VM.Index + 1);
                this.DisplayRect();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to NextDocImage.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Previous the image.
        /// </summary>
        public void PreviousImage()
        {
            // Moves one page back when VM.CanPrevious allows, mirroring NextImage: the previous
            // scan-job index is looked up and mapped to a display index, full-page mode with a
            // selected non-sticky field calls GetPreviousDocIndexInScanJob with the field's
            // applied page, and configuration screens reload the parent image. A negative lookup
            // returns with nothing changed.
            try
            {
                if (this.VM.CanPrevious)
                {
                    ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                    if (WList[0].GetType().ToString().Contains("ScanTwoPageViewModel"))
                    {
                        int iIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousIndexInScanJob(this.VM.IndexInScanJob);
                        if (iIndexInScanJob < 0)
                        {
                            return;
                        }
                        ScanTwoPageViewModel.m_iCurrentPageIndexInScanJob = iIndexInScanJob;
                        ScanTwoPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                        this.VM.Index = ScanTwoPageViewModel.m_iCurrentPageIndex;
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                    else if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0 &&
                            WorkSpaceInstance.Instance.CheckIsExistField())
                        {
                            GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.PREVIOUSNEXTDOC;
                            Field field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[GlobalVariablesModel.MFIELD.m_iFieldIndex];
                            int iAppliedPageIndex = field.m_iAppliedPageNo - 1;
                            if (field.m_bSticky || field.m_bAllPagesApplied)
                            {
                                int iIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                                if (iIndexInScanJob < 0)
                                {
                                    return;
                                }
                                this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                                ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iIndexInScanJob;
                                ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                                // Index is set one above the new page index so the shared bound
                                // check and decrement below end on it: new page index 2 gives 3,
                                // which passes Index > 0 and becomes 2 with CurrentNumber 3.
                                this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex + 1;
                            }
                            else
                            {
                                int iIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, iAppliedPageIndex);
                                if (iIndexInScanJob < 0)
                                {
                                    return;
                                }
                                this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                                ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iIndexInScanJob;
                                ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                                this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex + 1;
                            }
                        }
                        else
                        {
                            GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.BROWSETOFULLPAGE;
                            int iIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                            if (iIndexInScanJob < 0)
                            {
                                return;
                            }
                            this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                            ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iIndexInScanJob;
                            ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                            this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex + 1;
                        }

                        // A new page index of -1 gives Index 0 here, which returns before the
                        // jump; the static indices have already been moved by then.
                        if (this.VM.Index <= 0)
                        {
                            return;
                        }
                        this.VM.Index = this.VM.Index - 1;
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                    else if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView"))
                    {
                        ConfigMetaDataSettingView cfgMetaDataSettingView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                        if (cfgMetaDataSettingView != null)
                        {
                            ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)cfgMetaDataSettingView.DataContext;
                            if (vm != null)
                            {
                                // The configuration screen's m_iCurrentPageIndex is handed to the
                                // previous-index lookup and replaced by the display index of its
                                // result.
                                int iIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousIndexInScanJob(vm.m_iCurrentPageIndex);
                                if (iIndexInScanJob < 0)
                                {
                                    return;
                                }
                                vm.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                                // Plus one, then minus one after the check, leaves Index equal to
                                // the new m_iCurrentPageIndex; when that index is -1 the method
                                // returns before reloading the image.
                                this.VM.Index = vm.m_iCurrentPageIndex + 1;
                                if (this.VM.Index <= 0)
                                {
                                    return;
                                }
                                this.VM.Index = this.VM.Index - 1;
                                this.VM.CurrentNumber = this.VM.Index + 1;
                                ConfigScanRectSetting parentVM = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                                if (parentVM != null)
                                {
                                    parentVM.VM.SetMultiImageSource(vm.m_iCurrentPageIndex, vm.m_iCurrentPageIndex);
                                }
                            }
                        }
                    }
                    else if (WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                    {
                        ConfigSeparationSettingView cfgSeparationSettingView = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                        if (cfgSeparationSettingView != null)
                        {
                            ConfigSeparationSettingViewModel vm = (ConfigSeparationSettingViewModel)cfgSeparationSettingView.DataContext;
                            if (vm != null)
                            {
                                int iIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousIndexInScanJob(vm.m_iCurrentPageIndex);
                                if (iIndexInScanJob < 0)
                                {
                                    return;
                                }
                                vm.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iIndexInScanJob);
                                this.VM.Index = vm.m_iCurrentPageIndex + 1;
                                if (this.VM.Index <= 0)
                                {
                                    return;
                                }
                                this.VM.Index = this.VM.Index - 1;
                                this.VM.CurrentNumber = this.VM.Index + 1;
                                ConfigScanRectSetting parentVM = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                                if (parentVM != null)
                                {
                                    parentVM.VM.SetMultiImageSource(vm.m_iCurrentPageIndex, vm.m_iCurrentPageIndex);
                                }
                            }
                        }
                    }

                    this.delayPageChange(this.VM.Index + 1);
                    this.DisplayRect();
                }
            }
            catch (FaultException<PSCProcException> fe)
            {
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE._LOCAL, false);
                LoggerPSC.Default.Error(string.Format("Failed to PreviousImage.ErrorCode:{0}", fe.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to PreviousImage.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        ///  Previous the document image.
        /// </summary>
        public void PreviousDocImage()
        {
            // Moves to the previous document, mirroring NextDocImage: with CanPreviousDoc the
            // target comes from GetPreviousDocIndexInScanJob (the field's applied page or 0 in
            // full-page mode, 0 in two-page mode); without it, full-page mode with a selected
            // field calls GetNextDocIndexInScanJob with third argument true. The final jump and
            // redraw run whenever no early return fires.
            try
            {
                ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                if (this.VM.CanPreviousDoc)
                {
                    this.VM.CurrentNumber = this.VM.Index + 1;
                    if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.PREVIOUSNEXTDOC;
                        int iTargetIndexInScanJob = -1;
                        if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0 &&
                            WorkSpaceInstance.Instance.CheckIsExistField())
                        {
                            int iIndex = 0;
                            Field field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[GlobalVariablesModel.MFIELD.m_iFieldIndex];
                            if (!field.m_bSticky && !field.m_bAllPagesApplied)
                            {
                                iIndex = field.m_iAppliedPageNo - 1;
                            }
                            iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, iIndex);
                        }
                        else
                        {
                            iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, 0);
                        }
                        if (iTargetIndexInScanJob < 0)
                        {
                            return;
                        }
                        this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iTargetIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iTargetIndexInScanJob);
                        this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex;
                        // The bound here is SumNumber - 1, so a target on the last page or an
                        // index of -1 returns before the jump, after the statics have changed;
                        // with SumNumber 10 an index of 9 returns.
                        if (this.VM.Index >= this.VM.SumNumber - 1 || this.VM.Index == -1)
                        {
                            return;
                        }
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                    else if (WList[0].GetType().ToString().Contains("ScanTwoPageViewModel"))
                    {
                        // Two-page mode passes 0 and uses the same SumNumber - 1 bound.
                        int iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousDocIndexInScanJob(ScanTwoPageViewModel.m_iCurrentPageIndexInScanJob, 0);
                        if (iTargetIndexInScanJob < 0)
                        {
                            return;
                        }
                        ScanTwoPageViewModel.m_iCurrentPageIndexInScanJob = iTargetIndexInScanJob;
                        ScanTwoPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iTargetIndexInScanJob);
                        this.VM.Index = ScanTwoPageViewModel.m_iCurrentPageIndex;
                        if (this.VM.Index >= this.VM.SumNumber - 1 || this.VM.Index == -1)
                        {
                            return;
                        }
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                }
                else
                {
                    // With no previous document, only full-page mode with a selected field acts;
                    // otherwise the target stays -1 and the method returns.
                    if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        int iTargetIndexInScanJob = -1;
                        if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0 &&
                            WorkSpaceInstance.Instance.CheckIsExistField())
                        {
                            int iIndex = 0;
                            Field field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[GlobalVariablesModel.MFIELD.m_iFieldIndex];
                            if (!field.m_bSticky && !field.m_bAllPagesApplied)
                            {
                                iIndex = field.m_iAppliedPageNo - 1;
                            }
                            iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetNextDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, iIndex, true);
                        }
                        if (iTargetIndexInScanJob < 0)
                        {
                            return;
                        }
                        this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iTargetIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iTargetIndexInScanJob);
                        this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex;

                        // This branch uses the SumNumber bound, so index 9 of 10 still proceeds.
                        if (this.VM.Index >= this.VM.SumNumber || this.VM.Index == -1)
                        {
                            return;
                        }
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                }
                this.delayPageChange(this.VM.Index + 1);
                this.DisplayRect();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to PreviousDocImage.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// First the document image.
        /// </summary>
        public void FirstDocImage()
        {
            // Jumps to the first document, for full-page mode only, through
            // GetPreviousDocIndexInScanJob with third argument true. It reads FieldSettingsList at
            // m_iFieldIndex without checking it, so it expects a selected field. On other screens,
            // CanPreviousDoc still leads to the debounced jump and redraw of the current page.
            try
            {
                if (this.VM.CanPreviousDoc)
                {
                    ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                    // CurrentNumber is synced to the current page first so it stays right if the
                    // lookup fails.
                    this.VM.CurrentNumber = this.VM.Index + 1;
                    if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.PREVIOUSNEXTDOC;
                        int iIndex = 0;
                        Field field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[GlobalVariablesModel.MFIELD.m_iFieldIndex];
                        if (!field.m_bSticky && !field.m_bAllPagesApplied)
                        {
                            iIndex = field.m_iAppliedPageNo - 1;
                        }
                        int iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetPreviousDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, iIndex, true);
                        if (iTargetIndexInScanJob < 0)
                        {
                            return;
                        }
                        this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iTargetIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iTargetIndexInScanJob);
                        this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex;
                        // Same SumNumber - 1 bound as PreviousDocImage: a target on the last page
                        // returns before the jump.
                        if (this.VM.Index >= this.VM.SumNumber - 1 || this.VM.Index == -1)
                        {
                            return;
                        }
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                    this.delayPageChange(this.VM.Index + 1);
                    this.DisplayRect();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FirstDocImage.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        ///  Last the document image.
        /// </summary>
        public void LastDocImage()
        {
            // Jumps to the last document in full-page mode through GetNextDocIndexInScanJob with
            // third argument true, with the same expectation of a selected field as FirstDocImage.
            // The debounced jump and redraw sit outside the CanNextDoc check, so they also run
            // when CanNextDoc is false, re-showing the current page.
            try
            {
                if (this.VM.CanNextDoc)
                {
                    ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                    this.VM.CurrentNumber = this.VM.Index + 1;
                    if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.PREVIOUSNEXTDOC;
                        int iIndex = 0;
                        Field field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[GlobalVariablesModel.MFIELD.m_iFieldIndex];
                        if (!field.m_bSticky && !field.m_bAllPagesApplied)
                        {
                            iIndex = field.m_iAppliedPageNo - 1;
                        }
                        int iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetNextDocIndexInScanJob(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, iIndex, true);
                        if (iTargetIndexInScanJob < 0)
                        {
                            return;
                        }
                        this.m_iBeforeIndexInScanJob = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndexInScanJob = iTargetIndexInScanJob;
                        ScanFullPageViewModel.m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(iTargetIndexInScanJob);
                        this.VM.Index = ScanFullPageViewModel.m_iCurrentPageIndex;

                        if (this.VM.Index >= this.VM.SumNumber || this.VM.Index == -1)
                        {
                            return;
                        }
                        this.VM.CurrentNumber = this.VM.Index + 1;
                    }
                }
                this.delayPageChange(this.VM.Index + 1);
                this.DisplayRect();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to LastDocImage.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Enter the jump page.
        /// </summary>
        /// <param name="iPageNumber">Page number jump to</param>
        public void EnterJumpPage(int iPageNumber)
        {
            // Performs the actual page switch, normally from the debounce timer. In full-page
            // mode, when no drawing, magnifier or rectangle-zoom tool is active, it picks the
            // image for iPageNumber, animates forward or back, re-syncs the full-page view, clears
            // mark state and refreshes DB fill-in fields when the separator changed; then it
            // refreshes the selected field's data for the new page. Two-page mode animates forward
            // and updates the page border; configuration screens animate and redraw the zone.
            // iBeforePageNumber and the image control's layout are updated at the end.
            try
            {
                ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                {
                    ScanFullPageView scanFullPageView = Utilities.SearchParentItem<ScanFullPageView>(this);
                    if (scanFullPageView != null && scanFullPageView.VM != null)
                    {
                        // IsDrawZoneChecked is a nullable bool, so the switch happens only when it
                        // is exactly false; null blocks it just as true does.
                        if (scanFullPageView.VM.IsDrawZoneChecked != true &&
                            scanFullPageView.VM.IsDrawZoneChecked != null &&
                            !scanFullPageView.VM.IsMagnifierChecked &&
                            !scanFullPageView.VM.IsZoomOnRectangleChecked)
                        {
                            ScanMultiImageControlViewModel imageVM = new ScanMultiImageControlViewModel();
                            // Direction comes from the previous page number: going from 3 to 5
                            // plays NextImage, from 5 to 3 or a repeat of 5 plays PreviousImage.
                            // When the new source has neither URI nor stream, ViewImageInstance's
                            // image is disposed afterwards.
                            if (iPageNumber > this.iBeforePageNumber)
                            {
                                // When the target is the last page, counted by
                                // m_iDisplaySharpTotalCount, GetLastMultiImageControlViewModel
                                // supplies the image instead of
                                // GetNextInputMultiImageControlViewModel.
                                if (iPageNumber == GlobalVariablesModel.m_iDisplaySharpTotalCount)
                                {
                                    imageVM = this.VM.GetLastMultiImageControlViewModel();
                                }
                                else
                                {
                                    imageVM = this.VM.GetNextInputMultiImageControlViewModel(iPageNumber);
                                }
                                multiImageControl.NextImage(imageVM);
                            }
                            else
                            {
                                imageVM = this.VM.GetNextInputMultiImageControlViewModel(iPageNumber);
                                multiImageControl.PreviousImage(imageVM);
                            }

                            if (imageVM.Source1 != null && imageVM.Source1.UriSource == null && imageVM.Source1.StreamSource == null)
                            {
                                ViewImageInstance.DisposeImage();
                            }

                            // Passes PAGE_CHANGE with the new scan-job and display indices;
                            // SetFullPageFieldZoneView uses FIELD_CHANGE for its own calls.
                            scanFullPageView.SetPageIndex(IMAGE_CHANGE_MODE.PAGE_CHANGE, this.VM.IndexInScanJob, this.VM.Index);

                            scanFullPageView.VM.SetMarkState(null);

                            // m_iBeforeIndexInScanJob holds the page shown before the move; when
                            // it and the new page report different SeparatorIndex values, the
                            // right panel's DB fill-in fields are refreshed through
                            // UpdateDBFillinField(true). Both page infos must be present for the
                            // comparison.
                            if (WorkSpaceInstance.Instance.CheckIsExistField() && m_iBeforeIndexInScanJob >= 0)
                            {
                                PageInfo PageInfoBefore = ScanChannel.GetPageInfo(m_iBeforeIndexInScanJob);
                                PageInfo PageInfoAfter = ScanChannel.GetPageInfo(this.VM.IndexInScanJob);
                                if (PageInfoAfter != null &&
                                    PageInfoBefore != null &&
                                    PageInfoAfter.SeparatorIndex != PageInfoBefore.SeparatorIndex)
                                {
                                    ScanFieldViewModel scanField = scanFullPageView.RightPanel.DataContext as ScanFieldViewModel;
                                    scanField.UpdateDBFillinField(true);
                                }
                            }
                        }
                    }

                    // This refresh runs outside the tool-mode checks, so the selected field's data
                    // follows the new page even when the image switch above was skipped; it needs
                    // a valid scan-job index, fields in the job and a non-empty field ID.
                    if (ScanFullPageViewModel.m_iCurrentPageIndexInScanJob >= 0 &&
                        WorkSpaceInstance.Instance.CheckIsExistField() &&
                        !string.IsNullOrEmpty(GlobalVariablesModel.MFIELD.m_strFieldID))
                    {
                        GlobalVariablesModel.MFIELD.m_selectedField = this.ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, GlobalVariablesModel.MFIELD.m_strFieldID);
                    }
                }
                else if (WList[0].GetType().ToString().Contains("ScanTwoPageViewModel"))
                {
                    ScanTwoPageView scanTwoPageView = Utilities.SearchParentItem<ScanTwoPageView>(this);
                    if (scanTwoPageView != null &&
                        scanTwoPageView.VM != null &&
                        !scanTwoPageView.VM.IsMagnifierChecked &&
                        !scanTwoPageView.VM.IsZoomOnRectangleChecked)
                    {
                        ScanMultiImageControlViewModel imageVM = new ScanMultiImageControlViewModel();
                        // Two-page mode uses NextImage for the animation whatever the direction,
                        // and does not look at any draw-zone state.
                        imageVM = this.VM.GetNextInputMultiImageControlViewModel(iPageNumber);
                        multiImageControl.NextImage(imageVM);

                        if (imageVM.Source1 != null && imageVM.Source1.UriSource == null && imageVM.Source1.StreamSource == null)
                        {
                            ViewImageInstance.DisposeImage();
                        }

                        // Marks the new page's border on the two-page screen before syncing its
                        // page index.
                        ScanTwoPageViewModel vm = scanTwoPageView.DataContext as ScanTwoPageViewModel;
                        if (vm != null)
                        {
                            vm.SetPageMarkBorder(this.VM.IndexInScanJob, true);
                        }

                        scanTwoPageView.SetPageIndex(this.VM.IndexInScanJob, this.VM.Index);
                    }
                }
                else if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView") ||
                         WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    ConfigScanRectSetting cfgScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                    if (cfgScanRect != null && cfgScanRect.VM != null)
                    {
                        // Same tool-mode gate as full-page mode, read from the parent
                        // ConfigScanRectSetting.
                        if (cfgScanRect.VM.IsDrawZoneChecked != true &&
                            cfgScanRect.VM.IsDrawZoneChecked != null &&
                            !cfgScanRect.VM.IsMagnifierChecked &&
                            !cfgScanRect.VM.IsZoomOnRectangleChecked)
                        {
                            ScanMultiImageControlViewModel imageVM = new ScanMultiImageControlViewModel();
                            if (iPageNumber > this.iBeforePageNumber)
                            {
                                imageVM = this.VM.GetNextInputMultiImageControlViewModel(iPageNumber);
                                multiImageControl.NextImage(imageVM);
                            }
                            else
                            {
                                imageVM = this.VM.GetNextInputMultiImageControlViewModel(iPageNumber);
                                multiImageControl.PreviousImage(imageVM);
                            }

                            if (imageVM.Source1 != null && imageVM.Source1.UriSource == null && imageVM.Source1.StreamSource == null)
                            {
                                ViewImageInstance.DisposeImage();
                            }

                            // The configuration zone is redrawn for the new page right away; the
                            // setters show a stored zone only on the page image it was drawn on.
                            this.DisplayRect();
                        }
                    }
                }
                // Recorded even when the switch was skipped, so the next direction choice compares
                // against the number asked for here.
                iBeforePageNumber = iPageNumber;
                // Layout_SizeChanged runs on the image control at the end of every jump that did
                // not throw.
                multiImageControl.Layout_SizeChanged();
            }
            catch (FaultException<PSCProcException> fe)
            {
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE._LOCAL, false);
                LoggerPSC.Default.Error(string.Format("Failed to EnterJumpPage.ErrorCode:{0}", fe.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to EnterJumpPage.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Display rectangle.
        /// </summary>
        public void DisplayRect(bool doDrawZone = false)
        {
            // Redraws the zone overlays for the current page. rectField is first reset to zero
            // size and hidden; on the configuration and full-page screens it is collapsed and the
            // screen's setter draws the zone again, while other screens leave it hidden. bLoaded
            // is cleared after the try, so it is cleared even when drawing throws.
            try
            {
                this.rectField.Width = 0;
                this.rectField.Height = 0;
                this.rectField.Visibility = Visibility.Hidden;
                ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView") ||
                    WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel") ||
                    (WList[0].GetType().ToString().Contains("ScanFullPageViewModel")))
                {
                    // Collapsed, unlike Hidden, frees the layout space the rectangle took; the
                    // setters set it back to Visible when there is a zone to show.
                    this.rectField.Visibility = Visibility.Collapsed;
                    if (bLoaded)
                    {
                        this.UpdateLayout();
                        if (this.VM != null)
                        {
                            this.VM.view = this;
                        }
                    }

                    if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView"))
                    {
                        SetConfigMetaDataZoneView();
                    }
                    else if (WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                    {
                        SetConfigSeparationZoneView();
                    }
                    else if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        SetFullPageFieldZoneView(doDrawZone);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DisplayRect.ErrorCode:{0}", ex.Message));
            }
            bLoaded = false;
        }

        /// <summary>
        /// Set  rectangle.
        /// </summary>
        private void SetRectField()
        {
            // Runs on the first mouse move of a configuration drag: it colours rectField, places
            // its top-left at the saved press position with zero size and shows it, then clears
            // eToGetMousePoint so later moves in the same drag leave the origin alone.
            try
            {
                if (eToGetMousePoint != null)
                {
                    rectField.VM.SetFieldRectColor();
                    rectField.Margin = new Thickness(eToGetMousePoint.GetPosition(this).X, eToGetMousePoint.GetPosition(this).Y, 0, 0);
                    rectField.Width = 0;
                    rectField.Height = 0;
                    rectField.Visibility = Visibility.Visible;
                    eToGetMousePoint = null;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetRectField.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Set ConfigMetaData Zone View.
        /// </summary>
        public void SetConfigMetaDataZoneView()
        {
            // Draws the metadata field's stored detect range on the configuration screen. The
            // range, in image pixels, is scaled to the image control's size and divided by the
            // display dpi ratio from GetConfigImageShowDPI; it is drawn only when the shown page
            // is the one the field image was taken from. The corners are stored on VM, rectField
            // is sized and labelled by field type, and with drawing enabled the close button and
            // ICR settings are shown.
            try
            {
                double dConfigImgWidth = 0;
                double dConfigImgHeight = 0;
                // The control's set Width and Height, as sized in DelayLoad, are the display size
                // the range is scaled to.
                dConfigImgWidth = multiImageControl.Width;
                dConfigImgHeight = multiImageControl.Height;

                double rectLeft = 0;
                double rectRight = 0;
                double rectTop = 0;
                double rectBottom = 0;
                double imageShowDpiRatio = GetConfigImageShowDPI();
                ConfigMetaDataSettingView cfgMetaDataSettingView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)cfgMetaDataSettingView.DataContext;

                ConfigScanRectSetting cfgScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                // Both ratios are set to 1 here, so they leave the result unchanged.
                double ActualWidthRatio = 1;
                double ActualHeightRatio = 1;
                // VM.Index is passed as the page index for this lookup; with no page info nothing
                // is drawn.
                PageInfo pageInfo = ScanChannel.GetPageInfo(this.VM.Index);
                if (pageInfo == null)
                {
                    return;
                }
                // The field image records the temp file name of the page it was defined on; any
                // other page returns without drawing, leaving rectField as DisplayRect reset it.
                if (vm.m_Field.FieldImage.m_strPageFileName != Path.GetFileName(pageInfo.TempFilePath))
                {
                    return;
                }
                if (vm.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                {
                    DetectRange BarcodeRange = vm.m_Field.BarcodeSetting.BarcodeSepRange;
                    // Example: control height 1100, image height 2200 pixels, range top 440, dpi
                    // ratio 2: 1100 × (440 / 2200) / 1 / 2 = 110. The division happens in double
                    // because dImageHeight is a double.
                    rectTop = dConfigImgHeight * (BarcodeRange.m_iDetectRangeTop / this.dImageHeight) / ActualHeightRatio / imageShowDpiRatio;
                    rectBottom = dConfigImgHeight * (BarcodeRange.m_iDetectRangeBottom / this.dImageHeight) / ActualHeightRatio / imageShowDpiRatio;
                    if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                    {
                        rectLeft = dConfigImgWidth * (BarcodeRange.m_iDetectRangeLeft / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                        rectRight = dConfigImgWidth * (BarcodeRange.m_iDetectRangeRight / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                    }
                    else
                    {
                        // Mirrored layout: left comes from the width minus the right edge and
                        // right from the width minus the left edge, so with image width 2000, left
                        // 200 and right 600 the drawn edges sit at 0.7 and 0.9 of the control
                        // width before the dpi division.
                        rectLeft = dConfigImgWidth * ((this.dImageWidth - BarcodeRange.m_iDetectRangeRight) / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                        rectRight = dConfigImgWidth * ((this.dImageWidth - BarcodeRange.m_iDetectRangeLeft) / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                    }
                }
                else if (vm.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                {
                    rectTop = dConfigImgHeight * (vm.m_Field.OcrSetting.OcrSepRange.m_iDetectRangeTop / this.dImageHeight) / ActualHeightRatio / imageShowDpiRatio;
                    rectBottom = dConfigImgHeight * (vm.m_Field.OcrSetting.OcrSepRange.m_iDetectRangeBottom / this.dImageHeight) / ActualHeightRatio / imageShowDpiRatio;
                    if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                    {
                        rectLeft = dConfigImgWidth * (vm.m_Field.OcrSetting.OcrSepRange.m_iDetectRangeLeft / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                        rectRight = dConfigImgWidth * (vm.m_Field.OcrSetting.OcrSepRange.m_iDetectRangeRight / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                    }
                    else
                    {
                        rectLeft = dConfigImgWidth * ((this.dImageWidth - (vm.m_Field.OcrSetting.OcrSepRange.m_iDetectRangeRight)) / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                        rectRight = dConfigImgWidth * ((this.dImageWidth - (vm.m_Field.OcrSetting.OcrSepRange.m_iDetectRangeLeft)) / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                    }
                }
                else if (vm.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                {
                    rectTop = dConfigImgHeight * (vm.m_Field.ManualEntryDetectRange.m_iDetectRangeTop / this.dImageHeight) / ActualHeightRatio / imageShowDpiRatio;
                    rectBottom = dConfigImgHeight * (vm.m_Field.ManualEntryDetectRange.m_iDetectRangeBottom / this.dImageHeight) / ActualHeightRatio / imageShowDpiRatio;
                    if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                    {
                        rectLeft = dConfigImgWidth * (vm.m_Field.ManualEntryDetectRange.m_iDetectRangeLeft / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                        rectRight = dConfigImgWidth * (vm.m_Field.ManualEntryDetectRange.m_iDetectRangeRight / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                    }
                    else
                    {
                        rectLeft = dConfigImgWidth * ((this.dImageWidth - (vm.m_Field.ManualEntryDetectRange.m_iDetectRangeRight)) / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                        rectRight = dConfigImgWidth * ((this.dImageWidth - (vm.m_Field.ManualEntryDetectRange.m_iDetectRangeLeft)) / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                    }
                }
                else if (vm.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                {
                    DetectRange BarcodeRange = vm.m_Field.JSONParsingSetting.BarcodeSepRange;
                    rectTop = dConfigImgHeight * (BarcodeRange.m_iDetectRangeTop / this.dImageHeight) / ActualHeightRatio / imageShowDpiRatio;
                    rectBottom = dConfigImgHeight * (BarcodeRange.m_iDetectRangeBottom / this.dImageHeight) / ActualHeightRatio / imageShowDpiRatio;
                    if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                    {
                        rectLeft = dConfigImgWidth * (BarcodeRange.m_iDetectRangeLeft / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                        rectRight = dConfigImgWidth * (BarcodeRange.m_iDetectRangeRight / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                    }
                    else
                    {
                        rectLeft = dConfigImgWidth * ((this.dImageWidth - BarcodeRange.m_iDetectRangeRight) / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                        rectRight = dConfigImgWidth * ((this.dImageWidth - BarcodeRange.m_iDetectRangeLeft) / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                    }
                }
                // All four edges at 0 means no range is set for this field type, including a type
                // none of the branches handles; the rectangle is hidden.
                if (rectLeft == 0 && rectRight == 0 && rectTop == 0 && rectBottom == 0)
                {
                    rectField.Visibility = Visibility.Hidden;
                    return;
                }
                this.VM.KeyWordStartPoint = new Point(rectLeft, rectTop);
                this.VM.KeyWordEndPoint = new Point(rectRight, rectBottom);
                this.VM.TmpWidth = dConfigImgWidth;
                this.VM.TmpHeight = dConfigImgHeight;
                rectField.Margin = new Thickness(rectLeft, rectTop, 0, 0);
                // Math.Abs keeps width and height non-negative if a range's edges were stored in
                // reverse order.
                rectField.Width = Math.Abs(rectRight - rectLeft);
                rectField.Height = Math.Abs(rectBottom - rectTop);

                if (vm != null)
                {
                    // The label differs per type: MANUAL_ENTRY uses the enum name, JSONPARSING a
                    // spaced label, and any type not matched earlier falls to "OCR".
                    if (vm.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                    {
                        rectField.SelectedFieldType = DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY.ToString();
                    }
                    else if (vm.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                    {
                        rectField.SelectedFieldType = "BARCODE";
                    }
                    else if (vm.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                    {
                        rectField.SelectedFieldType = "JSON Parsing";
                    }
                    else
                    {
                        rectField.SelectedFieldType = "OCR";
                    }
                }

                rectField.VM.SetFieldRectColor();
                rectField.Visibility = Visibility.Visible;
                if (cfgScanRect != null && cfgScanRect.VM != null)
                {
                    // With drawing enabled the rectangle shows its close button and the ICR
                    // settings panel is created for the configuration control; otherwise the close
                    // button is hidden.
                    if (cfgScanRect.VM.IsDrawZoneChecked == true)
                    {
                        (rectField.DataContext as ExRectangleViewModel).CloseExRectVisibility = true;
                        cfgScanRect.bIsICRSettingVisible = true;
                        WorkSpaceInstance.Instance.CreateICRSetting(cfgScanRect);
                    }
                    else
                    {
                        (rectField.DataContext as ExRectangleViewModel).CloseExRectVisibility = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetConfigMetaDataZoneView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Set ConfigSeparation Zone View.
        /// </summary>
        public void SetConfigSeparationZoneView()
        {
            // Draws the separator detect range on the separation screen. The range comes from the
            // doc or batch separator according to m_SepraratorType and from its OCR or barcode
            // settings according to m_ZoneType, and is shown only when the current page is the one
            // that separator's image was taken from. DetectRangeHelper decides whether a range
            // with area is set; the scaling and mirroring match SetConfigMetaDataZoneView.
            try
            {
                double dConfigImgWidth = 0;
                double dConfigImgHeight = 0;
                dConfigImgWidth = multiImageControl.Width;
                dConfigImgHeight = multiImageControl.Height;

                ConfigSeparationSettingView cfgSeparationSettingView = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);

                ConfigScanRectSetting cfgScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                double ActualWidthRatio = 1;
                double ActualHeightRatio = 1;
                double rectLeft = 0;
                double rectRight = 0;
                double rectTop = 0;
                double rectBottom = 0;
                double imageShowDpiRatio = GetConfigImageShowDPI();
                bool isOCR = false;
                // sepRange stays this new empty DetectRange when no separator or zone type branch
                // matches; IsDetectRangeSetArea then decides whether anything is drawn.
                DetectRange sepRange = new DetectRange();
                if (cfgScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                {
                    PageInfo pageInfo = ScanChannel.GetPageInfo(this.VM.Index);
                    if (pageInfo == null)
                    {
                        return;
                    }
                    if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                    {
                        // Barcode and OCR separators each record their own source page
                        // (SeparationImage versus SeparationOcrImage), so the page check follows
                        // the zone type.
                        if (cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage.m_strPageFileName != Path.GetFileName(pageInfo.TempFilePath))
                        {
                            return;
                        }
                        isOCR = true;
                        sepRange = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.OcrSepRange;
                       
                    }
                    else if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                    {
                        if (cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage.m_strPageFileName != Path.GetFileName(pageInfo.TempFilePath))
                        {
                            return;
                        }
                        isOCR = false;
                        sepRange = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.BarcodeSepRange;
                    }
                }
                else if (cfgScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR)
                {

                    PageInfo pageInfo = ScanChannel.GetPageInfo(this.VM.Index);
                    if (pageInfo == null)
                    {
                        return;
                    }
                    if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                    {
                        if (cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage.m_strPageFileName != Path.GetFileName(pageInfo.TempFilePath))
                        {
                            return;
                        }
                        isOCR = true;
                        sepRange = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.OcrSepRange;

                    }
                    else if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                    {
                        if (cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage.m_strPageFileName != Path.GetFileName(pageInfo.TempFilePath))
                        {
                            return;
                        }
                        isOCR = false;
                        sepRange = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.BarcodeSepRange;
                    }
                }
                // Returns before any scaling when the helper reports no area, leaving rectField as
                // DisplayRect left it.
                if (!DetectRangeHelper.IsDetectRangeSetArea(sepRange))
                {
                    return;
                }

                rectTop = dConfigImgHeight * (sepRange.m_iDetectRangeTop / this.dImageHeight) / ActualHeightRatio / imageShowDpiRatio;
                rectBottom = dConfigImgHeight * (sepRange.m_iDetectRangeBottom / this.dImageHeight) / ActualHeightRatio / imageShowDpiRatio;
                if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                {
                    rectLeft = dConfigImgWidth * (sepRange.m_iDetectRangeLeft / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                    rectRight = dConfigImgWidth * (sepRange.m_iDetectRangeRight / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                }
                else
                {
                    rectLeft = dConfigImgWidth * ((this.dImageWidth - (sepRange.m_iDetectRangeRight)) / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                    rectRight = dConfigImgWidth * ((this.dImageWidth - (sepRange.m_iDetectRangeLeft)) / this.dImageWidth) / ActualWidthRatio / imageShowDpiRatio;
                }
                if (rectLeft == 0 && rectRight == 0 && rectTop == 0 && rectBottom == 0)
                {
                    rectField.Visibility = Visibility.Hidden;
                    return;
                }

                this.VM.KeyWordStartPoint = new Point(rectLeft, rectTop);
                this.VM.KeyWordEndPoint = new Point(rectRight, rectBottom);
                this.VM.TmpWidth = dConfigImgWidth;
                this.VM.TmpHeight = dConfigImgHeight;
                rectField.Margin = new Thickness(rectLeft, rectTop, 0, 0);
                rectField.Width = Math.Abs(rectRight - rectLeft);
                rectField.Height = Math.Abs(rectBottom - rectTop);
                // The label follows the zone type: OCR zones read "OCR", all others "BARCODE".
                if (isOCR)
                {
                    rectField.SelectedFieldType = "OCR";
                }
                else
                {
                    rectField.SelectedFieldType = "BARCODE";
                }
                rectField.VM.SetFieldRectColor();
                rectField.Visibility = Visibility.Visible;
                if (cfgScanRect != null && cfgScanRect.VM != null)
                {
                    if (cfgScanRect.VM.IsDrawZoneChecked == true)
                    {
                        (rectField.DataContext as ExRectangleViewModel).CloseExRectVisibility = true;
                        cfgScanRect.bIsICRSettingVisible = true;
                        WorkSpaceInstance.Instance.CreateICRSetting(cfgScanRect);
                    }
                    else
                    {
                        (rectField.DataContext as ExRectangleViewModel).CloseExRectVisibility = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetConfigSeparationZoneView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Set Full Page Field Zone View.
        /// </summary>
        public void SetFullPageFieldZoneView(bool doDrawZone = false)
        {
            // Redraws or re-targets the full-page field zones, only inside a ScanFullPageView with
            // fields in the job. The one-shot m_iToMultiImage mode set by navigation is consumed
            // first: BROWSETOFULLPAGE clears the selected field and re-syncs the view,
            // PREVIOUSNEXTDOC only re-syncs it, both resetting the mode to DEFAULT. In DEFAULT
            // mode the zones of m_selectedField are drawn; when there are none and a field is
            // selected, the method looks for the page where that field applies and moves the view
            // there.
            try
            {
                ScanFullPageView currentView = Utilities.SearchParentItem<ScanFullPageView>(this);
                if (currentView != null && WorkSpaceInstance.Instance.CheckIsExistField())
                {
                    ScanFieldViewModel vmField = currentView.RightPanel.DataContext as ScanFieldViewModel;
                    Field[] field = null;
                    if (GlobalVariablesModel.MFIELD.m_iToMultiImage == FIELD_MODE.BROWSETOFULLPAGE)
                    {
                        // Clearing the ID and setting the index to -1 deselects the field, so
                        // later paging and typed jumps take their no-field paths.
                        GlobalVariablesModel.MFIELD.m_strFieldID = string.Empty;
                        GlobalVariablesModel.MFIELD.m_iFieldIndex = -1;
                        GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.DEFAULT;
                        currentView.SetPageIndex(IMAGE_CHANGE_MODE.FIELD_CHANGE, ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, ScanFullPageViewModel.m_iCurrentPageIndex);
                    }
                    else if (GlobalVariablesModel.MFIELD.m_iToMultiImage == FIELD_MODE.PREVIOUSNEXTDOC)
                    {
                        GlobalVariablesModel.MFIELD.m_iToMultiImage = FIELD_MODE.DEFAULT;
                        currentView.SetPageIndex(IMAGE_CHANGE_MODE.FIELD_CHANGE, ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, ScanFullPageViewModel.m_iCurrentPageIndex);
                    }
                    else
                    {
                        // m_selectedField holds whatever the last GetField call stored, either all
                        // fields of the page or the selected one; the old zone view models are
                        // cleared and every overlay collapsed before drawing them again.
                        field = GlobalVariablesModel.MFIELD.m_selectedField;

                        ScanMultiImageViewModel vm = this.DataContext as ScanMultiImageViewModel;
                        if (vm != null && vm.itemViewModelRect != null)
                        {
                            vm.itemViewModelRect.Clear();
                        }
                        if (listExRectangle != null && listExRectangle.Count > 0)
                        {
                            for (int i = 0; i < listExRectangle.Count; i++)
                            {
                                listExRectangle[i].Visibility = Visibility.Collapsed;
                            }
                        }

                        if (field != null && field.Count() > 0)
                        {
                            SetFieldZoneView(field, doDrawZone);
                            if (vmField != null)
                            {
                                vmField.SetStickyFieldEnabled();
                            }
                        }
                        else
                        {
                            // No fields to draw but a field selected: the current document's page
                            // for that field is looked up from its m_iAppliedPageNo, the fields on
                            // that page are fetched, and only if the selected field ID is among
                            // them does the view switch there with FIELD_CHANGE and reselect the
                            // field in the right panel.
                            bool IsExist = false;
                            Field[] CurrentField = null;
                            int iTargetIndexInScanJob = 0;
                            if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0)
                            {
                                int iTargetAppliedPageIndex = GlobalVariablesModel.documentTypeBean.FieldSettingsList[GlobalVariablesModel.MFIELD.m_iFieldIndex].m_iAppliedPageNo;
                                // The 1-based page number is passed unchanged, while the
                                // navigation methods subtract one before their lookups.
                                iTargetIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentDocIndexInScanJob(iTargetAppliedPageIndex);

                                if (iTargetIndexInScanJob >= 0)
                                {
                                    CurrentField = ScanChannel.GetField(iTargetIndexInScanJob, string.Empty);

                                    if (CurrentField != null && CurrentField.Count() > 0)
                                    {
                                        foreach (Field fieldtemp in CurrentField)
                                        {
                                            if (fieldtemp.m_strFieldID == GlobalVariablesModel.MFIELD.m_strFieldID)
                                            {
                                                IsExist = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (IsExist)
                                {
                                     currentView.SetPageIndex(IMAGE_CHANGE_MODE.FIELD_CHANGE, iTargetIndexInScanJob, WorkSpaceInstance.Instance.GetCurrentIndex(iTargetIndexInScanJob));
                                     if (vmField != null)
                                     {
                                         vmField.SelectedIndex = GlobalVariablesModel.MFIELD.m_iFieldIndex;
                                     }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFullPageFieldZoneView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Set Field Zone View.
        /// </summary>
        /// <param name="field">Field.</param>
        public void SetFieldZoneView(Field[] field, bool doDrawZone = false)
        {
            // Builds a zone view model per field with SetFieldToExVM, adds each to
            // VM.itemViewModelRect in order, and copies its geometry onto the overlay at the same
            // position when one exists. The close button appears only on the selected field's
            // overlay, and only when drawing is on and the zone has area; that case also shows the
            // ICR settings when the full-page view has them visible. The selected field is also
            // passed to the right panel's SetClipGridView.
            try
            {
                ScanFullPageView currentView = Utilities.SearchParentItem<ScanFullPageView>(this);
                if (field != null && field.Count() > 0)
                {
                    for (int i = 0; i < field.Count(); i++)
                    {
                        ExRectangleViewModel vm = this.SetFieldToExVM(field[i], doDrawZone);
                        ScanMultiImageViewModel myVm = this.DataContext as ScanMultiImageViewModel;
                        if (myVm != null && myVm.itemViewModelRect != null)
                        {
                            myVm.itemViewModelRect.Add(vm);
                        }
                        // There are as many overlays as ViewBase_Loaded added; the i < Count test
                        // gives fields past that number a view model but nothing on screen.
                        if (listExRectangle != null && listExRectangle.Count > 0 && i < listExRectangle.Count)
                        {
                            listExRectangle[i].SelectedFieldType = vm.SelectedFieldType;
                            listExRectangle[i].VM.SetFieldRectColor();
                            listExRectangle[i].Margin = vm.MarginExRect;
                            listExRectangle[i].Width = vm.Width;
                            listExRectangle[i].Height = vm.Height;
                            listExRectangle[i].Visibility = Visibility.Visible;
                            // Matching FieldID against the global selected ID decides which single
                            // overlay can offer the close button.
                            if (vm.FieldID == GlobalVariablesModel.MFIELD.m_strFieldID)
                            {
                                // vm.Width * vm.Height is 0 for a zone not placed (a sticky field
                                // off its first page, a barcode without a selected area), so such
                                // a field shows no close button even while drawing.
                                if (currentView.VM.IsDrawZoneChecked == true && vm.Width * vm.Height != 0)
                                {
                                    (listExRectangle[i].DataContext as ExRectangleViewModel).CloseExRectVisibility = true;
                                    if (currentView.bIsICRSettingVisible)
                                    {
                                        WorkSpaceInstance.Instance.CreateICRSetting(currentView);
                                    }
                                }
                                else
                                {
                                    (listExRectangle[i].DataContext as ExRectangleViewModel).CloseExRectVisibility = false;
                                }
                            }
                            else
                            {
                                (listExRectangle[i].DataContext as ExRectangleViewModel).CloseExRectVisibility = false;
                            }
                        }

                        // The index passed to SetClipGridView is the global selected index when
                        // there is one, otherwise the field's position in the array.
                        int index = -1;
                        if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0)
                        {
                            index = GlobalVariablesModel.MFIELD.m_iFieldIndex;
                        }
                        else
                        {
                            index = i;
                        }
                        ScanFieldViewModel vmField = currentView.RightPanel.DataContext as ScanFieldViewModel;
                        if (vm.FieldID == GlobalVariablesModel.MFIELD.m_strFieldID &&
                            !string.IsNullOrEmpty(GlobalVariablesModel.MFIELD.m_strFieldID) &&
                            vmField != null)
                        {
                            vmField.SetClipGridView(index, field[i], doDrawZone);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFieldZoneView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Set Field to ExRectangleViewModel.
        /// </summary>
        /// <param name="field">Field.</param>
        public ExRectangleViewModel SetFieldToExVM(Field field, bool doDrawZone = false)
        {
            // Converts one field's stored detect range into a placement over the full-page image.
            // The dpi ratio is the field image dpi (or the page's horizontal resolution when that
            // is 0) over the current image dpi times the view zoom; each edge is the image's
            // layout size times the edge's fraction of the pixel size, divided by that ratio.
            // Unplaced zones keep all edges at 0; on an exception the view model is returned as
            // far as it was filled.
            ExRectangleViewModel vm = new ExRectangleViewModel();
            try
            {
                double rectLeft = 0;
                double rectRight = 0;
                double rectTop = 0;
                double rectBottom = 0;
                double currentZoomScale = 1;
                ScanFullPageView currentView = Utilities.SearchParentItem<ScanFullPageView>(this);

                if (currentView != null)
                {
                    if (currentView.VM != null)
                    {
                        // The view's zoom scale counts only when positive; 0 or a negative value
                        // means a scale of 1.
                        if (currentView.VM.zoomScale > 0)
                        {
                            currentZoomScale = currentView.VM.zoomScale;
                        }
                    }
                }

                PageInfo pageinfoTemp = null;
                double imageShowDpi = field.FieldImage.m_iPageDpi;
                if (imageShowDpi == 0)
                {
                    pageinfoTemp = ScanChannel.GetPageInfo(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                    if (pageinfoTemp != null)
                    {
                        imageShowDpi = pageinfoTemp.ResolutionX;
                    }
                }
                // Example: field image at 300 dpi, current image dpi 200, zoom 1.5 gives 300 / 300
                // = 1; at zoom 1 it gives 1.5, which shrinks the drawn zone by that factor.
                double imageShowDpiRatio = imageShowDpi / (GlobalVariablesModel.MFIELD.m_dCurrentImageDpi * currentZoomScale);
                // A zero or negative ratio, such as when neither the field image nor the page
                // reports a dpi, falls back to 1.
                imageShowDpiRatio = imageShowDpiRatio > 0 ? imageShowDpiRatio : 1;

                TransformedBitmap img = ViewImageInstance.getImage();
                if (img != null)
                {
                    // Non-sticky fields are placed; sticky fields only on the document's first
                    // page and only when updated or when doDrawZone asks for drawing. Elsewhere a
                    // sticky field keeps a zero-size zone.
                    if (!field.m_bSticky ||
                        (field.m_bSticky && ScanFullPageViewModel.IsFirstPageInDocument && (field.m_bUpdated || doDrawZone)))
                    {
                        if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                        {
                            // Example: image layout height 1056, pixel height 2200, range top 440,
                            // ratio 1: 1056 × (440 / 2200) = 211.2 units from the top.
                            rectTop = img.Height * ((double)field.OcrSetting.OcrSepRange.m_iDetectRangeTop / (double)img.PixelHeight) / imageShowDpiRatio;
                            rectBottom = img.Height * ((double)field.OcrSetting.OcrSepRange.m_iDetectRangeBottom / (double)img.PixelHeight) / imageShowDpiRatio;
                            if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                            {
                                rectLeft = img.Width * ((double)field.OcrSetting.OcrSepRange.m_iDetectRangeLeft / (double)img.PixelWidth) / imageShowDpiRatio;
                                rectRight = img.Width * ((double)field.OcrSetting.OcrSepRange.m_iDetectRangeRight / (double)img.PixelWidth) / imageShowDpiRatio;
                            }
                            else
                            {
                                rectLeft = img.Width * ((double)(img.PixelWidth - (int)field.OcrSetting.OcrSepRange.m_iDetectRangeRight) / (double)img.PixelWidth) / imageShowDpiRatio;
                                rectRight = img.Width * ((double)(img.PixelWidth - (int)field.OcrSetting.OcrSepRange.m_iDetectRangeLeft) / (double)img.PixelWidth) / imageShowDpiRatio;
                            }
                            // Only OCR zones set CloseExRectVisibility on the returned view model.
                            vm.CloseExRectVisibility = true;
                        }
                        else if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                        {
                            // Barcode and JSON parsing zones are placed only when their settings
                            // mark an area as selected; otherwise they keep zero size.
                            if (field.BarcodeSetting.m_bAreaSelected)
                            {
                                DetectRange BarcodeRange = field.BarcodeSetting.BarcodeSepRange;
                                rectTop = img.Height * ((double)BarcodeRange.m_iDetectRangeTop / (double)img.PixelHeight) / imageShowDpiRatio;
                                rectBottom = img.Height * ((double)BarcodeRange.m_iDetectRangeBottom / (double)img.PixelHeight) / imageShowDpiRatio;
                                if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                                {
                                    rectLeft = img.Width * ((double)BarcodeRange.m_iDetectRangeLeft / (double)img.PixelWidth) / imageShowDpiRatio;
                                    rectRight = img.Width * ((double)BarcodeRange.m_iDetectRangeRight / (double)img.PixelWidth) / imageShowDpiRatio;
                                }
                                else
                                {
                                    rectLeft = img.Width * ((double)(img.PixelWidth - (int)BarcodeRange.m_iDetectRangeRight) / (double)img.PixelWidth) / imageShowDpiRatio;
                                    rectRight = img.Width * ((double)(img.PixelWidth - (int)BarcodeRange.m_iDetectRangeLeft) / (double)img.PixelWidth) / imageShowDpiRatio;
                                }
                            }
                        }
                        else if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                        {
                            rectTop = img.Height * ((double)field.ManualEntryDetectRange.m_iDetectRangeTop / (double)img.PixelHeight) / imageShowDpiRatio;
                            rectBottom = img.Height * ((double)field.ManualEntryDetectRange.m_iDetectRangeBottom / (double)img.PixelHeight) / imageShowDpiRatio;
                            if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                            {
                                rectLeft = img.Width * ((double)field.ManualEntryDetectRange.m_iDetectRangeLeft / (double)img.PixelWidth) / imageShowDpiRatio;
                                rectRight = img.Width * ((double)field.ManualEntryDetectRange.m_iDetectRangeRight / (double)img.PixelWidth) / imageShowDpiRatio;
                            }
                            else
                            {
                                rectLeft = img.Width * ((double)(img.PixelWidth - (int)field.ManualEntryDetectRange.m_iDetectRangeRight) / (double)img.PixelWidth) / imageShowDpiRatio;
                                rectRight = img.Width * ((double)(img.PixelWidth - (int)field.ManualEntryDetectRange.m_iDetectRangeLeft) / (double)img.PixelWidth) / imageShowDpiRatio;
                            }
                        }
                        else if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                        {
                            if (field.JSONParsingSetting.m_bAreaSelected)
                            {
                                DetectRange BarcodeRange = field.JSONParsingSetting.BarcodeSepRange;
                                rectTop = img.Height * ((double)BarcodeRange.m_iDetectRangeTop / (double)img.PixelHeight) / imageShowDpiRatio;
                                rectBottom = img.Height * ((double)BarcodeRange.m_iDetectRangeBottom / (double)img.PixelHeight) / imageShowDpiRatio;
                                if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                                {
                                    rectLeft = img.Width * ((double)BarcodeRange.m_iDetectRangeLeft / (double)img.PixelWidth) / imageShowDpiRatio;
                                    rectRight = img.Width * ((double)BarcodeRange.m_iDetectRangeRight / (double)img.PixelWidth) / imageShowDpiRatio;
                                }
                                else
                                {
                                    rectLeft = img.Width * ((double)(img.PixelWidth - (int)BarcodeRange.m_iDetectRangeRight) / (double)img.PixelWidth) / imageShowDpiRatio;
                                    rectRight = img.Width * ((double)(img.PixelWidth - (int)BarcodeRange.m_iDetectRangeLeft) / (double)img.PixelWidth) / imageShowDpiRatio;
                                }
                            }
                        }
                    }
                }

                // Type name and field ID travel with the zone so the mouse handlers can match it
                // to its field and choose the commit rules by type.
                vm.SelectedFieldType = field.m_FieldType.ToString();
                vm.left = rectLeft;
                vm.top = rectTop;
                // Width and height are the edge differences; with all edges 0 the zone has zero
                // area, which the drag code uses to skip it or switch to drawing a new one.
                vm.Width = rectRight - rectLeft;
                vm.Height = rectBottom - rectTop;

                vm.FieldID = field.m_strFieldID;
                vm.MarginExRect = new Thickness(rectLeft, rectTop, 0, 0);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFieldToExVM.ErrorCode:{0}", ex.Message));
            }
            return vm;
        }

        /// <summary>
        /// Mouse down start event.
        /// </summary>
        private void ContentPanel_Started(object sender, MouseButtonEventArgs e)
        {
            // Starts a drag on mouse down. Browse and two-page screens ignore it. Configuration
            // screens start only when the field or separator type supports a zone and rectField is
            // still empty, saving the press for SetRectField; the full-page screen records every
            // press. Either way the press point becomes the drag anchor, the control's actual size
            // is stored on VM and mouseDownFlag is raised.
            try
            {
                ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                if (WList[0].GetType().ToString().Contains("ScanBrowseViewModel") ||
                    WList[0].GetType().ToString().Contains("ScanTwoPageViewModel"))
                {
                    return;
                }
                if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel") ||
                    WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                    {
                        ConfigMetaDataSettingView configMetaDataSettingView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                        ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)configMetaDataSettingView.DataContext;
                        DocumentTypeBean.FIELD_TYPE fieldType = vm.m_Field.m_FieldType;
                        // Only barcode, JSON parsing, OCR and manual entry fields can have a zone
                        // drawn; for any other field type the press is ignored.
                        if (fieldType != DocumentTypeBean.FIELD_TYPE.BARCODE &&
                            fieldType != DocumentTypeBean.FIELD_TYPE.JSONPARSING &&
                            fieldType != DocumentTypeBean.FIELD_TYPE.OCR &&
                            fieldType != DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                        {
                            return;
                        }
                        if (fieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                        {
                            rectField.SelectedFieldType = "OCR";
                        }
                        else if (fieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                        {
                            rectField.SelectedFieldType = "BARCODE";
                        }
                        else if (fieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                        {
                            rectField.SelectedFieldType = "JSON Parsing";
                        }
                        else
                        {
                            rectField.SelectedFieldType = DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY.ToString();
                        }

                        ConfigScanRectSetting cfgScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                        // Only one metadata zone at a time: a rectangle whose width and height are
                        // both non-zero blocks a new drag.
                        if (rectField.Width != 0 && rectField.Height != 0)
                        {
                            return;
                        }
                        // No scanned pages means nothing to draw on, so the press is ignored.
                        if (cfgScanRect.VM.ScanChannel.GetPageCount() <= 0)
                        {
                            return;
                        }
                    }
                    else if (WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                    {
                        ConfigSeparationSettingView cfgSeparationSettingView = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                        ConfigScanRectSetting cfgScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                        if (cfgSeparationSettingView != null && cfgScanRect != null)
                        {
                            // The label follows the zone type; a separator or zone type outside
                            // the handled ones leaves the previous label.
                            if (cfgScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                            {
                                if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                                {
                                    rectField.SelectedFieldType = "OCR";
                                }
                                else if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                                {
                                    rectField.SelectedFieldType = "BARCODE";
                                }
                            }
                            else if (cfgScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR)
                            {
                                if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                                {
                                    rectField.SelectedFieldType = "OCR";
                                }
                                else if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                                {
                                    rectField.SelectedFieldType = "BARCODE";
                                }
                            }
                        }

                        if (rectField.Width != 0 && rectField.Height != 0)
                        {
                            return;
                        }
                    }

                    // Consumed by SetRectField on the first mouse move.
                    eToGetMousePoint = e;
                    startPoint.X = e.GetPosition(this).X;
                    startPoint.Y = e.GetPosition(this).Y;
                    // The cursor is set to Cross and straight back to Arrow, so the visible cursor
                    // after the press is Arrow.
                    this.Cursor = Cursors.Cross;
                    this.VM.TmpWidth = this.ActualWidth;
                    this.VM.TmpHeight = this.ActualHeight;
                    this.Cursor = Cursors.Arrow;

                    this.mouseDownFlag = true;
                    this.previousPoint.X = e.GetPosition(this).X;
                    this.previousPoint.Y = e.GetPosition(this).Y;
                }
                else if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                {
                    // The full-page screen records the press without checks; ContentPanel_Delta
                    // decides from the draw-zone state whether the drag does anything.
                    startPoint.X = e.GetPosition(this).X;
                    startPoint.Y = e.GetPosition(this).Y;
                    this.VM.TmpWidth = this.ActualWidth;
                    this.VM.TmpHeight = this.ActualHeight;
                    this.Cursor = Cursors.Arrow;

                    this.mouseDownFlag = true;
                    this.previousPoint.X = e.GetPosition(this).X;
                    this.previousPoint.Y = e.GetPosition(this).Y;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ContentPanel_Started.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Mouse down delta event.
        /// </summary>
        private void ContentPanel_Delta(object sender, MouseEventArgs e)
        {
            // Tracks the drag on mouse move. Configuration screens stop the drag if drawing is off
            // and otherwise resize rectField between the anchor and the cursor, clamped to the
            // image's edges from GetRectPoint. The full-page screen, when drawing is on, moves the
            // selected zone if the press began inside it, draws it anew when it has no usable
            // range, or moves every drawn zone together when no field is selected.
            try
            {
                ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();

                if (!mouseDownFlag)
                {
                    return;
                }
                if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView") ||
                    WList[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                {
                    ConfigScanRectSetting cfgScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                    // Turning drawing off mid-drag ends the drag here rather than on release.
                    if (cfgScanRect == null || cfgScanRect.VM == null || cfgScanRect.VM.IsDrawZoneChecked == false)
                    {
                        mouseDownFlag = false;
                        return;
                    }
                    SetRectField();
                }

                UIElement element = (UIElement)sender;
                // Capturing the mouse keeps move and up events going to the sender when the cursor
                // leaves it during the drag; SelectArea_END releases the capture.
                element.CaptureMouse();

                // Positions beyond the control's set Height and Width, or negative, are ignored
                // for this move, so the rectangle keeps its last size.
                if (this.Height < e.GetPosition(this).Y || this.Width < e.GetPosition(this).X || e.GetPosition(this).Y < 0 || e.GetPosition(this).X < 0)
                {
                    return;
                }

                Point tmPoint;
                double left;
                double top;
                // Four cases by where the cursor lies relative to the anchor: up-left, down-left,
                // up-right, down-right. In each, the cursor is clamped to the matching corner of
                // the displayed image from GetRectPoint; left and top are the clamped cursor
                // coordinates, not necessarily the rectangle's top-left.
                if (e.GetPosition(this).X < previousPoint.X && e.GetPosition(this).Y < previousPoint.Y)
                {
                    tmPoint = GetRectPoint(1);
                    // Taking the larger of cursor and corner keeps the edge inside the image's
                    // left and top boundary: anchor (200, 150), cursor (80, 60) and corner (100,
                    // 0) give left 100, top 60, so the rectangle sits at (100, 60) with size 100
                    // by 90.
                    left = e.GetPosition(this).X <= tmPoint.X ? tmPoint.X : e.GetPosition(this).X;
                    top = e.GetPosition(this).Y <= tmPoint.Y ? tmPoint.Y : e.GetPosition(this).Y;
                    if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView") ||
                        WList[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                    {
                        rectField.Margin = new Thickness(left, top, 0, 0);
                        rectField.Width = Math.Abs(previousPoint.X - left);
                        rectField.Height = Math.Abs(previousPoint.Y - top);
                    }
                }
                else if (e.GetPosition(this).X < previousPoint.X)
                {
                    tmPoint = GetRectPoint(2);
                    left = e.GetPosition(this).X <= tmPoint.X ? tmPoint.X : e.GetPosition(this).X;
                    // Down-left: top is the smaller of cursor and bottom edge, and the rectangle
                    // keeps its top at the anchor's Y while its height reaches down to the clamped
                    // cursor.
                    top = e.GetPosition(this).Y >= tmPoint.Y ? tmPoint.Y : e.GetPosition(this).Y;
                    if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView") ||
                        WList[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                    {
                        rectField.Margin = new Thickness(left, previousPoint.Y, 0, 0);
                        rectField.Width = Math.Abs(previousPoint.X - left);
                        rectField.Height = Math.Abs(previousPoint.Y - top);
                    }
                }
                else if (e.GetPosition(this).Y < previousPoint.Y)
                {
                    tmPoint = GetRectPoint(3);
                    // Up-right: left is the smaller of cursor and the image's right edge, and the
                    // rectangle's left stays at the anchor's X.
                    left = e.GetPosition(this).X >= tmPoint.X ? tmPoint.X : e.GetPosition(this).X;
                    top = e.GetPosition(this).Y <= tmPoint.Y ? tmPoint.Y : e.GetPosition(this).Y;
                    if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView") ||
                        WList[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                    {
                        rectField.Margin = new Thickness(previousPoint.X, top, 0, 0);
                        rectField.Width = Math.Abs(previousPoint.X - left);
                        rectField.Height = Math.Abs(previousPoint.Y - top);
                    }
                }
                else
                {
                    // Down-right: the margin set by SetRectField at the press point stays, and
                    // only width and height follow the clamped cursor.
                    tmPoint = GetRectPoint(4);
                    left = e.GetPosition(this).X >= tmPoint.X ? tmPoint.X : e.GetPosition(this).X;
                    top = e.GetPosition(this).Y >= tmPoint.Y ? tmPoint.Y : e.GetPosition(this).Y;
                    if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView") ||
                        WList[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                    {
                        rectField.Width = Math.Abs(previousPoint.X - left);
                        rectField.Height = Math.Abs(previousPoint.Y - top);
                    }
                }

                if (WList[0].GetType().ToString().Contains("ScanFullPageView"))
                {
                    ScanFullPageView scanFullPageView = Utilities.SearchParentItem<ScanFullPageView>(this);
                    // The full-page screen acts only when its draw-zone toggle is not false; a
                    // null state counts as on here, while EnterJumpPage treats null as blocking.
                    if (scanFullPageView == null ||
                        scanFullPageView.VM == null ||
                        scanFullPageView.VM.IsDrawZoneChecked == false)
                    {
                        return;
                    }
                    if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0)
                    {
                        ScanFieldViewModel vmField = scanFullPageView.RightPanel.DataContext as ScanFieldViewModel;
                        if (vmField != null)
                        {
                            ScanFieldItemViewModel vmItem = vmField.itemViewModel[GlobalVariablesModel.MFIELD.m_iFieldIndex];
                            // A selected field whose range is all zero or has zero width or height
                            // has no zone to move, so m_bDeleteRect switches this drag to drawing
                            // a new rectangle for it.
                            if (vmItem.FieldRangeLeft + vmItem.FieldRangeTop + vmItem.FieldRangeRight + vmItem.FieldRangeBottom == 0 ||
                                vmItem.FieldRangeLeft == vmItem.FieldRangeRight ||
                                vmItem.FieldRangeTop == vmItem.FieldRangeBottom)
                            {
                                if (!GlobalVariablesModel.MFIELD.m_bDeleteRect)
                                {
                                    GlobalVariablesModel.MFIELD.m_bDeleteRect = true;
                                }
                            }
                        }
                    }

                    // With a field selected, only that field's zone reacts to the drag.
                    if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0 &&
                        (this.DataContext as ScanMultiImageViewModel).itemViewModelRect != null &&
                        (this.DataContext as ScanMultiImageViewModel).itemViewModelRect.Count > 0)
                    {
                        for (int i = 0; i < (this.DataContext as ScanMultiImageViewModel).itemViewModelRect.Count; i++)
                        {
                            ExRectangleViewModel exVM = (this.DataContext as ScanMultiImageViewModel).itemViewModelRect[i];
                            if (exVM.FieldID == GlobalVariablesModel.MFIELD.m_strFieldID)
                            {
                                if (!GlobalVariablesModel.MFIELD.m_bDeleteRect)
                                {
                                    // Without m_bDeleteRect the selected zone moves only if the
                                    // press point lies strictly inside its stored bounds; a press
                                    // outside returns and leaves it in place.
                                    if (previousPoint.X > exVM.left &&
                                        previousPoint.X < exVM.left + exVM.Width &&
                                        previousPoint.Y > exVM.top &&
                                        previousPoint.Y < exVM.top + exVM.Height)
                                    {
                                        // The zone keeps its offset from the cursor: a zone stored
                                        // at left 50, top 80 with the press at (100, 120) and the
                                        // cursor at (130, 100) moves to (80, 60). Both the view
                                        // model's margin and the overlay at the same index are
                                        // updated.
                                        Thickness newMargin = new Thickness(exVM.left - previousPoint.X + left,
                                                                            exVM.top - previousPoint.Y + top,
                                                                            0,
                                                                            0);
                                        (this.DataContext as ScanMultiImageViewModel).itemViewModelRect[i].MarginExRect = newMargin;
                                        listExRectangle[i].Margin = newMargin;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    // Drawing a new zone: the overlay is placed at the smaller of
                                    // anchor and cursor on each axis and sized by their distance,
                                    // so dragging in any direction gives a rectangle with positive
                                    // size.
                                    if (this.Cursor != Cursors.Cross)
                                    {
                                        this.Cursor = Cursors.Cross;
                                    }
                                    listExRectangle[i].Margin = new Thickness(previousPoint.X < left ? previousPoint.X : left,
                                                                              previousPoint.Y < top ? previousPoint.Y : top,
                                                                              0,
                                                                              0);
                                    listExRectangle[i].Width = Math.Abs(previousPoint.X - left);
                                    listExRectangle[i].Height = Math.Abs(previousPoint.Y - top);
                                    listExRectangle[i].Visibility = Visibility.Visible;
                                }
                            }
                        }
                    }
                    else if ((this.DataContext as ScanMultiImageViewModel).itemViewModelRect != null &&
                             (this.DataContext as ScanMultiImageViewModel).itemViewModelRect.Count > 0)
                    {
                        // With no field selected, every zone with area moves by the same drag
                        // offset; zero-area zones are skipped. The stored left and top are not
                        // changed here, so each move is measured from the positions at the start
                        // of the drag.
                        for (int i = 0; i < (this.DataContext as ScanMultiImageViewModel).itemViewModelRect.Count; i++)
                        {
                            ExRectangleViewModel exVM = (this.DataContext as ScanMultiImageViewModel).itemViewModelRect[i];
                            if (exVM.Height * exVM.Width == 0)
                            {
                                continue;
                            }
                            Thickness newMargin = new Thickness(exVM.left - previousPoint.X + left,
                                                                exVM.top - previousPoint.Y + top,
                                                                0,
                                                                0);
                            exVM.MarginExRect = newMargin;
                            listExRectangle[i].Margin = newMargin;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ContentPanel_Delta.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Mouse up event.
        /// </summary>
        private void ContentPanel_Up(object sender, MouseEventArgs e)
        {
            // Ends a drag on mouse up. Without a drag in progress it only resets the cursor.
            // Configuration screens with drawing off end the drag without saving. Otherwise the
            // release point is recorded, the screen's update method commits the zone,
            // previousPoint becomes the release point, and SelectArea_END with no rectangle ends
            // the drag and releases capture.
            try
            {
                ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                if (!mouseDownFlag)
                {
                    this.Cursor = Cursors.Arrow;
                    return;
                }
                if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel") ||
                    WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    ConfigScanRectSetting cfgScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                    if (cfgScanRect != null && cfgScanRect.VM != null)
                    {
                        if (cfgScanRect.VM.IsDrawZoneChecked == false)
                        {
                            this.Cursor = Cursors.Arrow;
                            mouseDownFlag = false;
                            return;
                        }
                    }
                }
                if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel") ||
                    WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel") ||
                    WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                {
                    mouseUpPoint.X = e.GetPosition(this).X;
                    mouseUpPoint.Y = e.GetPosition(this).Y;

                    if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                    {
                        UpdateConfigMetaDataZoneView(sender, e);
                    }
                    else if (WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                    {
                        UpdateConfigSeparationZoneView(sender, e);
                    }
                    else if (WList[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        UpdateFullPageFieldZoneView(sender, e);
                    }
                    // previousPoint is overwritten only after the update method has run, because
                    // UpdateFullPageFieldZoneView hit-tests the press point held there.
                    previousPoint.X = e.GetPosition(this).X;
                    previousPoint.Y = e.GetPosition(this).Y;
                    // Passing null makes SelectArea_END end the drag regardless of the rectangle's
                    // size.
                    SelectArea_END(sender, e, null);
                }
            }
            catch (FaultException<PSCProcException> fe)
            {
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE._LOCAL, false);
                LoggerPSC.Default.Error(string.Format("Failed to ContentPanel_Up.ErrorCode:{0}", fe.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ContentPanel_Up.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Update ConfigMetaData Zone View.
        /// </summary>
        public void UpdateConfigMetaDataZoneView(object sender, MouseEventArgs e)
        {
            // Commits a metadata zone drawn on the configuration screen. Rectangles under 10 units
            // on either side are discarded by SelectArea_END. Otherwise rectField's position in
            // layoutRoot becomes the VM's keyword corners, the VM's actual coordinates times the
            // display dpi ratio are written in place into the field type's detect range, the field
            // image is rebuilt from the current page, and a test read runs on the page file; its
            // text is stored and shown in the right panel's first item.
            try
            {
                double ConfigImageShowZoomScale = 1;
                ConfigMetaDataSettingView configMetaDataSettingView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                if (configMetaDataSettingView != null)
                {
                    Point rectPiont = new Point(0, 0);

                    // The ratio from GetConfigImageShowDPI turns displayed pixels back into
                    // scanned pixels; it is the factor SetConfigMetaDataZoneView divides by.
                    ConfigImageShowZoomScale = GetConfigImageShowDPI();

                    if (SelectArea_END(sender, e, rectField)) { return; };

                    // TranslatePoint gives rectField's top-left in layoutRoot's coordinates,
                    // whatever margins or transforms lie between them.
                    rectPiont = rectField.TranslatePoint(new Point(0, 0), this.layoutRoot);

                    Rect rect = new Rect(rectPiont.X,
                                         rectPiont.Y,
                                         rectField.Width,
                                         rectField.Height);
                    this.VM.KeyWordStartPoint = new Point(rect.TopLeft.X,
                                                          rect.TopLeft.Y);
                    this.VM.KeyWordEndPoint = new Point(rect.BottomRight.X,
                                                        rect.BottomRight.Y);

                    // The range object is taken from the field's settings and changed in place, so
                    // the field's own setting carries the new edges; an unhandled field type
                    // leaves detectRange null and nothing is written.
                    TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DetectRange detectRange = null;
                    if (configMetaDataSettingView.VM.m_Field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.BARCODE)
                    {
                        detectRange = configMetaDataSettingView.VM.m_Field.BarcodeSetting.BarcodeSepRange;
                    }
                    else if (configMetaDataSettingView.VM.m_Field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.OCR)
                    {
                        detectRange = configMetaDataSettingView.VM.m_Field.OcrSetting.OcrSepRange;
                    }
                    else if (configMetaDataSettingView.VM.m_Field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                    {
                        detectRange = configMetaDataSettingView.VM.m_Field.ManualEntryDetectRange;
                    }
                    else if (configMetaDataSettingView.VM.m_Field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                    {
                        detectRange = configMetaDataSettingView.VM.m_Field.JSONParsingSetting.BarcodeSepRange;
                    }
                    if (detectRange != null)
                    {
                        // Example: actual start Y 150 with ratio 1.5 gives 225; the (int) cast
                        // truncates, so 225.9 would also become 225.
                        detectRange.m_iDetectRangeTop = (int)(this.VM.actualKeyWordStartY() * ConfigImageShowZoomScale);
                        detectRange.m_iDetectRangeBottom = (int)(this.VM.actualKeyWordEndY() * ConfigImageShowZoomScale);
                        if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                        {
                            detectRange.m_iDetectRangeLeft = (int)(this.VM.actualKeyWordStartX() * ConfigImageShowZoomScale);
                            detectRange.m_iDetectRangeRight = (int)(this.VM.actualKeyWordEndX() * ConfigImageShowZoomScale);
                        }
                        else
                        {
                            // Mirrored layout stores left as the image width minus the drawn right
                            // edge and right as the width minus the drawn left edge, before
                            // scaling: width 2000 and a box drawn from 1400 to 1800 give 200 and
                            // 600 times the ratio.
                            detectRange.m_iDetectRangeLeft = (int)((this.dImageWidth - this.VM.actualKeyWordEndX()) * ConfigImageShowZoomScale);
                            detectRange.m_iDetectRangeRight = (int)((this.dImageWidth - this.VM.actualKeyWordStartX()) * ConfigImageShowZoomScale);
                        }
                    }

                    (rectField.DataContext as ExRectangleViewModel).CloseExRectVisibility = true;
                    // The field image is rebuilt from the current page's info, recording its file
                    // name, dpi, size and rotation; the OCR and manual entry tests below receive
                    // it.
                    configMetaDataSettingView.VM.m_Field.FieldImage = GetConfigPageInfo(); //update m_strPageFileName
                    PageInfo currentPageInfo = ScanChannel.GetPageInfo(this.VM.Index);
                    string pageTempFileFullPath = string.Empty;
                    pageTempFileFullPath = currentPageInfo.TempFilePath;

                    // The test read runs only when the page's temp file exists; otherwise the
                    // range and field image are saved but no result is shown.
                    if (File.Exists(pageTempFileFullPath))
                    {
                        string strTemp = string.Empty;
                        if (configMetaDataSettingView.VM.m_Field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.BARCODE)
                        {
                            strTemp = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.testBarcode(pageTempFileFullPath, GetShowTestBarcode(configMetaDataSettingView.VM.m_Field.BarcodeSetting, currentPageInfo));
                        }
                        else if (configMetaDataSettingView.VM.m_Field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.OCR)
                        {
                            strTemp = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.testOCR(pageTempFileFullPath, configMetaDataSettingView.VM.m_Field.OcrSetting, configMetaDataSettingView.VM.m_Field.FieldImage);

                            // OCR and manual entry reads also bring up the ICR settings panel for
                            // the index view.
                            configMetaDataSettingView.VM.indexView.bIsICRSettingVisible = true;
                            WorkSpaceInstance.Instance.CreateICRSetting(configMetaDataSettingView.VM.indexView);
                        }
                        else if (configMetaDataSettingView.VM.m_Field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                        {
                            strTemp = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.testManualEntry(pageTempFileFullPath,
                                                                                                      configMetaDataSettingView.VM.m_Field.OcrSetting,
                                                                                                      configMetaDataSettingView.VM.m_Field.ManualEntryDetectRange,
                                                                                                      configMetaDataSettingView.VM.m_Field.FieldImage,
                                                                                                      configMetaDataSettingView.VM.m_Field.ManualEntryIcrModeType,
                                                                                                      configMetaDataSettingView.VM.m_Field.ManualEntryIcrTextLength);

                            configMetaDataSettingView.VM.indexView.bIsICRSettingVisible = true;
                            WorkSpaceInstance.Instance.CreateICRSetting(configMetaDataSettingView.VM.indexView);
                        }
                        else if (configMetaDataSettingView.VM.m_Field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                        {
                            strTemp = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.testBarcode(pageTempFileFullPath, GetShowTestBarcode(configMetaDataSettingView.VM.m_Field.JSONParsingSetting, currentPageInfo));
                        }

                        configMetaDataSettingView.VM.m_Field.FieldImage.m_strTestShowString = strTemp;

                        try
                        {
                            // The right panel is updated later on the dispatcher at Normal
                            // priority: the first item's result is set to the test text and made
                            // read-only.
                            this.Dispatcher.BeginInvoke((System.Action)(() =>
                            {
                                ConfigScanRectSetting cfgScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                                ScanFieldViewModel vmField = cfgScanRect.RightPanel.DataContext as ScanFieldViewModel;
                                if (cfgScanRect != null && vmField != null && vmField.itemViewModel != null && vmField.itemViewModel.Count > 0)
                                {
                                    vmField.itemViewModel[0].FieldResult = string.Empty;
                                    vmField.itemViewModel[0].FieldResult = strTemp;
                                    vmField.itemViewModel[0].IsFieldReadOnly = true;
                                }
                            }), System.Windows.Threading.DispatcherPriority.Normal);
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateConfigMetaDataZoneView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Update ConfigSeparation Zone View.
        /// </summary>
        public void UpdateConfigSeparationZoneView(object sender, MouseEventArgs e)
        {
            // Commits a separator zone on the separation screen. After the same size check and
            // coordinate conversion as the metadata case, a new DetectRange replaces the range of
            // the separator slot chosen by m_SepraratorType and m_ZoneType. The separator's source
            // image is rebuilt from the current page, and when the page file exists a barcode or
            // OCR test read runs; its text is stored on that image and shown in the right panel's
            // first item.
            try
            {
                double ConfigImageShowZoomScale = GetConfigImageShowDPI();

                ConfigSeparationSettingView cfgSeparationSettingView = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                if (cfgSeparationSettingView != null)
                {
                    Point rectPiont = new Point(0, 0);

                    if (SelectArea_END(sender, e, rectField)) { return; };

                    rectPiont = rectField.TranslatePoint(new Point(0, 0), this.layoutRoot);

                    Rect rect = new Rect(rectPiont.X,
                                         rectPiont.Y,
                                         rectField.Width,
                                         rectField.Height);

                    this.VM.KeyWordStartPoint = new Point(rect.TopLeft.X,
                                                          rect.TopLeft.Y);
                    this.VM.KeyWordEndPoint = new Point(rect.BottomRight.X,
                                                        rect.BottomRight.Y);

                    var cfgScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);

                    // A new DetectRange object replaces the slot's range, so any other reference
                    // to the old range object keeps the previous edges.
                    TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DetectRange detectRange = new TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DetectRange();
                    detectRange.m_iDetectRangeTop = (int)(this.VM.actualKeyWordStartY() * ConfigImageShowZoomScale);
                    detectRange.m_iDetectRangeBottom = (int)(this.VM.actualKeyWordEndY() * ConfigImageShowZoomScale);
                    if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                    {
                        detectRange.m_iDetectRangeLeft = (int)(this.VM.actualKeyWordStartX() * ConfigImageShowZoomScale);
                        detectRange.m_iDetectRangeRight = (int)(this.VM.actualKeyWordEndX() * ConfigImageShowZoomScale);
                    }
                    else
                    {
                        detectRange.m_iDetectRangeLeft = (int)((this.dImageWidth - this.VM.actualKeyWordEndX()) * ConfigImageShowZoomScale);
                        detectRange.m_iDetectRangeRight = (int)((this.dImageWidth - this.VM.actualKeyWordStartX()) * ConfigImageShowZoomScale);
                    }
                    if (cfgScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                    {
                        if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                        {
                            cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.OcrSepRange = detectRange;
                        }
                        else if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                        {
                            cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.BarcodeSepRange = detectRange;
                        }
                    }
                    else if (cfgScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR)
                    {
                        if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                        {
                            cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.OcrSepRange = detectRange;
                        }
                        else if (cfgScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                        {
                            cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.BarcodeSepRange = detectRange;
                        }
                    }

                    (rectField.DataContext as ExRectangleViewModel).CloseExRectVisibility = true;

                    string pageTempFileFullPath = string.Empty;
                    bool isBarcode = false;
                    bool isOCR = false;
                    TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.BarCode barcodeParam = null;
                    OCR ocrParam = null;
                    ConfigImage imageParam = null;
                    // Which image is rebuilt follows m_bUseBarcodeSep, not the zone type: with the
                    // barcode separator on, SeparationImage is updated even when an OCR zone was
                    // drawn.
                    if (cfgScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                    {
                        if (cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep)
                        {
                            cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage = GetConfigPageInfo(); //update m_strPageFileName
                        }
                        else
                        {
                            cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage = GetConfigPageInfo(); //update m_strPageFileName
                        }
                        PageInfo currentPageInfo = ScanChannel.GetPageInfo(this.VM.Index);
                        pageTempFileFullPath = currentPageInfo.TempFilePath;

                        // When both the barcode and OCR separators are on, both parameter sets are
                        // prepared, but the test below runs only the barcode read.
                        isBarcode = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep ? true : false;
                        if (isBarcode)
                        {
                            barcodeParam = GetShowTestBarcode(cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep, currentPageInfo);
                        }
                        isOCR = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrSep ? true : false;
                        if (isOCR)
                        {
                            ocrParam = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep;

                        }
                        if (cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep)
                        {
                            imageParam = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage;
                        }
                        else
                        {
                            imageParam = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage;
                        }
                    }
                    else if (cfgScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR)
                    {
                        if (cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep)
                        {
                            cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage = GetConfigPageInfo(); //update m_strPageFileName
                        }
                        else
                        {
                            cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage = GetConfigPageInfo(); //update m_strPageFileName
                        }
                        PageInfo currentPageInfo = ScanChannel.GetPageInfo(this.VM.Index);
                        pageTempFileFullPath = currentPageInfo.TempFilePath;
                        isBarcode = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep ? true : false;
                        if (isBarcode)
                        {
                            barcodeParam = GetShowTestBarcode(cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep, currentPageInfo);
                        }
                        isOCR = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseOcrSep ? true : false;
                        if (isOCR)
                        {
                            ocrParam = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep;
                        }
                        if (cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep)
                        {
                            imageParam = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage;
                        }
                        else
                        {
                            imageParam = cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage;
                        }
                    }

                    if (File.Exists(pageTempFileFullPath))
                    {
                        string strTemp = string.Empty;
                        if (isBarcode)
                        {
                            strTemp = (TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.testBarcode(pageTempFileFullPath, barcodeParam));
                        }
                        else if (isOCR)
                        {
                            strTemp = (TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.testOCR(pageTempFileFullPath, ocrParam, imageParam));

                            cfgScanRect.bIsICRSettingVisible = true;
                            WorkSpaceInstance.Instance.CreateICRSetting(cfgScanRect);
                        }

                        if (cfgScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                        {
                            if (cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep)
                            {
                                cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage.m_strTestShowString = strTemp;
                            }
                            else
                            {
                                cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage.m_strTestShowString = strTemp;
                            }
                        }
                        else if (cfgScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR)
                        {
                            if (cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep)
                            {
                                cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage.m_strTestShowString = strTemp;
                            }
                            else
                            {
                                cfgSeparationSettingView.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage.m_strTestShowString = strTemp;
                            }
                        }

                        // Here the right panel is updated directly in the current call rather than
                        // through the dispatcher.
                        try
                        {
                            ConfigScanRectSetting configScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                            if (configScanRect != null)
                            {
                                ScanFieldViewModel vmField = configScanRect.RightPanel.DataContext as ScanFieldViewModel;
                                if (vmField != null && vmField.itemViewModel != null && vmField.itemViewModel.Count > 0)
                                {
                                    vmField.itemViewModel[0].FieldResult = strTemp;
                                    vmField.itemViewModel[0].IsFieldReadOnly = true;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to Show UpdateConfigSeparationZoneView.ErrorCode:{0}", ex.Message));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateConfigSeparationZoneView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Update FullPage Field Zone View.
        /// </summary>
        public void UpdateFullPageFieldZoneView(object sender, MouseEventArgs e)
        {
            // Commits full-page zone edits after a drag. With drawing off it only ends the drag
            // and returns, skipping the redraw at the end. Otherwise each zone view model is
            // matched to a field of m_selectedField by ID; for a match the overlay's position
            // becomes the zone, is converted into a detect range, sent through
            // ScanChannel.UpdateField and read back, and the right panel and related fields
            // follow. Afterwards m_bDeleteRect is cleared and zones are redrawn, with doDrawZone
            // set when drawing is on.
            try
            {
                ScanFullPageView currentView = Utilities.SearchParentItem<ScanFullPageView>(this);

                if (currentView != null && currentView.VM != null)
                {
                    if (currentView.VM.IsDrawZoneChecked == false)
                    {
                        SelectArea_END(sender, e, null);
                        return;
                    }

                    Point rectPiont = new Point(0, 0);

                    Field[] field = GlobalVariablesModel.MFIELD.m_selectedField;
                    ScanFieldViewModel vmField = currentView.RightPanel.DataContext as ScanFieldViewModel;
                    // Zones and fields are matched by FieldID, not by position in their lists.
                    if (this.VM.itemViewModelRect != null && this.VM.itemViewModelRect.Count > 0)
                    {
                        for (int i = 0; i < this.VM.itemViewModelRect.Count; i++)
                        {
                            ExRectangleViewModel exVM = this.VM.itemViewModelRect[i];
                            if (field != null && field.Count() > 0)
                            {
                                for (int j = 0; j < field.Count(); j++)
                                {
                                    if (field[j].m_strFieldID == exVM.FieldID.ToString())
                                    {
                                        int iFieldIndex = -1;
                                        // With a field selected its global index is used, and
                                        // unless a new rectangle is being drawn the commit
                                        // requires the press to have started inside the zone's old
                                        // bounds, as in ContentPanel_Delta; a press outside leaves
                                        // this zone unchanged.
                                        if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0)
                                        {
                                            iFieldIndex = GlobalVariablesModel.MFIELD.m_iFieldIndex;
                                            if (!GlobalVariablesModel.MFIELD.m_bDeleteRect)
                                            {
                                                if (previousPoint.X > exVM.left &&
                                                    previousPoint.X < exVM.left + exVM.Width &&
                                                    previousPoint.Y > exVM.top &&
                                                    previousPoint.Y < exVM.top + exVM.Height)
                                                {
                                                }
                                                else
                                                {
                                                    // break leaves only the field loop; the outer loop
                                                    // goes on with the next zone.
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no field selected, the index is the field's
                                            // position in the right panel list, found by ID among
                                            // zones of the four supported types; -1 when not
                                            // found.
                                            if (vmField != null && vmField.itemViewModel != null)
                                            {
                                                List<ScanFieldItemViewModel> fieldList = vmField.itemViewModel.ToList();
                                                iFieldIndex = fieldList.FindIndex(p => p.FieldID == exVM.FieldID &&
                                                                                      (exVM.SelectedFieldType == DocumentTypeBean.FIELD_TYPE.OCR.ToString() ||
                                                                                       exVM.SelectedFieldType == DocumentTypeBean.FIELD_TYPE.BARCODE.ToString() ||
                                                                                       exVM.SelectedFieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING.ToString() ||
                                                                                       exVM.SelectedFieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY.ToString()));
                                            }
                                        }
                                        if (iFieldIndex < 0)
                                        {
                                            break;
                                        }
                                        // The overlay's on-screen position after the drag becomes
                                        // the zone's stored left, top and margin, so later moves
                                        // start from here.
                                        rectPiont = listExRectangle[i].TranslatePoint(new Point(0, 0), this.layoutRoot);

                                        Rect rect = new Rect(rectPiont.X,
                                                             rectPiont.Y,
                                                             listExRectangle[i].Width,
                                                             listExRectangle[i].Height);
                                        this.VM.itemViewModelRect[i].MarginExRect = new Thickness(rectPiont.X, rectPiont.Y, 0, 0);
                                        this.VM.itemViewModelRect[i].left = rectPiont.X;
                                        this.VM.itemViewModelRect[i].top = rectPiont.Y;
                                        this.VM.itemViewModelRect[i].Width = rect.Width;
                                        this.VM.itemViewModelRect[i].Height = rect.Height;
                                        this.VM.KeyWordStartPoint = new Point(rect.TopLeft.X,
                                                                              rect.TopLeft.Y);
                                        this.VM.KeyWordEndPoint = new Point(rect.BottomRight.X,
                                                                            rect.BottomRight.Y);

                                        // A manual entry zone whose actual coordinates are all 0
                                        // is not sent.
                                        if (exVM.SelectedFieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY.ToString() &&
                                            this.VM.actualKeyWordStartX() == 0 && this.VM.actualKeyWordStartY() == 0 && this.VM.actualKeyWordEndX() == 0 && this.VM.actualKeyWordEndY() == 0)
                                        {
                                            break;
                                        }
                                        UpdateFieldInfo fieldInfo = new UpdateFieldInfo();
                                        fieldInfo.FieldID = exVM.FieldID;
                                        DetectRange detectRange = new DetectRange();

                                        PageInfo pageinfoTemp = null;
                                        double imageShowDpi = field[j].FieldImage.m_iPageDpi;
                                        if (imageShowDpi == 0)
                                        {
                                            pageinfoTemp = ScanChannel.GetPageInfo(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                                            if (pageinfoTemp != null)
                                            {
                                                imageShowDpi = pageinfoTemp.ResolutionX;
                                            }
                                        }
                                        // Example: a field image at 300 dpi shown at 200 dpi gives
                                        // 1.5, so an actual top of 100 is stored as 150.
                                        double imageShowDpiRatio = imageShowDpi / GlobalVariablesModel.MFIELD.m_dCurrentImageDpi;
                                        imageShowDpiRatio = imageShowDpiRatio > 0 ? imageShowDpiRatio : 1;
                                        detectRange.m_iDetectRangeTop = (int)(this.VM.actualKeyWordStartY() * imageShowDpiRatio);
                                        detectRange.m_iDetectRangeBottom = (int)(this.VM.actualKeyWordEndY() * imageShowDpiRatio);
                                        if ((int)CommonFunc.GetLanguageId() != ARABIC_LANGUAGE_ID)
                                        {
                                            detectRange.m_iDetectRangeLeft = (int)(this.VM.actualKeyWordStartX() * imageShowDpiRatio);
                                            detectRange.m_iDetectRangeRight = (int)(this.VM.actualKeyWordEndX() * imageShowDpiRatio);
                                        }
                                        else
                                        {
                                            detectRange.m_iDetectRangeLeft = (int)((this.dImageWidth - this.VM.actualKeyWordEndX()) * imageShowDpiRatio);
                                            detectRange.m_iDetectRangeRight = (int)((this.dImageWidth - this.VM.actualKeyWordStartX()) * imageShowDpiRatio);
                                        }
                                        fieldInfo.Region = detectRange;

                                        if (exVM.SelectedFieldType == DocumentTypeBean.FIELD_TYPE.OCR.ToString())
                                        {
                                            if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0)
                                            {
                                                // With a field selected, OCR zones narrower or
                                                // shorter than 10 pixels after scaling are not sent:
                                                // left 100 and right 109 give 9, so nothing is
                                                // updated.
                                                if (detectRange.m_iDetectRangeRight - detectRange.m_iDetectRangeLeft < 10 ||
                                                    detectRange.m_iDetectRangeBottom - detectRange.m_iDetectRangeTop < 10)
                                                {
                                                    break;
                                                }
                                            }
                                            // OCR fields send their ICR mode and text length and
                                            // manual entry fields their own pair; other types send
                                            // neither.
                                            fieldInfo.FieldMarkingType = field[j].OcrSetting.iIcrModeType;
                                            fieldInfo.lCells = field[j].OcrSetting.iIcrTextLength;
                                        }
                                        else if (exVM.SelectedFieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY.ToString())
                                        {
                                            if (GlobalVariablesModel.MFIELD.m_iFieldIndex >= 0)
                                            {
                                                if (detectRange.m_iDetectRangeRight - detectRange.m_iDetectRangeLeft < 10 ||
                                                    detectRange.m_iDetectRangeBottom - detectRange.m_iDetectRangeTop < 10)
                                                {
                                                    break;
                                                }
                                            }
                                            fieldInfo.FieldMarkingType = field[j].ManualEntryIcrModeType;
                                            fieldInfo.lCells = field[j].ManualEntryIcrTextLength;
                                        }
                                        // The field's previous result goes along as StrValue and
                                        // the page's horizontal resolution as FieldDpi, reusing
                                        // the page info fetched for the dpi when there was one.
                                        fieldInfo.StrValue = field[j].m_strFieldResult;
                                        if (pageinfoTemp == null)
                                        {
                                            pageinfoTemp = ScanChannel.GetPageInfo(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                                        }
                                        if (pageinfoTemp != null)
                                        {
                                            fieldInfo.FieldDpi = pageinfoTemp.ResolutionX;
                                        }
                                        UpdateFieldInfo[] fieldInfos = new UpdateFieldInfo[] { fieldInfo };
                                        Field[] fieldTemp = null;

                                        // The update is sent for the current scan-job page, and
                                        // the field is read back by ID so the panel shows what the
                                        // scan process now holds for it.
                                        this.ScanChannel.UpdateField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, fieldInfos, true);
                                        if (ScanFullPageViewModel.m_iCurrentPageIndexInScanJob >= 0)
                                        {
                                            fieldTemp = ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, fieldInfos[0].FieldID);
                                        }

                                        // With a field selected, m_selectedField becomes just the
                                        // re-read field, and the ICR settings are refreshed when
                                        // the zone has area and the view shows them.
                                        if (GlobalVariablesModel.MFIELD.m_iFieldIndex > -1)
                                        {
                                            GlobalVariablesModel.MFIELD.m_selectedField = fieldTemp;
                                            if (exVM.Width * exVM.Height != 0)
                                            {
                                                if (currentView.bIsICRSettingVisible)
                                                {
                                                    WorkSpaceInstance.Instance.CreateICRSetting(currentView);
                                                }
                                            }
                                        }

                                        if (vmField != null)
                                        {
                                            // With a selected field ID the right panel item at the
                                            // global index is updated and m_bDeleteRect cleared;
                                            // otherwise the item with the same FieldID is found
                                            // and updated.
                                            if (!string.IsNullOrEmpty(GlobalVariablesModel.MFIELD.m_strFieldID))
                                            {
                                                vmField.UpdateFieldItemViewModel(GlobalVariablesModel.MFIELD.m_iFieldIndex, fieldTemp, fieldInfos);

                                                GlobalVariablesModel.MFIELD.m_bDeleteRect = false;
                                            }
                                            else
                                            {
                                                if (vmField.itemViewModel != null && vmField.itemViewModel.Count > 0)
                                                {
                                                    for (int fIndex = 0; fIndex < vmField.itemViewModel.Count; fIndex++)
                                                    {
                                                        if (vmField.itemViewModel[fIndex].FieldID == exVM.FieldID)
                                                        {
                                                            vmField.UpdateFieldItemViewModel(fIndex, fieldTemp, fieldInfos);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                            vmField.UpdateFieldResultBorder(iFieldIndex, fieldTemp);

                                            // For sticky
                                            if (fieldTemp != null && fieldTemp.Count() > 0)
                                            {
                                                // For fields that neither split nor parse JSON, a
                                                // changed result opens the DB fill-in dialog, and
                                                // related fields are updated when it returns true or
                                                // null; split or JSON fields update related fields
                                                // without a dialog. For non-split, non-JSON fields
                                                // an unchanged result does neither.
                                                if (!ConfigCheckFunc.IsFieldUseSplit(fieldTemp[0]) && fieldTemp[0].m_FieldType != DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                                                {
                                                    if (field[j].m_strFieldResult != fieldTemp[0].m_strFieldResult)
                                                    {
                                                        bool? result = WorkSpaceInstance.Instance.ShowDBFillinDialog(vmField, iFieldIndex, fieldTemp, fieldTemp[0].m_strFieldResult);
                                                        if(result == true || result == null)
                                                        {
                                                            vmField.UpdateRelatedField();
                                                        }
                                                    }
                                                }
                                                else if (ConfigCheckFunc.IsFieldUseSplit(fieldTemp[0]) || fieldTemp[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                                                {
                                                    vmField.UpdateRelatedField();
                                                }
                                            }
                                        }
                                        // Marks that a field update happened, then stops searching
                                        // fields for this zone.
                                        GlobalVariablesModel.MFIELD.m_bHaveDoneUpdateField = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // With no field selected, the page's full field list is fetched again so the
                    // redraw below uses the updated ranges, and it also becomes the current
                    // image's field set.
                    if (ScanFullPageViewModel.m_iCurrentPageIndexInScanJob >= 0 && GlobalVariablesModel.MFIELD.m_iFieldIndex < 0)
                    {
                        GlobalVariablesModel.MFIELD.m_selectedField = ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, string.Empty);
                        GlobalVariablesModel.MFIELD.m_currentImageField = GlobalVariablesModel.MFIELD.m_selectedField;
                    }
                }

                // Cleared after every commit that reaches here, so the next drag starts in move
                // mode unless ContentPanel_Delta sets it again.
                GlobalVariablesModel.MFIELD.m_bDeleteRect = false;
                DisplayRect(currentView != null && currentView.VM != null && currentView.VM.IsDrawZoneChecked == true ? true : false);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateFullPageFieldZoneView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Mouse over and refresh zone view.
        /// </summary>
        private bool SelectArea_END(object sender, MouseEventArgs e, ExRectangle exRect)
        {
            // Decides whether a drag ends without committing. A null rectangle ends the drag and
            // returns true; a rectangle under 10 units in height or width, such as 9 by 40, is
            // closed, the drag ends and true is returned. A larger rectangle returns false and
            // leaves the drag state to the caller. Ending clears mouseDownFlag, restores the arrow
            // cursor and releases the sender's mouse capture. An exception returns false.
            try
            {
                if (exRect == null)
                {
                    this.mouseDownFlag = false;
                    // Handled stays false so the mouse event keeps routing to other elements.
                    e.Handled = false;
                    this.Cursor = Cursors.Arrow;
                    (sender as UIElement).ReleaseMouseCapture();
                    return true;
                }
                if (exRect.Height < 10 || exRect.Width < 10)
                {
                    (exRect.DataContext as ExRectangleViewModel).CloseExRect();
                    this.mouseDownFlag = false;
                    e.Handled = false;
                    this.Cursor = Cursors.Arrow;
                    (sender as UIElement).ReleaseMouseCapture();

                    return true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SelectArea_END.ErrorCode:{0}", ex.Message));
            }
            return false;
        }

        /// <summary>
        /// Returns a corner of the page image as it sits inside this control, assuming uniform
        /// scaling with the image centred along the spare axis. Positions 1 to 4 are left-top,
        /// left-bottom, right-top and right-bottom; any other value gives (0, 0). It uses the
        /// control's set Height and Width and the stored image pixel size.
        /// </summary>
        private Point GetRectPoint(int iPosition)
        {
            double userControlHeight = this.Height;
            double userControlWidth = this.Width;
            double width, height;
            Point point = new Point();
            point.X = 0;
            point.Y = 0;
            try
            {
                // The ratio test picks the axis the image fills. Control 800 by 600 and image 1000
                // by 1500: 1500/600 = 2.5 is at least 1000/800 = 1.25, so the height fills, the
                // drawn width is 600/1500 × 1000 = 400, and the image spans x 200 to 600.
                if (dImageHeight / userControlHeight >= dImageWidth / userControlWidth)
                {
                    width = userControlHeight / dImageHeight * dImageWidth;
                    height = userControlHeight;
                    switch (iPosition)
                    {
                        case 1://left top
                            point.X = (userControlWidth - width) / 2;
                            point.Y = 0;
                            break;
                        case 2://left bottom
                            point.X = (userControlWidth - width) / 2;
                            point.Y = userControlHeight;
                            break;
                        case 3://right top
                            point.X = (userControlWidth - width) / 2 + width;
                            point.Y = 0;
                            break;
                        case 4://right bottom
                            point.X = (userControlWidth - width) / 2 + width;
                            point.Y = userControlHeight;
                            break;
                        default:
                            point.X = 0;
                            point.Y = 0;
                            break;
                    }
                }
                else
                {
                    // Otherwise the width fills: control 800 by 600 and image 2000 by 1000 give a
                    // drawn height of 400, spanning y 100 to 500.
                    width = userControlWidth;
                    height = userControlWidth / dImageWidth * dImageHeight;
                    switch (iPosition)
                    {
                        case 1://left top
                            point.X = 0;
                            point.Y = (userControlHeight - height) / 2;
                            break;
                        case 2://left bottom
                            point.X = 0;
                            point.Y = (userControlHeight - height) / 2 + height;
                            break;
                        case 3://right top
                            point.X = userControlWidth;
                            point.Y = (userControlHeight - height) / 2;
                            break;
                        case 4://right bottom
                            point.X = userControlWidth;
                            point.Y = (userControlHeight - height) / 2 + height;
                            break;
                        default:
                            point.X = 0;
                            point.Y = 0;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetRectPoint.ErrorCode:{0}", ex.Message));
            }
            // On failure the point keeps whatever was set so far, at least (0, 0).
            return point;
        }

        /// <summary>
        /// On load, on the configuration screens and on the full-page screen with fields, the
        /// twenty overlays are added to listExRectangle in order, bLoaded is set so the next
        /// DisplayRect does its layout pass, and the zones are drawn. Other screens leave the list
        /// as it was, so the overlay updates in SetFieldZoneView have nothing to place on a fresh
        /// control.
        /// </summary>
        private void ViewBase_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                if (WList != null && WList.Count > 0)
                {
                    if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView") ||
                        WList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel") ||
                        (WList[0].GetType().ToString().Contains("ScanFullPageViewModel") && WorkSpaceInstance.Instance.CheckIsExistField()))
                    {
                        listExRectangle.Add(rectField);
                        listExRectangle.Add(rectField1);
                        listExRectangle.Add(rectField2);
                        listExRectangle.Add(rectField3);
                        listExRectangle.Add(rectField4);
                        listExRectangle.Add(rectField5);
                        listExRectangle.Add(rectField6);
                        listExRectangle.Add(rectField7);
                        listExRectangle.Add(rectField8);
                        listExRectangle.Add(rectField9);
                        listExRectangle.Add(rectField10);
                        listExRectangle.Add(rectField11);
                        listExRectangle.Add(rectField12);
                        listExRectangle.Add(rectField13);
                        listExRectangle.Add(rectField14);
                        listExRectangle.Add(rectField15);
                        listExRectangle.Add(rectField16);
                        listExRectangle.Add(rectField17);
                        listExRectangle.Add(rectField18);
                        listExRectangle.Add(rectField19);
                        bLoaded = true;
                        DisplayRect(false);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ViewBase_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Get ConfigPage Info.
        /// </summary>
        public ConfigImage GetConfigPageInfo()
        {
            // Describes the current page for storing with a zone: dpi, size, rotation and temp
            // file name, with the test text cleared. The file name is filled only when the temp
            // file exists, and on failure the partly filled object is returned.
            ConfigImage compareVal = new ConfigImage();
            try
            {
                PageInfo pageInfo = ScanChannel.GetPageInfo(this.VM.Index);
                compareVal.m_iPageDpi = pageInfo.ResolutionX;

                switch (pageInfo.Orientation)
                {
                    case PageInfo.ORIENTATION.ORIENTATION_90:
                    case PageInfo.ORIENTATION.ORIENTATION_270:
                        // On 90 and 270 degree orientations width and height are swapped: a page
                        // with Width 2480 and Height 3508 at ORIENTATION_90 is stored as 3508 wide
                        // and 2480 high.
                        compareVal.m_iPageWidth = pageInfo.Height;
                        compareVal.m_iPageHeight = pageInfo.Width;
                        break;
                    case PageInfo.ORIENTATION.ORIENTATION_0:
                    case PageInfo.ORIENTATION.ORIENTATION_180:
                    default:
                        compareVal.m_iPageWidth = pageInfo.Width;
                        compareVal.m_iPageHeight = pageInfo.Height;
                        break;
                }

                compareVal.m_PageRotate = pageInfo.Orientation;
                if (File.Exists(pageInfo.TempFilePath))
                {
                    compareVal.m_strPageFileName = Path.GetFileName(pageInfo.TempFilePath);
                }
                compareVal.m_strTestShowString = string.Empty;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetConfigPageInfo.ErrorCode:{0}", ex.Message));
            }
            return compareVal;
        }

        /// <summary>
        /// Moves a configuration screen to a typed 1-based page: its m_iCurrentPageIndex becomes
        /// iIndexNumber - 1, so typing 4 sets 3, and the parent loads that page's image. Only the
        /// metadata and separation screens are handled.
        /// </summary>
        private void SetJumpPageNumForConfig(int iIndexNumber)
        {
            try
            {
                ObservableCollection<WorkspaceViewModel> WList = WorkSpaceInstance.Instance.getInstance();
                if (WList[0].GetType().ToString().Contains("ConfigMetaDataSettingView"))
                {
                    ConfigMetaDataSettingView cfgMetaDataSettingView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                    if (cfgMetaDataSettingView != null)
                    {
                        ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)cfgMetaDataSettingView.DataContext;
                        if (vm != null)
                        {
                            vm.m_iCurrentPageIndex = iIndexNumber - 1;

                            ConfigScanRectSetting parentVM = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                            if (parentVM != null)
                            {
                                parentVM.VM.SetMultiImageSource(vm.m_iCurrentPageIndex, vm.m_iCurrentPageIndex);
                            }
                        }
                    }
                }
                else if (WList[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                {
                    ConfigSeparationSettingView cfgSeparationSettingView = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                    if (cfgSeparationSettingView != null)
                    {
                        ConfigSeparationSettingViewModel vm = (ConfigSeparationSettingViewModel)cfgSeparationSettingView.DataContext;
                        if (vm != null)
                        {
                            vm.m_iCurrentPageIndex = iIndexNumber - 1;

                            ConfigScanRectSetting parentVM = Utilities.SearchParentItem<ConfigScanRectSetting>(this);
                            if (parentVM != null)
                            {
                                parentVM.VM.SetMultiImageSource(vm.m_iCurrentPageIndex, vm.m_iCurrentPageIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetJumpPageNumForConfig.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns the factor between the scanned resolution and the resolution the configuration
        /// image is shown at. The display dpi is 150 when the page's longer side exceeds 16.5
        /// inches at a resolution above 150, otherwise the resolution capped at 400. Examples: 300
        /// dpi with a 6000-pixel side (over 4950) gives 2; 600 dpi with a 6600-pixel side gives
        /// 1.5; 200 dpi gives 1. Without page info it returns 0.
        /// </summary>
        private double GetConfigImageShowDPI()
        {
            double rate = 0;

            try
            {
                int imageResolutionX = 200;
                double judgeRangeShowDpi = 200;
                double showMaxSideLengthSize = 0;
                int maxLimitedDpi = 400;
                PageInfo pageInfo = ScanChannel.GetPageInfo(this.VM.Index);

                if (pageInfo != null)
                {
                    imageResolutionX = pageInfo.ResolutionX;
                    showMaxSideLengthSize = (pageInfo.Width > pageInfo.Height) ? pageInfo.Width : pageInfo.Height;
                    // A length in pixels divided by the dpi is inches, so 16.5 × resolution is the
                    // pixel length of 16.5 inches at that resolution.
                    if (showMaxSideLengthSize > 16.5 * imageResolutionX && imageResolutionX > 150)
                    {
                        judgeRangeShowDpi = 150;
                    }
                    else if (imageResolutionX > maxLimitedDpi)
                    {
                        judgeRangeShowDpi = maxLimitedDpi;
                    }
                    else
                    {
                        judgeRangeShowDpi = imageResolutionX;
                    }
                    rate = pageInfo.ResolutionX / judgeRangeShowDpi;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetConfigImageShowDPI.ErrorCode:{0}", ex.Message));
            }
            return rate;
        }

        /// <summary>
        /// Builds a new BarCode from InputBarcode for a test read and remaps its detect range for
        /// the page orientation, using the image size from VM scaled by the display dpi factor.
        /// Returns null if building the copy throws; if a later step throws, the copy is returned
        /// with the range as far as it was remapped.
        /// </summary>
        private BarCode GetShowTestBarcode(BarCode InputBarcode, PageInfo pageInfo)
        {
            BarCode newBarCode = null;
            try
            {
                newBarCode = new BarCode(InputBarcode);
                double imageShowDPI = GetConfigImageShowDPI();
                // For ORIENTATION_90, with W the scaled image width: top = W − right, left = top,
                // bottom = W − left, right = bottom. Example: W 2000 and a range with left 100,
                // top 200, right 500, bottom 400 give top 1500, left 200, bottom 1900, right 400.
                if (pageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_90)//Right
                {
                    //原来的detectRange是页面右转90后的坐标,转正后页面的坐标需要进行换算
                    newBarCode.BarcodeSepRange.m_iDetectRangeTop = (int)(this.VM.getImageWidth() * imageShowDPI) - InputBarcode.BarcodeSepRange.m_iDetectRangeRight;
                    newBarCode.BarcodeSepRange.m_iDetectRangeLeft = InputBarcode.BarcodeSepRange.m_iDetectRangeTop;
                    newBarCode.BarcodeSepRange.m_iDetectRangeBottom = (int)(this.VM.getImageWidth() * imageShowDPI) - InputBarcode.BarcodeSepRange.m_iDetectRangeLeft;
                    newBarCode.BarcodeSepRange.m_iDetectRangeRight = InputBarcode.BarcodeSepRange.m_iDetectRangeBottom;
                }
                else if (pageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_180)//Mirror horizontal
                {
                    //原来的detectRange是页面水平镜向后的坐标,转正后页面的坐标需要进行换算
                    newBarCode.BarcodeSepRange.m_iDetectRangeTop = (int)(this.VM.getImageHeight() * imageShowDPI) - InputBarcode.BarcodeSepRange.m_iDetectRangeBottom;
                    // This ORIENTATION_180 block reflects every edge across the scaled width W and
                    // height H: with W 2000 and H 3000 the same range gives top 2600, left 1500,
                    // bottom 2800, right 1900.
                    newBarCode.BarcodeSepRange.m_iDetectRangeLeft = (int)(this.VM.getImageWidth() * imageShowDPI) - InputBarcode.BarcodeSepRange.m_iDetectRangeRight;
                    newBarCode.BarcodeSepRange.m_iDetectRangeBottom = (int)(this.VM.getImageHeight() * imageShowDPI) - InputBarcode.BarcodeSepRange.m_iDetectRangeTop;
                    newBarCode.BarcodeSepRange.m_iDetectRangeRight = (int)(this.VM.getImageWidth() * imageShowDPI) - InputBarcode.BarcodeSepRange.m_iDetectRangeLeft;
                }
                else if (pageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_270)//Left
                {
                    //原来的detectRange是页面左转90后的坐标,转正后页面的坐标需要进行换算
                    newBarCode.BarcodeSepRange.m_iDetectRangeTop = InputBarcode.BarcodeSepRange.m_iDetectRangeLeft;
                    // This ORIENTATION_270 block sets top = left, left = H − bottom, bottom =
                    // right, right = H − top; with H 3000 the example range gives top 100, left
                    // 2600, bottom 500, right 2800.
                    newBarCode.BarcodeSepRange.m_iDetectRangeLeft = (int)(this.VM.getImageHeight() * imageShowDPI) - InputBarcode.BarcodeSepRange.m_iDetectRangeBottom;
                    newBarCode.BarcodeSepRange.m_iDetectRangeBottom = InputBarcode.BarcodeSepRange.m_iDetectRangeRight;
                    newBarCode.BarcodeSepRange.m_iDetectRangeRight = (int)(this.VM.getImageHeight() * imageShowDPI) - InputBarcode.BarcodeSepRange.m_iDetectRangeTop;
                }
                else
                {
                    //原来的detectRange是未变化，不需要进行坐标换算
                    newBarCode.BarcodeSepRange.m_iDetectRangeTop = InputBarcode.BarcodeSepRange.m_iDetectRangeTop;
                    newBarCode.BarcodeSepRange.m_iDetectRangeLeft = InputBarcode.BarcodeSepRange.m_iDetectRangeLeft;
                    newBarCode.BarcodeSepRange.m_iDetectRangeBottom = InputBarcode.BarcodeSepRange.m_iDetectRangeBottom;
                    newBarCode.BarcodeSepRange.m_iDetectRangeRight = InputBarcode.BarcodeSepRange.m_iDetectRangeRight;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetShowTestBarcode.ErrorCode:{0}", ex.Message));
            }
            return newBarCode;
        }
    }
}
