/*
 * Code-behind for a WPF user control that shows a list of document configurations, with a sort
 * field selector, a sort direction column, a summary toggle and keyboard shortcuts. On Loaded it
 * creates its view model, restores the saved sort field and direction from
 * GlobalVariablesModel.settings, and then attaches resize and key handlers to the application's
 * main window; a handler added to Unloaded detaches them again. Resize handling sizes the list,
 * splitter and information panels from the main window's rendered size and then asks the view
 * model to refresh. Sort and summary changes are written back to the global settings. Configured
 * shortcut keys call the view model's delete, new, edit or clone actions, except while the
 * splitter is being dragged.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;
using Grid = System.Windows.Controls.Grid;
using Label = System.Windows.Controls.Label;
using ListBox = System.Windows.Controls.ListBox;
using Size = System.Windows.Size;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ConfigDocListView.xaml の相互作用ロジック
    /// </summary>
    public partial class ConfigDocListView : UserControl
    {
        /// <summary>
        /// MainWindow SizeChangedEventHandler
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler;
        /// <summary>
        /// MainWindow PreviewKeyDown EventHanlder
        /// </summary>
        private KeyEventHandler handlerPreviewKeyDown;
        /// <summary>
        /// 키 파일 세팅
        /// </summary>
        private Key enterKey = Key.None;
        /// <summary>
        /// 수식 키 파일 세팅
        /// </summary>
        private ModifierKeys modifierKeys = ModifierKeys.None;
        /// <summary>
        /// Sort order combo box index
        /// </summary>
        private static int sortByComboBoxIndex;
        /// <summary>
        /// Sort direction
        /// </summary>
        private static string sortDirect;

        /// <summary>
        /// Null until WindowLoaded assigns the DataContext, and also null whenever the DataContext
        /// is not a ConfigDocListViewModel.
        /// </summary>
        public ConfigDocListViewModel VM
        {
            get { return this.DataContext as ConfigDocListViewModel; }
        }
        /// <summary>
        /// ConfigDocListView
        /// </summary>
        public ConfigDocListView()
        {
            // Setup waits for Loaded because the view model, the main window and its rendered size
            // are only used from WindowLoaded onward.
            InitializeComponent();
            //WindowLoaded のイベントを登録する
            Loaded += WindowLoaded;
        }
        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitHandler()
        {
            try
            {
                // The Unloaded delegate and both handlers below capture this window instance, so
                // detaching later targets the same window they were attached to.
                MainWindow win = Application.Current.MainWindow as MainWindow;
                // MainWindow 画面が閉じられた時に使われるイベントハンドラを削除する
                Unloaded += delegate
                {
                    // Handlers on the main window outlive this control, so without removing them
                    // here, resize and key events would keep reaching a control that is no longer
                    // shown.
                    if (sizeChangedEventHandler != null)
                    {
                        win.SizeChanged -= sizeChangedEventHandler;
                    }
                    if (handlerPreviewKeyDown != null)
                    {
                        win.PreviewKeyDown -= handlerPreviewKeyDown;
                    }
                };
                // MainWindow 画面がリサイズした時に使われるイベントハンドラを設定する
                // リサイズしてそれに応じてリストアイテム（Item）のサイズを変更する
                sizeChangedEventHandler = (s, ex) =>
                {
                    // Passes null event args; ConfigDocList_SizeChanged ignores its arguments and
                    // reads the main window's size directly.
                    ConfigDocList_SizeChanged(ConfigDocList, null);
                };
                // MainWindow 画面に SizeChanged イベントハンドラを登録する
                win.SizeChanged += this.sizeChangedEventHandler;
                // MainWindow 画面のサイズを元に「ConfigDocList」の初期化処理を実施する
                // xaml を読み込んだ後に直ぐ実行すると、MainWindow 画面のサイズ情報が取れないことがあるので、幅と高さが 0 でないかチェックする
                sizeChangedEventHandler.Invoke(this, null);
                // キーボード押下時に使われるイベントハンドラを設定する
                handlerPreviewKeyDown = (Object sender, KeyEventArgs e) =>
                {
                    try
                    {
                        // Shortcut handling runs first on every key press; the switch below then
                        // only records arrow-key state.
                        ConfigDocList_PreviewKeyDown(sender, e);
                        switch (e.Key)
                        {
                            case Key.Left:
                            case Key.Up:
                            case Key.Right:
                            case Key.Down:
                                // Remembers the last arrow key together with the modifiers held at
                                // that moment, for example Ctrl+Up stores Key.Up and
                                // ModifierKeys.Control; any other key resets both to None.
                                enterKey = e.Key;
                                modifierKeys = Keyboard.Modifiers;
                                break;
                            default:
                                enterKey = Key.None;
                                modifierKeys = ModifierKeys.None;
                                break;
                        }
                    }
                    catch
                    {
                        // An exception from shortcut handling leaves the recorded key state
                        // cleared rather than half-updated.
                        enterKey = Key.None;
                        modifierKeys = ModifierKeys.None;
                    }
                };
                // MainWindow 画面にキーダウンイベントハンドラを登録する
                win.PreviewKeyDown += handlerPreviewKeyDown;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; handlers attached before the failure stay
                // attached.
                LoggerPSC.Default.Error(string.Format("Failed to InitHandler.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// This method is invoke when MainWindow Size Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ConfigDocList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Sizes come from the main window, not from the sender, so the method gives the same
            // result whether called on resize or directly from InitHandler.
            MainWindow win = System.Windows.Application.Current.MainWindow as MainWindow;
            // xaml を読み込んだ後に直ぐ実行すると、MainWindow 画面のサイズ情報が取れないことがあるので、幅と高さが 0 でないかチェックする
            if (win.RenderSize.Height == 0 || win.RenderSize.Width == 0)
            {
                // Returning leaves all sizes unchanged; the next SizeChanged from the main window
                // applies them once a real size exists.
                return;
            }
            try
            {
                // The list takes the window height minus 200; for example a 900-high window gives
                // a 700-high list and a 754-high splitter.
                double height = win.RenderSize.Height - 200;
                if (height < 0)
                {
                    // A window shorter than 200 would give a negative height, so a fixed 568 is
                    // used instead.
                    height = 568;
                }
                this.ConfigDocList.Height = height;
                // The splitter is kept 54 taller than the list.
                this.splitter.Height = height + 54;
                // The single text column is stretched to the grid's current actual width.
                ConfigDocDataGridTextColumn.Width = ConfigDoclistGrid.ActualWidth;

                // Width left after the sort panel and a 29 margin; for example 1200 − 300 − 29 =
                // 871. When that is negative the assignment is skipped and the previous width
                // stays, since WPF rejects a negative Width.
                if (win.RenderSize.Width - ConfigDocListSort.ActualWidth - 29 >= 0)
                {
                    informationListGrid.Width = win.RenderSize.Width - ConfigDocListSort.ActualWidth - 29;
                }
                // The information grid is 138 shorter than the window, and the information block
                // inside it 170 shorter, so the block is 32 lower than its grid.
                informationListGrid.Height = win.RenderSize.Height - 138;
                if (win.RenderSize.Width - ConfigDocListSort.ActualWidth - 29 >= 0)
                {
                    DocListInforMation.Width = win.RenderSize.Width - ConfigDocListSort.ActualWidth - 29;
                }
                DocListInforMation.Height = win.RenderSize.Height - 170;
                // Caps the document list grid at the window width less the same 29 margin used
                // above.
                ConfigDoclistGrid.MaxWidth = win.RenderSize.Width - 29;
                if (VM != null)
                {
                    // Refreshes with false, unlike the summary checkbox handlers, which pass true.
                    VM.RefreshDoclistAndSummary(false);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigDocList_SizeChanged.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// This method is invoke when Confign Grid Size Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ConfigDoclistGrid_SizeChange(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Only when the view model already has an item view model: stores the sort panel's
                // current width through GridSizeInstance and then refreshes the list and summary.
                if (VM.itemViewModel != null)
                {
                    //update doc list grid width
                    GridSizeInstance.SetDocListViewGridWidth(ConfigDocListSort.ActualWidth, false);
                    VM.RefreshDoclistAndSummary(false);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigDocList_SizeChanged.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// This method is invoke when window loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void WindowLoaded(object sender, RoutedEventArgs ex)
        {
            try
            {
                // A new view model is created on each load and given this view.
                this.DataContext = new ConfigDocListViewModel(this);
                int docIndex = this.VM.SelectedIndex;
                // The saved ORDER_WAY value is cast to an index into the combo box items built in
                // ComboBox_Loaded, so the enum values and that list must stay in the same order.
                sortByComboBoxIndex = (int)(GlobalVariablesModel.settings.m_ConfigDocumentProfileOrderWay);
                // A false "order up" flag restores a descending column; true restores ascending.
                // SortByDataGrid_Sorting writes this flag.
                if (!GlobalVariablesModel.settings.m_bConfigDocumentOrderUp)
                {
                    this.SortByDataGrid.Columns[0].SortDirection = ListSortDirection.Descending;
                }
                else
                {
                    this.SortByDataGrid.Columns[0].SortDirection = ListSortDirection.Ascending;
                }
                // Clears the status text and shows the main window's exit button for this view.
                if (App.mainWin != null)
                {
                    App.mainWin.StatusMessage.Text = String.Empty;
                    App.mainWin.ExitDocListView.Visibility = Visibility.Visible;
                    // SystemIdle priority defers focusing the main window until the dispatcher has
                    // finished pending layout and input work.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action<string>((string s) =>
                    {
                        System.Windows.Application.Current.MainWindow.Focus();
                    }), "");
                }
                // Runs after the DataContext is set, so the immediate size pass inside InitHandler
                // can already reach VM.RefreshDoclistAndSummary.
                InitHandler();
                // Registers the splitter with the workspace; WindowUnLoaded clears this
                // registration.
                WorkSpaceInstance.Instance.setGridSplitter(splitter);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WindowLoaded.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>
        /// This method is invoke when ComboBox loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Item order defines the index stored in settings: modify date, creation date,
                // document type.
                List<string> collectionResult = new List<string>();
                collectionResult.Add(Strings.SortbyModifyDate);
                collectionResult.Add(Strings.LabelCreationDate);
                collectionResult.Add(Strings.ButtonWizardDocType);
                ComboBox cbox = sender as ComboBox;
                cbox.ItemsSource = collectionResult;
                // Changing SelectedIndex from its initial value raises SelectionChanged, which
                // sets the column header and sorts the list with the restored index.
                cbox.SelectedIndex = sortByComboBoxIndex;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ComboBox_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// SortByComboBox ComboBox SelectionChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ComboBox cbox = sender as ComboBox;
                // The index is kept in a static field, so it is shared by all instances and
                // reapplied the next time the combo box loads.
                sortByComboBoxIndex = cbox.SelectedIndex;
                // The header holds the selected display text; SortByDataGrid_Sorting reads it back
                // as the sort key.
                SortByDataGrid.Columns[0].Header = cbox.SelectedValue;
                string sortBy = cbox.SelectedItem as string;
                // Sorts by the selected display text in the column's current direction, passed as
                // the enum's name ("Ascending" or "Descending"), then saves the index to the
                // settings as an ORDER_WAY value.
                VM.SortDocList(sortBy, SortByDataGrid.Columns[0].SortDirection.ToString());
                //use to save settings
                GlobalVariablesModel.settings.m_ConfigDocumentProfileOrderWay = (PSCSettings.ORDER_WAY)sortByComboBoxIndex;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ComboBox_SelectionChanged.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// This method is invoke when SortByDataGrid Sort
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SortByDataGrid_Sorting(object sender, System.Windows.Controls.DataGridSortingEventArgs e)
        {
            try
            {
                string sortDir;

                // Flips the direction relative to the column's current state: Descending becomes
                // Ascending, and anything else, including no direction, becomes Descending.
                sortDirect = SortByDataGrid.Columns[0].SortDirection == ListSortDirection.Descending ?
                    ListSortDirection.Ascending.ToString() : ListSortDirection.Descending.ToString();

                sortDir = sortDirect;
                // Uses the same display string that ComboBox_SelectionChanged put in the header,
                // so both paths give the view model the same kind of key.
                string sortBy = SortByDataGrid.Columns[0].Header.ToString();

                // e.Handled is left false, so the DataGrid's own sorting also runs after this
                // handler.
                VM.SortDocList(sortBy, sortDir);

                // Saves the chosen direction so WindowLoaded can restore it next time.
                if (sortDir == ListSortDirection.Descending.ToString())
                {
                    GlobalVariablesModel.settings.m_bConfigDocumentOrderUp = false;
                }
                else
                {
                    GlobalVariablesModel.settings.m_bConfigDocumentOrderUp = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SortByDataGrid_Sorting.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// This method is invoke when List selected changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfigDocList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // An index below zero means nothing is selected; the index remembered in the view
                // model's static SelectedDocIndex is put back.
                if (VM.SelectedIndex < 0)
                {
                    VM.SelectedIndex = ConfigDocListViewModel.SelectedDocIndex;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigDocList_SelectionChanged.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 当按键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfigDocList_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                string inputKeyString = string.Empty;
                bool hasModifierKeys = false;
                bool isNumKeys = false;
                // Turns the key event into a shortcut string and reports through the ref flags
                // whether modifiers or number keys were involved.
                inputKeyString = Utilities.Instance.ChangeInputKey(inputKeyString, e, ref hasModifierKeys, ref isNumKeys);
                // Only key combinations with a modifier are matched, and only when shortcuts are
                // configured.
                if (hasModifierKeys && GlobalVariablesModel.settings.shortcutConfigList != null && GlobalVariablesModel.settings.shortcutConfigList.Count > 0)
                {
                    // Entries are checked in list order and the first one whose function name and
                    // key string both match is run; break stops after it.
                    foreach (ShortcutInfo info in GlobalVariablesModel.settings.shortcutConfigList)
                    {
                        // The function name is compared with Key.Delete.ToString(), which is the
                        // text "Delete".
                        if (info.strEnglishFunctionItem.Equals(Key.Delete.ToString()) && inputKeyString == info.strShortcutKey)
                        {
                            // Any matched shortcut is ignored while the splitter is being dragged,
                            // and the method returns without checking further entries.
                            if (splitter.IsDragging)
                            {
                                return;
                            }
                            else
                            {
                                VM.DeleteDoc();
                            }
                            break;
                        }
                        else if (info.strEnglishFunctionItem.Equals("New") && inputKeyString == info.strShortcutKey)
                        {
                            if (splitter.IsDragging)
                            {
                                return;
                            }
                            else
                            {
                                VM.MakeNewDoc();
                            }
                            break;
                        }
                        else if (info.strEnglishFunctionItem.Equals("Edit") && inputKeyString == info.strShortcutKey)
                        {
                            if (splitter.IsDragging)
                            {
                                return;
                            }
                            else
                            {
                                // Edit and Clone share EditDoc and differ only in the CONFIG_MODE
                                // passed.
                                VM.EditDoc(CommonFunc.CONFIG_MODE.EDIT);
                            }
                            break;
                        }
                        else if (info.strEnglishFunctionItem.Equals("Clone") && inputKeyString == info.strShortcutKey)
                        {
                            if (splitter.IsDragging)
                            {
                                return;
                            }
                            else
                            {
                                VM.EditDoc(CommonFunc.CONFIG_MODE.CLONE);
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigDocList_PreviewKeyDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ShowSummary event checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckbShowSummary_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saves the summary choice before refreshing; the refresh passes true, unlike the
                // resize path.
                GlobalVariablesModel.settings.m_bShowSummaryForView = true;
                VM.RefreshDoclistAndSummary(true);

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ckbShowSummary_Checked.ErrorCode:{0}", ex.Message));
            }
        }
        /// <summary>
        /// ShowSummary event unchecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckbShowSummary_UnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same as the checked handler, but saves false before refreshing.
                GlobalVariablesModel.settings.m_bShowSummaryForView = false;
                VM.RefreshDoclistAndSummary(true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ckbShowSummary_UnChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void WindowUnLoaded(object sender, RoutedEventArgs ex)
        {
            // Undoes the setGridSplitter registration made in WindowLoaded.
            WorkSpaceInstance.Instance.ClearGridSplitter();
        }
    }
}
