/*
 * Backs the separation settings screen by exposing the document and batch separator options of a
 * document type profile as bindable properties that read and write the edited profile object
 * directly. The constructor stores the edited and saved profiles, fixes the patch code flag from
 * the driver type, and looks up display names for the barcode and OCR fields that the separators
 * point to. Each separator setter writes the profile first. For the main separation modes it then
 * switches off conflicting modes and refreshes the wizard panel. Every separator setter then
 * recomputes the save button by handing both profiles to a shared helper, and raises change
 * notification last. The view is held only weakly, so the save button and wizard refreshes do
 * nothing once it is gone or was never set, while the commands open a scan rectangle editor in the
 * view or cancel a running scan.
 */
namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    #region Using Directives

    using System;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

    #endregion Using Directives

    /// <summary>
    /// The view model for the SeparationSetting UI.
    /// </summary>
    public class ConfigSeparationSettingViewModel : WorkspaceViewModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigSeparationSettingViewModel"/> class.
        /// </summary>
        /// <param name="_view">The view.</param>
        public ConfigSeparationSettingViewModel(View.ConfigSeparationSettingView _view)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigSeparationSettingViewModel"/> class.
        /// </summary>
        /// <param name="ReadOnlydocumentProfile">The saved document type profile.</param>
        /// <param name="UsingdocumentProfileInfo">The document type profile being edited.</param>
        /// <param name="configMode">The config mode.</param>
        /// <param name="isDocumentTypeModify">Whether the document type was modified.</param>
        /// <param name="isDocumentSaved">Whether the document was saved.</param>
        /// <param name="isJobSaved">Whether the job was saved.</param>
        /// <param name="isEditDriverProfile">Whether the driver profile is being edited.</param>
        public ConfigSeparationSettingViewModel(DocumentTypeBean ReadOnlydocumentProfile, DocumentTypeBean UsingdocumentProfileInfo, Proc.Interface.Utilities.CommonFunc.CONFIG_MODE configMode, bool isDocumentTypeModify, bool isDocumentSaved, bool isJobSaved, bool isEditDriverProfile)
        {
            // Start and end are logged with the reflected method signature; the early return below
            // means only the start entry is written when a profile is missing.
            Proc.Interface.Utilities.LoggerPSC.Default.Debug("ConfigSeparationSettingViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":Start");
            // Both profiles are required. If either is null, the constructor returns before
            // storing anything, so every field keeps its declared default: null profile
            // references, false flags, and StrConfigUseNone for the four field names.
            if (ReadOnlydocumentProfile == null || UsingdocumentProfileInfo == null)
            {
                return;
            }

            // The edited profile is kept by reference, not copied, so every setter in this class
            // writes straight into the caller's object and the caller sees each edit at once.
            this.m_UsingdocumentProfileInfo = UsingdocumentProfileInfo;
            // The saved profile is only read here: it is the baseline handed to the save button
            // check together with the edited profile.
            this.m_ReadOnlydocumentProfile = ReadOnlydocumentProfile;
            // Nothing in this class branches on the config mode or on the four flags stored below;
            // they are kept as given on public fields.
            this.m_ConfigMode = configMode;
            this.m_bIsDocumentTypeModify = isDocumentTypeModify;
            this.m_bIsDocumentSaved = isDocumentSaved;
            this.m_bIsJobSaved = isJobSaved;
            this.m_bIsEditDriverProfile = isEditDriverProfile;

            // The document type bean channel is fetched from the scan process once, at
            // construction, and cached for the lifetime of this view model.
            this.iDocumentTypeBean = Capture.Model.CommunicationTool.Instance.GetProc(Proc.Interface.Utilities.CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetDocumentTypeBeanChannel(true);

            // Decided once from the driver type at construction: ISIS gives true and any other
            // driver gives false. Unlike EnabledDriverSoftWarePatchCode, which runs the same test
            // on every read, this value is not re-evaluated later.
            if (Util.Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.ISIS)
            {
                this.IsPatchCodeTWAIN = true;
            }
            else
            {
                this.IsPatchCodeTWAIN = false;
            }

            // Resolves display names for the fields the four separators refer to by ID. Each field
            // is tested against all four IDs independently, so one field can supply several names.
            // If two fields match the same ID, the later one in the list wins. A separator with no
            // matching field keeps the StrConfigUseNone default.
            foreach (Field field in m_UsingdocumentProfileInfo.FieldSettingsList)
            {
                // Document separator barcode target, shown through DocBarcodeFieldName.
                if (field.m_strFieldID.Equals(m_UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId))
                {
                    m_strDocBarcodeFieldName = field.m_strFieldName;
                }

                // Document separator OCR target, shown through DocOcrFieldName.
                if (field.m_strFieldID.Equals(m_UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId))
                {
                    m_strDocOcrFieldName = field.m_strFieldName;
                }

                // Batch separator barcode target, shown through BatchBarcodeFieldName.
                if (field.m_strFieldID.Equals(m_UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId))
                {
                    m_strBatchBarcodeFieldName = field.m_strFieldName;
                }

                // Batch separator OCR target, stored in m_strBatchOcrField and shown through
                // BatchOcrFieldName.
                if (field.m_strFieldID.Equals(m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId))
                {
                    m_strBatchOcrField = field.m_strFieldName;
                }
            }

            // Reached only when both profiles were supplied.
            Proc.Interface.Utilities.LoggerPSC.Default.Debug("ConfigSeparationSettingViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
        }
        #endregion Constructors

        #region Fields
        #region Other

        /// <summary>
        /// Weak reference to the view.
        /// </summary>
        private System.WeakReference _viewHolder;

        /// <summary>
        /// Document type profile being edited.
        /// </summary>
        public DocumentTypeBean m_UsingdocumentProfileInfo;

        /// <summary>
        /// Saved document type profile used for comparison.
        /// </summary>
        public DocumentTypeBean m_ReadOnlydocumentProfile;

        /// <summary>
        /// Field of ConfigMode.
        /// </summary>
        public Proc.Interface.Utilities.CommonFunc.CONFIG_MODE m_ConfigMode;

        /// <summary>
        /// Document type bean channel.
        /// </summary>
        private Proc.Interface.IDocumentTypeBean iDocumentTypeBean;

        /// <summary>
        /// Whether the document type was modified.
        /// </summary>
        public bool m_bIsDocumentTypeModify;

        /// <summary>
        /// Whether the document was saved.
        /// </summary>
        public bool m_bIsDocumentSaved;

        /// <summary>
        /// Whether the job was saved.
        /// </summary>
        public bool m_bIsJobSaved;

        /// <summary>
        /// Whether the driver profile is being edited.
        /// </summary>
        public bool m_bIsEditDriverProfile;

        /// <summary>
        /// Field of SubViewNum.
        /// </summary>
        private int subViewNum;

        /// <summary>
        /// Current scan rectangle setting view.
        /// </summary>
        public View.UIParts.ConfigScanRectSetting ScanRectView;

        /// <summary>
        /// Command field.
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// Field of Document Separator Barcode Field Name.
        /// </summary>
        private string m_strDocBarcodeFieldName = Capture.Properties.Strings.StrConfigUseNone;

        /// <summary>
        /// Field of Document Separator OCR Field Name.
        /// </summary>
        private string m_strDocOcrFieldName = Capture.Properties.Strings.StrConfigUseNone;

        /// <summary>
        /// Field of Batch Separator Barcode Field Name.
        /// </summary>
        private string m_strBatchBarcodeFieldName = Capture.Properties.Strings.StrConfigUseNone;

        /// <summary>
        /// Field of Batch Separator OCR Field Name.
        /// </summary>
        private string m_strBatchOcrField = Capture.Properties.Strings.StrConfigUseNone;

        /// <summary>
        /// Field of CurrentPageIndex(default = -1).
        /// </summary>
        public int m_iCurrentPageIndex = -1;

        /// <summary>
        /// Value of IsPatchCodeTWAIN.
        /// </summary>
        private bool isPatchCodeTWAIN = true;

        /// <summary>
        /// Field of ShowSeparationScan.
        /// </summary>
        private System.Windows.Visibility showSeparationScan = System.Windows.Visibility.Collapsed;
        /// <summary>
        /// Field of TestString.
        /// </summary>
        public string _testString = string.Empty;
        /// <summary>
        /// Backing value for StringMaxWidth; it starts at 450 and changes only through that setter.
        /// </summary>
        private double stringMaxWidth = 450;
        /// <summary>
        /// Backing value for BackgroudShow; it starts Collapsed and changes only through its
        /// setter.
        /// </summary>
        private System.Windows.Visibility backgroudShow = System.Windows.Visibility.Collapsed;
        #endregion Other
        #endregion Fields

        #region Properties
        /// <summary>
        /// Exposes the view through a weak reference, so this view model does not keep the view
        /// alive; readers must expect null after the view is collected.
        /// </summary>
        public View.ConfigSeparationSettingView view
        {
            get
            {
                // Both cases give null: no holder, because the view was never set or was cleared,
                // or a holder whose target has been collected.
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                // The as cast also yields null if the held object is not this view type.
                return _viewHolder.Target as View.ConfigSeparationSettingView;
            }
            set
            {
                // Assigning null drops the holder altogether instead of wrapping a null target.
                if (value == null)
                {
                    _viewHolder = null;
                    return;
                }
                // Each assignment creates a new WeakReference and replaces the previous holder.
                _viewHolder = new System.WeakReference(value);
            }
        }

        /// <summary>
        /// Index of the sub view (0 or 1).
        /// </summary>
        public int SubViewNum
        {
            get
            {
                // Starts at 0, the int default, until a valid value is assigned.
                return this.subViewNum;
            }

            set
            {
                // Only 0 and 1 are accepted; other values are ignored silently and the previous
                // index stays. For example, setting 2 after 1 leaves 1. No change notification is
                // raised in either case.
                if (value >= 0 && value < 2)
                {
                    this.subViewNum = value;
                }
            }
        }

        #region Other

        /// <summary>
        /// Value of Document Blank Page Separator.
        /// </summary>
        public bool DocBlankPage
        {
            // Reads the flag from the edited profile on each access, so it reflects writes made to
            // the same object by any code holding it.
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bUseBlankPageSep;
            }

            set
            {
                // The flag is written before the other modes are cleared, so the wizard refresh
                // and save button check below see the final combination.
                m_UsingdocumentProfileInfo.DocSeparator.m_bUseBlankPageSep = value;

                // Turning blank page separation on makes it the only mode. Page count, zonal OCR,
                // patch code and barcode are switched off through their own setters, each of which
                // refreshes the wizard and save button and raises its own notification. The
                // hardware separator flag is cleared directly, with no notification. Turning blank
                // page off changes nothing else, so all modes can end up off.
                if (value)
                {
                    this.DocPageCount = false;
                    this.DocZonalOCR = false;
                    this.DocPatchCode = false;
                    this.DocBarcode = false;
                    m_UsingdocumentProfileInfo.DocSeparator.m_bUseHardWareSep = false;
                }

                // Refreshes the wizard panel from the edited profile; this is a no-op when the
                // view or the wizard view model is missing.
                UpdateWizardSeparation();
                // Recomputed only after the profile and all cleared flags are settled, so the
                // comparison sees the whole edit.
                this.UpdateToolSaveButtonEnable();
                // Notification comes last, so bindings read the already updated profile.
                this.OnPropertyChanged("DocBlankPage");
            }
        }

        /// <summary>
        /// Value of Batch Blank Page Separator.
        /// </summary>
        public bool BatchBlankPage
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBlankPageSep;
            }

            set
            {
                // Writes only the batch separator; the document separator is never touched by
                // batch setters, so document and batch modes are chosen independently.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBlankPageSep = value;

                // Same rule as DocBlankPage, applied to the batch separator: the four other batch
                // modes and the batch hardware flag are switched off.
                if (value)
                {
                    this.BatchPageCount = false;
                    this.BatchZonalOCR = false;
                    this.BatchPatchCode = false;
                    this.BatchBarcode = false;
                    m_UsingdocumentProfileInfo.BatchSeparator.m_bUseHardWareSep = false;
                }

                UpdateWizardSeparation();

                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBlankPage");
            }
        }

        /// <summary>
        /// Value of Document Page Count Separator.
        /// </summary>
        public bool DocPageCount
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bUsePageCountSep;
            }

            set
            {
                // Written first, so the nested setters below cannot undo it: each of them is
                // called with false and therefore skips its own clearing branch.
                m_UsingdocumentProfileInfo.DocSeparator.m_bUsePageCountSep = value;

                // Example: with blank page on, setting this to true stores the page count flag,
                // then DocBlankPage = false clears blank page. Zonal OCR, patch code and barcode
                // are also set to false, which leaves page count as the only document mode. That
                // sequence triggers five wizard refreshes and five save button checks in total.
                if (value)
                {
                    this.DocBlankPage = false;
                    this.DocZonalOCR = false;
                    this.DocPatchCode = false;
                    this.DocBarcode = false;
                    m_UsingdocumentProfileInfo.DocSeparator.m_bUseHardWareSep = false;
                }

                UpdateWizardSeparation();
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocPageCount");
            }
        }

        /// <summary>
        /// Value of Batch Page Count Separator.
        /// </summary>
        public bool BatchPageCount
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bUsePageCountSep;
            }

            set
            {
                // Batch counterpart of DocPageCount; it reads and writes only the batch separator.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bUsePageCountSep = value;

                // On true, the other four batch modes and the batch hardware flag are cleared, as
                // for the document separator.
                if (value)
                {
                    this.BatchBlankPage = false;
                    this.BatchZonalOCR = false;
                    this.BatchPatchCode = false;
                    this.BatchBarcode = false;
                    m_UsingdocumentProfileInfo.BatchSeparator.m_bUseHardWareSep = false;
                }

                UpdateWizardSeparation();
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchPageCount");
            }
        }

        /// <summary>
        /// Value of Document Zonal OCR Separator.
        /// </summary>
        public bool DocZonalOCR
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrSep;
            }

            set
            {
                // Zonal OCR separation flag of the document separator in the edited profile.
                m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrSep = value;

                // Zonal OCR is exclusive with every other mode: blank page, page count, patch code
                // and barcode are cleared, along with the hardware flag.
                if (value)
                {
                    this.DocBlankPage = false;
                    this.DocPageCount = false;
                    this.DocPatchCode = false;
                    this.DocBarcode = false;
                    m_UsingdocumentProfileInfo.DocSeparator.m_bUseHardWareSep = false;
                }

                UpdateWizardSeparation();
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocZonalOCR");
            }
        }

        /// <summary>
        /// Value of Batch Zonal OCR Separator.
        /// </summary>
        public bool BatchZonalOCR
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bUseOcrSep;
            }

            set
            {
                // Batch counterpart of DocZonalOCR.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bUseOcrSep = value;

                // Clears the other four batch modes and the batch hardware flag when turned on.
                if (value)
                {
                    this.BatchBlankPage = false;
                    this.BatchPageCount = false;
                    this.BatchPatchCode = false;
                    this.BatchBarcode = false;
                    m_UsingdocumentProfileInfo.BatchSeparator.m_bUseHardWareSep = false;
                }

                UpdateWizardSeparation();
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchZonalOCR");
            }
        }

        /// <summary>
        /// Value of Document Patch Code Separator.
        /// </summary>
        public bool DocPatchCode
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bUsePatchCodeSep;
            }

            set
            {
                // Patch code separation flag of the document separator.
                m_UsingdocumentProfileInfo.DocSeparator.m_bUsePatchCodeSep = value;

                // Patch code clears blank page, page count and zonal OCR but leaves barcode alone,
                // and DocBarcode does the same in return. So patch code and barcode may both be
                // on, while blank page, page count and zonal OCR each exclude all other modes. The
                // hardware flag is cleared as with every mode.
                if (value)
                {
                    this.DocBlankPage = false;
                    this.DocPageCount = false;
                    this.DocZonalOCR = false;
                    m_UsingdocumentProfileInfo.DocSeparator.m_bUseHardWareSep = false;
                }

                UpdateWizardSeparation();
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocPatchCode");
            }
        }

        /// <summary>
        /// Value of Batch Patch Code Separator.
        /// </summary>
        public bool BatchPatchCode
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bUsePatchCodeSep;
            }

            set
            {
                // Batch counterpart of DocPatchCode.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bUsePatchCodeSep = value;

                // As with the document separator, batch barcode is not cleared here, so batch
                // patch code and batch barcode can be on together.
                if (value)
                {
                    this.BatchBlankPage = false;
                    this.BatchPageCount = false;
                    this.BatchZonalOCR = false;
                    m_UsingdocumentProfileInfo.BatchSeparator.m_bUseHardWareSep = false;
                }

                UpdateWizardSeparation();
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchPatchCode");
            }
        }

        /// <summary>
        /// Value of Document Patchcode Patch1 Separator.
        /// </summary>
        public bool DocPatchcodeTypePatch1
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch1;
            }

            set
            {
                // Patch type choices are sub-options. They only change which patch types apply, so
                // no mode is cleared and the wizard is not refreshed. They are stored even while
                // patch code separation is off.
                m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch1 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocPatchcodeTypePatch1");
            }
        }

        /// <summary>
        /// Value of Batch Patchcode Patch1 Separator.
        /// </summary>
        public bool BatchPatchcodeTypePatch1
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch1;
            }

            set
            {
                // Batch patch type flag; only the save button and notification follow the write.
                m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch1 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchPatchcodeTypePatch1");
            }
        }

        /// <summary>
        /// Value of Document Patchcode Patch2 Separator.
        /// </summary>
        public bool DocPatchcodeTypePatch2
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch2;
            }

            set
            {
                // Same pattern as Patch1: write, save button check, notification.
                m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch2 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocPatchcodeTypePatch2");
            }
        }

        /// <summary>
        /// Value of Batch Patchcode Patch2 Separator.
        /// </summary>
        public bool BatchPatchcodeTypePatch2
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch2;
            }

            set
            {
                // Batch patch type flag with the same pattern.
                m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch2 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchPatchcodeTypePatch2");
            }
        }

        /// <summary>
        /// Value of Document Patchcode Patch3 Separator.
        /// </summary>
        public bool DocPatchcodeTypePatch3
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch3;
            }

            set
            {
                // Patch type flag; independent of the other patch type flags, so any combination
                // can be selected.
                m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch3 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocPatchcodeTypePatch3");
            }
        }

        /// <summary>
        /// Value of Batch Patchcode Patch3 Separator.
        /// </summary>
        public bool BatchPatchcodeTypePatch3
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch3;
            }

            set
            {
                // Batch patch type flag; independent of its siblings.
                m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch3 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchPatchcodeTypePatch3");
            }
        }

        /// <summary>
        /// Value of Document Patchcode PatchT Separator.
        /// </summary>
        public bool DocPatchcodeTypePatchT
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatchT;
            }

            set
            {
                // Document patch type flag for PatchT, stored like the numbered types.
                m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatchT = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocPatchcodeTypePatchT");
            }
        }

        /// <summary>
        /// Value of Batch Patchcode PatchT Separator.
        /// </summary>
        public bool BatchPatchcodeTypePatchT
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatchT;
            }

            set
            {
                // Batch patch type flag for PatchT.
                m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatchT = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchPatchcodeTypePatchT");
            }
        }

        /// <summary>
        /// Value of Document Patchcode Patch4 Separator.
        /// </summary>
        public bool DocPatchcodeTypePatch4
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch4;
            }

            set
            {
                // Document patch type flag for Patch4.
                m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch4 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocPatchcodeTypePatch4");
            }
        }

        /// <summary>
        /// Value of Batch Patchcode Patch4 Separator.
        /// </summary>
        public bool BatchPatchcodeTypePatch4
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch4;
            }

            set
            {
                // Batch patch type flag for Patch4.
                m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch4 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchPatchcodeTypePatch4");
            }
        }

        /// <summary>
        /// Value of Document Patchcode Patch6 Separator.
        /// </summary>
        public bool DocPatchcodeTypePatch6
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch6;
            }

            set
            {
                // Document patch type flag for Patch6.
                m_UsingdocumentProfileInfo.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch6 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocPatchcodeTypePatch6");
            }
        }

        /// <summary>
        /// Value of Batch Patchcode Patch6 Separator.
        /// </summary>
        public bool BatchPatchcodeTypePatch6
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch6;
            }

            set
            {
                // Batch patch type flag for Patch6.
                m_UsingdocumentProfileInfo.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch6 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchPatchcodeTypePatch6");
            }
        }

        /// <summary>
        /// Get and Set Value of TWAIN IsPatchCodeTWAIN.
        /// </summary>
        public bool IsPatchCodeTWAIN
        {
            get
            {
                return this.isPatchCodeTWAIN;
            }

            set
            {
                // Set by the constructor from the driver type. The setter touches neither the
                // profile nor the save button; it only notifies.
                this.isPatchCodeTWAIN = value;
                this.OnPropertyChanged("IsPatchCodeTWAIN");
            }
        }

        /// <summary>
        /// Value of Document Patch Code Eliminated By Cutting Separator.
        /// </summary>
        public bool DocDelectPatchCode
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bRemovePatchCodeSep;
            }

            set
            {
                // Independent of whether patch code separation is on; only the save button check
                // follows.
                m_UsingdocumentProfileInfo.DocSeparator.m_bRemovePatchCodeSep = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocDelectPatchCode");
            }
        }

        /// <summary>
        /// Value of Batch Patch Code Eliminated By Cutting Separator.
        /// </summary>
        public bool BatchDelectPatchCode
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bRemovePatchCodeSep;
            }

            set
            {
                // Batch counterpart; also independent of the batch patch code mode.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bRemovePatchCodeSep = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchDelectPatchCode");
            }
        }

        /// <summary>
        /// Value of Enabled Driver Software Patch Code.
        /// </summary>
        public bool EnabledDriverSoftWarePatchCode
        {
            get
            {
                // Runs the constructor's ISIS test on every read. There is no setter and no change
                // notification, so a binding sees a driver change only when it reads the value
                // again.
                if (Util.Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.ISIS)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Value of Document Barcode Separator.
        /// </summary>
        public bool DocBarcode
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep;
            }

            set
            {
                // Barcode separation flag of the document separator.
                m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep = value;

                // Barcode clears blank page, page count and zonal OCR plus the hardware flag, but
                // leaves patch code as it is, mirroring DocPatchCode.
                if (value)
                {
                    this.DocBlankPage = false;
                    this.DocPageCount = false;
                    this.DocZonalOCR = false;
                    m_UsingdocumentProfileInfo.DocSeparator.m_bUseHardWareSep = false;
                }

                UpdateWizardSeparation();
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcode");
            }
        }

        /// <summary>
        /// Value of Batch Barcode Separator.
        /// </summary>
        public bool BatchBarcode
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep;
            }

            set
            {
                // Batch counterpart of DocBarcode.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep = value;

                // Batch patch code is left unchanged here, so batch barcode and batch patch code
                // can be on together.
                if (value)
                {
                    this.BatchBlankPage = false;
                    this.BatchPageCount = false;
                    this.BatchZonalOCR = false;
                    m_UsingdocumentProfileInfo.BatchSeparator.m_bUseHardWareSep = false;
                }

                UpdateWizardSeparation();
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcode");
            }
        }

        /// <summary>
        /// Value of Document Blank Page Eliminated By Cutting Separator.
        /// </summary>
        public bool DocDelectBlankPage
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bRemoveBlankPageSep;
            }

            set
            {
                // Removal flag for blank page separators; it is stored regardless of whether blank
                // page separation is on.
                m_UsingdocumentProfileInfo.DocSeparator.m_bRemoveBlankPageSep = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocDelectBlankPage");
            }
        }

        /// <summary>
        /// Value of Batch Blank Page Eliminated By Cutting Separator.
        /// </summary>
        public bool BatchDelectBlankPage
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bRemoveBlankPageSep;
            }

            set
            {
                // Batch counterpart; only the save button check follows the write.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bRemoveBlankPageSep = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchDelectBlankPage");
            }
        }

        /// <summary>
        /// Value of Document Page Count Separator Number.
        /// </summary>
        public Int16 DocPageCountNum
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_sPageCountSepNumber;
            }

            set
            {
                // Stored as given with no range check here. The Int16 type limits it to
                // -32768..32767, so zero and negative counts reach the profile unchanged.
                m_UsingdocumentProfileInfo.DocSeparator.m_sPageCountSepNumber = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocPageCountNum");
            }
        }

        /// <summary>
        /// Value of Batch Page Count Separator Number.
        /// </summary>
        public Int16 BatchPageCountNum
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_sPageCountSepNumber;
            }

            set
            {
                // Batch page count value, stored unchecked like the document one.
                m_UsingdocumentProfileInfo.BatchSeparator.m_sPageCountSepNumber = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchPageCountNum");
            }
        }

        /// <summary>
        /// Value of checkbox Document Ocr Use Field.
        /// </summary>
        public bool DocOcrUseField
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrField;
            }

            set
            {
                // Checkbox state only; the OCR field ID and the displayed field name are not
                // changed by this setter.
                m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrField = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocOcrUseField");
            }
        }

        /// <summary>
        /// Value of checkbox Batch Ocr Use Field.
        /// </summary>
        public bool BatchOcrUseField
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bUseOcrField;
            }

            set
            {
                // Batch counterpart; does not touch the batch OCR field ID or name.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bUseOcrField = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchOcrUseField");
            }
        }

        /// <summary>
        /// Value of Document Zonal OCR Separator.
        /// </summary>
        public string DocOcrValue
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_strOcrValue;
            }

            set
            {
                // The text is stored as given, including null or empty, with no validation here.
                m_UsingdocumentProfileInfo.DocSeparator.m_strOcrValue = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocOcrValue");
            }
        }

        /// <summary>
        /// Value of Batch Zonal OCR Separator.
        /// </summary>
        public string BatchOcrValue
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrValue;
            }

            set
            {
                // Batch OCR text, stored unvalidated like the document one.
                m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrValue = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchOcrValue");
            }
        }

        /// <summary>
        /// Value of Document Zonal OCR Eliminated By Cutting Separator.
        /// </summary>
        public bool DocDelectZonalOCR
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bRemoveOcrSep;
            }

            set
            {
                // Removal flag for zonal OCR separators; independent of whether zonal OCR
                // separation is on.
                m_UsingdocumentProfileInfo.DocSeparator.m_bRemoveOcrSep = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocDelectZonalOCR");
            }
        }

        /// <summary>
        /// Value of Batch Zonal OCR Eliminated By Cutting Separator.
        /// </summary>
        public bool BatchDelectZonalOCR
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bRemoveOcrSep;
            }

            set
            {
                // Batch counterpart of DocDelectZonalOCR.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bRemoveOcrSep = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchDelectZonalOCR");
            }
        }

        /// <summary>
        /// Value of Document Separator barcode Type UPC.
        /// </summary>
        public bool DocBarcodeTypeUPC
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeUpcEanJan;
            }

            set
            {
                // Barcode symbology flags work like the patch types: they are sub-options that
                // only trigger the save button check and notification, whether or not barcode
                // separation is on. This one maps to the profile's IsBarcodeTypeUpcEanJan flag.
                m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeUpcEanJan = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeTypeUPC");
            }
        }

        /// <summary>
        /// Value of Batch Separator barcode Type UPC.
        /// </summary>
        public bool BatchBarcodeTypeUPC
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeUpcEanJan;
            }

            set
            {
                // Batch UPC flag, also backed by IsBarcodeTypeUpcEanJan.
                m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeUpcEanJan = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeTypeUPC");
            }
        }

        /// <summary>
        /// Value of Document Separator barcode Type CODE39.
        /// </summary>
        public bool DocBarcodeTypeCode39
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeCode39;
            }

            set
            {
                // Document symbology flag; independent of the other barcode type flags, so several
                // types may be selected at once.
                m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeCode39 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeTypeCode39");
            }
        }

        /// <summary>
        /// Value of Batch Separator barcode Type CODE39.
        /// </summary>
        public bool BatchBarcodeTypeCode39
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeCode39;
            }

            set
            {
                // Batch Code39 flag.
                m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeCode39 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeTypeCode39");
            }
        }

        /// <summary>
        /// Value of Document Separator barcode Type CODE128.
        /// </summary>
        public bool DocBarcodeTypeCode128
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeCode128;
            }

            set
            {
                // Document Code128 flag.
                m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeCode128 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeTypeCode128");
            }
        }

        /// <summary>
        /// Value of Batch Separator barcode Type CODE128.
        /// </summary>
        public bool BatchBarcodeTypeCode128
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeCode128;
            }

            set
            {
                // Batch Code128 flag.
                m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeCode128 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeTypeCode128");
            }
        }

        /// <summary>
        /// Value of Document Separator barcode Type CODABAR.
        /// </summary>
        public bool DocBarcodeTypeCodabar
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeCodabar;
            }

            set
            {
                // Document Codabar flag.
                m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeCodabar = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeTypeCodabar");
            }
        }

        /// <summary>
        /// Value of Batch Separator barcode Type CODABAR.
        /// </summary>
        public bool BatchBarcodeTypeCodabar
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeCodabar;
            }

            set
            {
                // Batch Codabar flag.
                m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeCodabar = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeTypeCodabar");
            }
        }

        /// <summary>
        /// Value of Document Separator barcode Type ITF.
        /// </summary>
        public bool DocBarcodeTypeITF
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeITF;
            }

            set
            {
                // Document ITF flag.
                m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeITF = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeTypeITF");
            }
        }

        /// <summary>
        /// Value of Batch Separator barcode Type ITF.
        /// </summary>
        public bool BatchBarcodeTypeITF
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeITF;
            }

            set
            {
                // Batch ITF flag.
                m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeITF = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeTypeITF");
            }
        }

        /// <summary>
        /// Value of Document Separator barcode Type PDF417.
        /// </summary>
        public bool DocBarcodeTypePDF417
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypePDF417;
            }

            set
            {
                // Document PDF417 flag; it is written even though Is2DBarcodeInstall always
                // reports false.
                m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypePDF417 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeTypePDF417");
            }
        }

        /// <summary>
        /// Value of Batch Separator barcode Type PDF417.
        /// </summary>
        public bool BatchBarcodeTypePDF417
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypePDF417;
            }

            set
            {
                // Batch PDF417 flag.
                m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypePDF417 = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeTypePDF417");
            }
        }

        /// <summary>
        /// Value of Document Separator barcode Type QRCode.
        /// </summary>
        public bool DocBarcodeTypeQRCode
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeQRCode;
            }

            set
            {
                // Document QRCode flag.
                m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeQRCode = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeTypeQRCode");
            }
        }

        /// <summary>
        /// Value of Batch Separator barcode Type QRCode.
        /// </summary>
        public bool BatchBarcodeTypeQRCode
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeQRCode;
            }

            set
            {
                // Batch QRCode flag.
                m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeQRCode = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeTypeQRCode");
            }
        }

        /// <summary>
        /// Value of Document Separator barcode Type DataMatrix.
        /// </summary>
        public bool DocBarcodeTypeBarcodeDataMatrix
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeDataMatrix;
            }

            set
            {
                // The property name (DocBarcodeTypeBarcodeDataMatrix) differs from the profile
                // flag it maps to (IsBarcodeTypeDataMatrix), so bindings must use the property
                // name.
                m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeDataMatrix = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeTypeBarcodeDataMatrix");
            }
        }

        /// <summary>
        /// Value of Batch Separator barcode Type DataMatrix.
        /// </summary>
        public bool BatchBarcodeTypeBarcodeDataMatrix
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeDataMatrix;
            }

            set
            {
                // Batch DataMatrix flag, with the same naming difference.
                m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeDataMatrix = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeTypeBarcodeDataMatrix");
            }
        }

        /// <summary>
        /// Value of Document Separator barcode Type AztecCode.
        /// </summary>
        public bool DocBarcodeTypeBarcodeAztecCode
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeAztecCode;
            }

            set
            {
                // Document AztecCode flag; it is written even though Is2DBarcodeAztecCodeInstall
                // always reports false.
                m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.IsBarcodeTypeAztecCode = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeTypeBarcodeAztecCode");
            }
        }

        /// <summary>
        /// Value of Batch Separator barcode Type AztecCode.
        /// </summary>
        public bool BatchBarcodeTypeBarcodeAztecCode
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeAztecCode;
            }

            set
            {
                // Batch AztecCode flag.
                m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.IsBarcodeTypeAztecCode = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeTypeBarcodeAztecCode");
            }
        }

        /// <summary>
        /// Value of Document Barcode Eliminated By Cutting Separator.
        /// </summary>
        public bool DocDelectBarCode
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bRemoveBarcodeSep;
            }

            set
            {
                // Removal flag for barcode separators; independent of the barcode mode itself.
                m_UsingdocumentProfileInfo.DocSeparator.m_bRemoveBarcodeSep = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocDelectBarCode");
            }
        }

        /// <summary>
        /// Value of Batch Barcode Eliminated By Cutting Separator.
        /// </summary>
        public bool BatchDelectBarCode
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bRemoveBarcodeSep;
            }

            set
            {
                // Batch counterpart of DocDelectBarCode.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bRemoveBarcodeSep = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchDelectBarCode");
            }
        }

        /// <summary>
        /// Value of checkbox Document Barcode Use Field.
        /// </summary>
        public bool DocBarcodeUseField
        {
            get
            {
                return m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeField;
            }

            set
            {
                // Checkbox state only; the barcode field ID in the profile is not changed here.
                m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeField = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeUseField");
            }
        }

        /// <summary>
        /// Value of checkbox Batch Barcode Use Field.
        /// </summary>
        public bool BatchBarcodeUseField
        {
            get
            {
                return m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeField;
            }

            set
            {
                // Batch counterpart; leaves the batch barcode field ID as it is.
                m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeField = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeUseField");
            }
        }

        /// <summary>
        /// Value of Is2DBarcodeInstall.
        /// </summary>
        public bool Is2DBarcodeInstall
        {
            get
            {
                // Constant false, with no setter or notification, so anything bound to it stays in
                // its false state.
                return false;
            }
        }

        /// <summary>
        /// Value of Is2DBarcodeAztecCodeInstall.
        /// </summary>
        public bool Is2DBarcodeAztecCodeInstall
        {
            get
            {
                // Constant false, like Is2DBarcodeInstall.
                return false;
            }
        }

        /// <summary>
        /// Value of Is2DBarcodeInstallMessageShow.
        /// </summary>
        public bool Is2DBarcodeInstallMessageShow
        {
            get
            {
                // Constant false; nothing in this class changes it.
                return false;
            }
        }

        /// <summary>
        /// Value of Document Separator barcode Field Name.
        /// </summary>
        public string DocBarcodeFieldName
        {
            get
            {
                // Filled by the constructor from the field list, or StrConfigUseNone when no field
                // matched.
                return m_strDocBarcodeFieldName;
            }

            set
            {
                // Only the display string held here changes; the separator's field ID in the
                // profile is left as it was. The save button check receives the two profiles and
                // the button state, not this string.
                m_strDocBarcodeFieldName = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocBarcodeFieldName");
            }
        }

        /// <summary>
        /// Value of Batch Separator barcode Field Name.
        /// </summary>
        public string BatchBarcodeFieldName
        {
            get
            {
                return m_strBatchBarcodeFieldName;
            }

            set
            {
                // Display string only; the batch barcode field ID in the profile is not updated.
                m_strBatchBarcodeFieldName = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchBarcodeFieldName");
            }
        }

        /// <summary>
        /// Value of Document Separator OCR Field Name.
        /// </summary>
        public string DocOcrFieldName
        {
            get
            {
                return m_strDocOcrFieldName;
            }

            set
            {
                // Display string only; the document OCR field ID is not updated.
                m_strDocOcrFieldName = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("DocOcrFieldName");
            }
        }

        /// <summary>
        /// Value of Batch Separator OCR Field Name.
        /// </summary>
        public string BatchOcrFieldName
        {
            get
            {
                // Backed by m_strBatchOcrField, whose name lacks the Name suffix used by the other
                // three backing fields.
                return m_strBatchOcrField;
            }

            set
            {
                // Display string only; the batch OCR field ID is not updated.
                m_strBatchOcrField = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("BatchOcrFieldName");
            }
        }

        /// <summary>
        /// Value of Setting ShowSeparationScan.
        /// </summary>
        public System.Windows.Visibility ShowSeparationScan
        {
            get
            {
                return this.showSeparationScan;
            }

            set
            {
                // Switching the scan area also runs the save button check, although visibility is
                // not part of either profile.
                this.showSeparationScan = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ShowSeparationScan");
            }
        }


        /// <summary>
        /// Value of Setting ShowSeparationSettings.
        /// </summary>
        public System.Windows.Visibility ShowSeparationSettings
        {
            get
            {
                // Its backing field has no initializer, so it starts as Visibility.Visible, the
                // enum's zero value. The settings panel therefore starts shown while the scan area
                // starts Collapsed.
                return showSeparationSettings;
            }

            set
            {
                // Also runs the save button check when the panel changes.
                this.showSeparationSettings = value;
                this.UpdateToolSaveButtonEnable();
                this.OnPropertyChanged("ShowSeparationSettings");
            }
        }

        /// <summary>
        /// Defaults to Visible; only the ShowSeparationSettings setter changes it.
        /// </summary>
        private System.Windows.Visibility showSeparationSettings;
        /// <summary>
        /// Value of BtnDocOcrScanRectSettingSetting.
        /// </summary>
        public System.Windows.Input.ICommand BtnDocOcrScanRectSettingSetting
        {
            get
            {
                // Each read of this property builds a new RelayCommand and stores it in the shared
                // _Command field, which the other command getters overwrite too. The binding keeps
                // the instance returned here.
                this._Command = new RelayCommand(
                    (param) =>
                    {
                        // The editor receives the edited profile itself, so rectangle changes made
                        // in it land in the same object this view model edits. Here the target is
                        // the document separator with zonal OCR.
                        View.UIParts.ConfigScanRectSetting model = new View.UIParts.ConfigScanRectSetting(m_UsingdocumentProfileInfo, DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR, DocumentTypeBean.SEPARATION_TYPE.ZONEOCR);
                        // ScanRectView keeps only the editor from the latest execution.
                        this.ScanRectView = model;
                        // Each execution adds another editor to the view's scan area, and this
                        // view model removes none of them.
                        this.view.SeparationScan.Children.Add(model);
                        // The settings panel is hidden before the scan area is shown; each of
                        // these setters runs the save button check.
                        this.ShowSeparationSettings = System.Windows.Visibility.Collapsed;
                        this.ShowSeparationScan = System.Windows.Visibility.Visible;
                        // One more check once the editor is in place.
                        this.UpdateToolSaveButtonEnable();
                    }
                    );

                return _Command;
            }
        }

        /// <summary>
        /// Value of BtnDocBarcodeScanRectSettingSetting.
        /// </summary>
        public System.Windows.Input.ICommand BtnDocBarcodeScanRectSettingSetting
        {
            get
            {
                // Rebuilt on every read, like the OCR command, and overwrites the shared _Command.
                this._Command = new RelayCommand(
                    (param) =>
                    {
                        // Same flow as the OCR command, but the editor targets the document
                        // separator's barcode area.
                        View.UIParts.ConfigScanRectSetting model = new View.UIParts.ConfigScanRectSetting(m_UsingdocumentProfileInfo, DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR, DocumentTypeBean.SEPARATION_TYPE.BARCODE);
                        this.ScanRectView = model;
                        // Adds this editor alongside any earlier ones in the scan area.
                        this.view.SeparationScan.Children.Add(model);
                        this.ShowSeparationSettings = System.Windows.Visibility.Collapsed;
                        this.ShowSeparationScan = System.Windows.Visibility.Visible;
                        this.UpdateToolSaveButtonEnable();
                    }
                    );

                return _Command;
            }
        }

        /// <summary>
        /// Value of BtnBatchOcrScanRectSettingSetting.
        /// </summary>
        public System.Windows.Input.ICommand BtnBatchOcrScanRectSettingSetting
        {
            get
            {
                // Rebuilt on every read and stored in the shared _Command.
                this._Command = new RelayCommand(
                    (param) =>
                    {
                        // Batch separator with zonal OCR; the rest matches the document commands.
                        View.UIParts.ConfigScanRectSetting model = new View.UIParts.ConfigScanRectSetting(m_UsingdocumentProfileInfo, DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR, DocumentTypeBean.SEPARATION_TYPE.ZONEOCR);
                        this.ScanRectView = model;
                        this.view.SeparationScan.Children.Add(model);
                        // Swaps panels the same way: settings hidden, then the scan area shown.
                        this.ShowSeparationSettings = System.Windows.Visibility.Collapsed;
                        this.ShowSeparationScan = System.Windows.Visibility.Visible;
                        this.UpdateToolSaveButtonEnable();
                    }
                    );

                return _Command;
            }
        }

        /// <summary>
        /// Value of BtnBatchBarcodeScanRectSettingSetting.
        /// </summary>
        public System.Windows.Input.ICommand BtnBatchBarcodeScanRectSettingSetting
        {
            get
            {
                // Rebuilt on every read and stored in the shared _Command.
                this._Command = new RelayCommand(
                    (param) =>
                    {
                        // Batch separator with barcode; the last of the four editor variants.
                        View.UIParts.ConfigScanRectSetting model = new View.UIParts.ConfigScanRectSetting(m_UsingdocumentProfileInfo, DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR, DocumentTypeBean.SEPARATION_TYPE.BARCODE);
                        this.ScanRectView = model;
                        this.view.SeparationScan.Children.Add(model);
                        // Same panel swap and save button checks as the other editor commands.
                        this.ShowSeparationSettings = System.Windows.Visibility.Collapsed;
                        this.ShowSeparationScan = System.Windows.Visibility.Visible;
                        this.UpdateToolSaveButtonEnable();
                    }
                    );

                return _Command;
            }
        }

        /// <summary>
        /// Value of StopScan.
        /// </summary>
        public System.Windows.Input.ICommand StopScanCommand
        {
            get
            {
                // Also rebuilt on every read; its action just calls ScanStop.
                this._Command = new RelayCommand(
                    (param) =>
                    {
                        this.ScanStop();
                    }
                    );

                return _Command;
            }
        }

        /// <summary>
        /// Description of TestString.
        /// </summary>
        public string TestString
        {
            get
            {
                return _testString;
            }
            set
            {
                // Plain notifying property; it does not touch the profile or the save button.
                _testString = value;
                this.OnPropertyChanged("TestString");
            }
        }
        /// <summary>
        /// Description of StringMaxWidth.
        /// </summary>
        public double StringMaxWidth
        {
            get
            {
                return stringMaxWidth;
            }
            set
            {
                // Plain notifying property with no range check and no save button check.
                stringMaxWidth = value;
                this.OnPropertyChanged("StringMaxWidth");
            }
        }
        public System.Windows.Visibility BackgroudShow
        {
            get
            {
                return backgroudShow;
            }
            set
            {
                // Plain notifying property; its backing field starts Collapsed.
                backgroudShow = value;
                OnPropertyChanged("BackgroudShow");
            }
        }


        #endregion Other

        /// <summary>
        /// Updates the enabled state of the tool bar save button.
        /// </summary>
        private void UpdateToolSaveButtonEnable()
        {
            // A no-op when the view is gone. Otherwise the helper gets the saved profile, the
            // edited profile and the button's current state, and its result becomes the new state.
            if (this.view != null)
            {
                // The button's current enabled state is passed in, so the result may depend on it
                // as well as on the profile comparison.
                this.view.ToolButtonView.SaveButton.IsEnabled = Util.Utilities.Instance.IsDocumentTypeModify(m_ReadOnlydocumentProfile, m_UsingdocumentProfileInfo, this.view.ToolButtonView.SaveButton.IsEnabled);
            }
        }

        /// <summary>
        /// Updates the separation display of the wizard panel.
        /// </summary>
        private void UpdateWizardSeparation()
        {
            // Both the view and its wizard view model must exist; if either is missing, the wizard
            // is not refreshed.
            if (this.view != null && this.view.WizardPanelView.VM != null)
            {
                // The whole edited profile is passed, so the wizard reflects every mode flag,
                // including those cleared by the exclusion rules.
                this.view.WizardPanelView.VM.UpdateWizardSeparation(m_UsingdocumentProfileInfo);
            }
        }

        /// <summary>
        /// ScanStop of ScanStop.
        /// </summary>
        private void ScanStop()
        {
            // Start and end are logged around the stop request.
            Proc.Interface.Utilities.LoggerPSC.Default.Debug("ConfigSeparationSettingViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":Start");
            // The stop button is disabled before cancelling, but only when the view is still
            // alive. The cancel request below is sent either way.
            if (view != null)
                ((View.ConfigSeparationSettingView)this.view).buttonStop.IsEnabled = false;
            // Cancellation goes through the shared utilities instance and does not read this view
            // model's state.
            Util.Utilities.Instance.ConfigCancelScan();
            Proc.Interface.Utilities.LoggerPSC.Default.Debug("ConfigSeparationSettingViewModel " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
        }
        /// <summary>
        /// Value of Is UseField Visibility.
        /// </summary>
        public bool IsUseFieldShow
        {
            get
            {
                // Evaluated on each read with no change notification; it runs the same test as
                // IsBatchSepShow, so the two always agree.
                return TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.IsPSCProVersion();
            }
        }

        /// <summary>
        /// Value of Is BatchSep Visibility.
        /// </summary>
        public bool IsBatchSepShow
        {
            get
            {
                // Same check as IsUseFieldShow; re-read on each access, with no notification when
                // it changes.
                return TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.IsPSCProVersion();
            }
        }
        #endregion Properties
    }
}
