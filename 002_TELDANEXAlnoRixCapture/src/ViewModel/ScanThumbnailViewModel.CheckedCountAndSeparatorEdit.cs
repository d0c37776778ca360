using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Status message of the main window
        /// </summary>
        public string StrStatusMsg
        {
            get { return App.mainWin != null ? App.mainWin.StatusMessage.Text : string.Empty; }
            set
            {
                if (App.mainWin != null)
                {
                    App.mainWin.StatusMessage.Text = value;
                }
                LoggerPSC.Default.Info("Set StatusMsg:" + value);
            }
        }

        /// <summary>
        /// Counts the checked pages and sets the selection and every command state that depends
        /// on them.
        /// </summary>
        /// <param name="iCheckedFlag">1:pages were checked -1:pages were unchecked 2:recount after an edit</param>
        /// <param name="bCountAllItems">true:the selection is taken from all items false:lstCheckedItems holds the pages just checked</param>
        /// <param name="bGroupCheckedFlag">true:a separator header is selected</param>
        /// <param name="lstCheckedItems">the pages just checked, or null</param>
        public void CountCheckedDocuments(int iCheckedFlag, bool bCountAllItems, bool bGroupCheckedFlag, List<ScanThumbnailItemViewModel> lstCheckedItems)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (itemViewModel == null)
                {
                    SelectedPageCount = 0;
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                List<ScanThumbnailItemViewModel> lstChecked = itemViewModel.Where(vm => vm.isChecked == true).ToList();
                SelectedPageCount = lstChecked.Count;

                // The page just checked (or the first checked page) becomes the current page.
                ScanThumbnailItemViewModel focusItem = null;
                if (!bCountAllItems && lstCheckedItems != null && iCheckedFlag == 1)
                {
                    focusItem = lstCheckedItems.FirstOrDefault(vm => vm.isChecked == true);
                }
                if (focusItem == null)
                {
                    focusItem = lstChecked.FirstOrDefault();
                }
                if (focusItem != null)
                {
                    int iIndex = itemViewModel.IndexOf(focusItem);
                    GlobalVariablesModel.m_iCurrentIndex = iIndex;
                    GlobalVariablesModel.m_iCurrentIndexScanJob = focusItem.IndexItem;
                    if (lstChecked.Count == 1)
                    {
                        m_iSingleSelectedIndex = iIndex;
                        m_iSingleSelectedIndexInScanJob = focusItem.IndexItem;
                    }
                }

                if (!bGroupCheckedFlag)
                {
                    GroupCheckedIndex = -1;
                    SetStatusMessage(-1, itemViewModel.Count > 0 ? Const.STATUSMSGFLG.OTHERVIEW : Const.STATUSMSGFLG.EMPTYVIEW, string.Empty, 0);
                }

                bool bHasPage = itemViewModel.Count > 0;
                bool bChecked = lstChecked.Count > 0;

                // View buttons
                IsBrowseEnabled = true;
                IsFullPageViewEnabled = bHasPage;
                IsTwoPageViewEnabled = bHasPage && !WorkSpaceInstance.Instance.CheckIsIndexMode();
                IsFilterOffEnabled = true;
                IsPrintEnabled = bChecked;

                // Display sharp buttons
                SetDisplaySharpButtonColor();
                if (m_iMaxMultiStreamNum > 1)
                {
                    IsDisplaySharp1Enabled = GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1;
                    IsDisplaySharp2Enabled = GlobalVariablesModel.m_iCurrentMultiStreamNumber != 2;
                    IsDisplaySharp3Enabled = GlobalVariablesModel.m_iCurrentMultiStreamNumber != 3;
                }
                else
                {
                    IsDisplaySharp1Enabled = false;
                    IsDisplaySharp2Enabled = false;
                    IsDisplaySharp3Enabled = false;
                }

                ReleaseSettingsInfo releaseSettingsInfo = (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo);

                // Editing and scan commands are enabled only while variant 1 is shown. Other
                // variants are view-only.
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    // Cut is not allowed when it would take every displayed page.
                    IsCutEnabled = bChecked && lstChecked.Count < itemViewModel.Count;
                    IsPasteEnabled = GlobalVariablesModel.m_bCanPaste;

                    IsAddScanEnabled = true;
                    if (m_bASCReplaceEnabled)
                    {
                        ASCFiledModeVisibility = true;
                        ASCModeViewHeight = 170;
                        IsAfterScanCorrectionEnabled = bChecked;
                    }
                    else
                    {
                        ASCFiledModeVisibility = false;
                        ASCModeViewHeight = 136;
                    }
                    // Assisted add and replace are turned on only when assisted scan has not been
                    // checked. Otherwise they keep their earlier values.
                    if (!m_bHasCheckedAssistedScan)
                    {
                        IsAssistedAddScanEnabled = true;
                    }

                    // Replace needs checked pages that follow each other in the scan job.
                    bool bReplace = bChecked;
                    for (int i = 1; i < lstChecked.Count; i++)
                    {
                        if (lstChecked[i].IndexItem != lstChecked[i - 1].IndexItem + 1)
                        {
                            bReplace = false;
                            break;
                        }
                    }
                    IsReplaceScanEnabled = bReplace;
                    if (!m_bHasCheckedAssistedScan)
                    {
                        IsAssistedReplaceScanEnabled = bReplace;
                    }

                    IsRotate90Enabled = bChecked;
                    IsRotateNegative90Enabled = bChecked;
                    IsRotate180Enabled = bChecked;
                    IsDeleteEnabled = bChecked;
                    IsCopyEnabled = bChecked;
                    IsSplitDocEnabled = bChecked;
                    IsMergeDocEnabled = bGroupCheckedFlag && GroupCheckedIndex >= 0;
                    IsEditSeparatorEnabled = true;
                }
                else
                {
                    IsAddScanEnabled = false;
                    if (m_bASCReplaceEnabled)
                    {
                        ASCFiledModeVisibility = true;
                        ASCModeViewHeight = 170;
                        IsAfterScanCorrectionEnabled = false;
                    }
                    else
                    {
                        ASCFiledModeVisibility = false;
                        ASCModeViewHeight = 136;
                    }
                    IsAssistedAddScanEnabled = false;
                    IsReplaceScanEnabled = false;
                    IsAssistedReplaceScanEnabled = false;
                    IsRotate90Enabled = false;
                    IsRotateNegative90Enabled = false;
                    IsRotate180Enabled = false;
                    IsDeleteEnabled = false;
                    IsCutEnabled = false;
                    IsCopyEnabled = false;
                    IsPasteEnabled = false;
                    IsSplitDocEnabled = false;
                    IsMergeDocEnabled = false;
                    IsEditSeparatorEnabled = false;
                }
                OnPropertyChanged("IsMarkEnabled");
                OnPropertyChanged("IsUnmarkEnabled");

                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode);
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetModeImage = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, switchByCodeSheetMode);
                // Insert File requires that ASC replace is off, and either a single variant or a
                // mode other than switching by form and code sheet.
                IsInsertFileEnabled = (GlobalVariablesModel.m_iOldMaxMultiStreamCount == 1 ||
                    switchByCodeSheetModeImage != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE) &&
                    !m_bASCReplaceEnabled;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CountCheckedDocuments.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Blocks or unblocks the input of the main window.
        /// </summary>
        private void SetMainWindowEventBlock(bool bBlock)
        {
            if (App.mainWin != null && App.mainWin.VM != null)
            {
                App.mainWin.VM.EventBlockVisibility = bBlock;
            }
        }

        /// <summary>
        /// Opens the separator edit window in the given mode.
        /// </summary>
        public void ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE mode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                sepEditMode = mode;
                IsSeparatorWinVisible = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowEditSeparatorWindow.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Validates and applies the separator text for the current sepEditMode. Each failed check
        /// shows a message and returns early, leaving the window open.
        /// </summary>
        public void ConfirmEditSeparator()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (sepEditMode == Const.SEPARATOR_EDIT_MODE.INSERT_GROUP || sepEditMode == Const.SEPARATOR_EDIT_MODE.EDIT)
                {
                    if (editSepIndex < 1 || editSepIndex > ScanChannel.GetGroupCount())
                    {
                        return;
                    }
                }
                if (sepEditMode == Const.SEPARATOR_EDIT_MODE.INSERT_PAGE)
                {
                    if (editSepIndex < 0 || editSepIndex >= ScanChannel.GetPageCount())
                    {
                        return;
                    }
                }
                int strLen = Utilities.Instance.GetBytesLengthOfString(SeparatorContent);
                if (strLen > 128)
                {
                    Utilities.Instance.PSCMessageBox(Strings.MsgSeparatorStringLengthOutOfRange, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    return;
                }
                foreach (char invalidChar in Const.FILE_INVALID_CHARS)
                {
                    if (SeparatorContent.IndexOf(invalidChar) >= 0)
                    {
                        string message = string.Format(Strings.MsgNgCharacter, Strings.LabelInputSeparatorString);
                        Utilities.Instance.PSCMessageBox(message, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        return;
                    }
                }
                if (FileExist.IsUnicode(SeparatorContent))
                {
                    string msg = string.Format(Strings.MsgUnSupportChar, Strings.LabelInputSeparatorString);
                    Utilities.Instance.PSCMessageBox(msg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    return;
                }

                try
                {
                    SetButtonStatus(CommonFunc.PROCESS_TYPE.EDIT_SEPARATE);

                    // The selection and the scroll offset are restored once the view is rebuilt.
                    List<int> lstSelectedItem = GetSelectedItemList();
                    ScrollViewer sv = WorkSpaceInstance.Instance.GetScrollViewer(view.list) as ScrollViewer;
                    double verticalOffset = sv.VerticalOffset;

                    switch (sepEditMode)
                    {
                        case Const.SEPARATOR_EDIT_MODE.ADD:
                            ScanChannel.AddSeparator(SeparatorContent);
                            SetScanViewModel();
                            SetSelectedItem(lstSelectedItem);
                            sv.ScrollToVerticalOffset(verticalOffset);
                            break;
                        case Const.SEPARATOR_EDIT_MODE.EDIT:
                            ScanChannel.UpdateSeparatorString(editSepIndex - 1, SeparatorContent);
                            if (editingSepLineVM != null)
                            {
                                editingSepLineVM.getInformation(editingSepLineVM.iSepIndex);
                            }
                            else
                            {
                                SetScanViewModel();
                                SetSelectedItem(lstSelectedItem);
                                sv.ScrollToVerticalOffset(verticalOffset);
                            }
                            break;
                        case Const.SEPARATOR_EDIT_MODE.INSERT_GROUP:
                            ScanChannel.InsertSeparator(editSepIndex - 1, SeparatorContent,
                                DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP);
                            SetScanViewModel();
                            SetSelectedItem(lstSelectedItem);
                            sv.ScrollToVerticalOffset(verticalOffset);
                            break;
                        case Const.SEPARATOR_EDIT_MODE.INSERT_PAGE:
                            ScanChannel.InsertSeparator(editSepIndex, SeparatorContent,
                                DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE);
                            SetScanViewModel();
                            SetSelectedItem(lstSelectedItem);
                            if (lstSelectedItem.Count > 0)
                            {
                                view.list.ScrollIntoView(linedItemsSource[itemViewModel[lstSelectedItem[0]].LineIndex]);
                            }
                            break;
                    }
                }
                catch (FaultException<PSCProcException> fex)
                {
                    Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.EDIT_SEPARATE, false);
                    LoggerPSC.Default.Error(string.Format("Failed to ConfirmEditSeparator.ErrorCode:{0}", fex.Detail.ErrorCode));
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to ConfirmEditSeparator.ErrorCode:{0}", ex.Message));
                }
                finally
                {
                    editingSepLineVM = null;
                    SeparatorContent = string.Empty;
                    editSepIndex = -1;
                    IsSeparatorWinVisible = false;
                    ResetButtonStatus(false, true);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfirmEditSeparator.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Discards the pending separator edit.
        /// </summary>
        public void CancelEditSeparator()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                editSepIndex = -1;
                editingSepLineVM = null;
                IsSeparatorWinVisible = false;
                SeparatorContent = string.Empty;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CancelEditSeparator.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Get pageIndex of check items in listbox
        /// </summary>
        /// <param name="items">ScanThumbnailItemViewModel</param>
        /// <param name="pageIndexList">pageIndex of check items in listbox</param>
        private void GetSelectedItemPageIndexLst(List<ScanThumbnailItemViewModel> items, out List<int> pageIndexList)
        {
            pageIndexList = new List<int>();
            foreach (ScanThumbnailItemViewModel tempItem in items)
            {
                if (tempItem.isChecked == true)
                {
                    pageIndexList.Add(tempItem.IndexItem);
                }
            }
        }

        /// <summary>
        /// Reflects the filter mode on the tool bar.
        /// </summary>
        private void SetFilterVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                FilterOffVisibility = GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTEROFF;
                FilterMultifeedVisibility = GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERMULTIFEED;
                FilterAIQCVisibility = GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERAIQC;
                FilterBlankPageVisibility = GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERBLANCKPAGE;
                FilterMarkViewVisibility = GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERMARK;
                FilterUnindexedVisibility = GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTERUNINDEXED;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFilterVisibility.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reflects the display sharp mode on the tool bar.
        /// </summary>
        private void SetDisplaySharpVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                DisplaySharp1ModeVisibility = GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP1;
                DisplaySharp2ModeVisibility = GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP2;
                DisplaySharp3ModeVisibility = GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP3;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetDisplaySharpVisibility.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reflects the file mode on the tool bar.
        /// </summary>
        private void SetFileVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                InsertFileModeVisibility = GlobalVariablesModel.m_FileMode == Const.FILE_MODE.INSERTFILE;
                PrintModeVisibility = GlobalVariablesModel.m_FileMode == Const.FILE_MODE.PRINT;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFileVisibility.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reflects the display mode on the tool bar.
        /// </summary>
        private void SetDisplayModeVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                BrowseModeVisibility = GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.BROWSE;
                ThumbnailModeVisibility = GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.THUMBNAIL;
                FullPageModeVisibility = GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.FULLPAGE;
                TwoPageModeVisibility = GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.TWOPAGE;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetDisplayModeVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reflects the fit-to mode on the tool bar.
        /// </summary>
        private void SetFittoModeVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                FitToScaleModeVisibility = GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOSCALE;
                FitToWidthModeVisibility = GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWIDTH;
                FitToWholeModeVisibility = GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWHOLE;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFittoModeVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the icons of the display sharp buttons from the configured pixel types.
        /// </summary>
        private void SetDisplaySharpButtonColor()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (DisplaySharpColorList != null)
                {
                    DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                    if (DisplaySharpColorList.Count >= 1)
                    {
                        DisplaySharp1Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[0], switchByCodeSheetMode);
                    }
                    if (DisplaySharpColorList.Count >= 2)
                    {
                        DisplaySharp2Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[1], switchByCodeSheetMode);
                    }
                    if (DisplaySharpColorList.Count >= 3)
                    {
                        DisplaySharp3Color = Utilities.GetToolBarDisplaySharpIconPath(DisplaySharpColorList[2], switchByCodeSheetMode);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetDisplaySharpColor.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
