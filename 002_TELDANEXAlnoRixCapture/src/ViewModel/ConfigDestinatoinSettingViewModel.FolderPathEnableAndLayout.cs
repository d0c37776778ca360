/*
 * Sets up the parts of the destination settings screen that depend on where output goes and on
 * switch-by-code-sheet mode. CheckFolderPathEnable reads the destination flags and the loaded
 * profile. It then enables or disables the folder, file-name and counter controls for the three
 * schemes and copies their stored values into the bound properties. Two methods handle
 * switch-by-code-sheet mode: one sets which schemes use an output folder in a DocumentTypeBean and
 * refreshes its format defaults, and the other raises change notifications so the view re-reads
 * scheme lists, visibility and widths. The remaining members build the output-type list and pass
 * profile data to the wizard panel.
 */
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Windows.Media.Imaging;
using System;
using System.Windows;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Model;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ConfigDestinatoinSettingViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// To make the box size more flexible
        /// </summary>
        public double CounterSettingsWidth
        {
            get
            {
                // Each read checks the global language style flag again: 770 when the French style
                // is set, otherwise 760. No change notification is raised here, so a binding only
                // sees a new value when it reads the property again.
                return GlobalVariablesModel.LANGUAGESTYLE.m_bFrenchStyle ? 770 : 760;
            }
        }

        /// <summary>
        /// Check Folder Path Enable for each scheme
        /// </summary>
        public void CheckFolderPathEnable()
        {
            // The Start and End debug lines name the current method through reflection, so the log
            // entries for one call can be paired.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Without a view nothing changes, not even the bound path and name properties; only
            // the two log lines are written.
            if (view != null)
            {
                // The branches are tested in order and only the first true destination flag
                // applies. If no flag is set, the controls and properties keep the state they
                // already had.
                if (DestinationFolder)
                {
                    view.SharpOneFolderTbx.IsEnabled = true;
                    view.SharpTwoFolderTbx.IsEnabled = true;
                    view.SharpThreeFolderTbx.IsEnabled = true;
                    view.SharpOneFolderButton.IsEnabled = true;
                    view.SharpTwoFolderButton.IsEnabled = true;
                    view.SharpThreeFolderButton.IsEnabled = true;

                    view.SharpOneFileNameTbx.IsEnabled = true;
                    view.SharpOneFileNameButton.IsEnabled = true;
                    view.SharpTwoFileNameTbx.IsEnabled = true;
                    view.SharpTwoFileNameButton.IsEnabled = true;
                    view.SharpThreeFileNameTbx.IsEnabled = true;
                    view.SharpThreeFileNameButton.IsEnabled = true;

                    view.BtnCounterSettingsSharpOne.IsEnabled = true;
                    view.BtnCounterSettingsSharpTwo.IsEnabled = true;
                    view.BtnCounterSettingsSharpThree.IsEnabled = true;

                    // Indices 0, 1 and 2 map to schemes one, two and three, so the profile's
                    // folder-and-schema list must hold at least three entries. Each stored value
                    // goes through FileNameIDTurnToName before it is shown.
                    SharpOneFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strOutputShowFolder);
                    SharpTwoFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strOutputShowFolder);
                    SharpThreeFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strOutputShowFolder);

                    SharpOneFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strImageFileName);
                    SharpTwoFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strImageFileName);
                    SharpThreeFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strImageFileName);
                }
                else if (DestinationNetworkFolder)
                {
                    // A network folder is handled exactly like a local folder: every control is
                    // enabled and the same stored folder and file-name fields are loaded.
                    view.SharpOneFolderTbx.IsEnabled = true;
                    view.SharpTwoFolderTbx.IsEnabled = true;
                    view.SharpThreeFolderTbx.IsEnabled = true;
                    view.SharpOneFolderButton.IsEnabled = true;
                    view.SharpTwoFolderButton.IsEnabled = true;
                    view.SharpThreeFolderButton.IsEnabled = true;
                    view.SharpOneFileNameTbx.IsEnabled = true;
                    view.SharpOneFileNameButton.IsEnabled = true;
                    view.SharpTwoFileNameTbx.IsEnabled = true;
                    view.SharpTwoFileNameButton.IsEnabled = true;
                    view.SharpThreeFileNameTbx.IsEnabled = true;
                    view.SharpThreeFileNameButton.IsEnabled = true;

                    view.BtnCounterSettingsSharpOne.IsEnabled = true;
                    view.BtnCounterSettingsSharpTwo.IsEnabled = true;
                    view.BtnCounterSettingsSharpThree.IsEnabled = true;

                    SharpOneFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strOutputShowFolder);
                    SharpTwoFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strOutputShowFolder);
                    SharpThreeFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strOutputShowFolder);

                    SharpOneFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strImageFileName);
                    SharpTwoFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strImageFileName);
                    SharpThreeFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strImageFileName);

                }
                else if (DestinationSharePoint || DestinationReleaseAPI)
                {
                    var _bAchieveAccess = false;
                    // When access is required, the inner condition is true for both SharePoint and
                    // release API, because _bAchieveAccess is false at that point. The three
                    // folder boxes and buttons are then blanked and disabled. Otherwise they are
                    // enabled and filled from the profile.
                    if (m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_bIsRequiresAccess)
                    {
                        if (DestinationSharePoint || (DestinationReleaseAPI && !_bAchieveAccess))
                        {
                            SharpOneFolderPath = string.Empty;
                            SharpTwoFolderPath = string.Empty;
                            SharpThreeFolderPath = string.Empty;

                            view.SharpOneFolderTbx.IsEnabled = false;
                            view.SharpTwoFolderTbx.IsEnabled = false;
                            view.SharpThreeFolderTbx.IsEnabled = false;
                            view.SharpOneFolderButton.IsEnabled = false;
                            view.SharpTwoFolderButton.IsEnabled = false;
                            view.SharpThreeFolderButton.IsEnabled = false;
                        }
                    }
                    else
                    {
                        view.SharpOneFolderTbx.IsEnabled = true;
                        view.SharpTwoFolderTbx.IsEnabled = true;
                        view.SharpThreeFolderTbx.IsEnabled = true;
                        view.SharpOneFolderButton.IsEnabled = true;
                        view.SharpTwoFolderButton.IsEnabled = true;
                        view.SharpThreeFolderButton.IsEnabled = true;
                        SharpOneFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strOutputShowFolder);
                        SharpTwoFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strOutputShowFolder);
                        SharpThreeFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strOutputShowFolder);
                    }

                    // File-name and counter controls are enabled for SharePoint and release API
                    // whether or not access is required; only the folder fields depend on that
                    // flag.
                    view.SharpOneFileNameTbx.IsEnabled = true;
                    view.SharpOneFileNameButton.IsEnabled = true;
                    view.SharpTwoFileNameTbx.IsEnabled = true;
                    view.SharpTwoFileNameButton.IsEnabled = true;
                    view.SharpThreeFileNameTbx.IsEnabled = true;
                    view.SharpThreeFileNameButton.IsEnabled = true;

                    view.BtnCounterSettingsSharpOne.IsEnabled = true;
                    view.BtnCounterSettingsSharpTwo.IsEnabled = true;
                    view.BtnCounterSettingsSharpThree.IsEnabled = true;

                    SharpOneFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strImageFileName);
                    SharpTwoFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strImageFileName);
                    SharpThreeFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strImageFileName);
                }
                else if (DestinationFtp)
                {
                    view.SharpOneFolderTbx.IsEnabled = true;
                    view.SharpTwoFolderTbx.IsEnabled = true;
                    view.SharpThreeFolderTbx.IsEnabled = true;
                    view.SharpOneFolderButton.IsEnabled = true;
                    view.SharpTwoFolderButton.IsEnabled = true;
                    view.SharpThreeFolderButton.IsEnabled = true;
                    view.SharpOneFileNameTbx.IsEnabled = true;
                    view.SharpOneFileNameButton.IsEnabled = true;
                    view.SharpTwoFileNameTbx.IsEnabled = true;
                    view.SharpTwoFileNameButton.IsEnabled = true;
                    view.SharpThreeFileNameTbx.IsEnabled = true;
                    view.SharpThreeFileNameButton.IsEnabled = true;

                    view.BtnCounterSettingsSharpOne.IsEnabled = true;
                    view.BtnCounterSettingsSharpTwo.IsEnabled = true;
                    view.BtnCounterSettingsSharpThree.IsEnabled = true;

                    // FTP reads the separate FTP display-folder field instead of the one used by
                    // the folder, network and SharePoint branches. File names come from the same
                    // field as in the other branches.
                    SharpOneFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strOutputShowFolderForFTP);
                    SharpTwoFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strOutputShowFolderForFTP);
                    SharpThreeFolderPath = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strOutputShowFolderForFTP);

                    SharpOneFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strImageFileName);
                    SharpTwoFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strImageFileName);
                    SharpThreeFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strImageFileName);
                }
                else if (DestinationApplication)
                {
                    // An application destination has no output folder, so the folder controls are
                    // always disabled and emptied in this branch.
                    view.SharpOneFolderTbx.IsEnabled = false;
                    view.SharpTwoFolderTbx.IsEnabled = false;
                    view.SharpThreeFolderTbx.IsEnabled = false;
                    view.SharpOneFolderButton.IsEnabled = false;
                    view.SharpTwoFolderButton.IsEnabled = false;
                    view.SharpThreeFolderButton.IsEnabled = false;

                    SharpOneFolderPath = string.Empty;
                    SharpTwoFolderPath = string.Empty;
                    SharpThreeFolderPath = string.Empty;

                    // With a fixed name checked, the file-name and counter controls for all three
                    // schemes are disabled and the names are blanked. Otherwise they are enabled
                    // and loaded from the profile.
                    if (m_UsingdocumentProfileInfo.DestinationSettings.m_bUseFixedNameChecked)
                    {
                        view.SharpOneFileNameTbx.IsEnabled = false;
                        view.SharpOneFileNameButton.IsEnabled = false;
                        view.SharpTwoFileNameTbx.IsEnabled = false;
                        view.SharpTwoFileNameButton.IsEnabled = false;
                        view.SharpThreeFileNameTbx.IsEnabled = false;
                        view.SharpThreeFileNameButton.IsEnabled = false;

                        view.BtnCounterSettingsSharpOne.IsEnabled = false;
                        view.BtnCounterSettingsSharpTwo.IsEnabled = false;
                        view.BtnCounterSettingsSharpThree.IsEnabled = false;

                        SharpOneFileName = string.Empty;
                        SharpTwoFileName = string.Empty;
                        SharpThreeFileName = string.Empty;
                    }
                    else
                    {
                        view.SharpOneFileNameTbx.IsEnabled = true;
                        view.SharpOneFileNameButton.IsEnabled = true;
                        view.SharpTwoFileNameTbx.IsEnabled = true;
                        view.SharpTwoFileNameButton.IsEnabled = true;
                        view.SharpThreeFileNameTbx.IsEnabled = true;
                        view.SharpThreeFileNameButton.IsEnabled = true;

                        view.BtnCounterSettingsSharpOne.IsEnabled = true;
                        view.BtnCounterSettingsSharpTwo.IsEnabled = true;
                        view.BtnCounterSettingsSharpThree.IsEnabled = true;

                        SharpOneFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strImageFileName);
                        SharpTwoFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strImageFileName);
                        SharpThreeFileName = FileNameIDTurnToName(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strImageFileName);
                    }
                }
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Set OutPut Type List
        /// </summary>
        private void SetOutPutTypeList()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // A new collection is assigned on each call, so entries from an earlier list are not
            // reused. The five entries follow the order of the icons: folder, network, SharePoint,
            // FTP, application. Each icon is loaded from an application resource through a pack
            // URI, and the first entry takes its label from Strings.RadioNone.
            ListOutPutType = new ObservableCollection<ConfigDestinationOutPutTypeViewModel>
            {
                    new ConfigDestinationOutPutTypeViewModel(new BitmapImage(new Uri("pack://application:,,/assets/icn_Config_folder.png")), Strings.RadioNone),
                    new ConfigDestinationOutPutTypeViewModel(new BitmapImage(new Uri("pack://application:,,/assets/icn_Config_network.png")), Strings.CheckboxNetworkFolder),
                    new ConfigDestinationOutPutTypeViewModel(new BitmapImage(new Uri("pack://application:,,/assets/icn_Config_SP.png")), Strings.RadioSharePoint),
                    new ConfigDestinationOutPutTypeViewModel(new BitmapImage(new Uri("pack://application:,,/assets/icn_Config_FTP.png")), Strings.RadioFTP),
                    new ConfigDestinationOutPutTypeViewModel(new BitmapImage(new Uri("pack://application:,,/assets/icn_Config_APP.png")), Strings.RadioAPP),
            };
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// update wizard release
        /// </summary>
        private void UpdateWizardRelease()
        {
            // Only the wizard panel's VM is null-checked, so view itself must already be set
            // before this is called. The release target from the loaded profile is passed on
            // unchanged.
            if (view.WizardPanelView.VM != null)
            {
                view.WizardPanelView.VM.UpdateWizardRelease(m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo);
            }
        }

        /// <summary>
        /// update wizard meta data
        /// </summary>
        private void UpdateWizardMetaData()
        {
            if (view.WizardPanelView.VM != null)
            {
                // The wizard receives only the number of field settings in the profile, not the
                // settings themselves; an empty list is passed as 0.
                view.WizardPanelView.VM.UpdateWizardMetaData(m_UsingdocumentProfileInfo.FieldSettingsList.Count);
            }
        }

        /// <summary>
        /// Plain holder of two images and a text label. It raises no change notification, so a
        /// bound view does not see later edits to its properties.
        /// </summary>
        public class IconData
        {
            private BitmapImage iconPath;

            private BitmapImage displayIconPath;

            private string textSettings;

            public BitmapImage IconPath
            {
                get
                {
                    return iconPath;
                }
                set
                {
                    iconPath = value;
                }
            }

            public BitmapImage DisplayIconPath
            {
                get
                {
                    return displayIconPath;
                }
                set
                {
                    displayIconPath = value;
                }
            }

            public string TextSettings
            {
                get
                {
                    return textSettings;
                }
                set
                {
                    textSettings = value;
                }
            }

            /// <summary>
            /// The constructor writes the backing fields directly. The properties store and return
            /// values without checks, so null images or null text are kept as given.
            /// </summary>
            public IconData(BitmapImage striconPath, BitmapImage strdisplayIconPath, string strtextSettings)
            {
                iconPath = striconPath;
                displayIconPath = strdisplayIconPath;
                textSettings = strtextSettings;
            }
        }


        /// <summary> 
        /// Update File Format And Compression by Code Sheet
        /// </summary>
        private void UpdateDefaultFileFormatAndCompressionTypeForSwitchByCodeSheet(ref DocumentTypeBean documentTypeBean, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // 1. Update output folder and name for scheme A, B and C
            if (DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF != switchByCodeSheetMode)
            {
                // OFF leaves the bean untouched and also skips the format update. For any other
                // mode, scheme one always uses an output folder, while schemes two and three use
                // one only in MULTI_IMAGE_STYLE. For example, a mode that is neither OFF nor
                // MULTI_IMAGE_STYLE ends with the flags true, false, false. The flags are set
                // before CommonFunc.UpdateDefaultFileFormatAndCompressionType runs on the same
                // bean, so it sees the new folder choices.
                documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_bUseOutputFolder = true;
                documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_bUseOutputFolder = (DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE == switchByCodeSheetMode) ? true : false;
                documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_bUseOutputFolder = (DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE == switchByCodeSheetMode) ? true : false;

                // 2. Update file format and compression
                CommonFunc.UpdateDefaultFileFormatAndCompressionType(ref documentTypeBean);
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Update UI Layout For AobaCaptureMulti To Show Three Schemes
        ///- Switch By Code Sheet + AobaCaptureMulti Style
        /// </summary>
        private void UpdateLayoutForSwitchByCodeSheet()
        {
            // Only raises notifications and re-applies stored selections; the profile itself is
            // not changed. The view re-reads the getters behind each named property, so each
            // string must match its property name exactly or that part of the view is not
            // refreshed.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // 1. Display Sharp button
            OnPropertyChanged("SwitchByCodeSheetMultiImageStyle");
            // 2. Display front and back color flag
            OnPropertyChanged("IsImprinterEnable");
            // 3. Update list width
            OnPropertyChanged("SharpListWidth");
            OnPropertyChanged("SharpColorWidth");
            // 4. Update name of scheme A
            OnPropertyChanged("DisplaySharp1");
            OnPropertyChanged("SharpOneFrontColorImage");
            // The current index is saved from the backing field before the list notification. If
            // the bound control resets its selection when its list is replaced, that reset could
            // reach _sharpOneFileFormatIndex through the binding. Assigning the saved value
            // through the setter afterwards restores the earlier choice, so a selected index of 2
            // is still 2.
            int startTagIndexForScheme1Tab = _sharpOneFileFormatIndex;
            OnPropertyChanged("SharpOneFileFormatList");
            SharpOneSelectedFileFormatIndex = startTagIndexForScheme1Tab;
            //--- File format
            int startTabIndexForScheme1FileFormatTab = _sharpOneCompressionIndex;
            // The compression list is re-read only after the file-format index is restored, so it
            // is built against the restored format. Its own index is saved and restored the same
            // way.
            OnPropertyChanged("SharpOneCompressionList");
            SharpOneSelectedCompressionIndex = startTabIndexForScheme1FileFormatTab;

            //5. Update name of scheme B
            OnPropertyChanged("SharpTwoVisbility");
            // Schemes two and three repeat the scheme-one steps. Each starts with a visibility
            // notification, so that scheme's panel can show or hide before its lists are
            // refreshed.
            OnPropertyChanged("DisplaySharp2");
            OnPropertyChanged("SharpTwoFrontColorImage");
            int startTagIndexForScheme2Tab = _sharpTwoFileFormatIndex;
            OnPropertyChanged("SharpTwoFileFormatList");
            SharpTwoSelectedFileFormatIndex = startTagIndexForScheme2Tab;
            //--- File format
            int startTabIndexForScheme2FileFormatTab = _sharpTwoCompressionIndex;
            OnPropertyChanged("SharpTwoCompressionList");
            SharpTwoSelectedCompressionIndex = startTabIndexForScheme2FileFormatTab;

            //6. Update name of scheme C
            OnPropertyChanged("SharpThreeVisbility");
            OnPropertyChanged("DisplaySharp3");
            OnPropertyChanged("SharpThreeFrontColorImage");
            int startTagIndexForScheme3Tab = _sharpThreeFileFormatIndex;
            OnPropertyChanged("SharpThreeFileFormatList");
            SharpThreeSelectedFileFormatIndex = startTagIndexForScheme3Tab;
            //--- File format
            int startTabIndexForScheme3FileFormatTab = _sharpThreeCompressionIndex;
            OnPropertyChanged("SharpThreeCompressionList");
            SharpThreeSelectedCompressionIndex = startTabIndexForScheme3FileFormatTab;

            //7. Update Save button enable
            UpdateToolSaveButtonEnable();

            // The save-button check just above runs only after the selections of all three schemes
            // have been restored, so it sees their final values.
            LoggerPSC.Default.Debug(string.Format("ConfigDestinatoinSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
    }
}
