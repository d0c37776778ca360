/*
 * Backs a popup that shows a batch's saved remarks and lets the user append a new, timestamped
 * remark. The constructor reads the shared static batchModel, which has to be assigned before the
 * view model is built, and uses the job's upload, redo and release state plus the user's
 * administrator status to decide whether the new-remark box is editable. Submit joins the old text
 * with the new entry. It writes the result to the server job record and then the job info XML, or
 * only to the XML when not running with a server, and then closes the view. Cancel only closes the
 * view.
 */
namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Input;
    using System.Reflection;

    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.View;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using static TELDANEX.AlnoRix.Capture.Util.Const;
    using TELDANEX.AlnoRix.Capture.ProfileService;

    public class BatchManagerRemarksViewModel : WorkspaceViewModel
    {
        #region Member variables
        private String _txbremarksAdmin = String.Empty;
        private String _txbremarks = String.Empty;
        /// <summary>
        /// Shared by every instance and set from outside before the popup opens. If it is null, the
        /// constructor keeps the defaults, and Submit throws on batchModel.JobID inside its try,
        /// which is logged and leaves the window open.
        /// </summary>
        public static BatchManagerModel batchModel = null; /*Common value for popup*/
        /// <summary>
        /// Holding the window through a WeakReference keeps this view model from keeping it alive.
        /// Once the window is collected, the view property yields null.
        /// </summary>
        private WeakReference _viewHolder = null;
        /// <summary>
        /// Bound to the view. It is set true in every locked case and for non-administrators, and
        /// set false only when an administrator may type a new remark.
        /// </summary>
        private bool _isAdmin;
        private bool _isSubmitEnabled;
        private bool _isInputNewReadOnly = false;
        private Brush _sepHeaderBackground = GlobalVariablesModel.m_brushSepNormal;
        private RelayCommand _Command;
        #endregion

        #region Drirection
        public FlowDirection FlowDirec
        {
            get 
            {
                // With the Arabic language style the layout is mirrored right-to-left. Every other
                // style gets left-to-right.
                if (true == GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    return FlowDirection.RightToLeft;
                }
                return FlowDirection.LeftToRight;
            }
        }
        #endregion

        #region Properties
        public BatchManagerRemarks view
        {
            get
            {
                // The getter returns null when no view was assigned or the referenced window has
                // been collected, so callers must check for null.
                if (null == _viewHolder || !_viewHolder.IsAlive)
                    return null;

                return _viewHolder.Target as BatchManagerRemarks;
            }
            set
            {
                if (null == value)
                    _viewHolder = null;
                else
                    _viewHolder = new WeakReference(value);
            }
        }

        /// <summary>
        /// Set & Get existing remarks value
        /// </summary>
        public String txbRemarksAdmin
        {
            get { return this._txbremarksAdmin; }
            set
            {
                this._txbremarksAdmin = value;
                this.OnPropertyChanged("txbRemarksAdmin");
            }
        }

        /// <summary>
        /// Set & Get Remark value
        /// </summary>
        public String txbRemarks
        {
            get { return this._txbremarks; }
            set
            {
                this._txbremarks = value;
                this.OnPropertyChanged("txbRemarks");
            }
        }

        public bool IsAdmin
        {
            get { return this._isAdmin; }
            set
            {
                this._isAdmin = value;
                this.OnPropertyChanged("IsAdmin");
            }
        }

        public bool IsSubmitEnabled
        {
            get { return this._isSubmitEnabled; }
            set
            {
                this._isSubmitEnabled = value;
                this.OnPropertyChanged("IsSubmitEnabled");
            }
        }

        public bool IsInputNewReadOnly
        {
            get { return this._isInputNewReadOnly; }
            set
            {
                this._isInputNewReadOnly = value;
                this.OnPropertyChanged("IsInputNewReadOnly");
            }
        }

        public System.Windows.Media.Brush SepHeaderBackground
        {
            get { return this._sepHeaderBackground; }
            set
            {
                this._sepHeaderBackground = value;
                this.OnPropertyChanged("SepHeaderBackground");
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Constructor
        /// </summary>
        public BatchManagerRemarksViewModel() { }

        public BatchManagerRemarksViewModel(BatchManagerRemarks _view)
        {
            LoggerPSC.Default.Debug(string.Format("BatchManagerRemarksViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                view = _view;
                // Without a shared model no flag is touched: Submit stays disabled, the input
                // stays writable, and txbRemarksAdmin stays empty.
                if (null != batchModel)
                {
                    this.txbRemarksAdmin = batchModel.JobRemarks;
                    // The job is locked against new remarks if it needs re-uploading, has any redo
                    // type other than NONE, or is released or test-released. JobState is a string,
                    // so it is compared with the enum's integer rendered as text; for example, if
                    // RELEASED were 3, only "3" would match.
                    if ((true == batchModel.NeedToUploadAgain) ||
                        (SuspendJobBean.JOB_REDOTYPE.NONE != batchModel.RedoType) ||
                        batchModel.JobState.Equals(Convert.ToInt32(SuspendJobBean.JOB_STATE.RELEASED).ToString()) ||
                        batchModel.JobState.Equals(Convert.ToInt32(SuspendJobBean.JOB_STATE.TEST_RELEASED).ToString()))
                    {
                        this.IsSubmitEnabled = false;
                        this.IsInputNewReadOnly = true;
                        this.IsAdmin = true;
                        SepHeaderBackground = GlobalVariablesModel.m_brushInfoBarNormal;
                        // This uses the view set just above. If a null view was passed, this
                        // throws, and the catch only logs the error.
                        view.btnClose.Focus();
                    }
                    else
                    {
                        this.IsSubmitEnabled = true;
                        this.IsInputNewReadOnly = false;

                        // Only administrators get the white header and focus in the new-remark
                        // box. Non-administrators get the locked look but IsSubmitEnabled stays
                        // true.
                        if (Utilities.Instance.IsAdministrator())
                        {
                            SepHeaderBackground = GlobalVariablesModel.m_brushInfoBarWhite;
                            this.IsAdmin = false;
                            view.TxtBoxInputNew.Focus();
                        }
                        else
                        {
                            SepHeaderBackground = GlobalVariablesModel.m_brushInfoBarNormal;
                            this.IsAdmin = true;
                            view.btnClose.Focus();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to BatchManagerRemarksViewModel.Error:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerRemarksViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

       

        /// <summary>
        /// Close the remarks window
        /// </summary>
        private void Cancel()
        {
            LoggerPSC.Default.Debug(string.Format("BatchManagerRemarksViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (null != this.view)
                {
                    this.view.Close();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Cancel.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("BatchManagerRemarksViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        private void Submit()
        {
            LoggerPSC.Default.Debug(string.Format("BatchManagerRemarksViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Building the text: old "A" plus new "B" becomes "A", CRLF, the bracketed current
                // time, the add-comment label and a colon, CRLF, then "B". With an empty new box
                // only the old text is kept. If both boxes are empty, an empty string is written.
                string remarkValue = string.Empty;
                
                if (!string.IsNullOrEmpty(view.TxtBoxInputOld.Text))
                {
                    remarkValue = view.TxtBoxInputOld.Text;

                    if (!string.IsNullOrEmpty(view.TxtBoxInputNew.Text))
                    {
                        remarkValue += "\r\n";
                    }
                }

                if (!string.IsNullOrEmpty(view.TxtBoxInputNew.Text))
                {
                    // DateTime.Now.ToString() uses the local clock and the current culture's
                    // format, so stamps from different machines may be formatted differently.
                    remarkValue = remarkValue + Utilities.BracketString(DateTime.Now.ToString()) + TELDANEX.AlnoRix.Capture.Properties.Strings.StrAddComment + TELDANEX.AlnoRix.Capture.Properties.Strings.LabelColon + "\r\n" + view.TxtBoxInputNew.Text;
                }

                string batchName = batchModel.JobID;
                // In server mode the job's state is checked before any write. Only an IDLE job is
                // edited.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    SvcResult tmp = StorageProfileFunc.Instance.CheckBeforeJobReview(batchName);

                    if (tmp.State == FileState.IDLE)
                    {
                        // The local job info XML is updated only after the server edit reports
                        // success, so the two copies change together. If the server edit fails,
                        // nothing is written and no message is shown.
                        if (StorageProfileFunc.Instance.EditServerJobInfo(batchName, "Remarks", remarkValue))
                        {
                            TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.XmlTool.Instance.UpdateXMLCommonVal("Remarks", remarkValue, batchModel.JobInfoPath);

                            TELDANEX.AlnoRix.Capture.Util.StorageProfileFunc.Instance.CancelEditAction(batchName, false);
                        }
                    }
                    else if (tmp.State == FileState.JOB_COMPLETE || tmp.State == FileState.NOT_EXIST)
                    {
                        // A job that is complete or no longer exists gets an error box. States
                        // other than IDLE, JOB_COMPLETE, NOT_EXIST and BEING_USED fall through
                        // silently. In every case the window still closes below.
                        Utilities.Instance.PSCMessageBox(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgOpenCompleteJob, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    }
                    else if (tmp.State == FileState.BEING_USED)
                    {
                        Utilities.Instance.PSCMessageBox(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgCannotEditJob, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    }
                }
                else
                {
                    // Without a server, the Remarks value in the job info XML at
                    // batchModel.JobInfoPath is the only place updated.
                    TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.XmlTool.Instance.UpdateXMLCommonVal("Remarks", remarkValue, batchModel.JobInfoPath);
                }

                // The view closes whether or not the remark was saved; it stays open only if an
                // exception skipped this step.
                if (null != view)
                {
                    view.Close();
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Submit.Error:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerRemarksViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }
        #endregion

        #region ICommmand
        public System.Windows.Input.ICommand SubmitRemarksCommand
        {
            get
            {
                // Each read of the property builds a fresh RelayCommand. Both command properties
                // assign the same _Command field, so it holds whichever command was read last.
                this._Command = new RelayCommand(param => this.Submit());
                return this._Command;
            }
        }

        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                this._Command = new RelayCommand(param => this.Cancel());
                return this._Command;
            }
        }

        #endregion
    }
}
