/*
 * Helpers for the workspace that read the scan channel's page list by position and use each page's
 * separator index, stream count and Filtered flag to find pages inside separator-delimited
 * documents, number them, and count displayed pages per multi-stream setting. Other members choose
 * stream counts from release settings or scanner sides, handle the image-file dialog, working
 * directories and free disk space, and turn a scanned page's temp file into WPF and GDI+ images.
 * Shared state is the ScanChannel page list plus several GlobalVariablesModel fields that these
 * methods both read and write. Most methods catch service faults and other exceptions, log them,
 * and return a default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Windows.Controls;

using System.Drawing;
using Model = TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// Provides some functions for WorkSpace class.
    /// </summary>
    public partial class WorkSpaceInstance
    {
        #region Method/Function
        /// <summary>
        /// Gets the previous document index in a scan job.
        /// </summary>
        /// <param name="iCurrentIndexInScanJob"> The current index in a scan job.</param>
        /// <param name="iIndex">The index.</param>
        /// <returns></returns>
        public int GetPreviousDocIndexInScanJob(int iCurrentIndexInScanJob, int iIndex, bool getFirstDoc = false)
        {
            // Returns the scan-job index of the page at position iIndex within an earlier
            // separator group, or -1. Only earlier pages with the same stream count as the
            // selected page are counted. Example: pages 0-2 have separator 1, pages 3-4 have
            // separator 2, the selected page 5 has separator 3, and all are filtered. With iIndex
            // 1 the matches are pages 1 and 4, so the result is 4, or 1 when getFirstDoc is true.
            PageInfo selectedPageInfo = null;
            int ret = -1;
            int nLastSeparatorIndex = -1;
            try
            {
                selectedPageInfo = ScanChannel.GetPageInfo(iCurrentIndexInScanJob);

                // A separator index of 1 or less means there is no earlier group to search, so ret
                // stays -1.
                if (selectedPageInfo != null && selectedPageInfo.SeparatorIndex > 1)
                {
                    int nPageCountInPrevDoc = -1;
                    for (int i = 0; i < iCurrentIndexInScanJob; i++)
                    {
                        PageInfo pageInfo = null;
                        pageInfo = ScanChannel.GetPageInfo(i);
                        if (selectedPageInfo != null && pageInfo != null && selectedPageInfo.StreamCount == pageInfo.StreamCount && selectedPageInfo.SeparatorIndex > pageInfo.SeparatorIndex)
                        {
                            // Pages of one group are consecutive, so a change in separator index
                            // starts a new group. The counter is reset to -1 so that the increment
                            // below gives the first page of each group position 0.
                            if (nLastSeparatorIndex != pageInfo.SeparatorIndex)
                            {
                                nPageCountInPrevDoc = -1;
                                nLastSeparatorIndex = pageInfo.SeparatorIndex;
                            }
                            nPageCountInPrevDoc++;

                            // Unfiltered pages still advance the position counter but can never be
                            // returned.
                            if (iIndex == nPageCountInPrevDoc && pageInfo.Filtered)
                            {
                                ret = i;
                                // Without getFirstDoc the scan goes on and later groups overwrite
                                // ret, so the match in the nearest earlier group wins. With
                                // getFirstDoc the scan stops at the first match, which is in the
                                // earliest group.
                                if (!getFirstDoc)
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else if (pageInfo != null && pageInfo.SeparatorIndex >= selectedPageInfo.SeparatorIndex)
                        {
                            // A page at or beyond the selected page's separator group ends the
                            // search, because every later page belongs to that group or to a later
                            // one.
                            break;
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // The fault detail carries the scan error code, which is logged and also shown to
                // the user. The general catch below only logs. In both cases the method returns
                // whatever ret holds at that point.
                LoggerPSC.Default.Error(String.Format("Failed to GetPrviousDocIndexInScanJob.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("GetPrviousDocIndexInScanJob:{0}", ex.Message));
            }
            return ret;
        }
     
        /// <summary>
        /// Gets the current page number in a scan job.
        /// </summary>
        /// <param name="iCurrentIndexInScanJob">The current index in a scan job.</param>
        /// <returns></returns>
        public int GetCurrentPageNoInDoc(int iCurrentIndexInScanJob)
        {
            // Gives the 1-based page number of the current page within its separator group by
            // walking backwards and counting earlier pages that match it. Example: pages 0-3 share
            // one separator index and stream count and are all filtered, so for index 3 the result
            // is 4.
            int iCount = 1;
            try
            {
                PageInfo currentPageInfo = ScanChannel.GetPageInfo(iCurrentIndexInScanJob);

                // Index 0, or a page the channel cannot supply, keeps the starting value of 1.
                if (currentPageInfo != null && iCurrentIndexInScanJob > 0)
                {
                    for (int i = iCurrentIndexInScanJob - 1; i >= 0; i--)
                    {
                        PageInfo pageInfo = ScanChannel.GetPageInfo(i);
                        // Only a filtered current page is counted against filtered neighbours with
                        // the same stream count. A page in the same group that fails these tests
                        // is skipped without ending the walk.
                        if (currentPageInfo != null && currentPageInfo.Filtered
                            && pageInfo != null && pageInfo.Filtered
                            && currentPageInfo.StreamCount == pageInfo.StreamCount
                            && currentPageInfo.SeparatorIndex == pageInfo.SeparatorIndex)
                        {
                            iCount++;
                        }
                        else if (currentPageInfo.SeparatorIndex != pageInfo.SeparatorIndex)
                        {
                            // The first page with a different separator index marks the start of
                            // the group, so the walk stops there.
                            break;
                        }
                    }
                }  
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetCurrentPageNoInDoc.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetCurrentPageNoInDoc.ErrorCode:{0}", ex.Message));
            }
            return iCount;
        }

        public int GetCurrentSharpLastIndexInScanJob(int iCurrentIndexInScanJob)
        {
            // Returns the highest index after the current page whose page is filtered and has the
            // same stream count as the filtered current page, or -1 if there is none.
            PageInfo currentPageInfo = null;
            int ret = -1;

            try
            {
                currentPageInfo = ScanChannel.GetPageInfo(iCurrentIndexInScanJob);
                if (currentPageInfo != null)
                {
                    int m = ScanChannel.GetPageCount();
                    // The loop counts down from the page count, so the first match it finds is the
                    // last such page in the job.
                    for (int i = m; i > iCurrentIndexInScanJob; i--)
                    {
                        PageInfo pageInfo = null;
                        pageInfo = ScanChannel.GetPageInfo(i);
                        if (currentPageInfo != null && currentPageInfo.Filtered
                            && pageInfo != null && pageInfo.Filtered
                            && currentPageInfo.StreamCount == pageInfo.StreamCount)
                        {
                            ret = i;
                            break;
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetCurrentSharpLastIndexInScanJob.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("GetCurrentSharpLastIndexInScanJob:{0}", ex.Message));
            }
            return ret;
        }

        public int GetDisplaySharpTotalPageCount()
        {
            // Counts every page whose stream count equals the current multi-stream number, whether
            // or not it is filtered. GetDisplaySharpPageCount below applies the same test but also
            // requires Filtered.
            int iCount = 0;
          
            try
            {
                PageInfo pageInfo = null;
                int iPageCount = ScanChannel.GetPageCount();
               
                if (iPageCount > 0)
                {
                    for (int i = 0; i < iPageCount; i++)
                    {
                        pageInfo = ScanChannel.GetPageInfo(i);
                        // Pages the channel returns as null are not counted. With no pages, the
                        // result is 0.
                        if (pageInfo != null && pageInfo.StreamCount == Model.GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                        {
                            iCount++;
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetDisplaySharpPageCount.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetDisplaySharpPageCount.ErrorCode:{0}", ex.Message));
            }
            return iCount;
        }
        /// <summary>
        /// Gets the count of displayed pages in the current multi stream.
        /// </summary>
        /// <returns></returns>
        public int GetDisplaySharpPageCount()
        {
            // Counts only filtered pages of the current multi-stream number, so the result is
            // never larger than GetDisplaySharpTotalPageCount for the same page list.
            int iCount = 0;
          
            try
            {
                PageInfo pageInfo = null;
                int iPageCount = ScanChannel.GetPageCount();
               
                if (iPageCount > 0)
                {
                    for (int i = 0; i < iPageCount; i++)
                    {
                        pageInfo = ScanChannel.GetPageInfo(i);
                        if (pageInfo != null && pageInfo.Filtered && pageInfo.StreamCount == Model.GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                        {
                            iCount++;
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetDisplaySharpPageCount.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetDisplaySharpPageCount.ErrorCode:{0}", ex.Message));
            }
            return iCount;
        }
        /// <summary>
        /// Gets the old maximum MultiStream.
        /// </summary>
        /// <returns></returns>
        public bool GetOldMaxMultiStream(ReleaseSettingsInfo release, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            // Writes the stream count implied by a release's settings into
            // GlobalVariablesModel.m_iOldMaxMultiStreamCount and reports success. The return value
            // reports only whether reading the settings succeeded. The count itself is available
            // only through the global field.
            int iOldmultiStreamNumber1 = 0;
            int iOldmultiStreamNumber2 = 0;
            // The field is reset before anything is read. A null release, or a single stack that
            // is not multi-image, therefore leaves it at MULTI_STREAM_1.
            Model.GlobalVariablesModel.m_iOldMaxMultiStreamCount = (int)DocumentTypeBean.MULTI_STREAM_TYPE.MULTI_STREAM_1;
            
            try
            {
                if (release != null)
                {
                    DocumentTypeBean.PIXEL_TYPE_KIND oldPixcelTypeKind1 = release.ReleaseSettingsInfoList[0].PixcelTypeKind;
                    iOldmultiStreamNumber1 = release.ReleaseSettingsInfoList[0].OutPutFileInfoList.Count;

                    // For a single stack, its output-file count is used only for MULTI_IMAGE, or
                    // for COLOR24 when the code sheet switches in multi-image style.
                    if (release.ReleaseSettingsInfoList.Count == (int)Model.GlobalVariablesModel.MULTI_STACK_KIND.STEP_1_MULTI_STACK)
                    {
                        if (oldPixcelTypeKind1 == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE ||
                            (oldPixcelTypeKind1 == DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24 &&
                            switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE))
                        {
                            Model.GlobalVariablesModel.m_iOldMaxMultiStreamCount = release.ReleaseSettingsInfoList[0].OutPutFileInfoList.Count;
                        }
                    }
                    else
                    {
                        // For two stacks, a stack that alone is MULTI_IMAGE decides the count.
                        // Otherwise the larger output-file count wins. Example: stack 1 is colour
                        // with 3 outputs and stack 2 is MULTI_IMAGE with 2 outputs, so the result
                        // is 2.
                        DocumentTypeBean.PIXEL_TYPE_KIND oldPixcelTypeKind2 = release.ReleaseSettingsInfoList[1].PixcelTypeKind;
                        iOldmultiStreamNumber2 = release.ReleaseSettingsInfoList[1].OutPutFileInfoList.Count;
                        if (oldPixcelTypeKind1 == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE && oldPixcelTypeKind2 != DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE)
                        {
                            Model.GlobalVariablesModel.m_iOldMaxMultiStreamCount = iOldmultiStreamNumber1;
                        }
                        else if (oldPixcelTypeKind1 != DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE && oldPixcelTypeKind2 == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE)
                        {
                            Model.GlobalVariablesModel.m_iOldMaxMultiStreamCount = iOldmultiStreamNumber2;
                        }
                        else if (iOldmultiStreamNumber1 >= iOldmultiStreamNumber2)
                        {
                            // A tie between the two counts also takes the first stack's count.
                            Model.GlobalVariablesModel.m_iOldMaxMultiStreamCount = iOldmultiStreamNumber1;
                        }
                        else
                        {
                            Model.GlobalVariablesModel.m_iOldMaxMultiStreamCount = iOldmultiStreamNumber2;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A settings list with too few entries throws while being indexed, and the method
                // then returns false.
                LoggerPSC.Default.Error(String.Format("Failed to GetOldMaxMultiStream."), ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Gets the maximum stream count in document list.
        /// </summary>
        /// <returns></returns>
        public int GetMaxStreamCount()
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            
            // Finds the largest stream count among filtered pages. The result is 1 when the job
            // has no pages, and 0 when pages exist but none is filtered.
            PageInfo pageinfo = null;
            int[] max;
            int pageCount = 0;
            int iCount = 1;
            try
            {
                pageCount = ScanChannel.GetPageCount();
                // One slot is allocated per page. Slots for unfiltered or missing pages keep their
                // default of 0 and so never raise the maximum.
                max = new int[pageCount];
                for (int i = 0; i < pageCount; i++)
                {
                    pageinfo = ScanChannel.GetPageInfo(i);
                    if (pageinfo != null && pageinfo.Filtered)
                    {
                        max[i] = pageinfo.StreamCount;
                        // When a MULTI_STREAM_3 page is found, the scan stops early, since the
                        // code takes that as the maximum it needs to look for.
                        if (max[i] == (int)DocumentTypeBean.MULTI_STREAM_TYPE.MULTI_STREAM_3)
                        {
                            break;
                        }
                    }
                }
                if (max.Count() > 0)
                {
                    // Example: filtered stream counts {1, 2, 0, 2} give 2.
                    iCount = max.Max();
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetMaxStreamCount.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetMaxStreamCount.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
            return iCount;
        }
        /// <summary>
        ///  Gets the current page Max StreamCount.
        /// </summary>
        /// <returns></returns>
        public int GetCurrentPageMaxStreamCount(int iSelectIndex)
        {
            // Returns the scanner's stream count for the side of the selected page. Any side other
            // than FRONT_SIDE uses the back-side count. A missing page or a failure returns
            // MULTI_STREAM_1.
            PageInfo pageinfo = null;
            int stream = (int)DocumentTypeBean.MULTI_STREAM_TYPE.MULTI_STREAM_1;
            try
            {
                pageinfo = ScanChannel.GetPageInfo(iSelectIndex);
                if (pageinfo != null)
                {
                    if (pageinfo.PageSide == PageInfo.PAGE_SIDE.FRONT_SIDE)
                    {
                        stream = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.FRONT_SIDE);
                    }
                    else
                    {
                        stream = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.BACK_SIDE);
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetCurrentPageMaxStreamCount.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetCurrentPageMaxStreamCount.Error:{0}", ex.Message));
            }
            return stream;
        }
        /// <summary>
        /// Open the local OR external file.
        /// </summary>
        /// <returns></returns>
        public string[] OpenLocalFileDialog()
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Shows a multi-select image picker and returns the chosen paths, or null on cancel,
            // on an over-long path, or on error.
            OpenFileDialog fileDialog = new OpenFileDialog();
            try
            {
                fileDialog.ShowHelp = false;
                fileDialog.RestoreDirectory = false;
                fileDialog.Multiselect = true;
                fileDialog.DefaultExt = "*.*";
                // The starting folder and filter come from globals that a successful pick updates,
                // so the dialog reopens where the user last was.
                fileDialog.InitialDirectory = Model.GlobalVariablesModel.m_strFileOpenDirectory;
                fileDialog.FilterIndex = Model.GlobalVariablesModel.m_iPreOpenFileType;
                // The filter string holds four pairs: bitmap, TIFF, JPEG, and a localized label
                // for all three types. FilterIndex is 1-based over these pairs.
                fileDialog.Filter = "Windows bitmap (*.bmp)|*.bmp|Tagged Image File Format (*.tif)|*.tif|JPEG File (*.jpg)|*.jpg|" + Properties.Strings.strAllImageFileFormatLite + "|*.bmp;*.tif;*.jpg";
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string[] filenames = fileDialog.FileNames;
                    // CheckFileExists defaults to true for OpenFileDialog, so this branch runs
                    // unless the property is changed.
                    if (fileDialog.CheckFileExists == true)
                    {
                        for (int i = 0; i < filenames.Length; i++)
                        {
                            // Each path's length is measured in bytes, not characters. A single
                            // path over 200 bytes rejects the whole selection after an error
                            // message.
                            int nPath = Utilities.Instance.GetBytesLengthOfString(filenames[i]);
                            if (nPath > 200)
                            {
                                string message = Properties.Strings.MsgFailedToInsertFile;
                                Utilities.Instance.PSCMessageBox(message, Const.MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);
                                LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
                                return null;
                            }
                        }

                        if (filenames[0] != "")
                        {
                            // The folder of the first chosen file and the filter in use are saved
                            // as the defaults for the next call.
                            Model.GlobalVariablesModel.m_strFileOpenDirectory = Path.GetDirectoryName(filenames[0]);
                            Model.GlobalVariablesModel.m_iPreOpenFileType = fileDialog.FilterIndex;
                        }
                        LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return filenames;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("fileDialog:{0}", ex.Message));
            }
            finally
            {
                // The finally block disposes the dialog on every path, including the early returns
                // inside the try.
                fileDialog.Dispose();
            }
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
            return null;
        }
        /// <summary>
        /// Creat the target directory.
        /// </summary>
        /// <param name="path"> Directory path.</param>
        public void DirectoryCreat(string path)
        {
            // Always leaves an empty directory at path, because an existing directory and all its
            // contents are deleted first. Unlike DirectoryDelete, a failure is logged and then
            // rethrown to the caller.
            try
            {
                // Determine whether the directory exists.
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                // Try to create the directory.
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("failed to CreateDirectory ({0}).ErrorMessage:{1}", path, ex.Message));
                throw ex;
            }
        }

        /// <summary>
        /// Deltete the target directory.
        /// </summary>
        /// <param name="path"> Directory path.</param>
        public void DirectoryDelete(string path)
        {
            // Deletes the directory recursively if it exists. Errors are logged and swallowed, so
            // callers cannot tell whether the deletion succeeded.
            try
            {
                // Determine whether the directory exists.
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("failed to DirectoryDelete ({0}).ErrorMessage:{1}", path, ex.Message));
            }
        }

        /// <summary>
        /// Check If it is two sides different.
        /// </summary>
        /// <returns></returns>
        public bool CheckTwoSidesDifferent()
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Both counts start at MULTI_STREAM_1. If a read fails, that side keeps the default
            // and the comparison still runs.
            int selectedMuliStreamNumber = (int)DocumentTypeBean.MULTI_STREAM_TYPE.MULTI_STREAM_1;
            int selectedMuliStreamNumber1 = (int)DocumentTypeBean.MULTI_STREAM_TYPE.MULTI_STREAM_1;
            try
            {
                selectedMuliStreamNumber = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.FRONT_SIDE);
                selectedMuliStreamNumber1 = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.BACK_SIDE);
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to get scanning type. ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to CheckTwoSidesDifferent.ErrorCode:{0}", ex.Message));
            }
            // True means the front and back sides scan with different stream counts.
            // GetMovedMultiImageList uses this to decide which side's count applies.
            if (selectedMuliStreamNumber != selectedMuliStreamNumber1)
            {
                LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
                return true;
            }
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
            return false;
        }

        /// <summary>
        /// Check if disk freespace is free or not.
        /// </summary>
        /// <param name="strDirName">Directory Name.</param>
        /// <returns></returns>
        public bool CheckDiskFreeSpace(string strDirName)
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Reports whether the drive holding strDirName has more than 1,024,000 bytes
            // available. Example: 1,024,000 bytes free returns false, and 1,024,001 returns true.
            ulong FreeBytesAvailable = 0;
            ulong TotalNumberOfBytes = 0;
            ulong TotalNumberOfFreeBytes = 0;
            string strRootPath = "";
            try
            {
                // GetDiskFreeSpaceEx is queried on the root of the path, for example "C:\" for
                // "C:\work\scan". FreeBytesAvailable is the space available to the calling user,
                // which can be less than the drive's total free bytes.
                strRootPath = Path.GetPathRoot(strDirName);
                GetDiskFreeSpaceEx(strRootPath, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes);
                if (FreeBytesAvailable <= 1024000)
                {
                    LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an invalid path, is reported as not enough space.
                LoggerPSC.Default.Error(ex.Message);
                return false;
            }
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }
        /// <summary>
        /// Paste to separator.
        /// </summary>
        public void Worker_PasteToSeparatorWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // This is a BackgroundWorker DoWork handler and runs off the UI thread. It asks
                // the channel to paste the held page or pages at index 0.
                ScanChannel.PastePage(0);
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_PasteToSeparatorWork.ErrorCode:{0}", ex.Detail.ErrorCode));
                // The error dialog must be created on the UI thread, so it is sent to the main
                // window's dispatcher. The string argument is unused.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PASTE_SEPARATE, false);
                }), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_PasteToSeparatorWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// Get the total count in one-click cutting.
        /// </summary>
        /// <param name="pageIndexList"> Page index list.</param>
        /// <param name="iSelectedIndexInScanJob">The index of query.</param>
        /// <param name="iInsertIndex">Insert index.</param>
        /// <returns></returns>
        public int GetMovedMultiImageList(List<int> pageIndexList, int iSelectedIndexInScanJob, int iInsertIndex)
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Adds to pageIndexList the consecutive indices of the page group that starts at the
            // selected page. The group size is the stream count of the relevant scan side.
            // Example: 3 front streams, selected index 5 and insert index 10 add 5, 6 and 7 and
            // return 3. With insert index 2, the same indices are added but 0 is returned.
            int count = 0;
            try
            {
                int pagenum1 = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.FRONT_SIDE);
                int pagenum2 = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.BACK_SIDE);
                PageInfo pageInfo = null;
                pageInfo = ScanChannel.GetPageInfo(iSelectedIndexInScanJob);

                // When both sides use the same stream count, the front count serves for any page.
                // Otherwise the selected page's side decides.
                if (!CheckTwoSidesDifferent())
                {
                    for (int i = iSelectedIndexInScanJob; i < iSelectedIndexInScanJob + pagenum1; i++)
                    {
                        // The count grows only when the insert point lies after the selection, so
                        // it equals the number of indices added or stays 0.
                        if (iSelectedIndexInScanJob < iInsertIndex)
                        {
                            count++;
                        }
                        pageIndexList.Add(i);
                    }
                }
                else if (pageInfo != null && pageInfo.PageSide == PageInfo.PAGE_SIDE.FRONT_SIDE)
                {
                    for (int i = iSelectedIndexInScanJob; i < iSelectedIndexInScanJob + pagenum1; i++)
                    {
                        if (iSelectedIndexInScanJob < iInsertIndex)
                        {
                            count++;
                        }
                        pageIndexList.Add(i);
                    }
                }
                else
                {
                    for (int i = iSelectedIndexInScanJob; i < iSelectedIndexInScanJob + pagenum2; i++)
                    {
                        if (iSelectedIndexInScanJob < iInsertIndex)
                        {
                            count++;
                        }
                        pageIndexList.Add(i);
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetMovedMultiImageList.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.EDIT, false);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetMovedMultiImageList.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
            return count;
        }
        /// <summary>
        /// Create a bitmap image.
        /// </summary>
        /// <param name="pageNumber">Page number.</param>
        /// <returns></returns>
        public System.Drawing.Image createBitmapImage(int pageNumber)
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Converts a scanned page into a GDI+ image by encoding its WPF bitmap as PNG into
            // memory and decoding that PNG.
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            System.IO.MemoryStream pngStream = new System.IO.MemoryStream();
            BitmapImage bit = new BitmapImage();
            System.Drawing.Image image = null;
            try
            {
                // GetImageDataFromScan also passes the bitmap to ViewImageInstance.setImage, so
                // this call changes the viewer as well.
                bit = GetImageDataFromScan(pageNumber);
                if (bit != null)
                {
                    encoder.Frames.Add(BitmapFrame.Create(bit));
                    encoder.Save(pngStream);
                }
                // If no bitmap was produced, the stream is empty, FromStream throws, and the catch
                // returns null. Image.FromStream needs its stream kept open for the image's
                // lifetime, so pngStream is not disposed here.
                image = System.Drawing.Image.FromStream(pngStream);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Create BitmapImage failed:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
            return image;
        }

        /// <summary>
        /// Gets the Image data from scan.
        /// </summary>
        /// <param name="iPageIndex">Page index.</param>
        /// <returns></returns>
        public BitmapImage GetImageDataFromScan(int iPageIndex)
        {
            // Loads a page's temp file into a BitmapImage, lowering the decode size for large or
            // high-resolution scans.
            BitmapImage image = null;
            try
            {
                double dblRate = 1;
                int nScnningMax = 400;

                PageInfo pageinfo = ScanChannel.GetPageInfo(iPageIndex);
                image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole file at EndInit, so the file is not held open afterwards.
                // IgnoreImageCache makes a rewritten temp file at the same path load fresh.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                image.UriSource = new Uri(pageinfo.TempFilePath);

                int max = 0;
                if (pageinfo.Width > pageinfo.Height)
                {
                    max = pageinfo.Width;
                }
                else
                {
                    max = pageinfo.Height;
                }

                // A long side of more than 16.5 inches at ResolutionX, scanned above 150 dpi, is
                // decoded at about 150 dpi. Example: 300 dpi and 6000 pixels exceeds 4950, so the
                // rate is 2 and the image decodes at 3000 pixels.
                if (max > 16.5 * pageinfo.ResolutionX && pageinfo.ResolutionX > 150)
                {
                    dblRate = pageinfo.ResolutionX / 150.0;
                }
                else if (pageinfo.ResolutionX > nScnningMax && pageinfo.ResolutionY > nScnningMax)
                {
                    // Otherwise, scans above 400 dpi on both axes are decoded at about 400 dpi.
                    // Example: 600 dpi at 5100x7014 gives a rate of 1.5 and decodes at 3400x4676.
                    dblRate = pageinfo.ResolutionX / (double)nScnningMax;
                }

                //For improving the loading speed for zoom out display.
                if (dblRate != 1)
                {
                    int decodePixelWidth = (int)(pageinfo.Width / dblRate);
                    int decodePixelHeight = (int)(pageinfo.Height / dblRate);

                    // Both decode sizes are divided by the same rate, so the aspect ratio is kept.
                    // They must be set before EndInit to take effect.
                    image.DecodePixelWidth = decodePixelWidth;
                    image.DecodePixelHeight = decodePixelHeight;
                }

                image.EndInit();

                ViewImageInstance.setImage(image);
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetImageDataFromScan.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetImageDataFromScan.ErrorCode:{0}", ex.Message));
            }
            return image;
        }
        /// <summary>
        /// Gets the scroll viewer.
        /// </summary>
        /// <param name="o">DependencyObject.</param>
        /// <returns></returns>
        public DependencyObject GetScrollViewer(DependencyObject o)
        {
            // Depth-first search of the visual tree for the first ScrollViewer, with o itself
            // checked first. Null is returned if none is found, including when o has no visual
            // children yet.
            try
            {
                if (o is ScrollViewer)
                { return o; }

                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(o); i++)
                {
                    var child = System.Windows.Media.VisualTreeHelper.GetChild(o, i);

                    // The first non-null result from a child subtree is returned at once, so
                    // earlier children take priority over later ones.
                    var result = GetScrollViewer(child);
                    if (result == null)
                    {
                        continue;
                    }
                    else
                    {
                        return result;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetScrollViewer.ErrorCode:{0}", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// ReGet the pageinfo while height is zero.
        /// </summary>
        /// <param name="pageInfo"> The pageinfo.</param>
        public void ReGetPageInfo(ref PageInfo pageInfo)
        {
            // Any zero among height, width, resolutions or bit count means the info is incomplete.
            // The info is then fetched once more by its PageIndex and replaces the caller's
            // variable through ref. A null input is left as it is. Exceptions are not caught here,
            // so they reach the caller.
            if (pageInfo != null)
            {
                if (pageInfo.Height == 0 || pageInfo.Width == 0 || pageInfo.ResolutionX == 0 || pageInfo.ResolutionY == 0 || pageInfo.BitCount == 0)
                {
                    pageInfo = ScanChannel.GetPageInfo(pageInfo.PageIndex);
                }
            }
        }
        #endregion
    }
}
