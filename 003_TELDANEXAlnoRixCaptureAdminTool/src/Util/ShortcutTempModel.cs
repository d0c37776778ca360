/*
 * Holds the default keyboard shortcut table. ShortcutTempInfo is one entry: a numeric category, an
 * English name, a localized name and a key string. ShortcutTempModel builds seven lists, one for
 * each category 0 to 6. The constructor adds the entries in display order through SetShortcutList,
 * which routes each entry to the list for its category.
 */
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
#region ショートカットClassディフォールト
    /// <summary>
    /// ショートカットキーワード
    /// </summary>
	public class ShortcutTempInfo
	{
        /// <summary>
        /// 機能カテゴリ
        /// </summary>
        public int iCategory
        {
            get;
            set;
        }

        /// <summary>
        /// 機能項目(英語)
        /// </summary>
        public string strEnglishFunctionItem
        {
            get;
            set;
        }

        /// <summary>
        /// 機能項目(翻訳)
        /// </summary>
        public string strFunctionItem
        {
            get;
            set;
        }

        /// <summary>
        /// ショートカットキー
        /// </summary>
        public string strShortcutKey
        {
            get;
            set;
        }

        /// <summary>
        /// ショートカットキー（表示用）
        /// </summary>
        public string strShortcutShowKey
        {
            get
            {

                // Computed on every read from strShortcutKey through
                // CommonFunc.HotKeyToShowString, with the localized SettingDialogHotKeyNothing
                // text passed as the second argument; it has no setter and nothing is stored.
                return CommonFunc.HotKeyToShowString(strShortcutKey, Strings.SettingDialogHotKeyNothing);
            }
        }

        /// <summary>
        /// 指定のショートカット情報を複製する
        /// </summary>
        /// <param name="md">複製元</param>
        /// <returns>複製されたショートカット情報</returns>
        public ShortcutTempInfo CopyClass(ShortcutTempInfo md)
        {
            // Builds a new entry from md's four stored properties, and the receiving instance
            // itself is not read. The display key needs no copying because it is derived from
            // strShortcutKey.
            return new ShortcutTempInfo
            {
                iCategory = md.iCategory,
                strEnglishFunctionItem = md.strEnglishFunctionItem,
                strFunctionItem = md.strFunctionItem,
                strShortcutKey = md.strShortcutKey
            };
        }
	}

	/// <summary>
	/// ショートカットTemplModel
	/// </summary>
	public class ShortcutTempModel
	{
		public ShortcutTempModel()
		{
            // Each list must be created before the first SetShortcutList call for its category,
            // because SetShortcutList adds to the property directly. The constructor keeps that
            // order category by category.
            shortcutConfigList = new List<ShortcutTempInfo>();
            SetShortcutList(0, "New", Strings.LabelSKNewProfile, "Ctrl + N");

            SetShortcutList(0, "Edit", Strings.btnEditDoc, "Ctrl + E");

            // The same key string may appear in several categories, as Ctrl + C does here and
            // again for Copy in category 2. The lists are independent and nothing checks for
            // clashes.
            SetShortcutList(0, "Clone", Strings.ButtonRef, "Ctrl + C");

            SetShortcutList(0, "Delete", Strings.ButtonDelete, "Delete");


            shortcutBatchManagerList = new List<ShortcutTempInfo>();
            SetShortcutList(1, "Edit", Strings.btnEditDoc, "F2");

            SetShortcutList(1, "Delete", Strings.ButtonDelete, "Delete");


            shortcutToolbarList = new List<ShortcutTempInfo>();
            SetShortcutList(2, "Copy", Strings.ButtonLiteralCopy, "Ctrl + C");

            SetShortcutList(2, "Paste", Strings.ButtonLiteralPaste, "Ctrl + V");

            SetShortcutList(2, "Cut", Strings.ButtonLiteralCut, "Ctrl + X");

            SetShortcutList(2, "Delete", Strings.ButtonDelete, "Delete");

            SetShortcutList(2, "Undo", Strings.ButtonLiteralUndo, "Ctrl + Z");

            SetShortcutList(2, "Redo", Strings.ButtonLiteralRedo, "Ctrl + Y");

            SetShortcutList(2, "Zoom In", Strings.ButtonLiteralLarger, "Ctrl + OemPlus");

            SetShortcutList(2, "Zoom Out", Strings.ButtonLiteralSmaller, "Ctrl + OemMinus");

            SetShortcutList(2, "Previous Page", Strings.LabelPrevPage, "Ctrl + PageUp");

            SetShortcutList(2, "Next Page", Strings.LabelNextPage, "Ctrl + Next");

            shortcutImageOperationList = new List<ShortcutTempInfo>();
            SetShortcutList(3, "Select All Image", Strings.LabelSKSelcetAllImage, "Ctrl + A");


            shortcutFieldPanelList = new List<ShortcutTempInfo>();
            SetShortcutList(4, "Next Doc", Strings.LabelNextDocPage, "Enter");

            SetShortcutList(4, "Previous Doc", Strings.LabelPrevDocPage, "Shift + Enter");

            SetShortcutList(4, "Last Doc", Strings.LabelSKLastDoc, "Ctrl + Next");

            SetShortcutList(4, "First Doc", Strings.LabelSKFirstDoc, "Ctrl + PageUp");

            //Open choice list
            if (Utilities.GetPSCProudctType() == PSCLicense.PSCProductType.IPPIX)
            {
                // Added only for the IPPIX product type, placed after First Doc. Category 4
                // therefore has six entries for that product and five otherwise.
                SetShortcutList(4, "Open Choice List", Strings.LabelSKOpenCL, "Ctrl + F");
            }

            SetShortcutList(4, "Switch between viewer and field panel", Strings.LabelSKSwitchViewer, "Ctrl + Tab");

            shortcutDrawZoneList = new List<ShortcutTempInfo>();
            SetShortcutList(5, "Zoom In", Strings.ButtonLiteralLarger, "Z");

            SetShortcutList(5, "Zoom Out", Strings.ButtonLiteralSmaller, "Shift + Z");

            SetShortcutList(5, "Select current zone", Strings.LabelSKSelectCurrentZone, "Alt + Z");

            SetShortcutList(5, "Select all zones", Strings.LabelSKSelectAllZones, "Ctrl + A");

            SetShortcutList(5, "Get out of draw zone mode", Strings.LabelSKGetOutDrawZone, "Escape");

            shortcutIndexBatchOperationList = new List<ShortcutTempInfo>();
            SetShortcutList(6, "Complete Batch", Strings.btnCompleteBatch, "Ctrl + Enter");

            SetShortcutList(6, "Suspend Batch", Strings.ButtonSuspend, "Ctrl + S");

            SetShortcutList(6, "Cancel Batch", Strings.btnCancelBatch, "Ctrl + Delete");
		}

        /// <summary>
        /// Routes by category: 0 to the profile list, 1 to batch manager, 2 to toolbar, 3 to image
        /// operations, 4 to field panel, 5 to draw zone and 6 to index batch operations. An entry
        /// with any other category is created and then dropped without error.
        /// </summary>
        private void SetShortcutList(int iCategory, string strEngFunctionItem, string strFunctionItem, string strDefaultShortcut)
		{
			var shortcutInfo = new ShortcutTempInfo();
			shortcutInfo.iCategory = iCategory;
			shortcutInfo.strEnglishFunctionItem = strEngFunctionItem;
			shortcutInfo.strFunctionItem = strFunctionItem;
			shortcutInfo.strShortcutKey = strDefaultShortcut;

			if (iCategory == 0)
			{
				shortcutConfigList.Add(shortcutInfo);
			}
			else if (iCategory == 1)
			{
				shortcutBatchManagerList.Add(shortcutInfo);
			}
			else if (iCategory == 2)
			{
				shortcutToolbarList.Add(shortcutInfo);
			}
			else if (iCategory == 3)
			{
				shortcutImageOperationList.Add(shortcutInfo);
			}
			else if (iCategory == 4)
			{
				shortcutFieldPanelList.Add(shortcutInfo);
			}
			else if (iCategory == 5)
			{
				shortcutDrawZoneList.Add(shortcutInfo);
			}
			else if (iCategory == 6)
			{
				shortcutIndexBatchOperationList.Add(shortcutInfo);
			}
		}

        /// <summary>
        /// プロフィール管理
        /// </summary>
        public List<ShortcutTempInfo> shortcutConfigList
        {
            // Category 0 list. The setter lets callers replace a whole list after construction,
            // and SetShortcutList is not called again afterwards.
            get;
            set;
        }

        /// <summary>
        /// バッチ管理
        /// </summary>
        public List<ShortcutTempInfo> shortcutBatchManagerList
        {
            get;
            set;
        }

        /// <summary>
        /// ツールバー
        /// </summary>
        public List<ShortcutTempInfo> shortcutToolbarList
        {
            get;
            set;
        }

        /// <summary>
        /// イメージ操作
        /// </summary>
        public List<ShortcutTempInfo> shortcutImageOperationList
        {
            get;
            set;
        }

        /// <summary>
        /// フィールド操作
        /// </summary>
        public List<ShortcutTempInfo> shortcutFieldPanelList
        {
            get;
            set;
        }

        /// <summary>
        /// ドロー操作   
        /// </summary>
        public List<ShortcutTempInfo> shortcutDrawZoneList
        {
            get;
            set;
        }

        /// <summary>
        /// インデックス画面バッチ操作
        /// </summary>
        public List<ShortcutTempInfo> shortcutIndexBatchOperationList
        {
            get;
            set;
        }
	}
    #endregion
}
