/*
 * Exposes the bindable state and the commands of the full-page scan view model. It holds nullable
 * flags that enable or disable toolbar and menu buttons, and text for menu labels, shortcuts and
 * tooltips. It also holds border colours, view heights and the ICR settings panel position, plus
 * ICommand properties that send clicks to the view model's scan, edit, rotate, view and zoom
 * methods. Most setters store a backing field and then raise a change notification by name so
 * bound controls refresh. Navigation flags are forwarded from the ScanMultiImageViewModel set as
 * the image viewer's DataContext. Label, margin and wrap choices are read from
 * GlobalVariablesModel every time a binding asks.
 */
using System;
using System.Windows;
using System.ServiceModel;
using System.Windows.Input;
using System.Windows.Interop;

using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;



namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        #region Properties 
        /// <summary>
        /// IsDelete Enabled.
        /// </summary>
        public bool? IsDeleteEnabled
        {
            // Returns the stored flag unchanged, including null, so any caller that needs a plain
            // bool has to decide for itself how to treat the undetermined state.
            get
            {
                return _isDeleteEnabled;
            }
            set
            {
                // The field is written before the notification is raised, so a handler that reads
                // IsDeleteEnabled in response to the event already sees the new value.
                _isDeleteEnabled = value;
                // No equality check is made, so assigning the value it already holds still raises
                // a notification. The name string must match the property name exactly or bound
                // controls will not refresh.
                base.OnPropertyChanged("IsDeleteEnabled");
            }
        }

        /// <summary>
        /// IsCut Enabled.
        /// </summary>
        public bool? IsCutEnabled
        {
            get
            {
                // Cut has its own flag, separate from Copy and Delete, so each button can be
                // enabled on its own and setting one leaves the others as they were.
                return _isCutEnabled;
            }
            set
            {
                // Like every enable flag in this file, the setter does no validation, so true,
                // false and null are all stored as given.
                _isCutEnabled = value;
                base.OnPropertyChanged("IsCutEnabled");
            }
        }

        /// <summary>
        /// IsCopy Enabled.
        /// </summary>
        public bool? IsCopyEnabled
        {
            get
            {
                // Holds the Copy state; it changes only through the setter below, which also
                // raises the notification.
                return _isCopyEnabled;
            }
            set
            {
                _isCopyEnabled = value;
                // The string "IsCopyEnabled" has to be kept in step if the property is ever
                // renamed, because the compiler does not check it against the property name.
                base.OnPropertyChanged("IsCopyEnabled");
            }
        }

        /// <summary>
        /// IsPaste Enabled.
        /// </summary>
        public bool IsPasteEnabled
        {
            // Unlike the neighbouring flags this property is a non-nullable bool, so it can only
            // be true or false and never reports an undetermined state.
            get
            {
                return _isPasteEnabled;
            }
            set
            {
                // Because the type is bool, a caller that holds a bool? must convert it before
                // assigning here.
                _isPasteEnabled = value;
                base.OnPropertyChanged("IsPasteEnabled");
            }
        }

        /// <summary>
        /// IsSplitDoc Enabled.
        /// </summary>
        public bool? IsSplitDocEnabled
        {
            get
            {
                // Split and Merge are stored as two independent flags; nothing in this file keeps
                // them consistent with each other or with the current selection.
                return _isSplitDocEnabled;
            }
            set
            {
                _isSplitDocEnabled = value;
                base.OnPropertyChanged("IsSplitDocEnabled");
            }
        }

        /// <summary>
        /// IsMergeDoc Enabled.
        /// </summary>
        public bool? IsMergeDocEnabled
        {
            get
            {
                return _isMergeDocEnabled;
            }
            set
            {
                // Setting this flag only changes what the Merge button shows; the MergeDocCommand
                // further down runs MergeDoc whatever the flag holds.
                _isMergeDocEnabled = value;
                base.OnPropertyChanged("IsMergeDocEnabled");
            }
        }

        /// <summary>
        /// IsDrawZone Enabled.
        /// </summary>
        public bool? IsDrawZoneEnabled
        {
            get
            {
                return _isDrawZoneEnabled;
            }
            set
            {
                // The Draw Zone flag is stored and announced like the other enable flags, with no
                // extra logic.
                _isDrawZoneEnabled = value;
                base.OnPropertyChanged("IsDrawZoneEnabled");
            }
        }

        /// <summary>
        /// IsMark Enabled.
        /// </summary>
        public bool? IsMarkEnabled
        {
            get
            {
                return _isMarkEnabled;
            }
            set
            {
                // Mark and Unmark have separate flags even though their commands below both call
                // the same Mark method, once with true and once with false.
                _isMarkEnabled = value;
                base.OnPropertyChanged("IsMarkEnabled");
            }
        }

        /// <summary>
        /// IsUnmark Enabled.
        /// </summary>
        public bool? IsUnmarkEnabled
        {
            get
            {
                return _isUnmarkEnabled;
            }
            set
            {
                // Because the two flags are independent, both can be true, false or null at the
                // same time. Any rule that they are opposites has to be enforced by the code that
                // sets them.
                _isUnmarkEnabled = value;
                base.OnPropertyChanged("IsUnmarkEnabled");
            }
        }

        /// <summary>
        /// IsUndo Enabled.
        /// </summary>
        public bool? IsUndoEnabled
        {
            get
            {
                return _isUndoEnabled;
            }
            set
            {
                // Undo and Redo availability is set from outside; this property holds only what it
                // was last given.
                _isUndoEnabled = value;
                base.OnPropertyChanged("IsUndoEnabled");
            }
        }

        /// <summary>
        /// IsRedo Enabled.
        /// </summary>
        public bool? IsRedoEnabled
        {
            get
            {
                return _isRedoEnabled;
            }
            set
            {
                // Like Undo, this raises the notification even when the same value is set twice in
                // a row.
                _isRedoEnabled = value;
                base.OnPropertyChanged("IsRedoEnabled");
            }
        }
        #region view change

        #region Thumbnailview comboitem
        /// <summary>
        /// change to Browse Enabled.
        /// </summary>
        public bool? IsBrowseEnabled
        {
            // The four view flags from Browse to TwoPage are independent fields; nothing here
            // keeps exactly one of them set, so any exclusive choice must be kept by whoever
            // assigns them.
            get
            {
                return _isBrowseEnabled;
            }
            set
            {
                _isBrowseEnabled = value;
                base.OnPropertyChanged("IsBrowseEnabled");
            }
        }

        /// <summary>
        /// change to ThumbnailView Enabled.
        /// </summary>
        public bool? IsThumbnailViewEnabled
        {
            // Holds the Thumbnail View enable state, with the same store-then-notify setter as the
            // Browse flag above.
            get
            {
                return _isThumbnailViewEnabled;
            }
            set
            {
                _isThumbnailViewEnabled = value;
                base.OnPropertyChanged("IsThumbnailViewEnabled");
            }
        }

        /// <summary>
        /// change to FullPageView Enabled.
        /// </summary>
        public bool? IsFullPageViewEnabled
        {
            get
            {
                return _isFullPageViewEnabled;
            }
            set
            {
                // The full-page view flag follows the same pattern; its command
                // FullPageViewCommand is defined in the command region below.
                _isFullPageViewEnabled = value;
                base.OnPropertyChanged("IsFullPageViewEnabled");
            }
        }

        /// <summary>
        /// change to TwoPageView Enabled.
        /// </summary>
        public bool? IsTwoPageViewEnabled
        {
            get
            {
                return _isTwoPageViewEnabled;
            }
            set
            {
                // Two-page view state is stored without any link to the other view flags in this
                // region.
                _isTwoPageViewEnabled = value;
                base.OnPropertyChanged("IsTwoPageViewEnabled");
            }
        }
        #endregion

        #region ZoomView 
        /// <summary>
        /// change to FitToScale Enabled.
        /// </summary>
        public bool? IsFitToScaleEnabled
        {
            // The zoom flags from FitToScale to ZoomOnRectangle are, like the view flags, separate
            // fields with no shared exclusivity logic here.
            get
            {
                return _isFitToScaleEnabled;
            }
            set
            {
                _isFitToScaleEnabled = value;
                base.OnPropertyChanged("IsFitToScaleEnabled");
            }
        }

        /// <summary>
        /// change to FitToWidth Enabled.
        /// </summary>
        public bool? IsFitToWidthEnabled
        {
            get
            {
                return _isFitToWidthEnabled;
            }
            set
            {
                // Fit to width is enabled or disabled on its own; changing it does not alter the
                // scale or whole-page flags.
                _isFitToWidthEnabled = value;
                base.OnPropertyChanged("IsFitToWidthEnabled");
            }
        }

        /// <summary>
        /// change to FitToWhole Enabled.
        /// </summary>
        public bool? IsFitToWholeEnabled
        {
            get
            {
                return _isFitToWholeEnabled;
            }
            set
            {
                _isFitToWholeEnabled = value;
                base.OnPropertyChanged("IsFitToWholeEnabled");
            }
        }

        /// <summary>
        /// change to Magnifier Enabled.
        /// </summary>
        public bool? IsMagnifierEnabled
        {
            get
            {
                return _isMagnifierEnabled;
            }
            set
            {
                // The magnifier flag is separate from the MagnifierCommand below, which calls
                // Magnifier regardless of this value.
                _isMagnifierEnabled = value;
                base.OnPropertyChanged("IsMagnifierEnabled");
            }
        }

        /// <summary>
        /// change to ZoomOnRectangle Enabled.
        /// </summary>
        public bool? IsZoomOnRectangleEnabled
        {
            get
            {
                return _isZoomOnRectangleEnabled;
            }
            set
            {
                // The zoom on rectangle flag has no matching command property in this file; it is
                // only stored and announced.
                _isZoomOnRectangleEnabled = value;
                base.OnPropertyChanged("IsZoomOnRectangleEnabled");
            }
        }
        #endregion

        #region FilterView

        /// <summary>
        /// change to FilterOff Enabled.
        /// </summary>
        public bool? IsFilterOffEnabled
        {
            get
            {
                // The filter flags from FilterOff to UnIndexed form another independent group;
                // setting one does not clear the others.
                return _isFilterOffEnabled;
            }
            set
            {
                _isFilterOffEnabled = value;
                base.OnPropertyChanged("IsFilterOffEnabled");
            }
        }

        /// <summary>
        /// change to Multifeed Enabled.
        /// </summary>
        public bool? IsMultifeedViewEnabled
        {
            get
            {
                return _isMultifeedViewEnabled;
            }
            set
            {
                // Multifeed, AIQC, BlankPage and Mark filters each keep their own nullable flag
                // with the same setter pattern.
                _isMultifeedViewEnabled = value;
                base.OnPropertyChanged("IsMultifeedViewEnabled");
            }
        }

        /// <summary>
        /// change to AIQC Enabled.
        /// </summary>
        public bool? IsAIQCViewEnabled
        {
            get
            {
                return _isAIQCViewEnabled;
            }
            set
            {
                _isAIQCViewEnabled = value;
                base.OnPropertyChanged("IsAIQCViewEnabled");
            }
        }

        /// <summary>
        /// change to BlankPage Enabled.
        /// </summary>
        public bool? IsBlankPageViewEnabled
        {
            get
            {
                return _isBlankPageViewEnabled;
            }
            set
            {
                _isBlankPageViewEnabled = value;
                base.OnPropertyChanged("IsBlankPageViewEnabled");
            }
        }

        /// <summary>
        /// change to Mark Enabled.
        /// </summary>
        public bool? IsMarkViewEnabled
        {
            get
            {
                return _isMarkViewEnabled;
            }
            set
            {
                // The mark filter flag is a different field from IsMarkEnabled above, so the
                // filter and the Mark button can be enabled separately.
                _isMarkViewEnabled = value;
                base.OnPropertyChanged("IsMarkViewEnabled");
            }
        }

        /// <summary>
        /// change to UnIndexed Enabled.
        /// </summary>
        public bool? IsUnIndexedViewEnabled
        {
            get
            {
                return _isUnIndexedViewEnabled;
            }
            set
            {
                // The unindexed filter state is stored and announced; no other flag changes with
                // it.
                _isUnIndexedViewEnabled = value;
                base.OnPropertyChanged("IsUnIndexedViewEnabled");
            }
        }

        /// <summary>
        /// change to DisplaySharp1 Enabled.
        /// </summary>
        public bool? IsDisplaySharp1Enabled
        {
            get
            {
                // Backed by buttonEnabledSharp1, which does not follow the _is...Enabled field
                // naming used elsewhere; the notification still uses the property name
                // IsDisplaySharp1Enabled.
                return buttonEnabledSharp1;
            }
            set
            {
                buttonEnabledSharp1 = value;
                base.OnPropertyChanged("IsDisplaySharp1Enabled");
            }
        }

        /// <summary>
        /// change to DisplaySharp2 Enabled.
        /// </summary>
        public bool? IsDisplaySharp2Enabled
        {
            get
            {
                // Reads buttonEnabledSharp2; the three DisplaySharp flags are independent of each
                // other.
                return buttonEnabledSharp2;
            }
            set
            {
                buttonEnabledSharp2 = value;
                base.OnPropertyChanged("IsDisplaySharp2Enabled");
            }
        }

        /// <summary>
        /// change to DisplaySharp3 Enabled.
        /// </summary>
        public bool? IsDisplaySharp3Enabled
        {
            get
            {
                return buttonEnabledSharp3;
            }
            set
            {
                // Writes buttonEnabledSharp3 and then announces the property name, not the field
                // name, which is what bindings listen for.
                buttonEnabledSharp3 = value;
                base.OnPropertyChanged("IsDisplaySharp3Enabled");
            }
        }
        #endregion
        #endregion

        #region Batch buttons
        /// <summary>
        /// InsertFile Enabled.
        /// </summary>
        public bool? IsInsertFileEnabled
        {
            get
            {
                // Batch-level button flags start here; Insert File is stored and announced like
                // the page-level flags.
                return _isInsertFileEnabled;
            }
            set
            {
                _isInsertFileEnabled = value;
                base.OnPropertyChanged("IsInsertFileEnabled");
            }
        }

        /// <summary>
        /// Print Enabled.
        /// </summary>
        public bool? IsPrintEnabled
        {
            get
            {
                // Backed by _isprintEnabled, spelled in lower case, while the notification uses
                // the property name IsPrintEnabled.
                return _isprintEnabled;
            }
            set
            {
                _isprintEnabled = value;
                base.OnPropertyChanged("IsPrintEnabled");
            }
        }

        /// <summary>
        /// IsCompleteBatch Enabled.
        /// </summary>
        public bool? IsCompleteBatchEnabled
        {
            get
            {
                // The Complete Batch enable state is stored on its own; its label is held
                // separately in CompleteBatchName.
                return _isCompleteBatchEnabled;
            }
            set
            {
                _isCompleteBatchEnabled = value;
                base.OnPropertyChanged("IsCompleteBatchEnabled");
            }
        }
        /// <summary>
        /// Computed on every read from the Italian language style flag in GlobalVariablesModel.
        /// There is no setter and no notification, so a binding picks up a changed flag only when
        /// it reads the property again.
        /// </summary>
        public Thickness BtnCompleteBatchMargin
        {
            get
            {
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bItalianStyle)
                {
                    // Thickness(5, 0, 5, 0) gives 5 units of space on the left and right and none
                    // above or below the Complete Batch button.
                    return new System.Windows.Thickness(5, 0, 5, 0);
                }
                // Every other language style gets a zero margin on all four sides.
                return new System.Windows.Thickness(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// IsSuspendBatchOpen Enabled.
        /// </summary>
        public bool? IsSuspendBatchOpenEnabled
        {
            get
            {
                // Holds the Suspend Batch enable state, kept apart from Complete and Cancel so
                // each batch button can be toggled alone.
                return _isSuspendBatchOpenEnabled;
            }
            set
            {
                _isSuspendBatchOpenEnabled = value;
                base.OnPropertyChanged("IsSuspendBatchOpenEnabled");
            }
        }

        /// <summary>
        /// IsCancelBatch Enabled.
        /// </summary>
        public bool? IsCancelBatchEnabled
        {
            get
            {
                // The Cancel Batch flag follows the same store-then-notify pattern as the other
                // batch buttons.
                return _isCancelBatchEnabled;
            }
            set
            {
                _isCancelBatchEnabled = value;
                base.OnPropertyChanged("IsCancelBatchEnabled");
            }
        }
        /// <summary>
        /// CompleteBatch Name.
        /// </summary>
        public string CompleteBatchName
        {
            get
            {
                // Label text for the Complete Batch button; null or empty strings are stored and
                // passed to bindings as given.
                return _completeBatchName;
            }
            set
            {
                _completeBatchName = value;
                base.OnPropertyChanged("CompleteBatchName");
            }
        }
        /// <summary>
        /// CancelBatch Name.
        /// </summary>
        public string CancelBatchName
        {
            get
            {
                return _cancelBatchName;
            }
            set
            {
                // The Cancel Batch label is independent of its enable flag, so text and state are
                // set by separate calls.
                _cancelBatchName = value;
                base.OnPropertyChanged("CancelBatchName");
            }
        }

        /// <summary>
        /// Button Enabled.
        /// </summary>
        public bool? ButtonEnabled
        {
            get
            {
                // ButtonEnabled is a general flag kept next to the specific ones; setting it here
                // does not change any of them.
                return _buttonEnabled;
            }
            set
            {
                _buttonEnabled = value;
                base.OnPropertyChanged("ButtonEnabled");
            }
        }

        /// <summary>
        /// MinusButtonAble.
        /// </summary>
        public bool? IsMinusEnabled
        {
            get
            {
                // The minus and plus flags are separate, so either button can be disabled while
                // the other stays enabled.
                return _isMinusEnabled;
            }
            set
            {
                _isMinusEnabled = value;
                base.OnPropertyChanged("IsMinusEnabled");
            }
        }

        /// <summary>
        /// PlusButtonAble.
        /// </summary>
        public bool? IsPlusEnabled
        {
            get
            {
                return _isPlusEnabled;
            }
            set
            {
                // Stored and announced like the minus flag; no range logic is applied here.
                _isPlusEnabled = value;
                base.OnPropertyChanged("IsPlusEnabled");
            }
        }
        #endregion

        #region icr setting window

        #region border - mark
        /// <summary>
        /// Obtains or sets the status of the value of AIQC.
        /// </summary>
        public bool PageMarkAIQC
        {
            // Auto-implemented with no change notification, so assigning it after a binding has
            // read it does not update that binding.
            get;
            set;
        }

        /// <summary>
        /// Obtains or sets the status of the value of UserMarked.
        /// </summary>
        public bool PageMarkUserMarked
        {
            // Same as PageMarkAIQC: a plain flag with no notification, read only when something
            // asks for it.
            get;
            set;
        }

        /// <summary>
        /// Obtains or sets the status of the value of Multifeed.
        /// </summary>
        public bool PageMarkMultifeed
        {
            get;
            set;
        }

        /// <summary>
        /// Obtains or sets the status of the value of BlankPage.
        /// </summary>
        public bool PageMarkBlankPage
        {
            // The blank page mark flag also has no notification; its colour is held separately in
            // BorderColor1BlankPage.
            get;
            set;
        }

        /// <summary>
        /// Border color of  AIQC.
        /// </summary>
        public string BorderColor1Aiqc
        {
            get
            {
                // The colour is kept as a string and its format is not checked, so whatever is
                // assigned goes to bindings unchanged.
                return borderColor1Aiqc;
            }
            set
            {
                borderColor1Aiqc = value;
                base.OnPropertyChanged("BorderColor1Aiqc");
            }
        }

        /// <summary>
        /// Border color of  UserMarked.
        /// </summary>
        public string BorderColor1UserMark
        {
            get
            {
                return borderColor1UserMark;
            }
            set
            {
                // The user-mark border colour is stored and announced independently of the
                // PageMarkUserMarked flag above.
                borderColor1UserMark = value;
                base.OnPropertyChanged("BorderColor1UserMark");
            }
        }

        /// <summary>
        /// Border color of  Multifeed.
        /// </summary>
        public string BorderColor1Multifeed
        {
            get
            {
                return borderColor1Multifeed;
            }
            set
            {
                borderColor1Multifeed = value;
                base.OnPropertyChanged("BorderColor1Multifeed");
            }
        }

        /// <summary>
        /// Border color of BlankPage.
        /// </summary>
        public string BorderColor1BlankPage
        {
            get
            {
                // Backed by _borderColor1BlankPage, which has an underscore prefix unlike the
                // other three border colour fields.
                return _borderColor1BlankPage;
            }
            set
            {
                _borderColor1BlankPage = value;
                base.OnPropertyChanged("BorderColor1BlankPage");
            }
        }
        #endregion
        /// <summary>
        /// Obtains or sets the value of FieldModeViewHeight.
        /// </summary>
        public int FieldModeViewHeight
        {
            get
            {
                // Heights are plain ints with no range check, so zero or negative values are
                // stored and passed on as given.
                return _fieldModeViewHeight;
            }
            set
            {
                _fieldModeViewHeight = value;
                base.OnPropertyChanged("FieldModeViewHeight");
            }
        }

        /// <summary>
        /// Obtains or sets the value of DisplaySharp1ViewHeight.
        /// </summary>
        public int DisplaySharp1ViewHeight
        {
            get
            {
                return _displaySharp1ViewHeight;
            }
            set
            {
                // Each DisplaySharp view height is kept in its own field, so the three panels can
                // be sized independently.
                _displaySharp1ViewHeight = value;
                base.OnPropertyChanged("DisplaySharp1ViewHeight");
            }
        }

        /// <summary>
        /// Obtains or sets the value of DisplaySharp2ViewHeight.
        /// </summary>
        public int DisplaySharp2ViewHeight
        {
            get
            {
                return _displaySharp2ViewHeight;
            }
            set
            {
                _displaySharp2ViewHeight = value;
                base.OnPropertyChanged("DisplaySharp2ViewHeight");
            }
        }

        /// <summary>
        /// Obtains or sets the value of DisplaySharp3ViewHeight.
        /// </summary>
        public int DisplaySharp3ViewHeight
        {
            get
            {
                return _displaySharp3ViewHeight;
            }
            set
            {
                _displaySharp3ViewHeight = value;
                base.OnPropertyChanged("DisplaySharp3ViewHeight");
            }
        }

        /// <summary>
        /// Obtains or sets the status of the value of FieldViewModeVisibility.
        /// </summary>
        public bool FieldViewModeVisibility
        {
            get
            {
                // Despite the name this is a bool, not a Visibility value, so a binding to a
                // Visibility property needs a converter.
                return _fieldViewModeVisibility;
            }
            set
            {
                _fieldViewModeVisibility = value;
                base.OnPropertyChanged("FieldViewModeVisibility");
            }
        }

        /// <summary>
        /// Obtains or sets the status of the value of CanNext.
        /// </summary>
        public bool CanNext
        {
            // There is no setter: the value always comes from the image viewer's own view model,
            // and nothing in this property raises a notification when it changes there.
            get
            {
                try
                {
                    // The direct cast throws InvalidCastException if the DataContext is another
                    // type. A null view, viewer or DataContext throws NullReferenceException, and
                    // both cases end in the catch block.
                    return ((ScanMultiImageViewModel)this.view.ImageViewer.DataContext).CanNext;
                }
                catch (Exception eTmp)
                {
                    // Only the exception message is logged, without the stack trace. The getter
                    // then returns false, so callers see navigation as unavailable instead of
                    // getting an exception.
                    LoggerPSC.Default.Error(string.Format("Failed to CanNext.ErrorCode:{0}", eTmp.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// Obtains or sets the status of the value of CanNextDoc.
        /// </summary>
        public bool CanNextDoc
        {
            get
            {
                try
                {
                    // Document-level navigation is forwarded the same way as page-level CanNext,
                    // so both depend on the same DataContext being in place.
                    return ((ScanMultiImageViewModel)this.view.ImageViewer.DataContext).CanNextDoc;
                }
                catch (Exception eTmp)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CanNextDoc.ErrorCode:{0}", eTmp.Message));
                    // On any failure next-document navigation is reported as unavailable.
                    return false;
                }
            }
        }

        /// <summary>
        /// Obtains or sets the status of the value of CanPrevious.
        /// </summary>
        public bool CanPrevious
        {
            get
            {
                try
                {
                    // Reads CanPrevious from the image viewer's model each time; no value is
                    // cached in this class.
                    return ((ScanMultiImageViewModel)this.view.ImageViewer.DataContext).CanPrevious;
                }
                catch (Exception eTmp)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CanPrevious.ErrorCode:{0}", eTmp.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// Obtains or sets the status of the value of CanPreviousDoc.
        /// </summary>
        public bool CanPreviousDoc
        {
            get
            {
                try
                {
                    // Forwards the previous-document state. Like the other forwarding getters, it
                    // turns every exception into false after logging it.
                    return ((ScanMultiImageViewModel)this.view.ImageViewer.DataContext).CanPreviousDoc;
                }
                catch (Exception eTmp)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CanPreviousDoc.ErrorCode:{0}", eTmp.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// Obtains or sets the status of enterNumberTextBoxEnabled.
        /// </summary>
        public bool EnterNumberTextBoxEnabled
        {
            get
            {
                try
                {
                    // The page number box state also lives in the image viewer's model. This
                    // getter only relays it and reports false when the model cannot be reached.
                    return ((ScanMultiImageViewModel)this.view.ImageViewer.DataContext).EnterNumberTextBoxEnabled;
                }
                catch (Exception eTmp)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to EnterNumberTextBoxEnabled.ErrorCode:{0}", eTmp.Message));
                    return false;
                }
            }
        }

        #region ICR Setting Visible/Invible

        /// <summary>
        /// check ICR Setting is visible.
        /// </summary>
        public bool IsICRSettingVisible
        {
            get
            {
                // Shows or hides the ICR settings window; the position is held separately in
                // ICRSettingX and ICRSettingY.
                return _isICRSettingVisible;
            }
            set
            {
                _isICRSettingVisible = value;
                base.OnPropertyChanged("IsICRSettingVisible");
            }
        }

        /// <summary>
        /// Specifies X position of ICR Setting.
        /// </summary>
        public double ICRSettingX
        {
            get
            {
                // No clamping is applied, so a position outside the visible area is stored as
                // given.
                return _iCRSettingX;
            }
            set
            {
                _iCRSettingX = value;
                base.OnPropertyChanged("ICRSettingX");
            }
        }

        /// <summary>
        /// Specifies Y position of ICR Setting.
        /// </summary>
        public double ICRSettingY
        {
            get
            {
                return _iCRSettingY;
            }
            set
            {
                // X and Y are set by separate calls, each raising its own notification, so a
                // binding may briefly see a new X with the old Y.
                _iCRSettingY = value;
                base.OnPropertyChanged("ICRSettingY");
            }
        }
        #endregion

        #region Menu Shortcut Key  
        /// <summary>
        /// Delete Menu Item.
        /// </summary>
        public string DeletemenuItem
        {
            get
            {
                // The menu label and its shortcut text are separate strings, so each can be
                // changed without touching the other.
                return _deletemenuItem;
            }
            set
            {
                _deletemenuItem = value;
                base.OnPropertyChanged("DeletemenuItem");
            }
        }
        /// <summary>
        /// Delete Menu Item Shortcut.
        /// </summary>
        public string DeletemenuItemShortcut
        {
            get
            {
                return _deletemenuItemShortcut;
            }
            set
            {
                // Shortcut text is display text only; assigning it here binds no key.
                _deletemenuItemShortcut = value;
                base.OnPropertyChanged("DeletemenuItemShortcut");
            }
        }
        /// <summary>
        /// Cut Menu Item Shortcut.
        /// </summary>
        public string CutmenuItemShortcut
        {
            get
            {
                return _cutmenuItemShortcut;
            }
            set
            {
                _cutmenuItemShortcut = value;
                base.OnPropertyChanged("CutmenuItemShortcut");
            }
        }

        /// <summary>
        /// Cut Menu Item.
        /// </summary>
        public string CutmenuItem
        {
            get
            {
                return _cutmenuItem;
            }
            set
            {
                // Cut label, stored and announced with no formatting or checks.
                _cutmenuItem = value;
                base.OnPropertyChanged("CutmenuItem");
            }
        }

        /// <summary>
        /// Copy Menu Item.
        /// </summary>
        public string CopymenuItem
        {
            get
            {
                return _copymenuItem;
            }
            set
            {
                // Copy label; null is stored as is and passed to the bound menu item.
                _copymenuItem = value;
                base.OnPropertyChanged("CopymenuItem");
            }

        }

        /// <summary>
        /// Copy Menu Item Shortcut.
        /// </summary>
        public string CopymenuItemShortcut
        {
            get
            {
                return _copymenuItemShortcut;
            }
            set
            {
                _copymenuItemShortcut = value;
                base.OnPropertyChanged("CopymenuItemShortcut");
            }
        }

        /// <summary>
        /// Paste Menu Item.
        /// </summary>
        public string PastemenuItem
        {
            get
            {
                return _pastemenuItem;
            }
            set
            {
                // Paste label, set independently of IsPasteEnabled.
                _pastemenuItem = value;
                base.OnPropertyChanged("PastemenuItem");
            }

        }

        /// <summary>
        /// Paste Menu Item Shortcut.
        /// </summary>
        public string PastemenuItemShortcut
        {
            get
            {
                return _pastemenuItemShortcut;
            }
            set
            {
                _pastemenuItemShortcut = value;
                base.OnPropertyChanged("PastemenuItemShortcut");
            }
        }

        /// <summary>
        /// AlnoRixView Smaller Menu Item.
        /// </summary>
        public string LiteralSmallermenuItem
        {
            get
            {
                return _literalSmallermenuItem;
            }
            set
            {
                // Label for the LiteralSmaller menu entry; it pairs with
                // LiteralSmallermenuItemShortcut below.
                _literalSmallermenuItem = value;
                base.OnPropertyChanged("LiteralSmallermenuItem");
            }
        }

        /// <summary>
        /// AlnoRixView Smaller Menu Item Shortcut.
        /// </summary>
        public string LiteralSmallermenuItemShortcut
        {
            get
            {
                return _literalSmallermenuItemShortcut;
            }
            set
            {
                _literalSmallermenuItemShortcut = value;
                base.OnPropertyChanged("LiteralSmallermenuItemShortcut");
            }
        }

        /// <summary>
        /// AlnoRixView Larger Menu Item.
        /// </summary>
        public string LiteralLargermenuItem
        {
            get
            {
                return _literalLargermenuItem;
            }
            set
            {
                // Label for the LiteralLarger menu entry, with its shortcut kept in the next
                // property.
                _literalLargermenuItem = value;
                base.OnPropertyChanged("LiteralLargermenuItem");
            }
        }

        /// <summary>
        /// AlnoRixView Larger Menu Item Shortcut. 
        /// </summary>
        public string LiteralLargermenuItemShortcut
        {
            get
            {
                return _literalLargermenuItemShortcut;
            }
            set
            {
                _literalLargermenuItemShortcut = value;
                base.OnPropertyChanged("LiteralLargermenuItemShortcut");
            }
        }

        /// <summary>
        /// Prev Page Menu Item.
        /// </summary>
        public string PrevPagemenuItem
        {
            get
            {
                return _prevPagemenuItem;
            }
            set
            {
                // Previous and next page labels and shortcuts are four separate strings.
                _prevPagemenuItem = value;
                base.OnPropertyChanged("PrevPagemenuItem");
            }
        }

        /// <summary>
        /// Prev Page Menu Item Shortcut.
        /// </summary>
        public string PrevPagemenuItemShortcut
        {
            get
            {
                return _prevPagemenuItemShortcut;
            }
            set
            {
                _prevPagemenuItemShortcut = value;
                base.OnPropertyChanged("PrevPagemenuItemShortcut");
            }
        }

        /// <summary>
        /// Next Page Menu Item.
        /// </summary>
        public string NextPagemenuItem
        {
            get
            {
                return _nextPagemenuItem;
            }
            set
            {
                _nextPagemenuItem = value;
                base.OnPropertyChanged("NextPagemenuItem");
            }
        }

        /// <summary>
        /// Next Page Menu Item Shortcut.
        /// </summary>
        public string NextPagemenuItemShortcut
        {
            get
            {
                return _nextPagemenuItemShortcut;
            }
            set
            {
                _nextPagemenuItemShortcut = value;
                base.OnPropertyChanged("NextPagemenuItemShortcut");
            }
        }

        /// <summary>
        /// Prev Doc Page Menu Item.
        /// </summary>
        public string PrevDocPagemenuItem
        {
            get
            {
                return _prevDocPagemenuItem;
            }
            set
            {
                // The document-level navigation labels mirror the page-level ones but use their
                // own fields.
                _prevDocPagemenuItem = value;
                base.OnPropertyChanged("PrevDocPagemenuItem");
            }
        }

        /// <summary>
        /// Prev Doc Page Menu Item Shortcut.
        /// </summary>
        public string PrevDocPagemenuItemShortcut
        {
            get
            {
                return _prevDocPagemenuItemShortcut;
            }
            set
            {
                _prevDocPagemenuItemShortcut = value;
                base.OnPropertyChanged("PrevDocPagemenuItemShortcut");
            }
        }

        /// <summary>
        /// Next Doc Page Menu Item.
        /// </summary>
        public string NextDocPagemenuItem
        {
            get
            {
                return _nextDocPagemenuItem;
            }
            set
            {
                _nextDocPagemenuItem = value;
                base.OnPropertyChanged("NextDocPagemenuItem");
            }
        }

        /// <summary>
        /// Next Doc Page Menu Item Shortcut.
        /// </summary>
        public string NextDocPagemenuItemShortcut
        {
            get
            {
                return _nextDocPagemenuItemShortcut;
            }
            set
            {
                // Last of the menu shortcut strings; the same store-then-notify pattern applies.
                _nextDocPagemenuItemShortcut = value;
                base.OnPropertyChanged("NextDocPagemenuItemShortcut");
            }
        }
        #endregion

        #region Shortcut key
        /// <summary>
        /// ToolTip Delete.
        /// </summary>
        public string ToolTipDeleteShortcut
        {
            get
            {
                // Tooltip shortcut strings are separate from the menu shortcut strings above, so
                // the menu and the toolbar tooltip can show different text.
                return _toolTipDeleteShortcut;
            }
            set
            {
                _toolTipDeleteShortcut = value;
                base.OnPropertyChanged("ToolTipDeleteShortcut");
            }
        }

        /// <summary>
        /// ToolTip Cut. 
        /// </summary>
        public string ToolTipCutShortcut
        {
            get
            {
                return _toolTipCutShortcut;
            }
            set
            {
                _toolTipCutShortcut = value;
                base.OnPropertyChanged("ToolTipCutShortcut");
            }
        }

        /// <summary>
        /// ToolTip Copy.
        /// </summary>
        public string ToolTipCopyShortcut
        {
            get
            {
                return _toolTipCopyShortcut;
            }
            set
            {
                _toolTipCopyShortcut = value;
                base.OnPropertyChanged("ToolTipCopyShortcut");
            }
        }

        /// <summary>
        /// ToolTip Paste.
        /// </summary>
        public string ToolTipPasteShortcut
        {
            get
            {
                return _toolTipPasteShortcut;
            }
            set
            {
                _toolTipPasteShortcut = value;
                base.OnPropertyChanged("ToolTipPasteShortcut");
            }
        }

        /// <summary>
        /// ToolTip Undo.
        /// </summary>
        public string ToolTipUndoShortcut
        {
            get
            {
                return _toolTipUndoShortcut;
            }
            set
            {
                // Undo and Redo have tooltip shortcut text but no menu item strings in this file.
                _toolTipUndoShortcut = value;
                base.OnPropertyChanged("ToolTipUndoShortcut");
            }
        }

        /// <summary>
        /// ToolTip Redo.
        /// </summary>
        public string ToolTipRedoShortcut
        {
            get
            {
                return _toolTipRedoShortcut;
            }
            set
            {
                _toolTipRedoShortcut = value;
                base.OnPropertyChanged("ToolTipRedoShortcut");
            }
        }
        #endregion

        /// <summary>
        /// Obtains or sets the value of button AlnoRixView wrapping line.
        /// </summary>
        public TextWrapping ButtonLiteralWrap
        {
            // Chosen from the Russian language style flag on every read, with no setter and no
            // notification.
            get
            {
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bRussianStyle)
                {
                    // In WPF, Wrap breaks a line even inside a word when the word does not fit the
                    // width. WrapWithOverflow lets an over-long word run past the edge instead.
                    return TextWrapping.Wrap;
                }
                return TextWrapping.WrapWithOverflow;
            }
        }

        /// <summary>
        /// Obtains or sets the value of button DisplaySharp1.
        /// </summary>
        public string DisplaySharp1
        {
            get
            {
                // When the scan was opened from the batch manager, the release settings come from
                // suspendJobBean; otherwise they come from documentTypeBean. Both enum values are
                // cast to int before comparing.
                ReleaseSettingsInfo releaseSettingsInfo = ((int)GlobalVariablesModel.m_ScanFromViewMode == (int)Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
				// The stored switch mode is taken from the same source as the release settings, so
				// the two values always describe the same job.
				DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = ((int)GlobalVariablesModel.m_ScanFromViewMode == (int)Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;

                // CommonFunc.GetSwitchByCodeSheetMode combines the release settings with the
                // stored mode into the mode that applies. Only the AUTOCOLOR_DETECT_STYLE result
                // changes the label.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE eMode = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, switchByCodeSheetMode);
				if (eMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
				{
                    // Any mode other than AUTOCOLOR_DETECT_STYLE shows TextSharp1.
                    return Strings.TextSharp1;
				}
				else
				{
                    // With automatic colour detection the same button shows TextCodeSheet instead.
                    return Strings.TextCodeSheet;
				}
            }
        }

        /// <summary>
        /// Obtains or sets the value of buttonTooltip DisplaySharp1.
        /// </summary>
        public string ToolTipDisplaySharp1
        {
            get
            {
                // Uses the same source selection as DisplaySharp1, so the button text and its
                // tooltip always follow the same mode. Both read GlobalVariablesModel again on
                // every get.
                ReleaseSettingsInfo releaseSettingsInfo = ((int)GlobalVariablesModel.m_ScanFromViewMode == (int)Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
				DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = ((int)GlobalVariablesModel.m_ScanFromViewMode == (int)Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;

                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE eMode = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, switchByCodeSheetMode);
				if (eMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
				{
                    // Outside AUTOCOLOR_DETECT_STYLE the tooltip uses its own ToolTipDisplaySharp1
                    // string.
                    return Strings.ToolTipDisplaySharp1;
				}
				else
				{
                    // In the code sheet case the tooltip reuses TextCodeSheet, the same string as
                    // the button label.
                    return Strings.TextCodeSheet;
				}
            }
        }
        #endregion
        #endregion

        #region ICommand

        /// <summary>
        /// Obtains or sets the value of AddScanCommand.
        /// </summary>
        public ICommand AddScanCommand
        {
            get
            {
                // A new RelayCommand is built on every read and stored in the _Command field,
                // which every command property here overwrites. The field holds whichever command
                // was read last, while each binding keeps the instance it received.
                _Command = new RelayCommand(param => AddScan());

                // The instance returned is the one just created, so two reads of AddScanCommand
                // return two different objects.
                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of AssistedAddScan.
        /// </summary>
        public ICommand AssistedAddScanCommand
        {
            get
            {
                // The command parameter passed by the control is ignored, because AssistedAddScan
                // takes no arguments.
                _Command = new RelayCommand(param => AssistedAddScan());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of ReplaceScanCommand.
        /// </summary>
        public ICommand ReplaceScanCommand
        {
            get
            {
                // Replace scan follows the same pattern: a fresh command per read, with the
                // parameter ignored.
                _Command = new RelayCommand(param => ReplaceScan());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of AssistedReplaceScanCommand.
        /// </summary>
        public ICommand AssistedReplaceScanCommand
        {
            get
            {
                _Command = new RelayCommand(param => AssistedReplaceScan());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of AfterScanCorrectionCommand.
        /// </summary>
        public ICommand AfterScanCorrectionCommand
        {
            get
            {
                // Runs AfterScanCorrection when executed. Only the execute delegate is passed,
                // with no separate can-execute delegate.
                _Command = new RelayCommand(param => AfterScanCorrection());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of Rotate90Command.
        /// </summary>
        public ICommand Rotate90Command
        {
            get
            {
                // Passes CW90 to Rotate; the other two rotate commands differ only in the
                // ROTATE_DEGREES value passed.
                _Command = new RelayCommand(param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CW90));

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of RotateNegative90Command.
        /// </summary>
        public ICommand RotateNegative90Command
        {
            get
            {
                // CCW90 is handed to the same Rotate method.
                _Command = new RelayCommand(param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CCW90));

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of Rotate180Command.
        /// </summary>
        public ICommand Rotate180Command
        {
            get
            {
                // CW180 goes to Rotate as well, so all rotation logic sits in that one method.
                _Command = new RelayCommand(param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CW180));

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of DeleteCommand.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                // No can-execute delegate is given to the RelayCommand constructor; whether Delete
                // is enabled is exposed separately through IsDeleteEnabled.
                _Command = new RelayCommand(param => Delete());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of CutCommand.
        /// </summary>
        public ICommand CutCommand
        {
            get
            {
                // Cut, Copy and Paste each wrap their own parameterless method in the same way.
                _Command = new RelayCommand(param => Cut());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of CopyCommand.
        /// </summary>
        public ICommand CopyCommand
        {
            get
            {
                _Command = new RelayCommand(param => Copy());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of PasteCommand.
        /// </summary>
        public ICommand PasteCommand
        {
            get
            {
                _Command = new RelayCommand(param => Paste());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of SplitDocCommand.
        /// </summary>
        public ICommand SplitDocCommand
        {
            get
            {
                // Split and Merge commands call their methods directly; the enable flags above are
                // not checked here.
                _Command = new RelayCommand(param => SplitDoc());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of MergeDocCommand.
        /// </summary>
        public ICommand MergeDocCommand
        {
            get
            {
                _Command = new RelayCommand(param => MergeDoc());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of DrawZoneCommand.
        /// </summary>
        public ICommand DrawZoneCommand
        {
            get
            {
                _Command = new RelayCommand(param => DrawZone());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of MarkCommand.
        /// </summary>
        public ICommand MarkCommand
        {
            get
            {
                // Mark is called with true for marking.
                _Command = new RelayCommand(param => Mark(true));

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of UnmarkCommand.
        /// </summary>
        public ICommand UnmarkCommand
        {
            get
            {
                // Unmark reuses Mark and passes false, so both commands share one code path.
                _Command = new RelayCommand(param => Mark(false));

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of UndoCommand.
        /// </summary>
        public ICommand UndoCommand
        {
            get
            {
                _Command = new RelayCommand(param => Undo());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of RedoCommand.
        /// </summary>
        public ICommand RedoCommand
        {
            get
            {
                _Command = new RelayCommand(param => Redo());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of BrowseCommand.
        /// </summary>
        public ICommand BrowseCommand
        {
            get
            {
                // The view-switching commands each call a method of the same name as the view.
                _Command = new RelayCommand(param => Browse());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of ThumbnailViewCommand.
        /// </summary>
        public ICommand ThumbnailViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => ThumbnailView());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of FullPageViewCommand.
        /// </summary>
        public ICommand FullPageViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => FullPageView());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of TwoPageViewCommand.
        /// </summary>
        public ICommand TwoPageViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => TwoPageView());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of CanNextImage.
        /// </summary>
        public ICommand CanNextImage
        {
            get
            {
                // The lambda reads view when the command executes, not when the property is read,
                // so view and its ImageViewer must be set by then. There is no try/catch here,
                // unlike the CanNext getter.
                _Command = new RelayCommand(param => view.ImageViewer.NextImage());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of CanPreviousImage.
        /// </summary>
        public ICommand CanPreviousImage
        {
            get
            {
                // Calls PreviousImage on the viewer at execution time, with the same dependence on
                // view being set.
                _Command = new RelayCommand(param => view.ImageViewer.PreviousImage());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of SliderMinusCommand.
        /// </summary>
        public ICommand SliderMinusCommand
        {
            get
            {
                // The slider commands call SliderMinus and SliderPlus; the minus and plus enable
                // flags are not consulted here.
                _Command = new RelayCommand(param => SliderMinus());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of SliderPlusCommand.
        /// </summary>
        public ICommand SliderPlusCommand
        {
            get
            {
                _Command = new RelayCommand(param => SliderPlus());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of FitToScaleCommand.
        /// </summary>
        public ICommand FitToScaleCommand
        {
            get
            {
                // The zoom commands from FitToScale to Magnifier each wrap one parameterless
                // method.
                _Command = new RelayCommand(param => FitToScale());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of FitToWidthCommand.
        /// </summary>
        public ICommand FitToWidthCommand
        {
            get
            {
                _Command = new RelayCommand(param => FitToWidth());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of FitToWholeCommand.
        /// </summary>
        public ICommand FitToWholeCommand
        {
            get
            {
                _Command = new RelayCommand(param => FitToWhole());

                return _Command;
            }
        }

        /// <summary>
        /// Obtains or sets the value of MagnifierCommand.
        /// </summary>
        public ICommand MagnifierCommand
        {
            get
            {
                // The last command in the file follows the same fresh-instance pattern and also
                // overwrites _Command.
                _Command = new RelayCommand(param => Magnifier());

                return _Command;
            }
        }
        #endregion
    }
}
