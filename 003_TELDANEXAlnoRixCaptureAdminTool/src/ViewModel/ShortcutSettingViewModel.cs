/*
 * Edits keyboard shortcuts in a panel embedded in a SettingsUsabilityView, keeping seven staged
 * lists, one per category index 0 to 6, apart from the live lists in Utilities.m_PSCSettings.
 * SetShortcutListView fills CategorySelectedItems for the grid from the staged list of the chosen
 * category, and SetList changes the selected row's key before SetTempList writes the whole
 * category back. OK copies staged keys into the settings lists by position and name, clears
 * clashing "Open Choice List" keys, empties the staged lists and closes the panel. Cancel closes
 * without copying, and Default reloads the staged lists from a new ShortcutTempModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows;

using TELDANEX.AlnoRix.Capture.AdminTool.View;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.Storage.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    public class ShortcutSettingViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Weak reference so the view model does not keep the shortcut view alive; the getter
        /// yields null once the view is collected, which is why BtnOkCmd, BtnCancelCmd and
        /// BtnDefaultCmd test it before use.
        /// </summary>
        private WeakReference _viewHolder;
        public ShortcutSetting view
        {
            get {
                if (_viewHolder == null || _viewHolder.IsAlive == false)
                {
                    return null;
                }
                return _viewHolder.Target as ShortcutSetting; }
            set {
                if (value == null)
                {
                 _viewHolder = null;
                }
                else
                {
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        #region 登録
        /// <summary>
        /// Shared by all three command properties; each getter builds a new RelayCommand and stores
        /// it here, so the field holds only the command most recently read.
        /// </summary>
        private RelayCommand _Command;
        public ICommand btnOkCmd
        {
            get
            {
                _Command = new RelayCommand((param) => this.BtnOkCmd());
                return _Command;
            }
        }

        /// <summary>
        /// Staged edits for category 0; the seven lists follow the category order 0 to 6 used by
        /// SetShortcutListView and SetTempList, and only BtnOkCmd writes them into the settings.
        /// </summary>
        public List<ShortcutTempInfo> newShortcutConfigList = new List<ShortcutTempInfo>();
        public List<ShortcutTempInfo> newShortcutBatchManagerList = new List<ShortcutTempInfo>();
        public List<ShortcutTempInfo> newShortcutToolbarList = new List<ShortcutTempInfo>();
        public List<ShortcutTempInfo> newShortcutImageOperationList = new List<ShortcutTempInfo>();
        public List<ShortcutTempInfo> newShortcutFieldPanelList = new List<ShortcutTempInfo>();
        public List<ShortcutTempInfo> newShortcutDrawZoneList = new List<ShortcutTempInfo>();
        public List<ShortcutTempInfo> newshortcutIndexBatchOperationList = new List<ShortcutTempInfo>();
 
        /// <summary>
        /// OKボタンクリック時
        /// </summary>
        private void BtnOkCmd()
        {
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // A category with nothing staged is skipped, so its settings keys stay as they
                // are.
                if (this.newShortcutConfigList != null && this.newShortcutConfigList.Count > 0)
                {
                    // With false, keys flow from the staged list into the settings list;
                    // strTempInfo only fills the ref parameter and is not touched in this mode.
                    this.ChangeShortcutListKey(this.newShortcutConfigList, Util.Utilities.m_PSCSettings.shortcutConfigList, ref strTempInfo, false);
                    // Clearing after the copy means a second OK without new edits applies nothing
                    // for this category.
                    this.newShortcutConfigList.Clear();
                }
                if (this.newShortcutBatchManagerList != null && this.newShortcutBatchManagerList.Count > 0)
                {
                    this.ChangeShortcutListKey(this.newShortcutBatchManagerList, Util.Utilities.m_PSCSettings.shortcutBatchManagerList, ref strTempInfo, false);
                    this.newShortcutBatchManagerList.Clear();
                }
                if (this.newShortcutToolbarList != null && this.newShortcutToolbarList.Count > 0)
                {
                    this.ChangeShortcutListKey(this.newShortcutToolbarList, Util.Utilities.m_PSCSettings.shortcutToolbarList, ref strTempInfo, false);
                    this.newShortcutToolbarList.Clear();
                }
                if (this.newShortcutImageOperationList != null && this.newShortcutImageOperationList.Count > 0)
                {
                    this.ChangeShortcutListKey(this.newShortcutImageOperationList, Util.Utilities.m_PSCSettings.shortcutImageOperationList, ref strTempInfo, false);
                    this.newShortcutImageOperationList.Clear();
                }
                if (this.newShortcutFieldPanelList != null && this.newShortcutFieldPanelList.Count > 0)
                {
                    this.ChangeShortcutListKey(this.newShortcutFieldPanelList, Util.Utilities.m_PSCSettings.shortcutFieldPanelList, ref strTempInfo, false);
                    // ChangeShortcutListKey skipped the settings "Open Choice List" entry for
                    // products other than PSC_CAPTURE, so that entry keeps its old key; this check
                    // resets it to "None" when it now clashes with a staged key.
                    this.CheckShortcutListKey(this.newShortcutFieldPanelList);
                    this.newShortcutFieldPanelList.Clear();
                }
                if (this.newShortcutDrawZoneList != null && this.newShortcutDrawZoneList.Count > 0)
                {
                    this.ChangeShortcutListKey(this.newShortcutDrawZoneList, Util.Utilities.m_PSCSettings.shortcutDrawZoneList, ref strTempInfo, false);
                    this.newShortcutDrawZoneList.Clear();
                }
                if (this.newshortcutIndexBatchOperationList != null && this.newshortcutIndexBatchOperationList.Count > 0)
                {
                    this.ChangeShortcutListKey(this.newshortcutIndexBatchOperationList, Util.Utilities.m_PSCSettings.shortcutIndexBatchOperationList, ref strTempInfo, false);
                    // The same clash check for index batch operations, again against the settings
                    // field panel list rather than the index batch list.
                    this.CheckShortcutListKey(this.newshortcutIndexBatchOperationList);
                    this.newshortcutIndexBatchOperationList.Clear();
                }
                // After applying, the hosting SettingsUsabilityView is found by walking up from
                // this view; collapsing its background and shortcut panel and clearing its
                // container closes this panel.
                if (null != this.view)
                {
                    this.usabilityView = Util.Utilities.SearchParentItem<SettingsUsabilityView>(this.view);
                    if (null != this.usabilityView)
                    {
                        this.usabilityView.VM.BackgroudShow = System.Windows.Visibility.Collapsed;
                        this.usabilityView.VM.ShowShortcutSetting = System.Windows.Visibility.Collapsed;
                        this.usabilityView.ShortcutSettingView.Children.Clear();
                    }
                }
            }
            catch (Exception e)
            {
                // An exception here stops the remaining categories, but failures inside
                // ChangeShortcutListKey are logged there and do not reach this handler.
                LoggerPSC.Default.Error(string.Format("Failed to BtnOkCmd.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }//終るメソッド

        /// <summary>
        /// Pairs two lists of one category by position, with an index per list, and copies a key
        /// only where the English function names at the paired positions match; rows whose names
        /// differ keep their keys. For products other than PSC_CAPTURE an "Open Choice List" entry
        /// in secondList is stepped over, so firstList lines up with secondList minus that entry.
        /// With bValue true keys flow from secondList into firstList and firstList entries are
        /// appended to firstTempList; with false keys flow from firstList into secondList.
        /// Exceptions are logged and not rethrown.
        /// </summary>
        public void ChangeShortcutListKey(List<ShortcutTempInfo> firstList, List<ShortcutInfo> secondList, ref List<ShortcutTempInfo> firstTempList, Boolean bValue)
        {
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (bValue)
                {
                    int i = 0;
                    int j = 0;
                    while( i < firstList.Count )
                    {
                        // Example, non-capture product: secondList [A, Open Choice List, B],
                        // firstList [A, B]. At i=1, j=1 hits Open Choice List and moves to 2, so B
                        // is compared with B. The j+1 bound keeps j inside secondList when that
                        // entry is last.
                        if( secondList[j].strEnglishFunctionItem.Equals("Open Choice List") &&
                            Util.Utilities.GetPSCProudctType() != PSCLicense.PSCProductType.PSC_CAPTURE &&
                            secondList.Count > (j+1) )
                        {
                            j++;
                        }
                        if (firstList[i].strEnglishFunctionItem.Equals(secondList[j].strEnglishFunctionItem))
                        {
                            firstList[i].strShortcutKey = secondList[j].strShortcutKey;
                        }
                        i++;
                        j++;
                    }

                    // Each entry goes through CopyClass before it is added; firstTempList is not
                    // cleared first, so repeated calls append to what it already holds.
                    foreach (var shortcutTempInfo in firstList)
                    {
                        ShortcutTempInfo info = shortcutTempInfo.CopyClass(shortcutTempInfo);
                        firstTempList.Add(info);
                    }
                }
                else
                {
                    int i = 0;
                    int j = 0;
                    while( i < secondList.Count )
                    {
                        // Example, non-capture product: secondList [A, Open Choice List, B],
                        // firstList [A, B]. At i=1 j drops from 1 to 0 and the trailing j++
                        // returns it to 1, so that entry keeps its key and B at i=2 pairs with
                        // firstList[1].
                        if( secondList[i].strEnglishFunctionItem.Equals("Open Choice List") &&
                            Util.Utilities.GetPSCProudctType() != PSCLicense.PSCProductType.PSC_CAPTURE )
                        {
                            j--;
                        }
                        else if( firstList.Count > j && secondList[i].strEnglishFunctionItem.Equals(firstList[j].strEnglishFunctionItem) )
                        {
                                secondList[i].strShortcutKey = firstList[j].strShortcutKey;
                        }
                        i++;
                        j++;
                    }
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ChangeShortcutListKey.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region 戻る
        public ICommand btnCancelCmd
        {
            get
            {
                _Command = new RelayCommand((param) => this.BtnCancelCmd());
                return _Command;
            }
        }
        /// <summary>
        /// Closes the panel the same way as OK but copies nothing into the settings; the staged
        /// lists are not cleared here.
        /// </summary>
        private void BtnCancelCmd()
        {
            if (null != this.view)
            {
                this.usabilityView = Util.Utilities.SearchParentItem<SettingsUsabilityView>(this.view);
                if (null != this.usabilityView)
                {
                    this.usabilityView.VM.BackgroudShow = System.Windows.Visibility.Collapsed;
                    this.usabilityView.VM.ShowShortcutSetting = System.Windows.Visibility.Collapsed;
                    this.usabilityView.ShortcutSettingView.Children.Clear();
                }
            }
        }//終るメソッド
        #endregion


        #region デフォルト
        public ICommand btnDefaultCmd
        {
            get
            {
                _Command = new RelayCommand((param) => this.BtnDefaultCmd());
                return _Command;
            }
        }

        /// <summary>
        /// Has no backing field: it is recomputed on each read from _strShortcutInput through
        /// CommonFunc.HotKeyToShowString with the localized nothing label, so the strShortcutInput
        /// setter raises its change notification.
        /// </summary>
        public string strShortcutInputShowKey
        {
            get
            {
                return CommonFunc.HotKeyToShowString(_strShortcutInput, Strings.SettingDialogHotKeyNothing);
            }
        }

        private string _strShortcutInput = string.Empty; 
        public string strShortcutInput
        {
            get { return _strShortcutInput; }
            set
            {
                // The localized nothing label and an empty string are both stored as
                // CommonFunc.INPUT_NOTHING; the field starts as an empty string until the first
                // set.
                if (value.Equals(Strings.SettingDialogHotKeyNothing) || string.IsNullOrEmpty(value))
                {
                    _strShortcutInput = CommonFunc.INPUT_NOTHING;
                }
                else
                {
                    _strShortcutInput = value;
                }
                OnPropertyChanged("strShortcutInputShowKey");     
            }
        }

        static ShortcutSettingViewModel()
        {
        }

        private string _strShortcutWarningText = string.Empty;
        public string strShortcutWarningText
        {
            get { return _strShortcutWarningText; }
            set
            {
                _strShortcutWarningText = value;
                OnPropertyChanged("strShortcutWarningText");
            }
        }

        /// <summary>
        /// Rows shown in the grid for the selected category; the auto-property raises no
        /// notification, so SetShortcutListView and SetList raise it by name after changing it.
        /// </summary>
        public ObservableCollection<ShortcutTempInfo> CategorySelectedItems { get; set; }

        private bool _isInPutTextBoxEnable;
        public bool IsInPutTextBoxEnable
        {
            get { return _isInPutTextBoxEnable; }
            set { _isInPutTextBoxEnable = value; OnPropertyChanged("IsInPutTextBoxEnable"); }
        }

        private WeakReference _viewHolder2;
        /// <summary>
        /// Weak reference to the hosting SettingsUsabilityView, set by BtnOkCmd and BtnCancelCmd
        /// from a search up the view tree just before they close the panel.
        /// </summary>
        public SettingsUsabilityView usabilityView
        {
            get
            {
                if (_viewHolder2 == null || _viewHolder2.IsAlive == false)
                {
                    return null;
                }
                return _viewHolder2.Target as SettingsUsabilityView;
            }
            set
            {
                if (value == null)
                {
                    _viewHolder2 = null;
                }
                else
                {
                    _viewHolder2 = new WeakReference(value);
                }
            }
        }
        /// <summary>
        /// Gets entries appended only when ChangeShortcutListKey runs with bValue true; BtnOkCmd
        /// passes false, so OK leaves it as it is.
        /// </summary>
        public List<ShortcutTempInfo> strTempInfo = new List<ShortcutTempInfo>();

        public ShortcutSettingViewModel() : base()
        {
        }
        /// <summary>
        /// デフォルトボタンクリック時
        /// </summary>
        private void BtnDefaultCmd()
        {
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Defaults replace only the staged lists; the settings change only when OK copies
                // them over, so Cancel after Default leaves the settings as they were.
                this.newShortcutConfigList.Clear();
                this.newShortcutBatchManagerList.Clear();
                this.newShortcutToolbarList.Clear();
                this.newShortcutImageOperationList.Clear();
                this.newShortcutFieldPanelList.Clear();
                this.newShortcutDrawZoneList.Clear();
                this.newshortcutIndexBatchOperationList.Clear();

                ShortcutTempModel tTempModelInfo = new ShortcutTempModel();

                this.newShortcutConfigList.AddRange(tTempModelInfo.shortcutConfigList);
                this.newShortcutBatchManagerList.AddRange(tTempModelInfo.shortcutBatchManagerList);
                this.newShortcutToolbarList.AddRange(tTempModelInfo.shortcutToolbarList);
                this.newShortcutImageOperationList.AddRange(tTempModelInfo.shortcutImageOperationList);
                this.newShortcutFieldPanelList.AddRange(tTempModelInfo.shortcutFieldPanelList);
                this.newShortcutDrawZoneList.AddRange(tTempModelInfo.shortcutDrawZoneList);
                this.newshortcutIndexBatchOperationList.AddRange(tTempModelInfo.shortcutIndexBatchOperationList);

                if (null != this.view)
                {
                    // Rebuilds the grid from the new defaults for whichever category is selected,
                    // then selects the first row so SetList has a valid SelectedIndex.
                    this.SetShortcutListView(this.view.CategoryItem.SelectedIndex);
                    this.view.ShortcutDataGrid.SelectedIndex = 0;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnDefaultCmd.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #endregion

        /// <summary>
        /// 表示データを設定する。
        /// </summary>
        /// <param name="iIndex"></param>
        public void SetShortcutListView(Int32 iIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // A new collection is created on every call, so the grid sees it only after the
                // OnPropertyChanged at the end; an index outside 0 to 6 leaves it empty.
                this.CategorySelectedItems = new ObservableCollection<ShortcutTempInfo>();

                if (iIndex == 0)
                {
                    foreach (var shortcutConfigList in this.newShortcutConfigList)
                    {
                        // Rows go through CopyClass before being shown; grid edits reach the
                        // staged list only when SetList calls SetTempList to replace its contents.
                        ShortcutTempInfo shortcutConfigLists = shortcutConfigList.CopyClass(shortcutConfigList); ;
                        this.CategorySelectedItems.Add(shortcutConfigLists);
                    }
                }
                else if (iIndex == 1)
                {
                    foreach (var shortcutBatchManagerList in this.newShortcutBatchManagerList)
                    {
                        ShortcutTempInfo shortcutBatchManagerLists = shortcutBatchManagerList.CopyClass(shortcutBatchManagerList); ;
                        this.CategorySelectedItems.Add(shortcutBatchManagerLists);
                    }
                }
                else if (iIndex == 2)
                {
                    foreach (var shortcutToolbarList in this.newShortcutToolbarList)
                    {
                        ShortcutTempInfo shortcutToolbarLists = shortcutToolbarList.CopyClass(shortcutToolbarList); ;
                        this.CategorySelectedItems.Add(shortcutToolbarLists);
                    }
                }
                else if (iIndex == 3)
                {
                    foreach (var shortcutImageOperationList in this.newShortcutImageOperationList)
                    {
                        ShortcutTempInfo shortcutImageOperationLists = shortcutImageOperationList.CopyClass(shortcutImageOperationList); ;
                        this.CategorySelectedItems.Add(shortcutImageOperationLists);
                    }
                }
                else if (iIndex == 4)
                {
                    foreach (var shortcutFieldPanelList in this.newShortcutFieldPanelList)
                    {
                        ShortcutTempInfo shortcutFieldPanelLists = shortcutFieldPanelList.CopyClass(shortcutFieldPanelList); ;
                        this.CategorySelectedItems.Add(shortcutFieldPanelLists);
                    }
                }
                else if (iIndex == 5)
                {
                    foreach (var shortcutDrawZoneList in this.newShortcutDrawZoneList)
                    {
                        ShortcutTempInfo shortcutDrawZoneLists = shortcutDrawZoneList.CopyClass(shortcutDrawZoneList); ;
                        this.CategorySelectedItems.Add(shortcutDrawZoneLists);
                    }
                }
                else if (iIndex == 6)
                {
                    foreach (var shortcutIndexBatchOperationList in this.newshortcutIndexBatchOperationList)
                    {
                        ShortcutTempInfo shortcutIndexBatchOperationLists = shortcutIndexBatchOperationList.CopyClass(shortcutIndexBatchOperationList); ;
                        this.CategorySelectedItems.Add(shortcutIndexBatchOperationLists);
                    }
                }
                this.OnPropertyChanged("CategorySelectedItems");
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetShortcutListView.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        
        /// <summary>
        /// リストを設定する
        /// </summary>
        /// <param name="strValue">値</param>
        public void SetList(String strValue)
        {
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Nothing happens when the selected row already has strValue. A null view or a
                // SelectedIndex of -1 throws at this line and is only logged.
                if (this.CategorySelectedItems[this.view.ShortcutDataGrid.SelectedIndex].strShortcutKey != strValue)
                {
                    List<ShortcutTempInfo> tempList = new List<ShortcutTempInfo>();

                    // The index is saved before Clear, because clearing the bound collection
                    // changes the grid's selection; it is restored after the rows are added back.
                    Int32 iFirstItemNum = this.view.ShortcutDataGrid.SelectedIndex;
                    tempList.AddRange(this.CategorySelectedItems);

                    // Clearing and re-adding the same rows raises collection notifications, so the
                    // grid redraws the row whose key changed.
                    this.CategorySelectedItems.Clear();
                    tempList[iFirstItemNum].strShortcutKey = strValue;

                    foreach (var shortcutTempInfo in tempList)
                    {
                        this.CategorySelectedItems.Add(shortcutTempInfo);
                    }

                    this.view.ShortcutDataGrid.SelectedIndex = iFirstItemNum;

                    // Writes the whole edited category back into its staged list, chosen by the
                    // first row's iCategory.
                    this.SetTempList(this.CategorySelectedItems);
                    this.OnPropertyChanged("CategorySelectedItems");
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetList.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 一時リストを設定する
        /// </summary>
        /// <param name="tempList">リスト</param>
        private void SetTempList(ObservableCollection<ShortcutTempInfo> tempList)
        {
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The first row's iCategory decides the target list for all rows. An empty
                // collection throws at tempList[0] and is logged, and an iCategory outside 0 to 6
                // changes nothing.
                if (tempList[0].iCategory == 0)
                {
                    this.newShortcutConfigList.Clear();
                    this.newShortcutConfigList.AddRange(tempList);
                }
                else if (tempList[0].iCategory == 1)
                {
                    this.newShortcutBatchManagerList.Clear();
                    this.newShortcutBatchManagerList.AddRange(tempList);
                }
                else if (tempList[0].iCategory == 2)
                {
                    this.newShortcutToolbarList.Clear();
                    this.newShortcutToolbarList.AddRange(tempList);
                }
                else if (tempList[0].iCategory == 3)
                {
                    this.newShortcutImageOperationList.Clear();
                    this.newShortcutImageOperationList.AddRange(tempList);
                }
                else if (tempList[0].iCategory == 4)
                {
                    this.newShortcutFieldPanelList.Clear();
                    this.newShortcutFieldPanelList.AddRange(tempList);
                }
                else if (tempList[0].iCategory == 5)
                {
                    this.newShortcutDrawZoneList.Clear();
                    this.newShortcutDrawZoneList.AddRange(tempList);
                }
                else if (tempList[0].iCategory == 6)
                {
                    this.newshortcutIndexBatchOperationList.Clear();
                    this.newshortcutIndexBatchOperationList.AddRange(tempList);
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetTempList.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ShortcutSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ファイイング対象一を除く他のリストのショートカットキーの重複チェック
        /// </summary>
        /// <param name="MemoryShortcutList">設定しているリスト</param>
        public void CheckShortcutListKey(List<ShortcutTempInfo> MemoryShortcutList)
        {
            // Runs only for products other than PSC_CAPTURE with a non-empty settings field panel
            // list. Every "Open Choice List" entry there whose key equals any key in
            // MemoryShortcutList is set to "None": if a staged row and that entry both hold key K,
            // the entry becomes "None".
            if ( Util.Utilities.GetPSCProudctType() != PSCLicense.PSCProductType.PSC_CAPTURE &&
                Util.Utilities.m_PSCSettings.shortcutFieldPanelList != null &&
                Util.Utilities.m_PSCSettings.shortcutFieldPanelList.Count > 0)
            {
                foreach( var fieldPanelList in Util.Utilities.m_PSCSettings.shortcutFieldPanelList )
                {
                    foreach( var shortcutList in MemoryShortcutList )
                    {
                        if (fieldPanelList.strEnglishFunctionItem.Equals("Open Choice List") && fieldPanelList.strShortcutKey.Equals(shortcutList.strShortcutKey))
                        {
                            fieldPanelList.strShortcutKey = "None";
                        }
                    }
                }
            }
        }
    }

}
