using System;
using System.IO;
using System.ServiceModel;
using System.Windows;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Resources;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    /// <summary>
    /// StationSettings画面用ViewModel
    /// </summary>
    public class SettingsStationSettingsViewModel : WorkspaceViewModel
    {

        #region Variable
        /// <summary>
        /// Save Button IsEnable
        /// </summary>
        public bool m_bIsSaveButtonIsEnable;
        /// <summary>
        /// Command
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// 画面
        /// </summary>
        private WeakReference _viewHolder;
        /// <summary>
        /// Nullable so they can bind to checkboxes; the setters test "== true" and "== false", so a
        /// null value matches neither test and falls into whichever branch handles the other case.
        /// </summary>
        private bool? isCheckScan = false;
        private bool? isCheckQC = false;
        private bool? isCheckIndex = false;
        /// <summary>
        /// Stays empty unless the remote option (IsCheckStorage3) is selected, either at
        /// construction or later.
        /// </summary>
        private string storageAddress = "";
        private string storageFolder = "";

        /// <summary>
        /// Shown when QC or Index is checked and hidden when neither is. The role setters drive it.
        /// </summary>
        private Visibility checkBoxIsVisiblity = Visibility.Hidden;
        /// <summary>
        /// Every assignment in this class sets this to Hidden.
        /// </summary>
        private Visibility checkBoxIsIndexVisiblity = Visibility.Hidden;

        /// <summary>
        /// Mirrors m_bAutoShowNextQCAndIndexJob in the shared settings through the
        /// IsCheckShowNextBatch setter.
        /// </summary>
        private bool? isCheckShowNextBatch = false;

        /// <summary>
        /// Address Panel
        /// </summary>
        private Visibility addressPanelIsVisibility = Visibility.Visible;
        /// <summary>
        /// Storage Panel
        /// </summary>
        private Visibility storagePanelIsVisibility = Visibility.Visible;
        /// <summary>
        /// Storage Button
        /// </summary>
        private Visibility storagebuttonIsVisibility = Visibility.Visible;

        /// <summary>
        /// ShowStorageVisibility
        /// </summary>
        private Visibility showStorageVisibility = Visibility.Collapsed;

        /// <summary>
        /// StartOrStop Button Show String
        /// </summary>
        private String _startOrStopShowString = "";

        /// <summary>
        /// ONOrOFF Show String
        /// </summary>
        private String _oNOrOFFShowString = "";
        /// <summary>
        /// IsCheckStorage1
        /// </summary>
        private bool? _isCheckStorage1 = false;
        /// <summary>
        /// IsCheckStorage2
        /// </summary>
        private bool? _isCheckStorage2 = false;
        /// <summary>
        /// IsCheckStorage3
        /// </summary>
        private bool? _isCheckStorage3 = false;





        #endregion Variable

        #region Constructor
        /// <summary>
        /// StationSettings画面用ViewModelコンストラクタ
        /// </summary>
        public SettingsStationSettingsViewModel(bool isSaveButtonIsEnable)
        {

            // Stored as given; the view reads it on load to set the Save button, and later changes
            // recompute that state through UpdateToolSaveButtonEnable.
            m_bIsSaveButtonIsEnable = isSaveButtonIsEnable;

            // CheckBox Screen set
            if (Utilities.m_PSCSettings.m_bScanTerminal)
            {
                // Assigning through the properties runs their setters, so the order matters. Scan
                // is set while QC and Index are still false, which hides the extra checkbox. A
                // later QC or Index assignment then makes it visible. The view is not attached
                // yet, so each setter's Save-button update does nothing here. Only true flags are
                // assigned. If all three settings are false, every role checkbox starts unchecked
                // and the keep-one-checked rule never runs.
                IsCheckScan = true;
            }
            if (Utilities.m_PSCSettings.m_bQCTerminal)
            {
                IsCheckQC = true;
            }
            if (Utilities.m_PSCSettings.m_bIndexTerminal)
            {
                IsCheckIndex = true;
            }
            // Both branches are written out so the setter always runs and writes the current flag
            // back to the settings.
            if (Utilities.m_PSCSettings.m_bAutoShowNextQCAndIndexJob)
            {
                IsCheckShowNextBatch = true;
            }
            else
            {
                IsCheckShowNextBatch = false;
            }
            // When the tool is launched from PSC (App.m_bIsStartFromPsc), the storage section is
            // hidden. Otherwise it is shown.
            if (App.m_bIsStartFromPsc)
            {
                ShowStorageVisibility = Visibility.Hidden;
            }
            else
            {
                ShowStorageVisibility = Visibility.Visible;
            }


            // Storage Address set
            if (Utilities.m_PSCSettings.m_strStorageSeverAddress.Equals("127.0.0.1") && Utilities.m_PSCSettings.m_bIsMyStorageSever)
            {
                // Is same with local
                IsCheckStorage1 = true;
                StorageFolder = Utilities.m_PSCSettings.m_strStorageSeverWorkFolder;
            }
            else if (Utilities.m_PSCSettings.m_strStorageSeverAddress.Equals("localhost") && Utilities.m_PSCSettings.m_bIsMyStorageSever)
            {
                // Is same with local
                IsCheckStorage2 = true;
                // Matching is exact and case-sensitive. "localhost" selects this option, while
                // "LocalHost" or any other host name falls through to the remote branch. So does
                // either loopback name when m_bIsMyStorageSever is false.
                StorageFolder = Utilities.m_PSCSettings.m_strStorageSeverWorkFolder;
            }
            else
            {
                // Utilities.m_strStorageAddress holds the remote address across screens. It is
                // filled from the settings only when empty, so a value already held there takes
                // priority over the saved address.
                if (Utilities.m_strStorageAddress.Equals(string.Empty))
                {
                    Utilities.m_strStorageAddress = Utilities.m_PSCSettings.m_strStorageSeverAddress;
                }
                // The IsCheckStorage3 setter already copies m_strStorageAddress into
                // StorageAddress. The assignment two lines down repeats it with the same value.
                IsCheckStorage3 = true;
                StorageFolder = Utilities.m_PSCSettings.m_strStorageSeverWorkFolder;
                StorageAddress = Utilities.m_strStorageAddress;
            }

            // These label setters also refresh the Save button state. That is a no-op here because
            // no view is attached yet.
            UpdateFirewallButton();
            UpdateServiceButton();
        }

        /// <summary>
        /// StationSettings画面用ViewModelコンストラクタ
        /// </summary>
        public SettingsStationSettingsViewModel(SettingsGeneralView _view)
        {
        }

        #endregion

        #region  public property
        /// <summary>
        /// 画面
        /// </summary>
        public SettingsStationSettingsView view
        {
            // Returns null both before any view is assigned and after the view object has been
            // garbage-collected, so callers must check for null.
            get
            {
                //WeakReferenceの参照が切られている場合（View側が解放されて、ViewModel参照が破棄された時）はnull
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as SettingsStationSettingsView;
            }
            set
            {
                //Viewが設定されていない場合は、nullをセットして、参照をなくす
                if (value == null)
                {
                    _viewHolder = null;
                    return;
                }
                // A WeakReference lets the view be collected even while this view model is still
                // referenced elsewhere.
                _viewHolder = new WeakReference(value);
            }
        }
        /// <summary>
        /// Test storage server
        /// </summary>
        public ICommand TestConnectStorageServer
        {
            get
            {
                // Each read of the property builds a new RelayCommand and overwrites the shared
                // _Command field, so that field holds only the most recently fetched command of
                // the four.
                _Command = new RelayCommand(
                    param =>
                    {
                        // Test storage server
                        TestConnectStorageServerFunc();
                    }
                );
                return _Command;
            }
        }

        /// <summary>
        /// Storage folder button
        /// </summary>
        public ICommand StorageFolderBrowse
        {
            get
            {
                // Wraps the folder browse flow, which can refuse to open when unreleased batches
                // exist.
                _Command = new RelayCommand(
                    param =>
                    {
                        // storage folder dialog
                        StorageFolderBrowseFileDialog();
                    }
                );
                return _Command;
            }
        }

        /// <summary>
        /// StartOrStopClick
        /// </summary>
        public ICommand StartOrStopClick
        {
            get
            {
                // The action sent depends on the current label text; see StartOrStopClickDown.
                _Command = new RelayCommand(
                    param =>
                    {
                        //btnStartOrStop click down
                        StartOrStopClickDown();
                    }
                );
                return _Command;
            }
        }

        /// <summary>
        /// ONOrOFFClick
        /// </summary>
        public ICommand ONOrOFFClick
        {
            get
            {
                // The action sent depends on the current label text; see ONOrOFFClickDown.
                _Command = new RelayCommand(
                    param =>
                    {
                        //btnONOrOFF click down
                        ONOrOFFClickDown();
                    }
                );
                return _Command;
            }
        }

        #endregion

        #region  Property


        /// <summary>
        /// IsCheckScan
        /// </summary>
        public bool? IsCheckScan
        {
            get
            {
                return isCheckScan;
            }
            set
            {
                // The field is updated before the checks, so the reverts below restore it by
                // assigning the field directly.
                isCheckScan = value;

                if (isCheckScan == true)//Scan is true
                {
                    // mandatory Scan terminal true
                    Utilities.m_PSCSettings.m_bScanTerminal = true;


                    // Scanning alone hides the extra checkbox. Once QC or Index is also checked,
                    // it is shown.
                    if ((isCheckQC == true) || (isCheckIndex == true))
                    {
                        // QC or Index terminal is true
                        CheckBoxIsVisiblity = Visibility.Visible;
                        CheckBoxIsIndexVisiblity = Visibility.Hidden;
                    }
                    else
                    {
                        // QC or Index terminal is false
                        CheckBoxIsVisiblity = Visibility.Hidden;
                        CheckBoxIsIndexVisiblity = Visibility.Hidden;
                    }
                }
                else
                {
                    // Keep-one-checked rule. Unchecking Scan while QC and Index are both false
                    // restores the field to true. It then returns without writing the settings,
                    // updating the Save button or raising notification.
                    if ((isCheckQC == false) && (isCheckIndex == false))
                    {
                        //QC and Index is false
                        isCheckScan = true;
                        return;
                    }
                    else
                    {
                        //QC or Index is true
                        Utilities.m_PSCSettings.m_bScanTerminal = false;
                        CheckBoxIsVisiblity = Visibility.Visible;
                        CheckBoxIsIndexVisiblity = Visibility.Hidden;
                    }
                }
                // Reached only for accepted changes. A reverted uncheck returns earlier.
                UpdateToolSaveButtonEnable();

                OnPropertyChanged("IsCheckScan");

            }
        }

        /// <summary>
        /// IsCheckQC
        /// </summary>
        public bool? IsCheckQC
        {
            get
            {
                return isCheckQC;
            }
            set
            {
                // Same keep-one-checked pattern as IsCheckScan, but checked against Scan and
                // Index.
                isCheckQC = value;

                if (isCheckQC == true)//QC is true
                {
                    Utilities.m_PSCSettings.m_bQCTerminal = true;
                    CheckBoxIsVisiblity = Visibility.Visible;
                    CheckBoxIsIndexVisiblity = Visibility.Hidden;
                }
                else
                {

                    if ((isCheckScan == false) && (isCheckIndex == false))
                    {
                        // Scan and Index    is false
                        isCheckQC = true;
                        return;
                    }
                    else
                    {
                        // Scan or Index    is true
                        Utilities.m_PSCSettings.m_bQCTerminal = false;
                        // The extra checkbox stays visible while Index is still checked. It is
                        // hidden only when QC and Index are both off.
                        if (isCheckIndex == false)
                        {
                            CheckBoxIsVisiblity = Visibility.Hidden;
                            CheckBoxIsIndexVisiblity = Visibility.Hidden;
                        }

                    }


                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("IsCheckQC");
            }
        }

        /// <summary>
        /// IsCheckIndex
        /// </summary>
        public bool? IsCheckIndex
        {
            get
            {
                return isCheckIndex;
            }
            set
            {
                // Same pattern again. An uncheck is refused when Scan and QC are both false.
                isCheckIndex = value;

                if (isCheckIndex == true)//Index is true
                {
                    Utilities.m_PSCSettings.m_bIndexTerminal = true;
                    CheckBoxIsIndexVisiblity = Visibility.Hidden;
                    CheckBoxIsVisiblity = Visibility.Visible;
                }
                else
                {
                    if ((isCheckScan == false) && (isCheckQC == false))
                    {
                        // Scan and QC is false
                        isCheckIndex = true;
                        return;
                    }
                    else
                    {
                        // Scan or QC is true
                        Utilities.m_PSCSettings.m_bIndexTerminal = false;
                        // Hidden only when QC is also unchecked; otherwise QC still needs the
                        // extra checkbox.
                        if (isCheckQC == false)
                        {
                            CheckBoxIsVisiblity = Visibility.Hidden;
                            CheckBoxIsIndexVisiblity = Visibility.Hidden;
                        }

                    }
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("IsCheckIndex");
            }
        }

        /// <summary>
        /// get or set StorageAddress
        /// </summary>
        public string StorageAddress
        {
            get
            {
                return storageAddress;
            }
            set
            {
                // Surrounding spaces are removed before storing. For example, " host " becomes
                // "host" in the bound field, the settings address and the cached remote address. A
                // null value would throw from Trim.
                storageAddress = value.Trim();
                Utilities.m_PSCSettings.m_strStorageSeverAddress = storageAddress;
                Utilities.m_strStorageAddress = storageAddress;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("StorageAddress");
            }
        }
        /// <summary>
        /// get or set StorageFolder
        /// </summary>
        public string StorageFolder
        {
            get
            {
                return storageFolder;
            }
            set
            {
                // Display only. StorageFolderBrowseFileDialog writes the settings value and
                // refreshes the Save button itself before setting this.
                storageFolder = value;

                OnPropertyChanged("StorageFolder");
            }
        }


        /// <summary>
        /// CheckBoxIsVisiblity
        /// </summary>
        public Visibility CheckBoxIsVisiblity
        {
            get
            {
                return checkBoxIsVisiblity;
            }
            set
            {
                checkBoxIsVisiblity = value;
                OnPropertyChanged("CheckBoxIsVisiblity");
            }
        }
        /// <summary>
        /// CheckBoxIsIndexVisiblity
        /// </summary>
        public Visibility CheckBoxIsIndexVisiblity
        {
            get
            {
                return checkBoxIsIndexVisiblity;
            }
            set
            {
                checkBoxIsIndexVisiblity = value;
                OnPropertyChanged("CheckBoxIsIndexVisiblity");
            }
        }




        /// <summary>
        /// IsCheckShowNextBatch
        /// </summary>
        public bool? IsCheckShowNextBatch
        {
            get
            {
                return isCheckShowNextBatch;
            }
            set
            {
                // Any value other than true, including null, stores false in the settings.
                isCheckShowNextBatch = value;

                if (isCheckShowNextBatch == true)//Show Next Job is true
                {
                    Utilities.m_PSCSettings.m_bAutoShowNextQCAndIndexJob = true;
                }
                else
                {
                    Utilities.m_PSCSettings.m_bAutoShowNextQCAndIndexJob = false;
                }
                UpdateToolSaveButtonEnable();

                OnPropertyChanged("IsCheckShowNextBatch");

            }
        }


        /// <summary>
        /// Address Panel
        /// </summary>
        public Visibility AddressPanelIsVisibility
        {
            get
            {
                return addressPanelIsVisibility;
            }
            set
            {
                addressPanelIsVisibility = value;
                OnPropertyChanged("AddressPanelIsVisibility");
            }
        }
        /// <summary>
        /// Storage Panel
        /// </summary>
        public Visibility StoragePanelIsVisibility
        {
            get
            {
                return storagePanelIsVisibility;
            }
            set
            {
                storagePanelIsVisibility = value;
                OnPropertyChanged("StoragePanelIsVisibility");
            }
        }
        /// <summary>
        /// Storage Button
        /// </summary>
        public Visibility StoragebuttonIsVisibility
        {
            get
            {
                return storagebuttonIsVisibility;
            }
            set
            {
                storagebuttonIsVisibility = value;
                OnPropertyChanged("StoragebuttonIsVisibility");
            }
        }
        /// <summary>
        /// ShowStorageVisibility
        /// </summary>
        public Visibility ShowStorageVisibility
        {
            get
            {
                return showStorageVisibility;
            }
            set
            {
                showStorageVisibility = value;
                OnPropertyChanged("ShowStorageVisibility");
            }
        }
        /// <summary>
        /// StartOrStop Show String
        /// </summary>
        public String StartOrStopShowString
        {
            get
            {
                return _startOrStopShowString;

            }
            set
            {
                _startOrStopShowString = value;
                // Changing a button label also refreshes the Save button state.
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("StartOrStopShowString");
            }
        }
        /// <summary>
        /// ONOrOFF Show String
        /// </summary>
        public String ONOrOFFShowString
        {
            get
            {
                return _oNOrOFFShowString;
            }
            set
            {
                _oNOrOFFShowString = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("ONOrOFFShowString");
            }
        }
        /// <summary>
        /// IsCheckStorage1
        /// </summary>
        public bool? IsCheckStorage1
        {
            get
            {
                return _isCheckStorage1;
            }
            set
            {
                // Only a true value acts. A false value, sent when another option takes over, just
                // stores the field, so the newly selected option's setter is what rewrites the
                // address and panels.
                _isCheckStorage1 = value;

                if (_isCheckStorage1 == true)
                {
                    // Local loopback storage: the address panel is hidden, the work folder panel
                    // is shown, and the folder browse button is hidden.
                    Utilities.m_PSCSettings.m_bIsMyStorageSever = true;
                    Utilities.m_PSCSettings.m_strStorageSeverAddress = "127.0.0.1";
                    AddressPanelIsVisibility = Visibility.Collapsed;
                    StoragePanelIsVisibility = Visibility.Visible;
                    StoragebuttonIsVisibility = Visibility.Collapsed;

                }

                UpdateToolSaveButtonEnable();

                OnPropertyChanged("IsCheckStorage1");
                // The service label is re-read after the storage mode changes.
                UpdateServiceButton();


            }
        }
        /// <summary>
        /// IsCheckStorage2
        /// </summary>
        public bool? IsCheckStorage2
        {
            get
            {
                return _isCheckStorage2;
            }
            set
            {
                _isCheckStorage2 = value;

                if (_isCheckStorage2 == true)
                {
                    // Same as option 1 but with "localhost", and here the folder browse button
                    // stays visible.
                    Utilities.m_PSCSettings.m_bIsMyStorageSever = true;
                    Utilities.m_PSCSettings.m_strStorageSeverAddress = "localhost";
                    AddressPanelIsVisibility = Visibility.Collapsed;
                    StoragePanelIsVisibility = Visibility.Visible;
                    StoragebuttonIsVisibility = Visibility.Visible;

                }

                UpdateToolSaveButtonEnable();

                OnPropertyChanged("IsCheckStorage2");

                UpdateServiceButton();

            }
        }
        /// <summary>
        /// IsCheckStorage3
        /// </summary>
        public bool? IsCheckStorage3
        {
            get
            {
                return _isCheckStorage3;
            }
            set
            {
                _isCheckStorage3 = value;

                if (_isCheckStorage3 == true)
                {
                    Utilities.m_PSCSettings.m_bIsMyStorageSever = false;
                    StorageAddress = Utilities.m_strStorageAddress;
                    AddressPanelIsVisibility = Visibility.Visible;
                    StoragePanelIsVisibility = Visibility.Collapsed;
                    StoragebuttonIsVisibility = Visibility.Collapsed;

                }

                UpdateToolSaveButtonEnable();

                OnPropertyChanged("IsCheckStorage3");
                UpdateServiceButton();


            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Test storage server
        /// </summary>
        private void TestConnectStorageServerFunc()
        {

            // Needs the main tool button view for the loading animation, so without it the test is
            // skipped entirely.
            try
            {
                //MainWindow
                if (Utilities.g_ToolButtonlView == null)
                {
                    return;
                }
                //ローディング画面を出す。
                Utilities.g_ToolButtonlView.ScannngAnimationCtrl(true);
                //Serverに接続
                StorageProfileFunc.Instance.Init();
                // Init runs before ConnectServer on each test. A false result shows the failure
                // message.
                if (StorageProfileFunc.Instance.ConnectServer())
                {
                    Utilities.PSCMessageBox(Strings.MsgSuccessTestStorageServer, Const.MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                }
                else
                {
                    Utilities.PSCMessageBox(Strings.MsgFailedTestStorageServer, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                }
            }
            catch
            {
                // Any exception from Init or ConnectServer gets the same failure message as a
                // false result. After either path, execution falls through to stop the loading
                // animation.
                Utilities.PSCMessageBox(Strings.MsgFailedTestStorageServer, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
            }

            //ローディング画面を消します。
            Utilities.g_ToolButtonlView.ScannngAnimationCtrl(false);
        }

        /// <summary>
        /// Update Service Button
        /// </summary>
        public void UpdateServiceButton()
        {
            // The label offers the opposite of the current state. A running service shows the Stop
            // text. StartOrStopClickDown later reads this label to choose its argument.
            if (Utilities.IsServiceOpen())
            {
                StartOrStopShowString = Strings.ButtonReleaseServiceStop;
            }
            else
            {
                StartOrStopShowString = Strings.ButtonReleaseServiceStart;
            }
        }

        /// <summary>
        /// Update Firewall Button
        /// </summary>
        public void UpdateFirewallButton()
        {
            // Same approach for the firewall: when it is open, the label offers Close.
            if (Utilities.IsFirewallOpen())
            {
                ONOrOFFShowString = Strings.ButtonStorageFirewallClose;
            }
            else
            {
                ONOrOFFShowString = Strings.ButtonStorageFirewallOpen;
            }
        }

        /// <summary>
        /// storage folder button
        /// </summary>
        private void StorageFolderBrowseFileDialog()
        {

            // When unreleased batches exist in the work folder
            Boolean bResult = Utilities.IsUnReleasedBatchExist(System.IO.Path.Combine(Utilities.m_PSCSettings.m_strStorageSeverWorkFolder, "work"));

            // The folder cannot be changed while unreleased batches remain in the "work" subfolder
            // of the current work folder. Only the error message is shown.
            if (bResult)
            {
                // show dialog
                Utilities.PSCMessageBox(Strings.MsgSuspendExistError, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                return;
            }
            // storage folder dialog
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            // The dialog opens at the current work folder when one is set. With an empty setting
            // it uses its own default.
            if (!Utilities.m_PSCSettings.m_strStorageSeverWorkFolder.Equals(""))
            {
                fbd.SelectedPath = Utilities.m_PSCSettings.m_strStorageSeverWorkFolder;
            }
            // show dialog
            fbd.ShowDialog();

            // Whatever SelectedPath holds after the dialog closes is copied into the settings,
            // then mirrored into the bound StorageFolder.
            Utilities.m_PSCSettings.m_strStorageSeverWorkFolder = fbd.SelectedPath;
            // update storage work folder
            StorageFolder = Utilities.m_PSCSettings.m_strStorageSeverWorkFolder;
            // update button
            UpdateToolSaveButtonEnable();
        }

        /// <summary>
        /// StartOrStop Button Click
        /// </summary>
        private void StartOrStopClickDown()
        {
            // Check storage service
            String strParameter = string.Empty;

            // The label text chooses the argument. The Start label sends "-s open" and the Stop
            // label sends "-s close". If the label matches neither, for example because it is
            // still empty, no tool run happens.
            if (StartOrStopShowString.Equals(Strings.ButtonReleaseServiceStart))
            {
                strParameter = "-s open";
            }
            else if (StartOrStopShowString.Equals(Strings.ButtonReleaseServiceStop))
            {
                strParameter = "-s close";
            }
            // After the tool runs, the label is refreshed from the actual service state rather
            // than simply flipped, so a failed run leaves the label unchanged.
            if (!string.IsNullOrEmpty(strParameter))
            {
                //PSCTools execution
                Utilities.RunStorageToolProc(strParameter);

                // update Storage service button

                UpdateServiceButton();

            }
        }

        /// <summary>
        /// ONOrOFF Button Click
        /// </summary>
        private void ONOrOFFClickDown()
        {

            // Mirrors StartOrStopClickDown, but uses the "-f" firewall arguments and the firewall
            // label.
            String strParameter = string.Empty;
            String strONR = Strings.ButtonStorageFirewallOpen;
            String strOFR = Strings.ButtonStorageFirewallClose;

            // The Open label sends "-f open" and the Close label sends "-f close". Any other text
            // does nothing.
            if (ONOrOFFShowString.Equals(strONR))
            {
                strParameter = "-f open";
            }
            else if (ONOrOFFShowString.Equals(strOFR))
            {
                strParameter = "-f close";
            }
            if (!string.IsNullOrEmpty(strParameter))
            {
                //PSCTools execution
                Utilities.RunStorageToolProc(strParameter);

                // update Firewall button
                UpdateFirewallButton();
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// UpdateToolStripSaveButtonEnable
        /// </summary>
        private void UpdateToolSaveButtonEnable()
        {
            // A no-op until a view is attached, and again once the weakly held view has been
            // collected.
            if (view != null)
            {
                // The Save button's current IsEnabled is passed to Utilities.IsDocumentTypeModify,
                // and the returned value becomes its new state.
                view.ToolButtonView.SaveButton.IsEnabled = Utilities.IsDocumentTypeModify(view.ToolButtonView.SaveButton.IsEnabled);
            }
        }

        #endregion

    }
}
