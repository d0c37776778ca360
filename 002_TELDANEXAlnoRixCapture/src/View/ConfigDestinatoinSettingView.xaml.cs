using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// The setting panels of the destination step, by the number its view model keeps in SubViewNum.
    /// </summary>
    public enum DestinationSettingNum
    {
        /// <summary>FTP settings.</summary>
        FtpSetting = 3,

        /// <summary>PDF and JPEG options.</summary>
        PdfJpegOption = 5
    }

    /// <summary>
    /// Destination step of the profile wizard: output folders and file names, the destination
    /// (folder, network folder, FTP, SharePoint, release interface, another application) and its
    /// setting panels.
    /// </summary>
    public partial class ConfigDestinatoinSettingView : UserControl
    {
        /// <summary>
        /// Set when a folder or file name menu is to stay closed (read by the view model's
        /// ...ContextMenuIsOpen properties).
        /// </summary>
        public bool isbtnMenuFolderLostFoucs = true;

        /// <summary>
        /// Set by the view model when it refused a release interface content type change; the
        /// combo box then goes back to the view model's index.
        /// </summary>
        public bool bIscomboContentsReleaseAPIUnChanged = false;

        /// <summary>
        /// Names offered in the file name menus, in the form SetNewFileName compares them.
        /// </summary>
        private static readonly string[] FileNameItems =
        {
            Strings.MetaDataProfileName, Strings.LabelBatchName, Strings.MetaDataUserName, Strings.MetaDataStationName,
            Strings.LabelDocumentCounter, Strings.LabelPageCounter, Strings.MetaDataSysFormat, Strings.MetaDatayyyyMMdd,
            Strings.MetaDataMMddyyyy, Strings.MetaDataddMMyyyy, Strings.MetaDataDD, Strings.MetaDataMM, Strings.MetaDataYY,
            Strings.MetaDataYYYY, Strings.MetaDataYYDDD, Strings.ConfigFileNameTime, Strings.strNameRule8,
            Strings.BatchNameSeparatorValue, Strings.strNameRule12, Strings.strNameRule13, Strings.strNameRule11
        };

        /// <summary>
        /// The view model of this step.
        /// </summary>
        public ConfigDestinatoinSettingViewModel VM
        {
            get { return DataContext as ConfigDestinatoinSettingViewModel; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigDestinatoinSettingView()
        {
            InitializeComponent();
            foreach (ContextMenu menu in new ContextMenu[] { SharpOneFolderContextMenu, SharpTwoFolderContextMenu, SharpThreeFolderContextMenu })
            {
                menu.Items.Add(new MenuItem() { Header = Strings.SettingButtonBrowse });
            }
            List<string> UserlstSysVar = Util.Utilities.GetSystemAllVariables(EnvironmentVariableTarget.User);
            List<string> MachinelstSysVar = Util.Utilities.GetSystemAllVariables(EnvironmentVariableTarget.Machine);
            foreach (ContextMenu menu in new ContextMenu[] { SharpOneFolderContextMenu, SharpOneFileNameContextMenu, SharpTwoFolderContextMenu,
                                                             SharpTwoFileNameContextMenu, SharpThreeFolderContextMenu, SharpThreeFileNameContextMenu })
            {
                foreach (string item in FileNameItems)
                {
                    menu.Items.Add(new MenuItem() { Header = item });
                }
                MenuItem userItem = new MenuItem() { Header = Strings.StrUserVar };
                foreach (string name in UserlstSysVar)
                {
                    userItem.Items.Add(new MenuItem() { Header = name });
                }
                menu.Items.Add(userItem);
                MenuItem machineItem = new MenuItem() { Header = Strings.StrSysVar };
                foreach (string name in MachinelstSysVar)
                {
                    if (String.Compare(name, "UserName", true) != 0)
                    {
                        machineItem.Items.Add(new MenuItem() { Header = name });
                    }
                }
                menu.Items.Add(machineItem);
            }
            foreach (ContextMenu menu in new ContextMenu[] { SharpOneFileNameContextMenu, SharpTwoFileNameContextMenu, SharpThreeFileNameContextMenu })
            {
                // The fields are edited on another wizard page, so their names are read each
                // time the menu opens.
                MenuItem fieldItem = new MenuItem() { Header = Strings.ConfigWizardMetaData };
                menu.Items.Add(fieldItem);
                menu.Opened += delegate
                {
                    fieldItem.Items.Clear();
                    if (VM != null)
                    {
                        foreach (Field field in VM.m_UsingdocumentProfileInfo.FieldSettingsList)
                        {
                            fieldItem.Items.Add(new MenuItem() { Header = field.m_strFieldName });
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Hands this view to its view model and sets the enabled state of the controls.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingView.xaml.cs {0}:Start", MethodBase.GetCurrentMethod()));
            if (VM != null)
            {
                VM.view = this;
                CheckUsingBatchFolderIsVisible();
                VM.CheckFolderPathEnable();
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingView.xaml.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Shows the "use batch folder" check box only for destinations that release through
        /// the batch folder (not SharePoint, FTP, the release interface or another application).
        /// </summary>
        public void CheckUsingBatchFolderIsVisible()
        {
            if (VM == null || VM.m_UsingdocumentProfileInfo == null)
            {
                return;
            }
            DocumentTypeBean.LINKING_TYPE eLinkType = VM.m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo;
            bool bSupport = eLinkType != DocumentTypeBean.LINKING_TYPE.SPS && eLinkType != DocumentTypeBean.LINKING_TYPE.FTP
                && eLinkType != DocumentTypeBean.LINKING_TYPE.RELEASEAPI && eLinkType != DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION;
            CheckBoxUseBatchFolder.Visibility = bSupport ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Opens the folder or file name menu of the button.
        /// </summary>
        private void ContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null && button.ContextMenu != null)
            {
                isbtnMenuFolderLostFoucs = false;
                button.ContextMenu.PlacementTarget = button;
                button.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Puts the chosen menu item into the folder path or file name the menu belongs to.
        /// </summary>
        private void ContextMenu_Click(object sender, RoutedEventArgs e)
        {
            ContextMenu menu = sender as ContextMenu;
            MenuItem item = e.OriginalSource as MenuItem;
            if (VM != null && menu != null && item != null)
            {
                isbtnMenuFolderLostFoucs = true;
                MenuItem subMenu = item.Parent as MenuItem;
                if (subMenu != null)
                {
                    // A variable or field: the submenu names the kind, the item the name.
                    VM.SetNewFileName(subMenu.Header as string, menu.Name, item.Header as string);
                }
                else
                {
                    VM.SetNewFileName(item.Header as string, menu.Name);
                }
            }
        }

        /// <summary>
        /// Keeps the caret position of a folder or file name box, where menu items are inserted.
        /// </summary>
        private void SharpTbx_LostFocus(object sender, RoutedEventArgs e)
        {
            if (VM == null)
            {
                return;
            }
            TextBox box = sender as TextBox;
            if (box == SharpOneFolderTbx) VM.m_iSharpOneFolderIndex = box.CaretIndex;
            else if (box == SharpOneFileNameTbx) VM.m_iSharpOneNameIndex = box.CaretIndex;
            else if (box == SharpTwoFolderTbx) VM.m_iSharpTwoFolderIndex = box.CaretIndex;
            else if (box == SharpTwoFileNameTbx) VM.m_iSharpTwoNameIndex = box.CaretIndex;
            else if (box == SharpThreeFolderTbx) VM.m_iSharpThreeFolderIndex = box.CaretIndex;
            else if (box == SharpThreeFileNameTbx) VM.m_iSharpThreeNameIndex = box.CaretIndex;
        }

        /// <summary>
        /// Puts the release interface content type back when the view model refused the change.
        /// </summary>
        private void comboContentsReleaseAPI_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bIscomboContentsReleaseAPIUnChanged && VM != null)
            {
                bIscomboContentsReleaseAPIUnChanged = false;
                comboContentsReleaseAPI.SelectedIndex = VM.iReleaseAPIContentsTypeIndex;
            }
        }

        /// <summary>
        /// The chosen FTP folder becomes the folder that the OK button puts into the path.
        /// </summary>
        private void FtpFolderTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            PropertyNodeItem node = e.NewValue as PropertyNodeItem;
            if (VM != null && node != null)
            {
                VM.m_strFtpFolder = node.FullName;
                ButtonFtpFolderOk.IsEnabled = true;
            }
        }
    }
}
