/*
 * Provides the button bar shared by the settings pages, with Previous, Next, Save and Close
 * handlers. Each handler reads the first entry of the collection from
 * WorkSpaceInstance.getInstance() and picks a branch by a substring match on that entry's runtime
 * type name, so the current page is known only through that entry. Previous and Next replace the
 * entry with a new page view model, pass along the leaving page's Save button state, and hand the
 * new model to a fresh WorkspaceViewModel. Save wraps Utilities.SaveAdminTool with the page's
 * animation. Loading and unloading register and clear this control in Utilities.g_ToolButtonlView,
 * which Close passes to the exit check.
 */
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense;
using System.Windows.Data;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// ToolButtonlView.xaml
    /// </summary>
    public partial class ToolButtonlView : UserControl
    {
        /// <summary>
        /// VM
        /// </summary>
        public ToolButtonlViewModel VM
        {
            // The as cast yields null when DataContext is unset or holds another type, so callers
            // must check the result before using it.
            get { return this.DataContext as ToolButtonlViewModel; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ToolButtonlView()
        {
            // InitializeComponent builds the XAML content, which creates the PreviousButton,
            // NextButton and SaveButton parts the handlers below use.
            InitializeComponent();
        }

        /// <summary>
        /// FunctionName:SetBinding
        /// Function:Set binding between control and view
        /// </summary>
        /// <param name="dp">target property to be binded</param>
        /// <param name="path">source property to be binded</param>
        /// <param name="mode">other</param>
        private void SetBinding(DependencyProperty dp, string path, BindingMode mode)
        {
            // A Binding built only from a path has no Source, so WPF resolves the path against
            // this control's DataContext, the same object VM reads.
            var binding = new Binding(path);
            binding.Mode = mode;
            // This two-argument call resolves to FrameworkElement.SetBinding(DependencyProperty,
            // BindingBase), not back to this three-argument helper.
            this.SetBinding(dp, binding);
        }

        /// <summary>
        /// FunctionName:PreviousButton_MouseLeftButtonDown
        /// Function:Button click function previous
        /// </summary>
        /// <param name="sender">Button control</param>
        /// <param name="e">click event</param>
        private void PreviousButton_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ObservableCollection<WorkspaceViewModel> workSpaceList;

            // The handler expects the collection to hold at least one entry; on an empty one, the
            // [0] lookups throw ArgumentOutOfRangeException.
            workSpaceList = WorkSpaceInstance.getInstance();

            // Previous map by current page: General stays; Usability goes to General; Activate to
            // Usability; StationSettings to Activate; Update to StationSettings on NETWORK,
            // otherwise to Usability or Activate by OS version; Support to Usability on
            // ENTERPRISE, otherwise to Update. A type name matching none of these leaves the page
            // unchanged.
            if (workSpaceList[0].GetType().ToString().Contains("SettingsGeneralViewModel"))
            {
                // General is the first page, and ToolButtonWindowLoad also disables Previous
                // there.
                return;
            }
            else if(workSpaceList[0].GetType().ToString().Contains("SettingsUsabilityViewModel"))
            {
                // The parent view found here is used without a null check, so this control must
                // sit inside the view that matches the current page.
                SettingsUsabilityView settingsUsabilityView = Utilities.SearchParentItem<SettingsUsabilityView>(this);
                // IsEnabled is read before Clear, so the value comes from the page being left.
                SettingsGeneralViewModel settingsGeneral = new SettingsGeneralViewModel(settingsUsabilityView.ToolButtonView.SaveButton.IsEnabled);
                // Clear followed by one Add keeps the list at a single entry, which every handler
                // relies on because they look only at index 0.
                workSpaceList.Clear();
                workSpaceList.Add(settingsGeneral);

                WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                // Each move creates a new WorkspaceViewModel; the list already holds the new page
                // when SetActiveWorkspace runs.
                settingsWorkspace.SetActiveWorkspace(settingsGeneral);
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsActivateViewModel"))
            {
                // The activation page follows the usability page, so Previous goes back there.
                SettingsActivateView settingsActivateView = Utilities.SearchParentItem<SettingsActivateView>(this);
                SettingsUsabilityViewModel settingsUsability = new SettingsUsabilityViewModel(settingsActivateView.ToolButtonView.SaveButton.IsEnabled);
                workSpaceList.Clear();
                workSpaceList.Add(settingsUsability);

                WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                settingsWorkspace.SetActiveWorkspace(settingsUsability);
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsStationSettingsViewModel"))
            {
                // Going forward, StationSettings is reached only from Activate on NETWORK, so
                // going back returns to Activate with no product check.
                SettingsStationSettingsView settingsStationSettingsView = Utilities.SearchParentItem<SettingsStationSettingsView>(this);
                SettingsActivateViewModel SettingsActivate = new SettingsActivateViewModel(settingsStationSettingsView.ToolButtonView.SaveButton.IsEnabled);
                workSpaceList.Clear();
                workSpaceList.Add(SettingsActivate);

                WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                settingsWorkspace.SetActiveWorkspace(SettingsActivate);
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsUpdateViewModel"))
            {
                SettingsUpdateView settingsUpdateView = Utilities.SearchParentItem<SettingsUpdateView>(this);
                // From Update, the way back depends on how Next arrived: NETWORK came through
                // StationSettings, while other products came from Usability or Activate.
                if (Utilities.GetPSCProudctType() == PSCProductType.NETWORK)
                {
                    SettingsStationSettingsViewModel settingStationSetting = new SettingsStationSettingsViewModel(settingsUpdateView.ToolButtonView.SaveButton.IsEnabled);
                    workSpaceList.Clear();
                    workSpaceList.Add(settingStationSetting);

                    WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                    settingsWorkspace.SetActiveWorkspace(settingStationSetting);
                }
                else
                {
                    // Only a Win32NT version with major 6 and minor 0 matches. For example,
                    // version 6.1 fails the Minor test and goes back to Activate.
                    if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT && (System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor == 0))
                    {
                        SettingsUsabilityViewModel settingsUsability = new SettingsUsabilityViewModel(settingsUpdateView.ToolButtonView.SaveButton.IsEnabled);
                        workSpaceList.Clear();
                        workSpaceList.Add(settingsUsability);

                        WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                        settingsWorkspace.SetActiveWorkspace(settingsUsability);
                    }
                    else
                    {
                        SettingsActivateViewModel SettingsActivate = new SettingsActivateViewModel(settingsUpdateView.ToolButtonView.SaveButton.IsEnabled);
                        workSpaceList.Clear();
                        workSpaceList.Add(SettingsActivate);

                        WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                        settingsWorkspace.SetActiveWorkspace(SettingsActivate);
                    }
                }
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsSupportViewModel"))
            {
                SettingsSupportView settingsSupportView = Utilities.SearchParentItem<SettingsSupportView>(this);
                // Going forward, ENTERPRISE moves from Usability straight to Support, so going
                // back returns to Usability. Other product types return to Update.
                if (Utilities.GetPSCProudctType() == PSCProductType.ENTERPRISE)
                {
                    SettingsUsabilityViewModel settingsUsability = new SettingsUsabilityViewModel(settingsSupportView.ToolButtonView.SaveButton.IsEnabled);
                    workSpaceList.Clear();
                    workSpaceList.Add(settingsUsability);

                    WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                    settingsWorkspace.SetActiveWorkspace(settingsUsability);
                }
                else
                {
                    SettingsUpdateViewModel settingsUpdate = new SettingsUpdateViewModel(settingsSupportView.ToolButtonView.SaveButton.IsEnabled);
                    workSpaceList.Clear();
                    workSpaceList.Add(settingsUpdate);

                    WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                    settingsWorkspace.SetActiveWorkspace(settingsUpdate);
                }
            }
        }

        /// <summary>
        /// FunctionName:NextButton_MouseLeftButtonDown
        /// Function:Button click function next
        /// </summary>
        /// <param name="sender">Button control</param>
        /// <param name="e">click event</param>
        private void NextButton_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ObservableCollection<WorkspaceViewModel> workSpaceList;

            workSpaceList = WorkSpaceInstance.getInstance();
            // Next map by current page: General goes to Usability; Usability goes to Support on
            // ENTERPRISE, to Update on DESKTOP under Win32NT 6.0, otherwise to Activate; Activate
            // goes to StationSettings on NETWORK, otherwise to Update; StationSettings goes to
            // Update; Update goes to Support; Support stays.
            if (workSpaceList[0].GetType().ToString().Contains("SettingsGeneralViewModel"))
            {
                SettingsGeneralView settingsGeneralView = Utilities.SearchParentItem<SettingsGeneralView>(this);
                SettingsUsabilityViewModel settingsUsability = new SettingsUsabilityViewModel(settingsGeneralView.ToolButtonView.SaveButton.IsEnabled);
                workSpaceList.Clear();
                workSpaceList.Add(settingsUsability);

                WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                settingsWorkspace.SetActiveWorkspace(settingsUsability);
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsUsabilityViewModel"))
            {
                SettingsUsabilityView settingsUsabilityView = Utilities.SearchParentItem<SettingsUsabilityView>(this);
                // ENTERPRISE skips the Activate, StationSettings and Update pages entirely.
                if (Utilities.GetPSCProudctType() == PSCProductType.ENTERPRISE)
                {
                    SettingsSupportViewModel settingSupport = new SettingsSupportViewModel(settingsUsabilityView.ToolButtonView.SaveButton.IsEnabled);
                    workSpaceList.Clear();
                    workSpaceList.Add(settingSupport);

                    WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                    settingsWorkspace.SetActiveWorkspace(settingSupport);
                }
                else
                {
                    // Both the product and the OS must match. For example, DESKTOP on Win32NT 6.0
                    // goes to Update, while DESKTOP on 6.1, or NETWORK on 6.0, goes to Activate.
                    if (Utilities.GetPSCProudctType() == PSCProductType.DESKTOP && (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT && (System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor == 0)))
                    {
                        SettingsUpdateViewModel settingsUpdate = new SettingsUpdateViewModel(settingsUsabilityView.ToolButtonView.SaveButton.IsEnabled);
                        workSpaceList.Clear();
                        workSpaceList.Add(settingsUpdate);

                        WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                        settingsWorkspace.SetActiveWorkspace(settingsUpdate);
                    }
                    else
                    {
                        SettingsActivateViewModel SettingsActivate = new SettingsActivateViewModel(settingsUsabilityView.ToolButtonView.SaveButton.IsEnabled);
                        workSpaceList.Clear();
                        workSpaceList.Add(SettingsActivate);

                        WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                        settingsWorkspace.SetActiveWorkspace(SettingsActivate);
                    }
                }
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsActivateViewModel"))
            {
                // The reverse of Previous on the station settings and update pages.
                SettingsActivateView settingsActivateView = Utilities.SearchParentItem<SettingsActivateView>(this);
                if (Utilities.GetPSCProudctType() == PSCProductType.NETWORK)
                {
                    SettingsStationSettingsViewModel settingStationSetting = new SettingsStationSettingsViewModel(settingsActivateView.ToolButtonView.SaveButton.IsEnabled);
                    workSpaceList.Clear();
                    workSpaceList.Add(settingStationSetting);

                    WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                    settingsWorkspace.SetActiveWorkspace(settingStationSetting);
                }
                else
                {
                    // Every product other than NETWORK that reaches Activate continues to Update.
                    SettingsUpdateViewModel settingsUpdate = new SettingsUpdateViewModel(settingsActivateView.ToolButtonView.SaveButton.IsEnabled);
                    workSpaceList.Clear();
                    workSpaceList.Add(settingsUpdate);

                    WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                    settingsWorkspace.SetActiveWorkspace(settingsUpdate);
                }
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsStationSettingsViewModel"))
            {
                SettingsStationSettingsView settingsStationSettingsView = Utilities.SearchParentItem<SettingsStationSettingsView>(this);
                // Going forward, only NETWORK reaches this page, and it always continues to
                // Update.
                SettingsUpdateViewModel settingsUpdate = new SettingsUpdateViewModel(settingsStationSettingsView.ToolButtonView.SaveButton.IsEnabled);
                workSpaceList.Clear();
                workSpaceList.Add(settingsUpdate);

                WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                settingsWorkspace.SetActiveWorkspace(settingsUpdate);
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsUpdateViewModel"))
            {
                SettingsUpdateView settingsUpdateView = Utilities.SearchParentItem<SettingsUpdateView>(this);
                SettingsSupportViewModel settingSupport = new SettingsSupportViewModel(settingsUpdateView.ToolButtonView.SaveButton.IsEnabled);
                workSpaceList.Clear();
                workSpaceList.Add(settingSupport);

                WorkspaceViewModel settingsWorkspace = new WorkspaceViewModel();
                settingsWorkspace.SetActiveWorkspace(settingSupport);
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsSupportViewModel"))
            {
                // Support is the last page, and ToolButtonWindowLoad also disables Next there.
                return;
            }
        }

        /// <summary>
        /// FunctionName:SaveButton_MouseLeftButtonDown
        /// Function:Button click function save
        /// </summary>
        /// <param name="sender">Button control</param>
        /// <param name="e">click event</param>
        private void SaveButton_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // The animation is shown first and hidden at the end whatever SaveAdminTool returns.
            // ScannngAnimationCtrl has no branch for the activation page, so no animation appears
            // there.
            ScannngAnimationCtrl(true);
            // When SaveAdminTool returns false, the settings are not reloaded and the Save button
            // keeps its state.
            if (Utilities.SaveAdminTool())
            {
                // After a successful save, the read-only and editable settings fields are both
                // refreshed from LoadPSCSettings with an empty argument, and each then gets the
                // storage server address 127.0.0.1.
                Utilities.m_PSCReadOnlySettings = PSCSettingsManager.Instance.LoadPSCSettings("");
                Utilities.m_PSCSettings = PSCSettingsManager.Instance.LoadPSCSettings("");
                Utilities.m_PSCSettings.m_strStorageSeverAddress = "127.0.0.1";
                Utilities.m_PSCReadOnlySettings.m_strStorageSeverAddress = "127.0.0.1";
                ObservableCollection<WorkspaceViewModel> workSpaceList;

                workSpaceList = WorkSpaceInstance.getInstance();
                // Disabling the current page's Save button marks the settings as saved, and raises
                // IsEnabledChanged on that button. Unlike in the navigation handlers, a missing
                // parent view is skipped here.
                if (workSpaceList[0].GetType().ToString().Contains("SettingsGeneralViewModel"))
                {
                    SettingsGeneralView settingsGeneralView = Utilities.SearchParentItem<SettingsGeneralView>(this);
                    if(null != settingsGeneralView)
                    {
                        settingsGeneralView.ToolButtonView.SaveButton.IsEnabled = false;
                    }
                }
                else if (workSpaceList[0].GetType().ToString().Contains("SettingsUsabilityViewModel"))
                {
                    SettingsUsabilityView settingsUsabilityViewdView = Utilities.SearchParentItem<SettingsUsabilityView>(this);
                    if(null != settingsUsabilityViewdView)
                    {
                        settingsUsabilityViewdView.ToolButtonView.SaveButton.IsEnabled = false;
                    }
                }
                else if (workSpaceList[0].GetType().ToString().Contains("SettingsActivateViewModel"))
                {
                    SettingsActivateView settingsActivateView = Utilities.SearchParentItem<SettingsActivateView>(this);
                    if(null != settingsActivateView)
                    {
                        settingsActivateView.ToolButtonView.SaveButton.IsEnabled = false;
                    }
                }
                else if (workSpaceList[0].GetType().ToString().Contains("SettingsStationSettingsViewModel"))
                {
                    SettingsStationSettingsView settingsStationSettingsView = Utilities.SearchParentItem<SettingsStationSettingsView>(this);
                    if(null != settingsStationSettingsView)
                    {
                        settingsStationSettingsView.ToolButtonView.SaveButton.IsEnabled = false;
                    }
                }
                else if (workSpaceList[0].GetType().ToString().Contains("SettingsUpdateViewModel"))
                {
                    SettingsUpdateView settingsUpdateView = Utilities.SearchParentItem<SettingsUpdateView>(this);
                    if(null != settingsUpdateView)
                    {
                        settingsUpdateView.ToolButtonView.SaveButton.IsEnabled = false;
                    }
                }
                else if (workSpaceList[0].GetType().ToString().Contains("SettingsSupportViewModel"))
                {
                    SettingsSupportView settingsSupportView = Utilities.SearchParentItem<SettingsSupportView>(this);
                    if(null != settingsSupportView)
                    {
                        settingsSupportView.ToolButtonView.SaveButton.IsEnabled = false;
                    }
                }
            }
            // This runs after both outcomes of SaveAdminTool and hides the animation shown at the
            // start.
            ScannngAnimationCtrl(false);
        }

        /// <summary>
        /// FunctionName:CloseButton_MouseLeftButtonDown
        /// Function:Button click function close
        /// </summary>
        /// <param name="sender">Button control</param>
        /// <param name="e">click event</param>
        private void CloseButton_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {

            // CheckExitMessage receives the instance that ToolButtonWindowLoad registered in
            // Utilities.g_ToolButtonlView. A false result returns early and keeps the application
            // running.
            if (!Utilities.CheckExitMessage(Utilities.g_ToolButtonlView))
            {
                return;
            }
            // Shutdown ends the whole application, not just the settings page.
            App.Current.Shutdown();

        }

        /// <summary>
        /// FunctionName:ToolButtonWindowLoad
        /// Function:Control load initial function
        /// </summary>
        /// <param name="sender">GeneralWindow control</param>
        /// <param name="e">Load event</param>
        private void ToolButtonWindowLoad(object sender, RoutedEventArgs e)
        {
            ObservableCollection<WorkspaceViewModel> workSpaceList;

            workSpaceList = WorkSpaceInstance.getInstance();
            // Only the first and last pages change a button; on the pages between, both buttons
            // keep their existing enabled state.
            if (workSpaceList[0].GetType().ToString().Contains("SettingsGeneralViewModel"))
            {
                PreviousButton.IsEnabled = false;
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsSupportViewModel"))
            {
                NextButton.IsEnabled = false;
            }

            // This stores the control in a static field so other code can reach the current button
            // bar. The field holds whichever instance loaded last.
            setToolButtonlView(this);
        }

        /// <summary>
        /// FunctionName:ToolButtonWindowUnLoad
        /// Function:Control unload finish function
        /// </summary>
        /// <param name="sender">GeneralWindow control</param>
        /// <param name="e">Unload event</param>
        private void ToolButtonWindowUnLoad(object sender, RoutedEventArgs e)
        {
            // Any instance that unloads sets the static field to null, whichever instance the
            // field holds at that moment.
            DelToolButtonlView();
        }

        /// <summary>
        /// FunctionName:SaveButtonIsEnabledChanged
        /// Function:SaveButton IsEnabled change
        /// </summary>
        /// <param name="sender">Button control</param>
        /// <param name="e">change event</param>
        private void SaveButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {           
            // IsEnabledChanged fires after the value changes, so reading the button gives the new
            // state. Both Save's disabling of the button and any other change reach this static
            // flag.
            Utilities.m_bIsSaveButtonEnable = this.SaveButton.IsEnabled;
        }

        /// <summary>
        /// FunctionName:ScannngAnimationCtrl
        /// Function:Show or hide the animation of the current settings view
        /// </summary>
        /// <param name="isVisible">whether the animation is shown</param>
        public void ScannngAnimationCtrl(bool isVisible)
        {
            ObservableCollection<WorkspaceViewModel> workSpaceList;

            workSpaceList = WorkSpaceInstance.getInstance();
            // This uses the same type-name dispatch as the navigation handlers. A page with no
            // branch here, the activation page among them, gets no animation change, and the null
            // checks skip a missing parent view.
            if (workSpaceList[0].GetType().ToString().Contains("SettingsGeneralViewModel"))
            {
                SettingsGeneralView settingsGeneralView = Utilities.SearchParentItem<SettingsGeneralView>(this);
                if(null != settingsGeneralView)
                {
                    if (isVisible)
                    {
                        settingsGeneralView.ScannngAnimation.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // Collapsed, rather than Hidden, removes the animation from layout as well
                        // as from view.
                        settingsGeneralView.ScannngAnimation.Visibility = Visibility.Collapsed;
                    }
                }                
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsUsabilityViewModel"))
            {
                SettingsUsabilityView settingsUsabilityViewdView = Utilities.SearchParentItem<SettingsUsabilityView>(this);
                if(null != settingsUsabilityViewdView)
                {
                    if (isVisible)
                    {
                        settingsUsabilityViewdView.ScannngAnimation.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        settingsUsabilityViewdView.ScannngAnimation.Visibility = Visibility.Collapsed;
                    }
                }                
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsStationSettingsViewModel"))
            {
                SettingsStationSettingsView settingsStationSettingsView = Utilities.SearchParentItem<SettingsStationSettingsView>(this);
                if(null != settingsStationSettingsView)
                {
                    if (isVisible)
                    {
                        settingsStationSettingsView.ScannngAnimation.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        settingsStationSettingsView.ScannngAnimation.Visibility = Visibility.Collapsed;
                    }
                }                
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsUpdateViewModel"))
            {
                SettingsUpdateView settingsUpdateView = Utilities.SearchParentItem<SettingsUpdateView>(this);
                if(null != settingsUpdateView)
                {
                    if (isVisible)
                    {
                        settingsUpdateView.ScannngAnimation.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        settingsUpdateView.ScannngAnimation.Visibility = Visibility.Collapsed;
                    }
                }               
            }
            else if (workSpaceList[0].GetType().ToString().Contains("SettingsSupportViewModel"))
            {
                SettingsSupportView settingsSupportView = Utilities.SearchParentItem<SettingsSupportView>(this);
                if(null != settingsSupportView)
                {
                    if (isVisible)
                    {
                        settingsSupportView.ScannngAnimation.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        settingsSupportView.ScannngAnimation.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// FunctionName:setToolButtonlView
        /// Function:Set toolButtonlView to Static variable
        /// </summary>
        /// <param name="view">view</param>
        public void setToolButtonlView(ToolButtonlView view)
        {
            try
            {
                // If the assignment throws, the catch logs the exception message through LoggerPSC
                // instead of letting it escape the Loaded handler.
                Utilities.g_ToolButtonlView = view;
            }
            catch (System.Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to setTwoPageView.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>
        /// FunctionName:DelToolButtonlView
        /// Function:Delete ToolButtonlView to null Static variable
        /// </summary>
        public void DelToolButtonlView()
        {
            try
            {
                // This is the counterpart of setToolButtonlView, called from the Unloaded handler;
                // failures are logged the same way.
                Utilities.g_ToolButtonlView = null;
            }
            catch (System.Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to setTwoPageView.ErrorCode:{0}", e.Message));
            }
        }
    }
}
