/*
 * Writes one index record per captured page to TXT, CSV or XML files. OutPutIndexInfoList checks
 * the enable flag and its inputs and normalizes the column delimiter. DoOutPutIndexInfoList then
 * walks the page-index groups in order. It opens an index file on the first page, and again
 * whenever the document separator changes if one file per document is set. It writes each page as
 * a text row or an XML page element, built from the item kinds in IndexInfoItemList through
 * GetOutputIndexInfoString. One XmlDocument or one FileStream holds the current file; it is saved
 * or closed before the next file is opened and once more at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Windows;
using TELDANEX.AlnoRix.Capture.TWAIN;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.API.Batch;
using FieldInfo = TELDANEX.AlnoRix.Capture.API.Batch.FieldInfo;
using INDEXINFOITEM = TELDANEX.AlnoRix.Capture.API.Util.Const.INDEXINFOITEM;

namespace TELDANEX.AlnoRix.Capture.API.Settings
{
    /// <summary>
    /// Holds the index output settings and the writer that uses them; callers fill the properties
    /// before calling OutPutIndexInfoList.
    /// </summary>
    public class IndexSettings
    {
        // 索引信息 
        public List<INDEXINFOITEM> IndexInfoItemList { get; set; }

        public bool DoOutputIndexInfo { get; set; }        // Doindexing
        public string IndexingInfoFileName { get; set; }    // Indexing information file name
        /// <summary>
        /// Compared with Const.INDEXINGINFO_FILETYPE values; it picks the extension, the quoting,
        /// the byte encoding and XML versus text output.
        /// </summary>
        public short IndexingInfoFileType { get; set; }     // Index file format
        /// <summary>
        /// Takes effect only when a file is opened for page counter 1 of stream 1. Later files that
        /// already exist are appended to, not replaced.
        /// </summary>
        public bool DoIndexingInfoOverwrite { get; set; }   // Replaced
        /// <summary>
        /// When true, a new index file is opened each time a page's DocSepIndex differs from the
        /// previous page's, and the file name gets the one-based separator number.
        /// </summary>
        public bool BIndexOneFileForDocument { get; set; }      // Do creat one index file for one document
        /// <summary>
        /// When true, IndexingInfoFileName is used as the file name instead of a name built from
        /// the batch name, so every document shares one path.
        /// </summary>
        public bool BIndexSpecified { get; set; }
        /// <summary>
        /// Rewritten in place by GetColumnDelimiter before writing. Repeated calls give the same
        /// result: "\\t" becomes a tab, and a tab stays a tab on the next call.
        /// </summary>
        public string ColumnDelimiter { get; set; }             // Delimiter character
        public string IndexingInfoBatchName { get; set; }     // Indexing information file name Batch name
        public bool IsFolderPathEmptyOutput { get; set; } // 略称，索引输出中folder_path项目是否输出为空项目
        public bool SkipFieldInfo { get; set; }

        #region Constructor

        /// <summary>
        /// The item list starts empty; with no items, each text row is just a line break and each
        /// XML page element has no children.
        /// </summary>
        public IndexSettings()
        {
            Logger.Default.Debug(string.Format("IndexSettings.cs Start:{0}", MethodInfo.GetCurrentMethod()));
            this.IndexInfoItemList = new List<INDEXINFOITEM>();
            Logger.Default.Debug(string.Format("IndexSettings.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Entry point. It returns with no output when DoOutputIndexInfo is false. It throws an
        /// index error when the page list, the page groups or the per-document page-count map is
        /// null or empty. Otherwise it normalizes the delimiter and writes the files, putting the
        /// distinct index file paths into indexFilePaths.
        /// </summary>
        public void OutPutIndexInfoList(string strScannerName, int streamCounter, BatchInfo batchInfo, int[][] saveFilePageIndexes, Dictionary<int, int> saveSepPageCountInfoMap, ref string[] indexFilePaths)
        {
            Logger.Default.Debug(string.Format("OutPutIndexInfoList.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            if (!DoOutputIndexInfo)
            {
                Logger.Default.Debug(string.Format("OutPutIndexInfoList.cs End:{0}", MethodInfo.GetCurrentMethod()));
                return;
            }

            if (batchInfo.PageInfoList == null || batchInfo.PageInfoList.Count <= 0 ||
                saveFilePageIndexes == null || saveFilePageIndexes.Count() <= 0 ||
                saveSepPageCountInfoMap == null || saveSepPageCountInfoMap.Count <= 0)
            {
                Logger.Default.Debug(string.Format("OutPutIndexInfoList.cs End:{0}", MethodInfo.GetCurrentMethod()));
                throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(),
                                            (int)ExceptionCode.PSIMGERR_INDEX_ERR,
                                            (int)ExceptionSubCode.PSIMGERR_SUB_UNKNOWN,
                                            "OutPutIndexInfoList Error!");
            }

            // Must run before writing, because WriteIndexTxtCsvFile puts ColumnDelimiter between
            // fields exactly as stored.
            GetColumnDelimiter();

            DoOutPutIndexInfoList(strScannerName, streamCounter, batchInfo, saveFilePageIndexes, saveSepPageCountInfoMap, ref indexFilePaths);

            Logger.Default.Debug(string.Format("OutPutIndexInfoList.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Does the writing without the argument checks or delimiter normalization of
        /// OutPutIndexInfoList, so a direct caller must ensure both. Each inner array lists indexes
        /// into batchInfo.PageInfoList in output order. The document's page count comes from
        /// saveSepPageCountInfoMap, keyed by DocSepIndex.
        /// </summary>
        public void DoOutPutIndexInfoList(string strScannerName, int streamCounter, BatchInfo batchInfo, int[][] saveFilePageIndexes, Dictionary<int, int> saveSepPageCountInfoMap, ref string[] indexFilePaths)
        {
            Logger.Default.Debug(string.Format("DoOutPutIndexInfoList.cs Start:{0}", MethodInfo.GetCurrentMethod()));


            // Collects each distinct index file path in the order it is first opened; it is copied
            // into indexFilePaths whenever a new file starts.
            List<string> indexFilePathList = new List<string>();
            bool doIndex = true;        // ブランクページ入力ページがなくなったときは、破棄するため
            // DocSepIndex of the last page that started a file or a document; -1 so the first page
            // always differs.
            int docSepIdxTemp = -1;
            int totalPageInDocument = 0;
            int pageInDocument = 0;
            int pageCounter = 0;
            string indexFilePath = string.Empty;

            // One XmlDocument serves every XML file in the call; loading a file replaces its
            // contents, so each file must be saved before the next one is loaded.
            XmlDocument _xmlDoc = new XmlDocument();
            XmlNode _xmlNode = null;
            XmlElement _xmlPage = null;
            // The open stream for the current TXT or CSV file; it is replaced each time a new file
            // is opened.
            FileStream fs = null;

            // Pageインデックス追加
            for (int insSep = 0; insSep < saveFilePageIndexes.Count(); insSep++)
            {
                int[] crtPageIndexes = (int[])saveFilePageIndexes[insSep];
                // An empty or null group stops all processing and makes the method throw after the
                // loops.
                if (crtPageIndexes == null || crtPageIndexes.Count() <= 0)
                {
                    doIndex = false;
                    break;
                }

                for (int crtIndex = 0; crtIndex < crtPageIndexes.Count(); crtIndex++)
                {
                    // Page indexes outside PageInfoList are not written. They make the method
                    // throw once the loops finish.
                    if (0 <= crtPageIndexes[crtIndex] && crtPageIndexes[crtIndex] < batchInfo.PageInfoList.Count)
                    {
                        PageInfo CurrentPageInfo = (PageInfo)batchInfo.PageInfoList[crtPageIndexes[crtIndex]];

                        // The map is treated as holding keys 0 to Count-1. If DocSepIndex is
                        // outside that range, the total from the previous page is kept. Example:
                        // with map {0:2, 1:3}, a page of separator 1 reports a total of 3.
                        if (saveSepPageCountInfoMap != null && CurrentPageInfo.DocSepIndex < saveSepPageCountInfoMap.Count)
                        {
                            // 文書単位のページ数取得
                            totalPageInDocument = saveSepPageCountInfoMap[CurrentPageInfo.DocSepIndex];
                        }
                        // In multi-page file formats the page number within the document counts
                        // up, and is reset to 1 below when a file or document starts. Single-page
                        // formats always report 1. Example: pages of separators 0, 0, 1 get 1, 2,
                        // 1.
                        if (batchInfo.bIsMultiFileFormat())
                        {
                            pageInDocument++;
                        }
                        else//if bIsMultiFileFormat
                        {
                            pageInDocument = 1;
                        }

                        // One-based counter over every written page in this call. It is the "Page
                        // number" value, and its value 1 selects the first-file path and the
                        // overwrite rule.
                        pageCounter++;
                        // A file starts on the first page. With one file per document, a file also
                        // starts whenever the separator changes. Otherwise every page goes to the
                        // file named from the first page's folder.
                        if (pageCounter == 1 || (BIndexOneFileForDocument && docSepIdxTemp != CurrentPageInfo.DocSepIndex))
                        {
                            pageInDocument=1;
                            docSepIdxTemp = CurrentPageInfo.DocSepIndex;

                            // Keeps the previous path because the XML document must be saved back
                            // to the file it was loaded from before indexFilePath changes.
                            string old_index = indexFilePath;

                            // The separator number is passed one-based, so DocSepIndex 2 gives a
                            // name ending in "-3-INDEX".
                            indexFilePath = GetIndexFilePath(CurrentPageInfo.FolderPathForIndexOuput, CurrentPageInfo.DocSepIndex + 1);
                            // With BIndexSpecified every document gets the same path. The list
                            // keeps it only once, and that file is reopened and appended to.
                            if (indexFilePathList.IndexOf(indexFilePath) == -1)
                            {
                                indexFilePathList.Add(indexFilePath);
                            }
                            indexFilePaths = indexFilePathList.ToArray();

                            // 最初でない場合、一つ前のインデックスファイルを閉じる
                            if (pageCounter != 1)
                            {
                                if (IndexingInfoFileType == (short)Const.INDEXINGINFO_FILETYPE.XML)
                                {
                                    // Saving before CreateIndexXmlFile matters: loading the next
                                    // file into the shared document would drop the pages written
                                    // so far.
                                    SaveIndexXmlFile(_xmlDoc, _xmlNode, _xmlPage, old_index);
                                }
                                else
                                {
                                    CloseIndexTxtCsvFileStream(fs);
                                }
                            }
                            // 出力先のインデックスファイルを作成
                            if (IndexingInfoFileType == (short)Const.INDEXINGINFO_FILETYPE.XML)
                            {
                                // Passing pageCounter means only the very first file of the call
                                // can be overwritten. A later file that already exists, including
                                // the same specified file, is loaded and extended.
                                CreateIndexXmlFile(indexFilePath, pageCounter, CurrentPageInfo.StreamCounter, _xmlDoc, ref _xmlNode);

                            }
                            else
                            {
                                // The file is opened without truncation and rows are appended at
                                // its end, so an existing file keeps its earlier rows unless the
                                // overwrite rule deleted it.
                                CreateIndexTxtCsvFile(indexFilePath, pageCounter, CurrentPageInfo.StreamCounter, ref fs);
                            }
                        }
                        else if (docSepIdxTemp != CurrentPageInfo.DocSepIndex)
                        {
                            // A new document in the same index file starts its page number at 1.
                            pageInDocument = 1;
                            docSepIdxTemp = CurrentPageInfo.DocSepIndex;
                        }

                        // インデックス情報取得
                        string machineName = batchInfo.MachineName;
                        string userName = batchInfo.UserName;

                        // インデックス書き出ししていたXML文書をインデックスファイルに出力
                        if (IndexingInfoFileType == (short)Const.INDEXINGINFO_FILETYPE.XML)
                        {
                            // Adds one page element under the root of the current document;
                            // nothing reaches disk until SaveIndexXmlFile runs.
                            WriteIndexXmlFile(_xmlDoc, _xmlNode, _xmlPage, strScannerName, pageCounter, totalPageInDocument, pageInDocument, CurrentPageInfo, machineName, userName);
                        }
                        else
                        {
                            // Encodes and appends one row to the current stream at once.
                            WriteIndexTxtCsvFile(strScannerName, pageCounter, totalPageInDocument, pageInDocument, CurrentPageInfo, machineName, userName, fs);
                        }

                    }//end if, page index within batchInfo.PageInfoList
                    else
                    {
                        doIndex = false;
                        break;
                    }

                }// end for, (int crtIndex = 0; crtIndex < crtPageIndexes.Count(); crtIndex++)

            }//end for, (int insSep = 0; insSep < saveFilePageIndexes.Count(); insSep++)

            // Raised only after all groups are walked. The error carries the index error code with
            // an unknown sub-code.
            if (!doIndex)
            {
                Logger.Default.Debug(string.Format("OutPutIndexInfoList.cs End:{0}", MethodInfo.GetCurrentMethod()));
                throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(),
                                            (int)ExceptionCode.PSIMGERR_INDEX_ERR,
                                            (int)ExceptionSubCode.PSIMGERR_SUB_UNKNOWN);
            }

            // インデックス情報を記録しているため、最後のインデックスファイルを閉じる
            if (IndexingInfoFileType == (short)Const.INDEXINGINFO_FILETYPE.XML)
            {
                // The last XML document is saved to the path of the most recently opened file.
                SaveIndexXmlFile(_xmlDoc, _xmlNode, _xmlPage, indexFilePath);
            }
            else
            {
                // Closes the stream of the last text file opened.
                CloseIndexTxtCsvFileStream(fs);
            }

            Logger.Default.Debug(string.Format("DoOutPutIndexInfoList.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// 区切り文字取得
        /// </summary>
        private void GetColumnDelimiter()
        {
            Logger.Default.Debug(string.Format("GetColumnDelimiter.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            // Unicode text always uses a tab, whatever was configured.
            if (IndexingInfoFileType == (short)Const.INDEXINGINFO_FILETYPE.UNICODE_TEXT)
            {
                ColumnDelimiter = "\t"; // Tab
            }
            else if (IndexingInfoFileType == (short)Const.INDEXINGINFO_FILETYPE.CSV)
            {
                // CSV maps an empty setting to a comma. The literal two characters "\t" become a
                // tab, the word SPACE becomes a space, and any other value is cut to its first
                // character, so ";;" becomes ";". Other file types leave the value unchanged.
                if (ColumnDelimiter.Length == 0)
                {
                    ColumnDelimiter = ",";  // Comma
                }
                else if (ColumnDelimiter == "\\t")
                {
                    ColumnDelimiter = "\t"; // Tab
                }
                else if (ColumnDelimiter == "SPACE")
                {
                    ColumnDelimiter = " ";  // Space
                }
                else
                {
                    ColumnDelimiter = ColumnDelimiter.Substring(0, 1);  // 最初の1文字取得する
                }
            }

            Logger.Default.Debug(string.Format("GetColumnDelimiter.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Index file名取得
        /// </summary>
        private string GetIndexFilePath(string strFolderName, int iDocSepIndex)
        {
            Logger.Default.Debug(string.Format("GetIndexFilePath.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            // Trailing backslashes are removed so exactly one separator is added. For example,
            // "C:\out\" becomes "C:\out" before the file name is appended.
            string indexFilePath = strFolderName;
            indexFilePath = indexFilePath.TrimEnd('\\');

            if (BIndexSpecified)
            {
                // 指定文件名
                indexFilePath += "\\" + IndexingInfoFileName;
            }
            else
            {
                // If GetStringSuffix returns "B" and the one-based separator number is 3, the name
                // is "B-3-INDEX". The plain form is "B-INDEX".
                if (BIndexOneFileForDocument)
                {
                    // 文書単位でIndex情報を出力する場合
                    // indexInfo_. batchNameを文書毎に異なる文字列に変換
                    string batchBaseName = CommonFunc.Instance.GetStringSuffix(IndexingInfoBatchName, false, false, false, false, false);
                    indexFilePath += "\\" + batchBaseName + "-" + iDocSepIndex + "-INDEX";
                }
                else
                {
                    // 通常
                    string batchBaseName = CommonFunc.Instance.GetStringSuffix( IndexingInfoBatchName, false, false, false, false, false);
                    indexFilePath += "\\" + batchBaseName + "-INDEX";
                }
            }

            // The extension is added even to a specified file name. An unrecognized file type gets
            // no extension.
            switch (IndexingInfoFileType)
            {
                case (short)Const.INDEXINGINFO_FILETYPE.UNICODE_TEXT:  // Text
                    indexFilePath += ".txt";        // Txt
                    break;

                case (short)Const.INDEXINGINFO_FILETYPE.CSV:  // Csv
                    indexFilePath += ".csv";        // Csv
                    break;

                case (short)Const.INDEXINGINFO_FILETYPE.XML: // XML
                    indexFilePath += ".xml";        // Xml
                    break;
            }

            // 長さチェック
            int iUnicodeStringByteCount = CommonFunc.Instance.GetUnicodeStringByteCount(indexFilePath);
            // Paths whose Unicode byte count, as returned by GetUnicodeStringByteCount, is over
            // 240 are rejected with the output-path-over sub-code and the path as detail.
            if (iUnicodeStringByteCount > 240)
            {
                Logger.Default.Debug(string.Format("GetIndexFilePath.cs End:{0}", MethodInfo.GetCurrentMethod()));
                throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(),
                                            (int)ExceptionCode.PSIMGERR_INDEX_ERR,
                                            (int)ExceptionSubCode.PSIMGERR_SUB_OUTPATH_OVER,
                                            indexFilePath);
            }

            Logger.Default.Debug(string.Format("GetIndexFilePath.cs End:{0}", MethodInfo.GetCurrentMethod()));

            return indexFilePath;
        }

        /// <summary>
        /// 出力情報を取得する
        /// </summary>
        private void GetOutputIndexInfoString(string strScannerName,
                                              int iPageCounter,        // ページカウンタ
                                              int iTatalPageInDocument,
                                              int iPageInDocument,     // 文書単位のページカウンタ
                                              PageInfo pageInfo,
                                              string computerName,      // コンピュータ名
                                              string userName,          // ユーザー名
                                              INDEXINFOITEM indexItem,
                                              ref string strOutputString, // 出力情報文字列
                                              ref string strXmlItem,      // XMLファイル出力時指示しているのアイテム対象
                                              bool isDoubleQuotationConvert)
        {
            Logger.Default.Debug(string.Format("SetIndexInfoString.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            FieldInfo fieldInfo_ = null;
            switch (indexItem)
            {
                case INDEXINFOITEM.INDEX_JOB_SEP_NO:            // ページID
                    // The stored separator index is zero-based, so the first document reports 1.
                    strOutputString = (pageInfo.DocSepIndex + 1).ToString();
                    strXmlItem = "Separator No.";
                    break;

                case INDEXINFOITEM.INDEX_STR_TOTAL_PAGE_IN_DOCUMENT:
                    strOutputString = iTatalPageInDocument.ToString();
                    strXmlItem = "Total pages in current document";
                    break;

                case INDEXINFOITEM.INDEX_PAGE_IN_DOCUMENT:      // 文書単位のページカウンタ
                    strOutputString = iPageInDocument.ToString();
                    strXmlItem = "Page Number in Document";
                    break;

                case INDEXINFOITEM.INDEX_PAGE_COUNTER:          // ページカウンタ
                    strOutputString = iPageCounter.ToString();
                    strXmlItem = "Page number";                 // Index_Page
                    break;

                case INDEXINFOITEM.INDEX_ACTUAL_PAGE_NUMBER:    // ページ番号
                    strOutputString = pageInfo.ActualPageNum.ToString();
                    strXmlItem = "Actual page number";          // Actual_Page
                    break;

                case INDEXINFOITEM.INDEX_STR_DATE_AND_TIME:     // スキャン日時
                    // CreateTime is read as ticks. A DateTime built from ticks has unspecified
                    // kind, and ToLocalTime treats it as UTC when converting. In this custom
                    // format "/" and ":" are the current culture's date and time separators.
                    DateTime dt = new DateTime(pageInfo.CreateTime);
                    dt = dt.ToLocalTime();
                    strOutputString = dt.ToString("yyyy/MM/dd HH:mm:ss");

                    strXmlItem = "Date&Time";
                    break;

                case INDEXINFOITEM.INDEX_STR_COMPUTER_NAME:     // コンピュータ名
                    strOutputString = computerName;
                    strXmlItem = "Computer name";
                    break;

                case INDEXINFOITEM.INDEX_STR_USER_NAME:         // ユーザー名
                    strOutputString = userName;
                    strXmlItem = "User name";
                    break;

                case INDEXINFOITEM.INDEX_FULL_PATH:             // フルパス
                    // This flag empties the full path and the folder name, but the file name item
                    // is still written.
                    if (this.IsFolderPathEmptyOutput == true)
                    {
                        strOutputString = string.Empty;
                    }
                    else
                    {
                        strOutputString = pageInfo.FilePath.ToString();
                    }
                    strXmlItem = "Full Path";
                    break;

                case INDEXINFOITEM.INDEX_FILE_NAME:             // ファイル名
                    strOutputString = Path.GetFileName(pageInfo.FilePath);
                    strXmlItem = "File name";
                    break;

                case INDEXINFOITEM.INDEX_FOLDER_NAME:           // フォルダ名
                    if (this.IsFolderPathEmptyOutput == true)
                    {
                        strOutputString = string.Empty;
                    }
                    else
                    {
                        // The directory always ends with a backslash, for example "C:\out\img"
                        // becomes "C:\out\img\".
                        strOutputString = Path.GetDirectoryName(pageInfo.FilePath) + "\\";
                    }

                    strXmlItem = "Folder name";
                    break;

                case INDEXINFOITEM.INDEX_SCANNER_NAME:          // スキャナ名
                    // The scanner name is passed through GetScannerShortName, not written as
                    // given.
                    strOutputString = CommonFunc.Instance.GetScannerShortName(strScannerName);
                    strXmlItem = "Scanner name";
                    break;

                case INDEXINFOITEM.INDEX_RESOLUTION:             // 解像度
                    // Only the horizontal resolution is written.
                    strOutputString = pageInfo.ResolutionX.ToString();
                    strXmlItem = "Resolution";
                    break;

                case INDEXINFOITEM.INDEX_IMAGE_WIDTH:           // 画像の横幅
                    // Width and height come from the rotated-size getters of PageInfo, not the raw
                    // capture size.
                    strOutputString = pageInfo.GetRotatedImageWidht().ToString();
                    strXmlItem = "Width";
                    break;

                case INDEXINFOITEM.INDEX_IMAGE_HEIGHT:          // 画像の縦幅
                    strOutputString = pageInfo.GetRotatedImageHeight().ToString();
                    strXmlItem = "Height";
                    break;

                case INDEXINFOITEM.INDEX_BITDEPTH:              // ビットデプス
                    strOutputString = pageInfo.BitCount.ToString();                       // Bit number
                    strXmlItem = "Bit depth";
                    break;

                case INDEXINFOITEM.INDEX_STR_BARCODE:           // バーコード
                    // A barcode-zone field result is preferred. If there is none, the separator
                    // barcode value is used, and otherwise the value is empty.
                    fieldInfo_ = GetBarcodeFieldInfo(pageInfo);
                    if (fieldInfo_ != null)
                    {
                        strOutputString = CommonFunc.Instance.GetStringSuffix(fieldInfo_.FieldResult, true, true, false, false, isDoubleQuotationConvert);
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(pageInfo.BarcodeSepValForIndex))
                        {
                            strOutputString = CommonFunc.Instance.GetStringSuffix(pageInfo.BarcodeSepValForIndex, true, true, false, false, isDoubleQuotationConvert);
                        }
                        else
                        {
                            strOutputString = string.Empty;
                        }
                    }
                    strXmlItem = "Barcode"; // Index_Barcode
                    break;

                case INDEXINFOITEM.INDEX_STR_BARCODE_TYPE:      // バーコード
                    fieldInfo_ = GetBarcodeFieldInfo(pageInfo);
                    if (fieldInfo_ != null)
                    {
                        // The field's barcode type goes through GetBarcodeTypeString. The
                        // separator fallback is written as stored.
                        strOutputString = CommonFunc.Instance.GetBarcodeTypeString(fieldInfo_.BarcodeType);   // Barcode Type

                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(pageInfo.BarcodeTypeForIndex))
                        {
                            strOutputString = pageInfo.BarcodeTypeForIndex;
                        }
                        else
                        {
                            strOutputString = string.Empty;
                        }
                    }
                    strXmlItem = "Barcode type";        // "Index_Barcode_Type"
                    break;

                case INDEXINFOITEM.INDEX_STR_ZONE_OCR:           // ゾーンOCR
                    // Zone OCR items always produce an empty value.
                    strOutputString = string.Empty;
                    strXmlItem = "Zone OCR";        // Index_Zone_OCR
                    break;

                case INDEXINFOITEM.INDEX_MARK_USER:
                    // Bit test on MarkState: "1" when the user bit is set, else "0". The
                    // blank-page item below works the same way.
                    strOutputString = ((pageInfo.MarkState & (int)PageInfo.MARK_STATE.USER) != 0 ? "1" : "0");
                    strXmlItem = "Mark-user";
                    break;

                case INDEXINFOITEM.INDEX_MARK_MULTIFEED:
                    // 设定为固定未值
                    strOutputString = "0"; 
                    strXmlItem = "Mark-multifeed";
                    break;

                case INDEXINFOITEM.INDEX_MARK_AIQC:
                    // 设定为固定未值
                    strOutputString = "0";
                    strXmlItem = "Mark-AIQC";
                    break;

                case INDEXINFOITEM.INDEX_MARK_BLANKPAGE:
                    strOutputString = ((pageInfo.MarkState & (int)PageInfo.MARK_STATE.BLANKPAGE) != 0 ? "1" : "0");
                    strXmlItem = "Mark-blank page";
                    break;
                case INDEXINFOITEM.INDEX_STR_BARCODE_SEP:           // 分割用バーコード
                    // Unlike INDEX_STR_BARCODE, this item never looks at barcode-zone fields; it
                    // uses only the separator barcode.
                    if (!String.IsNullOrEmpty(pageInfo.BarcodeSepValForIndex))
                    {
                        strOutputString = CommonFunc.Instance.GetStringSuffix(pageInfo.BarcodeSepValForIndex, true, true, false, false, isDoubleQuotationConvert);
                    }
                    else
                    {
                        strOutputString = string.Empty;
                    }
                    strXmlItem = "Barcode(Separator)";
                    break;
                case INDEXINFOITEM.INDEX_STR_BARCODE_SEP_TYPE:      // 分割用バーコードタイプ
                    if (!String.IsNullOrEmpty(pageInfo.BarcodeTypeForIndex))
                    {
                        strOutputString = pageInfo.BarcodeTypeForIndex;
                    }
                    else
                    {
                        strOutputString = string.Empty;
                    }
                    strXmlItem = "Barcode type(Separator)";
                    break;
                case INDEXINFOITEM.INDEX_STR_ZONE_OCR_SEP:           // ゾーンOCR
                    strOutputString = string.Empty;
                    strXmlItem = "Zone OCR(Separator)";
                    break;

                default:
                    strOutputString = string.Empty;
                    break;
            }

            Logger.Default.Debug(string.Format("SetIndexInfoString.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        #region

        /// <summary>
        /// Xmlファイル作成
        /// </summary>
        private void CreateXmlIndexInfoFile(string strXmlIndexFilePath, int iPageNumber, int iStreamCounter)
        {
            Logger.Default.Debug(string.Format("CreateXmlIndexInfoFile.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            // index file 削除
            if (File.Exists(strXmlIndexFilePath) && DoIndexingInfoOverwrite && iPageNumber == 1 && iStreamCounter == 1)
            {
                // The delete is tried up to 5 times, 100 ms apart. If all tries fail, writing the
                // file below is still attempted.
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        File.Delete(strXmlIndexFilePath);
                    }
                    catch (Exception ex)
                    {
                        if (i == 4)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                        continue;
                    }
                    break;
                }
            }

            XmlTextWriter xmlTextWriter = null;
            // Writing is tried up to 5 times, 100 ms apart. The writer is closed after each
            // failure and the last exception is rethrown.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    xmlTextWriter = new XmlTextWriter(strXmlIndexFilePath, Encoding.UTF8);
                    xmlTextWriter.Formatting = Formatting.Indented;
                    xmlTextWriter.Indentation = 2;
                    xmlTextWriter.WriteStartDocument();
                    xmlTextWriter.WriteStartElement("root");
                    xmlTextWriter.WriteEndElement();
                    xmlTextWriter.WriteEndDocument();
                    xmlTextWriter.Close();
                }
                catch (Exception ex)
                {
                    if (xmlTextWriter != null)
                    {
                        xmlTextWriter.Close();
                        xmlTextWriter = null;
                    }

                    if (i == 4)
                    {
                        throw;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                break;
            }

            Logger.Default.Debug(string.Format("CreateXmlIndexInfoFile.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Loads the file into the given document with external resource resolution turned off. It
        /// tries up to 5 times, sleeping 100 ms between tries, and rethrows the last failure.
        /// </summary>
        private void RetryLoadXmlDoc(XmlDocument xmlDoc, string strXmlFile)
        {
            Logger.Default.Debug(string.Format("RetryLoadXmlDoc.cs Start:{0}", MethodInfo.GetCurrentMethod()));
            xmlDoc.XmlResolver = null;
            int nRetryTimes = 5;
            for (int i = 0; i < nRetryTimes; i++)
            {
                try
                {
                    xmlDoc.Load(strXmlFile);
                }
                catch (Exception ex)
                {
                    if (i == (nRetryTimes - 1))
                    {
                        throw;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                break;
            }
            Logger.Default.Debug(string.Format("RetryLoadXmlDoc.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Appends an item element with name and value attributes to the page element. It adds
        /// nothing when the document, name or value is null; for example, a null user name drops
        /// the "User name" item.
        /// </summary>
        private void CreateXmlElementPage(XmlDocument xmlDoc, XmlElement xmlPage, string Name, string Value)
        {
            Logger.Default.Debug(string.Format("CreateXmlElementPage.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            if (xmlDoc == null || Value == null || Name == null)
            {
                Logger.Default.Debug(string.Format("CreateXmlElementPage.cs End:{0}", MethodInfo.GetCurrentMethod()));
                return;
            }

            XmlElement _xmlElement = xmlDoc.CreateElement("item");
            _xmlElement.SetAttribute("name", Name);
            _xmlElement.SetAttribute("value", Value);
            xmlPage.AppendChild(_xmlElement);

            Logger.Default.Debug(string.Format("CreateXmlElementPage.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Xmlファイル生成
        /// </summary>
        private void SaveIndexXmlFile(XmlDocument xmlDoc, XmlNode xmlNode, XmlElement xmlPage, string strXmlFile)
        {
            Logger.Default.Debug(string.Format("SaveIndexXmlFile.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            int nRetryTimes = 5;
            for (int i = 0; i < nRetryTimes; i++)
            {
                try
                {
                    xmlDoc.Save(strXmlFile);
                }
                catch (IOException ioEx)
                {
                    if (i == (nRetryTimes - 1))
                    {
                        xmlDoc = null;
                        throw;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (Exception ex)
                {
                    xmlDoc = null;
                    throw;
                }
                break;
            }
            xmlNode = null;
            xmlPage = null;

            Logger.Default.Debug(string.Format("SaveIndexXmlFile.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Xmlファイル作成
        /// </summary>
        private void CreateIndexXmlFile(string strIndexFilePath, int iPageNumber, int iStreamCounter, XmlDocument xmlDoc, ref XmlNode xmlNode)
        {
            Logger.Default.Debug(string.Format("CreateIndexXmlFile.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            try
            {
                if (!File.Exists(strIndexFilePath) || (DoIndexingInfoOverwrite && iPageNumber == 1 && iStreamCounter == 1))
                {
                    CreateXmlIndexInfoFile(strIndexFilePath, iPageNumber, iStreamCounter);
                }

                RetryLoadXmlDoc(xmlDoc, strIndexFilePath);
                xmlNode = xmlDoc.SelectSingleNode("root");
            }
            catch (Exception ex)
            {
                Logger.Default.Debug(string.Format("CreateIndexXmlFile.cs End:{0}", MethodInfo.GetCurrentMethod()));
                throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(),
                                            ex,
                                            (int)ExceptionCode.PSIMGERR_INDEX_ERR,
                                            (int)ExceptionSubCode.PSIMGERR_SUB_INDEX_CANNOT_WRITE,
                                            strIndexFilePath);
            }

            Logger.Default.Debug(string.Format("CreateIndexXmlFile.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// インデックス情報設定
        /// </summary>
        private void WriteIndexXmlFile(XmlDocument xmlDoc, 
                                        XmlNode xmlNode, 
                                        XmlElement xmlPage, 
                                        string strScannerName, 
                                        int iPageNumber, 
                                        int iTotalPageInDocument, 
                                        int iPageInDocument,
                                        PageInfo pageInfo,
                                        string computerName,      // コンピュータ名
                                        string userName)          // ユーザー名
        {
            Logger.Default.Debug(string.Format("WriteIndexXmlFile.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            try
            {
                if (xmlDoc != null)
                {
                    xmlPage = xmlDoc.CreateElement("page");
                }

                if (xmlNode != null)
                {
                    
                    xmlNode.AppendChild(xmlPage);
                }

                for (int item = 0; item < IndexInfoItemList.Count(); item++)
                {
                    string strWriteString = string.Empty;
                    string Name = string.Empty;

                    GetOutputIndexInfoString(strScannerName,
                                             iPageNumber,
                                             iTotalPageInDocument,
                                             iPageInDocument,
                                             pageInfo,
                                             computerName,
                                             userName,
                                             IndexInfoItemList[item],
                                             ref strWriteString,
                                             ref Name, false);
                    CreateXmlElementPage(xmlDoc, xmlPage, Name, strWriteString);
                }
            }
            catch (Exception ex)
            {
                PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(), ex);
            }

            Logger.Default.Debug(string.Format("WriteIndexXmlFile.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// インデックス作成
        /// </summary>
        private void CreateIndexTxtCsvFile(string strIndexFilePath, int iPageNumber, int iStreamCounter, ref FileStream fs)
        {
            Logger.Default.Debug(string.Format("CreateIndexTxtCsvFile.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            // Create the file, or overwrite if the file exists.
            if (File.Exists(strIndexFilePath) && DoIndexingInfoOverwrite && iPageNumber == 1 && iStreamCounter == 1)
            {
                try
                {
                    File.Delete(strIndexFilePath);
                }
                catch (Exception ex)
                {
                    PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(), ex);
                }
            }

            try
            {
                fs = new FileStream(strIndexFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
            catch (Exception ex)
            {
                CloseIndexTxtCsvFileStream(fs);
                Logger.Default.Debug(string.Format("CreateIndexTxtCsvFile.cs End:{0}", MethodInfo.GetCurrentMethod()));
                throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(),
                                            ex,
                                            (int)ExceptionCode.PSIMGERR_INDEX_ERR,
                                            (int)ExceptionSubCode.PSIMGERR_SUB_INDEX_CANNOT_WRITE,
                                            strIndexFilePath);
            }

            Logger.Default.Debug(string.Format("CreateIndexTxtCsvFile.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Builds one delimited row from the configured items and appends its bytes at the end of
        /// the stream. Nothing is written when the stream is null.
        /// </summary>
        private void WriteIndexTxtCsvFile(string strScannerName,
                                        int iPageNumber, 
                                        int iTotalPageInDocument, 
                                        int iPageInDocument,
                                        PageInfo pageInfo,
                                        string computerName,      // コンピュータ名
                                        string userName,          // ユーザー名
                                        FileStream fs)
        {
            Logger.Default.Debug(string.Format("WriteTxtScvIndexFile.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            try
            {
                StringBuilder _indexesStr = new StringBuilder();
                bool bRunOut = false;

                for (int item = 0; item < IndexInfoItemList.Count(); item++)
                {
                    // Marks the last item so the delimiter goes only between fields and never
                    // after the final one.
                    if (item == (IndexInfoItemList.Count() - 1))
                    {
                        bRunOut = true;
                    }

                    string strWriteString = string.Empty;
                    string Name = string.Empty;
                    GetOutputIndexInfoString(strScannerName,
                                             iPageNumber,
                                             iTotalPageInDocument,
                                             iPageInDocument,
                                             pageInfo,
                                             computerName,
                                             userName,
                                             IndexInfoItemList[item],
                                             ref strWriteString,
                                             ref Name, true);

                    // OCR结果输出时候需要加""符号
                    if ((int)Const.INDEXINGINFO_FILETYPE.CSV == IndexingInfoFileType ||
                        ((int)Const.INDEXINGINFO_FILETYPE.UNICODE_TEXT == IndexingInfoFileType && 
                            (IndexInfoItemList[item] == INDEXINFOITEM.INDEX_STR_BARCODE ||          
                             IndexInfoItemList[item] == INDEXINFOITEM.INDEX_STR_ZONE_OCR ||
                             IndexInfoItemList[item] == INDEXINFOITEM.INDEX_STR_BARCODE_SEP ||          
                             IndexInfoItemList[item] == INDEXINFOITEM.INDEX_STR_ZONE_OCR_SEP)))
                    {
                        strWriteString = "\"" + strWriteString + "\"";
                    }

                    _indexesStr.Append(strWriteString);
                    if (!bRunOut)
                    {
                        _indexesStr.Append(ColumnDelimiter);
                    }
                }
                _indexesStr.Append("\r\n");

                byte[] writeString;

                // Unicode text is encoded as UTF-16 little-endian; GetBytes adds no byte-order
                // mark. Other types use the system default encoding.
                if ((int)Const.INDEXINGINFO_FILETYPE.UNICODE_TEXT == IndexingInfoFileType) 
                {
                    writeString = Encoding.Unicode.GetBytes(_indexesStr.ToString());
                }
                else
                {
                    writeString = Encoding.Default.GetBytes(_indexesStr.ToString());
                }

                if (fs != null)
                {
                    // The position is moved to the end before each write, so rows are appended
                    // after any existing content.
                    fs.Position = fs.Length;
                    fs.Write(writeString, 0, writeString.Length);
                }
            }
            catch (Exception ex)
            {
                PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(), ex);
            }

            Logger.Default.Debug(string.Format("WriteTxtScvIndexFile.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Closes the stream if one is open; a null stream is ignored.
        /// </summary>
        private void CloseIndexTxtCsvFileStream(FileStream fs)
        {
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
        }

        #endregion

        /// <summary>
        /// バーコード読み取り情報を取得する
        /// </summary>
        /// <param name="pageInfo">ページ情報</param>
        /// <returns>バーコードのフィールド情報、ない場合は null</returns>
        private FieldInfo GetBarcodeFieldInfo(PageInfo pageInfo)
        {
            if (pageInfo != null && pageInfo.FieldList != null)
            {
                foreach (FieldInfo field in pageInfo.FieldList)
                {
                    if ((int)field.FieldType == (int)ProfileSettings.FIELD_TYPE.BARCODEZONE)
                    {
                        return field;
                    }
                }
            }

            return null;
        }

        #endregion Methods
    }
}
