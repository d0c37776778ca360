/*
 * Sets up the starting state of a scan-and-browse screen and connects its toolbar commands to
 * handlers in the rest of the class. Field initializers set default captions, checked states,
 * enabled states and colors. ShortcutKeyInitial later fills shortcut texts and tooltips from the
 * configured shortcut list. The one-flag constructor opens an existing job by running Initial and
 * then GetDocumentInfo; on failure it shows an error, releases job data and restores the workspace
 * job. The two-flag constructor instead disables the main menu, stores the batch-scan flag and may
 * complete the batch at once.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region // Member Variables //

        /// <summary>
        /// Front page number.
        /// It indicates whether to execute double-sided preprocessing.
        /// When the front side page number is set to a value greater than 0, double-side pre-processing is executed.
        /// </summary>
        private int m_iFront = 1;

        /// <summary>
        /// Back page number.
        /// When the back side page number is set to a value greater than 0, the back side pre-processing is executed.
        /// It consists of combinations with the front side page number.
        /// </summary>
        private int m_iBack = 1;
        /// <summary>
        /// Page number for the scan display; it starts at 1, like the front and back page numbers
        /// above it.
        /// </summary>
        private int m_iScanDisplayPageNumber = 1;

        /// <summary>
        /// This valiue is set the value below setting.Settings parameters-《Always operate the scanner as AssistedScan》
        /// true:operate as a AssistedScan.
        /// false:operate as a general Scan.
        /// </summary>
        private bool? assistedScanEnabled = true;

        /// <summary>
        /// These index fields start at -1, which is below every zero-based position, so they cannot
        /// be taken for a real item. The public m_iScanItemFocusedIndex is also set back to -1 by
        /// Initial.
        /// </summary>
        private int pasteIndex = -1;
        public int m_iScanItemFocusedIndex = -1;
        private int m_iDocAddFileIndex = -1;
        /// <summary>
        /// Starts as an empty list rather than null, so it can be enumerated or added to without a
        /// null check.
        /// </summary>
        private List<int> moveImageIndexList = new List<int>();
        public int editSepIndex = -1;
        private int deleteSepIndex = -1;
        /// <summary>
        /// Multi-stream count, zoom scale and main image visibility start at one stream, a scale of
        /// 1.0 and visible.
        /// </summary>
        public int m_iMaxMultiStreamNum = 1;
        public double zoomScale = 1d;
        private int iLineIndex = -1;
        public bool _mainImageVisibility = true;

        /// <summary>
        /// Menu captions start from the localized Strings resources. Each paired shortcut text
        /// stays empty unless ShortcutKeyInitial finds a key configured for that function.
        /// </summary>
        private string _undoMenuItem = Strings.ButtonLiteralUndo;
        private string _undoMenuItemShortcut = string.Empty;
        private string _redoMenuItem = Strings.ButtonLiteralRedo;
        private string _redoMenuItemShortcut = string.Empty;
        private string _deletemenuItem = Strings.ButtonDelete;
        private string _deletemenuItemShortcut = string.Empty;
        private string _cutmenuItemShortcut = string.Empty;
        private string _cutmenuItem = Strings.ButtonLiteralCut;
        private string _copymenuItem = Strings.ButtonLiteralCopy;
        private string _copymenuItemShortcut = string.Empty;
        private string _pastemenuItem = Strings.ButtonLiteralPaste;
        private string _pastemenuItemShortcut = string.Empty;
        /// <summary>
        /// The zoom captions get only a shortcut text from ShortcutKeyInitial; no zoom tooltip
        /// field exists among these members.
        /// </summary>
        private string _literalSmallermenuItem = Strings.ButtonLiteralSmaller;
        private string _literalSmallermenuItemShortcut = string.Empty;
        private string _literalLargermenuItem = Strings.ButtonLiteralLarger;
        private string _literalLargermenuItemShortcut = string.Empty;
        /// <summary>
        /// Tooltips start as the plain localized text. ShortcutKeyInitial extends the Delete, Cut,
        /// Copy, Paste, Undo and Redo tooltips with a shortcut hint when a key is assigned.
        /// </summary>
        private string _toolTipDeleteShortcut = Strings.ToolTipDelete;
        private string _toolTipCutShortcut = Strings.ToolTipCut;
        private string _toolTipCopyShortcut = Strings.ToolTipCopy;
        private string _toolTipPasteShortcut = Strings.ToolTipPaste;
        private string _toolTipUndoShortcut = Strings.ToolTipUndo;
        private string _toolTipRedoShortcut = Strings.ToolTipRedo;

        /// <summary>
        /// Every toolbar panel starts unchecked. The type is nullable bool, so a bound control can
        /// also hold a third, null state.
        /// </summary>
        private bool? _isScanPanelChecked = false;
        private bool? _isAssistedAddScanPanelChecked = false;
        private bool? _isReplaceScanPanelChecked = false;
        private bool? _isAssistedReplaceScanPanelChecked = false;
        private bool? _isAfterScanCorrectionPanelChecked = false;
        private bool? _isRotatePanelChecked = false;
        private bool? _isRotateNegative90PanelChecked = false;
        private bool? _isRotate180PanelChecked = false;
        private bool? _isEditPanelChecked = false;
        private bool? _isCutPanelChecked = false;
        private bool? _isCopyPanelChecked = false;
        private bool? _isPastePanelChecked = false;
        private bool? _isSplitDocPanelChecked = false;
        private bool? _isMergeDocPanelChecked = false;
        private bool? _isMarkPanelChecked = false;
        private bool? _isUnmarkPanelChecked = false;
        private bool? _isUndoRedoPanelChecked = false;
        private bool? _isRedoPanelChecked = false;
        private bool? _isBrowsePanelChecked = false;
        private bool? _isThumbnailPanelChecked = false;
        private bool? _isFullPagePanelChecked = false;
        private bool? _isTwoPagePanelChecked = false;
        private bool? _isFitToScalePanelChecked = false;
        private bool? _isFitToWidthPanelChecked = false;
        private bool? _isFitToWholePanelChecked = false;
        private bool? _isFilterOffPanelChecked = false;
        private bool? _isMultifeedPanelChecked = false;
        private bool? _isAIQCPanelChecked = false;
        private bool? _isBlankPagePanelChecked = false;
        private bool? _isMarkViewPanelChecked = false;
        private bool? _isUnindexedPanelChecked = false;
        private bool? _isDisplaySharp1PanelChecked = false;
        private bool? _isDisplaySharp2PanelChecked = false;
        private bool? _isDisplaySharp3PanelChecked = false;
        private bool? _isFilePanelChecked = false;
        private bool? _isPrintPanelChecked = false;

        /// <summary>
        /// The Initial call in the one-flag constructor overwrites this through its property: false
        /// under the Russian layout style, true otherwise.
        /// </summary>
        private bool txtWrappingWrapOverFlow = true;
        private int _unitCount = 1;

        /// <summary>
        /// All three display-sharp icons start from the same path. It is looked up with the zero
        /// value of the pixel-kind enum, which is what default() gives, and with code-sheet
        /// switching OFF.
        /// </summary>
        private string _displaySharp1Color = Utilities.GetToolBarDisplaySharpIconPath(default(DocumentTypeBean.PIXEL_TYPE_KIND), DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);
        private string _displaySharp2Color = Utilities.GetToolBarDisplaySharpIconPath(default(DocumentTypeBean.PIXEL_TYPE_KIND), DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);
        private string _displaySharp3Color = Utilities.GetToolBarDisplaySharpIconPath(default(DocumentTypeBean.PIXEL_TYPE_KIND), DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);

        /// <summary>
        /// Add and replace scans and their assisted forms start disabled, as do split, merge, undo,
        /// redo and browse. GetDocumentInfo sets both assisted flags to false again when the
        /// release settings do not enable assisted scan.
        /// </summary>
        private bool? _isAddScanEnabled = false;
        private bool? _isAssistedAddScanEnabled = false;
        private bool? _isReplaceScanEnabled = false;
        private bool? _isAssistedReplaceScanEnabled = false;
        private bool? _isAfterScanCorrectionEnabled = true;
        private bool? _isRotate90Enabled = true;
        private bool? _isRotateNegative90Enabled = true;
        private bool? _isRotate180Enabled = true;
        private bool? _isDeleteEnabled = true;
        private bool? _isCutEnabled = true;
        private bool? _isCopyEnabled = true;
        private bool? _isSplitDocEnabled = false;
        private bool? _isMergeDocEnabled = false;
        private bool _MarkEnableFlag = true;
        private bool? _isUndoEnabled = false;
        private bool? _isRedoEnabled = false;
        private bool? _isBrowseEnabled = false;
        private bool? _isThumbnailViewEnabled = true;
        private bool? _isFullPageViewEnabled = true;
        private bool? _isTwoPageViewEnabled = true;
        private bool? _isFitToScaleEnabled = true;
        private bool? _isFitToWidthEnabled = true;
        private bool? _isFitToWholeEnabled = true;
        private bool? _isMagnifierEnabled = true;
        private bool? _isZoomOnRectangleEnabled = true;
        private bool? _isFilterOffEnabled = true;
        private bool? _isMultifeedViewEnabled = true;
        private bool? _isAIQCViewEnabled = true;
        private bool? _isBlankPageViewEnabled = true;

        /// <summary>
        /// Border colors are hex strings in #RRGGBB form, one each for AIQC, user mark, multifeed
        /// and blank page.
        /// </summary>
        private string borderColor1Aiqc = "#D9E021";
        private string borderColor1UserMark = "#F7931E";
        private string borderColor1Multifeed = "#c1272d";
        private string _borderColor1BlankPage = "#000000";
        private bool _fieldViewModeVisibility = true;

        private bool? _isMarkViewEnabled = true;
        private bool? _isUnIndexedViewEnabled = true;
        private bool? buttonEnabledSharp1 = true;
        private bool? buttonEnabledSharp2 = true;
        private bool? buttonEnabledSharp3 = true;
        private bool? _isInsertFileEnabled = true;
        private bool? _isprintEnabled = true;
        private bool? _isCompleteBatchEnabled = true;
        private bool? _isSuspendBatchOpenEnabled = true;
        private bool? _isCancelBatchEnabled = true;

        /// <summary>
        /// The separator text and the batch button names start as empty strings rather than null.
        /// </summary>
        private string strSeparatorContent = string.Empty;
        private string _completeBatchName = string.Empty;
        private string _cancelBatchName = string.Empty;

        private bool? _buttonEnabled = true;
        private bool? _isMinusEnabled = true;
        private bool? _isPlusEnabled = true;

        #endregion

        #region// Command //

        /// <summary>
        /// Blanks the pageview.
        /// </summary>
        public System.Windows.Input.ICommand BlankPageViewCommand
        {
            get
            {
                // Each read of this property builds a new RelayCommand, stores it in the shared
                // _Command field and returns it. The same pattern repeats in the getters below
                // through SelectAll, ClearAll and the separator commands, so _Command holds
                // whichever of them was read last. The lambda ignores its param argument.
                _Command = new RelayCommand(param => this.BlankPageView());
                return _Command;
            }
        }

        /// <summary>
        /// Marks the view.
        /// </summary>
        public System.Windows.Input.ICommand MarkViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.MarkView());
                return _Command;
            }
        }
        /// <summary>
        /// Unindexes the view.
        /// </summary>
        public System.Windows.Input.ICommand UnIndexedViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.UnIndexedView());
                return _Command;
            }
        }

        /// <summary>
        /// Displays the sharp1.
        /// </summary>
        public System.Windows.Input.ICommand DisplaySharp1Command
        {
            get
            {
                // The first argument is 1 here and 2 and 3 in the next two commands; all three
                // pass true as the second argument.
                _Command = new RelayCommand(param =>
                    this.DisplaySharp(1, true));
                return _Command;
            }
        }

        /// <summary>
        /// Displays the sharp2.
        /// </summary>
        public System.Windows.Input.ICommand DisplaySharp2Command
        {
            get
            {
                _Command = new RelayCommand(param => this.DisplaySharp(2, true));
                return _Command;
            }
        }

        /// <summary>
        /// Displays the sharp3.
        /// </summary>
        public System.Windows.Input.ICommand DisplaySharp3Command
        {
            get
            {
                _Command = new RelayCommand(param => this.DisplaySharp(3, true));
                return _Command;
            }
        }

        /// <summary>
        /// Inserts the file.
        /// </summary>
        public System.Windows.Input.ICommand InsertFileCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.InsertFile());
                return _Command;
            }
        }


        /// <summary>
        /// Print uses the same shared-field pattern; nothing from the command parameter reaches
        /// Print.
        /// </summary>
        public System.Windows.Input.ICommand PrintCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.Print());
                return _Command;
            }
        }

        /// <summary>
        /// Selects all.
        /// </summary>
        public System.Windows.Input.ICommand SelectAllCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.SelectAll());
                return _Command;
            }
        }

        /// <summary>
        /// Clears all.
        /// </summary>
        public System.Windows.Input.ICommand ClearAllCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ClearAll());
                return _Command;
            }
        }

        /// <summary>
        /// Confirms the edit separator.
        /// </summary>
        public ICommand ConfirmEditSeparatorCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ConfirmEditSeparator());
                return _Command;
            }
        }

        /// <summary>
        /// Cancels the edit separator.
        /// </summary>
        public ICommand CancelEditSeparatorCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.CancelEditSeparator());
                return _Command;
            }
        }

        /// <summary>
        /// Shows the add separator.
        /// </summary>
        public ICommand ShowAddSeparatorCommand
        {
            get
            {
                // Both separator commands open the same window and differ only in the edit mode
                // they pass: ADD here, INSERT_PAGE in the next command.
                _Command = new RelayCommand(param => this.ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.ADD));
                return _Command;
            }
        }

        /// <summary>
        /// Shows the insert separator page.
        /// </summary>
        public ICommand ShowInsertSeparatorPageCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.INSERT_PAGE));
                return _Command;
            }
        }

        /// <summary>
        /// Completes the batch by pressing the button.
        /// </summary>
        public ICommand CompleteBatchCommand
        {
            get
            {
                // The three batch commands return a fresh RelayCommand without storing it in
                // _Command, so reading them leaves that shared field unchanged.
                return new RelayCommand(param => this.CompleteBatch());
            }
        }

        /// <summary>
        /// Cancels the batch by pressing the button.
        /// </summary>
        public ICommand CancelBatchCommand
        {
            get
            {
                return new RelayCommand(param => this.CancelBatch());
            }
        }

        /// <summary>
        /// Suspends the batch by pressing the button.
        /// </summary>
        public ICommand SuspendBatchCommand
        {
            get
            {
                return new RelayCommand(param => this.SuspendBatch());
            }
        }

        #endregion

        #region// Member Varibles //
        /// <summary>
        /// Value Change List CheckedIndex at group mode
        /// </summary>
        public int GroupCheckedIndex = -1;

        /// <summary>
        /// This is Scroll focusIndex record. 
        /// When system can't scroll the scrollbar,FocusIndex can't be focused.
        /// So Change the mothod to scroll the scrollbar.
        /// </summary>
        private int focusIndex = -1;
        #endregion 

        #region // Proporty //

        /// <summary>
        /// Afters the scan correction selected item.
        /// </summary>
        private List<int> afterScanCorrectionSelectedItem = new List<int>();

        #endregion

        #region // Constructor //

        /// <summary>
        /// Initializes a new instance of the ScanBrowseViewModel class.
        /// </summary>
        public ScanBrowseViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ScanBrowseViewModel class.
        /// </summary>
        /// <param name="bLoaded">if set to <c>true</c> [b loaded].</param>
        public ScanBrowseViewModel(bool bLoaded)
        {
            // Logs entry using the reflected name of the current method. The finally block logs
            // the matching end, even when a failure path returns early.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Initial runs first, so the style and wrapping flags are set before document info
                // is loaded. Initial catches and logs its own exceptions, so a failure there does
                // not skip GetDocumentInfo.
                this.Initial();

                // GetDocumentInfo returns false both when it catches an exception and when
                // GetOldMaxMultiStream fails. Both cases lead to this error branch.
                if (!this.GetDocumentInfo())
                {
                    // Message - Job cannot be edited.
                    string message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);

                    // The message puts the failed-to-edit text into the unexpected-error format.
                    // The dialog offers Yes and No, but its result is not read.
                    Utilities.Instance.PSCMessageBox(
                                message,
                                Const.MESSAGE_TYPE.ERROR,
                                MessageBoxButton.YesNo);

                    //Clear all JobInformation data.
                    this.ReleaseMemory(false);
                    // Job data is released before the workspace job is restored; the catch block
                    // uses the same order.
                    WorkSpaceInstance.Instance.RestoreJob(false);
                    // Returning from a constructor still produces the object, so the caller
                    // receives an instance whose job data has already been released.
                    return;
                }
            }
            catch (Exception e)
            {
                // Message - Job cannot be edited.
                string message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);

                // An exception from anywhere in the try block, including from the calls in the
                // false branch above, gets the same dialog and cleanup. Its message is also
                // written to the error log.
                Utilities.Instance.PSCMessageBox(
                            message,
                                Const.MESSAGE_TYPE.ERROR,
                                MessageBoxButton.YesNo);

                LoggerPSC.Default.Error(
                            String.Format("Failed to Load ScanBrowseViewModel.{0}", e.Message));

                //Clear all JobInformation data.
                this.ReleaseMemory(false);
                WorkSpaceInstance.Instance.RestoreJob(false);
                return;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Initials this instance.
        /// </summary>
        private void Initial()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Copies the global style-change flag into this view model's property before the
                // wrapping choice is made.
                this.IsStyleChange = GlobalVariablesModel.LANGUAGESTYLE.m_bStyleChange;
                // Russian
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bRussianStyle)
                {
                    // Turns off wrap-overflow under the Russian style; every other language style
                    // gets true.
                    this.TxtWrappingWrapOverFlow = false;
                }
                else
                {
                    this.TxtWrappingWrapOverFlow = true;
                }

                // Save Focused Index of thumbnail only.
                this.m_iScanItemFocusedIndex = -1;
            }
            catch (Exception e)
            {
                // The error is only logged, so the calling constructor goes on to GetDocumentInfo
                // with whatever flags were set before the failure.
                LoggerPSC.Default.Error(
                    string.Format("Failed to Initial.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Builds the menu shortcut texts and tooltips from the configured shortcut toolbar list. A
        /// null or empty list leaves every default unchanged.
        /// </summary>
        public void ShortcutKeyInitial()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (GlobalVariablesModel.settings.shortcutToolbarList != null
                    && GlobalVariablesModel.settings.shortcutToolbarList.Count > 0)
                {
                    foreach (ShortcutInfo shortcut in GlobalVariablesModel.settings.shortcutToolbarList)
                    {
                        // Converts the stored hot key to its display text once per entry, before
                        // the function name is matched.
                        string stringShortcut = Utilities.Instance.HotKeyToString(shortcut.strShortcutKey);

                        // Function names are compared by exact, case-sensitive English text, so an
                        // entry matches at most one branch. Entries naming any other function are
                        // skipped.
                        if (shortcut.strEnglishFunctionItem.Equals("Undo"))
                        {
                            // A display text equal to the "nothing" hot-key string means no key is
                            // assigned. The shortcut text then stays empty and the tooltip stays
                            // plain.
                            if (!stringShortcut.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                UndoMenuItemShortcut = stringShortcut;
                                // The format string is the current tooltip, a space and the common
                                // shortcut text; string.Format then puts the shortcut into any {0}
                                // item. For example, tooltip "Undo", common text "({0})" and
                                // shortcut "Ctrl+Z" give "Undo (Ctrl+Z)". Because the current
                                // tooltip is the starting point, each call builds on the text left
                                // by the previous one.
                                ToolTipUndoShortcut = string.Format(ToolTipUndoShortcut + " " + Strings.TooltipShortcutCommon, stringShortcut);
                            }
                        }
                        else if (shortcut.strEnglishFunctionItem.Equals("Redo"))
                        {
                            if (!stringShortcut.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                RedoMenuItemShortcut = stringShortcut;
                                ToolTipRedoShortcut = string.Format(ToolTipRedoShortcut + " " + Strings.TooltipShortcutCommon, stringShortcut);
                            }
                        }
                        else if (shortcut.strEnglishFunctionItem.Equals("Copy"))
                        {
                            if (!stringShortcut.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                CopymenuItemShortcut = stringShortcut;
                                ToolTipCopyShortcut = string.Format(ToolTipCopyShortcut + " " + Strings.TooltipShortcutCommon, stringShortcut);
                            }
                        }
                        else if (shortcut.strEnglishFunctionItem.Equals("Paste"))
                        {
                            if (!stringShortcut.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                PastemenuItemShortcut = stringShortcut;
                                ToolTipPasteShortcut = string.Format(ToolTipPasteShortcut + " " + Strings.TooltipShortcutCommon, stringShortcut);
                            }
                        }
                        else if (shortcut.strEnglishFunctionItem.Equals("Cut"))
                        {
                            if (!stringShortcut.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                CutmenuItemShortcut = stringShortcut;
                                ToolTipCutShortcut = string.Format(ToolTipCutShortcut + " " + Strings.TooltipShortcutCommon, stringShortcut);
                            }
                        }
                        else if (shortcut.strEnglishFunctionItem.Equals("Delete"))
                        {
                            if (!stringShortcut.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                DeletemenuItemShortcut = stringShortcut;
                                ToolTipDeleteShortcut = string.Format(ToolTipDeleteShortcut + " " + Strings.TooltipShortcutCommon, stringShortcut);
                            }
                        }
                        else if (shortcut.strEnglishFunctionItem.Equals("Zoom In"))
                        {
                            if (!stringShortcut.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                // Zoom entries set only the menu shortcut text; no tooltip is
                                // changed for Zoom In or Zoom Out.
                                LiteralLargermenuItemShortcut = stringShortcut;
                            }
                        }
                        else if (shortcut.strEnglishFunctionItem.Equals("Zoom Out"))
                        {
                            if (!stringShortcut.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                LiteralSmallermenuItemShortcut = stringShortcut;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The loop is inside the try, so an exception stops processing of the remaining
                // entries. Entries handled before it keep their updates, and the error is only
                // logged.
                LoggerPSC.Default.Error("Failed to ShortcutKeyInitial.ErrorCode:" + e.Message);
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Gets the document info.
        /// </summary>
        /// <returns>True if the document info was obtained; otherwise, false.</returns>
        private bool GetDocumentInfo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Edit existing job -- in this case, Scan function has not been called before.
                // Get ReleaseSettingsInfo from DocumentTypeBean.ReleaseSettingsInfo
                ReleaseSettingsInfo releaseSettingsInfo = (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ?
                    GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo :
                    GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;

                // If Assisted function is not enabled in Docuemnt Type.
                if (!CommonFunc.IsAssistedScanEnableFromReleaseSettings(releaseSettingsInfo))
                {
                    // Marks the assisted-scan check as done and turns off the assisted default and
                    // both assisted toolbar buttons, because the release settings do not enable
                    // assisted scan.
                    this.m_bHasCheckedAssistedScan = true;

                    this.assistedScanEnabled = false;
                    this.IsAssistedAddScanEnabled = false;
                    this.IsAssistedReplaceScanEnabled = false;
                }
                // Get displaySharpColorList color from Document Type and job settings.
                this.DisplaySharpColorList = WorkSpaceInstance.Instance.GetDisPlaySharp1Color();
                // Setting DisplaySharpButton Color.
                this.SetDisplaySharpButtonColor();
                // Read from the same source as the release settings: the suspended job when the
                // screen was opened from the batch manager, otherwise the document type.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ?
                    GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode :
                    GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                // Update image mode, initialize ScanningOptionManager and LineImagePosition
                if (!WorkSpaceInstance.Instance.GetOldMaxMultiStream(releaseSettingsInfo, switchByCodeSheetMode))
                {
                    // Returning here skips the flags below, so a failed multi-stream setup leaves
                    // m_bIsJobEditting and m_bShowedScanView unchanged.
                    return false;
                }
                // Reached only after every earlier step has completed. Sets the global job-editing
                // flag and marks the scan view as shown.
                GlobalVariablesModel.m_bIsJobEditting = true;
                this.m_bShowedScanView = true;
            }
            catch (Exception e)
            {
                // Any exception is logged and turned into false, including a
                // NullReferenceException when the bean on the chosen path is null. The
                // constructor's false branch then handles the cleanup.
                LoggerPSC.Default.Error("Failed to LoadXmlDocument.", e);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the ScanBrowseViewModel class.
        /// </summary>
        /// <param name="bReleaseAfterScan">
        /// Flag of the batch mode.
        /// True : batch mode
        /// false: not batch mode.
        /// </param>
        /// <param name="bBatchScan">
        /// Flag of the scanning mode.
        /// True : batch mode
        /// false: not batch mode.
        /// </param>
        public ScanBrowseViewModel(bool bReleaseAfterScan, bool bBatchScan)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Disables the main window menu with all six flags false before anything else
                // runs.
                Utilities.Instance.SetMainWindowMenuStatus
                    (false, false, false, false, false, false);

                // Stores the batch-scan flag for the scan display. Unlike the one-flag
                // constructor, this one does not call Initial or GetDocumentInfo.
                doScanDisplayBatchScan = bBatchScan;

                // If release_after_scan flag in ini file is true, do batch after finishing scanning.
                if (GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan)
                {
                    // When the document type is set to release after scan, the batch is completed
                    // inside the constructor, before the caller receives the instance.
                    this.CompleteBatch();
                }
            }
            catch (Exception e)
            {
                // Failures here, including any from CompleteBatch, are logged but not shown to the
                // user, unlike in the one-flag constructor.
                LoggerPSC.Default.Error("Failed to ScanBrowseViewModel.ErrorCode:" + e.Message);

            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion
    }
}
