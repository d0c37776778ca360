/*
 * Holds the toolbar, menu and tooltip state of the full-page scan view as plain fields, and
 * exposes command properties that wrap view-model methods in new RelayCommand objects. The
 * constructor that takes a flag runs Initial first, for language-dependent text wrapping, and then
 * GetDocumentInfo. GetDocumentInfo picks the release settings and code-sheet mode from either the
 * suspended job or the document type, turns assisted scan off when those settings forbid it, loads
 * the display-sharp colours, and checks the multi-stream state. If that check fails, the user sees
 * an error and the job is restored. ShortcutKeyInitial is called separately and folds configured
 * hot keys into menu shortcut texts and tooltips.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;
using Utilities = TELDANEX.AlnoRix.Capture.Util.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    //add a class inherit from WorkspaceViewModel
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        #region"Variable"

        /// <summary>
        /// Starts true and is only cleared by GetDocumentInfo when the release settings do not
        /// allow assisted scan; nothing in this file sets it back to true.
        /// </summary>
        private System.Nullable<bool> assistedScanEnabled = true;
        /// <summary>
        /// Page size, resolution and bit depth are kept as text and start empty.
        /// </summary>
        private string strPageWidth = string.Empty;
        private string strPageHeight = string.Empty;
        private string strPageResolutionX = string.Empty;
        private string strPageResolutionY = string.Empty;
        private string strPageBitDepth = string.Empty;
        /// <summary>
        /// Indexes of images involved in a move; starts as an empty list rather than null, so
        /// callers can add to it without a null check.
        /// </summary>
        private List<int> moveImageIndexList = new List<int>();
        /// <summary>
        /// Zoom factor, where 1 is the starting scale; public, so other code can read and change it
        /// directly.
        /// </summary>
        public double zoomScale = 1;
        #endregion

        #region"Can_Execute flag"
        /// <summary>
        /// Checked state of each toolbar panel button; every flag in this region starts false, so
        /// no panel is shown as checked on a new instance.
        /// </summary>
        private System.Nullable<bool> _isScanPanelChecked = false;

        private System.Nullable<bool> _isAssistedAddScanPanelChecked = false;
        private System.Nullable<bool> _isReplaceScanPanelChecked = false;
        private System.Nullable<bool> _isAssistedReplaceScanPanelChecked = false;

        private System.Nullable<bool> _isAfterScanCorrectionPanelChecked = false;
        private System.Nullable<bool> _isRotatePanelChecked = false;
        private System.Nullable<bool> _isRotateNegative90PanelChecked = false;
        private System.Nullable<bool> _isRotate180PanelChecked = false;

        private System.Nullable<bool> _isEditPanelChecked = false;
        private System.Nullable<bool> _isCutPanelChecked = false;
        private System.Nullable<bool> _isCopyPanelChecked = false;
        private System.Nullable<bool> _isPastePanelChecked = false;
        private System.Nullable<bool> _isSplitDocPanelChecked = false;
        private System.Nullable<bool> _isMergeDocPanelChecked = false;
        private System.Nullable<bool> _isDrawZoneChecked = false;

        private System.Nullable<bool> _isMarkPanelChecked = false;
        private System.Nullable<bool> _isUnmarkPanelChecked = false;
        private System.Nullable<bool> _isUndoRedoPanelChecked = false;
        private System.Nullable<bool> _isRedoPanelChecked = false;

        private System.Nullable<bool> _isBrowsePanelChecked = false;
        private System.Nullable<bool> _isThumbnailPanelChecked = false;
        private System.Nullable<bool> _isFullPagePanelChecked = false;
        private System.Nullable<bool> _isTwoPagePanelChecked = false;
        private System.Nullable<bool> _isFitToScalePanelChecked = false;
        private System.Nullable<bool> _isFitToWidthPanelChecked = false;
        private System.Nullable<bool> _isFitToWholePanelChecked = false;
        private System.Nullable<bool> _isFilterOffPanelChecked = false;
        private System.Nullable<bool> _isMultifeedPanelChecked = false;
        private System.Nullable<bool> _isAIQCPanelChecked = false;
        private System.Nullable<bool> _isBlankPagePanelChecked = false;
        private System.Nullable<bool> _isMarkViewPanelChecked = false;
        private System.Nullable<bool> _isUnindexedPanelChecked = false;

        private System.Nullable<bool> _isDisplaySharp1PanelChecked = false;
        private System.Nullable<bool> _isDisplaySharp2PanelChecked = false;
        private System.Nullable<bool> _isDisplaySharp3PanelChecked = false;

        private System.Nullable<bool> _isFilePanelChecked = false;
        private System.Nullable<bool> _isPrintPanelChecked = false;
        #endregion

        #region"Can_Execute property"
        /// <summary>
        /// True lets toolbar text wrap; Initial sets it to false for the Russian language style and
        /// back to true otherwise.
        /// </summary>
        private bool txtWrappingWrapOverFlow = true;
        /// <summary>
        /// Count of units, starting at one.
        /// </summary>
        private int _unitCount = 1;
        /// <summary>
        /// Each of the three display-sharp buttons starts with the icon path for the BIN pixel type
        /// with code-sheet switching OFF, until SetDisplaySharpButtonColor runs from
        /// GetDocumentInfo.
        /// </summary>
        private string _displaySharp1Color = Utilities.GetToolBarDisplaySharpIconPath(DocumentTypeBean.PIXEL_TYPE_KIND.BIN, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);
        private string _displaySharp2Color = Utilities.GetToolBarDisplaySharpIconPath(DocumentTypeBean.PIXEL_TYPE_KIND.BIN, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);
        private string _displaySharp3Color = Utilities.GetToolBarDisplaySharpIconPath(DocumentTypeBean.PIXEL_TYPE_KIND.BIN, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);
        /// <summary>
        /// Panel margins all start at zero on every side.
        /// </summary>
        private Thickness _markPanelMargin = new Thickness(0, 0, 0, 0);
        private Thickness _undoRedoPanelMargin = new Thickness(0, 0, 0, 0);
        private Thickness _browsePanelMargin = new Thickness(0, 0, 0, 0);
        private Thickness _fitToViewPanelMargin = new Thickness(0, 0, 0, 0);
        private Thickness _filterOffPanelMargin = new Thickness(0, 0, 0, 0);
        private Thickness _dsharpPanelMargin = new Thickness(0, 0, 0, 0);
        private Thickness _filePanelMargin = new Thickness(0, 0, 0, 0);

        /// <summary>
        /// Scan actions start disabled. GetDocumentInfo only ever sets the two assisted ones to
        /// false again; it never enables them.
        /// </summary>
        private System.Nullable<bool> _isAddScanEnabled = false;
        private System.Nullable<bool> _isAssistedAddScanEnabled = false;
        private System.Nullable<bool> _isReplaceScanEnabled = false;
        private System.Nullable<bool> _isAssistedReplaceScanEnabled = false;

        /// <summary>
        /// Correction and rotation buttons start enabled.
        /// </summary>
        private System.Nullable<bool> _isAfterScanCorrectionEnabled = true;
        private System.Nullable<bool> _isRotate90Enabled = true;
        private System.Nullable<bool> _isRotateNegative90Enabled = true;
        private System.Nullable<bool> _isRotate180Enabled = true;


        /// <summary>
        /// Delete, cut and copy start enabled, while split, merge and zone drawing start disabled.
        /// </summary>
        private System.Nullable<bool> _isDeleteEnabled = true;
        private System.Nullable<bool> _isCutEnabled = true;
        private System.Nullable<bool> _isCopyEnabled = true;
        private System.Nullable<bool> _isSplitDocEnabled = false;
        private System.Nullable<bool> _isMergeDocEnabled = false;
        private System.Nullable<bool> _isDrawZoneEnabled = false;

        /// <summary>
        /// Mark starts enabled and unmark starts disabled; undo and redo start disabled because
        /// there is nothing to undo yet.
        /// </summary>
        private System.Nullable<bool> _isMarkEnabled = true;
        private System.Nullable<bool> _isUnmarkEnabled = false;
        private System.Nullable<bool> _isUndoEnabled = false;
        private System.Nullable<bool> _isRedoEnabled = false;

        /// <summary>
        /// Full-page view starts disabled while the other view modes start enabled, so the button
        /// for the mode already on screen cannot be pressed again.
        /// </summary>
        private System.Nullable<bool> _isBrowseEnabled = true;
        private System.Nullable<bool> _isThumbnailViewEnabled = true;
        private System.Nullable<bool> _isFullPageViewEnabled = false;
        private System.Nullable<bool> _isTwoPageViewEnabled = true;
        private System.Nullable<bool> _isFitToScaleEnabled = true;
        private System.Nullable<bool> _isFitToWidthEnabled = true;
        private System.Nullable<bool> _isFitToWholeEnabled = true;
        private System.Nullable<bool> _isMagnifierEnabled = true;
        private System.Nullable<bool> _isZoomOnRectangleEnabled = true;
        private System.Nullable<bool> _isFilterOffEnabled = true;
        private System.Nullable<bool> _isMultifeedViewEnabled = false;
        private System.Nullable<bool> _isAIQCViewEnabled = false;
        private System.Nullable<bool> _isBlankPageViewEnabled = false;
        private System.Nullable<bool> _isMarkViewEnabled = false;
        private System.Nullable<bool> _isUnIndexedViewEnabled = false;

        /// <summary>
        /// All three display-sharp buttons start enabled.
        /// </summary>
        private System.Nullable<bool> buttonEnabledSharp1 = true;
        private System.Nullable<bool> buttonEnabledSharp2 = true;
        private System.Nullable<bool> buttonEnabledSharp3 = true;

        private System.Nullable<bool> _isInsertFileEnabled = true;
        private System.Nullable<bool> _isprintEnabled = true;

        /// <summary>
        /// Complete, suspend and cancel batch start enabled.
        /// </summary>
        private System.Nullable<bool> _isCompleteBatchEnabled = true;
        private System.Nullable<bool> _isSuspendBatchOpenEnabled = true;
        private System.Nullable<bool> _isCancelBatchEnabled = true;

        #endregion

        #region"Send Command"

        #region"Can_execute on Mark panel buttons }"


        #region"PPeRT:DispSharp"

        /// <summary>
        /// Labels for the complete and cancel batch buttons start empty.
        /// </summary>
        private string _completeBatchName = string.Empty;
        private string _cancelBatchName = string.Empty;
        private System.Nullable<bool> _buttonEnabled = true;
        private System.Nullable<bool> _isMinusEnabled = true;
        private System.Nullable<bool> _isPlusEnabled = true;
        #endregion
        #endregion

        #region"Can_execute on Browse panel buttons"
        /// <summary>
        /// Border colours for marked images, written as "#RRGGBB" hex strings.
        /// </summary>
        private string borderColor1Aiqc = "#D9E021";
        private string borderColor1UserMark = "#F7931E";
        private string borderColor1Multifeed = "#c1272d";
        private string _borderColor1BlankPage = "#000000";
        #endregion

        #region"Can_execute on FieldView panel buttons"

        /// <summary>
        /// Starts true, so the field view is visible by default.
        /// </summary>
        private bool _fieldViewModeVisibility = true;

        /// <summary>
        /// Each context-menu label starts as its localized resource text, and each paired shortcut
        /// text starts empty. ShortcutKeyInitial fills in the shortcut only when a hot key is
        /// configured, so unconfigured items show no shortcut.
        /// </summary>
        private string _deletemenuItem = Properties.Strings.ButtonDelete;
        private string _deletemenuItemShortcut = string.Empty;
        private string _cutmenuItemShortcut = string.Empty;

        private string _cutmenuItem = Properties.Strings.ButtonLiteralCut;
        private string _copymenuItem = Properties.Strings.ButtonLiteralCopy;
        private string _copymenuItemShortcut = string.Empty;
        private string _pastemenuItem = Properties.Strings.ButtonLiteralPaste;
        private string _pastemenuItemShortcut = string.Empty;
        private string _literalSmallermenuItem = Properties.Strings.ButtonLiteralSmaller;
        private string _literalSmallermenuItemShortcut = string.Empty;
        private string _literalLargermenuItem = Properties.Strings.ButtonLiteralLarger;
        private string _literalLargermenuItemShortcut = string.Empty;

        private string _prevPagemenuItem = Properties.Strings.LabelPrevPage;
        private string _prevPagemenuItemShortcut = string.Empty;
        private string _nextPagemenuItem = Properties.Strings.LabelNextPage;
        private string _nextPagemenuItemShortcut = string.Empty;
        private string _prevDocPagemenuItem = Properties.Strings.LabelPrevDocPage;
        private string _prevDocPagemenuItemShortcut = string.Empty;
        private string _nextDocPagemenuItem = Properties.Strings.LabelNextDocPage;
        private string _nextDocPagemenuItemShortcut = string.Empty;

        /// <summary>
        /// Tooltips start as the plain localized text; ShortcutKeyInitial appends the configured
        /// shortcut to them.
        /// </summary>
        private string _toolTipDeleteShortcut = Properties.Strings.ToolTipDelete;
        private string _toolTipCutShortcut = Properties.Strings.ToolTipCut;
        private string _toolTipCopyShortcut = Properties.Strings.ToolTipCopy;
        private string _toolTipPasteShortcut = Properties.Strings.ToolTipPaste;
        private string _toolTipUndoShortcut = Properties.Strings.ToolTipUndo;
        private string _toolTipRedoShortcut = Properties.Strings.ToolTipRedo;
        #endregion

        #endregion

        #region"Command"

        /// <summary>
        /// ZoomOnRectangle Command
        /// </summary>
        /// <returns>Command</returns>
        public ICommand ZoomOnRectangleCommand
        {
            // Each read builds a new RelayCommand, passing null as the second argument, and stores
            // it in the shared _Command field before returning it. _Command therefore always holds
            // whichever of these commands was read most recently.
            get
            {
                _Command = new RelayCommand(param => this.ZoomOnRectangle(), null);
                return _Command;
            }
        }

        /// <summary>
        /// FilterOff Command
        /// </summary>
        /// <returns>FilterOff</returns>
        public ICommand FilterOffCommand
        {
            get
            {
                // Same pattern as the other commands: a fresh command is stored in _Command on
                // every read.
                _Command = new RelayCommand(param => this.FilterOff(), null);
                return _Command;
            }
        }

        /// <summary>
        /// MultifeedView Command
        /// </summary>
        /// <returns>MultifeedView</returns>
        public ICommand MultifeedViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.MultifeedView(), null);
                return _Command;
            }
        }

        /// <summary>
        /// AIQCView Command
        /// </summary>
        /// <returns>AIQCView</returns>
        public ICommand AIQCViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.AIQCView(), null);
                return _Command;
            }
        }

        /// <summary>
        /// BlankPageView Command
        /// </summary>
        /// <returns>BlankPageView</returns>
        public ICommand BlankPageViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.BlankPageView(), null);
                return _Command;
            }
        }

        /// <summary>
        /// MarkView Command
        /// </summary>
        /// <returns>MarkView</returns>
        public ICommand MarkViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.MarkView(), null);
                return _Command;
            }
        }

        /// <summary>
        /// UnIndexedView Command
        /// </summary>
        /// <returns>UnIndexedView</returns>
        public ICommand UnIndexedViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.UnIndexedView(), null);
                return _Command;
            }
        }

        /// <summary>
        /// DisplaySharp1 Command
        /// </summary>
        /// <returns>DisplaySharp1</returns>
        public ICommand DisplaySharp1Command
        {
            get
            {
                // The three display-sharp commands differ only in the number passed to
                // DisplaySharp: 1, 2 or 3.
                _Command = new RelayCommand(param => this.DisplaySharp(1), null);
                return _Command;
            }
        }

        /// <summary>
        /// DisplaySharp2 Command
        /// </summary>
        /// <returns>DisplaySharp2</returns>
        public ICommand DisplaySharp2Command
        {
            get
            {
                _Command = new RelayCommand(param => this.DisplaySharp(2), null);
                return _Command;
            }
        }

        /// <summary>
        /// DisplaySharp3 Command
        /// </summary>
        /// <returns>DisplaySharp3</returns>
        public ICommand DisplaySharp3Command
        {
            get
            {
                _Command = new RelayCommand(param => this.DisplaySharp(3), null);
                return _Command;
            }
        }

        /// <summary>
        /// InsertFile Command
        /// </summary>
        /// <returns>InsertFile</returns>
        public ICommand InsertFileCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.InsertFile(), null);
                return _Command;
            }
        }

        /// <summary>
        /// Print Command
        /// </summary>
        /// <returns>Print</returns>
        public ICommand PrintCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.Print(), null);
                return _Command;
            }
        }
        /// <summary>
        ///finish work command
        /// </summary>
        public ICommand CompleteBatchCommand
        {
            get
            {
                // Unlike the commands above, the batch commands return a new RelayCommand without
                // storing it in _Command.
                return new RelayCommand(param => this.CompleteBatch(), null);
            }
        }
        /// <summary>
        /// Pause work command
        /// </summary>
        public ICommand SuspendBatchCommand
        {
            get
            {
                return new RelayCommand(param => this.SuspendBatch(), null);
            }
        }

        /// <summary>
        ///Cancel work command
        /// </summary>
        public ICommand CancelBatchCommand
        {
            get
            {
                return new RelayCommand(param => this.CancelBatch(), null);
            }
        }
        #endregion
        #region"Functions"

        /// <summary>
        /// Runs none of the setup: Initial, GetDocumentInfo and their side effects on global state
        /// are skipped, so every field keeps its declared default.
        /// </summary>
        public ScanFullPageViewModel()
        { }

        /// <summary>
        /// Order matters here: Initial sets the text style first, and GetDocumentInfo then reads
        /// global job state. Any exception is logged and not rethrown, so the instance is still
        /// created, and the End log in finally is written on every path, including the early
        /// return.
        /// </summary>
        public ScanFullPageViewModel(bool bScanFullPageViewLoaded)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                Initial();

                // On failure the user gets an error message box with Yes/No buttons and the job is
                // restored with false. The constructor then returns without doing anything
                // further.
                if (!GetDocumentInfo())
                {
                    string strMsg = string.Format(Properties.Strings.MsgUnexpectedError, Properties.Strings.MsgFailedToEditJob);
                    Utilities.Instance.PSCMessageBox(strMsg, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    WorkSpaceInstance.Instance.RestoreJob(false);
                    return;
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanFullPageViewModel.{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Copies the global language-style settings into this view model. An exception is logged,
        /// and the End log below still runs because it sits outside the try.
        /// </summary>
        private void Initial()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                #region Language Style

                // Takes the style-change flag as it is at construction time; later changes to the
                // global value are not picked up here.
                this.IsStyleChange = GlobalVariablesModel.LANGUAGESTYLE.m_bStyleChange;

                // Russian style turns text wrapping off; every other style turns it on.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bRussianStyle)
                {
                    this.TxtWrappingWrapOverFlow = false;
                }
                else
                {
                    this.TxtWrappingWrapOverFlow = true;
                }

                #endregion
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Initial.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// Walks two configured shortcut lists and turns each stored hot key into display text with
        /// HotKeyToString. Entries are matched by their English function name, using a
        /// case-sensitive Equals. When the converted text equals the resource text for "nothing",
        /// the entry is skipped and the defaults stay. A null function name throws inside the loop;
        /// the catch logs it, and the remaining entries are not processed.
        /// </summary>
        public void ShortcutKeyInitial()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                string strShortcutKey;

                // A null or empty toolbar list skips this loop entirely.
                if (GlobalVariablesModel.settings.shortcutToolbarList != null && GlobalVariablesModel.settings.shortcutToolbarList.Count > 0)
                {
                    foreach (var shortcutInfo in GlobalVariablesModel.settings.shortcutToolbarList)
                    {
                        strShortcutKey = Utilities.Instance.HotKeyToString(shortcutInfo.strShortcutKey);
                        // Undo and Redo only change a tooltip; they have no menu shortcut field.
                        if (shortcutInfo.strEnglishFunctionItem.Equals("Undo"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                // The tooltip and the common shortcut text are joined with a
                                // space, and the result is used as the format string with the key
                                // as argument 0. For example, if the tooltip is "Undo", the common
                                // text is "({0})" and the key is "Ctrl+Z", the result is "Undo
                                // (Ctrl+Z)". Because each call builds on the tooltip's current
                                // value, running this method twice, or matching two Undo entries,
                                // appends the shortcut twice.
                                ToolTipUndoShortcut = string.Format(ToolTipUndoShortcut + " " + Properties.Strings.TooltipShortcutCommon, strShortcutKey);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Redo"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                ToolTipRedoShortcut = string.Format(ToolTipRedoShortcut + " " + Properties.Strings.TooltipShortcutCommon, strShortcutKey);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Copy"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                // Copy, Paste, Cut and Delete set both the menu shortcut and the
                                // tooltip. A later duplicate entry overwrites the menu text, but
                                // it appends to the tooltip again.
                                CopymenuItemShortcut = strShortcutKey;
                                ToolTipCopyShortcut = string.Format(ToolTipCopyShortcut + " " + Properties.Strings.TooltipShortcutCommon, strShortcutKey);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Paste"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                PastemenuItemShortcut = strShortcutKey;
                                ToolTipPasteShortcut = string.Format(ToolTipPasteShortcut + " " + Properties.Strings.TooltipShortcutCommon, strShortcutKey);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Cut"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                CutmenuItemShortcut = strShortcutKey;
                                ToolTipCutShortcut = string.Format(ToolTipCutShortcut + " " + Properties.Strings.TooltipShortcutCommon, strShortcutKey);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Delete"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                DeletemenuItemShortcut = strShortcutKey;
                                ToolTipDeleteShortcut = string.Format(ToolTipDeleteShortcut + " " + Properties.Strings.TooltipShortcutCommon, strShortcutKey);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Zoom In"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                // Zoom and page entries set only the menu shortcut text; there is
                                // no tooltip for them.
                                LiteralLargermenuItemShortcut = strShortcutKey;
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Zoom Out"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                LiteralSmallermenuItemShortcut = strShortcutKey;
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Previous Page"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                PrevPagemenuItemShortcut = strShortcutKey;
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Next Page"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                NextPagemenuItemShortcut = strShortcutKey;
                            }
                        }
                    }
                }
                // Document-level navigation shortcuts are applied only when the field panel list
                // has entries and the workspace reports that a field exists. Otherwise those
                // shortcut texts stay empty.
                if (GlobalVariablesModel.settings.shortcutFieldPanelList != null && GlobalVariablesModel.settings.shortcutFieldPanelList.Count > 0
                    && WorkSpaceInstance.Instance.CheckIsExistField())
                {
                    foreach (var shortcutInfo in GlobalVariablesModel.settings.shortcutFieldPanelList)
                    {
                        strShortcutKey = Utilities.Instance.HotKeyToString(shortcutInfo.strShortcutKey);
                        // Only Previous Doc and Next Doc are recognised in this list; any other
                        // entry is ignored.
                        if (shortcutInfo.strEnglishFunctionItem.Equals("Previous Doc"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                PrevDocPagemenuItemShortcut = strShortcutKey;
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Next Doc"))
                        {
                            if (!strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                            {
                                NextDocPagemenuItemShortcut = strShortcutKey;
                            }
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShortcutKeyInitial.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        ///get the information of document
        /// </summary>
        private Boolean GetDocumentInfo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            Boolean bRet = true;

            try
            {
                // When scanning started from the batch manager, the suspended job's release
                // settings are used; otherwise the current document type's settings are used. The
                // same choice is made again below for the code-sheet mode, so both values come
                // from the same source.
                ReleaseSettingsInfo releaseSettingsInfo = GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ?
                                                                                    GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo :
                                                                                            GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;

                // When assisted scan is not allowed, m_bHasCheckedAssistedScan is set to true and
                // both assisted scan buttons are disabled. When it is allowed, nothing changes
                // here, and the buttons keep their earlier state, which is disabled by default.
                if (!CommonFunc.IsAssistedScanEnableFromReleaseSettings(releaseSettingsInfo))
                {
                    m_bHasCheckedAssistedScan = true;
                    assistedScanEnabled = false;//no right to use assisted scan view. The views cannot be changed by users
                    this.IsAssistedAddScanEnabled = false;
                    this.IsAssistedReplaceScanEnabled = false;
                }

                // The colour list must be in place before SetDisplaySharpButtonColor runs, since
                // that call sets the button colours that replace the BIN/OFF defaults.
                this.DisplaySharpColorList = WorkSpaceInstance.Instance.GetDisPlaySharp1Color();
                SetDisplaySharpButtonColor();

                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ?
                    GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;

                // A false result here stops the method before m_bIsJobEditting is set. The
                // constructor then shows its error and restores the job.
                if (!WorkSpaceInstance.Instance.GetOldMaxMultiStream(releaseSettingsInfo,switchByCodeSheetMode))
                {
                    return false;
                }

                GlobalVariablesModel.m_bIsJobEditting = true;
            }
            catch (Exception ex)
            {
                // Any exception counts as failure, so the constructor takes the same
                // error-and-restore path as a failed multi-stream check.
                LoggerPSC.Default.Error("Failed to LoadXmlDocument.", ex);
                bRet = false;

            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }

            return bRet;
        }

        #endregion"Functions"

    }
}
