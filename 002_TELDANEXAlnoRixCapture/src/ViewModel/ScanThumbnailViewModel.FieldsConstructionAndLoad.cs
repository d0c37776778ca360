/*
 * Sets up the thumbnail scan screen's view model and loads the job into it, holding the toolbar,
 * menu and slider state that the screen binds to. The constructor that takes a flag runs Initial
 * and then GetDocumentInfo; if either fails, it shows an error, frees memory and restores the job
 * back to the top view. The owner then calls LoadAndSetView, which resets the shared edit and
 * display modes in GlobalVariablesModel, builds the item list and, for a job reopened from the
 * batch manager, re-checks the pages saved in the suspended job. ShortcutKeyInitial separately
 * adds the configured hotkeys to the menu shortcut texts and tooltips. Most inputs and outputs go
 * through the static GlobalVariablesModel and WorkSpaceInstance, so the order of these calls
 * matters.
 */
using log4net;
using Microsoft.Win32;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCSettings;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.View;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ServiceModel;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// 説　明    ：ScanThumbnailView画面の背景の処理クラス
    /// </summary>
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        #region Variable

        private int m_iFront = 1;

        private int m_iBack = 1;

        /// <summary>
        /// Starts true; GetDocumentInfo sets it to false when the release settings do not allow
        /// assisted scan.
        /// </summary>
        private bool? assistedScanEnabled = true;

        private List<int> afterScanCorrectionSelectedItem = new List<int>();

        private int pasteIndex = -1;

        /// <summary>
        /// -1 means no scan item has focus; Initial resets it to this value.
        /// </summary>
        public int m_iScanItemFocusedIndex = -1;

        private int m_iDocAddFileIndex = -1;

        private List<int> moveImageIndexList = new List<int>();

        public int editSepIndex = -1;

        private int deleteSepIndex = -1;

        public int GroupCheckedIndex = -1;

        public int m_iMaxMultiStreamNum = 1;

        private int iLineIndex = -1;

        #endregion

        #region Border1Panel Controls
        /// <summary>
        /// Checked state of each toolbar panel. Every panel starts unchecked (false).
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
        #endregion

        #region Global Variable
         
        private bool txtWrappingWrapOverFlow = true;

        private int _unitCount = 7;

        #endregion
        #region Variables for toolbar
        
        /// <summary>
        /// All three display-sharp icons start with the same path, built for the BIN pixel type
        /// with code-sheet switching OFF, until the document's own settings are applied.
        /// </summary>
        private string _displaySharp1Color = Utilities.GetToolBarDisplaySharpIconPath(DocumentTypeBean.PIXEL_TYPE_KIND.BIN, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);
        private string _displaySharp2Color = Utilities.GetToolBarDisplaySharpIconPath(DocumentTypeBean.PIXEL_TYPE_KIND.BIN, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);
        private string _displaySharp3Color = Utilities.GetToolBarDisplaySharpIconPath(DocumentTypeBean.PIXEL_TYPE_KIND.BIN, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);

        /// <summary>
        /// Add and replace scan, including the assisted variants, start disabled; GetDocumentInfo
        /// may also force the assisted ones off from the release settings.
        /// </summary>
        private bool? _isAddScanEnabled = false;

        private bool? _isAssistedAddScanEnabled = false;

        private bool? _isReplaceScanEnabled = false;

        private bool? _isAssistedReplaceScanEnabled = false;
        
        /// <summary>
        /// Enabled states for the edit and view toolbar buttons. Split, merge, undo, redo,
        /// thumbnail view and the fit-to modes start disabled; the rest start enabled.
        /// </summary>
        private bool? _isAfterScanCorrectionEnabled = true;


        private bool? _isRotate90Enabled = true;

        private bool? _isRotateNegative90Enabled = true;

        private bool? _isRotate180Enabled = true;

        private bool? _isDeleteEnabled = true;

        private bool? _isCutEnabled = true;

        private bool? _isCopyEnabled = true;

        private bool? _isSplitDocEnabled = false;

        private bool? _isMergeDocEnabled = false;

        private bool? _isUndoEnabled = false;

        private bool? _isRedoEnabled = false;


        private bool? _isBrowseEnabled = true;

        private bool? _isThumbnailViewEnabled = false;

        private bool? _isFullPageViewEnabled = true;

        private bool? _isTwoPageViewEnabled = true;

        private bool? _isFitToScaleEnabled = false;

        private bool? _isFitToWidthEnabled = false;

        private bool? _isFitToWholeEnabled = false;

        /// <summary>
        /// FitToScale can be used like Magnifying Feture
        /// </summary>
        private bool? _isMagnifierEnabled = false;

        /// <summary>
        /// Can be trimed an image when ZoomOn
        /// </summary>
        private bool? _isZoomOnRectangleEnabled = false;

        private bool? _isFilterOffEnabled = true;

        private bool? _isMultifeedViewEnabled = true;

        private bool? _isAIQCViewEnabled = true;

        private bool? _isBlankPageViewEnabled = true;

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
         
        #endregion

        #region Other Variables
        private string strSeparatorContent = string.Empty;

        private string _completeBatchName = string.Empty;

        private string _cancelBatchName = string.Empty;

        #endregion
        #region The values and Which of slider can display

        /// <summary>
        /// The default of 150 equals the lower bound that InitSliderMaxMinValue always sets, so the
        /// slider starts at its minimum.
        /// </summary>
        private double _sliderValue = 150d;

        #endregion

        #region In Multifeed View , Must Hide Some Buttons
        private bool? _buttonEnabled = true;
        #endregion

        #region Display the plus and minus number
        private bool? _isMinusEnabled = true;
        private bool? _isPlusEnabled = true;
        #endregion

        #region Edit Menu item available content
        /// <summary>
        /// The Undo MenuItem available content
        /// </summary>
        private string _undoMenuItem = Strings.ButtonLiteralUndo;

        /// <summary>
        /// The Undo MenuItem Shortcut key 
        /// </summary>
        private string _undoMenuItemShortcut = string.Empty;

        /// <summary>
        /// The Redo MenuItem available content
        /// </summary>
        private string _redoMenuItem = Strings.ButtonLiteralRedo;

        /// <summary>
        /// The Redo MenuItem Shortcut key 
        /// </summary>
        private string _redoMenuItemShortcut = string.Empty;

        /// <summary>
        /// The Below MenuItem available content
        /// </summary>
        private string _literalSmallermenuItem = Strings.ButtonLiteralSmaller;

        /// <summary>
        /// The Below MenuItem Shortcut key
        /// </summary>
        private string _literalSmallermenuItemShortcut = string.Empty;

        /// <summary>
        /// The Above MenuItem available content
        /// </summary>
        private string _literalLargermenuItem = Strings.ButtonLiteralLarger;

        /// <summary>
        /// The Below MenuItem Shortcut key
        /// </summary>
        private string _literalLargermenuItemShortcut = string.Empty;

        /// <summary>
        /// Summary:ToolTipDeleteShortcut
        /// </summary>
        private string _toolTipDeleteShortcut = Strings.ToolTipDelete;

        /// <summary>
        /// Summary:ToolTipCutShortcut
        /// </summary>
        private string _toolTipCutShortcut = Strings.ToolTipCut;

        /// <summary>
        /// Summary:ToolTipCopyShortcut
        /// </summary>
        private string _toolTipCopyShortcut = Strings.ToolTipCopy;

        /// <summary>
        /// Summary:ToolTipPasteShortcut
        /// </summary>
        private string _toolTipPasteShortcut = Strings.ToolTipPaste;

        /// <summary>
        /// Summary:ToolTipUndoShortcut
        /// </summary>
        private string _toolTipUndoShortcut = Strings.ToolTipUndo;

        /// <summary>
        /// Summary:ToolTipRedoShortcut
        /// </summary>
        private string _toolTipRedoShortcut = Strings.ToolTipRedo;
        #endregion

        #region Construct

        /// <summary>
        /// No setup is done here, so every field keeps its declared default and no document info is
        /// loaded.
        /// </summary>
        public ScanThumbnailViewModel()
        {

        }

        /// <summary>
        /// Runs Initial and then GetDocumentInfo. Any failure ends in the same steps: an error
        /// message, ReleaseMemory, and then a job restore back to the top view.
        /// </summary>
        public ScanThumbnailViewModel(bool bScanThumbnailViewLoaded)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // Initial must run first so that the style and wrapping flags are set before the
                // document info drives the rest of the state.
                Initial();
                // A false result means the release settings or multi-stream info could not be
                // read, so the screen cannot continue editing this job.
                if (!GetDocumentInfo())
                {
                    string messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                    Utilities.Instance.PSCMessageBox(messageContent, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    // Memory is released before the job is restored, so the restore does not run
                    // while this view model still holds its data.
                    ReleaseMemory();
                    //Return To TopView and Restore Job
                    WorkSpaceInstance.Instance.RestoreJob(false);
                    // A constructor cannot report failure, so the instance is still created; the
                    // job restore is what leaves this screen.
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by Initial or GetDocumentInfo take the same recovery path as a
                // false result, but the message is also logged.
                string messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(messageContent, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanThumbnailViewModel.{0}", ex.Message));
                ReleaseMemory();
                //Return To TopView and Restore Job
                WorkSpaceInstance.Instance.RestoreJob(false);
                return;
            }
            finally
            {
                // Runs on success, on early return and after a caught exception alike, so every
                // Start log entry gets its End entry.
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Applies the language style flags to the view and clears the focused item. Errors are
        /// logged only, so construction goes on even if this step fails.
        /// </summary>
        private void Initial()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                IsStyleChange = GlobalVariablesModel.LANGUAGESTYLE.m_bStyleChange;
                //If is Russian Style, unregister the TxtWrapping WrapOverFlow Engine for show the label with WrapWithOverFlow.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bRussianStyle)
                {
                    TxtWrappingWrapOverFlow = false;
                }
                else
                {
                    TxtWrappingWrapOverFlow = true;
                }
                // Resets the focus to "none" (-1) so that no item appears focused when the view
                // opens.
                m_iScanItemFocusedIndex = -1;
            }
            catch (Exception ex)
            {
                // The exception is swallowed here, so GetDocumentInfo still runs after a failure
                // in this step.
                LoggerPSC.Default.Error(string.Format("Failed to Initial.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }
        #endregion

        #region Modify Shortcut Key

        /// <summary>
        /// ShortcutKeyInitial
        /// </summary>
        public void ShortcutKeyInitial()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // A null or empty shortcut list leaves every shortcut text empty and every tooltip
                // plain.
                if (GlobalVariablesModel.settings.shortcutToolbarList != null && GlobalVariablesModel.settings.shortcutToolbarList.Count > 0)
                {
                    foreach (ShortcutInfo shortcutInfo in GlobalVariablesModel.settings.shortcutToolbarList)
                    {
                        // Converts the stored key into its display text, which is then compared
                        // with the "nothing" literal to tell whether a hotkey is set.
                        string hotKeyText = Utilities.Instance.HotKeyToString(shortcutInfo.strShortcutKey);
                        // Entries are matched on their English function name, so matching does not
                        // depend on the UI language. Names that match no branch are ignored.
                        if (shortcutInfo.strEnglishFunctionItem.Equals("Undo"))
                        {
                            // A function whose key shows as the "no hotkey" text keeps its empty
                            // shortcut and its plain tooltip.
                            if (!hotKeyText.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                UndoMenuItemShortcut = hotKeyText;
                                // The whole concatenation is the format string, so the hotkey
                                // fills the placeholder in TooltipShortcutCommon. For example, if
                                // the tooltip were "Undo", the common text "({0})" and the key
                                // "Ctrl+Z", the result would be "Undo (Ctrl+Z)". Any braces in the
                                // tooltip text would also be read as placeholders.
                                ToolTipUndoShortcut = string.Format(ToolTipUndoShortcut + " " + Strings.TooltipShortcutCommon, hotKeyText);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Redo"))
                        {
                            if (!hotKeyText.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                RedoMenuItemShortcut = hotKeyText;
                                ToolTipRedoShortcut = string.Format(ToolTipRedoShortcut + " " + Strings.TooltipShortcutCommon, hotKeyText);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Copy"))
                        {
                            if (!hotKeyText.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                // Copy, Paste, Cut and Delete change only their tooltips; no menu
                                // shortcut text is set for them.
                                ToolTipCopyShortcut = string.Format(ToolTipCopyShortcut + " " + Strings.TooltipShortcutCommon, hotKeyText);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Paste"))
                        {
                            if (!hotKeyText.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                ToolTipPasteShortcut = string.Format(ToolTipPasteShortcut + " " + Strings.TooltipShortcutCommon, hotKeyText);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Cut"))
                        {
                            if (!hotKeyText.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                ToolTipCutShortcut = string.Format(ToolTipCutShortcut + " " + Strings.TooltipShortcutCommon, hotKeyText);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Delete"))
                        {
                            if (!hotKeyText.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                ToolTipDeleteShortcut = string.Format(ToolTipDeleteShortcut + " " + Strings.TooltipShortcutCommon, hotKeyText);
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Zoom In"))
                        {
                            if (!hotKeyText.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                // Zoom In maps to the Larger menu item and Zoom Out to the Smaller
                                // one; only the menu shortcut is set, and no tooltip changes.
                                LiteralLargermenuItemShortcut = hotKeyText;
                            }
                        }
                        else if (shortcutInfo.strEnglishFunctionItem.Equals("Zoom Out"))
                        {
                            if (!hotKeyText.Equals(Strings.SettingDialogHotKeyNothing))
                            {
                                LiteralSmallermenuItemShortcut = hotKeyText;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShortcutKeyInitial.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }
        #endregion

        #region *** Public Method ***

        /// <summary>
        /// Get Document Information
        /// </summary>
        private bool GetDocumentInfo()
        {
            // Reads the release settings, display-sharp colors, slider range and multi-stream
            // info, and marks the job as being edited. It returns false when the multi-stream
            // lookup fails or any exception occurs.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // A job reopened from the batch manager takes its settings from the suspended job
                // bean; every other source uses the current document type bean.
                ReleaseSettingsInfo releaseSettingsInfo = GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                if (!CommonFunc.IsAssistedScanEnableFromReleaseSettings(releaseSettingsInfo))
                {
                    // Records that assisted scan has been checked and turns off both assisted scan
                    // buttons. When assisted scan is allowed, these fields keep their defaults.
                    m_bHasCheckedAssistedScan = true;
                    assistedScanEnabled = false;
                    IsAssistedAddScanEnabled = false;
                    IsAssistedReplaceScanEnabled = false;
                }

                // The colors must be loaded before SetDisplaySharpButtonColor runs, since that
                // method applies them to the buttons.
                DisplaySharpColorList = WorkSpaceInstance.Instance.GetDisPlaySharp1Color();

                SetDisplaySharpButtonColor();
                // Thumbnail quality comes from the global settings for a new scan or a config
                // test; any other mode, including the batch manager, reads it from the suspended
                // job.
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST || GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
                {
                    InitSliderMaxMinValue(GlobalVariablesModel.settings.m_ThumbnailQuality);
                }
                else
                {
                    InitSliderMaxMinValue(GlobalVariablesModel.suspendJobBean.m_ThumbnailQuality);
                }
                // SetSliderValue runs after the bounds are set, so the value it sets is meant to
                // fall within the new range.
                SetSliderValue();
                SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                // On failure the method returns before setting the editing flag, so
                // m_bIsJobEditting and m_bShowedScanView are left unchanged.
                if (!WorkSpaceInstance.Instance.GetOldMaxMultiStream(releaseSettingsInfo, switchByCodeSheetMode))
                {
                    return false;
                }
                // These flags are set only when every earlier step has succeeded.
                GlobalVariablesModel.m_bIsJobEditting = true;
                this.m_bShowedScanView = true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing bean in GlobalVariablesModel, becomes a false
                // result, and the constructor then takes its failure path.
                LoggerPSC.Default.Error(string.Format("Failed to LoadXmlDocument."), ex);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
            }
            return true;
        }

        /// <summary>
        /// Init the Slider value
        /// </summary>
        private void InitSliderMaxMinValue(AlnoRix.Capture.Proc.Interface.Bean.PSCSettings.IMAGE_QUALITY imageQuality)
        {
            // The upper bound depends on the quality setting: MEDIUM gives 300, HIGH gives 250,
            // and any other value gives 200. The lower bound is always 150. For example, HIGH
            // gives a range of 150 to 250.
            if (imageQuality == AlnoRix.Capture.Proc.Interface.Bean.PSCSettings.IMAGE_QUALITY.MEDIUM)
            {
                sliderMaxValue = 300d;
            }
            else if (imageQuality == AlnoRix.Capture.Proc.Interface.Bean.PSCSettings.IMAGE_QUALITY.HIGH)
            {
                sliderMaxValue = 250d;
            }
            else
            {
                sliderMaxValue = 200d;
            }
            sliderMinValue = 150d;
        }

        /// <summary>
        /// Load And Set the scan view
        /// </summary>
        public bool LoadAndSetView()
        {
            // Sets the shared modes to their start values, builds the item view models, restores
            // the saved page selection and updates the toolbar and menus. It returns false on
            // failure; exceptions also restore the job, but a false result from SetScanViewModel
            // does not.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    // The batch folder notice is posted at Input priority, so it is shown after
                    // the current loading work instead of blocking it.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(delegate
                    {
                        // The notice is shown only when the release destination supports a batch
                        // folder and the suspended job has a manual batch folder set.
                        if (CommonFunc.IsSupportBatchFolder(GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo, !string.IsNullOrEmpty(GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder)))
                        {
                            string messageContent = string.Format (Strings.MsgUseBatchFolderInfo, GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder);
                            Utilities.Instance.PSCMessageBox(messageContent, Const.MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                        }
                    }));
                    // Filter mode and display-sharp mode are restored from the suspended job only
                    // when it was reopened from the batch manager.
                    GlobalVariablesModel.m_FilterMode = GlobalVariablesModel.suspendJobBean.m_FilterMode;
                    GlobalVariablesModel.SetCurrentMultiStreamAndDisplaySharpMode(GlobalVariablesModel.suspendJobBean.m_DisplaySharp);
                }
                // QC and index jobs start in replace-scan mode and all other jobs in add-scan
                // mode. This checks the suspended job bean in every view mode.
                if (GlobalVariablesModel.suspendJobBean.IsQCJobBean() || GlobalVariablesModel.suspendJobBean.IsIndexJobBean())
                {
                    GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.REPLACESCAN;
                }
                else
                {
                    GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.ADDSCAN;
                }
                // Every edit and display mode goes back to its default, with thumbnail display and
                // fit-to-whole. The edited flag and the paste flag are cleared, so a reopened job
                // starts unedited with nothing to paste.
                GlobalVariablesModel.m_RotateMode = EDITROTATE_MODE.ROTATE90;
                GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.DELETE;
                GlobalVariablesModel.m_MarkMode = MARK_MODE.MARK;
                GlobalVariablesModel.m_UndoRedoMode = UNDOREDO_MODE.UNDO;
                GlobalVariablesModel.m_DisplayMode = AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean.DISPLAY_MODE.THUMBNAIL;
                GlobalVariablesModel.m_FitToMode = FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_TempFitToMode = FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_FileMode = FILE_MODE.INSERTFILE;
                GlobalVariablesModel.m_bEditedBatchJob = false;
                GlobalVariablesModel.m_bCanPaste = false;

                // The config test view is set up before the items are built by SetScanViewModel.
                SetConfigTestModeView();

                // A false result returns without a message or a job restore here.
                if (!SetScanViewModel())
                {
                    return false;
                }

                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    // Image-from-file is taken from the suspended job only for a non-Pro version;
                    // in the Pro version it is always false.
                    bImageFromFile = !GlobalVariablesModel.IsPSCProVersion() && GlobalVariablesModel.suspendJobBean.m_ImageFromFile;
                    List<ScanThumbnailItemViewModel> checkedItemsList = new List<ScanThumbnailItemViewModel>();
                    List<int> selectedPagesIndexList = new List<int>();
                    // The list created just above is replaced by the suspended job's saved
                    // selection, which may be null.
                    selectedPagesIndexList = GlobalVariablesModel.suspendJobBean.m_ListSelectedPagesIndex;
                    if (selectedPagesIndexList != null && selectedPagesIndexList.Count > 0)
                    {
                        for (int i = 0; i < selectedPagesIndexList.Count; i++)
                        {
                            // Saved indexes at or beyond the item count are skipped. For example,
                            // with 5 items and a saved list [1, 7], only item 1 is checked.
                            if (selectedPagesIndexList[i] < itemViewModel.Count)
                            {
                                itemViewModel[selectedPagesIndexList[i]].isChecked = true;
                                checkedItemsList.Add(itemViewModel[selectedPagesIndexList[i]]);
                                // With exactly one saved index, both its position in the list and
                                // the item's IndexItem are kept as the single selection. For
                                // example, a saved list [3] gives m_iSingleSelectedIndex = 3.
                                if (selectedPagesIndexList.Count == 1)
                                {
                                    m_iSingleSelectedIndex = selectedPagesIndexList[i];
                                    m_iSingleSelectedIndexInScanJob = itemViewModel[selectedPagesIndexList[i]].IndexItem;
                                }
                            }
                        }
                        // Called with the checked list even if every saved index was skipped, in
                        // which case the list is empty.
                        CountCheckedDocuments(1, false, false, checkedItemsList);
                    }
                    else
                    {
                        // With no saved selection, the count is run in mode 2 without a list.
                        CountCheckedDocuments(2, false);
                    }
                }
                //Set The Toolbar Buttons to Visible or Collapsed

                SetToolBarButtonVisibility();
                // The menu status is posted to the dispatcher, so it is applied after the current
                // work on the UI thread.
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(delegate
                {
                    //Set The MenuItem 
                    Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                }));
                if (App.mainWin != null)
                { //Change Main window focus after complete scan loading!
                    // Activate returns false when the window could not be brought to the
                    // foreground, so it is tried once more.
                    if (!App.mainWin.Activate()) App.mainWin.Activate();
                }
                return true;
            }
            catch (FaultException<PSCProcException> faultException)
            {
                string messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(messageContent, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanThumbnailViewModel.{0}", faultException.Message));
                ReleaseMemory();
                //Return To TopView and Restore Job
                WorkSpaceInstance.Instance.RestoreJob(false);
                LoggerPSC.Default.Error(string.Format("Failed to LoadAndSetView.ErrorCode:{0}", faultException.Detail.ErrorCode));
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception takes the same recovery path: a message, ReleaseMemory, and
                // then the job restore.
                string messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(messageContent, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanThumbnailViewModel.{0}", ex.Message));
                ReleaseMemory();
                //Return To TopView and Restore Job
                WorkSpaceInstance.Instance.RestoreJob(false);
                return false;
            }
            finally
            {
                // Logs the end on every path, including the early false returns.
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
            }
        }
        #endregion
    }
}
