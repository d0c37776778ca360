/*
 * Drives the scan document list panel. Once the control is loaded, it creates its
 * ScanDocListViewModel, restores the saved sort field and direction, and attaches handlers to the
 * main window and the list. Key presses reach the window's PreviewKeyDown first, which records the
 * last key in enterKey and modifierKeys; the list's KeyUp then checks that record before handing
 * on the selected item. Window resizes become explicit sizes for the list, splitter and
 * information panes, followed by a view model refresh. Sort and summary choices are written back
 * into GlobalVariablesModel.settings, and Unloaded detaches the handlers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Controls;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// Interaction logic for ScanDocListView.xaml
    /// </summary>
    public partial class ScanDocListView : UserControl
    {
        /// <summary>
        /// View Model of this view.
        /// </summary>
        public ScanDocListViewModel VM { get { return DataContext as ScanDocListViewModel; } }
        
        /// <summary>
        /// The handlers are kept in fields so that Unloaded can remove the same delegate instances
        /// that InitHandler attached.
        /// </summary>
        SizeChangedEventHandler sizeChangedEventHandler;
        KeyEventHandler listBoxKeyUp;
        KeyEventHandler handlerPreviewKeyDown;

        /// <summary>
        /// Static, so every instance shares the last chosen sort field, and a recreated view gets
        /// it back in ComboBox_Loaded.
        /// </summary>
        private static int sortByComboBoxIndex;

        private static string sortDirect;

        /// <summary>
        /// The last key seen by the window's PreviewKeyDown; listBoxKeyUp only acts when this is
        /// Return.
        /// </summary>
        private Key enterKey;

        private ModifierKeys modifierKeys;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ScanDocListView()
        {
            try
            {
                // Handlers are not wired here, because they need the view model, which
                // WindowLoaded creates.
                InitializeComponent();
                this.Loaded += WindowLoaded;
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanDocListView.ErrorCode:{0}", ex.Message));
            }
        }


        /// <summary>
        /// Initialize Handler
        /// </summary>
        private void InitHandler()
        {
            // If the main window is not a MainWindow, win is null and the first += on it throws;
            // that exception is caught and logged below.
            MainWindow win = Application.Current.MainWindow as MainWindow;

            try
            {
                // Unregister Event
                this.Unloaded += delegate
                {
                    if (handlerPreviewKeyDown != null)
                    {
                        win.PreviewKeyDown -= handlerPreviewKeyDown;
                    }
                    if (listBoxKeyUp != null)
                    {
                        ScanDocList.KeyUp -= listBoxKeyUp;
                    }
                    if (sizeChangedEventHandler != null)
                    {
                        win.SizeChanged -= sizeChangedEventHandler;
                    }
                };

                handlerPreviewKeyDown = delegate(object sender, KeyEventArgs e)
                {
                    try
                    {
                        // Arrow keys store both the key and the current modifiers; Return stores
                        // only the key and leaves the modifiers from an earlier arrow press; any
                        // other key clears both.
                        switch (e.Key)
                        {
                            case Key.Left:
                            case Key.Up:
                            case Key.Right:
                            case Key.Down:
                                this.enterKey = e.Key;
                                this.modifierKeys = Keyboard.Modifiers;
                                break;
                            case Key.Return:
                                this.enterKey = e.Key;
                                break;
                            default:
                                this.enterKey = Key.None;
                                this.modifierKeys = ModifierKeys.None;
                                break;
                        }
                    }
                    catch
                    {
                        this.enterKey = Key.None;
                        this.modifierKeys = ModifierKeys.None;
                    }
                };
                // Register PreviewKeyDown Event.
                win.PreviewKeyDown += handlerPreviewKeyDown;

                listBoxKeyUp = delegate(object sender, KeyEventArgs e)
                {
                    // The record check below means a Space press, which resets enterKey to None in
                    // PreviewKeyDown, stops there; && binds tighter than ||, so the auto-shutdown
                    // flag is read only when the main window view model exists.
                    if (e.Key == Key.Return || e.Key == Key.Space)
                    {
                        // No image due to continuous Enter key operation.
                        if (ScanDocList.Items.Count == 0 || this.enterKey != Key.Return || App.mainWin.VM != null && App.mainWin.VM.AnimationAutoShutdownVisibility)
                        {
                            return;
                        }
                        // Can't edit properly from image.
                        if (splitter.IsDragging)
                        {
                            return;
                        }
                        // Cleared so that a later KeyUp acts only after a fresh Return KeyDown.
                        this.enterKey = Key.None;
                        ScanDocItemViewModel selected = this.ScanDocList.SelectedItem as ScanDocItemViewModel;
                        // With no list selection, falls back to the static SelectedDocIndex kept
                        // by the view model.
                        if ((selected == null) && (ScanDocListViewModel.SelectedDocIndex >= 0))
                        {
                            selected = this.ScanDocList.Items[ScanDocListViewModel.SelectedDocIndex] as ScanDocItemViewModel;
                        }
                        // The item is handed to its owning list view model's Selected property
                        // only when CheckDoBatchScan returns true.
                        if (((ScanDocListViewModel)this.DataContext).CheckDoBatchScan() && selected != null)
                        {
                            selected.listViewModel.Selected = selected;
                        }
                    }
                };
                ScanDocList.KeyUp += listBoxKeyUp;

                // Every main window resize is routed to ScanDocList_SizeChanged with null event
                // args, since that method reads sizes from the window itself.
                sizeChangedEventHandler = delegate(object param0, SizeChangedEventArgs param1)
                {
                    ScanDocList_SizeChanged(ScanDocList, null);
                };
                win.SizeChanged += sizeChangedEventHandler;
                // Runs the sizing once right away, so the panes are sized at load without waiting
                // for a resize.
                sizeChangedEventHandler.Invoke(this, null);
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InitHandler.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Called when map list cells's width is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ScanDocList_SizeChanged(Object sender, SizeChangedEventArgs e)
        {
            double rowListWidth;
            double rowListHeight;
            double gridLeftShowHeight;
            //this event is also fired at application startup, when there is not enough information to resize, so use the initial size of the window
            MainWindow win = (Application.Current.MainWindow as MainWindow);
            // The window's rendered size is the default; before the main window has loaded, the
            // saved window placement replaces it.
            rowListWidth = win.RenderSize.Width;
            rowListHeight = win.RenderSize.Height;
            if (win.m_bBeforeLoadMainWindow)
            {
                if (GlobalVariablesModel.settings.m_WindowPlacement.showCmd != 3)
                {
                    // Width and height are taken from the saved normal rectangle, e.g. left 100
                    // and right 1124 give 1024.
                    rowListWidth = GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.right - GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.left;
                    rowListHeight = GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.bottom - GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.top;
                }
                else
                {
                    //when running with a maximized window, the thumbnail pane must be maximized too.
                    rowListWidth = SystemParameters.MaximizedPrimaryScreenWidth;
                    rowListHeight = SystemParameters.MaximizedPrimaryScreenHeight;
                }
            }
            // A zero size carries no layout information, so sizing is skipped.
            if (rowListHeight == 0 || rowListWidth == 0)
            {
                return;
            }
            try
            {
                // Example: a height of 768 gives a list of 598, a splitter of 622, an information
                // grid of 630 and an information list of 598. The 598 fallback applies when the
                // height is under 170.
                gridLeftShowHeight = rowListHeight - 170;
                if (gridLeftShowHeight < 0)
                {
                    gridLeftShowHeight = 598;
                }

                ScanDocList.Height = gridLeftShowHeight;
                splitter.Height = gridLeftShowHeight+24;

                //modify the DataGridTextColumn's width when the window size changed.
                ScanDocDataGridTextColumn.Width = ScanDoclistGrid.ActualWidth;
                //minus 29, in order to keep the thumbnail pane showing a horizontal scroll bar instead of extending beyond the screen
                if (((rowListWidth - ScanDocListSort.ActualWidth) - 29) >= 0)
                {
                    informationListGrid.Width = ((rowListWidth - ScanDocListSort.ActualWidth) - 29);
                }
                informationListGrid.Height = rowListHeight - 138;
                DocListInforMation.Width = informationListGrid.Width;
                DocListInforMation.Height = rowListHeight - 170;

                //the column grid may grow up to the full window width.
                ScanDoclistGrid.MaxWidth = rowListWidth-29;
                if (VM != null)
                {
                    // Refreshes with false, as the grid resize handler does; the summary
                    // checkboxes pass true.
                    VM.RefreshDoclistAndSummary(false);
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanDocList_SizeChanged.ErrorCode:{0}", ex.Message));
            }
        }
        /// <summary>
        /// Runs when the column grid resizes. It hands the sort panel width to GridSizeInstance and
        /// refreshes, but only once the view model has an item view model.
        /// </summary>
        public void ScanDoclistGrid_SizeChange(object sender, SizeChangedEventArgs e)
        {
            try
            {
                //Caution:Silent Crash
                if (VM.itemViewModel != null)
                {
                    GridSizeInstance.SetDocListViewGridWidth(ScanDocListSort.ActualWidth, false);
                    VM.RefreshDoclistAndSummary(false);
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanDocList_SizeChanged.ErrorCode:{0}", ex.Message));
            }

        }

        private void WindowLoaded(Object sender, RoutedEventArgs ex)
        {
            try
            {
                // The DataContext is created here, so VM is null before Loaded and every handler
                // relying on it must run afterwards.
                this.DataContext = new ScanDocListViewModel(this);

                // The saved ORDER_WAY value becomes the combo index; ComboBox_Loaded and
                // ComboBox_SelectionChanged map the two back and forth by casting.
                sortByComboBoxIndex = (int)GlobalVariablesModel.settings.m_ScanDocumentProfileOrderWay;

                if (!GlobalVariablesModel.settings.m_bScanDocumentOrderUp)
                {
                    // Shows the saved direction on the single sort column; SortByDataGrid_Sorting
                    // later toggles from this value.
                    SortByDataGrid.Columns[0].SortDirection = System.ComponentModel.ListSortDirection.Descending;
                }
                else
                {
                    SortByDataGrid.Columns[0].SortDirection = System.ComponentModel.ListSortDirection.Ascending;
                }

                // Called after the DataContext exists, because the key handler casts DataContext
                // to ScanDocListViewModel.
                InitHandler();

                // Registers this splitter with the workspace; WindowUnLoaded clears it.
                WorkSpaceInstance.Instance.setGridSplitter(this.splitter);


            }
            catch (System.Exception ez)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WindowLoaded.ErrorCode:{0}", ez.Message));
            }
        }

        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The order of these three strings fixes which ORDER_WAY value each combo index
                // stands for.
                List<string> soreByItemsSource = new List<string>();
                soreByItemsSource.Add(Properties.Strings.SortbyModifyDate);
                soreByItemsSource.Add(Properties.Strings.LabelCreationDate);
                soreByItemsSource.Add(Properties.Strings.ButtonWizardDocType);

                ComboBox comboBox = sender as ComboBox;

                comboBox.ItemsSource = soreByItemsSource;
                // Setting the index can raise SelectionChanged, which sorts the list and saves the
                // choice.
                comboBox.SelectedIndex = sortByComboBoxIndex;
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ComboBox_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ComboBox comboBox = sender as ComboBox;

                sortByComboBoxIndex = comboBox.SelectedIndex;

                // The column header holds the chosen display string, and SortByDataGrid_Sorting
                // reads it back as the sort key.
                this.SortByDataGrid.Columns[0].Header = comboBox.SelectedValue;
                String sortBy = comboBox.SelectedItem as String;

                ((ScanDocListViewModel)this.DataContext).SortDocList(sortBy, this.SortByDataGrid.Columns[0].SortDirection.ToString());

                GlobalVariablesModel.settings.m_ScanDocumentProfileOrderWay = (PSCSettings.ORDER_WAY)sortByComboBoxIndex;
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ComboBox_SelectionChanged.ErrorCode:{0}", ex.Message));
            }
        }

        private void SortByDataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {

                String direct, sortBy;
                // Toggles the direction: Descending becomes Ascending, and Ascending or no
                // direction becomes Descending. For example, from Descending the list is sorted
                // Ascending and m_bScanDocumentOrderUp is set to true.
                direct = this.SortByDataGrid.Columns[0].SortDirection == ListSortDirection.Descending
                    ? ListSortDirection.Ascending.ToString()
                    : ListSortDirection.Descending.ToString();

                sortDirect = direct;

                sortBy = this.SortByDataGrid.Columns[0].Header.ToString();
                ((ScanDocListViewModel)this.DataContext).SortDocList(sortBy, direct);
                if (direct == ListSortDirection.Descending.ToString())
                {
                    GlobalVariablesModel.settings.m_bScanDocumentOrderUp = false;
                }
                else
                {
                    GlobalVariablesModel.settings.m_bScanDocumentOrderUp = true;
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SortByDataGrid_Sorting.ErrorCode:{0}", ex.Message));
            }
        }

		private void ScanDocList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
            try
            {
                // A negative index means the selection was lost, so the index kept in the static
                // SelectedDocIndex is put back.
                if (VM.SelectedIndex < 0)
                {
                    VM.SelectedIndex = ScanDocListViewModel.SelectedDocIndex;
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanDocList_SelectionChanged.ErrorCode:{0}", ex.Message));
            }

		}

        private void scanDocListMouseRightDown(Object sender, MouseButtonEventArgs e)
        {
            try
            {
                // With Ctrl held, a right click selects the item and marks the event handled; any
                // other right click passes on unhandled.
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    e.Handled = true;
                    ListBoxItem item = sender as ListBoxItem;
                    item.IsSelected = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to scanDocListMouseRightDown.ErrorCode:{0}", ex.Message));
            }

        }

        private void ckbShowSummary_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saves the summary flag and refreshes with true, as ckbShowSummary_UnChecked does
                // with false.
                GlobalVariablesModel.settings.m_bShowSummaryForView = true;
                VM.RefreshDoclistAndSummary(true);
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ckbShowSummary_Checked.ErrorCode:{0}", ex.Message));
            }
        }

        private void ckbShowSummary_UnChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                GlobalVariablesModel.settings.m_bShowSummaryForView = false;
                VM.RefreshDoclistAndSummary(true);
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ckbShowSummary_UnChecked.ErrorCode:{0}", ex.Message));
            }
        }

        private void WindowUnLoaded(Object sender, RoutedEventArgs ex)
        {
            // Undoes the splitter registration made in WindowLoaded.
            WorkSpaceInstance.Instance.ClearGridSplitter();
        }

    }
}
