/*
 * View model for a dialog where the user edits a batch-folder string and sees a sample file name
 * built from it. On construction it clears both text fields and picks a right-to-left or
 * left-to-right layout from the global language style. The OK command trims the text and runs a
 * fixed chain of checks. On the first failure it shows an error, refocuses the text box and keeps
 * the dialog open; if all checks pass it closes the dialog with a true result. The window is held
 * through a weak reference that the caller sets via the view property, and SetFocus, OK, Cancel
 * and the sample update all reach the window through it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.View;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Reflection;
using System.IO;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    internal class ScanBatchFolderEditViewModel : WorkspaceViewModel
    {


        #region define

        /// <summary>
        /// Backing field for txtCharacterString1; BtnOkCmd writes the trimmed text straight into
        /// it, so that write raises no change notification for the bound text box.
        /// </summary>
        public string m_strTxtEditableString1;
        /// <summary>
        /// Backing field for txtFileName1, the sample file name that UpdateSampleFileName builds.
        /// </summary>
        private string m_strTxtFileName1;
        /// <summary>
        /// Filled from GlobalVariablesModel.GetWinTitleInfo when the instance is created; writing
        /// the field directly skips the notification that the MainWindowTitle setter raises.
        /// </summary>
        public string m_strMainWindowTitle = GlobalVariablesModel.GetWinTitleInfo();
        private IScan ScanChannel
        {
            get
            {
                // Each read asks CommunicationTool for the scan proc and then for its channel;
                // nothing is cached between reads.
                ProcChannel _proc = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "");
                return _proc.GetScanChannel(true);
            }
        }
        #endregion

        #region property

        /// <summary>
        /// タイトル
        /// </summary>
        public String MainWindowTitle
        {
            get
            {
                return m_strMainWindowTitle;
            }

            set
            {
                m_strMainWindowTitle = value;
                OnPropertyChanged("MainWindowTitle");
            }
        }

        /// <summary>
        /// Get the Window object to show.
        /// Stored in a weak reference to allow the window to be garbage collected when it is closed.
        /// </summary>
        public ScanBatchFolderEdit view
        {
            get
            {
                // Returns null both when no view was ever set and when the window has since been
                // garbage collected, so every caller has to cope with null.
                if ((_viewHolder == null) ||
                    (!_viewHolder.IsAlive))
                {
                    return null;
                }
                return _viewHolder.Target as ScanBatchFolderEdit;
            }
            set
            {
                // Null clears the holder entirely; any other window replaces the previous one with
                // a fresh WeakReference.
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        public String txtFileName1
        {
            get { return m_strTxtFileName1; }
            set
            {
                m_strTxtFileName1 = value;
                OnPropertyChanged("txtFileName1");
            }
        }

        /// <summary>
        /// Two-way text of the edited string; the setter notifies so the sample name and validation
        /// see the user's current input.
        /// </summary>
        public String txtCharacterString1
        {
            get { return m_strTxtEditableString1; }
            set
            {
                m_strTxtEditableString1 = value;
                OnPropertyChanged("txtCharacterString1");
            }
        }


        /// <summary>
        /// Starts left-to-right; OnInitPram overwrites it from the global language style.
        /// </summary>
        private FlowDirection flowDirec = FlowDirection.LeftToRight;
        public FlowDirection FlowDirec
        {
            get { return flowDirec; }
            set
            {
                flowDirec = value;
                this.OnPropertyChanged("FlowDirec");
            }
        }

        private WeakReference _viewHolder;

        /// <summary>
        /// Shared by all three command properties: each getter builds a new RelayCommand and stores
        /// it here, so the field only holds whichever command was requested last, while bindings
        /// keep the instance they were returned.
        /// </summary>
        private RelayCommand _Command;
        public System.Windows.Input.ICommand btnOkCmd
        {
            get
            {
                this._Command = new RelayCommand(
                    param => BtnOkCmd()
                    );
                return this._Command;
            }
        }

        public System.Windows.Input.ICommand btnCancelCmd
        {
            get
            {
                this._Command = new RelayCommand(
                    param => BtnCancelCmd()
                    );
                return this._Command;
            }
        }

        public System.Windows.Input.ICommand btnHelpCmd
        {
            get
            {
                this._Command = new RelayCommand(
                    param => BtnHelpCmd()
                    );
                return this._Command;
            }
        }
        #endregion

        #region function

        /// <summary>
        /// 初期化
        /// </summary>
        public ScanBatchFolderEditViewModel()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Errors from OnInitPram are logged and swallowed, so construction always
                // completes even if the layout direction could not be set.
                OnInitPram();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanBatchFolderEditViewModel.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        private void OnInitPram()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Written to the backing fields directly, before any view is bound, so no change
            // notification is needed here.
            m_strTxtEditableString1 = string.Empty;
            m_strTxtFileName1 = string.Empty;

            try
            {
                // Assigned through the property so a view that is already bound picks up the new
                // direction.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle == true)
                {
                    FlowDirec = FlowDirection.RightToLeft;
                }
                else
                {
                    FlowDirec = FlowDirection.LeftToRight;
                }
            } catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnInitPram.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 表示初期化処理
        /// </summary>
        /// <param name="view"></param>
        public void OnInitDialog(ScanBatchFolderEdit view)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Returns early when no document type is loaded or no view was passed in.
                if (GlobalVariablesModel.documentTypeBean == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                if (view == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnInitDialog.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        public void SetFocus()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Puts the caret back in the edited text box with all text selected so the user
                // can retype at once after an error message. A null view throws here and is only
                // logged.
                view.txtCharacterString1.Focus();
                view.txtCharacterString1.SelectAll();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFocus.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Close Dialog with OK
        /// </summary>
        private void BtnOkCmd()
        {

            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            String strMessage = string.Empty;
            bool bResult = false;
            try
            {
                if (view == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                // Trims only space characters, not tabs or other whitespace. The result replaces
                // the stored text, and every later check and the folder paths use it. A null field
                // makes Trim throw, which the catch logs while the dialog stays open.
                m_strTxtEditableString1 = m_strTxtEditableString1.Trim(' ');

                //Check NG Character
                bResult = Utilities.Instance.CheckNGCharRecter(m_strTxtEditableString1);
                if (!bResult)
                {
                    strMessage = string.Format(Strings.MsgNgCharacter, m_strTxtEditableString1);
                    Utilities.Instance.PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, view);

                    //Set Focus
                    SetFocus();

                    LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                //Check Unicode
                bResult = Utilities.Instance.CheckUnicodeChar(m_strTxtEditableString1);
                if (!bResult)
                {
                    strMessage = string.Format(Strings.MsgUnSupportChar, m_strTxtEditableString1);
                    Utilities.Instance.PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, view);

                    //Set Focus
                    SetFocus();

                    LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                // The clash check covers output destinations 0, 1 and 2, each only when that
                // destination uses an output folder. A folder path containing "<" or ">" is
                // skipped and bResult keeps its previous value, which is true after the Unicode
                // check. Example: destination 0 unused, destination 1 used with a plain path and
                // CheckSameFile returns false, so destination 2 is skipped and the same-name error
                // is shown. The list must hold at least three entries, or the index throws and is
                // only logged.
                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_bUseOutputFolder)
                {
                    string strTargetFolder1 = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strOutputFolder;
                    if (!strTargetFolder1.Contains("<") && !strTargetFolder1.Contains(">"))
                    {
                        //Check SameName
                        bResult = Utilities.Instance.CheckSameFile(
                            WorkSpaceInstance.Instance.GetBatchFolderPath(0, m_strTxtEditableString1));
                    }
                }
                // The bResult guard stops checking later destinations once a clash has been found.
                if (bResult && GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_bUseOutputFolder)
                {
                    string strTargetFolder2 = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strOutputFolder;

                    if (!strTargetFolder2.Contains("<") && !strTargetFolder2.Contains(">"))
                    {
                        //Check SameName
                        bResult = Utilities.Instance.CheckSameFile(
                            WorkSpaceInstance.Instance.GetBatchFolderPath(1, m_strTxtEditableString1));
                    }
                }

                if (bResult && GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_bUseOutputFolder)
                {
                    string strTargetFolder3 = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strOutputFolder;

                    if (!strTargetFolder3.Contains("<") && !strTargetFolder3.Contains(">"))
                    {
                        //Check SameName
                        bResult = Utilities.Instance.CheckSameFile(
                            WorkSpaceInstance.Instance.GetBatchFolderPath(2, m_strTxtEditableString1));
                    }
                }

                if (!bResult)
                {
                    // Unlike the other messages, this one is shown without the entered text.
                    strMessage = Strings.MsgSameFileName;
                    Utilities.Instance.PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, view);

                    //Set Focus
                    SetFocus();

                    LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                // Chech File Name[Windows Device]
                bResult = Utilities.Instance.CheckFileNameWindowsDevice(m_strTxtEditableString1);
                if (!bResult)
                {
                    strMessage = string.Format(Strings.MsgNGWindowsDevice, m_strTxtEditableString1);
                    Utilities.Instance.PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, view);

                    //Set Focus
                    SetFocus();

                    LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
                // Setting DialogResult on a dialog shown modally closes it and returns true from
                // ShowDialog to the caller.
                view.DialogResult = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnOkCmd.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Close Dialog with Cancel
        /// </summary>
        private void BtnCancelCmd()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // False closes the dialog as cancelled. With a null view this throws and the error
                // is only logged.
                view.DialogResult = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnCancelCmd.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Call Help File 
        /// </summary>
        private void BtnHelpCmd()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Opens help with the fixed argument 0.
                Utilities.Instance.ShowHelp(0);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnHelpCmd.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Make Print String
        /// </summary>
        /// <param name="strEditString">Edit String</param>
        /// <returns>Print String</returns>
        private string MakePrintString(String strEditString)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            String strPrintString = string.Empty;

            try
            {
                // Each character is tested on its own, so the match only asks whether it belongs
                // to the set: ASCII letters, digits and the listed punctuation. Inside the class
                // ",-." is a range from ',' to '.', which still covers just those three
                // characters. Example: "Batch A/1?" yields "BatchA1", because the space, slash and
                // question mark are dropped.
                Regex regChk = new Regex(@"[A-Za-z0-9!#$%&'()+,-.;=@\[\]^_`{}~]+");
                char currentChar;
                foreach (Char c in strEditString)
                {
                    currentChar = c;
                    if (regChk.IsMatch(currentChar.ToString()))
                    {
                        // Allowed characters are appended one by one in their original order. A
                        // null input throws in the foreach and ends in the catch.
                        strPrintString += currentChar;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MakePrintString.ErrorCode:{0}", ex.Message));
                // On any error the result is an empty string, never a partly filtered one.
                return string.Empty;
            }

            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

            return strPrintString;
        }

        /// <summary>
        /// Update Sample File Name1 on Sample File Name Area
        /// </summary>
        /// <param name="strEditString">Edit String</param>
        public void UpdateSampleFileName(String strEditString)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            string strPrintString = string.Empty;

            try
            {
                // The filtered text goes to the view before any counter sample is appended, so
                // view.m_strPrintString never includes the counter part.
                strPrintString = MakePrintString(strEditString);
                if (view != null)
                {
                    view.m_strPrintString = strPrintString;
                }

                // When the batch-folder page counter is printed, a sample counter built from the
                // view's driver type, destination 0's page start value and the minimum digit count
                // is appended. This reads view without a null check, so a missing view throws and
                // txtFileName1 stays unchanged.
                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintBatchFolderPageCounter)
                {
                    strPrintString += Utilities.Instance.MakeImprinterSampleString(
                            GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintBatchFolderPageCounter,
                            view.m_sDriverType,
                            GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_iPageStartValue,
                            GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_iPcMinDigit);
                }
                // Set through the property so the sample file name area refreshes.
                txtFileName1 = strPrintString;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateSampleFileName.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBatchFolderEditViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
