/*
 * Drives a side panel of six page buttons that switches which settings page is shown by replacing
 * the single entry of the shared workspace collection returned by WorkSpaceInstance.getInstance().
 * The constructor attaches a WizardPanelViewModel, binds the wkMark dependency property two-way to
 * that model, shows or hides button areas by product type and OS version, and disables the button
 * for the page whose view model sits at index 0. Each click handler disables its own button and
 * enables the other five. Unless its page is already current, the handler then finds the enclosing
 * page view, reads whether that page's Save button is enabled, and builds the target page's view
 * model with that flag. The new model replaces the old one in the collection and is passed to
 * SetActiveWorkspace on a fresh WorkspaceViewModel. Every page check matches a substring of the
 * runtime type name of workspaces[0], so the collection must hold at least one item whenever the
 * constructor or a handler runs.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Collections.ObjectModel;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// Interaction logic for WizardPanelView.xaml
    /// </summary>
    public partial class WizardPanelView : UserControl
    {
        /// <summary>
        /// Registered under the CLR name wkMark so that the wrapper property below and the binding
        /// path in SetBindings line up. The change callback, TranslateChangedCallback, has an empty
        /// body, so setting a value runs no code in this class.
        /// </summary>
        public static readonly DependencyProperty mark = DependencyProperty.Register(
            "wkMark", typeof(string), typeof(WizardPanelView), new UIPropertyMetadata("", TranslateChangedCallback));
        /// <summary>
        /// CLR wrapper that goes through GetValue and SetValue on the mark property; bindings and
        /// XAML setters write the dependency property directly and do not pass through this getter
        /// and setter.
        /// </summary>
        public string wkMark
        { 
            get
            {
                return (string)GetValue(mark);
            }
            set
            {
                SetValue(mark, value);
            }
        }

        

        public WizardPanelView()
        {
            // Must run first: every named grid and button used below is created by
            // InitializeComponent, and touching them earlier would find them null.
            this.InitializeComponent();  
           
            // The view model receives whatever wkMark holds at this moment; values given to wkMark
            // afterwards reach the model only through the binding made by SetBindings, not through
            // this constructor argument.
            this.DataContext = new WizardPanelViewModel(this.wkMark);
          
            // The binding created here has no explicit source, so it resolves its wkMark path
            // against the DataContext assigned just above.
            this.SetBindings();
            // For the AP_STANDARD product type both the activation and update areas are collapsed.
            // For other types, Windows NT with OS version 6.0 collapses only the activation area,
            // and any other system shows it. UpdateButtonGrid is changed only in the AP_STANDARD
            // case, so elsewhere it keeps whatever visibility it already has.
            if (Utilities.GetPSCProudctType().Equals(PSCLicense.PSCProductType.AP_STANDARD)){
                ActivationButtonGrid.Visibility = System.Windows.Visibility.Collapsed;
                UpdateButtonGrid.Visibility = System.Windows.Visibility.Collapsed;
            }else if(Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0){
                ActivationButtonGrid.Visibility = System.Windows.Visibility.Collapsed;
            }else{
                ActivationButtonGrid.Visibility = System.Windows.Visibility.Visible;
            }

            // Independent of the checks above: the station settings area is shown only for AP_LITE
            // and collapsed for every other product type, so AP_STANDARD never shows it.
            if (Utilities.GetPSCProudctType().Equals(PSCLicense.PSCProductType.AP_LITE))
            {
                StationSettingsGrid.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                StationSettingsGrid.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The same shared collection is read here and in every click handler. Index 0 holds
            // the page being shown, and indexing an empty ObservableCollection throws
            // ArgumentOutOfRangeException.
            ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.getInstance();
            
                // Contains is applied to the full runtime type name, so a model of type
                // SettingsGeneralViewModel matches the key SettingsGeneralView. None of the six
                // keys contains another, so the order of this else-if chain does not change which
                // page is picked. The matching branch disables the current page's button and
                // enables the other five; if nothing matches, every button keeps its current
                // IsEnabled state.
                if (workspaces[0].GetType().ToString().Contains("SettingsGeneralView"))
                {
                    GeneralButton.IsEnabled = false;
                    UsabilityButton.IsEnabled = true;
                    ActivateButton.IsEnabled = true;
                    StationSettingsButton.IsEnabled = true;
                    UpdateButton.IsEnabled = true;
                    SupportButton.IsEnabled = true;
                }
                else if (workspaces[0].GetType().ToString().Contains("SettingsActivateView"))
                {
                    GeneralButton.IsEnabled = true;
                    UsabilityButton.IsEnabled = true;
                    ActivateButton.IsEnabled = false;
                    StationSettingsButton.IsEnabled = true;
                    UpdateButton.IsEnabled = true;
                    SupportButton.IsEnabled = true;
                }
                else if (workspaces[0].GetType().ToString().Contains("SettingsStationSettingsView"))
                {
                    GeneralButton.IsEnabled = true;
                    UsabilityButton.IsEnabled = true;
                    ActivateButton.IsEnabled = true;
                    StationSettingsButton.IsEnabled = false;
                    UpdateButton.IsEnabled = true;
                    SupportButton.IsEnabled = true;
                }
                else if (workspaces[0].GetType().ToString().Contains("SettingsUpdateView"))
                {
                    GeneralButton.IsEnabled = true;
                    UsabilityButton.IsEnabled = true;
                    ActivateButton.IsEnabled = true;
                    StationSettingsButton.IsEnabled = true;
                    UpdateButton.IsEnabled = false;
                    SupportButton.IsEnabled = true;
                }
                else if (workspaces[0].GetType().ToString().Contains("SettingsSupportView"))
                {
                    GeneralButton.IsEnabled = true;
                    UsabilityButton.IsEnabled = true;
                    ActivateButton.IsEnabled = true;
                    StationSettingsButton.IsEnabled = true;
                    UpdateButton.IsEnabled = true;
                    SupportButton.IsEnabled = false;
                }
                else if (workspaces[0].GetType().ToString().Contains("SettingsUsabilityView"))
                {
                    GeneralButton.IsEnabled = true;
                    UsabilityButton.IsEnabled = false;
                    ActivateButton.IsEnabled = true;
                    StationSettingsButton.IsEnabled = true;
                    UpdateButton.IsEnabled = true;
                    SupportButton.IsEnabled = true;
                }

        }
              

        /// <summary>
        /// Get the ViewModel of this view
        /// </summary>
        public WizardPanelViewModel VM
        {
            get
            {
                // The as cast yields null instead of throwing when DataContext has been replaced
                // by an object that is not a WizardPanelViewModel.
                return this.DataContext as WizardPanelViewModel;
            } 
        }

        /// <summary>
        /// Create an image from the given decoder
        /// </summary>
        /// <param name="decoder">The decoder</param>
        /// <returns>The image</returns>
        private Image createImageFromDecoder(BitmapDecoder decoder)
        {
            // Wraps the first decoded frame in an Image fixed at 142 by 8, left-aligned in its
            // container.
            Image image = new Image();

            // Frames[0] throws when the decoder has no frames. Only the first frame is used, so
            // any further frames are ignored.
            image.Source = decoder.Frames[0];
            // Stretch.Fill scales the frame to exactly the Width and Height set below, regardless
            // of its own aspect ratio.
            image.Stretch = Stretch.Fill;
            image.Width = 142;
            image.Height = 8;
            image.HorizontalAlignment = HorizontalAlignment.Left;
            image.Visibility = Visibility.Visible;

            return image;
        }

        private void SetBindings()
        {           
            // Binds mark to the wkMark path of the DataContext in TwoWay mode, so a change on
            // either side is copied to the other. The binding resolves only if the DataContext
            // exposes a property named wkMark.
            SetBinding(WizardPanelView.mark, "wkMark", BindingMode.TwoWay);
        }

        private void SetBinding(DependencyProperty dp, string path, BindingMode mode)
        {
            // The path string is resolved later, against whatever DataContext this control has at
            // that time.
            Binding binding = new Binding(path);
            binding.Mode = mode;
            // This call has two arguments, so it resolves to
            // FrameworkElement.SetBinding(DependencyProperty, BindingBase) and not to this
            // three-argument helper; there is no recursion.
            this.SetBinding(dp, binding);
        }

        private static void TranslateChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
       
        }
        #region event handlers
        /// <summary>
        /// Switches to the general page. The buttons are updated before the page check, so their
        /// states are right even in the no-op branch, when the general page is already current.
        /// </summary>
        private void General_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            GeneralButton.IsEnabled = false;
            UsabilityButton.IsEnabled = true;
            ActivateButton.IsEnabled = true;
            StationSettingsButton.IsEnabled = true;
            UpdateButton.IsEnabled = true;
            SupportButton.IsEnabled = true;
            ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.getInstance();
            // Each key names the page now shown, and the branch picks the view type to search for
            // when reading that page's Save state.
            if (workspaces[0].GetType().ToString().Contains("SettingsGeneralView"))
            {
                //No operation.
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsActivateView"))
            {
                // Each non-current branch looks for an ancestor of this panel of the type named in
                // its check, so this panel must sit inside that page view's visual tree. The
                // result is used directly, so the lookup has to find the view whenever its branch
                // runs.
                SettingsActivateView view = Utilities.SearchParentItem<SettingsActivateView>(this);
                // The Save button's IsEnabled is read from the page still being shown and handed
                // to the new page's view model, so the enabled state of Save carries over from one
                // page to the next.
                SettingsGeneralViewModel aSettingsGeneralViewModel = new SettingsGeneralViewModel(view.ToolButtonView.SaveButton.IsEnabled);

                // Clear followed by Add keeps the collection at exactly one item, which is the
                // item that index 0 reads as the current page in the constructor and in every
                // handler.
                workspaces.Clear();
                workspaces.Add(aSettingsGeneralViewModel);
                // The WorkspaceViewModel instance is created only to call SetActiveWorkspace with
                // the new page model; this class does not keep a reference to it.
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsGeneralViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsUsabilityView"))
            {
                SettingsUsabilityView view = Utilities.SearchParentItem<SettingsUsabilityView>(this);
                SettingsGeneralViewModel aSettingsGeneralViewModel = new SettingsGeneralViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsGeneralViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsGeneralViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsStationSettingsView"))
            {
                SettingsStationSettingsView view = Utilities.SearchParentItem<SettingsStationSettingsView>(this);
                SettingsGeneralViewModel aSettingsGeneralViewModel = new SettingsGeneralViewModel(view.ToolButtonView.SaveButton.IsEnabled);                

                workspaces.Clear();
                workspaces.Add(aSettingsGeneralViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsGeneralViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsUpdateView"))
            {
                SettingsUpdateView view = Utilities.SearchParentItem<SettingsUpdateView>(this);
                SettingsGeneralViewModel aSettingsGeneralViewModel = new SettingsGeneralViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsGeneralViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsGeneralViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsSupportView"))
            {
                SettingsSupportView view = Utilities.SearchParentItem<SettingsSupportView>(this);
                SettingsGeneralViewModel aSettingsGeneralViewModel = new SettingsGeneralViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsGeneralViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsGeneralViewModel);
            }
        }

        /// <summary>
        /// Switches to the activation page using the same steps as the general handler: the
        /// activation button is disabled and the other five enabled. Unless the activation page is
        /// already current, the enclosing page's Save state seeds a new SettingsActivateViewModel,
        /// which replaces the collection's only entry.
        /// </summary>
        private void Activate_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {                     
            GeneralButton.IsEnabled = true;
            UsabilityButton.IsEnabled = true;
            ActivateButton.IsEnabled = false;
            StationSettingsButton.IsEnabled = true;
            UpdateButton.IsEnabled = true;
            SupportButton.IsEnabled = true;
            ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.getInstance();
            // The branch order differs from the general handler. This has no effect, because each
            // key matches only its own page type.
            if (workspaces[0].GetType().ToString().Contains("SettingsGeneralView"))
            {
                SettingsGeneralView view = Utilities.SearchParentItem<SettingsGeneralView>(this);
                // The general page's Save state is passed straight into the activation view
                // model's constructor.
                SettingsActivateViewModel aSettingsActivateViewModel = new SettingsActivateViewModel(view.ToolButtonView.SaveButton.IsEnabled);                
               
                workspaces.Clear();
                workspaces.Add(aSettingsActivateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsActivateViewModel);     
            }else if (workspaces[0].GetType().ToString().Contains("SettingsUsabilityView")){
                SettingsUsabilityView view = Utilities.SearchParentItem<SettingsUsabilityView>(this);
                SettingsActivateViewModel aSettingsActivateViewModel = new SettingsActivateViewModel(view.ToolButtonView.SaveButton.IsEnabled);                
                
                workspaces.Clear();
                workspaces.Add(aSettingsActivateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsActivateViewModel);     
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsActivateView"))
            {
                //No operation.
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsStationSettingsView"))
            {
                SettingsStationSettingsView view = Utilities.SearchParentItem<SettingsStationSettingsView>(this);
                SettingsActivateViewModel aSettingsActivateViewModel = new SettingsActivateViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsActivateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsActivateViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsUpdateView"))
            {
                SettingsUpdateView view = Utilities.SearchParentItem<SettingsUpdateView>(this);
                SettingsActivateViewModel aSettingsActivateViewModel = new SettingsActivateViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsActivateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsActivateViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsSupportView"))
            {
                SettingsSupportView view = Utilities.SearchParentItem<SettingsSupportView>(this);
                SettingsActivateViewModel aSettingsActivateViewModel = new SettingsActivateViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsActivateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsActivateViewModel);
            }
        }

        /// <summary>
        /// Switches to the station settings page. The button update, view lookup, Save-state
        /// hand-over and replacement are the same as in the other handlers, with
        /// SettingsStationSettingsViewModel as the target.
        /// </summary>
        private void StationSettings_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            GeneralButton.IsEnabled = true;
            UsabilityButton.IsEnabled = true;
            ActivateButton.IsEnabled = true;
            StationSettingsButton.IsEnabled = false;
            UpdateButton.IsEnabled = true;
            SupportButton.IsEnabled = true;
            ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.getInstance();
            // This handler runs even on product types where the constructor collapsed
            // StationSettingsGrid; no product type check is made here.
            if (workspaces[0].GetType().ToString().Contains("SettingsGeneralView"))
            {
                SettingsGeneralView view = Utilities.SearchParentItem<SettingsGeneralView>(this);
                // The variable named aSettingsUpdateViewModel holds a
                // SettingsStationSettingsViewModel in every branch of this handler, not an update
                // view model.
                SettingsStationSettingsViewModel aSettingsUpdateViewModel = new SettingsStationSettingsViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsUpdateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUpdateViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsUsabilityView"))
            {
                SettingsUsabilityView view = Utilities.SearchParentItem<SettingsUsabilityView>(this);
                SettingsStationSettingsViewModel aSettingsUpdateViewModel = new SettingsStationSettingsViewModel(view.ToolButtonView.SaveButton.IsEnabled);
               
                workspaces.Clear();
                workspaces.Add(aSettingsUpdateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUpdateViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsStationSettingsView"))
            {
                //No operation.
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsActivateView"))
            {
                SettingsActivateView view = Utilities.SearchParentItem<SettingsActivateView>(this);
                SettingsStationSettingsViewModel aSettingsUpdateViewModel = new SettingsStationSettingsViewModel(view.ToolButtonView.SaveButton.IsEnabled);

                workspaces.Clear();
                workspaces.Add(aSettingsUpdateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUpdateViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsUpdateView"))
            {
                SettingsUpdateView view = Utilities.SearchParentItem<SettingsUpdateView>(this);
                SettingsStationSettingsViewModel aSettingsUpdateViewModel = new SettingsStationSettingsViewModel(view.ToolButtonView.SaveButton.IsEnabled);
               
                workspaces.Clear();
                workspaces.Add(aSettingsUpdateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUpdateViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsSupportView"))
            {
                SettingsSupportView view = Utilities.SearchParentItem<SettingsSupportView>(this);
                SettingsStationSettingsViewModel aSettingsUpdateViewModel = new SettingsStationSettingsViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsUpdateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUpdateViewModel);
            }
        }

        /// <summary>
        /// Switches to the update page with the same sequence, building a SettingsUpdateViewModel
        /// from the current page's Save state.
        /// </summary>
        private void Update_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            GeneralButton.IsEnabled = true;
            UsabilityButton.IsEnabled = true;
            ActivateButton.IsEnabled = true;
            StationSettingsButton.IsEnabled = true;
            UpdateButton.IsEnabled = false;
            SupportButton.IsEnabled = true;
            ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.getInstance();
            // Every non-current branch builds the same kind of model; the branches differ only in
            // which page view type is searched for to read the Save state.
            if (workspaces[0].GetType().ToString().Contains("SettingsGeneralView"))
            {
                SettingsGeneralView view = Utilities.SearchParentItem<SettingsGeneralView>(this);
                SettingsUpdateViewModel aSettingsUpdateViewModel = new SettingsUpdateViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsUpdateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUpdateViewModel);
            }else if (workspaces[0].GetType().ToString().Contains("SettingsUsabilityView")){
                SettingsUsabilityView view = Utilities.SearchParentItem<SettingsUsabilityView>(this);
                SettingsUpdateViewModel aSettingsUpdateViewModel = new SettingsUpdateViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsUpdateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUpdateViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsStationSettingsView"))
            {
                SettingsStationSettingsView view = Utilities.SearchParentItem<SettingsStationSettingsView>(this);
                SettingsUpdateViewModel aSettingsUpdateViewModel = new SettingsUpdateViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsUpdateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUpdateViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsUpdateView"))
            {
                //No operation.
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsActivateView"))
            {
                SettingsActivateView view = Utilities.SearchParentItem<SettingsActivateView>(this);
                SettingsUpdateViewModel aSettingsUpdateViewModel = new SettingsUpdateViewModel(view.ToolButtonView.SaveButton.IsEnabled);

                workspaces.Clear();
                workspaces.Add(aSettingsUpdateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUpdateViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsSupportView"))
            {
                SettingsSupportView view = Utilities.SearchParentItem<SettingsSupportView>(this);
                SettingsUpdateViewModel aSettingsUpdateViewModel = new SettingsUpdateViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsUpdateViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUpdateViewModel);
            }

        }

        /// <summary>
        /// Opens the support page, carrying over the current page's unsaved state in the same way as
        /// the other handlers.
        /// </summary>
        private void Support_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            GeneralButton.IsEnabled = true;
            UsabilityButton.IsEnabled = true;
            ActivateButton.IsEnabled = true;
            StationSettingsButton.IsEnabled = true;
            UpdateButton.IsEnabled = true;
            SupportButton.IsEnabled = false;
            // The button states are set before this check, so they stay consistent even when the
            // support page is already current and nothing else changes.
            ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.getInstance();
            // Here the no-op branch for the support page comes before the activation branch,
            // unlike in the other handlers. Each key matches only its own page type, so the order
            // does not change the outcome.
            if (workspaces[0].GetType().ToString().Contains("SettingsGeneralView"))
            {
                SettingsGeneralView view = Utilities.SearchParentItem<SettingsGeneralView>(this);
                SettingsSupportViewModel aSettingsSupportViewModel = new SettingsSupportViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsSupportViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsSupportViewModel);
            }else if (workspaces[0].GetType().ToString().Contains("SettingsUsabilityView")){
                SettingsUsabilityView view = Utilities.SearchParentItem<SettingsUsabilityView>(this);
                SettingsSupportViewModel aSettingsSupportViewModel = new SettingsSupportViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsSupportViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsSupportViewModel);
            }
            else if(workspaces[0].GetType().ToString().Contains("SettingsStationSettingsView"))
            {
                SettingsStationSettingsView view = Utilities.SearchParentItem<SettingsStationSettingsView>(this);
                SettingsSupportViewModel aSettingsSupportViewModel = new SettingsSupportViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsSupportViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsSupportViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsUpdateView"))
            {
                SettingsUpdateView view = Utilities.SearchParentItem<SettingsUpdateView>(this);
                SettingsSupportViewModel aSettingsSupportViewModel = new SettingsSupportViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsSupportViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsSupportViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsSupportView"))
            {
                //No operation.
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsActivateView"))
            {
                SettingsActivateView view = Utilities.SearchParentItem<SettingsActivateView>(this);
                SettingsSupportViewModel aSettingsSupportViewModel = new SettingsSupportViewModel(view.ToolButtonView.SaveButton.IsEnabled);

                workspaces.Clear();
                workspaces.Add(aSettingsSupportViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsSupportViewModel);
            }

        }

        /// <summary>
        /// Switches to the usability page with the same sequence, building a
        /// SettingsUsabilityViewModel from the current page's Save state.
        /// </summary>
        private void Usability_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            GeneralButton.IsEnabled = true;
            UsabilityButton.IsEnabled = false;
            ActivateButton.IsEnabled = true;
            StationSettingsButton.IsEnabled = true;
            UpdateButton.IsEnabled = true;
            SupportButton.IsEnabled = true;
            // Read after the button update, as in the other handlers, so the buttons already show
            // the usability page as selected while the model is being replaced.
            ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.getInstance();
            // If index 0 holds none of the six page types, no branch runs, and only the button
            // states set above are changed.
            if (workspaces[0].GetType().ToString().Contains("SettingsGeneralView"))
            {
                SettingsGeneralView view = Utilities.SearchParentItem<SettingsGeneralView>(this);
                SettingsUsabilityViewModel aSettingsUsabilityViewModel = new SettingsUsabilityViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsUsabilityViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUsabilityViewModel);
            }
            else if(workspaces[0].GetType().ToString().Contains("SettingsUsabilityView")){
                //No operation.
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsActivateView"))
            {
                SettingsActivateView view = Utilities.SearchParentItem<SettingsActivateView>(this);
                SettingsUsabilityViewModel aSettingsUsabilityViewModel = new SettingsUsabilityViewModel(view.ToolButtonView.SaveButton.IsEnabled);

                workspaces.Clear();
                workspaces.Add(aSettingsUsabilityViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUsabilityViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsStationSettingsView"))
            {
                SettingsStationSettingsView view = Utilities.SearchParentItem<SettingsStationSettingsView>(this);
                SettingsUsabilityViewModel aSettingsUsabilityViewModel = new SettingsUsabilityViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsUsabilityViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUsabilityViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsUpdateView"))
            {
                SettingsUpdateView view = Utilities.SearchParentItem<SettingsUpdateView>(this);
                SettingsUsabilityViewModel aSettingsUsabilityViewModel = new SettingsUsabilityViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsUsabilityViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUsabilityViewModel);
            }
            else if (workspaces[0].GetType().ToString().Contains("SettingsSupportView"))
            {
                SettingsSupportView view = Utilities.SearchParentItem<SettingsSupportView>(this);
                SettingsUsabilityViewModel aSettingsUsabilityViewModel = new SettingsUsabilityViewModel(view.ToolButtonView.SaveButton.IsEnabled);
                
                workspaces.Clear();
                workspaces.Add(aSettingsUsabilityViewModel);
                WorkspaceViewModel aWorkspaceViewModel = new WorkspaceViewModel();
                aWorkspaceViewModel.SetActiveWorkspace(aSettingsUsabilityViewModel);
            }
        }
        #endregion
        private void act_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void act_MouseEnter(object sender, MouseEventArgs e)
        {
        }

    }
}
