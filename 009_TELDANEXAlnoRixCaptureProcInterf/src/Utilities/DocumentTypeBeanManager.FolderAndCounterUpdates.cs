/*
 * Reads, edits and rewrites a document-type profile XML file on disk, keeping the in-memory
 * DocumentTypeBean in step where it holds the same value. Each method loads the profile from a
 * folder, changes values through XmlTool, and writes the file back with RetrySaveXmlDoc. Default
 * output folders and the manual-input batch folder go to both the file and the bean. Page and
 * document start values go through the shared WriteUpdateValue, which picks the NODE_SHARP node
 * from the SHARP type, and the batch-name counter is read, incremented and written back. Failures
 * are logged, then rethrown or swallowed depending on the method and its throwEx flag.
 */
namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    #region "using ステートメント"

    using System;
    using System.Reflection;
    using System.Xml;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

    #endregion

    public partial class DocumentTypeBeanManager
    {
        #region "メソッド(public)"

        /// <summary>
        /// UpdateSampleProfileReleaseFolder
        /// </summary>
        /// <param name="documentTypeBean">DocumentTypeBean</param>
        /// <param name="profileFolder">Profile Folder Path</param>
        public void UpdateSampleProfileReleaseFolder(ref DocumentTypeBean documentTypeBean, string profileFolder)
        {
            string strEntering = string.Format("DocumentTypeBeanManager.cs Start:{0}", MethodBase.GetCurrentMethod());
            LoggerPSC.Default.Debug(strEntering);

            try
            {
                var xmlDoc = new XmlDocument();
                // With no resolver, XmlDocument.Load does not fetch external DTDs or entities
                // referenced by the profile file.
                xmlDoc.XmlResolver = null;
                // This is the all-users Documents folder, and it is used only when the first
                // node's output path is empty.
                string _defaultOutPutDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                // A null or empty profileFolder falls back to CommonFunc.SettingFilesDirectory.
                profileFolder = string.IsNullOrEmpty(profileFolder) ? CommonFunc.SettingFilesDirectory : profileFolder;
                xmlDoc.Load(System.IO.Path.Combine(profileFolder, documentTypeBean.m_strDocumentTypeXmlName));
                string outPutPath = XmlTool.Instance.GetXmlSingleNodeValue(xmlDoc, NODE_SHARPONE, "OutputFolderPath");
                // Only the NODE_SHARPONE value decides this. If it already holds a path, the other
                // two nodes are left as they are, even if theirs are empty.
                if (outPutPath.Equals(string.Empty))
                {
                    XmlTool.Instance.SetXmlSingleNodeValue(xmlDoc, NODE_SHARPONE, "OutputFolderPath", _defaultOutPutDir);
                    XmlTool.Instance.SetXmlSingleNodeValue(xmlDoc, NODE_SHARPTWO, "OutputFolderPath", _defaultOutPutDir);
                    XmlTool.Instance.SetXmlSingleNodeValue(xmlDoc, NODE_SHARPTHREE, "OutputFolderPath", _defaultOutPutDir);
                    // The file is saved before the bean is changed. If saving throws, the bean
                    // keeps its old output folders.
                    XmlTool.Instance.RetrySaveXmlDoc(xmlDoc, System.IO.Path.Combine(profileFolder, documentTypeBean.m_strDocumentTypeXmlName));

                    //DocumentTypeBeanへの反映も更新を行う
                    for (int i = 0; i < 3; ++i)
                    {
                        // The list must hold at least three entries, and each of the first three
                        // gets the same default folder written to the three XML nodes above.
                        documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i].m_strOutputFolder = _defaultOutPutDir;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateSampleProfileReleaseFolder.ErrorMessage:{0}", ex.Message));
                // A bare throw rethrows with the original stack trace, and the finally block still
                // logs the end line.
                throw;
            }
            finally
            {
                string strEnd = string.Format("DocumentTypeBeanManager.cs {0}:End", MethodBase.GetCurrentMethod());
                LoggerPSC.Default.Debug(strEnd);
            }
        }

        /// <summary>
        /// 手差しバッチフォルダをXMLファイルに更新する
        /// </summary>
        /// <param name="documentTypeBean">DocumentTypeBean</param>
        /// <param name="batchFolderName">バッチフォルダ</param>
        /// <param name="profileFolder">プロファイル保存フォルダ</param>
        /// <param name="throwEx">例外送出可否</param>
        public void UpdateManualInputBatchFolder(ref DocumentTypeBean documentTypeBean, string batchFolderName, string profileFolder, bool throwEx = false)
        {
            string strEntering = string.Format("DocumentTypeBeanManager.cs Start:{0}", MethodBase.GetCurrentMethod());
            LoggerPSC.Default.Debug(strEntering);

            // The document is declared outside the try block so that the catch block can clear it.
            XmlDocument xmlDoc = null;
            string profileName = string.Empty;
            string path = string.Empty;
            string node = string.Empty;

            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;

                profileName = documentTypeBean.m_strDocumentTypeXmlName;

                if (profileName != string.Empty)
                {
                    profileFolder = string.IsNullOrEmpty(profileFolder) ? CommonFunc.SettingFilesDirectory : profileFolder;
                    path = System.IO.Path.Combine(profileFolder, profileName);
                    // When the profile file is missing, the method returns quietly and leaves both
                    // the bean and the file untouched. The end debug line is not written on this
                    // path.
                    if (!System.IO.File.Exists(path))
                    {
                        return;
                    }

                    xmlDoc.Load(path);
                }
                if (xmlDoc != null)
                {
                    node = "root/Destination/BatchFolderAndImprinter";
                    // A null or empty batch name changes neither the bean nor the XML node.
                    if (!string.IsNullOrEmpty(batchFolderName))
                    {
                        // The bean is updated before the XML node. If setting or saving then
                        // fails, the bean already holds the new name while the file does not.
                        documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_strManualInputBatchFolder = batchFolderName;
                        XmlTool.Instance.SetXmlSingleNodeValue(xmlDoc, node, "ManualInputBatchFolder", batchFolderName);
                    }

                    // The file is rewritten even when no batch name was given.
                    XmlTool.Instance.RetrySaveXmlDoc(xmlDoc, path);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ex.Message);

                if (xmlDoc != null)
                {
                    // RemoveAll drops every node loaded so far before the reference is released.
                    xmlDoc.RemoveAll();
                    xmlDoc = null;
                }

                // throwEx defaults to false, so by default the failure is only logged and the
                // caller continues.
                if (throwEx)
                {
                    throw;
                }
            }

            // The end line is logged outside a finally block, so it is skipped on the early return
            // and on a rethrow.
            string strEnd = string.Format("DocumentTypeBeanManager.cs {0}:End", MethodBase.GetCurrentMethod());
            LoggerPSC.Default.Debug(strEnd);
        }

        /// <summary>
        /// ファイルの開始番号をファイルに書き込みます
        /// </summary>
        /// <param name="pageStartValue">最後の更新番号</param>
        /// <param name="documentTypeBean">ドキュメント種別ビーン</param>
        /// <param name="sharpType">SHARPタイプ</param>
        /// <param name="saveFolder">Folder for sample profiles and release profiles</param>
        /// <param name="throwEx">例外召還可否はい:真 そうでなければ - 偽</param>
        public void WritePageStartValue(string pageStartValue, DocumentTypeBean documentTypeBean, DocumentTypeBean.SHARP_TYPE sharpType, string saveFolder, bool throwEx)
        {
            string strEntering = string.Format("DocumentTypeBeanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod());
            LoggerPSC.Default.Debug(strEntering);
            // The method only passes the "PageStartValue" key to WriteUpdateValue, which does all
            // the file work and follows throwEx.
            WriteUpdateValue(pageStartValue, documentTypeBean, sharpType, "PageStartValue", saveFolder, throwEx);
            string strEnd = string.Format("DocumentTypeBeanImplementation.cs End:{0}", MethodBase.GetCurrentMethod());
            LoggerPSC.Default.Debug(strEnd);
        }

        /// <summary>
        /// ファイルのドキュメント開始番号をファイルに書き込んで更新します
        /// </summary>
        /// <param name="docStartValue">ドキュメント開始番号の最終更新番号</param>
        /// <param name="documentTypeBean">ドキュメント種別ビーン</param>
        /// <param name="sharpType">SHARPタイプ</param>
        /// <param name="saveFolder">Folder for sample profiles and release profiles</param>
        /// <param name="throwEx">例外召還可否はい:真 そうでなければ - 偽</param>
        public void WriteDocStartValue(string docStartValue, DocumentTypeBean documentTypeBean, DocumentTypeBean.SHARP_TYPE sharpType, string saveFolder, bool throwEx)
        {
            string strEntering = string.Format("DocumentTypeBeanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod());
            LoggerPSC.Default.Debug(strEntering);
            // This is the same path as WritePageStartValue, but it writes the "DocStartValue" key
            // under the node chosen by sharpType.
            WriteUpdateValue(docStartValue, documentTypeBean, sharpType, "DocStartValue", saveFolder, throwEx);
            string strEnd = string.Format("DocumentTypeBeanImplementation.cs End:{0}", MethodBase.GetCurrentMethod());
            LoggerPSC.Default.Debug(strEnd);
        }

        /// <summary>
        /// ファイルの開始番号をファイルに書き込む
        /// </summary>
        /// <param name="startValue">スタート値</param>
        /// <param name="documentTypeBean">ドキュメント種別ビーン</param>
        /// <param name="sharpType">SHARPタイプ</param>
        /// <param name="key">スタートの値のキー</param>
        /// <param name="saveFolder">Folder for sample profiles and release profiles</param>
        /// <param name="throwEx">例外召還可否はい:真 そうでなければ - 偽</param>
        private void WriteUpdateValue(string startValue, DocumentTypeBean documentTypeBean, DocumentTypeBean.SHARP_TYPE sharpType, string key, string saveFolder, bool throwEx)
        {
            string strEntering = string.Format("DocumentTypeBeanManager.cs Start:{0}", MethodBase.GetCurrentMethod());
            LoggerPSC.Default.Debug(strEntering);

            try
            {
                string node = string.Empty;
                // Each of SHARP1, SHARP2 and SHARP3 maps to its own node constant, so one key name
                // can hold a separate value per SHARP setting.
                switch (sharpType)
                {
                    case DocumentTypeBean.SHARP_TYPE.SHARP1:
                        node = NODE_SHARPONE;
                        break;
                    case DocumentTypeBean.SHARP_TYPE.SHARP2:
                        node = NODE_SHARPTWO;
                        break;
                    case DocumentTypeBean.SHARP_TYPE.SHARP3:
                        node = NODE_SHARPTHREE;
                        break;
                    default:
                        // Any other SHARP type returns without loading or saving anything. Because
                        // the return is inside try, the finally block still logs the end line.
                        return;
                }

                var xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                // Unlike the two methods above, this method does not replace an empty saveFolder
                // with CommonFunc.SettingFilesDirectory.
                xmlDoc.Load(System.IO.Path.Combine(saveFolder, documentTypeBean.m_strDocumentTypeXmlName));
                // The start value is written exactly as the caller's string, without checking that
                // it is a number.
                XmlTool.Instance.SetXmlSingleNodeValue(xmlDoc, node, key, startValue);
                XmlTool.Instance.RetrySaveXmlDoc(xmlDoc, System.IO.Path.Combine(saveFolder, documentTypeBean.m_strDocumentTypeXmlName));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WriteUpdateValue.Error:{0}", ex.Message));
                if (throwEx)
                {
                    throw;
                }
            }
            finally
            {
                string strEnd = string.Format("DocumentTypeBeanManager.cs End:{0}", MethodBase.GetCurrentMethod());
                LoggerPSC.Default.Debug(strEnd);
            }
        }

        /// <summary>
        /// バッチ名のカウンターファイルに書き込んで更新します
        /// </summary>
        /// <param name="strDocumentTypeXmlName">strDocumentTypeXmlName</param>
        /// <param name="saveFolder">Folder for sample profiles and release profiles</param>
        /// <param name="throwEx">例外召還可否はい:真 そうでなければ - 偽</param>
        public int UpdateBatchNameCounter(string strDocumentTypeXmlName, string saveFolder, bool throwEx)
        {
            string strEntering = string.Format("DocumentTypeBeanManager.cs Start:{0}", MethodBase.GetCurrentMethod());
            LoggerPSC.Default.Debug(strEntering);

            // -1 is what the caller gets back when the file cannot be read or the stored value
            // cannot be parsed and throwEx is false.
            int batchNameCount = -1;

            try
            {
                string strNodeName = "Source";

                var xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(System.IO.Path.Combine(saveFolder, strDocumentTypeXmlName));
                // A non-numeric or missing value makes int.Parse throw, and the catch block below
                // handles it.
                batchNameCount = int.Parse(XmlTool.Instance.GetXmlSingleNodeValue(xmlDoc, strNodeName, "BatchStartValue"));

                //update Counter
                int batchNameCounter = batchNameCount + 1;
                // The counter wraps just past two billion. For example, a stored 1999999999
                // becomes 2000000000, and a stored 2000000000 becomes 1.
                if (batchNameCounter > 2000000000)
                {
                    batchNameCounter = 1;
                }
                XmlTool.Instance.SetXmlSingleNodeValue(xmlDoc, "root/" + strNodeName, "BatchStartValue", batchNameCounter.ToString());

                // If this save fails with throwEx false, the parsed value has already been
                // assigned and is still returned, even though the file keeps the old counter.
                XmlTool.Instance.RetrySaveXmlDoc(xmlDoc, System.IO.Path.Combine(saveFolder, strDocumentTypeXmlName));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WriteUpdateValue.Error:{0}", ex.Message));
                if (throwEx)
                {
                    throw;
                }
            }
            finally
            {
                string strEnd = string.Format("DocumentTypeBeanManager.cs End:{0}", MethodBase.GetCurrentMethod());
                LoggerPSC.Default.Debug(strEnd);
            }
            // The return value is the counter read before the increment. A stored 5 returns 5 and
            // leaves 6 in the file, so the next call returns 6.
            return batchNameCount;
        }
        #endregion
    }
}
