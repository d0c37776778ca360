/*
 * Uploads a set of saved page files to a SharePoint document library and then writes detection
 * results into each uploaded item's metadata fields. SetSpsInfo must first supply the site,
 * credentials, library, content type and page mapping. UpLoad then runs UploadToSPS up to twice:
 * first with a small generated temporary file when a content type is set, whose completion handler
 * reads the content type's field template into contentsTypeList and deletes the temporary item,
 * then with the real files. UploadToSPS checks that the library exists, builds a table of the
 * files, queues them on an UploadSingleThread and waits on a modal CallBackDialog.
 * ReportCompleted, the completion callback handed to the uploader, sets the shared static
 * iUploadCompleted flag that UploadToSPS reads after the dialog, and on the last real file calls
 * colPropertyEdit to push field values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Net;

using System.Text.RegularExpressions;
using TELDANEX.AlnoRix.Capture.API.Batch;
using SPLiberationLib;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using CopyWR = SPLiberationLib.CopyWR;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    /// <summary>
    /// SharePoint上传处理类
    /// </summary>
    public class SPLibFunc
    {
        #region 正则表达实验常量定义
        private const string DATETIME_PATTERN = @"^\d{4}-\d{1,2}-\d{1,2} \d{1,2}:\d{1,2}:\d{1,2}$";
        private const string REGEX_INT = @"^-{0,1}[0-9]+$";
        private const string REGEX_DOUBLE = @"^-{0,1}[0-9]+\.{0,1}[0-9]*$";
        #endregion
        //连接需要参数
        //登陆地址
        private string _url = string.Empty;
        //创建几张表格来连接数据
        private DataTable _dtResults = new DataTable();
        //获取文件路径
        private List<string> _jobFilePath;
        //获取每组表格中文件数量
        private int _tableDataCount;

        //创建list 
        private List<UploadInfo> _listUploadInfo = new List<UploadInfo>();

        //临时变量
        private UploadSingleThread _upload;
        /// <summary>
        /// Set only by a successful CheckConnectToSite and reused for the field queries, deletions
        /// and updates done from the completion handler.
        /// </summary>
        private WebServiceInfo _webServiceInfo;

        //获取检知匹配值列表
        private Dictionary<string, API.Batch.FieldInfo> _matchValue = new Dictionary<string, API.Batch.FieldInfo>();
        /// <summary>
        /// Supplies the field settings for hidden-field checks and number conversion; UpLoad
        /// assigns it before any upload starts.
        /// </summary>
        private Interface.Bean.DocumentTypeBean documentTypeBean = null;

        private MainWindow MainWin
        {
            get
            {
                return App.mainWin;
            }
        }

        public string strSharePointURL { get; set; }
        public string strSharePointID { get; set; }
        public string strSharePointPassword { get; set; }
        public string strSharePointContentsType { get; set; }

        public string strSharePointLibraryUrl { get; set; }
        /// <summary>
        /// Maps each uploaded file's position in the upload list to the page index whose detection
        /// results become that file's metadata; colPropertyEdit clears it after every pass.
        /// </summary>
        private int[] sharpPages { get; set; }
        /// <summary>
        /// Keyed by a page index taken from sharpPages; the value is the list of page indexes
        /// passed along when that page's field results are collected.
        /// </summary>
        private Dictionary<int, List<int>> docPageLst { get; set; }

        /// <summary>
        /// True while the temporary file is being uploaded, which makes ReportCompleted read the
        /// field template instead of writing metadata.
        /// </summary>
        private bool doUploadTempFile = false;

        private bool skipFieldInfo = false;
        /// <summary>
        /// File name of the last path in the current upload; only a completion that reports this
        /// name counts as the end of the upload.
        /// </summary>
        private string strLastFileName = string.Empty;

        /// <summary>
        /// Static, so every instance shares it: -1 means no result yet, 0 success and 1 failure.
        /// </summary>
        public static int iUploadCompleted = -1;

        private string[] tmpFile;

        /// <summary>
        /// Field template of the configured content type, read from the temporary file's list item
        /// and copied for each real file by CloneContentsTypeList.
        /// </summary>
        CopyWR.FieldInformation[] contentsTypeList;

        //检索上载的Step
        private ProcFunc.SPS_UPLOAD_STEP uploadStep = ProcFunc.SPS_UPLOAD_STEP.CONNECT;

        /// <summary>
        /// SPLibFunc
        /// 构造函数
        /// </summary>
        public SPLibFunc()
        {

        }

        /// <summary>
        /// 上载文件到SharePoint
        /// </summary>
        /// <param name="arrSaveAllPages"></param>
        /// <param name="releaseType"></param>
        /// <param name="documentTypeBeanImplementation"></param>
        /// <param name="documentTypeBean"></param>
        /// <param name="tempLocalDir"></param>
        /// <param name="step"></param>
        /// <param name="bSkipFieldInfo"></param>
        /// <returns></returns>
        public bool UpLoad(string[] arrSaveAllPages, CommonFunc.RELEASE_TYPE releaseType, TELDANEX.AlnoRix.Capture.Proc.Services.DocumentTypeBeanImplementation documentTypeBeanImplementation ,TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean documentTypeBean, string tempLocalDir, out ProcFunc.SPS_UPLOAD_STEP step, bool bSkipFieldInfo)
        {
            // Starts at CONNECT; each failure path below copies uploadStep so the caller learns
            // which stage failed.
            step = ProcFunc.SPS_UPLOAD_STEP.CONNECT;

            try
            {
                // Any other release type, or a null document type bean, skips the upload entirely
                // and still returns true.
                if (releaseType == CommonFunc.RELEASE_TYPE.SharePoint)
                {
                    if (documentTypeBean != null)
                    {
                        iUploadCompleted = -1;
                        skipFieldInfo = bSkipFieldInfo;
                        this.doUploadTempFile = true;
                        this.documentTypeBean = documentTypeBean;
                        bool bRes = false;
                        // The temporary upload only serves to read the content type's fields;
                        // without a content type no metadata is written, so the real files are
                        // uploaded directly.
                        if (!string.IsNullOrEmpty(this.strSharePointContentsType))
                        {
                            //先上载临时文件
                            tmpFile = new string[1];
                            // A 14-character generated id plus .tmp names the temporary file
                            // inside the given local directory.
                            tmpFile[0] = System.IO.Path.Combine(tempLocalDir, CommonFunc.GetNewId(14) + ".tmp");
                            createTempFile(tmpFile[0]);
                            bRes = UploadToSPS(tmpFile, documentTypeBeanImplementation);
                        }
                        else
                        {
                            bRes = true;
                        }

                        if (bRes)
                        {
                            //上载正式文件
                            this.doUploadTempFile = false;
                            // The flag is cleared before this second pass so that ReportCompleted
                            // treats its completion as the real upload and writes metadata.
                            bRes = UploadToSPS(arrSaveAllPages, documentTypeBeanImplementation);
                            if (!bRes)
                            {
                                step = uploadStep;
                                return false;
                            }
                        }
                        else
                        {
                            step = uploadStep;
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                step = uploadStep;
                LoggerPSC.Default.Error(string.Format("Failed to UpLoad.Error:{0}", ex.Message));
                return false;
            }
            
            return true;

        }

        /// <summary>
        /// 设置SharePoint连接信息
        /// </summary>
        /// <param name="strSharePointURL"></param>
        /// <param name="strSharePointID"></param>
        /// <param name="strSharePointPassword"></param>
        /// <param name="strSharePointLibraryUrl"></param>
        /// <param name="strSharePointContentsType"></param>
        /// <param name="sharpPages"></param>
        /// <param name="docPageLst"></param>
        public void SetSpsInfo(
                                string strSharePointURL, 
                                string strSharePointID, 
                                string strSharePointPassword,
                                string strSharePointLibraryUrl,
                                string strSharePointContentsType,
                                int[] sharpPages,
                                Dictionary<int, List<int>> docPageLst)
        {
            this.strSharePointURL = strSharePointURL;
            this.strSharePointID = strSharePointID;
            this.strSharePointPassword = strSharePointPassword;
            this.strSharePointLibraryUrl = strSharePointLibraryUrl;
            this.strSharePointContentsType = strSharePointContentsType;
            this.sharpPages = sharpPages;
            this.docPageLst = docPageLst;
                                    
        }

        /// <summary>
        /// UploadToSPS
        /// </summary>
        /// <param name="arrSaveAllPages"></param>
        /// <param name="documentTypeBeanImplementation"></param>
        /// <returns></returns>
        private bool UploadToSPS(string[] arrSaveAllPages, TELDANEX.AlnoRix.Capture.Proc.Services.DocumentTypeBeanImplementation documentTypeBeanImplementation)
        {
            string sFilePath = string.Empty;
            bool bResult = false;
            Uri uri;
            bool uploadFlag;
            UploadInfo info;
            CallBackDialog dialog;

            try 
	        {
                // The site check also sets _webServiceInfo and _url, which the rest of this method
                // and the completion handler depend on.
                if(!CheckConnectToSite())
                {
                    return false;
                }

                // Reached only after the site check passes, so later failures report UPLOAD_DOC
                // unless ReportCompleted moves the step to UPLOAD_META_DATA.
                uploadStep = ProcFunc.SPS_UPLOAD_STEP.UPLOAD_DOC;
                //获取job路径文件清单
                bResult = false;
                bResult = GetJobFileList(arrSaveAllPages);
                // The last path decides which completion ends the upload; an empty array makes
                // this index -1 and throws, and the catch below turns that into false.
                sFilePath = arrSaveAllPages[arrSaveAllPages.Count() - 1];
                this.strLastFileName = Path.GetFileName(sFilePath);
                //判断有无文件
                if (!bResult || _jobFilePath.Count <= 0)
                {
                    return false;
                }
                //创建DataTable
                bResult = false;
                // Fails, and so stops the upload, when two paths share a file name, because the
                // Name column is the table's primary key.
                bResult = CreatedataTable(arrSaveAllPages);

                if (!bResult || _tableDataCount <= 0)
                {
                    return false;
                }
                _listUploadInfo.Clear();
                uri = new Uri(_url);
                _upload = new UploadSingleThread(_webServiceInfo);

                foreach (DataRow row in _dtResults.Rows)
                {
                    // Column 0 is Check, which CreatedataTable sets to true for every row, so each
                    // listed file is queued.
                    uploadFlag = Convert.ToBoolean(row.ItemArray[0]);
                    if (uploadFlag)
                    {
                        // Each row keeps its UploadInfo in the Data column, while _listUploadInfo
                        // holds the same objects in path order for the completion handler.
                        info = new UploadInfo(row["Path"].ToString(), uri);
                        row["Data"] = info;
                        _listUploadInfo.Add(info);
                    }
                }

                // Cleared here before queuing; ReportCompleted sets it back to true at its end,
                // whatever the outcome.
                this.MainWin.getCallBackResult = false;
                _upload.ReadyToUpload(ReportProgress, ReportCompleted);
                _listUploadInfo.ForEach(x => _upload.PushUploadFile(x));
                // Both callbacks are registered before any file is pushed, and the queue is closed
                // with AllUploadFilesPushed after the last one.
                _upload.AllUploadFilesPushed();

                dialog = new CallBackDialog();
                // Only a true dialog result together with failure flag 1 yields false; any other
                // dialog result falls through to true, and both exits reset the static flag to -1
                // for the next upload.
                if (dialog.ShowDialog().GetValueOrDefault())
                {
                    if (iUploadCompleted == 1)
                    {
                        iUploadCompleted = -1;
                        return false;
                    }                   
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Upload.Error:{0}", ex.Message));
                iUploadCompleted = -1;
                return false;               
            }

            iUploadCompleted = -1;
            return true;

        }

        #region 获取job路径文件清单 GetJobFileList
        /// <summary>
        /// 获取job路径文件清单
        /// </summary>
        /// <param name="arrSaveAllPages"></param>
        /// <returns></returns>
        private bool GetJobFileList(string[] arrSaveAllPages)
        {
            try
            {
                // A new list on each call, so paths from an earlier upload never carry over; an
                // empty array returns false.
                _jobFilePath = new List<string>();
                if (arrSaveAllPages.Count() > 0)
                {
                    foreach (string Value in arrSaveAllPages)
                    {
                        _jobFilePath.Add(Value);
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetJobFileList.Error:{0}", ex.Message));
                return false;
            }

            return true;
        }
        #endregion

        #region 创建DataTable CreatedataTable
        /// <summary>
        /// 创建DataTable
        /// </summary>
        /// <param name="arrSaveAllPages"></param>
        private bool CreatedataTable(string[] arrSaveAllPages)
        {
            string fileName;
            DataRow dRow;
            bool check;
            int progress;

            try
            {
                _dtResults.Clear();
                // A fresh table replaces the old one, so rows and Data references from an earlier
                // upload are dropped.
                _dtResults = new DataTable();
                _dtResults.Columns.Add("Check", typeof(bool));
                _dtResults.Columns.Add("Progess", typeof(int));
                _dtResults.Columns.Add("Name", typeof(string));
                _dtResults.Columns.Add("Path", typeof(string));
                _dtResults.Columns.Add("Status", typeof(string));
                _dtResults.Columns.Add("Data", typeof(UploadInfo));

                // Name, column 2, is the key that ReportProgress looks up with Rows.Find; a
                // duplicate file name makes Rows.Add throw, and the catch returns false.
                _dtResults.PrimaryKey = new DataColumn[] { _dtResults.Columns[2] };

                foreach (string filePath in arrSaveAllPages)
                {
                    fileName = Path.GetFileName(filePath);

                    //“确认”页
                    dRow = _dtResults.NewRow();
                    check = true;
                    progress = 0;

                    dRow["Check"] = check;
                    dRow["Progess"] = progress;
                    dRow["Name"] = fileName;
                    dRow["Path"] = filePath;
                    dRow["Status"] = UploadInfo.Results.N.ToString();
                    dRow["Data"] = null;
                    _dtResults.Rows.Add(dRow);
                }

                // Equals the number of paths, so an empty array yields 0 and UploadToSPS stops.
                _tableDataCount = _dtResults.Rows.Count;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CreatedataTable.Error:{0}", ex.Message));
                return false;
            }

            return true;
        }
        #endregion

        #region CheckConnectToSite
        /// <summary>
        /// 检查能否链接到SPS站点
        /// </summary>
        /// <returns></returns>
        private bool CheckConnectToSite()
        {
            WebServiceInfo webServiceInfo;
            DocumentsInfo documentsInfo;
            List<DocumentInfoPacket> docInfoList;
            bool used = false;

            try
            {
                webServiceInfo = new WebServiceInfo(strSharePointURL, strSharePointID, strSharePointPassword, "");
                documentsInfo = new DocumentsInfo(webServiceInfo);
                docInfoList = new List<DocumentInfoPacket>();
                docInfoList = documentsInfo.GetDocumentList();
                used = false;

                //判断检知设置的文档格式是否存在
                foreach (DocumentInfoPacket d in docInfoList)
                {
                    // The library counts as present only if its URL equals a DocUrl returned by
                    // the site, compared case-sensitively; no match returns false without logging.
                    if (strSharePointLibraryUrl.CompareTo(d.DocUrl) == 0)
                    {
                        used = true;
                        break;
                    }
                }

                if (!used)
                {
                    return false;
                }
                // Stored only after the library check passes, so a failed check leaves the
                // previous connection data in place.
                _webServiceInfo = webServiceInfo;
                Uri uriSite = new Uri(strSharePointURL);
                // The library URL is resolved against the site URL by standard URI rules, so a
                // site URL without a trailing slash has its last segment replaced.
                Uri uriDoc = new Uri(uriSite, strSharePointLibraryUrl);
                //登陆URL
                _url = uriDoc.ToString();
            }
            catch (WebException exWeb)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConnectToSite(WebException).Error:{0}", exWeb.Message));
                return false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConnectToSite(Exception).Error:{0}", ex.Message));
                return false;
            }
            return true;
        }
        #endregion

        #region ReportProgress
        /// <summary>
        /// 上传过程中，并实时反映状态
        /// </summary>
        private void ReportProgress(object sender, ProgressChangedEventArgs e)
        {
            Uri uri = e.UserState as Uri;

            // The unescaped last URL segment is the file name, which matches the Name key of the
            // results table.
            string name = Uri.UnescapeDataString(uri.Segments.Last());
            DataRow dRow = _dtResults.Rows.Find(name);
        }
        #endregion

        #region ReportCompleted
        /// <summary>
        /// 当上传完成返回结果状态
        /// </summary>
        private void ReportCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();

            string strFileName = string.Empty; //当前处理的文件名

            try
            {
                // A null Result without an Error counts as failure but has nothing to log; an
                // Error is rethrown so that the catch below logs it.
                if (e.Error != null || e.Result == null)
                {
                    iUploadCompleted = 1;
                    if (e.Error != null)
                    {
                        throw e.Error;
                    }
                }
                else
                {
                    strFileName = Path.GetFileName(e.Result.ToString());
                    // Only the completion of the last file finishes the upload; a completion
                    // naming any other file sets failure flag 1.
                    if (string.Compare(strFileName, strLastFileName) == 0)
                    {
                        if (!string.IsNullOrEmpty(this.strSharePointContentsType))
                        {
                            if (!doUploadTempFile)
                            {
                                // After the real upload, field values are written unless the
                                // caller asked to skip them; when skipped, the upload still counts
                                // as success.
                                if (!skipFieldInfo)
                                {
                                    uploadStep = ProcFunc.SPS_UPLOAD_STEP.UPLOAD_META_DATA;
                                    //将检知结果保存在dictionary内
                                    //upload将已经上传的文件的Name与检知结果匹配。
                                    colPropertyEdit();
                                }
                            }
                            else
                            {
                                // For the temporary upload, the field template is read from the
                                // uploaded item and then the item is deleted, so only the template
                                // remains for the real files.
                                getFileInfoList();

                                FieldsInfo fieldsInfo = new FieldsInfo(_webServiceInfo);
                                fieldsInfo.DeleteListItem(e.Result.ToString());
                                fieldsInfo = null;
                            }
                        }

                        // Reached only when every step above returned without throwing; an
                        // exception from colPropertyEdit lands in a catch and sets 1 instead.
                        iUploadCompleted = 0;
                    }
                    else
                    {
                        iUploadCompleted = 1;
                    }
                                       
                }
            }
            catch (WebException exWeb)
            {
                iUploadCompleted = 1;
                LoggerPSC.Default.Error(string.Format("Failed to ConnectToSite(WebException).Error:{0}", exWeb.Message));
            }            
            catch (Exception ex)
            {
                iUploadCompleted = 1;
                // Keys 0 and 1 of Exception.Data can carry the exceptions of two separate upload
                // methods; each is logged with its inner message when one exists.
                if (ex.Data.Count > 0)
                {
                    if (ex.Data.Contains(0))
                    {
                        Exception ex0 = ex.Data[0] as Exception;
                        if (ex0 != null && ex0.InnerException != null && !string.IsNullOrEmpty(ex0.InnerException.Message))
                            LoggerPSC.Default.Error(string.Format("Failed to Upload by Method1.Error:{0}, InnerEx:{1}", ex0.Message, ex0.InnerException.Message));
                        else if (ex0 != null)
                            LoggerPSC.Default.Error(string.Format("Failed to Upload by Method1.Error:{0}", ex0.Message));
                        else
                            LoggerPSC.Default.Error(string.Format("Failed to Upload.Error:{0}", ex.Message));
                    }

                    if (ex.Data.Contains(1))
                    {
                        Exception ex1 = ex.Data[1] as Exception;
                        if (ex1 != null && ex1.InnerException != null && !string.IsNullOrEmpty(ex1.InnerException.Message))
                            LoggerPSC.Default.Error(string.Format("Failed to Upload by Method2.Error:{0}, InnerEx:{1}", ex1.Message, ex1.InnerException.Message));
                        else if (ex1 != null)
                            LoggerPSC.Default.Error(string.Format("Failed to Upload by Method2.Error:{0}", ex1.Message));
                        else
                            LoggerPSC.Default.Error(string.Format("Failed to Upload.Error:{0}", ex.Message));
                    }
                }
                else if (ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message))
                    LoggerPSC.Default.Error(string.Format("Failed to Upload.Error:{0}, InnerEx:{1}", ex.Message, ex.InnerException.Message));
                else
                    LoggerPSC.Default.Error(string.Format("Failed to Upload.Error:{0}", ex.Message));
            }

            // Set on every path, success or failure, after the result flag is final.
            this.MainWin.getCallBackResult = true;

        }
        #endregion

        #region getFileInfoList
        /// <summary>
        /// 获取上载后文件的相关信息
        /// </summary>
        private void getFileInfoList()
        {
            string[] serverFileRealName = new string[_listUploadInfo.Count];

            FieldsInfo fieldsInfo = new FieldsInfo(_webServiceInfo);

            for (int row = 0; row < _listUploadInfo.Count; row++)
            {
                // Reset for each row, so contentsTypeList ends up holding the template read for
                // the last row, or null when that row did not upload OK; the temporary upload has
                // a single row.
                contentsTypeList = null;
                if (_listUploadInfo[row].Result == global::SPLiberationLib.UploadInfo.Results.OK)
                {
                    //获取表单数据
                    contentsTypeList = fieldsInfo.GetContentTypeItem(_listUploadInfo[row].Url.ToString(), ref serverFileRealName[row], strSharePointContentsType);
                }
            }

        }
        #endregion

        #region colPropertyEdit
        /// <summary>
        /// 修改属性值
        /// </summary>
        private void colPropertyEdit()
        {
            string[] serverFileRealName = new string[_listUploadInfo.Count];

            FieldsInfo fieldsInfo = new FieldsInfo(_webServiceInfo);
            // Number and currency values are formatted with the culture of this fixed LCID before
            // they are sent.
            int lcid = CommonFunc.CURRENCY_DEFAULT_LCID;
            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo(lcid);

            for (int row = 0; row < _listUploadInfo.Count; row++)
            {
                CopyWR.FieldInformation[] cloneContentsTypeList = null; 

                //获取修改好的属性信息
                this.CloneContentsTypeList(out cloneContentsTypeList, _listUploadInfo[row].Url.ToString());
                List<CopyWR.FieldInformation> lstFieldInformation = new List<CopyWR.FieldInformation>();

                if (_listUploadInfo[row].Result == global::SPLiberationLib.UploadInfo.Results.OK)
                {
                    // Cleared per file so that results from the previous file's page cannot leak
                    // into this one.
                    _matchValue.Clear();
                    // Files past the end of sharpPages and index files get no detection results,
                    // so nothing is written for them.
                    if(row < sharpPages.Length && (!ProcFunc.IsIndexFile(_listUploadInfo[row].FilePath)))
                    {
                        int[] docPageIndexLst = null;
                        if (docPageLst != null && docPageLst.ContainsKey(sharpPages[row]))
                        {
                            docPageIndexLst = docPageLst[sharpPages[row]].ToArray();
                        }

                        // Fills _matchValue for the page mapped to this row, together with its
                        // document page list when docPageLst has one.
                        this.PropertyValues(sharpPages[row], docPageIndexLst);
                    }

                    if (_matchValue.Count != 0)
                    {

                        List<CopyWR.FieldInformation> addContentTypeInfo = new List<CopyWR.FieldInformation>();
                        foreach (CopyWR.FieldInformation fieldInfo in cloneContentsTypeList)
                        {
                            // The FileLeafRef entry, already holding the file name, is always
                            // sent; other fields are sent only when a detection result has the
                            // same display name.
                            if(fieldInfo.InternalName == "FileLeafRef")
                            {
                                addContentTypeInfo.Add(fieldInfo);
                            }
                            else
                            {
                                if (_matchValue.ContainsKey(fieldInfo.DisplayName))
                                {
                                    string fieldResult = _matchValue[fieldInfo.DisplayName].FieldResult;

                                    if(fieldInfo.Type == CopyWR.FieldType.DateTime)
                                    {
                                        if (!string.IsNullOrEmpty(fieldResult))
                                        {
                                            //转换日期格式为yyyy-MM-dd HH:mm:ss
                                            string cultureString = "en-US";
                                            DateTime dtm = DateTime.Now;
                                            // Dates that convert are rewritten as yyyy-MM-dd
                                            // HH:mm:ss with en-US formatting; empty or
                                            // unconvertible values are sent unchanged.
                                            if(ProcFunc.ConvertStringToDateTimeFormat(_matchValue[fieldInfo.DisplayName], fieldResult, out dtm))
                                            {
                                                fieldResult = dtm.ToString("yyyy-MM-dd HH:mm:ss", new System.Globalization.CultureInfo(cultureString));
                                            }
                                        }                                    
                                    }
                                    else if (fieldInfo.Type == CopyWR.FieldType.Currency || fieldInfo.Type == CopyWR.FieldType.Number)
                                    {
                                        if(!string.IsNullOrEmpty(fieldResult.Trim()))
                                        {
                                            double dRes = 0;
                                            // Currency and number results are sent as a double in
                                            // the fixed LCID culture when conversion succeeds,
                                            // otherwise as the raw text.
                                            if(ProcFunc.ConvertValueToDouble(_matchValue[fieldInfo.DisplayName], documentTypeBean.FieldSettingsList.ToArray(), out dRes))
                                            {
                                                fieldResult = dRes.ToString(provider);
                                            }
                                        }
                                    }

                                    fieldInfo.Value = fieldResult;

                                    addContentTypeInfo.Add(fieldInfo);
                                }

                            }
                        }
                        // More than one entry is required, so with FileLeafRef present at least
                        // one detection field must match before an update is sent.
                        if(addContentTypeInfo != null && addContentTypeInfo.Count > 1)
                        {
                            lstFieldInformation.AddRange(addContentTypeInfo);
                            // The content type is non-empty whenever this method runs, so
                            // ContentType is added to every update.
                            if(strSharePointContentsType != "")
                            {
                                CopyWR.FieldInformation temp = new CopyWR.FieldInformation();
                                temp.InternalName = "ContentType";
                                temp.Value = strSharePointContentsType;
                                lstFieldInformation.Add(temp);
                            }

                            // 创建等待时间
                            int timeout = 0;
                            FileInfo fi = new FileInfo(_listUploadInfo[row].FilePath);

                            // 取得文件大小
                            long fileLength = fi.Length;
                            DateTime firstTime = DateTime.Now;
                            DateTime lastTime = DateTime.Now;
                            while(true)
                            {
                                try
                                {
                                    if (timeout == 0)
                                    {
                                        // 一次性加载文件时间200000 毫秒(200 秒)，再根据文件大小10M添加20 秒，如果20M添加40 秒
                                        int iAddTime = (int)(fileLength / (1024 * 1024));
                                        if (iAddTime > 0)
                                        {
                                            // The timeout is 200,000 ms plus 2,000 ms per whole
                                            // MiB of the local file: a 10 MiB file gets 200,000 +
                                            // 10 × 2,000 = 220,000 ms, and a file under 1 MiB gets
                                            // 200,000 ms.
                                            timeout = 200000 + iAddTime * 1000 * 2;
                                        }
                                        else
                                        {
                                            timeout = 200000; 
                                        }
                                    }
                                }
                                catch
                                {
                                    // One day is the fallback; an update that then fails is
                                    // rethrown rather than retried.
                                    timeout = 86400000;      //当不能获取文件大小时，设置timeout=1天
                                }

                                try
                                {
                                    firstTime = DateTime.Now;
                                    fieldsInfo.UpdateListItemProperties(_listUploadInfo[row].Url.ToString(), serverFileRealName[row], lstFieldInformation.ToArray(), strSharePointLibraryUrl, timeout);
                                }
                                catch
                                {
                                    if (timeout == 86400000)
                                    {
                                        throw;
                                    }

                                    lastTime = DateTime.Now;
                                    // A failure that came before the timeout ran out is not
                                    // treated as a timeout, so it is rethrown to ReportCompleted.
                                    if (lastTime.Subtract(firstTime).TotalMilliseconds < timeout)
                                    {
                                        throw;
                                    }

                                    // A failure that took at least the whole timeout is retried
                                    // with the timeout doubled, for example 220,000 and then
                                    // 440,000 ms, until an attempt succeeds or fails early.
                                    timeout *= 2;
                                    continue;
                                }

                                break;
                            }
                            //修改属性值成功
                        }
                    }
                }
            }
            // Cleared after the pass; the page mapping must be supplied again through SetSpsInfo
            // before the next metadata write, since this method reads its length without a null
            // check.
            this.sharpPages = null;
        }
        #endregion

        #region CloneContentsTypeList
        /// <summary>
        /// CloneContentsTypeList
        /// </summary>
        /// <param name="cloneLst"></param>
        /// <param name="url"></param>
        private void CloneContentsTypeList(out CopyWR.FieldInformation[] cloneLst, string url)
        {
            // A missing or empty template yields an empty array, so only ContentType could be
            // collected and the count check skips the update.
            if(contentsTypeList != null && contentsTypeList.Length > 0)
            {
                cloneLst = new CopyWR.FieldInformation[contentsTypeList.Length];
                for(int i = 0; i < contentsTypeList.Length; i++)
                {
                    CopyWR.FieldInformation itemInfo = contentsTypeList[i];
                    cloneLst[i] = new CopyWR.FieldInformation();

                    cloneLst[i].DisplayName = itemInfo.DisplayName;
                    cloneLst[i].Id = itemInfo.Id;
                    cloneLst[i].InternalName = itemInfo.InternalName;
                    cloneLst[i].Type = itemInfo.Type;
                    cloneLst[i].Value = itemInfo.Value;
                    if(itemInfo.InternalName == "FileLeafRef")
                    {
                        // FileLeafRef takes the last segment of the uploaded item's URL, so each
                        // copy names its own file.
                        cloneLst[i].Value = Path.GetFileName(url);
                    }
                }
            }
            else
            {
                cloneLst = new CopyWR.FieldInformation[0];
            }
        }
        #endregion

        #region PropertyValues
        /// <summary>
        /// PropertyValues
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="docPageIndexLst"></param>
        private void PropertyValues(int pageIndex, int[] docPageIndexLst)
        {
            // The field results for the page are read from the main window's permanent batch.
            API.Batch.FieldInfo[] fieldArry = ProcFunc.GetFiledLst(pageIndex, docPageIndexLst, documentTypeBean.FieldSettingsList.Count, MainWin.PermanetBatch);
            foreach (API.Batch.FieldInfo field in fieldArry)
            {
                if(this.IsHideField(field.FieldID))
                {
                    continue;
                }

                // A result reading null, in any letter case, is sent as an empty string.
                if (string.Compare(field.FieldResult, "null", true) == 0)
                {
                    field.FieldResult = "";
                }

                // Keyed by field name, which colPropertyEdit matches against the template's
                // display names; a later field with the same name overwrites an earlier one.
                _matchValue[field.FieldName] = field;
            }
        }
        #endregion

        private bool IsHideField(string fieldID)
        {
            bool bResult = false;

            if (this.documentTypeBean != null)
            {
                // The first field setting with a matching ID decides; an unknown ID or a missing
                // bean means the field is not hidden.
                foreach (Interface.Bean.Field field in this.documentTypeBean.FieldSettingsList)
                {
                    if(field.m_strFieldID.Equals(fieldID))
                    {
                        bResult = field.m_bIsHideField;
                        break;
                    }
                }
            }

            return bResult;
        }
        private bool createTempFile(string filePath)
        {
            bool bSucce = false;

            try
            {
                // OpenOrCreate opens an existing file without truncating it, so the text
                // overwrites only its first bytes.
                using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    byte[] byteValue = System.Text.Encoding.Default.GetBytes("Welcome to use AlnoRixCapture Pro");

                    fs.Write(byteValue, 0, byteValue.Length);

                    fs.Flush();
                    fs.Close();
                }

                bSucce = true;
            }
            catch
            {
                // Any failure to create or write the file returns false instead of throwing.
                bSucce = false;
            }

            return bSucce;
        }

    }
}
