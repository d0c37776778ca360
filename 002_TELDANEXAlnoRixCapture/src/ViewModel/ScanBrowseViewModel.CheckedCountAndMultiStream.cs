using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Counts the checked pages and sets the selection, the viewer and every command state
        /// that depends on them.
        /// </summary>
        /// <param name="iCheckedFlag">1:pages were checked -1:pages were unchecked 2:recount after an edit</param>
        /// <param name="bCountAllItems">true:the selection is taken from all items false:lstCheckedItems holds the pages just checked</param>
        /// <param name="bGroupCheckedFlag">true:a separator header is selected</param>
        /// <param name="lstCheckedItems">the pages just checked, or null</param>
        public void CountCheckedDocuments(int iCheckedFlag, bool bCountAllItems, bool bGroupCheckedFlag, List<ScanBrowseItemViewModel> lstCheckedItems)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (itemViewModel == null)
                {
                    SelectedPageCount = 0;
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                List<ScanBrowseItemViewModel> lstChecked = itemViewModel.Where(vm => vm.isChecked == true).ToList();
                SelectedPageCount = lstChecked.Count;

                // The page just checked (or the first checked page) becomes the single selection.
                ScanBrowseItemViewModel focusItem = null;
                if (!bCountAllItems && lstCheckedItems != null && iCheckedFlag == 1)
                {
                    focusItem = lstCheckedItems.FirstOrDefault(vm => vm.isChecked == true);
                }
                if (focusItem == null)
                {
                    focusItem = lstChecked.FirstOrDefault();
                }

                if (!bGroupCheckedFlag)
                {
                    GroupCheckedIndex = -1;
                }

                if (lstChecked.Count == 1 && focusItem != null)
                {
                    m_iSingleSelectedIndex = itemViewModel.IndexOf(focusItem);
                    m_iSingleSelectedIndexInScanJob = focusItem.IndexItem;
                    GlobalVariablesModel.m_iCurrentIndex = m_iSingleSelectedIndex;
                    GlobalVariablesModel.m_iCurrentIndexScanJob = m_iSingleSelectedIndexInScanJob;

                    MainTextVisibility = false;
                    MainImageVisibility = true;
                    SetMultiImageSource(m_iSingleSelectedIndexInScanJob, m_iSingleSelectedIndex);
                    SetStatusMessage(m_iSingleSelectedIndex, Const.STATUSMSGFLG.ITEMVIEW, string.Empty, 0);
                }
                else
                {
                    // With no page or several pages checked the viewer shows no image.
                    MainTextVisibility = true;
                    MainImageVisibility = false;
                    MImageVisibility = false;
                    if (focusItem != null)
                    {
                        GlobalVariablesModel.m_iCurrentIndex = itemViewModel.IndexOf(focusItem);
                        GlobalVariablesModel.m_iCurrentIndexScanJob = focusItem.IndexItem;
                    }
                    if (!bGroupCheckedFlag)
                    {
                        SetStatusMessage(-1, itemViewModel.Count > 0 ? Const.STATUSMSGFLG.OTHERVIEW : Const.STATUSMSGFLG.EMPTYVIEW, string.Empty, 0);
                    }
                }

                bool bHasPage = itemViewModel.Count > 0;
                bool bSingle = lstChecked.Count == 1;
                bool bChecked = lstChecked.Count > 0;

                // View buttons
                IsBrowseEnabled = true;
                IsFullPageViewEnabled = bHasPage;
                IsThumbnailViewEnabled = bHasPage && !WorkSpaceInstance.Instance.CheckIsIndexMode();
                IsTwoPageViewEnabled = bHasPage && !WorkSpaceInstance.Instance.CheckIsIndexMode();

                // Zoom buttons work on the single page shown in the viewer.
                if (bSingle)
                {
                    SetSliderValue();
                }
                else
                {
                    IsMinusEnabled = false;
                    IsPlusEnabled = false;
                }
                IsFitToScaleEnabled = bSingle;
                IsFitToWidthEnabled = bSingle;
                IsFitToWholeEnabled = bSingle;
                IsMagnifierEnabled = bSingle;
                IsZoomOnRectangleEnabled = bSingle;
                IsFilterOffEnabled = true;
                IsPrintEnabled = bChecked;

                // Display sharp buttons
                SetMultiStream();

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
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the display sharp buttons from the largest stream count of the shown pages.
        /// </summary>
        public void SetMultiStream()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                SetDisplaySharpButtonColor();
                if (m_iMaxMultiStreamNum > 1)
                {
                    IsDisplaySharp1Enabled = true;
                    IsDisplaySharp2Enabled = true;
                    IsDisplaySharp3Enabled = true;

                    // The button for the variant currently shown is disabled.
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                    {
                        IsDisplaySharp1Enabled = false;
                    }
                    else if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 2)
                    {
                        IsDisplaySharp2Enabled = false;
                    }
                    else if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 3)
                    {
                        IsDisplaySharp3Enabled = false;
                    }
                }
                else
                {
                    IsDisplaySharp1Enabled = false;
                    IsDisplaySharp2Enabled = false;
                    IsDisplaySharp3Enabled = false;
                    if (IsDisplaySharp1PanelChecked == true)
                    {
                        IsDisplaySharp1PanelChecked = false;
                    }
                    if (IsDisplaySharp2PanelChecked == true)
                    {
                        IsDisplaySharp2PanelChecked = false;
                    }
                    if (IsDisplaySharp3PanelChecked == true)
                    {
                        IsDisplaySharp3PanelChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetMultiStream.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Changes the zoom scale by one step ("+" or "-") and applies it to the viewer.
        /// </summary>
        public void SetControllerSlider(string value)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                GlobalVariablesModel.m_TempFitToMode = Const.FITTO_MODE.SLIDER;
                switch (value)
                {
                    case "+":
                        zoomScale = zoomScale + 0.25;
                        if (zoomScale >= 4)
                            zoomScale = 4;
                        break;
                    case "-":
                        zoomScale = zoomScale - 0.25;
                        if (zoomScale <= 0.25)
                            zoomScale = 0.25;
                        break;
                }
                SetZoomScaleToView();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetControllerSlider.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Opens the separator edit window in the given mode.
        /// </summary>
        public void ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE mode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                sepEditMode = mode;
                IsSeparatorWinVisible = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowEditSeparatorWindow.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
