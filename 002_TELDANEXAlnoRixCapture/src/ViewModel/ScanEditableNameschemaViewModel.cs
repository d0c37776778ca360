using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Reflection;

using System.IO;
using System.Xml;
using System.Threading;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.ProfileService.RequestMessage;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using P = System.Windows.Forms;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// This Class is The Definition of Class ScanEditableNameschemaViewModel.
    /// </summary>
    internal class ScanEditableNameschemaViewModel : WorkspaceViewModel
    {
        #region Field

        /// <summary>Definition of class property</summary>
        private string m_strFolderPathSave1 = string.Empty;

        /// <summary>Definition of class property</summary>
        private string m_strFolderPathSave2 = string.Empty;

        /// <summary>Definition of class property</summary>
        private string m_strFolderPathSave3 = string.Empty;

        /// <summary>Definition of First NameSchema</summary>
        FolderAndNameSchema m_FirstNameSchema = null;

        /// <summary>Definition of Second NameSchema</summary>
        FolderAndNameSchema m_SecondNameSchema = null;

        /// <summary>Definition of Third NameSchema</summary>
        FolderAndNameSchema m_ThirdNameSchema = null;

        /// <summary>Definition of iMultiStreamNumber </summary>
        private int m_iMultiStreamNumber = 0;
        /// <summary>Definition of txtFolderPath1 </summary>
        private string m_strTxtFolderPath1 = string.Empty;
        /// <summary>Definition of txtFolderPath2 </summary>
        private string m_strTxtFolderPath2 = string.Empty;
        /// <summary>Definition of txtFolderPath3 </summary>
        private string m_strTxtFolderPath3 = string.Empty;

        /// <summary>Definition of OutputFolder1 </summary>
        private string m_strOutputFolder1 = string.Empty;
        /// <summary>Definition of OutputFolder2 </summary>
        private string m_strOutputFolder2 = string.Empty;
        /// <summary>Definition of OutputFolder3 </summary>
        private string m_strOutputFolder3 = string.Empty;

        /// <summary>Definition of BatchFolderName </summary>
        private string m_strBatchFolderName = string.Empty;

        /// <summary>Definition of txtEditableString1 </summary>
        private string m_strTxtEditableString1 = string.Empty;
        /// <summary>Definition of txtEditableString2 </summary>
        private string m_strTxtEditableString2 = string.Empty;
        /// <summary>Definition of txtEditableString3 </summary>
        private string m_strTxtEditableString3 = string.Empty;

        /// <summary>Definition of txtFileName1 </summary>
        private string m_strTxtFileName1 = string.Empty;
        /// <summary>Definition of txtFileName2 </summary>
        private string m_strTxtFileName2 = string.Empty;
        /// <summary>Definition of txtFileName3 </summary>
        private string m_strTxtFileName3 = string.Empty;

        /// <summary>Definition of strNameSchema1 </summary>
        private string m_strNameSchema1 = string.Empty;
        /// <summary>Definition of strNameSchema2 </summary>
        private string m_strNameSchema2 = string.Empty;
        /// <summary>Definition of strNameSchema3 </summary>
        private string m_strNameSchema3 = string.Empty;

        /// <summary>Definition of txtDocumentCounter1 </summary>
        private string m_strTxtDocumentCounter1 = string.Empty;
        /// <summary>Definition of txtDocumentCounter2 </summary>
        private string m_strTxtDocumentCounter2 = string.Empty;
        /// <summary>Definition of txtDocumentCounter3 </summary>
        private string m_strTxtDocumentCounter3 = string.Empty;

        /// <summary>Definition of txtPageCounter1 </summary>
        private string m_strTxtPageCounter1 = string.Empty;
        /// <summary>Definition of txtPageCounter2 </summary>
        private string m_strTxtPageCounter2 = string.Empty;
        /// <summary>Definition of txtPageCounter3 </summary>
        private string m_strTxtPageCounter3 = string.Empty;

        /// <summary>Definition of FileExt1 </summary>
        private string m_strFileExt1 = string.Empty;
        /// <summary>Definition of FileExt2 </summary>
        private string m_strFileExt2 = string.Empty;
        /// <summary>Definition of FileExt3 </summary>
        private string m_strFileExt3 = string.Empty;

        /// <summary>Definition of bDisplayEditPageDuringRelease1 </summary>
        private bool m_bDisplayEditPageDuringRelease1 = false;
        /// <summary>Definition of bDisplayEditPageDuringRelease2 </summary>
        private bool m_bDisplayEditPageDuringRelease2 = false;
        /// <summary>Definition of bDisplayEditPageDuringRelease3 </summary>
        private bool m_bDisplayEditPageDuringRelease3 = false;

        /// <summary>Is check batch folder </summary>
        private bool m_bIsCheckBatchFolder = false;

        /// <summary>flowDirec</summary>
        private FlowDirection flowDirec;

        /// <summary>_viewHolder / _Command</summary>
        System.WeakReference _viewHolder; RelayCommand _Command;

        #endregion Field

        #region Property

        /// <summary>
        /// This Field is The Definition of Field Proper "MainWindowTitle".
        /// </summary>
        public string m_strMainWindowTitle = GlobalVariablesModel.GetWinTitleInfo();
        /// <summary>
        /// Get or Set MainWindowTitle.<br></br>
        /// Get or Set MainWindowTitle.
        /// </summary>
        public string MainWindowTitle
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

        /// <summary>View</summary>
        public View.ScanEditableNameschema view
        {
            get
            {
                // The window is kept only through a weak reference, so this returns null once the
                // window has been collected or when none was assigned. BtnOkCmd, BtnCancelCmd and
                // the focus helpers test for null, but SetFocus reads it directly and relies on
                // its own try/catch. OnInitDialog receives its view as a parameter and does not
                // set this property, so it has to be assigned separately before the command
                // handlers and focus methods can reach the window.
                if (_viewHolder == null || !_viewHolder.IsAlive)
                    return null;

                return _viewHolder.Target as View.ScanEditableNameschema;
            }
            set
            {
                // Assigning null drops the reference; any other value is wrapped in a new
                // WeakReference, which on its own does not keep the window alive.
                if (value == null)
                    _viewHolder = null;
                else
                    _viewHolder = new System.WeakReference(value);
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtFolderPath1
        {
            get
            {
                return m_strTxtFolderPath1;
            }
            set
            {
                // Holds only the folder preview for stream 1, written by TxtFileName1 and
                // BtnBrowse1Cmd from MakeRealFolderPath; the folder that SaveBatchProfile1 writes
                // comes from m_strFolderPathSave1 instead.
                m_strTxtFolderPath1 = value;
                OnPropertyChanged("txtFolderPath1");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtFolderPath2
        {
            get
            {
                return m_strTxtFolderPath2;
            }
            set
            {
                // Folder preview for stream 2, written by TxtFileName2 and BtnBrowse2Cmd; the
                // saved folder is m_strFolderPathSave2.
                m_strTxtFolderPath2 = value;
                OnPropertyChanged("txtFolderPath2");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtFolderPath3
        {
            get
            {
                return m_strTxtFolderPath3;
            }
            set
            {
                // Folder preview for stream 3, written by TxtFileName3 and BtnBrowse3Cmd; the
                // saved folder is m_strFolderPathSave3.
                m_strTxtFolderPath3 = value;
                OnPropertyChanged("txtFolderPath3");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtFileName1
        {
            get
            {
                return m_strTxtFileName1;
            }
            set
            {
                // File name preview for stream 1, built by MakeRealName without any extension.
                // When its box is enabled, BtnOkCmd checks this whole text against Windows device
                // names, not only the editable string part.
                m_strTxtFileName1 = value;
                OnPropertyChanged("txtFileName1");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtFileName2
        {
            get
            {
                return m_strTxtFileName2;
            }
            set
            {
                // File name preview for stream 2, rebuilt by TxtFileName2, UpdateSampleFileName
                // and the stream 2 counter handlers.
                m_strTxtFileName2 = value;
                OnPropertyChanged("txtFileName2");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtFileName3
        {
            get
            {
                return m_strTxtFileName3;
            }
            set
            {
                // File name preview for stream 3, rebuilt by TxtFileName3, UpdateSampleFileName
                // and the stream 3 counter handlers.
                m_strTxtFileName3 = value;
                OnPropertyChanged("txtFileName3");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtCharacterString1
        {
            get { return m_strTxtEditableString1; }
            set
            {
                // Backs the editable string of stream 1 in m_strTxtEditableString1, the field that
                // BtnOkCmd trims and validates and SaveBatchProfile1 writes. BtnOkCmd assigns the
                // trimmed text to the field directly, so the trim raises no notification for this
                // property.
                m_strTxtEditableString1 = value;
                OnPropertyChanged("txtCharacterString1");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtCharacterString2
        {
            get { return m_strTxtEditableString2; }
            set
            {
                // Same role for stream 2: the value reaches m_strTxtEditableString2, which
                // BtnOkCmd trims and checks and SaveBatchProfile2 saves when the box is enabled
                // and the text is not empty.
                m_strTxtEditableString2 = value;
                OnPropertyChanged("txtCharacterString2");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtCharacterString3
        {
            get { return m_strTxtEditableString3; }
            set
            {
                // Same role for stream 3, stored in m_strTxtEditableString3 and saved by
                // SaveBatchProfile3.
                m_strTxtEditableString3 = value;
                OnPropertyChanged("txtCharacterString3");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtDocumentCounter1
        {
            get
            {
                return m_strTxtDocumentCounter1;
            }
            set
            {
                // Text of the stream 1 document counter start value, loaded by TxtFileName1 from
                // m_iDocStartValue. CheckSameName and SaveBatchProfile1 turn it back into a number
                // with int.Parse, so text that is not a whole number makes the duplicate check
                // return false. In SaveBatchProfile1 the same text throws, which ends that
                // stream's updates, including the page counter and folder written after it.
                m_strTxtDocumentCounter1 = value;
                OnPropertyChanged("txtDocumentCounter1");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtDocumentCounter2
        {
            get
            {
                return m_strTxtDocumentCounter2;
            }
            set
            {
                // Document counter text for stream 2; parsed with int.Parse by CheckSameName and
                // SaveBatchProfile2 under the same rules as stream 1.
                m_strTxtDocumentCounter2 = value;
                OnPropertyChanged("txtDocumentCounter2");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtDocumentCounter3
        {
            get
            {
                return m_strTxtDocumentCounter3;
            }
            set
            {
                // Document counter text for stream 3; parsed with int.Parse by CheckSameName and
                // SaveBatchProfile3.
                m_strTxtDocumentCounter3 = value;
                OnPropertyChanged("txtDocumentCounter3");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtPageCounter1
        {
            get
            {
                return m_strTxtPageCounter1;
            }
            set
            {
                // Text of the stream 1 page counter start value, loaded from m_iPageStartValue. It
                // is padded to m_iPcMinDigit in the preview and parsed with int.Parse in
                // CheckSameName and SaveBatchProfile1.
                m_strTxtPageCounter1 = value;
                OnPropertyChanged("txtPageCounter1");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtPageCounter2
        {
            get
            {
                return m_strTxtPageCounter2;
            }
            set
            {
                // Page counter text for stream 2, used in the same way by the preview,
                // CheckSameName and SaveBatchProfile2.
                m_strTxtPageCounter2 = value;
                OnPropertyChanged("txtPageCounter2");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string txtPageCounter3
        {
            get
            {
                return m_strTxtPageCounter3;
            }
            set
            {
                // Page counter text for stream 3, used in the same way by the preview,
                // CheckSameName and SaveBatchProfile3.
                m_strTxtPageCounter3 = value;
                OnPropertyChanged("txtPageCounter3");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public FlowDirection FlowDirec
        {
            get { return flowDirec; }
            set
            {
                // Set once by OnInitPram: right-to-left for the Arabic language style,
                // left-to-right otherwise.
                flowDirec = value;
                OnPropertyChanged("FlowDirec");
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string DisplaySharp1
        {
            get
            {
                // Computed afresh on every read from global state, and nothing here raises a
                // change notification for it. The release settings and code sheet mode come from
                // the suspended job when the scan view was opened from the batch manager, and from
                // the current document type otherwise. If the chosen source is null, null settings
                // with mode OFF are passed to GetSwitchByCodeSheetMode.
                ReleaseSettingsInfo releaseSettingsInfo = null;
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE smode = DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF;

                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    if (GlobalVariablesModel.suspendJobBean != null)
                    {
                        releaseSettingsInfo = GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo;
                        smode = GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode;
                    }
                }
                else
                {
                    if (GlobalVariablesModel.documentTypeBean != null)
                    {
                        releaseSettingsInfo = GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                        smode = GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                    }
                }

                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE CodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, smode);
                string strScanModeSharp1Info = Strings.TextCodeSheetImage + " " + Strings.ConfigReleaseBW;

                // Only the auto color detect style changes the label, to the code sheet image text
                // followed by the ConfigReleaseBW text; every other resolved mode keeps the plain
                // stream 1 label.
                if (CodeSheetMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
                {
                    return Strings.TextSharp1;
                }
                else
                {
                    return strScanModeSharp1Info;
                }
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string DisplaySharp2
        {
            get
            {
                // Same source choice as DisplaySharp1, again computed on every read without a
                // change notification.
                ReleaseSettingsInfo releaseSettingsInfo = null;
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE smode = DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF;

                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    if (GlobalVariablesModel.suspendJobBean != null)
                    {
                        releaseSettingsInfo = GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo;
                        smode = GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode;
                    }
                }
                else
                {
                    if (GlobalVariablesModel.documentTypeBean != null)
                    {
                        releaseSettingsInfo = GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                        smode = GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                    }
                }

                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE CodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, smode);
                string strScanModeSharp2Info = Strings.TextCodeSheetImage + " " + Strings.ConfigReleaseGrayScale;

                // In auto color detect style the second label pairs the code sheet image text with
                // the grayscale text; any other mode gives the plain stream 2 label.
                if (CodeSheetMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
                {
                    return Strings.TextSharp2;
                }
                else
                {
                    return strScanModeSharp2Info;
                }
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public string DisplaySharp3
        {
            get
            {
                // Same source choice as DisplaySharp1 and DisplaySharp2.
                ReleaseSettingsInfo releaseSettingsInfo = null;
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE smode = DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF;

                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    if (GlobalVariablesModel.suspendJobBean != null)
                    {
                        releaseSettingsInfo = GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo;
                        smode = GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode;
                    }
                }
                else
                {
                    if (GlobalVariablesModel.documentTypeBean != null)
                    {
                        releaseSettingsInfo = GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                        smode = GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                    }
                }

                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE CodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, smode);
                string strScanModeSharp3Info = Strings.TextCodeSheetImage + " " + Strings.ConfigReleaseColor;

                // In auto color detect style the third label pairs the code sheet image text with
                // the color text; otherwise the plain stream 3 label is shown.
                if (CodeSheetMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
                {
                    return Strings.TextSharp3;
                }
                else
                {
                    return strScanModeSharp3Info;
                }
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public double EditableOptionsLeftsideWidth
        {
            get
            {
                // With the Portuguese style the left column gets 220 instead of 200, and
                // EditableOptionsRightsideWidth shrinks from 280 to 260, so the two widths always
                // add up to 480.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bPortugueseStyle)
                {
                    return 220;
                }
                else
                {
                    return 200;
                }
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public double EditableOptionsRightsideWidth
        {
            get
            {
                // Mirrors the left width: 260 with the Portuguese style, 280 otherwise, keeping
                // the pair at 480 in total.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bPortugueseStyle)
                {
                    return 260;
                }
                else
                {
                    return 280;
                }
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public double tbxFolderPathWidth
        {
            get
            {
                // With the German style the folder box narrows from 353 to 303 while
                // btnBrowseWidth grows from 75 to 125, so box and button together stay at 428.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle)
                {
                    return 303;
                }
                else
                {
                    return 353;
                }
            }
        }

        /// <summary>
        /// Get or Setter
        /// </summary>
        public double btnBrowseWidth
        {
            get
            {
                // Counterpart of tbxFolderPathWidth: 125 with the German style, 75 otherwise.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle)
                {
                    return 125;
                }
                else
                {
                    return 75;
                }
            }
        }

        /// <summary>
        /// ICommand - btnOkCmd
        /// </summary>
        public ICommand btnOkCmd
        {
            get
            {
                // Each read builds a new RelayCommand and stores it in _Command, which every
                // command getter below overwrites in turn. The field therefore holds only the
                // command built last, and the bound button keeps the instance it received.
                _Command = new RelayCommand(param => this.BtnOkCmd(), null);

                return _Command;
            }
        }

        /// <summary>
        /// ICommand - btnCancelCmd
        /// </summary>
        public ICommand btnCancelCmd
        {
            get
            {
                // Runs BtnCancelCmd, which closes the dialog with a false result and saves
                // nothing.
                _Command = new RelayCommand(param => this.BtnCancelCmd(), null);

                return _Command;
            }
        }

        /// <summary>
        /// ICommand - btnHelpCmd
        /// </summary>
        public ICommand btnHelpCmd
        {
            get
            {
                // Runs BtnHelpCmd, which opens the help through Utilities.Instance.ShowHelp.
                _Command = new RelayCommand(param => this.BtnHelpCmd(), null);

                return _Command;
            }
        }

        /// <summary>
        /// ICommand - btnBrowse1Cmd
        /// </summary>
        public ICommand btnBrowse1Cmd
        {
            get
            {
                // Runs BtnBrowse1Cmd. GrayOutSetting disables this button for an inactive stream 1
                // and for FTP, SPS and RELEASEAPI targets.
                _Command = new RelayCommand(param => this.BtnBrowse1Cmd(), null);

                return _Command;
            }
        }

        /// <summary>
        /// ICommand - btnBrowse2Cmd
        /// </summary>
        public ICommand btnBrowse2Cmd
        {
            get
            {
                // Runs BtnBrowse2Cmd, which updates m_strFolderPathSave2 and the stream 2 folder
                // preview.
                _Command = new RelayCommand(param => this.BtnBrowse2Cmd(), null);

                return _Command;
            }
        }

        /// <summary>
        /// ICommand - btnBrowse3Cmd
        /// </summary>
        public ICommand btnBrowse3Cmd
        {
            get
            {
                // Runs BtnBrowse3Cmd, which updates m_strFolderPathSave3 and the stream 3 folder
                // preview.
                _Command = new RelayCommand(param => this.BtnBrowse3Cmd(), null);

                return _Command;
            }
        }

        #endregion Property

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ScanEditableNameschemaViewModel()
        {
            // Only the field resets and the flow direction happen here. Schema data, the stream
            // count and control states wait for OnInitDialog, which needs the view.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // An exception from OnInitPram is logged, and the object is still created with
                // whatever fields were reset before the failure.
                OnInitPram();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanEditableNameschemaViewModel.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion Constructor

        #region Method
        /// <summary>
        /// Init
        /// </summary>
        private void OnInitPram()
        {
            // Returns the per-stream fields to empty, false or null by assigning the fields
            // directly, so no property notifications fire. m_iMultiStreamNumber and the three
            // m_strFolderPathSave fields are not touched here and keep their values.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            m_FirstNameSchema = null;
            m_SecondNameSchema = null;
            m_ThirdNameSchema = null;

            m_strTxtFolderPath1 = string.Empty;
            m_strTxtFolderPath2 = string.Empty;
            m_strTxtFolderPath3 = string.Empty;

            m_strOutputFolder1 = string.Empty;
            m_strOutputFolder2 = string.Empty;
            m_strOutputFolder3 = string.Empty;

            m_strBatchFolderName = string.Empty;

            m_strTxtEditableString1 = string.Empty;
            m_strTxtEditableString2 = string.Empty;
            m_strTxtEditableString3 = string.Empty;

            m_strTxtFileName1 = string.Empty;
            m_strTxtFileName2 = string.Empty;
            m_strTxtFileName3 = string.Empty;

            m_strNameSchema1 = string.Empty;
            m_strNameSchema2 = string.Empty;
            m_strNameSchema3 = string.Empty;

            m_strTxtDocumentCounter1 = string.Empty;
            m_strTxtDocumentCounter2 = string.Empty;
            m_strTxtDocumentCounter3 = string.Empty;

            m_strTxtPageCounter1 = string.Empty;
            m_strTxtPageCounter2 = string.Empty;
            m_strTxtPageCounter3 = string.Empty;

            m_strFileExt1 = string.Empty;
            m_strFileExt2 = string.Empty;
            m_strFileExt3 = string.Empty;

            m_bDisplayEditPageDuringRelease1 = false;
            m_bDisplayEditPageDuringRelease2 = false;
            m_bDisplayEditPageDuringRelease3 = false;

            m_bIsCheckBatchFolder = false;

            try
            {
                // FlowDirec is set through its property so the change notification fires. The try
                // keeps a failure while reading the language style from stopping construction.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    FlowDirec = FlowDirection.RightToLeft;
                }
                else
                {
                    FlowDirec = FlowDirection.LeftToRight;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnInitPram.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Display EditPageCounter During Release Or Scan
        /// </summary>
        /// <param name="dmMode">DocumentTypeBean</param>        
        private void DisplayEditPageDuringReleaseOrScan(DocumentTypeBean dmMode)
        {
            // Runs once per active stream, with index i standing for stream i+1, and can only
            // switch the three m_bDisplayEditPageDuringRelease flags on; OnInitPram is what clears
            // them. dmMode must not be null and its schema list needs an entry for each index.
            // Otherwise the loop throws, and the catch keeps the flags set up to that point.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                //The file name is included in the Editable String or
                //The counter is included in the output folder.
                for (int i = 0; i < m_iMultiStreamNumber; ++i)
                {
                    // These three flags start false for every stream, so one stream's findings do
                    // not carry into the next; CheckPageCounterOrDocumentCounter fills them by ref
                    // from the file template and then, for most targets, from the folder template.
                    bool bShowPC = false;
                    bool bshowDC = false;
                    bool bshowEditstr = false;

                    //File name include PC or DC or Editable String
                    CommonFunc.CheckPageCounterOrDocumentCounter(dmMode, dmMode.DestinationSettings.m_FolderAndSchemaSettingList[i].m_strImageFileName, true, ref bShowPC, ref bshowDC, ref bshowEditstr);

                    // The output folder template is also scanned for every target except SPS and
                    // RELEASEAPI. For those two targets only the file name template decides
                    // whether counters or the editable string are present.
                    if (dmMode.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.SPS &&
                        dmMode.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                    {
                        CommonFunc.CheckPageCounterOrDocumentCounter(dmMode, dmMode.DestinationSettings.m_FolderAndSchemaSettingList[i].m_strOutputFolder, false, ref bShowPC, ref bshowDC, ref bshowEditstr);
                    }

                    // A stream is active when its file template contains <EDITSTR>, or when a
                    // document counter is present and marked editable. A page counter also makes
                    // it active when it is present and editable and the imprinter does not print
                    // it, meaning either no printer link or a link with page counter printing off.
                    // Example: page counter present and editable, printer linked and printing the
                    // page counter, no document counter and no <EDITSTR> leaves the stream
                    // inactive.
                    if (dmMode.DestinationSettings.m_FolderAndSchemaSettingList[i].m_strImageFileName.Contains("<EDITSTR>") ||
                        ((bShowPC == true) && dmMode.DestinationSettings.m_FolderAndSchemaSettingList[i].m_bEditPageCounter &&
                        (!dmMode.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter || (dmMode.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter && !dmMode.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter))) ||
                        ((bshowDC == true) && dmMode.DestinationSettings.m_FolderAndSchemaSettingList[i].m_bEditDocumentCounter))
                    {
                        // Every index above 1 lands in the third flag, so even a stream count
                        // above three only ever sets m_bDisplayEditPageDuringRelease3 for the
                        // extra streams.
                        if (i == 0)
                        {
                            m_bDisplayEditPageDuringRelease1 = true;
                        }
                        else if (i == 1)
                        {
                            m_bDisplayEditPageDuringRelease2 = true;
                        }
                        else
                        {
                            m_bDisplayEditPageDuringRelease3 = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DisplayEditPageDuringReleaseOrScan.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Init Dialog
        /// </summary>
        /// <param name="view">ScanEditableNameschema</param>
        public void OnInitDialog(View.ScanEditableNameschema view)
        {
            // Order matters: the schemas and stream count must be set before SetFileExt and
            // GrayOutSetting. GrayOutSetting must disable controls before TxtFileName1 to 3 add
            // their own conditions, because the panel collapse further down reads the combined
            // IsEnabled state of the edit boxes.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strImageFileName = string.Empty;

            try
            {
                // Without a current document type the view is left as it is and
                // m_iMultiStreamNumber keeps its value, 0 on a new instance; with 0, BtnOkCmd
                // later skips every check and the save.
                if (GlobalVariablesModel.documentTypeBean == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // A null view also returns before anything is read, so the schemas and stream
                // count stay unset.
                if (view == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // Batch folder support depends on the release target and the use-batch-folder
                // setting. When it is true, MakeRealFolderPath and the browse handlers add the
                // manual batch folder name to the output folder.
                m_bIsCheckBatchFolder = CommonFunc.IsSupportBatchFolder(GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo, GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder);

                // FolderAndNameSchema is a reference type, so these fields point at the schema
                // objects in the global list. The list must hold at least three entries even when
                // fewer streams are active; otherwise the index throws and the catch skips the
                // rest of the setup.
                m_FirstNameSchema = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0];
                m_SecondNameSchema = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1];
                m_ThirdNameSchema = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2];

                //get multi stream number
                m_iMultiStreamNumber = MultiStreamNumber();

                //file Ext
                SetFileExt(m_iMultiStreamNumber);

                //GrayOutSetting
                GrayOutSetting(view);

                // One stream: panels 2 and 3 and the stream 1 label are hidden, and the window
                // height drops to 303, the height used whenever only one panel remains.
                if (m_iMultiStreamNumber == 1)
                {
                    view.StackPanel2.Visibility = Visibility.Collapsed;
                    view.StackPanel3.Visibility = Visibility.Collapsed;

                    view.stackSharp1Label.Visibility = Visibility.Collapsed;

                    view.Height = (double)303;

                    TxtFileName1(view);
                }
                else if (m_iMultiStreamNumber == 2)
                {
                    // Two streams: panel 3 is hidden and the height set to 528. If stream 2 then
                    // has its editable string and both counter boxes disabled, panel 2 is hidden
                    // too and the height falls back to 303.
                    view.StackPanel3.Visibility = Visibility.Collapsed;
                    view.Height = (double)528;

                    TxtFileName1(view);

                    TxtFileName2(view);

                    // This test sees both GrayOutSetting's and TxtFileName2's disabling, which is
                    // why both ran before it.
                    if (view.txtCharacterString2.IsEnabled == false &&
                        view.txtDocumentCounter2.IsEnabled == false &&
                        view.txtPageCounter2.IsEnabled == false)
                    {
                        view.StackPanel2.Visibility = Visibility.Collapsed;

                        view.Height = (double)303;
                    }
                }
                else if (m_iMultiStreamNumber == 3)
                {
                    // Three streams keep the full height. Panels collapse from the last one, and
                    // panel 2 is only considered after panel 3 was hidden, so a stream 2 with
                    // nothing to edit stays visible whenever stream 3 still has an enabled box.
                    TxtFileName1(view);

                    TxtFileName2(view);

                    TxtFileName3(view);

                    // Hiding only panel 3 gives the two-panel height 528; hiding panel 2 as well
                    // gives 303.
                    if (view.txtCharacterString3.IsEnabled == false &&
                        view.txtDocumentCounter3.IsEnabled == false &&
                        view.txtPageCounter3.IsEnabled == false)
                    {
                        view.StackPanel3.Visibility = Visibility.Collapsed;
                        view.Height = (double)528;

                        if (view.txtCharacterString2.IsEnabled == false &&
                            view.txtDocumentCounter2.IsEnabled == false &&
                            view.txtPageCounter2.IsEnabled == false)
                        {
                            view.StackPanel2.Visibility = Visibility.Collapsed;

                            view.Height = (double)303;
                        }
                    }
                }

                // Running with a server disables the counter labels, boxes and scroll controls of
                // all three streams, whatever was decided above. This happens after the panel
                // collapse, so a panel kept visible for its counters stays visible with them
                // disabled. SaveBatchProfile1 to 3 then skip the counter values, since they only
                // write enabled fields.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    view.lblDocumentCounter1.IsEnabled = false;
                    view.txtDocumentCounter1.IsEnabled = false;
                    view.scrlDocumentCounter1.IsEnabled = false;
                    view.lblPageCounter1.IsEnabled = false;
                    view.txtPageCounter1.IsEnabled = false;
                    view.scrlPageCounter1.IsEnabled = false;

                    view.lblDocumentCounter2.IsEnabled = false;
                    view.txtDocumentCounter2.IsEnabled = false;
                    view.scrlDocumentCounter2.IsEnabled = false;
                    view.lblPageCounter2.IsEnabled = false;
                    view.txtPageCounter2.IsEnabled = false;
                    view.scrlPageCounter2.IsEnabled = false;

                    view.lblDocumentCounter3.IsEnabled = false;
                    view.txtDocumentCounter3.IsEnabled = false;
                    view.scrlDocumentCounter3.IsEnabled = false;
                    view.lblPageCounter3.IsEnabled = false;
                    view.txtPageCounter3.IsEnabled = false;
                    view.scrlPageCounter3.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnInitDialog.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// txtFileName1
        /// </summary>
        /// <param name="view">ScanEditableNameschema</param>
        private void TxtFileName1(View.ScanEditableNameschema view)
        {
            // Fills stream 1. It decides which of its edit boxes stay enabled, loads the saved
            // start values and editable string into the bound properties, and builds the folder
            // and file previews. It only ever disables controls, so a box that GrayOutSetting
            // already disabled stays disabled.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strImageFileName = string.Empty;
            bool bShowPC = false;
            bool bshowDC = false;
            bool bshowEditstr = false;
            try
            {
                // The file template is scanned with true and, except for SPS and RELEASEAPI
                // targets, the folder template with false. Both calls add to the same three flags,
                // so a counter found in either template counts as present.
                CommonFunc.CheckPageCounterOrDocumentCounter(GlobalVariablesModel.documentTypeBean, m_FirstNameSchema.m_strImageFileName, true, ref bShowPC, ref bshowDC, ref bshowEditstr);
                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.SPS &&
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                {
                    CommonFunc.CheckPageCounterOrDocumentCounter(GlobalVariablesModel.documentTypeBean, m_FirstNameSchema.m_strOutputFolder, false, ref bShowPC, ref bshowDC, ref bshowEditstr);
                }
                // Kept as the starting folder for BtnBrowse1Cmd, which splits it at the first '<'
                // to separate the base path from the rule part.
                m_strOutputFolder1 = m_FirstNameSchema.m_strOutputFolder;
                
                //enable/disable Editable string control
                if (m_FirstNameSchema.m_bUseOutputFolder != true ||
                    m_FirstNameSchema.m_strImageFileName.Contains("<EDITSTR>") == false)
                {
                    // The editable string box stays enabled only when the stream uses its output
                    // folder and the file template holds <EDITSTR>; an <EDITSTR> that appears only
                    // in the folder template does not enable it.
                    view.lblCharacterString1.IsEnabled = false;
                    view.txtCharacterString1.IsEnabled = false;
                }

                // Start values go through the properties so the boxes show them. The document
                // counter box stays enabled only if the stream uses its output folder, a document
                // counter appears in one of the templates and the schema marks it editable.
                txtDocumentCounter1 = m_FirstNameSchema.m_iDocStartValue.ToString();
                //enable/disable Batch document counter control
                if (m_FirstNameSchema.m_bUseOutputFolder != true ||
                    bshowDC == false ||
                    m_FirstNameSchema.m_bEditDocumentCounter == false)
                {
                    view.lblDocumentCounter1.IsEnabled = false;
                    view.txtDocumentCounter1.IsEnabled = false;
                    view.scrlDocumentCounter1.IsEnabled = false;
                }

                //txtCharacterString1
                txtCharacterString1 = m_FirstNameSchema.m_strEditableString.ToString();

                //txtPageCounter1
                txtPageCounter1 = m_FirstNameSchema.m_iPageStartValue.ToString();
                //enable/disable Batch start value control
                if (m_FirstNameSchema.m_bUseOutputFolder != true ||
                    bShowPC != true ||
                    m_FirstNameSchema.m_bEditPageCounter != true ||
                    (bShowPC == true && m_FirstNameSchema.m_bEditPageCounter == true && GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter == true))
                {
                    // The page counter box needs the same three conditions as the document counter
                    // and, on top of them, page counter printing must be off. The fourth test
                    // reads m_bPrintPageCounter alone, while DisplayEditPageDuringReleaseOrScan
                    // also looks at m_bLinkUpWithPrinter.
                    view.lblPageCounter1.IsEnabled = false;
                    view.txtPageCounter1.IsEnabled = false;
                    view.scrlPageCounter1.IsEnabled = false;
                }

                // The previews use the values just loaded into the fields. An empty first argument
                // makes MakeRealFolderPath start from the schema's own output folder, plus the
                // batch folder name when batch folders apply. SPS and RELEASEAPI targets get an
                // empty folder preview.
                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.SPS &&
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                {
                    txtFolderPath1 = MakeRealFolderPath("", 1, m_strTxtDocumentCounter1, m_strTxtPageCounter1, m_strTxtEditableString1);
                }
                else
                {
                    txtFolderPath1 = string.Empty;
                }
                // The file preview carries no extension, and its counters are padded to the
                // schema's minimum digit counts by CheckPageOrDocumentCount.
                txtFileName1 = MakeRealName(1, m_strTxtDocumentCounter1, m_strTxtPageCounter1, m_strTxtEditableString1);

                bShowPC = false;
                bshowDC = false;
                bshowEditstr = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to TxtFileName1.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Init txtFileName2
        /// </summary>
        /// <param name="view">ScanEditableNameschema</param>
        private void TxtFileName2(View.ScanEditableNameschema view)
        {
            // Same steps as TxtFileName1 for the second schema. Here the browse start folder
            // m_strOutputFolder2 is cleared for SPS and RELEASEAPI targets, and the editable
            // string is loaded before the document counter.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strImageFileName = string.Empty;
            bool bShowPC = false;
            bool bshowDC = false;
            bool bshowEditstr = false;
            try
            {

                // As for stream 1, both template scans feed the same flags, and the folder scan is
                // left out for SPS and RELEASEAPI.
                CommonFunc.CheckPageCounterOrDocumentCounter(GlobalVariablesModel.documentTypeBean, m_SecondNameSchema.m_strImageFileName, true, ref bShowPC, ref bshowDC, ref bshowEditstr);
                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.SPS &&
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                {
                    CommonFunc.CheckPageCounterOrDocumentCounter(GlobalVariablesModel.documentTypeBean, m_SecondNameSchema.m_strOutputFolder, false, ref bShowPC, ref bshowDC, ref bshowEditstr);
                    m_strOutputFolder2 = m_SecondNameSchema.m_strOutputFolder;
                }
                else
                {
                    // An empty start folder means BtnBrowse2Cmd would open without a preset path,
                    // but GrayOutSetting already disables that button for these targets.
                    m_strOutputFolder2 = string.Empty;
                }

                //enable/disable Editable string control
                if (m_SecondNameSchema.m_bUseOutputFolder != true ||
                    m_SecondNameSchema.m_strImageFileName.Contains("<EDITSTR>") == false)
                {
                    // Enabled only when stream 2 uses its output folder and its file template
                    // holds <EDITSTR>.
                    view.lblCharacterString2.IsEnabled = false;
                    view.txtCharacterString2.IsEnabled = false;
                }

                //txtCharacterString2
                txtCharacterString2 = m_SecondNameSchema.m_strEditableString.ToString();

                // Shows the saved start value; the box stays enabled only with output folder use,
                // a document counter in a template and the edit flag set.
                txtDocumentCounter2 = m_SecondNameSchema.m_iDocStartValue.ToString();
                //enable/disable Batch document counter control
                if (m_SecondNameSchema.m_bUseOutputFolder != true ||
                    bshowDC == false ||
                    m_SecondNameSchema.m_bEditDocumentCounter == false)
                {
                    view.lblDocumentCounter2.IsEnabled = false;
                    view.txtDocumentCounter2.IsEnabled = false;
                    view.scrlDocumentCounter2.IsEnabled = false;
                }

                //txtPageCounter2
                txtPageCounter2 = m_SecondNameSchema.m_iPageStartValue.ToString();
                //enable/disable Batch start value control
                if (m_SecondNameSchema.m_bUseOutputFolder != true ||
                    bShowPC != true ||
                    m_SecondNameSchema.m_bEditPageCounter != true ||
                    (bShowPC == true && m_SecondNameSchema.m_bEditPageCounter == true && GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter == true))
                {
                    // Disabled under the same four conditions as the stream 1 page counter box,
                    // including page counter printing.
                    view.lblPageCounter2.IsEnabled = false;
                    view.txtPageCounter2.IsEnabled = false;
                    view.scrlPageCounter2.IsEnabled = false;
                }

                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.SPS &&
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                {
                    // Built from the fields just set through the properties, which write the same
                    // fields read here.
                    txtFolderPath2 = MakeRealFolderPath("", 2, m_strTxtDocumentCounter2, m_strTxtPageCounter2, m_strTxtEditableString2);
                }
                else
                {
                    txtFolderPath2 = string.Empty;
                }
                // Extensionless file preview for stream 2; later edits rebuild it through
                // UpdateSampleFileName and the stream 2 counter handlers.
                txtFileName2 = MakeRealName(2, m_strTxtDocumentCounter2, m_strTxtPageCounter2, m_strTxtEditableString2);

                bShowPC = false;
                bshowDC = false;
                bshowEditstr = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to TxtFileName2.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Init txtFileName3
        /// </summary>
        /// <param name="view">View</param>
        private void TxtFileName3(View.ScanEditableNameschema view)
        {
            // Same steps as TxtFileName2 for the third schema and the stream 3 controls.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strImageFileName = string.Empty;
            bool bShowPC = false;
            bool bshowDC = false;
            bool bshowEditstr = false;

            try
            {
                CommonFunc.CheckPageCounterOrDocumentCounter(GlobalVariablesModel.documentTypeBean, m_ThirdNameSchema.m_strImageFileName, true, ref bShowPC, ref bshowDC, ref bshowEditstr);
                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.SPS &&
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                {
                    CommonFunc.CheckPageCounterOrDocumentCounter(GlobalVariablesModel.documentTypeBean, m_ThirdNameSchema.m_strOutputFolder, false, ref bShowPC, ref bshowDC, ref bshowEditstr);
                    m_strOutputFolder3 = m_ThirdNameSchema.m_strOutputFolder;
                }
                else
                {
                    // Cleared for SPS and RELEASEAPI targets, where the stream 3 browse button is
                    // disabled anyway.
                    m_strOutputFolder3 = string.Empty;
                }

                //enable/disable Editable string control
                if (m_ThirdNameSchema.m_bUseOutputFolder != true ||
                    m_ThirdNameSchema.m_strImageFileName.Contains("<EDITSTR>") == false)
                {
                    // Enabled only when stream 3 uses its output folder and its file template
                    // holds <EDITSTR>.
                    view.lblCharacterString3.IsEnabled = false;
                    view.txtCharacterString3.IsEnabled = false;
                }

                //txtCharacterString3
                txtCharacterString3 = m_ThirdNameSchema.m_strEditableString.ToString();

                txtDocumentCounter3 = m_ThirdNameSchema.m_iDocStartValue.ToString();
                //enable/disable Batch document counter control
                if (m_ThirdNameSchema.m_bUseOutputFolder != true ||
                    bshowDC == false ||
                    m_ThirdNameSchema.m_bEditDocumentCounter == false)
                {
                    view.lblDocumentCounter3.IsEnabled = false;
                    view.txtDocumentCounter3.IsEnabled = false;
                    view.scrlDocumentCounter3.IsEnabled = false;
                }

                //txtPageCounter3
                txtPageCounter3 = m_ThirdNameSchema.m_iPageStartValue.ToString();
                //enable/disable Batch start value control
                if (m_ThirdNameSchema.m_bUseOutputFolder != true ||
                    bShowPC != true ||
                    m_ThirdNameSchema.m_bEditPageCounter != true ||
                    (bShowPC == true && m_ThirdNameSchema.m_bEditPageCounter == true && GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter == true))
                {
                    view.lblPageCounter3.IsEnabled = false;
                    view.txtPageCounter3.IsEnabled = false;
                    view.scrlPageCounter3.IsEnabled = false;
                }

                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.SPS &&
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                {
                    // Folder preview for stream 3 from the schema's output folder, with the batch
                    // folder name added when batch folders apply.
                    txtFolderPath3 = MakeRealFolderPath("", 3, m_strTxtDocumentCounter3, m_strTxtPageCounter3, m_strTxtEditableString3);
                }
                else
                {
                    txtFolderPath3 = string.Empty;
                }
                // File name preview for stream 3 from the values just loaded.
                txtFileName3 = MakeRealName(3, m_strTxtDocumentCounter3, m_strTxtPageCounter3, m_strTxtEditableString3);

                bShowPC = false;
                bshowDC = false;
                bshowEditstr = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to TxtFileName3.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set Focus
        /// </summary>
        /// <param></param>
        public void SetFocus()
        {
            // Walks the edit boxes in screen order: editable string, then document counter, then
            // page counter, for stream 1, then 2, then 3. It focuses and selects all text in the
            // first enabled one, and with none enabled the OK button gets focus. BtnOkCmd uses
            // this after a duplicate-name error, where no single stream is singled out.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (view.txtCharacterString1.IsEnabled == true)
                {
                    view.txtCharacterString1.Focus();
                    view.txtCharacterString1.SelectAll();
                }
                else if (view.txtDocumentCounter1.IsEnabled == true)
                {
                    view.txtDocumentCounter1.Focus();
                    view.txtDocumentCounter1.SelectAll();
                }
                else if (view.txtPageCounter1.IsEnabled == true)
                {
                    view.txtPageCounter1.Focus();
                    view.txtPageCounter1.SelectAll();
                }
                else if (view.txtCharacterString2.IsEnabled == true)
                {
                    view.txtCharacterString2.Focus();
                    view.txtCharacterString2.SelectAll();
                }
                else if (view.txtDocumentCounter2.IsEnabled == true)
                {
                    view.txtDocumentCounter2.Focus();
                    view.txtDocumentCounter2.SelectAll();
                }
                else if (view.txtPageCounter2.IsEnabled == true)
                {
                    view.txtPageCounter2.Focus();
                    view.txtPageCounter2.SelectAll();
                }
                else if (view.txtCharacterString3.IsEnabled == true)
                {
                    view.txtCharacterString3.Focus();
                    view.txtCharacterString3.SelectAll();
                }
                else if (view.txtDocumentCounter3.IsEnabled == true)
                {
                    view.txtDocumentCounter3.Focus();
                    view.txtDocumentCounter3.SelectAll();
                }
                else if (view.txtPageCounter3.IsEnabled == true)
                {
                    view.txtPageCounter3.Focus();
                    view.txtPageCounter3.SelectAll();
                }
                else
                {
                    // Reached when every box of every stream is disabled, for example all streams
                    // inactive, so focus still lands on a control that accepts Enter.
                    view.btnOK.Focus();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFocus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set Focus
        /// </summary>
        /// <param name="iStream"></param>
        public void SetFocus(int iStream)
        {
            // Same order as SetFocus() but limited to one stream; BtnOkCmd calls it with the
            // stream whose check failed.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Values other than 1, 2 and 3 match no branch and leave focus where it is.
                if (iStream == 1)
                {
                    if (view.txtCharacterString1.IsEnabled == true)
                    {
                        view.txtCharacterString1.Focus();
                        view.txtCharacterString1.SelectAll();
                    }
                    else if (view.txtDocumentCounter1.IsEnabled == true)
                    {
                        view.txtDocumentCounter1.Focus();
                        view.txtDocumentCounter1.SelectAll();
                    }
                    else if (view.txtPageCounter1.IsEnabled == true)
                    {
                        view.txtPageCounter1.Focus();
                        view.txtPageCounter1.SelectAll();
                    }
                    else
                    {
                        view.btnOK.Focus();
                    }
                }
                else if (iStream == 2)
                {
                    if (view.txtCharacterString2.IsEnabled == true)
                    {
                        view.txtCharacterString2.Focus();
                        view.txtCharacterString2.SelectAll();
                    }
                    else if (view.txtDocumentCounter2.IsEnabled == true)
                    {
                        view.txtDocumentCounter2.Focus();
                        view.txtDocumentCounter2.SelectAll();
                    }
                    else if (view.txtPageCounter2.IsEnabled == true)
                    {
                        view.txtPageCounter2.Focus();
                        view.txtPageCounter2.SelectAll();
                    }
                    else
                    {
                        view.btnOK.Focus();
                    }
                }
                else if (iStream == 3)
                {
                    if (view.txtCharacterString3.IsEnabled == true)
                    {
                        view.txtCharacterString3.Focus();
                        view.txtCharacterString3.SelectAll();
                    }
                    else if (view.txtDocumentCounter3.IsEnabled == true)
                    {
                        view.txtDocumentCounter3.Focus();
                        view.txtDocumentCounter3.SelectAll();
                    }
                    else if (view.txtPageCounter3.IsEnabled == true)
                    {
                        view.txtPageCounter3.Focus();
                        view.txtPageCounter3.SelectAll();
                    }
                    else
                    {
                        view.btnOK.Focus();
                    }
                }               
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFocus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Gray out some control
        /// </summary>
        /// <param name="view"></param>
        private void GrayOutSetting(View.ScanEditableNameschema view)
        {
            // Switches controls off but never on, so the enabled state from the view's definition
            // is the starting point. This pass must run before the TxtFileName methods, which only
            // add further disabling.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            bool bshowStream1 = false;
            bool bshowStream2 = false;
            bool bshowStream3 = false;
            
            try
            {
                // Refreshes the three m_bDisplayEditPageDuringRelease flags, which needs
                // m_iMultiStreamNumber to be set already. A stream beyond the count keeps its flag
                // false and therefore has all its controls disabled below.
                DisplayEditPageDuringReleaseOrScan(GlobalVariablesModel.documentTypeBean);
                if (m_bDisplayEditPageDuringRelease1 == true)
                {
                    bshowStream1 = true;
                }
                if (m_bDisplayEditPageDuringRelease2 == true)
                {
                    bshowStream2 = true;
                }
                if (m_bDisplayEditPageDuringRelease3 == true)
                {
                    bshowStream3 = true;
                }
                //*stream 1*
                if (bshowStream1 == false)
                {
                    // An inactive stream loses every control: folder label, box and browse button,
                    // file name preview, option group, and all editable string and counter
                    // controls.
                    view.lblFolderName1.IsEnabled = false;
                    view.txtFolderPath1.IsEnabled = false;
                    view.btnBrowse1.IsEnabled = false;
                    view.lblFileName1.IsEnabled = false;
                    view.txtFileName1.IsEnabled = false;
                    view.grpbOption1.IsEnabled = false;

                    view.lblCharacterString1.IsEnabled = false;
                    view.txtCharacterString1.IsEnabled = false;

                    view.lblDocumentCounter1.IsEnabled = false;
                    view.txtDocumentCounter1.IsEnabled = false;
                    view.scrlDocumentCounter1.IsEnabled = false;

                    view.lblPageCounter1.IsEnabled = false;
                    view.txtPageCounter1.IsEnabled = false;
                    view.scrlPageCounter1.IsEnabled = false;
                }

                //*stream 2*
                if (bshowStream2 == false)
                {
                    // Stream 2 is handled the same way, for example when only one stream exists or
                    // stream 2 has neither <EDITSTR> nor an editable counter.
                    view.lblFolderName2.IsEnabled = false;
                    view.txtFolderPath2.IsEnabled = false;
                    view.btnBrowse2.IsEnabled = false;
                    view.lblFileName2.IsEnabled = false;
                    view.txtFileName2.IsEnabled = false;
                    view.grpbOption2.IsEnabled = false;

                    view.lblCharacterString2.IsEnabled = false;
                    view.txtCharacterString2.IsEnabled = false;

                    view.lblDocumentCounter2.IsEnabled = false;
                    view.txtDocumentCounter2.IsEnabled = false;
                    view.scrlDocumentCounter2.IsEnabled = false;

                    view.lblPageCounter2.IsEnabled = false;
                    view.txtPageCounter2.IsEnabled = false;
                    view.scrlPageCounter2.IsEnabled = false;
                }

                //*stream 3*
                if (bshowStream3 == false)
                {
                    // Stream 3 is handled the same way; with one or two streams its flag is never
                    // set, so this block always runs in that case.
                    view.lblFolderName3.IsEnabled = false;
                    view.txtFolderPath3.IsEnabled = false;
                    view.btnBrowse3.IsEnabled = false;
                    view.lblFileName3.IsEnabled = false;
                    view.txtFileName3.IsEnabled = false;
                    view.grpbOption3.IsEnabled = false;

                    view.lblCharacterString3.IsEnabled = false;
                    view.txtCharacterString3.IsEnabled = false;

                    view.lblDocumentCounter3.IsEnabled = false;
                    view.txtDocumentCounter3.IsEnabled = false;
                    view.scrlDocumentCounter3.IsEnabled = false;

                    view.lblPageCounter3.IsEnabled = false;
                    view.txtPageCounter3.IsEnabled = false;
                    view.scrlPageCounter3.IsEnabled = false;                
                }

                // For SPS and RELEASEAPI targets every folder label, box and browse button is
                // turned off. This matches the empty folder previews that TxtFileName1 to 3 give
                // these targets.
                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.SPS ||
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                {
                    view.lblFolderName1.IsEnabled = false;
                    view.txtFolderPath1.IsEnabled = false;
                    view.btnBrowse1.IsEnabled = false;

                    view.lblFolderName2.IsEnabled = false;
                    view.txtFolderPath2.IsEnabled = false;
                    view.btnBrowse2.IsEnabled = false;

                    view.lblFolderName3.IsEnabled = false;
                    view.txtFolderPath3.IsEnabled = false;
                    view.btnBrowse3.IsEnabled = false;
                }
                else if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.FTP)
                {
                    // FTP keeps the folder labels and boxes and only loses the three browse
                    // buttons.
                    view.btnBrowse1.IsEnabled = false;
                    view.btnBrowse2.IsEnabled = false;
                    view.btnBrowse3.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GrayOutSetting.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set File Extension
        /// </summary>
        /// <param name="iMultiStreamNumber"></param>
        private void SetFileExt(int iMultiStreamNumber)
        {
            // Looks up the output file type of each stream from 1 up to the count through
            // Utilities.Instance.GetOutPutFileType and stores its extension. Extensions for
            // streams beyond the count keep the empty value OnInitPram gave them.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                DocumentTypeBean.FILE_FORMAT fileFormat1 = DocumentTypeBean.FILE_FORMAT.BITMAP;
                DocumentTypeBean.FILE_FORMAT fileFormat2 = DocumentTypeBean.FILE_FORMAT.BITMAP;
                DocumentTypeBean.FILE_FORMAT fileFormat3 = DocumentTypeBean.FILE_FORMAT.BITMAP;


                // A count outside 1 to 3 matches no branch, so no extension is set.
                if (iMultiStreamNumber == 1)
                {
                    fileFormat1 = Utilities.Instance.GetOutPutFileType(1, GlobalVariablesModel.documentTypeBean);
                    m_strFileExt1 = GetFileExt(fileFormat1);
                }
                else if (iMultiStreamNumber == 2)
                {
                    fileFormat1 = Utilities.Instance.GetOutPutFileType(1, GlobalVariablesModel.documentTypeBean);
                    m_strFileExt1 = GetFileExt(fileFormat1);
                    fileFormat2 = Utilities.Instance.GetOutPutFileType(2, GlobalVariablesModel.documentTypeBean);
                    m_strFileExt2 = GetFileExt(fileFormat2);
                }
                else if (iMultiStreamNumber == 3)
                {
                    fileFormat1 = fileFormat1 = Utilities.Instance.GetOutPutFileType(1, GlobalVariablesModel.documentTypeBean);
                    m_strFileExt1 = GetFileExt(fileFormat1);
                    fileFormat2 = fileFormat1 = Utilities.Instance.GetOutPutFileType(2, GlobalVariablesModel.documentTypeBean);
                    m_strFileExt2 = GetFileExt(fileFormat2);
                    fileFormat3 = fileFormat1 = Utilities.Instance.GetOutPutFileType(3, GlobalVariablesModel.documentTypeBean);
                    m_strFileExt3 = GetFileExt(fileFormat3);
                }
                
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFileExt.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Get File Extend By iFileType
        /// </summary>
        /// <param name="iFileType"></param>
        /// <returns></returns>
        private string GetFileExt(DocumentTypeBean.FILE_FORMAT iFileType)
        {
            // Maps a file format to its extension: BITMAP to .bmp, both TIFF kinds to .tif,
            // JPEG2000 to .j2k, JPEG to .jpg and all four PDF kinds to .pdf. A format with no case
            // here returns an empty string.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string sz = string.Empty;
            try
            {
                switch (iFileType)
                {
                    case DocumentTypeBean.FILE_FORMAT.BITMAP:
                        sz = ".bmp";
                        break;
                    case DocumentTypeBean.FILE_FORMAT.TIFF:
                    // Single-page and multipage TIFF share one extension, so the stored extension
                    // cannot tell them apart.
                    case DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF:
                        sz = ".tif";
                        break;
                    case DocumentTypeBean.FILE_FORMAT.JPEG2000:
                        sz = ".j2k";
                        break;
                    case DocumentTypeBean.FILE_FORMAT.JPEG:
                        sz = ".jpg";
                        break;
                    case DocumentTypeBean.FILE_FORMAT.PDF:
                    case DocumentTypeBean.FILE_FORMAT.SINGLEPAGE_PDF:
                    case DocumentTypeBean.FILE_FORMAT.PDF_A:
                    case DocumentTypeBean.FILE_FORMAT.SINGLEPAGE_PDF_A:
                        sz = ".pdf";
                        break;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetFileExt.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return sz;
        }

        /// <summary>
        /// Check Start Page Value
        /// </summary>
        /// <param name="strStartValue"></param>
        private string CheckStartValue(string strStartValue)
        {
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                long k = 0;

                try
                {
                    k = long.Parse(strStartValue);
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CheckStartValue.ErrorCode:{0}", ex.Message));
                    strStartValue = "1";
                    k = 1;
                }

                if (strStartValue.Equals("0"))
                {
                    strStartValue = "1";
                }
                else if (k > 2000000000)
                {
                    strStartValue = "2000000000";
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckStartValue.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return strStartValue;
        }

        /// <summary>
        /// Make Real Name.(example: 1_20130812003.tif)
        /// </summary>
        /// <param name="iStreamCounter">iStreamCounter</param>
        /// <param name="strDocumentCounter">Document Counter</param>
        /// <param name="strPageCounter">Page Counter</param>
        /// <param name="strEditString">Editable String</param>
        /// <returns></returns>
        private string MakeRealName(int iStreamCounter, string strDocumentCounter, string strPageCounter, string strEditString)
        {
            // Builds the file name preview by walking the rules that CommonFunc.GetRulesValues
            // parses from the stream's file template, adding one piece per rule in order. Values
            // known now, such as date, time, counters, editable string, profile name and stream
            // number, are filled in. Batch name, user, station, separator, output side and
            // metadata appear as placeholders in angle brackets.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            FolderAndNameSchema schema = null;

            string strFileTemp = string.Empty;

            bool bEditStringWasUsed = false;

            try
            {
                // iStreamCounter is 1-based and selects entry iStreamCounter-1 from the global
                // list. With no document type the schema stays null, reading its template below
                // throws, and the catch returns the still empty result.
                if (GlobalVariablesModel.documentTypeBean != null)
                {
                    schema = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iStreamCounter - 1];
                }

                // true is passed with the file template, where MakeRealFolderPath passes false
                // with the folder template; a null rule list leaves the preview empty.
                List<RuleOject> rules = CommonFunc.GetRulesValues(schema.m_strImageFileName, true, GlobalVariablesModel.documentTypeBean, "", ref bEditStringWasUsed);
                if (rules != null)
                {
                    // Example: rules PROFILE_NAME, STRING "_" and PAGE_COUNTER, with profile name
                    // Invoice, page counter text "3" and m_iPcMinDigit 4, build Invoice_0003.
                    foreach (RuleOject rule in rules)
                    {
                        switch (rule.rulesType)
                        {
                            case RULES_TYPE.STRING:
                                // Literal text keeps its angle brackets only when the bracketed
                                // form appears in the file template; CheckStringType decides this.
                                strFileTemp = strFileTemp + CheckStringType(schema, rule.rulesValueList[0].ToString(), true);
                                break;
                            case RULES_TYPE.BATCH_NAME:
                                strFileTemp = strFileTemp + "<Batch Name>";
                                break;
                            case RULES_TYPE.DATE:
                                // The first rule value is parsed as a bool: true selects a
                                // day-of-year format, false a named date format. The second value
                                // is the format key passed to CheckDateString.
                                strFileTemp = strFileTemp + CheckDateString(Boolean.Parse(rule.rulesValueList[0].ToString()), rule.rulesValueList[1].ToString());
                                break;
                            case RULES_TYPE.DOCUMENT_COUNTER:
                                // The counter text is padded to the schema's minimum digits; for
                                // example, document counter "12" with m_iDcMinDigit 4 gives 0012,
                                // and a counter of -1 adds nothing.
                                strFileTemp = strFileTemp + CheckPageOrDocumentCount(schema, strDocumentCounter, false);
                                break;
                            case RULES_TYPE.EDIT_STRING:
                                // The editable string goes in as given; the character checks in
                                // BtnOkCmd only run when OK is pressed.
                                strFileTemp = strFileTemp + strEditString;
                                break;
                            case RULES_TYPE.ENVIRONMENT_VALUE:
                                strFileTemp = strFileTemp + CheckEnviromentValue(Boolean.Parse(rule.rulesValueList[0].ToString()), rule.rulesValueList[1].ToString());
                                break;
                            case RULES_TYPE.META_DATA:
                                // A metadata rule shows its second value when there are at least
                                // two, else its first, in the form <Field -name>.
                                if (rule.rulesValueList.Count >= 2)
                                {
                                    strFileTemp += "<Field -" + rule.rulesValueList[1].ToString() + ">";
                                }
                                else
                                {
                                    strFileTemp += "<Field -" + rule.rulesValueList[0].ToString() + ">";
                                }

                                break;
                            case RULES_TYPE.MULTI_OUTPUT_NUMBER:
                                // Adds the stream number 1, 2 or 3 as digits.
                                strFileTemp = strFileTemp + iStreamCounter.ToString();
                                break;
                            case RULES_TYPE.OUT_PUT_SIDE:
                                strFileTemp = strFileTemp + "<Output Side>";
                                break;
                            case RULES_TYPE.PAGE_COUNTER:
                                strFileTemp = strFileTemp + CheckPageOrDocumentCount(schema, strPageCounter, true);
                                break;
                            case RULES_TYPE.PROFILE_NAME:
                                // The profile name comes from the global bean rather than the
                                // schema, so it is the same for every stream.
                                strFileTemp = strFileTemp + GlobalVariablesModel.documentTypeBean.m_strDocumentTypeName;
                                break;
                            case RULES_TYPE.SEPARATOR:
                                strFileTemp = strFileTemp + "<Separator>";
                                break;
                            case RULES_TYPE.STATION_NAME:
                                // Station name, user name, separator, batch name and output side
                                // stay placeholders in the file preview. MakeRealFolderPath, by
                                // contrast, puts the real machine and user names into the folder
                                // preview.
                                strFileTemp = strFileTemp + "<Station Name>";
                                break;
                            case RULES_TYPE.TIME:
                                strFileTemp = strFileTemp + CheckTimeString(rule.rulesValueList[0].ToString());
                                break;
                            case RULES_TYPE.USER_NAME:
                                strFileTemp = strFileTemp + "<User Name>";
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MakeRealName.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            // Returns whatever was built before any exception, so a rule that fails part way
            // leaves a partial name rather than an empty one.
            return strFileTemp;
        }

        /// <summary>
        /// Make Real Folder Path.(contain date,time...if has)
        /// </summary>
        /// <param name="strFolderpath">Folder path, empty to use the schema's output folder</param>
        /// <param name="iStreamCounter">iStreamCounter</param>
        /// <param name="strDocumentCounter">Document Counter</param>
        /// <param name="strPageCounter">Page Counter</param>
        /// <param name="strEditString">Editable String</param>
        /// <returns>Real Folder Path</returns>
        private string MakeRealFolderPath(string strFolderpath, int iStreamCounter, string strDocumentCounter, string strPageCounter, string strEditString)
        {
            // Builds the folder preview from a given folder template or from the schema's output
            // folder, with the manual batch folder name added when batch folders apply. String,
            // batch name, date, environment value, profile name, station name, time, user name and
            // metadata rules add text; counters, the editable string and any other rule type found
            // in a folder template add nothing here.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            FolderAndNameSchema schema = null;

            string strFolderPathTemp = string.Empty;
            string strTemp = string.Empty;

            bool bEditStringWasUsed = false;

            try
            {
                if (GlobalVariablesModel.documentTypeBean != null)
                {
                    schema = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iStreamCounter - 1];
                }

                // The manual batch folder name is read from the suspended job and cached in
                // m_strBatchFolderName. A null suspendJobBean throws at this line, so the preview
                // comes back empty.
                m_strBatchFolderName = GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder;

                // A non-empty strFolderpath, as passed by the browse handlers, is used as it is,
                // since they already add the batch name when needed.
                if (!strFolderpath.Equals(""))
                {
                    strTemp = strFolderpath;
                }
                else if (m_bIsCheckBatchFolder)
                {
                    // TrimEnd removes any trailing backslashes so exactly one separates the folder
                    // from the batch name; for example, C:\Scan\ with batch name B01 gives
                    // C:\Scan\B01.
                    strTemp = schema.m_strOutputFolder.TrimEnd('\\') + "\\";
                    strTemp += m_strBatchFolderName;
                }
                else
                {
                    strTemp = schema.m_strOutputFolder;
                }

                // false is passed with the folder template where MakeRealName passes true with the
                // file template; CheckStringType below likewise looks in the output folder.
                List<RuleOject> rulesFolder = CommonFunc.GetRulesValues(strTemp, false, GlobalVariablesModel.documentTypeBean, "", ref bEditStringWasUsed);
                if (rulesFolder != null)
                {
                    foreach (RuleOject rule in rulesFolder)
                    {
                        switch (rule.rulesType)
                        {
                            case RULES_TYPE.STRING:
                                strFolderPathTemp = strFolderPathTemp + CheckStringType(schema, rule.rulesValueList[0].ToString(), false);
                                break;
                            case RULES_TYPE.BATCH_NAME:
                                strFolderPathTemp = strFolderPathTemp + "<Batch Name>";
                                break;
                            case RULES_TYPE.DATE:
                                strFolderPathTemp += CheckDateString(Boolean.Parse(rule.rulesValueList[0].ToString()), rule.rulesValueList[1].ToString());
                                break;
                            case RULES_TYPE.ENVIRONMENT_VALUE:
                                strFolderPathTemp = strFolderPathTemp + CheckEnviromentValue(Boolean.Parse(rule.rulesValueList[0].ToString()), rule.rulesValueList[1].ToString());
                                break;
                            case RULES_TYPE.PROFILE_NAME:
                                strFolderPathTemp = strFolderPathTemp + GlobalVariablesModel.documentTypeBean.m_strDocumentTypeName;
                                break;
                            case RULES_TYPE.STATION_NAME:
                                // Unlike the file preview, the folder preview shows the real
                                // machine name here and the real user name of this session for
                                // USER_NAME.
                                strFolderPathTemp = strFolderPathTemp + Environment.MachineName;
                                break;
                            case RULES_TYPE.TIME:
                                strFolderPathTemp = strFolderPathTemp + CheckTimeString(rule.rulesValueList[0].ToString());
                                break;
                            case RULES_TYPE.USER_NAME:
                                strFolderPathTemp = strFolderPathTemp + Environment.UserName;
                                break;
                            case RULES_TYPE.META_DATA:
                                if (rule.rulesValueList.Count >= 2)
                                {
                                    strFolderPathTemp += "<Field -" + rule.rulesValueList[1].ToString() + ">";
                                }
                                else
                                {
                                    strFolderPathTemp += "<Field -" + rule.rulesValueList[0].ToString() + ">";
                                }

                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MakeRealFolderPath.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            // As in MakeRealName, a failure part way returns the part built so far.
            return strFolderPathTemp;
        }

        /// <summary>
        /// Check String Type
        /// </summary>
        /// <param name="schema">The schema</param>
        /// <param name="strString">string name</param>
        /// <param name="bString">True: strName is existd on FileName</param>
        /// <returns>the string type</returns>
        private string CheckStringType(FolderAndNameSchema schema, string strString, bool bString)
        {
            // Puts angle brackets back around literal text when the bracketed form appears in the
            // relevant template. For example, text Dept with a template containing <Dept> gives
            // <Dept>, and without it gives Dept.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strTemp = string.Empty;
            try
            {
                // bString true checks the file name template, false checks the output folder
                // template of the same schema.
                if (bString)
                {
                    if (schema.m_strImageFileName.Contains("<" + strString + ">"))
                    {
                        strTemp = "<" + strString + ">";
                    }
                    else
                    {
                        strTemp = strString;
                    }

                }
                else
                {
                    if (schema.m_strOutputFolder.Contains("<" + strString + ">"))
                    {
                        strTemp = "<" + strString + ">";
                    }
                    else
                    {
                        strTemp = strString;
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckStringType.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return strTemp;
        }

        /// <summary>
        /// Check Date String
        /// </summary>
        /// <param name="bDate"></param>
        /// <param name="strDate"></param>
        /// <returns>the string for generating filename.</returns>
        private string CheckDateString(bool bDate, string strDate)
        {
            // Formats the current local date. With bDate false, strDate names a pattern; with
            // bDate true, it is "0", "1" or "2" and picks a day-of-year form. A key matching no
            // test gives an empty string.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strTemp = string.Empty;
            DateTime date = System.DateTime.Now;
            try
            {
                if (bDate == false)
                {
                    // System format uses the short date pattern of the current culture; the other
                    // keys are custom patterns, so yyyyMMdd, for example, gives eight digits with
                    // no separator.
                    if (strDate == "System format")
                    {
                        strTemp = date.ToShortDateString();
                    }
                    else if (strDate == "yyyyMMdd")
                    {
                        strTemp = date.ToString("yyyyMMdd");
                    }
                    else if (strDate == "yyyy-MM-dd")
                    {
                        strTemp = date.ToString("yyyy-MM-dd");
                    }
                    else if (strDate == "yyyy_MM_dd")
                    {
                        strTemp = date.ToString("yyyy_MM_dd");
                    }
                    else if (strDate == "MMddyyyy")
                    {
                        strTemp = date.ToString("MMddyyyy");
                    }
                    else if (strDate == "MM-dd-yyyy")
                    {
                        strTemp = date.ToString("MM-dd-yyyy");
                    }
                    else if (strDate == "MM_dd_yyyy")
                    {
                        strTemp = date.ToString("MM_dd_yyyy");
                    }
                    else if (strDate == "ddMMyyyy")
                    {
                        strTemp = date.ToString("ddMMyyyy");
                    }
                    else if (strDate == "dd-MM-yyyy")
                    {
                        strTemp = date.ToString("dd-MM-yyyy");
                    }
                    else if (strDate == "dd_MM_yyyy")
                    {
                        strTemp = date.ToString("dd_MM_yyyy");
                    }
                    else if (strDate == "dd")
                    {
                        strTemp = date.ToString("dd");
                    }

                    if (strDate == "MM")
                    {
                        strTemp = date.ToString("MM");
                    }
                    if (strDate == "yy")
                    {
                        strTemp = date.ToString("yy");
                    }
                    if (strDate == "yyyy")
                    {
                        strTemp = date.ToString("yyyy");
                    }
                }
                else
                {
                    // Keys "0", "1" and "2" give the two-digit year followed by the day of the
                    // year padded to three digits, joined with nothing, a hyphen or an underscore;
                    // day 45 yields the year digits, then 045. The padded day is placed into the
                    // pattern first, and digits, '-' and '_' are copied there as literal
                    // characters.
                    if (strDate == "0")
                    {
                        strTemp = date.ToString("yy" + String.Format("{0:D3}", date.DayOfYear));
                    }

                    if (strDate == "1")
                    {
                        strTemp = date.ToString("yy-" + String.Format("{0:D3}", date.DayOfYear));
                    }

                    if (strDate == "2")
                    {
                        strTemp = date.ToString("yy_" + String.Format("{0:D3}", date.DayOfYear));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckDateString.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return strTemp;

        }

        /// <summary>
        /// Check Page Or Document Count
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="strPageOrDocumentCount"></param>
        /// <param name="bIsPageCount"></param>
        /// <returns>PC/DC string value</returns>
        private string CheckPageOrDocumentCount(FolderAndNameSchema schema, string strPageOrDocumentCount, bool bIsPageCount)
        {
            // Builds a format such as {0:D4} from the schema's page or document minimum digit
            // count and applies it to the parsed counter. For example, page counter "7" with
            // m_iPcMinDigit 3 gives 007, while 12345 with 3 stays 12345.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strTemp = string.Empty;

            try
            {
                // A counter of -1 returns an empty string, and text that does not parse as an int
                // throws into the catch, which also returns empty; the caller's preview then
                // simply lacks that part.
                if (int.Parse(strPageOrDocumentCount) != -1)
                {
                    string strSharpPageOrDocumentCount = string.Empty;
                    if (bIsPageCount)
                    {
                        strSharpPageOrDocumentCount = "{0:D" + schema.m_iPcMinDigit + "}";
                    }
                    else
                    {
                        strSharpPageOrDocumentCount = "{0:D" + schema.m_iDcMinDigit + "}";
                    }

                    // With a minimum digit count of 0 the format is {0:D0}, which prints the
                    // number without padding.
                    strTemp = string.Format(strSharpPageOrDocumentCount, int.Parse(strPageOrDocumentCount));
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckPageOrDocumentCount.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return strTemp;

        }

        /// <summary>
        /// Check Time String
        /// </summary>
        /// <param name="strTime"></param>
        /// <returns>Time string value</returns>
        private string CheckTimeString(string strTime)
        {
            // Only three 24-hour patterns are recognised: HHmmss, HH-mm-ss and HH_mm_ss. Any other
            // key returns an empty string, so that rule adds nothing to the preview.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strTemp = string.Empty;
            DateTime date = System.DateTime.Now;
            try
            {
                if (strTime == "HHmmss")
                {
                    strTemp = date.ToString("HHmmss");
                }
                else if (strTime == "HH-mm-ss")
                {
                    strTemp = date.ToString("HH-mm-ss");
                }
                else if (strTime == "HH_mm_ss")
                {
                    strTemp = date.ToString("HH_mm_ss");
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckTimeString.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return strTemp;

        }

        /// <summary>
        /// Check Environment Value
        /// </summary>
        /// <param name="bEnviro">Environment Value.if false user environment value,if true sys environment value</param>
        /// <param name="strValue">key value</param>
        /// <returns></returns>
        private string CheckEnviromentValue(bool bEnviro, string strValue)
        {
            // Does not read the variable; it returns a placeholder naming the scope and the key.
            // For example, bEnviro true with key PATH gives <System variables - PATH>, and false
            // gives <User variables - PATH>.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strTemp = string.Empty;
            try
            {
                if (bEnviro == false)
                {
                    strTemp = "<User variables - " + strValue + ">";
                }
                else
                {
                    strTemp = "<System variables - " + strValue + ">";
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckEnviromentValue.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return strTemp;
        }

        /// <summary>
        /// GetXmlDoc
        /// </summary>
        /// <returns></returns>
        private XmlDocument GetXmlDoc()
        {
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            string strXmldocPath = string.Empty;
            string strTempXmldocPath = string.Empty;
            try
            {
                strXmldocPath = Path.Combine(GlobalVariablesModel.GetJobShareFolder(),
                                             GlobalVariablesModel.m_strJobID,
                                             GlobalVariablesModel.m_strJobID + ".xml");
                if (!File.Exists(strXmldocPath))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return null;
                }
                xmldoc.Load(strXmldocPath);
            }
            catch (Exception)
            {
                xmldoc = null;
                LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return null;
            }

            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return xmldoc;
        }

        /// <summary>
        /// Get multi stream number
        /// </summary>
        /// <param></param>
        /// <returns>multistreamnumber</returns>
        private int MultiStreamNumber()
        {
            // Works out how many output streams are active from the first one or two release
            // settings entries. The result starts at 1 and is only replaced by an output file
            // count, so this code does not limit it to the range 1 to 3.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            DocumentTypeBean.PIXEL_TYPE_KIND pixelTypeKind1, pixelTypeKind2;
            int OutPutFileInfoCount1 = 0;
            int OutPutFileInfoCount2 = 0;

            int MultiStreamNumber = 1;
            
            ReleaseSettingsInfo ReleaseSettingsInfo2 = null;
            DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE smode = DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF;

            try
            {
                ReleaseSettingsInfo2 = new ReleaseSettingsInfo();

                // The source choice matches the DisplaySharp properties: the suspended job when
                // opened from the batch manager, the current document type otherwise. If that
                // source is null, the new ReleaseSettingsInfo created above is read instead.
                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    if (GlobalVariablesModel.suspendJobBean != null)
                    {
                        ReleaseSettingsInfo2 = GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo;
                        smode = GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode;
                    }
                }
                else
                {
                    if (GlobalVariablesModel.documentTypeBean != null)
                    {
                        ReleaseSettingsInfo2 = GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                        smode = GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                    }
                }

                // Entry 0 is always read; an empty list throws here, and the catch leaves the
                // result at 1.
                pixelTypeKind1 = ReleaseSettingsInfo2.ReleaseSettingsInfoList[0].PixcelTypeKind;
                OutPutFileInfoCount1 = ReleaseSettingsInfo2.ReleaseSettingsInfoList[0].OutPutFileInfoList.Count;

                // With a single entry the count is raised only for multi image, or for switch by
                // code sheet in auto color detect mode; for example, MULTI_IMAGE with three output
                // files gives 3.
                if (ReleaseSettingsInfo2.ReleaseSettingsInfoList.Count == 1)
                {
                    if (pixelTypeKind1 == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE ||
                       (pixelTypeKind1 == DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET &&
                       smode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE))
                    {
                        MultiStreamNumber = ReleaseSettingsInfo2.ReleaseSettingsInfoList[0].OutPutFileInfoList.Count;
                    }
                }
                else
                {
                    pixelTypeKind2 = ReleaseSettingsInfo2.ReleaseSettingsInfoList[1].PixcelTypeKind;
                    OutPutFileInfoCount2 = ReleaseSettingsInfo2.ReleaseSettingsInfoList[1].OutPutFileInfoList.Count;

                    // With two or more entries only the first two are read. Whichever one is multi
                    // image supplies its file count, and if both are, the larger count wins;
                    // counts 2 and 3 give 3. If neither is multi image, the result stays 1.
                    if (pixelTypeKind1 == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE && pixelTypeKind2 != DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE)
                    {
                        MultiStreamNumber = OutPutFileInfoCount1;
                    }
                    else if (pixelTypeKind1 != DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE && pixelTypeKind2 == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE)
                    {
                        MultiStreamNumber = OutPutFileInfoCount2;
                    }
                    else if (pixelTypeKind1 == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE && pixelTypeKind2 == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE)
                    {
                        if (OutPutFileInfoCount1 >= OutPutFileInfoCount2)
                        {
                            MultiStreamNumber = OutPutFileInfoCount1;
                        }
                        else
                        {
                            MultiStreamNumber = OutPutFileInfoCount2;

                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // On any exception the value reached so far is returned, which is 1 unless a
                // branch had already replaced it.
                LoggerPSC.Default.Error(string.Format("Failed to MultiStreamNumber.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return MultiStreamNumber;
        }

        /// <summary>
        /// Set CharacterString control focus
        /// </summary>
        /// <param name="iStream">Stream counter</param>
        private void SetCharacterStringFocus(int iStream)
        {
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (view != null)
                {
                    if (iStream == 1)
                    {
                        view.txtCharacterString1.Focus();
                    }
                    else if (iStream == 2)
                    {
                        view.txtCharacterString2.Focus();
                    }
                    else
                    {
                        view.txtCharacterString3.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetCharacterStringFocus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetSampleFileName Focus
        /// </summary>
        /// <param name="iStream">Stream counter</param>
        private void SetSampleFileNameFocus(int iStream)
        {
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (view != null)
                {
                    if (iStream == 1)
                    {
                        view.txtFileName1.Focus();
                    }
                    else if (iStream == 2)
                    {
                        view.txtFileName2.Focus();
                    }
                    else
                    {
                        view.txtFileName3.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetSampleFileNameFocus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetFolderPath Focus
        /// </summary>
        /// <param name="iStream">Stream counter</param>
        private void SetFolderPathFocus(int iStream)
        {
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (view != null)
                {
                    if (iStream == 1)
                    {
                        view.txtFolderPath1.Focus();
                    }
                    else if (iStream == 2)
                    {
                        view.txtFolderPath2.Focus();
                    }
                    else
                    {
                        view.txtFolderPath3.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFolderPathFocus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetDocumentCounter Focus
        /// </summary>
        /// <param name="iStream">Stream counter</param>
        private void SetDocumentCounterFocus(int iStream)
        {
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (view != null)
                {
                    if (iStream == 1)
                    {
                        view.txtDocumentCounter1.Focus();
                    }
                    else if (iStream == 2)
                    {
                        view.txtDocumentCounter2.Focus();
                    }
                    else
                    {
                        view.txtDocumentCounter3.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetDocumentCounterFocus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetPageCounter Focus
        /// </summary>
        /// <param name="iStream">Stream counter</param>
        private void SetPageCounterFocus(int iStream)
        {
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (view != null)
                {
                    if (iStream == 1)
                    {
                        view.txtPageCounter1.Focus();
                    }
                    else if (iStream == 2)
                    {
                        view.txtPageCounter2.Focus();
                    }
                    else
                    {
                        view.txtPageCounter3.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetPageCounterFocus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// Check NG Charrecter(file name can not contain general and invalid characters)
        ///
        /// * valid characters
        /// 0~9 a~z A~Z and  !#$%&'()-@^_`{}~
        /// valid characters beyond half-width character
        /// all kanji,kana,and other Unicode characters(double byte characters)
        ///
        /// * invalid characters
        /// *"/:<>?+.;,=[]|
        /// Space(half-width)・Space(full-width)　space character at the left end or right end are invalid
        /// Only '.' is invalid
        /// </summary>
        /// <param name="strFileName">File Name</param>
        /// <returns></returns>
        private bool CheckNGCharRecter(string strFileName)
        {
            // Returns false at the first character of the input that appears in
            // Const.FILE_INVALID_CHARS and true otherwise, so an empty string passes. Only single
            // characters are tested here, and an exception is logged and also ends with true.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                foreach (char c in Const.FILE_INVALID_CHARS)
                {
                    if (strFileName.IndexOf(c) >= 0)
                    {
                        LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckNGCharRecter.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// Check  the characters which can not be used on Unicode.
        /// 0x08fc,0x0850,0x4529,0x6d37,0xde9f,0xc402,0x0258,0xd65f,0x8390,0xb665,0x47f9,0x3d96
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool CheckUnicodeChar(string str)
        {
            // Half-width spaces at both ends are trimmed, then FileExist.IsUnicode decides. A true
            // result from it means the text is rejected, so this returns false, and an exception
            // leads to true.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (FileExist.IsUnicode(str.Trim(' ')))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckUnicodeChar.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// Check can not use WINDOWS device word.        
        /// These words are reserved as device names on Windows.
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        private bool CheckWindowsDevice(string strFileName)
        {
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                foreach (string s in Const.arrayWindowsDeviceWord)
                {
                    if (strFileName.Trim(' ').ToUpper().CompareTo(s) == 0)
                    {
                        LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return false;
                    }

                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckWindowsDevice.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// Display Message if Result files has same full path and file name
        /// </summary>
        /// <param name="iStreamCounter">Stream counter</param>
        /// <returns>True - no duplicates, flase - duplicates or failure</returns>
        private bool CheckSameName(int iStreamCounter)
        {
            // Builds temporary schemas for the active streams from the typed counters and editable
            // strings together with each saved template, file type and minimum digits, then lets
            // CommonFunc.IsSameOutputFileName compare them. The folder given to every schema is an
            // empty string.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strFileName1 = string.Empty;
            string strFileName2 = string.Empty;
            string strFileName3 = string.Empty;
            string strFileTemp1 = string.Empty;
            string strFileTemp2 = string.Empty;
            string strFileTemp3 = string.Empty;
            bool bNoSameName = false;

            // Streams beyond iStreamCounter keep these default schemas with m_bUseOutputFolder
            // false, and IsSameOutputFileName receives them as they are.
            FolderAndNameSchema schema1 = new FolderAndNameSchema();
            schema1.m_bUseOutputFolder = false;
            FolderAndNameSchema schema2 = new FolderAndNameSchema();
            schema2.m_bUseOutputFolder = false;
            FolderAndNameSchema schema3 = new FolderAndNameSchema();
            schema3.m_bUseOutputFolder = false;

            try
            {
                // Get file name1.
                schema1 = GetFolderAndNameSchema(true,
                                                 strFileTemp1,
                                                 GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strImageFileName,
                                                 GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_OutputFileType,
                                                 int.Parse(txtDocumentCounter1),
                                                 GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_iDcMinDigit,
                                                 int.Parse(txtPageCounter1),
                                                 GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_iPcMinDigit,
                                                 txtCharacterString1);

                // Get file name2.
                if (iStreamCounter >= 2)
                {
                    schema2 = GetFolderAndNameSchema(true,
                                                     strFileTemp2,
                                                     GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strImageFileName,
                                                     GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_OutputFileType,
                                                     int.Parse(txtDocumentCounter2),
                                                     GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_iDcMinDigit,
                                                     int.Parse(txtPageCounter2),
                                                     GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_iPcMinDigit,
                                                     txtCharacterString2);
                }

                // Get file name3.
                if (iStreamCounter == 3)
                {
                    schema3 = GetFolderAndNameSchema(true,
                                                     strFileTemp3,
                                                     GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strImageFileName,
                                                     GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_OutputFileType,
                                                     int.Parse(txtDocumentCounter3),
                                                     GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_iDcMinDigit,
                                                     int.Parse(txtPageCounter3),
                                                     GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_iPcMinDigit,
                                                     txtCharacterString3);
                }
                
                // The result is inverted so that true means no clash. Any exception, for example
                // int.Parse on a counter box that is empty or not a number, leaves false, and
                // BtnOkCmd then shows the same-full-path message.
                bNoSameName = !CommonFunc.IsSameOutputFileName(schema1, schema2, schema3);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckSameName.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            return bNoSameName;
        }
        #endregion Method

        #region Command Execute

        /// <summary>
        /// Button "ok" Cmd
        /// </summary>
        private void BtnOkCmd()
        {
            // For each active stream the same steps run in order: trim the editable string; if its
            // box is enabled, reject invalid characters and unsupported Unicode; if the file name
            // box is enabled, reject Windows device names. With two or three streams, duplicate
            // output names are rejected next. The first failure shows an error, moves focus and
            // returns, so the dialog stays open and nothing is saved.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strErrMsg = string.Empty;
            bool isTrue1 = false;

            try
            {

                // Needs the view property; without it nothing is checked or saved and the dialog
                // stays open.
                if (view == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // The branch follows the count set in OnInitDialog; a single stream skips the
                // duplicate check because there is nothing to compare it with.
                if (m_iMultiStreamNumber == 1)
                {
                    //1. Trim character string 1.
                    m_strTxtEditableString1 = m_strTxtEditableString1.Trim(' ');

                    // The trim above always runs, even for a disabled box, and removes only
                    // half-width spaces. It is written straight to the field, so the text box does
                    // not receive a change notification for it.
                    if (view.txtCharacterString1.IsEnabled == true)
                    {
                        //2.Check charrecters on character string . 
                        isTrue1 = CheckNGCharRecter(m_strTxtEditableString1);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNgCharacter, m_strTxtEditableString1);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(1);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }

                        isTrue1 = CheckUnicodeChar(m_strTxtEditableString1);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgUnSupportChar, m_strTxtEditableString1);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(1);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }

                    if (view.txtFileName1.IsEnabled == true)
                    {
                        // The check runs on the file name preview in m_strTxtFileName1, which
                        // holds the whole built name without extension, not only the editable
                        // string.
                        isTrue1 = Utilities.Instance.CheckFileNameWindowsDevice(m_strTxtFileName1);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNGWindowsDevice, Strings.StrEditableStringTitle + "/" + Strings.strNameRule11);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(1);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }

                    // Update and write profile
                    if (!UpdateAndSaveBatchProfile())
                    {
                        // A failed save keeps the dialog open without a message of its own here;
                        // UpdateAndSaveBatchProfile has only logged it.
                        LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }
                }
                else if (m_iMultiStreamNumber == 2)
                {

                    //1.Trim character string 1.
                    m_strTxtEditableString1 = m_strTxtEditableString1.Trim(' ');

                    if (view.txtCharacterString1.IsEnabled == true)
                    {
                        //2.Check charrecters on character string . 
                        isTrue1 = CheckNGCharRecter(m_strTxtEditableString1);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNgCharacter, m_strTxtEditableString1);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(1);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }

                        isTrue1 = CheckUnicodeChar(m_strTxtEditableString1);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgUnSupportChar, m_strTxtEditableString1);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(1);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }

                    if (view.txtFileName1.IsEnabled == true)
                    {
                        isTrue1 = Utilities.Instance.CheckFileNameWindowsDevice(m_strTxtFileName1);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNGWindowsDevice, Strings.StrEditableStringTitle + "/" + Strings.strNameRule11);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(1);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }

                    //3.2.1. Trim character string 2.
                    m_strTxtEditableString2 = m_strTxtEditableString2.Trim(' ');

                    // Stream 2 gets the same trim and checks as stream 1, and focus goes to stream
                    // 2 on failure.
                    if (view.txtCharacterString2.IsEnabled == true)
                    {
                        //3.2.2.Check charrecters on character string . 
                        isTrue1 = CheckNGCharRecter(m_strTxtEditableString2);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNgCharacter, m_strTxtEditableString2);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(2);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }

                        isTrue1 = CheckUnicodeChar(m_strTxtEditableString2);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgUnSupportChar, m_strTxtEditableString2);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(2);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                    //3.2.3.Check can not use WINDOWS device word.
                    if (view.txtFileName2.IsEnabled == true)
                    {
                        isTrue1 = Utilities.Instance.CheckFileNameWindowsDevice(m_strTxtFileName2);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNGWindowsDevice, Strings.StrEditableStringTitle + "/" + Strings.strNameRule11);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(2);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                    //3.2.4.Check same output file name
                    isTrue1 = CheckSameName(2);
                    // The duplicate check runs only after every per-stream check has passed, and
                    // on failure SetFocus() picks the first enabled box of any stream.
                    if (!isTrue1)
                    {
                        strErrMsg = Strings.MsgSameFullPathName;
                        Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                        SetFocus();
                        LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }

                    // Update and write profile
                    if (!UpdateAndSaveBatchProfile())
                    {
                        LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }
                }
                else if (m_iMultiStreamNumber == 3)
                {
                    //1.Trim character string 1.
                    m_strTxtEditableString1 = m_strTxtEditableString1.Trim(' ');

                    if (view.txtCharacterString1.IsEnabled == true)
                    {
                        //2.Check charrecters on character string . 
                        isTrue1 = CheckNGCharRecter(m_strTxtEditableString1);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNgCharacter, m_strTxtEditableString1);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(1);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }

                        isTrue1 = CheckUnicodeChar(m_strTxtEditableString1);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgUnSupportChar, m_strTxtEditableString1);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(1);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                    if (view.txtFileName1.IsEnabled == true)
                    {
                        isTrue1 = Utilities.Instance.CheckFileNameWindowsDevice(m_strTxtFileName1);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNGWindowsDevice, Strings.StrEditableStringTitle + "/" + Strings.strNameRule11);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(1);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                    //3.2.1. Trim character string 2.
                    m_strTxtEditableString2 = m_strTxtEditableString2.Trim(' ');

                    if (view.txtCharacterString2.IsEnabled == true)
                    {
                        //3.2.2.Check charrecters on character string . 
                        isTrue1 = CheckNGCharRecter(m_strTxtEditableString2);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNgCharacter, m_strTxtEditableString2);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(2);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }

                        isTrue1 = CheckUnicodeChar(m_strTxtEditableString2);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgUnSupportChar, m_strTxtEditableString2);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(2);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                    //3.2.3.Check can not use WINDOWS device word.
                    if (view.txtFileName2.IsEnabled == true)
                    {
                        isTrue1 = Utilities.Instance.CheckFileNameWindowsDevice(m_strTxtFileName2);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNGWindowsDevice, Strings.StrEditableStringTitle + "/" + Strings.strNameRule11);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(2);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                    //3.3.1. Trim character string 3.
                    m_strTxtEditableString3 = m_strTxtEditableString3.Trim(' ');

                    // Stream 3 gets the same trim and checks, with focus sent to stream 3 on
                    // failure.
                    if (view.txtCharacterString3.IsEnabled == true)
                    {
                        //3.3.2.Check charrecters on character string . 
                        isTrue1 = CheckNGCharRecter(m_strTxtEditableString3);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNgCharacter, m_strTxtEditableString3);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(3);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }

                        isTrue1 = CheckUnicodeChar(m_strTxtEditableString3);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgUnSupportChar, m_strTxtEditableString3);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(3);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                    //3.3.3.Check can not use WINDOWS device word.

                    if (view.txtFileName3.IsEnabled == true)
                    {
                        isTrue1 = Utilities.Instance.CheckFileNameWindowsDevice(m_strTxtFileName3);
                        if (!isTrue1)
                        {
                            strErrMsg = string.Format(Strings.MsgNGWindowsDevice, Strings.StrEditableStringTitle + "/" + Strings.strNameRule11);
                            Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                            SetFocus(3);
                            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                    //3.4.Check same output file name
                    isTrue1 = CheckSameName(3);
                    // CheckSameName(3) compares all three streams at once; a clash between any two
                    // of them fails the whole check.
                    if (!isTrue1)
                    {
                        strErrMsg = Strings.MsgSameFullPathName;
                        Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, this.view);
                        SetFocus();
                        LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }

                    // Update and write profile
                    if (!UpdateAndSaveBatchProfile())
                    {
                        LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }

                }

                // Reached after a successful save, or straight away when the stream count is not
                // 1, 2 or 3, since none of the branches above then runs. Setting DialogResult to
                // true closes the dialog.
                if (view != null)
                {
                    view.DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnOkCmd.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Update And Save BatchProfile
        /// </summary>
        /// <param></param>
        /// <returns>True - Success / False - Fail</returns>
        private bool UpdateAndSaveBatchProfile()
        {
            // Passes on the result of SaveBatchProfile and only adds an error log line when it is
            // false; an exception here is also logged and gives false.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            bool bfIndxBatchProfileOut = false;

            try
            {
                bfIndxBatchProfileOut = SaveBatchProfile();

                if (!bfIndxBatchProfileOut)
                {
                    LoggerPSC.Default.Error("Failed to Update Editable String.");
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateAndSaveBatchProfile.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return bfIndxBatchProfileOut;
        }

        /// <summary>
        /// SaveBatchProfile
        /// </summary>
        /// <returns></returns>
        private bool SaveBatchProfile()
        {
            // Loads the profile XML named by the document type from the profile folder and lets
            // SaveBatchProfile1 to 3 update the active streams in both the global bean and the
            // XML. It then writes the file and informs the server when running with one. Returns
            // false if the file is missing or anything throws, true otherwise.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            XmlDocument xmlDoc = null;
            string strXmlFileName = string.Empty;
            string strXmlPath = string.Empty;

            string strReleaseNodeName1 = string.Empty;
            string strPathTemp1 = string.Empty;

            string strReleaseNodeName2 = string.Empty;
            string strPathTemp2 = string.Empty;

            string strReleaseNodeName3 = string.Empty;
            string strPathTemp3 = string.Empty;

            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                strXmlFileName = GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName;
                // With an empty XML name nothing is loaded and strXmlPath stays empty; the later
                // save to that empty path fails, and the method returns false.
                if (strXmlFileName != string.Empty)
                {
                    strXmlPath = Path.Combine(CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings), strXmlFileName);
                    // A missing file returns before any bean value has been changed.
                    if (!File.Exists(strXmlPath))
                    {
                        LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return false;
                    }
                    xmlDoc.Load(strXmlPath);
                }

                if (xmlDoc != null)
                {
                    //Stream 1
                    if (m_iMultiStreamNumber == 1)
                    {
                        // Only streams up to the count are written; with two streams, the third
                        // schema in the bean and the SharpThree node in the file keep their old
                        // values.
                        SaveBatchProfile1(xmlDoc, ref strReleaseNodeName1, ref strPathTemp1);
                    }
                    else if (m_iMultiStreamNumber == 2)
                    {
                        //Stream 1
                        SaveBatchProfile1(xmlDoc, ref strReleaseNodeName1, ref strPathTemp1);

                        //Stream 2
                        SaveBatchProfile2(xmlDoc, ref strReleaseNodeName2, ref strPathTemp2);
                    }
                    else if (m_iMultiStreamNumber == 3)
                    {
                        //Stream 1
                        SaveBatchProfile1(xmlDoc, ref strReleaseNodeName1, ref strPathTemp1);

                        //Stream 2
                        SaveBatchProfile2(xmlDoc, ref strReleaseNodeName2, ref strPathTemp2);

                        //Stream 3
                        SaveBatchProfile3(xmlDoc, ref strReleaseNodeName3, ref strPathTemp3);
                    }
                    // The save runs only after every stream's nodes have been set, so the file is
                    // written once with all changes. A save failure is passed on by
                    // RetrySaveXmlDoc, so this method then returns false.
                    RetrySaveXmlDoc(xmlDoc, strXmlPath);

                    // Runs after the file has been written. If it throws, the catch below makes
                    // this method return false even though the file already holds the new values.
                    UpdateServerProfileEditableStrSettings();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ex.Message);
                if (xmlDoc != null)
                {
                    xmlDoc.RemoveAll();
                    xmlDoc = null;
                }
                LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return false;
            }

            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// Update server profile editable string
        /// </summary>
        private void UpdateServerProfileEditableStrSettings()
        {
            // Only when running with a server, sends the whole global document type bean with the
            // UPDATE_EDITSTRING request. It has no catch of its own, so its exceptions reach
            // SaveBatchProfile.
            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
            {
                StorageProfileFunc.Instance.UpdateDocumentProfile(RequestType.UPDATE_EDITSTRING, GlobalVariablesModel.documentTypeBean);
            }
        }

        /// <summary>
        /// Save Batch Profile Stream 1
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="strReleaseNodeName1"></param>
        /// <param name="strPathTemp1"></param>
        private void SaveBatchProfile1(XmlDocument xmlDoc, ref string strReleaseNodeName1, ref string strPathTemp1)
        {
            // Each value is written only when its box is enabled and its text is not empty. The
            // bean field and the item under root/FolderAndSchemaList/SharpOne change together,
            // with item names EditableString, DocStartValue, PageStartValue and OutputFolderPath.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                strReleaseNodeName1 = "root/FolderAndSchemaList/SharpOne";

                // The bean field is updated before the XML item, so both carry the trimmed string
                // that BtnOkCmd left in the field.
                if (view.txtCharacterString1.IsEnabled == true && !string.IsNullOrEmpty(m_strTxtEditableString1))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strEditableString = m_strTxtEditableString1;
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName1, "EditableString", m_strTxtEditableString1);
                }

                if (view.txtDocumentCounter1.IsEnabled == true && !string.IsNullOrEmpty(m_strTxtDocumentCounter1))
                {
                    // int.Parse throws on text that is not a whole number. The catch then skips
                    // the page counter and folder that follow for this stream, while the bean and
                    // XML keep what was set before it.
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_iDocStartValue = int.Parse(m_strTxtDocumentCounter1);
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName1, "DocStartValue", m_strTxtDocumentCounter1);
                }

                if (view.txtPageCounter1.IsEnabled == true && !string.IsNullOrEmpty(m_strTxtPageCounter1))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_iPageStartValue = int.Parse(m_strTxtPageCounter1);
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName1, "PageStartValue", m_strTxtPageCounter1);
                }

                // The folder is written only after Browse was used, because m_strFolderPathSave1
                // stays empty otherwise. It holds the new base folder with any rule part starting
                // at '<', without the batch name.
                if (view.txtFolderPath1.IsEnabled && !string.IsNullOrEmpty(m_strFolderPathSave1))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strOutputFolder = m_strFolderPathSave1;
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName1, "OutputFolderPath", m_strFolderPathSave1);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SaveBatchProfile1.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Save Batch Profile Stream 2
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="strReleaseNodeName2"></param>
        /// <param name="strPathTemp2"></param>
        private void SaveBatchProfile2(XmlDocument xmlDoc, ref string strReleaseNodeName2, ref string strPathTemp2)
        {
            // Same as SaveBatchProfile1 for schema entry 1 of the list and the node
            // root/FolderAndSchemaList/SharpTwo.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                strReleaseNodeName2 = "root/FolderAndSchemaList/SharpTwo";

                if (view.txtCharacterString2.IsEnabled == true && !string.IsNullOrEmpty(m_strTxtEditableString2))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strEditableString = m_strTxtEditableString2;
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName2, "EditableString", m_strTxtEditableString2);
                }

                if (view.txtDocumentCounter2.IsEnabled == true && !string.IsNullOrEmpty(m_strTxtDocumentCounter2))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_iDocStartValue = int.Parse(m_strTxtDocumentCounter2);
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName2, "DocStartValue", m_strTxtDocumentCounter2);
                }

                if (view.txtPageCounter2.IsEnabled == true && !string.IsNullOrEmpty(m_strTxtPageCounter2))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_iPageStartValue = int.Parse(m_strTxtPageCounter2);
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName2, "PageStartValue", m_strTxtPageCounter2);
                }

                if (view.txtFolderPath2.IsEnabled && !string.IsNullOrEmpty(m_strFolderPathSave2))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strOutputFolder = m_strFolderPathSave2;
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName2, "OutputFolderPath", m_strFolderPathSave2);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SaveBatchProfile2.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Save Batch Profile Stream 3
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="strReleaseNodeName3"></param>
        /// <param name="strPathTemp3"></param>
        private void SaveBatchProfile3(XmlDocument xmlDoc, ref string strReleaseNodeName3, ref string strPathTemp3)
        {
            // Same as SaveBatchProfile1 for schema entry 2 of the list and the node
            // root/FolderAndSchemaList/SharpThree.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                strReleaseNodeName3 = "root/FolderAndSchemaList/SharpThree";

                if (view.txtCharacterString3.IsEnabled == true && !string.IsNullOrEmpty(m_strTxtEditableString3))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strEditableString = m_strTxtEditableString3;
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName3, "EditableString", m_strTxtEditableString3);
                }

                if (view.txtDocumentCounter3.IsEnabled == true && !string.IsNullOrEmpty(m_strTxtDocumentCounter3))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_iDocStartValue = int.Parse(m_strTxtDocumentCounter3);
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName3, "DocStartValue", m_strTxtDocumentCounter3);
                }

                if (view.txtPageCounter3.IsEnabled == true && !string.IsNullOrEmpty(m_strTxtPageCounter3))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_iPageStartValue = int.Parse(m_strTxtPageCounter3);
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName3, "PageStartValue", m_strTxtPageCounter3);
                }

                if (view.txtFolderPath3.IsEnabled && !string.IsNullOrEmpty(m_strFolderPathSave3))
                {
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strOutputFolder = m_strFolderPathSave3;
                    SetXmlSingleNodeValue(xmlDoc, strReleaseNodeName3, "OutputFolderPath", m_strFolderPathSave3);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SaveBatchProfile3.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// RetrySaveXmlDoc
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="strXmlFile"></param>
        /// <returns></returns>
        private void RetrySaveXmlDoc(XmlDocument xmlDoc, string strXmlFile)
        {
            // Thread.Sleep blocks the calling thread between tries; called from BtnOkCmd through
            // SaveBatchProfile, that is the thread running the OK command.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                const int SLEEP_SPAN = 100;
                const int MAX_RETRY_COUNT = 5;

                // Tries the save up to five times, waiting 100 ms between tries, so the whole
                // retry can take up to about 400 ms. Only an IOException starts another try. After
                // the fifth IOException, or after any other exception, the error goes to the outer
                // catch, which logs it and passes it on to the caller.
                for (int retryCount = 0; retryCount < MAX_RETRY_COUNT; retryCount++)
                {
                    try
                    {
                        xmlDoc.Save(strXmlFile);
                        break;
                    }
                    catch (IOException)
                    {
                        if (retryCount == MAX_RETRY_COUNT - 1)
                        {
                            throw;
                        }
                        else
                        {
                            Thread.Sleep(SLEEP_SPAN);
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RetrySaveXmlDoc.ErrorCode:{0}", ex.Message));
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("failed to RetrySaveXmlDoc.ErrorCode:{0}", ex.Message));
                throw;
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetXmlSingleNodeValue
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="strPath"></param>
        /// <param name="strName"></param>
        /// <param name="strValue"></param>
        public void SetXmlSingleNodeValue(XmlDocument xmlDoc, string strPath, string strName, string strValue)
        {
            // Sets the value attribute of every child of the node at strPath whose name attribute
            // equals strName, or appends a new item element when none matches. For example,
            // strName DocStartValue with value 5 and no such child adds an item with name
            // DocStartValue and value 5 at the end of the node.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The prefix is added only when strPath sorts before "root" under
                // string.CompareTo; the paths used in this class all start with root/ and sort
                // after it, so they pass unchanged.
                if (strPath.CompareTo("root") < 0)
                {
                    strPath = "root/" + strPath;
                }

                // If no node matches, node is null and the loop throws; the catch logs it and this
                // value is not written. The loop casts each child to XmlElement, so a child that
                // is not an element also ends in the catch after earlier matches were updated.
                XmlNode node = xmlDoc.SelectSingleNode(strPath);
                bool isHasNode = false;
                foreach (XmlElement xe in node.ChildNodes)
                {
                    if (xe.GetAttribute("name").CompareTo(strName) == 0)
                    {
                        xe.SetAttribute("value", strValue);
                        isHasNode = true;
                    }
                }

                // A new item is appended only when no existing child matched; when several
                // matched, each received the new value.
                if (!isHasNode)
                {
                    XmlElement xeitem = xmlDoc.CreateElement("item");
                    xeitem.SetAttribute("name", strName);
                    xeitem.SetAttribute("value", strValue);
                    node.AppendChild(xeitem);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetXmlSingleNodeValue.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Button "Cancel" Cmd
        /// </summary>
        private void BtnCancelCmd()
        {
            // Setting DialogResult to false closes the dialog without saving, so the global bean
            // and the profile file keep their values.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                if (view != null)
                {
                    view.DialogResult = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnCancelCmd.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Button "Help" Cmd
        /// </summary>
        private void BtnHelpCmd()
        {
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                Utilities.Instance.ShowHelp(0);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnHelpCmd.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Button Cmd1 "Browse"
        /// </summary>
        private void BtnBrowse1Cmd()
        {
            // Lets the user replace the base folder of stream 1 while keeping any rule part of the
            // template. The start value is the last browsed folder if there is one, else the
            // schema's output folder, split at the first '<'. Example: C:\Scan\<Date> gives start
            // folder C:\Scan\ and rule part \<Date>; picking D:\Out then saves D:\Out\<Date>.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            P.FolderBrowserDialog fOpenDlg = null;

            string strFolder = string.Empty;
            int iBegin = 0;
            string strTemp = string.Empty;
            P.DialogResult result = P.DialogResult.Cancel;
            try
            {
                string strOldPath = string.Empty;
                strFolder = m_strOutputFolder1;
                if (!m_strFolderPathSave1.Equals(string.Empty))
                {
                    strFolder = m_strFolderPathSave1;
                }

                // With no '<' the rule part stays empty and the dialog opens without a preset
                // folder, so the chosen folder replaces the whole template.
                if (strFolder.Contains("<"))
                {
                    iBegin = strFolder.IndexOf("<");
                    strTemp = strFolder.Substring(iBegin, strFolder.Length - iBegin);
                    strOldPath = strFolder.Substring(0, iBegin);
                    // The backslash in front of the rule part is moved onto it, so the rule part
                    // keeps its separator when it is appended to the chosen folder.
                    if (strOldPath.EndsWith("\\"))
                    {
                        strTemp = strTemp.Insert(0, "\\");
                    }
                }
                fOpenDlg = new P.FolderBrowserDialog();


                if (!strOldPath.Equals(""))
                {
                    fOpenDlg.SelectedPath = strOldPath;
                }

                result = fOpenDlg.ShowDialog();

                // Cancel changes nothing; OK and Yes both count as a choice.
                if (result == P.DialogResult.OK || result == P.DialogResult.Yes)
                {
                    // With batch folders, the saved path is the folder without the batch name,
                    // because the release adds it. The preview gets the manual batch name after
                    // one backslash, as MakeRealFolderPath adds it to the profile folder.
                    if (m_bIsCheckBatchFolder)
                    {
                        m_strFolderPathSave1 = fOpenDlg.SelectedPath + strTemp;
                        strTemp = m_strFolderPathSave1.TrimEnd('\\') + "\\" + GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder;
                        txtFolderPath1 = MakeRealFolderPath(strTemp, 1, m_strTxtDocumentCounter1, m_strTxtPageCounter1, m_strTxtEditableString1);
                    }
                    else
                    {
                        strTemp = fOpenDlg.SelectedPath + strTemp;
                        m_strFolderPathSave1 = strTemp;
                        txtFolderPath1 = MakeRealFolderPath(strTemp, 1, m_strTxtDocumentCounter1, m_strTxtPageCounter1, m_strTxtEditableString1);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnBrowse1Cmd.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Button Cmd2 "Browse"
        /// </summary>
        private void BtnBrowse2Cmd()
        {
            // Same as BtnBrowse1Cmd for stream 2: it splits at the first '<', keeps the rule part,
            // and stores the result in m_strFolderPathSave2 for SaveBatchProfile2.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            P.FolderBrowserDialog fOpenDlg = null;

            string strFolder = string.Empty;
            int iBegin = 0;
            string strTemp = string.Empty;
            P.DialogResult result = P.DialogResult.Cancel;
            try
            {
                string strOldPath = string.Empty;
                strFolder = m_strOutputFolder2;
                if (!m_strFolderPathSave2.Equals(string.Empty))
                {
                    strFolder = m_strFolderPathSave2;
                }

                if (strFolder.Contains("<"))
                {
                    iBegin = strFolder.IndexOf("<");
                    strTemp = strFolder.Substring(iBegin, strFolder.Length - iBegin);
                    strOldPath = strFolder.Substring(0, iBegin);
                    if (strOldPath.EndsWith("\\"))
                    {
                        strTemp = strTemp.Insert(0, "\\");
                    }
                }
                fOpenDlg = new P.FolderBrowserDialog();


                if (!strOldPath.Equals(""))
                {
                    fOpenDlg.SelectedPath = strOldPath;
                }

                result = fOpenDlg.ShowDialog();

                if (result == P.DialogResult.OK || result == P.DialogResult.Yes)
                {
                    // With batch folders, the saved value leaves out the batch name and only the
                    // preview gets it, as for stream 1.
                    if (m_bIsCheckBatchFolder)
                    {
                        m_strFolderPathSave2 = fOpenDlg.SelectedPath + strTemp;
                        strTemp = m_strFolderPathSave2.TrimEnd('\\') + "\\" + GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder;
                        txtFolderPath2 = MakeRealFolderPath(strTemp, 2, m_strTxtDocumentCounter2, m_strTxtPageCounter2, m_strTxtEditableString2);
                    }
                    else
                    {
                        strTemp = fOpenDlg.SelectedPath + strTemp;
                        m_strFolderPathSave2 = strTemp;
                        txtFolderPath2 = MakeRealFolderPath(strTemp, 2, m_strTxtDocumentCounter2, m_strTxtPageCounter2, m_strTxtEditableString2);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnBrowse2Cmd.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Button Cmd3 "Browse"
        /// </summary>
        private void BtnBrowse3Cmd()
        {
            // Same as BtnBrowse1Cmd for stream 3, storing the result in m_strFolderPathSave3 for
            // SaveBatchProfile3; with batch folders, only the preview gets the batch name.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            P.FolderBrowserDialog fOpenDlg = null;

            string strFolderPath = string.Empty;
            int iBegin = 0;
            string strTemp = string.Empty;
            P.DialogResult result = P.DialogResult.Cancel;
            try
            {
                string strOldPath = string.Empty;
                strFolderPath = m_strOutputFolder3;
                if (!m_strFolderPathSave3.Equals(string.Empty))
                {
                    strFolderPath = m_strFolderPathSave3;
                }

                if (strFolderPath.Contains("<"))
                {
                    iBegin = strFolderPath.IndexOf("<");
                    strTemp = strFolderPath.Substring(iBegin, strFolderPath.Length - iBegin);
                    strOldPath = strFolderPath.Substring(0, iBegin);
                    if (strOldPath.EndsWith("\\"))
                    {
                        strTemp = strTemp.Insert(0, "\\");
                    }
                }
                fOpenDlg = new P.FolderBrowserDialog();


                if (!strOldPath.Equals(""))
                {
                    fOpenDlg.SelectedPath = strOldPath;
                }

                result = fOpenDlg.ShowDialog();

                if (result == P.DialogResult.OK || result == P.DialogResult.Yes)
                {
                    if (m_bIsCheckBatchFolder)
                    {
                        m_strFolderPathSave3 = fOpenDlg.SelectedPath + strTemp;
                        strTemp = m_strFolderPathSave3.TrimEnd('\\') + "\\" + GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder;
                        txtFolderPath3 = MakeRealFolderPath(strTemp, 3, m_strTxtDocumentCounter3, m_strTxtPageCounter3, m_strTxtEditableString3);
                    }
                    else
                    {
                        strTemp = fOpenDlg.SelectedPath + strTemp;
                        m_strFolderPathSave3 = strTemp;
                        txtFolderPath3 = MakeRealFolderPath(strTemp, 3, m_strTxtDocumentCounter3, m_strTxtPageCounter3, m_strTxtEditableString3);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnBrowse3Cmd.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Update SampleFileName as editable sting changed
        /// </summary>
        /// <param name="iStream">Stream counter</param>
        /// <param name="strEditString">Editable String</param>
        public void UpdateSampleFileName(int iStream, string strEditString)
        {
            // Receives the new editable string for one stream, stores it through the property and
            // rebuilds that stream's file name preview with the current counters. The folder
            // preview is not rebuilt, and values other than 1 to 3 do nothing.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strFileName = string.Empty;

            try
            {
                if (iStream == 1)
                {
                    txtCharacterString1 = strEditString;
                    strFileName = MakeRealName(1, m_strTxtDocumentCounter1, m_strTxtPageCounter1, strEditString);
                    txtFileName1 = strFileName;
                }
                else if (iStream == 2)
                {
                    txtCharacterString2 = strEditString;
                    strFileName = MakeRealName(2, m_strTxtDocumentCounter2, m_strTxtPageCounter2, strEditString);
                    txtFileName2 = strFileName;
                }
                else if (iStream == 3)
                {
                    txtCharacterString3 = strEditString;
                    strFileName = MakeRealName(3, m_strTxtDocumentCounter3, m_strTxtPageCounter3, strEditString);
                    txtFileName3 = strFileName;
                }   
             
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateSampleFileName.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// update txtDocumentCounter1 TextChanged
        /// </summary>
        /// <param name="strDocumentCounter"></param>
        public void txtDocumentCounter1TextChanged(string strDocumentCounter)
        {
            // Rebuilds only the stream 1 file preview from the new document counter text and the
            // stored page counter and editable string; the counter itself is not stored here. Text
            // that does not parse leaves that part of the preview empty.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string strSampleFileName = string.Empty;
            try
            {
                strSampleFileName = MakeRealName(1, strDocumentCounter, m_strTxtPageCounter1, m_strTxtEditableString1);
                txtFileName1 = strSampleFileName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to txtDocumentCounter1TextChanged.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// update txtPageCounter1 TextChanged
        /// </summary>
        /// <param name="strPageCounter"></param>
        public void txtPageCounter1TextChanged(string strPageCounter)
        {
            // Rebuilds the stream 1 file preview from the new page counter text; the document
            // counter and editable string come from the fields.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string strSampleFileName = string.Empty;
            try
            {
                strSampleFileName = MakeRealName(1, m_strTxtDocumentCounter1, strPageCounter, m_strTxtEditableString1);
                txtFileName1 = strSampleFileName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to txtPageCounter1TextChanged.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// update txtDocumentCounter2 TextChanged
        /// </summary>
        /// <param name="strDocumentCounter"></param>
        public void txtDocumentCounter2TextChanged(string strDocumentCounter)
        {
            // Stream 2 version of the document counter handler, using the stored stream 2 page
            // counter and editable string.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string strSampleFileName = string.Empty;
            try
            {
                strSampleFileName = MakeRealName(2, strDocumentCounter, m_strTxtPageCounter2, m_strTxtEditableString2);
                txtFileName2 = strSampleFileName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to txtDocumentCounter2TextChanged.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// update txtPageCounter2 TextChanged
        /// </summary>
        /// <param name="strPageCounter"></param>
        public void txtPageCounter2TextChanged(string strPageCounter)
        {
            // Stream 2 version of the page counter handler, using the stored stream 2 document
            // counter and editable string.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string strSampleFileName = string.Empty;
            try
            {
                strSampleFileName = MakeRealName(2, m_strTxtDocumentCounter2, strPageCounter, m_strTxtEditableString2);
                txtFileName2 = strSampleFileName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to txtPageCounter2TextChanged.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// update txtDocumentCounter3 TextChanged
        /// </summary>
        /// <param name="strDocumentCounter"></param>
        public void txtDocumentCounter3TextChanged(string strDocumentCounter)
        {
            // Stream 3 version of the document counter handler.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string strSampleFileName = string.Empty;
            try
            {
                strSampleFileName = MakeRealName(3, strDocumentCounter, m_strTxtPageCounter3, m_strTxtEditableString3);
                txtFileName3 = strSampleFileName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to txtDocumentCounter3TextChanged.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// update txtPageCounter3 TextChanged
        /// </summary>
        /// <param name="strPageCounter"></param>
        public void txtPageCounter3TextChanged(string strPageCounter)
        {
            // Stream 3 version of the page counter handler.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string strSampleFileName = string.Empty;
            try
            {
                strSampleFileName = MakeRealName(3, m_strTxtDocumentCounter3, strPageCounter, m_strTxtEditableString3);
                txtFileName3 = strSampleFileName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to txtPageCounter3TextChanged.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Get Folder And Name Schema
        /// </summary>
        /// <param name="useOutputFolder">is use output folder</param>
        /// <param name="folderName">folder name</param>
        /// <param name="fileName">file name</param>
        /// <param name="fileFormat">file format</param>
        /// <param name="documentCounter">document counter</param>
        /// <param name="docMinDigit">document minimum digit</param>
        /// <param name="pageCounter">page counter</param>
        /// <param name="pcMinDigit">page minimum digit</param>
        /// <param name="editableString">editable string</param>
        /// <returns>FolderAndNameSchema</returns>
        private FolderAndNameSchema GetFolderAndNameSchema(bool useOutputFolder, string folderName, string fileName, DocumentTypeBean.FILE_FORMAT fileFormat, int documentCounter, int docMinDigit, int pageCounter, int pcMinDigit, string editableString)
        {
            // Copies the arguments into a new schema without further processing; CheckSameName
            // uses it to describe each stream's planned output for the duplicate check.
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            FolderAndNameSchema schema = new FolderAndNameSchema();
            try
            {
                schema.m_bUseOutputFolder = useOutputFolder;
                schema.m_strOutputFolder = folderName;
                schema.m_strImageFileName = fileName;
                schema.m_OutputFileType = fileFormat;
                schema.m_iDocStartValue = documentCounter;
                schema.m_iDcMinDigit = docMinDigit;
                schema.m_iPageStartValue = pageCounter;
                schema.m_iPcMinDigit = pcMinDigit;
                schema.m_strEditableString = editableString;                
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetFolderAndNameSchema.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return schema;
        }

        #endregion Command Execute
    }

}
