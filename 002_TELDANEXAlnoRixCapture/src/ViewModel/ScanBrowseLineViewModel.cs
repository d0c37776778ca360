/*
 * Backs one separator header row in the scan browse list. It holds that separator's index, its
 * text and its display state, and forwards most menu states and commands to the
 * ScanBrowseViewModel that WorkSpaceInstance returns on each read. A row is built either from a
 * separator index, looked up through the scan channel, or from a page item view model, whose image
 * name is parsed as the index. Setting GroupChecked runs IsGroupChecked, which flips the check
 * state of that separator group's pages across the parent's item list, repaints every header row's
 * background and asks the parent to recount checked documents. Most members log failures and
 * swallow them, so fields keep their earlier values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class ScanBrowseLineViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// Holds the view through a WeakReference so this view model does not keep a closed
        /// ScanBrowseLineView alive; read it only through the view property.
        /// </summary>
        private WeakReference _viewHolder;
        /// <summary>
        /// Backing value for GroupChecked. The stored value does not decide which pages get
        /// checked; IsGroupChecked works that out from the pages' current check state.
        /// </summary>
        private bool _groupChecked = false;
        private Visibility coverVisibility = Visibility.Visible;
        private bool _indicatorIsChecked = false;
        private bool _indicatorAfterIsChecked = false;
        /// <summary>
        /// Starts with the normal separator brush. IsGroupChecked, run from any row, may later set
        /// it to the over brush or back to normal.
        /// </summary>
        private Brush _sepHeaderBackground = GlobalVariablesModel.m_brushSepNormal;
        /// <summary>
        /// Set by getInformation. IsGroupChecked takes its first four characters as the group name,
        /// so it must start with the four-digit separator number.
        /// </summary>
        private string _documentName = null;
        private int _documentPages = 0;
        private bool _groupStart = false;
        private bool _documentNameVisibility = true;
        private bool _groupEnd = false;
        /// <summary>
        /// Either a fresh collection or the caller's own collection, depending on the constructor
        /// used.
        /// </summary>
        private ObservableCollection<ScanBrowseItemViewModel> _itemsSource;
        /// <summary>
        /// Shared by the four separator command getters. Each read overwrites it with a new
        /// RelayCommand, so it only ever holds the command created last.
        /// </summary>
        private RelayCommand _Command = null;

        #endregion

        #region Properties

        /// <summary>
        /// Start index of itemViewModel for current separator group
        /// </summary>
        public int StartIndex { get; set; }
        /// <summary>
        /// index of current separator
        /// </summary>
        public int iSepIndex
        {
            // Set only by the getInformation overloads, as their last step. It stays 0 if the
            // lookup fails, and PasteToSeparator treats 0 as no separator.
            get;
            private set;
        }
        /// <summary>
        /// content of current separator
        /// </summary>
        public string SepContent
        {
            get;
            private set;
        }
        /// <summary>
        /// Resolved again on every read through CommunicationTool, so each GetSeparatorString call
        /// goes to whatever channel the SCAN process hands out at that moment.
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).GetScanChannel(true);
            }
        }

        /// <summary>
        /// to get ScanBrowseViewModel
        /// </summary>
        public ScanBrowseViewModel parentViewModel
        {
            get
            {
                // Fetched from WorkSpaceInstance on each read rather than stored, so every
                // delegated member sees the current parent. It may be null, which
                // ShowEditSeparatorWindow and PasteToSeparator check for.
                return WorkSpaceInstance.Instance.getBrowseView();
            }
        }

        /// <summary>
        /// Hidden from design-time property grids. The getter returns null when no view was set or
        /// the view has been collected, and setting null drops the reference.
        /// </summary>
        [Browsable(false)]
        public ScanBrowseLineView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as ScanBrowseLineView;
            }
            set
            {
                if (value == null)
                {
                    _viewHolder = null;
                    return;
                }
                _viewHolder = new WeakReference(value);
            }
        }

        /// <summary>
        /// Check image group
        /// </summary>
        public bool GroupChecked
        {
            get
            {
                return this._groupChecked;
            }
            set
            {
                this._groupChecked = value;
                // Runs the group toggle on every assignment, even when the new value equals the
                // old one, so setting the same value twice flips the group twice.
                this.IsGroupChecked();
            }
        }

        /// <summary>
        /// Visible for rows built from a separator index and collapsed for rows built from a page
        /// item view model.
        /// </summary>
        public Visibility CoverVisibility
        {
            get { return coverVisibility; }
            set
            {
                coverVisibility = value;
                OnPropertyChanged("CoverVisibility");
            }
        }

        public bool IndicatorIsChecked
        {
            get
            {
                return this._indicatorIsChecked;
            }
            set
            {
                this._indicatorIsChecked = value;
                OnPropertyChanged("IndicatorIsChecked");
            }
        }
        public bool IndicatorAfterIsChecked
        {
            get
            {
                return this._indicatorAfterIsChecked;
            }
            set
            {
                this._indicatorAfterIsChecked = value;
                OnPropertyChanged("IndicatorAfterIsChecked");
            }
        }
        /// <summary>
        /// Other rows change this too: IsGroupChecked walks the parent's linedItemsSource and sets
        /// the brush on every row, so the notification keeps each header's binding current.
        /// </summary>
        public Brush SepHeaderBackground
        {
            get { return _sepHeaderBackground; }
            set
            {
                _sepHeaderBackground = value;
                OnPropertyChanged("SepHeaderBackground");
            }
        }

        /// <summary>
        /// Formatted by getInformation as the number, optionally followed by the separator text in
        /// parentheses, for example "0007 (Invoice)".
        /// </summary>
        public string DocumentName
        {
            get { return _documentName; }
            set
            {
                _documentName = value;
                OnPropertyChanged("DocumentName");
            }
        }
        public int DocumentPages
        {
            get { return _documentPages; }
            set
            {
                _documentPages = value;
                OnPropertyChanged("DocumentPages");
            }
        }
        public bool GroupStart
        {
            get { return _groupStart; }
            set
            {
                _groupStart = value;
                OnPropertyChanged("GroupStart");
            }
        }

        public bool DocumentNameVisibility
        {
            get { return _documentNameVisibility; }
            set
            {
                _documentNameVisibility = value;
                OnPropertyChanged("DocumentNameVisibility");
            }
        }
        public bool GroupEnd
        {
            get { return _groupEnd; }
            set
            {
                _groupEnd = value;
                OnPropertyChanged("GroupEnd");
            }
        }

        /// <summary>
        /// Raises DocumentPages along with ItemsSource so a binding on the page count is read again
        /// whenever the list is replaced. The given collection is stored as is.
        /// </summary>
        public ObservableCollection<ScanBrowseItemViewModel> ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                _itemsSource = value;
                OnPropertyChanged("ItemsSource");
                OnPropertyChanged("DocumentPages");
            }
        }

        /// <summary>
        /// Forwards the parent's undo state. If reading the parent throws, for example because the
        /// parent is null, the error is logged and false is returned rather than null, so the item
        /// shows as disabled. The state and command getters below follow the same pattern, and the
        /// command getters return null on failure.
        /// </summary>
        public bool? IsUndoEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsUndoEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsUndoEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        public bool? IsRedoEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsRedoEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsRedoEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        public bool? IsAddScanEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsAddScanEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsAddScanEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        public bool? IsAssistedAddScanEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsAssistedAddScanEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsAssistedAddScanEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        public bool? IsMinusEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsMinusEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsMinusEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        public bool? IsPlusEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsPlusEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsPlusEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        public bool? IsDisplaySharp1Enabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsDisplaySharp1Enabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsDisplaySharp1Enabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        public bool? IsDisplaySharp2Enabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsDisplaySharp2Enabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsDisplaySharp2Enabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        public bool? IsDisplaySharp3Enabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsDisplaySharp3Enabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsDisplaySharp3Enabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// True only when the parent's IsAddScanEnabled is exactly true and the global paste flag
        /// is set. A null or false add-scan state turns paste off whatever the flag says.
        /// </summary>
        public bool IsSepPasteEnabled
        {
            get
            {
                try
                {
                    if (parentViewModel.IsAddScanEnabled == true)
                    {
                        return GlobalVariablesModel.m_bCanPaste;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsSepPasteEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// Menu texts and shortcuts pass straight through from the parent with no catch, so any
        /// exception from reading the parent reaches whoever reads these properties.
        /// </summary>
        public string PastemenuItem
        {
            get
            {
                return parentViewModel.PastemenuItem;
            }
        }

        public string PastemenuItemShortcut
        {
            get
            {
                return parentViewModel.PastemenuItemShortcut;
            }
        }

        public string UndoMenuItem
        {
            get
            {
                return parentViewModel.UndoMenuItem;
            }
        }
        public string UndoMenuItemShortcut
        {
            get
            {
                return parentViewModel.UndoMenuItemShortcut;
            }
        }

        public string RedoMenuItem
        {
            get
            {
                return parentViewModel.RedoMenuItem;
            }
        }
        public string RedoMenuItemShortcut
        {
            get
            {
                return parentViewModel.RedoMenuItemShortcut;
            }
        }

        public string LiteralSmallermenuItem
        {
            get
            {
                return parentViewModel.LiteralSmallermenuItem;
            }
        }
        public string LiteralSmallermenuItemShortcut
        {
            get
            {
                return parentViewModel.LiteralSmallermenuItemShortcut;
            }
        }

        public string LiteralLargermenuItem
        {
            get
            {
                return parentViewModel.LiteralLargermenuItem;
            }
        }
        public string LiteralLargermenuItemShortcut
        {
            get
            {
                return parentViewModel.LiteralLargermenuItemShortcut;
            }
        }

        public string DisplaySharp1
        {
            get
            {
                return parentViewModel.DisplaySharp1;
            }
        }

        /// <summary>
        /// get width of menu item text
        /// </summary>
        public double MenuItemTextWidth
        {
            // German style uses 120 for the text column against 100 otherwise. With
            // MenuItemShortcutWidth the total is 250 either way (120 + 130 or 100 + 150); only the
            // split between text and shortcut changes.
            get
            {
                return (GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle) ? 120.0 : 100.0;
            }
        }

        /// <summary>
        /// get width of menu item shortcut
        /// </summary>
        public double MenuItemShortcutWidth
        {
            get
            {
                // Counterpart of MenuItemTextWidth: 130 for German style, 150 otherwise.
                return (GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle) ? 130.0 : 150.0;
            }
        }

        public bool IsEditSeparatorEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsEditSeparatorEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to get value(IsEditSeparatorEnabled).ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// MergeDoc button display flag
        /// </summary>
        public bool? IsMergeDocEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsMergeDocEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to get value(IsMergeDocEnabled).ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        public ICommand AddScanCommand
        {
            get
            {
                try
                {
                    return parentViewModel.AddScanCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to AddScanCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }
        public ICommand AssistedAddScanCommand
        {
            get
            {
                try
                {
                    return parentViewModel.AssistedAddScanCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to AssistedAddScanCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        public ICommand UndoCommand
        {
            get
            {
                try
                {
                    return parentViewModel.UndoCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to UndoCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        public ICommand RedoCommand
        {
            get
            {
                try
                {
                    return parentViewModel.RedoCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to RedoCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        public ICommand SliderMinusCommand
        {
            get
            {
                try
                {
                    return parentViewModel.SliderMinusCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to UndoCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        public ICommand SliderPlusCommand
        {
            get
            {
                try
                {
                    return parentViewModel.SliderPlusCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to UndoCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        public ICommand DisplaySharp1Command
        {
            get
            {
                try
                {
                    return parentViewModel.DisplaySharp1Command;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp1Command.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        public ICommand DisplaySharp2Command
        {
            get
            {
                try
                {
                    return parentViewModel.DisplaySharp2Command;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp2Command.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        public ICommand DisplaySharp3Command
        {
            get
            {
                try
                {
                    return parentViewModel.DisplaySharp3Command;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp3Command.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the DocumentState of the Print.
        /// </summary>
        public bool? IsPrintEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsPrintEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsPrintEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }


        /// <summary>
        /// Gets the ICommand of the Print.
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                try
                {
                    return parentViewModel.PrintCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to PrintCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// edit separator command
        /// </summary>
        public ICommand ShowEditSeparatorCommand
        {
            get
            {
                // Each read builds a new command that captures this row, so invoking it opens the
                // separator dialog in EDIT mode, prefilled with this row's SepContent.
                _Command = new RelayCommand(param =>
                {
                    ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.EDIT);
                });

                return _Command;
            }
        }

        public ICommand MergeDocCommand
        {
            get
            {
                try
                {
                    return parentViewModel.MergeDocCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to MergeDocCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// Insert separator group command
        /// </summary>
        public ICommand ShowInsertSeparatorGroupCommand
        {
            get
            {
                // Opens the dialog in INSERT_GROUP mode for this row's separator index, with empty
                // content.
                _Command = new RelayCommand(param =>
                {
                    ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.INSERT_GROUP);
                });

                return _Command;
            }
        }

        /// <summary>
        /// Add separator command
        /// </summary>
        public ICommand ShowAddSeparatorCommand
        {
            get
            {
                // Opens the dialog in ADD mode for this row's separator index, with empty content.
                _Command = new RelayCommand(param =>
                {
                    ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.ADD);
                });

                return _Command;
            }
        }

        public ICommand PasteToSepCommand
        {
            get
            {
                // Routes to PasteToSeparator, which checks the parent and the index before it
                // acts.
                _Command = new RelayCommand(param =>
                {
                    PasteToSeparator();
                });

                return _Command;
            }
        }

        #endregion


        #region Functions
        /// <summary>
        /// Builds a row straight from a separator index: the index and text come from the scan
        /// channel, and the cover stays visible.
        /// </summary>
        public ScanBrowseLineViewModel(int iSepIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The collection is created before the lookup so that ItemsSource is not null even
                // if getInformation fails.
                this.ItemsSource = new ObservableCollection<ScanBrowseItemViewModel>();
                this.CoverVisibility = Visibility.Visible;
                getInformation(iSepIndex);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanBrowseLineViewModel.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }


        /// <summary>
        /// Builds a row from a page item view model with its own empty collection. In batch
        /// separator scans the document name is hidden, and the header may be tinted.
        /// </summary>
        public ScanBrowseLineViewModel(int startIndex, ScanBrowseItemViewModel docViewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                this.StartIndex = startIndex;
                this.ItemsSource = new ObservableCollection<ScanBrowseItemViewModel>();
                getInformation(docViewModel);
                // getInformation catches its own errors, so this line and the batch checks below
                // still run after a failed lookup.
                this.CoverVisibility = Visibility.Collapsed;

                //If it is batch separator, don't use the DocumentName infomation, if the no batch separator, use.
                if (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.BatchSeparatorScan)
                {
                    this.DocumentNameVisibility = false;

                    // The light blue header applies only when the item is the first page of a
                    // batch separator whose index is 2 or higher. Index 1, or any other page
                    // state, keeps the normal brush.
                    if (docViewModel.batchSeparatorIndex > 1)
                    {
                        if (docViewModel.pageState == Const.PAGE_STATE.BATCH_SEP_FIRST_PAGE)
                        {
                            SepHeaderBackground = GlobalVariablesModel.m_brushSepLightBlue;
                        }
                      }
                }
                else
                {
                    this.DocumentNameVisibility = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanBrowseLineViewModel.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Builds a row over a collection supplied by the caller, which both share. Unlike the
        /// other item-based constructor, it skips the batch separator checks, so
        /// DocumentNameVisibility stays true and the brush stays normal.
        /// </summary>
        public ScanBrowseLineViewModel(int startIndex, ObservableCollection<ScanBrowseItemViewModel> itemsSource, ScanBrowseItemViewModel docViewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                this.StartIndex = startIndex;
                this.ItemsSource = itemsSource;
                getInformation(docViewModel);
                this.CoverVisibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanBrowseLineViewModel.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// get information from scan module
        /// </summary>
        /// <param name="iSepIndex"></param>
        public void getInformation(int iSepIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Asks the scan process for the separator's text. The result may be null or empty
                // when the separator has none.
                string separatorContent = ScanChannel.GetSeparatorString(iSepIndex);
                if (separatorContent != null && !separatorContent.Equals(string.Empty))
                {
                    // The index is zero-padded to four digits: index 7 with text "Invoice" gives
                    // "0007 (Invoice)", and with no text just "0007". IsGroupChecked relies on
                    // this four-character prefix.
                    DocumentName = string.Format("{0:0000} ({1})",
                                                                    iSepIndex, separatorContent);
                }
                else
                {
                    DocumentName = string.Format("{0:0000}", iSepIndex);
                }
                // SepContent keeps the raw text, null included. EDIT mode later copies it into the
                // parent for the dialog.
                SepContent = separatorContent;
                this.iSepIndex = iSepIndex;
            }
			catch (System.ServiceModel.FaultException<PSCProcException> e)
			{
                // A fault raised by the scan process shows its detail to the user and is then
                // logged. Any other exception is only logged. In both cases iSepIndex keeps its
                // earlier value because it is assigned last.
                Utilities.Instance.ShowScanErrorMessage(e.Detail);
				LoggerPSC.Default.Error(string.Format("Failed to getInformation.ErrorCode:{0}", e.Message));
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to getInformation.ErrorCode:{0}", ex.Message));
			}
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }


        /// <summary>
        /// get information from itemViewModel
        /// </summary>
        /// <param name="viewModel"></param>
        private void getInformation(ScanBrowseItemViewModel viewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Prefers the text already carried by the item and asks the scan channel only when
                // that is null or empty. The item's image name is then parsed as the index, so
                // "0012" asks for separator 12.
                string separatorContent = viewModel.SeparatorString;
                if (string.IsNullOrEmpty(separatorContent))
                {
                    separatorContent = ScanChannel.GetSeparatorString(int.Parse(viewModel.documentImageName));
                }

                if (separatorContent != null && !separatorContent.Equals(string.Empty))
                {
                    // The image name is used exactly as the item has it, not reformatted: "0012"
                    // with text "Stamp" gives "0012 (Stamp)".
                    DocumentName = viewModel.documentImageName + " (" + separatorContent + ")";
                }
                else
                {
                    DocumentName = viewModel.documentImageName;
                }
                this.SepContent = separatorContent;
                // Parsed again here. If the item already had text, no parse happened above, so a
                // non-numeric name throws only at this point: DocumentName and SepContent are set,
                // but iSepIndex is not.
                this.iSepIndex = int.Parse(viewModel.documentImageName);
            }
			catch (System.ServiceModel.FaultException<PSCProcException> e)
			{
                Utilities.Instance.ShowScanErrorMessage(e.Detail);
				LoggerPSC.Default.Error(string.Format("Failed to getInformation.ErrorCode:{0}", e.Message));
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to getInformation.ErrorCode:{0}", ex.Message));
			}
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// refresh menu item
        /// </summary>
        /// <param name="view"></param>
        public void UpdateMenuItem(ScanBrowseLineView view)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Tells bindings to read the delegated state and menu texts again from the parent.
                // Properties not raised here, such as the shortcuts and PastemenuItem, keep
                // whatever their bindings last read.
                OnPropertyChanged("IsAddScanEnabled");
                OnPropertyChanged("IsAssistedAddScanEnabled");
                OnPropertyChanged("IsSepPasteEnabled");
                OnPropertyChanged("IsEditSeparatorEnabled");
                OnPropertyChanged("IsMergeDocEnabled");
                OnPropertyChanged("UndoMenuItem");
                OnPropertyChanged("RedoMenuItem");
                OnPropertyChanged("LiteralSmallermenuItem");
                OnPropertyChanged("LiteralLargermenuItem");
                OnPropertyChanged("IsUndoEnabled");
                OnPropertyChanged("IsRedoEnabled");
                OnPropertyChanged("IsPlusEnabled");
                OnPropertyChanged("IsMinusEnabled");
                OnPropertyChanged("IsDisplaySharp1Enabled");
                OnPropertyChanged("IsDisplaySharp2Enabled");
                OnPropertyChanged("IsDisplaySharp3Enabled");
                OnPropertyChanged("IsPrintEnabled");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateMenuItem.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        private void ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE sepEditMode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // An early return logs End here, because the closing log sits after the try rather
                // than in a finally.
                if (parentViewModel == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // The index and this row are stored on the parent before the content is set and
                // the dialog opens, so the parent knows which separator and which row the dialog's
                // result applies to.
                parentViewModel.editSepIndex = this.iSepIndex;
                parentViewModel.editingSepLineVM = this;
                switch (sepEditMode)
                {
                    case Const.SEPARATOR_EDIT_MODE.INSERT_PAGE:
                    case Const.SEPARATOR_EDIT_MODE.INSERT_GROUP:
                    case Const.SEPARATOR_EDIT_MODE.ADD:
                        // Insert and add modes start the dialog empty. INSERT_PAGE is handled as
                        // well, though none of this class's commands pass it. A mode not listed
                        // leaves the parent's SeparatorContent unchanged.
                        parentViewModel.SeparatorContent = string.Empty;
                        break;
                    case Const.SEPARATOR_EDIT_MODE.EDIT:
                        parentViewModel.SeparatorContent = this.SepContent;
                        break;
                }
                // The parent opens the dialog; this method returns after handing off the stored
                // index, row and content.
                parentViewModel.ShowEditSeparatorWindow(sepEditMode);

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowEditSeparatorWindow.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// paste image to current separator
        /// </summary>
        private void PasteToSeparator()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (parentViewModel == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // An index of 0 or below means no valid separator: 0 is what iSepIndex holds when
                // getInformation failed. The paste is skipped without any message.
                if (iSepIndex < 1)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                parentViewModel.PasteToSeparator(iSepIndex);

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to PasteToSeparator.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// refresh GroupChecked
        /// </summary>
        private void IsGroupChecked()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Announced before the toggle work, so the bound check box updates even if the
                // steps below throw.
                this.OnPropertyChanged("GroupChecked");
                // get group name of current separator
                string group = DocumentName.Substring(0, 4);
                bool firstChecked = true;
                bool isLastElement = false;
                int checkedCount = 0;
                bool matchGroupEnd = false;
                bool suppressNone = false;
                List<ScanBrowseItemViewModel> tempItemUpdatedSelectOption = new List<ScanBrowseItemViewModel>();

                #region sample loop
                // Collects only the first contiguous run of items whose image name equals the
                // group. Once a match has been seen, the first non-matching item ends the scan,
                // and checkedCount counts the checked items in that run.
                for (int index = 0; index < parentViewModel.itemViewModel.Count; index++)
                {
                    ScanBrowseItemViewModel item = parentViewModel.itemViewModel[index];
                    if (item.documentImageName.Equals(group))
                    {
                        // collect the items of the group
                        tempItemUpdatedSelectOption.Add(item);
                        matchGroupEnd = true;
                        if (item.isChecked == true)
                        {
                            checkedCount++;
                        }
                    }
                    else if (matchGroupEnd)
                    {
                        // already end of the group
                        break;
                    }
                }
                #endregion sample loop

                // Three outcomes. No item found sets isLastElement and leaves firstChecked true. A
                // partly checked run keeps firstChecked true. A fully checked run sets
                // firstChecked false, meaning the group is unchecked.
                if (tempItemUpdatedSelectOption.Count == 0)
                {
                    isLastElement = true;
                }
                else if (checkedCount != tempItemUpdatedSelectOption.Count)
                {
                    firstChecked = true;
                }
                else
                {
                    firstChecked = false;
                }

                if (firstChecked == false)
                {
                    // Unchecks the run and moves the parent's focus to the last page handled:
                    // pages 5, 6 and 7 all checked become unchecked, and the focus index ends at 7
                    // - 1 = 6.
                    foreach (ScanBrowseItemViewModel itemvm in tempItemUpdatedSelectOption)
                    {
                        itemvm.isChecked = firstChecked;
                        parentViewModel.m_iScanItemFocusedIndex = Int32.Parse(itemvm.PageVal) - 1;
                    }
                }
                else
                {
                    // Checks every item with this group name across the whole list, not just the
                    // first run, and unchecks all other items. With no match at all, isLastElement
                    // is true, so every item ends up unchecked.
                    foreach (ScanBrowseItemViewModel itemvm in parentViewModel.itemViewModel)
                    {
                        if (itemvm.documentImageName.Equals(group))
                        {
                            itemvm.isChecked = firstChecked;
                        }
                        else if (matchGroupEnd || isLastElement)
                        {
                            itemvm.isChecked = !firstChecked;
                        }
                    }
                }

                // Repaints every header row. Only rows that share this separator index and are
                // marked GroupStart can receive the over brush; all others are reset to normal.
                for(int i = 0; i < parentViewModel.linedItemsSource.Count; i++)
                {
                    if (parentViewModel.linedItemsSource[i].iSepIndex == this.iSepIndex &&
                        parentViewModel.linedItemsSource[i].GroupStart == true)
                    {
                        // isLastElement only occurs while firstChecked is still true, so this
                        // branch runs whenever the group was not fully checked before.
                        if (firstChecked == true || isLastElement == true)
                        {
                            parentViewModel.GroupCheckedIndex = i;
                            // With no pages in the group, the header toggles: a header already
                            // showing the over brush goes back to normal, otherwise it gets the
                            // over brush. A group that has pages always gets the over brush here.
                            if (isLastElement == true
                                && parentViewModel.linedItemsSource[i].SepHeaderBackground == GlobalVariablesModel.m_brushSepOver)
                            {
                                parentViewModel.linedItemsSource[i].SepHeaderBackground = GlobalVariablesModel.m_brushSepNormal;
                            }
                            else
                            {
                                // suppressNone becomes true only when this header is painted with
                                // the over brush, and it is passed on to CountCheckedDocuments
                                // below.
                                suppressNone = true;
                                parentViewModel.linedItemsSource[i].SepHeaderBackground = GlobalVariablesModel.m_brushSepOver;
                            }
                        }
                        else
                        {
                            // The group was fully checked and has just been unchecked, so its
                            // header returns to the normal brush.
                            parentViewModel.linedItemsSource[i].SepHeaderBackground = GlobalVariablesModel.m_brushSepNormal;
                        }
                    }
                    else
                    {
                        parentViewModel.linedItemsSource[i].SepHeaderBackground = GlobalVariablesModel.m_brushSepNormal;
                    }
                }
                // count checked documents
                parentViewModel.CountCheckedDocuments(1, suppressNone);
            }
            catch(Exception ex)
            {
                // Errors from any step are logged only. Pages and headers already changed by then
                // stay as they are, and the recount may not have run.
                LoggerPSC.Default.Error(string.Format("Failed to IsGroupChecked.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseLineViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        #endregion
    }
}
