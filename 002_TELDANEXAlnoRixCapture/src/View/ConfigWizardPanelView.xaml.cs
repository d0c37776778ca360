/*
 * Drives the left-hand step panel of a configuration wizard whose six pages (name, source,
 * destination, metadata, separation, test) share one document profile. The shared
 * ObservableCollection from WorkSpaceInstance holds the page currently shown at index 0, and every
 * navigation decision starts by matching that object's type name. On construction the panel tiles
 * a background image down its header strip and disables the button of the current page. On Loaded
 * it takes the working DocumentTypeBean from the hosting page, wraps it in a
 * ConfigWizardPanelViewModel and binds wkMark to it. Each step-button handler builds the target
 * page's view model from the current page's state, swaps it into the collection and re-sets the
 * buttons so only the target's button is disabled.
 */
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.Linq;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Data;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using System.ServiceModel;
using System.IO;
using TELDANEX.AlnoRix.Capture.Properties;
using log4net;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ConfigWizardPanelView.xaml の相互作用ロジック
    /// </summary>
    public partial class ConfigWizardPanelView : UserControl
    {

        /// <summary>
        /// Backing store for wkMark. It is registered under the name "wkMark", so name-based access
        /// (XAML, string bindings) uses that name while code uses the field mark. The default is an
        /// empty string. Every change is routed to TranslateChangedCallback, whose body is empty,
        /// so a change triggers no extra work in this class.
        /// </summary>
        public static readonly DependencyProperty mark = DependencyProperty.Register("wkMark", typeof(string), typeof(ConfigWizardPanelView), new UIPropertyMetadata("", TranslateChangedCallback));

        /// <summary>
        /// CLR wrapper over the mark dependency property. WPF bindings and XAML set the value
        /// through the property system directly, so logic added to this getter or setter would not
        /// run for bound updates. WindowLoaded reads it once to seed the view model, before the
        /// binding is attached.
        /// </summary>
        public string wkMark
        {
            get { return (string)GetValue(mark); }
            set { SetValue(mark, value); }
        }
        
        /// <summary>
        /// Runs before the control is in the visual tree, so it cannot reach the hosting page yet.
        /// The work that needs the page, building the DataContext, is deferred to WindowLoaded.
        /// Here it only fills the left header strip with tiles and decides which step buttons are
        /// clickable from the page currently in the workspace collection.
        /// </summary>
        public ConfigWizardPanelView()
        {
            InitializeComponent();
            // Subscribed first so the view model is created once the control is attached. In WPF,
            // Loaded can fire again if the control is removed and re-added to the tree, and each
            // time WindowLoaded replaces the DataContext with a fresh view model.
            Loaded += new RoutedEventHandler(WindowLoaded);
            // Decodes the packaged left-pane image from the application's resources once. Every
            // tile created below takes Frames[0] of this same decoder instead of building its own
            // decoder per tile.
            PngBitmapDecoder decoder = new PngBitmapDecoder(new Uri("pack://application:,,,/assets/bg_leftpane.png"), BitmapCreateOptions.None, BitmapCacheOption.Default);
            double sz = 0;
            // wz is the height still left to cover. Height is the value set on the panel, not the
            // rendered ActualHeight. If it was never set it is NaN, NaN >= 0 is false, and no tile
            // is added at all.
            double wz = LeftHeaderBackgroundPanel.Height;
            // Adds 8-pixel tiles until the remaining height drops below zero, so the strip is
            // over-covered by up to one tile. Example: Height 100 gives remaining values 100, 92,
            // …, 4 over 13 passes and then -4, so 13 tiles cover 104 pixels. Height 0 still adds
            // one tile because the test is >= rather than >.
            while (wz >= 0)
            {
                // Each pass creates a new Image element, because a single element can only have
                // one parent and so cannot be added to the panel more than once.
                Image oImage = createImageFromDecoder(decoder);
                LeftHeaderBackgroundPanel.Children.Add(oImage);
                // The step comes from the tile's own Height, which createImageFromDecoder fixes at
                // 8. The loop relies on that value being positive in order to terminate.
                sz = oImage.Height;
                wz = wz - sz;
            }

            // Shared workspace list whose first entry is the wizard page currently shown. Each
            // navigation branch in this file clears the list and adds a single page, so index 0 is
            // that page. The code indexes [0] without a count check, so it requires at least one
            // entry.
            ObservableCollection<WorkspaceViewModel> ws = WorkSpaceInstance.Instance.getInstance();
            // Pages are recognised by a substring of the full type name, namespace included. The
            // chain therefore relies on none of the six names containing another, and the first
            // match wins. The current page's button is disabled and the other five are enabled. A
            // page type matching none of the six leaves every button in the state its markup gave
            // it.
            if (ws[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                this.NameButton.IsEnabled = false;
                this.SourceButton.IsEnabled = true;
                this.DestinatoinButton.IsEnabled = true;
                this.MetaDataButton.IsEnabled = true;
                this.SeparationButton.IsEnabled = true;
                this.TestButton.IsEnabled = true;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                this.NameButton.IsEnabled = true;
                this.SourceButton.IsEnabled = false;
                this.DestinatoinButton.IsEnabled = true;
                this.MetaDataButton.IsEnabled = true;
                this.SeparationButton.IsEnabled = true;
                this.TestButton.IsEnabled = true;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                this.NameButton.IsEnabled = true;
                this.SourceButton.IsEnabled = true;
                this.DestinatoinButton.IsEnabled = false;
                this.MetaDataButton.IsEnabled = true;
                this.SeparationButton.IsEnabled = true;
                this.TestButton.IsEnabled = true;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                this.NameButton.IsEnabled = true;
                this.SourceButton.IsEnabled = true;
                this.DestinatoinButton.IsEnabled = true;
                this.MetaDataButton.IsEnabled = false;
                this.SeparationButton.IsEnabled = true;
                this.TestButton.IsEnabled = true;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                this.NameButton.IsEnabled = true;
                this.SourceButton.IsEnabled = true;
                this.DestinatoinButton.IsEnabled = true;
                this.MetaDataButton.IsEnabled = true;
                this.SeparationButton.IsEnabled = false;
                this.TestButton.IsEnabled = true;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                this.NameButton.IsEnabled = true;
                this.SourceButton.IsEnabled = true;
                this.DestinatoinButton.IsEnabled = true;
                this.MetaDataButton.IsEnabled = true;
                this.SeparationButton.IsEnabled = true;
                this.TestButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// ウィンドウがロードされ時の処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="ex">RoutedEventArgs</param>
        void WindowLoaded(object sender, RoutedEventArgs ex)
        {
            // Picks the profile to hand to the panel's view model. For whichever page is current,
            // it finds the enclosing view of that page type with Utilities.SearchParentItem and
            // uses that view's view model's m_UsingdocumentProfileInfo, so the panel works on the
            // same profile the page edits.
            DocumentTypeBean configbean = null;
            ObservableCollection<WorkspaceViewModel> ws = WorkSpaceInstance.Instance.getInstance();

            // Same substring matching as the constructor. The branches differ only in which view
            // type is searched for and which view model type its DataContext is cast to.
            if (ws[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                // The type passed to SearchParentItem must be the view for the page in ws[0].
                // Searching for another page's view type would not reach the page this panel is
                // hosted in.
                ConfigNameSettingView v = Utilities.SearchParentItem<ConfigNameSettingView>(this);//親画面取得
                // A direct cast rather than as: if the view's DataContext is not this page's view
                // model, this throws InvalidCastException instead of yielding null.
                ConfigNameSettingViewModel vm = (ConfigNameSettingViewModel)v.DataContext;
                configbean = vm.m_UsingdocumentProfileInfo;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                ConfigSourceSettingView v = Utilities.SearchParentItem<ConfigSourceSettingView>(this);//親画面取得
                ConfigSourceSettingViewModel vm = (ConfigSourceSettingViewModel)v.DataContext;
                configbean = vm.m_UsingdocumentProfileInfo;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView v = Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);//親画面取得
                ConfigDestinatoinSettingViewModel vm = (ConfigDestinatoinSettingViewModel)v.DataContext;
                configbean = vm.m_UsingdocumentProfileInfo;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                ConfigMetaDataSettingView v = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);//親画面取得
                ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)v.DataContext;
                configbean = vm.m_UsingdocumentProfileInfo;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView v = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);//親画面取得
                ConfigSeparationSettingViewModel vm = (ConfigSeparationSettingViewModel)v.DataContext;
                configbean = vm.m_UsingdocumentProfileInfo;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                ConfigTestSettingView v = Utilities.SearchParentItem<ConfigTestSettingView>(this);//親画面取得
                ConfigTestSettingViewModel vm = (ConfigTestSettingViewModel)v.DataContext;
                configbean = vm.m_UsingdocumentProfileInfo;
            }
            else
            {
                // Reached when ws[0] is none of the six wizard pages. The panel then gets a new
                // bean built from the default value of DRIVER_TYPE instead of a page's profile.
                configbean = new DocumentTypeBean(default(DocumentTypeBean.DRIVER_TYPE));
            }

            // wkMark is read here, before SetBindings runs. The view model is therefore seeded
            // with whatever value was on the control at load time, for example one set in markup,
            // and not with a bound value.
            DataContext = new ConfigWizardPanelViewModel(wkMark, configbean);

            // Attached after the DataContext is set, so the TwoWay link on wkMark connects to the
            // new view model's wkMark. From here on, changes on either side propagate to the
            // other.
            SetBindings();

            // Gives the view model a back-reference to this control. VM cannot be null at this
            // point because the DataContext was just set to a ConfigWizardPanelViewModel.
            VM.view = this;

        }


        /// <summary>
        /// VM
        /// </summary>
        /// <remarks>ViewModelは0個の場合があるため、Nullチェックが必要</remarks>
        public ConfigWizardPanelViewModel VM
        {
            get
            {
                // Yields null whenever the DataContext is not a ConfigWizardPanelViewModel. For
                // example, before WindowLoaded has run the DataContext is still the one inherited
                // from the parent element, so callers must check for null.
                return DataContext as ConfigWizardPanelViewModel;
            }
        }
        
        /// <summary>
        /// Makes one background tile for the constructor's loop. The size is fixed at 142 by 8, and
        /// Stretch.Fill scales the image to exactly that box whatever its own pixel size. The loop
        /// uses the 8-pixel height as its step, so changing it changes how many tiles are added.
        /// </summary>
        private Image createImageFromDecoder(BitmapDecoder decoder)
        {
            Image oImage = new Image();
            oImage.Source = decoder.Frames[0];
            oImage.Stretch = Stretch.Fill;
            oImage.Width = 142;
            oImage.Height = 8;
            oImage.HorizontalAlignment = HorizontalAlignment.Left;
            oImage.Visibility = Visibility.Visible;
            return oImage;
        }

        /// <summary>
        /// Bindingを設定します。
        /// </summary>
        private void SetBindings()
        {
            // Links this control's mark property two-way to the wkMark property of the
            // DataContext, so the value on the control and the view model's value stay in step.
            this.SetBinding(mark, "wkMark", BindingMode.TwoWay);
        }

        /// <summary>
        /// Bindingを設定します。
        /// </summary>
        /// <param name="dp">DependencyProperty</param>
        /// <param name="path">Path</param>
        /// <param name="mode">BindingMode</param>
        private void SetBinding(DependencyProperty dp, string path, BindingMode mode)
        {
            // The binding has no explicit Source, so its path is resolved against the DataContext
            // at the time it is evaluated.
            var b = new Binding(path);
            b.Mode = mode;
            // Because the second argument is a Binding rather than a string, this calls
            // FrameworkElement.SetBinding(DependencyProperty, BindingBase) and not this helper
            // again.
            this.SetBinding(dp, b);
        }


        /// <summary>
        /// wkMark
        /// </summary>
        /// <param name="d">オブジェクト</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        private static void TranslateChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Moves the wizard to the name page. If that page is already current it does nothing.
        /// Otherwise it finds the current page's view, reads its view model, and builds a
        /// ConfigNameSettingViewModel carrying the same read-only and working profiles, config
        /// mode, the Save button's enabled state and the saved and edit flags, so the new page
        /// continues with the same state. Leaving the metadata or separation page is blocked while
        /// its scan-rectangle window is open, and leaving the test page while a test scan runs.
        /// </summary>
        private void NameSetting_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ObservableCollection<WorkspaceViewModel> ws = WorkSpaceInstance.Instance.getInstance();
            // Returning here leaves the buttons untouched; they already show the name page as
            // current.
            if (ws[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                return;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                // The source page has no blocking flag, so the switch from it is unconditional.
                ConfigSourceSettingView v = Utilities.SearchParentItem<ConfigSourceSettingView>(this);//親画面取得
                ConfigSourceSettingViewModel vm = (ConfigSourceSettingViewModel)v.DataContext;
                // The Save button's enabled state is read from the current page's tool button view
                // and passed on, so the new page starts with the same Save availability as the one
                // being left.
                ConfigNameSettingViewModel aa = new ConfigNameSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                               vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                               vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                               vm.m_bIsEditDriverProfile);
                // Clear before Add keeps exactly one page in the list, which the ws[0] checks
                // throughout this file depend on. Both calls raise change notifications on the
                // shared ObservableCollection.
                ws.Clear();
                ws.Add(aa);
                // Activation goes through a newly created WorkspaceViewModel instance, not through
                // the entry held in the list, and it is given the new page.
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView v = Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);//親画面取得
                ConfigDestinatoinSettingViewModel vm = (ConfigDestinatoinSettingViewModel)v.DataContext;
                ConfigNameSettingViewModel aa = new ConfigNameSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                               vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                               vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                               vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                ConfigMetaDataSettingView v = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);//親画面取得
                ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)v.DataContext;
                // While the metadata page's index view has its scan-rectangle window open
                // (m_bIsConfigScanRectWindowShow), the click is ignored: neither the page nor the
                // buttons change.
                if(vm != null && vm.indexView != null && vm.indexView.m_bIsConfigScanRectWindowShow)
                {
                    return;
                }
                ConfigNameSettingViewModel aa = new ConfigNameSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                               vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                               vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                               vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView v = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);//親画面取得
                ConfigSeparationSettingViewModel vm = (ConfigSeparationSettingViewModel)v.DataContext;
                // The same block for the separation page, except the flag is read from its
                // ScanRectView instead of indexView.
                if(vm != null && vm.ScanRectView != null && vm.ScanRectView.m_bIsConfigScanRectWindowShow)
                {
                    return;
                }
                ConfigNameSettingViewModel aa = new ConfigNameSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                               vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                               vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                               vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                ConfigTestSettingView v = Utilities.SearchParentItem<ConfigTestSettingView>(this);//親画面取得
                ConfigTestSettingViewModel vm = (ConfigTestSettingViewModel)v.DataContext;
                // Leaving the test page is blocked while a test scan runs. This flag is read from
                // the view, not from the view model.
                if(v.m_bIsTestScanning)
                {
                    return;
                }
                ConfigNameSettingViewModel aa = new ConfigNameSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                               vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                               vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                               vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            // Reached after a switch, or when ws[0] matched none of the six pages. In both cases
            // the name button becomes the disabled one and the other five are enabled.
            NameButton.IsEnabled = false;
            SourceButton.IsEnabled = true;
            DestinatoinButton.IsEnabled = true;
            MetaDataButton.IsEnabled = true;
            SeparationButton.IsEnabled = true;
            TestButton.IsEnabled = true;
        }

        /// <summary>
        /// Moves to the source page using the same pattern as the name handler. It ignores the
        /// click when the source page is already current and blocks it while the metadata or
        /// separation scan-rectangle window is open or a test scan runs. Otherwise it rebuilds the
        /// page from the current page's state and replaces the workspace entry.
        /// </summary>
        private void SourceSetting_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ObservableCollection<WorkspaceViewModel> ws = WorkSpaceInstance.Instance.getInstance();
            if (ws[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                // From the name page there is no blocking flag, so this branch always switches.
                ConfigNameSettingView v = Utilities.SearchParentItem<ConfigNameSettingView>(this);//親画面取得
                ConfigNameSettingViewModel vm = (ConfigNameSettingViewModel)v.DataContext;
                ConfigSourceSettingViewModel aa = new ConfigSourceSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                   vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                   vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                   vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                // Already on the source page; the buttons already disable SourceButton, so nothing
                // is touched.
                return;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView v = Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);//親画面取得
                ConfigDestinatoinSettingViewModel vm = (ConfigDestinatoinSettingViewModel)v.DataContext;
                ConfigSourceSettingViewModel aa = new ConfigSourceSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                   vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                   vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                   vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                ConfigMetaDataSettingView v = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);//親画面取得
                ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)v.DataContext;
                if(vm != null && vm.indexView != null && vm.indexView.m_bIsConfigScanRectWindowShow)
                {
                    return;
                }
                // Built only after the scan-window check above has passed, so an open window
                // leaves the metadata page in place.
                ConfigSourceSettingViewModel aa = new ConfigSourceSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                   vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                   vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                   vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView v = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);//親画面取得
                ConfigSeparationSettingViewModel vm = (ConfigSeparationSettingViewModel)v.DataContext;
                if(vm != null && vm.ScanRectView != null && vm.ScanRectView.m_bIsConfigScanRectWindowShow)
                {
                    return;
                }
                ConfigSourceSettingViewModel aa = new ConfigSourceSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                   vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                   vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                   vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                ConfigTestSettingView v = Utilities.SearchParentItem<ConfigTestSettingView>(this);//親画面取得
                ConfigTestSettingViewModel vm = (ConfigTestSettingViewModel)v.DataContext;
                // The test-scan flag is checked before the view model is used to build the new
                // page.
                if(v.m_bIsTestScanning)
                {
                    return;
                }
                ConfigSourceSettingViewModel aa = new ConfigSourceSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                   vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                   vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                   vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            // The same states the constructor sets when the source page is current.
            NameButton.IsEnabled = true;
            SourceButton.IsEnabled = false;
            DestinatoinButton.IsEnabled = true;
            MetaDataButton.IsEnabled = true;
            SeparationButton.IsEnabled = true;
            TestButton.IsEnabled = true;
        }

        /// <summary>
        /// Moves to the destination page, but only when the working profile has at least one
        /// release setting. The check requires ReleaseSettingsInfo and its ReleaseSettingsInfoList
        /// to be non-null and Count above zero; when it fails an error message is shown and nothing
        /// changes. For the metadata, separation and test pages, the scan-window or test-scan block
        /// is checked first, so a blocked click shows no message.
        /// </summary>
        private void DestinatoinSetting_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ObservableCollection<WorkspaceViewModel> ws = WorkSpaceInstance.Instance.getInstance();
            if (ws[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                ConfigNameSettingView v = Utilities.SearchParentItem<ConfigNameSettingView>(this);//親画面取得
                ConfigNameSettingViewModel vm = (ConfigNameSettingViewModel)v.DataContext;
                // The || chain short-circuits, so ReleaseSettingsInfoList is only dereferenced
                // once ReleaseSettingsInfo is known to be non-null, and Count only once the list
                // is. Example: a list that is present but empty makes Count == 0 true, which leads
                // to the message and the return.
                if (vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo == null || vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList == null ||
                    vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count == 0)
                {

                    // The dialog's answer is not read. The handler returns right after it
                    // whichever button is pressed, leaving the page and the buttons as they were.
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyReleaseSettingInfo, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    return;
                }
                // The destination page receives the same profile object that just passed the
                // release-setting check.
                ConfigDestinatoinSettingViewModel aa = new ConfigDestinatoinSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                             vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                             vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                             vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                ConfigSourceSettingView v = Utilities.SearchParentItem<ConfigSourceSettingView>(this);//親画面取得
                ConfigSourceSettingViewModel vm = (ConfigSourceSettingViewModel)v.DataContext;
                // The same release-setting check as from the name page, applied to the source
                // page's working profile.
                if (vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo == null || vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList == null ||
                    vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count == 0)
                {

                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyReleaseSettingInfo, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    return;
                }
                ConfigDestinatoinSettingViewModel aa = new ConfigDestinatoinSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                             vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                             vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                             vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                // Already on the destination page, so no check runs and no message is shown.
                return;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                ConfigMetaDataSettingView v = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);//親画面取得
                ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)v.DataContext;
                if(vm != null && vm.indexView != null && vm.indexView.m_bIsConfigScanRectWindowShow)
                {
                    return;
                }

                // Runs only after the scan-window block above, so the message never appears while
                // that window is open.
                if (vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo == null || vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList == null ||
                    vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count == 0)
                {

                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyReleaseSettingInfo, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    return;
                }
                ConfigDestinatoinSettingViewModel aa = new ConfigDestinatoinSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                             vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                             vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                             vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView v = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);//親画面取得
                ConfigSeparationSettingViewModel vm = (ConfigSeparationSettingViewModel)v.DataContext;
                if(vm != null && vm.ScanRectView != null && vm.ScanRectView.m_bIsConfigScanRectWindowShow)
                {
                    return;
                }

                // The same order as for the metadata page: the scan-window block first, then the
                // release-setting check.
                if (vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo == null || vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList == null ||
                    vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count == 0)
                {

                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyReleaseSettingInfo, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    return;
                }
                ConfigDestinatoinSettingViewModel aa = new ConfigDestinatoinSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                             vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                             vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                             vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                ConfigTestSettingView v = Utilities.SearchParentItem<ConfigTestSettingView>(this);//親画面取得
                ConfigTestSettingViewModel vm = (ConfigTestSettingViewModel)v.DataContext;
                if(v.m_bIsTestScanning)
                {
                    return;
                }
                // Checked only when no test scan is running, since the return above comes first.
                if (vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo == null || vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList == null ||
                    vm.m_UsingdocumentProfileInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count == 0)
                {

                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyReleaseSettingInfo, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    return;
                }
                ConfigDestinatoinSettingViewModel aa = new ConfigDestinatoinSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                             vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                             vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                             vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            // Also reached when ws[0] matched no page. The release-setting check only runs inside
            // a page branch, so in that case the buttons switch without it.
            NameButton.IsEnabled = true;
            SourceButton.IsEnabled = true;
            DestinatoinButton.IsEnabled = false;
            MetaDataButton.IsEnabled = true;
            SeparationButton.IsEnabled = true;
            TestButton.IsEnabled = true;
        }

        /// <summary>
        /// Moves to the metadata page. Leaving the name, source or destination page is
        /// unconditional. Leaving the separation page is blocked while its scan-rectangle window is
        /// open, and leaving the test page while a test scan runs. The metadata page's own
        /// indexView flag is never consulted here, because a click while on that page returns at
        /// once.
        /// </summary>
        private void MetaDataSetting_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ObservableCollection<WorkspaceViewModel> ws = WorkSpaceInstance.Instance.getInstance();
            if (ws[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                ConfigNameSettingView v = Utilities.SearchParentItem<ConfigNameSettingView>(this);//親画面取得
                ConfigNameSettingViewModel vm = (ConfigNameSettingViewModel)v.DataContext;
                // No precondition on the profile here, unlike the destination target, so any
                // name-page state can move straight to metadata.
                ConfigMetaDataSettingViewModel aa = new ConfigMetaDataSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                       vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                       vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                       vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                ConfigSourceSettingView v = Utilities.SearchParentItem<ConfigSourceSettingView>(this);//親画面取得
                ConfigSourceSettingViewModel vm = (ConfigSourceSettingViewModel)v.DataContext;
                ConfigMetaDataSettingViewModel aa = new ConfigMetaDataSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                       vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                       vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                       vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView v = Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);//親画面取得
                ConfigDestinatoinSettingViewModel vm = (ConfigDestinatoinSettingViewModel)v.DataContext;
                ConfigMetaDataSettingViewModel aa = new ConfigMetaDataSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                       vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                       vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                       vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                // Already current, so the state of the scan-rectangle window does not matter and
                // the click is ignored.
                return;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView v = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);//親画面取得
                ConfigSeparationSettingViewModel vm = (ConfigSeparationSettingViewModel)v.DataContext;
                if(vm != null && vm.ScanRectView != null && vm.ScanRectView.m_bIsConfigScanRectWindowShow)
                {
                    return;
                }
                // The separation page's scan-rectangle window must be closed to reach this point.
                ConfigMetaDataSettingViewModel aa = new ConfigMetaDataSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                       vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                       vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                       vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                ConfigTestSettingView v = Utilities.SearchParentItem<ConfigTestSettingView>(this);//親画面取得
                ConfigTestSettingViewModel vm = (ConfigTestSettingViewModel)v.DataContext;
                if(v.m_bIsTestScanning)
                {
                    return;
                }
                ConfigMetaDataSettingViewModel aa = new ConfigMetaDataSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                       vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                       vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                       vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            // The same states the constructor sets when the metadata page is current.
            NameButton.IsEnabled = true;
            SourceButton.IsEnabled = true;
            DestinatoinButton.IsEnabled = true;
            MetaDataButton.IsEnabled = false;
            SeparationButton.IsEnabled = true;
            TestButton.IsEnabled = true;
        }

        /// <summary>
        /// Moves to the separation page. The rules mirror the metadata handler: leaving name,
        /// source or destination is unconditional, leaving metadata is blocked while its index
        /// view's scan-rectangle window is open, and leaving test is blocked while a test scan
        /// runs. Clicking while on the separation page changes nothing.
        /// </summary>
        private void SeparationSetting_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ObservableCollection<WorkspaceViewModel> ws = WorkSpaceInstance.Instance.getInstance();
            if (ws[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                ConfigNameSettingView v = Utilities.SearchParentItem<ConfigNameSettingView>(this);//親画面取得
                ConfigNameSettingViewModel vm = (ConfigNameSettingViewModel)v.DataContext;
                ConfigSeparationSettingViewModel aa = new ConfigSeparationSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                           vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                           vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                           vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                ConfigSourceSettingView v = Utilities.SearchParentItem<ConfigSourceSettingView>(this);//親画面取得
                ConfigSourceSettingViewModel vm = (ConfigSourceSettingViewModel)v.DataContext;
                ConfigSeparationSettingViewModel aa = new ConfigSeparationSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                           vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                           vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                           vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView v = Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);//親画面取得
                ConfigDestinatoinSettingViewModel vm = (ConfigDestinatoinSettingViewModel)v.DataContext;
                ConfigSeparationSettingViewModel aa = new ConfigSeparationSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                           vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                           vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                           vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                ConfigMetaDataSettingView v = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);//親画面取得
                ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)v.DataContext;
                // Here the metadata page's flag matters because this handler leaves that page. The
                // separation flag is skipped, since the separation page is the target.
                if(vm != null && vm.indexView != null && vm.indexView.m_bIsConfigScanRectWindowShow)
                {
                    return;
                }
                ConfigSeparationSettingViewModel aa = new ConfigSeparationSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                           vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                           vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                           vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                // Already current, so the click is ignored and the buttons keep their states.
                return;
            }
            else if (ws[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                ConfigTestSettingView v = Utilities.SearchParentItem<ConfigTestSettingView>(this);//親画面取得
                ConfigTestSettingViewModel vm = (ConfigTestSettingViewModel)v.DataContext;
                if(v.m_bIsTestScanning)
                {
                    return;
                }
                // The new separation page starts from the test page's profiles and flags, and from
                // the Save state shown on the test page's tool buttons.
                ConfigSeparationSettingViewModel aa = new ConfigSeparationSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                           vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                           vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                           vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            // The same states the constructor sets when the separation page is current.
            NameButton.IsEnabled = true;
            SourceButton.IsEnabled = true;
            DestinatoinButton.IsEnabled = true;
            MetaDataButton.IsEnabled = true;
            SeparationButton.IsEnabled = false;
            TestButton.IsEnabled = true;
        }

        /// <summary>
        /// Moves to the test page. Leaving the name, source or destination page is unconditional.
        /// Leaving metadata or separation is blocked while that page's scan-rectangle window is
        /// open. No release-setting check applies, unlike the destination target.
        /// </summary>
        private void TestSetting_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ObservableCollection<WorkspaceViewModel> ws = WorkSpaceInstance.Instance.getInstance();
            if (ws[0].GetType().ToString().Contains("ConfigNameSettingViewModel"))
            {
                ConfigNameSettingView v = Utilities.SearchParentItem<ConfigNameSettingView>(this);//親画面取得
                ConfigNameSettingViewModel vm = (ConfigNameSettingViewModel)v.DataContext;
                // The test page is built from the same set of values as every other target, so
                // switching here does not change the profile or the saved flags.
                ConfigTestSettingViewModel aa = new ConfigTestSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                   vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                   vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                   vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSourceSettingViewModel"))
            {
                ConfigSourceSettingView v = Utilities.SearchParentItem<ConfigSourceSettingView>(this);//親画面取得
                ConfigSourceSettingViewModel vm = (ConfigSourceSettingViewModel)v.DataContext;
                ConfigTestSettingViewModel aa = new ConfigTestSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                   vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                   vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                   vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
            {
                ConfigDestinatoinSettingView v = Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);//親画面取得
                ConfigDestinatoinSettingViewModel vm = (ConfigDestinatoinSettingViewModel)v.DataContext;
                ConfigTestSettingViewModel aa = new ConfigTestSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                   vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                   vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                   vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                ConfigMetaDataSettingView v = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);//親画面取得
                ConfigMetaDataSettingViewModel vm = (ConfigMetaDataSettingViewModel)v.DataContext;
                // The same guard as in the other handlers, written with a space after if; it reads
                // indexView, not ScanRectView.
                if (vm != null && vm.indexView != null && vm.indexView.m_bIsConfigScanRectWindowShow)
                {
                    return;
                }
                ConfigTestSettingViewModel aa = new ConfigTestSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                   vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                   vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                   vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                ConfigSeparationSettingView v = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);//親画面取得
                ConfigSeparationSettingViewModel vm = (ConfigSeparationSettingViewModel)v.DataContext;
                // The separation page's scan-rectangle flag is read from ScanRectView, matching
                // the other handlers.
                if (vm != null && vm.ScanRectView != null && vm.ScanRectView.m_bIsConfigScanRectWindowShow)
                {
                    return;
                }
                ConfigTestSettingViewModel aa = new ConfigTestSettingViewModel(vm.m_ReadOnlydocumentProfile, vm.m_UsingdocumentProfileInfo,
                                                                                   vm.m_ConfigMode, vm.view.ToolButtonView.SaveButton.IsEnabled,
                                                                                   vm.m_bIsDocumentSaved, vm.m_bIsJobSaved,
                                                                                   vm.m_bIsEditDriverProfile);
                ws.Clear();
                ws.Add(aa);
                WorkspaceViewModel bb = new WorkspaceViewModel();
                bb.SetActiveWorkspace(aa);
            }
            else if (ws[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
            {
                // The test page comes last in this chain; clicking Test while on it returns
                // without touching the buttons.
                return;
            }
            // The same states the constructor sets when the test page is current.
            NameButton.IsEnabled = true;
            SourceButton.IsEnabled = true;
            DestinatoinButton.IsEnabled = true;
            MetaDataButton.IsEnabled = true;
            SeparationButton.IsEnabled = true;
            TestButton.IsEnabled = false;
        }

        /// <summary>
        /// Has no body, so the pointer leaving the element changes nothing from this code.
        /// </summary>
        private void act_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Has no body, so the pointer entering the element changes nothing from this code.
        /// </summary>
        private void act_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

    }
}
