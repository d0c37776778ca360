/*
 * Code-behind for a WPF user control that shows a profile's sample image so a scan rectangle can
 * be set on it, either for a metadata field or for a document or batch separator. On load it finds
 * the owning settings view from the type name of the first workspace view model, disables that
 * view's tool buttons, and loads the matching ConfigImage through SetDisplayImage. When the scan
 * channel is empty, that method first runs a config review behind a modal SyncDialog. It then adds
 * a page controller, builds the magnifier and calls InitHandler, whose window-level handlers the
 * Unloaded lambda removes again. Mouse and touch handlers drive a square magnifier, a drag-to-zoom
 * selection rectangle and an 800 ms long press that turns zone drawing on, and CreateICRSetting
 * positions a pop-up beside a selected zone from the scroll offsets and viewport size.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System.ComponentModel;
using System.Windows.Shapes;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture;
using System.Linq;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// ConfigScanRectSetting.xaml Interaction logic
    /// </summary>
    public partial class ConfigScanRectSetting : UserControl
    {
        /// <summary>
        /// The as-cast yields null when DataContext holds another type; most handlers below cast
        /// DataContext directly instead, and each wraps that in a try block that logs failures.
        /// </summary>
        public ConfigScanRectSettingViewModel VM
        {
            get { return this.DataContext as ConfigScanRectSettingViewModel; }
        }

        /// <summary>
        /// The handlers are kept in fields so the Unloaded lambda can detach the very same delegate
        /// instances; a new lambda would not equal the subscribed one, and -= would then remove
        /// nothing.
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler;
        private KeyEventHandler handlerKeyUp;
        private KeyEventHandler handlerPreviewKeyDown;
        private MouseButtonEventHandler handlerPrevMouseRightButtonUp;
        /// <summary>
        /// Attached to this control's own MainGrid rather than the window, and not among the
        /// handlers the Unloaded lambda detaches.
        /// </summary>
        private MouseButtonEventHandler handlerGridViewerPrevMouseLeftButtonDown;
        /// <summary>
        /// Latest pointer position. The zoom-drag handlers, AdjustBigImage and the ICR click test
        /// all share it, and because it is a field and not a property, its X and Y can be clamped
        /// in place.
        /// </summary>
        private Point CurrentPosition = new Point(0,0);
        /// <summary>
        /// Anchor of the zoom selection, set on left button down; AdjustBigImage and
        /// UpdateDragSelectionRect pair it with CurrentPosition.
        /// </summary>
        private Point previousPoint = new Point(0,0);
        /// <summary>
        /// Stamped on each accepted zoom press. The button-up handler measures time since this
        /// stamp, so only presses held longer than 300 ms apply a zoom.
        /// </summary>
        private DateTime lastTapTime = DateTime.MinValue;
        /// <summary>
        /// Border of the magnifier. It draws ClipRctGeo, the same geometry as the shadow path and
        /// the ClipGrid clip, so moving that one geometry moves all three.
        /// </summary>
        private Path ClipPath = new Path();
        /// <summary>
        /// Single geometry shared by border, shadow and clip. It starts as a 150 square;
        /// SetMagnifierRect resets it to 120, and each MoveMagnifier call turns it into a 150
        /// square centred on the pointer.
        /// </summary>
        private RectangleGeometry ClipRctGeo = new RectangleGeometry(new Rect(0, 0, 150, 150));
        /// <summary>
        /// Set when a click on the zoom view closes it, so the following button-up returns without
        /// starting a new zoom; the next accepted zoom press clears it.
        /// </summary>
        private bool bDoZoomOnRectangle;
        /// <summary>
        /// Set by the preview key-down handler when Ctrl is held outside the magnifier, zoom and
        /// animation modes, and cleared by every key-up; MainGrid_MouseWheel zooms only while it is
        /// true.
        /// </summary>
        public bool bCtrlPressed; 

        /// <summary>
        /// Scale applied to ClipGrid. MoveMagnifier moves its centre to the pointer, so the
        /// enlarged area stays under the cursor instead of sliding away.
        /// </summary>
        private ScaleTransform ScaleTr = new ScaleTransform(1.8, 1.8);
        /// <summary>
        /// True from the end of UserControl_Loaded until UnloadedUserControl_Loaded runs.
        /// </summary>
        public bool m_bIsConfigScanRectWindowShow;
        /// <summary>
        /// Modal wait dialog created for each config review in SetDisplayImage;
        /// ConfigReviewWorkerCompleted sets its Complete flag when the worker ends.
        /// </summary>
        private SyncDialog syncDlg;

        /// <summary>
        /// Gate read at the end of CreateICRSetting: the pop-up is made visible only while this is
        /// true. A MainGrid press outside the saved zone clears it.
        /// </summary>
        public bool bIsICRSettingVisible;
        /// <summary>
        /// Scroll offsets captured from scrollViewer1 on the dispatcher inside CreateICRSetting.
        /// </summary>
        public double dHorizontalOffset;
        public double dVerticalOffset;
        /// <summary>
        /// Zone corners as last passed to CreateICRSetting. The MainGrid preview click handler
        /// compares press positions against these bounds.
        /// </summary>
        public double dRectStartX;
        public double dRectStartY;
        public double dRectEndX;
        public double dRectEndY;
        /// <summary>
        /// Long-press timer. A left press while zone drawing is allowed but off starts it, and any
        /// mouse move or button-up stops and drops it. If it reaches its 800 ms tick first, zone
        /// drawing is switched on.
        /// </summary>
        private DispatcherTimer DrawZonetimer;

        /// <summary>
        /// Builds the view model from the document type plus an optional separator kind (default
        /// DOC_SEPARATOR) and separation kind (default NONE), gives it a reference to this view,
        /// and registers it with the workspace singleton. A failure at any step is only logged,
        /// which leaves the control with whatever state had been reached.
        /// </summary>
        public ConfigScanRectSetting(DocumentTypeBean docType, DocumentTypeBean.SEPARATOR_TYPE separator = DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR, DocumentTypeBean.SEPARATION_TYPE separation = DocumentTypeBean.SEPARATION_TYPE.NONE)
        {
            try
            {
                InitializeComponent();

                //ConfigScanRectSettingViewModelの作成
                this.DataContext = new ConfigScanRectSettingViewModel(docType, separator, separation);
                this.VM.view = this;
                WorkSpaceInstance.Instance.setConfigScanRectSettingView(this.VM);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigScanRectSetting.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ハンドラ処理の初期化
        /// </summary>
        private void InitHandler()
        {
            // Called last from UserControl_Loaded. Size, key-up and preview-key-down handlers go
            // on the main window, a right-button-up handler on this control, and a preview
            // left-button handler on MainGrid; the Unloaded lambda removes the first four.
            try
            {
                // Captured by every lambda below, so each handler is added to and later removed
                // from the same window object.
                MainWindow win = Application.Current.MainWindow as MainWindow;
                // The null checks cover the case where an exception cut InitHandler short before a
                // handler field was assigned.
                this.Unloaded += (param0, param1) =>
                {
                    //Gridのサイズ変更ハンドラを削除
                    if (this.sizeChangedEventHandler != null)
                    {
                        win.SizeChanged -= this.sizeChangedEventHandler;
                    }

                    //キー処理ハンドラ削除
                    if (this.handlerKeyUp != null)
                    {
                        win.KeyUp -= this.handlerKeyUp;
                    }

                    //Preview処理ハンドラ削除
                    if (this.handlerPreviewKeyDown != null)
                    {
                        win.PreviewKeyDown -= this.handlerPreviewKeyDown;
                    }

                    if (this.handlerPrevMouseRightButtonUp != null)
                    {
                        this.PreviewMouseRightButtonUp -= this.handlerPrevMouseRightButtonUp;
                    }
                };

                //レイアウトのサイズ変更ハンドラを定義
                sizeChangedEventHandler = (param0, param1) =>
                {
                    // The main layout height follows the window height minus a fixed 308; a window
                    // 1000 high gives a layout 692 high. It runs on every resize and once directly
                    // after subscribing, so the first layout is sized before any resize happens.
                    this.layout_Main.Height = win.RenderSize.Height - 308; //ウィンドウサイズ変更

                    WorkSpaceInstance.Instance.CreateICRSetting(this);
                };
                //レイアウトのサイズ変更ハンドラを設定
                win.SizeChanged += this.sizeChangedEventHandler;
                //画面表示時点のサイズ変更Actionを実行
                this.sizeChangedEventHandler.Invoke(this, null);

                //キー入力時のイベントハンドラを定義
                handlerKeyUp = (s, e) =>
                {
                    // Any key release clears the flag, not only Ctrl, so wheel zoom stops as soon
                    // as any key goes up.
                    bCtrlPressed = false;
                };
                win.KeyUp += this.handlerKeyUp;
                //キー入力時のプルビューイベントハンドラを定義
                handlerPreviewKeyDown = (s, e) =>
                {
                    try
                    {
                        // Cleared first, so the flag is true only after a Ctrl key-down that also
                        // passes the mode check below.
                        bCtrlPressed = false;
                        // While the magnifier, zoom-on-rectangle or the main window's animation is
                        // active, all shortcuts are ignored and Ctrl stays false, which also keeps
                        // wheel zoom off.
                        if (VM.IsMagnifierChecked || VM.IsZoomOnRectangleChecked || (App.mainWin != null && App.mainWin.VM != null && App.mainWin.VM.AnimationVisibility))
                        {
                            return;
                        }
                        if ((e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                        {
                            bCtrlPressed = true;
                            // Key.Prior and Key.Next are Page Up and Page Down; with Ctrl held
                            // they step the image viewer back and forward.
                            // DragScrollViewer.bIsCanScroll is lowered around each call and raised
                            // again after it.
                            if (e.Key == Key.Prior)
                            {
                                //Ctrl + ↑
                                TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = false;
                                this.ImageViewer.PreviousImage();
                                TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = true;
                            }
                            else if (e.Key == Key.Next)
                            {
                                //Ctrl + ↓
                                TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = false;
                                this.ImageViewer.NextImage();
                                TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = true;
                            }
                            else if (e.Key == Key.OemMinus)
                            {
                                //Ctrl + -
                                TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = false;
                                ((ConfigScanRectSettingViewModel)this.DataContext).SliderMinus();
                                TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = true;
                            }
                            else if (e.Key == Key.OemPlus)
                            {
                                //Ctrl + +
                                ((ConfigScanRectSettingViewModel)this.DataContext).SliderPlus();
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to InitHandler.ErrorCode:{0}", ex.Message));
                    }
                };
                win.PreviewKeyDown += this.handlerPreviewKeyDown;

                //マウス右クリックを離される時のプレビルイベントハンドラを定義
                handlerPrevMouseRightButtonUp = (sender, e) =>
                {
                    ((ConfigScanRectSettingViewModel)this.DataContext).UpdateMenuItem();
                    // Lets the view model refresh its menu state first, then copies its magnifier,
                    // zoom-on-rectangle and draw-zone flags onto the context menu check marks, so
                    // the marks are current each time the menu opens on a right click.
                    if (((ConfigScanRectSettingViewModel)this.DataContext).IsMagnifierChecked == true)
                    {
                        this.menuItem_Magnifer.IsChecked = true;
                    }
                    else
                    {
                        this.menuItem_Magnifer.IsChecked = false;
                    }

                    if (((ConfigScanRectSettingViewModel)this.DataContext).IsZoomOnRectangleChecked == true)
                    {
                        this.menuItem_ZoomOnRectangle.IsChecked = true;
                    }
                    else
                    {
                        this.menuItem_ZoomOnRectangle.IsChecked = false;
                    }

                    if (((ConfigScanRectSettingViewModel)this.DataContext).IsDrawZoneChecked == true)
                    {
                        this.menuItem_DrawZone.IsChecked = true;
                    }
                    else
                    {
                        this.menuItem_DrawZone.IsChecked = false;
                    }
                };
                this.PreviewMouseRightButtonUp += this.handlerPrevMouseRightButtonUp;

                // Preview left press anywhere in MainGrid: when the ICR pop-up is shown and the
                // press is outside the saved zone, the pop-up is closed. The bounds are inclusive,
                // so a press exactly on an edge keeps it open.
                handlerGridViewerPrevMouseLeftButtonDown = (s, e) =>
                {

                    IInputElement element = s as IInputElement;

                    // Writes the same CurrentPosition field that the zoom-drag handlers use.
                    this.CurrentPosition = e.GetPosition(element);
                    if (VM.IsICRSettingVisible)
                    {
                        // Example: with a zone from (100, 50) to (300, 120), a press at (310, 80)
                        // closes the pop-up because X exceeds 300, while a press at (300, 80)
                        // keeps it.
                        if (this.CurrentPosition.X > dRectEndX || this.CurrentPosition.X < dRectStartX
                            || this.CurrentPosition.Y > dRectEndY || this.CurrentPosition.Y < dRectStartY)
                        {
                            bIsICRSettingVisible = false;
                            CloseICRSetting();
                        }
                    }
                };
                this.MainGrid.PreviewMouseLeftButtonDown += handlerGridViewerPrevMouseLeftButtonDown;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InitHandler.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Setup depends on the type name of the first workspace view model: metadata field
            // settings or separation settings. Any other type gets only the common tail (page
            // controller, magnifier and handlers). An empty workspace list makes the index throw,
            // and the catch skips all remaining setup.
            try
            {
                // ScanFieldView
                ObservableCollection<WorkspaceViewModel> wList = WorkSpaceInstance.Instance.getInstance();

                // 設定
                if (wList[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                {
                    ConfigMetaDataSettingView task = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                    ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)task.DataContext;
                    if (task != null)
                    {
                        // The parent's save, previous, next and close buttons stay disabled while
                        // this sub-view is open; Ruturn_MouseLeftButtonDown turns them back on.
                        task.ToolButtonView.SaveButton.IsEnabled = false;
                        task.ToolButtonView.PreviousButton.IsEnabled = false;
                        task.ToolButtonView.NextButton.IsEnabled = false;
                        task.ToolButtonView.CloseButton.IsEnabled = false;
                    }

                    if (vm != null)
                    {
                        this.FieldLIst.Visibility = System.Windows.Visibility.Hidden;
                        // Field names are appended in profile order, so combo index i matches
                        // FieldSettingsList[i]; FieldList_SelectionChanged indexes the list
                        // directly and relies on this.
                        for (int isfieldList = 0; isfieldList < vm.m_UsingdocumentProfileInfo.FieldSettingsList.Count; isfieldList++)
                        {
                            // The list is created on the first name. A list that already exists is
                            // appended to without clearing, so names already in it stay.
                            if (this.VM.FieldListCompressionList == null)
                            {
                                this.VM.FieldListCompressionList = new ObservableCollection<string>();
                                this.VM.FieldListCompressionList.Add(vm.m_UsingdocumentProfileInfo.FieldSettingsList[isfieldList].m_strFieldName);
                            }
                            else
                            {
                                this.VM.FieldListCompressionList.Add(vm.m_UsingdocumentProfileInfo.FieldSettingsList[isfieldList].m_strFieldName);
                            }
                        }
                        // Selects the current field by ID. If several entries share the ID the
                        // last one wins, and if none matches the selected index is left unchanged.
                        for (int isfieldList = 0; isfieldList < vm.m_UsingdocumentProfileInfo.FieldSettingsList.Count; isfieldList++)
                        {
                            if (vm.m_Field.m_strFieldID == vm.m_UsingdocumentProfileInfo.FieldSettingsList[isfieldList].m_strFieldID)
                            {
                                this.VM.FieldListSelectedCompressionIndex = isfieldList;
                            }
                        }
                        if (vm.m_Field != null)
                        {
                            // The caption is the field name, two spaces, and the field's type name
                            // from CommonFunc.
                            ImageInformation.Text =
                            vm.m_Field.m_strFieldName + "  " +
                            CommonFunc.GetFieldTypeName(vm.m_Field, vm.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
                            SetDisplayImage(vm.m_Field.FieldImage);
                            // The profile image index of the field's image becomes the parent's
                            // current page, so both views refer to the same page.
                            int iPageLocate = Utilities.Instance.GetDocumentProfileImageIndex(vm.m_Field.FieldImage);
                            vm.m_iCurrentPageIndex = iPageLocate;
                        }
                        // A field image with an empty scan channel puts the buttons into their
                        // initial state.
                        if (vm.m_Field.FieldImage != null && this.VM.ScanChannel.GetPageCount() <= 0)
                        {
                            this.VM.SetButtonStatusInitial();
                        }

                        // Marks the parent as showing sub-view page 3; the return handler sets it
                        // back to page 0.
                        vm.SubViewNum = CommonFunc.WIDGET_NUM_PAGE3;
                    }
                }
                // 分離
                else if (wList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    // For separation, the caption is either the detect-document or the
                    // detect-batch label plus the barcode or zonal OCR label. The image is the
                    // barcode image when m_bUseBarcodeSep is set and the OCR image otherwise. Both
                    // images must be non-null for a branch to apply.
                    FieldLIst.Visibility = System.Windows.Visibility.Hidden;
                    ConfigSeparationSettingView task = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);

                    if (task != null)
                    {
                        task.ToolButtonView.SaveButton.IsEnabled = false;
                        task.ToolButtonView.PreviousButton.IsEnabled = false;
                        task.ToolButtonView.NextButton.IsEnabled = false;
                        task.ToolButtonView.CloseButton.IsEnabled = false;

                        ((ConfigSeparationSettingViewModel)task.VM).SubViewNum = CommonFunc.WIDGET_NUM_PAGE1;
                    }

                    // When neither separator branch applies, this empty ConfigImage remains, and
                    // SetDisplayImage still loads it because it is not null.
                    ConfigImage configImage = new ConfigImage();
                    if (VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR &&
                        task.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage != null && task.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage != null)
                    {
                        if (VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                        {
                            ImageInformation.Text =
                                TELDANEX.AlnoRix.Capture.Properties.Strings.LabelSepDetectDoc + "  " + TELDANEX.AlnoRix.Capture.Properties.Strings.CheckConfigBarcode;
                        }
                        else if (VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                        {
                            ImageInformation.Text =
                                TELDANEX.AlnoRix.Capture.Properties.Strings.LabelSepDetectDoc + "  " + TELDANEX.AlnoRix.Capture.Properties.Strings.LabelZonalOCR;
                        }
                        if (task.VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep)
                        {
                            configImage = task.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage;
                        }
                        else
                        {
                            configImage = task.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage;
                        }
                    }
                    else if (VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR &&
                        task.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage != null &&
                        task.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage != null)
                    {
                        if (VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                        {
                            ImageInformation.Text =
                                TELDANEX.AlnoRix.Capture.Properties.Strings.LabelSepDetectBatch + "  " + TELDANEX.AlnoRix.Capture.Properties.Strings.CheckConfigBarcode;
                        }
                        else if (VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                        {
                            ImageInformation.Text =
                                TELDANEX.AlnoRix.Capture.Properties.Strings.LabelSepDetectBatch + "  " + TELDANEX.AlnoRix.Capture.Properties.Strings.LabelZonalOCR;
                        }

                        if (task.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep)
                        {
                            configImage = task.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage;
                        }
                        else
                        {
                            configImage = task.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage;
                        }
                    }
                    // The separation image is loaded and its profile index becomes the parent's
                    // current page, in the same way as the field branch.
                    SetDisplayImage(configImage);
                    int iPageLocate = Utilities.Instance.GetDocumentProfileImageIndex(configImage);
                    task.VM.m_iCurrentPageIndex = iPageLocate;

                    // After loading, an empty scan channel also resets the buttons to their
                    // initial state.
                    if (this.VM.ScanChannel.GetPageCount() <= 0)
                    {
                        this.VM.SetButtonStatusInitial();
                    }
                }

                this.m_bIsConfigScanRectWindowShow = true;

                // Create Page Controller
                UserControl pageController = this.ImageViewer.CreatePageController(true);
                // The page controller is pinned to the top left of controllerGrid with a 5 px left
                // margin.
                pageController.Margin = new Thickness(5, 0, 0, 0);
                pageController.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                pageController.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                this.controllerGrid.Children.Add(pageController);

                // The context menu's previous and next items reuse the image viewer's own
                // handlers, so they behave like its page buttons.
                this.menuItem_PrevPage.Click += this.ImageViewer.handlerPrev;
                this.menuItem_NextPage.Click += this.ImageViewer.handlerNext;


                // Builds the magnifier once per load; each call adds two more paths to ClipGrid's
                // children.
                SetMagnifierRect();

                //ハンドラ処理の初期化
                InitHandler();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UserControl_Loaded.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// 画面消去
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnloadedUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Disposes the image held by the static ViewImageInstance and clears the shown
                // flag.
                ViewImageInstance.DisposeImage();

                this.m_bIsConfigScanRectWindowShow = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UnloadedUserControl_Loaded.ErrorCode:{0}", ex.Message));
            }


        }

        /// <summary>
        /// 画像OCR結果を設定する
        /// </summary>
        /// <param name="configImage">画像設定情報</param>
        public void SetDisplayImage(ConfigImage configImage)
        {
            // Null input does nothing. When the scan channel has no pages and the profile job
            // exists, it pushes the document type to the channel, sets a callback argument, starts
            // a config review and a worker, then blocks in a modal SyncDialog. Afterwards it
            // builds a ScanMultiImageModel for the profile's image folder, hands it to
            // ImageViewer, sizes the image control to the loaded bitmap and shows the image panes
            // when the channel holds at least one page.
            if (configImage != null)
            {
                try
                {
                    //ScanChannelのサイズが0且つプロファイルを存在する場合
                    if (VM != null && this.VM.ScanChannel.GetPageCount() <= 0 && Utilities.Instance.ExistsPorfileConfigJob(VM.m_DocumentTypeInfo.m_strDocumentTypeXmlName))
                    {
                        // Runs only when the channel holds no pages and the profile has a config
                        // job.
                        this.VM.ScanChannel.UpdateDocumentTypeBean(VM.m_DocumentTypeInfo);
                        CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").SetCallBackArg(new CallBackArgument()); // コールバック設定
                        this.VM.ScanChannel.ConfigReview(VM.m_DocumentTypeInfo.m_strDocumentTypeXmlName);
                        // The dialog is created before the worker starts so that
                        // ConfigReviewWorkerCompleted has an object to mark complete; ShowDialog
                        // then blocks this method until the dialog closes.
                        syncDlg = new SyncDialog();
                        CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork),
                                                                       // SyncCompleteFunc
                                                                          new RunWorkerCompletedEventHandler(ConfigReviewWorkerCompleted), false, null);
                        if (syncDlg != null)
                        {
                            syncDlg.ShowDialog();
                        }
                    }

                    ScanMultiImageModel multiImageModel = new ScanMultiImageModel();
                    // The image folder is the profile folder joined with the document type XML
                    // name without its extension; for example, Invoice.xml gives the Invoice
                    // subfolder.
                    multiImageModel.m_strLocalImageFolderPath = System.IO.Path.Combine(CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings), System.IO.Path.GetFileNameWithoutExtension(VM.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                    // The selected index is the image's position in the profile, which makes the
                    // viewer open on that page.
                    multiImageModel.SelectedIndex = Utilities.Instance.GetDocumentProfileImageIndex(configImage);
                    multiImageModel.SetSourcePath(configImage);
                    // The page count is published globally before the model is set, and it is read
                    // again below to decide pane visibility.
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = this.VM.ScanChannel.GetPageCount();
                    // Info log entries bracket SetModel, so its duration can be measured from the
                    // log.
                    LoggerPSC.Default.Info(string.Format("ConfigScanRectSetting.xaml.cs S0D004 {0}", VM.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                    ImageViewer.SetModel(multiImageModel);
                    LoggerPSC.Default.Info(string.Format("ConfigScanRectSetting.xaml.cs E0D004 {0}", VM.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                    ImageViewer.DelayLoad(false);
                    ImageViewer.DisplayRect(false);
                    // Control size comes from the bitmap that ViewImageInstance holds after
                    // loading; with no bitmap, the previous size stays.
                    TransformedBitmap bitmap = ViewImageInstance.getImage();
                    if (bitmap != null)
                    {
                        this.ImageViewer.multiImageControl.Height = ViewImageInstance.getImage().Height;
                        this.ImageViewer.multiImageControl.Width = ViewImageInstance.getImage().Width;
                    }


                    // With a page count of zero the panes keep their earlier visibility; they are
                    // only switched to visible, never hidden, here.
                    if (this.VM != null && GlobalVariablesModel.m_iDisplaySharpTotalCount > 0)
                    {
                        this.VM.MImageVisibility = System.Windows.Visibility.Visible;
                        this.VM.MainImageVisibility = System.Windows.Visibility.Visible;
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to SetDisplayImage.ErrorCode:{0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// 通知処理バック処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void ConfigReviewWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when the review worker finishes and marks the wait dialog complete; the null
            // check covers a completion when no dialog exists.
            if (syncDlg != null)
            {
                syncDlg.Complete = true;
            }
        }

        /// <summary>
        /// 丸い虫眼鏡をマウス相対位置へ移動する
        /// </summary>
        /// <param name="position">座標</param>
        private void MoveMagnifier(Point position)
        {
            // Centres the scale transform and a 150 square clip on the point. For (200, 100), the
            // clip spans (125, 25) to (275, 175), enlarged 1.8 times about (200, 100).
            try
            {
                this.ScaleTr.CenterX = position.X;
                this.ScaleTr.CenterY = position.Y;

                this.ClipRctGeo.Rect = new Rect(position.X - 75, position.Y - 75, 150, 150);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MoveMagnifier.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// 丸い虫眼鏡グリッドの表示
        /// </summary>
        private void SetMagnifierVisibility()
        {
            try
            {
                // The current bitmap is copied into ClipImage on every call, so the magnifier
                // always shows the page displayed now.
                this.ClipImage.Source = ViewImageInstance.getImage();

                if (this.ClipGrid.Visibility != System.Windows.Visibility.Visible)
                {
                    this.ClipGrid.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetVisibleMagnifier.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// マウスがメイン画面から離脱した場合に丸い虫眼鏡を非表示にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hiding the magnifier does not change the check box, so it reappears on the next
            // mouse enter or move.
            try
            {
                this.ClipGrid.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_MouseLeave.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// タッチがメイン画面へ入場した場合に丸い虫眼鏡を表示させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainGrid_TouchEnter(object sender, TouchEventArgs e)
        {
            // The test uses == false, so a null, indeterminate check box state still lets the
            // magnifier run.
            try
            {
                // Magnifier No Display
                if (this.checkBoxMagnifier.IsChecked == false)
                {
                    return;
                }

                // Touch coordinates are taken relative to ClipGrid, the same space as the clip
                // geometry and the scale centre.
                MoveMagnifier(e.GetTouchPoint(this.ClipGrid).Position);

                SetMagnifierVisibility();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_TouchEnter.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// タッチがメイン画面から離脱した場合に丸い虫眼鏡を移動する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainGrid_TouchMove(object sender, TouchEventArgs e)
        {
            // Same flow as the mouse move handler, for touch: move the magnifier, then show it
            // only if it is hidden.
            try
            {
                // Magnifier No Display
                if (this.checkBoxMagnifier.IsChecked == false)
                {
                    return;
                }

                MoveMagnifier(e.GetTouchPoint(this.ClipGrid).Position);

                if (this.ClipGrid.Visibility != System.Windows.Visibility.Visible)
                {
                    SetMagnifierVisibility();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_TouchMove.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// タッチがメイン画面から離脱した場合に丸い虫眼鏡を非表示させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainGrid_TouchLeave(object sender, TouchEventArgs e)
        {

            // A touch that leaves MainGrid hides the magnifier without changing the check box.
            try
            {
                this.ClipGrid.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_TouchLeave.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// 丸い虫眼鏡を移動する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClipGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves inside ClipGrid itself also drive the magnifier, because ClipGrid covers the
            // image while it is shown.
            try
            {
                // Magnifier No Display
                if (this.checkBoxMagnifier.IsChecked == false)
                {
                    return;
                }
                MoveMagnifier(e.GetPosition(this.ClipGrid));

                if (this.ClipGrid.Visibility != System.Windows.Visibility.Visible)
                {
                    SetMagnifierVisibility();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ClipGrid_MouseMove.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// In zoom-on-rectangle mode, the pointer is clamped into MainGrid and the selection
        /// rectangle is redrawn from the press point to it; otherwise the move drives the
        /// magnifier.
        /// </summary>
        private void MainGrid_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Zoom selected rect
                if (((ConfigScanRectSettingViewModel)this.DataContext).IsZoomOnRectangleChecked == true)
                {
                    IInputElement element = sender as IInputElement;

                    this.CurrentPosition = e.GetPosition(element);
                    // check position
                    int iWidth = (int)this.MainGrid.ActualWidth;
                    int iHeight = (int)this.MainGrid.ActualHeight;
                    // Clamp example: with an 800-wide grid, X = -12 becomes 0 and X = 815 becomes
                    // 800. The grid size is truncated to int before comparing.
                    if (this.CurrentPosition.X < 0)
                    {
                        this.CurrentPosition.X = 0;
                    }
                    else if (this.CurrentPosition.X > iWidth)
                    {
                        this.CurrentPosition.X = iWidth;
                    }

                    if (this.CurrentPosition.Y < 0)
                    {
                        this.CurrentPosition.Y = 0;
                    }
                    else if (this.CurrentPosition.Y > iHeight)
                    {
                        this.CurrentPosition.Y = iHeight;
                    }
                    // This is where we draw our square
                    UpdateDragSelectionRect(this.previousPoint, this.CurrentPosition);
                }
                else
                {
                    // Magnifier No Display
                    if (this.checkBoxMagnifier.IsChecked == false)
                    {
                        return;
                    }
                    MoveMagnifier(e.GetPosition(this.ClipGrid));

                    if (this.ClipGrid.Visibility != System.Windows.Visibility.Visible)
                    {
                        SetMagnifierVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_MouseMove.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        ///   Zoom rect.
        /// </summary>
        private void MainGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Leaves early when zoom mode is off or a click on the zoom view has just closed it.
            try
            {
                if (((ConfigScanRectSettingViewModel)this.DataContext).IsZoomOnRectangleChecked == false ||
                    this.bDoZoomOnRectangle == true)
                {
                    return;
                }

                if (((ConfigScanRectSettingViewModel)this.DataContext).IsZoomOnRectangleChecked == true)
                {
                    // double click will reset the zoom
                    DateTime tapEndTime = DateTime.Now;
                    TimeSpan elapsedTime = tapEndTime - lastTapTime;

                    // A release within 300 ms of the press counts as a tap and does not zoom. A
                    // longer press whose end point differs from its start calls AdjustBigImage.
                    // The selection rectangle is hidden either way.
                    if (elapsedTime.TotalMilliseconds > 300)
                    {
                        IInputElement element = sender as IInputElement;
                        // Taken relative to the sender and not clamped here, unlike the positions
                        // in MainGrid_MouseMove.
                        this.CurrentPosition = e.GetPosition(element);
                        if (this.CurrentPosition != this.previousPoint)
                        {
                            this.AdjustBigImage();
                        }
                    }
                    this.selectionRectangle.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_MouseLeftButtonUp.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Zoom rect image
        /// </summary>
        private void AdjustBigImage()
        {
            try
            {
                // calc zoom param by selection
                double px1 = this.previousPoint.X;
                double py1 = this.previousPoint.Y;
                double px2 = this.CurrentPosition.X;
                double py2 = this.CurrentPosition.Y;
                // Absolute values make the size independent of drag direction.
                double width = Math.Abs(px2 - px1);
                double height = Math.Abs(py1 - py2);

                this.VM.zoomOnRectangleWidth = width;
                this.VM.zoomOnRectangleHeight = height;
                // Rect(Point, Point) normalises the corners, so dragging from (300, 200) to (100,
                // 50) passes a top-left of (100, 50) with a size of 200 by 150.
                Rect drawReact = new Rect(this.previousPoint, this.CurrentPosition);
                ((ConfigScanRectSettingViewModel)this.DataContext).ChangeZoomOnRectangleRange(new Point(drawReact.X, drawReact.Top), true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AdjustBigImage.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        ///   Initiates drag selection process.
        /// </summary>
        private void MainGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Ignored while the zoom view is already shown or zoom mode is off, so a click on
                // the zoom view cannot start a new selection.
                if (this.VM.ZoomOnRectangleVisibility == true ||
                    this.VM.IsZoomOnRectangleChecked != true)
                {
                    return;
                }

                // double click will reset the zoom
                lastTapTime = DateTime.Now;

                IInputElement element = sender as IInputElement;
                // store start position
                this.previousPoint = e.GetPosition(element);

                // validat position
                int iWidth = (int)this.MainGrid.ActualWidth;
                int iHeight = (int)this.MainGrid.ActualHeight;
                // Presses outside MainGrid's bounds return before the rectangle is shown, but
                // previousPoint has already been overwritten.
                if (this.previousPoint.X < 0 || this.previousPoint.X > iWidth)
                {
                    return;
                }
                if (this.previousPoint.Y < 0 || this.previousPoint.Y > iHeight)
                {
                    return;
                }

                // Starts from a zero-size visible rectangle that MainGrid_MouseMove then grows.
                this.selectionRectangle.Width = 0.0;
                this.selectionRectangle.Height = 0.0;
                this.selectionRectangle.Visibility = Visibility.Visible;

                // Clears the flag set when the zoom view was closed, so the coming release may
                // zoom again.
                this.bDoZoomOnRectangle = false;

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_MouseLeftButtonDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// マウスがメイン画面から退出した後、丸い虫眼鏡を移動させて表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            // On entry, the magnifier is moved to the pointer before it is made visible, so it
            // does not appear first at its old place.
            try
            {
                // Magnifier No Display
                if (this.checkBoxMagnifier.IsChecked == false)
                {
                    return;
                }
                MoveMagnifier(e.GetPosition(this.ClipGrid));

                SetMagnifierVisibility();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_MouseEnter.ErrorCode:{0}", ex.Message));
            }

        }

        private void ClipGridZoom_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A click on the shown zoom view hides it and flags that click, so the button-up
                // that follows does not start a new zoom.
                if (this.VM.ZoomOnRectangleVisibility == true)
                {
                    this.VM.ZoomOnRectangleVisibility = false;
                    bDoZoomOnRectangle = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ClipGridZoom_MouseDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 丸い虫眼鏡がマウスの画面消失時に非表示させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClipGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving ClipGrid hides the magnifier; the check box stays as it is.
            try
            {
                this.ClipGrid.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ClipGrid_MouseLeave.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// 丸い虫眼鏡がタッチ画面に位置を移動して移動する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClipGrid_TouchMove(object sender, TouchEventArgs e)
        {
            // Touch moves over ClipGrid keep the magnifier following the finger, the same as in
            // MainGrid_TouchMove.
            try
            {
                // Magnifier No Display
                if (this.checkBoxMagnifier.IsChecked == false)
                {
                    return;
                }

                MoveMagnifier(e.GetTouchPoint(this.ClipGrid).Position);

                if (this.ClipGrid.Visibility != System.Windows.Visibility.Visible)
                {
                    SetMagnifierVisibility();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ClipGrid_TouchMove.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// 丸い虫眼鏡がタフからの離脱過後に非表示にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClipGrid_TouchLeave(object sender, TouchEventArgs e)
        {
            // Hides the magnifier when a touch leaves ClipGrid.
            try
            {
                this.ClipGrid.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ClipGrid_TouchLeave.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// リターンタブのボタンを押下時に画面の遷移
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ボタン押下イベント</param>
        private void Ruturn_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Reverses the load. It re-enables the parent's tool buttons, restores its selected
            // field, resets the scanner name to DEFAULT, shows the settings panel, collapses and
            // clears the scan panel, and sets sub-view page 0.
            try
            {
                // ScanFieldView
                ObservableCollection<WorkspaceViewModel> wList = WorkSpaceInstance.Instance.getInstance();
                if (wList[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                {
                    ConfigMetaDataSettingView task = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                    if (task != null)
                    {
                        // Save first follows the check of the working profile against its
                        // read-only copy, and bIsSaveButtonEnable then forces it on.
                        task.ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(task.VM.m_ReadOnlydocumentProfile, task.VM.m_UsingdocumentProfileInfo, false);
                        task.ToolButtonView.PreviousButton.IsEnabled = true;
                        task.ToolButtonView.NextButton.IsEnabled = true;
                        task.ToolButtonView.CloseButton.IsEnabled = true;
                        if (VM.bIsSaveButtonEnable)
                        {
                            task.ToolButtonView.SaveButton.IsEnabled = true;
                        }
                    }
                    // The parent's selected field is found by ID; with duplicate IDs, the last
                    // match wins.
                    for (int isfield = 0; isfield < task.VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count; isfield++)
                    {
                        if (task.VM.m_UsingdocumentProfileInfo.FieldSettingsList[isfield].m_strFieldID == task.VM.m_Field.m_strFieldID)
                        {
                            task.VM.SelectedFieldIndex = isfield;
                        }
                    }
                    // Exceptions from SetScannerName are swallowed, so the panels are still
                    // swapped back.
                    try
                    {
                        Utilities.Instance.DocumentBeanChannel.SetScannerName(ref task.VM.m_UsingdocumentProfileInfo, false, "DEFAULT", true);
                    }
                    catch
                    {
                    }
                    task.VM.SetFieldSettingList();
                    task.MetaDataSettings.Visibility = System.Windows.Visibility.Visible;
                    task.MetaDataScan.Visibility = System.Windows.Visibility.Collapsed;
                    task.MetaDataScan.Children.Clear();
                    task.VM.SubViewNum = CommonFunc.WIDGET_NUM_PAGE0;
                }
                else if (wList[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    ConfigSeparationSettingView task = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                    if (task != null)
                    {
                        task.ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(task.VM.m_ReadOnlydocumentProfile, task.VM.m_UsingdocumentProfileInfo, false);
                        task.ToolButtonView.PreviousButton.IsEnabled = true;
                        task.ToolButtonView.NextButton.IsEnabled = true;
                        task.ToolButtonView.CloseButton.IsEnabled = true;
                        if (VM.bIsSaveButtonEnable)
                        {
                            task.ToolButtonView.SaveButton.IsEnabled = true;
                        }
                    }

                    try
                    {
                        Utilities.Instance.DocumentBeanChannel.SetScannerName(ref task.VM.m_UsingdocumentProfileInfo, false, "DEFAULT", true);
                    }
                    catch
                    {
                    }

                    // For separation, the scan container is emptied and the visibility properties
                    // on the view model swap the panels.
                    ConfigSeparationSettingViewModel viewModel = (ConfigSeparationSettingViewModel)task.DataContext;
                    task.SeparationScan.Children.Clear();
                    viewModel.ShowSeparationSettings = Visibility.Visible;
                    viewModel.ShowSeparationScan = Visibility.Collapsed;
                    task.VM.SubViewNum = CommonFunc.WIDGET_NUM_PAGE0;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Ruturn_MouseLeftButtonDown.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// 丸い虫眼鏡を初期化する
        /// </summary>
        private void SetMagnifierRect()
        {

            // Builds the magnifier from two paths that draw ClipRctGeo, the same geometry ClipGrid
            // uses as its clip, and then applies a 1.8 times scale and hides the grid. The 120
            // square set here lasts only until the first MoveMagnifier call makes it 150.
            try
            {
                this.ClipRctGeo.Rect = new Rect(0, 0, 120, 120);
                this.ClipPath.Stroke = Brushes.Gainsboro;
                this.ClipPath.StrokeThickness = 2;
                this.ClipPath.Data = ClipRctGeo;
                this.ClipGrid.Children.Add(ClipPath);

                // The shadow is added after the border, so its 4 px dark stroke is drawn over the
                // 2 px light one.
                Path shadow = new Path();
                shadow.Stroke = Brushes.DarkSlateGray;
                shadow.StrokeThickness = 4;
                shadow.Data = ClipRctGeo;
                this.ClipGrid.Children.Add(shadow);

                this.ClipGrid.Clip = ClipRctGeo;

                this.ScaleTr.ScaleX = 1.8;
                this.ScaleTr.ScaleY = 1.8;
                this.ClipGrid.RenderTransform = ScaleTr;

                this.ClipGrid.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetMagnifierRect.ErrorCode:{0}", ex.Message));
            }


        }

        /// <summary>
        /// クリックミの「スキャン」、体制の「追加スキャン」の選択
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void ScanPanelChecked(object sender, RoutedEventArgs e)
        {
            // Each panel-checked handler below passes its own process type to
            // SetStoryboardUnchecked on the view model.
            try
            {
                ((ConfigScanRectSettingViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.SCAN);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// クリックミ「置換スキャン」の選択
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void ReplaceScanPanelChecked(object sender, RoutedEventArgs e)
        {
            // Passes REPLACESCAN as the process type.
            try
            {
                ((ConfigScanRectSettingViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.REPLACESCAN);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScanPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Passes FITTOSIZE as the process type.
        /// </summary>
        private void FitToScalePanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ConfigScanRectSettingViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.FITTOSIZE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FitToScalePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Passes FITTOWIDTH as the process type.
        /// </summary>
        private void FitToWidthPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ConfigScanRectSettingViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.FITTOWIDTH);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FitToWidthPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Passes FITTOWHOE as the process type.
        /// </summary>
        private void FitToWholePanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ConfigScanRectSettingViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.FITTOWHOE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FitToWholePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// クリックミ「回転」の選択
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void RotatePanelChecked(object sender, RoutedEventArgs e)
        {
            // Passes ROTATION as the process type.
            try
            {
                ((ConfigScanRectSettingViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ROTATION);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RotatePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// クリックミ「回転-90度」の選択
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void RotateNegative90PanelChecked(object sender, RoutedEventArgs e)
        {
            // Passes ROTATIONNEGATIVE90 as the process type.
            try
            {
                ((ConfigScanRectSettingViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ROTATIONNEGATIVE90);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RotateNegative90PanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// クリックミ「回転-180度」の選択
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void Rotate180PanelChecked(object sender, RoutedEventArgs e)
        {
            // Passes ROTATION180 as the process type.
            try
            {
                ((ConfigScanRectSettingViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ROTATION180);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Rotate180PanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Places the selection rectangle by its margin and size. Rect(pt1, pt2) normalises the
        /// direction, so (50, 80) to (20, 30) puts the rectangle at (20, 30) with a size of 30 by
        /// 50.
        /// </summary>
        private void UpdateDragSelectionRect(Point pt1, Point pt2)
        {
            try
            {
                Rect rect = new Rect(pt1, pt2);
                this.selectionRectangle.Margin = new Thickness(rect.X, rect.Y, 0, 0);
                this.selectionRectangle.Width = rect.Width;
                this.selectionRectangle.Height = rect.Height;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateDragSelectionRectBrowse.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// 虫眼鏡のチェックのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void MagnifierChecked(object sender, RoutedEventArgs ex)
        {
            // Return and the field list are disabled while the magnifier is checked and re-enabled
            // when it is unchecked.
            this.ReturnButton.IsEnabled = false;
            this.FieldLIst.IsEnabled = false;
        }

        /// <summary>
        /// 虫眼鏡の未チックのハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void MagnifierUnChecked(object sender, RoutedEventArgs ex)
        {
            this.ReturnButton.IsEnabled = true;
            this.FieldLIst.IsEnabled = true;
        }


        /// <summary>
        /// 範囲拡大のチェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void ZoomOnRectangleChecked(object sender, RoutedEventArgs ex)
        {
            // The zoom-on-rectangle check disables return and the field list in the same way as
            // the magnifier check.
            this.ReturnButton.IsEnabled = false;
            this.FieldLIst.IsEnabled = false;
        }

        /// <summary>
        /// 範囲拡大のチック除去
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void ZoomOnRectangleUnChecked(object sender, RoutedEventArgs ex)
        {
            this.ReturnButton.IsEnabled = true;
            this.FieldLIst.IsEnabled = true;
        }

        /// <summary>
        /// Ctrl+マウスホイール
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">マウスホイールイベント</param>
        public void MainGrid_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Zooms only after the preview key handler has seen Ctrl. A negative delta zooms out,
            // and zero or positive zooms in. Scrolling is blocked around each step.
            try
            {
                // 打ち鍵 Ctrlかどうか
                if (this.bCtrlPressed == false)
                {
                    return;
                }

                // マウスホイールを｢+｣
                double deltaValue = e.Delta;
                if (deltaValue < 0)
                {
                    // 縮小
                    TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = false;
                    ((ConfigScanRectSettingViewModel)this.DataContext).SliderMinus();
                    TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = true;
                }
                else
                {
                    // 倍率をアップする
                    TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = false;
                    ((ConfigScanRectSettingViewModel)this.DataContext).SliderPlus();
                    TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_MouseWheel.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// メイン画面をマウスを空押しの場合、すべてメニューを非選択にする
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">マウス押下イベント</param>
        private void MainGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any button press in MainGrid passes NONE to SetStoryboardUnchecked.
            try
            {
                ((ConfigScanRectSettingViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_MouseDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns the first item's FieldResult from the right panel. It returns an empty string
        /// when that panel has another context, has no items, or throws.
        /// </summary>
        private string GetScanFieldViewModelTestShowString()
        {
            string strShowString = string.Empty;

            try
            {
                var vm = this.RightPanel.DataContext as ScanFieldViewModel;
                if (vm != null && vm.itemViewModel != null && vm.itemViewModel.Count > 0)
                {
                    strShowString = vm.itemViewModel[0].FieldResult;
                }
            }
            catch
            {

            }

            return strShowString;
        }

        /// <summary>
        /// Writes only to the first item, and silently does nothing when there is none or an
        /// exception occurs.
        /// </summary>
        public void SetcanFieldViewModelTestShowString(string strShowString)
        {
            try
            {
                var vm = this.RightPanel.DataContext as ScanFieldViewModel;
                if (vm != null && vm.itemViewModel != null && vm.itemViewModel.Count > 0)
                {
                    vm.itemViewModel[0].FieldResult = strShowString;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Other field types leave an empty string, which is written to all three fields.
        /// </summary>
        private void SetcanFieldViewModelShowFieldType(Proc.Interface.Bean.Field field)
        {
            try
            {
                // Maps the field type to a localised label and writes the same label to the first
                // item's type name, type and keywords.
                string strShowString = string.Empty;

                if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                {
                    // 手入力
                    strShowString = TELDANEX.AlnoRix.Capture.Properties.Strings.StrManualEntry;
                }
                else if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                {
                    //  ゾーン あおOCR
                    strShowString = TELDANEX.AlnoRix.Capture.Properties.Strings.LabelZonalOCR;
                }
                else if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                {
                    // バーコード
                    strShowString = TELDANEX.AlnoRix.Capture.Properties.Strings.CheckConfigBarcode;
                }
                else if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                {
                    //  JSON解析
                    strShowString = TELDANEX.AlnoRix.Capture.Properties.Strings.MetaDataJSONParsing;
                }

                var vm = this.RightPanel.DataContext as ScanFieldViewModel;
                if (vm != null && vm.itemViewModel != null && vm.itemViewModel.Count > 0)
                {
                    vm.itemViewModel[0].FieldTypeName = strShowString;
                    vm.itemViewModel[0].FieldType = strShowString;
                    vm.itemViewModel[0].FieldKeywords = strShowString;
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Index -1, a cleared selection, is ignored. The combo index goes straight into
        /// FieldSettingsList, which relies on the load-time fill order. A new selection updates the
        /// parent's current field and page, then the right panel's type and test string, and
        /// finally reloads the image.
        /// </summary>
        private void FieldList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var combobox = sender as ComboBox;
                if (combobox != null)
                {
                    int selectedIndex = combobox.SelectedIndex;
                    if (selectedIndex >= 0)
                    {
                        ObservableCollection<WorkspaceViewModel> wList = WorkSpaceInstance.Instance.getInstance();

                        // 設定
                        if (wList[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                        {
                            ConfigMetaDataSettingView task = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);

                            if (task != null)
                            {
                                ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)task.DataContext;
                                if (vm != null)
                                {
                                    // A combo index past the end of the list throws into the catch
                                    // and leaves the previous field in place.
                                    vm.m_Field = vm.m_UsingdocumentProfileInfo.FieldSettingsList[selectedIndex];
                                    int iPageLocate = Utilities.Instance.GetDocumentProfileImageIndex(vm.m_Field.FieldImage);
                                    vm.m_iCurrentPageIndex = iPageLocate;

                                    SetcanFieldViewModelShowFieldType(vm.m_Field);
                                    SetcanFieldViewModelTestShowString(vm.m_Field.FieldImage.m_strTestShowString);

                                    SetDisplayImage(vm.m_Field.FieldImage);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FieldList_SelectionChanged.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Set to 1 by the keydown case when its key code matches, and reset to 0 by any message
        /// that neither case handles.
        /// </summary>
        private int iKeyDown;
        /// <summary>
        /// Has the shape of a window procedure hook. It never sets handled and always returns zero,
        /// so every message continues to normal processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            try
            {
                switch (msg)
                {
                    // A keydown of another key leaves the flag unchanged, because only the default
                    // case clears it.
                    case 0x100:
                        {
                            // keydown
                            if ((int)wParam == 0x11)
                            {
                                // ctrl
                                this.iKeyDown = 1;
                            }
                            break;
                        }
                    // Acts only while the flag is still set; any unhandled message in between
                    // clears it.
                    case 0x20a:
                        {
                            if (this.iKeyDown == 1)
                            {
                                // The sign of wParam picks zoom out (negative) or zoom in
                                // (positive), and zero does nothing.
                                if ((int)wParam < 0)
                                {
                                    TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = false;
                                    ((ConfigScanRectSettingViewModel)this.DataContext).SliderMinus();
                                    TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = true;
                                }
                                else if ((int)wParam > 0)
                                {
                                    TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = false;
                                    ((ConfigScanRectSettingViewModel)this.DataContext).SliderPlus();
                                    TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = true;
                                }
                            }
                            break;
                        }
                    default:
                        {
                            this.iKeyDown = 0;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WndProc.ErrorCode:{0}", ex.Message));
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Toggles the flag, lets the view model apply the change, and hides the magnifier when the
        /// flag ends up false.
        /// </summary>
        private void menuItem_Magnifer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.VM.IsMagnifierChecked = !this.VM.IsMagnifierChecked;
                ((ConfigScanRectSettingViewModel)this.DataContext).Magnifier();
                if (((ConfigScanRectSettingViewModel)this.DataContext).IsMagnifierChecked == false)
                {
                    ClearMagnifer();
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to menuItem_Magnifer_Click.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Turning zoom-on-rectangle off also clears the magnifier flag, through ClearMagnifer.
        /// </summary>
        private void menuItem_ZoomOnRectangle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.VM.IsZoomOnRectangleChecked = !this.VM.IsZoomOnRectangleChecked;
                ((ConfigScanRectSettingViewModel)this.DataContext).ZoomOnRectangle();
                if (((ConfigScanRectSettingViewModel)this.DataContext).IsZoomOnRectangleChecked == false)
                {
                    ClearMagnifer();
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to menuItem_ZoomOnRectangle_Click.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Turning zone drawing off from the menu also clears the magnifier flag and hides
        /// ClipGrid.
        /// </summary>
        private void menuItem_DrawZone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.VM.IsDrawZoneChecked = !this.VM.IsDrawZoneChecked;
                ((ConfigScanRectSettingViewModel)this.DataContext).DrawZone();
                if (((ConfigScanRectSettingViewModel)this.DataContext).IsDrawZoneChecked == false)
                {
                    ClearMagnifer();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to menuItem_DrawZone_Click.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Resets the magnifier flag and hides ClipGrid; called when any of the three menu modes
        /// ends up switched off.
        /// </summary>
        public void ClearMagnifer()
        {
            try
            {
                this.VM.IsMagnifierChecked = false;
                this.ClipGrid.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ClearMagnifer.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Hides the pop-up through the view model, then removes the children of ICRSettingView.
        /// </summary>
        public void CloseICRSetting()
        {
            try
            {
                this.VM.IsICRSettingVisible = false;
                //ICRSettingへルファーを消去する
                if ((this.ICRSettingView != null)
                    && (this.ICRSettingView.Children != null))
                {
                    this.ICRSettingView.Children.Clear();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CloseICRSetting.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ICRSettingへを作成する
        /// </summary>
        /// <param name="rectStart">開始ポイント</param>
        /// <param name="rectEnd">終了ポイント</param>
        public void CreateICRSetting(Point rectStart, Point rectEnd)
        {
            // Saves the zone corners, reads the scroll offsets, viewport and image-control size on
            // the main window's dispatcher, and converts the zone into viewport coordinates. It
            // then picks ICRSettingX and ICRSettingY for the pop-up. A zone wholly out of view
            // hides the pop-up; otherwise it is shown only while bIsICRSettingVisible is true.
            try
            {
                //新座表を記録する
                this.dRectStartX = rectStart.X;
                this.dRectStartY = rectStart.Y;
                this.dRectEndX = rectEnd.X;
                this.dRectEndY = rectEnd.Y;
                double arrowX = 0;
                double arrowY = 0;
                double arrowRectEndX = 0;
                double arrowRectEndY = 0;
                //主画面質量
                double dViewWidth = 0;
                double dViewHeight = 0;
                //画像サイズ
                double dImageViewWidth = 0;
                double dImageViewHeight = 0;

                // Dispatcher.Invoke runs synchronously, so the locals are filled before they are
                // used below; Loaded priority lets queued work of higher priority, such as layout,
                // finish first.
                App.mainWin.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Loaded, (Action<string>)(s =>
                {
                    dHorizontalOffset = scrollViewer1.HorizontalOffset;
                    dVerticalOffset = scrollViewer1.VerticalOffset;
                    dViewWidth = scrollViewer1.ViewportWidth;
                    dViewHeight = scrollViewer1.ViewportHeight;
                    dImageViewWidth = ImageViewer.multiImageControl.Width;
                    dImageViewHeight = ImageViewer.multiImageControl.Height;

                }), "");

                // When the image is narrower than the viewport it sits centred, so X is shifted by
                // half the spare width; otherwise the horizontal scroll is subtracted. A viewport
                // of 1000, an image of 600 and a zone start of 50 give arrowX = 250.
                if (dViewWidth >= dImageViewWidth)
                {
                    arrowX = (dViewWidth - dImageViewWidth) / 2 + dRectStartX;
                    arrowRectEndX = (dViewWidth - dImageViewWidth) / 2 + dRectEndX;
                }
                else
                {
                    arrowX = dRectStartX - dHorizontalOffset;
                    arrowRectEndX = dRectEndX - dHorizontalOffset;
                }

                // Y always subtracts the vertical scroll, without any centring.
                arrowY = dRectStartY - dVerticalOffset;
                arrowRectEndY = dRectEndY - dVerticalOffset;

                //領域座標が表示枠を超えた場合
                if (arrowX > dViewWidth || arrowY > dViewHeight || arrowRectEndX < 0 || arrowRectEndY < 0)
                {
                    // Out of view means the zone starts right of or below the viewport, or ends
                    // left of or above it.
                    VM.IsICRSettingVisible = false;
                }
                else
                {
                    TransformedBitmap source = ViewImageInstance.getImage();
                    // Placement order: below the zone if the scaled image has at least 85 below
                    // it, else at the zone's level if it starts at least 85 down, else to its
                    // right if 150 fits, else to its left, else at the viewport centre. In each
                    // case X is kept so that 150 of width stays in view.
                    if (source != null)
                    {
                        //画像縮小座標
                        double dImageWidth = source.Width * VM.zoomScale;
                        double dImageHeight = source.Height * VM.zoomScale;

                        //実際の画像座標に座標を拡大する
                        if (dViewWidth >= dImageViewWidth && dViewHeight >= dImageViewHeight)
                        {
                            // When the whole image fits, the spare viewport height is added, so
                            // the room-below test also counts empty viewport; for example, a
                            // viewport of 800, a control of 600 and an image of 600 give 800.
                            dImageHeight = dImageHeight + dViewHeight - dImageViewHeight;
                        }

                        //参照矢印ポジション調整する
                        //下級部分間>=矢印描画部分高さ
                        if ((dImageHeight - dRectEndY) >= 85)
                        {
                            //参照矢印表示スペースが上が領域の下まで変更、下位スペース不足
                            if ((dViewHeight - arrowRectEndY) < 75)
                            {
                                //参照矢印表示スペース正面不足
                                if ((dViewWidth - arrowX) < 150)
                                {
                                    //右横へを動かす
                                    VM.ICRSettingX = (int)(dViewWidth - 150);
                                }
                                else if (arrowX < 0)
                                {
                                    //左横へを動かす
                                    VM.ICRSettingX = 0;
                                }
                                else
                                {
                                    // If fewer than 75 viewport pixels remain below the zone, X
                                    // follows the zone, shifted inward to keep 150 in view, and Y
                                    // is pinned at viewport height plus 50.
                                    VM.ICRSettingX = (int)arrowX;
                                }
                                VM.ICRSettingY = (int)dViewHeight + 50;
                            }
                            else
                            {
                                //参照矢印表示スペース正面不足
                                if ((dViewWidth - arrowX) < 150)
                                {
                                    //右横へを動かす
                                    VM.ICRSettingX = (int)(dViewWidth - 150);
                                    // Otherwise Y is 125 below the zone's end. In a viewport 1000
                                    // wide, an arrowX of 900 leaves only 100, so X becomes 850.
                                    VM.ICRSettingY = (int)(arrowRectEndY + 125);
                                }
                                else if (arrowX < 0)
                                {
                                    //左横へを動かす
                                    VM.ICRSettingX = 0;
                                    VM.ICRSettingY = (int)(arrowRectEndY + 125);
                                }
                                else
                                {
                                    VM.ICRSettingX = (int)arrowX;
                                    VM.ICRSettingY = (int)(arrowRectEndY + 125);
                                }
                            }
                        }
                        else if (dRectStartY >= 85)
                        {
                            //参照矢印表示スペースが下行開始座標を上位不足
                            if (arrowY < 85)
                            {
                                //参照矢印表示スペース正面不足
                                if ((dViewWidth - arrowX) < 150)
                                {
                                    //右横へを動かす
                                    VM.ICRSettingX = (int)(dViewWidth - 150);
                                }
                                else if (arrowX < 0)
                                {
                                    //左横へを動かす
                                    VM.ICRSettingX = 0;
                                }
                                else
                                {
                                    // When the zone starts within 85 pixels of the viewport top, Y
                                    // is fixed at 120.
                                    VM.ICRSettingX = (int)arrowX;
                                }
                                VM.ICRSettingY = 120;
                            }
                            else
                            {
                                //参照矢印表示スペースが正面書く
                                if ((dViewWidth - arrowX) < 150)
                                {
                                    VM.ICRSettingX = (int)(dViewWidth - 150);
                                    // Otherwise Y is 40 below the zone's start, with X clamped the
                                    // same way.
                                    VM.ICRSettingY = (int)(arrowY + 40);
                                }
                                else if (arrowX < 0)
                                {
                                    VM.ICRSettingX = 0;
                                    VM.ICRSettingY = (int)(arrowY + 40);
                                }
                                else
                                {
                                    VM.ICRSettingX = (int)arrowX;
                                    VM.ICRSettingY = (int)(arrowY + 40);
                                }
                            }
                        }
                        //右横をスペースする
                        else if ((dViewWidth >= dImageViewWidth && (dViewWidth - arrowRectEndX) >= 150) ||
                            (dViewWidth < dImageViewWidth && (dImageWidth - dRectEndX) >= 150))
                        {
                            //参照矢印表示スペースが右横を不足
                            if ((dViewWidth - arrowRectEndX) < 150)
                            {
                                // Right-side room is measured in the viewport when the image is
                                // centred, and in the scaled image when it scrolls. X is 10 right
                                // of the zone's end, or viewport width minus 150 when the viewport
                                // lacks room. Y is 120 when the zone's top is scrolled above view,
                                // else 120 below the zone's start.
                                if (arrowY < 0)
                                {
                                    VM.ICRSettingX = (int)(dViewWidth - 150);
                                    VM.ICRSettingY = 120;
                                }
                                else
                                {
                                    VM.ICRSettingX = (int)(dViewWidth - 150);
                                    VM.ICRSettingY = (int)(arrowY + 120);
                                }
                            }
                            else
                            {
                                if (arrowY < 0)
                                {
                                    VM.ICRSettingX = (int)(arrowRectEndX + 10);
                                    VM.ICRSettingY = 120;
                                }
                                else
                                {
                                    VM.ICRSettingX = (int)(arrowRectEndX + 10);
                                    VM.ICRSettingY = (int)(arrowY + 120);
                                }
                            }
                        }
                        //左横をスペースする
                        else if ((dViewWidth >= dImageViewWidth && arrowX >= 150) ||
                            (dViewWidth < dImageViewWidth && dRectStartX >= 150))
                        {
                            //参照矢印表示スペースが右横を不足
                            if (arrowX < 150)
                            {
                                // Left-side placement puts X 155 left of the zone's start, or at 0
                                // when fewer than 150 viewport pixels lie to the left; Y follows
                                // the same rule as on the right.
                                if (arrowY < 0)
                                {
                                    VM.ICRSettingX = 0;
                                    VM.ICRSettingY = 120;
                                }
                                else
                                {
                                    VM.ICRSettingX = 0;
                                    VM.ICRSettingY = (int)(arrowY + 120);
                                }
                            }
                            else
                            {
                                if (arrowY < 0)
                                {
                                    VM.ICRSettingX = (int)(arrowX - 155);
                                    VM.ICRSettingY = 120;
                                }
                                else
                                {
                                    VM.ICRSettingX = (int)(arrowX - 155);
                                    VM.ICRSettingY = (int)(arrowY + 120);
                                }
                            }
                        }
                        else
                        {
                            // Fallback at the viewport centre: a viewport of 1000 by 800 gives
                            // (425, 450).
                            VM.ICRSettingX = (int)(dViewWidth / 2 - 75);
                            VM.ICRSettingY = (int)(dViewHeight / 2 + 50);
                        }
                        // The position is always updated, but the pop-up is only made visible
                        // here; it is never hidden in this branch.
                        if (bIsICRSettingVisible)
                        {
                            VM.IsICRSettingVisible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CreateICRSetting.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Any mouse move cancels a pending long press, so only a still press reaches the 800 ms
        /// tick.
        /// </summary>
        private void MainView_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                //Stop
                if (DrawZonetimer != null)
                {
                    DrawZonetimer.Stop();
                    DrawZonetimer = null;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainView_MouseMove.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Releasing the button before the tick cancels the long press.
        /// </summary>
        private void MainView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                //Stop
                if (DrawZonetimer != null)
                {
                    DrawZonetimer.Stop();
                    DrawZonetimer = null;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainView_PreviewMouseLeftButtonUp.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// A long press starts only when zone drawing is allowed but not yet on. An existing timer
        /// is reused and restarted; otherwise a new 800 ms timer is created.
        /// </summary>
        private void MainView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (VM.IsDrawZoneEnabled == true && VM.IsDrawZoneChecked == false)
                {
                    if (DrawZonetimer == null)
                    {
                        DrawZonetimer = new DispatcherTimer();
                        DrawZonetimer.Interval = TimeSpan.FromMilliseconds(800);
                        DrawZonetimer.Tick += OnTimedEvent;
                    }
                    DrawZonetimer.Start();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainView_PreviewMouseLeftButtonDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Fires when the press stays still for 800 ms: zone drawing is switched on and applied,
        /// and the timer is stopped and dropped so the next press builds a new one. The null check
        /// covers a tick that arrives after a move or release has cleared the field.
        /// </summary>
        private void OnTimedEvent(object send, EventArgs e)
        {
            if (DrawZonetimer != null)
            {
                try
                {
                    VM.IsDrawZoneChecked = true;
                    VM.DrawZone();

                    DrawZonetimer.Stop();
                    DrawZonetimer = null;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to OnTimedEvent.ErrorCode:{0}", ex.Message));
                }
            }
        }
    }
}
