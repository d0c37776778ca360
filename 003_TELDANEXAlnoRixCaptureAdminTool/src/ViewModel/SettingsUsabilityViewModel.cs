/*
 * Backs the usability settings page: on construction it reloads the document profile list when the
 * storage server address was changed, then builds the scan event entries whose combo boxes offer a
 * "do nothing" item followed by each non-sample document profile with its icon. The click-mode and
 * stop-hotkey setters write straight into the shared Utilities.m_PSCSettings object and then call
 * UpdateToolSaveButtonEnable, which asks Utilities.IsDocumentTypeModify whether the view's save
 * button should be enabled. The view is held through a weak reference, so the view-dependent steps
 * first check that it is still alive. The default command resets the saved event assignments to
 * "0" and rebuilds the entries, and the shortcut command overlays a ShortcutSetting control on the
 * view.
 */
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    /// <summary>
    /// SettingsUsabilityView中的ViewModel
    /// </summary>
    public class SettingsUsabilityViewModel : WorkspaceViewModel
    {
        public bool m_bIsSaveButtonIsEnable = false;
        /// <summary>
        /// ホルダを取得するか設定します
        /// </summary>
        private WeakReference _viewHolder;

        /// <summary>
        /// Backing field for ListIconData; the constructor does not fill it, so it stays null until
        /// the property is assigned.
        /// </summary>
        private ObservableCollection<TELDANEX.AlnoRix.Capture.AdminTool.View.EventItemView> lstIconData;
        /// <summary>
        /// 设置コンストラクタ関数
        /// </summary>
        public SettingsUsabilityViewModel(bool isSaveButtonIsEnable)
        {
            // Compares the editable settings with the read-only snapshot: when the storage server
            // address has changed, the profile list is reloaded from the new server before
            // SetEventViewItem reads it; with an unchanged address the existing
            // DocumentProfileList is reused.
            if (!Utilities.m_PSCSettings.m_strStorageSeverAddress.Equals(Utilities.m_PSCReadOnlySettings.m_strStorageSeverAddress))
            {
                this.InitDocumentProfileLst();
            }
            m_bIsSaveButtonIsEnable = isSaveButtonIsEnable;
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Must run after the optional reload above, because it builds its combo entries from
            // Utilities.m_PSCSettings.DocumentProfileList.
            SetEventViewItem();
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// 获取或设置，View对象
        /// </summary>
        public SettingsUsabilityView view
        {
            get
            {
                // Returns null when no view was assigned or it has been garbage collected;
                // UpdateToolSaveButtonEnable and ShortcutSettingButtonCommand test for null and
                // skip their work in that case.
                if (null != _viewHolder && _viewHolder.IsAlive)
                {
                    return _viewHolder.Target as SettingsUsabilityView;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    // Only a weak reference is kept, so this view model does not keep the view
                    // alive by itself.
                    _viewHolder = new WeakReference(value);
                }
            }
        }        
        

        /// <summary>
        /// 列表类对象
        /// </summary>
        public ObservableCollection<TELDANEX.AlnoRix.Capture.AdminTool.View.EventItemView> ListIconData
        {
            get
            {                            
                return lstIconData;
            }

            set
            {
                lstIconData = value;
                // Notifies bindings that the whole collection was replaced; additions and removals
                // inside the same collection are reported by ObservableCollection itself.
                OnPropertyChanged("ListIconData");
            }
        }

        /// <summary>
        /// 获取Image文件的资源
        /// </summary>
        /// <param name="strImagePath">Image文件的路径</param>
        /// <returns>资源路径</returns>
        public BitmapImage GetBitmapImageData(string strImagePath)
        {
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            System.IO.FileStream fs;
            // The given name is appended to the application base directory plus assets\icons\, so
            // callers pass just the file name of an icon.
            strImagePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"assets\icons\" + strImagePath;

            BitmapImage bi = null;
            // A missing file skips loading entirely and returns null without logging an error.
            if (File.Exists(strImagePath))
            {
                try
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(strImagePath);
                    // Files over 500 KB are refused with a null result: 512000 bytes is exactly
                    // 500.0 and still loads, while 513024 bytes is 501.0 and returns null.
                    double fileDataKb = fi.Length / 1024.0;
                    if (fileDataKb > 500)
                    {
                        return bi;
                    }

                    fs = File.Open(strImagePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    using (BinaryReader reader = new BinaryReader(fs))
                    {
                        System.IO.FileInfo f = new System.IO.FileInfo(strImagePath);
                        // The whole file is read into memory and the reader closed before the
                        // image is built, so the BitmapImage decodes from the MemoryStream and not
                        // from the file handle.
                        byte[] bytes = reader.ReadBytes((int)f.Length);
                        reader.Close();
                        reader.Dispose();

                        
                        bi = new BitmapImage();

                        bi.BeginInit();
                        bi.StreamSource = new MemoryStream(bytes);
                        bi.EndInit();
                    }
                }
                catch (Exception ex)
                {
                    // Any read or decode failure is logged and turns the result into null, so
                    // callers get null alike for missing, oversized and unreadable files.
                    LoggerPSC.Default.Error(string.Format("GetBitmapImageData.ErrorCode:{0}", ex.Message));
                    if (null != bi)
                    {
                        bi = null;
                    }
                }
            }
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bi;
        }
        /// <summary>
        /// 展示setting项目的class
        /// </summary>
        public class IconData
        {
            /// <summary>
            /// One item of an event combo box: two images plus a display label; both images are
            /// null when the profile's icon file is missing.
            /// </summary>
            private BitmapImage iconPath;
            /// <summary>
            /// 设置アイコン路径 
            /// </summary>
            public BitmapImage IconPath
            {
                get { return iconPath; }
                set { iconPath = value; }
            }
            private BitmapImage displayIconPath;
            /// <summary>
            /// 设置アイコン路径 
            /// </summary>
            public BitmapImage DisplayIconPath
            {
                get { return displayIconPath; }
                set { displayIconPath = value; }
            }
            private string textSettings;
            /// <summary>
            /// 设置内容
            /// </summary>
            public string TextSettings
            {
                get { return textSettings; }
                set { textSettings = value; }
            }

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="striconPath">设置アイコン路径</param>
            /// <param name="strdisplayIconPath">设置アイコン路径</param>
            /// <param name="strtextSettings">设置名称</param>
            public IconData(BitmapImage striconPath, BitmapImage strdisplayIconPath, string strtextSettings)
            {
                this.iconPath = striconPath;
                this.displayIconPath = strdisplayIconPath;
                this.textSettings = strtextSettings;
            }
        }
        
        /// <summary>
        /// イベント項目一覧
        /// </summary>
        private ObservableCollection<EventItemViewMode> _Event = new ObservableCollection<EventItemViewMode>();
        /// <summary>
        /// Entries bound to the page; SetEventViewItem clears and refills this collection on each
        /// call, and assigning a new collection raises the Event change notification.
        /// </summary>
        public ObservableCollection<EventItemViewMode> Event
        {
            get { return _Event; }
            set
            {
                _Event = value;
                OnPropertyChanged("Event");
            }
        }

        /// <summary>
        /// CheckBox状态
        /// </summary>
        private bool? isCheckSingle = false;
        public bool? IsCheckSingle
        {
            get
            {
                return isCheckSingle;
            }
            set
            {
                isCheckSingle = value;

                // Only a true value writes the shared setting; unchecking or the null
                // (indeterminate) state leaves m_bIsSingleClick as it was, so it is the
                // IsCheckDouble setter that flips it back to false.
                if (isCheckSingle == true && isCheckSingle != null)
                {
                    Utilities.m_PSCSettings.m_bIsSingleClick = true;
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("IsCheckSingle");
            }

        }

        /// <summary>
        /// CheckBox状态
        /// </summary>
        private bool? isCheckDouble = false;
        public bool? IsCheckDouble
        {
            get
            {
                return isCheckDouble;
            }
            set
            {
                isCheckDouble = value;

                // Checking the double-click box sets m_bIsSingleClick to false; as with
                // IsCheckSingle, false or null leaves the settings unchanged.
                if (isCheckDouble == true && isCheckDouble != null)
                {
                    Utilities.m_PSCSettings.m_bIsSingleClick = false;
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("IsCheckDouble");

            }

        }

        /// <summary>
        /// Visibility of the background behind the shortcut overlay; starts collapsed and is
        /// switched to Visible by ShortcutSettingButtonCommand.
        /// </summary>
        private Visibility backgroudShow = Visibility.Collapsed;
        /// <summary>
        /// ラベルメッセージテキストに背景を表示する
        /// </summary>
        public Visibility BackgroudShow
        {
            get { return backgroudShow; }
            set
            {
                backgroudShow = value;
                OnPropertyChanged("BackgroudShow");
            }
        }

        /// <summary>
        /// spuportVisibility状態
        /// </summary>
        private Visibility showShortcutSetting = Visibility.Collapsed;
        public Visibility ShowShortcutSetting
        {
            get { return showShortcutSetting; }
            set
            {
                showShortcutSetting = value;
                OnPropertyChanged("ShowShortcutSetting");
                // Showing or hiding the shortcut panel also recomputes whether the save button is
                // enabled.
                UpdateToolSaveButtonEnable();
            }
        }

        /// <summary>
        /// 获取设置的文字列
        /// </summary>
        /// <param name="iIndex">索引</param>
        /// <returns>设置的文字列</returns>
        private string GetEventItemString(int iIndex)
        {
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Maps an index from 1 to 50 to the matching SettingDialogEventLabelScanToN resource
            // string, e.g. 3 gives SettingDialogEventLabelScanTo3; every check is evaluated in
            // turn, and any index outside 1–50, including 0, returns string.Empty.
            string strEventItemString = string.Empty;
            if (iIndex == 1)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo1;
            }
            if (iIndex == 2)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo2;
            }
            if (iIndex == 3)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo3;
            }
            if (iIndex == 4)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo4;
            }
            if (iIndex == 5)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo5;
            }
            if (iIndex == 6)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo6;
            }
            if (iIndex == 7)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo7;
            }
            if (iIndex == 8)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo8;
            }
            if (iIndex == 9)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo9;
            }
            if (iIndex == 10)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo10;
            }
            if (iIndex == 11)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo11;
            }
            if (iIndex == 12)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo12;
            }
            if (iIndex == 13)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo13;
            }
            if (iIndex == 14)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo14;
            }
            if (iIndex == 15)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo15;
            }
            if (iIndex == 16)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo16;
            }
            if (iIndex == 17)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo17;
            }
            if (iIndex == 18)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo18;
            }
            if (iIndex == 19)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo19;
            }
            if (iIndex == 20)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo20;
            }
            if (iIndex == 21)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo21;
            }
            if (iIndex == 22)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo22;
            }
            if (iIndex == 23)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo23;
            }
            if (iIndex == 24)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo24;
            }
            if (iIndex == 25)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo25;
            }
            if (iIndex == 26)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo26;
            }
            if (iIndex == 27)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo27;
            }
            if (iIndex == 28)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo28;
            }
            if (iIndex == 29)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo29;
            }
            if (iIndex == 30)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo30;
            }

            if (iIndex == 31)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo31;
            }
            if (iIndex == 32)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo32;
            }
            if (iIndex == 33)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo33;
            }
            if (iIndex == 34)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo34;
            }
            if (iIndex == 35)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo35;
            }
            if (iIndex == 36)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo36;
            }
            if (iIndex == 37)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo37;
            }
            if (iIndex == 38)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo38;
            }
            if (iIndex == 39)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo39;
            }
            if (iIndex == 40)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo40;
            }

            if (iIndex == 41)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo41;
            }
            if (iIndex == 42)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo42;
            }
            if (iIndex == 43)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo43;
            }
            if (iIndex == 44)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo44;
            }
            if (iIndex == 45)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo45;
            }
            if (iIndex == 46)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo46;
            }
            if (iIndex == 47)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo47;
            }
            if (iIndex == 48)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo48;
            }
            if (iIndex == 49)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo49;
            }
            if (iIndex == 50)
            {
                strEventItemString = Strings.SettingDialogEventLabelScanTo50;
            }
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return strEventItemString;
        }

        #region [イメージレイヤ上ストーレッジドキュメントプログラムのオブジェクト初期化]

        /// <summary>
        /// Initializes the StorageProfileFunc singleton and replaces DocumentProfileList with its
        /// result; if either call throws, the error is logged and the previous list stays in place.
        /// </summary>
        public void InitDocumentProfileLst()
        {
            try
            {
                StorageProfileFunc.Instance.Init();
                Utilities.m_PSCSettings.DocumentProfileList = StorageProfileFunc.Instance.GetDocumentProfileList();
            }
            catch (Exception ex)
            {
                // 异常情况下
                LoggerPSC.Default.Error(string.Format("InitDocumentProfileLst.ErrorCode:{0}", ex.Message));
            }
        }
                
        #endregion

        #region [イメージレイヤ操作]
        /// <summary>
        /// 设置画面中设置的文字列对象
        /// </summary>
        private void SetEventViewItem()
        {
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                //リセットをリクエストするコレクション
                Event.Clear();

                if (Event == null)
                {
                    Event = new ObservableCollection<EventItemViewMode>();
                }

                EventItemViewMode evea;

                string strIconFilePath = "";

                // In single mode icons are looked up in the storage server work folder with a
                // backslash appended, otherwise in Const.SettingFilesDirectory; icon file names
                // are appended directly to this prefix.
                if (Utilities.CheckIsSingleMode())
                {
                    //证明是单拿模式
                    strIconFilePath = Utilities.m_PSCSettings.m_strStorageSeverWorkFolder + @"\";
                }
                else
                {
                    strIconFilePath = Const.SettingFilesDirectory;
                }

                // サンプルドキュメントを表示しない
                List<Proc.Interface.Bean.DocumentProfileInfo> tips = new List<Proc.Interface.Bean.DocumentProfileInfo>();
                // Profiles whose XML file name appears in CommonFunc.DOCTYPE_SAMPLE_XML_LIST are
                // dropped, so tips keeps only the offerable documents in DocumentProfileList
                // order; that order fixes the combo box positions used below.
                foreach (Proc.Interface.Bean.DocumentProfileInfo iconItem in Utilities.m_PSCSettings.DocumentProfileList)
                {
                    if (Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, iconItem.m_strDocumentXmlFileName) == -1)
                    {
                        tips.Add(iconItem);
                    }
                }
                 
                #region [eventItem的数据赋值]

                // The loop bounds produce a single entry with index 0, titled
                // Strings.LabelScanEvent and tied to m_strEventScanFileList[0].
                for (int i = 0; i <= 0; i++)
                {
                    evea = new EventItemViewMode();

                    if (i == 0)
                    {
                        evea.LabShowTitle = Strings.LabelScanEvent;
                    }
                    else
                    {
                        evea.LabShowTitle = GetEventItemString(i);
                    }

                    // Records which position of m_strEventScanFileList this entry stands for.
                    evea.m_iIndexNumber = i;
                    evea.DocumentProfileScanList = new ObservableCollection<IconData>();
                    for (int j = 0; j < tips.Count; j++)
                    {
                        try
                        {
                            // Placing the "do nothing" item ahead of the first profile makes it
                            // position 0 and puts profile tips[j] at position j + 1, which the
                            // selected-index lookup below relies on.
                            if (j == 0)
                            {
                                evea.DocumentProfileScanList.Add(new IconData(new BitmapImage(new Uri(@"pack://application:,,/assets/" + "icn_usability_none.png")),
                                new BitmapImage(new Uri(@"pack://application:,,/assets/" + "icn_usability_none.png")), Strings.SettingDialogEventComboDoNothing));
                            }

                            // サンプルドキュメントを表示しない
                            if (Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, tips[j].m_strDocumentXmlFileName) != -1)
                            {
                                continue;
                            }

                            // A profile whose icon file is missing still gets an item, with null
                            // images and its document name, so positions stay in step with tips.
                            if (File.Exists(strIconFilePath + tips[j].m_strIconFileName))
                            {
                                evea.DocumentProfileScanList.Add(new IconData(new BitmapImage(new Uri(strIconFilePath + tips[j].m_strIconFileName)),
                                    new BitmapImage(new Uri(strIconFilePath + tips[j].m_strIconFileName)), tips[j].m_strDocumentName));
                            }
                            else
                            {
                                evea.DocumentProfileScanList.Add(new IconData(null, null, tips[j].m_strDocumentName));
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while building one item is logged and the loop goes on
                            // with the next profile.
                            LoggerPSC.Default.Error(string.Format("SetEventViewItem.ErrorCode:{0}", ex.Message));
                        }
                    }
                    // With no offerable profiles the loop above never runs, so the "do nothing"
                    // item is added here to keep the combo box from being empty.
                    if (evea.DocumentProfileScanList.Count == 0)
                    {
                        try
                        {
                            evea.DocumentProfileScanList.Add(new IconData(new BitmapImage(new Uri(@"pack://application:,,/assets/" + "icn_usability_none.png")),
                            new BitmapImage(new Uri(@"pack://application:,,/assets/" + "icn_usability_none.png")), Strings.SettingDialogEventComboDoNothing));

                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("SetEventViewItem.ErrorCode:{0}", ex.Message));
                        }
                    }

                    // An empty saved list or the value "0" selects position 0, "do nothing".
                    // Otherwise the saved XML file name is matched against tips, e.g. a match at
                    // tips[2] selects position 3; if nothing matches, ComboBoxSelectedIndex is not
                    // assigned here.
                    if (Utilities.m_PSCSettings.m_strEventScanFileList.Count == 0 || (Utilities.m_PSCSettings.m_strEventScanFileList[i] == "0"))
                    {
                        evea.ComboBoxSelectedIndex = 0;
                    }
                    else if (tips.Count > 0)
                    {
                        for (int k = 0; k < tips.Count; k++)
                        {
                            if (tips[k].m_strDocumentXmlFileName == Utilities.m_PSCSettings.m_strEventScanFileList[i])
                            {
                                evea.ComboBoxSelectedIndex = k + 1;
                                break;
                            }
                        }
                    }
                    else
                    {
                        evea.ComboBoxSelectedIndex = 0;
                    }

                    Event.Add(evea);
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any failure outside the per-item handlers is logged; entries already added to
                // Event stay in the collection.
                LoggerPSC.Default.Error(string.Format("SetEventViewItem.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
        #region [代码合约变更]

        /// <summary>
        /// 局部窗口上的ストップDialogSetScan
        /// </summary>
        public string HotkeyDialogSetScanStop
        {
            get
            {
                // Turns the stored key code into display text; HotKeyToString yields string.Empty
                // if the conversion throws.
                return HotKeyToString(Utilities.m_PSCSettings.m_strHotKeyStopScan);
            }
            set
            {
                // An empty value or the localized "nothing" label is stored as
                // CommonFunc.INPUT_NOTHING, so this setter never stores the display text for no
                // hotkey; any other value is stored as given.
                if (string.IsNullOrEmpty(value) || (value.Equals(Strings.SettingDialogHotKeyNothing)))
                {
                    Utilities.m_PSCSettings.m_strHotKeyStopScan = CommonFunc.INPUT_NOTHING;
                }
                else
                {
                    Utilities.m_PSCSettings.m_strHotKeyStopScan = value;
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("HotkeyDialogSetScanStop");

            }
        }

        /// <summary>
        /// 把单拿内容变更为单拿表示Cth
        /// </summary>
        /// <param name="SetString">単拿表示のキーコード</param>
        /// <returns>単拿CthコードをSetstringに変換して</returns>
        public string HotKeyToString(string SetString)
        {
            try
            {
                // Conversion is handed to CommonFunc.HotKeyToShowString together with the
                // localized "nothing" label; any exception is logged and returned as string.Empty
                // instead of reaching the binding.
                return CommonFunc.HotKeyToShowString(SetString, Strings.SettingDialogHotKeyNothing);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to HotKeyToString.ErrorCode:{0}", ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// 把字符创内容变更为Ascll码
        /// </summary>
        /// <param name="SetString">Ascllに変換する文字列</param>
        /// <returns>変換したASCLL</returns>
        private static int ReturnStringToAscll(string SetString)
        {
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Sums one ASCII byte per character: "AB" gives 65 + 66 = 131 and an empty string
            // gives 0. ASCIIEncoding replaces characters outside ASCII with '?', so each of them
            // adds 63.
            int iAscilvaule = 0;

            foreach (char charAscll in SetString)
            {
                //获取当前字符
                char ch = charAscll;
                //将char类型转换成char[]类型
                char[] chs = new char[] { ch };
                //因为中文也占2个字节，所以需要转换才可以
                ASCIIEncoding asc = new ASCIIEncoding();
                //然后用这个方法来得到ASCII码的字节数组
                int ascllvalue = (int)asc.GetBytes(chs)[0];
                iAscilvaule += ascllvalue;
            }
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return iAscilvaule;
        }

        #endregion

        #region [初期化Buttonの復元デフォルトContron処理]

        /// <summary>
        /// Shared by DefaultCommand and ShortcutSettingCommand; each getter read creates a new
        /// RelayCommand and overwrites this field before returning it.
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// 割り当てボタン
        /// </summary>
        public System.Windows.Input.ICommand DefaultCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.DefaultButtonDown());
                return _Command;
            }
        }

        /// <summary>
        /// SettingDefaultボタンクリック操作
        /// </summary>
        private void DefaultButtonDown()
        {
            #region [設定デフォルト文字列のEventList 保存]

            // Every saved event assignment is set to "0", the value SetEventViewItem maps to the
            // "do nothing" position; the rebuild must follow this reset because it reads the
            // selected index from m_strEventScanFileList.
            for (int j = 0; j < Utilities.m_PSCSettings.m_strEventScanFileList.Count; j++)
            {
                Utilities.m_PSCSettings.m_strEventScanFileList[j] = "0";
            }

            #endregion
            SetEventViewItem();
            UpdateToolSaveButtonEnable();
        }
        #endregion

        #region [代码合约变更ButtonContron]

        /// <summary>
        /// 割り当てボタン
        /// </summary>
        public System.Windows.Input.ICommand ShortcutSettingCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.ShortcutSettingButtonCommand());
                return _Command;
            }
        }

        /// <summary>
        /// ショートカット設定Button点击操作
        /// </summary>
        private void ShortcutSettingButtonCommand()
        {
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The overlay control is created before the view check; when the view has been
                // collected nothing is shown and no error is logged.
                ShortcutSetting pMSg = new ShortcutSetting();
                if (null != view)
                {
                    // Caps the overlay's height at 250 less than the layout root, e.g. a 700-pixel
                    // root gives MaxHeight 450; at 250 or less MaxHeight is left as it was.
                    if (view.layoutRoot.ActualHeight > 250)
                    {
                        view.ShortcutSettingView.MaxHeight = view.layoutRoot.ActualHeight - 250.0;
                    }
                    view.ShortcutSettingView.Children.Add(pMSg);
                    this.BackgroudShow = Visibility.Visible;
                    // Setting ShowShortcutSetting also runs UpdateToolSaveButtonEnable through its
                    // setter.
                    this.ShowShortcutSetting = Visibility.Visible;

                }
            }
            catch (Exception ex)
            {
                // Failures while building or attaching the overlay are logged and not rethrown; if
                // the exception comes before the two visibility properties are set, they keep
                // their previous values.
                LoggerPSC.Default.Error(string.Format("Failed to ShortcutSettingButtonCommand.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("SettingsUsabilityViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        [DllImport("user32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetKeyNameTextW(uint lParam, StringBuilder lpString, int nSize);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint MapVirtualKeyW(uint uCode, uint uMapType);

        /// <summary>
        /// 保存ボタンの有効状態を更新する
        /// </summary>
        private void UpdateToolSaveButtonEnable()
        {
            // The save button's current enabled state is handed to Utilities.IsDocumentTypeModify
            // and replaced by its result; when the view is gone the call does nothing.
            if (null != view)
            {
                view.ToolButtonView.SaveButton.IsEnabled = Utilities.IsDocumentTypeModify(view.ToolButtonView.SaveButton.IsEnabled);
            }
        }

    }
}
