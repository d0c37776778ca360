/*
 * Handles two jobs inside WorkSpaceInstance: the ICR settings for a field's detect rectangle, and
 * choosing which suspended job to open next after a batch. CreateICRSetting turns a stored pixel
 * range into display coordinates for the scan-rect view. UpdateField sends new ICR settings for
 * the field in GlobalVariablesModel.MFIELD to ScanChannel, reads the field back and refreshes the
 * right panel; ResetFieldFlags returns that shared MFIELD state to its defaults.
 * AutoShowNextBatchSepJob and AutoShowNextBatch load the filtered job list from GetBatchJobList,
 * pick an ID and call Review. They call themselves again while Review rejects a job, keeping the
 * rejected IDs in lstAutoReviewJobID. CheckNextBatchSepJobUploading walks separated job IDs by
 * their four-digit suffix to decide whether the next one can be opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using System.Diagnostics;

using TELDANEX.AlnoRix.Capture;

using TELDANEX.AlnoRix.Capture.Proc;
using System.Windows.Controls;
using System.Windows;
using System.Reflection;
using System.Data;
using System.IO.Compression;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// class WorkSpaceInstance
    /// </summary>
    public partial class WorkSpaceInstance
    {
        /// <summary>
        /// CreateICRSetting
        /// </summary>
        /// <param name="configScanRectView"></param>
        public void CreateICRSetting(ConfigScanRectSetting configScanRectView)
        {
            // Versions other than Pro return at once, so nothing is computed or shown for them.
            if (!GlobalVariablesModel.IsPSCProVersion())
            {
                return;
            }
            try
            {
                bool bIsMEField = false;
                // Work only starts when the view, its image viewer and its rectangle field exist
                // and the rectangle's CloseExRect element is visible.
                if (configScanRectView != null && configScanRectView.ImageViewer != null && configScanRectView.ImageViewer.rectField != null
                    && configScanRectView.ImageViewer.rectField.CloseExRect.Visibility == System.Windows.Visibility.Visible
                    )
                {
                    // The range and DPI stay zero unless a branch below fills them, and every
                    // branch that fills them also sets bIsMEField, so the zeros are never used for
                    // placement.
                    double dDetectRangeLeft = 0;
                    double dDetectRangeTop = 0;
                    double dDetectRangeRight = 0;
                    double dDetectRangeBottom = 0;
                    double dPageDpi = 0;

                    // The hosting screen is told apart by the type name of the first workspace
                    // view model; if the collection is empty, the indexing throws and the catch
                    // logs it.
                    ObservableCollection<WorkspaceViewModel> workspaceViewModel = Instance.getInstance();

                    if (workspaceViewModel[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                    {
                        // Walks up from the rect view to the metadata settings view that hosts it,
                        // because that view's VM holds the field being edited.
                        ConfigMetaDataSettingView configMetaDataViewControl = Utilities.SearchParentItem<ConfigMetaDataSettingView>(configScanRectView);
                        if (configMetaDataViewControl != null && configMetaDataViewControl.VM != null)
                        {
                            // Manual-entry and OCR fields keep their detect range in different
                            // members, but both take the DPI from FieldImage; any other field type
                            // leaves bIsMEField false and no panel is built.
                            if (configMetaDataViewControl.VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                            {
                                bIsMEField = true;
                                dDetectRangeLeft = configMetaDataViewControl.VM.m_Field.ManualEntryDetectRange.m_iDetectRangeLeft;
                                dDetectRangeTop = configMetaDataViewControl.VM.m_Field.ManualEntryDetectRange.m_iDetectRangeTop;
                                dDetectRangeRight = configMetaDataViewControl.VM.m_Field.ManualEntryDetectRange.m_iDetectRangeRight;
                                dDetectRangeBottom = configMetaDataViewControl.VM.m_Field.ManualEntryDetectRange.m_iDetectRangeBottom;
                                dPageDpi = configMetaDataViewControl.VM.m_Field.FieldImage.m_iPageDpi;
                            }
                            else if (configMetaDataViewControl.VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                            {
                                bIsMEField = true;
                                dDetectRangeLeft = configMetaDataViewControl.VM.m_Field.OcrSetting.OcrSepRange.m_iDetectRangeLeft;
                                dDetectRangeTop = configMetaDataViewControl.VM.m_Field.OcrSetting.OcrSepRange.m_iDetectRangeTop;
                                dDetectRangeRight = configMetaDataViewControl.VM.m_Field.OcrSetting.OcrSepRange.m_iDetectRangeRight;
                                dDetectRangeBottom = configMetaDataViewControl.VM.m_Field.OcrSetting.OcrSepRange.m_iDetectRangeBottom;
                                dPageDpi = configMetaDataViewControl.VM.m_Field.FieldImage.m_iPageDpi;
                            }
                        }
                    }
                    else if (workspaceViewModel[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                    {
                        // For separation settings, the host view supplies the profile whose
                        // document or batch separator holds the OCR range and image DPI.
                        ConfigSeparationSettingView separationSettingViewControl = Utilities.SearchParentItem<ConfigSeparationSettingView>(configScanRectView);
                        if (separationSettingViewControl != null && separationSettingViewControl.VM != null)
                        {
                            // The separator type and zone type are read from the rect view's own
                            // VM, not from the host; only a zone-OCR document separator or a
                            // zone-OCR batch separator gets a panel.
                            if (configScanRectView.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR
                                && configScanRectView.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                            {
                                bIsMEField = true;
                                dDetectRangeLeft = separationSettingViewControl.VM.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeLeft;
                                dDetectRangeTop = separationSettingViewControl.VM.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeTop;
                                dDetectRangeRight = separationSettingViewControl.VM.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeRight;
                                dDetectRangeBottom = separationSettingViewControl.VM.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeBottom;
                                dPageDpi = separationSettingViewControl.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage.m_iPageDpi;
                            }
                            else if (configScanRectView.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR
                                && configScanRectView.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                            {
                                bIsMEField = true;
                                dDetectRangeLeft = separationSettingViewControl.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeLeft;
                                dDetectRangeTop = separationSettingViewControl.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeTop;
                                dDetectRangeRight = separationSettingViewControl.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeRight;
                                dDetectRangeBottom = separationSettingViewControl.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeBottom;
                                dPageDpi = separationSettingViewControl.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage.m_iPageDpi;
                            }
                        }
                    }
                    if(bIsMEField)
                    {
                        // The image currently displayed is the reference for scaling the stored
                        // range; with no image, nothing is placed.
                        var Image = ViewImageInstance.getImage();

                        if (Image != null)
                        {
                            double zoomScale = 1;

                            // A zoom of zero or below is ignored and 1 is used, which keeps the
                            // division below from using a non-positive zoom.
                            if (configScanRectView.VM != null && configScanRectView.VM.zoomScale > 0)
                            {
                                zoomScale = configScanRectView.VM.zoomScale;
                            }

                            // Compares the DPI the range was recorded at with the current image
                            // DPI at the current zoom; e.g. 300 / (200 * 0.5) = 3. A result that
                            // is not positive, such as when dPageDpi is still 0, falls back to 1.
                            double resolutionRatio = dPageDpi / (GlobalVariablesModel.MFIELD.m_dCurrentImageDpi * zoomScale);
                            resolutionRatio = resolutionRatio > 0 ? resolutionRatio : 1;

                            // The range is in pixels of the real image, so each edge is divided by
                            // the pixel size, multiplied by the displayed size, then divided by
                            // the ratio. For example, width 800, pixel width 1600, left 400 and
                            // ratio 1 give X = 200; with ratio 2 they give X = 100.
                            double dImageWith = Image.Width;
                            double dImageHeight = Image.Height;
                            double dRealImageWidth = (double)Image.PixelWidth;
                            double dRealImageHeight = (double)Image.PixelHeight;
                            Point PtStart = new Point() 
                            { 
                                X = dImageWith * (dDetectRangeLeft / dRealImageWidth)/resolutionRatio, 
                                Y = dImageHeight * (dDetectRangeTop / dRealImageHeight)/resolutionRatio
                            };

                            Point PtEnd = new Point() 
                            { 
                                X = dImageWith * (dDetectRangeRight / dRealImageWidth)/resolutionRatio, 
                                Y = dImageHeight * (dDetectRangeBottom / dRealImageHeight)/resolutionRatio
                            };

                            // The panel is rebuilt only while the ICR setting area is visible; it
                            // is cleared first so it holds a single ICRSettingView.
                            if (configScanRectView.bIsICRSettingVisible)
                            {
                                if (configScanRectView.ICRSettingView != null && configScanRectView.ICRSettingView.Children != null)
                                {
                                    configScanRectView.ICRSettingView.Children.Clear();
                                }
                                // The new control is created even when the host panel is null; in
                                // that case it is simply not attached, and the corner points are
                                // still passed to the view.
                                var icrViewControl = new ICRSettingView();
                                if (configScanRectView.ICRSettingView != null && configScanRectView.ICRSettingView.Children != null)
                                {
                                    configScanRectView.ICRSettingView.Children.Add(icrViewControl);
                                }
                                // Hands both corner points, in display units, to the rect view's
                                // own CreateICRSetting.
                                configScanRectView.CreateICRSetting(PtStart, PtEnd);
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any failure in lookup or scaling is logged and swallowed, so the panel may be
                // left cleared or only partly rebuilt.
                LoggerPSC.Default.Error(string.Format("Failed to UpdateDBFillinField.Error:{0}", Ex.Message));
            }
        }

        /// <summary>
        /// Sends a new ICR marking mode and cell count for the field named by MFIELD.m_strFieldID
        /// on the current scan-job page, reads the field back, and refreshes the right panel. It
        /// may ask the user about a database fill-in when the field's result changed; with
        /// bCloseExRect true an empty DetectRange is sent as the region.
        /// </summary>
        public void UpdateField(ScanFullPageView scanFullPageView, DocumentTypeBean.ICR_MODETYPE ICRModeType, int iICRTextLength, bool bCloseExRect = false)
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Keeps the result from before the update so it can be compared with the result
                // read back after ScanChannel recalculates the field.
                string strOldFieldResult = string.Empty;
                if (GlobalVariablesModel.MFIELD.m_selectedField != null && GlobalVariablesModel.MFIELD.m_selectedField.Count() > 0)
                {
                    strOldFieldResult = GlobalVariablesModel.MFIELD.m_selectedField[0].m_strFieldResult;
                }
                UpdateFieldInfo Param = new UpdateFieldInfo();
                DetectRange MEFieldDetectRange = new DetectRange();

                Param.FieldID = GlobalVariablesModel.MFIELD.m_strFieldID;
                Param.FieldMarkingType = ICRModeType;
                Param.lCells = iICRTextLength;
                // With bCloseExRect false, the region is the selected field's current OCR or
                // manual-entry range; when it is true, or for any other field type, a new
                // DetectRange is sent.
                if (!bCloseExRect && GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                {
                    MEFieldDetectRange = GlobalVariablesModel.MFIELD.m_selectedField[0].OcrSetting.OcrSepRange;
                }
                else if (!bCloseExRect && GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                {
                    MEFieldDetectRange = GlobalVariablesModel.MFIELD.m_selectedField[0].ManualEntryDetectRange;
                }
                Param.Region = MEFieldDetectRange;
                // The field DPI is the page's horizontal resolution; if no page info is found,
                // FieldDpi keeps its default.
                PageInfo pageInfoBean = ScanChannel.GetPageInfo(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                if (pageInfoBean != null)
                {
                    Param.FieldDpi = pageInfoBean.ResolutionX;
                }

                UpdateFieldInfo[] Params = new UpdateFieldInfo[] { Param };

                // The single update is wrapped in an array because ScanChannel.UpdateField takes a
                // batch of UpdateFieldInfo entries for one page.
                ScanChannel.UpdateField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, Params, true);

                // The field is read again only for a valid page index; otherwise m_selectedField
                // keeps the object from before the update, so the compare below sees no change.
                if (ScanFullPageViewModel.m_iCurrentPageIndexInScanJob >= 0)
                {
                    GlobalVariablesModel.MFIELD.m_selectedField = ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, Params[0].FieldID);
                }
                if (scanFullPageView != null)
                {
                    // The refresh happens only if the right panel's DataContext is a
                    // ScanFieldViewModel; otherwise the ScanChannel update still stands but the UI
                    // is not touched.
                    ScanFieldViewModel VM = scanFullPageView.RightPanel.DataContext as ScanFieldViewModel;
                    if (VM != null)
                    {
                        VM.UpdateFieldItemViewModel(GlobalVariablesModel.MFIELD.m_iFieldIndex, GlobalVariablesModel.MFIELD.m_selectedField, Params);
                        VM.UpdateFieldResultBorder(GlobalVariablesModel.MFIELD.m_iFieldIndex, GlobalVariablesModel.MFIELD.m_selectedField, false, true, false, null, "");
                        if (GlobalVariablesModel.MFIELD.m_selectedField != null && GlobalVariablesModel.MFIELD.m_selectedField.Count() > 0)
                        {
                            // There are three cases. A field that does not use split, is not a
                            // barcode and has a changed result gets the fill-in dialog, and
                            // related fields update unless the dialog returns false. A split or
                            // barcode field always updates related fields. An unchanged field of
                            // any other type does nothing more.
                            if (!ConfigCheckFunc.IsFieldUseSplit(GlobalVariablesModel.MFIELD.m_selectedField[0]) && GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType != DocumentTypeBean.FIELD_TYPE.BARCODE && strOldFieldResult != GlobalVariablesModel.MFIELD.m_selectedField[0].m_strFieldResult)
                            {
                                bool? nResult = Instance.ShowDBFillinDialog(VM, GlobalVariablesModel.MFIELD.m_iFieldIndex, GlobalVariablesModel.MFIELD.m_selectedField, GlobalVariablesModel.MFIELD.m_selectedField[0].m_strFieldResult);
                                if (!nResult.HasValue || nResult == true)
                                {
                                    VM.UpdateRelatedField();
                                }
                            }
                            else if (ConfigCheckFunc.IsFieldUseSplit(GlobalVariablesModel.MFIELD.m_selectedField[0]) || GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                            {
                                VM.UpdateRelatedField();
                            }
                        }
                    }
                }
                // Set only when the whole update ran without an exception; ResetFieldFlags clears
                // it again.
                GlobalVariablesModel.MFIELD.m_bHaveDoneUpdateField = true;
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ResetFieldFlags.ErrorCode:{0}", Ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ResetFieldFlags
        /// </summary>
        public void ResetFieldFlags()
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Returns the shared field state to idle: no field index (-1), no field ID,
                // default mode, 200 DPI, no selected or image field, and no completed update.
                GlobalVariablesModel.MFIELD.m_iFieldIndex = -1;
                GlobalVariablesModel.MFIELD.m_strFieldID = string.Empty;
                GlobalVariablesModel.MFIELD.m_bDeleteRect = false;
                GlobalVariablesModel.MFIELD.m_iToMultiImage = Const.FIELD_MODE.DEFAULT;
                GlobalVariablesModel.MFIELD.m_dCurrentImageDpi = 200;
                GlobalVariablesModel.MFIELD.m_selectedField = null;
                GlobalVariablesModel.MFIELD.m_currentImageField = null;
                GlobalVariablesModel.MFIELD.m_bHaveDoneUpdateField = false;
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ResetFieldFlags.ErrorCode:{0}", Ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// CheckNextBatchSepJobUploading
        /// </summary>
        public bool CheckNextBatchSepJobUploading()
        {
            // Defaults to true, so any failed condition or exception reports that no further check
            // is needed.
            bool result = true;
            try
            {
                // Runs only for Pro with auto-show on, when the scan came from the scan document
                // list or the suspended job is in the SCAN state, and only for a job ID whose
                // fifth character from the end is an underscore, e.g. "X_0003". The
                // batch-separated ID list must also hold entries.
                if (GlobalVariablesModel.IsPSCProVersion()
                    && GlobalVariablesModel.settings.m_bAutoShowNextQCAndIndexJob
                    && (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST
                    || GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.SCAN)
                    && !GlobalVariablesModel.m_bAfterScanExitApp //スキャンからExitPSCアプリ時には、Monitoringからの処理は不要
                    && GlobalVariablesModel.m_strJobID != null && GlobalVariablesModel.m_strJobID.Substring(GlobalVariablesModel.m_strJobID.Length - 5, 1).Equals("_")
                    && GlobalVariablesModel.m_batchSepJobIDList != null && GlobalVariablesModel.m_batchSepJobIDList.Count() > 0)
                {
                    // The last four characters are the job's sequence number; "X_0003" gives 3,
                    // and a shorter or non-numeric ID throws and is logged, leaving the result
                    // true.
                    int iIndex = int.Parse(GlobalVariablesModel.m_strJobID.Substring(GlobalVariablesModel.m_strJobID.Length - 4, 4));
                    result = CheckNextBatchSepJobUploading(iIndex);
                }
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckNextBatchSepJobUploading.ErrorCode:{0}", Ex.Message));
            }
            return result;
        }

        /// <summary>
        /// CheckNextBatchSepJobUploading
        /// </summary>
        /// <param name="iIndex">iIndex</param>
        private bool CheckNextBatchSepJobUploading(int iIndex)
        {
            // Looks for the job that follows iIndex and returns true if it can be opened now. It
            // goes on to later numbers while jobs exist but are not ready, and shows a dialog when
            // the next job is not in the job list at all.
            bool result = true;
            try
            {
                string strNextJobID = string.Empty;
                // Picks the first entry, in list order, whose suffix is greater than iIndex; e.g.
                // list _0001, _0002, _0003 with iIndex 1 picks _0002. Once iIndex reaches the list
                // count nothing is picked, so the result stays true.
                for (int i = 0; i < GlobalVariablesModel.m_batchSepJobIDList.Count(); i++)
                {
                    if (iIndex < GlobalVariablesModel.m_batchSepJobIDList.Count())
                    {
                        int iNextIndex = int.Parse(GlobalVariablesModel.m_batchSepJobIDList[i].Substring(GlobalVariablesModel.m_batchSepJobIDList[i].Length - 4, 4));
                        if (iNextIndex > iIndex)
                        {
                            strNextJobID = GlobalVariablesModel.m_batchSepJobIDList[i];
                            break;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(strNextJobID))
                {
                    // The job list is fetched without deleting suspended jobs, so the lookup sees
                    // them as they are stored.
                    List<BatchManagerModel> ItemsList = GetBatchJobList(false, false);
                    var filteredItem = ItemsList.Where(s => s.JobID.Equals(strNextJobID)).ToList();

                    if (filteredItem != null && filteredItem.Count() > 0)
                    {
                        // The next job counts as ready when it is in the SCAN state, has status
                        // NONE, RELEASING or EXCEPTION, and has no operator or belongs to the
                        // current Windows user. States and statuses are compared as numeric
                        // strings.
                        if (filteredItem[0].JobState == Convert.ToInt32(SuspendJobBean.JOB_STATE.SCAN).ToString())
                        {
                            if (filteredItem[0].JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.NONE).ToString()
                                || filteredItem[0].JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.RELEASING).ToString()
                                || filteredItem[0].JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.EXCEPTION).ToString())
                            {
                                if (filteredItem[0].JobOperator == string.Empty || filteredItem[0].JobOperator == Environment.UserName.ToString())
                                {
                                    result = true;
                                    return result;
                                }
                            }
                        }
                        // A job that exists but is not ready makes the check move on to the
                        // following number; the recursion stops once iIndex reaches the list count
                        // or a picked ID is missing from the job list.
                        int iNext = iIndex + 1;
                        result = CheckNextBatchSepJobUploading(iNext);
                    }
                    else
                    {
                        // The next job is not in the job list; the result becomes false only if
                        // the dialog returns true.
                        if (ScanAutoShowBatchSepratorResult())
                        {
                            result = false;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckNextBatchSepJobUploading.ErrorCode:{0}", Ex.Message));
            }
            return result;
        }

        /// <summary>
        /// ScanAutoShowBatchSepratorResult
        /// </summary>
        /// <returns>bool</returns>
        public bool ScanAutoShowBatchSepratorResult()
        {
            bool result = true;
            try
            {
                // Shows the dialog modally, centred on the main window; any exception leaves the
                // result at its default true.
                ScanAutoShowBatchSepratorView subwindow = new ScanAutoShowBatchSepratorView();
                subwindow.Owner = App.mainWin;
                subwindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                result = subwindow.ShowDialog().Value;
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanAutoShowBatchSepratorResult.ErrorCode:{0}", Ex.Message));
            }
            return result;
        }

        /// <summary>
        /// Loads jobs from the storage server or from local storage, depending on m_bRunWithServer,
        /// then filters them by product type. ScanOnly keeps license number 0, VerifyOnly and
        /// scnVrfdExpt keep 1 or 2, and other types keep every job. Returns null if loading throws,
        /// or the list as far as it was filtered if filtering throws.
        /// </summary>
        public List<BatchManagerModel> GetBatchJobList(bool uploadReleasedExJob = false, bool bDeleteSuspendJob = true)
        {
            List<BatchManagerModel> ItemsList = null;
            try
            {
                BatchManagerModel batchManagerModel = new BatchManagerModel();
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    ItemsList = batchManagerModel.GetJobModelListFromStorageServer(IsSelectFromConfig: false, 
                        uploadReleasedExJob: uploadReleasedExJob, bDeleteSuspendJob: bDeleteSuspendJob);
                }
                else
                {
                    ItemsList = batchManagerModel.GetJobModelList(false);
                }                
                // Items are removed in place and i steps back, so the item that shifts into slot i
                // is checked too. For example, ScanOnly with licenses [1,0,2] removes the 1, keeps
                // the 0, then removes the 2, leaving [0].
                for (int i = 0; i < ItemsList.Count; i++)
                {
                    if (GlobalVariablesModel.GetPSCProductType() == PSCProductType.ScanOnly)
                    {
                        if (ItemsList[i].JobLicenseNum != 0)
                        {
                            ItemsList.Remove(ItemsList[i]);
                            --i;
                        }
                    }
                    else if (GlobalVariablesModel.GetPSCProductType() == PSCProductType.VerifyOnly)
                    {
                        if (ItemsList[i].JobLicenseNum != 1 && ItemsList[i].JobLicenseNum != 2)
                        {
                            ItemsList.Remove(ItemsList[i]);
                            --i;
                        }
                    }
                    else if (GlobalVariablesModel.GetPSCProductType() == PSCProductType.scnVrfdExpt)
                    {
                        if (ItemsList[i].JobLicenseNum != 1 && ItemsList[i].JobLicenseNum != 2)
                        {
                            ItemsList.Remove(ItemsList[i]);
                            --i;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetBatchJobList.ErrorCode:{0}", Ex.Message));
            }
            return ItemsList;
        }

        /// <summary>
        /// AutoShowNextBatchSepJob
        /// </summary>
        /// <param name="doAutoReview">doAutoReview</param>
        public void AutoShowNextBatchSepJob(bool doAutoReview = false)
        {
            try
            {
                // A top-level call starts a new skip list; recursive calls keep adding to it.
                if (!doAutoReview)
                {
                    lstAutoReviewJobID = new List<string>();
                }

                // The next job is opened as if it came from the batch manager.
                GlobalVariablesModel.m_ScanFromViewMode = Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER;
                int iIndex = -1;
                string strNextJobID = string.Empty;

                // SuspendItemsList is refreshed before the next ID is chosen, and the same list is
                // then passed to Review.
                SuspendItemsList = GetBatchJobList(uploadReleasedExJob: false, bDeleteSuspendJob: true);
                strNextJobID = GetNextBatchSepJobID();
                if (!string.IsNullOrEmpty(strNextJobID))
                {
                    // The index is the four-digit suffix of the chosen ID, and it stays -1 if no
                    // ID was returned.
                    iIndex = int.Parse(strNextJobID.Substring(strNextJobID.Length - 4, 4));
                }
                // A separated job is opened only with a positive index and a positive job number.
                // When the recycle flag is set, the index must also be below m_iBatchSepJobIDNo.
                if (iIndex > 0 && GlobalVariablesModel.m_iBatchSepJobIDNo > 0)
                {
                    if (!GlobalVariablesModel.m_bRecycleShowBatchSepJob || (GlobalVariablesModel.m_bRecycleShowBatchSepJob && iIndex < GlobalVariablesModel.m_iBatchSepJobIDNo))
                    {
                        BatchManagerViewModel VM = new BatchManagerViewModel();
                        // A new BatchManagerViewModel goes to setOldInstance before Review opens
                        // the job.
                        setOldInstance(VM);

                        LoggerPSC.Default.Info("WorkSpaceInstance.cs S0D001 " + strNextJobID);
                        bool bBatchIsEnable = Review(SuspendItemsList, strNextJobID, true);
                        LoggerPSC.Default.Info("WorkSpaceInstance.cs E0D001 " + strNextJobID);
                        // If Review reports the batch cannot be used, its ID is recorded and the
                        // method calls itself to try the next one. Success clears the list, and
                        // the return skips the fallback below.
                        if (!bBatchIsEnable)
                        {
                            lstAutoReviewJobID.Add(strNextJobID);
                            AutoShowNextBatchSepJob(doAutoReview: true);
                        }
                        else
                        {
                            lstAutoReviewJobID = new List<string>();
                        }
                        return;
                    }
                }

                // No separated job qualified, so the separated-job state is cleared. QC or index
                // terminals move to ordinary QC/Index jobs, with m_bIsInitial true only for that
                // call so GetNextBatchJobID chooses a state from the terminal settings.
                if (GlobalVariablesModel.settings.m_bQCTerminal || GlobalVariablesModel.settings.m_bIndexTerminal)
                {
                    GlobalVariablesModel.m_bIsInitial = true;
                    GlobalVariablesModel.m_iBatchSepJobIDNo = -1;
                    GlobalVariablesModel.m_bRecycleShowBatchSepJob = false;
                    GlobalVariablesModel.m_batchSepJobIDList = null;
                    AutoShowNextBatch(doAutoReview: false);
                    GlobalVariablesModel.m_bIsInitial = false;
                }
                else
                {
                    // Other terminals go to the browse view and leave only batch manager mode
                    // enabled.
                    GlobalVariablesModel.m_iBatchSepJobIDNo = -1;
                    GlobalVariablesModel.m_bRecycleShowBatchSepJob = false;
                    GlobalVariablesModel.m_batchSepJobIDList = null;
                    // BrowseView自動表示 VerifyOnlyの自動遷移処理
                    NavigateBrowseViewer();
                    if (App.mainWin != null)
                    {
                        App.mainWin.ScanMode.IsEnabled = false;
                        App.mainWin.QCMode.IsEnabled = false;
                        App.mainWin.IndexMode.IsEnabled = false;
                        App.mainWin.BatchManagerMode.IsEnabled = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AutoShowNextBatchSepJob.ErrorCode:{0}", Ex.Message));
            }
        }

        /// <summary>
        /// AutoShowNextBatch
        /// </summary>
        /// <param name="doAutoReview">doAutoReview</param>
        public void AutoShowNextBatch(bool doAutoReview = false)
        {
            try
            {
                // A top-level call starts a new skip list; recursive calls keep adding to it.
                if (!doAutoReview)
                {
                    lstAutoReviewJobID = new List<string>();
                }

                // SuspendItemsList is reloaded before each choice, so every call works from the
                // current job list.
                SuspendItemsList = GetBatchJobList(uploadReleasedExJob: false, bDeleteSuspendJob: true);
                string strNextJobID = GetNextBatchJobID();
                if (!string.IsNullOrEmpty(strNextJobID))
                {
                    BatchManagerViewModel VM = new BatchManagerViewModel();
                    setOldInstance(VM);

                    LoggerPSC.Default.Info("WorkSpaceInstance.cs S0D001 " + strNextJobID);
                    bool bBatchIsEnable = Review(SuspendItemsList, strNextJobID, true);
                    LoggerPSC.Default.Info("WorkSpaceInstance.cs E0D001 " + strNextJobID);
                    // A batch that Review rejects is recorded and the next one is tried by calling
                    // this method again. This continues until Review accepts one or
                    // GetNextBatchJobID returns nothing.
                    if (!bBatchIsEnable)
                    {
                        lstAutoReviewJobID.Add(strNextJobID);
                        AutoShowNextBatch(doAutoReview: true);
                    }
                    else
                    {
                        lstAutoReviewJobID = new List<string>();
                    }
                }
                else
                {
                    // With no job left in the QC or Index state, the QC/Index viewer is shown.
                    NavigateQCIndexViewer();
                }
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BatchManagerViewModel.ErrorCode:{0}", Ex.Message));
            }
        }

        /// <summary>
        /// GetNextBatchJobID
        /// </summary>
        public string GetNextBatchJobID()
        {
            // Returns an empty string when no job is found or on error.
            string strNextJobID = string.Empty;
            try
            {
                getMainWindowInstance();
                // On the first choice, a QC terminal tries QC jobs and falls back to INDEX only if
                // it is also an index terminal; an index-only terminal uses INDEX, and a terminal
                // that is neither returns empty. m_bBeforeIsQC records the state that was queried
                // last.
                if (GlobalVariablesModel.m_bIsInitial)
                {
                    if (GlobalVariablesModel.settings.m_bQCTerminal)
                    {
                        GlobalVariablesModel.m_bBeforeIsQC = true;
                        strNextJobID = GetNextBatchJobID(Convert.ToInt32(SuspendJobBean.JOB_STATE.QC).ToString());
                        if (string.IsNullOrEmpty(strNextJobID) && GlobalVariablesModel.settings.m_bIndexTerminal)
                        {
                            GlobalVariablesModel.m_bBeforeIsQC = false;
                            strNextJobID = GetNextBatchJobID(Convert.ToInt32(SuspendJobBean.JOB_STATE.INDEX).ToString());
                        }
                    }
                    else if (GlobalVariablesModel.settings.m_bIndexTerminal)
                    {
                        GlobalVariablesModel.m_bBeforeIsQC = false;
                        strNextJobID = GetNextBatchJobID(Convert.ToInt32(SuspendJobBean.JOB_STATE.INDEX).ToString());
                    }
                }
                else
                {
                    // Later calls stay on the state recorded in m_bBeforeIsQC. For example, after
                    // a QC+Index terminal fell back to INDEX, every later call queries INDEX jobs.
                    if (GlobalVariablesModel.m_bBeforeIsQC)
                    {
                        strNextJobID = GetNextBatchJobID(Convert.ToInt32(SuspendJobBean.JOB_STATE.QC).ToString());
                    }
                    else
                    {
                        strNextJobID = GetNextBatchJobID(Convert.ToInt32(SuspendJobBean.JOB_STATE.INDEX).ToString());
                    }
                }
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BatchManagerViewModel.ErrorCode:{0}", Ex.Message));
            }
            return strNextJobID;
        }
    }
}
