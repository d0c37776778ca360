/*
 * Runs one release job: it checks free disk space, updates page counters and checks overwrite
 * permission, then releases the pages of each of the three numbered sharp types in turn to the
 * configured destination. It gathers the per-type format settings and page lists first. Each
 * non-empty type then goes through Release, and its temporary upload files are cleaned up
 * according to the destination kind. File names and errors from each pass go to LaunchApp, which
 * starts an external program at the end when that destination is selected. Any failure is turned
 * into one PSCProcException, which the finally block uses to choose cleanup. The job state is
 * always reset to FIN.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using TELDANEX.AlnoRix.Capture.DetectProc.Interface;

using TELDANEX.AlnoRix.Capture.API.Image;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.API;

namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    public partial class ScanImplementation : IScan
    {
        /// <summary>
        /// Release data.
        /// </summary>
        private void DoRelease(DocumentTypeBean documentTypeBean, string jobID, bool isBatchRelease, string tempFolderPath)
        {
            {
                ScanImplementation ag = this;
                // Holds the converted failure. It stays null on success, and the finally block
                // uses it to decide whether to delete upload folders and what to report.
                PSCProcException ex = null;
                // Stays false throughout this method and is passed unchanged to Release and
                // DeleteUploadFolder.
                bool isDuring = false;
                // Set before the try, so the finally block's reset to FIN also runs when an early
                // check throws.
                ag.SetReleaseExecState(CommonFunc.RELEASE_EXEC_STATE.EXECUTING, jobID);

                try
                {
                    // The steps below read CurrentDocumentTypeBean rather than the parameter.
                    ag.CurrentDocumentTypeBean = documentTypeBean;

                    //Retrieve JOB temp folder path
                    string tempFolder = SuspendJobBeanManager.Instance.GetJobFolderPath(ag.GetJobWorkFolder(false, ""), jobID);

                    //ディスクの使用量がサーバー上の閾値を超えたか確認する。
                    if (false == CommonFunc.CheckDiskFreeSpace(tempFolder))
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to Release:{0}", 10048));
                        // This plain Exception is caught by the general catch below, which logs
                        // 1121 and converts it with default code 1121; the number 10048 travels
                        // only in the message.
                        throw new Exception(Convert.ToString(10048));
                    }

                    // Clears the upload folders for this destination before any new files are
                    // produced.
                    ag.DeleteAllUploadFolder(ag.CurrentDocumentTypeBean.DestinationSettings.m_ReleaseTo);
                    List<int[]> pageCounterList = null;
                    LoggerPSC.Default.Info(string.Format("ScanImplementation.cs S0F010 {0}", ag.CurrentSuspendJobBean.m_JobID));
                    // The result maps each sharp type to a list of page indexes. The call also
                    // fills pageCounterList through ref, which UpdateCounter and Release use
                    // later.
                    Dictionary<DocumentTypeBean.SHARP_TYPE, List<int>> pixels = ag.GetPixelListFromPageInfo(documentTypeBean, ag.CurrentSuspendJobBean, ag.m_isImageFromScanView, ref pageCounterList);
                    LoggerPSC.Default.Info(string.Format("ScanImplementation.cs E0F010 {0}", ag.CurrentSuspendJobBean.m_JobID));

                    /*
                    Financial Instant + Server - Radioscan with Separator Pages didn't fill in Counter.accdb
                    */
                    if (ag.PermanetReadOnlySettings.m_bRunWithServer && (!ag.UpdateCounter(ag.CurrentSuspendJobBean.m_JobID, documentTypeBean.m_strDocumentTypeXmlName, ag.CurrentSuspendJobBean, pageCounterList)))
                    {
                        // Because of the short-circuit &&, UpdateCounter runs only in server mode,
                        // so only there can a counter failure abort the release.
                        LoggerPSC.Default.Error(string.Format("Failed to Release:{0}", 10061));
                        throw new Exception(Convert.ToString(10061));
                    }

                    if ((ag.CurrentSuspendJobBean.m_bOverWriteException) && (!ag.OverWriteToAsk()))
                    {
                        // OverWriteToAsk is consulted only when the job carries the overwrite
                        // flag; a false answer aborts with 10036.
                        LoggerPSC.Default.Error(string.Format("Failed to Release:{0}", 10036));
                        throw new Exception(Convert.ToString(10036));
                    }

                    // These three parallel lists are indexed by sharp type number. The loop below
                    // reads indexes 0 to 2, so each list needs at least three entries, and a null
                    // entry disables that type.
                    List<DocumentTypeBean.PIXEL_TYPE_KIND?> pixelTypeKinds = new List<DocumentTypeBean.PIXEL_TYPE_KIND?>();
                    List<DocumentTypeBean.FILE_FORMAT?> fileFormatDatas = new List<DocumentTypeBean.FILE_FORMAT?>();
                    List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.COMPRESSION_TYPE?> compressionTypes = new List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.COMPRESSION_TYPE?>();

                    if (ag.m_isImageFromScanView)
                        ag.GetPixelTypes(ag.CurrentDocumentTypeBean, out fileFormatDatas, out compressionTypes, out pixelTypeKinds); //グレー・カラーに分けて画像出力する
                    else
                        ag.GetPixelTypes(ag.CurrentSuspendJobBean, out fileFormatDatas, out compressionTypes, out pixelTypeKinds); //グレー・カラーに分けて画像出力する
                    // Attached before any Release call so the batch can call back for file naming
                    // and overwrite decisions.
                    ag.PermanetBatch.FixFileNameFunc = new BatchInfo.FixFileNameHandler(ag.FixFileName);
                    ag.PermanetBatch.OverWriteFunc = new BatchInfo.OverWriteHandler(ag.OverWrite);
                    if (ag.CurrentDocumentTypeBean.DestinationSettings.m_ReleaseTo == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.LINKING_TYPE.FTP)
                    {
                        // FTP is initialised once, before the loop, and the same settings serve
                        // every sharp type.
                        FTPFunc.Instance.Init(ag.CurrentDocumentTypeBean.DestinationSettings.m_FtpSettings, ag.CurrentDocumentTypeBean.m_bOverWrite, new FTPFunc.FtpOverwriteEventHandler(ag.FTPFileOverWrite), new FTPFunc.FtpUploadErr(ag.FTPFileUploadErr));
                    }
                    CommonFunc.PAGECOUNTER_FIX_PROCESS processing = CommonFunc.PAGECOUNTER_FIX_PROCESS.NONE;
                    bool fixPageCounterNG = false;
                    string strTempFileName = string.Empty;
                    bool isFail = false;

                    ag.spFileOverWriteStatus = false;
                    DocumentTypeBean.SHARP_TYPE FirstNonemptySharp, lastnonemptySharp;
                    int iFirst=-1, iLast=-1;
                    // Scanning from 2 down to 0 leaves iFirst as the highest non-empty index and
                    // iLast as the lowest. For example, with pages only in types 0 and 2, iFirst
                    // is 2 and iLast is 0. If all types are empty, both stay -1 and match no type
                    // in the loop. The dictionary must contain keys 0, 1 and 2.
                    for (int iLoop = 2; iLoop > -1; iLoop--)
                    {
                        if (pixels[(DocumentTypeBean.SHARP_TYPE)iLoop].Count > 0){
                            iLast = iLoop;
                            if (iFirst < 0)
                                iFirst = iLoop;
                        }
                    }
                     FirstNonemptySharp=(DocumentTypeBean.SHARP_TYPE)iFirst;
                    lastnonemptySharp= (DocumentTypeBean.SHARP_TYPE)iLast;

                    // for sample profile : set folder to release into permanet user profile folder.
                    if (Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, documentTypeBean.m_strDocumentTypeXmlName) != -1)
                    {
                        // Sample profiles get their release folder redirected under the profile
                        // folder before any output is written.
                        string profile_Folder = CommonFunc.GetProfileFolder(ag.PermanetSettings, ag.PermanetReadOnlySettings);
                        DocumentTypeBeanManager.Instance.UpdateSampleProfileReleaseFolder(ref documentTypeBean, profile_Folder);
                    }
                    // Reset here, filled with names and errors inside the loop, and started after
                    // it.
                    LaunchApp.Instance.Init();

                    // Captured once, so every sharp type's Release receives the same timestamp.
                    DateTime time = System.DateTime.Now;
                    for (int dumpLoopCounter = 0; dumpLoopCounter < 3; dumpLoopCounter++)
                    {
                        int[] pageDataIndexList = null;
                        DocumentTypeBean.SHARP_TYPE sharpType;
                        // The numeric strings 0, 1 and 2 parse to the enum values with those
                        // numbers; a type with an empty page list is skipped.
                        if (Enum.TryParse(dumpLoopCounter.ToString(), out sharpType))
                        {
                            pageDataIndexList = pixels[sharpType].ToArray();
                            if (pageDataIndexList.Length == 0)
                                continue;
                        }
                        // A type is also skipped when any one of its three format settings is
                        // null.
                        if (!pixelTypeKinds[dumpLoopCounter].HasValue)
                            continue;
                        if (!fileFormatDatas[dumpLoopCounter].HasValue)
                            continue;
                        if (!compressionTypes[dumpLoopCounter].HasValue)
                            continue;
                        bool isLastNoneEmptySharp = sharpType == lastnonemptySharp;
                        bool isFirstNonEmptySharp = sharpType == FirstNonemptySharp;
                        string[] arrFileName = null;
                        string[] errArray = null;

                        // In the redo counts, -1 means no stored value. Otherwise index 0
                        // overrides the document start value and index 1 the page start value for
                        // this type's folder and schema settings, so Release numbers from the
                        // stored counts.
                        if (ag.CurrentSuspendJobBean.m_RedoInfo.SharpTypeCount[dumpLoopCounter][0] != -1)
                        {
                            ag.CurrentDocumentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[dumpLoopCounter].m_iDocStartValue =
                            ag.CurrentSuspendJobBean.m_RedoInfo.SharpTypeCount[dumpLoopCounter][0];
                        }

                        if (ag.CurrentSuspendJobBean.m_RedoInfo.SharpTypeCount[dumpLoopCounter][1] != -1)
                        {
                            ag.CurrentDocumentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[dumpLoopCounter].m_iPageStartValue =
                            ag.CurrentSuspendJobBean.m_RedoInfo.SharpTypeCount[dumpLoopCounter][1];
                        }
                        // The type is passed as the 1-based number dumpLoopCounter + 1. The ref
                        // flags and strTempFileName are declared outside the loop, so their values
                        // carry from one type's Release into the next.
                        ag.Release(ag.CurrentDocumentTypeBean, ag.CurrentSuspendJobBean, ag.PermanetBatchProfile, sharpType, pixelTypeKinds[dumpLoopCounter].Value, fileFormatDatas[dumpLoopCounter].Value, compressionTypes[dumpLoopCounter].Value, pageDataIndexList, ag.m_isImageFromScanView, ref isFail, ref fixPageCounterNG, ref processing, ref strTempFileName, false, isLastNoneEmptySharp, isFirstNonEmptySharp, isBatchRelease, isDuring, dumpLoopCounter + 1, ref arrFileName, pageCounterList, ref errArray, time, tempFolderPath);

                        // Names and errors are handed over before arrFileName may be cleared on
                        // the next line.
                        LaunchApp.Instance.Add(errArray, arrFileName);
                        // For the highest-numbered non-empty type, DeleteUploadFolder receives
                        // null instead of that pass's file names.
                        arrFileName = isFirstNonEmptySharp? null: arrFileName;
                        if (ag.CurrentDocumentTypeBean.DestinationSettings.m_ReleaseTo == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.LINKING_TYPE.SPS ||
                            ag.CurrentDocumentTypeBean.DestinationSettings.m_ReleaseTo == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                        {
                            // SPS and RELEASEAPI share one temporary upload directory named
                            // PSCRelease, while FTP uses a per-type path built from sharpType.
                            string strTempWebDavFolderPath = CommonFunc
                                .GetTempDirectoryForUplaod(ag.PermanetSettings, ag.PermanetReadOnlySettings, "PSCRelease");
                            ag.DeleteUploadFolder(ag.CurrentDocumentTypeBean.DestinationSettings.m_ReleaseTo, strTempWebDavFolderPath, isDuring, arrFileName);
                        }
                        else if (ag.CurrentDocumentTypeBean.DestinationSettings.m_ReleaseTo == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.LINKING_TYPE.FTP)
                        {
                            string strTempFTPFolderPath = ag.GetFTPUploadTempPath(ag.CurrentDocumentTypeBean, sharpType);
                            ag.DeleteUploadFolder(ag.CurrentDocumentTypeBean.DestinationSettings.m_ReleaseTo, strTempFTPFolderPath, isDuring, arrFileName);
                        }
                    }

                    // Checked after the loop, so the external program is started only once, and
                    // only if every type was released without an exception.
                    if (documentTypeBean.DestinationSettings.m_ReleaseTo == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION)
                    {
                        string strProgramPath = documentTypeBean.DestinationSettings.m_strProgramPath;
                        string strArgument = documentTypeBean.DestinationSettings.m_strArgument;
                        LaunchApp.Instance.Start(strProgramPath, strArgument);
                    }
                }
                catch (System.ServiceModel.FaultException<PSCProcException> e1)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Release:{0}", 1121));
                    // A service fault already carries a PSCProcException, so its detail is used as
                    // is.
                    ex = e1.Detail;
                }
                catch (PSCException e1)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Release:{0}", e1.ErrCode));
                    // Keeps the exception's own error code.
                    ex = ProcFunc.GetPSCProcEx(e1);
                }
                catch (Exception e1)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Release:{0}", 1121));
                    // Every other exception, including the numbered ones thrown above, is
                    // converted with default code 1121.
                    ex = ProcFunc.GetPSCProcEx(e1, 1121);
                }
                finally
                {
                    try
                    {
                        // Wrapped in its own try so a failure here is only logged and cannot skip
                        // the cleanup and state reset that follow.
                        ag.PermanetBatch.ReleasePage();
                    }
                    catch
                    {
                        LoggerPSC.Default.Error("Failed to Release:ReleasePage Error.");
                    }
                    if (ex != null)
                    {
                        // On failure, all upload folders for the destination are removed so no
                        // partial output is left.
                        ag.DeleteAllUploadFolder(ag.CurrentDocumentTypeBean.DestinationSettings.m_ReleaseTo);
                    }

                    // Receives ex, which is null on success, and reports the result.
                    ag.DoAfterOperation(ex, null);
                    // Set last, after cleanup, so FIN marks the point where this release is
                    // completely finished.
                    ag.SetReleaseExecState(CommonFunc.RELEASE_EXEC_STATE.FIN, jobID);
                    LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                }
            }
        }
    }
}
