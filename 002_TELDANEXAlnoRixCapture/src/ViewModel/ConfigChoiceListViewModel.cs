/*
 * Edits a Field's choice list settings inside a ConfigMetaDataSettingView. The constructor copies
 * the list text, the import-from-database flag and the database settings from Field.ChoiceList
 * into bound state. OkCommand validates that state, writes it back and closes the panel, while
 * CancelCommand closes it without writing. SetupCommand opens an ODBCDatabaseSetupView for the
 * same Field in the parent's ODBC panel and hides the choice list panel. The parent view is looked
 * up from this view each time a command runs and is held only weakly.
 */
using System;
using System.Windows;
using System.Windows.Input;

using Microsoft.Win32;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Data.Odbc;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class ConfigChoiceListViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Weak references keep this view model from holding the choice list view or its parent
        /// alive; the getters return null once the target is unset or collected.
        /// </summary>
        private WeakReference _viewHolder;
        private WeakReference _viewHolder2;
        public bool _isCheckFromDatabase = false;

        /// <summary>
        /// Starts as an empty Field so the constructor can read ChoiceList even when null is passed
        /// in.
        /// </summary>
        private Field m_Field = new Field();
        public Database m_ChoiceListDataBase = new Database();
        private string _inputText = string.Empty;


        /// <summary>
        /// Shared by all three command getters: each access builds a new RelayCommand and leaves
        /// only the most recently requested one here.
        /// </summary>
        private RelayCommand _Command;
        
        public ConfigChoiceListViewModel(Field InputField)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigChoiceListViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            if (InputField != null)
            {
                m_Field = InputField;
            }

            InputText = m_Field.ChoiceList.m_strChoiceList;
            IsCheckFromDatabase = m_Field.ChoiceList.m_bImportFromDatabase;
            // OkCommand checks this object's table and choice field, and assigns it back to the
            // Field on OK.
            m_ChoiceListDataBase = m_Field.ChoiceList.m_ChoiceListDataBase;
            LoggerPSC.Default.Debug(string.Format("ConfigChoiceListViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        public ConfigChoiceList view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                    return null;

                return _viewHolder.Target as ConfigChoiceList;
            }
            set
            {
                if (value == null)
                    _viewHolder = null;
                else
                    _viewHolder = new WeakReference(value);
            }
        }

        public ConfigMetaDataSettingView confView
        {
            get
            {
                if (_viewHolder2 == null || !_viewHolder2.IsAlive)
                    return null;

                return _viewHolder2.Target as ConfigMetaDataSettingView;
            }
            set
            {
                if (value == null)
                    _viewHolder2 = null;
                else
                    _viewHolder2 = new WeakReference(value);
            }
        }

        public string InputText
        {
            get
            {
                return _inputText;
            }
            set
            {
                _inputText = value;
                OnPropertyChanged("InputText");
            }
        }

        public bool IsCheckFromDatabase
        {
            get
            {
                return _isCheckFromDatabase;
            }
            set
            {
                _isCheckFromDatabase = value;
                OnPropertyChanged("IsCheckFromDatabase");
            }
        }

        public ICommand SetupCommand  //設定
        {
            get
            {
                this._Command = new RelayCommand(param =>
                {
                    #region Event
                    // Looked up again on every execution from the current view; if no parent is
                    // found the command does nothing.
                    confView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(view);
                    if (confView != null)
                    {
                        if (confView.VM != null)
                        {
                            ODBCDatabaseSetupView ODBCSetupDlg = new ODBCDatabaseSetupView(m_Field, true, view);
                            // The setup dialog is added as a child of the parent's ODBC panel, and
                            // the choice list panel is only hidden rather than cleared, so it can
                            // be shown again when that dialog closes.
                            confView.OBDCDatabaseSetting.Children.Add(ODBCSetupDlg);
                            confView.VM.ShowODBCDlg = Visibility.Visible;
                            // Focus is queued on the main window's dispatcher at Input priority,
                            // so it runs after this handler returns rather than while the dialog
                            // is still being set up.
                            confView.ChoiceListSetting.Visibility = Visibility.Hidden;

                            // =========== Focus変更 =============
                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(delegate()
                            {
                                (ODBCSetupDlg as ODBCDatabaseSetupView).ODBCSourceCbx.Focus();
                            }));
                            // ===================================

                        }
                    }
                    #endregion
                });
                return _Command;
            }
        }

        public ICommand OkCommand  //OK
        {
            get
            {
                this._Command = new RelayCommand(param =>
                {
                    #region Event
                    confView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(view);
                    
                    // CabinetType に ODBC 情報が設定されていなかった場合
                    if ((IsCheckFromDatabase) && (this.m_ChoiceListDataBase.m_strTable == string.Empty) && (this.m_ChoiceListDataBase.m_strChoiceField == string.Empty))
                    {
                        // Database import with neither a table nor a choice field set is rejected;
                        // if either one is set, this check passes.
                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgODBCNotSet, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        return;
                    }
                    // テキストボックスにテキストが入っていなかった
                    if (InputText == string.Empty && !IsCheckFromDatabase)
                    {
                        // Reached only in manual mode: an empty list text is rejected and focus
                        // moves back to the text box.
                        string errorStr = String.Format(Properties.Strings.MsgChoiceListInfoNotSet, String.Empty);
                        Utilities.Instance.PSCMessageBox(errorStr, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        if (view != null)
                        {
                            view.ChoiceListStringTbx.Focus();
                        }
                        return;
                    }

                    // OKボタンを押したとき
                    m_Field.ChoiceList.m_strChoiceList = InputText;
                    // Together with the neighbouring assignments, this commits the edited values
                    // to the Field, and only after both checks above have passed.
                    m_Field.ChoiceList.m_bImportFromDatabase = IsCheckFromDatabase;
                    m_Field.ChoiceList.m_ChoiceListDataBase = m_ChoiceListDataBase;

                    if(confView != null)
                    {
                        if (confView.VM != null)
                        {
                            // Closing tears down the sub-dialog: both overlays collapse, the
                            // hosted choice list view is removed, and SubViewNum returns to 0.
                            confView.VM.ShowChoiceListSettingDlg = Visibility.Collapsed;
                            confView.VM.GrayBackgroudShow = Visibility.Collapsed;
                            confView.ChoiceListSetting.Children.Clear();
                            confView.VM.SubViewNum = 0;

                            // Save's enabled state is recomputed by IsDocumentTypeModify from the
                            // read-only and in-use document profiles together with its current
                            // state.
                            confView.ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(confView.VM.m_ReadOnlydocumentProfile, confView.VM.m_UsingdocumentProfileInfo, confView.ToolButtonView.SaveButton.IsEnabled);
                        }
                    }
                    #endregion
                });
                return _Command;
            }
        }

        public ICommand CancelCommand  //キャンセル
        {
            get
            {
                this._Command = new RelayCommand(param =>
                {
                    //Cancelボタンを押したとき
                    #region Event

                    confView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(view);
                    if (confView != null)
                    {
                        // Same teardown as OK, but nothing is written to the Field, so edits made
                        // in this dialog are dropped.
                        confView.VM.ShowChoiceListSettingDlg = Visibility.Collapsed;
                        confView.VM.GrayBackgroudShow = Visibility.Collapsed;
                        confView.ChoiceListSetting.Children.Clear();
                        confView.VM.SubViewNum = 0;
                    }
                    #endregion
                });
                return _Command;
            }
        }
    }
}
