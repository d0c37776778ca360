/*
 * Checks a batch folder name given on the command line, builds batch output paths, and converts
 * page positions between the scan job's full page list and its filtered per-stream views. The
 * folder check runs its tests in a fixed order and clears
 * GlobalVariablesModel.m_strCommandLineBatchFolder on the first failure, so callers see a rejected
 * name as an empty string. Every page lookup reads ScanChannel through GetPageCount and
 * GetPageInfo and selects pages by their Filtered flag, their StreamCount and, for documents,
 * their SeparatorIndex. The stream to match is either
 * GlobalVariablesModel.m_iCurrentMultiStreamNumber or the StreamCount of a starting page. In each
 * page lookup a FaultException with a PSCProcException detail opens the common scan error dialog
 * as MANUAL_INPUT, and any other exception is only logged; both leave the method's initial result
 * in place.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// WorkSpace Instance 
    /// </summary>
    public partial class WorkSpaceInstance
    {
        #region NG文字のチェック
        /// <summary>
        /// NG文字checkメソッド
        /// </summary>
        public void CheckCommandLineBatchFolderString()
        {
            // Tests the trimmed command-line folder in this order: the NG-character check, the
            // Unicode check, the same-file check for each enabled destination, and the Windows
            // reserved-device check. Each failure shows an error box, blanks the global folder
            // name and returns at once, so later tests never see a rejected name. The button set
            // passed to the message box is YesNo, but the answer is discarded, so either button
            // leads to the same result.
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:Start");

            bool retValue = true;
            try
            {
                // Only space characters are trimmed, so tabs or other whitespace remain. The
                // trimmed value is written back to the global, which means every later check and
                // every later reader of the global sees the trimmed name.
                GlobalVariablesModel.m_strCommandLineBatchFolder = GlobalVariablesModel.m_strCommandLineBatchFolder.Trim(' ');
                // A false result here means the name failed the NG-character test, and the name is
                // then inserted into the MsgNgCharacter text.
                retValue = Utilities.Instance.CheckNGCharRecter(GlobalVariablesModel.m_strCommandLineBatchFolder);

                if (retValue == false)
                {
                    LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

                    string message = string.Format(Properties.Strings.MsgNgCharacter, GlobalVariablesModel.m_strCommandLineBatchFolder);
                    Utilities.Instance.PSCMessageBox(
                                message,
                                Const.MESSAGE_TYPE.ERROR,
                                System.Windows.MessageBoxButton.YesNo, null);

                    // The global is blanked, not left as is, because the empty string is the only
                    // signal of rejection that this void method leaves for its caller.
                    GlobalVariablesModel.m_strCommandLineBatchFolder = string.Empty;
                    return;
                }

                // retValue is reused across all the checks. If this check passes, retValue stays
                // true and the same-file checks below start from true.
                retValue = Utilities.Instance.CheckUnicodeChar(GlobalVariablesModel.m_strCommandLineBatchFolder);

                if (retValue == false)
                {
                    LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

                    string message = string.Format(Properties.Strings.MsgUnSupportChar, GlobalVariablesModel.m_strCommandLineBatchFolder);
                    Utilities.Instance.PSCMessageBox(
                                message,
                                Const.MESSAGE_TYPE.ERROR,
                                System.Windows.MessageBoxButton.YesNo, null);
                    GlobalVariablesModel.m_strCommandLineBatchFolder = string.Empty;
                    return;
                }

                // Entries 0, 1 and 2 of m_FolderAndSchemaSettingList are checked one after
                // another. A list shorter than three entries throws, which the catch below treats
                // as a rejection. A destination is tested only when its m_bUseOutputFolder is true
                // and its output folder contains neither '<' nor '>'. For a skipped destination,
                // retValue keeps its earlier value. The path tested is the full path that
                // GetBatchFolderPath builds for the same index.
                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_bUseOutputFolder == true)
                {
                    string strDestination_File_Image = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strOutputFolder;
                    if (!strDestination_File_Image.Contains('<') && !strDestination_File_Image.Contains('>'))
                        retValue = Utilities.Instance.CheckSameFile(GetBatchFolderPath(0, GlobalVariablesModel.m_strCommandLineBatchFolder));
                }

                // The retValue == true guard keeps an earlier same-file failure from being
                // overwritten by a later destination that passes.
                if (retValue == true && GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_bUseOutputFolder == true)
                {
                    string strDestination_Xml = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_strOutputFolder;
                    if (!strDestination_Xml.Contains('<') && !strDestination_Xml.Contains('>'))
                        retValue = Utilities.Instance.CheckSameFile(GetBatchFolderPath(1, GlobalVariablesModel.m_strCommandLineBatchFolder));
                }

                if (retValue == true && GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_bUseOutputFolder == true)
                {
                    string strDestination_PDFImage = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_strOutputFolder;
                    if (!strDestination_PDFImage.Contains('<') && !strDestination_PDFImage.Contains('>'))
                        retValue = Utilities.Instance.CheckSameFile(GetBatchFolderPath(2, GlobalVariablesModel.m_strCommandLineBatchFolder));
                }

                // This single branch reports a failure from any of the three destinations with one
                // shared message and does not name the destination.
                if (retValue == false)
                {
                    LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

                    Utilities.Instance.PSCMessageBox(
                                Properties.Strings.MsgSameFileName,
                                Const.MESSAGE_TYPE.ERROR,
                                System.Windows.MessageBoxButton.YesNo, null);
                    GlobalVariablesModel.m_strCommandLineBatchFolder = string.Empty;
                    return;
                }

                // Windowsの予約デバイスチェック
                retValue = Utilities.Instance.CheckFileNameWindowsDevice(GlobalVariablesModel.m_strCommandLineBatchFolder);
                if (retValue == false)
                {
                    LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

                    string message = string.Format(Properties.Strings.MsgNGWindowsDevice, GlobalVariablesModel.m_strCommandLineBatchFolder);
                    Utilities.Instance.PSCMessageBox(
                                message,
                                Const.MESSAGE_TYPE.ERROR,
                                System.Windows.MessageBoxButton.YesNo, null);

                    GlobalVariablesModel.m_strCommandLineBatchFolder = string.Empty;
                    return;
                }
                LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");
            }
            catch (Exception ex)
            {
                // Any exception, for example a null folder string or a short destination list, is
                // treated as a failed check: the global is blanked so the name is not used, and
                // only the exception message is logged.
                GlobalVariablesModel.m_strCommandLineBatchFolder = string.Empty;
                LoggerPSC.Default.Error(string.Format("Failed to BtnOkCmd.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");
        }
        #endregion

        #region UpdateAndSaveBatchProfile
        /// <summary>
        /// Passes the edited batch folder text to ScanChannel.UpdateManualInputBatchFolder together
        /// with the shared document type bean. The bean is passed by ref, so after the call
        /// GlobalVariablesModel.documentTypeBean may refer to a different object, and callers
        /// should read it again rather than keep an older reference. No value is returned, and the
        /// caller cannot tell whether the update succeeded.
        /// </summary>
        public void UpdateAndSaveBatchProfile(string strTxtEditableString)
        {
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:Start");

            try
            {
                // Update edit information
                ScanChannel.UpdateManualInputBatchFolder(ref GlobalVariablesModel.documentTypeBean, strTxtEditableString);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
                // A channel fault gets both the common dialog and a log entry. A non-fault
                // exception below is only logged, so the user sees nothing in that case.
                LoggerPSC.Default.Error(string.Format("Failed to UpdateAndSaveBatchProfile.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateAndSaveBatchProfile.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");
        }
        #endregion

        #region GetBatchFolderPath
        /// <summary>
        /// Get Batch Folder Path
        /// </summary>
        /// <param name="iIndex">iIndex</param>
        /// <param name="strTxtEditableString">strTxtEditableString</param>
        /// <returns>return batchFolderPath</returns>
        public string GetBatchFolderPath(int iIndex, string strTxtEditableString)
        {
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:Start");

            // If Trim throws because the text is null, the empty string is returned. If the
            // Combine step throws, for example on a bad index, the trimmed name alone is returned
            // and is not a full path. Callers such as CheckCommandLineBatchFolderString receive
            // the value either way.
            string strTempFolderPath = string.Empty;
            // Trailing backslashes are removed from the destination folder before Path.Combine,
            // which then adds exactly one separator. Example: folder "D:\Out\" and text " Batch01
            // " give "D:\Out\Batch01". Path.Combine returns the second part alone when that part
            // is rooted, so a rooted folder name replaces the destination folder.
            try
            {
                // remove surrounding space
                strTempFolderPath = strTxtEditableString.Trim(' ');
                // Batch save folder path
                strTempFolderPath = System.IO.Path.Combine(GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iIndex].m_strOutputFolder.TrimEnd('\\'), strTempFolderPath);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetBatchFolderPath.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

            return strTempFolderPath;
        }
        #endregion

        #region GetCurrentIndex
        /// <summary>
        /// Display current page number . 
        /// </summary>
        /// <returns>Page No </returns>
        public int GetCurrentIndex(int iCurrentIndexInScanJob)
        {
            // Converts a scan-job index into a zero-based position among the filtered pages of the
            // current stream. The page at the index itself is never counted.
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:Start");

            int iCurrentIndex = 0;
            try
            {
                //　Total page number
                int pageCount = ScanChannel.GetPageCount();
                // The count starts from whichever end of the job is closer. Example with pageCount
                // 10: for index 3 the matching pages among 0 to 2 are counted, so two matches give
                // position 2. For index 7 the matching pages among 8 and 9 are counted, for
                // example 2, and with a total of 8 the result is 8 − 2 − 1 = 5.
                if (iCurrentIndexInScanJob <= (pageCount / 2))
                {
                    for (int i = iCurrentIndexInScanJob - 1; i >= 0; i--)
                    {
                        PageInfo pageInfo = null;
                        pageInfo = ScanChannel.GetPageInfo(i);
                        if (pageInfo != null && pageInfo.Filtered && pageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                        {
                            iCurrentIndex++;
                        }
                    }
                }
                else
                {
                    for (int i = iCurrentIndexInScanJob + 1; i <= pageCount - 1; i++)
                    {
                        PageInfo pageInfo = null;
                        pageInfo = ScanChannel.GetPageInfo(i);
                        if (pageInfo != null && pageInfo.Filtered && pageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                        {
                            iCurrentIndex++;
                        }
                    }
                    // The total is stored in GlobalVariablesModel.m_iDisplaySharpTotalCount, but
                    // only on this branch. A lookup from the first half leaves the global
                    // unchanged.
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = GetDisplaySharpPageCount();
                    iCurrentIndex = (GlobalVariablesModel.m_iDisplaySharpTotalCount - iCurrentIndex) - 1;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentIndex.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("GetCurrentNumber:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

            // Get page number 
            return iCurrentIndex;
        }
        #endregion

        #region GetCurrentIndexInTotalPage
        /// <summary>
        /// Same two-ended count as GetCurrentIndex, but without the Filtered requirement. Every
        /// page of the current stream is counted, so the result is a position among all of that
        /// stream's pages. The backward branch subtracts from GetDisplaySharpTotalPageCount and
        /// does not update any global.
        /// </summary>
        public int GetCurrentIndexInTotalPage(int iCurrentIndexInScanJob)
        {
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:Start");

            int iCurrentIndex = 0;
            try
            {
                //　Total page number
                int pageCount = ScanChannel.GetPageCount();
                if (iCurrentIndexInScanJob <= (pageCount / 2))
                {
                    for (int i = iCurrentIndexInScanJob - 1; i >= 0; i--)
                    {
                        PageInfo pageInfo = null;
                        pageInfo = ScanChannel.GetPageInfo(i);
                        if (pageInfo != null && pageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                        {
                            iCurrentIndex++;
                        }
                    }
                }
                else
                {
                    for (int i = iCurrentIndexInScanJob + 1; i <= pageCount - 1; i++)
                    {
                        PageInfo pageInfo = null;
                        pageInfo = ScanChannel.GetPageInfo(i);
                        if (pageInfo != null && pageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                        {
                            iCurrentIndex++;
                        }
                    }
                    // Example: pageCount 6 and index 4 (4 > 3). If page 5 is in the current stream
                    // the count is 1, and with a total of 3 the result is 3 − 1 − 1 = 1.
                    int iTempCount = GetDisplaySharpTotalPageCount();
                    iCurrentIndex = (iTempCount - iCurrentIndex) - 1;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentIndex.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("GetCurrentNumber:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

            // Get page number 
            return iCurrentIndex;
        }
        #endregion

        #region GetCurrentIndexInScanJob
        /// <summary>
        /// Get Current Index In ScanJob
        /// </summary>
        /// <param name="iIndex">iIndex</param>
        /// <returns>Return Current Index In ScanJob</returns>
        public int GetCurrentIndexInScanJob(int iIndex)
        {
            // This is the reverse of GetCurrentIndex. It walks the job from the start and returns
            // the scan-job index of the iIndex-th filtered page (counting from zero) in the
            // current stream. If there are fewer matches, or iIndex is negative, the initial 0 is
            // returned, and that value cannot be told apart from a match at page 0.
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:Start");
            int iCurrentIndex = 0;
            try
            {
                int iPageCountInScanJob = ScanChannel.GetPageCount();
                // The counter starts at −1 so that the first matching page has position 0.
                // Example: matches at indices 2, 5 and 9 with iIndex 1 return 5.
                int iPageCounter = -1;
                for (int i = 0; i < iPageCountInScanJob; i++)
                {
                    PageInfo pageInfo = null;
                    pageInfo = ScanChannel.GetPageInfo(i);
                    if (pageInfo != null && pageInfo.Filtered && pageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                    {
                        iPageCounter++;
                        if (iPageCounter == iIndex)
                        {
                            iCurrentIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentIndex.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("GetCurrentNumber:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

            // Get page number 
            return iCurrentIndex;
        }
        #endregion

        #region GetNextIndexInScanJob
        /// <summary>
        /// Get Next Index In ScanJob
        /// </summary>
        /// <param name="iCurrentIndexInScanJob">iCurrentIndexInScanJob</param>
        /// <returns>Return Next Index In ScanJob</returns>
        public int GetNextIndexInScanJob(int iCurrentIndexInScanJob)
        {
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:Start");

            PageInfo pageInfoCurrent = null;
            int iTemp = -1;
            try
            {
                // The stream is taken from the current page, not from the global stream number.
                // The current page must be filtered itself; otherwise no later page can match and
                // −1 is returned.
                pageInfoCurrent = ScanChannel.GetPageInfo(iCurrentIndexInScanJob);
                int iPageCountInScanJob = ScanChannel.GetPageCount();
                for (int i = iCurrentIndexInScanJob + 1; i <= iPageCountInScanJob - 1; i++)
                {
                    PageInfo pageInfoNext = null;
                    pageInfoNext = ScanChannel.GetPageInfo(i);
                    // Returns the first later page that is filtered and has the same StreamCount.
                    // Example: current page 4 with StreamCount 2, page 5 unfiltered, page 6
                    // filtered with StreamCount 2: the result is 6. When no such page exists the
                    // result is −1.
                    if (pageInfoCurrent != null && pageInfoCurrent.Filtered && pageInfoNext != null && pageInfoNext.Filtered && pageInfoCurrent.StreamCount == pageInfoNext.StreamCount)
                    {
                        iTemp = i;
                        break;
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetNextIndexInScanJob.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("GetNextIndexInScanJob:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

            return iTemp;
        }
        #endregion

        #region GetNextScanJobIndexInTotalPage
        /// <summary>
        /// Forward neighbour search like GetNextIndexInScanJob, but the Filtered flag is ignored on
        /// both pages. The result is the next page of the same stream in the full job, or −1 when
        /// there is none or the current page is null.
        /// </summary>
        public int GetNextScanJobIndexInTotalPage(int iCurrentIndexInScanJob)
        {
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:Start");

            PageInfo pageInfoCurrent = null;
            int iTemp = -1;
            try
            {
                pageInfoCurrent = ScanChannel.GetPageInfo(iCurrentIndexInScanJob);
                int iPageCountInScanJob = ScanChannel.GetPageCount();
                for (int i = iCurrentIndexInScanJob + 1; i <= iPageCountInScanJob - 1; i++)
                {
                    PageInfo pageInfoNext = null;
                    pageInfoNext = ScanChannel.GetPageInfo(i);
                    // Only the null checks and the StreamCount comparison decide the match here,
                    // so unfiltered pages are also returned.
                    if (pageInfoCurrent != null && pageInfoNext != null && pageInfoCurrent.StreamCount == pageInfoNext.StreamCount)
                    {
                        iTemp = i;
                        break;
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetNextIndexInScanJob.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("GetNextIndexInScanJob:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

            return iTemp;
        }
        #endregion

        #region GetPreviousIndexInScanJob   
        /// <summary>
        /// Get Previous Index In ScanJob
        /// </summary>
        /// <param name="iCurrentIndexInScanJob">iCurrentIndexInScanJob</param>
        /// <returns>Return Previous Index In ScanJob</returns>
        public int GetPreviousIndexInScanJob(int iCurrentIndexInScanJob)
        {
            // Backward version of GetNextIndexInScanJob. It walks from the page before the current
            // one down to 0 and returns the nearest page that is filtered and has the current
            // page's StreamCount, or −1. This method writes no Start or End debug entries.
            PageInfo pageInfoCurrent = null;
            int iTemp = -1;
            try
            {
                pageInfoCurrent = ScanChannel.GetPageInfo(iCurrentIndexInScanJob);
                for (int i = iCurrentIndexInScanJob - 1; i >= 0; i--)
                {
                    PageInfo pageInfoPrevious = null;
                    pageInfoPrevious = ScanChannel.GetPageInfo(i);
                    if (pageInfoCurrent != null && pageInfoCurrent.Filtered && pageInfoPrevious != null && pageInfoPrevious.Filtered && pageInfoCurrent.StreamCount == pageInfoPrevious.StreamCount)
                    {
                        iTemp = i;
                        break;
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetPreviousIndexInScanJob.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("GetPreviousIndexInScanJob:{0}", ex.Message));
            }

            return iTemp;
        }
        #endregion

        #region GetDisplaySharpIndexInScanJob
        /// <summary>
        /// Get Display Sharp Index In ScanJob
        /// </summary>
        /// <param name="iPreviousSharpIndexInScanJob">iPreviousSharpIndexInScanJob</param>
        /// <returns>Return Display Sharp Index In ScanJob</returns>
        public int GetDisplaySharpIndexInScanJob(int iPreviousSharpIndexInScanJob)
        {
            // On success it returns the PageIndex of the first filtered page of the current stream
            // inside a window of entries around the given index. If nothing in the window matches,
            // or an exception is thrown, the given index is returned unchanged.
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:Start");

            PageInfo pageInfoTemp = null;
            int iTempIndexInScanJob = iPreviousSharpIndexInScanJob;
            int iTempIndex = 0;
            try
            {
                pageInfoTemp = ScanChannel.GetPageInfo(iPreviousSharpIndexInScanJob);
                int iPageCountInScanJob = ScanChannel.GetPageCount();
                // The scan stream counts for the front and back side set the window width whenever
                // the page does not form a single-entry window.
                int iScanStreamCountFront = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.FRONT_SIDE);
                int iScanStreamCountBack = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.BACK_SIDE);

                // A filtered page with StreamCount 1 gets a window of width 1 when it is the last
                // page, or when the next page is also filtered with StreamCount 1. In every other
                // case the width is the stream count for the page's side. A back page, or a page
                // whose side is not FRONT_SIDE, uses the back count.
                if (pageInfoTemp != null && pageInfoTemp.Filtered && pageInfoTemp.StreamCount == 1)
                {
                    // Example: pageCount 5 and index 4 gives 5 <= 5, so the page is the last one
                    // and the width is 1. Without this test the next-page lookup would ask for
                    // index 5.
                    if (iPageCountInScanJob <= (iPreviousSharpIndexInScanJob + 1))
                    {
                        iTempIndex = 1;
                    }
                    else
                    {
                        PageInfo pageInfoNext = null;
                        pageInfoNext = ScanChannel.GetPageInfo(iPreviousSharpIndexInScanJob + 1);
                        if (pageInfoNext != null && pageInfoNext.Filtered && pageInfoNext.StreamCount == 1)
                        {
                            iTempIndex = 1;
                        }
                        else if (pageInfoTemp != null && pageInfoTemp.PageSide == PageInfo.PAGE_SIDE.FRONT_SIDE)
                        {
                            iTempIndex = iScanStreamCountFront;
                        }
                        else
                        {
                            iTempIndex = iScanStreamCountBack;
                        }
                    }
                }
                else if (pageInfoTemp != null && pageInfoTemp.PageSide == PageInfo.PAGE_SIDE.FRONT_SIDE)
                {
                    iTempIndex = iScanStreamCountFront;
                }
                else
                {
                    iTempIndex = iScanStreamCountBack;
                }

                // The window start is moved back by StreamCount − 1 entries. Example: index 8 with
                // StreamCount 3 and a front count of 3 scans entries 6, 7 and 8. If pageInfoTemp
                // is null here, the resulting exception is caught and the given index is returned.
                iPreviousSharpIndexInScanJob = iPreviousSharpIndexInScanJob - (pageInfoTemp.StreamCount - 1);
                for (int i = iPreviousSharpIndexInScanJob; i < iPreviousSharpIndexInScanJob + iTempIndex; i++)
                {
                    pageInfoTemp = ScanChannel.GetPageInfo(i);
                    if (pageInfoTemp != null && pageInfoTemp.Filtered && pageInfoTemp.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                    {
                        // PageIndex is read from the page, not taken from the loop variable, so
                        // the result is whatever index the channel records for that page.
                        iTempIndexInScanJob = pageInfoTemp.PageIndex;
                        break;
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentSharpIndexInScanJob.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentSharpIndexInScanJob.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

            return iTempIndexInScanJob;
        }
        #endregion

        #region GetCurrentDocFirstIndexInScanJob
        /// <summary>
        /// get Current Doc First Index In ScanJob
        /// </summary>
        /// <returns>return Current Doc First Index In ScanJob</returns>
        public int GetCurrentDocFirstIndexInScanJob()
        {
            PageInfo pageInfoCurrent = null;
            int iTemp = -1;
            try
            {
                // The start point comes from the shared
                // ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, not from a parameter, so
                // that index must be set before this is called.
                pageInfoCurrent = ScanChannel.GetPageInfo(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                if (pageInfoCurrent != null)
                {
                    // For a page with StreamCount above 1, the lookup moves back StreamCount − 1
                    // entries, and the match below uses that earlier page's StreamCount and
                    // SeparatorIndex. Example: current index 11 with StreamCount 2 reads page 10.
                    if (pageInfoCurrent.StreamCount > 1)
                    {
                        pageInfoCurrent = ScanChannel.GetPageInfo(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob - (pageInfoCurrent.StreamCount - 1));
                    }
                }
                int iPageCountInScanJob = ScanChannel.GetPageCount();
                for (int i = 0; i < iPageCountInScanJob; i++)
                {
                    PageInfo pageInfoStart = null;
                    pageInfoStart = ScanChannel.GetPageInfo(i);
                    // The first page in the whole job whose StreamCount and SeparatorIndex both
                    // match is the document's first page; Filtered is not checked. The result is
                    // −1 when the current page is null or no page matches. This method writes no
                    // debug entries.
                    if (pageInfoCurrent != null && pageInfoStart != null && pageInfoCurrent.StreamCount == pageInfoStart.StreamCount
                        && pageInfoCurrent.SeparatorIndex == pageInfoStart.SeparatorIndex)
                    {
                        iTemp = i;
                        break;
                    }
                }

            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentDocIndexInScanJob.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("GetCurrentDocFirstIndexInScanJob:{0}", ex.Message));
            }

            return iTemp;
        }
        #endregion

        #region GetCurrentDocIndexInScanJob
        /// <summary>
        /// Get Current Doc Index In ScanJob
        /// </summary>
        /// <param name="iAppliedPageNo">iAppliedPageNo</param>
        /// <returns>return Current Doc Index In ScanJob</returns>
        public int GetCurrentDocIndexInScanJob(int iAppliedPageNo)
        {
            // Returns the scan-job index of page number iAppliedPageNo (counting from one) of the
            // current document. Pages are counted from the document's first index, and a page
            // counts only if its StreamCount and SeparatorIndex match that first page.
            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:Start");

            int iTemp = -1;
            try
            {
                // The result depends on the shared current page index through
                // GetCurrentDocFirstIndexInScanJob. If that returns −1, the channel is asked for
                // page −1.
                int iIndex = GetCurrentDocFirstIndexInScanJob();

                PageInfo pageInfoCurrent = null;
                pageInfoCurrent = ScanChannel.GetPageInfo(iIndex);

                int iPageCountInScanJob = ScanChannel.GetPageCount();
                int docPageNo = 0;
                for (int i = iIndex; i < iPageCountInScanJob; i++)
                {
                    PageInfo pageInfoTemp = null;
                    pageInfoTemp = ScanChannel.GetPageInfo(i);

                    if (pageInfoCurrent != null && pageInfoTemp != null && pageInfoCurrent.StreamCount == pageInfoTemp.StreamCount
                        && pageInfoCurrent.SeparatorIndex == pageInfoTemp.SeparatorIndex)
                    {
                        docPageNo++;
                        // Example: the document's pages in this stream are at indices 4, 6 and 8.
                        // With iAppliedPageNo 2 the count reaches 2 at index 6, so the result is
                        // 6. A value of 0, a negative value, or a value past the last page never
                        // matches, and the result stays −1.
                        if (docPageNo == iAppliedPageNo)
                        {
                            // The requested page is found but is unfiltered, so the search ends
                            // and −1 is returned. Later pages are not used instead.
                            if (!pageInfoTemp.Filtered)
                            {
                                break;
                            }

                            iTemp = i;
                            break;
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentIndex.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("GetCurrentNumber:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug($"WorkSpaceInstance.cs {MethodBase.GetCurrentMethod()}:End");

            return iTemp;
        }
        #endregion

        #region GetNextDocIndexInScanJob
        /// <summary>
        /// get Next Doc Index In ScanJob
        /// </summary>
        /// <param name="iCurrentIndexInScanJob">iCurrentIndexInScanJob</param>
        /// <param name="iIndex">iIndex</param>
        /// <param name="getLastDoc">Get the last Document or Not</param>
        /// <returns>return Current Next Index In ScanJob</returns>
        public int GetNextDocIndexInScanJob(int iCurrentIndexInScanJob, int iIndex, bool getLastDoc = false)
        {
            // Finds page iIndex (counting from zero) of a later document in the same stream as the
            // current page. The search starts right after the current page and moves through
            // documents with a higher SeparatorIndex. The result is −1 if the current page is null
            // or no filtered match is found.
            PageInfo pageInfoCurrent = null;
            int iTemp = -1;
            int iNumberScanIndex = iCurrentIndexInScanJob + 1;
            // This remembers the separator whose pages are being counted at the moment, so that
            // the count can restart when the separator changes.
            int iTempSeparatorIndex = -1;

            try
            {
                pageInfoCurrent = ScanChannel.GetPageInfo(iCurrentIndexInScanJob);

                if (pageInfoCurrent != null)
                {
                    int iPageCountInScanJob = ScanChannel.GetPageCount();
                    int iGroupCountInScanJob = ScanChannel.GetGroupCount();

                    // The search runs only while the current page's SeparatorIndex is below the
                    // channel's group count and the current index is inside the job.
                    if (pageInfoCurrent.SeparatorIndex < iGroupCountInScanJob && iCurrentIndexInScanJob < iPageCountInScanJob)
                    {
                        int icontent = -1;

                        for (int i = iNumberScanIndex; i < iPageCountInScanJob; i++)
                        {
                            PageInfo pageInfoTemp = null;
                            pageInfoTemp = ScanChannel.GetPageInfo(i);

                            //Check to select only the same stream
                            if (pageInfoCurrent != null && pageInfoTemp != null && pageInfoCurrent.StreamCount == pageInfoTemp.StreamCount
                                && pageInfoTemp.SeparatorIndex > pageInfoCurrent.SeparatorIndex)
                            {
                                // The count restarts at each change of separator value among the
                                // matching pages. A separator value that reappears after another
                                // value therefore starts its count again.
                                if (iTempSeparatorIndex != pageInfoTemp.SeparatorIndex)
                                {
                                    icontent = -1;
                                    iTempSeparatorIndex = pageInfoTemp.SeparatorIndex;
                                }

                                icontent++;

                                // Example: current SeparatorIndex 0 and iIndex 1. Same-stream
                                // later pages are at 5 and 7 (separator 1) and at 9 and 11
                                // (separator 2). Position 1 of separator 1 is page 7, so the
                                // result is 7. If page 7 is unfiltered, the search moves on and
                                // returns 11.
                                if (iIndex == icontent)
                                {
                                    if (pageInfoTemp.Filtered)
                                    {
                                        iTemp = i;
                                        // With getLastDoc the loop keeps going after a match, so
                                        // each later document's page iIndex overwrites the result.
                                        // In the example above the result is 11.
                                        if (getLastDoc)
                                            continue;
                                        break;
                                    }
                                    else
                                    {
                                        // An unfiltered match whose SeparatorIndex is at or above
                                        // the group count ends the search. An unfiltered match
                                        // below the group count lets the search go on to the next
                                        // document.
                                        if (pageInfoTemp.SeparatorIndex >= iGroupCountInScanJob)
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetNextDocIndexInScanJob.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Display the common error dialog
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MANUAL_INPUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("GetNextDocIndexInScanJob:{0}", ex.Message));
            }

            return iTemp;
        }
        #endregion
    }
}
