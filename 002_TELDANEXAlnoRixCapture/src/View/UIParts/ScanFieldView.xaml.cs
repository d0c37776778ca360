/*
 * Code-behind for the field panel, which builds its ScanFieldViewModel and wires keyboard
 * navigation and list sizing. On each Loaded event, UpdateFieldView looks at the first workspace's
 * type name and creates a new view model in only two cases: a scan page that has fields, or one of
 * two configuration views. Database fill-in values are loaded only in the scan-page case.
 * InitHandler then attaches the list's PreviewKeyDown handler and a main-window SizeChanged
 * handler, first removing any earlier ones. Field_PreviewKeyDown lets the configuration views
 * handle Tab alone, while on a scan page Up, Down and Ctrl shortcuts move to the next or previous
 * field through WorkSpaceInstance. Both rely on the view model's SelectedIndex and the shared
 * GlobalVariablesModel.MFIELD.m_iFieldIndex.
 */
using System;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using Application = System.Windows.Application;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MessageBox = System.Windows.MessageBox;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// ScanFieldView.xaml の相互作用ロジック
    /// </summary>
    public partial class ScanFieldView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The handler preview key down
        /// </summary>
        private System.Windows.Input.KeyEventHandler handlerPreviewKeyDown;

        /// <summary>
        /// The size changed event handler
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler;

        /// <summary>
        /// Gets the view model of this view.
        /// </summary>
        public ScanFieldViewModel VM
        {
            // Null whenever DataContext is unset or of another type, which is the case until
            // UpdateFieldView creates a view model.
            get
            {
                return DataContext as ScanFieldViewModel;
            }
        }

        /// <summary>
        /// Initializes ScanFieldView class.
        /// </summary>
        public ScanFieldView()
        {
            try
            {
                this.InitializeComponent();
                // The panel is built on Loaded rather than here, and WPF raises Loaded again each
                // time the control is re-added to the visual tree, so UpdateFieldView can run
                // several times.
                this.Loaded += new RoutedEventHandler(this.WindowLoaded);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanFieldView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// update field view.
        /// </summary>
        public void UpdateFieldView()
        {
            try
            {
                // Only the first workspace entry decides, and its type is matched by a substring
                // of its full type name.
                var workspaces = WorkSpaceInstance.Instance.getInstance();
                if (workspaces != null && workspaces.Count > 0)
                {
                    // For example, a scan page with no fields (CheckIsExistField false) creates no
                    // view model and attaches no handlers, while either configuration view always
                    // does.
                    if ((workspaces[0].GetType().ToString().Contains("ScanFullPageViewModel")
                         && WorkSpaceInstance.Instance.CheckIsExistField())
                        || workspaces[0].GetType().ToString().Contains("ConfigMetaDataSettingView")
                        || workspaces[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                    {
                        // Each qualifying call replaces DataContext with a fresh view model bound
                        // to this view.
                        this.DataContext = new TELDANEX.AlnoRix.Capture.ViewModel.ScanFieldViewModel(this);
                        // Database fill-in values are loaded only for a scan page, never for the
                        // configuration views.
                        if (workspaces[0].GetType().ToString().Contains("ScanFullPageViewModel")
                            && WorkSpaceInstance.Instance.CheckIsExistField())
                        {
                            ((ScanFieldViewModel)this.DataContext).UpdateDBFillinField(true);
                        }

                        // Handlers are attached only when a view model was created above, so
                        // otherwise the panel has no key handling or resizing.
                        InitHandler();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateFieldView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Handles the Loaded event of the window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            UpdateFieldView();
        }

        /// <summary>
        /// Init Handler
        /// </summary>
        private void InitHandler()
        {
            try
            {
                MainWindow win = Application.Current.MainWindow as MainWindow;
                // The stored delegates are detached before new ones are made, so repeated calls
                // leave one key handler and one resize handler attached; the lambdas are new
                // objects each time, and only the stored reference can remove the old one.
                if (handlerPreviewKeyDown != null)
                {
                    list.PreviewKeyDown -= handlerPreviewKeyDown;
                }

                if (sizeChangedEventHandler != null && win != null)
                {
                    win.SizeChanged -= sizeChangedEventHandler;
                }
                // Both handlers are detached when the control leaves the tree, so the main window
                // does not keep calling into an unloaded panel.
                this.Unloaded += (param0, param1) =>
                {
                    if (handlerPreviewKeyDown != null)
                    {
                        list.PreviewKeyDown -= handlerPreviewKeyDown;
                    }

                    if (sizeChangedEventHandler != null)
                    {
                        win.SizeChanged -= sizeChangedEventHandler;
                    }
                };
                // The wrapper drops the sender and passes only the key data on to
                // Field_PreviewKeyDown.
                handlerPreviewKeyDown = (s, e) =>
                {
                    this.Field_PreviewKeyDown(e);
                };
                list.PreviewKeyDown += handlerPreviewKeyDown;
                sizeChangedEventHandler = (param0, param1) =>
                {
                    // The list is kept 265 pixels shorter than the main window's rendered height,
                    // for example a 900-pixel window gives a 635-pixel list; a window shorter than
                    // 265 pixels yields a zero height.
                    double listHeight = Math.Max(0, win.RenderSize.Height - 265);
                    list.Height = listHeight;
                };
                win.SizeChanged += sizeChangedEventHandler;
                // Runs the resize logic once straight away, so the list fits the current window
                // before any resize happens; the lambda ignores its arguments, so null is
                // acceptable.
                sizeChangedEventHandler(this, null);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InitHandler.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        ///  Tab， Up and Down Keyboard set focus to Field.
        /// </summary>
        /// <param name="e">
        /// e is KeyEventArgs.<see cref="KeyEventArgs"/>
        /// </param>
        private void Field_PreviewKeyDown(KeyEventArgs e)
        {
            try
            {
                // In a configuration workspace the key is dealt with there, with only Tab acted
                // on, and field navigation is skipped.
                if (CheckIsFromConfig(e))
                {
                    return;
                }

                ScanFullPageView scanFullPageView = Utilities.SearchParentItem<ScanFullPageView>(this);
                // Keys are ignored without a host page, or while draw-zone, magnifier or
                // zoom-on-rectangle mode is on.
                if (scanFullPageView == null
                    || (scanFullPageView.VM != null
                        && (scanFullPageView.VM.IsDrawZoneChecked == true
                            || scanFullPageView.VM.IsMagnifierChecked || scanFullPageView.VM.IsZoomOnRectangleChecked)))
                {
                    return;
                }

                if (this.VM.SelectedIndex != -1 && e.Key == System.Windows.Input.Key.Down)
                {
                    // A negative m_iFieldIndex means there is no current field. While that field's
                    // choice list is open, Down belongs to the drop-down and does not move between
                    // fields.
                    if (GlobalVariablesModel.MFIELD.m_iFieldIndex < 0
                        || this.VM.itemViewModel[GlobalVariablesModel.MFIELD.m_iFieldIndex].IsOpenChoiceList)
                    {
                        return;
                    }

                    // Focus is taken off the current field before the next one is shown.
                    scanFullPageView.btnLostFocus.Focus();
                    WorkSpaceInstance.Instance.ShowNextField(scanFullPageView);
                }
                else if (this.VM.SelectedIndex != -1 && e.Key == System.Windows.Input.Key.Up)
                {
                    if (GlobalVariablesModel.MFIELD.m_iFieldIndex < 0
                        || this.VM.itemViewModel[GlobalVariablesModel.MFIELD.m_iFieldIndex].IsOpenChoiceList)
                    {
                        return;
                    }

                    scanFullPageView.btnLostFocus.Focus();
                    WorkSpaceInstance.Instance.ShowPreviousField(scanFullPageView);
                }
                else if (this.VM.SelectedIndex != -1)
                {
                    // Any other key is turned into a shortcut string plus Ctrl and Alt flags, and
                    // only Ctrl combinations are compared with the configured field-panel
                    // shortcuts.
                    string autoKey = string.Empty;
                    bool bCtrlFlg = false;
                    bool bAltFlg = false;
                    autoKey = Utilities.Instance.ChangeInputKey(autoKey, e, ref bCtrlFlg, ref bAltFlg);
                    if (bCtrlFlg && GlobalVariablesModel.settings.shortcutFieldPanelList != null && GlobalVariablesModel.settings.shortcutFieldPanelList.Count > 0)
                    {
                        foreach (var keyIdx in GlobalVariablesModel.settings.shortcutFieldPanelList)
                        {
                            // Entries are matched by English function name and key string; the
                            // loop does not stop at a match, so every matching entry acts.
                            if (keyIdx.strEnglishFunctionItem.Equals("Next Field") && autoKey == keyIdx.strShortcutKey)
                            {
                                if (GlobalVariablesModel.MFIELD.m_iFieldIndex < 0
                                    || this.VM.itemViewModel[GlobalVariablesModel.MFIELD.m_iFieldIndex].IsOpenChoiceList)
                                {
                                    return;
                                }

                                scanFullPageView.btnLostFocus.Focus();
                                WorkSpaceInstance.Instance.ShowNextField(scanFullPageView);
                            }
                            else if (keyIdx.strEnglishFunctionItem.Equals("Previous Field") && autoKey == keyIdx.strShortcutKey)
                            {
                                if (GlobalVariablesModel.MFIELD.m_iFieldIndex < 0
                                    || this.VM.itemViewModel[GlobalVariablesModel.MFIELD.m_iFieldIndex].IsOpenChoiceList)
                                {
                                    return;
                                }

                                scanFullPageView.btnLostFocus.Focus();
                                WorkSpaceInstance.Instance.ShowPreviousField(scanFullPageView);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FieldItemChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// check is from config.
        /// </summary>
        /// <param name="e">
        /// instance KeyEventArgs.<see cref="KeyEventArgs"/>
        /// </param>
        /// <returns>
        /// true is config.
        /// </returns>
        private Boolean CheckIsFromConfig(KeyEventArgs e)
        {
            // Starts false; once a configuration workspace is recognised it stays true even if
            // moving the focus later throws.
            Boolean isFromConfig = false;
            try
            {
                var workspaces = WorkSpaceInstance.Instance.getInstance();
                if (workspaces != null && workspaces.Count > 0)
                {
                    // In a metadata configuration workspace every key counts as handled, but only
                    // Tab moves focus: to the draw-zone check box while drawing is on, otherwise
                    // to the Add Scan button.
                    if (workspaces[0].GetType().ToString().Contains("ConfigMetaDataSettingView"))
                    {
                        isFromConfig = true;
                        if (e.Key == System.Windows.Input.Key.Tab)
                        {
                            var configView = WorkSpaceInstance.Instance.getConfigMetaDataSettingView();
                            if (configView != null && configView.VM != null && configView.VM.indexView != null)
                            {
                                if (configView.VM.indexView.VM.IsDrawZoneChecked == true)
                                {
                                    configView.VM.indexView.checkBoxDrawZone.Focus();
                                }
                                else
                                {
                                    configView.VM.indexView.btnAddScan.Focus();
                                }
                            }
                        }
                    }
                    else if (workspaces[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                    {
                        // Separation settings follow the same Tab rule, using the ScanRectView's
                        // check box and Add Scan button.
                        isFromConfig = true;
                        if (e.Key == System.Windows.Input.Key.Tab)
                        {
                            var configView = WorkSpaceInstance.Instance.getConfigSeparationSettingView();
                            if (configView != null && configView.VM != null && configView.VM.ScanRectView != null)
                            {
                                if (configView.VM.ScanRectView.VM.IsDrawZoneChecked == true)
                                {
                                    configView.VM.ScanRectView.checkBoxDrawZone.Focus();
                                }
                                else
                                {
                                    configView.VM.ScanRectView.btnAddScan.Focus();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckIsFromConfig.ErrorCode:{0}", ex.Message));
            }

            return isFromConfig;
        }
    }
}
