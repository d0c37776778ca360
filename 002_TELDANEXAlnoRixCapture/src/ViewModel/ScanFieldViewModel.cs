/*
 * Backs the list of capture fields shown beside a scanned page: it builds one
 * ScanFieldItemViewModel per configured field, or a single item in the metadata and separation
 * setting screens, and draws each field's zoomed clip of the page image. Selection goes through
 * SelectedIndex, which mirrors GlobalVariablesModel.MFIELD and pushes the selected field,
 * draw-zone state and focus out to the enclosing ScanFullPageView. Field values come from the scan
 * channel. UpdateRelatedField, UpdateDBFillinField and UpdateFieldResultBorder refresh dependent
 * fields, run database fill-in and paint validation borders and messages. In the scan case
 * itemViewModel[i] and documentTypeBean.FieldSettingsList[i] describe the same field, and several
 * methods index both with one i.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    using VM = ViewModelBase;

    /// <summary>
    /// for viewModel
    /// </summary>
    public class ScanFieldViewModel : VM
    {
        #region "Private values."
        /// <summary>
        /// The view is held weakly, so this view model does not keep it alive; read it through the
        /// view property, which yields null once the view has been collected.
        /// </summary>
        private WeakReference _viewHolder;                      // for view
        /// <summary>
        /// Local copy of the selected index; the SelectedIndex getter resyncs it from
        /// GlobalVariablesModel.MFIELD.m_iFieldIndex, which is the value the rest of the code
        /// reads.
        /// </summary>
        private int _selectedIndex;                             // for SelectedIndex

        // for proc part.
        private TELDANEX.AlnoRix.Capture.Proc.Interface.IScan ScanChannel
        {
            // Fetched anew on every access, so each call goes to whatever scan channel the
            // communication proc returns at that moment.
            get { return CommunicationTool.Instance.GetProc().GetScanChannel(); }
        }

        #endregion

        /// <summary>
        /// for view値を取得する
        /// </summary>
        public ScanFieldView view
        {
            get
            {
                // A view that was never set or has been collected gives null, so callers of this
                // property must allow for null.
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                
                // The as-cast also yields null if the weak target is not a ScanFieldView.
                return _viewHolder.Target as ScanFieldView;
            }
            set
            {
                // Assigning null drops the weak reference entirely instead of wrapping a null
                // target.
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

        #region "Public Values"
        /// <summary>
        /// for field.
        /// </summary>
        public ObservableCollection<ScanFieldItemViewModel> itemViewModel
        {
            get { return _itemViewModel; }
            set
            {
                // Replacing the whole collection raises a change notification so bindings switch
                // to the new instance; adds and removes inside it are reported by
                // ObservableCollection itself.
                _itemViewModel = value;
                OnPropertyChanged("itemViewModel");
            }
        }

        /// <summary>
        /// this value is SelectedIndex.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // The global field index wins: if other code changed MFIELD.m_iFieldIndex, the
                // cached value is overwritten before it is returned.
                if (_selectedIndex != GlobalVariablesModel.MFIELD.m_iFieldIndex)
                {
                    _selectedIndex = GlobalVariablesModel.MFIELD.m_iFieldIndex;
                }

                return _selectedIndex;
            }
            set
            {
                try
                {
                    // The enclosing full-page scan view supplies the image viewer and the
                    // tool-mode flags checked below; its view model is reached through
                    // scanView.VM.
                    ScanFullPageView scanView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanFullPageView>(this.view); 
                    
                    // Selection is ignored when there is no host view, no items or no field
                    // settings, or while draw-zone, magnifier or zoom-on-rectangle mode is active.
                    // These early returns also skip the SelectedIndex change notification at the
                    // end.
                    if (scanView == null
                        || scanView.VM == null
                        || scanView.ImageViewer == null
                        || itemViewModel == null
                        || itemViewModel.Count <= 0
                        || GlobalVariablesModel.documentTypeBean.FieldSettingsList == null
                        || GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count <= 0
                        || (scanView.VM != null
                            && (scanView.VM.IsDrawZoneChecked == true
                                || scanView.VM.IsMagnifierChecked
                                || scanView.VM.IsZoomOnRectangleChecked)))
                    {
                        return;
                    }

                    // View model of the image viewer; its page-number box and navigation buttons
                    // are updated further down.
                    ScanMultiImageViewModel vm = scanView.ImageViewer.DataContext as ScanMultiImageViewModel;
                    // Only non-sticky fields are checked against the current document; a value of
                    // -1, which clears the selection, skips this block.
                    if (value > -1 && !GlobalVariablesModel.documentTypeBean.FieldSettingsList[value].m_bSticky)
                    {
                        int appliedPageNo = GlobalVariablesModel.documentTypeBean.FieldSettingsList[value].m_iAppliedPageNo;
                        // Maps the field's applied page number to a document index within the scan
                        // job; a negative result is treated as the field having no page in the
                        // current document.
                        int docIndex = WorkSpaceInstance.Instance.GetCurrentDocIndexInScanJob(appliedPageNo);

                        // With a negative document index, a field that does not apply to all pages
                        // is made read-only and disabled, focus is moved onto btnLostFocus and
                        // away from the field, and the selection is left unchanged.
                        if (docIndex < 0
                            && !GlobalVariablesModel.documentTypeBean.FieldSettingsList[value].m_bAllPagesApplied)
                        {
                            itemViewModel[value].IsFieldReadOnly = true;
                            itemViewModel[value].IsFieldEnabled = false;
                            scanView.btnLostFocus.Focus();
                            return;
                        }
                        else
                        {
                            // Read-only from the field settings is kept; only fields not
                            // configured read-only are made editable again, while enabling happens
                            // in either case.
                            if (!GlobalVariablesModel.documentTypeBean.FieldSettingsList[value].m_bReadOnly)
                            {
                                itemViewModel[value].IsFieldReadOnly = false;
                            }
                            itemViewModel[value].IsFieldEnabled = true;
                        }
                    }

                    // Stored before the range check, so an out-of-range value is then normalised
                    // to -1 by the else branch.
                    _selectedIndex = value;
                    // A valid index is published to the shared MFIELD state together with the
                    // matching field ID, which other views and methods read.
                    if (_selectedIndex >= 0 && _selectedIndex < itemViewModel.Count)
                    {
                        GlobalVariablesModel.MFIELD.m_iFieldIndex = _selectedIndex;
                        GlobalVariablesModel.MFIELD.m_strFieldID = itemViewModel[GlobalVariablesModel.MFIELD.m_iFieldIndex].FieldID;
                        // Field data is fetched only when a page is current; with a negative page
                        // index the previous m_selectedField and m_currentImageField stay as they
                        // were.
                        if (ScanFullPageViewModel.m_iCurrentPageIndexInScanJob >= 0)
                        {
                            GlobalVariablesModel.MFIELD.m_selectedField = ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, GlobalVariablesModel.MFIELD.m_strFieldID);
                            // Fetched with an empty field ID instead of the selected one;
                            // SetStickyFieldEnabled later filters this array by field ID.
                            GlobalVariablesModel.MFIELD.m_currentImageField = ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, string.Empty);
                        }

                        // While a field is selected the viewer's page-number entry box is
                        // disabled; it is re-enabled when the selection is cleared.
                        vm.EnterNumberTextBoxEnabled = false;
                        // Draw-zone availability is recomputed for the new selection on every
                        // change.
                        if (TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.CheckIsDrawZoneEnabled(_selectedIndex))
                        {
                            scanView.VM.IsDrawZoneEnabled = true;
                        }
                        else
                        {
                            scanView.VM.IsDrawZoneEnabled = false;
                        }
                        // Focus is queued to the dispatcher first, then clip visibility is
                        // narrowed to the selected field.
                        this.SetFieldItemFocus();
                        this.SetFieldItemClipGridVisibility();

                        // Scrolls the list so the row of the selected field comes into view.
                        if ((view != null) && (view.list != null))
                        {
                            view.list.ScrollIntoView(itemViewModel[_selectedIndex]);
                        }
                    }
                    else
                    {
                        // Any out-of-range value, including -1, clears the selection both here and
                        // in MFIELD and leaves an empty field ID.
                        _selectedIndex = -1;
                        GlobalVariablesModel.MFIELD.m_iFieldIndex = -1;
                        GlobalVariablesModel.MFIELD.m_strFieldID = string.Empty;
                        if (ScanFullPageViewModel.m_iCurrentPageIndexInScanJob >= 0)
                        {
                            GlobalVariablesModel.MFIELD.m_selectedField = ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, GlobalVariablesModel.MFIELD.m_strFieldID);
                            // With no selection, the selected field and the current image field
                            // both point at the same fetched array.
                            GlobalVariablesModel.MFIELD.m_currentImageField = GlobalVariablesModel.MFIELD.m_selectedField;
                        }

                        vm.EnterNumberTextBoxEnabled = true;
                        if (TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.CheckIsDrawZoneEnabled(_selectedIndex))
                        {
                            scanView.VM.IsDrawZoneEnabled = true;
                        }
                        else
                        {
                            scanView.VM.IsDrawZoneEnabled = false;
                        }
                        // No focus change is queued when nothing is selected; instead clips are
                        // shown for the fields of the current page.
                        this.SetFieldItemClipGridVisibility();
                    }

                    // Both paths end by redrawing the field rectangles on the image and refreshing
                    // the navigation buttons; the notification is raised last, after all shared
                    // state is updated.
                    scanView.ImageViewer.DisplayRect(false);
                    vm.SetNavigationButtonEnabled();

                    OnPropertyChanged("SelectedIndex");
                }
                catch (Exception wex)
                {
                    // Exceptions are logged and swallowed, so a failure leaves whatever state was
                    // set before the throw.
                    LoggerPSC.Default.Error(string.Format("Failed to SelectedIndex.{0}", wex.Message));
                }
            }
        }
        #endregion

        #region "Private Values"

        /// <summary>
        /// for field.
        /// </summary>
        private ObservableCollection<ScanFieldItemViewModel> _itemViewModel = new ObservableCollection<ScanFieldItemViewModel>();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scanFieldView"></param>
        public ScanFieldViewModel(ScanFieldView scanFieldView)
        {
            // Tracks whether the host is a settings screen; when true, the per-field list and the
            // initial selection below are skipped.
            bool isMetaData = false;
            LoggerPSC.Default.Debug(string.Format("ScanFieldViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // The view must be stored first: the parent searches below start from this.view,
                // and each item receives it as listView.
                view = scanFieldView;
                itemViewModel.Clear();

                ObservableCollection<WorkspaceViewModel> spaceModelCollection = WorkSpaceInstance.Instance.getInstance();
                if (spaceModelCollection != null
                    && spaceModelCollection.Count > 0)
                {
                    // The host screen is identified by the type name of the first workspace view
                    // model; only that first entry is examined.
                    if (spaceModelCollection[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                    {
                        isMetaData = false;
                    }
                    else if (spaceModelCollection[0].GetType().ToString().Contains("ConfigMetaDataSettingView"))
                    {
                        // Metadata setting screen: a single item is configured from that screen's
                        // profile and field, and the selection is then cleared.
                        ConfigMetaDataSettingView scanView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigMetaDataSettingView>(this.view);
                        if (scanView != null
                            && scanView.VM != null)
                        {
                            ScanFieldItemViewModel vm = new ScanFieldItemViewModel();
                            vm.listViewModel = this;
                            vm.listView = this.view;
                            vm.SetVMFormCofig(true, scanView.VM.m_UsingdocumentProfileInfo, scanView.VM.m_Field, null);
                            itemViewModel.Add(vm);

                            // Goes through the SelectedIndex setter, which returns early and
                            // changes nothing unless a ScanFullPageView is found above this view.
                            SelectedIndex = -1;
                        }
                        // Set even when the host view or its view model was not found, so no scan
                        // fields are loaded for this screen.
                        isMetaData = true;
                    }
                    else if (spaceModelCollection[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                    {
                        ConfigSeparationSettingView scanView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigSeparationSettingView>(this.view);
                        // Separation screen: besides the host view, a ConfigScanRectSetting
                        // ancestor is passed to the item in place of a field.
                        ConfigScanRectSetting scanRect = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigScanRectSetting>(this.view);

                        if (scanView != null
                            && scanView.VM != null)
                        {
                            ScanFieldItemViewModel vm = new ScanFieldItemViewModel();
                            vm.listViewModel = this;
                            vm.listView = this.view;
                            vm.SetVMFormCofig(true, scanView.VM.m_UsingdocumentProfileInfo, null, scanRect);
                            itemViewModel.Add(vm);

                            SelectedIndex = -1;
                        }
                        isMetaData = true;
                    }
                }

                // in order to select the first sharp when ShowFullPage.
                int iFirstSharp = -1;

                // Scan case: one item per field setting, in the same order, so the item index and
                // the setting index match.
                if (!isMetaData)
                {
                    if (GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings())
                    {
                        for (int i = 0; i < GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count; i++)
                        {
                            ScanFieldItemViewModel vm = new ScanFieldItemViewModel();
                            vm.listViewModel = this;
                            vm.listView = view;
                            // SetVM(i) fills the item from setting i and returns the field data
                            // used for the clip below.
                            TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field[] fieldFirst = vm.SetVM(i);

                            // Example: with field 0 hidden, field 1 applied to page 5, field 2
                            // applied to page 1 and m_iDisplaySharpTotalCount of 3, iFirstSharp
                            // becomes 2; only the first match is kept.
                            if (!GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bIsHideField
                                && iFirstSharp < 0
                                && GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_iAppliedPageNo <= GlobalVariablesModel.m_iDisplaySharpTotalCount)
                            {
                                iFirstSharp = i;
                            }

                            // Added before SetClipGridView because that method writes into
                            // itemViewModel[i].
                            itemViewModel.Add(vm);

                            if (fieldFirst != null
                                && fieldFirst.Count() > 0)
                            {
                                // Only the first returned field is used for the clip image.
                                this.SetClipGridView(i, fieldFirst[0]);
                            }
                        }
                    }

                    // Coming from the batch manager, the first shown field is selected, falling
                    // back to 0 when none qualifies, and the mode is reset to DEFAULT so this
                    // happens only once per switch.
                    if (GlobalVariablesModel.MFIELD.m_iToMultiImage == Const.FIELD_MODE.BATCHMANAGERTOFULLPAGE)
                    {
                        iFirstSharp = iFirstSharp < 0 ? 0 : iFirstSharp;
                        SelectedIndex = iFirstSharp;
                        GlobalVariablesModel.MFIELD.m_iToMultiImage = Const.FIELD_MODE.DEFAULT;
                    }
                    else if (!isMetaData
                            && GlobalVariablesModel.IsBasicHasFieldToShow()
                            && GlobalVariablesModel.MFIELD.m_iToMultiImage == Const.FIELD_MODE.BROWSETOFULLPAGE)
                    {
                        // Coming from browse with at least one field to show, field 0 is selected
                        // and the mode is likewise reset to DEFAULT.
                        GlobalVariablesModel.MFIELD.m_iToMultiImage = Const.FIELD_MODE.DEFAULT;
                        SelectedIndex = 0;
                    }
                }
            }
            catch (Exception wex)
            {
                // Load failures are only logged, so the list may be left partly filled.
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanFieldViewModel.{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// foor SetFieldItemFocus
        /// </summary>
        public void SetFieldItemFocus()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // Needs the list and the main window; otherwise nothing is queued and the call
                // does nothing.
                if (view != null && view.list != null && App.mainWin != null)
                {
                    // Queued at SystemIdle, the lowest active dispatcher priority, so it runs
                    // after pending layout and rendering, once the ListBox has had a chance to
                    // create the item containers searched below.
                    App.mainWin.Dispatcher.BeginInvoke(
                            System.Windows.Threading.DispatcherPriority.SystemIdle,
                            (Action<string>)((s) =>
                            {
                                // The index is read when the callback runs, not when it was
                                // queued, so a selection cleared to -1 in between cancels the
                                // focus.
                                if (this._selectedIndex < 0)
                                {
                                    return ;
                                }

                                // Focuses whichever editor the item shows: the text box when
                                // visible, otherwise the combo box; an item showing neither gets
                                // no focus.
                                if (this.itemViewModel[this._selectedIndex].TxtFieldVisibility == System.Windows.Visibility.Visible)
                                {
                                    // ContainerFromIndex returns null when the row's container has
                                    // not been generated.
                                    ListBoxItem item = view.list.ItemContainerGenerator.ContainerFromIndex(this._selectedIndex) as ListBoxItem;
                                    TextBox txtFieldResult = GetVisualTextBoxChild<TextBox>(item);
                                    if (txtFieldResult != null)
                                    {
                                        txtFieldResult.Focus();
                                    }
                                }
                                else if (this.itemViewModel[this._selectedIndex].ComboFieldVisibility == System.Windows.Visibility.Visible)
                                {
                                    ListBoxItem item = view.list.ItemContainerGenerator.ContainerFromIndex(this._selectedIndex) as ListBoxItem;
                                    ComboBox txtFieldResult = GetVisualComboBoxChild<ComboBox>(item);
                                    if (txtFieldResult != null)
                                    {
                                        txtFieldResult.Focus();
                                    }
                                }

                                return;
                            }),
                            ""
                            );
                }
            }
            catch (Exception wex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateFieldItemViewModel.ErrorCode:{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// for UpdateDBFillinField
        /// </summary>
        /// <param name="bResetUndoRedo"></param>
        public void UpdateDBFillinField(Boolean bResetUndoRedo)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // Needs both items and field settings; the loop indexes FieldSettingsList with the
                // same i as itemViewModel.
                if (itemViewModel != null
                    && itemViewModel.Count > 0
                    && GlobalVariablesModel.documentTypeBean.FieldSettingsList != null
                    && GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count > 0)
                {
                    // pageInfo is only tested for null in the sticky check below.
                    PageInfo pageInfo = ScanChannel.GetPageInfo(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                    for (int i = 0; i < itemViewModel.Count; i++)
                    {
                        // Candidates are fields whose setup allows a database lookup, that name a
                        // choice field, and that already hold a result to look up with.
                        if ((TELDANEX.AlnoRix.Capture.Proc.Interface.Helper.ConfigCheckFunc.CanFieldSetupDatabaseLookup(GlobalVariablesModel.documentTypeBean.FieldSettingsList[i]))
                            && !string.IsNullOrEmpty(GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].DatabaseLookup.m_strChoiceField)
                            && !string.IsNullOrEmpty(itemViewModel[i].FieldResult))
                        {
                            bool DoDbfillin = true;
                            // A sticky field is skipped when page info exists and the current page
                            // is not the first in its document.
                            if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bSticky
                                && pageInfo != null
                                && !ScanFullPageViewModel.IsFirstPageInDocument)
                            {
                                DoDbfillin = false;
                            }
                            else
                            {
								// Also skipped when any DATABASE_LOOKUP field whose
								// m_bIsUsingDatabaseLookupFromOtherFieldID equals this item's
								// FieldID already holds a result; j indexes both lists, relying on
								// their matching order.
								for (var j = 0; j < GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count; j++)
								{
									if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[j].m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP
										&& GlobalVariablesModel.documentTypeBean.FieldSettingsList[j].m_bIsUsingDatabaseLookupFromOtherFieldID == this.itemViewModel[i].FieldID
										&& !string.IsNullOrEmpty(itemViewModel[j].FieldResult))
									{
										DoDbfillin = false;
									}
								}
							}

                            if (DoDbfillin)
                            {
                                int docIndex = 0;
                                int appliedPageNo = itemViewModel[i].AppliedPageNo;
                                // A negative document index leaves field null; the dialog is still
                                // shown, with null field data.
                                docIndex = TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.GetCurrentDocIndexInScanJob(appliedPageNo);
                                TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field[] field = null;
                                if (docIndex >= 0)
                                {
                                    field = ScanChannel.GetField(docIndex, itemViewModel[i].FieldID);
                                }

                                // Shown once per qualifying field, so one call can raise several
                                // dialogs in turn.
                                Nullable<bool> dialogResult = TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.ShowDBFillinDialog(this, i, field, itemViewModel[i].FieldResult);

                                // A null dialog result is handled like true: related fields are
                                // refreshed and the edit is committed with DoneEdit.
                                if (dialogResult == true || dialogResult == null)
                                {
                                    this.UpdateRelatedField();
                                    ScanChannel.DoneEdit();
                                    // Undo and redo buttons are refreshed only when requested and
                                    // only outside draw-zone, magnifier and zoom-on-rectangle
                                    // modes.
                                    if ((bResetUndoRedo)
                                        && view != null)
                                    {
                                        ScanFullPageView scanView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanFullPageView>(this.view);
                                        if (scanView != null
                                            && scanView.VM != null
                                            && scanView.VM.IsDrawZoneChecked == false
                                            && !scanView.VM.IsMagnifierChecked
                                            && !scanView.VM.IsZoomOnRectangleChecked)
                                        {
                                                scanView.VM.IsUndoEnabled = this.ScanChannel.IsEnableUndo();
                                                scanView.VM.IsRedoEnabled = this.ScanChannel.IsEnableRedo();
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception wex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateFieldItemViewModel.ErrorCode:{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// for SetFieldItemClipGridVisibility.
        /// </summary>
        public void SetFieldItemClipGridVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // Reads SelectedIndex through its getter, which first resyncs from MFIELD.
                if (this.SelectedIndex >= 0)
                {
                    // With a selection, only the item whose FieldIndex equals it shows its clip;
                    // every other item is collapsed.
                    foreach (ScanFieldItemViewModel vm in itemViewModel)
                    {
                        if (vm.FieldIndex == this.SelectedIndex)
                        {
                            vm.ClipGridZoomVisibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            vm.ClipGridZoomVisibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                }
                else
                {
                    // With no selection, clips are shown for the fields of the current page, using
                    // that page's number within its document.
                    int appliedPageNo = TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.GetCurrentPageNoInDoc(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                    foreach (ScanFieldItemViewModel vm in itemViewModel)
                    {
                        // A negative AppliedPageNo shows on every page. Example: on page 2, items
                        // applied to page 2 or to -1 are visible and an item applied to page 1 is
                        // collapsed.
                        if (vm.AppliedPageNo < 0)
                        {
                            vm.ClipGridZoomVisibility = System.Windows.Visibility.Visible;
                        }
                        else if (vm.AppliedPageNo != appliedPageNo)
                        {
                            vm.ClipGridZoomVisibility = System.Windows.Visibility.Collapsed;
                        }
                        else
                        {
                            vm.ClipGridZoomVisibility = System.Windows.Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception wex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateFieldItemViewModel.ErrorCode:{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// for SetStickyFieldEnabled.
        /// </summary>
        public void SetStickyFieldEnabled()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                ScanFullPageView scanView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanFullPageView>(this.view); 
                if (itemViewModel != null
                    && itemViewModel.Count > 0
                    && GlobalVariablesModel.documentTypeBean.FieldSettingsList != null
                    && GlobalVariablesModel.documentTypeBean.FieldSettingsList.Count > 0)
                {
                    for (int i = 0; i < itemViewModel.Count; i++)
                    {
                        ScanFieldItemViewModel vm = itemViewModel[i];
                        // Uses the field array stored in MFIELD by SelectedIndex; items with no
                        // matching field ID in it keep their state.
                        if (GlobalVariablesModel.MFIELD.m_currentImageField != null)
                        {
                            // All fields with this item's ID are collected, but only the first
                            // one's m_bReadOnly is consulted.
                            List<Field> fieldl = GlobalVariablesModel.MFIELD.m_currentImageField.Where(p => p.m_strFieldID == vm.FieldID).ToList();
                            if (fieldl != null
                                && fieldl.Count() > 0)
                            {
                                // Sticky field: editable only on the first page of a document, and
                                // even there only if its settings are not read-only.
                                if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bSticky)
                                {
                                    if (!ScanFullPageViewModel.IsFirstPageInDocument)
                                    {
                                        this.itemViewModel[i].IsFieldReadOnly = true;
                                    }
                                    else if (!GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bReadOnly)
                                    {
                                        this.itemViewModel[i].IsFieldReadOnly = false;
                                    }
                                }
                                else if (fieldl[0].m_bReadOnly)
                                {
                                    // Non-sticky field: the page's field data can force read-only.
                                    this.itemViewModel[i].IsFieldReadOnly = true;
                                }
                                else if (!GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_bReadOnly)
                                {
                                    // Otherwise editable, unless the settings mark it read-only,
                                    // in which case the current IsFieldReadOnly is left as it is.
                                    this.itemViewModel[i].IsFieldReadOnly = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> procExcep)
            {
                // FaultException<PSCProcException> carries a typed fault detail from the proc
                // service; it is shown to the user and its error code logged, while other
                // exceptions are only logged.
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(procExcep.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.NULL);
                LoggerPSC.Default.Error(string.Format("Failed to AdjustBigImage.ErrorCode:{0}", procExcep.Detail.ErrorCode));
            }
            catch (Exception wex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AdjustBigImage.ErrorCode:{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// for UpdateFieldItemViewModel.
        /// </summary>
        /// <param name="iTempFieldIndex"></param>
        /// <param name="fieldNew"></param>
        /// <param name="updateField"></param>
        public void UpdateFieldItemViewModel(int iTempFieldIndex, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field[] fieldNew, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.UpdateFieldInfo[] updateField)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // Copies only the first update entry's detect range into the item's range
                // properties; any further entries are ignored.
                itemViewModel[iTempFieldIndex].FieldRangeLeft = updateField[0].Region.m_iDetectRangeLeft;
                itemViewModel[iTempFieldIndex].FieldRangeRight = updateField[0].Region.m_iDetectRangeRight;
                itemViewModel[iTempFieldIndex].FieldRangeTop = updateField[0].Region.m_iDetectRangeTop;
                itemViewModel[iTempFieldIndex].FieldRangeBottom = updateField[0].Region.m_iDetectRangeBottom;

                if (fieldNew != null
                    && fieldNew.Count() > 0)
                {
                    // Then redraws the clip from the first new field, if one was given.
                    this.SetClipGridView(iTempFieldIndex, fieldNew[0]);
                }
            }
            catch (Exception wex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateFieldItemViewModel.ErrorCode:{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));

        }

        /// <summary>
        /// SetClipGridView
        /// </summary>
        /// <param name="iTempFieldIndex"></param>
        /// <param name="field"></param>
        public void SetClipGridView(int iTempFieldIndex, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field field, bool doDrawZone = false)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // A null field changes nothing.
                if (field != null)
                {
                    // The clip shows the whole current page image; the geometry and offsets set
                    // below choose which part is visible.
                    itemViewModel[iTempFieldIndex].ImageSourceZoom = TELDANEX.AlnoRix.Capture.Util.ViewImageInstance.getImage();

                    double detectLeft = 0;
                    double detectTop = 0;
                    double detectWidth = 0;
                    double detectHeight = 0;

                    TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo pageInf = null;

                    // The field's own page DPI is preferred; a value of 0 falls back to the
                    // horizontal resolution of the current page.
                    double pageDpi = field.FieldImage.m_iPageDpi;
                    if (pageDpi == 0)
                    {
                        pageInf = ScanChannel.GetPageInfo(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                        if (null != pageInf)
                        {
                            pageDpi = pageInf.ResolutionX;
                        }
                    }

                    // Ratio of page DPI to the DPI of the displayed image, used to scale detect
                    // ranges to display coordinates. Example: a 300 DPI page shown from a 150 DPI
                    // image gives 2, halving every offset and size; a result that is not positive,
                    // or NaN, becomes 1.
                    double dScrDpi = pageDpi / TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.MFIELD.m_dCurrentImageDpi;
                    dScrDpi = (dScrDpi > 0) ? dScrDpi : 1;

                    TransformedBitmap tb1 = TELDANEX.AlnoRix.Capture.Util.ViewImageInstance.getImage();
                    if (null != tb1)
                    {
                        // Offsets are computed only for non-sticky fields, or for sticky fields on
                        // a document's first page that were updated or are redrawn for a draw
                        // zone; otherwise all four stay 0 and the clip is empty.
                        if (!field.m_bSticky || (field.m_bSticky && ScanFullPageViewModel.IsFirstPageInDocument && (field.m_bUpdated || doDrawZone)))
                        {
                            // Detect ranges are in bitmap pixels; each is converted to
                            // device-independent units through Width/PixelWidth or
                            // Height/PixelHeight, then divided by dScrDpi.
                            if (field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.OCR)
                            {
                                TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DetectRange range = field.OcrSetting.OcrSepRange;

                                // Example: PixelHeight 2000, Height 960, top 500, bottom 900 and
                                // dScrDpi 1 give detectTop 240 and detectHeight 192.
                                detectTop = tb1.Height * (range.m_iDetectRangeTop / (double)tb1.PixelHeight) / dScrDpi;
                                detectHeight = tb1.Height * ((range.m_iDetectRangeBottom - range.m_iDetectRangeTop) / (double)tb1.PixelHeight) / dScrDpi;

                                // For Arabic the horizontal position is mirrored and measured from
                                // the right edge. Example: PixelWidth 2000, Width 960 and a range
                                // of 200 to 600 give detectLeft 96 normally and 672 mirrored, with
                                // width 192 in both cases.
                                if (TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.GetLanguageId() != TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.LANG_ID_TYPE.ARABIC)
                                {
                                    detectLeft = tb1.Width * (range.m_iDetectRangeLeft / (double)tb1.PixelWidth) / dScrDpi;
                                    detectWidth = tb1.Width * ((range.m_iDetectRangeRight - range.m_iDetectRangeLeft) / (double)tb1.PixelWidth) / dScrDpi;
                                }
                                else
                                {
                                    detectLeft = tb1.Width * ((tb1.PixelWidth - range.m_iDetectRangeRight) / (double)tb1.PixelWidth) / dScrDpi;
                                    detectWidth = tb1.Width * ((range.m_iDetectRangeRight - range.m_iDetectRangeLeft) / (double)tb1.PixelWidth) / dScrDpi;
                                }
                            }
                            else if (field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.BARCODE)
                            {
                                // Barcode fields get a clip only when an area was selected;
                                // otherwise the offsets stay 0.
                                if (field.BarcodeSetting.m_bAreaSelected)
                                {
                                    TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DetectRange range = field.BarcodeSetting.BarcodeSepRange;

                                    detectTop = tb1.Height * (range.m_iDetectRangeTop / (double)tb1.PixelHeight) / dScrDpi;
                                    detectHeight = tb1.Height * ((range.m_iDetectRangeBottom - range.m_iDetectRangeTop) / (double)tb1.PixelHeight) / dScrDpi;

                                    if (TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.GetLanguageId() != TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.LANG_ID_TYPE.ARABIC)
                                    {
                                        detectLeft = tb1.Width * (range.m_iDetectRangeLeft / (double)tb1.PixelWidth) / dScrDpi;
                                        detectWidth = tb1.Width * ((range.m_iDetectRangeRight - range.m_iDetectRangeLeft) / (double)tb1.PixelWidth) / dScrDpi;
                                    }
                                    else
                                    {
                                        detectLeft = tb1.Width * ((tb1.PixelWidth - range.m_iDetectRangeRight) / (double)tb1.PixelWidth) / dScrDpi;
                                        detectWidth = tb1.Width * ((range.m_iDetectRangeRight - range.m_iDetectRangeLeft) / (double)tb1.PixelWidth) / dScrDpi;
                                    }
                                }
                            }
                            else if (field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                            {
                                // Manual entry and JSON parsing ranges use the plain, unmirrored
                                // layout whatever the language.
                                TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DetectRange range = field.ManualEntryDetectRange;

                                detectLeft = tb1.Width * (range.m_iDetectRangeLeft / (double)tb1.PixelWidth) / dScrDpi;
                                detectTop = tb1.Height * (range.m_iDetectRangeTop / (double)tb1.PixelHeight) / dScrDpi;
                                detectWidth = tb1.Width * ((range.m_iDetectRangeRight - range.m_iDetectRangeLeft) / (double)tb1.PixelWidth) / dScrDpi;
                                detectHeight = tb1.Height * ((range.m_iDetectRangeBottom - range.m_iDetectRangeTop) / (double)tb1.PixelHeight) / dScrDpi;
                            }
                            else if (field.m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.JSONPARSING
                                && field.JSONParsingSetting.m_bAreaSelected)
                            {
                                TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DetectRange range = field.JSONParsingSetting.BarcodeSepRange;

                                detectLeft = tb1.Width * (range.m_iDetectRangeLeft / (double)tb1.PixelWidth) / dScrDpi;
                                detectTop = tb1.Height * (range.m_iDetectRangeTop / (double)tb1.PixelHeight) / dScrDpi;
                                detectWidth = tb1.Width * ((range.m_iDetectRangeRight - range.m_iDetectRangeLeft) / (double)tb1.PixelWidth) / dScrDpi;
                                detectHeight = tb1.Height * ((range.m_iDetectRangeBottom - range.m_iDetectRangeTop) / (double)tb1.PixelHeight) / dScrDpi;
                            }
                        }
                    }

                    Path imgPath = new System.Windows.Shapes.Path();
                    RectangleGeometry imgGeo = new RectangleGeometry();

                    // resize grid view.
                    double dCanvasWidth = detectWidth;
                    double dCanvasHeight = detectHeight;
                    double dCanvasRatio = 1.0;

                    // The clip is scaled so its longer side is at most 220 units. Example: 480 by
                    // 192 gives a ratio of 220/480, about 0.458, and ClipZoomHeight 88; a 100 by
                    // 50 clip keeps ratio 1.
                    if (dCanvasWidth > dCanvasHeight)
                    {
                        if (dCanvasWidth > 220)
                        {
                            dCanvasRatio = 220 / dCanvasWidth;
                        }
                    }
                    else
                    {
                        if (dCanvasHeight > 220)
                        {
                            dCanvasRatio = 220 / dCanvasHeight;
                        }
                    }
                    itemViewModel[iTempFieldIndex].ClipZoomHeight = dCanvasHeight * dCanvasRatio;
                    ScaleTransform scaleTransform = new ScaleTransform(dCanvasRatio, dCanvasRatio);                    
                    // The clip geometry stays in unscaled units; ScaleTr applies the ratio when it
                    // is shown.
                    imgGeo.Rect = new Rect(0, 0, dCanvasWidth, dCanvasHeight);
                
                    itemViewModel[iTempFieldIndex].ClipRctGeo = imgGeo;
                    itemViewModel[iTempFieldIndex].ScaleTr = scaleTransform;
                    // Negative offsets shift the page image so the top-left corner of the detect
                    // range lands at the clip origin.
                    itemViewModel[iTempFieldIndex].CanvasLeft = -1 * detectLeft;
                    itemViewModel[iTempFieldIndex].CanvasTop = -1 * detectTop;
                    // System document-number and page-number fields show a counter label instead
                    // of their stored result; every other field shows m_strFieldResult. This
                    // indexes FieldSettingsList with the item index.
                    if (TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.documentTypeBean.FieldSettingsList[iTempFieldIndex].m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.SYSTEM
                        && TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.documentTypeBean.FieldSettingsList[iTempFieldIndex].m_SystemValueType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SYSTEM_VALUE_TYPE.DOCUMENT_NUMBER)
                    {
                        itemViewModel[iTempFieldIndex].FieldResult = Properties.Strings.LabelDocumentCounter;
                    }
                    else if (TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.documentTypeBean.FieldSettingsList[iTempFieldIndex].m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.SYSTEM
                        && TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.documentTypeBean.FieldSettingsList[iTempFieldIndex].m_SystemValueType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SYSTEM_VALUE_TYPE.PAGE_NUMBER)
                    {
                        itemViewModel[iTempFieldIndex].FieldResult = Properties.Strings.LabelPageCounter;
                    }
                    else
                    {
                        itemViewModel[iTempFieldIndex].FieldResult = field.m_strFieldResult;
                    }

                    // Ends by refreshing the sticky icon and re-evaluating clip visibility for all
                    // items.
                    itemViewModel[iTempFieldIndex].UpdateStickyIconVisibility(field);
                    SetFieldItemClipGridVisibility();
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> faultEx)
            {
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.NULL);
                LoggerPSC.Default.Error(string.Format("Failed to AdjustBigImage.ErrorCode:{0}", faultEx.Detail.ErrorCode));
            }
            catch (Exception wex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AdjustBigImage.ErrorCode:{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// UpdateRelatedField
        /// </summary>
        public void UpdateRelatedField()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                if (itemViewModel != null
                    && itemViewModel.Count > 0)
                {
                    for (int i = 0; i < itemViewModel.Count; i++)
                    {
                        // FieldType is a string, so enum names are compared; only combination,
                        // database lookup, split and JSON value fields are refreshed.
                        if (itemViewModel[i].FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.COMBINATION.ToString()
                            || itemViewModel[i].FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP.ToString()
                            || itemViewModel[i].FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.SPLIT.ToString()
                            || itemViewModel[i].FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.JSONVALUE.ToString())
                        {
                            int docIndex = 0;
                            int appliedPageNo = itemViewModel[i].AppliedPageNo;
                            // Field data is looked up by the document index for the item's applied
                            // page; a negative index skips the item.
                            docIndex = TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.GetCurrentDocIndexInScanJob(appliedPageNo);
                            TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field[] field = null;
                            if (docIndex >= 0)
                            {
                                field = ScanChannel.GetField(docIndex, itemViewModel[i].FieldID);
                            }

                            if (field != null
                                && field.Count() > 0)
                            {
                                if (TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.SYSTEM
                                    && TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_SystemValueType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SYSTEM_VALUE_TYPE.DOCUMENT_NUMBER)
                                {
                                    itemViewModel[i].FieldResult = Properties.Strings.LabelDocumentCounter;
                                }
                                else if (TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_FieldType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.SYSTEM
                                    && TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.documentTypeBean.FieldSettingsList[i].m_SystemValueType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SYSTEM_VALUE_TYPE.PAGE_NUMBER)
                                {
                                    itemViewModel[i].FieldResult = Properties.Strings.LabelPageCounter;
                                }
                                else
                                {
                                    itemViewModel[i].FieldResult = field[0].m_strFieldResult;
                                }
                                itemViewModel[i].UpdateStickyIconVisibility(field[0]);
                                // Each refreshed field also has its validation border recomputed.
                                this.UpdateFieldResultBorder(i, field);
                            }
                        }
                    }
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> faultEx)
            {
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.NULL);
                LoggerPSC.Default.Error(string.Format("Failed to UpdateField.ErrorCode:{0}", faultEx.Message));
            }
            catch (Exception wex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateField.ErrorCode:{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// UpdateFieldResultBorder
        /// </summary>
        /// <param name="iTempFieldIndex"></param>
        /// <param name="fieldNew"></param>
        /// <param name="bDBLookupError"></param>
        /// <param name="isTableAndColumnInODBC"></param>
        /// <param name="selectErr"></param>
        /// <param name="dataTable"></param>
        /// <param name="strDataSource"></param>
        public void UpdateFieldResultBorder(int iTempFieldIndex, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field[] fieldNew, bool bDBLookupError = false, bool isTableAndColumnInODBC = true, bool selectErr = false, System.Data.DataTable dataTable = null, String strDataSource = "")
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                ScanFieldItemViewModel vm = itemViewModel[iTempFieldIndex];
                // List of fields still needing a check, as returned by GetNeedCheckFieldList for
                // these fields and the settings; a non-empty result turns on the checks below.
                List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field> fieldErrors = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetNeedCheckFieldList(fieldNew, GlobalVariablesModel.documentTypeBean.FieldSettingsList.ToArray());
                
                // Starts from a clean state with no message, a hidden message and a normal border;
                // it stays so when none of the flags below apply.
                vm.FieldResultError = string.Empty;
                vm.FieldResultErrorVisibility = System.Windows.Visibility.Collapsed;
                vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderNormal;

                bool bExceedSpliteMax = false;
                bool bNoJSONObject = false;
                // The split-count overflow and missing JSON object flags come from the first field
                // only.
                if (fieldNew != null && fieldNew.Count() > 0)
                {
                    bExceedSpliteMax = fieldNew[0].m_bSplitNumberExceed;
                    bNoJSONObject = fieldNew[0].m_bJSONObjectNameNotExist;
                }

                if ((vm.IsFieldRequired)
                    || (fieldErrors != null && fieldErrors.Count > 0)
                    || (bDBLookupError)
                    || (bExceedSpliteMax)
                    || (bNoJSONObject))
                {
                    // Each failed check turns the border red and appends its message, joined by
                    // CRLF line breaks, so several messages can stack.
                    if ((vm.IsFieldRequired)
                        && fieldNew != null
                        && fieldNew.Count() > 0
                        && string.IsNullOrEmpty(fieldNew[0].m_strFieldResult))
                    {
                        vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderRed;
                        vm.FieldResultError += Properties.Strings.MsgRequiredFieldNotSetNoID;
                    }
                    if (fieldNew != null && fieldNew.Count() > 0)
                    {
                        TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SPSFieldInfo spsFieldInfo = null;
                        TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.GetFieldProperty(fieldNew[0], GlobalVariablesModel.documentTypeBean.FieldSettingsList.ToArray(), out spsFieldInfo);

                        // The rule check runs whenever field data exists, whether or not the field
                        // is required.
                        if (!TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.CheckFieldRules(fieldNew[0], vm.IsFieldRequired, spsFieldInfo, fieldNew[0].m_strFieldResult))
                        {
                            vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderRed;
                            if (!string.IsNullOrEmpty(vm.FieldResultError))
                            {
                                vm.FieldResultError += "\r\n";
                            }
                            vm.FieldResultError += Properties.Strings.MsgFieldNotMatchRulesNoID;
                        }
                    }
                    
                    TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SPSColType colType = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SPSColType.TEXT;
                    // Property checks are skipped when DoNotCheckRuleOrPrperty says so for this
                    // required flag and value; colType chooses the boolean, currency, date and
                    // time or number message, with any other type using the generic rule message.
                    if (fieldNew != null
                        && fieldNew.Count() > 0
                        && !TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.DoNotCheckRuleOrPrperty(vm.IsFieldRequired, fieldNew[0].m_strFieldResult))
                    {
                        TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.FIELD_PROPERTY_ERROR iPropertyError = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.FIELD_PROPERTY_ERROR.NONE;
                        iPropertyError = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.CheckFieldProperties(fieldNew[0], GlobalVariablesModel.documentTypeBean.FieldSettingsList.ToArray(), out colType);
                        if (iPropertyError != TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.FIELD_PROPERTY_ERROR.NONE)
                        {
                            vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderRed;
                            if (!string.IsNullOrEmpty(vm.FieldResultError))
                            {
                                vm.FieldResultError += "\r\n";
                            }
                            string msgPropertyErr = string.Empty;
                            switch (colType)
                            {
                                case TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SPSColType.BOOL:
                                    msgPropertyErr = Properties.Strings.MsgBooleanFieldNotMatchNoID;
                                    break;
                                case TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SPSColType.CURRENCY:
                                    msgPropertyErr = Properties.Strings.MsgCurrencyFieldNotMatchNoID;
                                    break;
                                case TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SPSColType.DATETIME:
                                    msgPropertyErr = Properties.Strings.MsgDateAndTimeFieldNotMatchNoID;
                                    break;
                                case TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SPSColType.NUMBER:
                                    msgPropertyErr = Properties.Strings.MsgNumberFieldNotMatchNoID;
                                    break;
                                default:
                                    msgPropertyErr = Properties.Strings.MsgFieldNotMatchRulesNoID;
                                    break;
                            }
                            vm.FieldResultError += msgPropertyErr;
                        }
                    }

                    // A DB lookup error adds one message: connection failure with strDataSource
                    // when selectErr is set, a missing table or column when isTableAndColumnInODBC
                    // is false, otherwise "no search result", but that last only when dataTable is
                    // null or has no rows.
                    if (bDBLookupError && selectErr != false)
                    {
                        vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderRed;
                        if (!string.IsNullOrEmpty(vm.FieldResultError))
                        {
                            vm.FieldResultError += "\r\n";
                        }
                        string msgTableErr = string.Format(Properties.Strings.MsgFailedToConnectODBC, strDataSource);
                        vm.FieldResultError += msgTableErr;
                    }
                    else if (bDBLookupError && !isTableAndColumnInODBC)
                    {
                        vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderRed;
                        if (!string.IsNullOrEmpty(vm.FieldResultError))
                        {
                            vm.FieldResultError += "\r\n";
                        }
                        vm.FieldResultError += Properties.Strings.MsgNotExistODBC;
                    }
                    else if (bDBLookupError)
                    {
                        if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count <= 0)
                        {
                            vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderRed;
                            if (!string.IsNullOrEmpty(vm.FieldResultError))
                            {
                                vm.FieldResultError += "\r\n";
                            }
                            vm.FieldResultError += Properties.Strings.MsgFieldNoSerarchResultNoID;
                        }
                    }

                    if (bExceedSpliteMax)
                    {
                        vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderRed;
                        if (!string.IsNullOrEmpty(vm.FieldResultError))
                        {
                            vm.FieldResultError += "\r\n";
                        }
                        vm.FieldResultError += Properties.Strings.MsgWarnExceedSplitMax;
                    }

                    if (bNoJSONObject)
                    {
                        vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderRed;
                        if (!string.IsNullOrEmpty(vm.FieldResultError))
                        {
                            vm.FieldResultError += "\r\n";
                        }
                        vm.FieldResultError += Properties.Strings.MsgWarnNoJSONObject;
                    }

                    // Any message makes the error visible. With no message, the border is normal
                    // only for a lone DB lookup error whose dataTable had rows; any other
                    // message-free case turns green. Example: a required field with a valid value
                    // ends green.
                    if (!string.IsNullOrEmpty(vm.FieldResultError))
                    {
                        vm.FieldResultErrorVisibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        if (!vm.IsFieldRequired
                            && (fieldErrors == null || fieldErrors.Count <= 0)
                            && bDBLookupError
                            && !bExceedSpliteMax
                            && !bNoJSONObject)
                        {
                            vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderNormal;
                        }
                        else
                        {
                            vm.FieldResultBorder = GlobalVariablesModel.m_brushFieldEditBorderGreen;
                        }
                    }
                }
            }
            catch (Exception wex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateFieldResultBorder.ErrorCode:{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));

        }

        /// <summary>
        /// GetVisualTextBoxChild
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static TextBox GetVisualTextBoxChild<T>(Visual parent) where T : Visual
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            // Depth-first search of the visual tree for the TextBox named textBoxFieldResult; the
            // type parameter T is not used.
            TextBox child = null;
            try
            {
                int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
                if (numVisuals > 0)
                {
                    for (int i = 0; i < numVisuals; i++)
                    {
                        // Each child is taken as a TextBox if it is one, otherwise searched
                        // recursively.
                        Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                        child = v as TextBox;
                        if (child == null)
                        {
                            child = GetVisualTextBoxChild<T>(v);
                        }
                        // Stops at the first match. If no name matches, the value from the last
                        // child examined is returned, which may be null or a TextBox with another
                        // name.
                        if ((child != null)
                            && child.Name == "textBoxFieldResult")
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception wex)
            {
                // Errors are logged and whatever child was found so far is returned.
                LoggerPSC.Default.Error(string.Format("Failed to GetVisualChild.ErrorCode:{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
            return child;
        }


        /// <summary>
        /// GetVisualCmoboBoxChild
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static ComboBox GetVisualComboBoxChild<T>(Visual parent) where T : Visual
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            // Same search as GetVisualTextBoxChild, but for the ComboBox named
            // comboBoxFieldResult; T is not used, and the same fallback applies when no name
            // matches.
            ComboBox child = null;
            try
            {
                int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
                if (numVisuals > 0)
                {
                    for (int i = 0; i < numVisuals; i++)
                    {
                        Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                        child = v as ComboBox;
                        if (child == null)
                        {
                            child = GetVisualComboBoxChild<T>(v);
                        }
                        if ((child != null)
                            && child.Name == "comboBoxFieldResult")
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception wex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetVisualChild.ErrorCode:{0}", wex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
            // The caller checks for null before focusing, since a missing container or a missing
            // editor both end here as null.
            return child;
        }
    }   // public class ScanFieldViewModel
}   // namespace TELDANEX.AlnoRix.Capture.ViewModel
