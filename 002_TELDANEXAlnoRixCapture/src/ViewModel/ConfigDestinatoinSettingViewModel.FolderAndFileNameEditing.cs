/*
 * Edits the folder path and file name template fields of a destination-setting view model, and
 * opens the sub-panels and dialogs that supply their values. SetNewFileName turns a picked menu
 * item into either a whole replacement string from a folder browser or a bracketed placeholder
 * token. SetNewFolderOrFileName then writes that into whichever of six fields the context menu
 * name selects, inserting at a stored caret index when one is set. For FTP destinations, the
 * browse item instead lists remote folders into FtpFolderList and shows a folder panel without
 * touching the field. AccessSetting opens the SharePoint, FTP, network folder or external
 * application panel according to the destination flags, the application commands save or drop that
 * panel's values, and the SharePoint properties trim input and shorten library names to their last
 * path segment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;

using WinForms = System.Windows.Forms;

using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Class Name:    ConfigDestinatoinSettingViewModel<br>
    ///	Function:   Class destination setting
    /// </summary>
    public partial class ConfigDestinatoinSettingViewModel : WorkspaceViewModel
    {
        #region "Function"
        /// <summary>
        /// Get the default Folder path or file name
        /// </summary>
        /// <returns></returns>
        private string GetDeafultFolderOrFileName(string ContextName)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Stays empty when ContextName matches none of the six menu names, so callers get an
            // empty string for an unknown menu.
            string strFolderorFilename = String.Empty;
            if (ContextName.Equals(view.SharpOneFolderContextMenu.Name) ||
                ContextName.Equals(view.SharpTwoFolderContextMenu.Name) ||
                ContextName.Equals(view.SharpThreeFolderContextMenu.Name))
            {
                // The three folder menus default to the shared Documents folder of all users
                // (SpecialFolder.CommonDocuments), resolved at call time.
                strFolderorFilename = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments);
            }
            else if (ContextName.Equals(view.SharpOneFileNameContextMenu.Name) ||
                     ContextName.Equals(view.SharpTwoFileNameContextMenu.Name) ||
                     ContextName.Equals(view.SharpThreeFileNameContextMenu.Name))
            {
                // The three file name menus default to "Doc" followed by the first naming rule in
                // angle brackets; a first rule of "X" would give "Doc<X>".
                strFolderorFilename = "Doc<" + CommonFunc.FILENAME_RULES_LIST[0] + ">";
            }
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return strFolderorFilename;
        }

        /// <summary>
        /// set new folder path or file name
        /// </summary>
        /// <returns></returns>
        private void SetNewFolderOrFileName(string ContextName, string NewString, string AddString)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // An exception in any branch is logged and swallowed before the assignment runs, so
            // the field keeps its previous text; one source is Insert when a stored index is below
            // -1.
            try
            {
                // All six branches follow the same rule: a non-empty AddString is inserted or
                // appended, otherwise a non-empty NewString replaces the field, and when both are
                // empty nothing changes. AddString wins when both are set.
                if (ContextName.Equals(view.SharpOneFileNameContextMenu.Name))
                {
                    if (!string.IsNullOrEmpty(AddString))
                    {
                        // An index of -1 means no caret position is recorded, so the token is
                        // appended to the end instead of inserted.
                        if (m_iSharpOneNameIndex != -1)
                        {
                            // Clamps a stale index to the current length so Insert gets a valid
                            // position after the text has shrunk; e.g. index 12 on a 9-character
                            // name becomes 9, which turns the insertion into an append.
                            if (m_iSharpOneNameIndex > SharpOneFileName.Length)
                            {
                                m_iSharpOneNameIndex = SharpOneFileName.Length;
                            }
                            // An empty field simply takes the token, whatever the stored index
                            // was.
                            if (SharpOneFileName.Equals(string.Empty))
                            {
                                SharpOneFileName = AddString;
                            }
                            else
                            {
                                SharpOneFileName = SharpOneFileName.Insert(m_iSharpOneNameIndex, AddString);
                            }
                            // Moves the index past the inserted token so a second token lands
                            // after the first; inserting "<User Name>" (11 characters) at index 4
                            // leaves the index at 15.
                            m_iSharpOneNameIndex += AddString.Length;
                        }
                        else
                        {
                            SharpOneFileName += AddString;
                        }
                    }
                    else if (!string.IsNullOrEmpty(NewString))
                    {
                        SharpOneFileName = NewString;
                    }
                }
                else if (ContextName.Equals(view.SharpOneFolderContextMenu.Name))
                {
                    // Same rule as the file name branch above, applied to the first folder path
                    // and its own index m_iSharpOneFolderIndex.
                    if (!string.IsNullOrEmpty(AddString))
                    {
                        if (m_iSharpOneFolderIndex != -1)
                        {
                            if (m_iSharpOneFolderIndex > SharpOneFolderPath.Length)
                            {
                                m_iSharpOneFolderIndex = SharpOneFolderPath.Length;
                            }
                            if (SharpOneFolderPath.Equals(string.Empty))
                            {
                                SharpOneFolderPath = AddString;
                            }
                            else
                            {
                                SharpOneFolderPath = SharpOneFolderPath.Insert(m_iSharpOneFolderIndex, AddString);
                            }
                            m_iSharpOneFolderIndex += AddString.Length;
                        }
                        else
                        {
                            SharpOneFolderPath += AddString;
                        }
                    }
                    else if (!string.IsNullOrEmpty(NewString))
                    {
                        SharpOneFolderPath = NewString;
                    }
                }
                else if (ContextName.Equals(view.SharpTwoFolderContextMenu.Name))
                {
                    // Second folder path, with its own index kept apart from the other five
                    // fields.
                    if (!string.IsNullOrEmpty(AddString))
                    {
                        if (m_iSharpTwoFolderIndex != -1)
                        {
                            if (m_iSharpTwoFolderIndex > SharpTwoFolderPath.Length)
                            {
                                m_iSharpTwoFolderIndex = SharpTwoFolderPath.Length;
                            }
                            if (SharpTwoFolderPath.Equals(string.Empty))
                            {
                                SharpTwoFolderPath = AddString;
                            }
                            else
                            {
                                SharpTwoFolderPath = SharpTwoFolderPath.Insert(m_iSharpTwoFolderIndex, AddString);
                            }
                            m_iSharpTwoFolderIndex += AddString.Length;
                        }
                        else
                        {
                            SharpTwoFolderPath += AddString;
                        }
                    }
                    else if (!string.IsNullOrEmpty(NewString))
                    {
                        SharpTwoFolderPath = NewString;
                    }
                }
                else if (ContextName.Equals(view.SharpTwoFileNameContextMenu.Name))
                {
                    // Second file name, using m_iSharpTwoNameIndex.
                    if (!string.IsNullOrEmpty(AddString))
                    {
                        if (m_iSharpTwoNameIndex != -1)
                        {
                            if (m_iSharpTwoNameIndex > SharpTwoFileName.Length)
                            {
                                m_iSharpTwoNameIndex = SharpTwoFileName.Length;
                            }
                            if (SharpTwoFileName.Equals(string.Empty))
                            {
                                SharpTwoFileName = AddString;
                            }
                            else
                            {
                                SharpTwoFileName = SharpTwoFileName.Insert(m_iSharpTwoNameIndex, AddString);
                            }
                            m_iSharpTwoNameIndex += AddString.Length;
                        }
                        else
                        {
                            SharpTwoFileName += AddString;
                        }
                    }
                    else if (!string.IsNullOrEmpty(NewString))
                    {
                        SharpTwoFileName = NewString;
                    }
                }
                else if (ContextName.Equals(view.SharpThreeFolderContextMenu.Name))
                {
                    // Third folder path, using m_iSharpThreeFolderIndex.
                    if (!string.IsNullOrEmpty(AddString))
                    {
                        if (m_iSharpThreeFolderIndex != -1)
                        {
                            if (m_iSharpThreeFolderIndex > SharpThreeFolderPath.Length)
                            {
                                m_iSharpThreeFolderIndex = SharpThreeFolderPath.Length;
                            }
                            if (SharpThreeFolderPath.Equals(string.Empty))
                            {
                                SharpThreeFolderPath = AddString;
                            }
                            else
                            {
                                SharpThreeFolderPath = SharpThreeFolderPath.Insert(m_iSharpThreeFolderIndex, AddString);
                            }
                            m_iSharpThreeFolderIndex += AddString.Length;
                        }
                        else
                        {
                            SharpThreeFolderPath += AddString;
                        }
                    }
                    else if (!string.IsNullOrEmpty(NewString))
                    {
                        SharpThreeFolderPath = NewString;
                    }
                }
                else if (ContextName.Equals(view.SharpThreeFileNameContextMenu.Name))
                {
                    // Third file name, using m_iSharpThreeNameIndex.
                    if (!string.IsNullOrEmpty(AddString))
                    {
                        if (m_iSharpThreeNameIndex != -1)
                        {
                            if (m_iSharpThreeNameIndex > SharpThreeFileName.Length)
                            {
                                m_iSharpThreeNameIndex = SharpThreeFileName.Length;
                            }
                            if (SharpThreeFileName.Equals(string.Empty))
                            {
                                SharpThreeFileName = AddString;
                            }
                            else
                            {
                                SharpThreeFileName = SharpThreeFileName.Insert(m_iSharpThreeNameIndex, AddString);
                            }
                            m_iSharpThreeNameIndex += AddString.Length;
                        }
                        else
                        {
                            SharpThreeFileName += AddString;
                        }
                    }
                    else if (!string.IsNullOrEmpty(NewString))
                    {
                        SharpThreeFileName = NewString;
                    }
                }
            }
            catch (Exception exc)
            {
                LoggerPSC.Default.Error(
                    (string.Format("Failed to SetNewFolderOrFileName.ErrorCode:{0}", exc.Message)));
            }
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set the new folder or file name
        /// </summary>
        /// <returns></returns>
        public void SetNewFileName(string ItemName, string ContextName, string EnvironmentValue = "")
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // For the browse item on a non-FTP destination only NewString is set, and for a token
            // item only addString; the FTP browse path and an unrecognized ItemName leave both
            // empty, so the final call changes nothing.
            string NewString = string.Empty, addString = string.Empty;

            if (ItemName.Equals(Strings.SettingButtonBrowse)) //Folder Path
            {
                // On an FTP destination the browse item edits no text; it lists the remote folders
                // and opens a picker panel instead.
                if (DestinationFtp)
                {
                    if (view != null)
                    {
                        // Closes all six context menus and shows the busy animation before the
                        // network listing starts.
                        view.isbtnMenuFolderLostFoucs = true;
                        this.SharpOneFolderContextMenuIsOpen = false; ;
                        this.SharpOneFileNameContextMenuIsOpen = false;
                        this.SharpTwoFolderContextMenuIsOpen = false;
                        this.SharpTwoFileNameContextMenuIsOpen = false;
                        this.SharpThreeFolderContextMenuIsOpen = false;
                        this.SharpThreeFileNameContextMenuIsOpen = false;
                        view.ScannngAnimation.Visibility = Visibility.Visible;
                    }
                    // When the stored FTP settings fail this check, the animation is hidden and
                    // the method returns early, skipping SetNewFolderOrFileName and the
                    // end-of-branch cleanup.
                    if (Util.Utilities.Instance.CheckFtpSettings(m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings))
                    {
                        try
                        {
                            Ftp ftp = m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings;
                            // Builds ftpFolder from the profile's host, user name, password,
                            // anonymous flag and email addresses; it is stored in a field, so the
                            // instance outlives this call.
                            ftpFolder = new FtpFolder(ftp.m_strFtpHostName, ftp.m_strFtpUserName, ftp.m_strFtpPassword, ftp.m_bDoFtpAnonymous, ftp.m_strEmailAddresses);
                            string[] list = ftpFolder.GetDirectoryList();

                            // A null or empty listing opens no panel and falls through to hiding
                            // the animation.
                            if (list != null && list.Count() > 0)
                            {
                                // Replaces the collection as a whole; its setter raises the
                                // FtpFolderList change for bound views.
                                FtpFolderList = new ObservableCollection<PropertyNodeItem>();

                                // The tree has one root named after the host, with one child per
                                // non-empty directory entry; FullName joins them with "/", e.g.
                                // host H and entry "scans" give "H/scans".
                                PropertyNodeItem hostItem = new PropertyNodeItem();
                                hostItem.DisplayName = m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings.m_strFtpHostName;
                                hostItem.FullName = hostItem.DisplayName;

                                foreach (var item in list)
                                {
                                    if (!item.Equals(string.Empty))
                                    {
                                        PropertyNodeItem subItem = new PropertyNodeItem();
                                        subItem.DisplayName = item;
                                        subItem.FullName = hostItem.FullName + @"/" + subItem.DisplayName;
                                        hostItem.Children.Add(subItem);
                                    }
                                }

                                FtpFolderList.Add(hostItem);

                                // Clears the chosen folder so EnabledFtpFolderBtnOK reports false
                                // until a folder is picked, matching the OK button disabled below,
                                // and records which menu asked in m_strFtpContextMenuName.
                                m_strFtpFolder = string.Empty;
                                m_strFtpContextMenuName = ContextName;
                                BackgroudShow = Visibility.Visible;
                                // Caps the panel at the root height minus 216, and only when the
                                // root is taller than 216 so the cap stays positive; a 600-high
                                // root gives a 384 maximum.
                                if (view.layoutRoot.ActualHeight > 216)
                                {
                                    view.FtpFolderSettings.MaxHeight = view.layoutRoot.ActualHeight - 216;
                                }
                                ShowFtpFolderSettings = Visibility.Visible;
                                view.ButtonFtpFolderOk.IsEnabled = false;
                            }
                        }
                        catch (Exception exc)
                        {
                            // A connection or listing failure shows an error box and is logged;
                            // control then continues to hide the animation.
                            Util.Utilities.Instance.PSCMessageBox(Strings.MsgFailedConnectFTP, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            LoggerPSC.Default.Error(
                                (string.Format("Failed to SetNewFileName.ErrorCode:{0}", exc.Message)));
                        }
                    }
                    else
                    {
                        if (view != null)
                        {
                            view.ScannngAnimation.Visibility = Visibility.Hidden;
                        }
                        LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }


                    // Reached after a listing, an empty listing or a caught failure, so the busy
                    // animation is hidden in each of these cases.
                    if (view != null)
                    {
                        view.ScannngAnimation.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    // The folder browser starts from GetFolderOrFileName(ContextName); on cancel
                    // that same value comes back, so a non-empty value is written back to the
                    // field unchanged.
                    NewString = ShowBrowserPathDlg(GetFolderOrFileName(ContextName));
                }
            }
            else if (ItemName.Equals(Strings.MetaDataProfileName))
            {
                // Each metadata item maps to a fixed bracketed token that is inserted at the
                // caret; the token text is a literal and does not depend on the Strings text it
                // was matched against.
                addString = "<Profile Name>";
            }
            else if (ItemName.Equals(Strings.LabelBatchName))
            {
                addString = "<Batch Name>";
            }
            else if (ItemName.Equals(Strings.MetaDataUserName))
            {
                addString = "<User Name>";
            }
            else if (ItemName.Equals(Strings.MetaDataStationName))
            {
                addString = "<Station Name>";
            }
            else if (ItemName.Equals(Strings.LabelDocumentCounter))
            {
                addString = "<Document Counter>";
            }
            else if (ItemName.Equals(Strings.LabelPageCounter))
            {
                addString = "<Page Counter>";
            }
            else if (ItemName.Equals(Strings.StrSysVar))
            {
                // Variable items embed EnvironmentValue in the token, so "PATH" gives "<System
                // variables - PATH>"; with the default empty argument the token is "<System
                // variables - >".
                addString = "<System variables - " + EnvironmentValue + ">";
            }
            else if (ItemName.Equals(Strings.StrUserVar))
            {
                addString = "<User variables - " + EnvironmentValue + ">";
            }
            else if (ItemName.Equals(Strings.MetaDataSysFormat))
            {
                addString = "<Release Date - System format>";
            }
            else if (ItemName.Equals(Strings.MetaDatayyyyMMdd))
            {
                addString = "<Release Date - yyyyMMdd>";
            }
            else if (ItemName.Equals(Strings.MetaDataMMddyyyy))
            {
                addString = "<Release Date - MMddyyyy>";
            }
            else if (ItemName.Equals(Strings.MetaDataddMMyyyy))
            {
                addString = "<Release Date - ddMMyyyy>";
            }
            else if (ItemName.Equals(Strings.MetaDataDD))
            {
                addString = "<Release Date - DD>";
            }
            else if (ItemName.Equals(Strings.MetaDataMM))
            {
                addString = "<Release Date - MM>";
            }
            else if (ItemName.Equals(Strings.MetaDataYY))
            {
                addString = "<Release Date - YY>";
            }
            else if (ItemName.Equals(Strings.MetaDataYYYY))
            {
                addString = "<Release Date - YYYY>";
            }
            else if (ItemName.Equals(Strings.MetaDataYYDDD))
            {
                addString = "<Release Date - YYDDD (Julian Date)>";
            }
            else if (ItemName.Equals(Strings.ConfigFileNameTime))
            {
                addString = "<Release Time (HHmmss-24hours)>";
            }
            else if (ItemName.Equals(Strings.strNameRule8))
            {
                addString = "<Document Separator Value>";
            }
            else if (ItemName.Equals(Strings.BatchNameSeparatorValue))
            {
                addString = "<Batch Separator Value>";
            }
            else if (ItemName.Equals(Strings.strNameRule12))
            {
                addString = "<Multi-image Output Number>";
            }
            else if (ItemName.Equals(Strings.strNameRule13))
            {
                addString = "<Output Side>";
            }
            else if (ItemName.Equals(Strings.strNameRule11))
            {
                addString = "<EDITSTR>";
            }
            else if (ItemName.Equals(Strings.ConfigWizardMetaData))
            {
                // Field items embed EnvironmentValue the same way, e.g. a field named "Invoice"
                // gives "<Field - Invoice>".
                addString = "<Field - " + EnvironmentValue + ">";
            }

            // Called for every ItemName, including the FTP browse and unmatched items, where both
            // strings are empty and the field is left alone.
            SetNewFolderOrFileName(ContextName, NewString, addString);
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region "Command"
        /// <summary>
        /// show browse "Application Path" dialog
        /// </summary>
        public ICommand ApplicationBrowserPath
        {
            get
            {
                // Each read of the property builds a new RelayCommand and stores it in the shared
                // _Command field, so that field holds whichever command was read last.
                _Command = new RelayCommand(param =>
                {
                    // The current program path is passed as the fallback, so cancelling reassigns
                    // ApplicationPath its existing value; the filter lists .exe files first, then
                    // all files.
                    ApplicationPath = ShowBrowseFileDlg(m_strProgramPath, "exe files (*.exe)|*.exe|All files (*.*)|*.*");
                }, null);
                return _Command;
            }
        }

        public void DoUpdate()
        {
            // Raises the change for FtpFolderList without replacing the collection, so bound views
            // re-read the existing instance.
            this.OnPropertyChanged("FtpFolderList");
        }

        public bool EnabledFtpFolderBtnOK
        {
            get
            {
                // True only once m_strFtpFolder holds a non-empty folder name; it is cleared each
                // time the FTP folder panel is opened from SetNewFileName.
                if (String.IsNullOrEmpty(m_strFtpFolder))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// FtpFolder List
        /// </summary>
        public ObservableCollection<PropertyNodeItem> FtpFolderList
        {
            get
            {
                return ftpFolderList;
            }
            set
            {
                ftpFolderList = value;
                this.OnPropertyChanged("FtpFolderList");
            }
        }

        /// <summary>
        /// show browse "Work Folder" dialog
        /// </summary>
        public ICommand ApplicationBrowserWorkFolder
        {
            get
            {
                _Command = new RelayCommand(param =>
                {
                    // Starts the folder browser from the current work folder; ShowBrowserPathDlg
                    // returns that same value on cancel, so the property is then reassigned
                    // unchanged.
                    ApplicationWorkFolder = ShowBrowserPathDlg(m_strApplicationWorkFolder);
                }, null);
                return _Command;
            }
        }

        /// <summary>
        /// OK Buttom
        /// </summary>
        public ICommand ApplicationOkCommand
        {
            get
            {
                _Command = new RelayCommand(param =>
                {
                    //Save ApplicationSetting
                    m_UsingdocumentProfileInfo.DestinationSettings.m_strProgramPath = m_strProgramPath;
                    // Copies the external application values from the view model fields into the
                    // profile's destination settings; until OK runs, edits in the panel are not
                    // stored in the profile.
                    m_UsingdocumentProfileInfo.DestinationSettings.m_strArgument = m_strArgument;
                    m_UsingdocumentProfileInfo.DestinationSettings.m_strApplicationWorkFolder = m_strApplicationWorkFolder;
                    m_UsingdocumentProfileInfo.DestinationSettings.m_bUseFixedNameChecked = m_bUseFixedNameChecked;

                    // Enable Folder Path
                    CheckFolderPathEnable();

                    // Closes the panel and resets subViewNum to 0; AccessSetting sets it to 2, 1
                    // and 4 for the SharePoint, network folder and external application panels.
                    BackgroudShow = Visibility.Collapsed;
                    ShowExtAppSetting = Visibility.Collapsed;
                    subViewNum = 0;
                    UpdateToolSaveButtonEnable();
                }, null);
                return _Command;
            }
        }

        /// <summary>
        /// Cancel Buttom
        /// </summary>
        public ICommand ApplicationCancelCommand
        {
            get
            {
                _Command = new RelayCommand(param =>
                {
                    // Hides the panel without copying anything, so the profile keeps its earlier
                    // values; the edited view model fields are overwritten from the profile the
                    // next time AccessSetting opens this panel.
                    BackgroudShow = Visibility.Collapsed;
                    ShowExtAppSetting = Visibility.Collapsed;
                    subViewNum = 0;

                }, null);
                return _Command;
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// show FileDialog
        /// </summary>
        private string ShowBrowseFileDlg(string selelctedPath, string strFilter)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Returns the chosen file's full path on OK and the passed-in path otherwise;
            // FilterIndex 1 selects the first filter pair, and RestoreDirectory puts the process's
            // current directory back after the dialog closes.
            WinForms.OpenFileDialog dlg = new WinForms.OpenFileDialog();

            dlg.Filter = strFilter;
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == WinForms.DialogResult.OK)
            {
                selelctedPath = dlg.FileName;
            }
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return selelctedPath;

        }

        /// <summary>
        /// show FolderBrowserDialog
        /// </summary>
        private string ShowBrowserPathDlg(string selelctedPath)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                WinForms.FolderBrowserDialog fileDialog = new WinForms.FolderBrowserDialog();

                String strFileTemplatename = string.Empty;
                // A file name template after the first "<" is split off so the dialog starts at
                // the folder part; for "C:\Scan\Doc<X>" the dialog starts at "C:\Scan\" and
                // "Doc<X>" is kept for reattaching.
                if (!String.IsNullOrEmpty(selelctedPath))
                {
                    string tmpSelelctPath = selelctedPath;

                    int index = selelctedPath.IndexOf("<");

                    //Pick up the file tamelate name
                    if (index >= 0)
                    {
                        tmpSelelctPath = selelctedPath.Substring(0, index);
                        strFileTemplatename = selelctedPath.Substring(index, selelctedPath.Length - index);

                        //Temporary storage templatename has root, then add sequence "\"
                        if (tmpSelelctPath.EndsWith(@"\"))
                        {
                            // Because the folder part ended with "\", the separator is carried
                            // onto the template so the rejoined value keeps it; picking "D:\Out"
                            // then yields "D:\Out\Doc<X>".
                            strFileTemplatename = strFileTemplatename.Insert(0, @"\");
                        }
                    }
                    // A value that starts with "<" leaves an empty folder part, so the dialog
                    // opens with no preselected folder.
                    fileDialog.SelectedPath = tmpSelelctPath;
                }
                // On cancel the original value, template included, is returned unchanged.
                if (fileDialog.ShowDialog() == WinForms.DialogResult.OK)
                {
                    selelctedPath = fileDialog.SelectedPath + strFileTemplatename;
                }
            }
            catch (Exception exc)
            {
                // A failure while preparing or showing the dialog is logged and the original value
                // is returned.
                LoggerPSC.Default.Error(
                   (string.Format("Failed to ShowBrowserPathDlg.ErrorCode:{0}", exc.Message)));

            }
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return selelctedPath;
        }

        /// <summary>
        /// Open subViews
        /// </summary>
        private void AccessSetting()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Nothing opens when DestinationFolder is set; otherwise the flags are tried in the
            // order SharePoint, FTP, network folder, and any remaining case is treated as the
            // external application.
            if (!DestinationFolder)
            {
                if (DestinationSharePoint)
                {
                    // Clears bIsCancelTo, which the iLibraryindex setter checks before showing its
                    // error box, and drops any pending SharePoint field list before the panel is
                    // shown.
                    bIsCancelTo = false;
                    newSPSFieldList = null;
                    BackgroudShow = Visibility.Visible;
                    if (view.layoutRoot.ActualHeight > 216)
                    {
                        view.SharePointSetting.MaxHeight = view.layoutRoot.ActualHeight - 216;
                    }
                    ShowSharePointSetting = Visibility.Visible;
                    subViewNum = 2;
                    view.textURL.Focus();
                }
                else if (DestinationFtp)
                {
                    // Builds a new FTP settings view over the profile's FtpSettings object and
                    // adds it to the FTPSetting panel's children; this branch leaves subViewNum
                    // unchanged.
                    ConfigFtpSettingView ftpView = new ConfigFtpSettingView(m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings);
                    if (view.layoutRoot.ActualHeight > 216)
                    {
                        view.FTPSetting.MaxHeight = view.layoutRoot.ActualHeight - 216;
                    }
                    
                    view.FTPSetting.Children.Add(ftpView);
                    BackgroudShow = Visibility.Visible;
                    ShowFtpSetting = Visibility.Visible;
                    // Focus is queued on the main window's dispatcher at Input priority, so it
                    // runs after pending work queued at higher priorities such as loading and
                    // rendering the newly added view.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() =>
                    {
                        ftpView.Ftptextbox1.Focus(); // setting focus to FTP Host Name
                    }));
                }
                else if (DestinationNetworkFolder)
                {
                    BackgroudShow = Visibility.Visible;
                    if (view.layoutRoot.ActualHeight > 216)
                    {
                        view.NetworkForlderSetting.MaxHeight = view.layoutRoot.ActualHeight - 216;
                    }
                    ShowNetworkForlderSetting = Visibility.Visible;
                    subViewNum = 1;
                    view.textNetworkID.Focus();
                }
                else
                {
                    // Reloads the application fields from the profile so the panel shows the saved
                    // values, discarding edits left over from an earlier cancel.
                    ApplicationPath = m_UsingdocumentProfileInfo.DestinationSettings.m_strProgramPath;
                    ApplicationParameter = m_UsingdocumentProfileInfo.DestinationSettings.m_strArgument;
                    ApplicationWorkFolder = m_UsingdocumentProfileInfo.DestinationSettings.m_strApplicationWorkFolder;
                    UseFixedNameChecked = m_UsingdocumentProfileInfo.DestinationSettings.m_bUseFixedNameChecked;

                    if (view.layoutRoot.ActualHeight > 216)
                    {
                        view.ExtAppSetting.MaxHeight = view.layoutRoot.ActualHeight - 216;
                    }
                    BackgroudShow = Visibility.Visible;
                    ShowExtAppSetting = Visibility.Visible;
                    subViewNum = 4;
                    view.textBox1.Focus();
                }
            }
            LoggerPSC.Default.Debug(String.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion
        #region SharepointSettings

        public string strURL
        {
            get { return m_strSharePointURL; }
            set
            {
                // Trim(' ') strips only space characters at both ends, not tabs or line breaks.
                m_strSharePointURL = value.Trim(' ');
                OnPropertyChanged("strURL");
            }
        }

        public string strID
        {
            get { return m_strID; }
            set
            {
                m_strID = value.Trim(' ');
                OnPropertyChanged("strID");
            }
        }

        public string strPassword
        {
            get { return m_strSharePointPassword; }
            set
            {
                // Unlike the URL and ID, the password is stored as typed, keeping any leading or
                // trailing spaces.
                m_strSharePointPassword = value;
                OnPropertyChanged("strPassword");
            }
        }

        public List<string> strLibraryList
        {
            get
            {
                // Works on a copy, so _LibraryList itself is never shortened; the list is rebuilt
                // on every read, and the setter ignores the assigned value.
                List<string> _Library = new List<string>();
                _Library.AddRange(_LibraryList);
                int idx = 0;
                for (int intCommaindex = 0; intCommaindex < _Library.Count; intCommaindex++)
                {
                    // Unless the SharePoint URL contains "_vti_bin/cmis/rest?getRepositories",
                    // each entry is cut to the text after its last "/", e.g. "sites/a/Shared Docs"
                    // becomes "Shared Docs".
                    if (!m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories"))
                    {
                        if (_Library[intCommaindex].Contains("/"))
                        {
                            idx = _Library[intCommaindex].LastIndexOf("/");
                            _Library[intCommaindex] = _Library[intCommaindex].Substring(idx + 1, _Library[intCommaindex].Length - idx - 1);
                        }
                    }
                }
                return _Library;
            }
            set { }
        }

        public int iLibraryindex
        {
            get { return _iLibraryIndex; }
            set
            {
                // A value above the list count is ignored with no change notice; a value equal to
                // the count passes this check but matches neither branch below, so the stored
                // library name only gets shortened.
                if (value > strLibraryList.Count)
                {
                    return;
                }
                //Added for getting the prev selected index for First time
                if (!m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories"))
                {
                    // Shortens the stored library URL to its last segment in the same way
                    // strLibraryList shortens its entries, so the before and after values below
                    // are compared in the same form.
                    if (m_strSharePointLibraryUrl.Contains("/"))
                    {
                        int idx = m_strSharePointLibraryUrl.LastIndexOf("/");
                        m_strSharePointLibraryUrl = m_strSharePointLibraryUrl.Substring(idx + 1, m_strSharePointLibraryUrl.Length - idx - 1);
                    }
                }
                // Captures the library name as it was before the new index is applied, for the
                // change checks below.
                strPrevLibraryUrl = m_strSharePointLibraryUrl;
                //Added for getting the prev selected index for First time

                _iLibraryIndex = value;
                // A valid index takes the shortened library name at that position; any negative
                // index, -1 included, clears it.
                if (_iLibraryIndex != -1 && strLibraryList.Count != 0 && _iLibraryIndex < strLibraryList.Count && _iLibraryIndex >= 0)
                    m_strSharePointLibraryUrl = strLibraryList[_iLibraryIndex];
                else if (_iLibraryIndex < 0)
                    m_strSharePointLibraryUrl = string.Empty;

                OnPropertyChanged("iLibraryindex");
                if (GlobalVariablesModel.IsPSCProVersion())
                {
                    // For a saved job on a URL that contains the repositories fragment, picking a
                    // different library raises bMarkLibraryReback, and shows an error box unless
                    // bIsCancelTo is set.
                    if (m_bIsJobSaved && strLibraryList.Count != 0 && !string.IsNullOrEmpty(m_strSharePointLibraryUrl) && m_strSharePointURL.Contains("_vti_bin/cmis/rest?getRepositories")
                        && strPrevLibraryUrl != m_strSharePointLibraryUrl)
                    {
                        if(!bIsCancelTo)
                        Util.Utilities.Instance.PSCMessageBox(Strings.MsgCannotChgSharepoint, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        bMarkLibraryReback = true;
                    }
                    // CheckIsSharePointLibraryIndexChange runs only when the library name actually
                    // changed, and only when IsPSCProVersion() is true.
                    if (strPrevLibraryUrl != m_strSharePointLibraryUrl)
                        CheckIsSharePointLibraryIndexChange(_iLibraryIndex);
                }
                else
                {
                    // When IsPSCProVersion() is false, no checks run and bMarkLibraryReback is
                    // cleared.
                    bMarkLibraryReback = false;
                }
            }
        }
        #endregion
    }
}
