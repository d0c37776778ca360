/*
 * Base for window view models: it carries a bindable window size, a close request event fired by
 * CloseCommand, and a child collection whose members' close requests it handles. Adding a child to
 * Workspaces subscribes this instance to the child's RequestClose. When the child fires it, the
 * child is disposed and removed, and then the whole collection is cleared. SetActiveWorkspace
 * works on a separate collection obtained from WorkSpaceInstance, not on Workspaces.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    /// <summary>
    /// Base ViewModel Class
    /// </summary>
    public class WorkspaceViewModel : ViewModelBase
    {
        #region Constractor

        /// <summary>
        /// Constractor
        /// </summary>
        public WorkspaceViewModel()
        {
        }

        #endregion

        #region Window Properties

        private double windowHeight;
        private double windowWidth;

        /// <summary>
        /// Height
        /// </summary>
        public double WindowHeight
        {
            get
            {
                return windowHeight;
            }
            set
            {
                windowHeight = value;
                OnPropertyChanged("WindowHeight");
            }
        }

        /// <summary>
        /// Width
        /// </summary>
        public double WindowWidth
        {
            get
            {
                return windowWidth;
            }
            set
            {
                windowWidth = value;
                OnPropertyChanged("WindowWidth");
            }
        }
        #endregion

        #region RequestClose [event]

        RelayCommand _closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                // Created once on first read and reused, so every binding gets the same command
                // instance.
                if (_closeCommand == null)
                    _closeCommand = new RelayCommand(
                        param => this.OnRequestClose()
                    );
                return _closeCommand;
            }
        }

        /// <summary>
        /// ウィンドウを閉じるイベント
        /// </summary>
        public event EventHandler RequestClose;

        /// <summary>
        /// ウィンドウを閉じる処理
        /// </summary>
        private void OnRequestClose()
        {
            // Copying the delegate first means a subscriber that unsubscribes between the null
            // check and the call cannot cause a null invoke.
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);

        }

        #endregion

        #region Workspaces

        ObservableCollection<WorkspaceViewModel> _workspaces;

        /// <summary>
        /// Returns the collection of available workspaces to display.
        /// A 'Workspace' is a ViewModel that can request to be closed.
        /// </summary>
        public ObservableCollection<WorkspaceViewModel> Workspaces
        {
            get
            {
                if (_workspaces == null)
                {
                    _workspaces = new ObservableCollection<WorkspaceViewModel>();
                    // Subscribed once when the collection is first created, so every later add or
                    // remove passes through OnWorkspacesChanged.
                    _workspaces.CollectionChanged += this.OnWorkspacesChanged;
                }
                return _workspaces;
            }
        }

        public void OnWorkspacesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count != 0)
                foreach (WorkspaceViewModel workspace in e.NewItems)
                    workspace.RequestClose += this.OnWorkspaceRequestClose;

            if (e.OldItems != null && e.OldItems.Count != 0)
                foreach (WorkspaceViewModel workspace in e.OldItems)
                    workspace.RequestClose -= this.OnWorkspaceRequestClose;
        }

        public void OnWorkspaceRequestClose(object sender, EventArgs e)
        {
            // The sender must be a WorkspaceViewModel; any other sender makes the cast yield null,
            // and Dispose then throws.
            WorkspaceViewModel workspace = sender as WorkspaceViewModel;
            // クリア処理を行った後、過去のインスタンス情報をクリア
            workspace.Dispose();
            Workspaces.Remove(workspace);
            // Clear raises a Reset notification whose OldItems is null, so OnWorkspacesChanged
            // does not unhook RequestClose from any other items still in the collection.
            Workspaces.Clear();
        }

        /// <summary>
        /// 指定したワークスペースをアクティブにする
        /// </summary>
        /// <param name="workspace"></param>
        public void SetActiveWorkspace(WorkspaceViewModel workspace)
        {
            // A null view skips the move, and MoveCurrentTo returns false when the workspace is
            // not in that collection.
            System.ComponentModel.ICollectionView collectionView = CollectionViewSource.GetDefaultView(WorkSpaceInstance.getInstance());
            if (collectionView != null)
                collectionView.MoveCurrentTo(workspace);
        }

        #endregion
    }
}
