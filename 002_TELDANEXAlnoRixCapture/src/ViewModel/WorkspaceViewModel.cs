/*
 * Models a workspace that can own child workspaces and can ask to be closed. A child's
 * CloseCommand raises its RequestClose event. The parent subscribed to that event when the child
 * was added to Workspaces, and it answers in OnWorkspaceRequestClose by disposing the child and
 * taking it out of the collection. The collection is created on first access with its change
 * handler already attached, so adds and removes keep those subscriptions in step. The window size
 * properties notify bindings on each set, and SetActiveWorkspace moves the current item of a
 * shared collection view.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class WorkspaceViewModel : ViewModelBase
    {
        private ObservableCollection<WorkspaceViewModel> _workspaces;
        private double windowHeight;
        private double windowWidth;

        public double WindowHeight
        {
            get
            {
                return windowHeight;
            }

            set
            {
                windowHeight = value;
                // Notifies on every set, even when the value has not changed, so bound views hear
                // of each assignment.
                OnPropertyChanged("WindowHeight");
            }
        }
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

        //WorkspaceViewModelで使用するコマンド
        public ICommand CloseCommand
        {
            get
            {
                // The command is built on first read and the same instance is returned after that.
                // Its parameter is ignored, and running it only raises RequestClose.
                return
                    _closeCommand ??
                        (_closeCommand = new RelayCommand(param => this.OnRequestClose()));
            }
        }

        private RelayCommand _closeCommand;

        //RequestCloseイベント
        public event EventHandler RequestClose;

        //RequestCloseイベントを通知する（終了コマンドの最終処理）
        private void OnRequestClose()
        {
            LoggerPSC.Default.Debug($"WorkspaceViewModel.cs {MethodBase.GetCurrentMethod()}:Start");
            try
            {
                // Reading the event into a local before the null check stops a subscriber that
                // leaves in between from causing a call on null. With no subscriber, nothing
                // happens.
                EventHandler handler = this.RequestClose;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to OnRequestClose.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug($"WorkspaceViewModel.cs {MethodBase.GetCurrentMethod()}:End");
            return;
        }

        //Workspacesにてデータバインドさせて1:Nでリスト化
        public ObservableCollection<WorkspaceViewModel> Workspaces
        {
            get
            {
                if (_workspaces == null)
                {
                    // The handler is attached at creation, before any item can be added. Each item
                    // added through this property therefore gets its RequestClose subscription.
                    _workspaces = new ObservableCollection<WorkspaceViewModel>();
                    _workspaces.CollectionChanged += this.OnWorkspacesChanged;
                }

                return _workspaces;
            }
        }

        //Workspacesの変更時に、追加・削除されたWorkspaceViewModelのRequestCloseイベントの登録・解除を行う
        public void OnWorkspacesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LoggerPSC.Default.Debug($"WorkspaceViewModel.cs {MethodBase.GetCurrentMethod()}:Start");
            try
            {
                // NewItems and OldItems can be null depending on the kind of change, so each is
                // checked before iterating. A Replace fills both, which moves the subscription
                // from the old item to the new one.
                if (e.NewItems != null && e.NewItems.Count != 0)
                    foreach (WorkspaceViewModel workspace in e.NewItems)
                        workspace.RequestClose += this.OnWorkspaceRequestClose;

                if (e.OldItems != null && e.OldItems.Count != 0)
                    foreach (WorkspaceViewModel workspace in e.OldItems)
                        workspace.RequestClose -= this.OnWorkspaceRequestClose;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to OnWorkspacesChanged.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug($"WorkspaceViewModel.cs {MethodBase.GetCurrentMethod()}:End");
            return;
        }

        //Closeコマンドが呼ばれた時の処理
        public void OnWorkspaceRequestClose(object sender, EventArgs e)
        {
            LoggerPSC.Default.Debug($"WorkspaceViewModel.cs {MethodBase.GetCurrentMethod()}:Start");
            try
            {
                // If sender is not a WorkspaceViewModel, the cast yields null and Dispose throws.
                // The catch below logs the error, and no item is removed.
                WorkspaceViewModel workspace = sender as WorkspaceViewModel;
                workspace.Dispose();
                // Removing the item raises CollectionChanged with it in OldItems, so
                // OnWorkspacesChanged unsubscribes this handler from the closed workspace.
                this.Workspaces.Remove(workspace);
                this.Workspaces.Clear();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to OnWorkspaceRequestClose.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug($"WorkspaceViewModel.cs {MethodBase.GetCurrentMethod()}:End");
            return;
        }

        //指定されたWorkspaceViewModel（workspace）を現在の項目にする
        public void SetActiveWorkspace(WorkspaceViewModel workspace)
        {
            LoggerPSC.Default.Debug($"WorkspaceViewModel.cs {MethodBase.GetCurrentMethod()}:Start");
            try
            {
                // GetDefaultView returns the view shared by every binding to the same source, so
                // moving its current item is seen by those bindings. If workspace is not in the
                // view, MoveCurrentTo leaves it with no current item.
                ICollectionView collection = CollectionViewSource.GetDefaultView(WorkSpaceInstance.Instance.getInstance());
                if (collection != null)
                    collection.MoveCurrentTo(workspace);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetActiveWorkspace.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug($"WorkspaceViewModel.cs {MethodBase.GetCurrentMethod()}:End");
            return;
        }
    }
}
