/*
 * Drives an ODBC dialog that fills a Field's database settings. BtnRefreshCmd lists data source
 * names from the registry, selecting one sets m_DataSourceDSNName, BtnConnectCmd lists that
 * source's tables using the user name and the view's password, and RefreshTableCombobox lists a
 * table's columns, in that order. BtnOkCmd requires a source, a table and a column, writes them
 * into Field.ChoiceList.m_ChoiceListDataBase or Field.DatabaseLookup depending on the view's
 * m_bIsFormChoiceList, and closes the dialog in the parent ConfigMetaDataSettingView. BtnCancelCmd
 * closes it without writing. Choosing a new data source or refreshing resets everything through
 * ClearOdbcSet.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using TELDANEX.AlnoRix.Capture.View.UIParts;

using Microsoft.Win32;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Util;
using System.Collections.ObjectModel;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    internal class ODBCDatabaseSetupViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Weak references to this dialog's view and its parent settings view; the getters return
        /// null once the target is unset or collected.
        /// </summary>
        private WeakReference _viewHolder;
        private WeakReference _viewHolder2;

        //ODBC取得用
        private string m_DataSourceDSNName = string.Empty;
        private List<string> TableSourceList = new List<string>();
        private List<string> ColumnsSourceList = new List<string>();

        /// <summary>
        /// Replaced by the constructor's argument unless that argument is null; BtnOkCmd writes the
        /// chosen settings into this object.
        /// </summary>
        public Field m_field = new Field();
        /// <summary>
        /// These three lists are the combo box item sources; the selected-index setters read names
        /// from them, so an index must be -1 or valid for its list.
        /// </summary>
        public ObservableCollection<string> m_dataSourceComboBoxItemList = new ObservableCollection<string>();
        public ObservableCollection<string> m_tableSourceComboBoxItemList = new ObservableCollection<string>();
        public ObservableCollection<string> m_columnsSourceComboBoxItemList = new ObservableCollection<string>();
        /// <summary>
        /// -1 means nothing is selected; the table and column indexes also empty their cached names
        /// when set to -1.
        /// </summary>
        private int m_dataSourceComboBoxSelectedIndex = -1;
        private string m_strTableName = string.Empty;
        private int m_tableSourceComboBoxSelectedIndex = -1;
        private string m_strColumnsName = string.Empty;
        private int m_columnsSourceComboBoxSelectedIndex = -1;
        private string _userName = string.Empty;
        /// <summary>
        /// Shared by the four command getters; each access creates a new RelayCommand stored here,
        /// so this field holds only the last one requested.
        /// </summary>
        private RelayCommand _Command;

        public ODBCDatabaseSetupView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                    return null;

                return _viewHolder.Target as ODBCDatabaseSetupView;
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

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ODBCDatabaseSetupViewModel(Field InputField)
        {
            // A null argument keeps the empty Field created by the field initializer.
            if (InputField != null)
            {
                m_field = InputField;
            }

        }

        /// <summary>
        /// The attribute lets the catch below also receive corrupted process state exceptions such
        /// as access violations, which the runtime otherwise keeps from managed catch blocks.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public void RefreshTableCombobox(int iIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            // There is nothing to query until a data source has been chosen, so the column list is
            // left as it is.
            if (m_DataSourceDSNName == String.Empty)
            {
                LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                return;
            }

            try
            {
                // -1 means no table is selected; the method returns without touching the column
                // list.
                if (iIndex == -1)
                {
                    LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                    return;
                }

                // An index beyond the end of the table list throws here; the catch logs it and the
                // columns stay unchanged.
                string strTableName = m_tableSourceComboBoxItemList[iIndex];
                if (strTableName != String.Empty)
                {
                    //テーブルに含まれているフィールド情報を取得
                    List<string> ColumnsList = OdbcFunc.Instance.GetColumns(m_DataSourceDSNName, UserName, view.PSWTbx.Password, strTableName, true);
                    // A null result keeps the previous columns; a non-null one replaces them
                    // entirely, so a returned list [ID, NAME] leaves exactly those two items.
                    if (ColumnsList != null)
                    {

                        m_columnsSourceComboBoxItemList.Clear();
                        foreach (string strTable in ColumnsList)
                        {
                            m_columnsSourceComboBoxItemList.Add(strTable);
                        }
                        // The collection already raises its own change events; this also signals
                        // the property that exposes it.
                        this.OnPropertyChanged("ColumnsSourceComboBoxItemStringList");

                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("RefreshTableCombobox.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// プロパティ名：DataSourceComboBoxItemStringList
        /// </summary>
        public ObservableCollection<string> DataSourceComboBoxItemStringList
        {
            get
            {
                return this.m_dataSourceComboBoxItemList;
            }
        }

        /// <summary>
        /// プロパティ名：TableSourceComboBoxItemStringList
        /// </summary>
        public ObservableCollection<string> TableSourceComboBoxItemStringList
        {
            get
            {
                return this.m_tableSourceComboBoxItemList;
            }
        }

        /// <summary>
        /// プロパティ名：ColumnsSourceComboBoxItemStringList
        /// </summary>
        public ObservableCollection<string> ColumnsSourceComboBoxItemStringList
        {
            get
            {
                return this.m_columnsSourceComboBoxItemList;
            }
        }

        /// <summary>
        /// プロパティ名：DataSourceComboBoxSelectedIndex
        /// </summary>
        public int DataSourceComboBoxSelectedIndex
        {
            get
            {
                return this.m_dataSourceComboBoxSelectedIndex;
            }

            set
            {
                // The previous index is kept so that clearing happens only on an actual change.
                int iPreIndex = this.m_dataSourceComboBoxSelectedIndex;
                this.m_dataSourceComboBoxSelectedIndex = value;
                if (view != null)
                {
                    // With the view present, every assignment re-enables Connect.
                    view.ConnectButton.IsEnabled = true;
                    // Example: a change from index 0 to 2 clears the credentials, tables and
                    // columns; the same change made while view.m_bIsSetFromLoad is true keeps
                    // them, and the flag is then reset, so it covers only this one assignment.
                    if ((iPreIndex != value) && view.m_bIsSetFromLoad == false)
                    {
                        // Must run before the DSN name is read below, because ClearOdbcSet empties
                        // m_DataSourceDSNName.
                        this.ClearOdbcSet();
                    }
                    view.m_bIsSetFromLoad = false;
                }
                // For -1 the DSN name is not updated: it keeps its old value, or stays empty if it
                // was just cleared.
                if (m_dataSourceComboBoxSelectedIndex != -1)
                {
                    try
                    {
                        // An index past the end of the list throws; the catch logs it and
                        // m_DataSourceDSNName keeps its current value.
                        m_DataSourceDSNName = DataSourceComboBoxItemStringList[m_dataSourceComboBoxSelectedIndex];
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("DataSourceComboBoxSelectedIndex.ErrorCode:{0}", ex.Message));
                    }
                }
                this.OnPropertyChanged("DataSourceComboBoxSelectedIndex");
            }
        }

        /// <summary>
        /// プロパティ名：TableSourceComboBoxSelectedIndex
        /// </summary>
        public int TableSourceComboBoxSelectedIndex
        {
            get
            {
                return this.m_tableSourceComboBoxSelectedIndex;
            }

            set
            {
                // Only records the table name; loading that table's columns is done by
                // RefreshTableCombobox.
                this.m_tableSourceComboBoxSelectedIndex = value;
                try
                {
                    // Index -1 empties the table name, and BtnOkCmd then refuses to save.
                    if (m_tableSourceComboBoxSelectedIndex != -1)
                    {
                        m_strTableName = this.TableSourceComboBoxItemStringList[m_tableSourceComboBoxSelectedIndex];
                    }
                    else
                    {
                        m_strTableName = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("TableSourceComboBoxSelectedIndex.ErrorCode:{0}", ex.Message));
                }
                this.OnPropertyChanged("TableSourceComboBoxSelectedIndex");
            }
        }


        /// <summary>
        /// プロパティ名：ColumnsSourceComboBoxSelectedIndex
        /// </summary>
        public int ColumnsSourceComboBoxSelectedIndex
        {
            get
            {
                return this.m_columnsSourceComboBoxSelectedIndex;
            }

            set
            {
                // Same pattern as the table index: -1 empties m_strColumnsName, and any other
                // index reads the name from the column list.
                this.m_columnsSourceComboBoxSelectedIndex = value;
                try
                {
                    if (m_columnsSourceComboBoxSelectedIndex != -1)
                    {
                        m_strColumnsName = this.ColumnsSourceComboBoxItemStringList[m_columnsSourceComboBoxSelectedIndex];
                    }
                    else
                    {
                        m_strColumnsName = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("TableSourceComboBoxSelectedIndex.ErrorCode:{0}", ex.Message));
                }
                this.OnPropertyChanged("ColumnsSourceComboBoxSelectedIndex");
            }
        }

        /// <summary>
        /// プロパティ名：UserName
        /// </summary>
        public string UserName
        {
            get
            {
                return this._userName;
            }

            set
            {
                _userName = value;
                this.OnPropertyChanged("UserName");
            }
        }


        #region Command

        /// <summary>
        /// コマンド名：BtnRefresh
        /// </summary>
        public ICommand btnRefresh
        {
            get
            {
                // The execute action of each command forwards to the matching Btn...Cmd method
                // below.
                this._Command = new RelayCommand(param =>
                {
                    //再取得のボタンを押したとき
                    #region Event
                    BtnRefreshCmd();
                    #endregion
                });
                return _Command;
            }
        }

        /// <summary>
        /// コマンド名：BtnConnect
        /// </summary>
        public ICommand btnConnect
        {
            get
            {
                this._Command = new RelayCommand(param =>
                {
                    //接続のボタンを押したとき
                    #region Event
                    BtnConnectCmd();
                    #endregion
                });
                return _Command;
            }
        }


        /// <summary>
        /// Okボタン
        /// </summary>
        public ICommand btnToOk
        {
            get
            {
                this._Command = new RelayCommand(param =>
                {
                    //OKボタンを押したとき
                    #region Event
                    BtnOkCmd();
                    #endregion
                });
                return _Command;
            }
        }

        /// <summary>
        /// btnToCancel
        /// </summary>
        public ICommand btnToCancel
        {
            get
            {
                this._Command = new RelayCommand(param =>
                {
                    //Cancelボタンを押したとき
                    #region Event
                    BtnCancelCmd();
                    #endregion
                });
                return _Command;
            }
        }

        #endregion

        #region function
        /// <summary>
        /// ボタンRefreshのClick時のメソッド
        /// </summary>
        public void BtnRefreshCmd()
        {
            // Refills the data source list from the registry and then resets every later choice,
            // so a successful refresh starts the setup over.
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                RegistryKey MyReg = Registry.LocalMachine;
                RegistryKey MyRegKey;
                // The value names under this HKEY_LOCAL_MACHINE key are the names of the system
                // ODBC data sources.
                const string sPath = "SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources";
                MyRegKey = MyReg.OpenSubKey(sPath);
                // If the key is missing, OpenSubKey returns null, this call throws, and the catch
                // logs it with the list unchanged.
                string[] valueNames = MyRegKey.GetValueNames();
                MyRegKey.Close();
                MyReg.Close();

                if (valueNames != null)
                {
                    // The list is replaced wholesale, so a data source removed from the registry
                    // disappears from it.
                    m_dataSourceComboBoxItemList.Clear();
                    foreach (string strTable in valueNames)
                    {
                        m_dataSourceComboBoxItemList.Add(strTable);
                    }

                    // Clears the DSN name, credentials, tables and columns, because an earlier
                    // selection index may now point at a different name.
                    ClearOdbcSet();
                    this.OnPropertyChanged("DataSourceComboBoxItemStringList");
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("BtnRefreshCmd.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// ボタンConnectのClick時のメソッド
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private void BtnConnectCmd()
        {
            // Queries the chosen data source's tables with UserName and the password from the
            // view's password box, selects the first table, and unlocks the table and column
            // pickers.
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            // Local list; the tables it returns are copied into m_tableSourceComboBoxItemList.
            List<string> TableSourceList;

            try
            {
                // The previous column name is dropped before connecting.
                m_strColumnsName = string.Empty;
                //テーブルに含まれているテーブル情報を取得
                TableSourceList = OdbcFunc.Instance.GetTables(m_DataSourceDSNName, UserName, view.PSWTbx.Password, true);
                // A null result leaves the previous table list in place.
                if (TableSourceList != null)
                {

                    m_tableSourceComboBoxItemList.Clear();
                    foreach (string strTable in TableSourceList)
                    {
                        m_tableSourceComboBoxItemList.Add(strTable);
                    }
                    this.OnPropertyChanged("TableSourceComboBoxItemStringList");
                }
                if (m_tableSourceComboBoxItemList.Count > 0)
                {
                    // Selecting table 0 only sets m_strTableName; the column list is filled
                    // separately by RefreshTableCombobox.
                    TableSourceComboBoxSelectedIndex = 0;
                }
                else
                {
                    // With no tables, the columns are emptied and deselected as well.
                    m_columnsSourceComboBoxItemList.Clear();
                    ColumnsSourceComboBoxSelectedIndex = -1;
                }

                if (view != null)
                {
                    // After a connection, Connect stays disabled until the data source is assigned
                    // again or the setup is cleared, since both of those re-enable it.
                    view.ConnectButton.IsEnabled = false;
                    view.TableComboBox.IsEnabled = true;
                    view.ClumnsComboBox.IsEnabled = true;
                    // OK becomes usable only when at least one table was found; BtnOkCmd still
                    // checks the full selection.
                    if (m_tableSourceComboBoxItemList.Count > 0)
                    {
                        view.OK.IsEnabled = true;
                    }
                }

                this.OnPropertyChanged("TableSourceComboBoxItemStringList");
            }
            catch (Exception ex)
            {
                // A failed query shows the exception message to the user and logs it; the controls
                // keep their previous state.
                string errStr = string.Format(Properties.Strings.MsgFailedConnectODBC, ex.Message);
                Utilities.Instance.PSCMessageBox(errStr, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("BtnConnectCmd.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// ボタンOKのClick時のメソッド
        /// </summary>
        private void BtnOkCmd()
        {
            // Saves only when all three lists are non-empty and a column, a table and a data
            // source name are all chosen; otherwise an error message is shown and nothing changes.
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            if ((ColumnsSourceComboBoxItemStringList.Count > 0) &&
                    (TableSourceComboBoxItemStringList.Count > 0) &&
                    (DataSourceComboBoxItemStringList.Count > 0) &&
                    (m_strColumnsName != String.Empty) &&
                    (m_strTableName != String.Empty) &&
                    (m_DataSourceDSNName != String.Empty))
            {
                if (view != null)
                {
                    // Choice list mode stores only the selected column; lookup mode below stores
                    // every column.
                    if (view.m_bIsFormChoiceList)
                    {
                        // Example: columns A, B and C with B selected give m_strChoiceFieldList =
                        // [B] and m_strChoiceField = B.
                        this.m_field.ChoiceList.m_ChoiceListDataBase.m_strChoiceFieldList.Clear();
                        this.m_field.ChoiceList.m_ChoiceListDataBase.m_strChoiceFieldList.Add(m_strColumnsName);
                        this.m_field.ChoiceList.m_ChoiceListDataBase.m_strChoiceField = m_strColumnsName;
                        this.m_field.ChoiceList.m_ChoiceListDataBase.m_strTable = m_strTableName;
                        this.m_field.ChoiceList.m_ChoiceListDataBase.m_strDataSource = m_DataSourceDSNName;
                        this.m_field.ChoiceList.m_ChoiceListDataBase.m_strUserName = this.UserName;
                        // The password is read from the view's password box at this moment and
                        // stored with the other connection settings.
                        this.m_field.ChoiceList.m_ChoiceListDataBase.m_strPassword = view.PSWTbx.Password;
                        if(view.m_ChoiceListView != null)
                        {
                            // Focus goes back to the choice list dialog's Setup button after this
                            // handler returns, queued on the main window's dispatcher.
                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(delegate()
                            {
                                (view.m_ChoiceListView).Setup.Focus();
                            }));
                        }

                    }
                    else
                    {
                        // Lookup mode: for columns A, B and C with B selected, m_strChoiceField =
                        // B and m_strChoiceFieldList = [A, B, C].
                        this.m_field.DatabaseLookup.m_strChoiceField = m_strColumnsName;


                        //全てのフィールドを反映
                        this.m_field.DatabaseLookup.m_strChoiceFieldList.Clear();
                        // The list is cleared just before this loop, so saving again does not
                        // append duplicates.
                        for (int i = 0; i < ColumnsSourceComboBoxItemStringList.Count; i++)
                        {
                            this.m_field.DatabaseLookup.m_strChoiceFieldList.Add(ColumnsSourceComboBoxItemStringList[i]);
                        }

                        this.m_field.DatabaseLookup.m_strTable = m_strTableName;
                        this.m_field.DatabaseLookup.m_strDataSource = m_DataSourceDSNName;
                        this.m_field.DatabaseLookup.m_strUserName = UserName;
                        this.m_field.DatabaseLookup.m_strPassword = view.PSWTbx.Password;


                    }
                }
                #region Event
                //読み込み親データセットにセットする
                confView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(view);
                // The parent settings view hosts this dialog; if it cannot be found, the settings
                // written above stay but no panel is closed.
                if (confView != null)
                {
                    // In choice list mode the hidden choice list panel is shown again and
                    // SubViewNum goes back to 1; otherwise the gray overlay is removed and
                    // SubViewNum returns to 0.
                    if (view.m_bIsFormChoiceList)
                    {
                        confView.ChoiceListSetting.Visibility = Visibility.Visible;
                        confView.VM.SubViewNum = 1;
                    }
                    else
                    {
                        confView.VM.GrayBackgroudShow = Visibility.Collapsed;
                        confView.VM.SubViewNum = 0;
                    }
                    // In both modes the ODBC panel is hidden and this dialog's view is removed
                    // from it.
                    confView.VM.ShowODBCDlg = Visibility.Collapsed;
                    confView.OBDCDatabaseSetting.Children.Clear();

                }
                #endregion
            }
            else
            {
                // A missing data source gives the ODBC-not-set message; any other missing part
                // gives the table/field message.
                if (m_DataSourceDSNName == String.Empty)
                {
                    string errStr = Properties.Strings.MsgODBCNotSet;
                    Utilities.Instance.PSCMessageBox(errStr, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                }
                else
                {
                    string errStr = Properties.Strings.MsgTableFieldNotSet;
                    Utilities.Instance.PSCMessageBox(errStr, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                }
            }
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));

        }

        /// <summary>
        /// Cancelのボタンを押したとき
        /// </summary>
        private void BtnCancelCmd()
        {
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            #region Event

            // Closes the dialog the same way OK does, but writes nothing to the Field.
            confView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(view);
            if (confView != null)
            {
                if (view.m_bIsFormChoiceList)
                {
                    confView.ChoiceListSetting.Visibility = Visibility.Visible;
                    confView.VM.SubViewNum = 1;

                    // Only choice list mode returns focus to the choice list dialog's Setup
                    // button.
                    if (view.m_ChoiceListView != null)
                    {
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(delegate()
                        {
                            (view.m_ChoiceListView).Setup.Focus();
                        }));
                    }
                }
                else
                {
                    confView.VM.GrayBackgroudShow = Visibility.Collapsed;
                    confView.VM.SubViewNum = 0;
                }
                confView.VM.ShowODBCDlg = Visibility.Collapsed;
                confView.OBDCDatabaseSetting.Children.Clear();

            }
            #endregion
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// ODBC設定状態クリアメソッド
        /// </summary>
        private void ClearOdbcSet()
        {
            // Resets the dialog to its state before connecting: no data source name, no
            // credentials, no tables or columns, Connect enabled, and OK and both pickers
            // disabled.
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            // An empty DSN name makes RefreshTableCombobox and BtnOkCmd refuse to proceed until a
            // source is picked again.
            m_DataSourceDSNName = string.Empty;
            UserName = string.Empty;
            view.PSWTbx.Password = string.Empty;
            // The indexes go to -1 through their setters, so m_strTableName and m_strColumnsName
            // are emptied too.
            ColumnsSourceComboBoxSelectedIndex = -1;
            TableSourceComboBoxSelectedIndex = -1;
            TableSourceComboBoxItemStringList.Clear();
            ColumnsSourceComboBoxItemStringList.Clear();
            if (view != null)
            {
                view.ConnectButton.IsEnabled = true;
                view.OK.IsEnabled = false;
                view.TableComboBox.IsEnabled = false;
                view.ClumnsComboBox.IsEnabled = false;
            }
            LoggerPSC.Default.Debug(string.Format("ODBCDatabaseSetupViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        #endregion
    }
}
