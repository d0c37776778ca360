/*
 * Builds and drives the list of document profiles on the configuration page, backed by the global
 * settings' DocumentProfileList. SortDocList reorders that list, SetVM turns it into
 * ConfigDocItemViewModel items, and the SelectedIndex setter moves the selection and asks
 * RenderSummaryInfo to draw the selected profile's summary. The new, edit, clone and delete
 * commands run guarded flows that raise a busy flag through RevertAnimation and clear it on every
 * exit. In server mode, add, edit and clone first lock the scanner profile on storage and then
 * download it asynchronously; the completion callbacks continue to NavigateToMakeNewDoc or to
 * DoEdit. Static members (SelectedDocIndex, StrDocXmlName, SelectedConfigMode, the saved flag)
 * outlive any one instance, so a later instance can reselect the profile that the configuration
 * pages just saved.
 */
namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    #region Using Directives
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Win32;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using TELDANEX.AlnoRix.Capture.ProfileService;
    using TELDANEX.AlnoRix.Capture.Properties;
    using TELDANEX.AlnoRix.Capture.Util;
    using static TELDANEX.AlnoRix.Capture.Util.Const;
    using TELDANEX.AlnoRix.Capture.View;
    #endregion
    /// <summary>
    /// ConfigDocListFunc
    /// </summary>
    public class ConfigDocListViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Current Profile Name
        /// </summary>
        private string currentProfile = string.Empty;

        /// <summary>
        /// This boolean is used to re-render summary information.
        /// </summary>
        private bool m_bRenderSummary;

        /// <summary>
        /// Indicates if the proflie is saved.
        /// </summary>
        private static bool bIsDocumnetSaved;

        /// <summary>
        /// _viewHolder
        /// </summary>
        private WeakReference _viewHolder;
        #region Properties

        #region Scan Channel
        /// <summary>
        /// Get the channel for the scan service.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.IScan ScanChannel
        {
            get
            {
                // Each read asks the communication tool for the scan process and gets its scan
                // channel. Nothing is cached in this class, so every read repeats the GetProc
                // lookup.
                return TELDANEX.AlnoRix.Capture.Model.CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, string.Empty, string.Empty).GetScanChannel(true);
            }
        }
        #endregion
        #region DocumentBean Channel
        /// <summary>
        /// Get Doctype bean's channel.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                // Uses the same process lookup as ScanChannel but returns the document type bean
                // channel. RefreshSummary, NavigateToMakeNewDoc, DoEdit and DeleteDoc use it to
                // load a profile's bean, build a default bean, or delete a bean.
                return TELDANEX.AlnoRix.Capture.Model.CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, string.Empty, string.Empty).GetDocumentTypeBeanChannel(true);
            }
        }
        #endregion
        #region itemViewModel
        /// <summary>
        /// viewmodel of ListboxItem
        /// </summary>
        public ObservableCollection<ConfigDocItemViewModel> itemViewModel { get; set; }
        #endregion
        #region SelectedDocIndex
        /// <summary>
        /// selected Doc Profile
        /// </summary>
        public static int SelectedDocIndex { get; set; }
        #endregion

        #region strDocumentXmlFileName
        /// <summary>
        /// Xml file name of the config doc viewmodel
        /// </summary>
        public static string strDocumentXmlFileName { get; set; }
        #endregion

        #region StrDocXmlName
        /// <summary>
        /// Xml file name of the selected doc
        /// </summary>
        public static string StrDocXmlName { get; set; }
        #endregion

        #region SelectedConfigMode
        /// <summary>
        /// Config mode of the selected doc
        /// </summary>
        private static CommonFunc.CONFIG_MODE SelectedConfigMode { get; set; }
        #endregion

        #region View
        /// <summary>
        /// View
        /// </summary>
        public ConfigDocListView view
        {
            get
            {
                // The view is held only through a WeakReference, so this view model does not keep
                // it alive. Once the view has been collected, or was never set, the getter yields
                // null, which is why the summary and focus code tests view before touching its
                // panels.
                if (this._viewHolder == null || !this._viewHolder.IsAlive)
                {
                    return null;
                }

                return this._viewHolder.Target as ConfigDocListView;
            }

            set
            {
                // Assigning null drops the weak reference itself rather than wrapping null, so
                // later reads take the early null branch of the getter.
                if (value == null)
                {
                    this._viewHolder = null;
                }
                else
                {
                    this._viewHolder = new WeakReference(value);
                }
            }
        }
        #endregion

        #region SelectedIndex
        /// <summary>
        /// selected Doc index
        /// </summary>
        private int _selectedIndex;

        /// <summary>
        /// SelectedIndex
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }

            set
            {
                try
                {
                    // The backing field is stored first, even for negative values. Only a
                    // non-negative index switches profiles below; a negative one just raises the
                    // notification, plus a summary redraw if m_bRenderSummary was pending.
                    _selectedIndex = value;
                    bool bChangeXmlName = false;
                    if (_selectedIndex >= 0)
                    {
                        // When the new index points at a different profile than CurrentProfile,
                        // the item that CurrentProfile names has its warning icon hidden before
                        // the selection moves. The search stops at the first item with that XML
                        // name, and nothing is hidden if no item matches.
                        if (this.itemViewModel != null && value < this.itemViewModel.Count && !this.CurrentProfile.Equals(this.itemViewModel[value].strDocumentXmlFileName))
                        {
                            int nCurrentIndex = -1;
                            for (int i = 0; i < this.itemViewModel.Count; i++)
                            {
                                if (this.CurrentProfile == this.itemViewModel[i].strDocumentXmlFileName)
                                {
                                    nCurrentIndex = i;
                                    break;
                                }
                            }

                            if (nCurrentIndex >= 0)
                            {
                                this.itemViewModel[nCurrentIndex].ProfileWarningVisbility = false;
                            }
                        }

                        // Other methods index items with the static SelectedDocIndex, which is
                        // updated only when the value really differs; that difference is what
                        // forces a summary redraw. Example: the static index is 2 and the user
                        // picks 4, so it becomes 4, CurrentProfile takes item 4's XML name and the
                        // summary is redrawn. Picking 4 again redraws only if m_bRenderSummary is
                        // set.
                        if (SelectedDocIndex != _selectedIndex)
                        {
                            bChangeXmlName = true;
                            SelectedDocIndex = _selectedIndex;

                            if (this.itemViewModel != null && SelectedDocIndex < this.itemViewModel.Count)
                            {
                                this.CurrentProfile = this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName;
                            }
                        }

                        //// Process for Discription on Right side view.
                        if (this.itemViewModel != null && SelectedDocIndex < this.itemViewModel.Count)
                        {
                            // Stores the selected XML name globally for the description pane.
                            // SortDocList matches against this same global to restore the
                            // selection after it rebuilds the items.
                            GlobalVariablesModel.m_strSelectedConDocXmlFileName = this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName;
                        }
                    }

                    // m_bRenderSummary is a one-shot request set by DeleteDoc and SortDocList. It
                    // is cleared before rendering, so a later assignment of the same index does
                    // not redraw again.
                    if (bChangeXmlName || this.m_bRenderSummary)
                    {
                        this.m_bRenderSummary = false;
                        this.RenderSummaryInfo();
                    }

                    // The notification is raised on every assignment, even when the index did not
                    // change.
                    this.OnPropertyChanged("SelectedIndex");
                }
                catch (Exception e)
                {
                    // Any failure inside the setter is only logged. The field may then already
                    // hold the new index while the summary still shows the previous profile.
                    LoggerPSC.Default.Error(string.Format("Failed to SelectedIndex.{0}", e.Message));
                }
            }
        }
        #endregion
        #region CurrentProfile
        /// <summary>
        /// Gets or sets property value of CurrentProfile
        /// </summary>
        public string CurrentProfile
        {
            get
            {
                return this.currentProfile;
            }

            set
            {
                // No change notification is raised. Within this class the value is read only by
                // the SelectedIndex setter, to find the item whose warning icon must be hidden.
                this.currentProfile = value;
            }
        }
        #endregion
        #region IsStyleChange
        /// <summary>
        /// Current is Arabic Style
        /// </summary>
        private bool styleChange = false;

        /// <summary>
        /// IsStyleChange
        /// </summary>
        public bool IsStyleChange
        {
            get
            {
                return styleChange;
            }

            set
            {
                // The view-taking constructor seeds this once from the global language style flag.
                // The notification lets bound styles switch.
                styleChange = value;
                OnPropertyChanged("IsStyleChange");
            }
        }
        #endregion

        #region SortByVisbility
        /// <summary>
        /// _sortByVisbility
        /// </summary>
        private Visibility _sortByVisbility = Visibility.Hidden;

        /// <summary>
        /// SortByVisbility
        /// </summary>
        public Visibility SortByVisbility
        {
            get
            {
                return _sortByVisbility;
            }

            set
            {
                // The sort area's mouse enter and leave handlers toggle this between Visible and
                // Hidden; it starts Hidden.
                _sortByVisbility = value;
                OnPropertyChanged("SortByVisbility");
            }
        }
        #endregion
        #region EventBlockListVisibility
        /// <summary>
        /// _eventBlockListVisibility
        /// </summary>
        private bool _eventBlockListVisibility = false;

        /// <summary>
        /// EventBlockListVisibility
        /// </summary>
        public bool EventBlockListVisibility
        {
            get
            {
                return _eventBlockListVisibility;
            }

            set
            {
                // Also serves as the busy guard: MakeNewDoc, EditDoc and DeleteDoc return at once
                // while it is true, and RevertAnimation writes its state argument into it.
                _eventBlockListVisibility = value;
                OnPropertyChanged("EventBlockListVisibility");
            }
        }
        #endregion
        #region IsMakeNewEnabled
        /// <summary>
        /// _isMakeNewEnabled
        /// </summary>
        private bool _isMakeNewEnabled = true;

        /// <summary>
        /// IsMakeNewEnabled
        /// </summary>
        public bool IsMakeNewEnabled
        {
            get
            {
                return _isMakeNewEnabled;
            }

            set
            {
                // SetButtonStatus recomputes this from the profile count against the maximum.
                // MakeNewDoc checks it as well, so the command does nothing while it is false.
                _isMakeNewEnabled = value;
                OnPropertyChanged("IsMakeNewEnabled");
            }
        }

        #endregion
        #region FlowDirec
        /// <summary>
        /// FlowDirec
        /// </summary>
        public FlowDirection FlowDirec
        {
            get
            {
                // Computed from the global Arabic style flag on every read, with no notification.
                // A style switch shows up only when a binding reads the property again.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    return FlowDirection.RightToLeft;
                }
                else
                {
                    return FlowDirection.LeftToRight;
                }
            }
        }
        #endregion

        #region MyRegion
        /// <summary>
        /// Refresh Doclist And Summary
        /// </summary>
        /// <param name="ShowSummuryChecked">Is show summury</param>
        public void RefreshDoclistAndSummary(bool ShowSummuryChecked = false)
        {
            // The checkbox state is stored first because the ConfigDoclistGridLength getter reads
            // it. The three notifications then make the grid width, ShowSummary and
            // SummaryVisibility bindings re-read their values.
            this.IsCkbShowSummuryChecked = ShowSummuryChecked;
            OnPropertyChanged("ConfigDoclistGridLength");
            OnPropertyChanged("ShowSummary");
            OnPropertyChanged("SummaryVisibility");
        }

        /// <summary>
        /// IsCkbShowSummuryChecked
        /// </summary>
        private bool IsCkbShowSummuryChecked;

        #endregion

        #region ShowSummary
        /// <summary>
        /// ShowSummary
        /// </summary>
        public bool ShowSummary
        {
            get
            {
                // Reads straight from the global settings, so every view model that shares that
                // settings object sees the same flag.
                return GlobalVariablesModel.settings.m_bShowSummaryForView;
            }

            set
            {
                // SummaryVisibility is notified too, because its getter depends on this flag.
                GlobalVariablesModel.settings.m_bShowSummaryForView = value;
                OnPropertyChanged("ShowSummary");
                OnPropertyChanged("SummaryVisibility");
            }
        }
        #endregion

        #region SummaryVisibility
        /// <summary>
        /// SummaryVisibility
        /// </summary>
        public Visibility SummaryVisibility
        {
            get
            {
                // Collapsed when the view's summary panel has no children, when the global profile
                // list exists but is empty, or when the show-summary setting is off; Visible only
                // when all three checks pass. A null view or a null profile list skips that check.
                if (this.view != null && this.view.DocListInforMation.Children != null && this.view.DocListInforMation.Children.Count == 0)
                {
                    return Visibility.Collapsed;
                }

                if (GlobalVariablesModel.settings.DocumentProfileList != null && GlobalVariablesModel.settings.DocumentProfileList.Count == 0)
                {
                    return Visibility.Collapsed;
                }

                if (!GlobalVariablesModel.settings.m_bShowSummaryForView)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            set
            {
                // The assigned value is ignored. Any assignment just forces bindings to evaluate
                // the getter again.
                OnPropertyChanged("SummaryVisibility");
            }
        }
        #endregion

        #region ConfigDoclistGridLength
        /// <summary>
        /// GridLength
        /// </summary>
        public GridLength _configDoclistGridLength;

        /// <summary>
        /// GridLength
        /// </summary>
        public GridLength ConfigDoclistGridLength
        {
            get
            {
                // The width is recomputed from the grid size helper on every read, keyed by the
                // summary checkbox state. The backing field only caches the last value handed out.
                _configDoclistGridLength = new GridLength(GridSizeInstance.GetDocListViewGridWidth(IsCkbShowSummuryChecked));
                return _configDoclistGridLength;
            }

            set
            {
                _configDoclistGridLength = value;
                // A user resize is written back to the helper under the current checkbox state, so
                // the checked and unchecked layouts each keep their own width.
                GridSizeInstance.SetDocListViewGridWidth(_configDoclistGridLength.Value, IsCkbShowSummuryChecked);
                OnPropertyChanged("ConfigDoclistGridLength");
                OnPropertyChanged("ShowSummary");
            }
        }
        #endregion

        #region MakeNewDocCommand
        /// <summary>
        /// MakeNewDocCommand
        /// </summary>
        public ICommand MakeNewDocCommand
        {
            get
            {
                // Each read creates a new RelayCommand with only an execute delegate and
                // overwrites the shared _Command field. All four command properties write that
                // field, so it holds whichever command was read last. Guarding happens inside the
                // target methods.
                _Command = new RelayCommand(param => this.MakeNewDoc());
                return _Command;
            }
        }
        #endregion

        #region EditDocCommand
        /// <summary>
        /// EditDocCommand
        /// </summary>
        public ICommand EditDocCommand
        {
            get
            {
                // Edit and clone both go through EditDoc. The mode chooses the EDIT or CLONE
                // branch there, in DoEdit, and in the download callbacks, which carry the mode in
                // their TransmissionObject.
                _Command = new RelayCommand(param => this.EditDoc(CommonFunc.CONFIG_MODE.EDIT));
                return _Command;
            }
        }
        #endregion

        #region CloneDocCommand
        /// <summary>
        /// CloneDocCommand
        /// </summary>
        public ICommand CloneDocCommand
        {
            get
            {
                // Same path as EditDocCommand. CLONE makes EditDoc check the item's IsCloneEnabled
                // flag and, in server mode, the profile limit on storage.
                _Command = new RelayCommand(param => this.EditDoc(CommonFunc.CONFIG_MODE.CLONE));
                return _Command;
            }
        }
        #endregion

        #region DeleteDocCommand
        /// <summary>
        /// DeleteDocCommand
        /// </summary>
        public ICommand DeleteDocCommand
        {
            get
            {
                // DeleteDoc performs its own administrator, busy and bounds checks, so this
                // command has no guard of its own.
                _Command = new RelayCommand(param => this.DeleteDoc());
                return _Command;
            }
        }
        #endregion
        #endregion
        #region Fields

        /// <summary>
        /// Command Relay
        /// </summary>
        private RelayCommand _Command;
        #endregion

        #region Constructor
        /// <summary>
        /// ConfigDocListViewModel
        /// </summary>
        public ConfigDocListViewModel(bool isDocumnetSaved = false)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // This constructor only records the static saved flag; it builds no items and attaches
            // no view. When the flag is true, the next SortDocList selects the profile named by
            // StrDocXmlName (the last profile after an add or clone) and then resets the flag.
            ConfigDocListViewModel.bIsDocumnetSaved = isDocumnetSaved;
            
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        /// <summary>
        /// ConfigDocListViewModel
        /// </summary>
        /// <param name="_view">ConfigDocList View</param>
        public ConfigDocListViewModel(ConfigDocListView _view)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // The view constructor attaches the view, disables the main window's buttons and menu
            // entries, releases scan pages, clears temporary files and refreshes the profile list.
            // The items themselves are filled later by SortDocList through SetVM.
            this.IsStyleChange = GlobalVariablesModel.LANGUAGESTYLE.m_bStyleChange;

            this.view = _view;
            Util.Utilities.Instance.SetMainWindowButtonEnabled(false);
            Util.Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);
            try
            {
                //// Release the pages that are still held by the scan service.
                try
                {
                    // Pages still held by the scan service are released before the list is used. A
                    // service fault is shown as a scan error and any other exception is only
                    // logged; in both cases construction goes on.
                    if (ScanChannel.GetPageCount() > 0)
                    {
                        Util.WorkSpaceInstance.Instance.ReleasePage(false, true);
                    }
                }
                catch (System.ServiceModel.FaultException<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCProcException> ep)
                {
                    Util.Utilities.Instance.ShowScanErrorMessage(ep.Detail, (CommonFunc.PROCESS_TYPE)(-1), false);
                    LoggerPSC.Default.Error(string.Format("Failed to ConfigDocListViewModel.ErrorCode:{0}", ep.Message));
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to ConfigDocListViewModel.Error:{0}", ex.Message));
                }

                // The Temp subfolder of the job share folder is emptied each time this page is
                // built.
                Util.Utilities.Instance.ClearTempFolder(Path.Combine(GlobalVariablesModel.GetJobShareFolder(), "Temp"));

                //// Get the latest setting from channel
                Util.Utilities.Instance.UpdateDocumentProfileList(false);

                // A new, empty collection is created here; SetVM adds the items later.
                this.itemViewModel = new ObservableCollection<ConfigDocItemViewModel>();

                //// Hide InformationListGrid when no profile existed.
                if (GlobalVariablesModel.settings == null ||
                    GlobalVariablesModel.settings.DocumentProfileList == null ||
                    GlobalVariablesModel.settings.DocumentProfileList.Count <= 0)
                {
                    // With no settings object or no profile at all, the summary grid is collapsed
                    // and the constructor returns early. The view passed in must be non-null for
                    // this branch.
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

                    this.view.informationListGrid.Visibility = Visibility.Collapsed;

                    return;
                }
            }
            catch (Exception e)
            {
                // Failures are logged and the constructor returns. If the failure came before the
                // collection was created, itemViewModel stays null, which most methods here check
                // for.
                LoggerPSC.Default.Error(string.Format("Failed to ConfigDocListViewModel.ErrorCode:{0}", e.Message));
                return;
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #region RenderSummaryInfo
        /// <summary>
        /// Render Summary Information
        /// </summary>
        public void RenderSummaryInfo()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // The static index is bounds-checked against this instance's items, because it is
                // shared across instances and may point past a shorter list.
                if (SelectedDocIndex >= 0 &&
                    this.itemViewModel != null &&
                    SelectedDocIndex < this.itemViewModel.Count)
                {
                    // In server mode the selected profile is first downloaded asynchronously with
                    // DoNotDownloadAllFile set to true, and Worker_DownloadProfileComplete draws
                    // the summary. In local mode the summary is drawn at once.
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        TransmissionObject obj = new TransmissionObject();
                        obj.DoNotDownloadAllFile = true;

                        //// Download profile dataes from storage, if has not been done so yet.
                        TransmissionFunc.Instance.DownloadProfile(
                            this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName,
                            CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings),
                            StorageProfileFunc.GetUserID(),
                            new System.ComponentModel.RunWorkerCompletedEventHandler(Worker_DownloadProfileComplete),
                            obj,
                            null);
                    }
                    else
                    {
                        this.RefreshSummary(this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to renderSummaryInfo.Error:{0}", ex.Message));
            }
            
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Evnetcompleted for DownloadProfile
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RunWorkerCompletedEventArgs</param>
        private void Worker_DownloadProfileComplete(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // A transfer exception in the result is shown to the user. Otherwise the summary
                // is refreshed only if the downloaded profile is still the selected one, so a late
                // completion for an earlier selection is dropped.
                TransmissionObject result = e.Result as TransmissionObject;
                if (result != null && result.TransEx != null)
                {
                    Util.Utilities.Instance.PSCMessageBox(string.Format(Strings.MsgFailedGetStorageData, result.TransEx.Message), MESSAGE_TYPE.ERROR);
                }
                else if (result != null && result.Authorization != null)
                {
                    // If SelectedDocIndex no longer fits the items when the callback runs, the
                    // indexer throws and the catch below only logs it.
                    if (result.Authorization.DocumentTypeProfileXmlName == this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName)
                    {
                        this.RefreshSummary(this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName);
                    }
                }
            }
            catch (System.ServiceModel.FaultException<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCProcException> ep)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigDocListViewModel.ErrorCode:{0}", ep.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigDocListViewModel.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Refresh Summary Information
        /// </summary>
        /// <param name="xmlFileName"> xmlFileName </param>
        private void RefreshSummary(string xmlFileName)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                if (this.view != null && this.view.DocListInforMation.Children != null)
                {
                    // The old summary is removed and the grid collapsed before loading. If loading
                    // the bean throws, the panel stays empty rather than showing the previous
                    // profile.
                    this.view.DocListInforMation.Children.Clear();
                    this.view.informationListGrid.Visibility = Visibility.Collapsed;
                }

                // TWAIN is only the starting value. GetDocumentTypeBean receives it by ref and may
                // replace it, and the summary view is built with whatever value comes back.
                DocumentTypeBean.DRIVER_TYPE enumDRIVER_TYPE = DocumentTypeBean.DRIVER_TYPE.TWAIN;
                LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs S0A004 {0}", xmlFileName));
                DocumentTypeBean documentTypeBean = DocumentBeanChannel.GetDocumentTypeBean(
                xmlFileName, GlobalVariablesModel.settings, true, ref enumDRIVER_TYPE);
                LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs E0A004 {0}", xmlFileName));
                TELDANEX.AlnoRix.Capture.View.UIParts.ConfigDocInfoSummaryView indexView = new TELDANEX.AlnoRix.Capture.View.UIParts.ConfigDocInfoSummaryView(documentTypeBean, enumDRIVER_TYPE);
                if (this.view != null && this.view.DocListInforMation.Children != null)
                {
                    this.view.DocListInforMation.Children.Add(indexView);

                    // The grid reappears only when the global show-summary setting is on;
                    // otherwise the summary is built but stays collapsed.
                    this.view.informationListGrid.Visibility = GlobalVariablesModel.settings.m_bShowSummaryForView ? Visibility.Visible : Visibility.Collapsed;
                }

                if (App.mainWin != null)
                {
                    // The warning icon update is posted at Input priority, so it runs after the
                    // summary view has been set up. SelectedDocIndex is read again when the
                    // delegate runs, so the icon goes to the item selected at that moment.
                    // Example: the summary reports its warning flag true while index 3 is
                    // selected, so item 3 shows the warning.
                    App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                    {
                        if (indexView != null && indexView.VM != null && this.itemViewModel != null && this.itemViewModel.Count > 0 && SelectedDocIndex < this.itemViewModel.Count)
                        {
                            if (indexView.VM.bWarnningFlag)
                            {
                                this.itemViewModel[SelectedDocIndex].ProfileWarningVisbility = true;
                            }
                            else
                            {
                                this.itemViewModel[SelectedDocIndex].ProfileWarningVisbility = false;
                            }
                        }
                    }));
                }
            }
            catch (System.ServiceModel.FaultException<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCProcException> ep)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RefreshSummary.ErrorCode:{0}", ep.Message));
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RefreshSummary.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region MakeNewDoc
        /// <summary>
        /// MakeNewDoc
        /// </summary>
        public void MakeNewDoc()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Two guards come first: the enabled state computed by SetButtonStatus, and the
                // busy flag. The flag is then raised so repeated clicks are ignored while the
                // limit check runs.
                if (!IsMakeNewEnabled)
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                if (EventBlockListVisibility)
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                EventBlockListVisibility = true;

                //// When Make New Document Profile,first to check whether the number of the Document Profile exceeds the limit.
                bool bIsDownloadFailed = false;
                // In server mode, CanAddNewDoc checks the profile limit on storage. The limit
                // message appears only when that check did not fail on download; either way the
                // busy flag is cleared and the method returns.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    if (!StorageProfileFunc.Instance.CanAddNewDoc(false, out bIsDownloadFailed))
                    {
                        if (!bIsDownloadFailed)
                        {
                            string strMesg = string.Format(Strings.MsgOverDocumentProfileLimit, Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                            Util.Utilities.Instance.PSCMessageBox(strMesg, MESSAGE_TYPE.ERROR);
                        }

                        EventBlockListVisibility = false;
                        LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return;
                    }
                }

                // bIsDownloadFailed is set only by the server check, so it is always false in
                // local mode. It still stops the flow when CanAddNewDoc allowed the add but
                // reported a failed download.
                if (bIsDownloadFailed)
                {
                    EventBlockListVisibility = false;
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                // Server mode takes the edit lock on the shared scanner profile file. If another
                // user holds it, a message is shown and nothing else happens. Otherwise the lock
                // moves to read and the scanner profile is downloaded;
                // DownloadScannerProfileCompleted sees ADD in obj and calls NavigateToMakeNewDoc.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    TransmissionObject obj = new TransmissionObject();
                    obj.ConfigMode = CommonFunc.CONFIG_MODE.ADD;
                    SvcResult res = StorageProfileFunc.Instance.EditScannerProfile(
                        RequestMessage.RequestType.PROFILE_EDIT, "ScannerProfile.pav");

                    if (res.State == FileState.BEING_USED)
                    {
                        Util.Utilities.Instance.PSCMessageBox(Strings.MsgDealingDocumentProfile, MESSAGE_TYPE.ERROR);
                    }
                    else
                    {
                        StorageProfileFunc.Instance.EditScannerProfile(RequestMessage.RequestType.PROFILE_READ, "ScannerProfile.pav");

                        //// Download profile dataes from storage, if has not been done so yet.
                        TransmissionFunc.Instance.DownloadScannerProfile(
                            GlobalVariablesModel.GetProfileFolder(),
                            StorageProfileFunc.GetUserID(),
                            new System.ComponentModel.RunWorkerCompletedEventHandler(DownloadScannerProfileCompleted),
                            obj,
                            null);
                    }
                }
                else
                {
                    NavigateToMakeNewDoc();
                }

                // The busy flag is cleared as soon as the download has been started, not when it
                // finishes, so the list takes input again while the download runs.
                EventBlockListVisibility = false;
            }
            catch (Exception e)
            {
                EventBlockListVisibility = false;
                LoggerPSC.Default.Error(string.Format("Failed to MakeNewDoc.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Niavigate to make new doc
        /// </summary>
        private void NavigateToMakeNewDoc()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                LoggerPSC.Default.Info("ConfigDocListViewModel.cs S0A005");
                // A default ADD bean is built from the global driver type and stamped with the
                // program version and a license number. Then the workspace is replaced by the
                // name-setting page for the new profile.
                ObservableCollection<WorkspaceViewModel> workspaces = Util.WorkSpaceInstance.Instance.getInstance();
                // pDocTypeBean is a fresh TWAIN bean passed to ConfigNameSettingViewModel
                // alongside the default bean.
                DocumentTypeBean pDocTypeBean = new DocumentTypeBean(DocumentTypeBean.DRIVER_TYPE.TWAIN);
                DocumentTypeBean documentTypeBean = DocumentBeanChannel.GetDefaultDocumentTypeBean(
                    CommonFunc.CONFIG_MODE.ADD,
                    GlobalVariablesModel.settings.m_DriverType, 
                    string.Empty,
                    GlobalVariablesModel.settings);
                documentTypeBean.IsLoadBatchProfileSucceed = true;

                documentTypeBean.m_strDocumentVersion = GlobalVariablesModel.ReadOnlySettings.m_strPSCVersion;

                /// Trunk  REQ_MANAGEMENT_PRODUCTS_006
                if (GlobalVariablesModel.GetPSCProductType() == PSCLicense.PSCProductType.Pro)
                {
                    documentTypeBean.m_iCreateProfileLicenseNum = 0;
                }
                else if (GlobalVariablesModel.GetPSCProductType() == PSCLicense.PSCProductType.Basic)
                {
                    documentTypeBean.m_iCreateProfileLicenseNum = 1;
                }
                else
                {
                    documentTypeBean.m_iCreateProfileLicenseNum = 2;
                }

                // SortDocList reads this static mode after a save; ADD there makes it select the
                // last entry of the profile list.
                ConfigDocListViewModel.SelectedConfigMode = CommonFunc.CONFIG_MODE.ADD;
                if (App.mainWin != null)
                {
                    // The information bar background is reset on the UI thread through the main
                    // window's dispatcher.
                    App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                        new Action<string>(s =>
                        {
                            App.mainWin.MainWindowInformationBar.Background = GlobalVariablesModel.m_brushInfoBarWhite;
                        }),
                        string.Empty);
                }

                ConfigNameSettingViewModel newViewModel = new ConfigNameSettingViewModel(pDocTypeBean, documentTypeBean, CommonFunc.CONFIG_MODE.ADD, false, false, false, false);
                // The workspaces are cleared and the main window's input bindings removed before
                // the new page is added, so no shortcut of the list page stays active. A throwaway
                // WorkspaceViewModel then activates the page.
                workspaces.Clear();
                Application.Current.MainWindow.InputBindings.Clear();
                workspaces.Add(newViewModel);

                WorkspaceViewModel pWorkSpaceVM = new WorkspaceViewModel();
                pWorkSpaceVM.SetActiveWorkspace(newViewModel);
                newViewModel = null;

                LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs E0A005 {0}", documentTypeBean.m_strDocumentTypeXmlName));
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to NavigateToMakeNewDoc.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region EditDoc
        /// <summary>
        /// EditDoc
        /// </summary>
        /// <param name="configMode">configMode</param>
        public void EditDoc(CommonFunc.CONFIG_MODE configMode)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // EditDoc returns silently on an empty list, a stale index, the busy flag, an item
                // already animating, or a clone request on an item whose cloning is disabled.
                if (this.itemViewModel == null ||
                    this.itemViewModel.Count <= 0 ||
                    SelectedDocIndex >= this.itemViewModel.Count ||
                    EventBlockListVisibility ||
                    this.itemViewModel[SelectedDocIndex].AnimationVisibility ||
                    (configMode == CommonFunc.CONFIG_MODE.CLONE && !this.itemViewModel[SelectedDocIndex].IsCloneEnabled))
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                // Raises the busy flag and starts the selected item's animation without releasing
                // any lock. Every later exit must call RevertAnimation with false to clear them.
                RevertAnimation(true, false, false);

                //// Download profile dataes from storage, if has not been done so yet.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    bool bIsStartEdit = false;

                    // Server mode refreshes the profile list first, then tries to take the edit
                    // lock on the shared scanner profile.
                    Util.Utilities.Instance.UpdateDocumentProfileList(true);

                    SvcResult res = StorageProfileFunc.Instance.EditScannerProfile(
                        RequestMessage.RequestType.PROFILE_EDIT, "ScannerProfile.pav");

                    // When the lock is held elsewhere, the holder is logged, the user gets a
                    // message, and bIsStartEdit stays false.
                    if (res.State == FileState.BEING_USED)
                    {
                        Util.Utilities.Instance.PSCMessageBox(Strings.MsgDealingDocumentProfile, MESSAGE_TYPE.ERROR);
                        LoggerPSC.Default.Debug(string.Format("Failed to edit profile.Profile is be used by {0}", res.LockedBy));
                        bIsStartEdit = false;
                    }
                    else if (res.State == FileState.IDLE)
                    {
                        // The lock was free. EDIT then tries to open the document profile for
                        // editing, and only IDLE starts the edit; BEING_USED and NOT_EXIST show a
                        // message, and any other state fails without one.
                        switch (configMode)
                        {
                            case CommonFunc.CONFIG_MODE.EDIT:
                                LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs S0A007 {0}", itemViewModel[SelectedDocIndex].strDocumentXmlFileName));
                                res = StorageProfileFunc.Instance.EditDocumentProfile(this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName);
                                if (res.State == FileState.IDLE)
                                {
                                    bIsStartEdit = true;
                                }
                                else if (res.State == FileState.BEING_USED)
                                {
                                    bIsStartEdit = false;
                                    LoggerPSC.Default.Debug(string.Format("Failed to edit profile.Profile is be used by {0}", res.LockedBy));
                                    Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigEditUsingProfile, MESSAGE_TYPE.ERROR);
                                }
                                else if (res.State == FileState.NOT_EXIST)
                                {
                                    bIsStartEdit = false;
                                    Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigNoDocumentProfile, MESSAGE_TYPE.ERROR);
                                }
                                else
                                {
                                    bIsStartEdit = false;
                                }

                                LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs E0A007 {0}", itemViewModel[SelectedDocIndex].strDocumentXmlFileName));
                                break;

                            case CommonFunc.CONFIG_MODE.CLONE:
                                // CLONE does not lock the source profile. It needs room for one
                                // more profile on storage and the source profile to still exist
                                // there.
                                LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs S0A006 {0}", itemViewModel[SelectedDocIndex].strDocumentXmlFileName));

                                //// Before cloning, find out if the storage server has room for a new Document Profile
                                bool bIsDownloadFailedInClone = false;
                                // As in MakeNewDoc, the limit message is suppressed when the limit
                                // check failed on download.
                                if (!StorageProfileFunc.Instance.CanAddNewDoc(false, out bIsDownloadFailedInClone))
                                {
                                    if (!bIsDownloadFailedInClone)
                                    {
                                        string strMesg = string.Format(Strings.MsgOverDocumentProfileLimit, Util.Utilities.Instance.GetMaxDocumentProfileNumber());
                                        Util.Utilities.Instance.PSCMessageBox(strMesg, MESSAGE_TYPE.ERROR);
                                    }
                                }
                                else
                                {
                                    if (!StorageProfileFunc.Instance.IsProfileExist(this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName, false, out bIsDownloadFailedInClone))
                                    {
                                        Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigNoDocumentProfile, MESSAGE_TYPE.ERROR);
                                    }
                                    else
                                    {
                                        bIsStartEdit = true;
                                    }
                                }

                                LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs E0A006 {0}", itemViewModel[SelectedDocIndex].strDocumentXmlFileName));
                                break;

                            default:
                                break;
                        }

                        // If neither branch started an edit, the scanner profile edit lock taken
                        // above is released at once.
                        if (!bIsStartEdit)
                        {
                            StorageProfileFunc.Instance.EndEditScannerProfile(RequestMessage.RequestType.PROFILE_EDIT);
                        }
                    }

                    // The mode travels in the TransmissionObject so the completion callbacks know
                    // whether to edit or clone.
                    TransmissionObject obj = new TransmissionObject();
                    obj.ConfigMode = configMode;

                    // On success the scanner profile lock moves to read and its download starts.
                    // If starting it throws, the read lock is ended and RevertAnimation releases
                    // the edit locks and clears the busy state.
                    if (bIsStartEdit)
                    {
                        try
                        {
                            StorageProfileFunc.Instance.EditScannerProfile(RequestMessage.RequestType.PROFILE_READ, "ScannerProfile.pav");

                            //// Download profile dataes from storage, if has not been done so yet.
                            TransmissionFunc.Instance.DownloadScannerProfile(
                                GlobalVariablesModel.GetProfileFolder(),
                                StorageProfileFunc.GetUserID(),
                                new System.ComponentModel.RunWorkerCompletedEventHandler(DownloadScannerProfileCompleted),
                                obj,
                                null);
                        }
                        catch
                        {
                            StorageProfileFunc.Instance.EndEditScannerProfile(RequestMessage.RequestType.PROFILE_READ);
                            RevertAnimation(false, true, true);
                        }
                    }
                    else
                    {
                        // Reached when no edit started, including a lock state that was neither
                        // BEING_USED nor IDLE.
                        RevertAnimation(false, true, true);
                    }
                }
                else
                {
                    // Local mode needs no locks or downloads and opens the editor straight away.
                    DoEdit(configMode);
                }
            }
            catch (Exception e)
            {
                // An unexpected error only clears the busy state and animation; no server lock is
                // released on this path.
                RevertAnimation(false, false, false);
                LoggerPSC.Default.Error(string.Format("Failed to EditDoc.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Do Edit Document Profile
        /// </summary>
        /// <param name="configMode">configMode</param>
        private void DoEdit(CommonFunc.CONFIG_MODE configMode)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Captured once so that each failure path below releases server locks only in server
            // mode.
            bool runWithServer = GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer;

            try
            {
                // The first bean is the one the name-setting page edits. For a clone it is the
                // loaded profile, renamed; for an edit it is loaded a second time below into
                // documentTypeBean1.
                DocumentTypeBean documentTypeBean = DocumentBeanChannel.GetDefaultDocumentTypeBean(
                    configMode,
                    GlobalVariablesModel.settings.m_DriverType,
                    this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName, 
                    GlobalVariablesModel.settings);
                DocumentTypeBean documentTypeBean1;
                if (configMode == CommonFunc.CONFIG_MODE.CLONE)
                {
                    LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs S0A006 {0}", itemViewModel[SelectedDocIndex].strDocumentXmlFileName));

                    SelectedConfigMode = CommonFunc.CONFIG_MODE.CLONE;

                    // The copy suffix is appended, and a name longer than 128 characters is
                    // refused. Example: a 126-character name with a 3-character suffix becomes 129
                    // characters, so the clone is cancelled and locks are released in server mode.
                    documentTypeBean.m_strDocumentTypeName += Strings.DocTypeCopyName;

                    if (documentTypeBean.m_strDocumentTypeName.Length > 128)
                    {
                        Util.Utilities.Instance.PSCMessageBox(Strings.MsgErrCloneDocTypeNameTooLong, MESSAGE_TYPE.ERROR);
                        LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        RevertAnimation(false, runWithServer, runWithServer);
                        LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return;
                    }

                    // The clone restarts batch numbering at 1, and the page receives an empty
                    // TWAIN bean as its second bean.
                    documentTypeBean.BatchNameSettings.BatchStartValue = 1;
                    documentTypeBean1 = new DocumentTypeBean(DocumentTypeBean.DRIVER_TYPE.TWAIN);
                }
                else
                {
                    LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs S0A007 {0}", itemViewModel[SelectedDocIndex].strDocumentXmlFileName));
                    documentTypeBean1 = DocumentBeanChannel.GetDefaultDocumentTypeBean(
                        configMode,
                        GlobalVariablesModel.settings.m_DriverType,
                        this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName, 
                        GlobalVariablesModel.settings);
                    // The static mode and XML name let SortDocList reselect this profile after the
                    // edit is saved.
                    ConfigDocListViewModel.SelectedConfigMode = CommonFunc.CONFIG_MODE.EDIT;
                    ConfigDocListViewModel.StrDocXmlName = this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName;
                }

                if (configMode == CommonFunc.CONFIG_MODE.EDIT)
                {
                    // Trunk  REQ_MANAGEMENT_PRODUCTS_007
                    bool bLicenseSame = false;
                    // The license number stored in the profile is compared with the running
                    // product type, with 0 marking a Pro-created profile. A Pro product editing a
                    // profile stamped 1 or 2 asks for confirmation; a Basic or Invalid product
                    // editing a profile stamped 0 does too.
                    int iProfessionalLicense = 0;
                    if (GlobalVariablesModel.GetPSCProductType() == PSCLicense.PSCProductType.Pro
                        && documentTypeBean.m_iCreateProfileLicenseNum != iProfessionalLicense)
                    {
                        bLicenseSame = true;
                    }
                    else if (GlobalVariablesModel.GetPSCProductType() == PSCLicense.PSCProductType.Basic
                        && documentTypeBean.m_iCreateProfileLicenseNum == iProfessionalLicense)
                    {
                        bLicenseSame = true;
                    }
                    else if (GlobalVariablesModel.GetPSCProductType() == PSCLicense.PSCProductType.Invalid
                        && documentTypeBean.m_iCreateProfileLicenseNum == iProfessionalLicense)
                    {
                        bLicenseSame = true;
                    }

                    // The three sample profiles skip the confirmation while their scanner name is
                    // still empty.
                    if (documentTypeBean.m_strDocumentTypeXmlName.Equals("DocTypeSample1.XML") ||
                        documentTypeBean.m_strDocumentTypeXmlName.Equals("DocTypeSample2.XML") ||
                        documentTypeBean.m_strDocumentTypeXmlName.Equals("DocTypeSample3.XML"))
                    {
                        if (documentTypeBean.m_strScannerName.Equals(string.Empty))
                        {
                            bLicenseSame = false;
                        }
                    }

                    if (bLicenseSame)
                    {
                        string doctype = string.Empty;
                        // A profile stamped 0 gets the Pro confirmation text; any other stamp gets
                        // the Basic text.
                        if (documentTypeBean.m_iCreateProfileLicenseNum == iProfessionalLicense)
                        {
                            doctype = Strings.MsgProDocumentProfileConfirm;
                        }
                        else
                        {
                            doctype = Strings.MsgBasicDocumentProfileConfirm;
                        }

                        MessageBoxResult result = Util.Utilities.Instance.PSCMessageBox(doctype, MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                        if (result == MessageBoxResult.No)
                        {
                            // Declining the confirmation releases the server locks only in server
                            // mode, since runWithServer mirrors m_bRunWithServer.
                            RevertAnimation(false, runWithServer, runWithServer);
                            return;
                        }
                    }
                }

                if (App.mainWin != null)
                {
                    // The information bar background is reset on the UI thread, as in
                    // NavigateToMakeNewDoc.
                    App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                        new Action<string>(s =>
                        {
                            App.mainWin.MainWindowInformationBar.Background = GlobalVariablesModel.m_brushInfoBarWhite;
                        }),
                             string.Empty);
                }

                // Both beans start with the release-setting change flag cleared, and each field of
                // the edited bean passes through CorrectFieldHide before the page shows it.
                documentTypeBean1.m_bReleaseSettingInfoChange = false;
                documentTypeBean.m_bReleaseSettingInfoChange = false;
                foreach (Field field in documentTypeBean.FieldSettingsList)
                {
                    ConfigDocTypeFunc.CorrectFieldHide(field);
                }

                ConfigNameSettingViewModel ViewModelConfigNameSetting;
                string ConfigName = string.Empty;
                
                if (configMode == CommonFunc.CONFIG_MODE.CLONE)
                {
                    // ConfigName is the XML name of the bean loaded in CLONE mode.
                    // CloneProfileSettings turns it into a folder name for the folder copy.
                    ConfigName = documentTypeBean.m_strDocumentTypeXmlName;

                    //// Server mode --> Locked False
                    ViewModelConfigNameSetting = new ConfigNameSettingViewModel(documentTypeBean1, documentTypeBean, configMode, false, false, false, false);

                    CloneProfileSettings(documentTypeBean, ConfigName);
                }
                else
                {
                    //// Server mode --> Locked False
                    ViewModelConfigNameSetting = new ConfigNameSettingViewModel(documentTypeBean1, documentTypeBean, configMode, false, false, false, false);
                }

                // As in NavigateToMakeNewDoc, the workspace is cleared and input bindings removed
                // before the page is added and activated.
                ObservableCollection<WorkspaceViewModel> workspaces = Util.WorkSpaceInstance.Instance.getInstance();

                workspaces.Clear();
                Application.Current.MainWindow.InputBindings.Clear();
                workspaces.Add(ViewModelConfigNameSetting);

                WorkspaceViewModel pWorkSpaceVM = new WorkspaceViewModel();
                pWorkSpaceVM.SetActiveWorkspace(ViewModelConfigNameSetting);
                ViewModelConfigNameSetting = null;

                // On success the busy flag and animation are cleared, but no lock is released, so
                // any server locks stay in place while the page is open.
                RevertAnimation(false, false, false);

                if (configMode == CommonFunc.CONFIG_MODE.CLONE)
                {
                    LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs E0A006 {0}", itemViewModel[SelectedDocIndex].strDocumentXmlFileName));
                }
                else
                {
                    LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs E0A007 {0}", itemViewModel[SelectedDocIndex].strDocumentXmlFileName));
                }
            }
            catch (System.ServiceModel.FaultException<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCProcException> ep)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DoEdit.ErrorCode:{0}", ep.Message));

                // A fault with error code 10012 shows the load failure message and releases locks
                // in server mode. Any other fault code is only logged.
                if (ep.Detail.ErrorCode == 10012)
                {
                    Util.Utilities.Instance.PSCMessageBox(Strings.MsgFailedToLoadProfile, MESSAGE_TYPE.ERROR);
                    RevertAnimation(false, runWithServer, runWithServer);
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
            }
            catch (Exception e)
            {
                // Any other error releases locks in server mode and clears the busy state.
                RevertAnimation(false, runWithServer, runWithServer);
                LoggerPSC.Default.Error(string.Format("Failed to DoEdit.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Evnetcompleted for DownloadScannerProfile
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RunWorkerCompletedEventArgs</param>
        private void DownloadScannerProfileCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // The read lock on the scanner profile is ended first, whatever the download's
                // outcome.
                StorageProfileFunc.Instance.EndEditScannerProfile(RequestMessage.RequestType.PROFILE_READ);
                TransmissionObject result = e.Result as TransmissionObject;
                if (result != null && result.TransEx != null)
                {
                    // A transfer error is shown, and both the scanner profile edit lock and the
                    // selected profile edit are released.
                    Util.Utilities.Instance.PSCMessageBox(
                        string.Format(Strings.MsgFailedGetStorageData,
                            result.TransEx.Message), MESSAGE_TYPE.ERROR);
                    RevertAnimation(false, true, true);
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                if (e.Error == null) // Event maybe canceled.
                {
                    if (result != null && result.DoImportProfile)
                    {
                        // When the download reports an import is due, the downloaded scanner
                        // profile file in the profile folder is imported before going on.
                        CommonFunc.ImportProfile(Path.Combine(GlobalVariablesModel.GetProfileFolder(), "ScannerProfile.pav"));
                    }

                    switch (result.ConfigMode)
                    {
                        case CommonFunc.CONFIG_MODE.EDIT:
                        case CommonFunc.CONFIG_MODE.CLONE:
                            //// Download profile dataes from storage, if has not been done so yet.
                            result.DoNotDownloadAllFile = false;
                            TransmissionFunc.Instance.DownloadProfile(
                                this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName,
                                CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings),
                                StorageProfileFunc.GetUserID(),
                                new System.ComponentModel.RunWorkerCompletedEventHandler(DownloadCommonWorkerCompleted),
                                result,
                                null);
                            break;
                        case CommonFunc.CONFIG_MODE.ADD:
                            // ADD opens the new-profile page; MakeNewDoc cleared the busy flag
                            // when it started the download.
                            NavigateToMakeNewDoc();
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // A download error releases the scanner profile edit lock and the selected
                    // profile edit, and clears the busy state.
                    RevertAnimation(false, true, true);
                }
            }
            catch (Exception ex)
            {
                // An exception in the callback releases locks the same way as a failed download.
                RevertAnimation(false, true, true);
                LoggerPSC.Default.Error(string.Format("Failed to DownloadScannerProfileCompleted.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Evnetcompleted for DownloadCommon
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RunWorkerCompletedEventArgs</param>
        private void DownloadCommonWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                TransmissionObject result = e.Result as TransmissionObject;
                if (result != null && result.TransEx != null)
                {
                    // Last step of the server edit and clone chain. A transfer error is reported
                    // and every lock and the busy state are released.
                    Util.Utilities.Instance.PSCMessageBox(
                        string.Format(Strings.MsgFailedGetStorageData,
                            result.TransEx.Message), MESSAGE_TYPE.ERROR);
                    RevertAnimation(false, true, true);
                }
                else
                {
                    if (e.Error == null) // Event maybe canceled.
                    {
                        TransmissionObject trans = e.Result as TransmissionObject;
                        // Without a result object the mode is unknown, so the locks are released
                        // instead of opening the editor.
                        if (trans == null)
                        {
                            RevertAnimation(false, true, true);
                            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                            return;
                        }

                        // Opens the editor in the mode recorded when the download started.
                        this.DoEdit(trans.ConfigMode);
                    }
                    else
                    {
                        RevertAnimation(false, true, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception here releases the locks and clears the busy state.
                RevertAnimation(false, true, true);
                LoggerPSC.Default.Error(string.Format("Failed to EditDoc.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region DeleteDoc
        /// <summary>
        /// DeleteDoc
        /// </summary>
        public void DeleteDoc()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Deletion is refused for an empty list, a user who is not an administrator, a
                // stale index, the busy flag or an item already animating. On refusal the summary
                // grid is collapsed; the view must be non-null here.
                if (this.itemViewModel == null ||
                    this.itemViewModel.Count <= 0 ||
                    !TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.IsAdministrator() ||
                    SelectedDocIndex >= this.itemViewModel.Count ||
                    EventBlockListVisibility ||
                    this.itemViewModel[SelectedDocIndex].AnimationVisibility)
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    this.view.informationListGrid.Visibility = Visibility.Collapsed;
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                // Raises the busy flag and the item animation; later paths clear them through
                // RevertAnimation.
                RevertAnimation(true, false, false);

                MessageBoxResult result = MessageBoxResult.None;

                // Cancel skips the whole deletion block but still reaches the focus handling and
                // the final RevertAnimation.
                result = Util.Utilities.Instance.PSCMessageBox(
                    Strings.MsgAskDeleteTheDocType,
                    MESSAGE_TYPE.QUESTION,
                    MessageBoxButton.OKCancel);

                if (MessageBoxResult.OK == result)
                {
                    //// Unregister hotkey and SCAN DAT mode while deleting DocType
                    Util.Utilities.Instance.UnregisterScanHotKey();

                    string strDeleteDocXml = string.Empty;
                    // The item's XML name identifies the profile everywhere below, because item
                    // positions need not match the global list.
                    strDeleteDocXml = this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName;

                    LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs S0A012 {0}", strDeleteDocXml));

                    // Item positions can differ from the global list, since SetVM may hide sample
                    // profiles, so the global entry is found by XML name. The loop does not stop
                    // early, so the last match wins, and 0 is the starting value.
                    int nDeleteIndex = 0;
                    for (int k = 0; k < GlobalVariablesModel.settings.DocumentProfileList.Count; k++)
                    {
                        if (GlobalVariablesModel.settings.DocumentProfileList[k].m_strDocumentXmlFileName == strDeleteDocXml)
                        {
                            nDeleteIndex = k;
                        }
                    }

                    // Server mode checks that the profile still exists, then deletes it on
                    // storage. Each abort clears the busy state and registers the scan hot keys
                    // again, since they were unregistered above.
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        bool bIsDownloadFailed = false;
                        if (!StorageProfileFunc.Instance.IsProfileExist(strDeleteDocXml, true, out bIsDownloadFailed))
                        {
                            if (!bIsDownloadFailed)
                            {
                                Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigNoDocumentProfile, MESSAGE_TYPE.ERROR);
                            }

                            RevertAnimation(false, false, false);
                            Util.Utilities.Instance.SetDoScanHotKey();
                            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                            return;
                        }

                        SvcResult res = StorageProfileFunc.Instance.DeleteStorageDocumentProfile(strDeleteDocXml);
                        // Any state other than IDLE aborts the delete; only BEING_USED shows a
                        // message.
                        if (res.State != FileState.IDLE)
                        {
                            if (res.State == FileState.BEING_USED)
                            {
                                Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigDeleteUsingProfile, MESSAGE_TYPE.ERROR);
                            }

                            RevertAnimation(false, false, false);
                            Util.Utilities.Instance.SetDoScanHotKey();
                            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }

                    // Job cleanup runs before the bean is deleted. Suspended jobs of this profile
                    // with no redo type are already gone by the time an aborted job blocks the
                    // deletion.
                    bool isExistAbortedJob = false;

                    //// Delete Doctype is not allowed while there are any aborted jobs
                    DeleteAllDoctypeJob(strDeleteDocXml, out isExistAbortedJob);

                    if (isExistAbortedJob)
                    {
                        Util.Utilities.Instance.PSCMessageBox(Strings.MsgConfigDeleteUsingProfile, MESSAGE_TYPE.ERROR);
                        RevertAnimation(false, false, false);
                        Util.Utilities.Instance.SetDoScanHotKey();
                        LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return;
                    }

                    // The bean is deleted through the channel only after the storage and job
                    // checks have passed.
                    DocumentBeanChannel.DeleteDocumentTypeBean(strDeleteDocXml);

                    // The flag makes the next SelectedIndex assignment redraw the summary, even if
                    // the index value stays the same.
                    m_bRenderSummary = true;

                    if (SelectedDocIndex >= 0 && SelectedDocIndex < this.itemViewModel.Count)
                    {
                        this.CurrentProfile = this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName;
                    }

                    // Removing the item shifts later items down, so each remaining item's Index is
                    // rewritten to its new position.
                    this.itemViewModel.RemoveAt(SelectedDocIndex);
                    if (this.itemViewModel != null && this.itemViewModel.Count > 0)
                    {
                        for (int i = 0; i < this.itemViewModel.Count; i++)
                        {
                            this.itemViewModel[i].Index = i;
                        }
                    }

                    m_bRenderSummary = true;

                    // CurrentProfile moves to the item that slid into the deleted slot. Example:
                    // deleting index 2 of 5 makes the old item 3 the new item 2, and
                    // CurrentProfile takes its name. Deleting the last item leaves the index equal
                    // to Count, so CurrentProfile keeps the deleted name.
                    if (SelectedDocIndex >= 0 && SelectedDocIndex < this.itemViewModel.Count)
                    {
                        this.CurrentProfile = this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName;
                    }

                    // The global entry found by name earlier is removed after the item, keeping
                    // the list and the items in step.
                    GlobalVariablesModel.settings.DocumentProfileList.RemoveAt(nDeleteIndex);

                    // When nothing is left, the summary grid is collapsed, the busy state cleared,
                    // the hot keys registered again, and the method returns early.
                    if (GlobalVariablesModel.settings == null ||
                         GlobalVariablesModel.settings.DocumentProfileList == null ||
                        GlobalVariablesModel.settings.DocumentProfileList.Count <= 0 ||
                        this.itemViewModel == null ||
                        this.itemViewModel.Count <= 0)
                    {
                        LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

                        this.view.informationListGrid.Visibility = Visibility.Collapsed;

                        RevertAnimation(false, false, false);
                        Util.Utilities.Instance.SetDoScanHotKey();

                        LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return;
                    }
                    else
                    {
                        //// Only set hotkey when delete document doctype successfully.
                        Util.Utilities.Instance.SetEventScanDAT();
                        // The hot keys are registered again for the remaining profiles.
                        Util.Utilities.Instance.SetDoScanHotKey();

                        LoggerPSC.Default.Info(string.Format("ConfigDocListViewModel.cs E0A012 {0}", strDeleteDocXml));
                    }
                }

                // Focus is posted at SystemIdle so it runs after the list has regenerated. It goes
                // to the selected item's container, or to the Make New button when that container
                // has not been generated.
                if (SelectedDocIndex >= 0 &&
                    this.itemViewModel != null &&
                    SelectedDocIndex < this.itemViewModel.Count)
                {
                    Action<string> handler = null;
                    System.Windows.Controls.ListBoxItem itemFocus =
                   this.view.ConfigDocList.ItemContainerGenerator.ContainerFromIndex(
                  SelectedDocIndex) as System.Windows.Controls.ListBoxItem;
                    if (itemFocus != null)
                    {
                        App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle,
                        handler ?? (handler = new Action<string>(s =>
                        {
                            itemFocus.Focus();
                        })),
                        string.Empty);
                    }
                    else if (this.view != null)
                    {
                        Action<string> handler2 = null;
                        App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle,
                          handler2 ?? (handler2 = new Action<string>(s =>
                          {
                              this.view.btnMakeNewDoc.Focus();
                          })),
                          string.Empty);
                    }
                }

                // Clears the busy flag and animation. SetButtonStatus runs inside RevertAnimation,
                // so the make-new and clone states reflect the smaller count.
                RevertAnimation(false, false, false);
            }
            catch (Exception e)
            {
                RevertAnimation(false, false, false);
                LoggerPSC.Default.Error(string.Format("Failed to Startup.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Delete all normal jobs and suspended jobs of the doctype
        /// </summary>
        /// <param name="doctypeXmlFileName">doctype Xml FileName</param>
        /// <param name="exsitAbortedJob">Exsit aborted Job</param>
        private void DeleteAllDoctypeJob(string doctypeXmlFileName, out bool exsitAbortedJob)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // The out flag starts false. An empty name or a missing share folder returns with it
            // still false, so DeleteDoc goes on to delete the bean.
            exsitAbortedJob = false;

            if (string.IsNullOrEmpty(doctypeXmlFileName))
            {
                LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                RevertAnimation(false, false, false); 
                return;
            }

            try
            {
                // get share folder
                string sharefolder = GlobalVariablesModel.GetJobShareFolder();
                // check shared folder
                if (string.IsNullOrEmpty(sharefolder) || !Directory.Exists(sharefolder))
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    RevertAnimation(false, false, false);
                    return;
                }

                // Each subfolder of the job share folder is a candidate job. Only folders that
                // hold a job XML for this profile are touched; all others are left alone.
                foreach (string jobFolder in Directory.GetDirectories(sharefolder))
                {
                    string jobName = string.Empty;
                    try
                    {
                        jobName = Path.GetFileName(jobFolder);
                    }
                    catch (Exception e)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to DeleteAllDoctypeJob.Error:{0}", e.Message));
                        continue;
                    }

                    // If xml file exists, check if it is suspend job, if yes delete it
                    string infoXML = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.SuspendJobBeanManager.Instance.GetJobXMLPath(sharefolder, jobName);
                    if (File.Exists(infoXML))
                    {
                        // It is suspend job
                        string backupfolder = string.Empty;
                        try
                        {
                            TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean sBean = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.SuspendJobBeanManager.Instance.LoadJobBean(infoXML);
                            // Jobs without a backup number are skipped. Jobs with a redo type
                            // other than NONE set the aborted flag and are kept. Any other
                            // matching job has its folder and its backup temp folder deleted
                            // recursively.
                            if (sBean.m_DocType.Equals(doctypeXmlFileName))
                            {
                                if (string.IsNullOrEmpty(sBean.m_BackupNo))
                                {
                                    continue;
                                }

                                if (sBean.m_RedoType !=  TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean.JOB_REDOTYPE.NONE)
                                {
                                    exsitAbortedJob = true;
                                    continue; 
                                }

                                backupfolder = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.SuspendJobBeanManager.Instance.GetJobBackupTempFolderPath(sharefolder, sBean.m_BackupNo);

                                if (Directory.Exists(jobFolder))
                                {
                                    Directory.Delete(jobFolder, true);
                                }

                                if (Directory.Exists(backupfolder))
                                {
                                    Directory.Delete(backupfolder, true);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A job that fails to load or delete is logged and the scan goes on
                            // with the next folder.
                            LoggerPSC.Default.Debug("failed to load job Info:" + e.Message);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure while listing the share folder clears the busy state and leaves the
                // aborted flag as it was at that point.
                RevertAnimation(false, false, false);
                LoggerPSC.Default.Error(string.Format("Failed to DeleteAllDoctypeJob.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region SetButtonStatus
        /// <summary>
        /// SetButtonStatus
        /// </summary>
        public void SetButtonStatus()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // An empty or null item list leaves all button states unchanged.
                if (this.itemViewModel != null && this.itemViewModel.Count > 0)
                {
                    int nMaxDocumentProfileNumber = CommonFunc.MAX_DOCTYPE_NUM;
                    // The maximum comes from storage in server mode and from the local settings
                    // otherwise.
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        nMaxDocumentProfileNumber = StorageProfileFunc.Instance.GetMaxDocumentProfileNumber();
                    }
                    else
                    {
                        nMaxDocumentProfileNumber = GlobalVariablesModel.settings.m_iMaxDocumentProfileNumber;
                    }

                    // Hidden sample profiles still count toward the limit. Example: maximum 10, 8
                    // listed profiles and 2 hidden samples give 10, which is not below 10, so Make
                    // New and every Clone button are disabled.
                    if (GlobalVariablesModel.settings.DocumentProfileList.Count
                        + GlobalVariablesModel.m_iHideSampleProfileCount < nMaxDocumentProfileNumber)
                    {
                        IsMakeNewEnabled = true;

                        for (int i = 0; i < this.itemViewModel.Count; i++)
                        {
                            this.itemViewModel[i].IsCloneEnabled = true;
                            // Delete stays enabled only for administrators, whatever the count.
                            if (!TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.IsAdministrator())
                            {
                                this.itemViewModel[i].IsDeleteEnabled = false;
                            }
                            else
                            {
                                this.itemViewModel[i].IsDeleteEnabled = true;
                            }
                        }
                    }
                    else
                    {
                        IsMakeNewEnabled = false;
                        for (int i = 0; i < this.itemViewModel.Count; i++)
                        {
                            this.itemViewModel[i].IsCloneEnabled = false;
                            if (!TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.IsAdministrator())
                            {
                                this.itemViewModel[i].IsDeleteEnabled = false;
                            }
                            else
                            {
                                this.itemViewModel[i].IsDeleteEnabled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                RevertAnimation(false, false, false);
                LoggerPSC.Default.Error(string.Format("Failed to CheckDocItem.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region SortDocList
        /// <summary>
        /// SortDocList
        /// </summary>
        /// <param name="strSortby">Sortby</param>
        /// <param name="strDesc">Desc</param>
        public void SortDocList(string strSortby, string strDesc)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // After a save in add or clone mode, the saved profile is read from the last entry
                // of the list before sorting. That XML name is then reselected below.
                if (bIsDocumnetSaved)
                {
                    if (SelectedConfigMode == CommonFunc.CONFIG_MODE.CLONE ||
                        SelectedConfigMode == CommonFunc.CONFIG_MODE.ADD)
                    {
                        if (GlobalVariablesModel.settings.DocumentProfileList.Count > 0)
                        {
                            StrDocXmlName = GlobalVariablesModel.settings.DocumentProfileList[GlobalVariablesModel.settings.DocumentProfileList.Count - 1].m_strDocumentXmlFileName;
                        }
                    }
                }

                IOrderedEnumerable<DocumentProfileInfo> iordDocumentProfileInfoList = null;
                // The sort key is chosen by comparing strSortby with the localized labels for
                // modify date, profile name and creation date. If it matches none, the query stays
                // null, ToList throws, and the catch only logs it.
                if (strSortby == Strings.SortbyModifyDate)
                {
                    //// if flag is descending
                    if (!string.IsNullOrEmpty(strDesc) &&
                        strDesc == System.ComponentModel.ListSortDirection.Descending.ToString())
                    {
                        iordDocumentProfileInfoList = from s in GlobalVariablesModel.settings.DocumentProfileList
                                                      orderby s.m_dtModifyTime descending
                                                      select s;
                    }
                    else
                    {
                        iordDocumentProfileInfoList = from s in GlobalVariablesModel.settings.DocumentProfileList
                                                      orderby s.m_dtModifyTime
                                                      select s;
                    }
                }
                else if (strSortby == Strings.ButtonWizardDocType)
                {
                    //// if flag is descending
                    if (!string.IsNullOrEmpty(strDesc) &&
                        strDesc == System.ComponentModel.ListSortDirection.Descending.ToString())
                    {
                        iordDocumentProfileInfoList = from s in GlobalVariablesModel.settings.DocumentProfileList
                                                      orderby s.m_strDocumentName descending
                                                      select s;
                    }
                    else
                    {
                        iordDocumentProfileInfoList = from s in GlobalVariablesModel.settings.DocumentProfileList
                                                      orderby s.m_strDocumentName
                                                      select s;
                    }
                }
                else if (strSortby == Strings.LabelCreationDate)
                {
                    //// if flag is descending
                    if (!string.IsNullOrEmpty(strDesc) &&
                        strDesc == System.ComponentModel.ListSortDirection.Descending.ToString())
                    {
                        iordDocumentProfileInfoList = from s in GlobalVariablesModel.settings.DocumentProfileList
                                                      orderby s.m_dtCreateTime descending
                                                      select s;
                    }
                    else
                    {
                        iordDocumentProfileInfoList = from s in GlobalVariablesModel.settings.DocumentProfileList
                                                      orderby s.m_dtCreateTime
                                                      select s;
                    }
                }

                // The sorted list replaces the global list, so the new order also holds for every
                // other reader of the settings; the scan hot keys are then unregistered and
                // registered again.
                GlobalVariablesModel.settings.DocumentProfileList = iordDocumentProfileInfoList.ToList();

                Util.Utilities.Instance.UnregisterScanHotKey();
                Util.Utilities.Instance.SetDoScanHotKey();

                iordDocumentProfileInfoList = null;

                if (this.itemViewModel != null)
                {
                    // The items are rebuilt from the sorted list rather than reordered in place.
                    this.itemViewModel.Clear();
                }

                this.SetVM();

                if (this.itemViewModel != null && this.itemViewModel.Count > 0)
                {
                    bool bIsLastDocDefaultIndex = false;
                    // Just after a save, the profile named by StrDocXmlName is selected, and the
                    // flag is reset so only this first sort does it. Otherwise the globally
                    // remembered selection is used; with no match, index 0 is selected. Neither
                    // loop stops early, so the last match wins.
                    if (bIsDocumnetSaved)
                    {
                        for (int i = 0; i < this.itemViewModel.Count; i++)
                        {
                            if (this.itemViewModel[i].strDocumentXmlFileName == ConfigDocListViewModel.StrDocXmlName)
                            {
                                bIsLastDocDefaultIndex = true;
                                SelectedDocIndex = i;
                            }
                        }

                        if (!bIsLastDocDefaultIndex)
                        {
                            SelectedDocIndex = 0;
                        }

                        bIsDocumnetSaved = false;
                    }
                    else
                    {
                        for (int i = 0; i < this.itemViewModel.Count; i++)
                        {
                            if (GlobalVariablesModel.m_strSelectedConDocXmlFileName.Equals(this.itemViewModel[i].strDocumentXmlFileName))
                            {
                                bIsLastDocDefaultIndex = true;
                                SelectedDocIndex = i;
                            }
                        }

                        if (!bIsLastDocDefaultIndex)
                        {
                            SelectedDocIndex = 0;
                        }
                    }

                    //// Refresh Summary after refresh doclist
                    m_bRenderSummary = true;

                    if (SelectedDocIndex >= 0 && SelectedDocIndex < this.itemViewModel.Count)
                    {
                        this.CurrentProfile = this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName;
                    }

                    SelectedIndex = SelectedDocIndex;

                    // Focus is posted at SystemIdle, so it runs once the rebuilt list has created
                    // its containers; the Make New button is the fallback.
                    if (SelectedDocIndex >= 0)
                    {
                        Action<string> handler = null;
                        System.Windows.Controls.ListBoxItem itemFocus =
                      this.view.ConfigDocList.ItemContainerGenerator.ContainerFromIndex(
                     SelectedDocIndex) as System.Windows.Controls.ListBoxItem;
                        if (itemFocus != null)
                        {
                            App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle,
                                handler ?? (handler = new Action<string>(s =>
                               {
                                   itemFocus.Focus();
                               })),
                                string.Empty);
                        }
                        else if (this.view != null)
                        {
                            Action<string> handler2 = null;
                            App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle,
                               handler2 ?? (handler2 = new Action<string>(s =>
                               {
                                   this.view.btnMakeNewDoc.Focus();
                               })),
                               string.Empty);
                        }
                    }
                    else
                    {
                        if (this.view != null)
                        {
                            Action<string> handler = null;
                            App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle,
                               handler ?? (handler = new Action<string>(s =>
                               {
                                   this.view.btnMakeNewDoc.Focus();
                               })),
                               string.Empty);
                        }
                    }

                    // Trunk  REQ_MANAGEMENT_PRODUCTS_007
                    SetButtonStatus();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SortDocList.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #region SetVM

        /// <summary>
        /// SetVM
        /// </summary>
        public void SetVM()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                string txtPreviewImgPath = string.Empty;
                int nIndex = -1;
                // Walks the global list in its current order and skips sample profiles unless the
                // settings ask to show them. nIndex counts only shown profiles. Example: with [A,
                // Sample1, B] and samples hidden, A gets Index 0 and B gets 1.
                for (int i = 0; i < GlobalVariablesModel.settings.DocumentProfileList.Count; i++)
                {
                    //// Check property m_bDisplaySampleProfile to see if need to display Sample Profile.
                    if (!GlobalVariablesModel.settings.m_bDisplaySampleProfile
                        && Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName) != -1)
                    {
                        continue;
                    }

                    nIndex++;

                    ConfigDocItemViewModel _itemViewModel = new ConfigDocItemViewModel();
                    // Each item gets back-references to the view and to this view model.
                    _itemViewModel.listView = this.view;

                    _itemViewModel.listViewModel = this;
                    //// Extracting preview image name from doc type xml name
                    txtPreviewImgPath = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName.Substring(0, GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName.Length - 4);
                    if (FileExist.IsFileExist(Path.Combine(GlobalVariablesModel.GetProfileFolder(), txtPreviewImgPath + ".png")))
                    {
                        _itemViewModel.DocumentImage = Util.Utilities.GetBitmapIconImageData(Path.Combine(GlobalVariablesModel.GetProfileFolder(), txtPreviewImgPath + ".png"));
                    }
                    _itemViewModel.DocumentImageName = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentName;

                    //// For display hotkey#
                    if (GlobalVariablesModel.settings.DocumentProfileList[i].m_strHotKey != string.Empty)
                    {
                        // The hot key text is shown in brackets only when the profile has a hot
                        // key.
                        _itemViewModel.DocumentHotkey = Util.Utilities.BracketString(Util.Utilities.Instance.HotKeyToString(GlobalVariablesModel.settings.DocumentProfileList[i].m_strHotKey));
                    }

                    _itemViewModel.DocumentDescription = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentDescription;

                    // The priority indicator is shown only for NORMAL priority.
                    if (GlobalVariablesModel.settings.DocumentProfileList[i].m_ProfilePriority ==
                        TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PROFILE_PRIORITY.NORMAL)
                    {
                        _itemViewModel.ProfilePriorityVisbility = true;
                    }
                    else
                    {
                        _itemViewModel.ProfilePriorityVisbility = false;
                    }

                    // Tooltip labels are the localized section names followed by the localized
                    // colon.
                    _itemViewModel.ToolTipButtonWizardDocType = Strings.ButtonWizardDocType + Strings.LabelColon;
                    _itemViewModel.ToolTipConfigWizardSource = Strings.ConfigWizardSource + Strings.LabelColon;
                    _itemViewModel.ToolTipLabelDestination = Strings.LabelDestination + Strings.LabelColon;
                    _itemViewModel.ToolTipConfigWizardMetaData = Strings.ConfigWizardMetaData + Strings.LabelColon;
                    _itemViewModel.ToolTipButtonWizardDocSeparate = Strings.ButtonWizardDocSeparate + Strings.LabelColon;

                    _itemViewModel.strDocumentXmlFileName = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName;
                    _itemViewModel.ToolTipProfileName = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentName;
                    _itemViewModel.ToolTipDescription = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentDescription;
                    // The tooltip shows the scanner name without its port part and the driver
                    // profile name after conversion.
                    _itemViewModel.ToolTipScannerName = Util.Utilities.GetScannerNameWithoutPort(GlobalVariablesModel.settings.DocumentProfileList[i].m_strScannerName);
                    _itemViewModel.ToolTipScannerProfile = CommonFunc.ConvertDriverProfileName(GlobalVariablesModel.settings.DocumentProfileList[i].m_strScannerProfile, false);
                    _itemViewModel.ToolTipRelease = Util.Utilities.Instance.GetToolTipReleaseTo(GlobalVariablesModel.settings.DocumentProfileList[i]);
                    _itemViewModel.ToolTipMetaData = Util.Utilities.GetWizardMetaDataInfo(GlobalVariablesModel.settings.DocumentProfileList[i].m_iFieldCount);
                    _itemViewModel.ToolTipSeparation = Util.Utilities.GetToolTipSeparationInfo(GlobalVariablesModel.settings.DocumentProfileList[i]);

                    //// save index
                    _itemViewModel.Index = nIndex;
                    this.itemViewModel.Add(_itemViewModel);
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetVM.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region ConfigDocListSort_MouseEnter
        /// <summary>
        /// ConfigDocListSort_MouseEnter
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">MouseEventArgs</param>
        public void ConfigDocListSort_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Shows the sort controls while the pointer is over the sort area.
                SortByVisbility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigDocListSort_MouseEnter.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region ConfigDocListSort_MouseLeave
        /// <summary>
        /// ConfigDocListSort_MouseLeave
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">MouseEventArgs</param>
        public void ConfigDocListSort_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Hides them again when the pointer leaves.
                SortByVisbility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigDocListSort_MouseLeave.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #endregion

        #region RevertAnimation

        /// <summary>
        /// RevertAnimation
        /// </summary>
        /// <param name="state">cancel or ok</param>
        /// <param name="doCancelScannerProfile">if need to cancel scannerprofile</param>
        /// <param name="doCancelProfile">if need to cancel profile</param>
        private void RevertAnimation(bool state, bool doCancelScannerProfile, bool doCancelProfile)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                //// Trunk (Manage profile on Server) if it is current profile, cancel current profile
                //// Trunk (Manage profile on Server) else cancel profile editing.
                if (doCancelProfile && this.itemViewModel != null &&
                    SelectedDocIndex >= 0 && SelectedDocIndex < this.itemViewModel.Count &&
                    !string.IsNullOrEmpty(this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName))
                {
                    RevertAnimation(state, doCancelScannerProfile, doCancelProfile, this.itemViewModel[SelectedDocIndex].strDocumentXmlFileName);
                }
                else
                {
                    RevertAnimation(state, doCancelScannerProfile, false, string.Empty);
                }

                // Button states are recomputed on every revert, so the list page reflects the
                // current count once the busy state changes.
                SetButtonStatus();
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigDocListSort_MouseLeave.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// RevertAnimation
        /// </summary>
        /// <param name="state">cancel or ok</param>
        /// <param name="doCancelScannerProfile">if need to cancel scannerprofile</param>
        /// <param name="doCancelProfile">if need to cancel profile</param>
        /// <param name="profileName">ProfileName</param>
        private void RevertAnimation(bool state, bool doCancelScannerProfile, bool doCancelProfile, string profileName)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

                // true raises the busy flag and the selected item's animation; false clears both.
                // The cancel animation is hidden in both cases.
                this.EventBlockListVisibility = state;

                if (this.itemViewModel != null && SelectedDocIndex < this.itemViewModel.Count)
                {
                    this.itemViewModel[SelectedDocIndex].AnimationVisibility = state;
                    this.itemViewModel[SelectedDocIndex].AnimationCancelVisibility = false;
                }

                if (doCancelScannerProfile)
                {
                    // Ends the edit lock on the shared scanner profile that EditDoc or MakeNewDoc
                    // took on storage.
                    StorageProfileFunc.Instance.EndEditScannerProfile(RequestMessage.RequestType.PROFILE_EDIT);
                }

                if (doCancelProfile && !string.IsNullOrEmpty(profileName))
                {
                    // Closes the edit that EditDoc opened on the named document profile.
                    StorageProfileFunc.Instance.CloseDocumentProfileEdit(profileName);
                }

                LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        /// <summary>
        /// CloneProfileSettings
        /// </summary>
        /// <param name="documentTypeBean">documentTypeBean</param> 
        /// <param name="strCloneXmlName">strCloneXmlName</param> 
        private void CloneProfileSettings(DocumentTypeBean documentTypeBean, string strCloneXmlName)
        {
                LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // An empty clone name copies nothing.
                if (strCloneXmlName.Equals(string.Empty))
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }   String docTypeName = documentTypeBean.m_strDocumentTypeXmlName.Substring(0, documentTypeBean.m_strDocumentTypeXmlName.Length - 4);

                // Both folder names are XML names minus their last four characters, inside the
                // profile folder. Files are copied from the folder named by strCloneXmlName into
                // the one named by the bean's XML name, and only if the source folder exists;
                // errors are logged.
                String profilePath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), docTypeName);
                String clonedProfilePath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), strCloneXmlName.Substring(0, strCloneXmlName.Length - 4));

                if (Directory.Exists(clonedProfilePath))
                {
                    CopyDirectory(clonedProfilePath, profilePath);
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CloneProfileSettings.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// CopyDirectory
        /// </summary>
        /// <param name="sourceDirectory">Source</param>
        /// <param name="destDirectory">Destination</param>
        public void CopyDirectory(string sourceDirectory, string destDirectory)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // A missing source folder is created empty and a missing destination folder is
            // created. Files go first, then each subfolder is copied by recursion.
            if (!Directory.Exists(sourceDirectory))
            {
                Directory.CreateDirectory(sourceDirectory);
            }

            if (!Directory.Exists(destDirectory))
            {
                Directory.CreateDirectory(destDirectory);
            }

            copyFile(sourceDirectory, destDirectory);

            //// Array children directory
            string[] strDirectorys = Directory.GetDirectories(sourceDirectory);
            foreach (string strDirectory in strDirectorys)
            {
                // The subfolder path is rebuilt by cutting the source prefix plus one separator.
                // Example: source "P\A" and subfolder "P\A\img" map to the destination plus
                // "\img". Exceptions reach the caller's catch.
                string strDestSubDirectory = destDirectory + "\\" + strDirectory.Substring(sourceDirectory.Length + 1);

                //// Recursive
                CopyDirectory(strDirectory, strDestSubDirectory);
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// copyFile
        /// </summary>
        /// <param name="sourceDirectory">Source</param>
        /// <param name="destDirectory">Destination</param>
        public void copyFile(string sourceDirectory, string destDirectory)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Copies only the files directly in the source folder; subfolders are handled by
            // CopyDirectory.
            string[] strFiles = Directory.GetFiles(sourceDirectory);
            foreach (string strFile in strFiles)
            {
                string strpath = destDirectory + "\\" + strFile.Substring(sourceDirectory.Length + 1);
                // Files that already exist in the destination are overwritten; new ones are copied
                // as usual.
                if (File.Exists(strpath))
                {
                    //// Overwrite the exist file
                    File.Copy(strFile, strpath, true);
                }
                else
                {
                    File.Copy(strFile, strpath);
                }
            }

            LoggerPSC.Default.Debug(string.Format("ConfigDocListViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
