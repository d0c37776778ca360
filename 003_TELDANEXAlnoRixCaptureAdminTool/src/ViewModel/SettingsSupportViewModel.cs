/*
 * Presents the support contact details and a set of log-output checkboxes for one page of the
 * admin tool's settings. The contact strings are copied from Utilities.ReadOnlySettings once, at
 * construction, and after that live only in this view model's fields. Each checkbox setter writes
 * its value into the shared Utilities.m_PSCSettings object, asks the view's Save button to
 * re-evaluate its enabled state, and then raises PropertyChanged. The view is held weakly and may
 * be absent; when it is, the Save-button step does nothing. A reset command clears every checkbox
 * through those same setters.
 */
namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using TELDANEX.AlnoRix.Capture.AdminTool.View;
    using TELDANEX.AlnoRix.Capture.AdminTool.Util;

    /// <summary>
    /// View model for SettingsSupportView; the OnPropertyChanged calls below go through the
    /// WorkspaceViewModel base.
    /// </summary>
    public class SettingsSupportViewModel : WorkspaceViewModel
    {
        public bool m_bIsSaveButtonIsEnable = false;

        /// <summary>
        /// WeakReference to view associated with this ViewModel
        /// </summary>
        private WeakReference _viewHolder;

    	/// <summary>
    	/// Backing fields for the contact-information text boxes. They start empty and are filled
    	/// by the bool constructor; their setters never write back to any settings object.
    	/// </summary>
    	private string _tbxKnowledgeBase = string.Empty;
    	private string _tbxUserForum = string.Empty;
    	private string _tbxTutorials = string.Empty;
    	private string _tbxSales = string.Empty;
    	private string _tbxAddress = string.Empty;
    	private string _tbxTechnicalAssistance = string.Empty;
    	private string _tbxFax = string.Empty;
    	private string _tbxWebsite = string.Empty;
    	private string _tbxEmail = string.Empty;

        /// <summary>
        /// Backing fields for the log checkboxes. All of them start false, and the matching
        /// m_PSCSettings flag is written only when the property setter runs.
        /// </summary>
        private bool ckbDisplayedmessagesSelected = false;
        private bool ckbSelectedLogEventsSelected = false;
        private bool ckbScanningSelected = false;
        private bool ckbPageRemovalSelected = false;
        private bool ckbPaperJamSelected = false;
        private bool ckbMultifeedSelected = false;
        private bool ckbOtherErrorsSelected = false;
        private bool ckbStartScanSelected = false;
        private bool ckbEndScanSelected = false;
        private bool ckbStartQCSelected = false;
        private bool ckbEndQCSelected = false;
        private bool ckbStartIndexingSelected = false;
        private bool ckbEndIndexingSelected = false;
        private bool ckbStartReleaseSelected = false;
        private bool ckbEndReleaseSelected = false;
        private bool ckbCreatedBatchSelected = false;

        /// <summary>
        /// Fills the contact fields through their property setters, so each one raises
        /// PropertyChanged. The checkbox fields stay false. No view can be attached yet, so nothing
        /// here touches the Save button.
        /// </summary>
        public SettingsSupportViewModel(bool isSaveButtonIsEnable)
        {
            // Keeps the caller's flag in the public field; the Save button itself is not changed
            // here.
            this.m_bIsSaveButtonIsEnable = isSaveButtonIsEnable;
            // Reads from Utilities.ReadOnlySettings, which is a separate object from the
            // m_PSCSettings that the checkbox setters write.
            this.TbxKnowledgeBase = Utilities.ReadOnlySettings.m_strKnowledgeBase;
            this.TbxUserForum = Utilities.ReadOnlySettings.m_strUserForum;
            this.TbxTutorials = Utilities.ReadOnlySettings.m_strTutorials;
            this.TbxSales = Utilities.ReadOnlySettings.m_strSales;

            this.TbxAddress = Utilities.ReadOnlySettings.m_strAddress;
            this.TbxTechnicalAssistance = Utilities.ReadOnlySettings.m_strTechnicalAssistance;
            this.TbxFax = Utilities.ReadOnlySettings.m_strFax;
            this.TbxWebsite = Utilities.ReadOnlySettings.m_Website;
            this.TbxEmail = Utilities.ReadOnlySettings.m_strEmail;
        }

        /// <summary>
        /// Returns null when no view has been set or when the view has been garbage-collected, so
        /// callers must check for null. Setting null drops the reference.
        /// </summary>
        public SettingsSupportView view
        {
            get
            {
                // IsAlive is tested first so that a collected target is reported as null instead
                // of being read.
                if ((_viewHolder == null) || (_viewHolder.IsAlive == false))

                    return null;

                // The as-cast also gives null if the stored object is not a SettingsSupportView.
                return _viewHolder.Target as SettingsSupportView;
            }

            set
            {
                // Assigning null clears the holder instead of wrapping null, which keeps the
                // getter's first null test meaningful.
                if (value == null)

                    _viewHolder = null;

                else

                    _viewHolder = new WeakReference(value);
            }
        }

		public SettingsSupportViewModel(SettingsGeneralView _view)
		{
		
		}

        /// <summary>
        /// Generals must write to log-file check Displayed messages
        /// </summary>
        public bool CkbDisplayedmessagesSelected
        {
            get
            {
                return ckbDisplayedmessagesSelected;
            }

            set
            {
                // The order matters. The field and the settings flag are both updated before
                // UpdateToolSaveButtonEnable runs, so the Save-button check sees settings that
                // already hold the new value. PropertyChanged is raised last. Every checkbox
                // setter below repeats this four-step order.
                ckbDisplayedmessagesSelected = value;
                // Writes to the shared m_PSCSettings instance, so other code reading that object
                // sees the change, separately from the copy kept in the field above.
                Utilities.m_PSCSettings.m_bOutPutMessageLog = ckbDisplayedmessagesSelected;
                UpdateToolSaveButtonEnable();
                // There is no equality check. Assigning the same value again still rewrites the
                // flag, re-runs the Save-button check and raises PropertyChanged.
                OnPropertyChanged("CkbDisplayedmessagesSelected");
            }
        }

        /// <summary>
        /// Generals must write to log-file check Selected Log Events
        /// </summary>
        public bool CkbSelectedLogEventsSelected
        {
            get
            {
                return ckbSelectedLogEventsSelected;
            }

            set
            {
                // Selected log events writes m_bOutPutEventLog, while Displayed messages writes
                // m_bOutPutMessageLog. These are separate flags, and neither setter changes the
                // other.
                ckbSelectedLogEventsSelected = value;
                Utilities.m_PSCSettings.m_bOutPutEventLog = ckbSelectedLogEventsSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbSelectedLogEventsSelected");
            }
        }

        /// <summary>
        /// Scanning
        /// </summary>
        public bool CkbScanningSelected
        {
            get
            {
                return ckbScanningSelected;
            }

            set
            {
                ckbScanningSelected = value;
                Utilities.m_PSCSettings.m_bOutPutScanEventLog = ckbScanningSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbScanningSelected");
            }
        }

        /// <summary>
        /// Page removed
        /// </summary>
        public bool CkbPageRemovalSelected
        {
            get
            {
                return ckbPageRemovalSelected;
            }

            set
            {
                ckbPageRemovalSelected = value;
                // The page-removal checkbox drives the page-deleted flag. Property names and
                // settings names differ here, so match them by the assignment, not by the name.
                Utilities.m_PSCSettings.m_bOutPutPageDeletedEventLog = ckbPageRemovalSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbPageRemovalSelected");
            }
        }

        /// <summary>
        /// Paper jam
        /// </summary>
        public bool CkbPaperJamSelected
        {
            get
            {
                return ckbPaperJamSelected;
            }

            set
            {
                ckbPaperJamSelected = value;
                Utilities.m_PSCSettings.m_bOutPutJamEventLog = ckbPaperJamSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbPaperJamSelected");
            }
        }

        /// <summary>
        /// Multifeed
        /// </summary>
        public bool CkbMultifeedSelected
        {
            get
            {
                return ckbMultifeedSelected;
            }

            set
            {
                ckbMultifeedSelected = value;
                Utilities.m_PSCSettings.m_bOutPutMultifeedEventLog = ckbMultifeedSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbMultifeedSelected");
            }
        }

        /// <summary>
        /// Other errors
        /// </summary>
        public bool CkbOtherErrorsSelected
        {
            get
            {
                return ckbOtherErrorsSelected;
            }

            set
            {
                ckbOtherErrorsSelected = value;
                Utilities.m_PSCSettings.m_bOutPutOtherErrorLogEvent = ckbOtherErrorsSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbOtherErrorsSelected");
            }
        }

        /// <summary>
        /// Start scan
        /// </summary>
        public bool CkbStartScanSelected
        {
            get
            {
                return ckbStartScanSelected;
            }

            set
            {
                // Each start flag and its end flag are independent; setting one never changes its
                // pair.
                ckbStartScanSelected = value;
                Utilities.m_PSCSettings.m_bOutPutStartScanLog = ckbStartScanSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbStartScanSelected");
            }
        }

        /// <summary>
        /// End scan
        /// </summary>
        public bool CkbEndScanSelected
        {
            get
            {
                return ckbEndScanSelected;
            }

            set
            {
                ckbEndScanSelected = value;
                Utilities.m_PSCSettings.m_bOutPutEndScanLog = ckbEndScanSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbEndScanSelected");
            }
        }

        /// <summary>
        /// Start QC
        /// </summary>
        public bool CkbStartQCSelected
        {
            get
            {
                return ckbStartQCSelected;
            }

            set
            {
                ckbStartQCSelected = value;
                Utilities.m_PSCSettings.m_bOutPutStartQCLog = ckbStartQCSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbStartQCSelected");
            }
        }

        /// <summary>
        /// End QC
        /// </summary>
        public bool CkbEndQCSelected
        {
            get
            {
                return ckbEndQCSelected;
            }

            set
            {
                ckbEndQCSelected = value;
                Utilities.m_PSCSettings.m_bOutPutEndQCLog = ckbEndQCSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbEndQCSelected");
            }
        }

        /// <summary>
        /// start indexing
        /// </summary>
        public bool CkbStartIndexingSelected
        {
            get
            {
                return ckbStartIndexingSelected;
            }

            set
            {
                ckbStartIndexingSelected = value;
                Utilities.m_PSCSettings.m_bOutPutStartIndexingLog = ckbStartIndexingSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbStartIndexingSelected");
            }
        }

        /// <summary>
        /// End indexing
        /// </summary>
        public bool CkbEndIndexingSelected
        {
            get
            {
                return ckbEndIndexingSelected;
            }

            set
            {
                ckbEndIndexingSelected = value;
                Utilities.m_PSCSettings.m_bOutPutEndIndexingLog = ckbEndIndexingSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbEndIndexingSelected");
            }
        }

        /// <summary>
        /// Start release
        /// </summary>
        public bool CkbStartReleaseSelected
        {
            get
            {
                return ckbStartReleaseSelected;
            }

            set
            {
                ckbStartReleaseSelected = value;
                Utilities.m_PSCSettings.m_bOutPutStartReleaseLog = ckbStartReleaseSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbStartReleaseSelected");
            }
        }

        /// <summary>
        /// End release
        /// </summary>
        public bool CkbEndReleaseSelected
        {
            get
            {
                return ckbEndReleaseSelected;
            }

            set
            {
                ckbEndReleaseSelected = value;
                Utilities.m_PSCSettings.m_bOutPutEndReleaseLog = ckbEndReleaseSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbEndReleaseSelected");
            }
        }

        /// <summary>
        /// Created batch
        /// </summary>
        public bool CkbCreatedBatchSelected
        {
            get
            {
                return ckbCreatedBatchSelected;
            }

            set
            {
                // Like every checkbox above, this one is cleared by DefaultButtonBrowseDown only
                // because it is listed there. A new checkbox must be added to that list as well.
                ckbCreatedBatchSelected = value;
                Utilities.m_PSCSettings.m_bOutPutCreatedBatchLog = ckbCreatedBatchSelected;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CkbCreatedBatchSelected");
            }
        }

        /// <summary>
		/// TbxKnowledgeBase Property
		/// </summary>
        public string TbxKnowledgeBase
		{
			get { return _tbxKnowledgeBase; }
			// Text-box setters only store the value and notify. Edits never reach m_PSCSettings or
			// ReadOnlySettings, and they do not call UpdateToolSaveButtonEnable.
			set
            {
				_tbxKnowledgeBase = value;
				OnPropertyChanged("TbxKnowledgeBase");
			}
		}

        /// <summary>
		/// TbxUserForum Property
		/// </summary>
        public string TbxUserForum
    	{
			get { return _tbxUserForum; }
			set
            {
				_tbxUserForum = value;
				OnPropertyChanged("TbxUserForum");
			}
		}

        /// <summary>
		/// TbxTutorials Property
		/// </summary>
        public string TbxTutorials
    	{
			get { return _tbxTutorials; }
			set
            {
				_tbxTutorials = value;
				OnPropertyChanged("TbxTutorials");
			}
		}

        /// <summary>
		/// TbxSales Property
		/// </summary>
        public string TbxSales
		{
			get { return _tbxSales; }
			set
            {
				_tbxSales = value;
				OnPropertyChanged("TbxSales");
			}
		}

        /// <summary>
		/// TbxAddress Property
		/// </summary>
        public string TbxAddress
    	{
			get { return _tbxAddress; }
			set
            {
				_tbxAddress = value;
				OnPropertyChanged("TbxAddress");
			}
		}

        /// <summary>
		/// TbxTechnicalAssistance Property
		/// </summary>
        public string TbxTechnicalAssistance
    	{
			get { return _tbxTechnicalAssistance; }
			set
            {
				_tbxTechnicalAssistance = value;
				OnPropertyChanged("TbxTechnicalAssistance");
			}
		}

        /// <summary>
		/// TbxFax Property
		/// </summary>
        public string TbxFax
		{
			get { return _tbxFax; }
			set
            {
				_tbxFax = value;
				OnPropertyChanged("TbxFax");
			}
		}

        /// <summary>
		/// TbxWebsite Property
		/// </summary>
        public string TbxWebsite
    	{
			get { return _tbxWebsite; }
			set
            {
				_tbxWebsite = value;
				OnPropertyChanged("TbxWebsite");
			}
		}

        /// <summary>
		/// TbxEmail Property
		/// </summary>
        public string TbxEmail
    	{
			get { return _tbxEmail; }
			set
            {
				_tbxEmail = value;
				OnPropertyChanged("TbxEmail");
			}
		}

        #region DefaultButton

        /// <summary>
        /// The command getter below replaces this field with a new RelayCommand on every read, so
        /// it holds only the most recent instance.
        /// </summary>
        RelayCommand _Command;

        /// <summary>
        /// DefaultButtonBrowse
        /// </summary>
        public ICommand DefaultButtonBrowse
        {
            get
            {
                // Each read builds a fresh command that calls DefaultButtonBrowseDown.
                _Command = new RelayCommand(param => this.DefaultButtonBrowseDown(), null);
                return _Command;
            }
        }

        /// <summary>
        /// DefaultButtonBrowseDown
        /// </summary>
        private void DefaultButtonBrowseDown()
        {
            // The reset goes through the public setters rather than the fields. For each of the
            // sixteen checkboxes, the settings flag is cleared, the Save button is re-evaluated
            // and PropertyChanged is raised, giving sixteen Save-button checks in a row.
            CkbDisplayedmessagesSelected = false;
            CkbSelectedLogEventsSelected = false;
            CkbScanningSelected = false;
            CkbPageRemovalSelected = false;
            CkbPaperJamSelected = false;
            CkbMultifeedSelected = false;
            CkbOtherErrorsSelected = false;
            CkbStartScanSelected = false;
            CkbEndScanSelected = false;
            CkbStartQCSelected = false;
            CkbEndQCSelected = false;
            CkbStartIndexingSelected = false;
            CkbEndIndexingSelected = false;
            CkbStartReleaseSelected = false;
            CkbEndReleaseSelected = false;
            CkbCreatedBatchSelected = false;
        }

        /// <summary>
        /// UpdateToolSaveButtonEnable
        /// </summary>
        private void UpdateToolSaveButtonEnable()
        {
            // Skips the update when no view is attached or the view was collected. This covers
            // every call made before the view property is assigned.
            if (this.view != null)
            {
                // The button's current enabled state is passed to Utilities.IsDocumentTypeModify
                // and replaced by its result, so the new state may depend on the old one. Only
                // this view's own ToolButtonView is touched.
                this.view.ToolButtonView.SaveButton.IsEnabled = Utilities.IsDocumentTypeModify(this.view.ToolButtonView.SaveButton.IsEnabled);
            }
        }
        #endregion

    }
}
