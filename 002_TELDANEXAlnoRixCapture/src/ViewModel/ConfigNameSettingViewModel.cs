/*
 * Backs the page that edits one document type profile: edits go into a working profile object
 * while a pre-edit copy is kept, and after most changes the two are compared to decide whether the
 * view's Save button is enabled. The page also manages icon image files in a shared icon folder,
 * choosing the displayed icon and adding or deleting files, and keeps the profile's icon list and
 * the global settings list in step. Batch name templates are built by inserting bracketed tokens
 * at a stored cursor index, and every change re-estimates the resulting name length to drive a
 * warning flag. The constructor must run first, because it creates the panel view model that later
 * setters use; the view is then assigned and InitializeView is called. The name and description
 * setters and UpdateWizardName read the view without a null check, so the view must be set before
 * they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.IO;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;

using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using Wpf = System.Windows.Input;
using TELDANEX.AlnoRix.Capture.Properties;

using UtilConst = TELDANEX.AlnoRix.Capture.Util.Const;
using ProcBean = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using ProcUtil = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
	/// <summary>
	/// This class contains members for binding to the ConfigNameSetting UI
	/// </summary>
    public class ConfigNameSettingViewModel : WorkspaceViewModel
    {
        #region Variable Definition
        private int subViewNum;

		/// <summary>
		/// Weak reference to hold the ConfigNameSetting view
		/// </summary>
		System.WeakReference _viewHolder;

		/// <summary>
		/// Relay command object to handle mouse left or key enter pressed event 
		/// </summary>
		private RelayCommand _Command = null;

		/// <summary>
		/// Document type use profile for UI
		/// </summary>
		public ProcBean.DocumentTypeBean m_UsingdocumentProfileInfo = null;

        /// <summary>
        /// Document type profile before editing
        /// </summary>
        public ProcBean.DocumentTypeBean m_ReadOnlydocumentProfile = null;

		/// <summary>
		/// Config dialog mode
		/// </summary>
        public CommonFunc.CONFIG_MODE m_ConfigMode = CommonFunc.CONFIG_MODE.ADD;

        /// <summary>
        /// Selected profile priority index
        /// </summary>
        private int iDtSelectedIndex;

		/// <summary>
		/// Document type name
		/// </summary>
		private string docTypeName = string.Empty;

		/// <summary>
		/// Document type description comment
		/// </summary>
		private string descComment = string.Empty;

		/// <summary>
		/// Document type modify flag
		/// </summary>
		public bool m_bIsDocumentTypeModify = false;

		/// <summary>
		/// Document type saved flag
		/// </summary>
		public bool m_bIsDocumentSaved = false;

        /// <summary>
        /// Scan Job saved flag
        /// </summary>
        public bool m_bIsJobSaved = false;

		/// <summary>
		/// Current driver profile edited
		/// </summary>
		public bool m_bIsEditDriverProfile = false;

        /// <summary>
        /// Selected Icon file name
        /// </summary>
        public string m_strSelectIconFileName = string.Empty;

		/// <summary>
		/// Config dialog default Icon list selected index
		/// </summary>
        public int IconListSelectedIndex = -1;

		/// <summary>
		/// Document type panel view model
		/// </summary>
		private ScanDocItemViewModel _docTypePanelVM;

		/// <summary>
		/// List of Icon's for the doc Type
		/// </summary>
		private ObservableCollection<IconData> lstIconData = null;

        /// <summary>
        /// Backing field for DocTypeIcon; ReleaseIconMemory and the delete command close its
        /// StreamSource before clearing it, so it should only hold images whose StreamSource can be
        /// closed.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage docTypeIcon = null;

        /// <summary>
        /// Visibility of the batch counter settings panel; it starts Collapsed and becomes Visible
        /// only when the counter settings command runs.
        /// </summary>
        private Visibility _showCounterSettings = System.Windows.Visibility.Collapsed;

        private Visibility _backgroudShow = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Mirror of the profile type shown as a check box: true maps to PUBLIC and false to
        /// PRIVATE in the CkbOperatorSelected setter.
        /// </summary>
        private bool ckbOperatorSelected = false;

        /// <summary>
        /// Button "Add" is enable or not flag
        /// </summary>
        private bool addIconButtonEnable = true;

        /// <summary>
        /// Button "Delete" is enable or not flag
        /// </summary>
        private bool delIconButtonAddEnable = true;

		/// <summary>
		/// Caret position at which SetNewBatchNameConfig inserts tokens into the batch name; the
		/// initial -1 makes it append at the end instead, and after each insert it moves past the
		/// inserted text.
		/// </summary>
		public int m_iBatchNameConfigIndex = -1;

        /// <summary>
        /// IsBatchNameWarningMessageShow
        /// </summary>
        private bool _isBatchNameWarningMessageShow = false;

        #endregion

        #region KeyBoard

        /// <summary>
		/// The GetKeyNameText function retrieves a string that represents the name of a key
		/// </summary>
		[DllImport("user32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetKeyNameTextW(uint lParam, StringBuilder lpString, int nSize);

		/// <summary>
		/// The MapVirtualKey function translates (maps) a virtual-key code into a scan code or character value, or translates a scan code into a virtual-key code
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint MapVirtualKeyW(uint uCode, uint uMapType);


		/// <summary>
		/// Scan Channel interface obj
		/// </summary>
		private static TELDANEX.AlnoRix.Capture.Proc.Interface.IScan ScanChannel
		{
			// Resolved again on every access through the CommunicationTool singleton, so no
			// channel object is cached in this class; the constructor reads it once to check the
			// page count.
			get { return Model.CommunicationTool.Instance.GetProc(ProcUtil.CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetScanChannel(true); }
		}
        #endregion

        #region Properity
        /// <summary>
        /// SubViewNum
        /// </summary>
        public int SubViewNum
        {
            get
            {
                return this.subViewNum;
            }
            set
            {
                this.subViewNum = value;
            }
        }
        /// <summary>
        /// View property
        /// </summary>
        public ConfigNameSettingView view
        {
            get
            {
				// The view is held through a WeakReference, so this getter returns null both when
				// no view was assigned and when the view has already been collected; callers such
				// as UpdateToolSaveButtonEnable check for null before using it.
				if (this._viewHolder == null || !this._viewHolder.IsAlive)
				{
					return null;
				}
				else
				{
					return this._viewHolder.Target as ConfigNameSettingView;
				}
            }
            set
            {
				if (null == value)
				{
					this._viewHolder = null;
				}
				else
				{
					// Wrapping the view in a WeakReference keeps this view model from holding the
					// view alive; assigning null drops the reference entirely.
					this._viewHolder = new WeakReference(value);
				}
            }
        }
		/// <summary>
		/// Profile Hot Key
		/// </summary>
		public string txtProfileHotkey
		{
            get
            {
                return Util.Utilities.Instance.HotKeyToString(m_UsingdocumentProfileInfo.m_strHotKey);
            }
			set
			{
                // An empty value or the localized "nothing" text is stored as
                // CommonFunc.INPUT_NOTHING rather than as the display text, so the getter's
                // HotKeyToString conversion always receives a stored key value and never the
                // label.
                if ((value.Equals(Strings.SettingDialogHotKeyNothing)) || (string.IsNullOrEmpty(value)))
                {
                    m_UsingdocumentProfileInfo.m_strHotKey = CommonFunc.INPUT_NOTHING;
                }
                else
                {
                    m_UsingdocumentProfileInfo.m_strHotKey = value;
                }
                UpdateToolSaveButtonEnable();
				this.OnPropertyChanged("txtProfileHotkey");
			}
		}

		/// <summary>
		/// CoverImagesAddBrowse - when add icon for add document type Icon
		/// </summary>
		public ICommand CoverImagesAddBrowse
        {
            get
            {
                // A new RelayCommand is created on every read and stored in the shared _Command
                // field, so that field holds whichever of the commands was read most recently.
                this._Command = new RelayCommand(param => this.CoverImagesBrowseFileDialog(), null);

                return this._Command;
            }
        }

		/// <summary>
		/// CoverImagesDeleteBrowse - when delete icon for delete document type Icon
		/// </summary>
		public ICommand CoverImagesDeleteBrowse
		{
			get
			{
				this._Command = new RelayCommand(param => this.CoverImagesDeleteFileDialog(), null);

				return this._Command;
			}
		}

        /// <summary>
        /// DtSelectedIndex - selected profile priority index
        /// </summary>
        public int DtSelectedIndex
        {
            get
            {
                return iDtSelectedIndex;
            }
            set
            {
                // Index 0 stands for HIGH priority and hides the panel's priority marker; any
                // other index means NORMAL and shows it. Setting the same index again changes
                // neither, but the Save button state is re-evaluated either way.
                if (this.iDtSelectedIndex != value)
                {
                    this.iDtSelectedIndex = value;
                    if (iDtSelectedIndex == 0)
                    {
                        m_UsingdocumentProfileInfo.m_ProfilePriority = ProcBean.DocumentTypeBean.PROFILE_PRIORITY.HIGH;
                        DocumentTypePanelVM.ProfilePriorityVisbility = false;
                    }
                    else
                    {
                        m_UsingdocumentProfileInfo.m_ProfilePriority = ProcBean.DocumentTypeBean.PROFILE_PRIORITY.NORMAL;
                        DocumentTypePanelVM.ProfilePriorityVisbility = true;
                    }
                }

                UpdateToolSaveButtonEnable();
            }
        }

		/// <summary>
		/// Gets and sets the document type panel view model
		/// </summary>
		public ScanDocItemViewModel DocumentTypePanelVM
		{
			get
			{
				return this._docTypePanelVM;
			}
			set
			{
				this._docTypePanelVM = value;
				this.OnPropertyChanged("DocumentTypePanelVM");
			}
		}

		/// <summary>
		/// Gets and sets the List of icons for the given document type
		/// </summary>
		public ObservableCollection<IconData> ListIconData
		{
			get
			{
				return this.lstIconData;
			}
			set
			{
				this.lstIconData = value;
				this.OnPropertyChanged("ListIconData");
			}
		}

		/// <summary>
		/// the document's icon image info
		/// </summary>
		public BitmapImage DocTypeIcon
		{
			get
			{
				return this.docTypeIcon;
			}
			set
			{
				this.docTypeIcon = value;
				// Setting the icon also pushes the same image to the panel view model, so the
				// preview always shows the icon held here; setting null clears the preview as
				// well.
				this.DocumentTypePanelVM.DocumentImage = docTypeIcon;
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocTypeIcon");
			}
		}

		/// <summary>
		/// Icon list has been selected item's index number
		/// </summary>
        public int iIconListSelectedIndex
        {
			get
			{
				return this.IconListSelectedIndex;
			}
			set
			{
                // Negative values and values above the icon list's count are ignored and leave the
                // stored index unchanged. For example, with 5 icons, -1 and 6 are dropped, while 0
                // to 5 are stored.
                if (value > m_UsingdocumentProfileInfo.m_strIconList.Count)
                {
                    return;
                }
                if (value < 0)
                {
                    return;
                }
                {
                    this.IconListSelectedIndex = value;
                    UpdateToolSaveButtonEnable();
                }
			}
        }
        /// <summary>
        /// the document type's name
        /// </summary>
        public string DocTypeName
        {
            get
            {
                // Once the profile has a name, the getter also copies it into the panel's
                // DocumentImageName as a side effect; with an empty profile name it returns the
                // last text typed into the local field.
                if (m_UsingdocumentProfileInfo.m_strDocumentTypeName != string.Empty)
                {
                    this.DocumentTypePanelVM.DocumentImageName = m_UsingdocumentProfileInfo.m_strDocumentTypeName;
                    return m_UsingdocumentProfileInfo.m_strDocumentTypeName;
                }
                else
                {
                    return this.docTypeName;
                }
            }
            set
            {
                // Input is written to the profile only when the text box foreground is not Gray;
                // with a Gray foreground, only the local docTypeName changes and the profile name
                // stays as it was. Because a profile name is part of the batch name length, the
                // length check reruns here.
                if (view.txtProfileName.Foreground != System.Windows.Media.Brushes.Gray)
                {
                    m_UsingdocumentProfileInfo.m_strDocumentTypeName = value.Trim(' ');
					this.DocumentTypePanelVM.DocumentImageName = value.Trim(' ');
					CheckNewBatchNameLength(m_UsingdocumentProfileInfo.BatchNameSettings.BatchName);
                }
                // Only space characters are trimmed from either end; for example "  Invoice "
                // becomes "Invoice", while tabs are kept.
                this.docTypeName = value.Trim(' '); 
                // The wizard receives the profile's name, not the local field, so while the
                // foreground is Gray it keeps showing the unchanged profile name.
                UpdateWizardName();
                UpdateToolSaveButtonEnable();
            }
        }
        /// <summary>
        /// the document type's description comment
        /// </summary>
        public string DescComment
        {
            get
            {
                // As with DocTypeName, a non-empty profile description is pushed to the panel
                // every time it is read, and an empty one falls back to the local field.
                if (m_UsingdocumentProfileInfo.m_strDescComment != string.Empty)
                {
					this.DocumentTypePanelVM.DocumentDescription = m_UsingdocumentProfileInfo.m_strDescComment;
                    return m_UsingdocumentProfileInfo.m_strDescComment;
                }
                else
                {
                    return this.descComment;
                }
            }
            set
            {
                // The same Gray-foreground rule as the name setter applies: with a Gray
                // foreground, only the local descComment is updated and the profile and panel keep
                // their previous text.
                if (view.txtProfileDescription.Foreground != System.Windows.Media.Brushes.Gray)
                {
                    m_UsingdocumentProfileInfo.m_strDescComment = value;
                    this.DocumentTypePanelVM.DocumentDescription = value;
                }
                this.descComment = value;
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DescComment");
            }
        }
        /// <summary>
        /// the document type's flag, if user uses the operator profile the value is true.
        /// </summary>
        public bool CkbOperatorSelected
        {
            get
            {
                return this.ckbOperatorSelected;
            }
            set
            {
                this.ckbOperatorSelected = value;
                // Each change to the check box rewrites the profile type before the Save check, so
                // the comparison with the pre-edit profile sees the new PUBLIC or PRIVATE value.
                if (ckbOperatorSelected)
                {
                    m_UsingdocumentProfileInfo.m_ProfileType = ProcBean.DocumentTypeBean.PROFILE_TYPE.PUBLIC;
                }
                else
                {
                    m_UsingdocumentProfileInfo.m_ProfileType = ProcBean.DocumentTypeBean.PROFILE_TYPE.PRIVATE;
                }
                UpdateToolSaveButtonEnable();
				this.OnPropertyChanged("CkbOperatorSelected");
            }
        }
        /// <summary>
        /// value of "Add" button is enable or not
        /// </summary>
        public bool AddIconButtonEnable
        {
            get
            {
                return this.addIconButtonEnable;
            }
            set
            {
                // Besides the bound flag, the button's opacity is set directly on the view, 1 when
                // enabled and 0.25 when disabled; without a view only the flag and the
                // notification change.
                if (view != null)
                {
                    if (value)
                    {
                        view.AddIconbutton.Opacity = 1;
                    }
                    else
                    {
                        view.AddIconbutton.Opacity = 0.25;
                    }
                }
                this.addIconButtonEnable = value;
                this.OnPropertyChanged("AddIconButtonEnable");
            }
        }
        /// <summary>
        /// value of "Delete" button is enable or not
        /// </summary>
        public bool DelIconButtonAddEnable
        {
            get
            {
                return this.delIconButtonAddEnable;
            }
            set
            {
                if (view != null)
                {
                    if (value)
                    {
                        view.DelIconbutton.Opacity = 1;
                    }
                    else
                    {
                        view.DelIconbutton.Opacity = 0.25;
                    }
                }
                this.delIconButtonAddEnable = value;
                this.OnPropertyChanged("DelIconButtonAddEnable");
            }
        }
        private void UpdateToolSaveButtonEnable()
        {
            if (view != null)
            {
                // The comparison helper receives both profiles and the button's current IsEnabled
                // state, and its result replaces that state; with no view attached, nothing
                // happens, which is the case during construction.
                view.ToolButtonView.SaveButton.IsEnabled = Util.Utilities.Instance.IsDocumentTypeModify(m_ReadOnlydocumentProfile, m_UsingdocumentProfileInfo, view.ToolButtonView.SaveButton.IsEnabled);
            }
        }
		public Visibility ShowCounterSettings
		{
			get
			{
                return this._showCounterSettings;
			}
			set
			{
				this._showCounterSettings = value;
                // Showing or hiding the counter panel also re-evaluates Save, since the counter
                // view edits the profile's BatchNameSettings in place.
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ShowCounterSettings");
			}
		}
        public Visibility BackgroudShow
        {
            get
            {
                return this._backgroudShow;
            }
            set
            {
                this._backgroudShow = value;
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BackgroudShow");
            }
        }
        public string BatchNameConfig
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchNameSettings.BatchName;
            }
            set
            {
                // Every assignment reruns the batch name length check, so SetNewBatchNameConfig
                // triggers the check once for each write and once more at its end.
                m_UsingdocumentProfileInfo.BatchNameSettings.BatchName = value;
                CheckNewBatchNameLength(m_UsingdocumentProfileInfo.BatchNameSettings.BatchName);
                UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchNameConfig");
            }
        }
        public Wpf.ICommand BtnDlgBatchCounterSettings
        {
            get
            {
                this._Command = new RelayCommand(param =>
                {
                    // The counter view is given the working profile's BatchNameSettings object
                    // itself, and it is added as a new child of the CounterSettings panel on every
                    // command run.
                    ConfigBatchCounterView CounterView = new ConfigBatchCounterView(m_UsingdocumentProfileInfo.BatchNameSettings);
                    view.CounterSettings.Children.Add(CounterView);
                    // When the layout root is taller than 216, the panel is capped 36 below the
                    // scroll viewer's height; for example, a viewer 400 high gives a MaxHeight of
                    // 364. At 216 or less, the existing MaxHeight is left as it is.
                    if (view.layoutRoot.ActualHeight > 216)
                    {
                        view.CounterSettings.MaxHeight = view.NameScrollViewer.ActualHeight - 36;
                    }
                    BackgroudShow = Visibility.Visible;
                    ShowCounterSettings = System.Windows.Visibility.Visible;

                    // Focus is posted to the dispatcher at Input priority so it runs after this
                    // handler returns, once the newly added counter view has been processed,
                    // rather than while it is still being inserted.
                    App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(delegate
                    {
                        CounterView.nud_dcStartValue.Focus();
                    }));
                }, null);

                return this._Command;
            }
        }

        /// <summary>
        /// Inserts the batch name item selected by the user
        /// </summary>
		public void SetNewBatchName(string ItemName)
		{
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());
			string NewBatchName = string.Empty;
			string dateString = "Creation Date";
			// Maps the localized menu text chosen by the user to a fixed bracketed token; for
			// example, the station name item yields "<Station Name>". Text that matches none of
			// the items leaves NewBatchName empty.
			if (ItemName.Equals(Strings.MetaDataProfileName))
			{
				NewBatchName = BracketString("Profile Name");
			}
			else if (ItemName.Equals(Strings.MetaDataUserName))
			{
				NewBatchName = BracketString("User Name");
			}
			else if (ItemName.Equals(Strings.MetaDataStationName))
			{
				NewBatchName = BracketString("Station Name");
			}
			else if (ItemName.Equals(Strings.BatchNameBatchCounter))
			{
				NewBatchName = BracketString("Batch Counter");
			}
			else if (ItemName.Equals(Strings.MetaDataSysFormat))
			{
				NewBatchName = BracketString(dateString + " - System format");
			}
			else if (ItemName.Equals(Strings.MetaDatayyyyMMdd))
			{
				NewBatchName = BracketString(dateString + " - yyyyMMdd");
			}
			else if (ItemName.Equals(Strings.MetaDataMMddyyyy))
			{
				NewBatchName = BracketString(dateString + " - MMddyyyy");
			}
			else if (ItemName.Equals(Strings.MetaDataddMMyyyy))
			{
				NewBatchName = BracketString(dateString + " - ddMMyyyy");
			}
			else if (ItemName.Equals(Strings.MetaDataDD))
			{
				NewBatchName = BracketString(dateString + " - DD");
			}
			else if (ItemName.Equals(Strings.MetaDataMM))
			{
				NewBatchName = BracketString(dateString + " - MM");
			}
			else if (ItemName.Equals(Strings.MetaDataYY))
			{
				NewBatchName = BracketString(dateString + " - YY");
			}
			else if (ItemName.Equals(Strings.MetaDataYYYY))
			{
				NewBatchName = BracketString(dateString + " - YYYY");
			}
			else if (ItemName.Equals(Strings.MetaDataYYDDD))
			{
				NewBatchName = BracketString(dateString + " - YYDDD (Julian Date)");
			}
			else if (ItemName.Equals(Strings.BatchNameCreateTime))
			{
				NewBatchName = BracketString("Creation Time (HHmmss-24hours)");
			}
			else if (ItemName.Equals(Strings.BatchNameSeparatorValue))
			{
				NewBatchName = BracketString("Batch Separator Value");
			}
			// An empty token inserts nothing, but SetNewBatchNameConfig still reruns the length
			// check.
			SetNewBatchNameConfig(NewBatchName);
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
		}
        /// <summary>
        /// Encloses the string in angle brackets
        /// </summary>
        private string BracketString(string str)
        {
            // Null passes through unchanged; any other text is wrapped, so "Batch Counter" becomes
            // "<Batch Counter>".
            if (str == null)
                return null;
            return "<" + str + ">";
        }
        /// <summary>
        /// Inserts the string into the batch name at the current position
        /// </summary>
        private void SetNewBatchNameConfig(string AddString)
        {
            //ロガー
            LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());

            try
            {
                if (!string.IsNullOrEmpty(AddString))
                {
                    // A non-negative caret index inserts at that position, and -1 appends. For
                    // example, with the batch name "AB", caret 1 and the token "<User Name>" (11
                    // characters), the result is "A<User Name>B" and the caret moves to 12, just
                    // after the token.
                    if (m_iBatchNameConfigIndex > -1)
                    {
                        // A caret beyond the end of the text is clamped to its length, so
                        // inserting there behaves like appending; for example, caret 9 on "AB"
                        // becomes 2.
                        if (m_iBatchNameConfigIndex > BatchNameConfig.Length)
                        {
                            m_iBatchNameConfigIndex = BatchNameConfig.Length;
                        }
                        if (string.IsNullOrEmpty(BatchNameConfig))
                        {
                            BatchNameConfig = AddString;
                        }
                        else
                        {
                            // Insert returns a new string, and assigning it through
                            // BatchNameConfig writes it to the profile and raises the change
                            // notification.
                            BatchNameConfig = BatchNameConfig.Insert(m_iBatchNameConfigIndex, AddString);
                        }
                        m_iBatchNameConfigIndex += AddString.Length;
                    }
                    else
                    {
                        BatchNameConfig = BatchNameConfig + AddString;
                    }
                }
                // The check runs even when nothing was inserted, so the warning flag always
                // reflects the current text; any exception in this method is swallowed, leaving
                // the batch name as far as it got.
                CheckNewBatchNameLength(BatchNameConfig);
            }
            catch
            {
            }
            //ロガー
            LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ReadOnlydocumentProfile">Document type properties values before editing</param>
        /// <param name="UsingdocumentProfileInfo">Document type properties values being edited</param>
        public ConfigNameSettingViewModel(ProcBean.DocumentTypeBean ReadOnlydocumentProfile, ProcBean.DocumentTypeBean UsingdocumentProfileInfo, CommonFunc.CONFIG_MODE configMode, bool isDocumentTypeModify, bool isDocumentSaved,
            bool isJobSaved, bool isEditDriverProfile)
        {
            //ロガー
            ProcUtil.LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());

            // If either profile is null, the constructor returns before storing anything, so both
            // profile fields stay null and DocumentTypePanelVM is never created.
            if (ReadOnlydocumentProfile == null)
            {
                return;
            }
            if (UsingdocumentProfileInfo == null)
            {
                return;
            }
            
            //文書プロファイルのxmlファイル名
            if (configMode != CommonFunc.CONFIG_MODE.EDIT)
            {
                try
                {
                    // Outside EDIT mode, and only while the scan channel reports no pages, the
                    // profile gets a new XML name built as the machine id, "-", the current time
                    // string and ".XML". A failure here is logged and the existing name is kept.
                    if (ScanChannel.GetPageCount() <= 0)
                    {
                        string strTime = ProcUtil.CommonFunc.getNowTime14Str();
                        UsingdocumentProfileInfo.m_strDocumentTypeXmlName = GlobalVariablesModel.ReadOnlySettings.MachineId + "-" + strTime + ".XML";
                    }
                }
                catch(Exception e)
                { LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel-CreateXMLName Error:{0}", e.Message); }
            }

            // The working profile is stored by reference, so every setter in this class edits the
            // caller's object directly.
            m_UsingdocumentProfileInfo = UsingdocumentProfileInfo;
            m_ReadOnlydocumentProfile = ReadOnlydocumentProfile;
            m_ConfigMode = configMode;
            m_bIsDocumentTypeModify = isDocumentTypeModify;
            m_bIsDocumentSaved = isDocumentSaved;
            iDtSelectedIndex = (int)m_UsingdocumentProfileInfo.m_ProfilePriority;

            m_bIsJobSaved = isJobSaved;
            m_bIsEditDriverProfile = isEditDriverProfile;
            // When the caller did not report the job as saved, EDIT mode asks Utilities whether a
            // job exists for this profile's XML name; the result is also published to the global
            // flag below.
            if (!m_bIsJobSaved)
            {
                if (configMode == CommonFunc.CONFIG_MODE.EDIT)
                {
                    m_bIsJobSaved = Util.Utilities.Instance.CheckIsJobSave(m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName);
                }
            }
            GlobalVariablesModel.m_bIsDocnuemtTypeScanJobSaved = m_bIsJobSaved;
            // The profile's icon list is replaced by the one in global settings, and the add and
            // delete commands later write their changes back to global settings.
            m_UsingdocumentProfileInfo.m_strIconList = GlobalVariablesModel.settings.m_strIconList;
            // The panel view model must exist before the DtSelectedIndex assignments below,
            // because that setter writes to it.
            this.DocumentTypePanelVM = new ScanDocItemViewModel();
            //Predefine the profile priority to High/Low
            if (m_UsingdocumentProfileInfo.m_ProfilePriority == ProcBean.DocumentTypeBean.PROFILE_PRIORITY.HIGH)
            {
                // iDtSelectedIndex was already seeded from the priority enum's integer value, so
                // this setter only rewrites the priority and the panel marker when that value
                // differs from the 0 or 1 chosen here; InitializeView sets the marker again in any
                // case.
                DtSelectedIndex = 0;
            }
            else
            {
                DtSelectedIndex = 1;
            }

            //ロガー
            ProcUtil.LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
        }

        #endregion

        /// <summary>
        /// Initializes the view with default values to show on the selected Document Type
        /// </summary>
        public void InitializeView()
        {
            //ロガー
            ProcUtil.LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());
            // Called after the constructor and after the view is attached: it prepares the preview
            // panel, loads the display icon and syncs the profile-type check box, which in turn
            // re-evaluates Save.
            DocumentTypePanelVM.AnimationVisibility = false;
            DocumentTypePanelVM.NoImageVisibilty = Visibility.Hidden;

            // The hotkey text is shown in the preview only when a key string is stored; an empty
            // string leaves the panel's existing hotkey text untouched.
            if (m_UsingdocumentProfileInfo.m_strHotKey != string.Empty)
            {
                DocumentTypePanelVM.DocumentHotkey = Util.Utilities.BracketString(Util.Utilities.Instance.HotKeyToString(m_UsingdocumentProfileInfo.m_strHotKey));
            }

            if (m_UsingdocumentProfileInfo.m_ProfilePriority == ProcBean.DocumentTypeBean.PROFILE_PRIORITY.HIGH)
            {
                DocumentTypePanelVM.ProfilePriorityVisbility = false;
            }
            else
            {
                DocumentTypePanelVM.ProfilePriorityVisbility = true;
            }

            // SetIconData assigns DocTypeIcon, which also copies the image into the panel, so the
            // preview shows the chosen icon once this returns.
            SetIconData();

            DocumentTypePanelVM.NoImageVisibilty = Visibility.Hidden;

            // Assigning through the property rather than the field also rewrites the profile type
            // to match, PRIVATE or PUBLIC.
            if (m_UsingdocumentProfileInfo.m_ProfileType == ProcBean.DocumentTypeBean.PROFILE_TYPE.PRIVATE)
            {
                CkbOperatorSelected = false;
            }
            else
            {
                CkbOperatorSelected = true;
            }
            //ロガー
            ProcUtil.LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
        }

        private void SetIconData()
        {
            //ロガー
            ProcUtil.LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());
            try
            {
                // The icon source depends on the mode. ADD reads from the shared icon folder and
                // defaults to the first listed icon; CLONE prefers the profile folder and falls
                // back to the icon folder; EDIT uses the profile folder only while the display
                // name is unchanged from the pre-edit copy. Any other mode leaves the icon
                // unchanged.
                if (m_ConfigMode == CommonFunc.CONFIG_MODE.ADD)
                {
                    if (m_UsingdocumentProfileInfo.m_strIconList.Count > 0)
                    {
                        try
                        {
                            // A new profile with no display icon takes the first entry of the icon
                            // list; with an empty list, no image is shown at all.
                            if (m_UsingdocumentProfileInfo.m_strDisplayIconName.Equals(string.Empty))
                            {
                                m_UsingdocumentProfileInfo.m_strDisplayIconName = m_UsingdocumentProfileInfo.m_strIconList[0];
                            }
                            DocTypeIcon = Util.Utilities.GetBitmapIconImageData(ProcUtil.CommonFunc.SettingFilesIconPath + m_UsingdocumentProfileInfo.m_strDisplayIconName);
                        }
                        catch (Exception)
                        {
                            //ロガー
                            ProcUtil.LoggerPSC.Default.Debug("ConfigNameSettingViewModel Error");
                        }
                    }
                    else
                    {
                        DocTypeIcon = null;
                    }
                }
                else if (m_ConfigMode == CommonFunc.CONFIG_MODE.CLONE)
                {
                    // Path.Combine is used for the profile folder, while the icon folder path is
                    // joined by plain concatenation, which relies on SettingFilesIconPath ending
                    // with a separator.
                    string strPath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), m_UsingdocumentProfileInfo.m_strDisplayIconName);
                    if (File.Exists(strPath))
                    {
                        DocTypeIcon = Util.Utilities.GetBitmapIconImageData(strPath);
                    }
                    else
                    {
                        DocTypeIcon = Util.Utilities.GetBitmapIconImageData(ProcUtil.CommonFunc.SettingFilesIconPath + m_UsingdocumentProfileInfo.m_strDisplayIconName);
                    }
                }
                else if (m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                {
                    // An unchanged display name means the icon already saved with the profile is
                    // shown; a name picked during this edit points to a file in the shared icon
                    // folder instead.
                    if (m_UsingdocumentProfileInfo.m_strDisplayIconName == m_ReadOnlydocumentProfile.m_strDisplayIconName)
                    {
                        DocTypeIcon = Util.Utilities.GetBitmapIconImageData(Path.Combine(GlobalVariablesModel.GetProfileFolder(), m_UsingdocumentProfileInfo.m_strDisplayIconName));
                    }
                    else
                    {
                        DocTypeIcon = Util.Utilities.GetBitmapIconImageData(ProcUtil.CommonFunc.SettingFilesIconPath + m_UsingdocumentProfileInfo.m_strDisplayIconName);
                    }
                }

            }
            catch (Exception e)
            {
                //ロガー
                ProcUtil.LoggerPSC.Default.Debug("SetIconData Error" + e.Message);
            }

            //ロガー
            ProcUtil.LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
        }

        /// <summary>
		/// Check Icon file for document type
		/// </summary>
		/// <param name="strPath">file path name</param>
		private bool CheckIconForDocumentType(string strPath)
        {
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());
            bool bFlag = false;
            try
            {
                //if the image file exists
                if (System.IO.File.Exists(strPath))
                {
					// Returns true only when the file exists, loads through System.Drawing with
					// one of the listed formats, and is at most 500 KB; a file that cannot be read
					// as an image throws and the catch returns false.
					System.Drawing.Image image = System.Drawing.Image.FromFile(strPath);
					// JPEG, BMP, TIFF等できるようにした
					if (image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png)
						|| image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg)
						|| image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp)
						|| image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Icon)
						|| image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Tiff)
						|| image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif)
						|| image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Exif)
						|| image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp)
						|| image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Emf)
						|| image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Wmf))
					{
						FileInfo file = new FileInfo(strPath);
						// Size is measured in KiB: for example, 512000 bytes gives 500.0 and
						// passes, while 513024 bytes gives 501.0 and is rejected.
						double fileSize = file.Length / 1024D;
						if (fileSize <= 500)
						{
							bFlag = true;
						}
                    }
					image.Dispose();
					image = null;
                }
            }
            catch (Exception e)
            {
				bFlag = false;
				LoggerPSC.Default.Debug("CheckIconForDocumentType Error" + e.Message);
            }
            LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
            return bFlag;
        }

		/// <summary>
		/// Search for  Icon list
		/// </summary>
        public ObservableCollection<IconData> SearchForIconList()
        {
			//ロガー
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());

            // Only listed names whose files exist in the icon folder become IconData entries, so
            // the returned collection can be shorter than the profile's icon list.
            ObservableCollection<IconData> listIconData = new ObservableCollection<IconData>();
			try
			{
				for (int i = 0; i < m_UsingdocumentProfileInfo.m_strIconList.Count; i++)
				{
					string strPath = ProcUtil.CommonFunc.SettingFilesIconPath + m_UsingdocumentProfileInfo.m_strIconList[i];
					// A missing file is skipped without removing its name from the list, so the
					// count-based button rules below still count it.
					if (System.IO.File.Exists(strPath))
					{
						listIconData.Add(new IconData(Util.Utilities.GetBitmapIconImageData(strPath), m_UsingdocumentProfileInfo.m_strIconList[i]));
					}
				}
			}
			catch (Exception)
			{
				//ロガー
				LoggerPSC.Default.Debug("SearchForIconList Error");
			}
                //アイコン登録数チェック
                if (m_UsingdocumentProfileInfo.m_strIconList.Count >= 100)
                {
                    //追加ボタンを非活性にする
                    AddIconButtonEnable = false;
                    // The button rules use the count of listed names, not of loaded images: 100 or
                    // more names disable Add, zero disables Delete, and anything in between
                    // enables both. For example, 100 names with 3 missing files show 97 images,
                    // but Add stays disabled.
                    DelIconButtonAddEnable = true;
                }
                else if (m_UsingdocumentProfileInfo.m_strIconList.Count <= 0)
                {
                    //削除ボタンを非活性にする
                    AddIconButtonEnable = true;
                    DelIconButtonAddEnable = false;
                }
                else
                {
                    AddIconButtonEnable = true;
                    DelIconButtonAddEnable = true;
                }
			
			//ロガー
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
			return listIconData;
        }

		/// <summary>
		/// Add icon button function
		/// </summary>
		private void CoverImagesBrowseFileDialog()
		{
			//ロガー
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());
            
			// The dialog offers only PNG files, while CheckIconForDocumentType accepts several
			// other formats as well, within its 500 KB limit.
			OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Png File(*.png)|*.png";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string sourcePath = dlg.FileName;
                // A file that fails the format or size check is not copied, and the user gets the
                // same error message as for a failed copy.
                if (CheckIconForDocumentType(sourcePath))
                {
                    string destPath = ProcUtil.CommonFunc.SettingFilesIconPath;
                    string destFile = System.IO.Path.GetFileName(sourcePath);
                    // The destination keeps the source file name, so icons are identified by file
                    // name only; two different files with the same name share one slot in the icon
                    // folder.
                    destFile = destPath + destFile;
                    
					try
					{
						if (!System.IO.Directory.Exists(destPath))
						{
							System.IO.Directory.CreateDirectory(destPath);
						}
						// Choosing a file that already lies in the icon folder is refused, because
						// it would be copied onto itself; the comparison is an exact,
						// case-sensitive string match.
						if (sourcePath.Equals(destFile))
						{
							Util.Utilities.Instance.PSCMessageBox(Strings.MsgIconFileInList, UtilConst.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
							LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
							return;
						}
						// On a name clash, the user must confirm the overwrite; on Yes, the old
						// file and its list entry are removed first, and the entry is added back
						// below once the copy succeeds.
						if (System.IO.File.Exists(destFile))
						{
							//アイコンに同一のファイル名があります。選択したアイコンを上書きしますか？
							MessageBoxResult iResult = Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigNameSameNameQus, UtilConst.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
							if (iResult == MessageBoxResult.No)
							{
								LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
								return;
							}
							FileInfo fileInfo = new FileInfo(destFile);
							fileInfo.Delete();
							m_UsingdocumentProfileInfo.m_strIconList.Remove(Path.GetFileName(sourcePath));
						}
						// Any error while creating the folder, deleting or copying shows the
						// failure message and returns before the icon list or the selection is
						// changed.
						System.IO.File.Copy(sourcePath, destFile, true);
					}
					catch (Exception e)
					{
						//ロガー
						LoggerPSC.Default.Debug("CoverImagesBroseFileDialog Error" + e.Message);
						Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigNameFailedAddIcon, UtilConst.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
						LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
						return;
					}
                    // Names are kept unique in the list: the entry is added only if it is not
                    // already present.
                    if (!m_UsingdocumentProfileInfo.m_strIconList.Contains(Path.GetFileName(sourcePath)))
                    {
                        m_UsingdocumentProfileInfo.m_strIconList.Add(Path.GetFileName(sourcePath));
                    }
                    // Writing the list back to global settings and rebuilding ListIconData keeps
                    // the stored list, the shown icons and the button states consistent after the
                    // add.
                    GlobalVariablesModel.settings.m_strIconList = m_UsingdocumentProfileInfo.m_strIconList;
                    ListIconData = SearchForIconList();
                    m_strSelectIconFileName = Path.GetFileName(dlg.FileName);
					// The newly added file becomes the selection and, through
					// SetIconListIndexItem, the profile's display icon, replacing the previous
					// one.
					SetIconListIndexItem();
					if (view != null)
					{
						// Save is enabled directly here, without the profile comparison, because
						// the icon folder itself has changed.
						view.ToolButtonView.SaveButton.IsEnabled = true;
					}
				}
                else
                {
					//アイコン追加失敗
					Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigNameFailedAddIcon, UtilConst.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
			    }
			}
			//ロガー
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
		}

		/// <summary>
		/// Delete icon button funtion
		/// </summary>
		public void CoverImagesDeleteFileDialog()
		{
			//ロガー
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());
			string iconsPath = ProcUtil.CommonFunc.SettingFilesIconPath;

			// Deletion needs a selected file name that is still present in the icon list and the
			// user's confirmation; otherwise nothing is deleted and the selection is kept.
			if (!m_strSelectIconFileName.Equals(string.Empty) && m_UsingdocumentProfileInfo.m_strIconList.Contains(m_strSelectIconFileName))
			{
				MessageBoxResult iResult = Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigNameAskDelIcon, UtilConst.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
				if (iResult == MessageBoxResult.No)
				{
					LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
					return;
				}
				string selectePath = m_strSelectIconFileName;
				try
				{
					// The file is deleted before its list entry is removed, so a failed delete
					// leaves the list unchanged and shows the failure message.
					FileInfo fileInfo = new FileInfo(iconsPath + selectePath);
					fileInfo.Delete();
					m_UsingdocumentProfileInfo.m_strIconList.Remove(m_strSelectIconFileName);
					GlobalVariablesModel.settings.m_strIconList = m_UsingdocumentProfileInfo.m_strIconList;
					ListIconData = SearchForIconList();
                    try
                    {
                        // File names are compared without their last four characters; for example,
                        // "abc.png" and "abc.XML" both give "abc", so the displayed icon is left
                        // alone. Names shorter than four characters throw, which the inner catch
                        // logs.
                        if (m_UsingdocumentProfileInfo.m_strDisplayIconName.Substring(0, m_UsingdocumentProfileInfo.m_strDisplayIconName.Length-4)
                            != m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName.Substring(0, m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName.Length - 4))
                        {
                            string IconFilePath = ProcUtil.CommonFunc.SettingFilesIconPath + m_UsingdocumentProfileInfo.m_strDisplayIconName;
                            if (File.Exists(IconFilePath))
                            {
                                DocTypeIcon = Util.Utilities.GetBitmapIconImageData(IconFilePath);
                            }
                            else
                            {
                                try
                                {
                                    DocumentTypePanelVM.NoImageVisibilty = Visibility.Hidden;
                                    // When the display icon's file no longer exists, its stream is
                                    // closed and the icon cleared, which also blanks the preview
                                    // through the DocTypeIcon setter.
                                    DocTypeIcon.StreamSource.Close();
                                    DocTypeIcon.StreamSource.Dispose();
                                    DocTypeIcon = null;
                                }
                                catch (Exception ex)
                                {
                                    LoggerPSC.Default.ErrorFormat("Failed to Close Icon Image.Error:{0}", ex.Message);
                                }
                            }
                        }
                    }
                    catch (Exception eX2)
                    {
                        LoggerPSC.Default.ErrorFormat("Failed to GetBitmapIconImageData.Error:{0}", eX2.Message);
                    }
					if (view != null)
					{
						// As with adding, Save is enabled directly because the icon folder
						// changed.
						view.ToolButtonView.SaveButton.IsEnabled = true;
					}
                }
                catch (Exception e)
                {
					//ロガー
					LoggerPSC.Default.Debug("CoverImagesDeleteFileDialog Error" + e.Message);
					//アイコン削除に失敗しました
					Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigNameFailedDeleteIcon, UtilConst.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
					//ロガー
					LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
					return;
                }
                // The selection is cleared only after a successful delete; the error path returns
                // early and keeps it.
                m_strSelectIconFileName = string.Empty;
            }
			//ロガー
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
		}

		/// <summary>
		/// Releases the memory that was acquired to display the icons for the Document Type
		/// </summary>
		public void ReleaseIconMemory()
		{
			//ロガー
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());
            try
            {
                // Each icon's stream is closed individually, and a failure on one is logged
                // without stopping the loop, so the remaining icons are still released.
                foreach (IconData icon in this.ListIconData)
                {
                    try
                    {
                        icon.IconPath.StreamSource.Close();
                        icon.IconPath.StreamSource.Dispose();
                        icon.IconPath.StreamSource = null;
                    }
                    catch (Exception er2)
                    {
                        LoggerPSC.Default.ErrorFormat("ReleaseIconMemory.Error:{0}", er2.Message);
                    }

                }
                // After clearing, ListIconData is set to null, so SearchForIconList must assign a
                // new collection before the list can be shown again.
                this.ListIconData.Clear();
                this.ListIconData = null;
                try
                {
                    // Clearing through the property also clears the preview image in the panel
                    // view model and re-evaluates Save.
                    if (DocTypeIcon != null)
                    {
                        DocTypeIcon.StreamSource.Close();
                        DocTypeIcon.StreamSource.Dispose();
                        DocTypeIcon = null;
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.ErrorFormat("Failed to Close Icon Image.Error:{0}", ex.Message);
                }
                // A collection is forced once all the streams are closed, so the released image
                // memory is reclaimed right away rather than at the next ordinary collection.
                GC.Collect();
                GC.SuppressFinalize(true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.ErrorFormat("Failed to Release Icon Image.Error:{0}", ex.Message);
            }
			//ロガー
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
        }

		/// <summary>
		/// Set Icon List Index Item display document type icon image by user's selected
		/// </summary>
        public void SetIconListIndexItem()
        {
            //ロガー
            LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());
            string iconsPath = ProcUtil.CommonFunc.SettingFilesIconPath;
            // Makes the selected icon the profile's display icon only when the selection is
            // non-empty and still listed; otherwise the display icon is left unchanged. A load
            // failure is logged and the previous image stays shown.
            if (!m_strSelectIconFileName.Equals(string.Empty) && m_UsingdocumentProfileInfo.m_strIconList.Contains(m_strSelectIconFileName))
            {
                m_UsingdocumentProfileInfo.m_strDisplayIconName = m_strSelectIconFileName;
                try
                {
                    DocTypeIcon = Util.Utilities.GetBitmapIconImageData(ProcUtil.CommonFunc.SettingFilesIconPath + m_UsingdocumentProfileInfo.m_strDisplayIconName);
                }
                catch (Exception)
                {
                    //ロガー
                    LoggerPSC.Default.Debug("ConfigNameSettingViewModel Error");
                }
            }
            //ロガー
            LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
        }

        private static int ReturnStringToAscll(string SetString)
        {
			//ロガー
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());

			int outnumber = 0;
			string tempString = SetString;
			for (int i = 0; i < tempString.Length; i++)
			{
				char CharValue = tempString[i];
				char[] curchar = new char[] { CharValue };
				System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
				int intAsciiCode = (int)asciiEncoding.GetBytes(curchar)[0];
				outnumber = outnumber + intAsciiCode;
			}
			//ロガー
			LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
			return outnumber;
        }

        private void UpdateWizardName()
        {
            // The wizard is updated only when its view model exists, and it receives the profile's
            // name rather than the local text field.
            if (view.WizardPanelView.VM != null)
            {
                view.WizardPanelView.VM.UpdateWizardName(m_UsingdocumentProfileInfo.m_strDocumentTypeName);
            }
        }
        /// <summary>
        /// BatchNameConfigを調整
        /// </summary>
        /// <remarks></remarks>
        public void CheckNewBatchNameLength(string strBatchNameConfig)
        {
            //ロガー
            LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod());
            //端折りながらの文字数を数える
            int iCurrentNameConfigLength = 0;
            //バーコード出力設定の場合
            bool IsBarcodeRulesValue = false;
            bool IsDataExist = false;

            // The estimate sums one length per parsed rule: profile name length, fixed allowances
            // of 20 for a user name, 63 for a station name and 128 for a barcode, the counter
            // width, date and time widths for this moment, and the literal text length. If the
            // parser reports no data, the total stays 0 and the warning is cleared.
            DateTime dtBatchCreateDate = System.DateTime.Now;
            List<ProcBean.BatchNameObject> lisBatchNameObject =
                ProcUtil.CommonFunc.GetBatchNameRulesValues(strBatchNameConfig, ref IsDataExist);
            // The parser fills IsDataExist through the ref argument; only when it is set is the
            // returned list walked.
            if (IsDataExist)
            {
                foreach (ProcBean.BatchNameObject oneObject in lisBatchNameObject)
                {
                    switch (oneObject.rulesType)
                    {
                        case ProcBean.BATCHNAME_TYPE.PROFILE_NAME:
                            // The profile's current name counts at its actual length, which is why
                            // the name setter reruns this check.
                            iCurrentNameConfigLength =
                                iCurrentNameConfigLength + m_UsingdocumentProfileInfo.m_strDocumentTypeName.Length;
                            break;
                        // User and station names use fixed allowances rather than the current
                        // values, so the estimate is the same on every machine.
                        case ProcBean.BATCHNAME_TYPE.USER_NAME:
                            //Active Directoryユーザー名の文字数は20文字
                            iCurrentNameConfigLength = iCurrentNameConfigLength + 20;
                            break;
                        case ProcBean.BATCHNAME_TYPE.STATION_NAME:
                            //PCの名前の文字数は64文字（Windows仕様）
                            iCurrentNameConfigLength = iCurrentNameConfigLength + 63;
                            break;
                        case ProcBean.BATCHNAME_TYPE.BATCH_COUNTER:
                            // The counter width comes from the profile's BatchNameSettings, which
                            // the counter settings view edits.
                            iCurrentNameConfigLength =
                                iCurrentNameConfigLength + 
                                ProcUtil.CommonFunc.GetBatchNameLength(m_UsingdocumentProfileInfo.BatchNameSettings);
                            break;
                        case ProcBean.BATCHNAME_TYPE.SYSTEM_FORMAT:
                            // Each date rule passes its format from rulesValueList[0] together
                            // with the same timestamp, so all date parts in one check are measured
                            // against one moment.
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(false, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        case ProcBean.BATCHNAME_TYPE.DATE_YYYYMMDD:
                            //初期パターンは端折りながらの長さ
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(false, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        case ProcBean.BATCHNAME_TYPE.DATE_MMDDYYYY:
                            //初期パターンは端折りながらの長さ
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(false, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        case ProcBean.BATCHNAME_TYPE.DATE_DDMMYYYY:
                            //初期パターンは端折りながらの長さ
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(false, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        case ProcBean.BATCHNAME_TYPE.DATE_DD:
                            //初期パターンは端折りながらの長さ
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(false, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        case ProcBean.BATCHNAME_TYPE.DATE_MM:
                            //初期パターンは端折りながらの長さ
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(false, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        case ProcBean.BATCHNAME_TYPE.DATE_YY:
                            //初期パターンは端折りながらの長さ
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(false, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        case ProcBean.BATCHNAME_TYPE.DATE_YYYY:
                            //初期パターンは端折りながらの長さ
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(false, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        case ProcBean.BATCHNAME_TYPE.DATE_YYDDD:
                            //初期パターンは端折りながらの長さ
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(false, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        // Only the creation time rule passes true as the first argument; every
                        // date rule and the separator value rule pass false.
                        case ProcBean.BATCHNAME_TYPE.BATCH_CREATE_TIME:
                            //初期パターンは端折りながらの長さ
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(true, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        case ProcBean.BATCHNAME_TYPE.BATCH_SEPARATOR_VALUE:
                            iCurrentNameConfigLength = iCurrentNameConfigLength +
                                ProcUtil.CommonFunc.GetBatchNameDateLength(false, (string)oneObject.rulesValueList[0], dtBatchCreateDate);
                            break;
                        // A barcode adds a fixed 128 and switches the warning threshold from 256
                        // to 251.
                        case ProcBean.BATCHNAME_TYPE.BARCODE:
                            //取得できない場合は、バーコードの文字数は128文字固定で計算
                            iCurrentNameConfigLength = iCurrentNameConfigLength + 128;
                            IsBarcodeRulesValue = true;
                            break;
                        // Literal text counts at its length; a string rule with no value adds
                        // nothing.
                        case ProcBean.BATCHNAME_TYPE.STRING:
                            if (oneObject.rulesValueList.Count > 0)
                                iCurrentNameConfigLength = iCurrentNameConfigLength + ((string)oneObject.rulesValueList[0]).Length;
                            break;
                    }
                }
            }
            // For example, a profile name of 7, a user name allowance of 20 and a literal "_"
            // total 28, so no warning. A barcode (128), a station name (63) and a 61-character
            // profile name total 252, which is over 251 and sets the warning; without the barcode,
            // the total would have to exceed 256.
            if (!IsBarcodeRulesValue && (iCurrentNameConfigLength > 256))
            {
                //ファイル名の長さが256文字を超えています。
                IsBatchNameWarningMessageShow = true;
            }
            else if (IsBarcodeRulesValue && (iCurrentNameConfigLength > 251))
            {
                //バーコードのデータ長により、上限256文字を超える場合は、バッチ名部分を優先的に削除されます。
                IsBatchNameWarningMessageShow = true;
            }else
            {
                IsBatchNameWarningMessageShow = false;
            }
            //ロガー
            LoggerPSC.Default.DebugFormat("ConfigNameSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod());
        }
       
        /// <summary>
        /// 警告表示有無プロパティ
        /// </summary>
        public Boolean IsBatchNameWarningMessageShow
        {
            get
            {
                return this._isBatchNameWarningMessageShow;
            }
            set
            {
                this._isBatchNameWarningMessageShow = value;
                this.OnPropertyChanged("IsBatchNameWarningMessageShow");
            }
        }
        public Boolean IsBatchSeparatorValueShow
        {
            get
            {
                // Evaluated on every read from GlobalVariablesModel, with no value cached here.
                return TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.IsPSCProVersion();
            }
        }
        public Double LabelBatchNameWidth
        {
            get
            {
                // Returns a label width of 150 when the Italian style flag is set, otherwise 126.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bItalianStyle)
                {
                    return 150;
                }
                else
                {
                    return 126;
                }
            }
        }

        /// <summary>
        /// Icon data Class
        /// </summary>
        public class IconData
        {
			/// <summary>
			/// Icon's BitmaP info
			/// </summary>
            private BitmapImage iconPath;
			/// <summary>
			/// Gets and sets the path of the icon
			/// </summary>
            public BitmapImage IconPath
            {
                get
                {
                    return this.iconPath;
                }
                set
                {
                    this.iconPath = value;
                }
            }

			/// <summary>
			/// Icon file's name
			/// </summary>
            public string strImageFileName = string.Empty;

			/// <summary>
			/// Constructor
			/// </summary>
            public IconData(BitmapImage strPath, string strFileName)
            {
                // The image and the file name are kept together so that a selected item can be
                // matched back to its entry in m_strIconList, while IconPath holds the loaded
                // BitmapImage whose stream ReleaseIconMemory closes.
                this.iconPath = strPath;
                this.strImageFileName = strFileName;
            }
        }

    }
}
