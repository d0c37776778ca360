/*
 * Decides scan-screen display details and toolbar state for the workspace from shared state in
 * GlobalVariablesModel, App.mainWin and the page data from ScanChannel. Two methods read the
 * current document type's destination and release settings: one decides whether the editable
 * name-schema dialog should appear, and the other lists the pixel kinds to display for up to three
 * outputs. SetScanDisplayInfo stores the process type and then runs SetButtonStatus, which sets
 * the scanning flags, the stop hotkey and the animation overlays. SetStoryboardUnchecked closes
 * storyboards or context menus on whichever view is first in the workspace. The remaining checks
 * compute the index-mode and field flags and compare a page's position within its document, and
 * each method catches exceptions and logs them instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.ViewModel;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;

namespace TELDANEX.AlnoRix.Capture.Util
{
    public partial class WorkSpaceInstance
    {
        /// <summary>
        /// ダイアログ表示するかどうかを判断する処理
        /// </summary>
        public bool ShowEditableNameschemaDialog(DocumentTypeBean documentTypeBean)
        {
            // The result is an OR over every folder and schema entry. The loop never exits early,
            // so one qualifying entry is enough to return true, and if an exception occurs partway
            // through, the value reached so far is what gets returned.
            bool isShow = false;
            try
            {
              // When releasing to another application with a fixed name chosen, nothing about the
              // name can be edited, so the dialog is skipped before any entry is inspected.
              if ((documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION || documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION)
                    && documentTypeBean.DestinationSettings.m_bUseFixedNameChecked == true)
                {
                    return false;
                }

                // Each entry in m_FolderAndSchemaSettingList is judged on its own. Entries that do
                // not use an output folder never set the result, whatever their name or counter
                // settings.
                for (int idx = 0; idx < documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList.Count; idx++)
                {
                    // The three counter flags are reset for every entry and filled by
                    // CheckPageCounterOrDocumentCounter through ref, so flags found for one entry
                    // never carry over into the next.
                    bool bFileNameCounterSetting = false;
                    bool bBundleCounterSetting = false;
                    bool bFolderCounterSetting = false;
                    //ファイル名のカウント種別チェック
                    CommonFunc.CheckPageCounterOrDocumentCounter(documentTypeBean, documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[idx].m_strImageFileName, true, ref bFileNameCounterSetting, ref bBundleCounterSetting, ref bFolderCounterSetting);
                    //出力先のカウント種別チェック
                    //マルチストリーム以外の場合のみ、出力先フォルダもチェックする
                    if (documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION &&
                        documentTypeBean.DestinationSettings.m_ReleaseTo != DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION)
                    {
                        // This second call shares the same ref flags as the file-name call, so the
                        // conditions below read whatever both calls produced; it is skipped
                        // entirely when releasing to another application.
                        CommonFunc.CheckPageCounterOrDocumentCounter(documentTypeBean, documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[idx].m_strOutputFolder, false, ref bFileNameCounterSetting, ref bBundleCounterSetting, ref bFolderCounterSetting);                        
                    }

                    //出力先フォルダを使用する場合のみ
                    if (documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[idx].m_bUseOutputFolder == true)
                    {
                        //ファイル名にEDIT文字入力あり(ガイド表示チェックは考慮しない)、もしくは
                        //ファイル名カウント編集可
                        if (documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[idx].m_strImageFileName.Contains(Const.EDITABLE_MARK) ||
                            (bFileNameCounterSetting == true && documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[idx].m_bEditPageCounter == true &&
                            (documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter == false ||
                            (documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter == true && documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter == false))) || 
                            (bBundleCounterSetting == true && documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[idx].m_bEditDocumentCounter == true)
                            )
                        {
                            // The dialog is needed when the file name holds the editable mark, or
                            // when a page counter is editable and the imprinter is not printing
                            // the page counter, or when a document counter is editable. The
                            // imprinter part holds if the imprinter is either not linked or linked
                            // without page counter printing. For example, a page counter with
                            // m_bEditPageCounter true fails that branch when m_bLinkUpWithPrinter
                            // and m_bPrintPageCounter are both true.
                            isShow = true;
                        }
                    }                    
                }

            }
            catch (Exception ex)
            {
                // Only the message is logged, and the caller gets whatever isShow held when the
                // exception occurred.
                LoggerPSC.Default.Error(string.Format("Failed to ShowEditableNameschemaDialog.ErrorCode:{0}", ex.Message));
            }

            return isShow;
        }


        /// <summary>
        /// 表示画像の表示色を返します。
        /// </summary>
        public List<DocumentTypeBean.PIXEL_TYPE_KIND> GetDisPlaySharp1Color()
        {
            // Adds one entry for each output that has a front or back image to show, in output
            // order. Outputs with neither, or with a pixel kind the switch does not list, add
            // nothing, so list positions do not map one-to-one to outputs. An empty list comes
            // back on an early exception, or when documentTypeBean is null while code-sheet
            // switching is off.
            List<DocumentTypeBean.PIXEL_TYPE_KIND> reValue = new List<DocumentTypeBean.PIXEL_TYPE_KIND>();

            // displayKind1 to displayKind3 start as BIN, but only the values added to reValue
            // reach the caller.
            DocumentTypeBean.PIXEL_TYPE_KIND displayKind1 = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
            DocumentTypeBean.PIXEL_TYPE_KIND displayKind2 = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
            DocumentTypeBean.PIXEL_TYPE_KIND displayKind3 = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
            try
            {
                // When scanning from the scan document list, the release settings and code-sheet
                // mode come from the suspended job; otherwise they come from the current document
                // type. The output-folder flags read below always come from documentTypeBean.
                ReleaseSettingsInfo ReleaseInformation = GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                // GetSwitchByCodeSheetMode combines the release settings with the stored mode. Any
                // result other than OFF makes the whole answer a single PIXEL_TYPE_GREY14 entry,
                // without looking at the outputs.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetModeByDetail = CommonFunc.GetSwitchByCodeSheetMode(ReleaseInformation, switchByCodeSheetMode);
                if (switchByCodeSheetModeByDetail != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF)
                {
                    reValue.Add(DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14);
                }
                else if (GlobalVariablesModel.documentTypeBean != null)
                {
                    // Indexes 0, 1 and 2 are read directly, so the folder list must hold at least
                    // three entries. With fewer, an exception is raised, the catch logs it, and
                    // the result is empty.
                    bool outPutSharp1 = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_bUseOutputFolder;
                    bool outPutSharp2 = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_bUseOutputFolder;
                    bool outPutSharpB = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_bUseOutputFolder;

                    // GetDetailFileProperties receives the three use-output-folder flags together
                    // with the raw, not the combined, code-sheet mode. It returns the detail
                    // settings that the three blocks below read, one block per index.
                    List<ReleaseDetailSettingsInfo> releaseInfos = Utilities.Instance.GetDetailFileProperties(ReleaseInformation, outPutSharp1, outPutSharp2, outPutSharpB, switchByCodeSheetMode);
                    if (releaseInfos != null)
                    {
                        if (releaseInfos.Count >= 1)
                        {
                            // The front image takes priority; the back pixel kind is used only
                            // when front output is off and back output is on.
                            if (releaseInfos[0].m_bOutPutFront == true)
                            {

                                // BIN, GRAY8 and COLOR24 pass through unchanged, while
                                // PIXEL_TYPE_GREY14 and PIXEL_TYPE_MC24 are both shown as
                                // PIXEL_TYPE_GREY14. For example, entries of front COLOR24,
                                // back-only GRAY8 and front MC24 give [COLOR24, GRAY8,
                                // PIXEL_TYPE_GREY14].
                                switch (releaseInfos[0].FrontPixel)
                                {
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                                        displayKind1 = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
                                        reValue.Add(displayKind1);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                                        displayKind1 = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
                                        reValue.Add(displayKind1);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                                        displayKind1 = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
                                        reValue.Add(displayKind1);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14:
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_MC24:
                                        displayKind1 = DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14;
                                        reValue.Add(displayKind1);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else if (releaseInfos[0].m_bOutPutFront == false && releaseInfos[0].m_bOutPutBack == true)
                            {
                                // The same mapping as in the front case, applied to the back pixel
                                // kind.
                                switch (releaseInfos[0].BackPixel)
                                {
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                                        displayKind1 = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
                                        reValue.Add(displayKind1);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                                        displayKind1 = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
                                        reValue.Add(displayKind1);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                                        displayKind1 = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
                                        reValue.Add(displayKind1);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14:
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_MC24:
                                        displayKind1 = DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14;
                                        reValue.Add(displayKind1);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        // The second entry follows the same front-then-back rule and mapping. Each
                        // block is guarded by Count, so a shorter list simply stops adding.
                        if (releaseInfos.Count >= 2)
                        {
                            if (releaseInfos[1].m_bOutPutFront == true)
                            {

                                switch (releaseInfos[1].FrontPixel)
                                {
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                                        displayKind2 = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
                                        reValue.Add(displayKind2);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                                        displayKind2 = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
                                        reValue.Add(displayKind2);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                                        displayKind2 = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
                                        reValue.Add(displayKind2);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14:
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_MC24:
                                        displayKind2 = DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14;
                                        reValue.Add(displayKind2);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else if (releaseInfos[1].m_bOutPutFront == false && releaseInfos[1].m_bOutPutBack == true)
                            {
                                switch (releaseInfos[1].BackPixel)
                                {
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                                        displayKind2 = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
                                        reValue.Add(displayKind2);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                                        displayKind2 = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
                                        reValue.Add(displayKind2);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                                        displayKind2 = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
                                        reValue.Add(displayKind2);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14:
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_MC24:
                                        displayKind2 = DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14;
                                        reValue.Add(displayKind2);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        // The third entry is handled the same way, and any entries past index 2
                        // are ignored.
                        if (releaseInfos.Count >= 3)
                        {
                            if (releaseInfos[2].m_bOutPutFront == true)
                            {
                                switch (releaseInfos[2].FrontPixel)
                                {
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                                        displayKind3 = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
                                        reValue.Add(displayKind3);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                                        displayKind3 = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
                                        reValue.Add(displayKind3);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                                        displayKind3 = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
                                        reValue.Add(displayKind3);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14:
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_MC24:
                                        displayKind3 = DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14;
                                        reValue.Add(displayKind3);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else if (releaseInfos[2].m_bOutPutFront == false && releaseInfos[2].m_bOutPutBack == true)
                            {
                                switch (releaseInfos[2].BackPixel)
                                {
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                                        displayKind3 = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
                                        reValue.Add(displayKind3);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                                        displayKind3 = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
                                        reValue.Add(displayKind3);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                                        displayKind3 = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
                                        reValue.Add(displayKind3);
                                        break;
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14:
                                    case DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_MC24:
                                        displayKind3 = DocumentTypeBean.PIXEL_TYPE_KIND.PIXEL_TYPE_GREY14;
                                        reValue.Add(displayKind3);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Entries added before the exception stay in the returned list.
                LoggerPSC.Default.Error(string.Format("Failed to GetDisPlaySharp1Color.ErrorCode:{0}", ex.Message));

            }

            return reValue;
        }

        /// <summary>
        /// メインウィンドウ、ツールバーの各ボタンのステータスを変更する
        /// </summary>
        public void SetScanDisplayInfo(CommonFunc.PROCESS_TYPE iScanType)
        {
            // The Start and End debug lines bracket the work, and the End line is written even
            // after a caught exception.
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The display counter is reset and the process type is stored before
                // SetButtonStatus runs, because SetButtonStatus compares m_pScanType in its OPEN
                // case. On this path that comparison sees the value just stored, so OPEN always
                // matches.
                GlobalVariablesModel.m_iSanDisplayCount = 0;
                GlobalVariablesModel.m_pScanType = iScanType;
                SetButtonStatus(iScanType);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetScanDisplayInfo.ErrorCode:{0}", ex.Message));

            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ストーリーボードを取り止める
        /// </summary>
        public void SetStoryboardUnchecked(bool bMainWindowMenu = false)
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Only the first workspace in the collection from getInstance is examined. Its
                // runtime type name is matched by substring, so the order of the branches decides
                // which one wins when a name contains more than one of the patterns.
                ObservableCollection<WorkspaceViewModel> getWorkSpaceInstance = getInstance();/*現在開く画面を取る*/
                // With no workspace open, or an empty collection, there is nothing to close and
                // the method only writes its debug lines.
                if (getWorkSpaceInstance != null && getWorkSpaceInstance.Count > 0 && getWorkSpaceInstance[0].GetType() != null)
                {
                    if (getWorkSpaceInstance[0].GetType().ToString().Contains("ScanBrowseView"))/*スキャン状態が「参照画面」*/
                    {
                        ScanBrowseViewModel ScanBrowseViewModel = getBrowseView();
                        if (ScanBrowseViewModel != null)
                        {
                            // Each scan view branch asks the matching view model to uncheck its
                            // storyboards for PROCESS_TYPE.ALL, and does nothing if the getter
                            // returns null.
                            ScanBrowseViewModel.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ALL);
                        }
                    }
                    else if (getWorkSpaceInstance[0].GetType().ToString().Contains("ScanThumbnailView"))/*スキャン状態が「サムネイル画面」*/
                    {
                        ScanThumbnailViewModel ScanThumbnailViewModel = getThumbnailView();
                        if (ScanThumbnailViewModel != null)
                        {
                            ScanThumbnailViewModel.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ALL);
                        }
                    }
                    else if (getWorkSpaceInstance[0].GetType().ToString().Contains("ScanFullPageView"))/*スキャン状態が「１画面表示」*/
                    {
                        ScanFullPageViewModel ScanFullPageViewModel = getFullPageView();
                        if (ScanFullPageViewModel != null)
                        {
                            // The full-page view is the only one that receives bMainWindowMenu,
                            // which is passed along with true.
                            ScanFullPageViewModel.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ALL, true,bMainWindowMenu);
                        }
                    }
                    else if (getWorkSpaceInstance[0].GetType().ToString().Contains("ScanTwoPageView"))
                    {
                        ScanTwoPageViewModel ScanTwoPageViewModel = getTwoPageView();
                        if (ScanTwoPageViewModel != null)
                        {
                            ScanTwoPageViewModel.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ALL);
                        }
                    }
                    else if (getWorkSpaceInstance[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel") ||
                            getWorkSpaceInstance[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel") ||
                            getWorkSpaceInstance[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel")
                            )
                    {
                        //コンテキストメニューを閉じる
                        if (getWorkSpaceInstance[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                        {
                            // For the metadata settings screen, the lost-focus flag on the view is
                            // set before its context menu is closed through the view model.
                            ConfigMetaDataSettingView ConfigMetaDataSettingView = getConfigMetaDataSettingView();
                            if (ConfigMetaDataSettingView != null)
                            {
                                ConfigMetaDataSettingViewModel ConfigMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)ConfigMetaDataSettingView.DataContext;
                                if (ConfigMetaDataSettingViewModel != null)
                                {
                                    ConfigMetaDataSettingView.isbtnMenuLostFoucs = true;
                                    ConfigMetaDataSettingViewModel.ContextMenuIsOpen = false;
                                }
                            }
                        }
                        else if (getWorkSpaceInstance[0].GetType().ToString().Contains("ConfigDestinatoinSettingViewModel"))
                        {
                            // For the destination settings screen, the folder lost-focus flag is
                            // set and all six folder and file-name context menus for the three
                            // outputs are closed, whichever one was open.
                            ConfigDestinatoinSettingView ConfigDestinatoinSettingView = getConfigDestinatoinSettingView();
                            if (ConfigDestinatoinSettingView != null)
                            {
                                ConfigDestinatoinSettingViewModel ConfigDestinatoinSettingViewModel = (ConfigDestinatoinSettingViewModel)ConfigDestinatoinSettingView.DataContext;
                                if (ConfigDestinatoinSettingViewModel != null)
                                {
                                    ConfigDestinatoinSettingView.isbtnMenuFolderLostFoucs = true;
                                    ConfigDestinatoinSettingViewModel.SharpOneFolderContextMenuIsOpen = false;
                                    ConfigDestinatoinSettingViewModel.SharpOneFileNameContextMenuIsOpen = false;
                                    ConfigDestinatoinSettingViewModel.SharpTwoFolderContextMenuIsOpen = false;
                                    ConfigDestinatoinSettingViewModel.SharpTwoFileNameContextMenuIsOpen = false;
                                    ConfigDestinatoinSettingViewModel.SharpThreeFolderContextMenuIsOpen = false;
                                    ConfigDestinatoinSettingViewModel.SharpThreeFileNameContextMenuIsOpen = false;
                                }
                            }
                        }

                        //スキャニングストーリーボードを閉じる
                        ConfigScanRectSettingViewModel ConfigScanRectSettingViewModel = getConfigScanRectSettingView();
                        // For all three config screens, the scan-area storyboard is unchecked
                        // after any context menu handling, as long as getConfigScanRectSettingView
                        // returns a view model.
                        if (ConfigScanRectSettingViewModel != null)
                        {
                            ConfigScanRectSettingViewModel.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ALL);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetStoryboardUnchecked.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// ボタンのレイアウトを変更する
        /// </summary>
        public void SetButtonStatus(CommonFunc.PROCESS_TYPE iScanType)
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // All six arguments are false, which resets the main window menu before either
                // branch below applies its own state.
                Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);

                bool isScanStart = false;
                // isScanStart is true only when the document type displays pages during scanning
                // and the type is RE_SCAN, TWAIN_SCAN, or OPEN with m_pScanType also OPEN. When
                // m_bScanDisplayPages is false, every type falls through to the else branch.
                if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages == true)
                {
                    switch (iScanType)
                    {
                        case CommonFunc.PROCESS_TYPE.RE_SCAN:
                        case CommonFunc.PROCESS_TYPE.TWAIN_SCAN:
                            isScanStart = true;
                            break;
                        case CommonFunc.PROCESS_TYPE.OPEN:
                            isScanStart = (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.OPEN);
                            break;
                        default:
                            break;
                    }
                }

                if (isScanStart)
                {
                    // The stop hotkey is registered and the flags are set before the UI changes,
                    // marking a scan as running and not cancelled.
                    Utilities.Instance.SetDoStopHotKey();

                    GlobalVariablesModel.m_bIsScanStopHotkey = true;
                    GlobalVariablesModel.m_bIsScanning = true;
                    GlobalVariablesModel.m_bIsScanCancelled = false;

                    if (App.mainWin != null && App.mainWin.VM != null)
                    {
                        // The event block overlay is shown, and the window is limited to
                        // minimizing, with no resizing, while pages are displayed during the scan.
                        App.mainWin.VM.EventBlockVisibility = true;
                    }
                    App.mainWin.ResizeMode = ResizeMode.CanMinimize;
                    // Focus is queued at SystemIdle priority, so it runs only after the dispatcher
                    // has handled pending higher-priority work such as the layout changes above.
                    // The empty string only fills the Action<string> argument.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action<string>((s) =>
                    {
                        Application.Current.MainWindow.Focus();
                    }), "");
                }
                else
                {
                    if (App.mainWin != null && App.mainWin.VM != null)
                    {
                        // The animation and its cancel control stay hidden for a command-line scan
                        // started from the scan document list when the document type releases
                        // after scanning or the command line asks to exit. Every other case shows
                        // both.
                        if (iScanType == CommonFunc.PROCESS_TYPE.SCANDO_COMMANDLINE &&
                            GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST &&
                            (GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan == true ||
                            (GlobalVariablesModel.m_bCommandLineScan == true && GlobalVariablesModel.m_bCommandLineExit == true)))
                        {
                        }
                        else
                        {
                            App.mainWin.VM.AnimationVisibility = true;
                            App.mainWin.VM.AnimationCancelVisibility = true;
                        }
                    }

                    // Open and import types count as a running, cancellable process and get the
                    // same hotkey and flags as a scan start. Any other type, such as a rescan with
                    // page display off, hides the cancel control again, leaving only the animation
                    // if it was shown.
                    switch (iScanType)
                    {
                        case CommonFunc.PROCESS_TYPE.OPEN:
                        case CommonFunc.PROCESS_TYPE.TWAIN_OPEN:
                        case CommonFunc.PROCESS_TYPE.RE_IMPORT:
                        case CommonFunc.PROCESS_TYPE.RE_OPEN:
                            {
                                Utilities.Instance.SetDoStopHotKey();

                                GlobalVariablesModel.m_bIsScanStopHotkey = true;
                                GlobalVariablesModel.m_bIsScanning = true;
                                GlobalVariablesModel.m_bIsScanCancelled = false;
                                break;
                            }
                        default:
                            {
                                if (App.mainWin != null && App.mainWin.VM != null)
                                {
                                    App.mainWin.VM.AnimationCancelVisibility = false;
                                }
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Cancel.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// インデックスモードならtrueを返す
        /// </summary>
        public bool CheckIsIndexMode()
        {
            // Index mode needs all three conditions: the Pro version, field settings on the
            // document type, and a suspended job marked as an index job. Any exception in these
            // calls gives false.
            bool isIndexMode = false;
            try
            {
                // The checks run left to right and stop at the first false, so suspendJobBean is
                // consulted only for the Pro version with field settings.
                if (GlobalVariablesModel.IsPSCProVersion() &&
                    GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings() &&
                    GlobalVariablesModel.suspendJobBean.IsIndexJobBean()
                    )
                {
                    isIndexMode = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckIsIndexMode.ErrorCode:{0}", ex.Message));
            }
            return isIndexMode;
        }

        /// <summary>
        /// Field項目設定ありの文書種別かを判定する
        /// trueの時のみ、索引枠表示のUIを表示する
        /// </summary>
        public bool CheckIsExistField()
        {
            // Unlike CheckIsIndexMode, a non-Pro version with field settings returns true without
            // looking at the suspended job; only the Pro version also requires an index job. For
            // example, non-Pro with fields gives true here but false from CheckIsIndexMode.
            bool isExistField = false;
            try
            {
                if (GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings())
                {

                    if ((GlobalVariablesModel.IsPSCProVersion() == false) ||
                        (GlobalVariablesModel.IsPSCProVersion() == true && GlobalVariablesModel.suspendJobBean.IsIndexJobBean()))
                    {
                        isExistField = true;
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckIsExistField.ErrorCode:{0}", ex.Message));
            }

            return isExistField;
        }

        /// <summary>
        /// 画像比較メソッド
        /// </summary>
        public bool CompareCurrPageIndexInDoc(int iCurrentIndexInScanJob, int comparePageNo)
        {
            // iPageIdx is the 1-based position, within its run of pages, of the page at
            // iCurrentIndexInScanJob, counted by walking backwards. The result is true only when
            // that position equals comparePageNo, and a negative index skips everything and
            // returns false.
            int iPageIdx = 1;
            bool reValue = false;
            try
            {
                if (iCurrentIndexInScanJob >= 0)
                {
                    PageInfo selectPageInfo = ScanChannel.GetPageInfo(iCurrentIndexInScanJob);

                    // Index 0 has no earlier pages, so its position stays 1 and the result is true
                    // only for comparePageNo 1. A null selected page likewise leaves the position
                    // at 1.
                    if (selectPageInfo != null && iCurrentIndexInScanJob > 0)
                    {
                        // Earlier pages with the same SeparatorIndex and StreamCount are counted.
                        // A page with the same separator but a different StreamCount is passed
                        // over without being counted, and a different SeparatorIndex ends the walk
                        // as the start of the run.
                        for (int iIndex = iCurrentIndexInScanJob - 1; iIndex >= 0; iIndex--)
                        {
                            PageInfo pInfo = ScanChannel.GetPageInfo(iIndex);
                            if (selectPageInfo != null && pInfo != null &&
                                selectPageInfo.StreamCount == pInfo.StreamCount &&
                                selectPageInfo.SeparatorIndex == pInfo.SeparatorIndex)
                            {
                                iPageIdx++;
                                // Counting stops once the position passes comparePageNo, since the
                                // answer is then already false. For example, with four matching
                                // pages at indexes 0 to 3, current index 3 and comparePageNo 2,
                                // the position reaches 3 at index 1, the walk stops, and the
                                // result is false. With comparePageNo 4, the count reaches 4 and
                                // the result is true.
                                if (iPageIdx > comparePageNo)
                                {
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else if (selectPageInfo.SeparatorIndex != pInfo.SeparatorIndex)
                            {
                                break;
                            }
                            else
                            {
                                continue;
                            }

                        }
                    }
                    reValue = (iPageIdx == comparePageNo);
                }
            }
            catch (System.ServiceModel.FaultException<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCProcException> ex)
            {
                // A service fault carries a PSCProcException detail. Its error code is logged and
                // shown to the user through ShowScanErrorMessage, and the result stays false.
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentPageNoInDoc.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.ALL, false);
            }
            catch (Exception ex)
            {
                // Any other exception is only logged, and the method returns false as well.
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentPageNoInDoc.ErrorCode:{0}", ex.Message));
            }
            return reValue;
        }

    }


}
