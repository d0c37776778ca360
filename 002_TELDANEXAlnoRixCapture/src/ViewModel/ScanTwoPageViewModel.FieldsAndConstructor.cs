using System.Windows;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using System;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Windows.Threading;
using System.Diagnostics;
using System.Windows.Media;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Properties;
using SPLiberationLib;
#if !Debug_Noise
#endif
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
	public partial class ScanTwoPageViewModel : WorkspaceViewModel
	{
		#region Property

        private bool? assistedScanEnabled = true;

        private List<int> moveImageIndexList = new List<int>();

        /// <summary>
        /// zoom scale of left screen
        /// </summary>
        public double zoomScale = 1;

        /// <summary>
        /// zoom scale of right screen
        /// </summary>
        public double zoomScaleRight = 1;

        #region Checked_Properties

        private bool? _checkedLeft = true;

        private bool? _checkedRight = false;

        private bool? _isScanPanelChecked = false;

        private bool? _isAssistedAddScanPanelChecked = false;

        private bool? _isReplaceScanPanelChecked = false;

        private bool? _isAssistedReplaceScanPanelChecked = false;

        private bool? _isAfterScanCorrectionPanelChecked = false;

        private bool? _isRotatePanelChecked = false;

        private bool? _isRotateNegative90PanelChecked = false;

        private bool? _isRotate180PanelChecked = false;

        private bool? _isEditPanelChecked = false;

        private bool? _isCutPanelChecked = false;

        private bool? _isCopyPanelChecked = false;

        private bool? _isPastePanelChecked = false;

        private bool? _isSplitDocPanelChecked = false;

        private bool? _isMergeDocPanelChecked = false;

        private bool? _isMarkPanelChecked = false;

        private bool? _isUnmarkPanelChecked = false;

        private bool? _isUndoRedoPanelChecked = false;

        private bool? _isRedoPanelChecked = false;

        private bool? _isBrowsePanelChecked = false;

        private bool? _isThumbnailPanelChecked = false;

        private bool? _isFullPagePanelChecked = false;

        private bool? _isTwoPagePanelChecked = false;

        private bool? _isFitToScalePanelChecked = false;

        private bool? _isFitToWidthPanelChecked = false;

        private bool? _isFitToWholePanelChecked = false;

        private bool? _isFilterOffPanelChecked = false;

        private bool? _isMultifeedPanelChecked = false;

        private bool? _isAIQCPanelChecked = false;

        private bool? _isBlankPagePanelChecked = false;

        private bool? _isMarkViewPanelChecked = false;

        private bool? _isUnindexedPanelChecked = false;

        private bool? _isDisplaySharp1PanelChecked = false;

        private bool? _isDisplaySharp2PanelChecked = false;

        private bool? _isDisplaySharp3PanelChecked = false;

        private bool? _isFilePanelChecked = false;

        private bool? _isPrintPanelChecked = false;

        private bool txtWrappingWrapOverFlow = true;
        #endregion


        #region DisplaySharpButtonMenu
        private string _displaySharp1Color = Utilities.GetToolBarDisplaySharpIconPath(DocumentTypeBean.PIXEL_TYPE_KIND.BIN, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);  
        private string _displaySharp2Color = Utilities.GetToolBarDisplaySharpIconPath(DocumentTypeBean.PIXEL_TYPE_KIND.BIN, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);
        private string _displaySharp3Color = Utilities.GetToolBarDisplaySharpIconPath(DocumentTypeBean.PIXEL_TYPE_KIND.BIN, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF);
        #endregion

        #region BordercolorSetting
        /// <summary>
        /// Aiqc Error Color
        /// </summary>
        private string borderColor1Aiqc = "#D9E021";  
        /// <summary>
        /// UserMark Error Color
        /// </summary>
        private string borderColor1UserMark = "#F7931E";
        /// <summary>
        /// Multifeed Error Color
        /// </summary>
        private string borderColor1Multifeed = "#c1272d";
        /// <summary>
        /// BlankPage Error Color
        /// </summary>
        private string _borderColor1BlankPage = "#000000";
        #endregion

        #region ContextMenu

        private string _deletemenuItem = Strings.ButtonDelete;//Delete

        private string _deletemenuItemShortcut = string.Empty;

        private string _cutmenuItemShortcut = string.Empty;

        private string _cutmenuItem = Strings.ButtonLiteralCut;

        private string _copymenuItem =Strings.ButtonLiteralCopy;

        private string _copymenuItemShortcut = string.Empty;

        private string _pastemenuItem = Strings.ButtonLiteralPaste;

        private string _pastemenuItemShortcut = string.Empty;

        private string _literalSmallermenuItem = Strings.ButtonLiteralSmaller;

        private string _literalSmallermenuItemShortcut = string.Empty;

        private string _literalLargermenuItem = Strings.ButtonLiteralLarger;

        private string _literalLargermenuItemShortcut = string.Empty;

        private string _prevPagemenuItem = Strings.LabelPrevPage;//Previous Page

        private string _prevPagemenuItemShortcut = string.Empty;

        private string _nextPagemenuItem = Strings.LabelNextPage;//Next Page

        private string _nextPagemenuItemShortcut = string.Empty;

        private string _prevDocPagemenuItem = Strings.LabelPrevDocPage;//Previous Doc

        private string _prevDocPagemenuItemShortcut = string.Empty;

        private string _nextDocPagemenuItem = Strings.LabelNextDocPage;//Next Doc

        private string _nextDocPagemenuItemShortcut = string.Empty;

        #endregion

        #region ToolTips

        private string _toolTipDeleteShortcut = Strings.ToolTipDelete;

        private string _toolTipCutShortcut = Strings.ToolTipCut;

        private string _toolTipCopyShortcut = Strings.ToolTipCopy;

        private string _toolTipPasteShortcut = Strings.ToolTipPaste;

        private string _toolTipUndoShortcut = Strings.ToolTipUndo;

        private string _toolTipRedoShortcut = Strings.ToolTipRedo;

        #endregion

        #region Button_Enabled

        private bool? _isAddScanEnabled = false;

        private bool? _isAssistedAddScanEnabled = false;

        private bool? _isReplaceScanEnabled = false;

        private bool? _isAssistedReplaceScanEnabled = false;

        private bool? _isAfterScanCorrectionEnabled = true;

        private bool? _isRotate90Enabled = true;

        private bool? _isRotateNegative90Enabled = true;

        private bool? _isRotate180Enabled = true;

        private bool? _isDeleteEnabled = true;

        private bool? _isCutEnabled = true;

        private bool? _isCopyEnabled = true;

        private bool? _isSplitDocEnabled = false;

        private bool? _isMergeDocEnabled = false;

        private bool? _isMarkEnabled = false;

        private bool? _isUnmarkEnabled = false;

        private bool? _isUndoEnabled = false;

        private bool? _isRedoEnabled = false;

        private bool? _isBrowseEnabled = true;

        private bool? _isThumbnailViewEnabled = true;

        private bool? _isFullPageViewEnabled = true;

        private bool? _isTwoPageViewEnabled = false;

        private bool? _isFitToScaleEnabled = true;

        private bool? _isFitToWidthEnabled = true;

        private bool? _isFitToWholeEnabled = true;

        private bool? _isMagnifierEnabled = true;

        private bool? _isZoomOnRectangleEnabled = true;

        private bool? _isFilterOffEnabled = true;

        private bool? _isMultifeedViewEnabled = false;

        private bool? _isAIQCViewEnabled = false;

        private bool? _isBlankPageViewEnabled = false;

        private bool? _isMarkViewEnabled = false;

        private bool? _isUnIndexedViewEnabled = false;

        private bool? buttonEnabledSharp1 = true;

        private bool? buttonEnabledSharp2 = true;

        private bool? buttonEnabledSharp3 = true;

        private bool? _isInsertFileEnabled = true;

        private bool? _isprintEnabled = true;

        private bool? _isCompleteBatchEnabled = true;

        private bool? _isSuspendBatchOpenEnabled = true;

        private bool? _isCancelBatchEnabled = true;

        #region TooltipStr

        private string _completeBatchName = string.Empty;

        private string _cancelBatchName = string.Empty;

        #endregion

        #endregion

        #region ComboButton_Enabled

        private bool? _buttonEnabled = true;

        private bool? _isMinusEnabled = true;

        private bool? _isPlusEnabled = true;

        #endregion
		#endregion 

		#region Command

		public ICommand CancelBatchCommand
		{
			get
			{
				return new RelayCommand(param => CancelBatch(),null);
			}
		}

		public ICommand SuspendBatchCommand
		{
			get
			{
				return new RelayCommand(param => SuspendBatch(), null);
			}
		}

		#endregion

		#region Constructor

		public ScanTwoPageViewModel() { }

		public ScanTwoPageViewModel(bool bLoaded)
		{
			LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
			try
			{
				Initial();
				if (!GetDocumentInfo())
				{
					string message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
					Utilities.Instance.PSCMessageBox(message, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
					WorkSpaceInstance.Instance.RestoreJob(false);
					return;
				}
			}
			catch (Exception exp)
			{
				string message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
				Utilities.Instance.PSCMessageBox(message, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
				LoggerPSC.Default.Error(string.Format("Failed to Load ScanTwoPageViewModel.{0}", exp.Message));
				WorkSpaceInstance.Instance.RestoreJob(false);
				return;
			}
			finally
			{
				LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
			}
		}

		#endregion Constructor

		private void Initial()
		{
			LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
			try
			{
				IsStyleChange = GlobalVariablesModel.LANGUAGESTYLE.m_bStyleChange;

                if (GlobalVariablesModel.LANGUAGESTYLE.m_bRussianStyle)
                {
                    TxtWrappingWrapOverFlow = false;
                }
                else
                {
                    TxtWrappingWrapOverFlow = true;
                }
			}
			catch (Exception e)
			{
				LoggerPSC.Default.Error(string.Format("Failed to Initial.ErrorCode:{0}", e.Message));
			}
			LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
		}

		public void ShortcutKeyInitial()
		{
			LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
			try
			{
				string tempShortcutKey;
				if (GlobalVariablesModel.settings.shortcutToolbarList != null && GlobalVariablesModel.settings.shortcutToolbarList.Count > 0)
				{
					foreach (ShortcutInfo si in GlobalVariablesModel.settings.shortcutToolbarList)
					{
						tempShortcutKey = Utilities.Instance.HotKeyToString(si.strShortcutKey);
						if (si.strEnglishFunctionItem.Equals("Undo"))
						{
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								ToolTipUndoShortcut = string.Format(ToolTipUndoShortcut + " " + Strings.TooltipShortcutCommon, tempShortcutKey);
							}
							continue;
						}
						else if (si.strEnglishFunctionItem.Equals("Redo"))
						{
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								ToolTipRedoShortcut = string.Format(ToolTipRedoShortcut + " " + Strings.TooltipShortcutCommon, tempShortcutKey);
							}
							continue;
						}
						else if (si.strEnglishFunctionItem.Equals("Copy"))
						{
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								CopymenuItemShortcut = tempShortcutKey;
								ToolTipCopyShortcut = string.Format(ToolTipCopyShortcut + " " + Strings.TooltipShortcutCommon, tempShortcutKey);
							}
							continue;
						}
						else if (si.strEnglishFunctionItem.Equals("Paste"))
						{
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								PastemenuItemShortcut = tempShortcutKey;
								ToolTipPasteShortcut = string.Format(ToolTipPasteShortcut + " " + Strings.TooltipShortcutCommon, tempShortcutKey);
							}
							continue;
						}
						else if (si.strEnglishFunctionItem.Equals("Cut"))
						{
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								CutmenuItemShortcut = tempShortcutKey;
								ToolTipCutShortcut = string.Format(ToolTipCutShortcut + " " + Strings.TooltipShortcutCommon, tempShortcutKey);
							}
							continue;
						}
						else if (si.strEnglishFunctionItem.Equals("Delete"))
						{
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								DeletemenuItemShortcut = tempShortcutKey;
								ToolTipDeleteShortcut = string.Format(ToolTipDeleteShortcut + " " + Strings.TooltipShortcutCommon, tempShortcutKey);
							}
							continue;
						}
						else if (si.strEnglishFunctionItem.Equals("Zoom In"))
						{
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								LiteralLargermenuItemShortcut = tempShortcutKey;
							}
							continue;
						}
						else if (si.strEnglishFunctionItem.Equals("Zoom Out"))
						{
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								LiteralSmallermenuItemShortcut = tempShortcutKey;
							}
							continue;
						}
						else if (si.strEnglishFunctionItem.Equals("Previous Page"))
						{
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								PrevPagemenuItemShortcut = tempShortcutKey;
							}
							continue;
						}
						else if (si.strEnglishFunctionItem.Equals("Next Page"))
						{
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								NextPagemenuItemShortcut = tempShortcutKey;
							}
							continue;
						}
					}
				}
				if (GlobalVariablesModel.settings.shortcutFieldPanelList != null && GlobalVariablesModel.settings.shortcutFieldPanelList.Count > 0)
				{
					if (WorkSpaceInstance.Instance.CheckIsExistField())
					{
						foreach (ShortcutInfo si in GlobalVariablesModel.settings.shortcutFieldPanelList)
						{
							tempShortcutKey = Utilities.Instance.HotKeyToString(si.strShortcutKey);
							if (!tempShortcutKey.Equals(Strings.SettingDialogHotKeyNothing))
							{
								if (si.strEnglishFunctionItem.Equals("Previous Doc"))
								{
									PrevDocPagemenuItemShortcut = tempShortcutKey;
								}
								else if (si.strEnglishFunctionItem.Equals("Next Doc"))
								{
									NextDocPagemenuItemShortcut = tempShortcutKey;
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				LoggerPSC.Default.Error(string.Format("Failed to ShortcutKeyInitial.ErrorCode:{0}", e.Message));
			}
			LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
		}

		private bool GetDocumentInfo()
		{
			LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
			try
			{
				ReleaseSettingsInfo releaseSettingsInfoObj;
				if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
				{
					releaseSettingsInfoObj = GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo;
				}
				else
				{
					releaseSettingsInfoObj = GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
				}
				if (!CommonFunc.IsAssistedScanEnableFromReleaseSettings(releaseSettingsInfoObj))
				{
					m_bHasCheckedAssistedScan = true;
					this.assistedScanEnabled = false;
					this.IsAssistedAddScanEnabled = false;
					this.IsAssistedReplaceScanEnabled = false;
				}

                DisplaySharpColorList = WorkSpaceInstance.Instance.GetDisPlaySharp1Color();
                SetDisplaySharpButtonColor();
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE oldSwitchByCodeSheetMode;
                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    oldSwitchByCodeSheetMode = GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode;
                }
                else
                {
                    oldSwitchByCodeSheetMode = GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                }
                if (!WorkSpaceInstance.Instance.GetOldMaxMultiStream(releaseSettingsInfoObj, oldSwitchByCodeSheetMode))
                {
                    return false;
                }
                GlobalVariablesModel.m_bIsJobEditting = true;
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to LoadXmlDocument."), ex);
				return false;
			}
			finally
			{
				LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
			}

			return true;
		}
	}
}
