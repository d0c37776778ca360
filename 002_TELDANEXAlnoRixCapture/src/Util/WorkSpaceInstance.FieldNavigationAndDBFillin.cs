/*
 * Handles field navigation and database fill-in for the scan workspace. It decides whether zone
 * drawing is allowed, finds the first usable field, moves the selection forward or backward
 * through the right panel's field items, runs a database lookup on a field's result and writes the
 * found values into linked fields, and places the ICR settings panel near a field's detect range.
 * All methods read shared static state in GlobalVariablesModel
 * (documentTypeBean.FieldSettingsList, MFIELD) and ScanFullPageViewModel. A position in the right
 * panel's itemViewModel list is used directly as a position in FieldSettingsList, so the two lists
 * are expected to line up. ShowDBFillinDialog calls GetSearchColumnList before the query, then
 * either calls UpdateDBFillinField for a single row or opens a modal picker for several rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.ViewModel;
namespace TELDANEX.AlnoRix.Capture.Util
{
    public partial class WorkSpaceInstance
    {
        /// <summary>
        /// Check the enable/disable for Draw Zone button.
        /// </summary>
        /// <param name="iSelectedIndex">The SelectedIndex of the Right Side Filed List</param>
        /// <returns>
        /// True
        ///  - If the selected field can draw a zone on the current page.
        ///  - If nothing is selected and a field of the current image can draw a zone.
        /// False
        /// </returns>
        public bool CheckIsDrawZoneEnabled(int iSelectedIndex)
        {
            // Stays false unless a branch below sets it, and also when an exception is caught,
            // because the catch only logs and falls through to the return.
            bool ret = false;
            try
            {
                // Any stream number other than 1 skips both checks, so the button is disabled.
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    // A selected field qualifies when it is non-sticky, or sticky while the first
                    // page of the document is shown, and CanDrawZoneFieldType accepts its type. An
                    // index at or past Count fails this check and is also not negative, so it
                    // returns false.
                    if (iSelectedIndex >= 0 && iSelectedIndex < GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count)
                    {
                        if((!GlobalVariablesModel.documentTypeBean.FieldSettingsList[iSelectedIndex].m_bSticky || 
                            (GlobalVariablesModel.documentTypeBean.FieldSettingsList[iSelectedIndex].m_bSticky 
                            && ScanFullPageViewModel.IsFirstPageInDocument))
                            && Utilities.Instance.CanDrawZoneFieldType(GlobalVariablesModel.documentTypeBean.FieldSettingsList[iSelectedIndex].m_FieldType))
                        {
                            ret = true;
                        }
                    }
                    // With nothing selected (negative index), the button is enabled if any field
                    // of the current image passes the same sticky and type rule.
                    if (iSelectedIndex < 0 && GlobalVariablesModel.MFIELD.m_currentImageField != null && GlobalVariablesModel.MFIELD.m_currentImageField.Count() > 0)
                    {
                        // Uses the same filter as the selected-field branch, applied to each field
                        // of the current image.
                        List<Field> lstImageFild = GlobalVariablesModel.MFIELD.m_currentImageField.Where(p => (!p.m_bSticky || (p.m_bSticky && ScanFullPageViewModel.IsFirstPageInDocument)) && Utilities.Instance.CanDrawZoneFieldType(p.m_FieldType)).ToList();
                        if (lstImageFild != null && lstImageFild.Count() > 0)
                        {
                            ret = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to {0}.ErrorCode:{1}", "CheckIsDrawZoneEnabled", ex.Message));
            }
            return ret;
        }

        /// <summary>
        /// Get the first field image page index in the cuurentt document.
        /// </summary>
        /// <returns>
        /// -1:If all the fields in the document are not belong to the display page.
        ///  other numbers:page index 
        /// </returns>
        public int GetFirstFieldPageIndex()
        {
            // Remains -1 when no field qualifies or when the list is empty.
            int iFieldImageFirstPageIndex = -1;
            try
            {
                // List order decides the result: the first non-hidden field that matches stops the
                // loop.
                foreach (Field spField in GlobalVariablesModel.documentTypeBean.FieldSettingsList)
                {
                    if (!spField.m_bIsHideField)//不是非表示的字段。
                    {
                        // A field applied to all pages maps straight to page index 0, whatever
                        // later fields hold.
                        if (spField.m_bAllPagesApplied)//all page
                        {
                            iFieldImageFirstPageIndex = 0;
                            break;
                        }
                        else//该字段的applied page 比较显示页码
                        {
                            // Applied page numbers are 1-based and compared with the display
                            // total. For example, with a display total of 2, a field on page 3 is
                            // skipped, while a field on page 2 gives index 1.
                            if (spField.m_iAppliedPageNo > GlobalVariablesModel.m_iDisplaySharpTotalCount)
                            {
                                continue;
                            }
                            else
                            {
                                // Converts the 1-based page number to a 0-based page index.
                                iFieldImageFirstPageIndex = spField.m_iAppliedPageNo - 1;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to {0}.ErrorCode:{1}", "GetFirstFieldPageIndex", ex.Message));
            }
            return iFieldImageFirstPageIndex;
        }
        /// <summary>
        /// Get the first field index in the cuurentt document.
        /// </summary>
        /// <returns>
        /// -1:If all the fields in the document are not belong to the display page.
        ///  other numbers:page index 
        /// </returns>
        public int GetFirstFieldIndex()
        {
            // Holds a position in FieldSettingsList, not a page index, and stays -1 when nothing
            // matches.
            int iFieldIndex = -1;
            try
            {
                for (int i = 0; i < GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count; i++)
                {
                    // Unlike GetFirstFieldPageIndex, m_bAllPagesApplied is not consulted; only the
                    // applied page number is compared with the display total.
                    if (!GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bIsHideField
                        && GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_iAppliedPageNo <= GlobalVariablesModel.m_iDisplaySharpTotalCount)
                    {
                        iFieldIndex = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to {0}.ErrorCode:{1}", "GetFirstFieldIndex", ex.Message));
            }
            return iFieldIndex;
        }

        /// <summary>
        /// Get the first path type field index(A or C ) on the current display page
        /// </summary>
        /// <returns>
        /// -1:no valid field
        /// interger:index of the first valid path type field.
        /// </returns>
        public int GetFirstEditableFieldImageIndex()
        {
            // Stays -1 unless a field passes the hidden, sticky, page and type checks below.
            int iFieldIndex = -1;
            try
            {
                for (int i = 0; i < GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count; i++)
                {
                    if (!GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bIsHideField)
                    {
                        //var bool for sticky
                        bool stickyVar = GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bSticky;

                        // Sticky fields count only while the first page of the document is shown;
                        // non-sticky fields always pass this step.
                        if (!stickyVar || (stickyVar && ScanFullPageViewModel.IsFirstPageInDocument))
                        {
                            // Both conditions must hold: the field's page is within the display
                            // total, and CanDrawZoneFieldType accepts its type.
                            if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_iAppliedPageNo <= GlobalVariablesModel.m_iDisplaySharpTotalCount
                                && Utilities.Instance.CanDrawZoneFieldType(GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_FieldType))
                            {
                                iFieldIndex = i;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to {0}.ErrorCode:{1}", "GetFirstEditableFieldImageIndex", ex.Message));
            }
            return iFieldIndex;
        }

        /// <summary>
        /// Check the field page range,show the next field image on the right part.
        /// If the next field pageindex is  not in the displaypage range,
        /// get ine in the next document till it meets the display.
        /// </summary>
        public void ShowNextField(ScanFullPageView scanFullPageView)
        {
            try
            {
                // Does nothing unless the right panel's DataContext is a ScanFieldViewModel with
                // at least one item.
                if (scanFullPageView != null && scanFullPageView.RightPanel != null && scanFullPageView.RightPanel.DataContext != null)
                {
                    ScanFieldViewModel listViewModel = scanFullPageView.RightPanel.DataContext as ScanFieldViewModel;
                    if (listViewModel != null && listViewModel.itemViewModel != null && listViewModel.itemViewModel.Count > 0)
                    {
                        // Navigation candidates are items that are both visible and enabled, kept
                        // in itemViewModel order.
                        List<ScanFieldItemViewModel> lstVisibles = listViewModel.itemViewModel.Where(s => s.FieldVisibility == Visibility.Visible && s.IsFieldEnabled == true).ToList();
                        if (lstVisibles != null)
                        {
                            // Finds the current field's position among the candidates and adds
                            // one. If the current item is not a candidate, IndexOf returns -1, so
                            // the step lands on position 0.
                            int nextIndex = lstVisibles.IndexOf(listViewModel.itemViewModel[GlobalVariablesModel.MFIELD.m_iFieldIndex]) + 1;
                            // Wraps past the last candidate back to the first. With 4 candidates
                            // and the current one at position 3, the value 4 becomes 0.
                            if (nextIndex >= lstVisibles.Count) nextIndex = 0;
                            // Maps the candidate back to its itemViewModel position, which is then
                            // also used to index FieldSettingsList. With no candidates,
                            // lstVisibles[0] throws, and the catch logs it without changing the
                            // selection.
                            int iIndex = listViewModel.itemViewModel.IndexOf(lstVisibles[nextIndex]);
                            // Sticky fields are selected without the page check.
                            if (iIndex > -1 && !GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_bSticky)
                            {
                                int pageRto = GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_iAppliedPageNo;
                                // Converts the field's applied page to a scan-job index. A
                                // negative result means that page is not present for the current
                                // document.
                                int startPageRtoTransfered = GetCurrentDocIndexInScanJob(pageRto);
                                // Such a field is made read-only and disabled, which removes it
                                // from the candidate list, and the search restarts. Each recursive
                                // call therefore has one fewer candidate to consider.
                                if (startPageRtoTransfered < 0)
                                {
                                    listViewModel.itemViewModel[iIndex].IsFieldReadOnly = true;
                                    listViewModel.itemViewModel[iIndex].IsFieldEnabled = false;
                                    ShowNextField(scanFullPageView);
                                    return;
                                }
                            }
                            // Selection is applied through the view model's SelectedIndex.
                            listViewModel.SelectedIndex = iIndex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to {0}.ErrorCode:{1}", "ShowNextField", ex.Message));
            }
        }

        /// <summary>
        /// Check the field page range,show the previous field image on the right part.
        /// If the previous field pageindex is  not in the displaypage range,
        /// get ine in the previous document till it meets the display.
        /// </summary>
        public void ShowPreviousField(ScanFullPageView scanFullPageView)
        {
            try
            {
                if (scanFullPageView != null && scanFullPageView.RightPanel != null && scanFullPageView.RightPanel.DataContext != null)
                {
                    ScanFieldViewModel listViewModel = scanFullPageView.RightPanel.DataContext as ScanFieldViewModel;
                    if (listViewModel != null && listViewModel.itemViewModel != null && listViewModel.itemViewModel.Count > 0)
                    {
                        // Candidates follow the same rule as in ShowNextField: the item must be
                        // both visible and enabled.
                        List<ScanFieldItemViewModel> lstVisibles = listViewModel.itemViewModel.Where(s => s.FieldVisibility == Visibility.Visible && s.IsFieldEnabled == true).ToList();
                        if (lstVisibles != null)
                        {
                            // Steps one position back from the current candidate. A current item
                            // that is not a candidate gives -1 - 1 = -2, which the next line turns
                            // into the last candidate.
                            int prevIndex = lstVisibles.IndexOf(listViewModel.itemViewModel[GlobalVariablesModel.MFIELD.m_iFieldIndex]) - 1;
                            // Wraps before the first candidate to the last. With 4 candidates,
                            // position 0 goes to -1 and then to 3.
                            if (prevIndex < 0) prevIndex = lstVisibles.Count - 1;
                            int iIndex = listViewModel.itemViewModel.IndexOf(lstVisibles[prevIndex]);
                            if (iIndex > -1 && !GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_bSticky)
                            {
                                int pageRto = GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_iAppliedPageNo;
                                int startPageRtoTransfered = GetCurrentDocIndexInScanJob(pageRto);
                                // Skips fields whose page is not in the current document, in the
                                // same way as ShowNextField: it disables the item and recurses
                                // with the shrunken candidate list.
                                if (startPageRtoTransfered < 0)
                                {
                                    listViewModel.itemViewModel[iIndex].IsFieldReadOnly = true;
                                    listViewModel.itemViewModel[iIndex].IsFieldEnabled = false;
                                    ShowPreviousField(scanFullPageView);
                                    return;
                                }
                            }
                            listViewModel.SelectedIndex = iIndex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to {0}.ErrorCode:{1}", "ShowPreviousField", ex.Message));
            }
        }

        /// <summary>
        /// Returns null when the lookup is not attempted, finds no rows, or fails. Returns true
        /// after a single-row auto-fill. Otherwise it returns the picker dialog's ShowDialog result
        /// unchanged.
        /// </summary>
        public bool? ShowDBFillinDialog(ScanFieldViewModel listViewModel, int iFieldIndex, Field[] fieldNew, string strFieldResult)
        {
            bool? result = null;
            try
            {
                // A lookup runs only if ConfigCheckFunc allows it for the field, a choice field is
                // configured, and the field result text is not empty.
                if (ConfigCheckFunc.CanFieldSetupDatabaseLookup(GlobalVariablesModel.documentTypeBean.FieldSettingsList[iFieldIndex]) &&
                    !string.IsNullOrEmpty(GlobalVariablesModel.documentTypeBean.FieldSettingsList[iFieldIndex].DatabaseLookup.m_strChoiceField) &&
                    !string.IsNullOrEmpty(strFieldResult))
                {
                    Field field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[iFieldIndex];
                    DataTable dtResultCSV = new DataTable();
                    bool isDsFilterSyntaxErr = false;
                    bool isDsFilterSyntaxEmptyBrace = false;
                    // Requests the source columns of every DATABASE_LOOKUP field linked to this
                    // field's ID. These are the same columns UpdateDBFillinField later reads from
                    // the first row.
                    string[] searchColumns = GetSearchColumnList(field.m_strFieldID, GlobalVariablesModel.documentTypeBean.FieldSettingsList).ToArray();
                    // Queries the table by matching the choice field against strFieldResult. The
                    // two out flags report filter syntax problems found in the lookup settings.
                    dtResultCSV = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.OdbcFunc.Instance.GetKeyItemTable(field.DatabaseLookup.m_strDataSource,
                        field.DatabaseLookup.m_strUserName, field.DatabaseLookup.m_strPassword,
                            field.DatabaseLookup.m_strTable, field.DatabaseLookup.m_strChoiceField, strFieldResult, out isDsFilterSyntaxErr, out isDsFilterSyntaxEmptyBrace, searchColumns);
                    // Updates the result border before the row count is checked, so errors and
                    // empty results are shown even when nothing is filled.
                    listViewModel.UpdateFieldResultBorder(iFieldIndex, fieldNew, true, isDsFilterSyntaxEmptyBrace, isDsFilterSyntaxErr, dtResultCSV, field.DatabaseLookup.m_strDataSource);
                    if (dtResultCSV != null && dtResultCSV.Rows != null && dtResultCSV.Rows.Count > 0)
                    {
                        // A single row needs no user choice and is written into the linked fields
                        // at once.
                        if (dtResultCSV.Rows.Count == 1)//Case 1: only one result -> Auto fill to all related field 
                        {
                            UpdateDBFillinField(iFieldIndex, dtResultCSV);
                            result = true;
                        }
                        else
                        {
                            //Case 2: Show searching result and user must select one to fill data to current field
                            GlobalVariablesModel.m_bModalDialogShow = true;
                            // Shows the busy animation with its cancel control hidden while the
                            // modal picker is open.
                            if (App.mainWin != null && App.mainWin.VM != null)
                            {
                                App.mainWin.VM.AnimationVisibility = true;
                                App.mainWin.VM.AnimationCancelVisibility = false;
                            }
                            string fieldName = string.Empty;
                            // The field name is taken only when iFieldIndex is inside the item
                            // list; otherwise the dialog gets an empty name.
                            if (listViewModel != null && listViewModel.itemViewModel != null && listViewModel.itemViewModel.Count > 0 && iFieldIndex < listViewModel.itemViewModel.Count)
                            {
                                fieldName = listViewModel.itemViewModel[iFieldIndex].FieldName;
                            }
                            ScanFieldDBFillinViewModel ScanFieldDBFillinVM = new ScanFieldDBFillinViewModel(fieldName, iFieldIndex, strFieldResult);
                            ScanFieldDBFillinView ScanFieldDBFillinV = new ScanFieldDBFillinView();
                            ScanFieldDBFillinV.DataContext = ScanFieldDBFillinVM;
                            // Gives the dialog view model a back-reference to its own window.
                            ScanFieldDBFillinVM.view = ScanFieldDBFillinV;
                            // Passes the field list view model and all result rows so the picker
                            // can show them and apply the chosen row.
                            ScanFieldDBFillinVM.SetDBFillinViewModel(listViewModel, dtResultCSV);
                            ScanFieldDBFillinV.Owner = App.mainWin;
                            ScanFieldDBFillinV.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            // Blocks until the picker closes, so the reset steps below run only
                            // after the user is done.
                            result = ScanFieldDBFillinV.ShowDialog();
                            // Clears the modal flag and forces the arrow cursor once the dialog
                            // has returned.
                            GlobalVariablesModel.m_bModalDialogShow = false;
                            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                            if (App.mainWin != null && App.mainWin.VM != null)
                            {
                                App.mainWin.VM.AnimationVisibility = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure, hides the busy animation so it does not stay on screen.
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }
                LoggerPSC.Default.Error(String.Format("Failed to {0}.ErrorCode:{1}", "ShowDBFillinDialog", ex.Message));
            }
            return result;
        }

        /// <summary>
        /// Writes values from the first row of dataTable into each DATABASE_LOOKUP field linked to
        /// the field at iFieldIndex, in every scan-job page where that field's page exists.
        /// </summary>
        public void UpdateDBFillinField(int iFieldIndex, DataTable dataTable)
        {
            LoggerPSC.Default.Debug(String.Format("{0} {1}:Start", "WorkSpaceInstance.cs", MethodBase.GetCurrentMethod()));
            try
            {
                if (GlobalVariablesModel.documentTypeBean.FieldSettingsList != null && GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count > 0)
                {
                    for (int i = 0; i < GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count; i++)
                    {
                        // A field counts as linked when it is a DATABASE_LOOKUP field whose source
                        // field ID equals the ID of the field at iFieldIndex. This is the same
                        // rule GetSearchColumnList uses to build the query columns.
                        if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_FieldType == DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP
                            && GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bIsUsingDatabaseLookupFromOtherFieldID == GlobalVariablesModel.documentTypeBean.FieldSettingsList[iFieldIndex].m_strFieldID)
                        {
                            // Column name in the result table that feeds this linked field.
                            string field = GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bIsUsingDatabaseLookupFromOtherFieldFieldName;
                            UpdateFieldInfo updateInfo = new UpdateFieldInfo();
                            // A new DetectRange is sent as the region, so the update carries a
                            // value and no zone taken from the table.
                            DetectRange result = new DetectRange();
                            updateInfo.FieldID = GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_strFieldID;
                            updateInfo.Region = result;
                            if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                            {
                                updateInfo.FieldMarkingType = GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].OcrSetting.iIcrModeType;
                                updateInfo.lCells = GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].OcrSetting.iIcrTextLength;
                            }
                            else if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                            {
                                updateInfo.FieldMarkingType = GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].ManualEntryIcrModeType;
                                updateInfo.lCells = GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].ManualEntryIcrTextLength;
                            }
                            // Only row 0 is read, and any further rows are ignored. If the column
                            // is absent, the indexer throws and the catch ends the loop, so later
                            // linked fields keep their old values.
                            updateInfo.StrValue = dataTable.Rows[0][field].ToString();
                            // A negative index means the field's applied page is not in the
                            // current document, and that field is skipped.
                            int indexInSJ = Instance.GetCurrentDocIndexInScanJob(GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_iAppliedPageNo);
                            if (indexInSJ >= 0)
                            {
                                UpdateFieldInfo[] lstFields = new UpdateFieldInfo[] { updateInfo };
                                // Sends the update as a one-element array for the mapped scan-job
                                // page.
                                ScanChannel.UpdateField(indexInSJ, lstFields, false);

                                // If the updated field is the selected field on the page currently
                                // shown, both cached field lists in MFIELD are reloaded from
                                // ScanChannel so they show the new value.
                                if (ScanFullPageViewModel.m_iCurrentPageIndexInScanJob >= 0 && ScanFullPageViewModel.m_iCurrentPageIndexInScanJob == indexInSJ && string.Equals(GlobalVariablesModel.MFIELD.m_strFieldID, updateInfo.FieldID))
                                {
                                    GlobalVariablesModel.MFIELD.m_selectedField = ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, GlobalVariablesModel.MFIELD.m_strFieldID);
                                    GlobalVariablesModel.MFIELD.m_currentImageField = ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, string.Empty);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to {0}.Error:{1}", "UpdateDBFillinField", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "WorkSpaceInstance.cs", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// Get search column name list
        /// </summary>
        private List<string> GetSearchColumnList(string refFieldId, List<Field> fieldLst)
        {
            LoggerPSC.Default.Debug(String.Format("{0} {1}:Start", "Utilities.cs", MethodBase.GetCurrentMethod()));
            // Stays empty if the list holds no linked fields, or keeps whatever was gathered
            // before an exception.
            List<string> lstColumns = new List<string>();
            try
            {
                foreach (Field f in fieldLst)
                {
                    // Same linking rule as UpdateDBFillinField: a DATABASE_LOOKUP field whose
                    // source field ID equals refFieldId.
                    if (f.m_FieldType == DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP
                                    && f.m_bIsUsingDatabaseLookupFromOtherFieldID.Equals(refFieldId))
                    {
                        // Column names follow list order, and duplicates are kept.
                        lstColumns.Add(f.m_bIsUsingDatabaseLookupFromOtherFieldFieldName);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to {0}.Error:{1}", "GetSearchColumnList", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "WorkSpaceInstance.cs", MethodBase.GetCurrentMethod()));
            return lstColumns;
        }

        /// <summary>
        /// Create the ICR setting window. The setting window position closes to the
        /// diaplay "DetectRange" rectangle.
        /// </summary>
        /// <param name="scanFullPageView">scanFullPageView handler</param>
        public void CreateICRSetting(ScanFullPageView scanFullPageView)
        {
            // Does nothing outside the pro version.
            if(!GlobalVariablesModel.IsPSCProVersion())
            {
                return;
            }
            try
            {
                // Requires the field rectangle's close control to be visible and exactly one
                // selected field.
                if (scanFullPageView != null && scanFullPageView.ImageViewer != null && scanFullPageView.ImageViewer.rectField != null
                    && scanFullPageView.ImageViewer.rectField.CloseExRect.Visibility == System.Windows.Visibility.Visible
                    && GlobalVariablesModel.MFIELD.m_selectedField != null && GlobalVariablesModel.MFIELD.m_selectedField.Count() == 1)
                {
                    // Only OCR and manual-entry fields carry ICR settings, so other types are left
                    // alone.
                    if (GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR ||
                        GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                    {
                        TransformedBitmap bitmap = ViewImageInstance.getImage();
                        if (bitmap != null)
                        {
                            //convert points according currently zoomed scale
                            double dRatioOfZoom = 1; //normal ratio
                            // Uses the view's zoom scale when it is positive; otherwise it stays
                            // at 1.
                            if (scanFullPageView.VM != null && scanFullPageView.VM.zoomScale > 0)
                            {
                                dRatioOfZoom = scanFullPageView.VM.zoomScale;
                            }
                            PageInfo pageIf = null;
                            // When the field image records no DPI (0), the current page's
                            // horizontal resolution is used instead.
                            double dPageImageDpi = GlobalVariablesModel.MFIELD.m_selectedField[0].FieldImage.m_iPageDpi;
                            if (dPageImageDpi == 0)
                            {
                                pageIf = ScanChannel.GetPageInfo(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                                if (pageIf != null)
                                {
                                    dPageImageDpi = pageIf.ResolutionX;
                                }
                            }
                            // Ratio of page DPI to displayed DPI times zoom. For example, page
                            // 300, display 150 and zoom 1 give 2, so coordinates are halved.
                            double dCalDpi = dPageImageDpi / (GlobalVariablesModel.MFIELD.m_dCurrentImageDpi * dRatioOfZoom);
                            // A ratio that is not positive falls back to 1.
                            dCalDpi = dCalDpi > 0 ? dCalDpi : 1;
                            double lLeft = 0;
                            double lTop = 0;
                            double lRight = 0;
                            double lBottom = 0;
                            DocumentTypeBean.ICR_MODETYPE iIcrModeType = DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT;
                            int iIcrTextLength = 1;

                            if (GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                            {
                                // Turns a pixel coordinate into a display coordinate: the fraction
                                // of PixelWidth is scaled to the bitmap's Width, then divided by
                                // the DPI ratio. For example, left 600 of 2400 pixels with Width
                                // 1152 gives 288, and a ratio of 2 gives 144.
                                lLeft = bitmap.Width * ((double)GlobalVariablesModel.MFIELD.m_selectedField[0].OcrSetting.OcrSepRange.m_iDetectRangeLeft / bitmap.PixelWidth) / dCalDpi;
                                lTop = bitmap.Height * ((double)GlobalVariablesModel.MFIELD.m_selectedField[0].OcrSetting.OcrSepRange.m_iDetectRangeTop / bitmap.PixelHeight) / dCalDpi;
                                lRight = bitmap.Width * ((double)GlobalVariablesModel.MFIELD.m_selectedField[0].OcrSetting.OcrSepRange.m_iDetectRangeRight / bitmap.PixelWidth) / dCalDpi;
                                lBottom = bitmap.Height * ((double)GlobalVariablesModel.MFIELD.m_selectedField[0].OcrSetting.OcrSepRange.m_iDetectRangeBottom / bitmap.PixelHeight) / dCalDpi;
                                iIcrModeType = GlobalVariablesModel.MFIELD.m_selectedField[0].OcrSetting.iIcrModeType;
                                iIcrTextLength = GlobalVariablesModel.MFIELD.m_selectedField[0].OcrSetting.iIcrTextLength;
                            }
                            else if (GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                            {
                                // Same conversion as the OCR branch, but taken from the
                                // manual-entry detect range and ICR settings.
                                lLeft = bitmap.Width * ((double)GlobalVariablesModel.MFIELD.m_selectedField[0].ManualEntryDetectRange.m_iDetectRangeLeft / bitmap.PixelWidth) / dCalDpi;
                                lTop = bitmap.Height * ((double)GlobalVariablesModel.MFIELD.m_selectedField[0].ManualEntryDetectRange.m_iDetectRangeTop / bitmap.PixelHeight) / dCalDpi;
                                lRight = bitmap.Width * ((double)GlobalVariablesModel.MFIELD.m_selectedField[0].ManualEntryDetectRange.m_iDetectRangeRight / bitmap.PixelWidth) / dCalDpi;
                                lBottom = bitmap.Height * ((double)GlobalVariablesModel.MFIELD.m_selectedField[0].ManualEntryDetectRange.m_iDetectRangeBottom / bitmap.PixelHeight) / dCalDpi;
                                iIcrModeType = GlobalVariablesModel.MFIELD.m_selectedField[0].ManualEntryIcrModeType;
                                iIcrTextLength = GlobalVariablesModel.MFIELD.m_selectedField[0].ManualEntryIcrTextLength;
                            }
                            ICRSettingView settingView;
                            // The panel is rebuilt only when the ICR setting area is visible;
                            // otherwise the computed values go unused.
                            if (scanFullPageView.bIsICRSettingVisible)
                            {
                                if (scanFullPageView.ICRSettingView != null && scanFullPageView.ICRSettingView.Children != null)
                                {
                                    // Clearing first keeps a single settings view in the panel
                                    // instead of stacking a new one on each call.
                                    scanFullPageView.ICRSettingView.Children.Clear();
                                }
                                 settingView = new ICRSettingView();
                                settingView.ICRModeType = iIcrModeType;
                                settingView.iICRTextLength = iIcrTextLength;
                                if (scanFullPageView.ICRSettingView != null && scanFullPageView.ICRSettingView.Children != null)
                                {
                                    scanFullPageView.ICRSettingView.Children.Add(settingView);
                                }
                                // Passes the top-left and bottom-right corners of the detect range
                                // so the view can place the panel near that rectangle.
                                scanFullPageView.CreateICRSetting(new Point(lLeft, lTop), new Point(lRight, lBottom));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to {0}.Error:{1}", "UpdateDBFillinField", ex.Message));
            }
        }
    }
}
