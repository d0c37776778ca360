/*
 * Edits which index items are output, and in what order, using two string lists: available items
 * and chosen items. The constructor builds the ordered list of display names for the current
 * edition, leaving out the date, station, user, barcode and zonal OCR entries when IsPSCProVersion
 * is true. SetRules then splits the stored '/'-separated ID string and moves each matching item to
 * the chosen list, in stored order. The four move commands shift items between the lists or
 * reorder the chosen list, and a move back to the available list restores the item's place in the
 * canonical order. OK turns the chosen display names back into IDs, writes the joined string into
 * the parent config view's profile, refreshes its Save button and closes the dialog; Cancel only
 * closes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Class        : MetaDataIndexSettingViewModel
    /// Description  : MetaData set ItemList
    /// </summary>
    public class MetaDataIndexSettingViewModel : WorkspaceViewModel
    {
        #region Private menber

        /// <summary>
        /// Backing list for EnableItems: the items not yet chosen. Filling from the canonical list
        /// and reinserting by canonical position keep its entries in INDEXOUTPUTTYPE_NAMES order.
        /// </summary>
        private ObservableCollection<string> LbxEnableItem = null;
        /// <summary>
        /// Backing list for SelectedItems: the chosen items, in the order OK serializes them.
        /// </summary>
        private ObservableCollection<string> LbxSelectedItem =null;
        /// <summary>
        /// Backing values for Enable_SelectedItem and Select_SelectedItem. Only the move commands
        /// change them, and they are set to null when the item they named has left that list.
        /// </summary>
        private string strEnable_SelectedItem = string.Empty;
        private string strSelect_SelectedItem = string.Empty;
        /// <summary>
        /// Profiles passed to IsDocumentTypeModify in OK to decide the Save button state; this
        /// class never reads their fields itself.
        /// </summary>
        private DocumentTypeBean ReadOnlydocumentProfileInfoViewModel;
        private DocumentTypeBean usingDocumentProfileInfoViewModel;
        /// <summary>
        /// A value of -1 means no row is selected; every move command returns early on any negative
        /// value.
        /// </summary>
        private int iEnableItemSelectedIndex = -1;
        private int iSelectItemSelectedIndex = -1;
        /// <summary>
        /// Holds the stored '/'-separated ID string that SetRules loads. It stays null when the
        /// constructor receives null, and SetRules then loads nothing.
        /// </summary>
        private IndexInfo m_IndexInfoOutputType = null;
        /// <summary>
        /// Canonical ordered display names offered in this edition. It fixes the initial order of
        /// the available list and the position an item returns to in BtnToLeftClick.
        /// </summary>
        private List<string> INDEXOUTPUTTYPE_NAMES = null;
        /// <summary>
        /// Shared by every command getter; each read overwrites it, so it only holds the command
        /// created last.
        /// </summary>
        private RelayCommand _Command;

        #endregion

        #region Constructor

        /// <summary>
        /// Function      : Constructor
        /// Description   : Initialize member variable and set the item lists.
        /// </summary>
        /// <param name="indexInfoOutputType">Index info config</param>
        /// <param name="usingDocumentProfileInfo">DocumentProfileInfo write</param>
        /// <param name="m_ReadOnlydocumentProfile">DocumentProfileInfo read</param>
        public MetaDataIndexSettingViewModel(IndexInfo indexInfoOutputType, DocumentTypeBean usingDocumentProfileInfo, DocumentTypeBean m_ReadOnlydocumentProfile)
        {
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");
                       
            // Passing null leaves the field null. SetRules then returns before filling either
            // list, so the dialog opens with both lists empty.
            if (indexInfoOutputType != null)
            {
                m_IndexInfoOutputType = indexInfoOutputType;                             
            }
            
            // Both collections must exist before SetRules runs, because it adds to them and clears
            // one of them.
            LbxEnableItem = new ObservableCollection<string>();
            LbxSelectedItem = new ObservableCollection<string>();
            INDEXOUTPUTTYPE_NAMES = new List<string>();
            ReadOnlydocumentProfileInfoViewModel = m_ReadOnlydocumentProfile;
            usingDocumentProfileInfoViewModel = usingDocumentProfileInfo;
            //Set the INDEXOUTPUT_TYPE
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemSpNo);            //StrSeparatorNo

            // The order of these Adds is the order of the available list, and BtnToLeftClick
            // relies on it to put a returned item back in place.
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemTotalpages);              //Database TotalPage
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemPageNumInDoc);
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemPageNum);                 //Database PageNo
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemActualPageNum);           //Database PageNo
            // In the pro edition, date/time, station name and user name are not offered.
            // isSupportedStr rejects the same IDs, so a stored string that contains them selects
            // nothing that is missing from the available list.
            if (!GlobalVariablesModel.IsPSCProVersion())
            {
                INDEXOUTPUTTYPE_NAMES.Add(Strings.LabelSPSDateFormatWithTime);          //Database StartTime
                INDEXOUTPUTTYPE_NAMES.Add(Strings.MetaDataStationName);                 //Database hostname
                INDEXOUTPUTTYPE_NAMES.Add(Strings.MetaDataUserName);
            }
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemFullPath);                //FrmMain.SavePath
            INDEXOUTPUTTYPE_NAMES.Add(Strings.LabelFileName);                       //FrmMain.OutputFileName
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemFolderName);              //FrmMain.CheckedFolderName
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemScannerName);             //IImages.ScannerModelName
            INDEXOUTPUTTYPE_NAMES.Add(Strings.ToolTipResolution);
            INDEXOUTPUTTYPE_NAMES.Add(Strings.TextWidth);
            INDEXOUTPUTTYPE_NAMES.Add(Strings.TextHeight);
            INDEXOUTPUTTYPE_NAMES.Add(Strings.TextBitDepth);

            // The barcode, barcode type and zonal OCR entries follow the same edition rule; their
            // IDs are also in isSupportedStr's rejected set.
            if (!GlobalVariablesModel.IsPSCProVersion())
            {
                INDEXOUTPUTTYPE_NAMES.Add(Strings.CheckConfigBarcode);                  //CheckConfigBarcode         
                INDEXOUTPUTTYPE_NAMES.Add(Strings.ConfigBarcodeTest);                   //Barcode type 
                INDEXOUTPUTTYPE_NAMES.Add(Strings.LabelZonalOCR);                       //Zonal OCR
            }
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemUserMark);                //Database HaveAddedMark
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemMultifeedMark);           //IImages.MarkMultifeed
            INDEXOUTPUTTYPE_NAMES.Add(Strings.StrIndexItemAIQCMark);                //IImages.AddTMulti_Confirmed
            INDEXOUTPUTTYPE_NAMES.Add(Strings.BlankPageMark);                       //IImages.AddTMulti_Blank_Wk

            // The separator versions of barcode, barcode type and zonal OCR follow the same
            // edition rule, and the canonical list ends here.
            if (!GlobalVariablesModel.IsPSCProVersion())
            {
                INDEXOUTPUTTYPE_NAMES.Add(Strings.CheckConfigBarcodeSep);               //CheckConfigBarcodeSep
                INDEXOUTPUTTYPE_NAMES.Add(Strings.ConfigBarcodeTestSep);                //Barcode type
                INDEXOUTPUTTYPE_NAMES.Add(Strings.LabelZonalOCRSep);                    //Zonal OCRSeparator
            }
            //Set Rules 
            SetRules();
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }
        #endregion

        #region Methods

        /// <summary>
        /// Function      : GetStringID
        /// Description   : Get the index item Id.
        /// </summary>
        /// <param name="strSring">GUI's item name</param>
        /// <returns> String define</returns> 
        private string GetStringID(string strSring)
        {
            // Converts a display string back to its stored ID by testing it against each resource
            // string in turn; the first match wins. Only OK calls it. It must stay the exact
            // inverse of GetItemString, or OK writes an ID that SetRules cannot map back to a list
            // entry.
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            if (strSring.Equals(Strings.StrIndexItemSpNo))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "SeparatorNo";
            }         
            else if (strSring.Equals(Strings.StrIndexItemTotalpages))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "TotalPagesInCurrentDocument";
            }
            else if (strSring.Equals(Strings.StrIndexItemPageNumInDoc))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "PageNumberInDocument";
            }
            else if (strSring.Equals(Strings.StrIndexItemPageNum))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "PageNumber";
            }
            else if (strSring.Equals(Strings.StrIndexItemActualPageNum))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "ActualPageNumber";
            }
            else if (strSring.Equals(Strings.LabelSPSDateFormatWithTime))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "DateTime";
            }
            else if (strSring.Equals(Strings.MetaDataStationName))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "ComputerName";
            }
            else if (strSring.Equals(Strings.MetaDataUserName))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "UserName";
            }
            else if (strSring.Equals(Strings.StrIndexItemFullPath))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "FullPath";
            }
            else if (strSring.Equals(Strings.LabelFileName))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "FileName";
            }
            else if (strSring.Equals(Strings.StrIndexItemFolderName))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "FolderName";
            }
            else if (strSring.Equals(Strings.StrIndexItemScannerName))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "ScannerName";
            }
            else if (strSring.Equals(Strings.ToolTipResolution))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "Resolution";
            }
            else if (strSring.Equals(Strings.TextWidth))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "Width";
            }
            else if (strSring.Equals(Strings.TextHeight))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "Height";
            }
            else if (strSring.Equals(Strings.TextBitDepth))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "BitDepth";
            }
            else if (strSring.Equals(Strings.CheckConfigBarcode))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "Barcode";
            }
            else if (strSring.Equals(Strings.ConfigBarcodeTest))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "BarcodeType";
            }
            else if (strSring.Equals(Strings.LabelZonalOCR))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "ZoneOCR";
            }
            else if (strSring.Equals(Strings.StrIndexItemUserMark))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "MarkUser";
            }
            else if (strSring.Equals(Strings.StrIndexItemMultifeedMark))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "MarkMultifeed";
            }
            else if (strSring.Equals(Strings.StrIndexItemAIQCMark))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "MarkAIQC";
            }
             else if (strSring.Equals(Strings.BlankPageMark))
             {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "MarkBlankPage";
             }
            else if (strSring.Equals(Strings.CheckConfigBarcodeSep))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "BarcodeSep";
            }
            else if (strSring.Equals(Strings.ConfigBarcodeTestSep))
            { 
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "BarcodeSepType";
            }
            else if (strSring.Equals(Strings.LabelZonalOCRSep))
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                return "ZoneOCRSep";
            }
            else
            {
                // An unrecognized display string is logged as an error and yields an empty ID. OK
                // still follows it with '/', which leaves an empty segment such as
                // "PageNumber//FileName"; isSupportedStr skips that segment on reload.
                LoggerPSC.Default.Error("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + "invalid string" + ":End");
                return string.Empty;
            }
        }
        /// <summary>
        /// Function      : GetItemString
        /// Description   : Get GUI's ItemName string.
        /// </summary>
        /// <param name="strIndex"> Index item </param>
        /// <returns> Item string </returns> 
        private string GetItemString(string strIndex)
        {
            // Converts a stored ID into the current language's display string, which SetRules uses
            // to find and move the matching entry. The result equals an INDEXOUTPUTTYPE_NAMES
            // entry because both read the same Strings properties. The match is exact and
            // case-sensitive, and an unknown ID leaves the empty default.
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");
            string strString=string.Empty;
            switch (strIndex)
            {
                case "SeparatorNo":
                    strString = Strings.StrIndexItemSpNo;
                    break;
                case "TotalPagesInCurrentDocument":
                    strString = Strings.StrIndexItemTotalpages;
                    break;
                case "PageNumberInDocument":
                    strString = Strings.StrIndexItemPageNumInDoc;
                    break;
                case "PageNumber":
                    strString = Strings.StrIndexItemPageNum;
                    break;
                case "ActualPageNumber":
                    strString = Strings.StrIndexItemActualPageNum;
                    break;
                case "DateTime":
                    strString = Strings.LabelSPSDateFormatWithTime;
                    break;
                case "ComputerName":
                    strString = Strings.MetaDataStationName;
                    break;
                case "UserName":
                    strString = Strings.MetaDataUserName;
                    break;
                case "FullPath":
                    strString = Strings.StrIndexItemFullPath;
                    break;
                case "FileName":
                    strString = Strings.LabelFileName;                     
                    break;
                case "FolderName":
                    strString = Strings.StrIndexItemFolderName;
                    break;
                case "ScannerName":
                    strString = Strings.StrIndexItemScannerName;
                    break;
                case "Resolution":
                    strString =  Strings.ToolTipResolution;
                    break;
                case "Width":
                    strString = Strings.TextWidth;
                    break;
                case "Height":
                    strString = Strings.TextHeight;
                    break;
                case "BitDepth":
                    strString = Strings.TextBitDepth;
                    break;
                case "Barcode":
                    strString = Strings.CheckConfigBarcode;
                    break;
                case "BarcodeType":
                    strString = Strings.ConfigBarcodeTest;
                    break;
                case "ZoneOCR":
                    strString = Strings.LabelZonalOCR;
                    break;
                case "MarkUser":
                    strString = Strings.StrIndexItemUserMark;
                    break;
                case "MarkMultifeed":
                    strString = Strings.StrIndexItemMultifeedMark;
                    break;
                case "MarkAIQC":
                    strString = Strings.StrIndexItemAIQCMark;
                    break;
                 case "MarkBlankPage":
                    strString = Strings.BlankPageMark;
                    break;
                case "BarcodeSep":
                    strString = Strings.CheckConfigBarcodeSep;
                    break;
                case "BarcodeSepType":
                    strString = Strings.ConfigBarcodeTestSep;
                    break;
                case "ZoneOCRSep":
                    strString = Strings.LabelZonalOCRSep;
                    break;
            }
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End"); 
            return strString;
        }

        /// <summary>
        /// Function      : SetRules
        /// Description   : Set the rule of this window
        /// </summary>
        private void SetRules()
        {
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End"); ;
            // With no stored info, return here before the available list is filled, so both lists
            // stay empty.
            if (m_IndexInfoOutputType == null)
            {
                LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End"); ;
                return;
            }            
            // Empty the chosen list so its contents come only from the stored string below.
            LbxSelectedItem.Clear();
            // Make left list box
            for (Int16 sPosition = 0; sPosition < INDEXOUTPUTTYPE_NAMES.Count; sPosition++)
            {
                // Start with every offered name available. SetItem then removes each stored one,
                // so what remains keeps the canonical order.
                LbxEnableItem.Add(INDEXOUTPUTTYPE_NAMES[sPosition]);
            }
            // Split keeps empty segments: an empty string gives one empty token, and "A//B" gives
            // "A", "", "B". isSupportedStr drops these.
            string[] strResults = m_IndexInfoOutputType.m_strIndexInfoTypeString.Split('/');

            // For a one-dimensional array this is the same as its Length.
            int iLength = strResults.GetLength(0);
            
            for (int Lbx = 0; Lbx < iLength; Lbx++)
            {
                // Example in the pro edition: "PageNumber/DateTime" selects only the page-number
                // item, because DateTime is rejected here before any lookup.
                if (isSupportedStr(strResults[Lbx]))
                {
                    SetItem(GetItemString(strResults[Lbx]));
                }
            }
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End"); ;
            
        }


        
        /// <summary>
        /// filter selected item by supported version
        /// </summary>
        private bool isSupportedStr(string str)
        {
            // Empty tokens come from an empty stored string, doubled slashes or a trailing slash,
            // and are never selected.
            if (str.Equals(string.Empty))
            {
                return false;
            }
            // This rejected set is exactly the three groups the constructor omits in the pro
            // edition, so the two must be changed together.
            if( GlobalVariablesModel.IsPSCProVersion())
            {
                switch(str)
                {
                    case "DateTime":                 
                    case "ComputerName":
                    case "UserName":
                    case "Barcode":
                    case "BarcodeType":
                    case "ZoneOCR":
                    case "BarcodeSep":
                    case "BarcodeSepType":
                    case "ZoneOCRSep":
                        return false;
                }
            }
            // Any other non-empty token passes, including one no mapping recognizes; which item it
            // selects is then settled by GetItemString and SetItem.
            return true;
        }

        /// <summary>
        /// Function      : SetItem
        /// Description   : Set the string shows in Selected Item ListView.
        /// </summary>
        /// <param name="strItem"> Item string.</param>
        /// <returns> void</returns> 
        private void SetItem(string strItem)
        {
            // Moves one display string from the available list to the end of the chosen list, so
            // calling it in stored order rebuilds the stored order.
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");
            try
            {
                // Remove item from Enable Item list view
                LbxEnableItem.Remove(strItem);

                //Append item to the end of Selected Item list view
                LbxSelectedItem.Insert(LbxSelectedItem.Count, strItem);
            }
            catch(Exception ex)
            { 
                // Failures are only logged; neither list is rolled back.
                LoggerPSC.Default.Error("SetItem.ErrorCode:"+ ex.Message);
            }
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }
        #endregion

        #region WeakReferance

        /// <summary>
        /// Weak reference, so this view model does not keep its view alive. The getter returns null
        /// when no view was set or the view has been collected.
        /// </summary>
        private WeakReference _viewHolder;
        /// <summary>
        /// View
        /// </summary>
        public MetaDataIndexSettingView view
        {
            get
            {
                // IsAlive is checked first, and the "as" cast also yields null for a target of
                // another type.
                if (_viewHolder == null || !_viewHolder.IsAlive) return null;
                return _viewHolder.Target as MetaDataIndexSettingView;
            }
            set
            {
                // Assigning null drops the reference instead of wrapping null.
                if (value == null)
                    _viewHolder = null;
                else
                    _viewHolder = new WeakReference(value);
            }
        }
        /// <summary>
        /// Same weak holding for the parent config view. OK and Cancel reassign it from
        /// SearchParentItem every time they run.
        /// </summary>
        private WeakReference _viewHolder2 = null;
        /// <summary>
        /// ConfigView
        /// </summary>
        public ConfigMetaDataSettingView confView
        {
            get
            {
                if (_viewHolder2 == null || !_viewHolder2.IsAlive) return null;
                return _viewHolder2.Target as ConfigMetaDataSettingView;
            }
            set
            {
                if (value == null)
                    _viewHolder2 = null;
                else
                    _viewHolder2 = new WeakReference(value);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get Or Set EnableItem list view Item
        /// </summary> 
        public ObservableCollection<string> EnableItems
        {
            get
            {                
                return LbxEnableItem;
            }
            set
            {
                // Replacing the available collection raises a change notification, so bound lists
                // switch to the new instance.
                LbxEnableItem = value;
                OnPropertyChanged("EnableItems");
            }
        }
        /// <summary>
        /// Get EnableItem list view selected Item
        /// </summary>
        public string Enable_SelectedItem
        {
            get
            {                
                // Read-only; the move commands write the backing field and raise the notification
                // themselves.
                return strEnable_SelectedItem;
            }
        }

        /// <summary>
        /// Get Or Set EnableItem list view selectedIndex
        /// </summary>
        public int EnableItemSelectedIndex
        {
            get
            {                
                // The setter below stores the index without any notification. BtnToRightClick
                // reads it as a position in LbxEnableItem.
                return iEnableItemSelectedIndex;
            }
            set
            {                
                iEnableItemSelectedIndex = value;
            }
        }

        /// <summary>
        /// Get Or Set selected list view Item
        /// </summary>
        public ObservableCollection<string> SelectedItems
        {
            get
            {                
                return LbxSelectedItem;
            }
            // Unlike EnableItems, replacing this collection raises no notification, though the
            // move commands keep working on whatever instance the field holds.
            set
            {                
                LbxSelectedItem = value;
            }
        }
        /// <summary>
        /// Get selected list view selected Item
        /// </summary>
        public string Select_SelectedItem
        {
            get
            {                
                // Read-only; BtnUpClick, BtnDownClick and the two side moves update it and
                // announce the change.
                return strSelect_SelectedItem;
            }
        }

        /// <summary>
        /// Get or Set selected list view selected Index
        /// </summary>
        public int SelectItemSelectedIndex
        {
            get
            {                
                // Index into LbxSelectedItem used by the up, down and move-left commands; the
                // setter below raises no notification.
                return iSelectItemSelectedIndex;
            }
            set
            {                
                iSelectItemSelectedIndex = value;
            }
        }
        #endregion
        #region BtnToRight,BtnToLeft,Up,Down

        public System.Windows.Input.ICommand BtnToRight
        {
            get
            {
                // Each read builds a new command that calls the click method, with null as the
                // second constructor argument, and stores it in the shared _Command field.
                _Command = new RelayCommand(param => { BtnToRightClick(); }, null);
                return _Command;
            }
        }
        public System.Windows.Input.ICommand BtnToLeft
        {
            get
            {
                // Built the same way, calling BtnToLeftClick.
                _Command = new RelayCommand(param => { BtnToLeftClick(); }, null);
                return _Command;
            }
        }
        public System.Windows.Input.ICommand Up
        {
            get
            {
                // Built the same way, calling BtnUpClick.
                _Command = new RelayCommand(param => { BtnUpClick(); }, null);
                return _Command;
            }
        }
        public System.Windows.Input.ICommand Down
        {
            get
            {
                // Built the same way, calling BtnDownClick.
                _Command = new RelayCommand(param => { BtnDownClick(); }, null);
                return _Command;
            }
        }

        /// <summary>
        /// Function      : BtnUpClick
        /// Description   : Move index info up
        /// </summary>
        /// <returns> void</returns> 
        private void BtnUpClick()
        {     
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // Swaps the selected chosen item with the one above it. Example with [A,B,C] and
                // index 1: Insert(0,B) gives [B,A,B,C], then RemoveAt(2) gives [B,A,C].
                int iIndex = iSelectItemSelectedIndex;
                if (iSelectItemSelectedIndex < 0)
                {
                    LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End"); 
                    return;
                }
                
                
                // Read the item before inserting; afterwards the original sits one place lower,
                // which is why the removal uses iIndex + 1.
                string strString = LbxSelectedItem[iIndex];
                
                // Insert current item to (selected item-1) 
                LbxSelectedItem.Insert(iIndex - 1, strString);

                // Remove selected item
                LbxSelectedItem.RemoveAt(iIndex + 1);

                // Point the selection string at the moved item so its new row can be reselected.
                strSelect_SelectedItem = strString;
                
                OnPropertyChanged("Select_SelectedItem");
            }
            catch(Exception ex)
            {
                
                // For the top item Insert(-1, …) throws before the list changes, so the list stays
                // as it was and only this log entry is written. An index past the end throws at
                // the read above.
                LoggerPSC.Default.Error("BtnUpClick.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }
        /// <summary>
        /// Function      : BtnDownClick
        /// Description   : Move index info down
        /// </summary>
        /// <returns> void</returns> 
        private void BtnDownClick()
        {
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");
            try
            {
                // Swaps the selected chosen item with the one below it. Example with [A,B,C] and
                // index 1: Insert(3,B) gives [A,B,C,B], then RemoveAt(1) gives [A,C,B].
                int iIndex = iSelectItemSelectedIndex;
                if (iSelectItemSelectedIndex < 0)
                {
                    LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                    return;
                }

                // The insert goes to iIndex + 2 because the original still occupies iIndex, so
                // that slot lies just after the following item.
                string strString = LbxSelectedItem[iIndex];

                // Insert current item to (selected item+2) 
                LbxSelectedItem.Insert(iIndex + 2, strString);

                // Remove selected item
                LbxSelectedItem.RemoveAt(iIndex);

                // As in BtnUpClick, the selection string follows the moved item.
                strSelect_SelectedItem = strString;

                OnPropertyChanged("Select_SelectedItem");
            }
            catch(Exception ex)
            {
                // For the last item the Insert position is past Count and throws before any
                // change, so the list stays as it was.
                LoggerPSC.Default.Error("BtnDownClick.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// Function      : BtnToLeftClick
        /// Description   : Move index info left
        /// </summary>
        /// <returns> void</returns> 
        private void BtnToLeftClick()
        {
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");
            try
            {
                // Moves the selected chosen item back to the available list at its canonical
                // position, not at the end.
                int iIndex = iSelectItemSelectedIndex;
                if (iSelectItemSelectedIndex < 0)
                {
                    LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                    return;
                }

                // Get the item string of the selected item of right list view
                string strItem = LbxSelectedItem[iIndex];

                // Remove the selected item
                LbxSelectedItem.RemoveAt(iIndex);

                //Insert the item to its position
                int iPosition = 0;
                // The insert position counts the canonical names before this item that are not in
                // the chosen list. Example with names [P,Q,R,S], available [P,S] and chosen [Q,R],
                // moving R: P counts (1) and Q is skipped; at R the loop breaks, so R goes in at 1
                // and the list becomes [P,R,S]. Because the loop stops at the item itself, its
                // removal just above does not change the count.
                for (int count = 0; count < INDEXOUTPUTTYPE_NAMES.Count; count++)
                {
                    if (INDEXOUTPUTTYPE_NAMES[count].Equals(strItem))
                    {
                        break;
                    }
                    if (!LbxSelectedItem.Contains(INDEXOUTPUTTYPE_NAMES[count]))
                    {
                        iPosition++;
                    }
                }
                // Insert left list
                LbxEnableItem.Insert(iPosition, strItem);

                // The moved item becomes the available list's selection, and the chosen list's
                // selection is cleared because that item is no longer there.
                strEnable_SelectedItem = strItem;

                strSelect_SelectedItem = null;

                OnPropertyChanged("Enable_SelectedItem");
                OnPropertyChanged("Select_SelectedItem");
            }
            catch(Exception ex)
            {
                LoggerPSC.Default.Error("BtnToLeftClick.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// Function      : BtnToRightClick
        /// Description   : Move index info right
        /// </summary>
        /// <returns> void</returns> 
        private void BtnToRightClick()
        {
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");
            try
            {
                // Moves the selected available item to the end of the chosen list.
                int iIndex = iEnableItemSelectedIndex;
                if (iEnableItemSelectedIndex < 0)
                {
                    LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                    return;
                }
               
                // The selection string is read from LbxEnableItem before RemoveAt; after the
                // removal the same index names the next item, or is out of range.
                string strItem = LbxEnableItem[iIndex];
                
                //Add to the selected box
                LbxSelectedItem.Add(strItem);

                //Set the selected string
                strSelect_SelectedItem = LbxEnableItem[iIndex];

                // Remove the selected item
                LbxEnableItem.RemoveAt(iIndex);

                // The available selection is cleared because its item has moved; the chosen
                // selection now names it.
                strEnable_SelectedItem = null;

                OnPropertyChanged("Enable_SelectedItem");
                OnPropertyChanged("Select_SelectedItem");
            }
            catch(Exception ex)
            {
                // An index past the end of the available list throws at the read, before either
                // list changes.
                LoggerPSC.Default.Error("BtnToRightClick.ErrorCode:" + ex.Message);
            }
            LoggerPSC.Default.Debug("MetaDataIndexSettingViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        #endregion

        #region Event

        /// <summary>
        /// Function      : OkCommand
        /// Description   : Ok button event
        /// </summary>
        /// <returns> void</returns> 
        public System.Windows.Input.ICommand OkCommand
        {
            get
            {
                _Command = new RelayCommand(param =>
                {
                    // Find the config view that contains this view; everything below reaches the
                    // profile and the dialog state through it.
                    confView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(view);
                    try
                    {
                        string strSetting = string.Empty;
                        // Join the IDs of the chosen items in list order, each followed by '/'.
                        // Example: the page-number and file-name items give
                        // "PageNumber/FileName/".
                        for (int i = 0; i < LbxSelectedItem.Count; i++)
                        {
                            strSetting += GetStringID(LbxSelectedItem[i]) + '/';
                        }
                        // Drop the final '/', so the example becomes "PageNumber/FileName". An
                        // empty chosen list writes an empty string.
                        if (!string.IsNullOrEmpty(strSetting))
                        {
                            strSetting = strSetting.Substring(0, strSetting.Length - 1);
                        }
                        
                        // The result goes into the parent view model's profile. Any exception from
                        // the loop or this write is swallowed, and the close steps below still
                        // run.
                        confView.VM.m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoTypeString = strSetting;
                    }
                    catch (Exception)
                    { 
                    }
                    
                    // Update save button only if there are changes
                    if (confView != null)
                    {
                        // The current Save button state is passed in, and IsDocumentTypeModify's
                        // return value replaces it.
                        confView.ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(ReadOnlydocumentProfileInfoViewModel, usingDocumentProfileInfoViewModel, confView.ToolButtonView.SaveButton.IsEnabled);
                    }

                    #region Object Release
                    // Closing hides the dialog and the gray backdrop, removes the hosted control
                    // from indexTypeSetting and resets SubViewNum to 0.
                    confView.VM.ShowIndexTypeSettingDlg = System.Windows.Visibility.Collapsed;
                    confView.VM.GrayBackgroudShow = System.Windows.Visibility.Collapsed;
                    // Destory the userControl
                    confView.indexTypeSetting.Children.Clear();
                    confView.VM.SubViewNum = 0;
                    #endregion
                    
                }, null);
                return _Command;
            }
        }

       
        /// <summary>
        /// Function      : CancelCommand
        /// Description   : Cancel button event
        /// </summary>
        /// <returns> void</returns> 
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                // Runs the same close steps as OK without writing anything, so edits made in the
                // two lists are discarded; only OK stores them.
                _Command = new RelayCommand(param =>
                {
                    // The parent is looked up again here, as in OK.
                    confView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(view);

                    confView.VM.ShowIndexTypeSettingDlg = System.Windows.Visibility.Collapsed;

                    confView.VM.GrayBackgroudShow = System.Windows.Visibility.Collapsed;

                    // Destory the userControl
                    confView.indexTypeSetting.Children.Clear();
                    // Same reset of SubViewNum as OK, after the hosted control is removed.
                    confView.VM.SubViewNum = 0;
                }, null);
                return _Command;
            }
        }
        #endregion
    }
}
