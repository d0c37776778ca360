/*
 * Provides a database connection settings panel that serves either a field's choice list or its
 * database lookup, as chosen by a constructor flag. The constructor creates an
 * ODBCDatabaseSetupViewModel for the field, makes it the DataContext, links it back to this
 * control, and sets the mode's labels and the flow direction. On Loaded, Window_Loaded copies the
 * saved data source, table, columns, user name and password from the matching part of the Field
 * into the view model's lists and selection indexes. When nothing is saved, it falls back to the
 * view model's refresh command, and then passes a sub-view number to any enclosing
 * ConfigMetaDataSettingView. TableChange forwards table selections to the view model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Model;
using System.Windows.Threading;
using System.Data.Odbc;
using TELDANEX.AlnoRix.Capture.Util;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// ODBCDatabase setup UI
    /// </summary>
    public partial class ODBCDatabaseSetupView : UserControl
    {
        #region public variable

        /// <summary>
        /// VM
        /// </summary>
        private TELDANEX.AlnoRix.Capture.ViewModel.ODBCDatabaseSetupViewModel vm;
        /// <summary>
        /// Whether is from ChoiceList
        /// </summary>
        public bool m_bIsFormChoiceList;
        /// <summary>
        /// View of ConfigChoiceList
        /// </summary>
        public ConfigChoiceList m_ChoiceListView;

        /// <summary>
        /// Whether Value is set from program when Load the UI
        /// </summary>
        public bool m_bIsSetFromLoad;
        #endregion

        #region private function

        /// <summary>
        /// Constructed function
        /// </summary>
        /// <param name="InputField">Field</param>
        /// <param name="bIsFormChoiceList">True,From ChoiceList;False,From Lookup</param>
        /// <param name="choiceListView">Parent view of ChoiceList</param>
        public ODBCDatabaseSetupView(Field InputField, bool bIsFormChoiceList, ConfigChoiceList choiceListView = null)
        {
            // The view model is created only after InitializeComponent, so any events raised while
            // the XAML loads see vm as null.
            InitializeComponent();

            this.vm = new ODBCDatabaseSetupViewModel(InputField);
            this.DataContext = this.vm;
            // Gives the view model a reference back to this control, while this control works on
            // the view model's lists directly in Window_Loaded.
            this.vm.view = this;
            this.m_bIsFormChoiceList = bIsFormChoiceList;

            // m_ChoiceListView stays null unless a parent view is passed, since the argument
            // defaults to null.
            if (choiceListView != null)
            {
                this.m_ChoiceListView = choiceListView;
            }

            // Both modes share one layout and differ here only in these two labels; Window_Loaded
            // reads different Field members for each mode.
            if (this.m_bIsFormChoiceList == true)
            {
                this.ImformationTitle.Text = TELDANEX.AlnoRix.Capture.Properties.Strings.LabelChoiceListInfo;
                this.textBlockFieldList.Text = TELDANEX.AlnoRix.Capture.Properties.Strings.LabelChoiceListField;
            }
            else
            {
                this.ImformationTitle.Text = TELDANEX.AlnoRix.Capture.Properties.Strings.LabelLookupInfo;
                this.textBlockFieldList.Text = TELDANEX.AlnoRix.Capture.Properties.Strings.LabelLookupField;
            }

            // The global language style sets the layout direction, and the Arabic style mirrors
            // the whole control right to left.
            if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle == true)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            else
            {
                this.FlowDirection = FlowDirection.LeftToRight;
            }
        }

        /// <summary>
        /// If Table changed,the field need to refresh.
        /// </summary>
        /// <param name="sender">lSender</param>
        /// <param name="e">Event</param>
        private void TableChange(object sender, SelectionChangedEventArgs e)
        {
            // Guards against SelectionChanged firing before the constructor has assigned vm.
            if (this.vm != null)
            {
                // Passes the table combo box's index, which is -1 when nothing is selected.
                this.vm.RefreshTableCombobox(this.TableComboBox.SelectedIndex);
            }
        }

        /// <summary>
        /// Window load,refresh UI information
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        /// <例外>None</例外>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Stays true while saved values are pushed into the view model and controls below, and
            // is cleared at the end of this method, so code reading it can tell these assignments
            // apart from user edits.
            m_bIsSetFromLoad = true;

            // Set when the current mode has no saved settings; it triggers the refresh path after
            // the mode-specific loading.
            bool bIsNotInformationInDataBase = false;

            if (this.m_bIsFormChoiceList == true)
            {
                // The table list is editable only when a table was saved, and the column list only
                // when a data source was saved.
                if (this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strTable.Equals(String.Empty) == false)
                {
                    this.TableComboBox.IsEnabled = true;
                }
                else
                {
                    this.TableComboBox.IsEnabled = false;
                }

                if (this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strDataSource.Equals(String.Empty) == false)
                {
                    this.ClumnsComboBox.IsEnabled = true;
                }
                else
                {
                    this.ClumnsComboBox.IsEnabled = false;
                }

                // Each saved value is appended as one entry. The password is written straight to
                // the PasswordBox, because its Password property is not bindable.
                this.vm.m_tableSourceComboBoxItemList.Add(this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strTable);
                this.vm.UserName = this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strUserName;
                this.PSWTbx.Password = this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strPassword;
                this.vm.m_columnsSourceComboBoxItemList.Add(this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strChoiceField);

                // Counts as having no information only when the data source, table and choice
                // field are all empty strings; any single saved value keeps the saved path.
                if (this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strDataSource == string.Empty
                    && this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strTable == string.Empty
                    && this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strChoiceField == string.Empty)
                {
                    bIsNotInformationInDataBase = true;
                }

                // The lists have just received an entry, so these checks pass and index 0 selects
                // the first table and column.
                if (this.vm.m_tableSourceComboBoxItemList.Count > 0)
                {
                    this.vm.TableSourceComboBoxSelectedIndex = 0;
                }
                if (this.vm.m_columnsSourceComboBoxItemList.Count > 0)
                {
                    this.vm.ColumnsSourceComboBoxSelectedIndex = 0;
                }
                // An empty saved data source still adds an entry, but index -1 leaves the combo
                // box with no selection instead of showing a blank item as chosen.
                this.vm.DataSourceComboBoxItemStringList.Add(this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strDataSource);
                if (this.vm.DataSourceComboBoxItemStringList.Count > 0)
                {
                    if (this.m_bIsFormChoiceList == true)
                    {
                        if (this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strDataSource.Equals(string.Empty))
                        {
                            this.vm.DataSourceComboBoxSelectedIndex = -1;
                        }
                        else
                        {
                            this.vm.DataSourceComboBoxSelectedIndex = 0;
                        }
                    }
                    else
                    {
                        if (this.vm.m_field.DatabaseLookup.m_strDataSource.Equals(string.Empty))
                        {
                            this.vm.DataSourceComboBoxSelectedIndex = -1;
                        }
                        else
                        {
                            this.vm.DataSourceComboBoxSelectedIndex = 0;
                        }
                    }
                }
            }
            else
            {
                // Lookup mode loads saved settings only when at least one choice field was saved;
                // otherwise both combo boxes are disabled and the refresh path runs.
                if (this.vm.m_field.DatabaseLookup.m_strChoiceFieldList.Count > 0)
                {
                    if (this.vm.m_field.DatabaseLookup.m_strTable.Equals(String.Empty) == false)
                    {
                        this.TableComboBox.IsEnabled = true;
                    }
                    else
                    {
                        this.TableComboBox.IsEnabled = false;
                    }

                    if (this.vm.m_field.DatabaseLookup.m_strDataSource.Equals(String.Empty) == false)
                    {
                        this.ClumnsComboBox.IsEnabled = true;
                    }
                    else
                    {
                        this.ClumnsComboBox.IsEnabled = false;
                    }

                    this.vm.m_tableSourceComboBoxItemList.Add(this.vm.m_field.DatabaseLookup.m_strTable);
                    this.vm.UserName = this.vm.m_field.DatabaseLookup.m_strUserName;
                    this.PSWTbx.Password = this.vm.m_field.DatabaseLookup.m_strPassword;
                    // Every saved choice field becomes a column entry, in saved order.
                    for (int i = 0; i < this.vm.m_field.DatabaseLookup.m_strChoiceFieldList.Count; i++)
                    {
                        this.vm.m_columnsSourceComboBoxItemList.Add(this.vm.m_field.DatabaseLookup.m_strChoiceFieldList[i]);
                    }

                    if (this.vm.m_field.DatabaseLookup.m_strDataSource == string.Empty
                        && this.vm.m_field.DatabaseLookup.m_strTable == string.Empty
                        && this.vm.m_field.DatabaseLookup.m_strChoiceFieldList.Count == 0)
                    {
                        bIsNotInformationInDataBase = true;
                    }

                    if (this.vm.m_tableSourceComboBoxItemList.Count > 0)
                    {
                        this.vm.TableSourceComboBoxSelectedIndex = 0;
                    }
                    if (this.vm.m_columnsSourceComboBoxItemList.Count > 0)
                    {

                        int nFind = 0;

                        // Selects the saved choice field within the list. With columns A, B, C and
                        // B saved, IndexOf gives 1 and B is selected. With D saved it gives -1,
                        // and with A saved it gives 0; both cases select index 0.
                        nFind = this.vm.m_columnsSourceComboBoxItemList.IndexOf(this.vm.m_field.DatabaseLookup.m_strChoiceField);

                        if (nFind > 0)
                        {
                            this.vm.ColumnsSourceComboBoxSelectedIndex = nFind;
                        }
                        else
                        {
                            this.vm.ColumnsSourceComboBoxSelectedIndex = 0;
                        }

                    }
                    // Applies the same data source rule as choice-list mode: an empty saved value
                    // adds an entry but leaves no selection.
                    this.vm.DataSourceComboBoxItemStringList.Add(this.vm.m_field.DatabaseLookup.m_strDataSource);
                    if (this.vm.DataSourceComboBoxItemStringList.Count > 0)
                    {
                        if (this.m_bIsFormChoiceList == true)
                        {
                            if (this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strDataSource.Equals(string.Empty))
                            {
                                this.vm.DataSourceComboBoxSelectedIndex = -1;
                            }
                            else
                            {
                                this.vm.DataSourceComboBoxSelectedIndex = 0;
                            }
                        }
                        else
                        {
                            if (this.vm.m_field.DatabaseLookup.m_strDataSource.Equals(string.Empty))
                            {
                                this.vm.DataSourceComboBoxSelectedIndex = -1;
                            }
                            else
                            {
                                this.vm.DataSourceComboBoxSelectedIndex = 0;
                            }
                        }
                    }
                }
                else
                {
                    this.TableComboBox.IsEnabled = false;
                    this.ClumnsComboBox.IsEnabled = false;
                    bIsNotInformationInDataBase = true;
                }
            }

            if (bIsNotInformationInDataBase == true)
            {

                // Runs the view model's refresh command, then reapplies the data source selection
                // rule to the list as it stands afterwards; the Count check covers a list left
                // empty.
                this.vm.BtnRefreshCmd();

                if (this.vm.DataSourceComboBoxItemStringList.Count > 0)
                {
                    if (this.m_bIsFormChoiceList == true)
                    {
                        if (this.vm.m_field.ChoiceList.m_ChoiceListDataBase.m_strDataSource.Equals(string.Empty))
                        {
                            this.vm.DataSourceComboBoxSelectedIndex = -1;
                        }
                        else
                        {
                            this.vm.DataSourceComboBoxSelectedIndex = 0;
                        }
                    }
                    else
                    {
                        if (this.vm.m_field.DatabaseLookup.m_strDataSource.Equals(string.Empty))
                        {
                            this.vm.DataSourceComboBoxSelectedIndex = -1;
                        }
                        else
                        {
                            this.vm.DataSourceComboBoxSelectedIndex = 0;
                        }
                    }
                }

            }

            // Cleared here so that later changes to the combo boxes and fields are no longer
            // flagged as coming from the load.
            m_bIsSetFromLoad = false;

            // Searches upward for an enclosing ConfigMetaDataSettingView; when none is found,
            // confView stays null and no sub-view number is set.
            this.vm.confView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
            if (this.vm.confView != null)
            {
                this.vm.confView.VM.SubViewNum = 2;
            }
        }

        #endregion

    }
}
