/*
 * Drives the Previous, Next, Save and Close buttons shared by six wizard pages for a document
 * profile: name, source, destination, metadata, separation and test. Each handler reads element 0
 * of the shared workspace collection, picks a branch by a substring of its type name, finds the
 * enclosing page view from this control and works on that page's view model. Navigation replaces
 * the collection's single item with the neighbouring page's view model, built from the same
 * profile objects and flags. In server mode, Save chains a profile upload, a scanner profile
 * upload and an edit record save through two completion callbacks that report to a modal sync
 * dialog.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ProfileService;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.Model;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using System.Windows.Threading;
using static TELDANEX.AlnoRix.Capture.ProfileService.RequestMessage;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ConfigToolButtonlView.xaml の相互作用ロジック
    /// </summary>
    public partial class ConfigToolButtonlView : UserControl
    {
        /// <summary>
        /// Sync dialog of the server-mode save in progress. SaveDocumentTypeBean assigns it before
        /// starting the upload, because UploadCommonWorkerCompleted, UploadScannerProfileCompleted
        /// and DeleteImageFileWorkerCompleted reach the dialog only through this field to write its
        /// result and Complete members. Each of those callbacks skips the dialog while the field is
        /// null, which is the case until the first server-mode save.
        /// </summary>
        private SyncDialog syncDlg = null;
        /// <summary>
        /// Set to true in ShowAskABortedView when the user picks YES in the close confirmation,
        /// just before the save runs. CloseButton_MouseLeftButtonDown then passes this value,
        /// instead of the page's saved flag, to the navigation back to the profile list. It starts
        /// false.
        /// </summary>
        private bool IsShowAskABortedViewSaveProfile = false;
        #region initialize
        /// <summary>
        /// 構築子
        /// </summary>
        public ConfigToolButtonlView()
        {
            // Builds the named XAML elements SaveButton, PreviousButton and NextButton that the
            // handlers below read or disable, so it has to run before any handler touches them.
            InitializeComponent();
        }
        #endregion

        #region methods
        /// <sumary>
        /// ConfigToolButtonlViewModelを取得する
        /// </sumary>
        /// <returns> ツールバーのボタンvmを返す </returns>
        public ConfigToolButtonlViewModel VM
        {
            // Uses as, so it yields null rather than throwing when the DataContext is missing or
            // of another type; callers must check the result before use.
            get { return this.DataContext as ConfigToolButtonlViewModel; }
        }

        /// <sumary>
        /// テキストボックスをバインドする
        /// </sumary>
        /// <param name="dp"> dp </param>
        /// <param name="path"> bindingmodeのpath </param>
        /// <param name="mode"> bindingmode </param>
        /// <returns> nothing </returns>
        private void SetBinding(DependencyProperty dp, string path, BindingMode mode)
        {
            // The path is resolved against this control's DataContext at run time, and a fresh
            // Binding is built on every call so each property gets its own binding object.
            // base.SetBinding reaches the FrameworkElement method that takes a Binding, since this
            // private overload takes a path and a mode instead.
            Binding binding = new Binding( path );
            binding.Mode = mode;
            base.SetBinding( dp, binding );
        }

        /// <summary>
        /// プロパティ変更時のコールバック
        /// </summary>
        /// <param name="d"> DependencyObject </param>
        /// <param name="e"> DependencyPropertyChangedEventArgs </param>
        /// <returns> nothing </returns>
        private static void TranslateChangedCallback( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
        }
        /// <sumary>
        /// 前の設定画面に遷移する
        /// </sumary>
        /// <param name="sender"> eventmessage </param>
        /// <param name="e">  eventargs </param>
        /// <returns> nothing </returns>
        private void PreviousButton_MouseLeftButtonDown( object sender, RoutedEventArgs e )
        {
            // The shared collection of active workspaces. Every check below reads only element 0,
            // so an empty collection makes the indexer throw ArgumentOutOfRangeException before
            // any page is chosen.
            ObservableCollection<WorkspaceViewModel> _ActiveConductors = WorkSpaceInstance.Instance.getInstance();

            // The page is identified by a substring of the full type name of element 0, so the six
            // page names must stay distinct from one another. The name page is the first in the
            // chain, and Previous does nothing there.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                return;
            }

            // Source page going back to the name page. The source page view that SearchParentItem
            // finds from this toolbar is used without a null check, so the toolbar has to sit
            // inside that page. The cast also assumes the page's DataContext is its source view
            // model.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                ConfigSourceSettingView configSourceSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSourceSettingView>(this);
                ConfigSourceSettingViewModel configSourceSettingViewModel = (ConfigSourceSettingViewModel)configSourceSettingView.DataContext;

                // The name page's view model is built from the current page's baseline and working
                // profile objects and its configuration mode. It also receives whether Save is
                // still enabled and the document saved, job saved and driver profile edit flags,
                // so these carry over to the page being opened.
                ConfigNameSettingViewModel _ConfigNameSettingViewModel = new ConfigNameSettingViewModel(configSourceSettingViewModel.m_ReadOnlydocumentProfile, configSourceSettingViewModel.m_UsingdocumentProfileInfo, configSourceSettingViewModel.m_ConfigMode, this.SaveButton.IsEnabled, configSourceSettingViewModel.m_bIsDocumentSaved, configSourceSettingViewModel.m_bIsJobSaved, configSourceSettingViewModel.m_bIsEditDriverProfile);
                // Clearing before adding keeps exactly one item in the collection, which the
                // element 0 checks in every handler rely on.
                _ActiveConductors.Clear();
                _ActiveConductors.Add(_ConfigNameSettingViewModel);
                // A new WorkspaceViewModel is created only to make this call for the newly opened
                // page.
                WorkspaceViewModel _WorkspaceViewModel = new WorkspaceViewModel();
                _WorkspaceViewModel.SetActiveWorkspace(_ConfigNameSettingViewModel);
                return;
            }

            // Destination page going back to the source page. It hands over the same profile
            // objects and flags as the other steps and makes no extra checks.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView configDestinationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);
                ConfigDestinatoinSettingViewModel configDestinationSettingViewModel = (ConfigDestinatoinSettingViewModel)configDestinationSettingView.DataContext;

                ConfigSourceSettingViewModel _ConfigSourceSettingViewModel = new ConfigSourceSettingViewModel(configDestinationSettingViewModel.m_ReadOnlydocumentProfile, configDestinationSettingViewModel.m_UsingdocumentProfileInfo, configDestinationSettingViewModel.m_ConfigMode, this.SaveButton.IsEnabled, configDestinationSettingViewModel.m_bIsDocumentSaved, configDestinationSettingViewModel.m_bIsJobSaved, configDestinationSettingViewModel.m_bIsEditDriverProfile);
                _ActiveConductors.Clear();
                _ActiveConductors.Add(_ConfigSourceSettingViewModel);
                WorkspaceViewModel _WorkspaceViewModel = new WorkspaceViewModel();
                _WorkspaceViewModel.SetActiveWorkspace(_ConfigSourceSettingViewModel);
                return;
            }

            // Metadata page going back to the destination page. Unlike the other backward steps,
            // this one first requires at least one release entry in the working profile.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                ConfigMetaDataSettingView configMetaDataSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)configMetaDataSettingView.DataContext;

                // The three tests short-circuit in order. A null ReleaseSettingsInfo never has its
                // list read, and a null list never has its Count read. Any of the three cases
                // counts as no release registered.
                if (configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.ReleaseSettingsInfo == null ||
                    configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList == null ||
                    configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count == 0)
                {
                    //  リリースがひとつも登録されていなかったらメッセージボックスを開く
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyReleaseSettingInfo, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    // The return keeps the user on the metadata page whatever button was pressed
                    // in the message box. No view model is built and the collection is left
                    // unchanged.
                    return;
                }

                // Built from the metadata page's state only after the release check above has
                // passed.
                ConfigDestinatoinSettingViewModel _ConfigDestinatoinSettingViewModel = new ConfigDestinatoinSettingViewModel(configMetaDataSettingViewModel.m_ReadOnlydocumentProfile, configMetaDataSettingViewModel.m_UsingdocumentProfileInfo, configMetaDataSettingViewModel.m_ConfigMode, this.SaveButton.IsEnabled, configMetaDataSettingViewModel.m_bIsDocumentSaved, configMetaDataSettingViewModel.m_bIsJobSaved, configMetaDataSettingViewModel.m_bIsEditDriverProfile);

                _ActiveConductors.Clear();
                _ActiveConductors.Add(_ConfigDestinatoinSettingViewModel);
                WorkspaceViewModel _WorkspaceViewModel = new WorkspaceViewModel();
                _WorkspaceViewModel.SetActiveWorkspace(_ConfigDestinatoinSettingViewModel);
                return;
            }
            // Separation page going back to the metadata page, with no checks.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView configSeparationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)configSeparationSettingView.DataContext;

                ConfigMetaDataSettingViewModel _ConfigMetaDataSettingViewModel = new ConfigMetaDataSettingViewModel(configSeparationSettingViewModel.m_ReadOnlydocumentProfile, configSeparationSettingViewModel.m_UsingdocumentProfileInfo, configSeparationSettingViewModel.m_ConfigMode, this.SaveButton.IsEnabled, configSeparationSettingViewModel.m_bIsDocumentSaved, configSeparationSettingViewModel.m_bIsJobSaved, configSeparationSettingViewModel.m_bIsEditDriverProfile);

                //  メタデータ設定からスキャンの流れ
                _ActiveConductors.Clear();
                _ActiveConductors.Add(_ConfigMetaDataSettingViewModel);
                //  開いているページを記録する
                WorkspaceViewModel _WorkspaceViewModel = new WorkspaceViewModel();
                _WorkspaceViewModel.SetActiveWorkspace(_ConfigMetaDataSettingViewModel);
                return;
            }
            // Test page, the last in the chain, going back to the separation page.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                ConfigTestSettingView configTestSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigTestSettingView>(this);
                ConfigTestSettingViewModel configTestSettingViewModel = (ConfigTestSettingViewModel)configTestSettingView.DataContext;

                ConfigSeparationSettingViewModel _ConfigSeparationSettingViewModel = new ConfigSeparationSettingViewModel(configTestSettingViewModel.m_ReadOnlydocumentProfile, configTestSettingViewModel.m_UsingdocumentProfileInfo, configTestSettingViewModel.m_ConfigMode, this.SaveButton.IsEnabled, configTestSettingViewModel.m_bIsDocumentSaved, configTestSettingViewModel.m_bIsJobSaved, configTestSettingViewModel.m_bIsEditDriverProfile);

                _ActiveConductors.Clear();
                _ActiveConductors.Add(_ConfigSeparationSettingViewModel);
                WorkspaceViewModel _WorkspaceViewModel = new WorkspaceViewModel();
                _WorkspaceViewModel.SetActiveWorkspace(_ConfigSeparationSettingViewModel);
                return;
            }
        }

        /// <sumary>
        /// 次の設定画面に遷移する
        /// </sumary>
        /// <param name="sender"> eventmessage </param>
        /// <param name="e">  eventargs </param>
        /// <returns> nothing </returns>
        private void NextButton_MouseLeftButtonDown( object sender, RoutedEventArgs e )
        {
            // Same lookup as PreviousButton. The checks below walk the chain forwards: name,
            // source, destination, metadata, separation, test.
            ObservableCollection<WorkspaceViewModel> _ActiveConductors = WorkSpaceInstance.Instance.getInstance();

            // Name page moving on to the source page, with no checks.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                ConfigNameSettingView configNameSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigNameSettingView>(this);
                ConfigNameSettingViewModel configNameSettingViewModel = (ConfigNameSettingViewModel)configNameSettingView.DataContext;

                // The source page is built from the name page's profile objects and flags,
                // together with the current Save button state.
                ConfigSourceSettingViewModel _ConfigSourceSettingViewModel = new ConfigSourceSettingViewModel(configNameSettingViewModel.m_ReadOnlydocumentProfile, configNameSettingViewModel.m_UsingdocumentProfileInfo, configNameSettingViewModel.m_ConfigMode, this.SaveButton.IsEnabled, configNameSettingViewModel.m_bIsDocumentSaved, configNameSettingViewModel.m_bIsJobSaved, configNameSettingViewModel.m_bIsEditDriverProfile);

                _ActiveConductors.Clear();
                _ActiveConductors.Add(_ConfigSourceSettingViewModel);
                WorkspaceViewModel _WorkspaceViewModel = new WorkspaceViewModel();
                _WorkspaceViewModel.SetActiveWorkspace(_ConfigSourceSettingViewModel);
                return;
            }
            // Source page moving on to the destination page. This release check matches the one on
            // the way back from the metadata page. With these two buttons, the destination page
            // can therefore be entered from either neighbour only while at least one release entry
            // exists.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                ConfigSourceSettingView configSourceSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSourceSettingView>(this);
                ConfigSourceSettingViewModel configSourceSettingViewModel = (ConfigSourceSettingViewModel)configSourceSettingView.DataContext;

                if (configSourceSettingViewModel.m_UsingdocumentProfileInfo.ReleaseSettingsInfo == null ||
                    configSourceSettingViewModel.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList == null ||
                    configSourceSettingViewModel.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count == 0)
                {
                    //  リリースがひとつも登録されていなかったらメッセージボックスを開く
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyReleaseSettingInfo, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    // Returning leaves the source page open and the collection untouched, whatever
                    // the user answered in the message box.
                    return;
                }

                ConfigDestinatoinSettingViewModel _ConfigDestinatoinSettingViewModel = new ConfigDestinatoinSettingViewModel(configSourceSettingViewModel.m_ReadOnlydocumentProfile, configSourceSettingViewModel.m_UsingdocumentProfileInfo, configSourceSettingViewModel.m_ConfigMode, this.SaveButton.IsEnabled, configSourceSettingViewModel.m_bIsDocumentSaved, configSourceSettingViewModel.m_bIsJobSaved, configSourceSettingViewModel.m_bIsEditDriverProfile);

                _ActiveConductors.Clear();
                _ActiveConductors.Add(_ConfigDestinatoinSettingViewModel);
                WorkspaceViewModel _WorkspaceViewModel = new WorkspaceViewModel();
                _WorkspaceViewModel.SetActiveWorkspace(_ConfigDestinatoinSettingViewModel);
                return;
            }
            // Destination page moving on to the metadata page. Leaving the destination page
            // forwards makes no release check.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView configDestinationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);
                ConfigDestinatoinSettingViewModel configDestinationSettingViewModel = (ConfigDestinatoinSettingViewModel)configDestinationSettingView.DataContext;

                ConfigMetaDataSettingViewModel _ConfigMetaDataSettingViewModel = new ConfigMetaDataSettingViewModel(configDestinationSettingViewModel.m_ReadOnlydocumentProfile, configDestinationSettingViewModel.m_UsingdocumentProfileInfo, configDestinationSettingViewModel.m_ConfigMode, this.SaveButton.IsEnabled, configDestinationSettingViewModel.m_bIsDocumentSaved, configDestinationSettingViewModel.m_bIsJobSaved, configDestinationSettingViewModel.m_bIsEditDriverProfile);

                _ActiveConductors.Clear();
                _ActiveConductors.Add(_ConfigMetaDataSettingViewModel);
                WorkspaceViewModel _WorkspaceViewModel = new WorkspaceViewModel();
                _WorkspaceViewModel.SetActiveWorkspace(_ConfigMetaDataSettingViewModel);
                return;
            }
            // Metadata page moving on to the separation page, with no checks.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                ConfigMetaDataSettingView configMetaDataSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)configMetaDataSettingView.DataContext;

                ConfigSeparationSettingViewModel _ConfigSeparationSettingViewModel = new ConfigSeparationSettingViewModel(configMetaDataSettingViewModel.m_ReadOnlydocumentProfile, configMetaDataSettingViewModel.m_UsingdocumentProfileInfo, configMetaDataSettingViewModel.m_ConfigMode, this.SaveButton.IsEnabled, configMetaDataSettingViewModel.m_bIsDocumentSaved, configMetaDataSettingViewModel.m_bIsJobSaved, configMetaDataSettingViewModel.m_bIsEditDriverProfile);

                _ActiveConductors.Clear();
                _ActiveConductors.Add(_ConfigSeparationSettingViewModel);
                WorkspaceViewModel _WorkspaceViewModel = new WorkspaceViewModel();
                _WorkspaceViewModel.SetActiveWorkspace(_ConfigSeparationSettingViewModel);
                return;
            }
            // Separation page moving on to the test page, with no checks.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView configSeparationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)configSeparationSettingView.DataContext;

                ConfigTestSettingViewModel _ConfigTestSettingViewModel = new ConfigTestSettingViewModel(configSeparationSettingViewModel.m_ReadOnlydocumentProfile, configSeparationSettingViewModel.m_UsingdocumentProfileInfo, configSeparationSettingViewModel.m_ConfigMode, this.SaveButton.IsEnabled, configSeparationSettingViewModel.m_bIsDocumentSaved, configSeparationSettingViewModel.m_bIsJobSaved, configSeparationSettingViewModel.m_bIsEditDriverProfile);

                _ActiveConductors.Clear();
                _ActiveConductors.Add(_ConfigTestSettingViewModel);
                WorkspaceViewModel _WorkspaceViewModel = new WorkspaceViewModel();
                _WorkspaceViewModel.SetActiveWorkspace(_ConfigTestSettingViewModel);
                return;
            }
            // The test page is the end of the chain, so Next does nothing there.
            // UserControl_Loaded also disables NextButton on this page.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                return;
            }
        }

        /// <sumary>
        /// 登録ボタン押下時に動作
        /// </sumary>
        /// <param name="sender"> eventmessage </param>
        /// <param name="e">  eventargs </param>
        /// <returns> nothing </returns>
        private void SaveButton_MouseLeftButtonDown( object sender, RoutedEventArgs e )
        {
            // スキャニングアニメーションを点灯させる
            ScannngAnimationCtrl(true);
            // The boolean result is not read here. The outcome shows instead through message
            // boxes, the Save button state and the page's saved flag set inside
            // SaveDocumentTypeBean. The animation is switched off afterwards in every case,
            // because SaveDocumentTypeBean's early exits return to this handler rather than
            // leaving it.
            SaveDocumentTypeBean();
            // スキャニングアニメーションを消灯させる
            ScannngAnimationCtrl(false);
        }

        /// <summary>
        /// Saves the working profile of the open page and returns true only when the whole save
        /// went through. Each of the six page branches runs the same steps. It first does the local
        /// save through Utilities.SaveDocumentType. In server mode it then checks the connection,
        /// checks the profile limit for new or cloned profiles and checks the client. It then
        /// switches to edit mode. Last, it either uploads to the server and waits through the sync
        /// dialog, or, without a server, disables Save and marks the page saved.
        /// </summary>
        private bool SaveDocumentTypeBean()
        {
            // Stays false on every failure path and on an exception. It is set to true only at the
            // two success points of each page branch.
            bool bSaveSucceeded = false;

            // Same element 0 lookup as the navigation handlers. This line is outside the try
            // block, so an empty collection throws past this method without being logged here.
            ObservableCollection<WorkspaceViewModel> _ActiveConductors = WorkSpaceInstance.Instance.getInstance();
            try
            {
                // Name page branch. The five branches after it repeat these steps for the other
                // pages with their own view and view model.
                if (_ActiveConductors[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
                {
                    ConfigNameSettingView configNameSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigNameSettingView>(this);
                    ConfigNameSettingViewModel configNameSettingViewModel = (ConfigNameSettingViewModel)configNameSettingView.DataContext;

                    // Scanningアニメーション表示
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        // The page's own animation is shown only in server mode. Most server-mode
                        // early exits below set it back to Hidden.
                        configNameSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Visible;
                    }

                    // This call and the one after the save bracket the operation in the log with
                    // the profile's XML file name, under two different tags.
                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs S0A008 {0}", configNameSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));

                    // Bundles what the shared save needs from this page: the wizard panel, no
                    // source view, false, and whether CheckAboutSkipIndexModified finds a change
                    // between the baseline profile and the working copy. The save call that
                    // follows takes the working profile and the driver profile edit flag by ref,
                    // so it can update both on the view model. When it returns false, the only
                    // further step is hiding the animation.
                    UsingforDocmentprofileSave usingforDocmentprofileSave = new UsingforDocmentprofileSave(configNameSettingView.WizardPanelView, null, false, Utilities.CheckAboutSkipIndexModified(configNameSettingViewModel.m_ReadOnlydocumentProfile, configNameSettingViewModel.m_UsingdocumentProfileInfo));
                    //  共通の登録作業を行う
                    if ( Utilities.Instance.SaveDocumentType( ref configNameSettingViewModel.m_UsingdocumentProfileInfo, configNameSettingViewModel.m_ConfigMode, usingforDocmentprofileSave, ref configNameSettingViewModel.m_bIsEditDriverProfile) )
                    {
                        //uploadprofile 
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            // A failed connection check abandons the save after the local save has
                            // already succeeded. The animation is hidden and the wizard returns to
                            // the profile list with false, which is also what this method returns.
                            if (!StorageProfileFunc.Instance.CheckConnection(true))
                            {
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                {
                                    configNameSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                                }
                                WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                                return false;
                            }
                        }

                        string strProfilelimitMessage;

                        // Filled by CanAddNewDoc only for new or cloned profiles in server mode.
                        // In edit mode or without a server it stays false, so the overLimit check
                        // after this block passes.
                        bool overLimit = false;
                        if (configNameSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.ADD || configNameSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.CLONE)
                        {
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                // Three outcomes, traced. A false return with overLimit false
                                // shows the limit message with the maximum profile count and
                                // returns false. A false return with overLimit true returns false
                                // with no message. A true return with overLimit true is stopped by
                                // the overLimit check below. Only a true return with overLimit
                                // false lets the save go on.
                                if (!StorageProfileFunc.Instance.CanAddNewDoc(true, out overLimit))
                                {
                                    if (!overLimit)
                                    {
                                        strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                                        Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                                    }
                                    //Scanningアニメーション非表示
                                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                    {
                                        configNameSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                                    }

                                    return false;
                                }
                            }
                        }

                        // Reached with overLimit true only when CanAddNewDoc returned true but
                        // still reported an over-limit state. The save stops without a message
                        // after hiding the animation.
                        if (overLimit)
                        {
                            //Scanningアニメーション非表示
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                configNameSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                            }
                            return false;
                        }

                        // In edit mode the profile's own XML name is passed to IsClientAlive; for
                        // a new or cloned profile an empty string is passed instead.
                        string filename = configNameSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT ? configNameSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName : string.Empty;
                        // The && skips IsClientAlive entirely when there is no server. When the
                        // check fails, the error message is shown and the wizard goes back to the
                        // profile list, returning false.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && !StorageProfileFunc.Instance.IsClientAlive(filename))
                        {
                            Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFailedConnectStorageServerError, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                            return false;
                        }

                        ////    編集モードに変更する
                        configNameSettingViewModel.m_ConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        // From here on the profile counts as existing, because the view model and
                        // the global test-page mode switch to EDIT. A second Save on the same page
                        // therefore skips the new-profile limit check and passes the XML name to
                        // IsClientAlive. Closing later also releases the server edit record as it
                        // does for an edited profile.
                        GlobalVariablesModel.configTestConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        var proc = CommunicationTool.Instance.GetProc().GetDocumentTypeBeanChannel();
                        // The baseline is reloaded through the document type channel for the saved
                        // XML name. Later CheckAboutSkipIndexModified comparisons on this page are
                        // then made against the profile loaded here, not the one the wizard opened
                        // with.
                        configNameSettingViewModel.m_ReadOnlydocumentProfile = proc.GetDefaultDocumentTypeBean(configNameSettingViewModel.m_ConfigMode, GlobalVariablesModel.settings.m_DriverType, configNameSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);
                        // The release settings change flag is copied from the working profile onto
                        // the reloaded baseline, so that flag survives the reload.
                        configNameSettingViewModel.m_ReadOnlydocumentProfile.m_bReleaseSettingInfoChange = configNameSettingViewModel.m_UsingdocumentProfileInfo.m_bReleaseSettingInfoChange;
                        // On the server path the result comes from the sync dialog, not from this
                        // method's own steps.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            // シンクダッシュ表示開始
                            syncDlg = new SyncDialog();

                            // For a TWAIN driver, the patch 4 and patch 6 patch code types are
                            // switched off on both the document separator and the batch separator
                            // of the working profile. This happens after the local save and before
                            // the upload.
                            if (TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.TWAIN)
                            {
                                configNameSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch4 = false;
                                configNameSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch6 = false;
                                configNameSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch4 = false;
                                configNameSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch6 = false;
                            }

                            var transObject = new TransmissionObject();
                            transObject.DoNotUploadConfigJob = false;
                            // UploadProfile receives the XML name, UploadCommonWorkerCompleted as
                            // its completion callback, and a TransmissionObject with
                            // DoNotUploadConfigJob cleared. That callback starts the scanner
                            // profile upload, and the scanner upload's own callback finally sets
                            // syncDlg's result and Complete.
                            TransmissionFunc.Instance.UploadProfile(configNameSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, UploadCommonWorkerCompleted, transObject);

                            // シンクダッシュ表示開始
                            var rslt = syncDlg.ShowDialog();
                            // ShowDialog returns a nullable bool. Only true counts as success;
                            // both false and null leave the save failed.
                            if (rslt == true && rslt.HasValue == true)
                            {
                                bSaveSucceeded = true;
                            }
                            else
                            {
                                bSaveSucceeded = false;
                            }
                        }
                        else
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            // Without a server, the local save is the whole operation. The
                            // disabled Save button and this flag are what
                            // CloseButton_MouseLeftButtonDown later reads to decide whether to ask
                            // for confirmation and what to pass back to the profile list.
                            configNameSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                    }
                    else
                    {
                        // The local save returned false, so only the animation is hidden and the
                        // method goes on to return false.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            configNameSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs E0A008 {0}", configNameSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));
                }
                else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
                {
                    // Source page branch. It follows the same steps as the name page branch,
                    // except for the arguments to UsingforDocmentprofileSave and the TWAIN patch
                    // code step.
                    ConfigSourceSettingView configSourceSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSourceSettingView>(this);
                    ConfigSourceSettingViewModel configSourceSettingViewModel = (ConfigSourceSettingViewModel)configSourceSettingView.DataContext;

                    // Scanningアニメーション表示
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        configSourceSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Visible;
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs S0A008 {0}", configSourceSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));

                    // Here the wizard panel is null, the source page view itself is passed, and
                    // the flag is true. The other five branches pass the panel, null and false.
                    UsingforDocmentprofileSave usingforDocmentprofileSave = new UsingforDocmentprofileSave(null, configSourceSettingView, true, Utilities.CheckAboutSkipIndexModified(configSourceSettingViewModel.m_ReadOnlydocumentProfile, configSourceSettingViewModel.m_UsingdocumentProfileInfo));
                    //  共通の登録作業を行う
                    if ( Utilities.Instance.SaveDocumentType( ref configSourceSettingViewModel.m_UsingdocumentProfileInfo, configSourceSettingViewModel.m_ConfigMode, usingforDocmentprofileSave, ref configSourceSettingViewModel.m_bIsEditDriverProfile) )
                    {
                        //uploadprofile 
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            if (!StorageProfileFunc.Instance.CheckConnection(true))
                            {
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                {
                                    configSourceSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                                }
                                WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                                return false;
                            }
                        }

                        string strProfilelimitMessage;

                        bool overLimit = false;
                        if (configSourceSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.ADD || configSourceSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.CLONE)
                        {
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                if (!StorageProfileFunc.Instance.CanAddNewDoc(true, out overLimit))
                                {
                                    if (!overLimit)
                                    {
                                        strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                                        Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                                    }

                                    //Scanningアニメーション非表示
                                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                    {
                                        configSourceSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                                    }
                                    return false;
                                }
                            }
                        }

                        if (overLimit)
                        {

                            //Scanningアニメーション非表示
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                configSourceSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                            }

                            return false;
                        }

                        string filename = configSourceSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT ? configSourceSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName : string.Empty;
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && !StorageProfileFunc.Instance.IsClientAlive(filename))
                        {
                            Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFailedConnectStorageServerError, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                            return false;
                        }

                        ////    編集モードに変更する
                        configSourceSettingViewModel.m_ConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        GlobalVariablesModel.configTestConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        var proc = CommunicationTool.Instance.GetProc().GetDocumentTypeBeanChannel();
                        configSourceSettingViewModel.m_ReadOnlydocumentProfile = proc.GetDefaultDocumentTypeBean(configSourceSettingViewModel.m_ConfigMode, GlobalVariablesModel.settings.m_DriverType, configSourceSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);
                        configSourceSettingViewModel.m_ReadOnlydocumentProfile.m_bReleaseSettingInfoChange = configSourceSettingViewModel.m_UsingdocumentProfileInfo.m_bReleaseSettingInfoChange;
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            // シンクダッシュ表示開始
                            syncDlg = new SyncDialog();

                            var transObject = new TransmissionObject();
                            transObject.DoNotUploadConfigJob = false;
                            TransmissionFunc.Instance.UploadProfile(configSourceSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, UploadCommonWorkerCompleted, transObject);

                            // シンクダッシュ表示開始
                            var rslt = syncDlg.ShowDialog();
                            if (rslt == true && rslt.HasValue == true)
                            {
                                bSaveSucceeded = true;
                            }
                            else
                            {
                                bSaveSucceeded = false;
                            }
                        }
                        else
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            configSourceSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                    }
                    else
                    {
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            configSourceSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs E0A008 {0}", configSourceSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));
                }
                else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
                {
                    // Destination page branch. Its steps match the source page branch, but it
                    // passes the name page's kind of UsingforDocmentprofileSave arguments.
                    ConfigDestinatoinSettingView configDestinationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);
                    ConfigDestinatoinSettingViewModel configDestinationSettingViewModel = (ConfigDestinatoinSettingViewModel)configDestinationSettingView.DataContext;

                    // Scanningアニメーション表示
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        configDestinationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Visible;
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs S0A008 {0}", configDestinationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));

                    UsingforDocmentprofileSave usingforDocmentprofileSave = new UsingforDocmentprofileSave(configDestinationSettingView.WizardPanelView, null, false, Utilities.CheckAboutSkipIndexModified(configDestinationSettingViewModel.m_ReadOnlydocumentProfile, configDestinationSettingViewModel.m_UsingdocumentProfileInfo));
                    //  共通の登録作業を行う
                    if ( Utilities.Instance.SaveDocumentType( ref configDestinationSettingViewModel.m_UsingdocumentProfileInfo, configDestinationSettingViewModel.m_ConfigMode, usingforDocmentprofileSave, ref configDestinationSettingViewModel.m_bIsEditDriverProfile) )
                    {
                        //uploadprofile 
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            if (!StorageProfileFunc.Instance.CheckConnection(true))
                            {
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                {
                                    configDestinationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                                }
                                WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                                return false;
                            }
                        }

                        string strProfilelimitMessage;

                        bool overLimit = false;
                        if (configDestinationSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.ADD || configDestinationSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.CLONE)
                        {
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                if (!StorageProfileFunc.Instance.CanAddNewDoc(true, out overLimit))
                                {
                                    if (!overLimit)
                                    {
                                        strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                                        Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                                    }
                                    //Scanningアニメーション非表示
                                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                    {
                                        configDestinationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                                    }

                                    return false;
                                }
                            }
                        }

                        if (overLimit)
                        {
                            //Scanningアニメーション非表示
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                configDestinationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                            }
                            return false;
                        }

                        string filename = configDestinationSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT ? configDestinationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName : string.Empty;
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && !StorageProfileFunc.Instance.IsClientAlive(filename))
                        {
                            Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFailedConnectStorageServerError, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                            return false;
                        }

                        ////    編集モードに変更する
                        configDestinationSettingViewModel.m_ConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        GlobalVariablesModel.configTestConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        var proc = CommunicationTool.Instance.GetProc().GetDocumentTypeBeanChannel();
                        configDestinationSettingViewModel.m_ReadOnlydocumentProfile = proc.GetDefaultDocumentTypeBean(configDestinationSettingViewModel.m_ConfigMode, GlobalVariablesModel.settings.m_DriverType, configDestinationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);
                        configDestinationSettingViewModel.m_ReadOnlydocumentProfile.m_bReleaseSettingInfoChange = configDestinationSettingViewModel.m_UsingdocumentProfileInfo.m_bReleaseSettingInfoChange;
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            // シンクダッシュ表示開始
                            syncDlg = new SyncDialog();

                            var transObject = new TransmissionObject();
                            transObject.DoNotUploadConfigJob = false;
                            TransmissionFunc.Instance.UploadProfile(configDestinationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, UploadCommonWorkerCompleted, transObject);

                            // シンクダッシュ表示開始
                            var rslt = syncDlg.ShowDialog();
                            if (rslt == true && rslt.HasValue == true)
                            {
                                bSaveSucceeded = true;
                            }
                            else
                            {
                                bSaveSucceeded = false;
                            }
                        }
                        else
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            configDestinationSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                    }
                    else
                    {
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            configDestinationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs E0A008 {0}", configDestinationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));
                }
                else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                {
                    // Metadata page branch. This page's animation element is named
                    // ScanningAnimation rather than ScannngAnimation as on the other pages, and
                    // that spelling must match the view.
                    ConfigMetaDataSettingView configMetaDataSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                    ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)configMetaDataSettingView.DataContext;

                    // Scanningアニメーション表示
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        configMetaDataSettingView.ScanningAnimation.Visibility = System.Windows.Visibility.Visible;
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs S0A008 {0}", configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));

                    UsingforDocmentprofileSave usingforDocmentprofileSave = new UsingforDocmentprofileSave(configMetaDataSettingView.WizardPanelView, null, false, Utilities.CheckAboutSkipIndexModified(configMetaDataSettingViewModel.m_ReadOnlydocumentProfile, configMetaDataSettingViewModel.m_UsingdocumentProfileInfo));
                    //  共通の登録作業を行う
                    if ( Utilities.Instance.SaveDocumentType( ref configMetaDataSettingViewModel.m_UsingdocumentProfileInfo, configMetaDataSettingViewModel.m_ConfigMode, usingforDocmentprofileSave, ref configMetaDataSettingViewModel.m_bIsEditDriverProfile) )
                    {
                        //uploadprofile 
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            if (!StorageProfileFunc.Instance.CheckConnection(true))
                            {
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                {
                                    configMetaDataSettingView.ScanningAnimation.Visibility = System.Windows.Visibility.Hidden;
                                }
                                WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                                return false;
                            }
                        }

                        string strProfilelimitMessage;

                        bool overLimit = false;
                        if (configMetaDataSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.ADD || configMetaDataSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.CLONE)
                        {
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                if (!StorageProfileFunc.Instance.CanAddNewDoc(true, out overLimit))
                                {
                                    if (!overLimit)
                                    {
                                        strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                                        Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                                    }
                                    //Scanningアニメーション非表示
                                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                    {
                                        configMetaDataSettingView.ScanningAnimation.Visibility = System.Windows.Visibility.Hidden;
                                    }

                                    return false;
                                }
                            }
                        }

                        if (overLimit)
                        {
                            //Scanningアニメーション非表示
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                configMetaDataSettingView.ScanningAnimation.Visibility = System.Windows.Visibility.Hidden;
                            }

                            return false;
                        }

                        string filename = configMetaDataSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT ? configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName : string.Empty;
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && !StorageProfileFunc.Instance.IsClientAlive(filename))
                        {
                            Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFailedConnectStorageServerError, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                            return false;
                        }

                        ////    編集モードに変更する
                        configMetaDataSettingViewModel.m_ConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        GlobalVariablesModel.configTestConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        var proc = CommunicationTool.Instance.GetProc().GetDocumentTypeBeanChannel();
                        configMetaDataSettingViewModel.m_ReadOnlydocumentProfile = proc.GetDefaultDocumentTypeBean(configMetaDataSettingViewModel.m_ConfigMode, GlobalVariablesModel.settings.m_DriverType, configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);
                        configMetaDataSettingViewModel.m_ReadOnlydocumentProfile.m_bReleaseSettingInfoChange = configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.m_bReleaseSettingInfoChange;
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            // シンクダッシュ表示開始
                            syncDlg = new SyncDialog();

                            var transObject = new TransmissionObject();
                            transObject.DoNotUploadConfigJob = false;
                            TransmissionFunc.Instance.UploadProfile(configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, UploadCommonWorkerCompleted, transObject);

                            // シンクダッシュ表示開始
                            var rslt  = syncDlg.ShowDialog();
                            if (rslt == true && rslt.HasValue == true)
                            {
                                bSaveSucceeded = true;
                            }
                            else
                            {
                                bSaveSucceeded = false;
                            }
                        }
                        else
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            configMetaDataSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                    }
                    else
                    {
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            configMetaDataSettingView.ScanningAnimation.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs E0A008 {0}", configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));
                }
                else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    // Separation page branch, with the same steps as the destination page branch.
                    ConfigSeparationSettingView configSeparationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                    ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)configSeparationSettingView.DataContext;

                    // Scanningアニメーション表示
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        configSeparationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Visible;
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs S0A008 {0}", configSeparationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));

                    UsingforDocmentprofileSave usingforDocmentprofileSave = new UsingforDocmentprofileSave(configSeparationSettingView.WizardPanelView, null, false, Utilities.CheckAboutSkipIndexModified(configSeparationSettingViewModel.m_ReadOnlydocumentProfile, configSeparationSettingViewModel.m_UsingdocumentProfileInfo));
                    //  共通の登録作業を行う
                    if ( Utilities.Instance.SaveDocumentType( ref configSeparationSettingViewModel.m_UsingdocumentProfileInfo, configSeparationSettingViewModel.m_ConfigMode, usingforDocmentprofileSave, ref configSeparationSettingViewModel.m_bIsEditDriverProfile) )
                    {
                        //uploadprofile 
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            if (!StorageProfileFunc.Instance.CheckConnection(true))
                            {
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                {
                                    configSeparationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                                }
                                WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                                return false;
                            }
                        }

                        string strProfilelimitMessage;

                        bool overLimit = false;
                        if (configSeparationSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.ADD || configSeparationSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.CLONE)
                        {
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                if (!StorageProfileFunc.Instance.CanAddNewDoc(true, out overLimit))
                                {
                                    if (!overLimit)
                                    {
                                        strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                                        Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                                    }
                                    //Scanningアニメーション非表示
                                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                    {
                                        configSeparationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                                    }
                                    return false;
                                }
                            }
                        }

                        if (overLimit)
                        {
                            //Scanningアニメーション非表示
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                configSeparationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                            }
                            return false;
                        }

                        string filename = configSeparationSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT ? configSeparationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName : string.Empty;
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && !StorageProfileFunc.Instance.IsClientAlive(filename))
                        {
                            Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFailedConnectStorageServerError, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                            return false;
                        }

                        ////    編集モードに変更する
                        configSeparationSettingViewModel.m_ConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        GlobalVariablesModel.configTestConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        var proc = CommunicationTool.Instance.GetProc().GetDocumentTypeBeanChannel();
                        configSeparationSettingViewModel.m_ReadOnlydocumentProfile = proc.GetDefaultDocumentTypeBean(configSeparationSettingViewModel.m_ConfigMode, GlobalVariablesModel.settings.m_DriverType, configSeparationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);
                        configSeparationSettingViewModel.m_ReadOnlydocumentProfile.m_bReleaseSettingInfoChange = configSeparationSettingViewModel.m_UsingdocumentProfileInfo.m_bReleaseSettingInfoChange;
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            // シンクダッシュ表示開始
                            syncDlg = new SyncDialog();

                            var transObject = new TransmissionObject();
                            transObject.DoNotUploadConfigJob = false;
                            TransmissionFunc.Instance.UploadProfile(configSeparationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, UploadCommonWorkerCompleted, transObject);

                            // シンクダッシュ表示開始
                            var rslt = syncDlg.ShowDialog();
                            if (rslt == true && rslt.HasValue == true)
                            {
                                bSaveSucceeded = true;
                            }
                            else
                            {
                                bSaveSucceeded = false;
                            }
                        }
                        else
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            configSeparationSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                    }
                    else
                    {
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            configSeparationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs E0A008 {0}", configSeparationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));
                }
                else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
                {
                    // Test page branch, the last of the six. If element 0 matches none of them,
                    // nothing is saved and false is returned.
                    ConfigTestSettingView configTestSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigTestSettingView>(this);
                    ConfigTestSettingViewModel configTestSettingViewModel = (ConfigTestSettingViewModel)configTestSettingView.DataContext;

                    // Scanningアニメーション表示
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        configTestSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Visible;
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs S0A008 {0}", configTestSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));

                    UsingforDocmentprofileSave usingforDocmentprofileSave = new UsingforDocmentprofileSave(configTestSettingView.WizardPanelView, null, false, Utilities.CheckAboutSkipIndexModified(configTestSettingViewModel.m_ReadOnlydocumentProfile, configTestSettingViewModel.m_UsingdocumentProfileInfo));
                    //  共通の登録作業を行う
                    if ( Utilities.Instance.SaveDocumentType( ref configTestSettingViewModel.m_UsingdocumentProfileInfo, configTestSettingViewModel.m_ConfigMode, usingforDocmentprofileSave, ref configTestSettingViewModel.m_bIsEditDriverProfile) )
                    {
                        //uploadprofile 
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            if (!StorageProfileFunc.Instance.CheckConnection(true))
                            {
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                {
                                    configTestSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                                }
                                WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                                return false;
                            }
                        }

                        string strProfilelimitMessage;

                        bool overLimit = false;
                        if (configTestSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.ADD || configTestSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.CLONE)
                        {
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                if (!StorageProfileFunc.Instance.CanAddNewDoc(true, out overLimit))
                                {
                                    if (!overLimit)
                                    {
                                        strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                                        Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                                    }
                                    //Scanningアニメーション非表示
                                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                    {
                                        configTestSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                                    }
                                    return false;
                                }
                            }
                        }
                        if (overLimit)
                        {
                            //Scanningアニメーション非表示
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                configTestSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                            }
                            return false;
                        }
                        string filename = configTestSettingViewModel.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT ? configTestSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName : string.Empty;
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && !StorageProfileFunc.Instance.IsClientAlive(filename))
                        {
                            Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFailedConnectStorageServerError, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            WorkSpaceInstance.Instance.NavigateConfigDocListView(false);
                            return false;
                        }

                        ////    編集モードに変更する
                        configTestSettingViewModel.m_ConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        GlobalVariablesModel.configTestConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                        var proc = CommunicationTool.Instance.GetProc().GetDocumentTypeBeanChannel();
                        configTestSettingViewModel.m_ReadOnlydocumentProfile = proc.GetDefaultDocumentTypeBean(configTestSettingViewModel.m_ConfigMode, GlobalVariablesModel.settings.m_DriverType, configTestSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);
                        configTestSettingViewModel.m_ReadOnlydocumentProfile.m_bReleaseSettingInfoChange = configTestSettingViewModel.m_UsingdocumentProfileInfo.m_bReleaseSettingInfoChange;
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            // シンクダッシュ表示開始
                            syncDlg = new SyncDialog();

                            var transObject = new TransmissionObject();
                            transObject.DoNotUploadConfigJob = false;
                            TransmissionFunc.Instance.UploadProfile(configTestSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, UploadCommonWorkerCompleted, transObject);

                            // シンクダッシュ表示開始
                            var rslt = syncDlg.ShowDialog();
                            if (rslt == true && rslt.HasValue == true)
                            {
                                bSaveSucceeded = true;
                            }
                            else
                            {
                                bSaveSucceeded = false;
                            }
                        }
                        else
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            configTestSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                    }
                    else
                    {
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            configTestSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }

                    LoggerPSC.Default.Info(string.Format("ConfigToolButtonlView.xaml.cs E0A008 {0}", configTestSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName));
                }
            }
            catch (Exception e)
            {
                // Any exception from a branch, including a failed cast or a missing page view,
                // ends the save here. Only its message is logged, the animation is left as it was,
                // and bSaveSucceeded is returned with whatever value it held at that point.
                LoggerPSC.Default.Error(string.Format("Failed to SaveDocumentTypeBean.Error:{0}", e.Message));
            }

            return bSaveSucceeded;
        }

        /// <summary>
        /// Last step of the server-mode save, run when the scanner profile upload finishes. It ends
        /// the scanner profile write request and checks the upload result. For the open page, it
        /// then looks up the profile in the global settings and saves its edit record through
        /// StorageProfileFunc. The outcome goes to the sync dialog at the end, even after an
        /// exception.
        /// </summary>
        private void UploadScannerProfileCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set to true only when the edit record save reports SAVE_PROFILE_SUCCESS; this is the
            // value the sync dialog receives.
            bool bSaveSucceeded = false;
            // True when the upload result carries no exception; without it the edit record save is
            // skipped.
            bool bUploadScannerDataCompleted = false;

            // The write request is ended first, before the result is examined, so it is ended
            // whether or not the upload succeeded.
            try
            {
                //  プロファイル編集フラグを落とす
                StorageProfileFunc.Instance.EndEditScannerProfile(RequestType.PROFILE_WRITE);

                // Reading e.Result rethrows when the background work ended with an error. That
                // lands in the empty catch below and leaves the result false. A null result counts
                // as success, since only a non-null TransEx marks a failure.
                TransmissionObject result = e.Result as TransmissionObject;
                if (result != null && result.TransEx != null)
                {
                    // The failure message includes the exception's message. The page branch below
                    // still runs to hide the animation but skips the edit record save.
                    string strUploadScannerDataMessage = string.Format(Properties.Strings.MsgFailedUploadStorageData, result.TransEx.Message);
                    Utilities.Instance.PSCMessageBox(strUploadScannerDataMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                }
                else
                {
                    bUploadScannerDataCompleted = true;
                }

                // Same element 0 lookup. The branches below differ only in which page view and
                // view model they use.
                ObservableCollection<WorkspaceViewModel> _ActiveConductors = WorkSpaceInstance.Instance.getInstance();

                if (_ActiveConductors[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
                {
                    ConfigNameSettingView configNameSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigNameSettingView>(this);
                    ConfigNameSettingViewModel configNameSettingViewModel = (ConfigNameSettingViewModel)configNameSettingView.DataContext;

                    if (bUploadScannerDataCompleted)
                    {
                        // The position of this profile in the global DocumentProfileList, found by
                        // its XML name. The indexer on the next line throws for an index outside
                        // the list, and the empty catch turns that into a failed result.
                        int index = Utilities.Instance.GetProfileIndex(configNameSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);

                        SvcResult svcRslt = new SvcResult();
                        // The SvcResult created just above is replaced by this return value.
                        // SAVE_PROFILE_SUCCESS disables Save and marks the page saved. MAX_RANGE
                        // shows the profile limit message. Any other state leaves the result false
                        // with no message.
                        svcRslt = StorageProfileFunc.Instance.SaveDocumentProfileEdit(GlobalVariablesModel.settings.DocumentProfileList[index]);
                        if (svcRslt.State == FileState.SAVE_PROFILE_SUCCESS)
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            // The disabled Save button and this flag are what the close handler
                            // later reads. On the server path they are set only here, after the
                            // edit record save succeeds.
                            configNameSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                        else if (svcRslt.State == FileState.MAX_RANGE)
                        {
                            // MAX_RANGE from the edit record save gets the same limit message as
                            // the earlier CanAddNewDoc check, and the result stays false.
                            string strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                            Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        }
                    }

                    // Hidden on every path through this branch, whether or not the save succeeded.
                    configNameSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;

                }
                else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
                {
                    ConfigSourceSettingView configSourceSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSourceSettingView>(this);
                    ConfigSourceSettingViewModel configSourceSettingViewModel = (ConfigSourceSettingViewModel)configSourceSettingView.DataContext;

                    if (bUploadScannerDataCompleted)
                    {
                        int index = Utilities.Instance.GetProfileIndex(configSourceSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);

                        SvcResult svcRslt = new SvcResult();
                        svcRslt = StorageProfileFunc.Instance.SaveDocumentProfileEdit(GlobalVariablesModel.settings.DocumentProfileList[index]);
                        if (svcRslt.State == FileState.SAVE_PROFILE_SUCCESS)
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            configSourceSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                        else if (svcRslt.State == FileState.MAX_RANGE)
                        {
                            string strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                            Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        }
                    }

                    configSourceSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;

                }
                else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
                {
                    ConfigDestinatoinSettingView configDestinationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);
                    ConfigDestinatoinSettingViewModel configDestinationSettingViewModel = (ConfigDestinatoinSettingViewModel)configDestinationSettingView.DataContext;

                    if (bUploadScannerDataCompleted)
                    {
                        int index = Utilities.Instance.GetProfileIndex(configDestinationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);

                        SvcResult svcRslt = new SvcResult();
                        svcRslt = StorageProfileFunc.Instance.SaveDocumentProfileEdit(GlobalVariablesModel.settings.DocumentProfileList[index]);
                        if (svcRslt.State == FileState.SAVE_PROFILE_SUCCESS)
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            configDestinationSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                        else if (svcRslt.State == FileState.MAX_RANGE)
                        {
                            string strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                            Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        }
                    }

                    configDestinationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;

                }
                else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                {
                    ConfigMetaDataSettingView configMetaDataSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                    ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)configMetaDataSettingView.DataContext;

                    if (bUploadScannerDataCompleted)
                    {
                        int index = Utilities.Instance.GetProfileIndex(configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);

                        SvcResult svcRslt = new SvcResult();
                        svcRslt = StorageProfileFunc.Instance.SaveDocumentProfileEdit(GlobalVariablesModel.settings.DocumentProfileList[index]);
                        if (svcRslt.State == FileState.SAVE_PROFILE_SUCCESS)
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            configMetaDataSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                        else if (svcRslt.State == FileState.MAX_RANGE)
                        {
                            string strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                            Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        }
                    }

                    configMetaDataSettingView.ScanningAnimation.Visibility = System.Windows.Visibility.Hidden;

                }
                else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    ConfigSeparationSettingView configSeparationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                    ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)configSeparationSettingView.DataContext;

                    if (bUploadScannerDataCompleted)
                    {
                        int index = Utilities.Instance.GetProfileIndex(configSeparationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);

                        SvcResult svcRslt = new SvcResult();
                        svcRslt = StorageProfileFunc.Instance.SaveDocumentProfileEdit(GlobalVariablesModel.settings.DocumentProfileList[index]);
                        if (svcRslt.State == FileState.SAVE_PROFILE_SUCCESS)
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            configSeparationSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                        else if (svcRslt.State == FileState.MAX_RANGE)
                        {
                            string strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                            Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        }
                    }

                    configSeparationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;

                }
                else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
                {
                    ConfigTestSettingView configTestSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigTestSettingView>(this);
                    ConfigTestSettingViewModel configTestSettingViewModel = (ConfigTestSettingViewModel)configTestSettingView.DataContext;

                    if (bUploadScannerDataCompleted)
                    {
                        int index = Utilities.Instance.GetProfileIndex(configTestSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);

                        SvcResult svcRslt = new SvcResult();
                        svcRslt = StorageProfileFunc.Instance.SaveDocumentProfileEdit(GlobalVariablesModel.settings.DocumentProfileList[index]);
                        if (svcRslt.State == FileState.SAVE_PROFILE_SUCCESS)
                        {
                            // 登録ボタンを押せないようにする 
                            this.SaveButton.IsEnabled = false;
                            configTestSettingViewModel.m_bIsDocumentSaved = true;
                            bSaveSucceeded = true;
                        }
                        else if (svcRslt.State == FileState.MAX_RANGE)
                        {
                            string strProfilelimitMessage = string.Format(Properties.Strings.MsgOverDocumentProfileLimit, TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                            Utilities.Instance.PSCMessageBox(strProfilelimitMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        }
                    }

                    configTestSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            catch
            {
            }

            // Runs after the try block, so the dialog is updated even when a step threw. The
            // result is written before Complete is set.
            if(syncDlg != null)
            {
                syncDlg.result = bSaveSucceeded;
                syncDlg.Complete = true;
            }
        }

        /// <summary>
        /// Completion of the profile upload started by SaveDocumentTypeBean. A failure ends the
        /// chain at once: a message is shown, the animation is hidden, and the sync dialog is
        /// completed with false. On success the profile is exported to ScannerProfile.pav in the
        /// profile folder and a write request is registered under that file name. The scanner
        /// profile upload then starts with UploadScannerProfileCompleted as its callback.
        /// </summary>
        private void UploadCommonWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Same test as the scanner upload callback: only a non-null TransEx counts as a
                // failure. Reading e.Result after a background error throws, and the catch below
                // logs that.
                TransmissionObject result = e.Result as TransmissionObject;
                if (result != null && result.TransEx != null)
                {
                    string strUploadCommonDataMessage = string.Format(Properties.Strings.MsgFailedUploadStorageData, result.TransEx.Message);
                    Utilities.Instance.PSCMessageBox(strUploadCommonDataMessage, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    // RevertScanningAnimation hides the animation of whichever page is open at
                    // this moment.
                    RevertScanningAnimation();

                    if (syncDlg != null)
                    {
                        // The scanner profile upload is not started on this path, so this is the
                        // only completion the dialog gets for this save.
                        syncDlg.result = false;
                        syncDlg.Complete = true;
                    }
                }
                else
                {
                    // プロファイルのインポート・エクスポート
                    //      メモリ展開されているProフォルダの最新情報をプロファイルファイルにエクスポートする
                    CommonFunc.ExportProfile(Path.Combine(GlobalVariablesModel.GetProfileFolder(), "ScannerProfile.pav"), true);
                    //      Windowsサービスからアップロードしてもらうために、スキャナプロファイル更新中フラグを立てる
                    StorageProfileFunc.Instance.EditScannerProfile(RequestType.PROFILE_WRITE, "ScannerProfile.pav");

                    // The next callback, UploadScannerProfileCompleted, ends the write request
                    // registered above and reports the final outcome to syncDlg.
                    TransmissionFunc.Instance.UploadScannerProfile(UploadScannerProfileCompleted);
                }
            }
            catch (Exception ex)
            {
                // Errors from reading the result, from the export or from starting the upload are
                // logged with their message only.
                LoggerPSC.Default.Error(string.Format("UploadCommonWorkerCompleted.Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// スキャニングアニメーションを元に戻す
        /// </summary>
        private void RevertScanningAnimation()
        {
            // Sets the open page's animation to Hidden. The checks are separate ifs rather than
            // else-ifs, but because the six names differ, at most one matches. The found view is
            // used without a null check, so the page must be found.
            ObservableCollection<WorkspaceViewModel> _ActiveConductors = WorkSpaceInstance.Instance.getInstance();

            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                ConfigNameSettingView configNameSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigNameSettingView>(this);
                configNameSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
            }
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                ConfigSourceSettingView configSourceSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSourceSettingView>(this);
                configSourceSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
            }
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView configDestinatoinSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);
                configDestinatoinSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
            }
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                ConfigMetaDataSettingView configMetaDataSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                configMetaDataSettingView.ScanningAnimation.Visibility = System.Windows.Visibility.Hidden;
            }
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView configSeparationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                configSeparationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
            }
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                ConfigTestSettingView configTestSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigTestSettingView>(this);
                configTestSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <sumary>
        /// 共通で使用している画像ファイルを削除する
        /// </sumary>
        /// <param name="ConfigMode"> 設定ウィンドウのモード </param>
        /// <param name="UsingdocumentProfileInfo"> documentprofilebean </param>
        /// <returns> nothing </returns>
        private void DeleteImageFile(CommonFunc.CONFIG_MODE ConfigMode, DocumentTypeBean UsingdocumentProfileInfo)
        {
            // Releases cached scan pages when the wizard closes. For a profile not in EDIT mode
            // with pages in the scan channel, the pages are released and the profile's cache
            // folder is deleted. For an edited profile, the pages are released only when the
            // profile's config job exists. Errors are only logged.
            try
            {
                // The scan rectangle setting view model kept by WorkSpaceInstance; when it is
                // null, all cleanup is skipped.
                ConfigScanRectSettingViewModel configScanRectSettingView = TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.getConfigScanRectSettingView();
                if (configScanRectSettingView != null)
                {
                    // Any mode other than EDIT takes the folder delete path.
                    if (ConfigMode != CommonFunc.CONFIG_MODE.EDIT)
                    {
                        //  キャッシュ情報があれば削除する
                        if (configScanRectSettingView.ScanChannel.GetPageCount() > 0)
                        {
                            TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.ReleasePage(false, false);
                            //  新規/コピーの場合はConfigCacheフォルダを削除する
                            string strPath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), UsingdocumentProfileInfo.m_strDocumentTypeXmlName.Substring(0, UsingdocumentProfileInfo.m_strDocumentTypeXmlName.Length - 4));
                            // strPath drops the last four characters of the XML name, whatever
                            // they are. For example, Invoice.xml gives the folder Invoice under
                            // the profile folder. A name shorter than four characters makes
                            // Substring throw, and the catch logs that.
                            if (System.IO.Directory.Exists(strPath))
                            {
                                // The true argument deletes the folder together with all files and
                                // subfolders in it.
                                System.IO.Directory.Delete( strPath, true );
                            }
                        }
                    }
                    else
                    {
                        //  キャッシュ情報があれば削除する
                        if (configScanRectSettingView.ScanChannel.GetPageCount() > 0)
                        {
                            //  ジョブファイルが保存済みならば
                            if (TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ExistsPorfileConfigJob(UsingdocumentProfileInfo.m_strDocumentTypeXmlName))
                            {
                                // For an edited profile the folder is kept. The pages are released
                                // only when the profile's config job exists; otherwise the cached
                                // pages stay in place.
                                TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.ReleasePage(false, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("DeleteImageFile.Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Completion handler that marks the sync dialog complete without touching its result, so
        /// the dialog keeps whatever result was last written.
        /// </summary>
        private void DeleteImageFileWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (syncDlg != null)
            {
                syncDlg.Complete = true;
            }
        }

        /// <sumary>
        /// 取消ボタンクリック時処理
        /// </sumary>
        /// <param name="sender"> eventmessage </param>
        /// <param name="e">  eventargs </param>
        /// <returns> nothing </returns>
        private void CloseButton_MouseLeftButtonDown( object sender, RoutedEventArgs e )
        {
            //Scanningアニメーション表示
            ScannngAnimationCtrl(true);

            // Starts as the page's saved flag and is what the profile list receives. The
            // confirmation dialog can replace it with IsShowAskABortedViewSaveProfile.
            // ShowAskABortedView switches off the animation turned on above on each of its exits.
            bool bSaveSucceeded = false;

            // The six page checks below are separate ifs; with distinct names at most one runs. If
            // none matches, the wizard still closes with false after the scanner profile step.
            ObservableCollection<WorkspaceViewModel> _ActiveConductors = WorkSpaceInstance.Instance.getInstance();
            // Name page: read the saved flag, confirm if needed, release the server edit record
            // and clean up cached images.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                ConfigNameSettingView configNameSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigNameSettingView>(this);
                // The page view's VM property gives its view model. m_bIsDocumentSaved is true
                // after a local save without a server, or after a successful server edit record
                // save in this wizard session.
                bSaveSucceeded = configNameSettingView.VM.m_bIsDocumentSaved;

                // 登録ボタンがクリックできる時（保存できる時）
                if (SaveButton.IsEnabled)
                {
                    // An enabled Save button is taken as unsaved changes, so the user is asked. A
                    // false return from ShowAskABortedView means stay: either No was chosen, or
                    // Yes was chosen and the save failed. The handler then returns with the wizard
                    // still open.
                    if (!ShowAskABortedView(configNameSettingView.VM.m_ConfigMode))
                    {
                        // 「いいえ」ボタンが押された時は継続
                        return;
                    }
                    else
                    {
                        // 登録したかどうかのフラグ更新
                        bSaveSucceeded = IsShowAskABortedViewSaveProfile;
                    }
                }
                // 共有時、プロファイル編集フラグを落とす
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && configNameSettingView.VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                {
                    // In server mode, an edited profile's edit record on the server is closed by
                    // XML name. A successful save switches the mode to EDIT, so a profile added or
                    // cloned and then saved in this session is closed here too.
                    StorageProfileFunc.Instance.CloseDocumentProfileEdit(configNameSettingView.VM.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName);
                }
                //共通の画像を削除する
                DeleteImageFile(configNameSettingView.VM.m_ConfigMode, configNameSettingView.VM.m_UsingdocumentProfileInfo);
            }
            // Source page, with the same steps as the name page.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                ConfigSourceSettingView configSourceSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSourceSettingView>(this);
                bSaveSucceeded = configSourceSettingView.VM.m_bIsDocumentSaved;

                // 登録ボタンがクリックできる時（保存できる時）
                if (SaveButton.IsEnabled)
                {
                    if (!ShowAskABortedView(configSourceSettingView.VM.m_ConfigMode))
                    {
                        // 「いいえ」ボタンが押された時は継続
                        return;
                    }
                    else
                    {
                        // 登録したかどうかのフラグ更新
                        bSaveSucceeded = IsShowAskABortedViewSaveProfile;
                    }
                }

                // 共有時、プロファイル編集フラグを落とす
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && configSourceSettingView.VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                {
                    StorageProfileFunc.Instance.CloseDocumentProfileEdit(configSourceSettingView.VM.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName);
                }
                //共通の画像を削除する
                DeleteImageFile(configSourceSettingView.VM.m_ConfigMode, configSourceSettingView.VM.m_UsingdocumentProfileInfo);
            }
            // Destination page, with the same steps as the name page.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView configDestinationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);
                bSaveSucceeded = configDestinationSettingView.VM.m_bIsDocumentSaved;

                // 登録ボタンがクリックできる時（保存できる時）
                if (SaveButton.IsEnabled)
                {
                    if (!ShowAskABortedView(configDestinationSettingView.VM.m_ConfigMode))
                    {
                        // 「いいえ」ボタンが押された時は継続
                        return;
                    }
                    else
                    {
                        // 登録したかどうかのフラグ更新
                        bSaveSucceeded = IsShowAskABortedViewSaveProfile;
                    }
                }

                // 共有時、プロファイル編集フラグを落とす
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && configDestinationSettingView.VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                {
                    StorageProfileFunc.Instance.CloseDocumentProfileEdit(configDestinationSettingView.VM.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName);
                }
                //共通の画像を削除する
                DeleteImageFile(configDestinationSettingView.VM.m_ConfigMode, configDestinationSettingView.VM.m_UsingdocumentProfileInfo);
            }
            // Metadata page, with the same steps as the name page.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                ConfigMetaDataSettingView configMetaDataSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                bSaveSucceeded = configMetaDataSettingView.VM.m_bIsDocumentSaved;

                // 登録ボタンがクリックできる時（保存できる時）
                if (SaveButton.IsEnabled)
                {
                    if (!ShowAskABortedView(configMetaDataSettingView.VM.m_ConfigMode))
                    {
                        // 「いいえ」ボタンが押された時は継続
                        return;
                    }
                    else
                    {
                        // 登録したかどうかのフラグ更新
                        bSaveSucceeded = IsShowAskABortedViewSaveProfile;
                    }
                }

                // 共有時、プロファイル編集フラグを落とす
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && configMetaDataSettingView.VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                {
                    StorageProfileFunc.Instance.CloseDocumentProfileEdit(configMetaDataSettingView.VM.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName);
                }
                //共通の画像を削除する
                DeleteImageFile(configMetaDataSettingView.VM.m_ConfigMode, configMetaDataSettingView.VM.m_UsingdocumentProfileInfo);
            }
            // Separation page, with the same steps as the name page.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView configSeparationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                bSaveSucceeded = configSeparationSettingView.VM.m_bIsDocumentSaved;

                // 登録ボタンがクリックできる時（保存できる時）
                if (SaveButton.IsEnabled)
                {
                    if (!ShowAskABortedView(configSeparationSettingView.VM.m_ConfigMode))
                    {
                        // 「いいえ」ボタンが押された時は継続
                        return;
                    }
                    else
                    {
                        // 登録したかどうかのフラグ更新
                        bSaveSucceeded = IsShowAskABortedViewSaveProfile;
                    }
                }

                // 共有時、プロファイル編集フラグを落とす
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && configSeparationSettingView.VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                {
                    StorageProfileFunc.Instance.CloseDocumentProfileEdit(configSeparationSettingView.VM.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName);
                }
                //共通の画像を削除する
                DeleteImageFile(configSeparationSettingView.VM.m_ConfigMode, configSeparationSettingView.VM.m_UsingdocumentProfileInfo);
            }
            // Test page, with the same steps as the name page.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                ConfigTestSettingView configTestSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigTestSettingView>(this);
                bSaveSucceeded = configTestSettingView.VM.m_bIsDocumentSaved;

                // 登録ボタンがクリックできる時（保存できる時）
                if (SaveButton.IsEnabled)
                {
                    if (!ShowAskABortedView(configTestSettingView.VM.m_ConfigMode))
                    {
                        // 「いいえ」ボタンが押された時は継続
                        return;
                    }
                    else
                    {
                        // 登録したかどうかのフラグ更新
                        bSaveSucceeded = IsShowAskABortedViewSaveProfile;
                    }
                }

                // 共有時、プロファイル編集フラグを落とす
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && configTestSettingView.VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                {
                    StorageProfileFunc.Instance.CloseDocumentProfileEdit(configTestSettingView.VM.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName);
                }
                //共通の画像を削除する
                DeleteImageFile(configTestSettingView.VM.m_ConfigMode, configTestSettingView.VM.m_UsingdocumentProfileInfo);
            }
            // In server mode the scanner profile is exported, flagged for writing and uploaded on
            // every close, whichever page was open and whether or not anything was saved.
            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
            {
                CommonFunc.ExportProfile(Path.Combine(GlobalVariablesModel.GetProfileFolder(), "ScannerProfile.pav"), true);
                //      Windowsサービスからアップロードしてもらうために、スキャナプロファイル更新中フラグを立てる
                StorageProfileFunc.Instance.EditScannerProfile(RequestType.PROFILE_WRITE, "ScannerProfile.pav");

                // A null callback means nothing in this class waits for this upload or reacts to
                // its result.
                TransmissionFunc.Instance.UploadScannerProfile(null);
            }
            // Returns to the profile list, passing whether the profile counts as saved.
            // SaveDocumentTypeBean makes the same call with false when the server cannot be
            // reached.
            TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.NavigateConfigDocListView(bSaveSucceeded);
        }

        /// <summary>
        /// Shows the close confirmation and returns whether the wizard may close. YES runs the full
        /// save and allows closing only if it succeeds. NO keeps the wizard open. Any other answer
        /// allows closing without saving. The animation is switched off on every exit.
        /// </summary>
        private bool ShowAskABortedView(CommonFunc.CONFIG_MODE EditMode)
        {
            //追加、あるいはコピー
            bool isAdd = false;
            // ADD or CLONE gives isAdd false, and any other mode, EDIT included, gives true; that
            // value goes to the ConfigConfirmAbortedView constructor.
            if (EditMode == CommonFunc.CONFIG_MODE.ADD || EditMode == CommonFunc.CONFIG_MODE.CLONE)
            {
                isAdd = false;
            }
            else
            {
                isAdd = true;
            }

            //ダイアログを表示する
            TELDANEX.AlnoRix.Capture.Util.Const.COLSE_MODE _colseMode = TELDANEX.AlnoRix.Capture.Util.Const.COLSE_MODE.NO;
            // The dialog is owned by the main window and centred on it.
            ConfigConfirmAbortedView confirmView = new ConfigConfirmAbortedView(isAdd);
            confirmView.Owner = App.mainWin;
            confirmView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Focus is queued on the main window's dispatcher at Input priority rather than called
            // now, because ShowDialog on the next line blocks. The queued call runs from the
            // dialog's message loop once the dialog is shown, and puts focus on its save button.
            Action focus = () => confirmView.BtnSave.Focus();
            App.mainWin.Dispatcher.BeginInvoke( DispatcherPriority.Input, focus );
            confirmView.ShowDialog();
            // Read after the dialog has closed; the NO assigned above is only an initial value.
            _colseMode = confirmView.m_colseMode;
            if (_colseMode == TELDANEX.AlnoRix.Capture.Util.Const.COLSE_MODE.YES)
            {
                // Set before the save runs, so it is true even when the save fails. In that case
                // false is returned below, and the close handler returns before reading the flag.
                IsShowAskABortedViewSaveProfile = true;
                // The same save the Save button runs, including the sync dialog in server mode.
                bool bRet = SaveDocumentTypeBean();
                if (!bRet)
                {
                    //      マウスのスキャニングアニメーションをもとに戻す
                    ScannngAnimationCtrl(false);
                    // 失敗した場合は継続
                    return false;
                }
            }
            //「いいえ」ボタンが押された時は継続
            else if (_colseMode == TELDANEX.AlnoRix.Capture.Util.Const.COLSE_MODE.NO)
            {
                //      マウスのスキャニングアニメーションをもとに戻す
                ScannngAnimationCtrl(false);
                return false;
            }

            //      マウスのスキャニングアニメーションをもとに戻す
            ScannngAnimationCtrl(false);

            // Reached for YES with a successful save, and for any answer other than YES and NO.
            return true;
        }

        /// <sumary>
        /// プロファイルのイメージを削除する
        /// </sumary>
        /// <param name="strXMLName"> プロファイルのXMLのファイル名 </param>
        /// <param name="strImageName"> イメージファイルのファイル名 </param>
        /// <returns> nothing </returns>
        private void DeleteProfileImage(string strXMLName, string strImageName )
        {
            // Deletes one image file from the profile's folder. The folder comes from
            // CommonFunc.GetProfileFolder with the settings and read-only settings, whereas
            // DeleteImageFile uses GlobalVariablesModel.GetProfileFolder.
            string sDirPath = CommonFunc.GetProfileFolder( GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings );

            // For example, strXMLName Invoice.xml and strImageName page.png give page.png inside
            // the Invoice folder under the profile folder. GetFileNameWithoutExtension drops any
            // directory part and the text from the last dot.
            string sDir = Path.Combine( sDirPath, Path.GetFileNameWithoutExtension( strXMLName ) );
            string sPath = Path.Combine( sDir, strImageName );
            // A missing file is skipped silently; only an existing file is deleted.
            if ( File.Exists( sPath ) )
            {
                File.Delete( sPath );
            }
        }

        /// <sumary>
        /// 画面がロードされた際に表示ボタンのカウントを指定する
        /// </sumary>
        /// <param name="sender"> eventmessage </param>
        /// <param name="e">  eventargs </param>
        /// <returns> nothing </returns>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the two ends of the chain change a button: Previous is disabled on the name
            // page and Next on the test page. On the other four pages both buttons keep their XAML
            // state.
            try
            {
                ObservableCollection<WorkspaceViewModel> _ActiveConductors = WorkSpaceInstance.Instance.getInstance();
                // The null check covers a missing collection, but an empty one still throws at
                // element 0. The catch logs that and leaves both buttons as they are.
                if (_ActiveConductors != null)
                {
                    if (_ActiveConductors[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
                    {
                        PreviousButton.IsEnabled = false;
                    }
                    else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
                    {
                        NextButton.IsEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UserControl_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// スキャニングアニメーションを点灯させる処理
        /// </summary>
        /// <param name="isVisible"> スキャニングアニメーションの表示の有無 </param>
        public void ScannngAnimationCtrl(bool isVisible)
        {
            // Public so other code can switch the open page's animation. Unlike the other
            // handlers, it checks the found page view for null and does nothing when the view is
            // missing. Hiding uses Collapsed, which frees the element's layout space, while the
            // save paths hide with Hidden, which keeps it.
            ObservableCollection<WorkspaceViewModel> _ActiveConductors = WorkSpaceInstance.Instance.getInstance();

            // An else-if chain, so the first matching page name wins.
            if (_ActiveConductors[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                ConfigNameSettingView configNameSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigNameSettingView>(this);
                if (configNameSettingView != null)
                {
                    if (isVisible)
                    {
                        configNameSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        configNameSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                ConfigSourceSettingView configSourceSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSourceSettingView>(this);
                if (configSourceSettingView != null)
                {
                    if (isVisible)
                    {
                        configSourceSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        configSourceSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView configDestinatoinSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);
                if (configDestinatoinSettingView != null)
                {
                    if (isVisible)
                    {
                        configDestinatoinSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        configDestinatoinSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                // Metadata page, whose animation element is named ScanningAnimation.
                ConfigMetaDataSettingView configMetaDataSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                if (configMetaDataSettingView != null)
                {
                    if (isVisible)
                    {
                        configMetaDataSettingView.ScanningAnimation.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        configMetaDataSettingView.ScanningAnimation.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView configSeparationSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                if (configSeparationSettingView != null)
                {
                    if (isVisible)
                    {
                        configSeparationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        configSeparationSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            else if (_ActiveConductors[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                ConfigTestSettingView configTestSettingView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigTestSettingView>(this);
                if (configTestSettingView != null)
                {
                    if (isVisible)
                    {
                        configTestSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        configTestSettingView.ScannngAnimation.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
        }
        #endregion
    }
}
