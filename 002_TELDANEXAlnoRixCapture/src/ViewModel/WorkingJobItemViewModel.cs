/*
 * Shows one background job, read from a WorkingJobInfo, as a list item with a name, a shortened
 * name, a status text and an abort button. The constructor links the job info back to this item.
 * UpdateStatus maps the job's working type and process type to a status label. Abort marks the job
 * as aborted and swaps the button for an animation. The follow-up work in AutoAbort runs only when
 * the job is in RESERVE and still allows an automatic abort. Because UpdateStatus calls AutoAbort
 * again whenever the job is reported as RESERVE, an abort made earlier can take effect at that
 * point.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ViewModel for  working job item.
    /// </summary>
    public class WorkingJobItemViewModel : ViewModelBase
    {
        /// <summary>
        /// The job info is the source for JobId and for the Abort and CanDoAutoAbort flags, which
        /// this class reads and writes directly.
        /// </summary>
        private WorkingJobInfo workingJobInfo;
        private RelayCommand _Command;
        private string batchSimpleName;
        private string batchName;
        private string batchStatus;
        private bool isAbortBtnVisible;
        private bool isAbortAnimationVisible;
        private bool isAbortBtnEnabled;

        /// <summary>
        /// Job Id.
        /// </summary>
        public string JobId
        {
            // Read live from the job info on every get, not cached.
            get { return workingJobInfo.JobId; }
        }
        /// <summary>
        /// Batch simple name.
        /// </summary>
        public string BatchSimpleName
        {
            get { return batchSimpleName; }
            set
            {
                batchSimpleName = value;
                OnPropertyChanged("BatchSimpleName");
            }
        }
        /// <summary>
        /// Batch name.
        /// </summary>
        public string BatchName
        {
            get { return batchName; }
            set
            {
                batchName = value;
                OnPropertyChanged("BatchName");
            }
        }
        /// <summary>
        /// Batch status.
        /// </summary>
        public string BatchStatus
        {
            get { return batchStatus; }
            set
            {
                batchStatus = value;
                OnPropertyChanged("BatchStatus");
            }
        }
        /// <summary>
        /// Flag to indicate that if abort button visible.
        /// </summary>
        public bool IsAbortBtnVisible
        {
            get { return isAbortBtnVisible; }
            set
            {
                isAbortBtnVisible = value;
                // Setting button visibility always sets the animation to the opposite value, so
                // the two are shown alternately whenever the setter is used.
                IsAbortAnimationVisible = !value;
                OnPropertyChanged("IsAbortBtnVisible");
            }
        }
        /// <summary>
        /// Flag to indicate that if abort animation visible.
        /// </summary>
        public bool IsAbortAnimationVisible
        {
            get { return isAbortAnimationVisible; }
            set
            {
                isAbortAnimationVisible = value;
                OnPropertyChanged("IsAbortAnimationVisible");
            }
        }
        /// <summary>
        /// Flag to indicate that if abort button enabled.
        /// </summary>
        public bool IsAbortBtnEnabled
        {
            get { return isAbortBtnEnabled; }
            set
            {
                isAbortBtnEnabled = value;
                OnPropertyChanged("IsAbortBtnEnabled");
            }
        }
        /// <summary>
        /// Object for abort auto process lock.
        /// </summary>
        private System.Threading.Mutex mutAutoAbort = new System.Threading.Mutex();

        /// <summary>
        /// Construct function of WorkingJobItemViewModel.
        /// </summary>
        /// <param name="workingJobInfo">Working job information.</param>
        public WorkingJobItemViewModel(WorkingJobInfo workingJobInfo)
        {
            this.workingJobInfo = workingJobInfo;
            batchName = workingJobInfo.BatchName;
            // Runs before the abort fields are initialised. For a RESERVE job it already calls
            // AutoAbort, which acts only if the job info's Abort flag is set and CanDoAutoAbort is
            // true.
            UpdateStatus();
            // The fields are assigned directly, without the setters, so no change events are
            // raised and the animation flag keeps its default of false.
            isAbortBtnEnabled = true;
            isAbortBtnVisible = true;
            bool isSubString = false;
            // When Util.Utilities.Substring, called with 20, reports through isSubString that it
            // shortened the name, "..." is appended to the returned text; otherwise the full batch
            // name is used.
            string tempString = Util.Utilities.Substring(batchName, 20, out isSubString);
            if (isSubString)
            {
                batchSimpleName = tempString + "...";
            }
            else
            {
                batchSimpleName = batchName;
            }
            // The back reference lets code that holds the WorkingJobInfo reach this item, for
            // example to refresh its status.
            workingJobInfo.ItemViewModel = this;
        }
        /// <summary>
        /// Response to click of abort button in an operation bar.
        /// </summary>
        public System.Windows.Input.ICommand AbortCommand
        {
            get
            {
                // A new RelayCommand is built on every get and stored in _Command, with null
                // passed as its second argument.
                _Command = new RelayCommand(param => Abort(), null);
                return _Command;
            }
        }

        /// <summary>
        /// Abort function for working job.
        /// </summary>
        public void Abort()
        {
            LoggerPSC.Default.Debug(string.Format("WorkingJobItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Abort is one-shot: once the job info's Abort flag is true, further clicks do
            // nothing.
            if (!workingJobInfo.Abort)
            {
                workingJobInfo.Abort = true;
                // The setter hides the button and shows the abort animation in one step.
                IsAbortBtnVisible = false;
                // A job already in PROCESS is only flagged here, because AutoAbort acts on RESERVE
                // jobs alone.
                AutoAbort();
                // Aborting a release that is already being processed also calls ResetReleaseError
                // on the main window view model.
                if (workingJobInfo.Type == CommonFunc.PROCESS_TYPE.RELEASE
                    && workingJobInfo.WorkingJobType == CommonFunc.WORKING_JOB_TYPE.PROCESS)
                {
                    MainWindowViewModel mainwindow = Util.WorkSpaceInstance.Instance.getMainWindowInstance();
                    mainwindow.ResetReleaseError();
                }
            }
            LoggerPSC.Default.Debug(string.Format("WorkingJobItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Update working job status.
        /// </summary>
        public void UpdateStatus()
        {
            LoggerPSC.Default.Debug(string.Format("WorkingJobItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // There is no default case, so any other working job type leaves BatchStatus
            // unchanged.
            switch (workingJobInfo.WorkingJobType)
            {
                case CommonFunc.WORKING_JOB_TYPE.RESERVE:
                    BatchStatus = workingJobInfo.Type == CommonFunc.PROCESS_TYPE.SUSPEND
                                    ? Properties.Strings.LabelStateWaitSuspend
                                    : Properties.Strings.LabelStateWaitRelease;
                    // Calling AutoAbort here lets a pending abort run once the job is reported as
                    // reserved.
                    AutoAbort();
                    break;
                case CommonFunc.WORKING_JOB_TYPE.PROCESS:
                    //Suspend
                    if (workingJobInfo.Type == CommonFunc.PROCESS_TYPE.SUSPEND)
                        BatchStatus = Properties.Strings.LabelStateSuspending;
                    else
                        BatchStatus = Properties.Strings.LabelStateReleasing;
                    break;
                case CommonFunc.WORKING_JOB_TYPE.SYNC:
                    BatchStatus = Properties.Strings.LabelStateSync;
                    break;
            }
            LoggerPSC.Default.Debug(string.Format("WorkingJobItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Auto perform abort process when working job is abort.
        /// </summary>
        private void AutoAbort()
        {
            LoggerPSC.Default.Debug(string.Format("WorkingJobItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The mutex is a per-instance field, so it serialises AutoAbort calls on this item,
            // for example from Abort and from UpdateStatus.
            mutAutoAbort.WaitOne();
            // Auto abort
            if (workingJobInfo.WorkingJobType == CommonFunc.WORKING_JOB_TYPE.RESERVE
                && workingJobInfo.CanDoAutoAbort
                && workingJobInfo.Abort)
            {
                // CanDoAutoAbort is cleared before the follow-up work, so a later call cannot run
                // it a second time for the same job info.
                workingJobInfo.CanDoAutoAbort = false;
                switch (workingJobInfo.Type)
                {
                    case CommonFunc.PROCESS_TYPE.SUSPEND:
                        // A suspend abort calls AfterAbortJob with SUSPEND and true. In server
                        // mode it also notifies CallAfterJobSuspend with the job id and profile
                        // name.
                        Util.WorkSpaceInstance.Instance.AfterAbortJob(workingJobInfo.JobId, SuspendJobBean.JOB_REDOTYPE.SUSPEND, true);
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            Util.StorageProfileFunc.Instance.CallAfterJobSuspend(workingJobInfo.JobId, true, workingJobInfo.ProfileName);
                        break;
                    case CommonFunc.PROCESS_TYPE.RELEASE:
                        Util.WorkSpaceInstance.Instance.AfterAbortJob(workingJobInfo.JobId, SuspendJobBean.JOB_REDOTYPE.RELEASE, false);
                        // If server model, remove job from the list of actually releasing.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            // In server mode the job is removed from CheckJobReleaseCallBack
                            // before the working job count is reduced. The first argument to
                            // WorkingJobMinus is true here and false in the non-server branch.
                            Util.CheckJobReleaseCallBack.Instance.Remove(workingJobInfo.JobId);
                            GlobalVariablesModel.WorkingJobMinus(true, workingJobInfo.JobId, workingJobInfo.ProfileName, false, false);
                        }
                        else
                        {
                            GlobalVariablesModel.WorkingJobMinus(false, workingJobInfo.JobId, workingJobInfo.ProfileName, false, false);
                        }
                        break;
                   
                }
            }
            mutAutoAbort.ReleaseMutex();
            LoggerPSC.Default.Debug(string.Format("WorkingJobItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
