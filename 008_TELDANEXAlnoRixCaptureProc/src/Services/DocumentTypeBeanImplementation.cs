using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Settings.Detect;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.DetectProc.Interface;
using TELDANEX.AlnoRix.Capture.Proc;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.IO;
using System.ServiceModel;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;

namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    /// <summary>
    /// サービスの実装クラス
    /// </summary>
    public class DocumentTypeBeanImplementation : IDocumentTypeBean
    {
        #region プロパティ

        /// <summary>
        /// メイン画面クラスを取得
        /// </summary>
        private MainWindow MainWin
        {
            get
            {
                // Every member reaches shared state through this static App.mainWin reference, so
                // the PermanetBatchProfile, PermanetSettings, PermanetReadOnlySettings and
                // ScannerListInfo that one call replaces are what the next call reads.
                // PermanetBatchProfile is passed by ref in several places below, which C# allows
                // only for a field, so assigning a ref parameter inside a helper replaces the
                // window's profile itself.
                return App.mainWin;
            }
        }
        #endregion

        #region Public Method

        /// <summary>
        /// DocumentTypeCollectionを取得する
        /// </summary>
        /// <param name="xmlPath">xmlファイル</param>
        /// <param name="pscSettings">PscSettings情報</param>
        /// <param name="isRefreshSummary">サマリ更新は必要かどうかのフラグ</param>
        /// <param name="driverType">ドライバタイプ</param>
        /// <returns></returns>
        public DocumentTypeBean GetDocumentTypeBean(string xmlPath, PSCSettings pscSettings, bool isRefreshSummary, ref DocumentTypeBean.DRIVER_TYPE driverType)
        {
            // Most methods follow one pattern: a Debug line with the method name on entry, a Debug
            // line on exit written from finally so it appears even when an exception leaves the
            // method, and a catch that logs through ProcFunc.GetErrorLog and rethrows a
            // FaultException<PSCProcException> built by ProcFunc.GetPSCProcEx with 10033 as its
            // code argument. Service callers therefore receive a typed fault instead of the raw
            // exception.
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            DocumentTypeBean result = null;

            try
            {
                //引数のXmlファイルからDocumentTypeBeanを作成します。
                result = DocumentTypeBeanManager.Instance.Load_DocumentTypeSettings(xmlPath, pscSettings, CommonFunc.GetProfileFolder(pscSettings, MainWin.PermanetReadOnlySettings));
                // The loaded bean keeps the xmlPath it came from. SaveDocumentTypeBean combines
                // this name with the profile folder and deletes files named after it when a save
                // fails, and InitBatchProfile looks it up by exact match in
                // CommonFunc.DOCTYPE_SAMPLE_XML_LIST.
                result.m_strDocumentTypeXmlName = xmlPath;
                // The window's batch profile is replaced with a fresh ProfileSettings rather than
                // updated. Any scanner, driver type, scan mode or selected settings file held by
                // the previous profile is dropped; only the values assigned below come from the
                // bean, and every other field keeps what a new ProfileSettings holds.
                MainWin.PermanetBatchProfile = new ProfileSettings();
                MainWin.PermanetBatchProfile.ProfileName = result.m_strDocumentTypeName;
                MainWin.PermanetBatchProfile.ScannerName = result.m_strScannerName;
                // The bean stores JPEG quality in its PDF/JPEG option settings.
                // ProcFunc.ConvertJpegQuality maps that value to the one the profile stores
                // instead of copying it across.
                MainWin.PermanetBatchProfile.JPEGQuality = ProcFunc.ConvertJpegQuality(result.PdfJpegOptionSettings.m_JpegQuality);
                MainWin.PermanetBatchProfile.DoMarkAIQC = result.m_bMarkAutomaticImageQualityChecker;
                MainWin.PermanetBatchProfile.DoMarkBlankPage = result.m_bMarkBlankPages;
                MainWin.PermanetBatchProfile.DoMarkMultifeed = result.m_bMarkMultifeed;
                // On every successful load the ref output is set to TWAIN, whatever the XML
                // contains. GetDefaultDocumentTypeBean passes a temporary variable here and does
                // not read it afterwards.
                driverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;
                // IsLoadBatchProfileSucceed is set only on this path. If loading or any assignment
                // above throws, no bean is returned at all, because the catch rethrows.
                result.IsLoadBatchProfileSucceed = true;
                return result;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetDocumentTypeBean", ex));
                // A failure after the new ProfileSettings was assigned leaves the window holding
                // that partly filled profile, since nothing here restores the previous one.
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// ドキュメントタイプ情報を保存
        /// </summary>
        /// <param name="documentTypeBean">ドキュメントタイプ情報</param>
        /// <param name="configMode">コンフィグモード</param>
        public void SaveDocumentTypeBean(DocumentTypeBean documentTypeBean, CommonFunc.CONFIG_MODE configMode, ref PSCSettings pscSettings)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // pscSettings goes by ref so the manager and UpdatePscSettingsDocumentInfo can change
            // it. Its final value is also stored as MainWin.PermanetSettings, which the profile
            // folder lookups in this class read, and that happens only after every earlier step
            // has succeeded.
            try
            {
                //ドキュメント情報を保存します。
                if (!DocumentTypeBeanManager.Instance.SaveDocumentSettings(documentTypeBean, configMode, ref pscSettings, CommonFunc.GetProfileFolder(MainWin.PermanetSettings, MainWin.PermanetReadOnlySettings)))
                {
                    // A false return from the manager becomes a plain Exception whose message is
                    // 1188. This method's own catch below catches it, so it still triggers the
                    // ADD/CLONE cleanup and reaches the caller as a FaultException.
                    LoggerPSC.Default.Error(@"Failed to SaveDocumentTypeBean:" + 1188.ToString());
                    throw new Exception(1188.ToString());
                }

                string fileName = Path.GetFileNameWithoutExtension(documentTypeBean.m_strDocumentTypeXmlName);
                // The profile folder is resolved from MainWin.PermanetSettings, not from the
                // pscSettings argument, so it uses the window's settings as they were before this
                // method stores the updated ones at its end.
                string fileFullName = Path.Combine(CommonFunc.GetProfileFolder(MainWin.PermanetSettings, MainWin.PermanetReadOnlySettings),documentTypeBean.m_strDocumentTypeXmlName);
                
                // CommonFunc.SetFileAccount is applied to the saved XML only after the manager
                // reports success, and before the document info is folded into pscSettings.
                CommonFunc.SetFileAccount(fileFullName);
                // Updating the document info for the given configMode and then publishing
                // pscSettings to the window come last, so neither runs when the save or
                // SetFileAccount throws.
                DocumentTypeBeanManager.Instance.UpdatePscSettingsDocumentInfo(ref pscSettings, configMode);
                MainWin.PermanetSettings = pscSettings;       
            }
            catch (Exception ex)
            {
                //新規追加の場合、保存に失敗時、作成したファイルを削除
                if (!string.IsNullOrEmpty(documentTypeBean.m_strDocumentTypeXmlName))
                {
                    // Only ADD and CLONE modes remove the XML on failure; for EDIT this catch
                    // leaves the existing file alone. DeleteDocumentTypeBean also removes the
                    // matching .ini, .FSI, .png and folder, and it catches and logs its own
                    // errors, so the cleanup does not replace the original exception rethrown
                    // below. An empty xml name skips the cleanup.
                    if (configMode == CommonFunc.CONFIG_MODE.ADD ||
                        configMode == CommonFunc.CONFIG_MODE.CLONE )
                    {                        
                        DeleteDocumentTypeBean(documentTypeBean.m_strDocumentTypeXmlName);
                    }
                }
                 
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to SaveDocumentTypeBean", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }



        /// <summary>
        /// イベントログにメッセージを出力する
        /// </summary>
        /// <param name="msgTest">出力する文字列</param>
        /// <param name="iEventType">イベントの種類</param>
        public void ReportEvent(string msgTest, int iEventType)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // iEventType is cast straight to DocumentTypeBean.EVENT_LOG_TYPE. A C# enum cast does
            // not check the value, so an int outside the enum reaches EventLogFunc unchanged.
            try
            {
                //イベントを出力する
                EventLogFunc.Instance.ReportEvent(msgTest, (DocumentTypeBean.EVENT_LOG_TYPE)iEventType);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to ReportEvent", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        //OCR処理設定Ｂ AssistApplicationModeの変更
        /// <summary>
        /// バッチプロファイルのスキャンモードを変更する
        /// </summary>
        /// <param name="doAssistScan">コンバインプロセス or アシストスキャン</param>
        public void SetScanMode(bool doAssistScan)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // The mode is stored as a short on the window's batch profile: true becomes 1 (assist
            // scan) and false becomes 0.
            try
            {
                //スキャン方法を設定する
                MainWin.PermanetBatchProfile.ScanMode = (doAssistScan) ? (short)1 : (short)0;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to SetBatchProfileScanMode", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        //OCR処理設定＞プロセス設定の取得
        /// <summary>
        /// バッチプロファイルのスキャンモードを取得する
        /// </summary>
        /// <returns>true:アシストスキャン false:コンバインスキャン</returns>
        public bool GetScanMode()
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // Only 0 reads as false, so any non-zero ScanMode, including values written elsewhere,
            // is reported as assist scan.
            try
            {
                //スキャン方法を取得する
                return MainWin.PermanetBatchProfile.ScanMode != 0;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetScanMode", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// スキャンプロファイルに設定されているドライバタイプを取得する
        /// </summary>
        /// <returns>ドライバタイプ</returns>
        public DocumentTypeBean.DRIVER_TYPE GetDriverType()
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // The profile's driver type is folded into two values: TWAIN maps to TWAIN, and
                // every other ProfileSettings.DRIVER_TYPE value is reported as ISIS. SetDriverType
                // goes the other way with a plain enum cast.
                return MainWin.PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN ? DocumentTypeBean.DRIVER_TYPE.TWAIN : DocumentTypeBean.DRIVER_TYPE.ISIS;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetDriverType", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// DocumentTypeBeanを削除する
        /// </summary>
        /// <param name="documentTypeFileName">ドキュメントタイプ情報</param>
        public void DeleteDocumentTypeBean(string documentTypeFileName)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // Errors are logged and swallowed rather than rethrown, which lets
            // SaveDocumentTypeBean call this as its failure cleanup without masking its own
            // exception.
            try
            {

                //ドキュメントタイプ情報のファイル名
                string xmlName = Path.GetFileNameWithoutExtension(documentTypeFileName);

                // Companion files share the XML's base name in the same profile folder. For
                // documentTypeFileName "A.xml" the removals are A.xml, A.ini, A.FSI, the folder A
                // and A.png, in that order. All five calls sit in one try, so once one throws, the
                // later items are not removed. Each call resolves the profile folder again from
                // the window's current settings.
                ProcFunc.DelFile(Path.Combine(CommonFunc.GetProfileFolder(MainWin.PermanetSettings, MainWin.PermanetReadOnlySettings), documentTypeFileName));
                ProcFunc.DelFile(Path.Combine(CommonFunc.GetProfileFolder(MainWin.PermanetSettings, MainWin.PermanetReadOnlySettings), xmlName + ".ini"));
                ProcFunc.DelFile(Path.Combine(CommonFunc.GetProfileFolder(MainWin.PermanetSettings, MainWin.PermanetReadOnlySettings), xmlName + ".FSI"));
                // ProcFunc.DelDir is used for the entry named by the bare base name, so a folder
                // named after the document type is removed along with the files.
                ProcFunc.DelDir(Path.Combine(CommonFunc.GetProfileFolder(MainWin.PermanetSettings, MainWin.PermanetReadOnlySettings), xmlName));
                ProcFunc.DelFile(Path.Combine(CommonFunc.GetProfileFolder(MainWin.PermanetSettings, MainWin.PermanetReadOnlySettings), xmlName + ".png"));

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DeleteDocumentTypeBean", ex));
            }

            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());

        }

        /// <summary>
        /// デフォルトのDocumentTypeBeanを取得する
        /// </summary>
        /// <param name="configMode">Xmlファイルのモード</param>
        /// <param name="driverType">ドライバタイプ</param>
        /// <param name="xmlName">Xmlファイルのフルパス。ADD_NEWの場合は設定しないでください</param>
        /// <param name="pscSettings">PscSettings情報</param>
        /// <returns>デフォルト値のDocumentTypeBean</returns>
        public DocumentTypeBean GetDefaultDocumentTypeBean(CommonFunc.CONFIG_MODE configMode, DocumentTypeBean.DRIVER_TYPE driverType, string xmlName, PSCSettings pscSettings)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            DocumentTypeBean documentTypeBean = null;
            // The switch chooses how the starting bean is built. Any mode other than ADD, EDIT or
            // CLONE falls to default and returns null. Nothing in this method catches exceptions,
            // so a FaultException from GetDocumentTypeBean in EDIT or CLONE goes straight to the
            // caller.
            switch (configMode)
            {

                case CommonFunc.CONFIG_MODE.ADD:
                    //ADD_NEW用の設定取得
                    documentTypeBean = new DocumentTypeBean(driverType);
                    // ADD starts from a new DocumentTypeBean of the requested driver type. xmlName
                    // is not read in this branch, and the icon list is the only value taken from
                    // pscSettings.
                    documentTypeBean.m_strIconList = pscSettings.m_strIconList;
                    // InitBatchProfile replaces MainWin.PermanetBatchProfile with a new profile of
                    // this driver type and may fill the bean's scanner name through the
                    // auto-search. Its return value is the same bean and is ignored.
                    InitBatchProfile(ref documentTypeBean, driverType);
                    break;

                case CommonFunc.CONFIG_MODE.EDIT:
                case CommonFunc.CONFIG_MODE.CLONE:
                    //EDIT、APPENDの場合

                    DocumentTypeBean.DRIVER_TYPE driverTypeTemp = DocumentTypeBean.DRIVER_TYPE.TWAIN;
                    // EDIT and CLONE load the existing XML first. GetDocumentTypeBean already
                    // builds a window profile from it, and its driver type output lands in
                    // driverTypeTemp, which is not read afterwards; this method's driverType
                    // argument is not used in these modes either.
                    documentTypeBean = GetDocumentTypeBean(xmlName, pscSettings, false, ref driverTypeTemp);


                    // The second InitBatchProfile overload then replaces that window profile again
                    // through the ref field. It keeps only the scanner name from the loaded bean
                    // and applies the defaults, the sample-XML handling and, for CLONE, the
                    // scanner checks.
                    InitBatchProfile(ref documentTypeBean, ref MainWin.PermanetBatchProfile, configMode);

                    break;

                default:

                    break;
            }
            
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            return documentTypeBean;
        }

        /// <summary>
        /// スキャナ名を設定する
        /// </summary>
        /// <param name="documentTypeBean">ドキュメントタイプ情報</param>
        /// <param name="isBackToPrevStatus">以前の状態に戻すかどうか</param>
        /// <param name="scannerName">スキャナ名</param>
        /// <param name="doCheckOpenScanner">スキャナのオープンチェックを実施するかどうか Default: true</param>
        /// <returns></returns>
        public void SetScannerName(ref DocumentTypeBean documentTypeBean, bool isBackToPrevStatus, string scannerName = "DEFAULT", bool doCheckOpenScanner = true)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // The main window is kept topmost while SetScanner runs, and the finally block
                // resets it to false whether or not SetScanner throws.
                MainWin.Topmost = true;
                // The window's batch profile field is passed by ref, so SetScanner works on the
                // live profile and may also rewrite the scanner name fields of the caller's
                // documentTypeBean.
                SetScanner(ref documentTypeBean, ref MainWin.PermanetBatchProfile, scannerName, doCheckOpenScanner, isBackToPrevStatus);
            }
            catch (Exception ex)
            {
                // SetScanner already wraps most of its failures in a FaultException. Such an
                // exception is also caught here and passed through ProcFunc.GetPSCProcEx a second
                // time before being rethrown.
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to SetScanner", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                MainWin.Topmost = false;
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 選択したスキャン設定名を設定
        /// </summary>
        /// <param name="settingFile">スキャン設定名</param>
        /// <returns></returns>
        public void SetDriverSelectedSettingFile(string settingFile)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // The named driver settings file is selected on the window's batch profile, and
                // failures become a FaultException.
                MainWin.PermanetBatchProfile.SetSelectedProfile(settingFile);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to SetSelectedSettingFile", ex));

                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Twainモニタ停止
        /// </summary>
        /// <returns></returns>
        public bool StopTwainMonitor()
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                return MainWin.PermanetBatchProfile.StopTwainMonitor();
            }
            catch (Exception)
            {
                // Any exception from the profile's StopTwainMonitor is turned into false without
                // being logged, so false covers both a failed stop and an exception.
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }


        /// <summary> gets the zone OCR string. </summary>
        ///
        /// <param name="imageFilePath">      Full pathname of the image file. </param>
        /// <param name="temporaryFolder">    Pathname of the temporary folder. </param>
        /// <param name="region">             The region. </param>
        /// <param name="language">           The language. </param>
        /// <param name="degrees">            The degrees. </param>
        /// <param name="FieldMarkingType">   Type of the field marking. </param>
        /// <param name="lCells">             The cells. </param>
        ///
        /// <returns> The zone OCR string. </returns>
        public string GetZoneOcrString(string imageFilePath, string temporaryFolder, RECT region, DocumentTypeBean.LANG_ID_TYPE language, int degrees, DocumentTypeBean.ICR_MODETYPE FieldMarkingType, int lCells)
        {
            return String.Empty;
        }

        /// <summary>Twain/ISISスキャン設定名リストを取得する</summary>
        /// <param name="documentTypeBean">DocumentTypeBean</param>
        /// <param name="changeProt">True : ポートの変更を行う</param>
        /// <param name="isBackToPrevStatus">以前の状態に戻すかどうか</param>
        /// <returns>Twain/ISISスキャン設定名リスト</returns>
        public string[] GetScannerProfileList(ref DocumentTypeBean documentTypeBean, bool changeProt, bool isBackToPrevStatus)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // The scanner gate below runs only when the window profile uses TWAIN. With ISIS
                // the bean's scanner name is not checked and the list is fetched directly.
                if (MainWin.PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
                {
                    //情報取取得
                    var strList = documentTypeBean.m_strScannerName.Contains("Import");
                    // strList is a bool: whether the bean's scanner name contains "Import",
                    // compared case-sensitively. An Import name is refused when
                    // ProcFunc.IsDiskImportAllowed returns false for the read-only settings, and
                    // any other name must pass PSCLicenseFuncForProc.CheckScannerIsAvaliable. An
                    // allowed Import name skips the license check. Both refusals throw a plain
                    // Exception with message 10032, which the catch below wraps into a
                    // FaultException.
                    if (!ProcFunc.IsDiskImportAllowed(MainWin.PermanetReadOnlySettings))
                    {
                        if (strList)
                        {
                            LoggerPSC.Default.Error(@"Failed to GetScannerProfileList:" + 10032);
                            throw new Exception(10032.ToString());
                        }
                    }
                    //チェック
                    if (!strList)
                        if (!PSCLicenseFuncForProc.CheckScannerIsAvaliable(documentTypeBean.m_strScannerName))
                        {
                            LoggerPSC.Default.Error(@"Failed to GetScannerProfileList:" + 10032);
                            throw new Exception(10032.ToString());
                        }
                }

                string[] ret;
                // changeProt selects the private overload. On certain PSCException codes it tries
                // ProcFunc.ChangeScannerPort for TWAIN, retries, and writes the possibly changed
                // scanner name back into documentTypeBean, which is why the bean is passed by ref.
                if (changeProt)
                {
                    ret = GetScannerProfileList(ref documentTypeBean, ref MainWin.PermanetBatchProfile, isBackToPrevStatus);
                }
                else
                {
                    // Without changeProt the list comes straight from the profile, with no retry
                    // and no null or empty check, so the caller gets whatever GetSettingFileList
                    // returns.
                    ret = MainWin.PermanetBatchProfile.GetSettingFileList(isBackToPrevStatus);
                }
                return ret;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetScannerProfileList", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// ドライバタイプを設定する
        /// </summary>
        /// <param name="driverType">ドライバタイプ</param>
        public void SetDriverType(DocumentTypeBean.DRIVER_TYPE driverType)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // DocumentTypeBean.DRIVER_TYPE is cast to ProfileSettings.DRIVER_TYPE by numeric
                // value, so the two enums have to keep the same numbering for TWAIN and ISIS.
                // GetDriverType maps back by comparing with TWAIN only.
                MainWin.PermanetBatchProfile.DriverType = (ProfileSettings.DRIVER_TYPE)driverType;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to SetDriverType", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 選択したスキャン設定を取得
        /// </summary>
        /// <param name="isBackToPrevStatus">以前の状態に戻すかどうか</param>
        /// <returns>スキャン設定ファイル</returns>
        public string GetSelectedSettingFile(bool isBackToPrevStatus)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // Reads the selected settings file from the window's profile and passes
                // isBackToPrevStatus through unchanged.
                return MainWin.PermanetBatchProfile.GetSelectedSettingFile(isBackToPrevStatus);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetSelectedSettingFile", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }



        /// <summary>
        /// スキャナ名を設定する
        /// </summary>
        /// <param name="scannerInfo">スキャナ情報</param>
        public void SetScannerNameEx(ScannerInfo scannerInfo)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // Only the ScannerName of scannerInfo is used. No license, disk-import or open
                // check is made, unlike SetScannerName.
                MainWin.PermanetBatchProfile.ScannerName = scannerInfo.ScannerName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to SetScannerNameEx", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }


        /// <summary>
        /// Twain/ISISスキャナ名リストを取得する
        /// </summary>
        /// <returns>Twain/ISISスキャナ名リスト</returns>
        public string[] GetScannerList()
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // ScannerListInfo on the window is cleared first, so after a failed fetch it holds
                // null rather than the list from an earlier call. On success it keeps the full
                // unfiltered list from the profile, while this method returns only the names that
                // pass the filter.
                MainWin.ScannerListInfo = null;
                
                try
                {
                    // Only a PSCException from the profile is caught and logged here; the null or
                    // empty check that follows then turns that case into the 10032 exception. Any
                    // other exception type goes straight to the outer catch.
                    MainWin.ScannerListInfo = MainWin.PermanetBatchProfile.GetScannerList();
                }
                catch (PSCException ex)
                {
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetScannerList", ex));
                }
                //エラーチェック追加
                if (MainWin.ScannerListInfo == null || MainWin.ScannerListInfo == null || MainWin.ScannerListInfo.Count() == 0 )
                {
                    LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs " + MethodBase.GetCurrentMethod() + ":End");
                    // A missing or empty list is reported the same way as a list in which no name
                    // survives the filter below: a plain Exception with message 10032, wrapped
                    // into a FaultException by the outer catch.
                    throw new Exception(10032.ToString());
                }


                var vRetSingle = MainWin.ScannerListInfo;
                List<string> strList = new List<string>();
                
                //指定項目を取得
                for (int i = 0; i < vRetSingle.Count(); i++)
                {
                    // Only AlnoRix IP drivers are listed. The Import and license filters apply
                    // to TWAIN only, so ISIS lists every AlnoRix IP name.
                    if (vRetSingle[i].ToUpper().StartsWith("ALNORIX_IP") || vRetSingle[i].ToUpper().StartsWith("ALNORIX IP"))
                    {
                        //DriverによってSystemに表示しないスキャナ情報はフィルターします。
                        if (MainWin.PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
                        {
                            // For a TWAIN profile, a name with an accepted prefix that contains
                            // "Import" is kept only when disk import is allowed, and a name
                            // without "Import" is kept only when the license check accepts it. The
                            // prefix test upper-cases the name but this search does not, so a name
                            // containing "IMPORT" is treated as a regular scanner and goes to the
                            // license check.
                            var pos = vRetSingle[i].IndexOf("Import");
                            bool isDiskImportResult = !pos.Equals(-1);

                            if (!ProcFunc.IsDiskImportAllowed(MainWin.PermanetReadOnlySettings) && isDiskImportResult)
                                continue;

                            if (!isDiskImportResult)
                                if (!PSCLicenseFuncForProc.CheckScannerIsAvaliable(vRetSingle[i]))
                                    continue;
                        }
                        strList.Add(vRetSingle[i]);
                    }
                }

                //取得したスキャナ情報がからリたーん
                if (strList.Count == 0)
                {
                    // GetErrorLog receives the bare number 10032 here instead of an exception; the
                    // thrown Exception carries the same number as its message.
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetScannerList.ErrorCode", 10032));
                    throw new Exception(10032.ToString());
                }

                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs " + MethodBase.GetCurrentMethod() + ":End");
                return strList.ToArray();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetScannerList", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        //バーコードの読み取り
        /// <summary>
        /// バーコードを読み込み
        /// </summary>
        /// <param name="imageFilePath">画像ファイル名</param>
        /// <param name="region">バーコードの位置</param>
        /// <param name="isBarcodeTypeCodabar">バーコード種別 Codabar</param>
        /// <param name="isBarcodeTypeCode128">バーコード種別 Code128</param>
        /// <param name="isBarcodeTypeCode39">バーコード種別 Code39</param>
        /// <param name="isBarcodeTypeITF">ITF</param>
        /// <param name="isBarcodeTypeUpcEanJan">バーコード種別 UPC/EAN/JAN</param>
        /// <param name="isBarcodeTypePDF417">バーコード種別 PDF417</param>
        /// <param name="isBarcodeTypeQRCode">バーコード種別 QRCode</param>
        /// <param name="isBarcodeTypeDataMatrix">バーコード種別 DataMatrix</param>
        /// <param name="isBarcodeTypeAztecCode">バーコード種別 AztecCode</param>
        /// <returns>設定された仕様情報</returns>
        public string GetBarcodeString(string imageFilePath,
                                       RECT region,
                                       bool isBarcodeTypeCodabar,
                                       bool isBarcodeTypeCode128,
                                       bool isBarcodeTypeCode39,
                                       bool isBarcodeTypeITF,
                                       bool isBarcodeTypeUpcEanJan,
                                       bool isBarcodeTypePDF417,
                                       bool isBarcodeTypeQRCode,
                                       bool isBarcodeTypeDataMatrix,
                                       bool isBarcodeTypeAztecCode)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // A BarcodeSettings object is built for each call. Only the region and the nine
                // type flags passed in are used, not any barcode settings saved with a document
                // type.
                BarcodeSettings TempbarcodeSettings = new BarcodeSettings();
                // The RECT fields go to GetRectAngle in the order top, bottom, left, right, and
                // that order decides which edges the detection range gets, so reordering them
                // changes the detected area. IsAreaSelected is set to true alongside the range.
                TempbarcodeSettings.DetectRange = TELDANEX.AlnoRix.Capture.API.Util.CommonFunc.Instance.GetRectAngle(region.top, region.bottom, region.left, region.right);
                TempbarcodeSettings.IsAreaSelected = true;
                TempbarcodeSettings.IsBarcodeTypeCodabar = isBarcodeTypeCodabar;
                TempbarcodeSettings.IsBarcodeTypeCode128 = isBarcodeTypeCode128;
                TempbarcodeSettings.IsBarcodeTypeCode39 = isBarcodeTypeCode39;
                TempbarcodeSettings.IsBarcodeTypeITF = isBarcodeTypeITF;
                TempbarcodeSettings.IsBarcodeTypeUpcEanJan = isBarcodeTypeUpcEanJan;
                TempbarcodeSettings.IsBarcodeTypePDF417 = isBarcodeTypePDF417;
                TempbarcodeSettings.IsBarcodeTypeQRCode = isBarcodeTypeQRCode;
                TempbarcodeSettings.IsBarcodeTypeDataMatrix = isBarcodeTypeDataMatrix;
                TempbarcodeSettings.IsBarcodeTypeAztecCode = isBarcodeTypeAztecCode;

                string ret = Detector.Instance.DetectBarcode(imageFilePath, TempbarcodeSettings);
                // The detector result passes through GetUnicodeStringByByteCount with a count of
                // 128 before it is returned, so callers receive that result rather than the raw
                // detector output.
                ret = TELDANEX.AlnoRix.Capture.API.Util.CommonFunc.Instance.GetUnicodeStringByByteCount(ret, 128);
                return ret;
           }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetBarcodeStringWithoutScan", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 選択したスキャナ名を取得
        /// </summary>
        /// <returns></returns>
        public string GetSelectScannerName()
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // GetSelectScannerName, GetDriverName, GetRealScannerName and GetScannerName all
                // return the same value, the ScannerName of the window's batch profile. None of
                // them reads the bean's separate m_strRealScannerName, m_strDriverName or
                // m_strSelectScannerName fields.
                return MainWin.PermanetBatchProfile.ScannerName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetSelectScannerName", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// ドライバ名を取得
        /// </summary>
        /// <returns></returns>
        public string GetDriverName()
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                return MainWin.PermanetBatchProfile.ScannerName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetDriverName", ex));

                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 実スキャナ名を取得
        /// </summary>
        /// <returns></returns>
        public string GetRealScannerName()
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                return MainWin.PermanetBatchProfile.ScannerName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetRealScannerName", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// スキャナ名を取得
        /// </summary>
        /// <returns></returns>
        public string GetScannerName()
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                return MainWin.PermanetBatchProfile.ScannerName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetScannerName", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// ドライバの現在を取得
        /// </summary>
        /// <param name="documentTypeBean">ドキュメントタイプ情報</param>
        /// <param name="isBackToPrevStatus">以前の状態に戻すかどうか</param>
        /// <param name="showMessage">危険物メッセージ表示フラグ</param>
        public bool? GetReleaseSettingInfoFromDriver(ref DocumentTypeBean documentTypeBean, bool isBackToPrevStatus, bool showMessage)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // The window's profile and the bean both go by ref, so
                // ProcFunc.GetReleaseSettingInfoFromDriver can change either, and its nullable
                // result is returned as is. AutoSearchSetScanner calls the same helper with
                // isBackToPrevStatus true and showMessage false.
                return ProcFunc.GetReleaseSettingInfoFromDriver(ref MainWin.PermanetBatchProfile, ref documentTypeBean, isBackToPrevStatus, showMessage);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetReleaseSettingInfoFromDriver", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// ドライバへ設定を適用する
        /// </summary>
        /// <param name="documentTypeBean">ドキュメントタイプ情報</param>
        /// <param name="isAddMode">新規追加ダイアログの true : 新規追加のため、update = falseで行う</param>
        /// <param name="driverProfileIndex">ドライバのプロフィールID</param>
        /// <param name="driverProfileDesc">スキャン設定名</param>
        /// <param name="isBackToPrevStatus">以前の状態に戻すかどうか</param>
        public int SetScanParaToDriver(DocumentTypeBean documentTypeBean, bool isAddMode, int driverProfileIndex, string driverProfileDesc, bool isBackToPrevStatus)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                //ドライバから現在の設定を情報を取得します。
                ScanSettingsInfo ScanSettingInfoNow = MainWin.PermanetBatchProfile.GetScanSettingsInfo(isBackToPrevStatus);

                // The settings read from the driver are passed together with the bean to
                // ProcFunc.GetScanSettingsInfoFromParams. Its result, not the raw driver values,
                // is what gets written back.
                ScanSettingsInfo paraInfoNow = ProcFunc.GetScanSettingsInfoFromParams(ScanSettingInfoNow, documentTypeBean);

                // SaveOptionsを設定するためこの設定は必須。
                paraInfoNow.IsAddMode = isAddMode;
                // In add mode the index is forced to 0 whatever driverProfileIndex holds. For
                // example, isAddMode true with driverProfileIndex 3 sends 0, while isAddMode false
                // sends 3.
                paraInfoNow.DriverProfileIndex = isAddMode ? 0 : driverProfileIndex;
                paraInfoNow.DriverProfileDesc = driverProfileDesc;

                //スキャナの値を設定する
                MainWin.PermanetBatchProfile.SetScanSettingsInfo(ref paraInfoNow, true, isBackToPrevStatus);

                // paraInfoNow goes to SetScanSettingsInfo by ref, so the returned index is the
                // value after that call, not necessarily the one sent.
                return paraInfoNow.DriverProfileIndex;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to SetScanParaToDriver", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }
        /// <summary>
        /// スキャナのオープンチェック
        /// </summary>
        /// <param name="isBackToPrevStatus">以前の状態に戻すかどうか</param>
        public void CheckOpenScanner(bool isBackToPrevStatus)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                // This is the gate from GetScannerProfileList, applied to the window profile's
                // ScannerName instead of a bean's. For TWAIN an "Import" name needs disk import to
                // be allowed and any other name must pass the license check; ISIS goes straight to
                // the open check.
                if (MainWin.PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
                {
                    //情報取取得
                    var strList = MainWin.PermanetBatchProfile.ScannerName.Contains("Import");
                    if (!ProcFunc.IsDiskImportAllowed(MainWin.PermanetReadOnlySettings))
                    {
                        if (strList)
                        {
                            LoggerPSC.Default.Error(@"Failed to CheckOpenScanner:" + 10032);
                            throw new Exception(10032.ToString());
                        }
                        
                    }
                    //チェック
                    if (!strList)
                        if (!PSCLicenseFuncForProc.CheckScannerIsAvaliable(MainWin.PermanetBatchProfile.ScannerName))
                        {
                            LoggerPSC.Default.Error(@"Failed to CheckOpenScanner:" + 10032);
                            throw new Exception(10032.ToString());
                        }
                }

                // The open check itself is delegated to the profile. SetScanner calls this public
                // method for a newly named TWAIN scanner, so failures here reach SetScanner
                // already wrapped as a FaultException.
                MainWin.PermanetBatchProfile.CheckOpenScanner(isBackToPrevStatus);
            }
            catch (Exception ex)
            {

                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to CheckOpenScanner", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));

            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>Cmisサーバーへ接続できるかどうか.</summary>
        /// <returns></returns>
        public bool Connect()
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            bool res = true;
           
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            return res;
        }

        /// <summary>サーバからライブラリを取得.</summary>
        /// <param name="url">サーバURL.</param>
        /// <param name="username">ユーザー名.</param>
        /// <param name="password">パスワード.</param>
        /// <returns></returns>
        public List<string> GetLibraries(string url, string username, string password)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            List<String> listLibs = null;
            try
            {
                // A new CMISFunc is created for each call, and only repository names are
                // collected, in the order GetRepositories returns them.
                CMISFunc cmisFunc = new CMISFunc();
                var repos = cmisFunc.GetRepositories(url, username, password);

                listLibs = new List<string>();
                foreach (DotCMIS.Client.IRepository rep in repos)
                {
                    listLibs.Add(rep.Name);
                }

                return listLibs;
            }
            catch
            {
                // Any exception yields null rather than a fault and is not logged. An empty list
                // means GetRepositories returned no repositories.
                return null;
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }

        }

        /// <summary>指定したCmisサーバー上でプロパティ情報を返す.</summary>
        /// <param name="url">サーバURL.</param>
        /// <param name="username">ユーザー名.</param>
        /// <param name="password">パスワード.</param>
        /// <param name="library">ライブラリ.</param>
        /// <returns></returns>
        public Dictionary<string, string> GetPropertiesOnCmisServer(string url, string username, string password, string library)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            Dictionary<string, string> propertiesInfo = null;
            try
            {
                CMISFunc cmisFunc = new CMISFunc();
                // GetProperties takes no arguments and is called only after Init has been given
                // the url, credentials and library.
                cmisFunc.Init(url, username, password, library);

                var props = cmisFunc.GetProperties();

                propertiesInfo = new Dictionary<string, string>();
                foreach (DotCMIS.Client.IProperty prop in props)
                {
                    // 更新可能かつFileLeafではない属性
                    if (prop.PropertyDefinition.Updatability == DotCMIS.Enums.Updatability.ReadWrite &&
                        !prop.LocalName.Equals("FileLeafRef"))
                    {
                        // The map goes from display name to property id. Dictionary.Add throws on
                        // a repeated key, so two writable properties sharing a display name make
                        // the whole call return null through the catch below.
                        propertiesInfo.Add(prop.DisplayName, prop.Id);
                    }
                }

                return propertiesInfo;
            }
            catch
            {
                // As in GetLibraries, any exception returns null without logging. A server with no
                // writable properties other than FileLeafRef returns an empty dictionary instead.
                return null;
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }



        /// <summary>
        /// PFU独自機能：
        /// 識別情報機能が有効になっている場合、Imprinter単位で固有情報を付与して
        /// 画像ファイル名などを変更する処理
        /// </summary>
        /// <param name="nameSchema">命名規則情報</param>
        /// <param name="pageCounter">ページカウンタ</param>
        /// <param name="pageCounterDigits">ページカウンタ桁数</param>
        /// <param name="isScan">スキャン動作かどうか</param>
        /// <returns>命名規則情報</returns>
        /// <param name="isLinkUpWithPrinter">[Option]プリンタ連動機能を物理的に有効になっているかどうか</param>
        /// <param name="isPageCounterFix">[Option]ページカウント8桁化を物理的に有効になっているかどうか</param>
        /// <param name="isLinkUpWithPrinterDeled">[Output]プリンタ連動機能を削除したか</param>
        /// <param name="isPageCounterDigitsChanged">[Output]ページ番号(ページ通し番号)の桁数を変更したか</param>
        /// <param name="pageCounterFixProcess">[Output]ページ番号(ページ通し番号)の桁数の変換を行ったフラグ</param>
        public string ChangeFileNameOrNameSchema(ProfileSettings bpProfile,
                                                          int pageCounter,
                                                          int pageCounterDigits,
                                                          bool isScan,
                                                          bool isLinkUpWithPrinter,
                                                          bool isPageCounterFix,
                                                          ref  bool isLinkUpWithPrinterDeled,
                                                          ref bool isPageCounterDigitsChanged,
                                                          ref CommonFunc.PAGECOUNTER_FIX_PROCESS pageCounterFixProcess)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            NameRule nameRule = bpProfile.NameSchema;
            // The profile's NameSchema is held in a local so it can go to the NameRule overload by
            // ref. The flags and the returned page digit text are what
            // ReChangeFileNameOrNameSchema takes to reverse the changes.
            string ret = ChangeFileNameOrNameSchema(ref nameRule,
                                                    pageCounter,
                                                    pageCounterDigits,
                                                    isScan,
                                                    isLinkUpWithPrinter,
                                                    isPageCounterFix,
                                                    ref isLinkUpWithPrinterDeled,
                                                    ref isPageCounterDigitsChanged,
                                                    ref pageCounterFixProcess);
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            return ret;
        }

        /// <summary>
        /// PFU独自機能：
        /// 識別情報機能が有効になっている場合、Imprinter単位で固有情報を付与して
        /// 画像ファイル名などを変更する処理
        /// </summary>
        /// <param name="nameSchema">命名規則情報</param>
        /// <param name="pageCounter">ページカウンタ</param>
        /// <param name="pageCounterDigits">ページカウンタ桁数</param>
        /// <param name="isScan">スキャン動作かどうか</param>
        /// <returns>命名規則情報</returns>
        /// <param name="isLinkUpWithPrinter">[Option]プリンタ連動機能を物理的に有効になっているかどうか</param>
        /// <param name="isPageCounterFix">[Option]ページカウント8桁化を物理的に有効になっているかどうか</param>
        /// <param name="isLinkUpWithPrinterDeled">[Output]プリンタ連動機能を削除したか</param>
        /// <param name="isPageCounterDigitsChanged">[Output]ページ番号(ページ通し番号)の桁数を変更したか</param>
        /// <param name="pageCounterFixProcess">[Output]ページ番号(ページ通し番号)の桁数の変換を行ったフラグ</param>
        public string ChangeFileNameOrNameSchema(ref  NameRule nameRule,
                                                          int pageCounter,
                                                          int pageCounterDigits,
                                                          bool isScan,
                                                          bool isLinkUpWithPrinter,
                                                          bool isPageCounterFix,
                                                          ref  bool isLinkUpWithPrinterDeled,
                                                          ref bool isPageCounterDigitsChanged,
                                                          ref CommonFunc.PAGECOUNTER_FIX_PROCESS pageCounterFixProcess)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // The return value stays empty unless the page digit count is widened below; in that
            // case it holds the previous PageMinDigit as text for ReChangeFileNameOrNameSchema.
            // The first step clears IsPcLinkingImprinter when this is not a scan, or is a scan
            // with the printer link physically enabled; it is skipped only for a scan without that
            // link. A null nameRule makes every helper return false, so no flag is set.
            string orgPageCounterString = string.Empty;

            // NameSchemaのプリンタ連動機能削除
            if ((isScan && isLinkUpWithPrinter == true) || !isScan)
                if (ReplaceFileNameOrNameSchemaString(ref nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM.LINK_UP_WITH_PRINTER, string.Empty))
                    isLinkUpWithPrinterDeled = true;

            //ページ番号の桁数
            bool pageCounterSoftFixed = false;

            // Three page counter ranges, bounded by CommonFunc.NEED_FIX_PAGECOUNTER and
            // CommonFunc.EIGHT_DIGITS_PAGECOUNTER, decide the changes. The digit comparisons use
            // the length of EIGHT_DIGITS_PAGECOUNTER's decimal text, while GetNewFileName always
            // writes 8 to PageMinDigit. In this lowest range the digits are widened only when
            // pageCounterDigits exceeds that length; a counter above EIGHT_DIGITS_PAGECOUNTER
            // matches neither branch and goes straight to the final block.
            if (pageCounter <= CommonFunc.NEED_FIX_PAGECOUNTER)
            {
                //PageDigit:8桁の場合変換されたことがあるかどうかをチェックします。
                if (pageCounterDigits > CommonFunc.EIGHT_DIGITS_PAGECOUNTER.ToString().Length)
                    if (GetNewFileName(ref nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValue_DIGIT_FIX, ref orgPageCounterString))
                        isPageCounterDigitsChanged = true;

            }
            else if (pageCounter > CommonFunc.NEED_FIX_PAGECOUNTER && pageCounter <= CommonFunc.EIGHT_DIGITS_PAGECOUNTER)
            {
                //PageDigit:8桁に変換されたことがあるかどうかをチェックします。
                if (pageCounterDigits != CommonFunc.EIGHT_DIGITS_PAGECOUNTER.ToString().Length)
                    if (GetNewFileName(ref nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValue_DIGIT_FIX, ref orgPageCounterString))
                        isPageCounterDigitsChanged = true;

                //8桁化の変換がされたことがあるかどうかをチェックします。

                if ((isScan && isPageCounterFix == false) || !isScan)
                {
                    // In the middle range, IsPcStartingValueDigitsFix is switched on unless this
                    // is a scan with the fix already physically enabled.
                    // FIXED_PAGECOUNTER_BY_EMBOSSER records that, so ReChangeFileNameOrNameSchema
                    // switches it off again. nameSchemaNew is only the required ref argument; this
                    // item does not write to it.
                    string nameSchemaNew = string.Empty;
                    if (GetNewFileName(ref nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValueDigitsFix, ref nameSchemaNew))
                        pageCounterFixProcess = CommonFunc.PAGECOUNTER_FIX_PROCESS.FIXED_PAGECOUNTER_BY_EMBOSSER;
                }

                // Marking the middle range keeps the final block from clearing the fix flag that
                // may just have been set.
                pageCounterSoftFixed = true;
            }

            // Outside the middle range the fix flag is cleared when this is not a scan, or is a
            // scan with the fix physically enabled, and NO_FIXED_PAGECOUNTER_BY_EMBOSSER tells
            // ReChangeFileNameOrNameSchema to set it back to true. For a scan without the physical
            // fix, pageCounterFixProcess keeps the value the caller passed in.
            if (!pageCounterSoftFixed)
            {
                //ページ番号8桁化の物理的に有効を場合
                if ((isScan && isPageCounterFix == true) || !isScan)
                {
                    //5桁化処理を行う場合、エラーが発生しならば装置を初期化してください。のエラーがフルエラーが発生する。
                    if (ReplaceFileNameOrNameSchemaString(ref nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValueDigitsFix, string.Empty))
                        pageCounterFixProcess =  CommonFunc.PAGECOUNTER_FIX_PROCESS.NO_FIXED_PAGECOUNTER_BY_EMBOSSER;
                }
            }
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            return orgPageCounterString;
        }

        /// <summary>
        /// PFU独自機能：
        /// 識別情報機能が有効になっている場合、Imprinter単位で固有情報を付与して
        /// 画像ファイル名などを再変更する
        /// </summary>
        /// <param name="nameSchema">命名規則情報</param>
        /// <param name="pageCounter">ページカウンタ</param>
        /// <param name="pageCounterDigits">ページカウンタ桁数</param>
        /// <param name="isScan">スキャン動作かどうか</param>
        /// <param name="isLinkUpWithPrinterDeled">プリンタ連動機能を削除したか</param>
        /// <param name="isPageCounterDigitsChanged">ページ番号(ページ通し番号)の桁数を変更したか</param>
        /// <param name="pageCounterFixProcess">ページ番号(ページ通し番号)の桁数の変換を行ったフラグ</param>
        /// <param name="orgPageCounterDigitsString">変更前の現在ページの桁数文字列</param>
        public void ReChangeFileNameOrNameSchema(ProfileSettings bpProfile,
                                                          bool isLinkUpWithPrinterDeled,
                                                          bool isPageCounterDigitsChanged,
                                                          CommonFunc.PAGECOUNTER_FIX_PROCESS pageCounterFixProcess,
                                                          string orgPageCounterString)
        {
            // Each block reverses one change reported by ChangeFileNameOrNameSchema. It works on a
            // local NameRule taken from bpProfile.NameSchema and stores it back into the profile
            // when the helper returns true. Apart from the page digits, the reversals write fixed
            // values rather than earlier ones: the printer link becomes true, and the digit fix
            // becomes true or false according to pageCounterFixProcess.
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            //プリンタ連動フラグの再変更
            if (isLinkUpWithPrinterDeled)
            {
                string nameSchema = string.Empty;
                NameRule nameRule = bpProfile.NameSchema;
                if (GetNewFileName(ref nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM.LINK_UP_WITH_PRINTER, ref nameSchema))
                    bpProfile.NameSchema = nameRule;
            }

            //PageDigit:8桁に変更したことがあれば、変更前の状態に戻す
            if (isPageCounterDigitsChanged)
            {
                // orgPageCounterString is expected to be the text returned by
                // ChangeFileNameOrNameSchema and is parsed with int.Parse. For example, "5"
                // restores PageMinDigit from 8 back to 5. A string that is not an integer makes
                // int.Parse throw out of this method, which has no catch.
                NameRule nameRule = bpProfile.NameSchema;
                if (ReplaceFileNameOrNameSchemaString(ref nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValue_DIGIT_FIX, orgPageCounterString))
                    bpProfile.NameSchema = nameRule;
            }

            //ページ番号8桁化により名前を再変更する
            if (pageCounterFixProcess == CommonFunc.PAGECOUNTER_FIX_PROCESS.FIXED_PAGECOUNTER_BY_EMBOSSER)
            {
                // FIXED means the fix flag was switched on during the change, so it is switched
                // off here; NO_FIXED below is the opposite case. Any other value of
                // pageCounterFixProcess leaves the flag as it is.
                NameRule nameRule = bpProfile.NameSchema;
                if (ReplaceFileNameOrNameSchemaString(ref nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValueDigitsFix, string.Empty))
                    bpProfile.NameSchema = nameRule;
            }
            else if (pageCounterFixProcess == CommonFunc.PAGECOUNTER_FIX_PROCESS.NO_FIXED_PAGECOUNTER_BY_EMBOSSER)
            {
                // nameSchema is only the ref argument GetNewFileName requires; the
                // IS_PcStartingValueDigitsFix item does not write it.
                string nameSchema = string.Empty;
                NameRule nameRule = bpProfile.NameSchema;
                if (GetNewFileName(ref nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValueDigitsFix, ref nameSchema))
                    bpProfile.NameSchema = nameRule;
            }

            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// PFU独自機能：
        /// バッチ継読みの場合の開始ページ対策
        /// </summary>
        /// <param name="nameRule">設定情報</param>
        /// <returns>0のfolderAndNameSchema.m_strImageFileNameはをPage Counter</returns>
        public string GetPageStartValue(NameRule nameRule, FolderAndNameSchema folderAndNameSchema)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // The page start value is returned only when all four checks hold: nameRule is not
            // null, its page counter auto-update flag is on, ProcFunc.Contains finds PAGE_COUNTER
            // in its NameRuleItemList, and CommonFunc.Contains accepts the folder schema's image
            // file name with "Page Counter". For example, PageStartingValue 12 with all four true
            // returns "12"; if any check fails, the result is empty.
            try
            {
                //規則情報はpage counterの場合です。
                if (nameRule != null
                    && nameRule.IsPcStartingValueAutoUpdate
                    && ProcFunc.Contains(nameRule.NameRuleItemList, ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER)
                    && CommonFunc.Contains(folderAndNameSchema.m_strImageFileName, "Page Counter"))
                {
                    return nameRule.PageStartingValue.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a null folderAndNameSchema once the first three checks
                // pass, is logged and turned into an empty string, the same result as when the
                // rule does not apply.
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetPageStartValue", ex));
                return string.Empty;
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// PFU独自機能：
        /// バッチ継読みの場合の開始ドキュメント対策
        /// </summary>
        /// <param name="nameRule">設定情報</param>
        /// <returns>0のfolderAndNameSchema.m_strImageFileNameはをDocument Counter</returns>
        public string GetDocStartValue(NameRule nameRule)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {
                //規則情報はdocument counterの場合です。
                if (nameRule != null && nameRule.IsDcStartingValueAutoUpdate && ProcFunc.Contains(nameRule.NameRuleItemList, ProfileSettings.NAME_RULE_ITEM.DOCUMENT_COUNTER))
                {
                    // Like GetPageStartValue for the document counter, but with no file name
                    // check: DocumentStartingValue is returned as text when nameRule exists,
                    // IsDcStartingValueAutoUpdate is on and DOCUMENT_COUNTER is in its item list.
                    return nameRule.DocumentStartingValue.ToString();
                }
                else
                {
                    return string.Empty;
                }

            }
            catch (Exception ex)
            {
                // Errors come back as an empty string after logging, the same as when no start
                // value applies.
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetDocStartValue", ex));

                return string.Empty;

            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());

            }
        }

        #endregion

        #region Private Method


        /// <summary>
        /// スキャナリストを取得
        /// </summary>
        /// <param name="batchProfile">バッチプロファイルの設定名</param>
        /// <param name="isBackToPrevStatus">以前の状態に戻すかどうか</param>
        /// <returns></returns>
        private string[] GetScannerProfileList(ref DocumentTypeBean documentTypeBean, ref ProfileSettings batchProfile, bool isBackToPrevStatus)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {

                // profiles stays null if the first GetSettingFileList throws, which matters for
                // the 1001 case below, where it is returned unchanged.
                string[] profiles = null;

                try
                {
                    profiles = batchProfile.GetSettingFileList(isBackToPrevStatus);
                    if (profiles == null || profiles.Count() == 0)
                    {
                        LoggerPSC.Default.Error(@"Failed to GetScannerProfileList:" + 10032);
                        // This plain Exception is not a PSCException, so the inner catch below
                        // does not see it. It goes to the outer catch and reaches the caller as a
                        // FaultException with message 10032.
                        throw new Exception(10032.ToString());
                    }

                }
                catch (PSCException ex)
                {
                    // Only PSCException codes drive the retry. For the two codes named in the
                    // comment below, a TWAIN window profile gets one port change and one retry,
                    // while ISIS fails with 10032. Code 1001 falls through without an exception,
                    // and any other code fails with 10032.
                    LoggerPSC.Default.Error(@"failed to get scanner profile list.ErrorCode:" + ex.ErrCode);
                    //・ポート番号の存在しません。
                    //・スキャンパラメータの取得に失敗しました
                    if (ex.ErrCode == 1115 || ex.ErrCode == 2024)
                    {
                        // The driver type is read from MainWin.PermanetBatchProfile rather than
                        // from batchProfile. The public caller passes that same field by ref, so
                        // both refer to the same profile on that path.
                        if (MainWin.PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
                        {
                            if (ProcFunc.ChangeScannerPort(batchProfile, MainWin.PermanetReadOnlySettings, false, true))
                            {
                                try
                                {
                                    // After ProcFunc.ChangeScannerPort returns true, the list is
                                    // fetched again and batchProfile.ScannerName is copied into
                                    // the bean so the document type records the scanner name now
                                    // in the profile. A second failure of any kind becomes the
                                    // 10032 exception, and the retried list is not checked for
                                    // null or empty.
                                    profiles = batchProfile.GetSettingFileList(isBackToPrevStatus);
                                    documentTypeBean.m_strScannerName = batchProfile.ScannerName;
                                }
                                catch (Exception)
                                {
                                    LoggerPSC.Default.Error(@"Failed to GetScannerProfileList:" + 10032);
                                    throw new Exception(10032.ToString());
                                }
                            }
                            else
                            {
                                LoggerPSC.Default.Error(@"Failed to GetScannerProfileList:" + 10032);
                                throw new Exception(10032.ToString());
                            }
                        }
                        else
                        {
                            LoggerPSC.Default.Error(@"Failed to GetScannerProfileList:" + 10032);
                            throw new Exception(10032.ToString());
                        }
                    }
                    else if (ex.ErrCode != 1001)
                    {
                        LoggerPSC.Default.Error(@"Failed to GetScannerProfileList:" + 10032);
                        throw new Exception(10032.ToString());
                    }
                }

                // Reached after a successful fetch, after a successful retry, or after a
                // PSCException with code 1001; in the last case null is returned to the caller.
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs " + MethodBase.GetCurrentMethod() + ":End");
                return profiles;
            }
            catch (Exception ex)
            {
                // The plain 10032 exceptions from the branches above are wrapped here, and the
                // public GetScannerProfileList catches this FaultException and wraps it once more.
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to GetScannerProfileList", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// スキャナ名を設定する
        /// </summary>
        /// <param name="documentTypeBean">ドキュメントタイプ情報</param>
        /// <param name="batchProfile">バッチプロファイル</param>
        /// <param name="scannerName">スキャナ名</param>
        /// <param name="doCheckOpenScanner">スキャナのオープンチェックを実施するかどうか Default: true</param>
        /// <param name="isBackToPrevStatus">以前の状態に戻すかどうか</param>
        private void SetScanner(ref DocumentTypeBean documentTypeBean, ref ProfileSettings batchProfile, string scannerName, bool doCheckOpenScanner, bool isBackToPrevStatus)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // scannerName selects one of three modes. The literal "DEFAULT", which is the default
            // argument of SetScannerName, re-applies the bean's own scanner name; an empty string
            // clears all scanner names; anything else becomes the new scanner.
            if (scannerName == "DEFAULT")
            {
                try
                {
                    // For TWAIN the bean's scanner name goes through the gate used in
                    // GetScannerProfileList. Its refusals are plain Exceptions, so they skip the
                    // PSCException handler and are wrapped by the catch (Exception) clause below.
                    if (batchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
                    {
                        //情報取取得
                        var strList = documentTypeBean.m_strScannerName.Contains("Import");
                        if (!ProcFunc.IsDiskImportAllowed(MainWin.PermanetReadOnlySettings))
                        {
                            if (strList)
                            {
                                LoggerPSC.Default.Error(@"Failed to SetScanner:" + 10032);
                                throw new Exception(10032.ToString());
                            }
                            
                        }
                        //チェック
                        if (!strList)
                            if (!PSCLicenseFuncForProc.CheckScannerIsAvaliable(documentTypeBean.m_strScannerName))
                            {
                                LoggerPSC.Default.Error(@"Failed to SetScanner:" + 10032);
                                throw new Exception(10032.ToString());
                            }
                    }

                    //とりあえず、一回設定、失敗時、ポートを検出する
                    batchProfile.ScannerName = documentTypeBean.m_strScannerName;

                    // The name is assigned before the open check so that the check and any later
                    // port change work with it. With doCheckOpenScanner false, the driver is not
                    // asked to open the scanner.
                    if (doCheckOpenScanner)
                    {
                        batchProfile.CheckOpenScanner(isBackToPrevStatus);
                    }
                }
                catch (PSCException ex)
                {
                    // Only a TWAIN profile with a non-empty bean scanner name and code 1115 gets a
                    // port change and one more open check; on success the profile's ScannerName is
                    // copied into the bean. Exceptions thrown inside this handler are not caught
                    // by the sibling catch (Exception) below, so these 10032 exceptions leave
                    // SetScanner unwrapped and are wrapped by SetScannerName.
                    if (batchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN
                        && !documentTypeBean.m_strScannerName.Equals(string.Empty)
                        && ex.ErrCode == 1115)
                    {
                        if (ProcFunc.ChangeScannerPort(batchProfile, MainWin.PermanetReadOnlySettings, false, true))
                        {
                            try
                            {
                                batchProfile.CheckOpenScanner(isBackToPrevStatus);
                                documentTypeBean.m_strScannerName = batchProfile.ScannerName;
                            }
                            catch (Exception)
                            {
                                LoggerPSC.Default.Error(@"Failed to SetSacnner:" + 10032);
                                throw new Exception(10032.ToString());
                            }
                        }
                        else
                        {
                            LoggerPSC.Default.Error(@"Failed to SetSacnner:" + 10032);
                            throw new Exception(10032.ToString());
                        }
                    }
                    else if (!documentTypeBean.m_strScannerName.Equals(string.Empty))
                    {
                        // Any other PSCException with a non-empty scanner name fails with 10032.
                        // When the bean's scanner name is empty, the PSCException is swallowed and
                        // SetScanner returns normally.
                        LoggerPSC.Default.Error(@"Failed to SetSacnner:" + 10032);
                        throw new Exception(10032.ToString());
                    }


                }
                catch (Exception ex)
                {
                    // Catches the gate's plain 10032 exceptions and any non-PSC failure from the
                    // assignment or the open check.
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to SetScanner", ex));
                    throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
                }
            }
            else if (scannerName == string.Empty)
            {
                // Clearing sets the profile's ScannerName and four name fields of the bean to
                // empty, with no driver call or check.
                batchProfile.ScannerName = string.Empty;
                documentTypeBean.m_strScannerName = string.Empty;
                documentTypeBean.m_strRealScannerName = string.Empty;
                documentTypeBean.m_strDriverName = string.Empty;
                documentTypeBean.m_strSelectScannerName = string.Empty;
            }
            else
            {
                try
                {
                    //このスキャナ情報が指定したＩＰの場合、変更されました。
                    //スキャナを開きます。

                    batchProfile.ScannerName = scannerName;
                    

                    // Every driver type other than TWAIN is treated as ISIS. Only TWAIN runs the
                    // public CheckOpenScanner, which applies the disk-import and license gate to
                    // the new name and then opens the scanner.
                    ProfileSettings.DRIVER_TYPE Drivertype = batchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN ? 
                                                            ProfileSettings.DRIVER_TYPE.TWAIN 
                                                            : ProfileSettings.DRIVER_TYPE.ISIS;

                    if (Drivertype == ProfileSettings.DRIVER_TYPE.TWAIN)
                    {
                        CheckOpenScanner(isBackToPrevStatus);
                    }
                    
                    // The bean takes the new name only after the check passes. If CheckOpenScanner
                    // throws, the profile already holds scannerName while the bean keeps its
                    // previous name.
                    documentTypeBean.m_strScannerName = scannerName;
                   
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to SetScanner", ex));
                    throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
                }
            }
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// プロファイルを初期化する
        /// </summary>
        /// <param name="driverType">ドライバタイプ</param>
        /// <returns>初期化されたプロファイル</returns>
        private DocumentTypeBean InitBatchProfile(ref DocumentTypeBean documentTypeBean,DocumentTypeBean.DRIVER_TYPE driverType)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // The window profile is replaced outright with a new ProfileSettings and a new empty
            // NameRule. The EDIT/CLONE overload below does not create a NameSchema.
            MainWin.PermanetBatchProfile = new ProfileSettings();
            MainWin.PermanetBatchProfile.NameSchema = new NameRule();
         

            //SetScannerではDriverTypeの設定がカットされるので、ここで予め設定します。
            MainWin.PermanetBatchProfile.DriverType = (ProfileSettings.DRIVER_TYPE)driverType;
            // The bean's current scanner name is copied first, so the profile starts with it if
            // the auto-search finds no name that passes the filter.
            MainWin.PermanetBatchProfile.ScannerName = documentTypeBean.m_strScannerName;
            // SetDefaultBatchProfile then sets the colour format, compression and folder name
            // items; it does not touch the scanner name or driver type set just before.
            SetDefaultBatchProfile(ref MainWin.PermanetBatchProfile);

            //アプリに指定したスキャナのドライバを選択する　１月前提
            AutoSearchSetScanner(driverType, ref MainWin.PermanetBatchProfile, ref documentTypeBean);
             

            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            // The same bean instance is returned. The ADD caller in GetDefaultDocumentTypeBean
            // ignores the return, because the ref parameter already carries any change.
            return documentTypeBean;
        }

        /// <summary>
        /// プロフィルの初期化を行う。
        /// </summary>
        /// <param name="documentTypeBean">DocumentTypeBean情報</param>
        /// <param name="batchProfile">バッチプロファイル</param>
        /// <param name="configMode">GUIモード</param>
        private void InitBatchProfile(ref DocumentTypeBean documentTypeBean, ref ProfileSettings batchProfile, CommonFunc.CONFIG_MODE configMode)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // Assigning the ref parameter replaces MainWin.PermanetBatchProfile when that field is
            // passed in. Only the bean's scanner name is carried into the new profile; DriverType
            // keeps whatever a new ProfileSettings holds, and later steps in this method compare
            // it with TWAIN.
            batchProfile = new ProfileSettings();
            batchProfile.ScannerName = documentTypeBean.m_strScannerName;

            SetDefaultBatchProfile(ref batchProfile);

            //sample.xmlかどうかをチェック
            bool result = false;
            // A document type counts as a sample when its XML name equals an entry of
            // CommonFunc.DOCTYPE_SAMPLE_XML_LIST, since Array.IndexOf compares with Equals. result
            // records that, and the product check at the end uses it to leave samples out.
            if(Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST ,documentTypeBean.m_strDocumentTypeXmlName) != -1)
            {
                result = true;
                //保存パス
                string photoPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments);
                // Output folders are filled only when the first destination entry's folder is
                // empty; then every entry gets the common documents folder, including entries that
                // already had one. The [0] access requires at least one entry in
                // m_FolderAndSchemaSettingList.
                if (documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_strOutputFolder.Equals(string.Empty))
                {
                    for (int i = 0; i < documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList.Count; i++)
                    {
                        documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i].m_strOutputFolder = photoPath;
                    }
                }

                //新規追加の場合
                if (configMode == CommonFunc.CONFIG_MODE.CLONE &&
	                batchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN &&
	                batchProfile.ScannerName.Equals(string.Empty))
                {

                    // A CLONE of a sample on TWAIN with no scanner picks one the same way
                    // AutoSearchSetScanner does, through the filter described below and
                    // ProcFunc.GetDefaultDriver, but it does not look up a selected settings file.
                    // If no name passes the filter, both names stay empty.
                    try
                    {
                        List<string> strList = null;
                        
                        // This is the profile's own GetScannerList, not the public method of this
                        // class, so ScannerListInfo on the window is not updated.
                        strList = batchProfile.GetScannerList();
                        
                        //指定項目を取得
                        List<String> Scannerkind = new List<string>();
                        // The scanner list is filtered the same way as in GetScannerList. Only
                        // names starting with ALNORIX_IP or ALNORIX IP are kept; Import
                        // entries are dropped when disk import is not allowed, and other entries
                        // must pass the license check.
                        if (strList != null && strList != null && strList.Count > 0)
                        {
                            for (int i = 0; i < strList.Count; i++)
                            {
                                if (strList[i].ToUpper().StartsWith("ALNORIX_IP") || strList[i].ToUpper().StartsWith("ALNORIX IP"))
                                {
                                    var pos = strList[i].IndexOf("Import");
                                    bool isDiskImportResult = !pos.Equals(-1);

                                    if (!ProcFunc.IsDiskImportAllowed(MainWin.PermanetReadOnlySettings) && isDiskImportResult)
                                        continue;

                                    if (!isDiskImportResult)
                                        if (!PSCLicenseFuncForProc.CheckScannerIsAvaliable(strList[i]))
                                            continue;

                                    Scannerkind.Add(strList[i]);
                                }
                            }
                            if(Scannerkind.Count > 0)
                            { 
                                //「AlnoRix 製品名」の最初のスキャナ名を初期値として設定し、初期表示する。
                                string driverFirst = ProcFunc.GetDefaultDriver(Scannerkind);
                                // The chosen name is written to both the profile and the bean, so
                                // they agree after cloning.
                                batchProfile.ScannerName = driverFirst;
                                documentTypeBean.m_strScannerName = driverFirst;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the search, including one from the license check, leaves
                        // both names empty and is only logged, so InitBatchProfile carries on to
                        // its end.
                        batchProfile.ScannerName = string.Empty;
                        documentTypeBean.m_strScannerName = string.Empty;


                        LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to InitBatchProfile", ex));
                    }

                }
            }

            //製品チェック
            if (configMode == CommonFunc.CONFIG_MODE.CLONE
                && !result
                && MainWin.PermanetReadOnlySettings.PSCType == PSCLicense.PSCProductType.ALNORIX_CAPTURE
                && !string.IsNullOrEmpty(batchProfile.ScannerName)
                && batchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
            {
                //スキャナの認可チェックを行う                    
                try
                {
                    //製品チェック
                    ProcFunc.CheckScannerByLicense(batchProfile.ScannerName, batchProfile, MainWin.PermanetReadOnlySettings);

                    //スキャナのオープンチェック
                    batchProfile.CheckOpenScanner(true);
                }
                catch (PSCException ex)
                {
                    // This handler runs for a CLONE of a non-sample document type with product
                    // type ALNORIX_CAPTURE, a TWAIN profile and a scanner name, when
                    // ProcFunc.CheckScannerByLicense or the open check throws a PSCException.
                    // Other exception types are not caught and leave InitBatchProfile.
                    // isWrongScanner collects every way the recovery can fail.
                    bool isWrongScanner = false;
                    if (!string.IsNullOrEmpty(documentTypeBean.m_strScannerName))
                    {
                        // Only the two codes also handled in the private GetScannerProfileList try
                        // a port change. Here ChangeScannerPort gets true and false as its last
                        // two arguments, the reverse of the other calls in this class.
                        if (ex.ErrCode == 1115 ||
                            ex.ErrCode == 2024)
                        {
                            if (ProcFunc.ChangeScannerPort(batchProfile, MainWin.PermanetReadOnlySettings, true, false))
                            {
                                try
                                {
                                    //スキャナのオープンチェック
                                    batchProfile.CheckOpenScanner(true);
                                    // After a successful port change and open check, the profile's
                                    // ScannerName is copied into the bean, so the clone records
                                    // the name it now uses.
                                    documentTypeBean.m_strScannerName = batchProfile.ScannerName;
                                }
                                catch (Exception)
                                {
                                    isWrongScanner = true;
                                    LoggerPSC.Default.Error(@"Failed to InitBatchProfile:" + 10032);
                                }
                            }
                            else
                            {
                                isWrongScanner = true;
                            }
                        }
                        else
                        {
                            isWrongScanner = true;
                        }
                    }
                    else
                    {
                        isWrongScanner = true;
                    }
                    // When recovery fails, including when the bean has no scanner name, the
                    // profile's ScannerName is set back to the bean's name, undoing any change
                    // ChangeScannerPort made. The method then returns normally without rethrowing.
                    if (isWrongScanner)
                    {   
                        //メモリーに保存した値をクリア        
                        batchProfile.ScannerName = documentTypeBean.m_strScannerName;
                    }
                }
            }
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
        }


        /// <summary>
        /// Driver Optionが設定されていない場合、指定したスキャナに応じで、Driverを自動に設定する処理
        /// </summary>
        private void AutoSearchSetScanner(DocumentTypeBean.DRIVER_TYPE driverType, ref ProfileSettings batchProfile, ref DocumentTypeBean documentTypeBean)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            try
            {

                // Only TWAIN starts the search; for ISIS nothing in this method changes the
                // profile or the bean.
                if (driverType == DocumentTypeBean.DRIVER_TYPE.TWAIN)
                {
                    //設定チェック
                    batchProfile.DriverType = (ProfileSettings.DRIVER_TYPE)driverType;

                    List<string> strList = null;

                    // The raw list comes from the profile. A null or empty list leaves the scanner
                    // names as InitBatchProfile set them.
                    strList = batchProfile.GetScannerList();
                        
                    
                    //指定項目を取得
                    List<String> Scannerkind = new List<string>();
                    if (strList != null && strList != null && strList.Count > 0)
                    {
                        for (int i = 0; i < strList.Count; i++)
                        {
                            // Names are filtered as in GetScannerList: an upper-cased prefix test,
                            // then Import names need disk import to be allowed and the rest must
                            // pass the license check. The filter is repeated inline here, in
                            // InitBatchProfile and in GetScannerList, so a change to it has to be
                            // made in all three places.
                            if (strList[i].ToUpper().StartsWith("ALNORIX_IP") || strList[i].ToUpper().StartsWith("ALNORIX IP"))
                            {
                                var pos = strList[i].IndexOf("Import");
                                bool isDiskImportResult = !pos.Equals(-1);

                                if (!ProcFunc.IsDiskImportAllowed(MainWin.PermanetReadOnlySettings) && isDiskImportResult)
                                    continue;

                                if (!isDiskImportResult)
                                    if (!PSCLicenseFuncForProc.CheckScannerIsAvaliable(strList[i]))
                                        continue;

                                Scannerkind.Add(strList[i]);
                            }
                        }
                        if (Scannerkind.Count > 0)
                        {
                            //「AlnoRix 製品名」の最初のスキャナ名を初期値として設定し、初期表示する。
                            string driverFirst = ProcFunc.GetDefaultDriver(Scannerkind);
                            // ProcFunc.GetDefaultDriver picks one name from the filtered list. It
                            // is set on both the profile and the bean before the settings file
                            // lookup, which runs against the newly set scanner.
                            batchProfile.ScannerName = driverFirst;
                            documentTypeBean.m_strScannerName = driverFirst;
                            string selectedSettingFile = string.Empty;
                            try
                            {
                                // A PSCException while reading the selected settings file is
                                // logged and leaves selectedSettingFile empty, so the remaining
                                // steps are skipped but the chosen scanner is kept.
                                // isBackToPrevStatus is passed as true.
                                selectedSettingFile = batchProfile.GetSelectedSettingFile(true);
                            }
                            catch (PSCException ex)
                            {
                                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to AutoSearchSetScanner", ex));
                            }
                            // When the driver reports a selected settings file, it is recorded in
                            // m_strProfileSelected and selected on the profile, and then
                            // ProcFunc.GetReleaseSettingInfoFromDriver runs with showMessage
                            // false.
                            if (selectedSettingFile != string.Empty)
                            {
                                //設定が残った場合
                                documentTypeBean.m_strProfileSelected = selectedSettingFile;

                                try
                                {
                                    batchProfile.SetSelectedProfile(selectedSettingFile);

                                    //危険物チェックを行う
                                    ProcFunc.GetReleaseSettingInfoFromDriver(ref batchProfile, ref documentTypeBean, true, false);
                                }
                                catch (PSCException ex)
                                {
                                    // PSCExceptions from selecting or reading the settings are
                                    // only logged; the scanner name and m_strProfileSelected
                                    // already set stay in place.
                                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to AutoSearchSetScanner", ex));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception, such as a non-PSC failure from the license check or
                // GetDefaultDriver, clears the scanner name on both profile and bean and is logged
                // without being rethrown.
                batchProfile.ScannerName = string.Empty;
                documentTypeBean.m_strScannerName = string.Empty;

                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to AutoSearchSetScanner", ex));
            }
            finally
            {
                LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());

            }
        }

        /// <summary>
        /// バッチプロファイルのデフォルト設定
        /// </summary>
        /// <param name="batchprofile">バッチプロファイル</param>
        //OCR処理設定Ｂ対応　ここから
        private void SetDefaultBatchProfile(ref ProfileSettings batchprofile)
        {
            LoggerPSC.Default.Debug("DocumentTypeBeanImplementation.cs " + MethodBase.GetCurrentMethod() + ":Start");

            // Defaults applied to each newly created profile: 24-bit colour, G4 compression and a
            // single folder name item.
            batchprofile.ColorFormat = ProfileSettings.COLOR_FORMAT.COLOR24;

            NameRuleItem nameRuleItem = new NameRuleItem();
            nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
            nameRuleItem.ParaList.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            // The folder name list is cleared before the STRING item is added, so it ends with
            // exactly one item, whose parameter is the Personal folder path from
            // Environment.GetFolderPath.
            batchprofile.FolderNameItemList.Clear();
            batchprofile.FolderNameItemList.Add(nameRuleItem);

            //圧縮タイプ
            batchprofile.CompressionType = ProfileSettings.COMPRESSION_TYPE.G4;

            LoggerPSC.Default.Debug("DocumentTypeBeanImplementation.cs " + MethodBase.GetCurrentMethod() + ":End");
        }
        //OCR処理設定Ｂ対応　ここまで

        /// <summary>
        /// 命名規則の対象文字列を変更できるかどうか
        /// 「PFU独自機能 : プリンタ連動」の外した。
        /// </summary>
        /// <param name="nameRule">命名規則</param>
        /// <param name="item">識別情報機能のItem</param>
        /// <param name="orgPageCounterDigitsString">初期変更する場合の元のページ番号(ページ通し番号)桁数</param>
        /// <returns></returns>
        private bool ReplaceFileNameOrNameSchemaString(ref NameRule nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM item, string orgPageCounterDigitsString)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            // This method clears or restores one NameRule item, and GetNewFileName below sets it.
            // Each returns true only when nameRule is not null and item is one of the three
            // handled values, and callers use that result to decide whether to record or store the
            // change.
            bool result = false;
            
            if (nameRule != null) 
            {
                if (item == CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValue_DIGIT_FIX)
                {
                    // Only this item uses the string argument, and it has to hold an integer: for
                    // example, "5" sets PageMinDigit to 5. The other two items ignore it, and
                    // callers pass string.Empty for them.
                    nameRule.PageMinDigit = int.Parse(orgPageCounterDigitsString);
                    result = true;
                }
                else if (item == CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValueDigitsFix)
                {
                    nameRule.IsPcStartingValueDigitsFix = false;
                    result = true;
                }
                else if (item == CommonFunc.NAME_SCHEMA_CHANGE_ITEM.LINK_UP_WITH_PRINTER) 
                {
                    nameRule.IsPcLinkingImprinter = false;
                    result = true;
                }
              
            }

            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            return result;
        }

        /// <summary>
        /// 命名規則の対象文字列を変更できるかどうか
        /// 「PFU独自機能 : プリンタ連動」の外した。
        /// </summary>
        /// <param name="nameRule">命名規則</param>
        /// <param name="item">識別情報機能のItem</param>
        /// <param name="orgPageCounterDigitsString">初期変更する場合の元のページ番号(ページ通し番号)桁数</param>
        /// <returns></returns>
        private bool GetNewFileName(ref NameRule nameRule, CommonFunc.NAME_SCHEMA_CHANGE_ITEM item, ref string orgPageCounterDigitsString)
        {
            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs Start:" + MethodBase.GetCurrentMethod());

            bool result = false;
            
            if (nameRule != null) 
            {
                if (item == CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValue_DIGIT_FIX)
                {   
                    // The current PageMinDigit is saved as text in the ref argument before it is
                    // forced to 8. For example, 5 is stored as "5" and becomes 8, and
                    // ReplaceFileNameOrNameSchemaString later parses "5" to restore it. The other
                    // two items leave the ref argument untouched.
                    orgPageCounterDigitsString = nameRule.PageMinDigit.ToString();
                    nameRule.PageMinDigit = 8;
                    result = true;
                }
                else if (item == CommonFunc.NAME_SCHEMA_CHANGE_ITEM.IS_PcStartingValueDigitsFix)
                {
                    // Setting IsPcStartingValueDigitsFix and IsPcLinkingImprinter to true is the
                    // counterpart of the false that ReplaceFileNameOrNameSchemaString writes.
                    nameRule.IsPcStartingValueDigitsFix = true;
                    result = true;
                }
                else if (item == CommonFunc.NAME_SCHEMA_CHANGE_ITEM.LINK_UP_WITH_PRINTER) 
                {
                    nameRule.IsPcLinkingImprinter = true;
                    result = true;
                }
            }

            LoggerPSC.Default.Debug(@"DocumentTypeBeanImplementation.cs End:" + MethodBase.GetCurrentMethod());
            return result;
        }

        #endregion
    }
}
