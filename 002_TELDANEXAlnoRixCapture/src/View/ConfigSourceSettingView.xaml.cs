/*
 * Code-behind for a scanner configuration view that lets the user pick a scanner and a driver
 * profile, and keeps the profile combo, the scan-parameter panel and several enable flags on the
 * view model in step with that choice. Load fills the lists and may start a one-shot timer that
 * later checks the stored profile against the driver's list. Every scanner or profile change runs
 * on the main window's dispatcher: the view model is updated, SetDefaultDriverProfile rebuilds the
 * combo and flags, and the save button is refreshed. Code that sets a combo's index itself raises
 * bIsSystemSelect first, so the selection handlers skip those changes. The file also holds a
 * template selector for combo items.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.View {

    public partial class ConfigSourceSettingView {
        /// <summary>
        /// One-shot timer created on load; its Elapsed handler, TimedEvent, runs once and then
        /// detaches and stops it.
        /// </summary>
        private System.Timers.Timer tTimer = null;
        private Window mainWin;
        /// <summary>
        /// Held in a field so that the exact delegate added to the main window's SizeChanged can be
        /// removed again on unload.
        /// </summary>
        private System.Windows.SizeChangedEventHandler sizeChangedEventHandler;
        /// <summary>
        /// True while code, not the user, changes a combo's selection; OnDriverProfileSelected and
        /// OnScannerSelected do nothing while it is set.
        /// </summary>
        private bool bIsSystemSelect;

        /// <summary>
        /// Null when the DataContext is not a ConfigSourceSettingViewModel, which is why several
        /// methods test VM before use.
        /// </summary>
        public ConfigSourceSettingViewModel VM {
            get { return this.DataContext as ConfigSourceSettingViewModel; }
        }

        public ConfigSourceSettingView() {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(WindowLoaded);

            MainWindow win = System.Windows.Application.Current.MainWindow as MainWindow;

            // Sizes the layout from the main window: for a height of 700, h = 560 and the row gets
            // 520; for a height of 100, h is -40, becomes 140, and the row gets 100. The line ends
            // 160 units short of the window's width.
            sizeChangedEventHandler = new System.Windows.SizeChangedEventHandler((param0, param1) =>
            {
                double h = win.RenderSize.Height - 140;

                if (h < 0)
                {
                    h = 140;
                }

                double w = h - 40;

                // Application wizard size = Application size(h-msg bar-own-bar)
                layoutRoot.Height = new GridLength(w);

                Line1.X2 = win.RenderSize.Width - 160;
            });
            win.SizeChanged += sizeChangedEventHandler;
            // Runs once at once, with null event args, so the layout is sized before the first
            // real resize.
            sizeChangedEventHandler(this, null);
            // Unsubscribing on unload stops the main window from holding this view and resizing it
            // after it has left the tree.
            this.Unloaded += new System.Windows.RoutedEventHandler((param0, param1) =>
            {
                if (sizeChangedEventHandler != null)
                {
                    win.SizeChanged -= sizeChangedEventHandler;
                }
            });

        }
        private void WindowLoaded(object sender, RoutedEventArgs ex)
        {
            VM.view = this;

            mainWin = System.Windows.Application.Current.MainWindow as MainWindow;

            // Same test as in ProfileSelect: iIndex is the colon position minus one, or 3 when
            // there is no colon or it comes first. For "001:Name" the colon is at 3, so iIndex is
            // 2 and the length check passes; a string without a colon needs at least 4 characters.
            int iIndex = VM.m_UsingdocumentProfileInfo.m_strProfileSelected.IndexOf(":");
            iIndex = ((iIndex >= 1) ? iIndex-1 : 3);
            if (!String.IsNullOrEmpty(VM.m_UsingdocumentProfileInfo.m_strScannerName) && (VM.m_UsingdocumentProfileInfo.m_strProfileSelected != null) && (VM.m_UsingdocumentProfileInfo.m_strProfileSelected.Length > iIndex))
            {
                ScannngAnimation.Visibility = Visibility.Visible;
                // Interval is left at the timer default and AutoReset is false, so TimedEvent
                // fires once, on a thread-pool thread, after Loaded has returned.
                tTimer = new System.Timers.Timer();
                tTimer.AutoReset = false;
                tTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.TimedEvent);
                tTimer.Start();
            }
            // Fill the scanner combo first, then the profile combo without asking the driver for
            // its profile list; the timer does that check later.
            this.SetDefaultScanner();
            this.SetDefaultDriverProfile(true, false);
            VM.UpdateScanParameterEnable();          //AutoCrop/scanMethod group enabled control
            VM.GetColorModeList();
            VM.GetResolutionList();
            VM.GetPaperSizeList();
            VM.GetPaperSupplyList();
            VM.GetContinuousScanList();
            VM.GetAfterScanCorrectionList();

            // A saved job in EDIT mode keeps its driver mode and profile fixed, so those groups
            // are locked and the scan parameters are shown; otherwise the parameters show only for
            // profiles that pass IsEDocDriverProfile.
            if (VM.m_bIsJobSaved && (VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT))
            {
                this.ScanParametersBorder.Visibility = Visibility.Visible;
                this.DriverModeBorder.IsEnabled = false;
                this.DriverProfileListBorder.IsEnabled = false;
                this.DriverProfileListButtonStackPanel.IsEnabled = false;
            }
            else
            {
                this.ScanParametersBorder.Visibility = (IsEDocDriverProfile(VM.m_UsingdocumentProfileInfo.m_strProfileSelected) ? Visibility.Visible : Visibility.Hidden);
                this.DriverModeBorder.IsEnabled = true;
                this.DriverProfileListBorder.IsEnabled = true;
                this.DriverProfileListButtonStackPanel.IsEnabled = true;
            }

            if (GlobalVariablesModel.IsPSCProVersion() && (Util.Utilities.Instance.GetDriverType() == Proc.Interface.Bean.DocumentTypeBean.DRIVER_TYPE.TWAIN))
            {
                this.ScanParametersBorder.Width = 490;
            }
            else
            {
                this.ScanParametersBorder.Width = 410;
            }

            //Set save valuetool save button status.
            ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(VM.m_ReadOnlydocumentProfile, VM.m_UsingdocumentProfileInfo, VM.m_bIsDocumentTypeModify);
        }

        /// <summary>
        /// Write-only, so code outside this class can raise or clear the guard that the selection
        /// handlers check.
        /// </summary>
        public bool BIsSystemSelect
        {
            set { bIsSystemSelect = value; }
        }

        /// <summary>
        /// The flag stays raised while SelectedIndex is set to 0, so OnScannerSelected does not
        /// treat this as a user choice.
        /// </summary>
        private void SetDefaultScanner()
        {
            this.bIsSystemSelect = true;
            if (VM != null)
            {
                VM.SetDefaultScanner();
                this.ComboScannerList.SelectedIndex = 0;
            }
            this.bIsSystemSelect = false;
        }

        /// <summary>
        /// Rebuilds the profile combo as a new collection holding one entry: the "select a profile"
        /// placeholder when no profile is set, otherwise the current profile's display name,
        /// prefixed with "*" when VM.m_bIsEditDriverProfile is set. ProfileSelect later puts the
        /// full list back. It then sets the save, rename and edit flags for that profile.
        /// isStopMonitor is passed through to GetScannerProfileList.
        /// </summary>
        public void SetDefaultDriverProfile(bool isStopMonitor, bool doCheckProfileIsExist = true)
        {
            this.bIsSystemSelect = true;

            if (VM != null)
            {
                this.VM.DriverProfileList = new System.Collections.ObjectModel.ObservableCollection<string>();
                if (this.VM.m_UsingdocumentProfileInfo.m_strProfileSelected.Equals(String.Empty))
                {
                    this.VM.DriverProfileList.Add(Properties.Strings.ConfigProfileSelected);
                }
                else
                {
                    try
                    {
                        // With the check on, a stored profile the scanner no longer lists is
                        // replaced by the first listed one. This does not happen when the list is
                        // empty or when the stored profile's index is "000". Any exception leaves
                        // the stored profile as it is.
                        if (doCheckProfileIsExist)
                        {
                            List<string> profileNameList = new List<string>();
                            profileNameList.AddRange(this.VM.iDocumentTypeBean.GetScannerProfileList(ref VM.m_UsingdocumentProfileInfo, true, isStopMonitor));
                            if ((profileNameList.IndexOf(VM.m_UsingdocumentProfileInfo.m_strProfileSelected) < 0) &&
                                (!CommonFunc.GetDriverProfileIndexFromName(VM.m_UsingdocumentProfileInfo.m_strProfileSelected).Equals("000")) &&
                                (profileNameList.Count > 0))
                            {
                                VM.m_UsingdocumentProfileInfo.m_strProfileSelected = profileNameList[0];
                            }
                        }
                    }
                    catch { }
                    if (this.VM.m_bIsEditDriverProfile)
                    {
                        this.VM.DriverProfileList.Add(CommonFunc.ConvertDriverProfileName(this.VM.m_UsingdocumentProfileInfo.m_strProfileSelected, false).Insert(0, "*"));
                    }
                    else
                    {
                        this.VM.DriverProfileList.Add(CommonFunc.ConvertDriverProfileName(this.VM.m_UsingdocumentProfileInfo.m_strProfileSelected, false));
                    }
                }
                // Chosen while bIsSystemSelect is true, so OnDriverProfileSelected ignores this
                // change.
                this.ComboDriverProfileList.SelectedIndex = 0;
            }
            this.bIsSystemSelect = false;

            // Flag rules: no profile or no scanner turns all three off. Otherwise edit is on;
            // TWAIN enables rename, and enables save unless the index is "000"; other driver types
            // disable both. A profile that passes IsEDocDriverProfile always disables save and
            // shows the scan parameters.
            if ((VM.m_UsingdocumentProfileInfo.m_strProfileSelected.Equals(String.Empty)) ||
                (VM.m_UsingdocumentProfileInfo.m_strScannerName.Equals(String.Empty)))
            {
                VM.IsEnabledSaveProfile = false;
                VM.IsEnabledRenameProfile = false;
                VM.IsEnabledEditProfile = false;
            }
            else
            {
                VM.IsEnabledEditProfile = true;
                this.ScanParametersBorder.Visibility = (VM.m_bIsJobSaved && VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT) ? Visibility.Visible : Visibility.Hidden;
                if (Util.Utilities.Instance.GetDriverType() == Proc.Interface.Bean.DocumentTypeBean.DRIVER_TYPE.TWAIN)
                {
                    VM.IsEnabledRenameProfile = true;
                    // SelectedItem is the display name added above; converting it back with true
                    // gives the name whose index is tested.
                    var profileName = CommonFunc.ConvertDriverProfileName(this.ComboDriverProfileList.SelectedItem.ToString(), true);
                    VM.IsEnabledSaveProfile = !(CommonFunc.GetDriverProfileIndexFromName(profileName).Equals("000"));
                }
                else
                {
                    VM.IsEnabledRenameProfile = false;
                    VM.IsEnabledSaveProfile = false;
                }
                //if Profile is eDoc, set Edit mode is disable
                if (IsEDocDriverProfile(VM.m_UsingdocumentProfileInfo.m_strProfileSelected))
                {
                    VM.IsEnabledSaveProfile = false;
                    this.ScanParametersBorder.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread, so all UI and view-model work goes through the main window's
        /// dispatcher; Invoke blocks until the delegate is done, and the "" argument only fills the
        /// Action&lt;string&gt; parameter.
        /// </summary>
        private void TimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            App.mainWin.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action<string>((s) => {
                string[] strDriverProfileList = VM.GetDriverProfileList(true);
                if ((strDriverProfileList != null) && (strDriverProfileList.Length > 0))
                {
                    // For ISIS, a first entry whose index starts with "000" is replaced by the
                    // "current setting" text, and that text is what later lines compare and may
                    // store.
                    if ((Util.Utilities.Instance.GetDriverType() == Proc.Interface.Bean.DocumentTypeBean.DRIVER_TYPE.ISIS) && (strDriverProfileList[0].StartsWith("000")) )
                    {
                        strDriverProfileList[0] = Properties.Strings.CurrentSetting;
                    }
                    string strProfileSelectIndex = CommonFunc.GetDriverProfileIndexFromName(VM.m_UsingdocumentProfileInfo.m_strProfileSelected);
                    int nIndexSelectADF = -1;
                    bool isFind = false;
                    // The loop stops at the first entry that either equals the stored profile's
                    // display name or has an index starting with the stored index. An earlier
                    // index match therefore wins over a later exact match.
                    for (int i = 0; i < strDriverProfileList.Length; i++)
                    {
                        if (strDriverProfileList[i].Equals(CommonFunc.ConvertDriverProfileName(VM.m_UsingdocumentProfileInfo.m_strProfileSelected, false)))
                        {
                            isFind = true;
                            break;
                        }
                        if (CommonFunc.ConvertDriverProfileNameIndex(strDriverProfileList[i], true).StartsWith(strProfileSelectIndex))
                        {
                            nIndexSelectADF = i;
                            break;
                        }
                    }
                    // When there is no exact match, the stored profile becomes the index match, or
                    // else the first entry. It is then applied to the view model and the combo is
                    // rebuilt without asking the driver again.
                    if (!isFind)
                    {
                        if (nIndexSelectADF != -1)
                        {
                            VM.m_UsingdocumentProfileInfo.m_strProfileSelected = CommonFunc.ConvertDriverProfileName(strDriverProfileList[nIndexSelectADF], true);
                        }
                        else
                        {
                            VM.m_UsingdocumentProfileInfo.m_strProfileSelected = strDriverProfileList[0];
                        }
                        VM.SetSelectedDriverProfile(VM.m_UsingdocumentProfileInfo.m_strProfileSelected, true, true);
                        SetDefaultDriverProfile(true, false);
                    }
                }
                ScannngAnimation.Visibility = Visibility.Hidden;
            }), "");
            // Removing a new delegate for the same method and target detaches the original
            // handler, since delegates compare by target and method.
            tTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.TimedEvent);
            tTimer.Stop();
        }

        /// <summary>
        /// Reloads the driver profile list and selects the stored profile in it. orgL keeps the
        /// full list because SetDefaultDriverProfile swaps VM.DriverProfileList for a one-item
        /// collection. The guard stays raised for the whole run, so selections made here do not
        /// reach OnDriverProfileSelected.
        /// </summary>
        private void ProfileSelect(object sender, EventArgs e) {
            ScannngAnimation.Visibility = Visibility.Visible;
            bIsSystemSelect = true;
            try
            {
                App.mainWin.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action<string>((s) => {
                    VM.GetDriverProfileList(true);
                    ObservableCollection<string> orgL = VM.DriverProfileList;
                    // The list is read from VM.DriverProfileList after GetDriverProfileList; with
                    // nothing to show, the guard and animation are reset before returning.
                    if ((VM.DriverProfileList == null) || (VM.DriverProfileList.Count <= 0))
                    {
                        this.bIsSystemSelect = false;
                        ScannngAnimation.Visibility = Visibility.Hidden;
                        return;
                    }
                    string strSearch = VM.m_UsingdocumentProfileInfo.m_strProfileSelected;
                    int index = -1;
                    int indexADF = -1;

                    int iIndex = strSearch.IndexOf(":");
                    iIndex = ((iIndex >= 1) ? iIndex - 1 : 3);
                    // A stored name too short for the test, such as an empty one, skips the search
                    // and falls through to the placeholder branch.
                    if (strSearch.Length > iIndex)
                    {
                        string strProfileSelectIndex = CommonFunc.GetDriverProfileIndexFromName(strSearch);
                        // An edited profile is shown with a "*" prefix, so the search key gets the
                        // same prefix before conversion so that it can equal the converted combo
                        // entries.
                        if (VM.m_bIsEditDriverProfile)
                        {
                            strSearch = CommonFunc.ConvertDriverProfileName(strSearch.Insert(0, "*"), true);
                        }
                        for (int searchCount = 0; searchCount < VM.DriverProfileList.Count; searchCount++)
                        {
                            string strTemp = CommonFunc.ConvertDriverProfileName(VM.DriverProfileList[searchCount], true);
                            if (strSearch.CompareTo(strTemp) == 0)
                            {
                                index = searchCount;
                                break;
                            }
                            else if (CommonFunc.ConvertDriverProfileNameIndex(VM.DriverProfileList[searchCount], true).StartsWith(strProfileSelectIndex))
                            {
                                indexADF = searchCount;
                                break;
                            }
                        }
                    }
                    if (index >= 0)
                    {
                        ComboDriverProfileList.SelectedIndex = index;
                    }
                    else if (indexADF >= 0)
                    {
                        VM.m_UsingdocumentProfileInfo.m_strProfileSelected = CommonFunc.ConvertDriverProfileName(VM.DriverProfileList[indexADF], true);
                        VM.SetSelectedDriverProfile(VM.m_UsingdocumentProfileInfo.m_strProfileSelected, true, true);
                        SetDefaultDriverProfile(true, false);
                        VM.DriverProfileList = orgL;
                        ComboDriverProfileList.SelectedIndex = indexADF;
                    }
                    else
                    {
                        // No match: the selection is cleared and the placeholder is put at the top
                        // of the full list, then selected.
                        VM.m_UsingdocumentProfileInfo.m_strProfileSelected = string.Empty;
                        orgL.Insert(0, Properties.Strings.ConfigProfileSelected);
                        VM.DriverProfileList = orgL;
                        ComboDriverProfileList.SelectedIndex = 0;
                    }
                    UpdateToolSaveButtonEnable();
                    ScannngAnimation.Visibility = Visibility.Hidden;
                    bIsSystemSelect = false;
                }), "");
            }
            catch (Exception ex)
            {
                bIsSystemSelect = false;
                ScannngAnimation.Visibility = Visibility.Hidden;
                LoggerPSC.Default.Error(String.Format("Failed to ProfileSelect.ErrorCode:{0}", ex.Message));
            }
            
        }
        /// <summary>
        /// Reloads the scanner list on the dispatcher and refreshes the save button, with the guard
        /// raised during the reload.
        /// </summary>
        private void ScannerSelect(object sender, EventArgs e) {
            try
            {
                ScannngAnimation.Visibility = Visibility.Visible;
                bIsSystemSelect = true;

                App.mainWin.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action<string>((s) => {
                    VM.GetScannerList();
                    if ((VM.ScannerNameList == null) || (VM.ScannerNameList.Count <= 0))
                    {
                        this.bIsSystemSelect = false;
                        ScannngAnimation.Visibility = Visibility.Hidden;
                        return;
                    }
                    UpdateToolSaveButtonEnable();
                    ScannngAnimation.Visibility = Visibility.Hidden;
                    bIsSystemSelect = false;
                }), "");
            }
            catch (Exception ex)
            {
                bIsSystemSelect = false;
                ScannngAnimation.Visibility = Visibility.Hidden;
                LoggerPSC.Default.Error(String.Format("Failed to ScannerSelect.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Runs only for user changes with an item selected. It opens the scanner, and if the
        /// chosen profile differs from the stored one it applies that profile, rebuilds the combo
        /// and sets the same flags as SetDefaultDriverProfile. The TWAIN monitor is always stopped
        /// afterwards.
        /// </summary>
        private void OnDriverProfileSelected(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if ((!bIsSystemSelect) && (this.ComboDriverProfileList.SelectedItem != null))
            {
                ScannngAnimation.Visibility = Visibility.Visible;

                App.mainWin.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action<string>((s) => {
                    string scannerName = string.Empty;
                    try
                    {
                        // Captured before anything can throw, so the error message can name the
                        // scanner in use.
                        scannerName = VM.m_UsingdocumentProfileInfo.m_strScannerName;
                        VM.iDocumentTypeBean.CheckOpenScanner(false);

                        var strTemp = CommonFunc.ConvertDriverProfileName(this.ComboDriverProfileList.SelectedItem.ToString(), true);
                        // The combo shows display names; converting with true yields the form
                        // stored in m_strProfileSelected, so both sides are compared in the same
                        // form.
                        if (!string.IsNullOrEmpty(strTemp) && !strTemp.Equals(VM.m_UsingdocumentProfileInfo.m_strProfileSelected))
                        {
                            VM.m_UsingdocumentProfileInfo.m_strProfileSelected = strTemp;
                            VM.SetSelectedDriverProfile(strTemp, false, true);
                            SetDefaultDriverProfile(true, false);
                            if (strTemp != string.Empty)
                            {
                                VM.IsEnabledEditProfile = true;
                                this.ScanParametersBorder.Visibility = (VM.m_bIsJobSaved && VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT) ? Visibility.Visible : Visibility.Hidden;
                                if (Util.Utilities.Instance.GetDriverType() == Proc.Interface.Bean.DocumentTypeBean.DRIVER_TYPE.TWAIN)
                                {
                                    VM.IsEnabledRenameProfile = true;
                                    VM.IsEnabledSaveProfile = !(CommonFunc.GetDriverProfileIndexFromName(strTemp).Equals("000"));
                                }
                                else
                                {
                                    VM.IsEnabledRenameProfile = false;
                                    VM.IsEnabledSaveProfile = false;
                                }
                                //if Profile is eDoc, set Edit mode is disable
                                if (IsEDocDriverProfile(VM.m_UsingdocumentProfileInfo.m_strProfileSelected))
                                {
                                    VM.IsEnabledSaveProfile = false;
                                    this.ScanParametersBorder.Visibility = Visibility.Visible;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string strMessage = Util.Utilities.Instance.GetScannerNotFoundMsg(scannerName, Proc.Interface.Bean.PSCLicense.LicenseTypes.STATION, false);
                        Util.Utilities.Instance.PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        // On failure the combo is rebuilt with the existence check on, which may
                        // fall back to the scanner's first listed profile.
                        SetDefaultDriverProfile(true);
                        LoggerPSC.Default.Error(String.Format("Failed to OnDriverProfileSelected.ErrorCode:{0}", ex.Message));
                    }
                    finally
                    {
                        // Stopping the monitor has its own try so a failure there is logged
                        // without hiding the result of the selection.
                        try
                        {
                            VM.iDocumentTypeBean.StopTwainMonitor();
                        }
                        catch (Exception ex1)
                        {
                            LoggerPSC.Default.Error(String.Format("Failed to OnDriverProfileSelected.ErrorCode:{0}", ex1.Message));
                        }
                    }
                    UpdateToolSaveButtonEnable();
                    ScannngAnimation.Visibility = Visibility.Hidden;
                }), "");
            }
        }

        /// <summary>
        /// Index bounds are checked against ScannerNameList, while the name is read from
        /// ScannerNameListOrg at the same index; the two lists must stay aligned, and a failed read
        /// shows a scanner-not-found message and returns.
        /// </summary>
        private void OnScannerSelected(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!bIsSystemSelect && VM != null && ComboScannerList.SelectedIndex >= 0 && ComboScannerList.SelectedIndex < VM.ScannerNameList.Count)
                {
                    string msg;
                    string strNewScannerName = string.Empty;
                    ScannngAnimation.Visibility = Visibility.Visible;
                    try
                    {
                        strNewScannerName = VM.ScannerNameListOrg[ComboScannerList.SelectedIndex].TextSettings;
                    }
                    catch (Exception ex)
                    {
                        msg = Util.Utilities.Instance.GetScannerNotFoundMsg(strNewScannerName, Proc.Interface.Bean.PSCLicense.LicenseTypes.STATION, false);
                        Util.Utilities.Instance.PSCMessageBox(msg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        LoggerPSC.Default.Error(String.Format("Failed to OnScannerSelected.ErrorCode:{0}", ex.Message));
                        return;
                    }
                    
                    Proc.Interface.Bean.DocumentTypeBean.DRIVER_TYPE newDriverType = VM.ScannerNameList[ComboScannerList.SelectedIndex].DriverType;

                    App.mainWin.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action<string>((s) => {
                        // The old driver type and scanner name are saved first so the catch block
                        // can put both back.
                        Proc.Interface.Bean.DocumentTypeBean.DRIVER_TYPE oldDriverType = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetDriverType();
                        string OldScannerName = VM.m_UsingdocumentProfileInfo.m_strScannerName;
                        try
                        {
                            // The driver type is set before the scanner name. A driver-type change
                            // clears the stored profile, so the scanner's own selected profile
                            // from GetSelectedDriveProfile is used.
                            VM.iDocumentTypeBean.SetDriverType(newDriverType);
                            VM.iDocumentTypeBean.SetScannerName(ref VM.m_UsingdocumentProfileInfo, false, strNewScannerName, true);
                            if (oldDriverType != newDriverType)
                            {
                                VM.UpdateDriverTypeChangedShow();
                                VM.m_UsingdocumentProfileInfo.m_strProfileSelected = ""; //also clear selected on UsingdocumentProfileInfol
                            }
                            VM.SetDeviceEnable(strNewScannerName);
                            var newPrfileName = VM.GetSelectedDriveProfile(false);
                            //check default profile
                            if (VM.m_UsingdocumentProfileInfo.m_strProfileSelected == string.Empty && newPrfileName != string.Empty && !newPrfileName.Equals(VM.m_UsingdocumentProfileInfo.m_strProfileSelected))
                            {
                                VM.m_UsingdocumentProfileInfo.m_strProfileSelected = newPrfileName;
                            }
                            VM.SetSelectedDriverProfile(VM.m_UsingdocumentProfileInfo.m_strProfileSelected, false, true);
                            SetDefaultDriverProfile(true);
                        }
                        catch (Exception ex)
                        {
                            // Rollback restores the old name and driver type and resets the
                            // scanner with "DEFAULT". It then shows the error and rebuilds the
                            // scanner combo, whose first item is selected under the guard.
                            VM.m_UsingdocumentProfileInfo.m_strScannerName = OldScannerName;
                            try
                            {
                                VM.iDocumentTypeBean.SetDriverType(oldDriverType);
                                VM.iDocumentTypeBean.SetScannerName(ref VM.m_UsingdocumentProfileInfo, true, "DEFAULT", false);
                            }
                            catch (Exception ex1)
                            {
                                LoggerPSC.Default.Error(String.Format("Failed to OnScannerSelected.ErrorCode:{0}", ex1.Message));
                            }
                            msg = Util.Utilities.Instance.GetScannerNotFoundMsg(strNewScannerName, Proc.Interface.Bean.PSCLicense.LicenseTypes.STATION, false);
                            Util.Utilities.Instance.PSCMessageBox(msg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            this.SetDefaultScanner();
                            LoggerPSC.Default.Error(String.Format("Failed to OnScannerSelected.ErrorCode:{0}", ex.Message));
                        }
                        finally
                        {
                            try
                            {
                                VM.iDocumentTypeBean.StopTwainMonitor();
                            }
                            catch (Exception ex1)
                            {
                                LoggerPSC.Default.Error(String.Format("Failed to OnScannerSelected.ErrorCode:{0}", ex1.Message));
                            }
                        }
                        UpdateToolSaveButtonEnable();
                        ScannngAnimation.Visibility = Visibility.Hidden;
                    }), "");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The release-after-scan checkbox is disabled whenever ConfigCheckFunc.IsUseSeparator
        /// reports that the batch separator is in use.
        /// </summary>
        private void CheckIsReleaseAfterScanCheckBoxIsEnable()
        {
            if (VM != null)
            {
                ReleaseAfterScanCBX.IsEnabled = !ConfigCheckFunc.IsUseSeparator(VM.m_UsingdocumentProfileInfo.BatchSeparator);
                
            }
        }

        /// <summary>
        /// Feeds the button's current enabled state back in as the third argument.
        /// </summary>
        private void UpdateToolSaveButtonEnable()
        {
            ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(VM.m_ReadOnlydocumentProfile, VM.m_UsingdocumentProfileInfo, ToolButtonView.SaveButton.IsEnabled);
        }

        /// <summary>
        /// Runs ConvertDriverProfileNameIndex on the name, then keeps the trimmed text before the
        /// first colon. It returns true when that text has at least four characters: "0001:A" gives
        /// "0001" and true, "001:A" gives "001" and false. No colon, null or empty gives false.
        /// </summary>
        private bool IsEDocDriverProfile(string profileName)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(profileName))
            {
                var strIndex = CommonFunc.ConvertDriverProfileNameIndex(profileName, true);
                int idx = strIndex.IndexOf(":");
                if (idx > -1)
                {
                    strIndex = strIndex.Remove(idx).Trim();
                    result = strIndex.Length >= 4;
                }
            }
            return result;
        }
    }


    /// <summary>
    /// Picks "AddressComboCollapsed" for the presenter inside a closed ComboBox, whose
    /// TemplatedParent is the ComboBox, and "AddressComboExpanded" for presenters in the drop-down
    /// items. The container must be a ContentPresenter, or the cast throws, and FindResource throws
    /// if a key is not found.
    /// </summary>
    public class AddressTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ContentPresenter presenter = (ContentPresenter)container;
            if (presenter.TemplatedParent is ComboBox)
            {
                return (DataTemplate)presenter.FindResource("AddressComboCollapsed");
            }
            else
            {
                return (DataTemplate)presenter.FindResource("AddressComboExpanded");
            }
        }
    }
}
