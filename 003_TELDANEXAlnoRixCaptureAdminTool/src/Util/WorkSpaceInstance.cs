/*
 * Process-wide static slots for the workspace collection, a previous workspace and the main window
 * view model, shared by every reader. Each getter creates a default instance on first read if
 * nothing was set, so it never returns null. Each setter replaces the stored reference, so code
 * that read the slot earlier keeps holding the old object.
 */
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using System.Collections.ObjectModel;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
    public class WorkSpaceInstance
    {
        private static ObservableCollection<WorkspaceViewModel> viewModel;
        private static WorkspaceViewModel oldViewModel;
        private static MainWindowViewModel MainWindowViewModel;

        public static ObservableCollection<WorkspaceViewModel> getInstance()
        {
            if (viewModel == null)
            {
                viewModel = new ObservableCollection<WorkspaceViewModel>();
            }
            return viewModel;
        }

        public static void set(ObservableCollection<WorkspaceViewModel> _viewModel)
        {
            viewModel = _viewModel;
        }

        public static WorkspaceViewModel getOldInstance()
        {
            if (oldViewModel == null)
            {
                // A new default WorkspaceViewModel is stored and returned when none was set.
                oldViewModel = new WorkspaceViewModel();
            }
            return oldViewModel;
        }

        public static void setOldWorkSpace(WorkspaceViewModel _oldViewModel)
        {
            oldViewModel = _oldViewModel;
        }

        public static MainWindowViewModel getMainWindowInstance()
        {
            if (MainWindowViewModel == null)
            {
                MainWindowViewModel = new MainWindowViewModel();
            }
            return MainWindowViewModel;
        }

        public static void setMainWindowWorkSpace(MainWindowViewModel _MainWindowViewModel)
        {
            MainWindowViewModel = _MainWindowViewModel;
        }
    }
}
