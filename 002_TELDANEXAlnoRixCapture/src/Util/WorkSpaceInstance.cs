/*
 * Keeps one shared instance that holds the capture application's current workspace view models and
 * setting views, and switches the main window between screens. Most get methods create their
 * object on first request and keep it in a field, while the set, Clear and Del methods replace or
 * drop it. Each Navigate method builds a new view model, puts it as the only item in the
 * collection returned by getInstance, and passes it to SetActiveWorkspace. The scan service
 * channels are looked up through CommunicationTool on every read. Failures are written to
 * LoggerPSC and not rethrown, so callers may get null or a partly done screen change.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc;
using System.ComponentModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Security.Cryptography;
using System.Media;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// This class contains variables and methods for the application entity
    /// </summary> 
    public partial class WorkSpaceInstance
    {
        #region Definition

        /// <summary>
        /// AddJob flag
        /// </summary>
        public bool AddingJob = false;

        /// <summary>
        /// Copy & delete background worker
        /// </summary>
        private BackgroundWorker Worker;

        /// <summary>
        /// Copy & delete background worker doWork event handler
        /// </summary>
        private DoWorkEventHandler doHandler;

        /// <summary>
        /// Copy & delete background worker progressChanged event handler
        /// </summary>
        private ProgressChangedEventHandler chgHandler;

        /// <summary>
        /// Copy & delete background worker runWorkerCompleted event handler
        /// </summary>
        private RunWorkerCompletedEventHandler compHandler;

        /// <summary>
        /// GlobalParameters instance
        /// </summary> 
        private static WorkSpaceInstance instance;

        /// <summary>
        /// Complete Batch manager instance
        /// </summary> 
        private ScanCompleteBatchView ScanComPleteBatchDlg;

        /// <summary>
        /// Suspend Batch manager instance
        /// </summary> 
        private ScanSuspendBatchView ScanSuspendBatchDlg;

        // Added for TWAIN Pro2
        /// <summary>
        /// Process type value for Auto suspend batch
        /// </summary> 
        private CommonFunc.PROCESS_TYPE scanSuspendType;

        /// <summary>
        /// All batch suspend data list
        /// </summary> 
        public List<BatchManagerModel> SuspendItemsList;

        /// <summary>
        /// 走査枚数
        /// </summary> 
        private int m_iCurrentScanCount = 0;

        /// <summary>
        /// Background worker for Auto ShutDown after Scan completion
        /// </summary> 
        private BackgroundWorker autoShutDownWorker;

        #endregion

        #region get services

        /// <summary>
        /// 走査機能用インターフェース取得
        /// </summary>
        /// <returns>走査機能用インターフェース取得</returns>
        private static IScan ScanChannel
        {
            // No channel is cached. Every read asks CommunicationTool for the SCAN proc again and
            // takes its scan channel, so each caller gets the channel of whatever proc the tool
            // returns at that moment.
            get
            {
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN,
                    true, true, string.Empty, string.Empty).GetScanChannel(true);
            }
        }

        /// <summary>
        /// Return the channel of DocumentTypeBean
        /// </summary>
        private static IDocumentTypeBean DocumentTypeBeanChannel
        {
            // Uses the same SCAN proc lookup as ScanChannel but takes the document type bean
            // channel from it. Like ScanChannel, it is resolved again on every read.
            get
            {
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN,
                    true, true, string.Empty, string.Empty).GetDocumentTypeBeanChannel(true);
            }
        }

        #endregion

        #region storage check

        /// <summary>
        /// check storage space
        /// </summary>
        /// <param name="lpDirectoryName">is director path name</param>
        /// <param name="lpFreeBytesAvailable"> is the free space</param>
        /// <param name="lpTotalNumberOfBytes"> is total number</param>
        /// <param name="lpTotalNumberOfFreeBytes">is the total free bytes</param>
        /// <returns>return bool</returns>
        [DllImport("kernel32")]
        public static extern bool GetDiskFreeSpaceEx(string lpDirectoryName,
        out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);
        #endregion

        #region Endless task

        /// <summary>
        /// set the process working set value at beginning and end
        /// </summary>
        /// <param name="proc">is the IntPtr object</param>
        /// <param name="min">is the min value to set </param>
        /// <param name="max"> is the max value to set</param>
        /// <returns> the result of function</returns>
        [DllImport("kernel32.dll")]
        public static extern int SetProcessWorkingSetSize(IntPtr proc, int min, int max);
        #endregion     

        #region general method

        /// <summary>
        /// get GlobalParameters instance
        /// </summary>
        public static WorkSpaceInstance Instance
        {
            // Creates the shared instance on first access and returns that same object on every
            // later access. All the view state and navigation below works through this one object.
            get
            {
                //Initial GlobalParameters instance
                if (instance == null)
                {
                    instance = new WorkSpaceInstance();
                }
                return instance;
            }
        }

        /// <summary>
        /// Get layout management instance[ジョブ一覧]
        /// </summary>
        /// <returns>Derivwas instance of the LayoutMenagement[レイアウト管理インスタンス]</returns>
        public ObservableCollection<WorkspaceViewModel> getInstance()
        {
            // Creates an empty collection on first call and then returns it. The Navigate methods
            // clear and refill this collection, and ObservableCollection raises CollectionChanged
            // for each change, so a view bound to it sees the screen switch.
            try
            {
                if (viewModel == null)
                {
                    viewModel = new ObservableCollection<WorkspaceViewModel>();
                }
            }
            catch (Exception e)
            {
                // If creation throws, the error is logged and the field's current value, possibly
                // null, is returned. Callers such as the Navigate methods would then fail on Clear
                // and fall into their own catch.
                LoggerPSC.Default.Error(string.Format("Failed to getInstance.ErrorCode:{0}", e.Message));
            }

            return viewModel;
        }

        /// <summary>
        /// Get layout management instance[ジョブ一覧]
        /// </summary>
        /// <param name="_viewModel">Derivation of the LayoutMenagement[レイアウト管理インスタンス]</param>
        public void set(ObservableCollection<WorkspaceViewModel> _viewModel)
        {
            try
            {
                // Replaces the whole collection. Later Navigate calls fill the new one, so
                // anything still bound to the previous collection stops seeing screen changes.
                viewModel = _viewModel;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to set.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>
        /// 以前servicerContextを保存する変数
        /// </summary>
        public WorkspaceViewModel getOldInstance()
        {
            try
            {
                // Creates a plain WorkspaceViewModel when none is stored, so a successful call
                // never returns null.
                if (oldViewModel == null)
                {
                    oldViewModel = new WorkspaceViewModel();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getOldInstance.ErrorCode:{0}", e.Message));
            }

            return oldViewModel;
        }

        /// <summary>
        /// 以前servicerContextを保存する変数を設定する
        /// </summary>
        public void setOldInstance(WorkspaceViewModel _oldViewModel)
        {
            try
            {
                // Accepts any WorkspaceViewModel subtype. NavigateQCIndexViewer stores a fresh
                // BatchManagerViewModel here before it changes screen.
                oldViewModel = _oldViewModel;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to setOldInstance.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>
        /// MainWindowのinstance情報を取得する
        /// </summary>
        public MainWindowViewModel getMainWindowInstance()
        {
            try
            {
                // Creates the main window view model on first request. NavigateQCIndexViewer calls
                // this and uses the result right away to set which main window button is checked.
                if (MainWindowViewModel == null)
                {
                    MainWindowViewModel = new MainWindowViewModel();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getMainWindowInstance.ErrorCode:{0}", e.Message));
            }

            return MainWindowViewModel;
        }

        /// <summary>
        /// MainWindow画面を設定する
        /// </summary>
        public void setMainWindowWorkSpace(MainWindowViewModel _MainWindowViewModel)
        {
            try
            {
                // Overwrites the stored main window view model. Later getMainWindowInstance calls
                // return this object and do not create a new one.
                MainWindowViewModel = _MainWindowViewModel;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to setMainWindowWorkSpace.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>
        /// サムネイル編集スキャンするのViewModel情報を取得する
        /// </summary>
        public BatchManagerViewModel getBatchManagerView()
        {
            try
            {
                // Creates the batch manager view model when none is stored.
                // NavigateBatchManagerViewer builds its own instance and does not use this field.
                if (BatchManagerViewModel == null)
                {
                    BatchManagerViewModel = new BatchManagerViewModel();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getBatchManagerView.ErrorCode:{0}", e.Message));
            }

            return BatchManagerViewModel;
        }

        /// <summary>
        /// サムネイル編集スキャンするのViewModel情報を設定する
        /// </summary>
        public void setBatchManagerView(BatchManagerViewModel viewModel)
        {
            try
            {
                BatchManagerViewModel = viewModel;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to setBatchManagerView.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>
        /// BatchManagerViewのviewModel情報をクリアする
        /// </summary>
        public void ClearBatchManagerView(Guid guid)
        {
            try
            {
                // The stored model is cleared only when it reports the same guid. A caller holding
                // an older guid therefore cannot drop a newer view model that was stored after its
                // own.
                if (BatchManagerViewModel != null && BatchManagerViewModel.IsSameViewModel(guid))
                    BatchManagerViewModel = null;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ClearBatchManagerView.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>
        /// テスト画面を取得する
        /// </summary>
        public ConfigTestSettingView getConfigTestView()
        {
            // Unlike most getters here, there is no creation on demand: this returns whatever
            // setConfigTest stored, or null after ClearConfigTestView or before any set.
            return ConfigTestSettingView;
        }

        /// <summary>
        /// テスト画面を設定する
        /// </summary>
        public void setConfigTest(ConfigTestSettingView view)
        {
            ConfigTestSettingView = view;
        }

        /// <summary>
        /// テスト画面を開くの場合、情報を削除する、
        /// </summary>
        public void ClearConfigTestView()
        {
            ConfigTestSettingView = null;
        }

        /// <summary>
        /// テストのスプリートを取得する
        /// </summary>
        public GridSplitter getGridSplitter()
        {
            // Same pattern as the test view: it returns the splitter stored by setGridSplitter, or
            // null after ClearGridSplitter or before any set.
            return gridSplitter;
        }

        /// <summary>
        /// テストのスプリートを設定する
        /// </summary>
        public void setGridSplitter(GridSplitter splitter)
        {
            gridSplitter = splitter;
        }

        /// <summary>
        /// テストのスプリート情報を削除する
        /// </summary>
        public void ClearGridSplitter()
        {
            gridSplitter = null;
        }

        /// <summary>
        /// ファイル編集の情報を取得する
        /// </summary>
        public ScanBrowseViewModel getBrowseView()
        {
            try
            {
                if (oldViewModel == null)
                {
                    ScanBrowseViewModel = new ScanBrowseViewModel();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getBrowseView.ErrorCode:{0}", e.Message));
            }

            return ScanBrowseViewModel;
        }

        /// <summary>
        /// ファイル編集の情報を設定する
        /// </summary>
        public void setBrowseView(ScanBrowseViewModel viewModel)
        {
            // Stores the browse view model with no try/catch. getBrowseView returns this object as
            // long as it does not build a new one itself.
            ScanBrowseViewModel = viewModel;
        }

        /// <summary>
        /// サムネイル編集スキャンする情報を取得する
        /// </summary>
        public ScanThumbnailViewModel getThumbnailView()
        {
            try
            {
                if (oldViewModel == null)
                {
                    ScanThumbnailViewModel = new ScanThumbnailViewModel();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getThumbnailView.ErrorCode:{0}", e.Message));
            }

            return ScanThumbnailViewModel;
        }

        /// <summary>
        /// サムネイル編集スキャンする情報を取得する
        /// </summary>
        public ScanThumbnailItemViewModel getThumbnailItemView()
        {
            try
            {
                // Creates the thumbnail item view model on first request and keeps returning the
                // same one until it is replaced.
                if (ScanThumbnailItemViewModel == null)
                {
                    ScanThumbnailItemViewModel = new ScanThumbnailItemViewModel();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getThumbnailItemView.ErrorCode:{0}", e.Message));
            }

            return ScanThumbnailItemViewModel;
        }

        /// <summary>
        /// サムネイル編集スキャンする情報を設定する
        /// </summary>
        public void setThumbnailView(ScanThumbnailViewModel viewModel)
        {
            // Replaces the thumbnail view model that getThumbnailView returns.
            ScanThumbnailViewModel = viewModel;
        }

        /// <summary>
        /// サムネイル編集スキャンする情報を取得する
        /// </summary>
        public ScanFullPageViewModel getFullPageView()
        {
            try
            {
                if (oldViewModel == null)
                {
                    ScanFullPageViewModel = new ScanFullPageViewModel();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getFullPageView.ErrorCode:{0}", e.Message));
            }

            return ScanFullPageViewModel;
        }

        /// <summary>
        /// サムネイル編集スキャンする情報を設定する
        /// </summary>
        public void setFullPageView(ScanFullPageViewModel viewModel)
        {
            ScanFullPageViewModel = viewModel;
        }

        /// <summary>
        /// サムネイル編集スキャンする情報を取得する
        /// </summary>
        public ScanTwoPageViewModel getTwoPageView()
        {
            try
            {
                if (oldViewModel == null)
                {
                    ScanTwoPageViewModel = new ScanTwoPageViewModel();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getTwoPageView.ErrorCode:{0}", e.Message));
            }

            return ScanTwoPageViewModel;
        }

        /// <summary>
        /// サムネイル編集スキャンする情報を設定する
        /// </summary>
        public void setTwoPageView(ScanTwoPageViewModel viewModel)
        {
            ScanTwoPageViewModel = viewModel;
        }
           

        /// <summary>
        /// 操作ペーンの[矩形サイズの情報設定タブ]の情報を取得する
        /// </summary>
        public ConfigScanRectSettingViewModel getConfigScanRectSettingView()
        {
            try
            {
                // Creates the rectangle size settings view model on first request.
                // setConfigScanRectSettingView can replace it, including with null, and the next
                // get then builds a new one.
                if (ConfigScanRectSettingViewModel == null)
                {
                    ConfigScanRectSettingViewModel = new ConfigScanRectSettingViewModel();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getConfigScanRectSettingView.ErrorCode:{0}", e.Message));
            }

            return ConfigScanRectSettingViewModel;
        }

        /// <summary>
        /// 操作ペーンの[矩形サイズの情報設定タブ]の情報を設定する
        /// </summary>
        public void setConfigScanRectSettingView(ConfigScanRectSettingViewModel viewModel)
        {
            ConfigScanRectSettingViewModel = viewModel;
        }

        /// <summary>
        /// [メタデータ設定▼]を取得する
        /// </summary>
        public ConfigMetaDataSettingView getConfigMetaDataSettingView()
        {
            try
            {
                // Creates the metadata setting view on first request. If the constructor throws,
                // the error is logged and null is returned.
                if (g_ConfigMetaDataSettingView == null)
                {
                    g_ConfigMetaDataSettingView = new ConfigMetaDataSettingView();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getConfigMetaDataSettingView.ErrorCode:{0}", e.Message));
            }

            return g_ConfigMetaDataSettingView;
        }

        /// <summary>
        /// [メタデータ設定▼]を設定する
        /// </summary>
        public void setConfigMetaDataSettingView(ConfigMetaDataSettingView view)
        {
            g_ConfigMetaDataSettingView = view;
        }

        /// <summary>
        /// [メタデータ設定▼]を開くの場合、情報を削除する、
        /// </summary>
        public void DelConfigMetaDataSettingView()
        {
            // Dropping the reference makes the next getConfigMetaDataSettingView call build a new
            // view and not reuse the old one.
            g_ConfigMetaDataSettingView = null;
        }

        /// <summary>
        /// Separation settings follow the same create-on-first-get pattern.
        /// getConfigSeparationSettingView builds the view when the field is null and returns it.
        /// </summary>
        public ConfigSeparationSettingView getConfigSeparationSettingView()
        {
            try
            {
                if (g_ConfigSeparationSettingView == null)
                {
                    g_ConfigSeparationSettingView = new ConfigSeparationSettingView();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getConfigSeparationSettingView.ErrorCode:{0}", e.Message));
            }

            return g_ConfigSeparationSettingView;
        }

        public void setConfigSeparationSettingView(ConfigSeparationSettingView view)
        {
            g_ConfigSeparationSettingView = view;
        }

        /// <summary>
        /// Clears the separation view so the next get builds a new one.
        /// </summary>
        public void DelConfigSeparationSettingView()
        {
            g_ConfigSeparationSettingView = null;
        }

        /// <summary>
        /// [送出し設定]を取得する
        /// </summary>
        public ConfigDestinatoinSettingView getConfigDestinatoinSettingView()
        {
            try
            {
                // Creates the destination setting view on first request.
                // DelConfigDestinatoinSettingView resets it so a new one is built the next time.
                if (g_ConfigDestinatoinSettingView == null)
                {
                    g_ConfigDestinatoinSettingView = new ConfigDestinatoinSettingView();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getConfigDestinatoinSettingView.ErrorCode:{0}", e.Message));
            }

            return g_ConfigDestinatoinSettingView;
        }

        /// <summary>
        /// [送出し設定]を設定する
        /// </summary>
        public void setConfigDestinatoinSettingView(ConfigDestinatoinSettingView view)
        {
            g_ConfigDestinatoinSettingView = view;
        }

        /// <summary>
        /// [送出し設定]を開くの場合、情報を削除する、
        /// </summary>
        public void DelConfigDestinatoinSettingView()
        {
            g_ConfigDestinatoinSettingView = null;
        }

        /// <summary>
        /// [ネーミング設定▼]を取得する
        /// </summary> 
        public ConfigNameSettingView getConfigNameSettingView()
        {
            try
            {
                // Creates the naming setting view on first request and returns the stored one
                // after that.
                if (g_ConfigNameSettingView == null)
                {
                    g_ConfigNameSettingView = new ConfigNameSettingView();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getConfigNameSettingView.ErrorCode:{0}", e.Message));
            }

            return g_ConfigNameSettingView;
        }

        /// <summary>
        /// [ネーミング設定▼]を設定する
        /// </summary>
        public void setConfigNameSettingView(ConfigNameSettingView view)
        {
            g_ConfigNameSettingView = view;
        }

        /// <summary>
        /// [ネーミング設定▼]を開くの場合、情報を削除する、
        /// </summary>
        public void DelConfigNameSettingView()
        {
            // Goes through the setter with null, which has the same effect as the direct
            // assignments in the other Del methods: the next get builds a new view.
            setConfigNameSettingView(null);
        }
        #endregion

        #region Screen transition

        /// <summary>
        /// Start BatchManagerView
        /// </summary> 
        public void NavigateBatchManagerViewer(bool doCancel = false)
        {
            // Every screen transition logs Start and End through MethodBase.GetCurrentMethod, so
            // the log shows each transition's entry and exit even when the body fails.
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Close Storage Connection
                if (doCancel && GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    // When CancelEditAction reports failure, the user is told only if the
                    // suspended job bean belongs to the current job ID. A failure for any other
                    // job gets no message, and in every case the switch to the batch manager still
                    // goes on.
                    if (!StorageProfileFunc.Instance.CancelEditAction(m_strJobID, false))
                    {
                        if (GlobalVariablesModel.suspendJobBean != null && GlobalVariablesModel.suspendJobBean.m_JobID == m_strJobID)
                        {
                            String message = Properties.Strings.MsgFailedConnectStorageServerError;
                            // Hands the suspended job bean and the storage connection error text
                            // to ConnectServerFailed. The two boolean flags are passed as they
                            // stand.
                            ConnectServerFailed(GlobalVariablesModel.suspendJobBean, message, true, true);
                        }
                    }
                }

                // A new batch manager view model is built on every call, so the screen does not
                // keep state from a previous visit. The stored BatchManagerViewModel field is not
                // used here.
                BatchManagerViewModel viewModel = new BatchManagerViewModel();

                // サムネイルのManager viewにジャンプ
                ObservableCollection<WorkspaceViewModel> viewModels = getInstance();
                // Clearing before adding leaves the shared collection with exactly this one
                // workspace. This is the same single-screen rule every Navigate method keeps.
                viewModels.Clear();
                viewModels.Add(viewModel);

                // Makes the new view model the active workspace. Setting the local variable to
                // null afterwards only drops this method's reference: the collection still holds
                // the object.
                SetActiveWorkspace(viewModel);
                viewModel = null;
                // Hides the busy animation only when the main window and its view model exist,
                // because either can be null, for example before the window is created.
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }

                Utilities.Instance.RefreshMainWindow();
            }
            catch (Exception e)
            {
                // The catch also hides the animation and refreshes the main window, so a failed
                // transition does not leave the busy animation shown over a half-built screen.
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }
                Utilities.Instance.RefreshMainWindow();
                LoggerPSC.Default.Error(string.Format("Failed to NavigateBatchManagerViewer.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Start QCIndexView
        /// </summary>
        public void NavigateQCIndexViewer()
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Disables the main window buttons and all six menu items before choosing a
                // screen. Neither branch below turns them back on, so they stay disabled after
                // this method.
                Utilities.Instance.SetMainWindowButtonEnabled(false);
                Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);
                MainWindowViewModel mainWin = getMainWindowInstance();

                // The QC screen opens only when this is a QC terminal and the previous mode was
                // QC. The index screen opens only when this is an index terminal and the previous
                // mode was not QC. In any other combination no screen change happens, but the
                // buttons stay disabled.
                if (GlobalVariablesModel.settings.m_bQCTerminal && GlobalVariablesModel.m_bBeforeIsQC)
                {
                    // QC Terminal モード　画面
                    mainWin.SetMainWindowButtonChecked(false, true, false, false);
                    // A fresh BatchManagerViewModel is stored as the old instance before the
                    // screen changes, so getOldInstance then returns it and does not create a
                    // plain WorkspaceViewModel.
                    BatchManagerViewModel viewModel = new BatchManagerViewModel();
                    setOldInstance(viewModel);
                    // In QC mode the browse viewer is shown. Of the four main window buttons, only
                    // the second is checked.
                    NavigateBrowseViewer();
                }
                else if (GlobalVariablesModel.settings.m_bIndexTerminal && !GlobalVariablesModel.m_bBeforeIsQC)
                {
                    // Index Terminal モード　画面
                    mainWin.SetMainWindowButtonChecked(false, false, true, false);
                    BatchManagerViewModel viewModel = new BatchManagerViewModel();
                    setOldInstance(viewModel);
                    // In index mode the full page viewer is shown. Of the four main window
                    // buttons, only the third is checked.
                    NavigateFullPageViewer();
                }

                // Whatever branch ran, the scan, QC and index mode buttons are disabled and only
                // the batch manager mode button stays enabled. This happens only when the main
                // window exists.
                if (App.mainWin != null)
                {
                    App.mainWin.ScanMode.IsEnabled = false;
                    App.mainWin.QCMode.IsEnabled = false;
                    App.mainWin.IndexMode.IsEnabled = false;
                    App.mainWin.BatchManagerMode.IsEnabled = true;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to NavigateBatchManagerViewer.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Start NavigateBrowseViewer
        /// </summary> 
        public void NavigateBrowseViewer()
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Builds a new browse view model on each call. The stored ScanBrowseViewModel
                // field is not used here.
                ScanBrowseViewModel viewModel = new ScanBrowseViewModel();

                // サムネイルのManager viewにジャンプ
                ObservableCollection<WorkspaceViewModel> viewModels = getInstance();
                viewModels.Clear();
                // Removes the main window's InputBindings before adding the new screen, so key
                // gestures bound by the previous screen do not carry over.
                // NavigateBatchManagerViewer does not do this step.
                Application.Current.MainWindow.InputBindings.Clear();
                viewModels.Add(viewModel);

                // Activates the browse screen. The local reference is then dropped, while the
                // shared collection keeps the object.
                SetActiveWorkspace(viewModel);
                viewModel = null;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to NavigateBrowseViewer.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Start NavigateThumbnailViewer
        /// </summary> 
        public void NavigateThumbnailViewer()
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Thumbnail navigation follows the same steps as browse: a new view model, clear
                // the collection, clear InputBindings, add the view model, activate it.
                ScanThumbnailViewModel viewModel = new ScanThumbnailViewModel();

                // Browseのmanager viewにジャンプ
                ObservableCollection<WorkspaceViewModel> viewModels = getInstance();
                viewModels.Clear();
                Application.Current.MainWindow.InputBindings.Clear();
                viewModels.Add(viewModel);

                SetActiveWorkspace(viewModel);
                viewModel = null;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to NavigateThumbnailViewer.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Start NavigateFullPageViewer
        /// </summary> 
        public void NavigateFullPageViewer()
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Full page navigation uses the same clear, unbind, add and activate order.
                // NavigateQCIndexViewer also uses it for index terminals.
                ScanFullPageViewModel viewModel = new ScanFullPageViewModel();

                // Fullpage Viewerにジャンプ
                ObservableCollection<WorkspaceViewModel> viewModels = getInstance();
                viewModels.Clear();
                Application.Current.MainWindow.InputBindings.Clear();
                viewModels.Add(viewModel);

                SetActiveWorkspace(viewModel);
                viewModel = null;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to NavigateFullPageViewer.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Start NavigateTwoPageViewer
        /// </summary> 
        public void NavigateTwoPageViewer()
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Two page navigation repeats the same steps with a new ScanTwoPageViewModel. Any
                // failure is logged and the collection may be left empty.
                ScanTwoPageViewModel viewModel = new ScanTwoPageViewModel();

                // Two Page Viewerにジャンプ
                ObservableCollection<WorkspaceViewModel> viewModels = getInstance();
                viewModels.Clear();
                Application.Current.MainWindow.InputBindings.Clear();
                viewModels.Add(viewModel);

                SetActiveWorkspace(viewModel);
                viewModel = null;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to NavigateTwoPageViewer.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Update BatchProfile folder info
        /// </summary>
        public void UpdateBatchProfile(ScanBatchFolderEdit ScanBatchEditDlg)
        {
            try
            {
                // A command line scan with a batch folder takes priority: the profile is updated
                // and saved for that folder, and the dialog argument is ignored even if it is
                // given.
                if (GlobalVariablesModel.m_bCommandLineScan &&
                    !string.IsNullOrEmpty(GlobalVariablesModel.m_strCommandLineBatchFolder))
                {
                    UpdateAndSaveBatchProfile(GlobalVariablesModel.m_strCommandLineBatchFolder);
                }
                else if (ScanBatchEditDlg != null)
                {
                    ScanBatchEditDlg.UpdateBatchProfile();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to clearScanView.ErrorCode:{0}", e.Message));
            }
        }
        #endregion
    }
}
