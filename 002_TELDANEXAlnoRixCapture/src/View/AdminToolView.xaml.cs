/*
 * Runs an external administration tool while the main window shows a busy animation, then reloads
 * the settings and rebuilds the workspace as needed. When the window loads, a BackgroundWorker
 * runs ProcessTransaction off the UI thread. That method starts the tool, waits for it to exit,
 * reloads the settings and pushes them to the scan, release and suspend processes. It reaches the
 * main window through the Dispatcher. The completion handler then compares the state captured
 * before the run with the reloaded state, rebuilds the view or shuts down, and closes this window.
 */
namespace TELDANEX.AlnoRix.Capture.View
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using TELDANEX.AlnoRix.Capture.Model;
    using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using Util;

    /// <summary>
    /// AdminToolView.xaml 的交互逻辑
    /// 系统管理画面
    /// </summary>
    public partial class AdminToolView : Window
    {
        /// <summary>
        /// 構築する、AdminToolView
        /// </summary>
        public AdminToolView()
        {
            // Any failure in InitializeComponent is only logged, so the window can still be
            // created without its XAML content.
            try
            {
                this.InitializeComponent();
            }
            catch (Exception ex)
            {//ファイル出力
                LoggerPSC.Default.Error(string.Format("Failed to AdminToolView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// backgroundWorker执行对象
        /// </summary>
        private BackgroundWorker Worker = null;

        /// <summary>
        /// DoWorkEventHandler判断。
        /// </summary>
        private DoWorkEventHandler doHandler = null;

        /// <summary>
        /// RunWorkerCompletedEventHandler判断。
        /// </summary>
        private RunWorkerCompletedEventHandler compHandler = null;

        /// <summary>
        /// 产品类型
        /// </summary>
        private PSCProductType m_ProductType;

        /// <summary>
        /// Handles the Loaded event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // These three terminal-role flags are captured before the tool runs. The
                // completion handler compares them with the values read after the settings reload.
                bool bTempScanTerminal = Utilities.IsScanTerminal();
                bool bTempQCTerminal = GlobalVariablesModel.settings.m_bQCTerminal;
                bool bTempIndexTerminal = GlobalVariablesModel.settings.m_bIndexTerminal;

                //初始化
                Worker = new BackgroundWorker();
                // ProcessTransaction runs on a worker thread, so every main-window update inside
                // it goes through the Dispatcher.
                doHandler = new DoWorkEventHandler(ProcessTransaction);
                Worker.DoWork += doHandler;
                compHandler = new RunWorkerCompletedEventHandler((param0, param1) =>
                {
                    // The completion handler runs on the UI thread because the worker was started
                    // from Window_Loaded. Only the first workspace entry is examined, and it is
                    // matched by the text of its type name.
                    ObservableCollection<WorkspaceViewModel> currentView = WorkSpaceInstance.Instance.getInstance();
                    MainWindow main = Application.Current.MainWindow as MainWindow;

                    //操作を実行する場合、
                    //描写の再構築を実行する
                    if ((currentView[0].GetType().ToString().Contains("ScanDocListView") && !Utilities.IsScanTerminal())
                            || (currentView[0].GetType().ToString().Contains("BatchManagerView")
                                    && (bTempScanTerminal != Utilities.IsScanTerminal() || bTempQCTerminal != GlobalVariablesModel.settings.m_bQCTerminal || bTempIndexTerminal != GlobalVariablesModel.settings.m_bIndexTerminal)))
                    {
                        main.VM.ShowBatchManagerView(false);
                    }
                    else if (Utilities.IsScanTerminal() && currentView[0].GetType().ToString().Contains("ScanDocListView"))
                    {
                        main.VM.ShowScanView(false);
                    }

                    //更改产品
                    if (m_ProductType != GlobalVariablesModel.GetPSCProductType())
                    {
                        Utilities.Instance.PSCMessageBox(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgPSCExitBasicLicense, Util.Const.MESSAGE_TYPE.WARNING, System.Windows.MessageBoxButton.YesNo, null);

                        WorkSpaceInstance.Instance.AutoShutDown();
                    }

                    // This window is closed on every path through the handler, including after a
                    // shutdown request.
                    this.Close();
                });

                Worker.RunWorkerCompleted += compHandler;
                // The IsBusy check avoids a second RunWorkerAsync call, which BackgroundWorker
                // rejects while it is busy.
                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {//ファイル出力
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {//ファイル出力
                LoggerPSC.Default.Error(string.Format("Failed to Window_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 外部プロセスを起動して、終了後に設定を反映する
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">Event arguments</param>
        private void ProcessTransaction(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The main window's state is read on the UI thread before the tool starts. It is
                // restored later if the window ended up minimized.
                WindowState WinState = WindowState.Normal;
                // Invoke blocks the worker until the busy animation is set, so the animation is
                // visible before the process starts.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (App.mainWin != null && App.mainWin.VM != null)
                    {
                        WinState = App.mainWin.WindowState;
                        App.mainWin.VM.AnimationVisibility = true;
                        App.mainWin.VM.AnimationCancelVisibility = false;
                    }
                }));

                // 创建系统管理进程
                var processInfo = new ProcessStartInfo();
                processInfo.WorkingDirectory = global::TELDANEX.AlnoRix.Capture.Util.Const.CURRENTDIRECTORY;
                processInfo.FileName = @"TELDANEX.AlnoRix.Capture.AdminTool.exe";
                //通知呼叫流程为有模式视窗。
                processInfo.Arguments = string.Format(" /modalwindow /callbackid:{0}", Process.GetCurrentProcess().Id);
                processInfo.UseShellExecute = false;
                processInfo.CreateNoWindow = true;
                // The process object is stored on the main window view model while the tool runs
                // and cleared after it exits.
                Process pSCADMINTOOLProc = Process.Start(processInfo);
                //记录产品类型
                m_ProductType = GlobalVariablesModel.GetPSCProductType();

                //记录启动的Administration Tool 进程
                MainWindowViewModel mainWin = WorkSpaceInstance.Instance.getMainWindowInstance();
                if (mainWin != null)
                {
                    mainWin.m_AdminToolProcess = pSCADMINTOOLProc;
                }

                // 等待模态独立窗口执行结束
                pSCADMINTOOLProc.WaitForExit();

                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (App.mainWin != null && App.mainWin.VM != null)
                    {
                        App.mainWin.VM.AnimationVisibility = false;

                        // The captured state is applied only when the window is minimized. Setting
                        // Topmost to true and then back to false brings the window to the front
                        // without leaving it pinned on top.
                        if (App.mainWin.WindowState == WindowState.Minimized)
                        {
                            App.mainWin.WindowState = WinState;
                            App.mainWin.Topmost = true;
                            App.mainWin.Topmost = false;
                        }
                    }
                }));

                if(mainWin != null)
                {
                    mainWin.m_bAdminUtilityViewShow = false;
                    mainWin.m_AdminToolProcess = null;
                }
                // This instance serves only to run the load methods. The values they load are read
                // back through the static settings object.
                GlobalVariablesModel globalVariablesModel = new GlobalVariablesModel();

                //保留摘要显示设置
                bool showSummaryNomarl = GlobalVariablesModel.settings.m_bShowSummary;
                bool showSummaryForView = GlobalVariablesModel.settings.m_bShowSummaryForView;

                //窗口执行完毕后，更新相关设置信息
                globalVariablesModel.LoadPscSettings();
                bool errorFlg = false;
                // The PSC settings are loaded first, then the general settings.
                globalVariablesModel.LoadSettings(false, out errorFlg);

                //摘要设置未更改时，恢复画面显示设置
                if (showSummaryNomarl == GlobalVariablesModel.settings.m_bShowSummary)
                {
                    GlobalVariablesModel.settings.m_bShowSummaryForView = showSummaryForView;
                }

                // The settings are pushed to the three processes in a fixed order: scan, release, then suspend.
                App.UpdateSettings(CommonFunc.PROC_KEY.SCAN);
                App.UpdateSettings(CommonFunc.PROC_KEY.RELEASE);
                App.UpdateSettings(CommonFunc.PROC_KEY.SUSPEND);

                //恢复主窗口按钮和菜单状态
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Utilities.Instance.SetMainWindowButtonEnabled(true);
                    Utilities.Instance.SetMainWindowMenuStatus(true, true, true, true, true, true);
                }));
            }
            catch (Exception ex)
            {//ファイル出力
                // On failure the animation is hidden and the controls are re-enabled, so the main
                // window is not left locked.
                LoggerPSC.Default.Error(string.Format("Failed to ProcessTransaction.ErrorCode:{0}", ex.Message));

                //恢复主窗口按钮和菜单状态
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (App.mainWin != null && App.mainWin.VM != null)
                    {
                        App.mainWin.VM.AnimationVisibility = false;
                    }
                    Utilities.Instance.SetMainWindowButtonEnabled(true);
                    Utilities.Instance.SetMainWindowMenuStatus(true, true, true, true, true, true);
                }));
            }
        }
    }
}
