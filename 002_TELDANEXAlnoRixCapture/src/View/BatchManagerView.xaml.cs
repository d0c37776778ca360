/*
 * Code-behind for a WPF UserControl that lists suspended batch jobs in a DataGrid and lets the
 * user sort, filter by priority, edit job fields, open a job for review, resume it or release it.
 * WindowLoaded creates the view model and queues BatchManagerLoad. BatchManagerLoad is the central
 * reload: it refetches the jobs, reapplies the sort saved in global settings and restores the
 * selected row. Column widths live in static fields shared by all instances and are written back
 * to settings whenever a header resizes. Edits snapshot old values when they begin, commit through
 * CellEditEnding or BatchNameCell_LostFocus, and coordinate through bool flags such as bEditBegin
 * and bBatchNameEditing.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.ProfileService;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// BatchManagerView.xaml の相互作用ロジック
    /// </summary>
    public partial class BatchManagerView : UserControl
    {
        /// <summary>
        /// Kept in a field so the Unloaded handler set up in InitHandler can remove the same
        /// delegate from the main window's SizeChanged event. It is null until InitHandler runs,
        /// and the removal is skipped in that case.
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler;

        /// <summary>
        /// ジョブ順（降順／昇順）
        /// </summary>
        private static string sortDirect = null;

        /// <summary>
        /// 並び替え列
        /// </summary>
        private static string sortName = null;

        /// <summary>
        /// DataGridの並び替え方向を保存するための変数
        /// </summary>
        private ListSortDirection SortDirection;

        /// <summary>
        /// DataGridの横方向のサイズを記録する変数
        /// </summary>
        private double m_dDataGridWith;

        /// <summary>
        /// Remarksカラムの幅の変更チェック用の変数
        /// </summary>
        private double m_dRemarksWidth;

        /// <summary>
        /// Operatorカラムの幅の変更チェック用の変数
        /// </summary>
        private double m_dOperatorWidth;

        /// <summary>
        /// JobStateカラムの幅の変更チェック用の変数
        /// </summary>
        private double m_dStateWidth;

        /// <summary>
        /// JobStatusカラムの幅の変更チェック用の変数
        /// </summary>
        private double m_dStatusWidth;

        /// <summary>
        /// CreationDateカラムの幅の変更チェック用の変数
        /// </summary>
        private double m_dCreationDateWidth;

        /// <summary>
        /// JobNameカラムの幅の変更チェック用の変数
        /// </summary>
        private double m_dBatchNameWidth;

        /// <summary>
        /// BatchNameカラムの幅
        /// </summary>
        private static double dBatchNameWidth = 0.0;

        /// <summary>
        /// JobStateカラムの幅
        /// </summary>
        private static double dStateWidth = 0.0;

        /// <summary>
        /// JobStatusカラムの幅
        /// </summary>
        private static double dStatusWidth = 0.0;

        /// <summary>
        /// CreationDateカラムの幅
        /// </summary>
        private static double dCreationDateWidth = 0.0;

        /// <summary>
        /// Operatorカラムの幅
        /// </summary>
        private static double dOperatorWidth = 0.0;

        /// <summary>
        /// Remarksカラムの幅
        /// </summary>
        private static double dRemarksWidth = 0.0;
        /// <summary>
        /// Models
        /// </summary>
        public BatchManagerViewModel VM
        {
            get
            {
                // The cast runs on every read, so this yields null before WindowLoaded assigns the
                // view model and whenever DataContext holds some other type. BatchManagerLoad
                // checks it for null, while many handlers cast DataContext directly instead.
                return this.DataContext as BatchManagerViewModel;
            }
        }

        /// <summary>
        /// バッチ編集終了処理を読み込む前に行うかどうかの判断処理用の変数
        /// </summary>
        private bool bIsRightEndEdit = false;

        /// <summary>
        /// マウスの右クリックまたは左クリックの判断用の変数
        /// </summary>
        private bool bIsRightOrLeft = false;

        /// <summary>
        /// 描画完了後（即ち、BatchManagerLoad）に行う処理を選定するための変数
        /// </summary>
        private bool bSizeChange = false;

        /// <summary>
        /// バッチ名の署名処理を指定するための変数
        /// </summary>
        private bool bEditBegin = false;

        /// <summary>
        /// バッチ名、リマークスの編集用の範囲を超え編集エンドするかどうかの判断用の変数
        /// </summary>
        public bool bIsEnterEnd = false;

        /// <summary>
        /// ウィンドウの読込を行うかどうかを判断するための変数
        /// </summary>
        private bool bIsWindowLoad = false;

        /// <summary>
        /// プルダウンリストの要素を保存する変数
        /// </summary>
        public static List<string> listPriority = new List<string>();

        /// <summary>
        /// バッチ名の編集フォーカス消失前に保存する用の変数
        /// </summary>
        private bool m_bIstxbBatchNameGotFocus = false;

        /// <summary>
        /// バッチ名編集時のバッチ状態
        /// </summary>
        private string m_strState = string.Empty;

        /// <summary>
        /// バッチ名編集時のバッチ完了状態
        /// </summary>
        private string m_strStatus = string.Empty;

        /// <summary>
        /// バッチ名編集時のバッチ優先度
        /// </summary>
        private string m_strPriority = string.Empty;

        /// <summary>
        /// バッチ名編集時のバッチ担当者
        /// </summary>
        private string m_strOperator = string.Empty;
        /// <summary>
        /// 読み込み時かどうかの判断用の変数
        /// </summary>
        private bool bLoaded = false;

        /// <summary>
        /// バッチ名編集時のバッチ名を保存する変数
        /// </summary>
        private string m_BatchOldName = string.Empty;

        /// <summary>
        /// 　リマークス編集可能なジョブ
        /// </summary>
        private string strRemarksJobID = string.Empty;

        /// <summary>
        /// 優先度一時保存用
        /// </summary>
        private string strTempPriority = string.Empty;

        /// <summary>
        /// バッチ名編集中のバッチ名選択範囲処理を判断するためのフラグ
        /// </summary>
        private bool bBatchNameEditing = false;

        /// <summary>
        /// Only wires WindowLoaded. The view model, the saved column widths and the window size
        /// handling are all set up there, so DataContext stays null until the control has been
        /// loaded.
        /// </summary>
        public BatchManagerView()
        {
            try
            {
                InitializeComponent();
                // イベント登録
                this.Loaded += WindowLoaded;
            }
            catch (Exception ex)
            {
                // A failure here, including one inside InitializeComponent, is only logged.
                // Construction still completes and the control is returned with whatever parts
                // were built.
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// ハンドラの初期化
        /// </summary>
        private void InitHandler()
        {
            try
            {
                // The main window is captured by both delegates below: the size handler reads its
                // RenderSize, and the Unloaded handler unsubscribes from it.
                var win = App.Current.MainWindow as MainWindow;
                // Detaching on Unloaded stops the main window from calling into this control's
                // grid after the control leaves the tree. The removal uses whichever delegate is
                // stored in sizeChangedEventHandler at the moment Unloaded fires.
                this.Unloaded += delegate (object param0, RoutedEventArgs param1)
                {
                    if (sizeChangedEventHandler != null)
                    {
                        win.SizeChanged -= sizeChangedEventHandler;
                    }
                };
                // Fits the list to the window. The grid row gets the window height minus a fixed
                // 195 pixels, then column widths are recalculated, and only then is the grid width
                // stored. Storing it last matters, because columnWidthCalculate compares the
                // current ActualWidth with m_dDataGridWith from the previous call to detect a
                // horizontal resize.
                sizeChangedEventHandler = delegate (object param0, SizeChangedEventArgs param1)
                {
                    // Example: a window 900 pixels tall gives a list row of 705 pixels. A window
                    // under 195 pixels tall gives a negative value, which is handled just below.
                    var actual = win.RenderSize.Height - 195.0;
                    // GridLength does not accept a negative pixel length, so a negative result
                    // falls back to a fixed 490 pixels instead.
                    if (actual< 0)
                    {
                        actual = 490.0;
                    }
                    BatchManagerMain.Height = new GridLength(actual);

                    //カラム幅変化算出
                    columnWidthCalculate();

                    //グリッドの横方向のサイズを記録
                    m_dDataGridWith = BatchDataGrid.ActualWidth;
                  
                };
                win.SizeChanged += sizeChangedEventHandler;
                // Runs the handler once right away. Its event argument is null, which the handler
                // never reads, so the row height and column widths are set without waiting for the
                // first resize.
                sizeChangedEventHandler(this, null);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to InitHandler.ErrorCode:{ex.Message}");
            }
        }

        #region カラム幅の計算処理

        /// <summary>
        /// カラム幅の計算処理
        /// </summary>
        private void columnWidthCalculate()
        {
            try
            {
                // No saved batch name width, which is zero from settings or never recorded. State,
                // Status, CreationDate and Operator get fixed widths of 94, 77, 150 and 272. The
                // grid width left after their ActualWidth values and the Priority column, which is
                // not sized here, is split evenly between BatchName and Remarks. Example: a
                // 1000-pixel grid with a 100-pixel Priority column leaves 1000-94-77-150-100-272 =
                // 307, so each gets 153.5.
                if (dBatchNameWidth <= 0)
                {
                    DataGridState.Width = 94.0;
                    DataGridStatus.Width = 77.0;
                    DataGridCreationDate.Width = 150.0;
                    DataGridOperator.Width = 272.0;
                    var averageWidth = (BatchDataGrid.ActualWidth - DataGridState.ActualWidth - DataGridStatus.ActualWidth
                        - DataGridCreationDate.ActualWidth - DataGridPriority.ActualWidth - DataGridOperator.ActualWidth) / 2;
                    DataGridBatchName.Width = averageWidth;
                    DataGridRemarks.Width = averageWidth;
                }
                //グリッドの横方向のサイズが400以上で前回の横方向のサイズと異なる場合、
                //または各カラム幅の合計がグリッドの幅より小さい場合は、グリッドの幅に応じて各カラム幅を算出する
                else if ((BatchDataGrid.ActualWidth >= 400 && m_dDataGridWith != 0 && m_dDataGridWith != BatchDataGrid.ActualWidth)
                     || (dBatchNameWidth + dStateWidth + dStatusWidth + dCreationDateWidth + dOperatorWidth + dRemarksWidth + 80) < (BatchDataGrid.ActualWidth - 100))
                {
                    // Proportional layout: BatchName and Remarks start at 120, the other four at
                    // 20, and each of the six adds one sixth of the width beyond 400. The six then
                    // sum to the grid width minus 80, which matches the 80 added in the condition.
                    // Example: a 1000-pixel grid gives (1000-400)/6 = 100, so BatchName and
                    // Remarks are 220 and the other four are 120, for a total of 920.
                    DataGridBatchName.Width = 120 + (BatchDataGrid.ActualWidth - 400) / 6;
                    DataGridState.Width = 20 + (BatchDataGrid.ActualWidth - 400) / 6;
                    DataGridStatus.Width = 20 + (BatchDataGrid.ActualWidth - 400) / 6;
                    DataGridCreationDate.Width = 20 + (BatchDataGrid.ActualWidth - 400) / 6;
                    DataGridOperator.Width = 20 + (BatchDataGrid.ActualWidth - 400) / 6;
                    DataGridRemarks.Width = 120 + (BatchDataGrid.ActualWidth - 400) / 6;
                }
                else
                {
                    // Otherwise the static saved widths are applied unchanged, which keeps the
                    // user's own widths while the grid has not been resized.
                    DataGridBatchName.Width = dBatchNameWidth;
                    DataGridState.Width = dStateWidth;
                    DataGridStatus.Width = dStatusWidth;
                    DataGridCreationDate.Width = dCreationDateWidth;
                    DataGridOperator.Width = dOperatorWidth;
                    DataGridRemarks.Width = dRemarksWidth;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to columnWidthCalculate.ErrorCode:{ex.Message}");
            }
        }

        #endregion

        #region ウインドウのロード処理

        /// <summary>
        /// ウインドウ、ボタン、コンボの初期化と全ての文章の読み込み、並び替え、検索を行います
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void WindowLoaded(object sender, RoutedEventArgs ex)
        {
            try
            {
                // A new view model is created on every Loaded, so anything held by a previous one
                // is dropped. The saved widths are copied into the static fields before
                // InitHandler runs, because its immediate call to columnWidthCalculate reads them
                // to choose between the default, proportional and saved layouts.
                this.DataContext = new BatchManagerViewModel(this);
                dBatchNameWidth = GlobalVariablesModel.settings.m_dJobBatchNameWidth;
                dStateWidth = GlobalVariablesModel.settings.m_dJobStateWidth;
                dStatusWidth = GlobalVariablesModel.settings.m_dJobStatusWidth;
                dCreationDateWidth = GlobalVariablesModel.settings.m_dJobCreationDateWidth;
                dOperatorWidth = GlobalVariablesModel.settings.m_dJobOperatorWidth;
                dRemarksWidth = GlobalVariablesModel.settings.m_dJobRemarksWidth;

                // Queued at Loaded priority, so it runs after this handler returns and after
                // InitHandler has sized the grid. bIsWindowLoad is raised around the body so that
                // the priority checkbox handlers, if setting IsCheckedNormal and IsCheckedHigh
                // fires them, skip their own reload. The single BatchManagerLoad(true) here is the
                // only call that passes true for uploadReleasedExJob. The lambda ignores its empty
                // string argument.
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action<string>((s) =>
                {
                    bIsWindowLoad = true;
                    VM.IsCheckedNormal = GlobalVariablesModel.settings.m_bIscheckedNormal;
                    VM.IsCheckedHigh = GlobalVariablesModel.settings.m_bIsCheckedHigh;
                    //バッチリストを表示します。
                    BatchManagerLoad(true);

                    bIsWindowLoad = false;
                }), "");

                InitHandler();

                // Until this is set, ColumnHeader_SizeChanged returns at once. Header size events
                // raised before this point are therefore not copied into the static widths or
                // saved to settings.
                bLoaded = true;
            }
            catch (Exception ex2)
            {
                LoggerPSC.Default.Error($"Failed to WindowLoaded.ErrorCode:{ex2.Message}");
            }
        }
        #endregion

        #region BatchManager画面への再ロード

        /// <summary>
        /// BatchManager画面へ再ロードする処理
        /// </summary>
        public void BatchManagerLoad(bool uploadReleasedExJob = false)
        {
            // The central reload, called after edits, dialogs, sorting, priority filter changes
            // and downloads. It refetches the job list, recomputes Resume All and rebuilds
            // listPriority and the sort from settings. It then locks columns for
            // non-administrators, resets row display state and restores the row named by
            // GlobalVariablesModel.m_strSelectedJobID. Focusing the selected cell is deferred to
            // SystemIdle so the row containers exist by then.
            try
            {
                //中断バッチの情報を読み込む
                if (VM != null)
                {
                    if (VM.SuspendItemsList != null)
                    {
                        // The previous list is emptied and released before the new one is fetched.
                        // The second argument to GetBatchJobList is always true here, and the
                        // first is this method's uploadReleasedExJob.
                        VM.SuspendItemsList.Clear();
                        VM.SuspendItemsList = null;
                    }
                    VM.SuspendItemsList = WorkSpaceInstance.Instance.GetBatchJobList(uploadReleasedExJob, true);

                    //リジューム全てボタン制御
                    VM.IsResumeAllEnabled = false;
                    // Resume All starts disabled and is enabled as soon as one job has a redo type
                    // other than NONE. An empty list leaves it disabled.
                    for (int i = 0; i < VM.SuspendItemsList.Count; i++)
                    {
                        if (VM.SuspendItemsList[i].RedoType != SuspendJobBean.JOB_REDOTYPE.NONE)
                        {
                            VM.IsResumeAllEnabled = true;
                            break;
                        }
                    }
                }

                //コモンノードの降順昇順情報統一
                SetSortInfo();

                //チェック済みのプルダウンリストに降順昇順をセットする
                SetSortList(sortName, sortDirect);

                //アドミニストレータの権限がない場合は編集不可に設定
                if (!Utilities.Instance.IsAdministrator() && BatchDataGrid.Columns != null)
                {
                    // For non-administrators, every column except Remarks is set read-only,
                    // matched by its localized header text. Nothing in this file sets a column
                    // back to editable.
                    for (int i = 0; i < BatchDataGrid.Columns.Count; i++)
                    {
                        if (BatchDataGrid.Columns[i] != null && BatchDataGrid.Columns[i].Header.ToString() != Properties.Strings.BatchRemarks)
                        {
                            BatchDataGrid.Columns[i].IsReadOnly = true;
                        }
                    }
                }

                // Puts every row back into display mode and reapplies the stored BatchName and
                // Remarks widths, so a reload also closes any name field left open on screen.
                RefreshBatchNameState();

                // プロファイル更新後に、再度画面を読み込む時、選択行を活性化する
                if (!string.IsNullOrEmpty(GlobalVariablesModel.m_strSelectedJobID) && BatchDataGrid.DataContext != null
                    && ((BatchManagerViewModel)BatchDataGrid.DataContext).itemViewModel != null
                    && ((BatchManagerViewModel)BatchDataGrid.DataContext).itemViewModel.Count > 0)
                {
                    // The saved job ID is matched by a linear scan. The counter i is the item's
                    // position in itemViewModel and is assigned to the view model's SelectedIndex.
                    // If the grid has no SelectedItem after that, scrolling is skipped. When no ID
                    // is saved or the list is empty, the else branch clears the selection and
                    // disables Delete.
                    BatchDataGrid.Focus();
                    int i = 0;
                    foreach (BatchManagerModel bItem in ((BatchManagerViewModel)BatchDataGrid.DataContext).itemViewModel)
                    {
                        if (bItem.JobID == GlobalVariablesModel.m_strSelectedJobID)
                        {
                            ((BatchManagerViewModel)this.DataContext).SelectedIndex = i;

                            if (BatchDataGrid.SelectedItem == null)
                            {
                                break;
                            }
                            BatchDataGrid.ScrollIntoView(BatchDataGrid.SelectedItem);
                            break;
                        }
                        i++;
                    }
                }
                else
                {
                    if (this.DataContext != null)
                    {
                        ((BatchManagerViewModel)this.DataContext).SelectedIndex = -1;
                        ((BatchManagerViewModel)this.DataContext).IsDeleteEnabled = false;
                    }
                }

                //描画完了処理
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action<string>((s) =>
               {
                   //選択行の取得
                   if (BatchDataGrid.SelectedItem != null)
                   {
                       // Runs at SystemIdle, after layout, because row and cell containers only
                       // exist once generated. ContainerFromIndex returns null for a row that has
                       // none, for instance one scrolled out of view when rows are virtualized,
                       // and focusing is then skipped. The cell is looked up by the current
                       // column's DisplayIndex, or index 0 when there is no current column.
                       DataGridRow ObjRow = (DataGridRow)this.BatchDataGrid.ItemContainerGenerator.ContainerFromIndex(BatchDataGrid.SelectedIndex);
                       if (ObjRow != null)
                       {
                           //取得した行からDataGridCellsPresenterを取得            
                           DataGridCellsPresenter ObjPresenter = GetVisualChild<DataGridCellsPresenter>(ObjRow);
                           if (ObjPresenter != null)
                           {
                               DataGridCell ObjCell = null;
                               if (BatchDataGrid.CurrentColumn != null && BatchDataGrid.CurrentColumn.DisplayIndex >= 0)
                               {
                                   //目的のセルを取得　(List-6の3個目)
                                   ObjCell = (DataGridCell)ObjPresenter.ItemContainerGenerator.ContainerFromIndex(BatchDataGrid.CurrentColumn.DisplayIndex);
                               }
                               else
                               {
                                   //目的のセルを取得　(List-6の3個目)
                                   ObjCell = (DataGridCell)ObjPresenter.ItemContainerGenerator.ContainerFromIndex(0);
                               }

                               if (ObjCell != null)
                               {
                                   ObjCell.Focus();
                               }
                           }
                       }

                   }
                   else if (this.DataContext != null)
                   {
                       ((BatchManagerViewModel)this.DataContext).IsDeleteEnabled = false;
                   }
               }), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchManagerLoad.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// プルダウンリストの値を読み込む
        /// </summary>
        private void SetSortInfo()
        {
            // Reads sort and filter choices back from global settings. listPriority is rebuilt
            // with High before Normal for each checked priority. m_JobOrderWay is mapped to the
            // matching localized column header in sortName. m_bJobOrderUp sets both sortDirect and
            // SortDirection. If m_JobOrderWay matches none of the seven values, sortName keeps
            // whatever the static field already held.
            try
            {
                //プルダウンリストに降順昇順情報を設定する処理。
                if (listPriority.Count != 0)
                {
                    listPriority.Clear();
                }
                if (GlobalVariablesModel.settings.m_bIsCheckedHigh)
                {
                    listPriority.Add(Properties.Strings.ConfigNameSetingDateRulesHigh);
                }
                if (GlobalVariablesModel.settings.m_bIscheckedNormal)
                {
                    listPriority.Add(Properties.Strings.ConfigNameSetingDateRulesNormal);
                }
                if (GlobalVariablesModel.settings.m_JobOrderWay == PSCSettings.JOB_ORDER_WAY.JOBBATCHNAME)
                {
                    sortName = Properties.Strings.LabelBatchName;
                }
                else if (GlobalVariablesModel.settings.m_JobOrderWay == PSCSettings.JOB_ORDER_WAY.JOBSTATE)
                {
                    sortName = Properties.Strings.BatchState;
                }
                else if (GlobalVariablesModel.settings.m_JobOrderWay == PSCSettings.JOB_ORDER_WAY.JOBSTATUS)
                {
                    sortName = Properties.Strings.BatchStatus;
                }
                else if (GlobalVariablesModel.settings.m_JobOrderWay == PSCSettings.JOB_ORDER_WAY.JOBCREATIONDATE)
                {
                    sortName = Properties.Strings.LabelCreationDate;
                }
                else if (GlobalVariablesModel.settings.m_JobOrderWay == PSCSettings.JOB_ORDER_WAY.JOBPRIORITY)
                {
                    sortName = Properties.Strings.LabelPriority;
                }
                else if (GlobalVariablesModel.settings.m_JobOrderWay == PSCSettings.JOB_ORDER_WAY.JOBOPERATOR)
                {
                    sortName = Properties.Strings.BatchOperator;
                }
                else if (GlobalVariablesModel.settings.m_JobOrderWay == PSCSettings.JOB_ORDER_WAY.JOBREMARKS)
                {
                    sortName = Properties.Strings.BatchRemarks;
                }

                //降順、昇順ラジオ
                if (!GlobalVariablesModel.settings.m_bJobOrderUp)
                {
                    // sortDirect holds the enum name as text, Ascending or Descending, which is
                    // the form that SetSortList and BatchDataGrid_Sorting compare against.
                    sortDirect = Convert.ToString(ListSortDirection.Descending);
                    SortDirection = ListSortDirection.Descending;
                }
                else
                {
                    sortDirect = Convert.ToString(ListSortDirection.Ascending);
                    SortDirection = ListSortDirection.Ascending;
                }

                // The sort arrow is set by fixed column position: BatchName 0, State 1, Status 2,
                // CreationDate 3, Priority 4, Operator 5, Remarks 6. The same positions 0, 1 and 6
                // are used in BatchDataGrid_BeginningEdit. Other columns' SortDirection is not
                // cleared here.
                if (sortName == Properties.Strings.LabelBatchName)
                {
                    BatchDataGrid.Columns[0].SortDirection = SortDirection;
                }
                else if (sortName == Properties.Strings.BatchState)
                {
                    BatchDataGrid.Columns[1].SortDirection = SortDirection;
                }
                else if (sortName == Properties.Strings.BatchStatus)
                {
                    BatchDataGrid.Columns[2].SortDirection = SortDirection;
                }
                else if (sortName == Properties.Strings.LabelCreationDate)
                {
                    BatchDataGrid.Columns[3].SortDirection = SortDirection;
                }
                else if (sortName == Properties.Strings.LabelPriority)
                {
                    BatchDataGrid.Columns[4].SortDirection = SortDirection;
                }
                else if (sortName == Properties.Strings.BatchOperator)
                {
                    BatchDataGrid.Columns[5].SortDirection = SortDirection;
                }
                else if (sortName == Properties.Strings.BatchRemarks)
                {
                    BatchDataGrid.Columns[6].SortDirection = SortDirection;
                }


            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to SetSortInfo.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// リマークスを編集するウインドウを表示する処理
        /// </summary>
        /// <param name="bShow">表示フラグ</param>
        private void ShowRemarksDialog(bool bShow)
        {
            try
            {
                // モーダルダイアログ表示中ON
                GlobalVariablesModel.m_bModalDialogShow = true;

                // ShowDialog blocks until the remarks window closes, so m_bModalDialogShow is true
                // while it is open. The dialog is not handed the row directly; callers set the
                // static BatchManagerRemarksViewModel.batchModel before calling this.
                BatchManagerRemarks dialog = new BatchManagerRemarks();
                dialog.Owner = App.mainWin;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                dialog.ShowDialog();

                // モーダルダイアログ表示中OFF
                GlobalVariablesModel.m_bModalDialogShow = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to ShowModalDialog.ErrorCode:{ex.Message}");
            }
        }

        #region バッチ名の編集処理
        /// <summary>
        /// バッチ名の編集処理
        /// </summary>
        private void UpdateBatchName()
        {
            try
            {
                // Returns without changes when nothing is selected or there is no current cell
                // item. Otherwise it raises both edit flags and switches the row's visibility
                // properties: txbBatchName becomes Visible, txtBatchName Collapsed, and both edit
                // icons Collapsed. The new name is saved later by BatchDataGrid_CellEditEnding or
                // BatchNameCell_LostFocus, which act only while bBatchNameEditing is true.
                if (BatchDataGrid == null || BatchDataGrid.SelectedItems == null || BatchDataGrid.SelectedItems.Count <= 0 || BatchDataGrid.CurrentCell == null || BatchDataGrid.CurrentCell.Item == null)
                {
                    return;
                }
                bEditBegin = true;
                bBatchNameEditing = true;
                //選択行データ取得
                BatchManagerModel rowSelected = BatchDataGrid.CurrentCell.Item as BatchManagerModel;

                //バッチ名の入力フィールド表示
                if (rowSelected != null)
                {
                    rowSelected.txbBatchName = Visibility.Visible;
                    rowSelected.txtBatchName = Visibility.Collapsed;
                    rowSelected.BatchNameEditVisibility = Visibility.Collapsed;
                    rowSelected.RemarksEditVisibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }
        #endregion

        /// <summary>
        /// Depth-first search of the visual tree below obj for the first element of type T whose
        /// Name equals childName. Each child is tested before its own descendants are searched. It
        /// returns null when nothing matches, and an exception during the walk is logged and also
        /// yields null.
        /// </summary>
        public T FindFirstVisualChild<T>(DependencyObject obj, string childName)
            where T : DependencyObject
        {
            try
            {
                //循环遍历寻找目标Visual
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    var child = VisualTreeHelper.GetChild(obj, i);
                    if (child != null && child is T
                        && child.GetValue(FrameworkElement.NameProperty).ToString() == childName)
                    {
                        return (T)child;
                    }
                    else
                    {
                        T v = FindFirstVisualChild<T>(child, childName);
                        if (v != null)
                        {
                            return v;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// The parameters shadow the static fields of the same names. The list is sorted through
        /// the view model, then the direction is written back to settings. Only the exact text
        /// Descending counts as descending; anything else, including null, stores ascending.
        /// </summary>
        private void SetSortList(string sortName, string sortDirect)
        {
            try
            {
                //リスト表示画面のソート処理
                ((BatchManagerViewModel)this.DataContext).SortBatchList(sortName, sortDirect);

                if (sortDirect == Convert.ToString(ListSortDirection.Descending))
                {
                    GlobalVariablesModel.settings.m_bJobOrderUp = false;
                }
                else
                {
                    GlobalVariablesModel.settings.m_bJobOrderUp = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }
        #endregion

        #region バッチ名、リマークス、優先度編集用のフィールドの表示

        /// <summary>
        /// 　リマークスのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemarksEdit_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            try
            {
                // Main window buttons are disabled first and re-enabled on every exit, including
                // the exception path. For a row being released, the dialog still opens when the
                // job needs uploading again or has a redo type; otherwise the click is ignored.
                SetMainWindowButtonStatus(false);
                BatchManagerModel batchManagerModel = null;
                if (BatchDataGrid.CurrentCell !=null && BatchDataGrid.CurrentCell.Item != null)
                {
                    batchManagerModel = BatchDataGrid.CurrentCell.Item as BatchManagerModel;
                }
                if (BatchDataGrid.CurrentCell.Column == null ||   batchManagerModel == null || batchManagerModel.JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.RELEASING).ToString())
                {
                    if (!batchManagerModel.NeedToUploadAgain && batchManagerModel.RedoType == SuspendJobBean.JOB_REDOTYPE.NONE)
                    {
                        SetMainWindowButtonStatus(true);
                        //　閲覧許可でない行をダブルクリックする場合は非動作とする。
                        return;
                    }
                }
                if (BatchDataGrid.CurrentCell != null && batchManagerModel != null)
                {
                    // The clicked row is looked up again by JobID in the view model's list, and
                    // the first match is handed to the remarks dialog through the static
                    // BatchManagerRemarksViewModel.batchModel. If nothing matches, the field keeps
                    // its previous value.
                    IEnumerable<BatchManagerModel> clickItem = ((BatchManagerViewModel)this.DataContext).itemViewModel.Where(S => S.JobID == batchManagerModel.JobID);
                    if (clickItem!=null&& clickItem.Count() > 0)
                    {
                        BatchManagerRemarksViewModel.batchModel = clickItem.ToList()[0];
                    }
                }

                // The row's current values go into the same m_ snapshot fields that
                // BatchDataGrid_BeginningEdit fills for later change detection.
                if (batchManagerModel != null)
                {
                    //遷移前の値で更新
                    m_BatchOldName = batchManagerModel.JobBatchName;
                    m_strState = batchManagerModel.JobState;
                    m_strStatus = batchManagerModel.JobStatus;
                    m_strPriority = batchManagerModel.JobPriority;
                    m_strOperator = batchManagerModel.JobOperator;
                }
                // The dialog is modal, so the reload runs only after it closes. Buttons are
                // re-enabled last.
                ShowRemarksDialog(true);
                BatchManagerLoad(false);
                SetMainWindowButtonStatus(true);
            }
            catch (Exception ad)
            {
                SetMainWindowButtonStatus(true);
                LoggerPSC.Default.Error($"Failed to BtnShow_Click.ErrorCode:{ad.Message}");
            }
        }

        /// <summary>
        /// バッチ名の編集終了処理(リマークス編集処理含む)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BatchDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Commits a cell edit. The row's State, Status, Priority and Operator are read here
            // and compared with the m_ snapshot taken when editing began. A difference sets
            // bEditEnd, as does name text unlike m_BatchOldName. Only then is the value written:
            // to the server and local job XML in server mode, or to the XML alone otherwise. The
            // list is reloaded afterwards. strErrMsg holds the log text for the server calls.
            string strErrMsg = string.Empty;
            try
            {
                string oldState = string.Empty;
                string oldStatus = string.Empty;
                string oldPriority = string.Empty;
                string oldOperator = string.Empty;
                string strJobID = string.Empty;
                bool bEditEnd = false;

                BatchManagerModel bmnVal = null;
                if (e.Row.Item != null)
                {
                    bmnVal = e.Row.Item as BatchManagerModel;
                }
                if (bmnVal != null)
                {
                    oldState = bmnVal.JobState;
                    oldStatus = bmnVal.JobStatus;
                    oldPriority = bmnVal.JobPriority;
                    oldOperator = bmnVal.JobOperator;
                    strJobID = bmnVal.JobID;
                }


                string newValue = string.Empty;
                // Acts only when an edit path raised bBatchNameEditing: BeginningEdit,
                // UpdateBatchName, imageBatch_Click or the Edit shortcut. The flag is cleared
                // right after, so a second CellEditEnding for the same edit only re-enables the
                // buttons and returns.
                if (!bBatchNameEditing)
                {
                    SetMainWindowButtonStatus(true);
                    return;
                }
                bBatchNameEditing = false;
                string CommonNode = string.Empty;
                // Remarks are never committed here, since they are edited through the remarks
                // dialog. For this column, and for a column with no header, the buttons are simply
                // re-enabled.
                if (e.Column.Header == null || e.Column.Header.ToString() == Properties.Strings.BatchRemarks)
                {
                    SetMainWindowButtonStatus(true);
                    return;
                }
                //選択された列のバッチ名ダウンリストボックス取得
                if (e.Column.Header != null && e.Column.Header.ToString() == Properties.Strings.LabelBatchName)
                {
                    //展開されたテキストフィールドの値取得

                    var element = BatchDataGrid.Columns[e.Column.DisplayIndex].GetCellContent(e.Row.Item);
                    // The name TextBox lives in the column's CellTemplate, so it is found with
                    // CellTemplate.FindName on the displayed cell content. A change is recorded
                    // only when its text differs from m_BatchOldName, the name captured when the
                    // edit began.
                    DataGridTemplateColumn dataGridCombobox = BatchDataGrid.Columns[e.Column.DisplayIndex] as DataGridTemplateColumn;
                    newValue = (dataGridCombobox.CellTemplate.FindName("txbBatchName", element) as TextBox).Text;
                    CommonNode = e.Column.Header.ToString();
                    if (!newValue.Equals(m_BatchOldName))
                    {
                        bEditEnd = true;
                        LoggerPSC.Default.Info($"BatchManagerView.xaml.cs P0B010 {m_BatchOldName},{newValue},{strJobID}");
                    }
                }
                else if (e.Column.Header != null && e.Column.Header.ToString() != Properties.Strings.LabelPriority)
                {
                    if (e.Column.Header.ToString() != Properties.Strings.BatchOperator)
                    {
                        // The State and Status combos hold KeyValuePair<int, string> items, and
                        // the Key, the numeric code, is what gets stored. With an empty item list
                        // newValue stays empty, and the write below is then skipped.
                        var editingCombo = e.EditingElement as ComboBox;
                        //選択されたアイテムの値取得
                        if (editingCombo != null && editingCombo.Items != null)
                        {
                            if (editingCombo.Items.Count > 0)
                            {
                                newValue = ((KeyValuePair<int, string>)editingCombo.SelectionBoxItem).Key.ToString();
                            }
                        }
                    }
                    else
                    {
                        // The Operator combo holds DataRowView items, and column index 1 of the
                        // selected row is taken as the value. An empty value is still let through
                        // below, where it clears the operator.
                        newValue = (((ComboBox)e.EditingElement).SelectedItem as DataRowView).Row.ItemArray[1].ToString();
                    }
                    CommonNode = e.Column.Header.ToString();
                    // State, Status and Operator changes are detected by comparing the snapshot
                    // from BeginningEdit with the row values read at the top of this method.
                    if ((e.Column.Header.ToString() == Properties.Strings.BatchState && !m_strState.Equals(oldState))
                        || (e.Column.Header.ToString() == Properties.Strings.BatchStatus && !m_strStatus.Equals(oldStatus))
                        || (e.Column.Header.ToString() == Properties.Strings.BatchOperator && !m_strOperator.Equals(oldOperator)))
                    {
                        bEditEnd = true;
                    }
                }
                else
                {
                    //展開されたテキストフィールドの値取得
                    var element = BatchDataGrid.Columns[e.Column.DisplayIndex].GetCellContent(e.Row.Item);
                    DataGridTemplateColumn dataGridCombobox = BatchDataGrid.Columns[e.Column.DisplayIndex] as DataGridTemplateColumn;
                    // The Priority combo, named DataGridPriority in the editing template, holds
                    // DataRowView items, and column index 0 is stored. The change test compares
                    // m_strPriority with the row's priority read at the top of the method.
                    newValue = ((DataRowView)(dataGridCombobox.CellEditingTemplate.FindName("DataGridPriority", element) as ComboBox).SelectionBoxItem).Row.ItemArray[0].ToString();
                    CommonNode = e.Column.Header.ToString();
                    if (!oldPriority.Equals(m_strPriority))
                    {
                        bEditEnd = true;
                        LoggerPSC.Default.Info($"BatchManagerView.xaml.cs P0B007 {m_strPriority},{oldPriority},{strJobID}");
                    }
                }
                if (bEditEnd)
                {
                    // An empty value is written only for Operator, where it means unassigning the
                    // job. For any other column an empty value skips the write, but the list is
                    // still reloaded below.
                    if (!string.IsNullOrEmpty(newValue) || CommonNode == Properties.Strings.BatchOperator)
                    {
                        // Maps the localized header text to the node name used in the job XML and
                        // in the server call. JobName, JobState, JobStatus, Priority and Operator
                        // are the only names produced.
                        if (CommonNode == Properties.Strings.LabelBatchName)
                        {
                            CommonNode = "JobName";
                        }
                        else if (CommonNode == Properties.Strings.BatchState)
                        {
                            CommonNode = "JobState";
                            LoggerPSC.Default.Info($"BatchManagerView.xaml.cs P0B005 {m_strState},{oldState},{strJobID}");
                        }
                        else if (CommonNode == Properties.Strings.BatchStatus)
                        {
                            CommonNode = "JobStatus";
                            LoggerPSC.Default.Info($"BatchManagerView.xaml.cs P0B006 {m_strStatus},{oldStatus},{strJobID}");
                        }
                        else if (CommonNode == Properties.Strings.LabelPriority)
                        {
                            CommonNode = "Priority";
                        }
                        else if (CommonNode == Properties.Strings.BatchOperator)
                        {
                            CommonNode = "Operator";
                        }
                        if (bmnVal != null)
                        {
                            string strPath = bmnVal.JobInfoPath;
                            string strID = bmnVal.JobID;
                            // In server mode, CheckBeforeJobReview decides whether the job may be
                            // edited. Only IDLE leads to a write: first to the server, then to the
                            // local XML when the file exists. CancelEditAction runs on the IDLE
                            // path whether or not the server write succeeded. A completed or
                            // missing job, or one in use, shows an error; any other state writes
                            // nothing and shows no message.
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                SvcResult res = StorageProfileFunc.Instance.CheckBeforeJobReview(strID);
                                if (res.State == FileState.IDLE)
                                {
                                    strErrMsg = string.Format("Start EditServerJobInfo: JobId:{0}, CommonNode:{1}, NewValue:{2}", strID, CommonNode, newValue);
                                    LoggerPSC.Default.Debug(strErrMsg);
                                    if (StorageProfileFunc.Instance.EditServerJobInfo(strID, CommonNode, newValue))
                                    {
                                        if (FileExist.IsFileExist(strPath))
                                        {
                                            XmlTool.Instance.UpdateXMLCommonVal(CommonNode, newValue, strPath);
                                        }
                                        if (CommonNode == "Operator")
                                        {
                                            // Changing the operator also moves the job status. An
                                            // empty operator sets WAITING and any name sets
                                            // ASSIGNED, both stored as the enum's integer value in
                                            // text form. The local XML is updated only if the
                                            // server accepted the status change.
                                            string jobStatus = (string.IsNullOrEmpty(newValue)
                                                ? Convert.ToInt32(SuspendJobBean.JOB_STATUS.WAITING).ToString()
                                                : Convert.ToInt32(SuspendJobBean.JOB_STATUS.ASSIGNED).ToString());
                                            if (StorageProfileFunc.Instance.EditServerJobInfo(strID, "JobStatus", jobStatus))
                                            {
                                                if (FileExist.IsFileExist(strPath))
                                                {
                                                    XmlTool.Instance.UpdateXMLCommonVal("JobStatus", jobStatus, strPath);
                                                }
                                            }
                                            LoggerPSC.Default.Info($"BatchManagerView.xaml.cs P0B008 {m_strOperator},{oldOperator},{strJobID}");
                                        }
                                    }
                                    else
                                    {
                                        strErrMsg = string.Format("EditServerJobInfo Failed: JobId:{0}, CommonNode:{1}, NewValue:{2}", strID, CommonNode, newValue);
                                        LoggerPSC.Default.Error(strErrMsg);
                                    }
                                    StorageProfileFunc.Instance.CancelEditAction(strID, false);
                                    strErrMsg = string.Format("End EditServerJobInfo: JobId:{0}, CommonNode:{1}, NewValue:{2}", strID, CommonNode, newValue);
                                    LoggerPSC.Default.Debug(strErrMsg);
                                }
                                else if (res.State == FileState.JOB_COMPLETE || res.State == FileState.NOT_EXIST)
                                {
                                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgOpenCompleteJob, MESSAGE_TYPE.ERROR);
                                }
                                else if (res.State == FileState.BEING_USED)
                                {
                                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgCannotEditJob, MESSAGE_TYPE.ERROR);
                                }
                            }
                            else
                            {
                                // Local mode writes straight to the job XML, without the existence
                                // check used in server mode. The Operator status rule is the same:
                                // an empty string gives WAITING and any other value gives
                                // ASSIGNED.
                                XmlTool.Instance.UpdateXMLCommonVal(CommonNode, newValue, strPath);
                                if (CommonNode == "Operator")
                                {
                                    LoggerPSC.Default.Info($"BatchManagerView.xaml.cs P0B008 {m_strOperator},{oldOperator},{strJobID}");
                                    var jobStatus = (newValue == ""
                                        ? Convert.ToInt32(SuspendJobBean.JOB_STATUS.WAITING).ToString()
                                        : Convert.ToInt32(SuspendJobBean.JOB_STATUS.ASSIGNED).ToString());
                                    XmlTool.Instance.UpdateXMLCommonVal("JobStatus", jobStatus, strPath);
                                }
                            }
                        }
                    }
                }
                // Reached after every handled edit, whether or not anything was written. The list
                // is reloaded, main window buttons are re-enabled, and bEditBegin is cleared so
                // selection and double-click handling resume.
                BatchManagerLoad(false);
                SetMainWindowButtonStatus(true);
                bEditBegin = false;
                // When the edit ended through a right click, the selection and the saved job ID
                // are cleared and bIsRightEndEdit is set. That makes DataGridRow_GotFocus skip
                // reselecting a focused row until a later edit end clears the flag.
                if (bIsRightOrLeft)
                {
                    ((BatchManagerViewModel)this.DataContext).SelectedIndex = -1;
                    GlobalVariablesModel.m_strSelectedJobID = string.Empty;
                    ((BatchManagerViewModel)this.DataContext).IsDeleteEnabled = false;
                    bIsRightEndEdit = true;
                }
                else
                {
                    bIsRightEndEdit = false;
                }
                if (bIsEnterEnd)
                {
                    // bIsEnterEnd is set by BatchDataGrid_PreviewKeyDown when Return was pressed
                    // during the edit. Cancelling only tells the DataGrid to stay in edit mode;
                    // the write and reload above have already happened.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // On failure the buttons and bEditBegin are reset so the window is not left
                // disabled. bBatchNameEditing was already cleared if the failure came after that
                // point.
                SetMainWindowButtonStatus(true);
                bEditBegin = false;
                LoggerPSC.Default.Error($"Failed to BatchDataGrid_CellEditEnding.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// バッチ名の編集初め処理(リマークスの編集初め処理含む)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BatchDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Decides whether a cell may enter edit mode. bIsEnterEnd is cleared so a Return from
            // an earlier edit does not cancel this one. The State column, at position 1, is
            // editable only under the BUILD_PRODUCT license. Rows that are being released, are in
            // state NONE or RELEASED, need uploading again or have a redo type are refused through
            // e.Cancel.
            try
            {
                bIsEnterEnd = false;
                BatchManagerModel bmnVal = null;
                BatchManagerModel bmnValue = null;
                if (e.Row.Item != null)
                {
                    bmnVal = e.Row.Item as BatchManagerModel;
                }
                if (BatchDataGrid.CurrentCell.Item != null)
                {
                    bmnValue = BatchDataGrid.CurrentCell.Item as BatchManagerModel;
                }

                //バッチ状態かどうか
                if (BatchDataGrid.CurrentCell.Column.DisplayIndex == 1)
                {
                    //ビルドプロダクトライセンスかどうか
                    if (GlobalVariablesModel.GetPSCProductType() != PSCLicense.PSCProductType.BUILD_PRODUCT)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                //編集できない状態の行は編集不可。
                if (bmnVal == null || bmnVal.JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.RELEASING).ToString()
                     || bmnVal.JobState == Convert.ToInt32(SuspendJobBean.JOB_STATE.NONE).ToString()
                    || bmnVal.JobState == Convert.ToInt32(SuspendJobBean.JOB_STATE.RELEASED).ToString()
                       || bmnValue == null || bmnValue.NeedToUploadAgain || bmnVal.RedoType != SuspendJobBean.JOB_REDOTYPE.NONE)
                {
                    e.Cancel = true;
                    return;
                }
                //バッチ名、リマークスの列、または管理者でない場合はここで終了。
                if (BatchDataGrid.CurrentCell.Column.DisplayIndex == 0
                        || BatchDataGrid.CurrentCell.Column.DisplayIndex == 6
                        || !Utilities.Instance.IsAdministrator())
                {
                    // The BatchName and Remarks columns, and every column for non-administrators,
                    // enter edit mode here without a snapshot and without raising
                    // bBatchNameEditing. Unless another path already raised it, CellEditEnding
                    // commits nothing for them. A name edit takes its snapshot in
                    // imageBatch_Click, RemarksEdit_MouseLeftButtonDown or the Edit shortcut
                    // instead.
                    return;
                }
                //編集前の列の値を格納
                if (bmnVal != null)
                {
                    // This is the snapshot CellEditEnding compares against, taken before the
                    // editing combo can change the row.
                    m_BatchOldName = bmnVal.JobBatchName;
                    m_strState = bmnVal.JobState;
                    m_strStatus = bmnVal.JobStatus;
                    m_strPriority = bmnVal.JobPriority;
                    m_strOperator = bmnVal.JobOperator;
                }
                // Raising both flags and disabling the main window buttons holds the rest of the
                // window back until CellEditEnding finishes and re-enables them.
                bEditBegin = true;
                SetMainWindowButtonStatus(false);
                bBatchNameEditing = true;

            }
            catch (Exception ex)
            {
                SetMainWindowButtonStatus(true);
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// リスト表示グリッド列の幅変動処理
        /// </summary>
        /// <param name="sender">リスト表示の列の変動</param>
        /// <param name="e">イベント引数</param>
        private void ColumnHeader_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Runs on each header size change once loading is done. All six widths are read from
            // the columns into the static fields and settings, so the latest layout is saved. If
            // only Remarks changed since the previous event, CalculatecolumnWidth gets the
            // previous Remarks width, undoing that change unless the proportional rule applies.
            // bSizeChange makes the event raised by that reset skip the check. Finally the
            // proportional rule is tested again and the rows get the new widths.
            try
            {
                if (e.Source == null || bLoaded == false)
                {
                    //列が実行できない、または読み込みが終わってない状態は動作しない
                    return;
                }
                // e.Source is taken as the DataGridColumnHeader whose size changed. Its Column is
                // checked for null before its header is read.
                var columnheader = e.Source as System.Windows.Controls.Primitives.DataGridColumnHeader;

                DataGridColumn dataGridColumn = columnheader.Column;

                //のちの保管用とカラム幅の計算で使う幅の保存
                if (dataGridColumn != null && dataGridColumn.Header != null)
                {
                    if (dataGridColumn.Header.ToString() == Properties.Strings.LabelBatchName)
                    {
                        dBatchNameWidth = dataGridColumn.ActualWidth;
                    }
                    else if (dataGridColumn.Header.ToString() == Properties.Strings.BatchRemarks)
                    {
                        dRemarksWidth = dataGridColumn.ActualWidth;
                    }

                }

                //各幅のパブリック変数への格納(サイズ変動催促用)
                dBatchNameWidth = DataGridBatchName.ActualWidth;
                // From here the static widths come from the six columns' ActualWidth, whichever
                // header raised the event. They go straight into settings, which WindowLoaded
                // reads on the next load.
                dStateWidth = DataGridState.ActualWidth;
                dStatusWidth = DataGridStatus.ActualWidth;
                dCreationDateWidth = DataGridCreationDate.ActualWidth;
                dOperatorWidth = DataGridOperator.ActualWidth;
                dRemarksWidth = DataGridRemarks.ActualWidth;
                GlobalVariablesModel.settings.m_dJobBatchNameWidth = dBatchNameWidth;
                GlobalVariablesModel.settings.m_dJobStateWidth = dStateWidth;
                GlobalVariablesModel.settings.m_dJobStatusWidth = dStatusWidth;
                GlobalVariablesModel.settings.m_dJobCreationDateWidth = dCreationDateWidth;
                GlobalVariablesModel.settings.m_dJobOperatorWidth = dOperatorWidth;
                GlobalVariablesModel.settings.m_dJobRemarksWidth = dRemarksWidth;

                //グリット横方向のサイズが変わらない時、記録した各幅を制限幅で使用
                if (!bSizeChange && m_dRemarksWidth != 0 && m_dRemarksWidth != DataGridRemarks.ActualWidth
                                 && m_dOperatorWidth != 0 && m_dOperatorWidth == DataGridOperator.ActualWidth
                                 && m_dOperatorWidth != 0 && m_dOperatorWidth == DataGridOperator.ActualWidth
                                 && m_dStateWidth != 0 && m_dStateWidth == DataGridState.ActualWidth
                                 && m_dStatusWidth != 0 && m_dStatusWidth == DataGridStatus.ActualWidth
                                 && m_dCreationDateWidth != 0 && m_dCreationDateWidth == DataGridCreationDate.ActualWidth
                                 && m_dBatchNameWidth != 0 && m_dBatchNameWidth == DataGridBatchName.ActualWidth)
                {
                    // Example: previous widths were BatchName 200, State 100, Status 100,
                    // CreationDate 150, Operator 150 and Remarks 200. The new Remarks width is 260
                    // and the rest are unchanged. The call passes 200 for Remarks, so unless the
                    // proportional rule applies, Remarks is set back to 200.
                    CalculatecolumnWidth(dBatchNameWidth, dStateWidth, dStatusWidth,
                                 dCreationDateWidth, dOperatorWidth, m_dRemarksWidth);
                    // Marks that a reset was just issued, so the size event it causes falls into
                    // the else branch instead of resetting again; that branch clears the flag.
                    bSizeChange = true;
                }
                else
                {
                    bSizeChange = false;
                }

                //現時点の各幅を次回使用用に格納する
                m_dRemarksWidth = dRemarksWidth;
                // These become the previous widths for the next event's comparison. They are
                // recorded after the check so that it compares old widths against new ones.
                m_dOperatorWidth = dOperatorWidth;
                m_dStateWidth = dStateWidth;
                m_dStatusWidth = dStatusWidth;
                m_dCreationDateWidth = dCreationDateWidth;
                m_dBatchNameWidth = dBatchNameWidth;

                //グリッドの横方向のサイズが400以上で前回の横方向のサイズと異なる場合、
                //または各カラム幅の合計がグリッドの幅より小さい場合は、各カラム幅を再計算する
                if ((BatchDataGrid.ActualWidth >= 400 && m_dDataGridWith != 0 && m_dDataGridWith != BatchDataGrid.ActualWidth)
                     || dBatchNameWidth + dStateWidth + dStatusWidth + dCreationDateWidth + dOperatorWidth + dRemarksWidth + 80 < BatchDataGrid.ActualWidth - 100)
                {
                    // The same test as in columnWidthCalculate. Example: saved widths summing to
                    // 600 on a 1000-pixel grid give 680 < 900, so the proportional layout is
                    // applied.
                    CalculatecolumnWidth(dBatchNameWidth, dStateWidth, dStatusWidth,
                                 dCreationDateWidth, dOperatorWidth, dRemarksWidth);
                }
                // Pushes the new BatchName and Remarks widths to every row, which also returns
                // every row to display mode.
                RefreshBatchNameState();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// カラム幅の計算処理
        /// </summary>
        /// <param name="dBatchName">変更後のJobNameのカラム幅</param>
        /// <param name="dState">変更後のJobStateのカラム幅</param>
        /// <param name="dStatus">変更後のJobStatusのカラム幅</param>
        /// <param name="dCreationDate">変更後のCreationDateのカラム幅</param>
        /// <param name="dOperatorWidth">変更後のOperatorのカラム幅</param>
        /// <param name="dRemarksWidth">変更後のRemarksのカラム幅</param>
        private void CalculatecolumnWidth(double dBatchName, double dState, double dStatus, double dCreationDate, double dOperatorWidth, double dRemarksWidth)
        {
            // Follows the same rule as columnWidthCalculate without the default case, but it
            // judges the widths passed in rather than the static fields. dOperatorWidth and
            // dRemarksWidth here are parameters that shadow the static fields, so the else branch
            // applies exactly the values the caller passed.
            try
            {
                //グリッドの横方向のサイズが400以上で前回の横方向のサイズと異なる場合、
                //または各カラム幅の合計がグリッドの幅より小さい場合は、グリッドの幅に応じて各カラム幅を算出する
                if ((BatchDataGrid.ActualWidth >= 400 && m_dDataGridWith != 0 && m_dDataGridWith != BatchDataGrid.ActualWidth)
                     || (dBatchName + dState + dStatus + dCreationDate + dOperatorWidth + dRemarksWidth + 80) < (BatchDataGrid.ActualWidth - 100))
                {
                    DataGridBatchName.Width = 120 + (BatchDataGrid.ActualWidth - 400) / 6;
                    DataGridState.Width = 20 + (BatchDataGrid.ActualWidth - 400) / 6;
                    DataGridStatus.Width = 20 + (BatchDataGrid.ActualWidth - 400) / 6;
                    DataGridCreationDate.Width = 20 + (BatchDataGrid.ActualWidth - 400) / 6;
                    DataGridOperator.Width = 20 + (BatchDataGrid.ActualWidth - 400) / 6;
                    DataGridRemarks.Width = 120 + (BatchDataGrid.ActualWidth - 400) / 6;
                }
                else
                {
                    DataGridBatchName.Width = dBatchName;
                    DataGridState.Width = dState;
                    DataGridStatus.Width = dStatus;
                    DataGridCreationDate.Width = dCreationDate;
                    DataGridOperator.Width = dOperatorWidth;
                    DataGridRemarks.Width = dRemarksWidth;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to CalculatecolumnWidth.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// リスト表示グリッドバッチ名の文字の初期化
        /// </summary>
        private void RefreshBatchNameState()
        {
            try
            {
                // Does nothing when the view model has no item list. Otherwise each row gets the
                // current static Remarks and BatchName widths and is set to display mode. It is
                // called after reloads, header resizes and wheel scrolling.
                if (((BatchManagerViewModel)this.DataContext).itemViewModel == null)
                {
                    return;
                }
                foreach (BatchManagerModel bItem in ((BatchManagerViewModel)this.DataContext).itemViewModel)
                {
                    if (bItem != null)
                    {
                        bItem.RemarksWidth = dRemarksWidth;
                        bItem.BatchNameWidth = dBatchNameWidth;
                        bItem.txbBatchName = Visibility.Collapsed;
                        bItem.txtBatchName = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// リスト表示のバッチ名セルのマウスが離れたときのテキストボックス表示解除
        /// </summary>
        /// <param name="sender">リスト表示グリッド行々</param>
        /// <param name="e">イベント引数</param>
        private void BatchDataGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // While a batch name is being edited in column 0, nothing is resized, so the open
                // TextBox keeps its width. Otherwise the sender is taken as a StackPanel and
                // searched for elements named txtBatchName, txtRemarks and txbBatchName. Each one
                // found gets the stored column width, and any not found is skipped.
                if (bBatchNameEditing)
                {
                    if (BatchDataGrid.CurrentCell.Column.DisplayIndex == 0)
                    {
                        return;
                    }
                }
                var batchNameEdit = sender as StackPanel;
                TextBlock txtJobName = FindFirstVisualChild<TextBlock>(batchNameEdit, "txtBatchName");
                TextBlock txtRemarks = FindFirstVisualChild<TextBlock>(batchNameEdit, "txtRemarks");
                TextBox txbBatchName = FindFirstVisualChild<TextBox>(batchNameEdit, "txbBatchName");

                if (txtJobName != null)
                {
                    txtJobName.Width = dBatchNameWidth;
                }

                if (txbBatchName != null)
                {
                    txbBatchName.Width = dBatchNameWidth;

                }

                if (txtRemarks != null)
                {
                    txtRemarks.Width = dRemarksWidth;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchDataGrid_MouseLeave.ErrorCode:{ex.Message}");
            }
        }
        /// <summary>
        /// assign ((BatchManagerViewModel)DataContext).SelectedIndex value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BatchDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Ignores selection changes that leave nothing selected. For a row not being
                // released, the view model's BatchJobID is set. Delete is enabled only for an
                // administrator, with no edit under way and a selected index other than -1. Rows
                // being released get Delete disabled and both edit icons hidden.
                var batchDataGrid = sender as DataGrid;
                if (batchDataGrid == null || batchDataGrid.SelectedItem == null)
                {
                    //SelectedItem is null
                    return;
                }

                BatchManagerModel rowSelected = batchDataGrid.SelectedItem as BatchManagerModel;
              
                if (rowSelected != null)
                {
                    if (rowSelected.JobStatus != Convert.ToInt32(SuspendJobBean.JOB_STATUS.RELEASING).ToString())
                    {
                        BatchManagerModel removedValue;

                        ((BatchManagerViewModel)this.DataContext).BatchJobID = rowSelected.JobID;

                        if (Util.Utilities.Instance.IsAdministrator() && !bEditBegin && ((BatchManagerViewModel)this.DataContext).SelectedIndex != -1)
                        {
                            ((BatchManagerViewModel)this.DataContext).IsDeleteEnabled = true;
                        }
                        else
                        {
                            ((BatchManagerViewModel)this.DataContext).IsDeleteEnabled = false;
                        }
                        // The Remarks icon is shown for every row not being released. The
                        // BatchName icon also needs an administrator and a state other than NONE
                        // or RELEASED, and only on that path are the icons of the previously
                        // selected row hidden.
                        rowSelected.RemarksEditVisibility = Visibility.Visible;
                        if (rowSelected.JobState != Convert.ToInt32(SuspendJobBean.JOB_STATE.NONE).ToString())
                        {
                            if (rowSelected.JobState != Convert.ToInt32(SuspendJobBean.JOB_STATE.RELEASED).ToString())
                            {
                                if (Utilities.Instance.IsAdministrator())
                                {
                                    rowSelected.BatchNameEditVisibility = Visibility.Visible;
                                }
                                if (e.RemovedItems != null && e.RemovedItems.Count > 0)
                                {
                                    removedValue = e.RemovedItems[0] as BatchManagerModel;
                                    if (removedValue != null)
                                    {
                                        removedValue.BatchNameEditVisibility = Visibility.Collapsed;//任意のタイミングでコンボボックスを無効にする場合
                                        removedValue.RemarksEditVisibility = Visibility.Collapsed;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        ((BatchManagerViewModel)this.DataContext).IsDeleteEnabled = false;
                        rowSelected.BatchNameEditVisibility = Visibility.Collapsed;
                        rowSelected.RemarksEditVisibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// リスト表示グリッドコンボボックスの優先の変更時の表示表現の変更処理
        /// </summary>
        /// <param name="sender">リスト表示の行</param>
        /// <param name="e">イベント引数</param>
        private void DataGridPriority_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Copies the priority combo's choice onto the grid's selected row. Index 0 sets
                // the High label with its image visible; any other index sets Normal with the
                // image hidden. Index -1, or no selected row, changes nothing.
                var comboPriority = sender as ComboBox;

                if (comboPriority.SelectedIndex != -1)
                {
                    BatchManagerModel jobModel = null;
                    if (BatchDataGrid.SelectedItem != null)
                    {
                        jobModel = BatchDataGrid.SelectedItem as BatchManagerModel;
                    }
                    //プルダウンリストで選択された項目の取得))
                    if (comboPriority.SelectedIndex == 0)
                    {
                        if (jobModel != null)
                        {
                            jobModel.JobPriority = Properties.Strings.ConfigNameSetingDateRulesHigh;
                            jobModel.JobPriorityImageShow = Visibility.Visible;
                        }
                    }
                    else
                    {
                        if (jobModel != null)
                        {
                            jobModel.JobPriority = Properties.Strings.ConfigNameSetingDateRulesNormal;
                            jobModel.JobPriorityImageShow = Visibility.Hidden;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to DataGridPriority_SelectionChanged.ErrorCode:{ex.Message}");
            }
        }

        #endregion

        #region マウスでの列クリック時の並び替え処理
        /// <summary>
        /// マウスでの列クリック時の並び替え処理
        /// </summary>
        /// <param name="sender">リスト表示のクリックされた対象</param>
        /// <param name="e">クリック情報</param>
        private void BatchDataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Replaces the DataGrid's own sorting. The new column and direction are written to
            // settings, e.Handled stops the built-in sort, and a reload queued at SystemIdle sorts
            // through SetSortInfo and SetSortList, which read those settings back. Delete stays
            // disabled until a row is selected again.
            try
            {
                ((BatchManagerViewModel)this.DataContext).IsDeleteEnabled = false;

                #region 降順/昇順
                //左クリックでソートチェックを反転。
                if (BatchDataGrid.Columns[e.Column.DisplayIndex].SortDirection.ToString() == string.Empty)
                {
                    // A column with no SortDirection yields an empty string from the nullable's
                    // ToString, so an unsorted column starts ascending. An already sorted column
                    // flips to the opposite direction.
                    sortDirect = Convert.ToString(ListSortDirection.Ascending);
                }
                else
                {
                    sortDirect = BatchDataGrid.Columns[e.Column.DisplayIndex].SortDirection == ListSortDirection.Descending
                                                            ? Convert.ToString(ListSortDirection.Ascending)
                                                            : Convert.ToString(ListSortDirection.Descending);
                }
                #endregion
                #region プルダウンリストの設定
                //選択されたカラムの文字取得
                sortName = BatchDataGrid.Columns[e.Column.DisplayIndex].Header.ToString();

                //選択されたカラムに応じてリスト順を変更
                if (sortName == Properties.Strings.LabelBatchName)
                {
                    // Each known header text maps to one JOB_ORDER_WAY value. A header matching
                    // none of the seven leaves the previous m_JobOrderWay in place, and the reload
                    // then keeps that order.
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBBATCHNAME;
                }
                else if (sortName == Properties.Strings.BatchState)
                {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBSTATE;
                }
                else if (sortName == Properties.Strings.BatchStatus)
                {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBSTATUS;
                }
                else if (sortName == Properties.Strings.LabelCreationDate)
                {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBCREATIONDATE;
                }
                else if (sortName == Properties.Strings.LabelPriority)
                {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBPRIORITY;
                }
                else if (sortName == Properties.Strings.BatchOperator)
                {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBOPERATOR;
                }
                else if (sortName == Properties.Strings.BatchRemarks)
                {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBREMARKS;
                }
                //ジョブの順次情報を書き込み
                if (sortDirect == Convert.ToString(ListSortDirection.Descending))
                {
                    // The direction is stored as m_bJobOrderUp, false for descending. SetSortInfo
                    // turns it back into sortDirect during the reload.
                    GlobalVariablesModel.settings.m_bJobOrderUp = false;
                }
                else
                {
                    GlobalVariablesModel.settings.m_bJobOrderUp = true;
                }
                #endregion

                //画面の読み込みを実行
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action<string>((s) =>
                {
                    try
                    {
                        // Reloading first puts the items in the new order. The saved job ID is
                        // then found again, because its position may have changed, and its row is
                        // scrolled into view.
                        BatchManagerLoad(false);

                        if (!string.IsNullOrEmpty(GlobalVariablesModel.m_strSelectedJobID))
                        {
                            BatchDataGrid.Focus();
                            int i = 0;
                            foreach (BatchManagerModel bItem in ((BatchManagerViewModel)BatchDataGrid.DataContext).itemViewModel)
                            {
                                if (bItem.JobID == GlobalVariablesModel.m_strSelectedJobID)
                                {
                                    ((BatchManagerViewModel)this.DataContext).SelectedIndex = i;
                                    BatchDataGrid.ScrollIntoView(BatchDataGrid.SelectedItem);
                                    break;
                                }
                                i++;
                            }
                        }

                        if (BatchDataGrid.SelectedItem != null)
                        {
                            //選択行の取得
                            DataGridRow ObjRow = (DataGridRow)this.BatchDataGrid.ItemContainerGenerator.ContainerFromIndex(BatchDataGrid.SelectedIndex);
                            // Performs the same cell focusing as the deferred step at the end of
                            // BatchManagerLoad. That step was queued by the reload above at the
                            // same SystemIdle priority and runs after this one.
                            if (ObjRow != null)
                            {
                                //取得した行からDataGridCellsPresenterを取得            
                                DataGridCellsPresenter ObjPresenter = GetVisualChild<DataGridCellsPresenter>(ObjRow);
                                if (ObjPresenter != null)
                                {
                                    DataGridCell ObjCell = null;
                                    if (BatchDataGrid.CurrentColumn != null && BatchDataGrid.CurrentColumn.DisplayIndex >= 0)
                                    {
                                        //目的のセルを取得　(List-6の3個目)
                                        ObjCell = (DataGridCell)ObjPresenter.ItemContainerGenerator.ContainerFromIndex(BatchDataGrid.CurrentColumn.DisplayIndex);
                                    }
                                    else
                                    {
                                        //目的のセルを取得　(List-6の3個目)
                                        ObjCell = (DataGridCell)ObjPresenter.ItemContainerGenerator.ContainerFromIndex(0);
                                    }
                                    if (ObjCell != null)
                                        ObjCell.Focus();
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error($"Failed to BatchDataGrid_Sorting.ErrorCode:{ex.Message}");
                    }
                }), "");

                // Marks the event handled so the DataGrid does not apply its own sort on top of
                // the order set by the view model.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }
        #endregion

        #region アイコンをクリックした時の処理
        /// <summary>
        ///　バッチ名かリマークス編集中、そのクリックしたアイコンのバッチ名を編集する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageBatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts a batch name edit from the row's edit icon. It snapshots the current
                // cell's row into the m_ fields. An administrator and a row that passes the checks
                // below are needed: not being released, not in state NONE or RELEASED, not waiting
                // to upload and with no redo type. Then the edit flags are raised, the main window
                // buttons are disabled and the name field is opened through UpdateBatchName. Every
                // other outcome re-enables the buttons.
                if (BatchDataGrid.SelectedItems == null || BatchDataGrid.SelectedItems.Count <= 0)
                {
                    SetMainWindowButtonStatus(true);
                    return;
                }
                BatchManagerModel bmnValue = null;
                if (BatchDataGrid.CurrentCell.Item != null)
                {
                    bmnValue = BatchDataGrid.CurrentCell.Item as BatchManagerModel;
                }

                //編集前の列の値を格納
                if (bmnValue != null)
                {
                    m_BatchOldName = bmnValue.JobBatchName;
                    m_strState = bmnValue.JobState;
                    m_strStatus = bmnValue.JobStatus;
                    m_strPriority = bmnValue.JobPriority;
                    m_strOperator = bmnValue.JobOperator;
                }

                if (Util.Utilities.Instance.IsAdministrator() && bmnValue != null)
                {
                    //図示しない状態では、オペレータ試用不可。
                    if (bmnValue.JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.RELEASING).ToString()
                            || bmnValue.JobState == Convert.ToInt32(SuspendJobBean.JOB_STATE.NONE).ToString()
                            || bmnValue.JobState == Convert.ToInt32(SuspendJobBean.JOB_STATE.RELEASED).ToString()
                            || bmnValue.NeedToUploadAgain || bmnValue.RedoType != SuspendJobBean.JOB_REDOTYPE.NONE)
                    {
                        SetMainWindowButtonStatus(true);
                        return;
                    }

                    bEditBegin = true;
                    bBatchNameEditing = true;
                    SetMainWindowButtonStatus(false);

                    UpdateBatchName();
                }
                else
                {
                    SetMainWindowButtonStatus(true);
                }
            }
            catch (Exception ex)
            {
                SetMainWindowButtonStatus(true);
                LoggerPSC.Default.Error($"Failed to imageBatch_Click.Error:{ex.Message}");
            }
        }
        #endregion

        /// <summary>
        /// ダウンロード終了後のリスト再読込
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_BatchReleaseDownloadComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Completion callback for the download started by DataGridRow_MouseDoubleClick. On
            // success the result is read as the TransmissionObject holding job ID, batch name and
            // profile, and the aborted job is released through WorkSpaceInstance. The list is
            // reloaded whether or not the download failed.
            if (e.Error == null)
            {
                TransmissionObject strJobInfo = e.Result as TransmissionObject;
                WorkSpaceInstance.Instance.ReleaseAbortedJob(strJobInfo.JobId, strJobInfo.JobBatchName, strJobInfo.ProfileName);
            }
            BatchManagerLoad();
        }

        /// <summary>
        /// リスト行のダブクリ処理
        /// </summary>
        /// <param name="sender">リスト表示の行</param>
        /// <param name="e">イベント引数</param>
        private void DataGridRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (bEditBegin)
                {
                    return;
                }
                BatchManagerModel bItemValue = null;

                if (BatchDataGrid.CurrentCell.Item != null)
                {
                    bItemValue = BatchDataGrid.CurrentCell.Item as BatchManagerModel;
                }
                // Double-click goes ahead only for this: the BatchName column, a non-right button
                // and no name editing. The row must not be releasing, not be in state NONE or
                // RELEASED, and have an empty operator or the Environment.UserName operator. Rows
                // failing these checks still go on if they need uploading again or have a redo
                // type. The first matching case below wins: upload again, resume, release when
                // RedoInfo.bRedoCount() is true, otherwise open for review.
                if (BatchDataGrid.CurrentCell.Column == null || BatchDataGrid.CurrentCell.Column.DisplayIndex != 0 || e.ChangedButton == MouseButton.Right
                    ||  (BatchDataGrid.CurrentCell.Column.DisplayIndex == 0 && bBatchNameEditing) || (bItemValue == null || bItemValue.JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.RELEASING).ToString() || bItemValue.JobState == Convert.ToInt32(SuspendJobBean.JOB_STATE.NONE).ToString() || bItemValue.JobState == Convert.ToInt32(SuspendJobBean.JOB_STATE.RELEASED).ToString()
                        || (bItemValue.JobOperator != string.Empty && bItemValue.JobOperator != System.Environment.UserName.ToString())))
                {
                    if (!bItemValue.NeedToUploadAgain&& bItemValue.RedoType == SuspendJobBean.JOB_REDOTYPE.NONE)
                    {
                        //　閲覧許可でない行をダブルクリックする場合は非動作とする。
                        return;
                    }
                }

                string strJobID = bItemValue.JobID;

                // 待機中の場合、UploadExJob を動作する
                if (bItemValue.NeedToUploadAgain)
                {
                    // A waiting upload restarts only after the user confirms with OK, and the list
                    // is reloaded only in that case.
                    MessageBoxResult re = Utilities.Instance.PSCMessageBox(Properties.Strings.MsgContinueUpload, MESSAGE_TYPE.INFOMATION);
                    if (re == MessageBoxResult.OK)
                    {
                        WorkSpaceInstance.Instance.UploadExJob(strJobID, bItemValue.JobBatchName, bItemValue.DocumentProfileName);
                        BatchManagerLoad();
                    }
                }
                else if (bItemValue.RedoType != SuspendJobBean.JOB_REDOTYPE.NONE)
                {
                    //レジューム対象である場合
                    MessageBoxResult re = Utilities.Instance.PSCMessageBox(Properties.Strings.MsgResumeAbortedBatch, MESSAGE_TYPE.INFOMATION);
                    if (re == MessageBoxResult.OK)
                    {
                        // Resuming goes through the view model, again only after an OK
                        // confirmation.
                        VM.Resume(bItemValue);
                        BatchManagerLoad();
                    }
                }
                else if (bItemValue.RedoInfo.bRedoCount())
                {
                    //未出力バッチ、クールダウン状態の場合
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        // In server mode, the job is downloaded only while CheckBeforeJobReview
                        // reports IDLE. The backup number comes from the SuspendItemsList entry
                        // with the same JobID. Worker_BatchReleaseDownloadComplete is the download
                        // callback and does the release and another reload when it finishes. A
                        // missing entry starts nothing, and any non-IDLE state shows the
                        // completed-job message.
                        List<BatchManagerModel> bItem = VM.SuspendItemsList;

                        //排他制御チェック
                        SvcResult res = StorageProfileFunc.Instance.CheckBeforeJobReview(strJobID);
                        if (res.State == FileState.IDLE)
                        {
                            try
                            {
                                //一部の項目はバッチ一覧を参照し取得します。
                                int selIndex = bItem.FindIndex(p => p.JobID == strJobID);
                                if (selIndex >= 0)
                                {
                                    SuspendJobBean jobInfo = new SuspendJobBean();
                                    TransmissionObject jobBatchInfo = new TransmissionObject();
                                    // BatchManagerModelからSuspendJobBeanを生成する
                                    jobInfo.m_JobID = strJobID;
                                    jobInfo.m_BackupNo = bItem[selIndex].BackupNo;
                                    jobBatchInfo.JobId = bItemValue.JobID;
                                    jobBatchInfo.JobBatchName = bItemValue.JobBatchName;
                                    jobBatchInfo.ProfileName = bItemValue.DocumentProfileName;
                                    //ここでは、ダウンロードのみ、
                                    // アップロードは結束してから行います。
                                    TransmissionFunc.Instance.DownloadJob(jobInfo, GlobalVariablesModel.GetJobShareFolder(), Worker_BatchReleaseDownloadComplete, jobBatchInfo);
                                }
                            }
                            catch (Exception ex)
                            {
                                Utilities.Instance.PSCMessageBox(string.Format(Properties.Strings.MsgFailedGetStorageData, ex.Message), MESSAGE_TYPE.ERROR);
                            }
                        }
                        else
                        {
                            Utilities.Instance.PSCMessageBox(Properties.Strings.MsgOpenCompleteJob, MESSAGE_TYPE.ERROR);
                        }
                    }
                    else
                    {
                        // Local mode releases the aborted job directly, with no download.
                        WorkSpaceInstance.Instance.ReleaseAbortedJob(bItemValue.JobID, bItemValue.JobBatchName, bItemValue.DocumentProfileName);
                    }
                    // Reloads as soon as the release has been started. In server mode the callback
                    // reloads again when the download completes.
                    BatchManagerLoad();
                }
                else
                {
                    if (!string.IsNullOrEmpty(strJobID))
                    {
                        // On the review path the row is selected by JobID in the view model and
                        // Delete is disabled. The current view model is handed to
                        // WorkSpaceInstance, and the batch separation state is reset before Review
                        // opens the job.
                        BatchDataGrid.Focus();
                        List<BatchManagerModel> list = ((BatchManagerViewModel)BatchDataGrid.DataContext).itemViewModel
                                                        .Where(s => s.JobID == strJobID).ToList();
                        if (list.Count > 0)
                        {
                            ((BatchManagerViewModel)this.DataContext).SelectedIndex = ((BatchManagerViewModel)BatchDataGrid.DataContext).itemViewModel
                                                                    .IndexOf(list[0]);
                        }

                    }
                    ((BatchManagerViewModel)this.DataContext).IsDeleteEnabled = false;
                    //このジョブのインスタンス生成
                    WorkSpaceInstance.Instance.setOldInstance(VM);
                    //バッチ分割IDを初期化
                    GlobalVariablesModel.m_iBatchSepJobIDNo = -1;
                    GlobalVariablesModel.m_bRecycleShowBatchSepJob = false;
                    GlobalVariablesModel.m_batchSepJobIDList = null;
                    // ジョブIDがバッチ分割の場合番号を取得し、ジョブIDをセットする
                    if (strJobID.Substring(strJobID.Length - 5, 1).Equals("_"))
                    {
                        // A job ID whose fifth character from the end is an underscore has its
                        // last four characters parsed as the separation number. Example: an ID
                        // ending in _0012 gives 12. An ID shorter than five characters makes
                        // Substring throw, non-digit characters make int.Parse throw, and both are
                        // logged by the catch below.
                        GlobalVariablesModel.m_iBatchSepJobIDNo = int.Parse(strJobID.Substring(strJobID.Length - 4, 4));
                    }
                    LoggerPSC.Default.Info($"BatchManagerView.cs S0D001 {strJobID}");
                    // Review receives the whole SuspendItemsList together with the chosen job ID.
                    // The two log lines bracket the call.
                    WorkSpaceInstance.Instance.Review(VM.SuspendItemsList, strJobID, false);
                    LoggerPSC.Default.Info($"BatchManagerView.cs E0D001 {strJobID}");
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchDataGrid_MouseDoubleClick.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// 左クリックと右クリックで行動分析
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BatchDataGrid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Records whether the latest press in the grid used the right button.
                // CellEditEnding and BatchNameCell_LostFocus read it to clear the selection when
                // an edit ends by right click.
                if (e.ChangedButton == MouseButton.Right)
                {
                    bIsRightOrLeft = true;
                }
                else
                {
                    bIsRightOrLeft = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchDataGrid_PreviewMouseDown.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// [Enter]キー押下処理
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント引数</param>
        private void BatchDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard handling for the grid, run before the DataGrid sees the key. All keys are
            // swallowed while the main window's animation is shown. During an edit only Return is
            // noted and the key passes on. Up and Down move the selection through the view model.
            // Return opens the current row for review, and Ctrl shortcuts from settings trigger
            // Delete or Edit.
            try
            {
                //For Lock batch manager grid
                if (App.mainWin != null && App.mainWin.VM != null && App.mainWin.VM.AnimationVisibility)
                {
                    e.Handled = true;
                    return;
                }

                bIsEnterEnd = false;

                if (bEditBegin)
                {
                    //バッチ名の編集状態の場合、一度[Enter]の編集終了の後、もう一度[Enter]を押下して終了処理を行う。
                    if (e.Key == Key.Return)
                    {
                        // The key is left unhandled so the DataGrid still ends the edit.
                        // CellEditEnding then sees bIsEnterEnd and sets e.Cancel on that edit
                        // ending.
                        bIsEnterEnd = true;
                        return;
                    }
                    else
                    {
                        bIsEnterEnd = false;
                        return;
                    }
                }

                //コンボボックスの優先度が開いてる状態
                if (((BatchManagerViewModel)this.DataContext).IsComBoxOpened)
                {
                    // While the priority drop-down is open, keys are left to the combo box.
                    return;
                }

                BatchManagerModel batchChange = null;
                //If dataGrid is null, did not deal with it
                if (BatchDataGrid != null)
                {
                    if (BatchDataGrid.CurrentCell != null && BatchDataGrid.CurrentCell.Item != null)
                    {
                        batchChange = BatchDataGrid.CurrentCell.Item as BatchManagerModel;
                    }
                }

                //方向UPキー 
                if (e.Key == Key.Up)
                {
                    //リストが空白でないとき
                    if (BatchDataGrid.Items.Count > 0)
                    {
                        //選択位置が先頭の時何もしない
                        if (BatchDataGrid.SelectedIndex <= 0)
                            return;

                        ((BatchManagerViewModel)this.DataContext).SelectedIndex = ((BatchManagerViewModel)this.DataContext).SelectedIndex - 1;
                        // Up does nothing at the first row, and nothing with no selection because
                        // the index is then -1. The move is made on the view model's
                        // SelectedIndex, and the key is left unhandled, so the DataGrid receives
                        // it too.
                        BatchDataGrid.ScrollIntoView(BatchDataGrid.SelectedItem);
                    }
                }
                //方向DOWNキー
                else if (e.Key == Key.Down)
                {
                    //リストが空白でないとき
                    if (BatchDataGrid.Items.Count > 0)
                    {
                        //選択位置が最後の時最初に移動
                        if (((BatchManagerViewModel)this.DataContext).SelectedIndex == BatchDataGrid.Items.Count - 1)
                        {
                            ((BatchManagerViewModel)this.DataContext).SelectedIndex = 0;
                        }
                        //未選択の場合は一行目を選択して再読込
                        else if (((BatchManagerViewModel)this.DataContext).SelectedIndex == -1)
                        {
                            ((BatchManagerViewModel)this.DataContext).SelectedIndex = ((BatchManagerViewModel)this.DataContext).SelectedIndex + 1;
                            // With no selection, Down selects the first row and then reloads the
                            // list.
                            BatchManagerLoad();
                        }
                        else
                        {
                            ((BatchManagerViewModel)this.DataContext).SelectedIndex = ((BatchManagerViewModel)this.DataContext).SelectedIndex + 1;
                        }
                        // Down from the last row wraps to the first. Whenever the new index is 0,
                        // SetFocus moves focus to the first row's cell and the key is marked
                        // handled so the DataGrid does not move the selection again. Other moves
                        // leave the key to the DataGrid as well.
                        BatchDataGrid.ScrollIntoView(BatchDataGrid.SelectedItem);
                        //操作するたびに付近を表示
                        if (((BatchManagerViewModel)this.DataContext).SelectedIndex == 0)
                        {
                            SetFocus();
                            e.Handled = true;//　DataGrid側の処理はこれ以上させなくする。
                        }
                    }
                }
                //[Enter]キー押下した場合、復習待機処理に行く(バッチ名編集を除外する)
                else if (e.Key == Key.Return && !bBatchNameEditing)
                {
                    //バッチ名の場合、バッチ名編集になる
                    if (BatchDataGrid.CurrentCell.Column.Header.ToString() == Properties.Strings.LabelBatchName && batchChange != null)
                    {
                        //図示しない状態では試用不可。
                        if (batchChange.JobStatus != Convert.ToInt32(SuspendJobBean.JOB_STATUS.RELEASING).ToString()
                             && batchChange.JobState != Convert.ToInt32(SuspendJobBean.JOB_STATE.NONE).ToString()
                               && batchChange.JobState != Convert.ToInt32(SuspendJobBean.JOB_STATE.RELEASED).ToString()
                                   && !batchChange.NeedToUploadAgain && batchChange.RedoType == SuspendJobBean.JOB_REDOTYPE.NONE
                                   && (batchChange.JobOperator == string.Empty || batchChange.JobOperator == System.Environment.UserName.ToString()))
                        {
                            //編集開始なのでリストを表示できないが動作させるために永続的データを使う
                            string strJobID = batchChange.JobID;
                            //最後クリックした行は復習に進む、新しいジョブのインスタンスを生成
                            WorkSpaceInstance.Instance.setOldInstance(VM);
                            //バッチ分割IDを初期化
                            GlobalVariablesModel.m_iBatchSepJobIDNo = -1;
                            GlobalVariablesModel.m_bRecycleShowBatchSepJob = false;
                            GlobalVariablesModel.m_batchSepJobIDList = null;
                            // ジョブIDがバッチ分割の場合番号を取得し、ジョブIDをセットする
                            if (strJobID.Substring(strJobID.Length - 5, 1).Equals("_"))
                            {
                                // Uses the same separation number rule as in
                                // DataGridRow_MouseDoubleClick.
                                GlobalVariablesModel.m_iBatchSepJobIDNo = int.Parse(strJobID.Substring(strJobID.Length - 4, 4));
                            }
                            LoggerPSC.Default.Info($"BatchManagerView.cs S0D001 {strJobID}");
                            WorkSpaceInstance.Instance.Review(VM.SuspendItemsList, strJobID, false);
                            LoggerPSC.Default.Info($"BatchManagerView.cs E0D001 {strJobID}");
                            e.Handled = true;
                            return;
                        }
                    }
                    // Return outside name editing is always marked handled, so it never reaches
                    // the DataGrid's own Enter handling. It opens the job for review only on the
                    // BatchName column and under the row and operator checks above. Rows that need
                    // uploading, resuming or releasing are not acted on here.
                    e.Handled = true;
                    return;
                }
                else
                {
                    string strKey = string.Empty;
                    bool bCtrlDown = false;
                    bool bShiftDown = false;
                    //Ctrl or Shift down
                    strKey = Utilities.Instance.ChangeInputKey(strKey, e, ref bCtrlDown, ref bShiftDown);

                    //Edit
                    if (bCtrlDown && GlobalVariablesModel.settings.shortcutBatchManagerList != null && GlobalVariablesModel.settings.shortcutBatchManagerList.Count > 0)
                    {
                        // Shortcuts need Ctrl and are matched by their English function name and
                        // the key text built by ChangeInputKey. Delete acts only while the Delete
                        // button state allows it. Delete and an accepted Edit end the loop.
                        foreach (ShortcutInfo shortInfo in GlobalVariablesModel.settings.shortcutBatchManagerList)
                        {
                            //Delete
                            if (shortInfo.strEnglishFunctionItem.Equals("Delete") && strKey == shortInfo.strShortcutKey)
                            {
                                if (!((BatchManagerViewModel)this.DataContext).IsDeleteEnabled)
                                {
                                    break;
                                }

                                ((BatchManagerViewModel)this.DataContext).Delete();
                                break;
                            }
                            //Batch name Edit
                            else if (shortInfo.strEnglishFunctionItem.Equals("Edit") && strKey == shortInfo.strShortcutKey)
                            {
                                //バッチ名の場合、バッチ名編集になる
                                if (BatchDataGrid.CurrentCell.Column.Header.ToString() == Properties.Strings.LabelBatchName
                                    && batchChange.JobStatus != Convert.ToInt32(SuspendJobBean.JOB_STATUS.RELEASING).ToString()
                                    && batchChange.JobState != Convert.ToInt32(SuspendJobBean.JOB_STATE.NONE).ToString()
                                    && batchChange.JobState != Convert.ToInt32(SuspendJobBean.JOB_STATE.RELEASED).ToString()
                                    && Utilities.Instance.IsAdministrator() && !batchChange.NeedToUploadAgain && batchChange.RedoType == SuspendJobBean.JOB_REDOTYPE.NONE)
                                {
                                    // Edit on the BatchName column needs an administrator and an
                                    // editable row, but unlike Return it has no operator check.
                                    // Only m_BatchOldName is snapshotted, the value that
                                    // CellEditEnding and BatchNameCell_LostFocus compare for a
                                    // name change.
                                    m_BatchOldName = batchChange.JobBatchName;
                                    bEditBegin = true;
                                    bBatchNameEditing = true;
                                    SetMainWindowButtonStatus(false);
                                    UpdateBatchName();
                                    break;
                                }
                                //    Remarks Edit
                                if (BatchDataGrid.CurrentCell.Column.Header.ToString() == Properties.Strings.BatchRemarks)
                                {
                                    if (BatchDataGrid.CurrentCell.Column == null || batchChange == null || batchChange.JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.RELEASING).ToString())
                                    {
                                        if (!batchChange.NeedToUploadAgain && batchChange.RedoType == SuspendJobBean.JOB_REDOTYPE.NONE)
                                        {
                                            //　閲覧許可でない行をダブルクリックする場合は非動作とする。
                                            SetMainWindowButtonStatus(true);
                                            return;
                                        }
                                    }
                                    if (BatchDataGrid.CurrentCell != null && batchChange != null)
                                    {
                                        // Edit on the Remarks column opens the same dialog as the
                                        // remarks icon. It hands over the current cell's row
                                        // directly instead of looking it up again by JobID.
                                        BatchManagerRemarksViewModel.batchModel = batchChange;
                                    }

                                    SetMainWindowButtonStatus(false);
                                    ShowRemarksDialog(true);
                                    BatchManagerLoad();
                                    SetMainWindowButtonStatus(true);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetMainWindowButtonStatus(true);
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// グリッドがフォーカスを得た時
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント引数</param>
        private void DataGridRow_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // When a row gains focus, its job is found by JobID in the view model's list and
                // its position becomes SelectedIndex. This is skipped while bIsRightEndEdit is
                // set, so a row focused right after a right-click edit end is not selected again.
                DataGridRow myGridRow = sender as DataGridRow;
                if (myGridRow == null || bIsRightEndEdit)
                {
                    //マウスの右クリック選択行ではなかったらことは実行しない。
                    return;
                }

                BatchManagerModel selectedJob = null;
                if (myGridRow.Item != null)
                {
                    selectedJob = myGridRow.Item as BatchManagerModel;
                }

                if (((BatchManagerViewModel)BatchDataGrid.DataContext).itemViewModel.Count > 0 && selectedJob != null)
                {
                    int i = 0;
                    foreach (BatchManagerModel bItem in ((BatchManagerViewModel)BatchDataGrid.DataContext).itemViewModel)
                    {
                        if (bItem.JobID == selectedJob.JobID)
                        {
                            ((BatchManagerViewModel)this.DataContext).SelectedIndex = i;
                            break;
                        }
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to DataGridRow_GotFocus.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        ///  バッチ名編集状態でフォーカスが外れる時に、バッチ名を更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BatchNameCell_LostFocus(object sender, RoutedEventArgs e)
        {
            // Saves a batch name when its cell loses focus. The check is queued at Normal priority
            // so it runs after focus has moved. If the name TextBox itself holds focus by then
            // (m_bIstxbBatchNameGotFocus), the edit continues. The row is taken at
            // VM.PrevSelectedItemIndex, and nothing happens when that index is negative.
            if (App.mainWin == null)
            {
                return;
            }
            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<string>((s) =>
            {
                try
                {
                    if (bBatchNameEditing && !m_bIstxbBatchNameGotFocus)
                    {
                        DataGridCell cell = sender as DataGridCell;
                        //cellに編集不可セルなどを設定しない 
                        if (cell == null || VM == null || VM.PrevSelectedItemIndex < 0)
                        {
                            return; //cell is null, cell is not edit enable, dataContext is null 
                        }
                        string newValue = string.Empty;
                        // The flag is cleared before the value is read, so a later CellEditEnding
                        // for the same edit returns without writing again.
                        bBatchNameEditing = false;
                        string commonNode = string.Empty;
                        FrameworkElement element = null;
                        if (BatchDataGrid.Items[VM.PrevSelectedItemIndex] != null)
                        {
                            element = cell.Column.GetCellContent(BatchDataGrid.Items[VM.PrevSelectedItemIndex]);
                        }

                        var dataGridCombobox = cell.Column as DataGridTemplateColumn;
                        if (element == null || dataGridCombobox == null)
                        {
                            return;
                        }
                        //展開されたテキストフィールドの値取得
                        newValue = (dataGridCombobox.CellTemplate.FindName("txbBatchName", element) as TextBox).Text;
                        commonNode = Properties.Strings.LabelBatchName;

                        // An empty name is not saved. The list, buttons and edit flag are reset either way.
                        if (!string.IsNullOrEmpty(newValue))
                        {
                            commonNode = "JobName";

                            BatchManagerModel jobData = null;
                            if (BatchDataGrid.Items[VM.PrevSelectedItemIndex] != null)
                            {
                                jobData = BatchDataGrid.Items[VM.PrevSelectedItemIndex] as BatchManagerModel;
                            }

                            // Nothing is written when the text equals m_BatchOldName; the reload
                            // below runs either way.
                            if (jobData != null && !m_BatchOldName.Equals(newValue))
                            {
                                string strPath = jobData.JobInfoPath;
                                string strID = jobData.JobID;

                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                {
                                    // Server mode follows the same rules as in CellEditEnding: a
                                    // write only when IDLE, the server first, then the XML if it
                                    // exists, CancelEditAction afterwards, and error messages for
                                    // completed, missing or busy jobs. This path writes no log
                                    // lines.
                                    SvcResult res = StorageProfileFunc.Instance.CheckBeforeJobReview(strID);
                                    if (res.State == FileState.IDLE)
                                    {
                                        if (StorageProfileFunc.Instance.EditServerJobInfo(strID, commonNode, newValue))
                                        {
                                            if (FileExist.IsFileExist(strPath))
                                            {
                                                XmlTool.Instance.UpdateXMLCommonVal(commonNode, newValue, strPath);
                                            }
                                            if (commonNode == "Operator")
                                            {
                                                string jobStatus = (string.IsNullOrEmpty(newValue)
                                                    ? Convert.ToInt32(SuspendJobBean.JOB_STATUS.WAITING).ToString()
                                                    : Convert.ToInt32(SuspendJobBean.JOB_STATUS.ASSIGNED).ToString());
                                                StorageProfileFunc.Instance.EditServerJobInfo(strID, "JobStatus", jobStatus);
                                                XmlTool.Instance.UpdateXMLCommonVal("JobStatus", jobStatus, strPath);
                                            }
                                        }
                                        StorageProfileFunc.Instance.CancelEditAction(strID, false);
                                    }
                                    else if (res.State == FileState.JOB_COMPLETE || res.State == FileState.NOT_EXIST)
                                    {
                                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgOpenCompleteJob, MESSAGE_TYPE.ERROR);
                                    }
                                    else if (res.State == FileState.BEING_USED)
                                    {
                                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgCannotEditJob, MESSAGE_TYPE.ERROR);
                                    }
                                }
                                else
                                {
                                    // Local mode writes to the job XML directly.
                                    XmlTool.Instance.UpdateXMLCommonVal(commonNode, newValue, strPath);
                                    if (commonNode == "Operator")
                                    {
                                        var jobStatus = (newValue == ""
                                            ? Convert.ToInt32(SuspendJobBean.JOB_STATUS.WAITING).ToString()
                                            : Convert.ToInt32(SuspendJobBean.JOB_STATUS.ASSIGNED).ToString());
                                        XmlTool.Instance.UpdateXMLCommonVal("JobStatus", jobStatus, strPath);
                                    }
                                }
                            }
                        }

                        // Closes the edit the same way as CellEditEnding: reload, re-enable the
                        // buttons, clear bEditBegin and apply the right-click rule.
                        BatchManagerLoad();
                        SetMainWindowButtonStatus(true);
                        bEditBegin = false;
                        if (bIsRightOrLeft)
                        {
                            ((BatchManagerViewModel)this.DataContext).SelectedIndex = -1;
                            GlobalVariablesModel.m_strSelectedJobID = string.Empty;
                            ((BatchManagerViewModel)this.DataContext).IsDeleteEnabled = false;
                            bIsRightEndEdit = true;
                        }
                        else
                        {
                            bIsRightEndEdit = false;
                        }

                        if (bIsEnterEnd)
                        {
                            e.Handled = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure resets the buttons and bEditBegin. bBatchNameEditing may already
                    // be false by then.
                    SetMainWindowButtonStatus(true);
                    bEditBegin = false;
                    LoggerPSC.Default.Error($"Failed to BatchNameCell_LostFocus.ErrorCode:{ex.Message}");
                }
            }), "");
        }

        private void txbBatchName_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tells the queued check in BatchNameCell_LostFocus that focus went into the name
                // TextBox, so the cell losing focus to its own TextBox does not end the edit.
                m_bIstxbBatchNameGotFocus = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to txbBatchName_GotFocus.ErrorCode:{ex.Message}");
            }
        }

        private void txbBatchName_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cleared when the TextBox loses focus, so the next focus loss of the cell can
                // commit the name.
                m_bIstxbBatchNameGotFocus = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to txbBatchName_LostFocus.ErrorCode:{ex.Message}");
            }
        }
        /// <summary>
        /// マウス操作時のフォーカス制御
        /// </summary>
        private void SetFocus()
        {
            try
            {
                // Focuses the first row's cell in the current column, found by its DisplayIndex.
                // Nothing happens when the first row has no generated container or no cells
                // presenter. It is called from the Down key handling when the selection lands on
                // the first row.
                DataGridRow itemRow = (DataGridRow)this.BatchDataGrid.ItemContainerGenerator.ContainerFromIndex(0);
                DataGridCellsPresenter presenter = null;
                if (itemRow != null)
                {
                    presenter = GetVisualChild<DataGridCellsPresenter>(itemRow);
                }
                DataGridCell itemCell = null;
                if (presenter != null && BatchDataGrid != null && BatchDataGrid.CurrentCell != null && BatchDataGrid.CurrentCell.Column.DisplayIndex >= 0)
                {
                    itemCell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(BatchDataGrid.CurrentCell.Column.DisplayIndex);
                    if (itemCell != null)
                    {
                        itemCell.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to SetFocus.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// visual要素の子要素の取得
        /// </summary>
        /// <typeparam name="T">visual要素の抽象化</typeparam>
        /// <param name="parent">親Visual</param>
        /// <returns></returns>
        private static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Depth-first search for the first descendant of type T. Each child is tested, and if
            // it is not a T its subtree is searched before the next sibling. It returns
            // default(T), which is null here because T is a Visual, when nothing is found.
            T child = default(T);
            try
            {
                child = default(T);
                for (Int32 i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                {
                    Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                    child = v as T;
                    if (child == null)
                    {
                        child = GetVisualChild<T>(v);
                    }
                    if (child != null)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to GetVisualChild.ErrorCode:{ex.Message}");
            }
            return child;
        }

        #region プルダウンリスト(優先度)のチェックボックスのチェック時の処理

        /// <summary>
        /// 優先度「高」のチェック時の処理
        /// </summary>
        /// <param name="sender">クリックチェックされたカラム</param>
        /// <param name="e">イベント引数</param>
        private void ckbHeaderHigh_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // listPriority changes at once, but BatchManagerLoad rebuilds it from settings
                // through SetSortInfo, so the settings flag stored here is what lasts. The value
                // comes from the view model's IsCheckedHigh, not from the sender. bIsWindowLoad
                // suppresses the reload while WindowLoaded's queued load is running, because that
                // load reloads on its own.
                listPriority.Add(Properties.Strings.ConfigNameSetingDateRulesHigh);
                GlobalVariablesModel.settings.m_bIsCheckedHigh = VM.IsCheckedHigh;

                if (!bIsWindowLoad)
                {
                    BatchManagerLoad();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to ckbHeaderHigh_Checked.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// 優先度「高」のチェックを外した時の処理
        /// </summary>
        /// <param name="sender">チェックを外したカラム</param>
        /// <param name="e">イベント引数</param>
        private void ckbHeaderHigh_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unchecking High removes one entry, stores the view model's flag and reloads
                // outside window loading.
                listPriority.Remove(Properties.Strings.ConfigNameSetingDateRulesHigh);
                GlobalVariablesModel.settings.m_bIsCheckedHigh = VM.IsCheckedHigh;

                if (!bIsWindowLoad)
                {
                    BatchManagerLoad();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to ckbHeaderHigh_Unchecked.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// 優先度「通常」のチェック時の処理
        /// </summary>
        /// <param name="sender">チェックされたカラム</param>
        /// <param name="e">イベント引数</param>
        private void ckbHeaderNormal_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Handles the Normal priority checkbox the same way; its settings field is
                // m_bIscheckedNormal.
                listPriority.Add(Properties.Strings.ConfigNameSetingDateRulesNormal);
                GlobalVariablesModel.settings.m_bIscheckedNormal = VM.IsCheckedNormal;

                if (!bIsWindowLoad)
                {
                    BatchManagerLoad();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to ckbHeaderNormal_Checked.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// 優先度「通常」のチェックを外した時の処理
        /// </summary>
        /// <param name="sender">チェックを外したカラム</param>
        /// <param name="e">イベント引数</param>
        private void ckbHeaderNormal_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unchecking Normal removes one entry, stores the flag and reloads outside window
                // loading.
                listPriority.Remove(Properties.Strings.ConfigNameSetingDateRulesNormal);
                GlobalVariablesModel.settings.m_bIscheckedNormal = VM.IsCheckedNormal;

                if (!bIsWindowLoad)
                {
                    BatchManagerLoad();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to ckbHeaderNormal_Unchecked.ErrorCode:{ex.Message}");
            }
        }
        #endregion

        /// <summary>
        /// ホイールによってテキストと文章の位置がズレないための処理（リマークス）
        /// </summary>
        /// <param name="sender">リスト表示の行</param>
        /// <param name="e">イベント引数</param>
        private void BatchDataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // Every wheel turn puts all rows back into display mode and reapplies the stored
                // BatchName and Remarks widths.
                RefreshBatchNameState();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// ボタン、メニューの有効無効化の設定
        /// </summary>
        private void SetMainWindowButtonStatus(bool bEnabled)
        {
            try
            {
                // Enables or disables the main window's buttons and all six menu flags together.
                Util.Utilities.Instance.SetMainWindowButtonEnabled(bEnabled);
                Util.Utilities.Instance.SetMainWindowMenuStatus(bEnabled, bEnabled, bEnabled, bEnabled, bEnabled, bEnabled);
                // Delete follows the row selection rule: an administrator and a selected row that
                // is not being released.
                BatchManagerModel selectedModel = BatchDataGrid.SelectedItem as BatchManagerModel;
                ((BatchManagerViewModel)this.DataContext).IsDeleteEnabled = bEnabled && Utilities.Instance.IsAdministrator() && selectedModel != null
                    && selectedModel.JobStatus != Convert.ToInt32(SuspendJobBean.JOB_STATUS.RELEASING).ToString();
                ((BatchManagerViewModel)this.DataContext).IsReloadEnabled = bEnabled;
                // Resume All is only turned off here. BatchManagerLoad turns it back on when it
                // recomputes the job list.
                if (!bEnabled)
                {
                    ((BatchManagerViewModel)this.DataContext).IsResumeAllEnabled = bEnabled;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error($"Failed to BatchManagerView.ErrorCode:{ex.Message}");
            }
        }

        #region コンボボックスの折りたたみの開閉時にバッチ管理ウインドウのキー情報受付時の判定を行う処理
        /// <summary>
        /// バッチ管理ウインドウ-優先度コンボボックスを開いた時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboxPriority_DropDownOpened(object sender, EventArgs e)
        {
            // IsComBoxOpened makes BatchDataGrid_PreviewKeyDown leave keys to the open drop-down.
            try
            {
                ((BatchManagerViewModel)this.DataContext).IsComBoxOpened = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug($"Failed to comboxPriority_DropDownOpened.ErrorCode:{ex.Message}");
            }
        }

        /// <summary>
        /// バッチ管理ウインドウ-優先度コンボボックスを閉じた時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboxPriority_DropDownClosed(object sender, EventArgs e)
        {
            // Cleared when the drop-down closes, so the grid's own keyboard handling resumes.
            try
            {
                ((BatchManagerViewModel)this.DataContext).IsComBoxOpened = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug($"Failed to comboxPriority_DropDownClosed.ErrorCode:{ex.Message}");
            }
        }
        #endregion
    }
}
