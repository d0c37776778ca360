/*
 * Runs a lookup dialog that lists database rows for one chosen field and, on OK, copies the chosen
 * row's values into the other fields that take their lookup from that field. The parameterized
 * constructor records the chosen field's index. SetDBFillinViewModel then scans the document
 * type's field settings for dependent fields and gives each one a grid column after the fixed
 * choice column. It also turns the supplied DataTable into rows keyed by those column headers.
 * OkDBFillin walks the dependent fields in the same order, sends one value per field to the scan
 * channel, and refreshes the globally shown field when it was one of them. The view is held weakly
 * and must be assigned before SetDBFillinViewModel and before either command runs, because both
 * write to the dialog through it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Control.Interface;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Works with twenty fixed column slots instead of a dynamic column list. Slot 1 is the
    /// lookup's choice column, and slots 2 to 20 take dependent fields in the order they appear in
    /// the field settings. Each slot has a header string, and each slot from 3 on also has a
    /// visibility flag, all raised through OnPropertyChanged so the view can bind to them.
    /// </summary>
    public class ScanFieldDBFillinViewModel : WorkspaceViewModel
    {
        /// <summary>The main window title of ScanFieldDBFillinViewModel.</summary>
        public string m_strMainWindowTitle;

        /// <summary>The field database fill-in list of ScanFieldDBFillinViewModel.</summary>
        public List<ScanFieldDBFillinModel> fieldDBFillinList;

        /// <summary>Gets and sets the main window title of ScanFieldDBFillinViewModel.</summary>
        public string MainWindowTitle
        {
            get { return m_strMainWindowTitle; }
            set
            {
                this.m_strMainWindowTitle = value;
                // Raising the change lets a bound title follow the field name passed to the
                // constructor. Code that writes the public m_strMainWindowTitle field directly
                // skips this notification.
                OnPropertyChanged("MainWindowTitle");
            }
        }


        /// <summary>
        /// Resolves the scan channel again on every access through the CommunicationTool singleton
        /// instead of caching it. As a result, each UpdateField and GetField call in OkDBFillin
        /// makes its own lookup of the SCAN process entry.
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).GetScanChannel(true);
            }
        }

        /// <summary>The DatabaseFillin of ScanFieldDBFillinViewModel.</summary>
        public ObservableCollection<ScanFieldDBFillinModel> itemViewModel { get; set; }

        /// <summary>The DatabaseFillin of ScanFieldDBFillinViewModel.</summary>
        private List<ScanFieldItemViewModel> listViewModel { get; set; }

        /// <summary>The DatabaseFillin of ScanFieldDBFillinViewModel.</summary>
        private int selectedFieldIndex { get; set; }

        /// <summary>The DatabaseFillin of ScanFieldDBFillinViewModel.</summary>
        private string selectedFieldResult { get; set; }

        /// <summary>The DatabaseFillin of ScanFieldDBFillinViewModel.</summary>
        public int fieldDBFillinCount { get; set; }

        /// <summary>The view of ScanFieldDBFillinViewModel.</summary>
        private WeakReference _viewHolder;

        /// <summary>The view of ScanFieldDBFillinViewModel.</summary>
        public ScanFieldDBFillinView view
        {
            // Returns null when no view was assigned or when the window has already been
            // garbage-collected, so any caller that needs the window must handle null.
            get
            {
                // IsAlive turns false once the referenced window has been collected, which the
                // getter treats the same as never having a view.
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }

                // The as-cast also yields null if the weak reference points at something other
                // than a ScanFieldDBFillinView.
                return (_viewHolder.Target as ScanFieldDBFillinView);
            }
            set
            {
                // Assigning null drops the weak reference entirely instead of wrapping null. That
                // way the getter's first test covers both the unset case and the cleared case.
                if (value == null)
                {
                    _viewHolder = null;
                    return;
                }

                // A WeakReference lets this view model reach its dialog without keeping the window
                // alive once nothing else holds it.
                _viewHolder = new WeakReference(value);
            }
        }


        /// <summary>The selectedIndex of ScanFieldDBFillinViewModel.</summary>
        private int _selectedIndex;

        /// <summary>
        /// Gets and sets the selectedIndex of ScanFieldDBFillinViewModel.
        /// </summary>
        public int SelectedIndex
        {
            // Index of the grid's selected row. OkDBFillin reads the row at this index, and
            // SetDBFillinViewModel sets it to 0 once rows exist, so pressing OK without clicking
            // takes the first row.
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                // Notifying lets the grid's selection follow values set from code, such as the
                // move to the first row after loading.
                OnPropertyChanged("SelectedIndex");
            }
        }

        /// <summary>The DatabaseFillin3 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin3 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin4 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin4 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin5 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin5 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin6 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin6 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin7 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin7 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin8 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin8 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin9 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin9 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin10 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin10 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin11 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin11 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin12 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin12 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin13 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin13 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin14 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin14 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin15 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin15 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin16 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin16 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin17 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin17 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin18 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin18 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin19 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin19 = Visibility.Collapsed;

        /// <summary>The DatabaseFillin20 of ScanFieldDBFillinViewModel.</summary>
        private Visibility _databaseFillin20 = Visibility.Collapsed;

        /// <summary>
        /// Gets and sets the DatabaseFillin3 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin3
        {
            // Columns 3 to 20 start Collapsed, and each is switched to Visible only by
            // SetDBFillinViewModel when that slot receives a dependent field. Nothing in this
            // class sets any of them back to Collapsed, so a second load on the same instance
            // keeps the columns shown by the first.
            get { return _databaseFillin3; }
            set
            {
                _databaseFillin3 = value;
                // The string passed must match the property name exactly for a binding to react.
                // The same rule holds for every notifying setter in this class.
                OnPropertyChanged("DatabaseFillin3");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin4 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin4
        {
            get { return _databaseFillin4; }
            set
            {
                _databaseFillin4 = value;
                OnPropertyChanged("DatabaseFillin4");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin5 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin5
        {
            get { return _databaseFillin5; }
            set
            {
                _databaseFillin5 = value;
                OnPropertyChanged("DatabaseFillin5");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin6 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin6
        {
            get { return _databaseFillin6; }
            set
            {
                _databaseFillin6 = value;
                OnPropertyChanged("DatabaseFillin6");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin7 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin7
        {
            get { return _databaseFillin7; }
            set
            {
                _databaseFillin7 = value;
                OnPropertyChanged("DatabaseFillin7");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin8 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin8
        {
            get { return _databaseFillin8; }
            set
            {
                _databaseFillin8 = value;
                OnPropertyChanged("DatabaseFillin8");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin9 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin9
        {
            get { return _databaseFillin9; }
            set
            {
                _databaseFillin9 = value;
                OnPropertyChanged("DatabaseFillin9");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin10 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin10
        {
            get { return _databaseFillin10; }
            set
            {
                _databaseFillin10 = value;
                OnPropertyChanged("DatabaseFillin10");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin11 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin11
        {
            get { return _databaseFillin11; }
            set
            {
                _databaseFillin11 = value;
                OnPropertyChanged("DatabaseFillin11");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin12 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin12
        {
            get { return _databaseFillin12; }
            set
            {
                _databaseFillin12 = value;
                OnPropertyChanged("DatabaseFillin12");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin13 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin13
        {
            get { return _databaseFillin13; }
            set
            {
                _databaseFillin13 = value;
                OnPropertyChanged("DatabaseFillin13");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin14 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin14
        {
            get { return _databaseFillin14; }
            set
            {
                _databaseFillin14 = value;
                OnPropertyChanged("DatabaseFillin14");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin15 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin15
        {
            get { return _databaseFillin15; }
            set
            {
                _databaseFillin15 = value;
                OnPropertyChanged("DatabaseFillin15");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin16 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin16
        {
            get { return _databaseFillin16; }
            set
            {
                _databaseFillin16 = value;
                OnPropertyChanged("DatabaseFillin16");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin17 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin17
        {
            get { return _databaseFillin17; }
            set
            {
                _databaseFillin17 = value;
                OnPropertyChanged("DatabaseFillin17");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin18 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin18
        {
            get { return _databaseFillin18; }
            set
            {
                _databaseFillin18 = value;
                OnPropertyChanged("DatabaseFillin18");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin19 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin19
        {
            get { return _databaseFillin19; }
            set
            {
                _databaseFillin19 = value;
                OnPropertyChanged("DatabaseFillin19");
            }
        }

        /// <summary>
        /// Gets and sets the DatabaseFillin20 of ScanFieldDBFillinViewModel.
        /// </summary>
        public Visibility DatabaseFillin20
        {
            get { return _databaseFillin20; }
            set
            {
                _databaseFillin20 = value;
                OnPropertyChanged("DatabaseFillin20");
            }
        }

        /// <summary>The DBFillin1Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin1Header = string.Empty;

        /// <summary>The DBFillin2Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin2Header = string.Empty;

        /// <summary>The DBFillin3Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin3Header = string.Empty;

        /// <summary>The DBFillin4Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin4Header = string.Empty;

        /// <summary>The DBFillin5Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin5Header = string.Empty;

        /// <summary>The DBFillin6Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin6Header = string.Empty;

        /// <summary>The DBFillin7Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin7Header = string.Empty;

        /// <summary>The DBFillin8Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin8Header = string.Empty;

        /// <summary>The DBFillin9Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin9Header = string.Empty;

        /// <summary>The DBFillin10Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin10Header = string.Empty;

        /// <summary>The DBFillin11Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin11Header = string.Empty;

        /// <summary>The DBFillin12Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin12Header = string.Empty;

        /// <summary>The DBFillin13Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin13Header = string.Empty;

        /// <summary>The DBFillin14Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin14Header = string.Empty;

        /// <summary>The DBFillin15Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin15Header = string.Empty;

        /// <summary>The DBFillin16Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin16Header = string.Empty;

        /// <summary>The DBFillin17Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin17Header = string.Empty;

        /// <summary>The DBFillin18Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin18Header = string.Empty;

        /// <summary>The DBFillin19Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin19Header = string.Empty;

        /// <summary>The DBFillin20Header of ScanFieldDBFillinViewModel.</summary>
        private string _DBFillin20Header = string.Empty;

        /// <summary>
        /// Gets and sets the value of DatabaseFillin1Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin1Header
        {
            // Column 1's header is the lookup's choice field name, taken from
            // DatabaseLookup.m_strChoiceField of the selected field. The same string is also the
            // DataTable column name read into DBFillin1 for every row, so it must match a column
            // of the table passed to SetDBFillinViewModel.
            get { return _DBFillin1Header; }
            set
            {
                this._DBFillin1Header = value;
                OnPropertyChanged("DBFillin1Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin2Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin2Header
        {
            // Column 2 has a header property but no visibility property, unlike columns 3 to 20.
            // Its header is filled only when at least one dependent field exists, and otherwise
            // stays the empty string it starts with.
            get { return _DBFillin2Header; }
            set
            {
                this._DBFillin2Header = value;
                OnPropertyChanged("DBFillin2Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin3Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin3Header
        {
            // Headers 2 to 20 also serve as DataTable column keys: SetDBFillinViewModel reads each
            // row's values by these strings. A header naming a column the table lacks therefore
            // makes the row read throw.
            get { return _DBFillin3Header; }
            set
            {
                this._DBFillin3Header = value;
                OnPropertyChanged("DBFillin3Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin4Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin4Header
        {
            get { return _DBFillin4Header; }
            set
            {
                this._DBFillin4Header = value;
                OnPropertyChanged("DBFillin4Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin5Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin5Header
        {
            get { return _DBFillin5Header; }
            set
            {
                this._DBFillin5Header = value;
                OnPropertyChanged("DBFillin5Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin6Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin6Header
        {
            get { return _DBFillin6Header; }
            set
            {
                this._DBFillin6Header = value;
                OnPropertyChanged("DBFillin6Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin7Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin7Header
        {
            get { return _DBFillin7Header; }
            set
            {
                this._DBFillin7Header = value;
                OnPropertyChanged("DBFillin7Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin8Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin8Header
        {
            get { return _DBFillin8Header; }
            set
            {
                this._DBFillin8Header = value;
                OnPropertyChanged("DBFillin8Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin9Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin9Header
        {
            get { return _DBFillin9Header; }
            set
            {
                this._DBFillin9Header = value;
                OnPropertyChanged("DBFillin9Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin10Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin10Header
        {
            get { return _DBFillin10Header; }
            set
            {
                this._DBFillin10Header = value;
                OnPropertyChanged("DBFillin10Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin11Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin11Header
        {
            get { return _DBFillin11Header; }
            set
            {
                this._DBFillin11Header = value;
                OnPropertyChanged("DBFillin11Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin12Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin12Header
        {
            get { return _DBFillin12Header; }
            set
            {
                this._DBFillin12Header = value;
                OnPropertyChanged("DBFillin12Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin13Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin13Header
        {
            get { return _DBFillin13Header; }
            set
            {
                this._DBFillin13Header = value;
                OnPropertyChanged("DBFillin13Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin14Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin14Header
        {
            get { return _DBFillin14Header; }
            set
            {
                this._DBFillin14Header = value;
                OnPropertyChanged("DBFillin14Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin15Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin15Header
        {
            get { return _DBFillin15Header; }
            set
            {
                this._DBFillin15Header = value;
                OnPropertyChanged("DBFillin15Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin16Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin16Header
        {
            get { return _DBFillin16Header; }
            set
            {
                this._DBFillin16Header = value;
                OnPropertyChanged("DBFillin16Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin17Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin17Header
        {
            get { return _DBFillin17Header; }
            set
            {
                this._DBFillin17Header = value;
                OnPropertyChanged("DBFillin17Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin18Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin18Header
        {
            get { return _DBFillin18Header; }
            set
            {
                this._DBFillin18Header = value;
                OnPropertyChanged("DBFillin18Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin19Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin19Header
        {
            get { return _DBFillin19Header; }
            set
            {
                this._DBFillin19Header = value;
                OnPropertyChanged("DBFillin19Header");
            }
        }

        /// <summary>
        /// Gets and sets the value of DatabaseFillin20Header which added in ScanFieldDBFillinViewModel. 
        /// </summary>
        public string DBFillin20Header
        {
            // Stays empty until slot 20 is used. Rows read column 20 only once fieldDBFillinCount
            // exceeds 19, which is exactly when this header has been set, so the empty starting
            // value is never used as a key.
            get { return _DBFillin20Header; }
            set
            {
                this._DBFillin20Header = value;
                OnPropertyChanged("DBFillin20Header");
            }
        }

        /// <summary>The _Command of ScanFieldDBFillinViewModel.</summary>
        private RelayCommand _Command;

        /// <summary>
        /// Gets and sets the OkDBFillinCommand of ScanFieldDBFillinViewModel.
        /// </summary>
        public ICommand OkDBFillinCommand
        {
            // Builds a new RelayCommand on each read and stores it in the _Command field, which
            // both command getters overwrite. The field therefore holds only whichever command was
            // read last, and each caller works with the instance it was handed.
            get
            {
                // The command parameter is ignored; OkDBFillin takes its row from SelectedIndex
                // instead.
                this._Command = new RelayCommand(param => this.OkDBFillin());
                return this._Command;
            }
        }

        /// <summary>
        /// Gets and sets the CancelDBFillinCommand of ScanFieldDBFillinViewModel.
        /// </summary>
        public ICommand CancelDBFillinCommand
        {
            get
            {
                // As with OK, the command parameter is ignored. Cancelling leaves every field
                // untouched.
                this._Command = new RelayCommand(param => this.CancelDBFillin());
                return this._Command;
            }
        }

        /// <summary>
        /// Constructor of the ScanFieldDBFillinViewModel.
        /// </summary>
        public ScanFieldDBFillinViewModel()
        {
        }

        /// <summary>
        /// Destructor of the ScanFieldDBFillinViewModel.
        /// </summary>
        ~ScanFieldDBFillinViewModel()
        {
        }

        /// <summary>
        /// Constructor of the ScanFieldDBFillinViewModel.
        /// </summary>
        /// <param name="strFieldName"></param>
        /// <param name="iFieldIndex"></param>
        /// <param name="strFieldResult"></param>
        public ScanFieldDBFillinViewModel(string strFieldName, int iFieldIndex, string strFieldResult)
        {
            // Start and End debug lines bracket each public method here, with the method name
            // taken by reflection so the log shows which overload ran.
            LoggerPSC.Default.Debug(string.Format("ScanFieldDBFillinViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The field name becomes the window title through the notifying setter.
                this.MainWindowTitle = strFieldName;
                this.selectedFieldResult = strFieldResult;
                // selectedFieldIndex is later used as a position in FieldSettingsList, both to
                // find the lookup field's ID and to read its choice column. It must therefore be a
                // valid index into that list by the time SetDBFillinViewModel runs.
                this.selectedFieldIndex = iFieldIndex;
            }
            catch (Exception ex)
            {
                // A failure here, for example from a PropertyChanged handler run by the title
                // setter, is only logged. Construction still completes with whatever was assigned
                // before the failure.
                LoggerPSC.Default.Error(string.Format("Failed to ScanFieldDBFillinViewModel.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldDBFillinViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetDBFillinViewModel.
        /// </summary>
        /// <param name="_listViewModel"></param>
        /// <param name="dataTable"></param>
        public void SetDBFillinViewModel(ScanFieldViewModel _listViewModel, DataTable dataTable)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldDBFillinViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // A fresh collection is built on each call, so rows from an earlier load are
                // dropped rather than appended to.
                this.itemViewModel = new ObservableCollection<ScanFieldDBFillinModel>();
                // The dialog's DataContext is set before this call, so the grid is told of the new
                // collection; the rows added below then reach it through the collection itself.
                OnPropertyChanged("itemViewModel");
                // Collects the dependent fields' items in settings order. Entry i is later written
                // from grid column i + 2.
                this.listViewModel = new List<ScanFieldItemViewModel>();

                // The count starts at 1 for the choice column. Each dependent field found adds
                // one, so the count stays one more than listViewModel's length throughout the
                // loop.
                this.fieldDBFillinCount = 1;
                // A null or empty settings list skips the search and leaves only the choice
                // column. The choice header read after this block still indexes the list, so in
                // that case it throws and the catch logs it.
                if (GlobalVariablesModel.documentTypeBean.FieldSettingsList != null && GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count > 0)
                {
                    for (int i = 0; i < GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count; i++)
                    {
                        // A field qualifies when it is a database lookup field whose
                        // m_bIsUsingDatabaseLookupFromOtherFieldID equals the m_strFieldID of the
                        // selected field. The comparison is by string equality, so the IDs must
                        // match exactly, including case.
                        if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_FieldType == DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP
                        && GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bIsUsingDatabaseLookupFromOtherFieldID == GlobalVariablesModel.documentTypeBean.FieldSettingsList[this.selectedFieldIndex].m_strFieldID)
                        {
                            // The column header comes from the dependent field's own setting. The
                            // same name is used below as the DataTable column key for that slot.
                            string strFieldName = GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bIsUsingDatabaseLookupFromOtherFieldFieldName;
                            // The item is taken from the caller's list at settings index i, so
                            // that list must line up one-to-one with FieldSettingsList.
                            listViewModel.Add(_listViewModel.itemViewModel[i]);
                            // Example: with dependent fields at settings positions 3 and 5 named B
                            // and C, the count goes from 1 to 2 to 3. B fills slot 2, C fills slot
                            // 3, and listViewModel holds the items at positions 3 and 5, in that
                            // order.
                            this.fieldDBFillinCount += 1;
                            // Slot 2 needs no visibility change because it has no visibility
                            // property. Slots 3 to 20 are made visible as they are filled.
                            if (this.fieldDBFillinCount == 2)
                            {
                                this.DBFillin2Header = strFieldName;
                                // The view must be set before this call. These branches write to
                                // the view's column without a null test, so a missing view throws
                                // here, and the catch logs it, leaving the grid with no rows.
                                this.view.DBFillin2.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 3)
                            {
                                // Each slot from 3 on is shown, named through its notifying header
                                // property, and named again directly on the view's column.
                                this.DatabaseFillin3 = Visibility.Visible;
                                this.DBFillin3Header = strFieldName;
                                this.view.DBFillin3.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 4)
                            {
                                this.DatabaseFillin4 = Visibility.Visible;
                                this.DBFillin4Header = strFieldName;
                                this.view.DBFillin4.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 5)
                            {
                                this.DatabaseFillin5 = Visibility.Visible;
                                this.DBFillin5Header = strFieldName;
                                this.view.DBFillin5.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 6)
                            {
                                this.DatabaseFillin6 = Visibility.Visible;
                                this.DBFillin6Header = strFieldName;
                                this.view.DBFillin6.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 7)
                            {
                                this.DatabaseFillin7 = Visibility.Visible;
                                this.DBFillin7Header = strFieldName;
                                this.view.DBFillin7.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 8)
                            {
                                this.DatabaseFillin8 = Visibility.Visible;
                                this.DBFillin8Header = strFieldName;
                                this.view.DBFillin8.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 9)
                            {
                                this.DatabaseFillin9 = Visibility.Visible;
                                this.DBFillin9Header = strFieldName;
                                this.view.DBFillin9.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 10)
                            {
                                this.DatabaseFillin10 = Visibility.Visible;
                                this.DBFillin10Header = strFieldName;
                                this.view.DBFillin10.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 11)
                            {
                                this.DatabaseFillin11 = Visibility.Visible;
                                this.DBFillin11Header = strFieldName;
                                this.view.DBFillin11.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 12)
                            {
                                this.DatabaseFillin12 = Visibility.Visible;
                                this.DBFillin12Header = strFieldName;
                                this.view.DBFillin12.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 13)
                            {
                                this.DatabaseFillin13 = Visibility.Visible;
                                this.DBFillin13Header = strFieldName;
                                this.view.DBFillin13.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 14)
                            {
                                this.DatabaseFillin14 = Visibility.Visible;
                                this.DBFillin14Header = strFieldName;
                                this.view.DBFillin14.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 15)
                            {
                                this.DatabaseFillin15 = Visibility.Visible;
                                this.DBFillin15Header = strFieldName;
                                this.view.DBFillin15.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 16)
                            {
                                this.DatabaseFillin16 = Visibility.Visible;
                                this.DBFillin16Header = strFieldName;
                                this.view.DBFillin16.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 17)
                            {
                                this.DatabaseFillin17 = Visibility.Visible;
                                this.DBFillin17Header = strFieldName;
                                this.view.DBFillin17.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 18)
                            {
                                this.DatabaseFillin18 = Visibility.Visible;
                                this.DBFillin18Header = strFieldName;
                                this.view.DBFillin18.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 19)
                            {
                                this.DatabaseFillin19 = Visibility.Visible;
                                this.DBFillin19Header = strFieldName;
                                this.view.DBFillin19.Header = strFieldName;
                            }
                            else if (this.fieldDBFillinCount == 20)
                            {
                                // No branch exists past 20. A twenty-first or later dependent
                                // field is still added to listViewModel and counted, but it gets
                                // no column and no header.
                                this.DatabaseFillin20 = Visibility.Visible;
                                this.DBFillin20Header = strFieldName;
                                this.view.DBFillin20.Header = strFieldName;
                            }
                        }
                    }
                }
                // The choice column header comes from the selected field's own lookup settings.
                // This runs after the loop and outside the list check, so it needs a valid
                // selectedFieldIndex even when no dependent field was found.
                string DBFillin1 = GlobalVariablesModel.documentTypeBean.FieldSettingsList[this.selectedFieldIndex].DatabaseLookup.m_strChoiceField;
                this.DBFillin1Header = DBFillin1;
                // Column 1 tolerates a missing view: the header still reaches the bound property,
                // and only the direct write to the column is skipped.
                if (this.view != null)
                {
                    this.view.DBFillin1.Header = DBFillin1;
                }

                // A null or empty table yields no rows, which leaves the grid empty and skips the
                // move to the first row.
                if (dataTable != null && dataTable.Rows != null && dataTable.Rows.Count > 0)
                {
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        // Each DataRow becomes one model, and the table's row order is kept in the
                        // grid.
                        ScanFieldDBFillinModel itemModel = new ScanFieldDBFillinModel();

                        // Values are looked up by column name. DataRow throws for a name the table
                        // lacks, so one missing column stops loading at that row, and the catch
                        // keeps only the rows added before it. DBNull values become an empty
                        // string through ToString.
                        itemModel.DBFillin1 = dataTable.Rows[i][this.DBFillin1Header].ToString();
                        // Slot k is read only when fieldDBFillinCount is at least k, which is
                        // exactly when slot k received a header. Example: with a count of 3, slots
                        // 2 and 3 are read, and slots 4 to 20 stay unset in the model.
                        if (this.fieldDBFillinCount > 1)
                        {
                            itemModel.DBFillin2 = dataTable.Rows[i][this.DBFillin2Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 2)
                        {
                            itemModel.DBFillin3 = dataTable.Rows[i][this.DBFillin3Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 3)
                        {
                            itemModel.DBFillin4 = dataTable.Rows[i][this.DBFillin4Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 4)
                        {
                            itemModel.DBFillin5 = dataTable.Rows[i][this.DBFillin5Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 5)
                        {
                            itemModel.DBFillin6 = dataTable.Rows[i][this.DBFillin6Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 6)
                        {
                            itemModel.DBFillin7 = dataTable.Rows[i][this.DBFillin7Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 7)
                        {
                            itemModel.DBFillin8 = dataTable.Rows[i][this.DBFillin8Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 8)
                        {
                            itemModel.DBFillin9 = dataTable.Rows[i][this.DBFillin9Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 9)
                        {
                            itemModel.DBFillin10 = dataTable.Rows[i][this.DBFillin10Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 10)
                        {
                            itemModel.DBFillin11 = dataTable.Rows[i][this.DBFillin11Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 11)
                        {
                            itemModel.DBFillin12 = dataTable.Rows[i][this.DBFillin12Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 12)
                        {
                            itemModel.DBFillin13 = dataTable.Rows[i][this.DBFillin13Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 13)
                        {
                            itemModel.DBFillin14 = dataTable.Rows[i][this.DBFillin14Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 14)
                        {
                            itemModel.DBFillin15 = dataTable.Rows[i][this.DBFillin15Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 15)
                        {
                            itemModel.DBFillin16 = dataTable.Rows[i][this.DBFillin16Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 16)
                        {
                            itemModel.DBFillin17 = dataTable.Rows[i][this.DBFillin17Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 17)
                        {
                            itemModel.DBFillin18 = dataTable.Rows[i][this.DBFillin18Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 18)
                        {
                            itemModel.DBFillin19 = dataTable.Rows[i][this.DBFillin19Header].ToString();
                        }
                        if (this.fieldDBFillinCount > 19)
                        {
                            // With more than 20 slots counted, reading still stops at slot 20,
                            // because no model property exists beyond it.
                            itemModel.DBFillin20 = dataTable.Rows[i][this.DBFillin20Header].ToString();
                        }

                        // Adding to the observable collection notifies the grid of each new row as
                        // it arrives.
                        this.itemViewModel.Add(itemModel);
                    }
                }
                // Preselects the first row so that OK works without a click. With no rows,
                // SelectedIndex keeps its earlier value, and OkDBFillin's row-count test then
                // skips all writes.
                if (this.itemViewModel != null && this.itemViewModel.Count > 0)
                {
                    this.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Any failure above is only logged. The dialog stays usable with whatever rows,
                // headers and columns were set before the failure.
                LoggerPSC.Default.Error(string.Format("Failed to ScanFieldDBFillinViewModel.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldDBFillinViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Writes the values of the selected row into the filled-in fields and closes the dialog.
        /// </summary>
        public void OkDBFillin()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldDBFillinViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Fields are written only when there is at least one row, the selected index lies
                // within the rows, and at least one dependent field exists. Otherwise nothing is
                // written, but the dialog still closes with a true result below.
                if (this.itemViewModel != null && this.itemViewModel.Count > 0 && SelectedIndex >= 0 && SelectedIndex < itemViewModel.Count && listViewModel != null && listViewModel.Count > 0)
                {
                    // Entry i of listViewModel pairs with grid column i + 2, matching the order in
                    // which SetDBFillinViewModel filled both.
                    for (int i = 0; i < listViewModel.Count; i++)
                    {
                        // The field's page number is mapped to its position in the current scan
                        // job. A negative result skips only this field, and the loop moves on to
                        // the next.
                        int iPageIndexInJob = WorkSpaceInstance.Instance.GetCurrentDocIndexInScanJob(listViewModel[i].AppliedPageNo);
                        if (iPageIndexInJob >= 0)
                        {
                            // Each field gets its own UpdateFieldInfo, carrying a newly
                            // constructed DetectRange as its region.
                            UpdateFieldInfo fd = new UpdateFieldInfo();
                            DetectRange rg = new DetectRange();

                            // FieldID tells the channel which field to update. It is also compared
                            // below with the globally selected field.
                            fd.FieldID = listViewModel[i].FieldID;
                            fd.Region = rg;
                            // For OCR fields, the marking type and cell count are copied from the
                            // field's item so the update carries them along with the value.
                            if(listViewModel[i].FieldType == DocumentTypeBean.FIELD_TYPE.OCR.ToString() 
                                || listViewModel[i].FieldType == DocumentTypeBean.FIELD_TYPE.OCR.ToString())
                            {
                                fd.FieldMarkingType = listViewModel[i].ICRModeType;
                                fd.lCells = listViewModel[i].ICRTextLength;
                            }
                            // Example: with two dependent fields, i = 0 takes DBFillin2 and i = 1
                            // takes DBFillin3 from the selected row. These are the same slots
                            // their headers were given during loading.
                            if (i == 0)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin2;
                            }
                            else if (i == 1)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin3;
                            }
                            else if (i == 2)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin4;
                            }
                            else if (i == 3)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin5;
                            }
                            else if (i == 4)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin6;
                            }
                            else if (i == 5)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin7;
                            }
                            else if (i == 6)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin8;
                            }
                            else if (i == 7)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin9;
                            }
                            else if (i == 8)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin10;
                            }
                            else if (i == 9)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin11;
                            }
                            else if (i == 10)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin12;
                            }
                            else if (i == 11)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin13;
                            }
                            else if (i == 12)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin14;
                            }
                            else if (i == 13)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin15;
                            }
                            else if (i == 14)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin16;
                            }
                            else if (i == 15)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin17;
                            }
                            else if (i == 16)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin18;
                            }
                            else if (i == 17)
                            {
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin19;
                            }
                            else if (i == 18)
                            {
                                // i = 18 reads slot 20, the last slot. For i of 19 or more no
                                // branch matches, and StrValue keeps whatever UpdateFieldInfo sets
                                // at construction.
                                fd.StrValue = itemViewModel[this.SelectedIndex].DBFillin20;
                            }

                            // Each field goes to the scan channel in its own single-element
                            // update. A failure partway through therefore leaves the earlier
                            // fields' calls already made.
                            UpdateFieldInfo[] updateFieldInfoArray = { fd };
                            // Updates are addressed by the field's position in the scan job, not
                            // by its page number.
                            this.ScanChannel.UpdateField(iPageIndexInJob,  updateFieldInfoArray, false);

                            // When the updated field is the one currently shown on the current
                            // page, the global field state is re-read from the channel so that it
                            // reflects the new value. The ID test is an ordinal string comparison.
                            if (ScanFullPageViewModel.m_iCurrentPageIndexInScanJob >= 0
                                    && ScanFullPageViewModel.m_iCurrentPageIndexInScanJob == iPageIndexInJob
                                    && string.Equals(GlobalVariablesModel.MFIELD.m_strFieldID,fd.FieldID))
                            {
                                GlobalVariablesModel.MFIELD.m_selectedField = this.ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, GlobalVariablesModel.MFIELD.m_strFieldID);
                                // Both globals are re-read from the same page index; this second
                                // read passes an empty field ID.
                                GlobalVariablesModel.MFIELD.m_currentImageField = this.ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, string.Empty);
                            }
                        }

                    }
                }
                // Setting DialogResult closes a window shown with ShowDialog and hands the true
                // result to its caller. A null view throws here instead, and the catch logs it,
                // leaving the dialog open.
                view.DialogResult = true;

            }
            catch (Exception ex)
            {
                // Only the message is logged. Field updates already sent to the channel before the
                // failure stay in place.
                LoggerPSC.Default.Error(string.Format("Failed to OkDBFillin.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldDBFillinViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Closes the dialog without changing any field.
        /// </summary>
        public void CancelDBFillin()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldDBFillinViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // A false DialogResult closes the dialog and reports cancellation. No field was
                // written since loading, so there is nothing to undo.
                view.DialogResult = false;
            }
            catch (Exception ex)
            {
                // A null view makes the line above throw. The failure is only logged, and the
                // dialog stays open.
                LoggerPSC.Default.Error(string.Format("Failed to CancelDBFillin.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldDBFillinViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
    }
}
