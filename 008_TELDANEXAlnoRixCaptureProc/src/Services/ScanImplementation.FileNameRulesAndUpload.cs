/*
 * Builds the file-naming rule (NameRule) that a scan profile uses, adjusts it around a scan, and
 * handles several other steps of the scan job. MakeFileNameRule turns the destination's
 * folder-and-name settings into a NameRule. SetFileNameOrNameSchema installs that rule, or a
 * page-counter-only rule for a linked application with a fixed name, into the batch profile before
 * scanning. It hands the page-counter state out by ref, and UpdateFileNameAndNameSchema must later
 * receive those same values to restore the rule and persist the new start values. The same class
 * also uploads the saved pages and index files to SharePoint, tracks batch separator sheets,
 * creates suspend-job records for separator scans, and supplies paper-name strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Diagnostics;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using PageInfo = TELDANEX.AlnoRix.Capture.API.Batch.PageInfo;
using DotCMIS.Client;

using TELDANEX.AlnoRix.Capture.API;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;

namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    /// <summary>
    /// ISCANインタフェース
    /// </summary>
    public partial class ScanImplementation : IScan
    {
        /// <summary>
        /// ネーム規則作成処理
        /// </summary>
        /// <param name="folderAndNameSchema"></param>
        /// <param name="batchFolderAndImprinter"></param>
        /// <param name="documentTypeBean"></param>
        /// <param name="batchName"></param>
        /// <param name="bSkipIndex"></param>
        /// <param name="releaseSettingsInfo"></param>
        /// <param name="codeSheetMode"></param>
        /// <returns></returns>
        private NameRule MakeFileNameRule(FolderAndNameSchema folderAndNameSchema, BatchFolderAndImprinter batchFolderAndImprinter,
                                          DocumentTypeBean documentTypeBean, string batchName, bool bSkipIndex, ReleaseSettingsInfo releaseSettingsInfo,
                                          DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE codeSheetMode)
        {
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            // A fresh rule is filled field by field from the schema settings, so nothing carries
            // over from a previous scan's rule; document-counter and page-counter settings are
            // copied unchanged.
            NameRule fileNameRule = new NameRule();

            //DC桁数
            fileNameRule.DocumentMinDigit = folderAndNameSchema.m_iDcMinDigit;

            //DC開始値
            fileNameRule.DocumentStartingValue = folderAndNameSchema.m_iDocStartValue;

            //DC開始値変更指示追加
            fileNameRule.IsEditDocumentCounter = folderAndNameSchema.m_bEditDocumentCounter;

            //DC自動更新
            fileNameRule.IsDcStartingValueAutoUpdate = folderAndNameSchema.m_bUpdateDocument;

            //PC開始値
			fileNameRule.PageStartingValue = folderAndNameSchema.m_iPageStartValue;

            //PC開始値変更指示追加
            fileNameRule.IsEditPageCounter = folderAndNameSchema.m_bEditPageCounter;

            //PC自動更新
            fileNameRule.IsPcStartingValueAutoUpdate = folderAndNameSchema.m_bUpdatePage;

            //PC桁数固定
            fileNameRule.IsPcStartingValueDigitsFix = folderAndNameSchema.m_bDigitsFix;

            //PC桁数
            fileNameRule.PageMinDigit = folderAndNameSchema.m_iPcMinDigit;

            // 排他処理見送りのため、再修正 ↓
            //        FileNameRulePageCounterLinkingImprinterを設定
            fileNameRule.IsPcLinkingImprinter = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, codeSheetMode)
                != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE
                && batchFolderAndImprinter.m_bLinkUpWithPrinter
                && batchFolderAndImprinter.m_bPrintPageCounter
                && CommonFunc.Contains(folderAndNameSchema.m_strImageFileName, "Page Counter");
            // 排他処理見送りのため、再修正 ↑

            // 編集可能文字データ
            fileNameRule.EditString = folderAndNameSchema.m_strEditableString;

            // Passed by reference to GetRulesValues, which can set it while it parses the image
            // file name pattern into rule objects.
            bool skipPageCounterRule = false;

            //変換文字列リストを作成
            List<RuleOject> RuleObjectList
                = CommonFunc.GetRulesValues(
                      folderAndNameSchema.m_strImageFileName,
                      true,
                      documentTypeBean,
                      batchName,
                      ref skipPageCounterRule);

            // Reassigned on each loop pass; it holds the API form of the current rule object.
            NameRuleItem nameRuleItem;

            //ファイル名の変換文字列ベースに格納
            foreach (RuleOject ruleObject in RuleObjectList)
            {
                // Each parsed rule object is converted to the API's NameRuleItem, and the switch
                // below works on the converted RuleItem kind.
                nameRuleItem = ProcFunc.ConvertNameRuleItemToAPI(ruleObject);

                // RuleWord items, the fixed text between variables, are split at backslashes into
                // text and folder-separator items. Every other item is added as it is, in order,
                // so the list order sets the name order.
                switch (nameRuleItem.RuleItem)
                {
                    // DESIGN:変数部以外は「RuleWord」
                    case ProfileSettings.NAME_RULE_ITEM.STRING:
                        // ファイル名はProductの制限があるのでSQADと対話してNameRuleでなく設定値で渡す仕様となった

                        ProcFunc.SplitNameRule_String((string)nameRuleItem.ParaList[0], ref fileNameRule);
                        // The fixed text goes through SplitNameRule_String, which receives the
                        // rule by ref, rather than being appended as a STRING item.
                        break;

                    default:
                        // Variable parts, such as counters, are appended with their parameters
                        // exactly as converted.
                        fileNameRule.NameRuleItemList.Add(nameRuleItem);
                        break;
                }
            }

            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());
            // The returned rule is not yet attached to a profile; SetFileNameOrNameSchema assigns
            // it to batchProfile.NameSchema.
            return fileNameRule;
        }

        /// <summary>
        /// Profileに
        /// ファイル名又はネーム規則を設定
        /// </summary>
        /// <param name="sharpType"></param>
        /// <param name="documentTypeBean"></param>
        /// <param name="suspendJobBean"></param>
        /// <param name="isImageFromScanView"></param>
        /// <param name="batchProfile"></param>
        /// <param name="isLinkUpWithPrinterDeled"></param>
        /// <param name="isPageCounterDigitsChanged"></param>
        /// <param name="pageCounterFixProcess"></param>
        /// <param name="orgPageCounterString"></param>
        private void SetFileNameOrNameSchema(
                       DocumentTypeBean.SHARP_TYPE sharpType,
                       DocumentTypeBean documentTypeBean,
                       SuspendJobBean suspendJobBean,
                       bool isImageFromScanView,
                       ProfileSettings batchProfile,
                       ref bool isLinkUpWithPrinterDeled,
                       ref bool isPageCounterDigitsChanged,
                       ref CommonFunc.PAGECOUNTER_FIX_PROCESS pageCounterFixProcess,
                       ref string orgPageCounterString)
        {
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            // 対応内容：MessageBox表記修正で仮固定ネームの場合、ドキュメントカウンタを指示するタイミング部は無過失ファイルのみ行う仕様となりました。
            if (DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION == documentTypeBean.DestinationSettings.m_ReleaseTo
                && documentTypeBean.DestinationSettings.m_bUseFixedNameChecked)
            {
                // A linked application with a fixed name gets a rule made only of a page counter.
                // SHARP1 always restarts that counter at 1. Other sharp types keep the start value
                // already in the profile, so batchProfile.NameSchema must be non-null on that
                // path. For example, a profile whose schema starts at 37 gets a new counter-only
                // rule that also starts at 37.
                if (sharpType == DocumentTypeBean.SHARP_TYPE.SHARP1)
                {
                    batchProfile.NameSchema = GetLinkAppNameRule(1);
                }
                else
                {
                    // Reads PageStartingValue from the current schema before replacing it, so the
                    // counter continues rather than resetting.
                    batchProfile.NameSchema = GetLinkAppNameRule(batchProfile.NameSchema.PageStartingValue);
                }
            }
            else            // 通常
            {
                // Destination設定のバッチフォルダ/プリンタ連携タブの機能を有効時
                //   FileNameRule変更：Prinerr出力しない時変更NG　固定するには混合条件のためUTILメソッド化する

                // スキャン開始指示では、Destination編集のバッチフォルダ/プリンタ連携に設定された値を元に最大桁数を渡す
                BatchFolderAndImprinter folderAndImprinter = documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter;
                // The schema list is indexed by the sharp type's numeric value, so it needs an
                // entry for each sharp type that reaches here.
                FolderAndNameSchema folderAndSchemaSetting = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType];
                // Images taken from the scan view have no batch name, so the empty string is
                // passed; otherwise the suspended job's name feeds any batch-name part of the
                // rule.
                string scanBatchName = isImageFromScanView ? string.Empty : suspendJobBean.m_JobName;

                // Release settings and code-sheet mode come from the document type for scan-view
                // images and from the suspended job otherwise. These values decide, inside
                // MakeFileNameRule, whether the page counter is linked to the imprinter.
                batchProfile.NameSchema = MakeFileNameRule(folderAndSchemaSetting, folderAndImprinter, documentTypeBean, scanBatchName, //GetNameRules→MakeFileNameRuleに変更
                                                           suspendJobBean.SkipIndex,
                                                           isImageFromScanView ? documentTypeBean.ReleaseSettingsInfo
                                                                               : suspendJobBean.m_ReleaseSettingsInfo,
                                                           isImageFromScanView ? documentTypeBean.m_SwitchByCodeSheetMode
                                                                               : suspendJobBean.m_SwitchByCodeSheetMode);

                // Works out from the document type's imprinter settings and the effective
                // code-sheet switch whether this batch folder uses the printer, using the same
                // source choice as the call above.
                bool isImageFromScanViewUsingPrinter
                    = IsScanBatchFolderUsingPrinter(documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter,
                                                                        CommonFunc.GetSwitchByCodeSheetMode(isImageFromScanView ? documentTypeBean.ReleaseSettingsInfo : suspendJobBean.m_ReleaseSettingsInfo,
                                                                                                            isImageFromScanView ? documentTypeBean.m_SwitchByCodeSheetMode : suspendJobBean.m_SwitchByCodeSheetMode));

                // For a suspended job, its stored printer flag is used instead of the recomputed
                // one. When the printer is used, the sharp type is SHARP1 and the name pattern
                // contains a page counter, ChangeFileNameOrNameSchema rewrites the profile's page
                // counter using the schema's start value and minimum digits. It returns the
                // original counter string and sets the three ref flags, which the caller must keep
                // and pass to UpdateFileNameAndNameSchema.
                bool suspendJobBeanUsingPrinter = isImageFromScanView
                                                            ? isImageFromScanViewUsingPrinter
                                                            : suspendJobBean.m_BatchFolderWithPrinter;

                // 対応内容：MessageBox表記修正でPC桁数固定処理での変更処理を行います。
                if (suspendJobBeanUsingPrinter && sharpType == DocumentTypeBean.SHARP_TYPE.SHARP1
                    && CommonFunc.Contains(folderAndSchemaSetting.m_strImageFileName, "Page Counter"))
                {
                    // 　無過失ファイルスキャンの為には条件整合性＋再修正　但、条件統一して処理方法も変更する方針
                    orgPageCounterString =
                        CurrentDocTypeBeanImplementation.ChangeFileNameOrNameSchema(batchProfile,
                                                                                    folderAndSchemaSetting.m_iPageStartValue,
                                                                                    folderAndSchemaSetting.m_iPcMinDigit,
                                                                                    false,                                            // Profileの方にFplaのPageCounterStartはBlankのため
                                                                                    false,                                            // skipLast2Digits　なし
                                                                                    false,
                                                                                    ref isLinkUpWithPrinterDeled,
                                                                                    ref isPageCounterDigitsChanged,
                                                                                    ref pageCounterFixProcess);
                }
            }

            // On the fixed-name linked-application path, the ref outputs are left as the caller
            // passed them.
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Profileに
        /// ファイル名又はネーム規則を変更
        /// </summary>
        private void UpdateFileNameAndNameSchema(
                       DocumentTypeBean.SHARP_TYPE sharpType,
                       DocumentTypeBean documentTypeBean,
                       SuspendJobBean suspendJobBean,
                       bool isImageFromScanView,
                       ProfileSettings batchProfile,
                       bool isLinkUpWithPrinterDeled,
                       bool isPageCounterDigitsChanged,
                       CommonFunc.PAGECOUNTER_FIX_PROCESS pageCounterFixProcess,
                       string orgPageCounterString)
        {
            // Must run after SetFileNameOrNameSchema with the ref values that call produced,
            // because the restore below relies on them to undo the page-counter change.
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            // Destination設定のバッチフォルダ/プリンタ連携タブの機能を有効時
            //   FileNameRule変更：Prinerr出力しない時変更NG　固定するには混合条件のためUTILメソッド化する

            // スキャン開始指示では、Destination編集のバッチフォルダ/プリンタ連携に設定された値を元に最大桁数を渡す
            FolderAndNameSchema folderAndSchemaSetting = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType];

            // Repeats the printer-use decision from SetFileNameOrNameSchema with the same inputs,
            // so the restore runs only in the case where the change was made.
            bool isImageFromScanViewUsingPrinter
                = IsScanBatchFolderUsingPrinter(documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter,
                                                                    CommonFunc.GetSwitchByCodeSheetMode(isImageFromScanView ? documentTypeBean.ReleaseSettingsInfo : suspendJobBean.m_ReleaseSettingsInfo,
                                                                                                        isImageFromScanView ? documentTypeBean.m_SwitchByCodeSheetMode : suspendJobBean.m_SwitchByCodeSheetMode));

            // As before, a suspended job's stored printer flag overrides the recomputed value.
            bool suspendJobBeanUsingPrinter = isImageFromScanView
                                                        ? isImageFromScanViewUsingPrinter
                                                        : suspendJobBean.m_BatchFolderWithPrinter;

            // 対応内容：MessageBox表記修正でPC桁数固定処理での変更処理を行います。
            if (suspendJobBeanUsingPrinter && sharpType == DocumentTypeBean.SHARP_TYPE.SHARP1
                && CommonFunc.Contains(folderAndSchemaSetting.m_strImageFileName, "Page Counter"))
            {
                // Reverses ChangeFileNameOrNameSchema using the saved original counter string and
                // flags. It runs before the early return below, so a fixed-name linked application
                // still gets this restore.
                CurrentDocTypeBeanImplementation.ReChangeFileNameOrNameSchema(batchProfile,
                                                                              isLinkUpWithPrinterDeled,
                                                                              isPageCounterDigitsChanged,
                                                                              pageCounterFixProcess,
                                                                              orgPageCounterString);
            }

            //Do not write at the time of release to LinkApp.
            if (DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION == documentTypeBean.DestinationSettings.m_ReleaseTo
                && documentTypeBean.DestinationSettings.m_bUseFixedNameChecked)
            {
                // For a linked application with a fixed name, neither counter start value is
                // written back to the profile files.
                return;
            }

            // SkipSetがある場合、ネーム規則ファイルに書き込む場合、SkipSetの開始値は書き込むとエラーが発生する。
            // 回避方法:SkipSetがない場合のみファイルに書き込む
            if (suspendJobBean.m_RedoInfo.SharpTypeCount[(int)sharpType][0] == -1)
            {
                // archive dll get PageStartValue
                string pageStartValue = CurrentDocTypeBeanImplementation.GetPageStartValue(batchProfile.NameSchema, folderAndSchemaSetting);

                // Reached only when SharpTypeCount[sharpType][0] is -1; index 0 gates the page
                // counter and index 1 gates the document counter. An empty start value means there
                // is nothing to persist, so the write is skipped.
                if (!pageStartValue.Equals(string.Empty))
                {
                    // Writes the new page start value for this document type and sharp type into
                    // the profile folder chosen from the permanent and read-only settings.
                    DocumentTypeBeanManager.Instance.WritePageStartValue(pageStartValue,
                                                                         documentTypeBean,
                                                                         sharpType,
                                                                         CommonFunc.GetProfileFolder(this.PermanetSettings, this.PermanetReadOnlySettings),
                                                                         true);
                }
            }

            // The same rule for the document counter: it is written only when slot 1 of this sharp
            // type's count is -1.
            if (suspendJobBean.m_RedoInfo.SharpTypeCount[(int)sharpType][1] == -1)
            {
                // Reads the document counter value from the profile's current schema after the
                // scan; an empty result skips the write.
                string docStartValue = CurrentDocTypeBeanImplementation.GetDocStartValue(batchProfile.NameSchema);
                if (!docStartValue.Equals(string.Empty))
                {
                    // Persists the document start value in the same profile folder as the page
                    // start value.
                    DocumentTypeBeanManager.Instance.WriteDocStartValue(docStartValue,
                                                                        documentTypeBean,
                                                                        sharpType,
                                                                        CommonFunc.GetProfileFolder(this.PermanetSettings, this.PermanetReadOnlySettings),
                                                                        true);
                }
            }
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Profileに
        /// ファイル名又はネーム規則をTIFF2GBエラー用で変更
        /// </summary>
        /// <param name="sharpType"></param>
        /// <param name="documentTypeBean"></param>
        /// <param name="bpProfile"></param>
        /// <returns></returns>
        private bool ResetFileNameOrNameSchemaForTIFF2GB(DocumentTypeBean.SHARP_TYPE sharpType, DocumentTypeBean documentTypeBean,
                                                              ProfileSettings bpProfile)
        {
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            try
            {
                // Looks up this sharp type's schema only to get its image file name pattern; an
                // index outside the list throws and makes the method return false.
                FolderAndNameSchema folderAndSchemaSetting = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType];

                // The schema is copied to a local because the helper takes it by ref and may
                // replace a null rule with a new one.
                NameRule fnRule = bpProfile.NameSchema;

                // Exceptions inside this helper are caught and logged there, so they do not cause
                // a false return here.
                UpdateSchemaNameForTIFF2GB(folderAndSchemaSetting.m_strImageFileName, ref fnRule);

                // Reassigning stores the rule in the profile even when the helper created a new
                // one.
                bpProfile.NameSchema = fnRule;
            }
            catch (Exception ex)
            {
                // The error is logged with the exception message, and the caller learns of the
                // failure only through the false result.
                LoggerPSC.Default.ErrorFormat("Failed to FileNameOrNameSchema.ErrorCode:{0}", ex.Message);

                // Returns false when looking up the settings or reading or writing the profile's
                // schema throws.
                return false;
            }

            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());

            return true;
        }

        /// <summary>
        /// Profileに
        /// ファイル名又はネーム規則をTIFF2GBエラー用で変更
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="nameRule"></param>
        private void UpdateSchemaNameForTIFF2GB(string strFileName, ref NameRule nameRule)
        {
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            try
            {
                // A null rule is replaced so the page-counter item can still be added.
                if (null == nameRule)
                {
                    nameRule = new NameRule();
                }

                // When the name pattern has no page counter, a page-counter item is appended at
                // the end of the rule, starting at 1 with a minimum of 4 digits. When the pattern
                // already has one, only auto-update of the start value is switched off.
                if (!CommonFunc.Contains(strFileName, "Page Counter"))
                {
                    NameRuleItem nameRuleItem1 = new NameRuleItem()
                    {
                        RuleItem = ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER
                    };

                    // Appended after the existing items, so the counter becomes the last part of
                    // the name.
                    nameRule.NameRuleItemList.Add(nameRuleItem1);

                    // NameRule　　ページカウンター開始　Startvalue[1]、斜線　桁数の指定：0 ⇒ 4  
                    nameRule.PageStartingValue = 1;
                    // The minimum of 4 digits goes with a start value of 1.
                    nameRule.PageMinDigit = 4;
                }
                else
                {
                    //ﾌｧｲﾙ名がページカウンターを含む場合、ページカウンタ開始値自動更新をOFFとする。
                    nameRule.IsPcStartingValueAutoUpdate = false;
                }
            }
            catch (System.Exception)
            {
                // Errors are logged and swallowed, so the rule may be left partly changed.
                LoggerPSC.Default.Error("UpdateSchemaNameForTIFF2GB Error.");
            }

            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// UploadSharePoint
        /// </summary>
        /// <param name="strJobID"></param>
        /// <param name="documentTypeBean"></param>
        /// <param name="CurrentDocTypeBeanImplementation"></param>
        /// <param name="indexFilePathList"></param>
        /// <param name="arrSaveAllPagesRet"></param>
        /// <param name="sharpPages"></param>
        /// <param name="docPageLst"></param>
        /// <param name="bSkipIndex"></param>
        /// <returns></returns>
        private List<string> UploadSharePoint(string strJobID,
                                              DocumentTypeBean documentTypeBean,
                                              DocumentTypeBeanImplementation CurrentDocTypeBeanImplementation,
                                              string[] indexFilePathList,
                                              string[] arrSaveAllPagesRet,
                                              int[] sharpPages,
                                              Dictionary<int, List<int>> docPageLst,
                                              bool bSkipIndex)
        {
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            // A value of 0 means no upload step has chosen an error code yet; the catch block
            // turns it into 10037.
            int errorcode = 0;
            try
            {
                // Collects every path to upload, saved pages first and index files after them; the
                // same list is returned on success.
                List<string> uploadToSPSFileLst = new List<string>();

                bool spsSts = false;

                // A null page array skips all uploading and returns an empty list.
                if (null != arrSaveAllPagesRet)
                {
                    // Page paths are copied in their saved order.
                    for (int i = 0; i < arrSaveAllPagesRet.Count(); i++)
                    {
                        uploadToSPSFileLst.Add(arrSaveAllPagesRet[i]);
                    }
                    if (null != uploadToSPSFileLst)
                    {
                        // Index files are added only when index output is enabled and the array is
                        // non-empty.
                        if (documentTypeBean.OutPutIndexInfo.m_bOutputIndexInfo)
                        {
                            if (null != indexFilePathList && indexFilePathList.Length > 0)
                            {
                                uploadToSPSFileLst.AddRange(indexFilePathList);
                            }
                        }
                        // The credentials stay empty when the destination uses default
                        // credentials.
                        string userName = string.Empty;
                        string userPassword = string.Empty;

                        // SPS 資格情報情報を取得する
                        if (!documentTypeBean.DestinationSettings.m_SharePoint.m_bUseDefaultCred)
                        {
                            userName = documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointID;
                            userPassword = documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointPassword;
                        }

                        // The upload step starts at CONNECT; each uploader reports the step it
                        // reached through its out parameter. The SharePoint URL decides whether
                        // the client library (SPLibFunc) or CMIS is used.
                        ProcFunc.SPS_UPLOAD_STEP step = ProcFunc.SPS_UPLOAD_STEP.CONNECT;

                        // CMIS_0726 Begin
                        if (!CommonFunc.IsLinkSharePointWithCMIS(documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointURL))
                        {
                            // SPS ライブラリー
                            SPLibFunc sharePoint = new SPLibFunc();

                            //ClientContextを取得する
                            sharePoint.SetSpsInfo(documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointURL,
                                                  userName,
                                                  userPassword,
                                                  documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointLibraryName,
                                                  documentTypeBean.DestinationSettings.m_SharePoint.m_strContentType,
                                                  sharpPages,
                                                  docPageLst);
                            // ファイルアプロード（带Meata数据）
                            string strFolderPath = PermanetBatchProfile.GetFolderNameWithoutMetaData();
                            // The client-library path passes the page counts per sharp type and
                            // the page lists per document to the uploader along with the files,
                            // together with the folder name without metadata.
                            spsSts = sharePoint.UpLoad(uploadToSPSFileLst.ToArray(),
                                                       CommonFunc.RELEASE_TYPE.SharePoint,
                                                       CurrentDocTypeBeanImplementation,
                                                       documentTypeBean,
                                                       strFolderPath,
                                                       out step,
                                                       bSkipIndex);
                            // CMIS_0726 End      
                        }
                        else
                        {
                            // CMIS_0726 Begin      
                            CMISFunc cmis = new CMISFunc();
                            // For CMIS, a failed Init skips the upload and leaves step at CONNECT,
                            // which maps to 10037 below.
                            spsSts = cmis.Init(documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointURL,
                                                        userName,
                                                        userPassword,
                                                        documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointLibraryName);
                            // The upload runs only after a successful Init, because spsSts holds
                            // the Init result at this point.
                            if (spsSts)
                            {
                                // The target folder is taken from the permanent batch profile, as
                                // on the other path.
                                string strFolderPath = PermanetBatchProfile.GetFolderNameWithoutMetaData();
                                // Uploads the same file list with the page counts, document page
                                // map and folder path; the result replaces spsSts.
                                spsSts = cmis.UploadFile(uploadToSPSFileLst.ToArray(),
                                                         sharpPages, docPageLst, strFolderPath,
                                                         documentTypeBean,
                                                         out step,
                                                         bSkipIndex);
                            }
                            // CMIS_0726 End
                        }

                        // A failure is mapped from the last step reached to an error code. For
                        // example, a failure while sending metadata gives step UPLOAD_META_DATA
                        // and code 10063.
                        if (!spsSts)
                        {
                            // Connection failures and any unlisted step keep the default 10037.
                            errorcode = 10037;
                            switch (step)
                            {
                                case ProcFunc.SPS_UPLOAD_STEP.CONNECT:
                                    // A failure during connection keeps 10037.
                                    errorcode = 10037;
                                    break;
                                case ProcFunc.SPS_UPLOAD_STEP.UPLOAD_DOC:
                                    // A failure while uploading a document gives 10062.
                                    errorcode = 10062;
                                    break;
                                case ProcFunc.SPS_UPLOAD_STEP.UPLOAD_META_DATA:
                                    // A failure while uploading metadata gives 10063.
                                    errorcode = 10063;
                                    break;
                                default:
                                    // Any other step falls back to 10037.
                                    errorcode = 10037;
                                    break;
                            }
                            // The failure is logged once here with its code.
                            LoggerPSC.Default.ErrorFormat("Failed to Upload SPS.ErrorCode:{0}", errorcode); //エラーログを規定日数以前は削除する機能
                            // The code travels to the caller only as the exception message. This
                            // throw is caught by the catch below, which logs again and throws a
                            // new exception with the same code.
                            throw new Exception(errorcode.ToString());
                        }
                    }
                }

                // On success, returns every path that was uploaded.
                return uploadToSPSFileLst;
            }
            catch (Exception ex)
            {
                // Exceptions thrown before any code was chosen, such as those from the uploaders
                // themselves, are reported as 10037.
                if (errorcode == 0)
                {
                    errorcode = 10037;
                }
                LoggerPSC.Default.ErrorFormat("Failed to Upload SPS.ErrorCode:{0}, Error:{1}", errorcode, ex.Message); //エラーログを規定日数以前は削除する機能
                // Every failure leaves this method as an Exception whose message is the numeric
                // error code.
                throw new Exception(errorcode.ToString());
            }
            finally
            {
                // The end log is written on both success and failure.
                LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());
            }
        }

        /// <param name="procEx"></param>
        /// <param name="dictionary"></param>
        private void DoAfterOperation(PSCProcException procEx,
                                      Dictionary<string, GenericData> dictionary = null)
        {
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            try
            {
                // The callback receives the exception and the optional data dictionary as given.
                // Any exception it throws is logged and swallowed so the caller's flow continues.
                ScanCallBack.OnAfterOperation(procEx, dictionary);
            }
            catch
            {
                LoggerPSC.Default.Error("Failed to DoAfterOperation");
            }
            finally
            {
                LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// バッチ区切り紙をチェック
        /// </summary>
        /// <param name="pageInfo"></param>
        /// <param name="beanLst"></param>
        /// <param name="doScanDisplayPages"></param>
        private void CheckBatchSeparator(PageInfo pageInfo, List<BatchSeparatorSuspendInfoBean> beanLst, bool doScanDisplayPages = false)
        {
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            try
            {
                // Separator tracking applies only to the BATCH_SCAN_AFTER_EDIT process type; in
                // every other mode the list is left unchanged.
                if (App.mainWin.ProcessType != CommonFunc.PROCESS_TYPE.BATCH_SCAN_AFTER_EDIT)
                {
                    return;
                }

                // A null list is replaced with an empty one so the checks below can run.
                if (null == beanLst)
                {
                    beanLst = new List<BatchSeparatorSuspendInfoBean>();
                }

                // A new entry starts when the list is empty or the page's separator index is
                // higher than the last entry's. Such a page opens a new batch that begins and ends
                // on that page.
                if (0 == beanLst.Count || beanLst[beanLst.Count - 1].m_BatchSepaIndex < pageInfo.BatchSepIndex)
                {
                    // The new entry records the separator index, its start and end page, and the
                    // separator value shown for that index.
                    BatchSeparatorSuspendInfoBean bean = new BatchSeparatorSuspendInfoBean();
                    bean.m_BatchSepaIndex = pageInfo.BatchSepIndex;
                    bean.m_BatchSepaStartPageIndex = pageInfo.Index;
                    bean.m_BatchSepaEndPageIndex = pageInfo.Index;
                    bean.m_BatchSepaValue = GetBatchSeparatorString(pageInfo.BatchSepIndex);
                    // Job IDs: the first entry uses the current JobId, or a newly created one when
                    // JobId is empty. Later entries take the first ID plus an underscore and a
                    // 4-digit ordinal. For example, when the second entry arrives, it gets "_0002"
                    // and the first is renamed with "_0001"; a third entry gets "_0003".
                    if (0 < beanLst.Count)
                    {
                        bean.m_JobID = string.Format("{0}_{1:D4}", this.currBatchSepFirstJobId, (beanLst.Count + 1));

                        // 前のBeanに設定しているジョブIDを設定
                        if (1 == beanLst.Count)
                        {
                            // Renaming happens only when the list has exactly one entry, so the
                            // first ID changes just once.
                            beanLst[0].m_JobID = string.Format("{0}_{1:D4}", this.currBatchSepFirstJobId, 1);
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(this.JobId))
                        {
                            //新しいJobIDの作成
                            bean.m_JobID = CommonFunc.CreateJobID(this.PermanetReadOnlySettings);
                        }
                        else
                        {
                            bean.m_JobID = this.JobId;
                        }
                        // Kept on the instance so later separators in this scan can build their
                        // IDs from the first one.
                        this.currBatchSepFirstJobId = bean.m_JobID;
                    }

                    beanLst.Add(bean);
                    // Each new entry starts with a single selected page at index 0.
                    beanLst[beanLst.Count - 1].m_ListSelectedPagesIndex = new List<int>();
                    beanLst[beanLst.Count - 1].m_ListSelectedPagesIndex.Add(0);
                }
                else if (beanLst[beanLst.Count - 1].m_BatchSepaIndex == pageInfo.BatchSepIndex)
                {
                    // A page with the same separator index as the last entry extends that batch's
                    // end page; a page with a lower index changes nothing.
                    beanLst[beanLst.Count - 1].m_BatchSepaEndPageIndex = pageInfo.Index;
                    if (true == doScanDisplayPages && beanLst[beanLst.Count - 1].m_BatchSepaIndex == 0)
                    {
                        // During scan display, the selected page of batch 0 follows the latest
                        // page received.
                        beanLst[beanLst.Count - 1].m_ListSelectedPagesIndex[0] = pageInfo.Index;
                    }
                }
            }
            catch
            {
                // Errors are logged and swallowed, so a failure leaves the list as it was at that
                // point.
                LoggerPSC.Default.Error("Failed to CheckBatchSeparator");
            }
            finally
            {
                LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// バッチ区切り紙用のスキャンデータの処理
        /// </summary>
        /// <param name="documentTypeBean"></param>
        /// <param name="scanStartTime"></param>
        /// <param name="isTestScan"></param>
        /// <returns></returns>
        private SuspendJobBean CreateBatchSeparatorScanSuspendJobBean(DocumentTypeBean documentTypeBean, string scanStartTime, bool isTestScan)
        {
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            try
            {
                // Each call creates a new job ID and batch name. A test scan gets state TEST_QC
                // instead of QC, and every new job starts as WAITING in browse mode, not from a
                // file.
                return new SuspendJobBean()
                {
                    m_JobID = CommonFunc.CreateJobID(this.PermanetReadOnlySettings),
                    m_JobName = CommonFunc.CreateBatchName(documentTypeBean, false),
                    m_JobState = isTestScan ? SuspendJobBean.JOB_STATE.TEST_QC : SuspendJobBean.JOB_STATE.QC,
                    m_JobStatus = SuspendJobBean.JOB_STATUS.WAITING,
                    m_Remarks = "",
                    m_ScanStartTime = scanStartTime,
                    m_ImageFromFile = false,
                    m_DisplayMode = SuspendJobBean.DISPLAY_MODE.BROWSE,
                    m_bSeparatorQC = documentTypeBean.m_bIsSkipQC,
                    m_ProfileName = documentTypeBean.m_strDocumentTypeName,
                    SkipIndex = documentTypeBean.SkipIndex
                };
            }
            catch
            {
                LoggerPSC.Default.Error("Failed to CreateBatchSeparatorScanSuspendJobBean");
                // Unlike most methods here, failures are rethrown after logging, and the bare
                // throw keeps the original stack trace.
                throw;
            }
            finally
            {
                LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// 基本NameRuleを取得
        /// </summary>
        /// <param name="startVal"></param>
        /// <returns></returns>
        private NameRule GetLinkAppNameRule(int startVal)
        {
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            // Builds a rule made only of a page counter with a minimum of 4 digits and auto-update
            // on. The caller chooses the start value: 1 for SHARP1, or the previous start value
            // otherwise.
            NameRule nameRule    = new NameRule();
            nameRule.PageMinDigit = 4;

            // LinkAppの修正不備で2回以上EjectすれためNameRuleの定義をJob.csに移動 ↓
            nameRule.PageStartingValue    = startVal;
            // LinkAppの修正不備で2回以上EjectすれためNameRuleの定義をJob.csに移動 ↑
            nameRule.IsPcStartingValueAutoUpdate = true;

            // The single page-counter item is the whole name pattern.
            NameRuleItem item             = new NameRuleItem() { RuleItem = ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER };

            nameRule.NameRuleItemList.Add(item);

            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());

            return nameRule;
        }

        /// <summary>
        /// ProfileSplitNameRule　初期化処理用パラメータ取得
        /// </summary>
        /// <param name="startValue">初期値</param>
        /// <param name="updatePageCounter">固定ページカウンター</param>
        /// <param name="minDigit">最低桁数</param>
        /// <returns></returns>
        private NameRule GetInitalNameRule(int startValue = 1, bool updatePageCounter = true, int minDigit = 4)
        {
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod());

            // With the defaults, the result is the text "image" followed by a page counter that
            // starts at 1, has at least 4 digits and updates automatically.
            NameRule nameRule = new NameRule();
            nameRule.PageMinDigit = minDigit;
            nameRule.PageStartingValue = startValue;
            nameRule.IsPcStartingValueAutoUpdate = updatePageCounter;

            // This text item is added directly to the item list, unlike MakeFileNameRule, which
            // sends fixed text through SplitNameRule_String.
            NameRuleItem textItem = new NameRuleItem() {RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING };
            textItem.ParaList.Add("image");

            // The counter comes after the text, so the list order puts the fixed word first in the
            // name.
            NameRuleItem counterItem = new NameRuleItem() { RuleItem = ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER };

            nameRule.NameRuleItemList.Add(textItem);
            nameRule.NameRuleItemList.Add(counterItem);
            LoggerPSC.Default.DebugFormat("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod());
            return nameRule;
        }

        /// <summary>
        /// 用紙名リソース文字列を取得する。
        /// ProviderInfo.StringsTables用。
        /// Signが付いたリソース文字列はProfileSettings.COLUMN_WIDTHで使用する。
        /// </summary>
        /// <returns>用紙名リソース文字列のリスト</returns>
        private List<string> GetStringsTableLst()
        {
            // A new list is built on each call. It holds three runs in a fixed order: 23 paper
            // names with separate ISO and JIS B sizes, then 20 entries led by the scanner-maximum
            // marker with single B sizes and Executive sizes, then 6 entries for scan sources and
            // sides. Several names appear in more than one run, so an entry is identified by its
            // position rather than its text.
            return new List<string>
            {
                // ※XMLの表示に合わせる。
                "ドライバの設定に従う",
                "A3 - 297 x 420 mm",
                "A4 - 210 x 297 mm",
                "A4横 - 297 x 210 mm",
                "A5 - 148 x 210 mm",
                "A5横 - 210 x 148 mm",
                "A6 - 105 x 148 mm",
                "A6横 - 148 x 105 mm",
                "B4 (ISO) - 250 x 353 mm",
                "B4 (JIS) - 257 x 364 mm",
                "B5 (ISO) - 176 x 250 mm",
                "B5 (JIS) - 182 x 257 mm",
                "B5横 (ISO) - 250 x 176 mm",
                "B5横 (JIS) - 257 x 182 mm",
                "B6 (ISO) - 125 x 176 mm",
                "B6 (JIS) - 128 x 182 mm",
                "B6横 (ISO) - 176 x 125 mm",
                "B6横 (JIS) - 182 x 128 mm",
                "リーガル - 8.5 x 14 in",
                "レター - 8.5 x 11 in",
                "レター横 - 11 x 8.5 in",
                "ダブルレター - 11 x 17 in",
                "ビジネスカード - 2 x 3.5 in",
                // ※マーカー
                "スギャンナー最大値",
                "A3 - 297 x 420 mm",
                "A4 - 210 x 297 mm",
                "A4横 - 297 x 210 mm",
                "A5 - 148 x 210 mm",
                "A5横 - 210 x 148 mm",
                "A6 - 105 x 148 mm",
                "A6横 - 148 x 105 mm",
                "B4 - 257 x 364 mm",
                "B5 - 182 x 257 mm",
                "B5横 - 257 x 182 mm",
                "B6 - 128 x 182 mm",
                "B6横 - 182 x 128 mm",
                "リーガル - 8.5 x 14 in",
                "レター - 8.5 x 11 in",
                "レター横 - 11 x 8.5 in",
                "エグゼクティブ - 184 x 267 mm",
                "エグゼクティブ横 - 267 x 184 mm",
                "ダブルレター - 11 x 17 in",
                "ビジネスカード - 2 x 3.5 in",
                // ※以下はフロントとバックの組み合わせに使用するリソース。
                "ドライバの設定に従う",
                "ADF表面",
                "ADF裏面",
                "ADF両面",
                "フラットベッド",
                "ADF両面(仮想)"
            };
        }
    }
}
