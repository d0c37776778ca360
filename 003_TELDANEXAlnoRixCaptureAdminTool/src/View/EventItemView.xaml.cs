/*
 * Lets one event-scan slot choose the document it scans to, storing the choice in the shared
 * Utilities.m_PSCSettings.m_strEventScanFileList at index VM.m_iIndexNumber. Combo item 0 means do
 * nothing and is stored as "0". Item n stands for the nth document profile once the profiles named
 * in CommonFunc.DOCTYPE_SAMPLE_XML_LIST are filtered out. Each selection change first goes through
 * CheckEventScanList, which may ask the user to confirm when another slot already holds the same
 * file; on No, the combo is reset from the stored value. After a change, the save button of the
 * enclosing SettingsUsabilityView is refreshed.
 */
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// EventItemView.xaml の相互作用ロジック
    /// </summary>
    public partial class EventItemView : UserControl
    {
        /// <summary>
        /// Yields null whenever the DataContext is not an EventItemViewMode.
        /// </summary>
        public EventItemViewMode VM
        {
            get { return this.DataContext as EventItemViewMode; }
        }

        public EventItemView()
        {
            InitializeComponent();
        }

        private void WindowLoaded(object sender, System.Windows.RoutedEventArgs ex)
        {
            // Assumes the DataContext has been supplied by the time the control loads, since the
            // constructor sets none.
            VM.view = this;
        }

        private void EventDialogComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                //変更有りフラグの更新
                SettingsUsabilityView parentSettingUsabilityView = Utilities.SearchParentItem<SettingsUsabilityView>(this);
                // -1 means no item is selected; nothing is stored and the save button is left as
                // it is.
                if (EventComboBox.SelectedIndex == -1)
                {
                    return;
                }
                // A false result means the user answered No to the duplicate prompt, so the
                // selection is undone by pointing the combo back at the value still stored for
                // this slot.
                if(!CheckEventScanList(EventComboBox.SelectedIndex, VM.m_iIndexNumber))
                {
                    // Both "0" and "" count as do nothing and map back to item 0.
                    if (Utilities.m_PSCSettings.m_strEventScanFileList[VM.m_iIndexNumber].Equals("0") ||
                        Utilities.m_PSCSettings.m_strEventScanFileList[VM.m_iIndexNumber].Equals(""))
                    {
                        VM.ComboBoxSelectedIndex = 0;
                    }
                    else
                    {
                        List<DocumentProfileInfo> documentProfileInfoList = new List<DocumentProfileInfo>();
                        //サンプル文書を除いた文書リストを作成する
                        foreach (var eachDocumentProfileInfoList in Utilities.m_PSCSettings.DocumentProfileList)
                        {
                            if(Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, eachDocumentProfileInfoList.m_strDocumentXmlFileName) == -1)
                            {
                                documentProfileInfoList.Add(eachDocumentProfileInfoList);
                            }
                        }

                        if(documentProfileInfoList.Count > 0)
                        {
                            // Item 0 of the combo is do nothing, so profile i sits at item i + 1.
                            // Example: a filtered list [A.xml, B.xml] with B.xml stored gives
                            // index 2. If the stored file is not in the list, the index is left
                            // unchanged.
                            for(int iIndex = 0; iIndex < documentProfileInfoList.Count; iIndex++)
                            {
                                if (Utilities.m_PSCSettings.m_strEventScanFileList[VM.m_iIndexNumber] == documentProfileInfoList[iIndex].m_strDocumentXmlFileName)
                                {
                                    VM.ComboBoxSelectedIndex = iIndex + 1;
                                }
                            }
                        }
                        else
                        {
                            VM.ComboBoxSelectedIndex = 0;
                        }
                    }
                    // Returns without writing the settings or touching the save button.
                    return;
                }
                if (EventComboBox.SelectedIndex == 0)
                {
                    // The slot keeps "0" as its do-nothing marker, and the tooltip shows the
                    // matching label.
                    Utilities.m_PSCSettings.m_strEventScanFileList[VM.m_iIndexNumber] = "0";
                    VM.TextToolTip = Properties.Strings.SettingDialogEventComboDoNothing;
                }
                else
                {
                    List<DocumentProfileInfo> documentProfileInfoList = new List<DocumentProfileInfo>();
                    //サンプル文書を除いた文書リストを作成する
                    foreach (var eachDocumentProfileInfoList in Utilities.m_PSCSettings.DocumentProfileList)
                    {
                        if (Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, eachDocumentProfileInfoList.m_strDocumentXmlFileName) == -1)
                        {
                            documentProfileInfoList.Add(eachDocumentProfileInfoList);
                        }
                    }
                    // SelectedIndex - 1 turns the combo item back into a position in the filtered
                    // list, so item 2 is the second non-sample profile. The stored value is that
                    // profile's XML file name and the tooltip is its display name. With an empty
                    // list, nothing is written.
                    if(documentProfileInfoList.Count > 0)
                    {
                        Utilities.m_PSCSettings.m_strEventScanFileList[VM.m_iIndexNumber] = documentProfileInfoList[EventComboBox.SelectedIndex - 1].m_strDocumentXmlFileName;
                        VM.TextToolTip = documentProfileInfoList[EventComboBox.SelectedIndex - 1].m_strDocumentName;
                    }
                }
                if (parentSettingUsabilityView != null)
                {
                    // IsDocumentTypeModify receives the button's current enabled state, and its
                    // answer becomes the new state.
                    parentSettingUsabilityView.ToolButtonView.SaveButton.IsEnabled = Utilities.IsDocumentTypeModify(
                            parentSettingUsabilityView.ToolButtonView.SaveButton.IsEnabled);
                }

            }
            catch (Exception ex)
            {
                // Any exception ends the handler after being logged, leaving whatever was already
                // written to the settings in place.
                LoggerPSC.Default.Error(string.Format("EventItem.Error:{0}", ex.Message));
            }
            
        }

        /// <summary>
        /// Eventのスキャン文書名リストを確認する
        /// </summary>
        /// <param name="EventListIndex">EventリストのIndex</param>
        /// <param name="EventScanNum">Eventの何番目のスキャンしたかのint</param>
        /// <returns>False=Noが押された、True=実行</returns>
        private bool CheckEventScanList(int EventListIndex, int EventScanNum)
        {
            // Returns true to let the new selection stand, and false only when the user answers No
            // to the duplicate prompt. Every path that cannot decide, including an exception, ends
            // in true.
            try
            {
                // Uses the same filtering as the selection handler, so positions here match combo
                // items minus one.
                List<DocumentProfileInfo> documentProfileInfoList = new List<DocumentProfileInfo>();
                //サンプル文書を除いた文書リストを作成する
                foreach (var eachDocumentProfileInfoList in Utilities.m_PSCSettings.DocumentProfileList)
                {
                    if (Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, eachDocumentProfileInfoList.m_strDocumentXmlFileName) == -1)
                    {
                        documentProfileInfoList.Add(eachDocumentProfileInfoList);
                    }
                }
                if (documentProfileInfoList.Count > 0)
                {
                    // Reselecting the file the slot already holds needs no check. This compares
                    // against the combo's own SelectedIndex, not EventListIndex. When item 0 is
                    // selected this lookup throws and the catch below leads to true, so choosing
                    // do nothing never prompts.
                    if (Utilities.m_PSCSettings.m_strEventScanFileList[VM.m_iIndexNumber] == documentProfileInfoList[EventComboBox.SelectedIndex - 1].m_strDocumentXmlFileName)
                    {
                        return true;
                    }
                }

                //XMLファイル名
                string strSelectedItemXmlName = "";
                //Eventスキャン番号数
                int iCeckEventScanCount = 0;

                //Eventのスキャン文書名リストに同じファイルが入っていないか
                if (EventListIndex != 0)
                {
                    // EventListIndex - 1 maps the combo item to the filtered list, as in the
                    // selection handler.
                    strSelectedItemXmlName = documentProfileInfoList[EventListIndex - 1].m_strDocumentXmlFileName;

                    //リストが"実行しない"なら処理を抜ける
                    if (strSelectedItemXmlName.Equals(""))
                    {
                        return true;
                    }

                    // Only slots numbered above 9 go on to the duplicate check; for slot numbers 0
                    // through 9 the method returns true here without asking.
                    iCeckEventScanCount = 9;
                    if (iCeckEventScanCount >= EventScanNum)
                    {
                        return true;
                    }

                    // Slot 0 uses the plain scan-event label, and the other slots use a numbered
                    // one from GetEventItemString.
                    string strEventScanViewName = string.Empty;
                    //Event何番目のスキャンしたかの文字列取得
                    if (EventScanNum == 0)
                    {
                        strEventScanViewName = Properties.Strings.LabelScanEvent;
                    }
                    else
                    {
                        strEventScanViewName = GetEventItemString(EventScanNum);
                    }

                    // The selection counts as a duplicate when any other slot, meaning any index
                    // other than EventScanNum, already holds the same XML file name; otherwise the
                    // method returns true with no prompt. Example: with EventScanNum 12 and A.xml
                    // selected, an A.xml at index 3 triggers the prompt, while an A.xml only at
                    // index 12 does not.
                    if (iCeckEventScanCount >= EventScanNum ||
                        !Utilities.m_PSCSettings.m_strEventScanFileList.Where((strEventFile, iEventIndex) => iEventIndex != EventScanNum).Contains(strSelectedItemXmlName))
                    {
                        return true;
                    }

                    //Event文書名ダイアログを表示
                    MessageBoxResult result = EventMessageboxShow(strEventScanViewName, documentProfileInfoList[EventListIndex - 1].m_strDocumentName);
                    //Noが押されたら
                    if (result == MessageBoxResult.No)
                    {
                        return false;
                    }
                }
            }catch(Exception ex)
            {
                // Errors are logged at Debug level and the method falls through to true, so the
                // selection stands.
                LoggerPSC.Default.Debug(string.Format("CheckEventScanList.Error:{0}", ex.Message));
            }

            return true;
        }


        private MessageBoxResult EventMessageboxShow(string sDocName, string ListBoxName)
        {
            string sMessage = Properties.Strings.MsgEventScan;
            // Fills MsgEventScan with the document name as {0} and the slot label as {1}. The
            // caller passes the slot label in sDocName and the document name in ListBoxName.
            sMessage = string.Format(Properties.Strings.MsgEventScan, ListBoxName, sDocName);
            return Utilities.PSCMessageBox(sMessage, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo, null);
        }



        /// <summary>
        /// スキャン番号から文字列を返す
        /// </summary>
        /// <param name="iIndex">スキャン番号</param>
        /// <returns>Event何番目のスキャンしたかの文字列</returns>
        private string GetEventItemString(int iIndex)
        {
            // Slots 1 through 50 each map to their own SettingDialogEventLabelScanToN resource
            // string; any other number, including 0, returns an empty string.
            string strEventViewName = string.Empty;

            if (iIndex == 1) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo1; }
            if (iIndex == 2) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo2; }
            if (iIndex == 3) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo3; }
            if (iIndex == 4) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo4; }
            if (iIndex == 5) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo5; }
            if (iIndex == 6) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo6; }
            if (iIndex == 7) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo7; }
            if (iIndex == 8) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo8; }
            if (iIndex == 9) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo9; }
            if (iIndex == 10) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo10; }
            if (iIndex == 11) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo11; }
            if (iIndex == 12) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo12; }
            if (iIndex == 13) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo13; }
            if (iIndex == 14) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo14; }
            if (iIndex == 15) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo15; }
            if (iIndex == 16) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo16; }
            if (iIndex == 17) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo17; }
            if (iIndex == 18) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo18; }
            if (iIndex == 19) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo19; }
            if (iIndex == 20) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo20; }
            if (iIndex == 21) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo21; }
            if (iIndex == 22) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo22; }
            if (iIndex == 23) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo23; }
            if (iIndex == 24) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo24; }
            if (iIndex == 25) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo25; }
            if (iIndex == 26) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo26; }
            if (iIndex == 27) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo27; }
            if (iIndex == 28) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo28; }
            if (iIndex == 29) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo29; }
            if (iIndex == 30) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo30; }
            if (iIndex == 31) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo31; }
            if (iIndex == 32) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo32; }
            if (iIndex == 33) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo33; }
            if (iIndex == 34) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo34; }
            if (iIndex == 35) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo35; }
            if (iIndex == 36) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo36; }
            if (iIndex == 37) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo37; }
            if (iIndex == 38) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo38; }
            if (iIndex == 39) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo39; }
            if (iIndex == 40) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo40; }
            if (iIndex == 41) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo41; }
            if (iIndex == 42) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo42; }
            if (iIndex == 43) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo43; }
            if (iIndex == 44) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo44; }
            if (iIndex == 45) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo45; }
            if (iIndex == 46) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo46; }
            if (iIndex == 47) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo47; }
            if (iIndex == 48) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo48; }
            if (iIndex == 49) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo49; }
            if (iIndex == 50) { strEventViewName = Properties.Strings.SettingDialogEventLabelScanTo50; }

            return strEventViewName;
        }

        /// <summary>
        /// スキャナー名から短縮名を取得する
        /// </summary>
        /// <param name="strScannerName">スキャナー名</param>
        /// <returns>短縮したスキャナー名</returns>
        private string GetShortScannerName(string strScannerName)
        {
            // Steps run in order: prefix, suffix, then " #" and trailing letters. "PELVITIA ABC
            // PLUS" becomes "ABC PLUS", then "ABC".
            string strShortScannername = strScannerName;

            // The prefix test ignores case, so "Pelvitia " is removed as well.
            if (strShortScannername.ToUpper().StartsWith(("PELVITIA "))) strShortScannername = strShortScannername.Substring(("PELVITIA ".Length));
            // The rest of the name is kept and the prefix is rewritten with a space, so
            // "ALNORIX_IPxyz" becomes "ALNORIX IPxyz".
            if (strShortScannername.ToUpper().StartsWith(("ALNORIX_IP"))) {
                strShortScannername = strShortScannername.Substring(("ALNORIX_IP".Length));
                strShortScannername = "ALNORIX IP" + strShortScannername;
            }
            // The suffix tests also ignore case, and at most one suffix is removed; for example,
            // "ABC + iCube" becomes "ABC".
            if (strShortScannername.ToUpper().EndsWith((" + ICUBE"))) strShortScannername = strShortScannername.Substring(0, strShortScannername.Count() - (" + ICUBE".Length));
            else if (strShortScannername.ToUpper().EndsWith((" PLUS"))) strShortScannername = strShortScannername.Substring(0, strShortScannername.Count() - (" PLUS".Length));

            // Everything from the first " #" onward is dropped, so "ABC #2" becomes "ABC".
            int pos = strShortScannername.IndexOf(" #");
            if (pos != -1) strShortScannername = strShortScannername.Substring(0, pos);

            // TrimEnd removes any trailing run of exactly these characters and is case-sensitive,
            // so "XYZ-Ae" becomes "XYZ-"; a name made only of them becomes empty.
            System.Char[] trimChars = { 'A', 'E', 'e', 'i', 'd', 'j' };
            strShortScannername = strShortScannername.TrimEnd(trimChars);

            return strShortScannername;
        }
    }
}
