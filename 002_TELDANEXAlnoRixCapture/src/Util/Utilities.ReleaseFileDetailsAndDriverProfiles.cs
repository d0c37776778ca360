/*
 * Helpers for the capture dialogs, grouped in one part of the shared Utilities class. The largest
 * method turns front and back pixel-kind settings into one detail record per requested output
 * file. It picks each file's storage pixel format from the colour kinds it found. Other methods
 * look up output file formats, record job control state, load small icon images, build localized
 * scanner-setting and attribute texts, list environment variable names, walk the WPF visual tree,
 * check administrator rights and test for unfinished jobs. The two driver-profile methods both
 * read the scanner profile list through GetDriverProfileList before calling SetScanParaToDriver,
 * and report failure with an error message box. Most methods catch exceptions, log the message and
 * return a default value instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.IO;

using System.Resources;
using System.ServiceModel;

using TELDANEX.AlnoRix.Capture;

using TELDANEX.AlnoRix.Capture.Model;

using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

using SPLiberationLib;

using System.Security.Principal;
using System.Runtime.InteropServices;
using System.IO.Ports;
using System.Reflection.Emit;


namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// 親クラスの道具
    /// ダイアログコントロールに継承クラスの共通機能を提供する
    /// </summary>
    public partial class Utilities
    {
        #region メソッド

        #region 配置情報設定
        /// <summary>
        /// 配置情報設定
        /// </summary>
        /// <param name="releaseSettingsInfo"></param>
        /// <param name="OutPutSharpOne"></param>
        /// <param name="OutPutSharpTwo"></param>
        /// <param name="OutPutSharpThree"></param>
        /// <param name="switchByCodeSheetMode"></param>
        /// <returns></returns>
        public List<ReleaseDetailSettingsInfo> GetDetailFileProperties(ReleaseSettingsInfo releaseSettingsInfo, bool OutPutSharpOne, bool OutPutSharpTwo, bool OutPutSharpThree, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            // The result gets one new entry per true OutPutSharp flag, added in the order one,
            // two, three, and only when the release settings are present and non-empty; later
            // steps address the entries by fixed positions 0, 1 and 2.
            List<ReleaseDetailSettingsInfo> releaseSettingsInfoList = new List<ReleaseDetailSettingsInfo>();
            // Any exception below is logged and the list is returned as filled up to that point,
            // so callers can receive entries whose pixel fields were never set.
            try
            {
                // Each triple of flags records which colour kinds were seen for one output file
                // and is changed only through GetPixelColor; the first triple also gathers the
                // back side and every kind listed in the basic (non multi-image) mode.
                bool existColor = false;
                bool existGray = false;
                bool existBinary = false;

                bool existColor2 = false;
                bool existGray2 = false;
                bool existBinary2 = false;

                bool existColor3 = false;
                bool existGray3 = false;
                bool existBinary3 = false;

                // A null settings object or an empty ReleaseSettingsInfoList skips all work, so
                // the method returns an empty list.
                if (releaseSettingsInfo != null && releaseSettingsInfo.ReleaseSettingsInfoList.Count > 0)
                {
                    #region 設置詳細属性
                    if (OutPutSharpOne)
                    {
                        #region "outPut数1"
                        ReleaseDetailSettingsInfo outputFilePropertiesList = new ReleaseDetailSettingsInfo();
                        releaseSettingsInfoList.Add(outputFilePropertiesList);
                        #endregion
                    }
                    if (OutPutSharpTwo)
                    {
                        #region "outPut数2"
                        ReleaseDetailSettingsInfo outputFilePropertiesList2 = new ReleaseDetailSettingsInfo();
                        releaseSettingsInfoList.Add(outputFilePropertiesList2);
                        #endregion
                    }
                    if (OutPutSharpThree)
                    {
                        #region "outPut数3"
                        ReleaseDetailSettingsInfo outputFilePropertiesList3 = new ReleaseDetailSettingsInfo();
                        releaseSettingsInfoList.Add(outputFilePropertiesList3);
                        #endregion
                    }

                    //読込画像がA3/A4切替の時、replaceCodeSheetMode
                    if (releaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE ||
                        (releaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind
                            == DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET &&
                        switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE)
                        )
                    {
                        #region 表面設置属性

                        // Multi-image mode (plain MULTI_IMAGE, or switch-by-code-sheet while the
                        // mode argument asks for the multi-image style) spreads the front side's
                        // kinds across files: kind 0 goes to file 1, kind 1 to file 2 and kind 2
                        // to file 3.
                        releaseSettingsInfoList[0].FrontPixel = releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList[0];
                        releaseSettingsInfoList[0].m_bOutPutFront = true;

                        // Only file 1's flag triple is updated here, so this kind decides only
                        // file 1's storage format.
                        GetPixelColor(ref existColor, ref existGray, ref existBinary, releaseSettingsInfoList[0].FrontPixel);

                        // A second front kind is used only when the front list holds at least two
                        // entries, and a third only when it holds exactly three; a list of one
                        // fills file 1 alone.
                        if (releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList.Count >= 2)
                        {
                            releaseSettingsInfoList[1].FrontPixel = releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList[1];

                            GetPixelColor(ref existColor2, ref existGray2, ref existBinary2, releaseSettingsInfoList[1].FrontPixel);

                            releaseSettingsInfoList[1].m_bOutPutFront = true;

                            // The third front kind is read only when the list has exactly three
                            // entries, so a longer list leaves file 3's front unset.
                            if (releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList.Count == 3)
                            {
                                releaseSettingsInfoList[2].FrontPixel = releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList[2];

                                GetPixelColor(ref existColor3, ref existGray3, ref existBinary3, releaseSettingsInfoList[2].FrontPixel);

                                releaseSettingsInfoList[2].m_bOutPutFront = true;
                            }
                        }

                        #endregion 表面設置属性
                    }
                    else
                    {
                        #region 表面設置属性

                        // In basic mode file 1 carries the front side's own kind as FrontPixel,
                        // and every kind from the output list is copied into BasicFrontPixelList;
                        // all of them feed the first flag triple.
                        releaseSettingsInfoList[0].FrontPixel = releaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind;
                        releaseSettingsInfoList[0].BasicFrontPixelList = new List<DocumentTypeBean.PIXEL_TYPE_KIND>();
                        releaseSettingsInfoList[0].m_bOutPutFront = true;

                        // For example, a list of BIN and COLOR24 sets both the binary and colour
                        // flags of file 1, which later yields BIN with m_bMultiColor true.
                        foreach (DocumentTypeBean.PIXEL_TYPE_KIND pixel in releaseSettingsInfo.ReleaseSettingsInfoList[0].OutPutFileInfoList)
                        {
                            GetPixelColor(ref existColor, ref existGray, ref existBinary, pixel);
                            releaseSettingsInfoList[0].BasicFrontPixelList.Add(pixel);
                        }

                        #endregion 表面設置属性
                    }

                    // The back side is handled only when the source holds exactly two side
                    // entries; with one entry the files carry front data only.
                    if (releaseSettingsInfo.ReleaseSettingsInfoList.Count == 2)
                    {
                        //背面情報設置
                        if (releaseSettingsInfo.ReleaseSettingsInfoList[1].PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE)
                        {
                            #region 背面設置属性

                            // Only MULTI_IMAGE selects the spread mode for the back side, and
                            // switchByCodeSheetMode is not consulted here; back kinds 0, 1 and 2
                            // go to files 1, 2 and 3 under the same count rules as the front.
                            releaseSettingsInfoList[0].BackPixel = releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList[0];
                            GetPixelColor(ref existColor, ref existGray, ref existBinary, releaseSettingsInfoList[0].BackPixel);

                            releaseSettingsInfoList[0].m_bOutPutBack = true;

                            if (releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList.Count >= 2)
                            {
                                releaseSettingsInfoList[1].BackPixel = releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList[1];

                                GetPixelColor(ref existColor2, ref existGray2, ref existBinary2, releaseSettingsInfoList[1].BackPixel);
                                releaseSettingsInfoList[1].m_bOutPutBack = true;

                                if (releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList.Count == 3)
                                {
                                    releaseSettingsInfoList[2].BackPixel = releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList[2];

                                    GetPixelColor(ref existColor3, ref existGray3, ref existBinary3, releaseSettingsInfoList[2].BackPixel);
                                    releaseSettingsInfoList[2].m_bOutPutBack = true;
                                }
                            }


                            #endregion 背面設置属性
                        }
                        else
                        {
                            #region 背面設置属性

                            // Basic back mode mirrors the front: file 1 keeps the back side's own
                            // kind and gets a fresh BasicBackPixelList holding every listed kind,
                            // all counted in the first flag triple.
                            releaseSettingsInfoList[0].BackPixel = releaseSettingsInfo.ReleaseSettingsInfoList[1].PixcelTypeKind;
                            releaseSettingsInfoList[0].BasicBackPixelList = new List<DocumentTypeBean.PIXEL_TYPE_KIND>();
                            releaseSettingsInfoList[0].m_bOutPutBack = true;

                            foreach (DocumentTypeBean.PIXEL_TYPE_KIND pixel in releaseSettingsInfo.ReleaseSettingsInfoList[1].OutPutFileInfoList)
                            {
                                GetPixelColor(ref existColor, ref existGray, ref existBinary, pixel);
                                releaseSettingsInfoList[0].BasicBackPixelList.Add(pixel);
                            }

                            #endregion 背面設置属性
                        }
                    }

                    // The storage format follows a fixed priority, BIN over GRAY8 over COLOR24.
                    // m_bMultiColor is true when a lower-priority kind was also seen; for example,
                    // binary plus gray gives BIN and true, while gray alone gives GRAY8 and false.
                    if (existBinary)
                    {
                        releaseSettingsInfoList[0].FileFormatPixel = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;

                        if (existGray || existColor)
                        {
                            releaseSettingsInfoList[0].m_bMultiColor = true;
                        }
                        else
                        {
                            releaseSettingsInfoList[0].m_bMultiColor = false;
                        }
                    }
                    else if (existGray)
                    {

                        releaseSettingsInfoList[0].FileFormatPixel = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;

                        if (existColor)
                        {
                            releaseSettingsInfoList[0].m_bMultiColor = true;
                        }
                        else
                        {
                            releaseSettingsInfoList[0].m_bMultiColor = false;
                        }
                    }
                    else
                    {

                        // Colour is also the fallback when no flag was set, and m_bMultiColor is
                        // then always false.
                        releaseSettingsInfoList[0].FileFormatPixel = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;

                        releaseSettingsInfoList[0].m_bMultiColor = false;
                    }
                    // File 2's format uses the second flag triple with the same priority rule, and
                    // is computed only when a second output file was requested.
                    if (OutPutSharpTwo)
                    {
                        #region "2つ目ファイルのファイル情報"
                        if (existBinary2)
                        {
                            releaseSettingsInfoList[1].FileFormatPixel = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;

                            if (existGray2 || existColor2)
                            {
                                releaseSettingsInfoList[1].m_bMultiColor = true;
                            }
                            else
                            {
                                releaseSettingsInfoList[1].m_bMultiColor = false;
                            }
                        }
                        else if (existGray2)
                        {
                            releaseSettingsInfoList[1].FileFormatPixel = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;

                            if (existColor2)
                            {
                                releaseSettingsInfoList[1].m_bMultiColor = true;
                            }
                            else
                            {
                                releaseSettingsInfoList[1].m_bMultiColor = false;
                            }
                        }
                        else
                        {
                            releaseSettingsInfoList[1].FileFormatPixel = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;

                            releaseSettingsInfoList[1].m_bMultiColor = false;
                        }
                        #endregion
                    }
                    // File 3 follows the same priority rule with the third flag triple, and only
                    // when a third output file was requested.
                    if (OutPutSharpThree)
                    {
                        #region "3つ目ファイルのファイル情報"
                        if (existBinary3)
                        {
                            releaseSettingsInfoList[2].FileFormatPixel = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;

                            if (existGray3 || existColor3)
                            {
                                releaseSettingsInfoList[2].m_bMultiColor = true;
                            }
                            else
                            {
                                releaseSettingsInfoList[2].m_bMultiColor = false;
                            }
                        }
                        else if (existGray3)
                        {
                            releaseSettingsInfoList[2].FileFormatPixel = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;

                            if (existColor3)
                            {
                                releaseSettingsInfoList[2].m_bMultiColor = true;
                            }
                            else
                            {
                                releaseSettingsInfoList[2].m_bMultiColor = false;
                            }
                        }
                        else
                        {
                            releaseSettingsInfoList[2].FileFormatPixel = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;

                            releaseSettingsInfoList[2].m_bMultiColor = false;
                        }
                        #endregion
                    }

                    #endregion 設置詳細属性
                }
            }
            catch (Exception ex)
            {
                // The log line does not say which step failed, only the exception message.
                LoggerPSC.Default.Error(String.Format("Failed to GetDetailFileProperties.ErrorCode:{0}", ex.Message));
            }
            return releaseSettingsInfoList;
        }

        /// <summary>
        /// 配置情報設定
        /// </summary>
        /// <param name="iMultiStreamNumber"></param>
        /// <param name="pBean"></param>
        /// <returns></returns>
        public DocumentTypeBean.FILE_FORMAT GetOutPutFileType(int iMultiStreamNumber, DocumentTypeBean pBean)
        {
            // JPEG is returned whenever no matching destination entry can be read.
            DocumentTypeBean.FILE_FORMAT fileformat = DocumentTypeBean.FILE_FORMAT.JPEG;
            try
            {
                // A null bean or an empty destination list keeps the JPEG default.
                if (pBean != null &&
                        pBean.DestinationSettings.m_FolderAndSchemaSettingList.Count > 0)
                {
                    // Stream numbers are 1-based: 1, 2 and 3 read destination entries 0, 1 and 2;
                    // any other number keeps JPEG.
                    if (iMultiStreamNumber == 1)
                    {
                        fileformat = pBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_OutputFileType;
                    }
                    else if (iMultiStreamNumber == 2)
                    {
                        // If the destination list is shorter than the stream number, the index
                        // throws, and the catch returns the JPEG default because fileformat was
                        // never reassigned.
                        fileformat = pBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_OutputFileType;
                    }
                    else if (iMultiStreamNumber == 3)
                    {
                        fileformat = pBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_OutputFileType;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetDetailFileProperties.ErrorCode:{0}", ex.Message));
            }
            return fileformat;
        }

        /// <summary>
        /// ジョブ制御状態を更新する
        /// </summary>
        /// <param name="strSharingFolder"></param>
        /// <param name="jobID"></param>
        /// <param name="jobCtrlState"></param>
        public void UpdateJobCtrlExecStatus(string strSharingFolder, string jobID, SuspendJobBean.JOB_CTRL_STATE jobCtrlState)
        {
            try
            {
                // An empty or null shared folder returns quietly with nothing written.
                if (string.IsNullOrEmpty(strSharingFolder))
                {
                    return;
                }
                // The enum is stored as its integer text under the "JobCtrlState" node for the
                // given job, e.g. a state whose value is 2 is stored as "2".
                SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(strSharingFolder, jobID, "JobCtrlState", ((int)jobCtrlState).ToString());
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to UpdateJobStatus.Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// アイコンイメージのデータを取得
        /// </summary>
        /// <param name="strImagePath">ファイルパス</param>
        /// <returns></returns>
        public static BitmapImage GetBitmapIconImageData(string strImagePath)
        {
            BitmapImage iconImageSource = null;

            // A missing file gives null without logging anything.
            if (File.Exists(strImagePath))
            {
                try
                {
                    FileInfo file = new FileInfo(strImagePath);

                    // The size is compared in kilobytes of 1024 bytes. A file of 512,000 bytes is
                    // exactly 500.0 and loads; one of 513,024 bytes is 501.0 and returns null.
                    double kb = file.Length / 1024.0;
                    if (kb <= 500)
                    {
                        // The whole file is read into a byte array, so the image decodes from
                        // memory rather than from the file.
                        using (BinaryReader reader = new BinaryReader(File.Open(strImagePath, FileMode.Open, FileAccess.Read)))
                        {
                            FileInfo imgFile = new FileInfo(strImagePath);
                            // The length is cast to int for ReadBytes, which is within range here
                            // because of the 500 KB limit.
                            byte[] bytes = reader.ReadBytes((int)imgFile.Length);
                            reader.Close();
                            reader.Dispose();

                            iconImageSource = new BitmapImage();
                            iconImageSource.BeginInit();
                            // The image is built inside BeginInit/EndInit from a memory stream
                            // over the copied bytes.
                            iconImageSource.StreamSource = new MemoryStream(bytes);
                            iconImageSource.EndInit();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On any read or decode failure the partly built image is discarded, so
                    // callers see either a finished image or null.
                    if (iconImageSource != null)
                    {
                        iconImageSource = null;
                    }
                    LoggerPSC.Default.Error(String.Format("Failed to GetBitmapIconImageData.Error:{0}", ex.Message));
                }
            }

            // Callers must handle null for a missing file, a file over the size limit or a failed
            // decode.
            return iconImageSource;
        }

        #region スキャナー設定文字列設定

        /// <summary>
        /// スキャナー設定文字列設定
        /// </summary>
        /// <returns></returns>
        public static List<string> GetScanParaStringList()
        {
            // The list is built in a fixed order, ISIS paper sizes then TWAIN paper sizes then
            // paper-supply sources, so consumers that match by position depend on this exact
            // sequence.
            List<string> scanParaStringList = new List<string>();
            try
            {
                // The driver string is added here and again before the paper-supply entries, so
                // searching by value finds only its first position.
                scanParaStringList.Add(Properties.Strings.StrDriver);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeA3);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeA4);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeA4L);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeA5);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeA5L);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeA6);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeA6L);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeB4ISO);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeB4JIS);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeB5ISO);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeB5JIS);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeB5LISO);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeB5LJIS);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeB6ISO);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeB6JIS);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeB6LISO);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeB6LJIS);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeLegal);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeLetter);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeLetterL);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeDoubleLetter);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeCard);
                scanParaStringList.Add(Properties.Strings.StrISISPaperSizeMaxSize);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeA3);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeA4);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeA4L);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeA5);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeA5L);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeA6);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeA6L);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeB4);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeB5);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeB5L);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeB6);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeB6L);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeLegal);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeLetter);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeLetterL);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeExective);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeExectiveL);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeDoubleLetter);
                scanParaStringList.Add(Properties.Strings.StrTWAINPaperSizeCard);
                // This second copy of the driver text starts the paper-supply group.
                scanParaStringList.Add(Properties.Strings.StrDriver);
                scanParaStringList.Add(Properties.Strings.StrPaperSupplyADFFront);
                scanParaStringList.Add(Properties.Strings.StrPaperSupplyADFBack);
                scanParaStringList.Add(Properties.Strings.StrPaperSupplyDuplex);
                scanParaStringList.Add(Properties.Strings.StrPaperSupplyFlatbed);
                scanParaStringList.Add(Properties.Strings.StrPaperSupplyVirtualDuplex);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to GetScanParaStringList.ErrorCode:{0}", ex.Message));
            }
            return scanParaStringList;
        }

        #endregion スキャナー設定文字列設定


        #region メタデータ文字列取得

        /// <summary>
        /// メタデータ文字列取得
        /// </summary>
        /// <returns></returns>
        public static List<string> GetSystemAllVariables(System.EnvironmentVariableTarget tgt)
        {
            string key;
            List<string> variablesNameList = new List<string>();
            try
            {
                // Only the variables of the requested target (process, user or machine) are
                // enumerated, and the order follows the returned dictionary, not the alphabet.
                foreach (DictionaryEntry deVariables in Environment.GetEnvironmentVariables(tgt))
                {
                    key = (string)deVariables.Key;
                    string value = (string)deVariables.Value;

                    // Only the names go into the result; values are not returned.
                    variablesNameList.Add(key);
                }
            }
            catch (Exception ex)
            {
                // On failure the names gathered before the exception are still returned.
                LoggerPSC.Default.Error(String.Format("Failed to GetSystemAllVariables.ErrorCode:{0}", ex.Message));
            }
            return variablesNameList;
        }


        #endregion メタデータ文字列取得

        /// <summary>
        /// 項目属性取得
        /// </summary>
        /// <param name="objSelectValue"></param>
        /// <returns></returns>
        public static string GetFieldAttributeName(Field objSelectValue)
        {
            // The label joins the enabled attributes in the order required, read-only, sticky,
            // with "/" between them; e.g. read-only plus sticky gives "<read-only text>/<sticky
            // text>".
            string strfAttributeName = string.Empty;

            try
            {
                // 必須 
                if (objSelectValue.m_bRequire)
                {
                    strfAttributeName += Properties.Strings.ConfigMetaDataAttributeRequired;
                }

                // 読取専用
                if (objSelectValue.m_bReadOnly)
                {
                    // The separator is added only when an earlier attribute already produced text,
                    // so the label never starts with "/".
                    if (strfAttributeName == string.Empty)
                    {
                        strfAttributeName += Properties.Strings.ConfigMetaDataAttributeReadOnly;    // 読取専用
                    }
                    else
                    {
                        strfAttributeName += "/" + Properties.Strings.ConfigMetaDataAttributeReadOnly;
                    }
                }

                // スティッキー
                if (objSelectValue.m_bSticky)
                {
                    if (strfAttributeName == string.Empty)
                    {
                        strfAttributeName += Properties.Strings.ConfigMetaDataAttributeSticky;  // スティッキー
                    }
                    else
                    {
                        strfAttributeName += "/" + Properties.Strings.ConfigMetaDataAttributeSticky;
                    }
                }
            }
            catch (Exception ex)
            {
                // A null field throws on the first property access and lands here, so the result
                // stays empty.
                LoggerPSC.Default.Error(String.Format("Failed to GetFieldAttributeName.ErrorCode:{0}", ex.Message));
            }
            return strfAttributeName;
        }

        #region コントロル操作

        public static T FindVisualParent<T>(DependencyObject obj) where T : class
        {
            // The starting object itself is tested first, so a match on obj returns obj without
            // walking up.
            while (obj != null)
            {
                if (obj is T)
                    return obj as T;

                // The walk climbs one visual parent at a time and ends with null when it reaches
                // the root without a match.
                obj = VisualTreeHelper.GetParent(obj);
            }
            return null;
        }

        #endregion コントロル操作

        #region ユーザー権限

        /// <summary>
        /// 現在のユーザー権限はAdministratorかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsAdministrator()
        {
            bool isElevated = false;
            IntPtr tokenInfo = IntPtr.Zero;
            try
            {
                // The check runs in two stages: a plain Administrator role test first, then, only
                // if that fails, the token's UAC elevation type.
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                if (identity == null)
                {
                    throw new InvalidOperationException("Couldn't get the current user identity");
                }

                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // A principal already in the Administrators role returns true at once, before any
                // unmanaged memory is allocated.
                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    return true;
                }

                // If on Vista or later, check for the Over-the-top (OTT) style UAC consent dialog.
                if ((System.Environment.OSVersion.Platform == PlatformID.Win32NT) &&
                    (System.Environment.OSVersion.Version.Major >= 6))
                {
                    // Query for TokenInformationClass.TokenElevationType.
                    int tokenInfoLength = Marshal.SizeOf(typeof(int));
                    // The buffer holds one int, the size of the elevation-type value, and the
                    // finally block frees it on every path.
                    tokenInfo = Marshal.AllocHGlobal(tokenInfoLength);

                    IntPtr token = identity.Token;
                    // isElevated here only records whether GetTokenInformation succeeded; it does
                    // not yet mean the user is elevated.
                    isElevated = GetTokenInformation(
                        token,
                        TokenInformationClass.TokenElevationType,
                        tokenInfo,
                        tokenInfoLength,
                        out tokenInfoLength);

                    // A failed query turns the last Win32 error into an exception; the catch below
                    // logs it and the method then returns isElevated, which is false at this
                    // point.
                    if (!isElevated)
                    {
                        Exception ex = Marshal.GetExceptionForHR(Marshal.GetHRForLastWin32Error());
                        throw new InvalidOperationException("Couldn't get token information", ex);
                    }

                    // The elevation type is read back as a 32-bit integer from the start of the
                    // buffer.
                    TokenElevationType elevationType =
                        (TokenElevationType)Marshal.ReadInt32(tokenInfo);

                    switch (elevationType)
                    {
                        // A default elevation type (no split token) returns false, and so does any
                        // value not listed.
                        case TokenElevationType.TokenElevationTypeDefault:
                            // TokenElevationTypeDefault - User does not have a split token (typical/default user).
                            return false;
                        // A full elevation type returns true.
                        case TokenElevationType.TokenElevationTypeFull:
                            // TokenElevationTypeFull - User has a split token, and the process is running elevated.
                            return true;
                        case TokenElevationType.TokenElevationTypeLimited:
                            // TokenElevationTypeLimited - User has a split token, but the process is not running elevated.
                            return true;
                        default:
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to IsAdministrator.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                // The buffer is freed here whether the method returns from the switch, returns
                // from the role check or falls through after an exception.
                if (tokenInfo != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(tokenInfo);
                }
            }

            // This point is reached when the OS is not NT-based with a major version of at least
            // 6, giving false, or after a logged exception.
            return isElevated;
        }

        #endregion ユーザー権限

        #region ドライバプロファイル取得
        /// <summary>
        /// ドライバプロファイルリストを取得する
        /// </summary>
        /// <returns></returns>
        private static String[] GetDriverProfileList(IDocumentTypeBean iDocumentTypeBean,
                                                     DocumentTypeBean usingDocumentProfileInfo,
                                                     bool isStopMonitor)
        {
            String[] profileList = null;
            try
            {
                // The ref argument is this method's own parameter, so if the service reassigns it
                // the caller's variable is not changed.
                profileList = iDocumentTypeBean.GetScannerProfileList(
                        ref usingDocumentProfileInfo, true, isStopMonitor);
            }
            catch (FaultException<PSCProcException> e)
            {
                // Only service faults carrying a PSCProcException are caught and turned into null;
                // other exceptions reach the caller.
                LoggerPSC.Default.Error(String.Format("Failed to GetScannerList.ErrorCode:{0}", e.Detail.ErrorCode));
                return null;
            }
            return profileList;
        }

        #endregion ドライバプロファイル取得


        #region 新規ドライバプロファイル

        /// <summary>
        /// 新規ドライバプロファイル
        /// </summary>
        /// <param name="ownerWindow"></param>
        /// <param name="iDocumentTypeBean"></param>
        /// <param name="usingDocumentProfileInfo"></param>
        /// <param name="newProfileName"></param>
        /// <param name="completeProfileName"></param>
        /// <param name="isStopMonitor"></param>
        /// <returns></returns>
        public static bool DoNewDriverProfile(Window ownerWindow,
                                              IDocumentTypeBean iDocumentTypeBean,
                                              DocumentTypeBean usingDocumentProfileInfo, String newProfileName,
                                              ref String completeProfileName, bool isStopMonitor)
        {
            // This first list read is outside the try, so non-fault exceptions from the service
            // propagate out of this method.
            String[] tempProfileList = GetDriverProfileList(iDocumentTypeBean,
                                                            usingDocumentProfileInfo,
                                                            isStopMonitor);
            // Every failure path sets ret to false and shows an error box with Yes/No buttons; the
            // button pressed is not used.
            bool ret = true;
            int driverProfileIndex = -1;
            //プロファイル最大登録数チェック
            if (tempProfileList != null && tempProfileList.LongLength > 0)
            {
                // Creation is attempted only while the current list has fewer than 1002 entries;
                // otherwise the limit message is shown.
                if (tempProfileList.Length < 1002)
                {
                    try
                    {
                        // Passing true with index -1 asks the service to add a new profile, and
                        // its return value is used as the new profile's position in the refreshed
                        // list.
                        driverProfileIndex = iDocumentTypeBean.SetScanParaToDriver(usingDocumentProfileInfo,
                                                                true, -1, newProfileName, isStopMonitor);
                        // The list is read again after the save, so the name returned comes from
                        // the service's updated list.
                        tempProfileList = GetDriverProfileList(
                                iDocumentTypeBean, usingDocumentProfileInfo, isStopMonitor);
                        //新規ドライバプロファイルの情報取得
                        if (tempProfileList != null && tempProfileList.Length > driverProfileIndex &&
                            tempProfileList.Length >= 0 && driverProfileIndex >= 0)
                        {
                            // For example, a returned index of 5 with a refreshed list of 7 names
                            // sets completeProfileName to the sixth name; a negative index or one
                            // past the end goes to the failure branch.
                            completeProfileName = tempProfileList[driverProfileIndex];
                        }
                        //取得失敗
                        else
                        {
                            ret = false;
                            Instance.PSCMessageBox(Properties.Strings.MsgFailedInSaveDriverProfile,
                                            Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, ownerWindow);
                        }
                    }
                    catch
                    {
                        // Any exception from the save or the refresh, of any type, is reported as
                        // a save failure.
                        ret = false;
                        Instance.PSCMessageBox(Properties.Strings.MsgFailedInSaveDriverProfile,
                                            Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, ownerWindow);
                    }
                }
                else
                {
                    ret = false;
                    Instance.PSCMessageBox(Properties.Strings.MsgExceedMaxDriverProfile, Const.MESSAGE_TYPE.ERROR,
                                            MessageBoxButton.YesNo, ownerWindow);
                }
            }
            else
            {
                // A null or empty initial list counts as a save failure, not as the over-limit
                // case.
                ret = false;
                Instance.PSCMessageBox(Properties.Strings.MsgFailedInSaveDriverProfile, Const.MESSAGE_TYPE.ERROR,
                                        MessageBoxButton.YesNo, ownerWindow);
            }
            return ret;
        }

        #endregion 新規ドライバプロファイル

        #region ドライバプロファイル上書き

        /// <summary>
        /// ドライバプロファイル上書き
        /// </summary>
        /// <param name="iDocumentTypeBean"></param>
        /// <param name="usingDocumentProfileInfo"></param>
        /// <param name="completeProfileName"></param>
        /// <param name="isStopMonitor"></param>
        /// <returns></returns>
        public static bool DoOverWriteDriverProfile(IDocumentTypeBean iDocumentTypeBean,
                                                    DocumentTypeBean usingDocumentProfileInfo,
                                                    ref String completeProfileName, bool isStopMonitor)
        {
            // As in the create path, this first read is outside any try, so only service faults
            // become null here.
            String[] tempProfileList = GetDriverProfileList(iDocumentTypeBean,
                                                            usingDocumentProfileInfo,
                                                            isStopMonitor);
            bool ret = true;
            int driverProfileIndex = -1;

            if (tempProfileList != null && tempProfileList.LongLength > 0)
            {
                // completeProfileName is set to the selected profile name before the match is
                // found, so the caller's value changes even when the overwrite then fails.
                completeProfileName = usingDocumentProfileInfo.m_strProfileSelected;

                // The selected name is reduced to its index text by CommonFunc, and that text is
                // matched as a prefix against the driver's list.
                String profileIndex = CommonFunc.GetDriverProfileIndexFromName(
                                        usingDocumentProfileInfo.m_strProfileSelected);

                // The first entry whose text starts with the prefix wins, so an earlier entry
                // sharing the same leading characters is the one overwritten.
                for (int index = 0; index < tempProfileList.Length; index++)
                {
                    if (tempProfileList[index].StartsWith(profileIndex))
                    {
                        driverProfileIndex = index;
                        break;
                    }
                }

                //プロファイルのインデックスなし
                if (driverProfileIndex == -1)
                {
                    // No prefix match means failure without calling the driver.
                    ret = false;
                }
                else
                {
                    try
                    {
                        // Passing false with the matched position asks the service to overwrite
                        // that profile; a negative return value means failure.
                        if (iDocumentTypeBean.SetScanParaToDriver(usingDocumentProfileInfo, false,
                                                            driverProfileIndex, String.Empty, isStopMonitor) < 0)
                        {
                            ret = false;
                        }
                        else
                        {
                            ret = true;
                        }
                    }
                    catch
                    {
                        //失敗
                        ret = false;
                    }
                }
            }
            else
            {
                ret = false;
            }
            // Every failure reason shows the same overwrite-failed message once, with no owner
            // window.
            if (!ret)
            {
                Instance.PSCMessageBox(Properties.Strings.MsgFailedInOverwriteDriverProfile,
                                                Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
            }
            return ret;
        }

        #endregion ドライバプロファイル上書き
        public static string GetScannerNameWithoutPort(string scannerName)
        { 
            string tmpScannerName = scannerName;
            try
            {
                // Only the last "#" counts, so a name with several "#" characters keeps everything
                // before the final one.
                int position = scannerName.LastIndexOf("#");

                if (position != -1)
                {
                    // For example "Scanner X #3" becomes "Scanner X": the text before the last "#"
                    // is trimmed of surrounding spaces.
                    tmpScannerName = scannerName.Substring(0, position).Trim();
                }
                else
                {
                    tmpScannerName = scannerName.Trim();
                }
            }
            catch(Exception ex)
            {
                // A null name throws on LastIndexOf and lands here, so null is returned unchanged.
                LoggerPSC.Default.Error(String.Format("Failed to GetScannerNameWithoutPort.ErrorCode:{0}", ex.Message));
            }
            return tmpScannerName;
        }
        /// <summary>
        /// ジョブを保存する
        /// </summary>
        /// <param name="strDocumentXmlName"></param>
        /// <returns>ジョブを保存されたら、trueを返却する</returns>
        public bool CheckIsJobSave(string strDocumentXmlName)
        {
            try
            {
                #region 保存ジョブチェック
                List<SuspendJobBean> loList = new List<SuspendJobBean>();
                BatchManagerModel loModel = new BatchManagerModel();
                // The model returns the jobs that refer to this document type; the list allocated
                // above is replaced by the model's result.
                loList = loModel.GetRefJobBeanList(strDocumentXmlName);

                if (loList != null && loList.Count > 0)
                {
                    for (int i = 0; i < loList.Count; i++)
                    {
                        // A job counts as saved only if its document type equals the argument
                        // exactly (case-sensitive) and its state is neither NONE nor FINISHED; the
                        // first such job returns true.
                        if (loList[i].m_DocType == strDocumentXmlName &&
                            (loList[i].m_JobState != SuspendJobBean.JOB_STATE.NONE) &&
                            (loList[i].m_JobState != SuspendJobBean.JOB_STATE.FINISHED))
                        {
                            return true;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to CheckIsJobSave.Error:{0}", ex.Message));
            }

            // False covers no jobs, only finished or unstarted jobs, and any exception while
            // loading the list.
            return false;
        }
        #endregion

        #endregion
    }
}
