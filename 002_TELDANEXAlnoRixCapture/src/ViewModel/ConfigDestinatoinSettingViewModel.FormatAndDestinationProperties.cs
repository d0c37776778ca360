/*
 * Holds the bindable properties for output file format, compression, imprinter, overwrite,
 * code-sheet switching and release destination on the destination settings view model. Most
 * setters write straight into m_UsingdocumentProfileInfo and then call UpdateToolSaveButtonEnable
 * before raising their own change notification. The three numbered destinations map to entries 0,
 * 1 and 2 of m_FolderAndSchemaSettingList. A format change rebuilds that entry's compression
 * choices and selects the compression, so the format must be set before the compression index is
 * meaningful. The imprinter list and its selected index depend on UseBatchFolder adding or
 * removing the two batch-folder entries.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Linq;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Util;
using System.IO;
using System.ServiceModel;
using System.Runtime.Remoting;
using TELDANEX.AlnoRix.Capture.Properties;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    #region ListItemDestination Set
    /// <summary>
    /// ListItemDestination Set
    /// </summary>
    public partial class ConfigDestinatoinSettingViewModel : WorkspaceViewModel
    {
        #region Property
        private int _sharpOneSelectedCompressionIndex;
        public int SharpOneSelectedCompressionIndex
        {
            get
            {
                // Reads _sharpOneCompressionIndex, the same field the setter writes, so the value
                // read back is the last index assigned.
                return _sharpOneCompressionIndex;
            }
            set
            {
                _sharpOneCompressionIndex = value;
                // The -1 check skips the profile write when a bound selector reports no selection,
                // and the Count bound skips it when the index runs past the current value list.
                // The stored index and notification still update in either case.
                if (value != -1 && value < _sharpOneCompressionValueList.Count)
                {
                    // Entry 0 of m_FolderAndSchemaSettingList belongs to the first destination.
                    // The compression is taken from the value list at the same position as the
                    // displayed item.
                    m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[0].m_CompressionType = _sharpOneCompressionValueList[_sharpOneCompressionIndex];
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SharpOneSelectedCompressionIndex");
            }
        }

        public List<IconData> SharpTwoFileFormatList
        {
            get
            {
                return _sharpTwoFileFormatList;
            }
            set
            {
                _sharpTwoFileFormatList = value;

                OnPropertyChanged("SharpTwoFileFormatList");
            }
        }

        public int SharpTwoSelectedFileFormatIndex
        {
            get
            {
                return _sharpTwoFileFormatIndex;
            }
            set
            {
                // Keeps the previous index so that a rejected choice can be put back.
                int iTempIndex = _sharpTwoFileFormatIndex;
                _sharpTwoFileFormatIndex = value;
                if (value != -1 && value < _sharpTwoFileFormatValueList.Count)
                {
                    // Keeps the previous format so the profile can be restored if the new format
                    // clashes with another destination.
                    FILE_FORMAT oldFileFormat = m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_OutputFileType;
                    // The new format is written first because CheckPdfAndPdfAExist inspects the
                    // profile as it now stands.
                    m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_OutputFileType = _sharpTwoFileFormatValueList[_sharpTwoFileFormatIndex];

                    if (CheckPdfAndPdfAExist())
                    {
                        // The clash is reported to the user and the profile format is restored at
                        // once. The displayed index is restored later, through the dispatcher.
                        Utilities.Instance.PSCMessageBox(Strings.MsgNotAgreePdfType, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_OutputFileType = oldFileFormat;
                        // The old index is queued at ContextIdle priority so that it is pushed
                        // back after the current binding update has finished. Setting it inside
                        // this setter would be overwritten by the selection still in progress. The
                        // queued call runs this setter again with the old format.
                        App.mainWin.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            SharpTwoSelectedFileFormatIndex = iTempIndex;
                        }), DispatcherPriority.ContextIdle);
                        // Leaving early skips the save-button refresh and the notification,
                        // because the index is about to be reset anyway.
                        return;
                    }
                    else
                    {
                        // The compression choices depend on the new format, the destination's
                        // pixel type and its multi-colour flag. The display list and its value
                        // list are rebuilt together so that their positions stay aligned.
                        SharpTwoCompressionList = GetCompressionList(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_OutputFileType, FileFormatPixelSharpTwo, m_bMultiColorSharpTwo);
                        _sharpTwoCompressionValueList = GetCompressionValueList(SharpTwoCompressionList);
                        // Looks for the compression that was already configured in the rebuilt
                        // value list so the user's choice survives a format change when the new
                        // format still supports it.
                        int i = _sharpTwoCompressionValueList.FindIndex(compression =>
                        {
                            return compression == m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_CompressionType;
                        });
                        // If the old compression is not offered for the new format, the first
                        // entry becomes the default. For example, a compression found at position
                        // 2 stays selected, but one not found gives i = -1, which becomes 0.
                        // Falling back to index 0 requires the rebuilt list to hold at least one
                        // entry.
                        if (i == -1)
                        {
                            i = 0;
                        }
                        // The profile is updated directly as well as through the index setter
                        // below, so the stored compression matches the list even if that setter's
                        // bounds check fails.
                        m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_CompressionType = _sharpTwoCompressionValueList[i];
                        SharpTwoSelectedCompressionIndex = i;
                    }
                }
                
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SharpTwoSelectedFileFormatIndex");
            }
        }

        public List<string> SharpTwoCompressionList
        {
            get
            {
                return _sharpTwoCompressionList;
            }
            set
            {
                _sharpTwoCompressionList = value;

                OnPropertyChanged("SharpTwoCompressionList");
            }
        }

        public int SharpTwoSelectedCompressionIndex
        {
            get
            {
                return _sharpTwoCompressionIndex;
            }
            set
            {
                _sharpTwoCompressionIndex = value;
                // Uses the same bounds rule as the first destination: -1 or an out-of-range index
                // leaves the profile's compression unchanged.
                if (value != -1 && value < _sharpTwoCompressionValueList.Count)
                {
                    // Entry 1 of m_FolderAndSchemaSettingList belongs to the second destination.
                    m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[1].m_CompressionType = _sharpTwoCompressionValueList[_sharpTwoCompressionIndex];
                }

                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SharpTwoSelectedCompressionIndex");
            }
        }

        public List<IconData> SharpThreeFileFormatList
        { 
            get
            {
                return _sharpThreeFileFormatList;
            }
            set
            {
                _sharpThreeFileFormatList = value;

                OnPropertyChanged("SharpThreeFileFormatList");
            }
        }

        public int SharpThreeSelectedFileFormatIndex
        {
            get
            {
                return _sharpThreeFileFormatIndex;
            }
            set
            {
                // Works the same way as SharpTwoSelectedFileFormatIndex, but on entry 2 and the
                // third destination's pixel type and colour flag.
                int iTempIndex = _sharpThreeFileFormatIndex;
                _sharpThreeFileFormatIndex = value;
                if (value != -1 && value < _sharpThreeFileFormatValueList.Count)
                {
                    FILE_FORMAT oldFileFormat = m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_OutputFileType;
                    m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_OutputFileType = _sharpThreeFileFormatValueList[_sharpThreeFileFormatIndex];

                    // A PDF/PDF-A clash restores the format at once and queues the old index at
                    // ContextIdle, for the same reason as with the second destination.
                    if (CheckPdfAndPdfAExist())
                    {
                        Utilities.Instance.PSCMessageBox(Strings.MsgNotAgreePdfType, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_OutputFileType = oldFileFormat;
                        App.mainWin.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            SharpThreeSelectedFileFormatIndex = iTempIndex;
                        }), DispatcherPriority.ContextIdle);
                        return;
                    }
                    else
                    {
                        SharpThreeCompressionList = GetCompressionList(m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_OutputFileType, FileFormatPixelSharpThree, m_bMultiColorSharpThree);
                        _sharpThreeCompressionValueList = GetCompressionValueList(SharpThreeCompressionList);
                        int i = _sharpThreeCompressionValueList.FindIndex(compression =>
                        {
                            return compression == m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_CompressionType;
                        });
                        // Falls back to the first compression when the configured one is not
                        // offered for the new format.
                        if (i == -1)
                        {
                            i = 0;
                        }
                        m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_CompressionType = _sharpThreeCompressionValueList[i];
                        SharpThreeSelectedCompressionIndex = i;
                    }
                }

                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SharpThreeSelectedFileFormatIndex");
            }
        }

        public List<string> SharpThreeCompressionList
        {
            get
            {
                return _sharpThreeCompressionList;
            }
            set
            {
                _sharpThreeCompressionList = value;

                OnPropertyChanged("SharpThreeCompressionList");
            }
        }

        public int SharpThreeSelectedCompressionIndex
        {
            get
            {
                return _sharpThreeCompressionIndex;
            }
            set
            {
                _sharpThreeCompressionIndex = value;
                // -1 or an out-of-range index leaves entry 2's compression untouched.
                if (value != -1 && value < _sharpThreeCompressionValueList.Count)
                {
                    m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[2].m_CompressionType = _sharpThreeCompressionValueList[_sharpThreeCompressionIndex];
                }

                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SharpThreeSelectedCompressionIndex");
            }
        }

        /// <summary>
        /// Holds two base entries, plus two batch-folder entries at positions 2 and 3 while
        /// UseBatchFolder is on. ImprinterSelectedCompressionIndex reads meaning from those
        /// positions.
        /// </summary>
        public ObservableCollection<string> ImprinterCompressionList
        {
            get
            {
                return _imprinterCompressionList;
            }
            set
            {
                _imprinterCompressionList = value;

                OnPropertyChanged("ImprinterCompressionList");
            }
        }

        public int ImprinterSelectedCompressionIndex
        {
            get
            {
                return _imprinterSelectedCompressionIndex;
            }
            set
            {
                _imprinterSelectedCompressionIndex = value;
                // -1 means the combo has no selection. In that case the imprinter flags are left
                // as they are.
                if (value != -1)
                {
                    // Index 0 turns the imprinter off: printer link-up and both counter flags are
                    // cleared, and the minimum-digit field is hidden.
                    if (0 == value)
                    {
                        ImprinterIminimumVisibility = Visibility.Hidden;
                        m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter = false;
                        m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintBatchFolderPageCounter = false;
                        m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter = false;
                    }
                    else
                    {
                        // Any index other than 0 turns on printer link-up. The exact index then
                        // chooses which counter is printed.
                        m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter = true;
                        // Print Batch Folder and Page Count
                        if (3 == value)
                        {
                            // Only index 3 (batch folder plus page counter) shows the
                            // minimum-digit field and sets the combined flag.
                            ImprinterIminimumVisibility = Visibility.Visible;

                            m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintBatchFolderPageCounter = true;
                            m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter = false;
                        }
                        else if (2 == value)
                        {
                            // Index 2 (batch folder only) clears both counter flags, so only
                            // link-up stays on.
                            ImprinterIminimumVisibility = Visibility.Hidden;

                            m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintBatchFolderPageCounter = false;
                            m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter = false;
                        }
                        else
                        {
                            // Index 1, and any index above 3, prints the page counter alone.
                            ImprinterIminimumVisibility = Visibility.Hidden;

                            m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintBatchFolderPageCounter = false;
                            m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter = true;
                        }
                    }
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("ImprinterSelectedCompressionIndex");
            }
        }

        public Visibility ImprinterIminimumVisibility
        {
            get
            {
                return _imprinterIminimumVisibility;
            }
            set
            {
                _imprinterIminimumVisibility = value;
                OnPropertyChanged("ImprinterIminimumVisibility");
            }
        }

        public bool OverWrite
        {
            get
            {
                return m_UsingdocumentProfileInfo.m_bOverWrite;
            }
            set
            {
                m_UsingdocumentProfileInfo.m_bOverWrite = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("OverWrite");
            }
        }

        public bool SwitchByCodeSheetMultiImageStyle
        {
            get
            {
                // True only for MULTI_IMAGE_STYLE. Every other mode reads as false.
                return m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode == SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE;
            }
            set
            {
                // true maps to MULTI_IMAGE_STYLE and false to OFF. The dependent refresh runs only
                // when the mode actually changes. This setter raises no change notification of its
                // own.
                SWITCH_BY_CODE_SHEET_MODE mode = value ? SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE : SWITCH_BY_CODE_SHEET_MODE.OFF;
                if (mode != m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode)
                {
                    // DocumentProfileInfoオブジェクトに値（m_SwitchByCodeSheetMode）を格納します
                    m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode = mode;
                    // switch by code sheetの動作モード
                    // SwitchByCodeSheetModeを書き換えないように変換された値です
                    SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(
                        m_UsingdocumentProfileInfo.ReleaseSettingsInfo,
                        m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);

                    // ファイル形式のデフォルト値に現在の値を代入します
                    UpdateDefaultFileFormatAndCompressionTypeForSwitchByCodeSheet(ref m_UsingdocumentProfileInfo, switchByCodeSheetMode);
                    // Multi-Image Style モードによって使用不可のプロパティを初期値に戻します
                    SetFileProperties(m_UsingdocumentProfileInfo.ReleaseSettingsInfo, m_UsingdocumentProfileInfo.m_SwitchByCodeSheetMode);
                    // ファイル形式の値を決定して設定する
                    SetFileFormatAndCompression();
                    // AP側で持っているレイアウト用情報に必要な設定を追加する
                    UpdateLayoutForSwitchByCodeSheet();
                }
            }
        }

        public Visibility SwitchByCodeSheetMultiImageStyleDisplay
        {
            get
            {
                // Always Collapsed, whatever the profile holds, so this control is never shown.
                return Visibility.Collapsed;
            }
            
        }

        public bool PrintPageCount
        {
            get
            {
                // PrintPageCount and PrintBatchFolder share m_bPrintPageCounter, so they are
                // always opposites. Each setter notifies only its own name.
                return m_bPrintPageCounter;
            }
            set
            {
                m_bPrintPageCounter = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("PrintPageCount");
            }
        }

        public bool PrintBatchFolder
        {
            get
            {
                // The negation makes this the other choice of a two-way option: true here means
                // the page counter is off.
                return !m_bPrintPageCounter;
            }
            set
            {
                m_bPrintPageCounter = !value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("PrintBatchFolder");
            }
        }

        public bool LinkUpWithBatchFolderAndPageCounter
        {
            get
            {
                // Backed by a view-model field rather than the profile, so a change here does not
                // reach m_BatchFolderAndImprinter by itself.
                return m_bPrintBatchFolderPageCounter;
            }
            set
            {
                m_bPrintBatchFolderPageCounter = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("LinkUpWithBatchFolderAndPageCounter");
            }
        }

        public string PcMinDigit
        {
            get
            {
                return m_strPcMinDigit;
            }
            set
            {
                // The parse and notification run only on a real change, while the save-button
                // refresh below runs on every assignment.
                if (m_strPcMinDigit != value)
                {
                    m_strPcMinDigit = value;
                    try
                    {
                        // Text that is not a whole number, such as "abc" or an empty string,
                        // throws in int.Parse. The catch logs it and the profile keeps its
                        // previous number, while the displayed text holds the typed value.
                        m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_iPcMinDigit = int.Parse(m_strPcMinDigit);
                    }
                    catch (Exception er)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to PcMinDigit.ErrorCode:{0}", er.Message));
                    }
                    OnPropertyChanged("PcMinDigit");
                }
                UpdateToolSaveButtonEnable();
            }
        }

        public bool LinkUpWithPrinter
        {
            get
            {
                return m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter;
            }
            set
            {
                m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("LinkUpWithPrinter");
            }
        }

        public bool UseBatchFolder
        {
            get
            {
                return m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder;
            }
            set
            {
                m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder = value;
                CheckAllSharpWarningMessageShow();
                // Add link up with Batch Folder
                try
                {
                    // Turning batch folder on appends the two batch-folder choices after the two
                    // base entries, so they land at positions 2 and 3.
                    if (m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder)
                    {
                        ImprinterCompressionList.Add(Strings.RadioPrintBatchFolder);
                        ImprinterCompressionList.Add(Strings.CheckBoxPrintBatchFolderAndPage);
                    }
                    else
                    {
                        // Removing at position 2 twice takes out positions 2 and 3, because the
                        // first removal shifts the later entry down. If the list holds fewer
                        // entries, the exception is logged and the remaining steps still run.
                        ImprinterCompressionList.RemoveAt(2);
                        ImprinterCompressionList.RemoveAt(2);
                    }
                }
                catch (Exception er)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to UseBatchFolder.ErrorCode:{0}", er.Message));
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("UseBatchFolder");
            }
        }

        public bool ButtonAccessEnable
        {
            get
            {
                bool bResult = false;
                // The access button is disabled for a plain folder destination, or for the release
                // API when it does not require access. Every other case enables it. For example,
                // DestinationReleaseAPI with m_bIsRequiresAccess true gives true.
                if ((DestinationFolder) || (DestinationReleaseAPI && !m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseAPIInfo.m_bIsRequiresAccess))
                {
                    bResult = false;
                }
                else
                {
                    bResult = true;
                }
                return bResult;
            }
        }

        /// <summary>
        /// Destination Folder
        /// </summary>
        public bool DestinationFolder
        {
            get
            {
                // True only while the profile's release target is NONE, which is how a plain
                // folder destination is stored.
                if (LINKING_TYPE.NONE != m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                // Only a true value acts, because the destination choices behave like radio
                // buttons. The option being unchecked sends false, which leaves m_ReleaseTo alone.
                if (value)
                {
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo = LINKING_TYPE.NONE;
                    // view can be null, so the batch-folder visibility check runs only when a view
                    // is attached.
                    if (view != null)
                    {
                        view.CheckUsingBatchFolderIsVisible();
                    }
                    UpdateWizardRelease();
                    CheckFolderPathEnable();
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("DestinationFolder");
                // ButtonAccessEnable depends on the release target, so it is re-read whenever any
                // destination choice is set.
                OnPropertyChanged("ButtonAccessEnable");
            }
        }

        /// <summary>
        /// Destination Netwotk Folder
        /// </summary>
        public bool DestinationNetworkFolder
        {
            get
            {
                if (LINKING_TYPE.NETWORK != m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                if (value)
                {
                    // Switching the target refreshes the wizard's release state and the
                    // folder-path enablement, just as the other destination setters do.
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo = LINKING_TYPE.NETWORK;
                    if (view != null)
                    {
                        view.CheckUsingBatchFolderIsVisible();
                    }
                    UpdateWizardRelease();
                    CheckFolderPathEnable();
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("DestinationNetworkFolder");
                OnPropertyChanged("ButtonAccessEnable");
            }
        }

        /// <summary>
        /// Destination SharePoint
        /// </summary>
        public bool DestinationSharePoint
        {
            get
            {
                if (LINKING_TYPE.SPS != m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                if (value)
                {
                    // SPS is the stored target for the SharePoint destination.
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo = LINKING_TYPE.SPS;
                    if (view != null)
                    {
                        view.CheckUsingBatchFolderIsVisible();
                    }
                    UpdateWizardRelease();
                    CheckFolderPathEnable();
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("DestinationSharePoint");
                OnPropertyChanged("ButtonAccessEnable");
            }
        }

        /// <summary>
        /// Destination FTP
        /// </summary>
        public bool DestinationFtp
        {
            get
            {
                if (LINKING_TYPE.FTP != m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                if (value)
                {
                    // Only a true value changes the target to FTP. False only refreshes the save
                    // button and notifications.
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo = LINKING_TYPE.FTP;
                    if (view != null)
                    {
                        view.CheckUsingBatchFolderIsVisible();
                    }
                    UpdateWizardRelease();
                    CheckFolderPathEnable();
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("DestinationFtp");
                OnPropertyChanged("ButtonAccessEnable");
            }
        }

        /// <summary>
        /// Destination Application
        /// </summary>
        public bool DestinationApplication
        {
            get
            {
                if (LINKING_TYPE.ANOTHER_APPLICATION != m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                if (value)
                {
                    // Selects launching another application as the release target.
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo = LINKING_TYPE.ANOTHER_APPLICATION;
                    if (view != null)
                    {
                        view.CheckUsingBatchFolderIsVisible();
                    }
                    UpdateWizardRelease();
                    CheckFolderPathEnable();
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("DestinationApplication");
                OnPropertyChanged("ButtonAccessEnable");
            }
        }

        /// <summary>
        /// Application Path
        /// </summary>
        public string ApplicationPath
        {
            get
            {
                return m_strProgramPath;
            }
            set
            {

                m_strProgramPath = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("ApplicationPath");
                // EnabledApplicationBtnOK is re-read because it changes with the path and the work
                // folder.
                OnPropertyChanged("EnabledApplicationBtnOK");
            }
        }

        /// <summary>
        /// Application Parameter
        /// </summary>
        public string ApplicationParameter
        {
            get
            {
                return m_strArgument;
            }
            set
            {

                m_strArgument = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("ApplicationParameter");
            }
        }

        /// <summary>
        /// Application WorkFolder 
        /// </summary>
        public string ApplicationWorkFolder
        {
            get
            {
                return m_strApplicationWorkFolder;
            }
            set
            {

                m_strApplicationWorkFolder = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("ApplicationWorkFolder");
                // The work folder also affects EnabledApplicationBtnOK, so it is notified here as
                // well.
                OnPropertyChanged("EnabledApplicationBtnOK");
            }
        }

        public int OutPutTypeIndex
        {
            get
            {
                return outPutTypeIndex;
            }
            set
            {
                // Only stores and notifies. Unlike most setters here, it does not refresh the save
                // button.
                outPutTypeIndex = value;

                OnPropertyChanged("OutPutTypeIndex");
            }
        }

        /// <summary>
        /// OutPutType List
        /// </summary>
        public ObservableCollection<ConfigDestinationOutPutTypeViewModel> ListOutPutType
        {
            get
            {
                return listOutPutType;
            }
            set
            {
                listOutPutType = value;
                OnPropertyChanged("ListOutPutType");
            }
        }
        #endregion
    }
    #endregion
}
