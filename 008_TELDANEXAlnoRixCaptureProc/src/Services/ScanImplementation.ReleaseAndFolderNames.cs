/*
 * Builds the output settings for one sharp type's pages and then releases them. Release first
 * calls SetBatchInfo, which fills the shared ProfileSettings object: SetFolderName supplies folder
 * rules (from MakeFolderName or a fixed staging folder), then the file name schema, bit depth,
 * format, compression, overwrite mode and network credentials are set. Release then saves the
 * pages through PermanetBatch.SaveAllPages and passes the resulting files to SharePoint or FTP, or
 * hands them back to the caller. GetPixelTypeKind picks the pixel type for a stream from per-side
 * settings, and the two FTP helpers derive the remote folder and the local staging folder. On a
 * PSCException, Release can roll back counters and retry once in TIFF2GB mode for an oversized
 * multipage TIFF.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TELDANEX.AlnoRix.Capture.API;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Scan;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.DetectProc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using PixelTypeInfo = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PixelTypeInfo;
using PageInfo = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using System.Windows.Forms;
using System.Windows;
using System.ServiceProcess;
using System.Security.Principal;
using System.ServiceModel;
using System.Management;

using System.Collections.Concurrent;
using System.Linq.Expressions;
using DotCMIS;
using DotCMIS.Client;
using DotCMIS.Client.Impl;
using DotCMIS.Enums;
using DotCMIS.Data;

using System.Text.RegularExpressions;
using DotCMIS.Data.Impl;

namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    public partial class ScanImplementation : IScan
    {
        /// <summary>
        /// This function used to get PixelTypeKind.
        /// </summary>
        /// <param name="releaseSettingsInfoList">ReleaseSettingsInfoList</param>
        /// <param name="pageSide">PAGE_SIDE</param>
        /// <param name="streamCounter">Count for Stream.</param>
        /// <param name="switchByCodeSheetMode">switchByCodeSheetMode</param>
        /// <returns>PIXEL_TYPE_KIND.</returns>
        private DocumentTypeBean.PIXEL_TYPE_KIND? GetPixelTypeKind(List<PixelTypeInfo> releaseSettingsInfoList, PageInfo.PAGE_SIDE pageSide, int streamCounter, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Stays null when the side's setting produces no output for this stream counter.
            DocumentTypeBean.PIXEL_TYPE_KIND? pixelTypeKind = null;

            // The list is indexed by the page side cast to int, so it must hold an entry for every
            // side value passed in.
            switch (releaseSettingsInfoList[(int)pageSide].PixcelTypeKind)
            {
                // Both kinds yield AUTOCOLOR_DETECT for the first stream only. For example, a
                // streamCounter of 2 leaves the result null.
                case DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT:
                case DocumentTypeBean.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE:
                    // Stream Counter  つの場合は、明示的に明暗判定マルチページ TIFFを設定する（画素情報が変化しないプログラム側の不具合の対応）  
                    if (streamCounter == 1)
                    {
                        pixelTypeKind = DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT;
                    }
                    break;

                // A single fixed pixel type produces output only for stream 1, and it takes its
                // value from the first entry of OutPutFileInfoList.
                case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                    if (streamCounter == 1)
                    {
                        pixelTypeKind = releaseSettingsInfoList[(int)pageSide].OutPutFileInfoList[0];
                    }
                    break;

                // streamCounter is a 1-based index into OutPutFileInfoList. For example, with
                // [BIN, COLOR24], stream 2 gives COLOR24 and stream 3 gives null.
                case DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE:
                    if (streamCounter <= releaseSettingsInfoList[(int)pageSide].OutPutFileInfoList.Count)
                    {
                        pixelTypeKind = releaseSettingsInfoList[(int)pageSide].OutPutFileInfoList[streamCounter - 1];
                    }
                    break;

                // In MULTI_IMAGE_STYLE mode this behaves like MULTI_IMAGE. In any other mode it
                // behaves like auto-detect, giving AUTOCOLOR_DETECT for stream 1 only.
                case DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET:
                    if (switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE)
                    {
                        if (streamCounter <= releaseSettingsInfoList[(int)pageSide].OutPutFileInfoList.Count)
                        {
                            pixelTypeKind = releaseSettingsInfoList[(int)pageSide].OutPutFileInfoList[streamCounter - 1];
                        }
                    }
                    else if (streamCounter == 1)
                    {
                        pixelTypeKind = DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT;
                    }
                    break;
                // Any other kind returns null.
                default:
                    break;
            }
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return pixelTypeKind;
        }

        /// <summary>
        /// This function used to release.
        /// </summary>
        /// <param name="documentTypeBean">DocumentTypeBean.</param>
        /// <param name="suspendJobBean">SuspendJobBean.</param>
        /// <param name="batchProfile">Batch Profile </param>
        /// <param name="sharpType">Sharp type.</param>
        /// <param name="pixelTypeKind">Pixel Type Kind.</param>
        /// <param name="fileFormat">File Format.</param>
        /// <param name="compressionType">Compression Type.</param>
        /// <param name="sharpPages">Sharp Pages array.</param>
        /// <param name="isImageFromScanView">Is Image from scan view.</param>
        /// <param name="isLinkUpWithPrinterDeled">Is Linkup with printer deled</param>
        /// <param name="isPageCounterDigitsChanged">Is SetPageFixDigits</param>
        /// <param name="pageCounterFixProcess">Pagecounter fix process</param>
        /// <param name="orgPageCounterString">Original pagecounter string for fix</param>
        /// <param name="isTiff2GB">Is TIFF2GB error.</param>
        /// <param name="isFirstSharp">Is first sharp.</param>
        /// <param name="isLastSharp">Is First sharp.</param>
        /// <param name="isBatchRelease">Is batch release.</param>
        /// <param name="isLoadReleaseApiDll">Is Load Release Api Dll?.</param>
        /// <param name="streamCounter">Stream counter.</param>
        /// <param name="indexFilePathList">Index file path list.</param>
        /// <param name="lstCounter">list of counter.</param>
        /// <param name="arrSaveAllPageslList">SaveAllPageslList  array  .</param>
        /// <param name="outputPagesStartDateTime">Output page start date.</param>
        /// <param name="tempFolderPath">tempFolderPath</param>
        private void Release(DocumentTypeBean documentTypeBean, SuspendJobBean suspendJobBean, ProfileSettings batchProfile, DocumentTypeBean.SHARP_TYPE sharpType,
            DocumentTypeBean.PIXEL_TYPE_KIND pixelTypeKind, DocumentTypeBean.FILE_FORMAT fileFormat, DocumentTypeBean.COMPRESSION_TYPE compressionType, int[] sharpPages, bool isImageFromScanView,
            ref bool isLinkUpWithPrinterDeled, ref bool isPageCounterDigitsChanged, ref CommonFunc.PAGECOUNTER_FIX_PROCESS pageCounterFixProcess, ref string orgPageCounterString, bool isTiff2GB, bool isFirstSharp, bool isLastSharp,
            bool isBatchRelease, bool isLoadReleaseApiDll, int streamCounter, ref string[] indexFilePathList, List<int[]> lstCounter, ref string[] arrSaveAllPageslList, DateTime outputPagesStartDateTime, string tempFolderPath)
        {
            // A PSCException raised by setup, saving or upload lands in the catch below, which may
            // roll back counters and retry before rethrowing.
            try
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
                // Must run before SaveAllPages, which reads the folder rules, name schema, bit
                // depth and format that this call writes into batchProfile. The ref flags it sets
                // are passed on to UpdateFileNameAndNameSchema at the end.
                SetBatchInfo(sharpType, documentTypeBean, suspendJobBean, isImageFromScanView, batchProfile, pixelTypeKind, fileFormat, compressionType, ref isLinkUpWithPrinterDeled, ref isPageCounterDigitsChanged, ref pageCounterFixProcess, ref orgPageCounterString, isLoadReleaseApiDll, outputPagesStartDateTime);

                // Only true on the retry path, where plain TIFF replaces the format that
                // SetBatchInfo has just set.
                if (isTiff2GB)
                {
                    batchProfile.FileFormat = ProfileSettings.FILE_FORMAT.TIFF;
                    //リンクアップで複数枚TIFFや分割出力のプロパティ系の値はリセットする
                    ResetFileNameOrNameSchemaForTIFF2GB(sharpType, documentTypeBean, batchProfile);

                }

                // Holds 1-based positions for the pages of this sharp type. For example, 3 pages
                // give {1,2,3}.
                int[] pageIndex = new int[sharpPages.Length];
                for (int i = 0; i < sharpPages.Length; i++)
                {
                    pageIndex[i] = i + 1;
                }
                // Cleared so the caller never keeps the list from an earlier call if SaveAllPages
                // does not fill it.
                indexFilePathList = null;
                // Settings come from the document type for images from the scan view, and from the
                // suspended job otherwise.
                ReleaseSettingsInfo releaseSettingsInfo = isImageFromScanView ? documentTypeBean.ReleaseSettingsInfo : suspendJobBean.m_ReleaseSettingsInfo;
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode =  isImageFromScanView ? documentTypeBean.m_SwitchByCodeSheetMode:suspendJobBean.m_SwitchByCodeSheetMode;

                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE tempSwitchByCodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, switchByCodeSheetMode);
                // Reset to 0 first, so OFF and any unmatched mode stay 0. AUTOCOLOR_DETECT_STYLE
                // maps to 1 and MULTI_IMAGE_STYLE to 2.
                batchProfile.SwitchByCodeSheetMode = 0;
                switch (tempSwitchByCodeSheetMode)
                {
                    case DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE:
                        batchProfile.SwitchByCodeSheetMode = 2;
                        break;
                    case DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE:
                        batchProfile.SwitchByCodeSheetMode = 1;
                        break;
                    case DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF:
                        break;

                }
                int[][] partitionIndex = null;
                string tempBatchFolder = string.Empty;
                // When the configured folder, read without metadata, is a network folder,
                // SaveAllPages gets tempFolderPath as its temporary batch folder. Otherwise it
                // gets an empty string.
                string folderName = batchProfile.GetFolderNameWithoutMetaData();
                bool isNetworkFolder = IsNetworkFolder(folderName);
                if (isNetworkFolder)
                {
                    tempBatchFolder = tempFolderPath;
                }
                // Returns the saved file names and fills partitionIndex and indexFilePathList
                // through ref. The destination branches below use all three.
                string[] outFileName = PermanetBatch.SaveAllPages(batchProfile, sharpPages, streamCounter, isLastSharp, pageIndex, ref partitionIndex, ref indexFilePathList, outputPagesStartDateTime, true, tempBatchFolder);
                // SetPageIndexList rebuilds sharpPages and a per-file page map from the partition
                // before the upload to SharePoint, which also receives the index files.
                if (documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.SPS)
                {
                    Dictionary<int, List<int>> sharepointPageIndex = null;
                    SetPageIndexList(outFileName, partitionIndex, ref sharpPages, ref sharepointPageIndex, fileFormat);
                    UploadSharePoint(suspendJobBean.m_JobID, documentTypeBean, CurrentDocTypeBeanImplementation, indexFilePathList, outFileName, sharpPages, sharepointPageIndex, suspendJobBean.SkipIndex);
                }
                else if (documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.FTP)
                {
                    // The saved images and any index files are uploaded together. The local path
                    // is the same one SetFolderName chose as the save folder for FTP, since both
                    // come from GetFTPUploadTempPath.
                    string ftpPath = GetFormattedFtpPath(documentTypeBean, sharpType);
                    List<string> tempUploadStringList = new List<string>(outFileName);
                    if (indexFilePathList != null && indexFilePathList.Length > 0)
                    {
                        tempUploadStringList.AddRange(indexFilePathList);
                    }
                    FTPFunc.Instance.Upload(ftpPath, GetFTPUploadTempPath(documentTypeBean, sharpType), tempUploadStringList.ToArray());
                }
                else if (documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION)
                {
                    // For a release to another application the saved file names are only handed back
                    // to the caller; nothing is transferred here.
                    arrSaveAllPageslList = null;
                    arrSaveAllPageslList = outFileName;
                }

                // Receives the flag values that SetBatchInfo produced through ref, so it runs only
                // after a successful save and upload.
                UpdateFileNameAndNameSchema(sharpType, documentTypeBean, suspendJobBean, isImageFromScanView, batchProfile, isLinkUpWithPrinterDeled, isPageCounterDigitsChanged, pageCounterFixProcess, orgPageCounterString);
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            catch (PSCException pex)
            {
                // Stays true unless the TIFF2GB retry below ran without throwing. While true, the
                // original exception is rethrown.
                bool isSharpTypeCountOK = true;
                // Rollback runs only for a batch release whose redo info reports bRedoCount()
                // false. Each index i is treated as a sharp type, so m_FolderAndSchemaSettingList
                // and SharpTypeCount need at least lstCounter.Count entries.
                if (isBatchRelease && !suspendJobBean.m_RedoInfo.bRedoCount())
                {
                    for (int i = 0; i < lstCounter.Count; i++)
                    {
                        //do redo backward staff, becaause when invoke Release,file path have added 1,that mean when redo release,I don't know is redo scan error or release error.
                        FolderAndNameSchema folderAndName = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i];
                        // When the image name uses the document counter and updates it, slot 0 of
                        // the redo count is restored to the start value, and the saved counter is
                        // written back to the profile. The page counter below uses slot 1 the same
                        // way.
                        if (CommonFunc.Contains(folderAndName.m_strImageFileName, "Document Counter") && folderAndName.m_bUpdateDocument)
                        {
                            suspendJobBean.m_RedoInfo.SharpTypeCount[i][0] = folderAndName.m_iDocStartValue;
                            DocumentTypeBeanManager.Instance.WriteDocStartValue(lstCounter[i][0].ToString(), documentTypeBean, (DocumentTypeBean.SHARP_TYPE)i, CommonFunc.GetProfileFolder(PermanetSettings, PermanetReadOnlySettings), true);
                        }
                        if (CommonFunc.Contains(folderAndName.m_strImageFileName, "Page Counter") && folderAndName.m_bUpdatePage)
                        {
                            suspendJobBean.m_RedoInfo.SharpTypeCount[i][1] = folderAndName.m_iPageStartValue;
                            DocumentTypeBeanManager.Instance.WritePageStartValue(lstCounter[i][1].ToString(), documentTypeBean, (DocumentTypeBean.SHARP_TYPE)i, CommonFunc.GetProfileFolder(PermanetSettings, PermanetReadOnlySettings), true);
                        }
                    }
                    // Persists the restored redo counts to the job's work folder after every sharp
                    // type has been processed.
                    SuspendJobBeanManager.Instance.UpdateJobRedoNodeValue(GetJobWorkFolder(), suspendJobBean.m_JobID, suspendJobBean.m_RedoInfo);
                }

                // The retry runs only when not already in TIFF2GB mode, the output is a multipage
                // TIFF, the error is 1121 with detail 123, and the dialog returns OK. The
                // recursive call passes isTiff2GB as true, so it can never retry again.
                if (!isTiff2GB && fileFormat == DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF && pex.ErrCode == 1121 && pex.DetailErrCode == 123)
                {
                    int countDelayTIFF2GB = 0;
                    if (MultiTiffOver2GB(sharpType, countDelayTIFF2GB) == System.Windows.Forms.DialogResult.OK)
                    {
                        // If this call throws, its own catch rethrows, and that exception leaves
                        // this catch in place of pex.
                        Release(documentTypeBean, suspendJobBean, batchProfile, sharpType, pixelTypeKind, fileFormat, compressionType, sharpPages,  isImageFromScanView,
                             ref isLinkUpWithPrinterDeled, ref isPageCounterDigitsChanged, ref pageCounterFixProcess, ref orgPageCounterString, true, isFirstSharp, isLastSharp, isBatchRelease, isLoadReleaseApiDll, streamCounter, ref indexFilePathList, lstCounter, ref arrSaveAllPageslList, outputPagesStartDateTime, tempFolderPath);
                        // A successful retry swallows the original exception.
                        isSharpTypeCountOK = false;
                    }
                }
                if (isSharpTypeCountOK)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Release:{0}", pex.ErrCode));
                    throw pex;
                }
            }
        }
        /// <summary>
        /// Set SetBatchInfo
        /// </summary>
        /// <param name="sharpType">Sharp type</param>
        /// <param name="documentTypeBean">DocumentTypeBean</param>
        /// <param name="suspendJobBean">SuspendJobBean</param>
        /// <param name="isImageFromScanView">Is Image from scan view.</param>
        /// <param name="batchProfile">Batch Profile</param>
        /// <param name="pixelTypeKind">Pixel Type Kind.</param>
        /// <param name="fileFormat">File Format.</param>
        /// <param name="compressionType">Compression Type.</param>
        /// <param name="isLinkUpWithPrinterDeled">Is Linkup with printer deled</param>
        /// <param name="isPageCounterDigitsChanged">Is SetPageFixDigits</param>
        /// <param name="pageCounterFixProcess">Pagecounter fix process</param>
        /// <param name="orgPageCounterString">Original pagecounter string for fix</param>
        /// <param name="isLoadReleaseApiDll">Is Load Release Api Dll?.</param>
        /// <param name="outputPagesStartDateTime">Output page start date.</param>
        private void SetBatchInfo(DocumentTypeBean.SHARP_TYPE sharpType, DocumentTypeBean documentTypeBean, SuspendJobBean suspendJobBean,
           bool isImageFromScanView, ProfileSettings batchProfile, DocumentTypeBean.PIXEL_TYPE_KIND? pixelTypeKind,
               DocumentTypeBean.FILE_FORMAT fileFormat, DocumentTypeBean.COMPRESSION_TYPE compressionType,
            ref bool isLinkUpWithPrinterDeled, ref bool isPageCounterDigitsChanged, ref CommonFunc.PAGECOUNTER_FIX_PROCESS pageCounterFixProcess, ref string orgPageCounterString, bool isLoadReleaseApiDll, DateTime outputPagesStartDateTime)
        {

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // A null pixel type aborts with a plain Exception whose message is "1121", before any
            // profile field is touched.
            if (!pixelTypeKind.HasValue)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetBatchInfo.ErrorCode:{0}", 1121));
                int tempErrCode = 1121;
                throw new Exception(tempErrCode.ToString());
            }
            // Folder rules and the name schema are set before the format fields.
            SetFolderName(documentTypeBean, suspendJobBean, sharpType, isImageFromScanView, batchProfile, isLoadReleaseApiDll, outputPagesStartDateTime);
            SetFileNameOrNameSchema(sharpType, documentTypeBean, suspendJobBean, isImageFromScanView, batchProfile, ref isLinkUpWithPrinterDeled, ref isPageCounterDigitsChanged, ref pageCounterFixProcess, ref orgPageCounterString);

            // AUTOCOLOR_DETECT and PAPER_LENGTH_JUDGE map to 0, BIN to 1, GRAY8 to 8 and COLOR24
            // to 24. Any other kind, such as MULTI_IMAGE, is logged and set to -1.
            switch (pixelTypeKind.Value)
            {
                case DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT:
                case DocumentTypeBean.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE:
                    batchProfile.FileBitDepth = 0;
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                    batchProfile.FileBitDepth = 1;
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                    batchProfile.FileBitDepth = 8;
                    break;

                case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                    batchProfile.FileBitDepth = 24;
                    break;


                default:

                    LoggerPSC.Default.Error(string.Format("Not supported PixelTypeKind:{0}", pixelTypeKind));
                    batchProfile.FileBitDepth = -1;
                    break;
            }

            // The document-type enums are converted to their profile equivalents through ProcFunc.
            batchProfile.FileFormat = ProcFunc.ConvertFileFormat(fileFormat);
            batchProfile.CompressionType = ProcFunc.ConvertCompressionType(compressionType);
            batchProfile.JPEGQuality = ProcFunc.ConvertJpegQuality(documentTypeBean.PdfJpegOptionSettings.m_JpegQuality);
            // NO applies only when the document type disallows overwriting and the destination is
            // neither RELEASEAPI nor SPS. Every other case, including m_bOverWrite being true,
            // gets QUESTION.
            if (!documentTypeBean.m_bOverWrite && documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.RELEASEAPI
                && documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.SPS)
            {
                batchProfile.OverWriteMode = ProfileSettings.OVER_WRITE_MODE.NO;
            }
            else
            {
                batchProfile.OverWriteMode = ProfileSettings.OVER_WRITE_MODE.QUESTION;
            }

            // Only NETWORK copies the folder ID, password and default-credential flag. Other
            // destinations just turn DoReleaseToNetwork off and leave those fields as they were.
            switch (documentTypeBean.DestinationSettings.m_ReleaseTo)
            {
                case DocumentTypeBean.LINKING_TYPE.NETWORK:
                    batchProfile.DoReleaseToNetwork = true;
                    batchProfile.NetworkFolderID = documentTypeBean.DestinationSettings.m_NetworkFolder.m_strNetworkFolderID;
                    batchProfile.NetworkFolderPassword = documentTypeBean.DestinationSettings.m_NetworkFolder.m_strNetworkFolderPassword;
                    batchProfile.NetworkFolderUseDefaultCred = documentTypeBean.DestinationSettings.m_NetworkFolder.m_bUseDefaultCred;
                    break;
                default:
                    batchProfile.DoReleaseToNetwork = false;
                    break;
            }

            // Index settings are applied last, using the suspended job's name.
            ProcFunc.SetBatchProfileIndexSettings(documentTypeBean, suspendJobBean.m_JobName, batchProfile);
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// GetFTPUploadTempPath Build 
        /// </summary>
        private string GetFTPUploadTempPath(DocumentTypeBean documentTypeBean,
            DocumentTypeBean.SHARP_TYPE sharpType)
        {
            // Builds a list of distinct FTP paths. SHARP1 is always first, and SHARP2 and SHARP3
            // are added only when they use their own output folder, their path is non-empty and it
            // is not already listed. The current sharp type's position plus one numbers its
            // staging folder.
            string formattedFtpPathCurrent = GetFormattedFtpPath(documentTypeBean, sharpType);
            List<string> formattedFtpPathList = new List<string>();
            string formattedFtpPathAppendixS1 = GetFormattedFtpPath(documentTypeBean, DocumentTypeBean.SHARP_TYPE.SHARP1);
            formattedFtpPathList.Add(formattedFtpPathAppendixS1);
            if (documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)DocumentTypeBean.SHARP_TYPE.SHARP2].m_bUseOutputFolder)
            {
                string formattedFtpPathAppendixS2 = GetFormattedFtpPath(documentTypeBean, DocumentTypeBean.SHARP_TYPE.SHARP2);
                if (!string.IsNullOrEmpty(formattedFtpPathAppendixS2) && !formattedFtpPathList.Contains(formattedFtpPathAppendixS2))
                {
                    formattedFtpPathList.Add(formattedFtpPathAppendixS2);
                }
            }
            if (documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)DocumentTypeBean.SHARP_TYPE.SHARP3].m_bUseOutputFolder)
            {
                string formattedFtpPathAppendixS3 = GetFormattedFtpPath(documentTypeBean, DocumentTypeBean.SHARP_TYPE.SHARP3);
                if (!string.IsNullOrEmpty(formattedFtpPathAppendixS3) && !formattedFtpPathList.Contains(formattedFtpPathAppendixS3))
                {
                    formattedFtpPathList.Add(formattedFtpPathAppendixS3);
                }
            }
            // Example: SHARP1 "/a/", SHARP2 using "/b/" and SHARP3 using "/a/" give [/a/, /b/], so
            // SHARP3 gets index 0 and shares SHARP1's folder. A path not in the list gives -1,
            // which numbers the folder 0.
            int formattedFtpPathListIndex = formattedFtpPathList.IndexOf(formattedFtpPathCurrent);
            // The template keeps a "{0}" placeholder that the next line replaces with the 1-based
            // position.
            string ftpTempPath = CommonFunc.GetTempDirectoryForUplaod(this.PermanetSettings, this.PermanetReadOnlySettings, "PSC_FTP_S{0}");
            return string.Format(ftpTempPath, formattedFtpPathListIndex + 1);
        }

        /// <summary>
        /// GetFormattedFtpPath
        /// </summary>
        private string GetFormattedFtpPath(DocumentTypeBean documentTypeBean, DocumentTypeBean.SHARP_TYPE sharpType)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string path = string.Empty; ;
            try
            {
                // An absolute URI keeps only its path, query and fragment. A string the Uri
                // constructor rejects falls back to the raw configured value.
                Uri uri = new Uri(documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType].m_strOutputFolder);
                path = uri.PathAndQuery + uri.Fragment;
            }
            catch
            {
                path = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType].m_strOutputFolder;
            }
            // An empty path is returned as an empty string without a leading slash.
            if (!string.IsNullOrEmpty(path))
            {
                char[] delimiterChars = { '/' };

                string[] vals = path.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                path = "/";

                foreach (string s in vals)
                {
                    path += s.Trim() + "/";
                }
            }
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return path;
        }

        /// <summary>
        /// This function used to get FolderName
        /// </summary>
        /// <param name="documentTypeBean">DocumentTypeBean.</param>
        /// <param name="suspendJobBean">SuspendJobBean.</param>
        /// <param name="sharpType">Sharp type.</param>
        /// <param name="isImageFromScanView">Is Image from scan view.</param>
        /// <param name="batchProfile">Batch Profile</param>
        /// <param name="isLoadReleaseApiDll">Is Load Release Api Dll?.</param>
        /// <param name="outputPagesStartDateTime">Output page start date.</param>
        private void SetFolderName(DocumentTypeBean documentTypeBean, SuspendJobBean suspendJobBean, DocumentTypeBean.SHARP_TYPE sharpType, bool isImageFromScanView, ProfileSettings batchProfile, bool isLoadReleaseApiDll, DateTime outputPagesStartDateTime)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Only the branch that uses folder rules can set this.
            bool isManualInputBatchFolder = false;

            List<NameRuleItem> nameRuleItemList = new List<NameRuleItem>();
            FolderAndNameSchema folderAndNameSchemaSetting = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType];
            BatchFolderAndImprinter BatchFolderImprinter = documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter;

            // SharePoint, a loaded release API DLL, FTP and a release to another application all
            // save to a single fixed folder in place of the configured folder rules; the files are
            // moved on from there afterwards.
            if (documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.SPS ||
                (documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.RELEASEAPI && isLoadReleaseApiDll == true))
            {
                // A single STRING rule points at the "PSCRelease" upload temp directory.
                // RELEASEAPI without a loaded DLL skips this branch and uses the configured folder
                // rules instead.
                NameRuleItem nameRuleItem = new NameRuleItem();
                nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
                nameRuleItem.ParaList.Add(CommonFunc.GetTempDirectoryForUplaod(this.PermanetSettings, this.PermanetReadOnlySettings, "PSCRelease"));
                nameRuleItemList.Add(nameRuleItem);
            }
            else if (documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.FTP)
            {
                NameRuleItem nameRuleItem = new NameRuleItem();
                nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
                // The numbered staging folder from GetFTPUploadTempPath, which Release later
                // passes to the FTP upload as the local path.
                nameRuleItem.ParaList.Add(GetFTPUploadTempPath(documentTypeBean, sharpType));
                nameRuleItemList.Add(nameRuleItem);
            }
            else if (documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION)
            {
                //添加CUSTOM_RELEASE
                NameRuleItem nameRuleItem = new NameRuleItem();
                nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
                // The application work folder is used as the whole folder, with no rule expansion.
                nameRuleItem.ParaList.Add(documentTypeBean.DestinationSettings.m_strApplicationWorkFolder);
                nameRuleItemList.Add(nameRuleItem);
            }
            else
            {

                // The configured output folder of this sharp type is expanded into rule items by
                // MakeFolderName.
                string folderRules = folderAndNameSchemaSetting.m_strOutputFolder;
                //If scan from scan view.
                isManualInputBatchFolder = isImageFromScanView ? IsScanBatchFolder(BatchFolderImprinter) : !string.IsNullOrEmpty(suspendJobBean.m_ManualInputBatchFolder);
                // The batch name is only available for suspended jobs. From the scan view it is
                // empty.
                string batchName = isImageFromScanView ? string.Empty : suspendJobBean.m_JobName;
                if (isManualInputBatchFolder)
                {
                    // The manual batch folder is added after the expanded rules as one more STRING
                    // item prefixed with a backslash. For example, rules expanding to "D:\out"
                    // with folder "B01" give the items "D:\out" and "\B01".
                    string tempBatchFolder = isImageFromScanView ? BatchFolderImprinter.m_strManualInputBatchFolder : suspendJobBean.m_ManualInputBatchFolder;

                    nameRuleItemList = MakeFolderName(folderRules, documentTypeBean, batchName, suspendJobBean.SkipIndex, outputPagesStartDateTime);
                    NameRuleItem nameRuleItem = new NameRuleItem();
                    nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
                    nameRuleItem.ParaList.Add(@"\" + tempBatchFolder);
                    nameRuleItemList.Add(nameRuleItem);
                }
                else
                {
                    nameRuleItemList = MakeFolderName(folderRules, documentTypeBean, batchName, suspendJobBean.SkipIndex, outputPagesStartDateTime);
                }
            }
            // Replaces the profile's folder rule list as a whole, so no rules from an earlier
            // sharp type remain.
            batchProfile.FolderNameItemList = nameRuleItemList;
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// This function used to get FolderName
        /// </summary>
        /// <param name="folderRules">Folder setting.</param>
        /// <param name="documentTypeBean">DocumentTypeBean.</param>
        /// <param name="batchName">Batch name.</param>
        /// <param name="bSkipIndex">Whether skip restore Index or not.</param>
        /// <param name="outputPagesStartDateTime">Output page start date.</param>
        /// <returns>FolderName</returns>
        private List<NameRuleItem> MakeFolderName(string folderRules, DocumentTypeBean documentTypeBean, string batchName, bool bSkipIndex, DateTime outputPagesStartDateTime)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            List<NameRuleItem> nameRuleItemList = new List<NameRuleItem>();
            StringBuilder finalRulesString = new StringBuilder();
            NameRuleItem nameRuleItem = null;
            string tempRulesValue = string.Empty;
            bool doSkipStep = false;

            // Splits the folder setting into rule objects. Text from non-SKIP rules accumulates in
            // finalRulesString until a SKIP rule or the end flushes it.
            List<RuleOject> ruleObjectList = CommonFunc.GetRulesValues(folderRules, false, documentTypeBean, batchName, ref doSkipStep);
            foreach (RuleOject r in ruleObjectList)
            {
                // With bSkipIndex false, a SKIP rule flushes any pending text as a STRING item and
                // then emits a FOLDER_SEPARATOR carrying the rule's first value. With bSkipIndex
                // true, SKIP rules are dropped and text keeps accumulating across them.
                if (r.rulesType == Interface.Bean.RULES_TYPE.SKIP)
                {
                    if (bSkipIndex == false)
                    {
                        // Example: rules [text "A", SKIP, date] give STRING "A", FOLDER_SEPARATOR,
                        // STRING date-text when bSkipIndex is false. When it is true they give one
                        // STRING of "A" plus the date text.
                        tempRulesValue = finalRulesString.ToString();
                        if (!string.IsNullOrEmpty(tempRulesValue))
                        {
                            nameRuleItem = new NameRuleItem();
                            nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
                            nameRuleItem.ParaList.Add(tempRulesValue);
                            nameRuleItemList.Add(nameRuleItem);
                            finalRulesString.Clear();
                        }
                        nameRuleItem = new NameRuleItem();
                        nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.FOLDER_SEPARATOR;
                        nameRuleItem.ParaList.Add((string)r.rulesValueList[0]);
                        nameRuleItemList.Add(nameRuleItem);
                    }
                }
                else
                {
                    // Each non-SKIP rule is resolved to text, and date rules use
                    // outputPagesStartDateTime, so every folder built in one release shares the
                    // same timestamp.
                    tempRulesValue = ProcFunc.GetRulesValue(r.rulesType, r.rulesValueList, outputPagesStartDateTime);
                    finalRulesString.Append(tempRulesValue);
                }
            }

            // Flushes the trailing text. Folder rules that produce no text and no separator give
            // an empty list.
            tempRulesValue = finalRulesString.ToString();
            if (!string.IsNullOrEmpty(tempRulesValue))
            {
                nameRuleItem = new NameRuleItem();
                nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
                nameRuleItem.ParaList.Add(tempRulesValue);
                nameRuleItemList.Add(nameRuleItem);
            }
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return nameRuleItemList;
        }
    }
}
