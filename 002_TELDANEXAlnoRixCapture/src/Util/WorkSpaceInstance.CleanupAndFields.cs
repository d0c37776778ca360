/*
 * Tears down scan and job state. It deletes a suspended job's files, releases scan pages and the
 * four scan view-models, resets session globals, clears the Temp folder under the job share
 * folder, and shuts the application down once no job is working. Flush and ReleaseMemory both
 * release and null the static view-model fields declared at the end, so whichever runs first
 * leaves the other nothing to do. ReleaseScanAndJobFiles releases pages before calling Flush,
 * while RestoreJob calls Flush before releasing pages. AutoShutDown either exits at once or locks
 * the main window on the dispatcher and starts a BackgroundWorker that polls the job count every
 * second and exits when it reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;
using Common = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Text.RegularExpressions;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Diagnostics;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.Util
{
    public partial class WorkSpaceInstance
    {
        #region //=========== [Constant Definition] ===========
        private string m_strJobID = string.Empty;
        private List<string> lstAutoReviewJobID = new List<string>();
        #endregion

        #region //=========== [Constructor] ===========
        /// <summary>
        /// The constructor for the WorkSpaceInstance class.
        /// </summary>
        public WorkSpaceInstance()
        {
        }
        #endregion

        #region //=========== [Method] ===========
        /// <summary>
        /// Delete job or suspend job.
        /// </summary>
        /// <param name="strJobID">Job id  that will be deleted</param>
        /// <param name="strJobInfoPath">Path of job that will be deleted</param>
        /// <param name="strBackupNo">number bind with backup folder, 0 ~ MaxNumOfRecordsSavedAfterScanning-1</param>
        /// <param name="connectFailed">Whether the connection has be failed</param>
        /// <remarks>
        /// Delete job or suspend job action
        /// The function have not problem, if delete job not success
        /// not process and output warning message
        /// </remarks>
        public void DeleteSuspendJob(string strJobID, string strJobInfoPath, string strBackupNo, out bool connectFailed, bool onlyDeleteLocalJob = false)
        {
            // Set before anything else, so every return path, including the early returns and the
            // outer catch, leaves the out value defined; only the server delete call can set it to
            // true.
            connectFailed = false;
            try
            {
                string tmpJobBackupFolderPath = string.Empty;
                // The job folder is the job share folder joined with the job ID, for example
                // "<share>\JOB01". Both branches delete this folder.
                string strJobIdFolderPath = System.IO.Path.Combine(GlobalVariablesModel.GetJobShareFolder(), strJobID);
                // Server mode deletes the storage record first and touches local folders only if
                // that succeeds. onlyDeleteLocalJob forces the local branch even when running with
                // a server, which removes the job-info file instead.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && !onlyDeleteLocalJob)
                {
                    // On failure nothing local is deleted, so the local files stay consistent with
                    // the record that still exists on the server.
                    if (!StorageProfileFunc.Instance.DeleteStorageSuspendJob(strJobID, out connectFailed))
                    {
                        // A connection failure shows no message and is reported only through
                        // connectFailed. Any other failure is shown as the job being in use.
                        if (!connectFailed)
                        {
                            Utilities.Instance.PSCMessageBox(Strings.MsgDeleteJobInUse, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        }
                        return;
                    }
                    try
                    {
                        if (System.IO.Directory.Exists(strJobIdFolderPath))
                        {
                            // The backup temp path is resolved only when the job folder exists. If
                            // the folder is already gone, tmpJobBackupFolderPath stays empty and
                            // the check below skips the backup folder.
                            tmpJobBackupFolderPath = SuspendJobBeanManager.Instance.GetJobBackupTempFolderPath(GlobalVariablesModel.GetJobShareFolder(), strBackupNo);
                            System.IO.Directory.Delete(strJobIdFolderPath, true);
                        }


                        // The empty-string check skips backup deletion whenever the path was never
                        // resolved.
                        if (string.Empty != tmpJobBackupFolderPath && System.IO.Directory.Exists(tmpJobBackupFolderPath))
                        {
                            System.IO.Directory.Delete(tmpJobBackupFolderPath, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors here are only logged, because the server record has already been
                        // removed and cannot be restored.
                        LoggerPSC.Default.Error(string.Format("Failed to DeleteBatchProfile.{0}", ex.Message));
                    }
                }
                else
                {
                    try
                    {
                        // In local mode the job-info file must exist. If it is missing, the user
                        // sees an error and neither folder is deleted.
                        if (System.IO.File.Exists(strJobInfoPath))
                        {
                            // The backup path is resolved before the info file is deleted, so it
                            // is known for the folder cleanup in the second try block.
                            tmpJobBackupFolderPath = SuspendJobBeanManager.Instance.GetJobBackupTempFolderPath(GlobalVariablesModel.GetJobShareFolder(), strBackupNo);
                            System.IO.File.Delete(strJobInfoPath);
                        }
                        else
                        {
                            Utilities.Instance.PSCMessageBox(Strings.MsgFailedToGetJobInfo, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        Utilities.Instance.PSCMessageBox(Strings.MsgFailedToGetJobInfo, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        LoggerPSC.Default.Error(string.Format("Failed to DeleteBatchProfile.Error:{0}", ex.Message));
                        return;
                    }
                    // A separate try block means folder deletion failures are only logged, while
                    // failures with the info file above are shown to the user and stop the method.
                    try
                    {
                        if (System.IO.Directory.Exists(strJobIdFolderPath))
                        {
                            System.IO.Directory.Delete(strJobIdFolderPath, true);
                        }

                        if (string.Empty != tmpJobBackupFolderPath && System.IO.Directory.Exists(tmpJobBackupFolderPath))
                        {
                            System.IO.Directory.Delete(tmpJobBackupFolderPath, true);
                        }
                    }
                    catch(Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to DeleteBatchProfile.{0}", ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                //Because delete job action is useless to deny launch app, not effect user so not use msgbox waste time, add UIdebugLog to prepared error
                LoggerPSC.Default.Error(string.Format("Failed to DeleteSuspendJob.ErrorCode:{0}", ex.Message));
                return;
            }
        }

        /// <summary>
        /// When moving a document, update the active view in BatchManager
        /// </summary>
        /// <param name="workspace"></param>
        /// <remarks></remarks>
        public void SetActiveWorkspace(WorkspaceViewModel workspace)
        {
            try
            {
                // Takes the default collection view over the collection that getInstance returns
                // and makes the given workspace its current item, so views bound to that
                // collection's current item follow the move.
                ICollectionView collectionView = CollectionViewSource.GetDefaultView(getInstance());
                if (null != collectionView)
                {
                    collectionView.MoveCurrentTo(workspace);
                }
            }
            catch (Exception ex)
            {
                //Not useful msgbox, only show err into debug log
                LoggerPSC.Default.Error(string.Format("Failed to SetActiveWorkspace.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Release the resources from a prior scan or job.
        /// </summary>
        /// <remarks></remarks>
        public void ReleaseScanAndJobFiles()
        {
            try
            {
                // ReleasePage is called only when the scan channel reports at least one page,
                // which avoids a release call on an empty channel.
                if (0 < ScanChannel.GetPageCount())
                {
                    ReleasePage(false, true);
                }
                // Flush runs after the pages are released. It drops the scan view-models and
                // forces garbage collection.
                Flush();


                // Clears job-editing and batch-separation globals so the next job does not start
                // with the previous job's edit state or separation list.
                GlobalVariablesModel.m_bIsJobEditting = false;
                GlobalVariablesModel.m_iBatchSepJobIDNo = -1;
                GlobalVariablesModel.m_bRecycleShowBatchSepJob = false;
                GlobalVariablesModel.m_batchSepJobIDList = null;

                //Delete the temp folder recycle after main window activated.
                string folderPath = System.IO.Path.Combine(
                                     GlobalVariablesModel.GetJobShareFolder(),
                                     "Temp");

                // Empties "<job share folder>\Temp" after the scan resources are gone.
                Utilities.Instance.ClearTempFolder(folderPath);
            }
            catch (FaultException<PSCProcException> fe)
            {
                // Service faults carry a detail object. Its error code is logged and it is shown
                // through the scan error dialog, while any other exception is only logged.
                LoggerPSC.Default.Error(string.Format("Failed to ReleaseScanAndJobFiles.ErrorCode:{0}", fe.Detail.ErrorCode));
                //MsgBox.
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
            }
            catch (Exception ex)
            {
                //Not useful msgbox, only show err into debug log
                LoggerPSC.Default.Error(string.Format("Failed to ReleaseScanAndJobFiles.ErrorCode:{0}", ex.Message));
            }
        }


        /// <summary>
        /// Starts a background sequence of tasks to perform the restoration of a saved prior session.
        /// </summary>
        /// <param name="bCancelBatch">Whether cancel the Batch.</param>
        /// <remarks></remarks>
        public void RestoreJob(bool bCancelBatch)
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // m_bIsScanning stays true for the whole restore, and the finally block resets it
                // even when an exception escapes.
                GlobalVariablesModel.m_bIsScanning = true;
                // When bCancelBatch is true, both the Flush here and the navigation in the finally
                // block are skipped, so only pages are released and the event is reported.
                if (!bCancelBatch)
                {
                    //Relaese all images.
                    Flush();

                }
                if (0 < ScanChannel.GetPageCount())
                {
                    ReleasePage(false, true);
                }

                // The event-log report has its own try block, so a failure to report does not stop
                // the Temp folder cleanup below.
                try
                {
                    //Get JobState and set it to event log info
                    SuspendJobBean.JOB_STATE jobState = GlobalVariablesModel.suspendJobBean.m_JobState;
                    EventLogInfo eventLogInfo = new EventLogInfo(GlobalVariablesModel.suspendJobBean.m_JobID, false, false, false, jobState);
                    //Change JobState to report event log to wintt event log.
                    Utilities.Instance.PSCReportEvent(eventLogInfo, false);
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to RestoreJob.Error:{0}", ex.Message));
                }

                string folderPath = System.IO.Path.Combine(
                GlobalVariablesModel.GetJobShareFolder(),
                "Temp");


                // The Temp folder is cleared only when the scan was started from the scan document
                // list or the configuration test. In other scan-from-view modes it is kept.
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST ||
                    GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
                {
                    Utilities.Instance.ClearTempFolder(folderPath);
                }
            }
            catch (FaultException<PSCProcException> fe)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RestoreJob.ErrorCode:{0}", fe.Detail.ErrorCode));
                //MsgBox.
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
            }
            catch (Exception ex)
            {
                //Not useful msgbox, only show err into debug log
                LoggerPSC.Default.Error(string.Format("Failed to ReleasePage.Error:{0}", ex.Message));
            }
            finally
            {
                GlobalVariablesModel.m_bIsScanning = false;
                if (!bCancelBatch)
                {
                    // Placed in finally so the application navigates back even if releasing pages
                    // or clearing the folder failed.
                    NavigateScanFromtView(true, true, false);
                }


            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// ReleaseMemory
        /// </summary>
        public void ReleaseMemory()
        {
            try
            {
                // Releases the same four view-models in the same way as Flush, but instead of
                // forcing garbage collection it trims the process working set at the end.
                if (ScanBrowseViewModel != null)
                {
                    ScanBrowseViewModel.ReleaseMemory(false);
                    ScanBrowseViewModel = null;
                }

                if (ScanThumbnailViewModel != null)
                {
                    ScanThumbnailViewModel.ReleaseMemory();
                    ScanThumbnailViewModel = null;
                }

                if (ScanFullPageViewModel != null)
                {
                    // The full-page and two-page view-models release memory through their view.
                    // The view reference is cleared before the view-model itself is dropped.
                    if (null != ScanFullPageViewModel.view)
                    {
                        ScanFullPageViewModel.view.ReleaseMemory(false);
                        ScanFullPageViewModel.view = null;
                    }
                    ScanFullPageViewModel = null;
                }

                if (ScanTwoPageViewModel != null)
                {
                    if (null != ScanTwoPageViewModel.view)
                    {
                        ScanTwoPageViewModel.view.ReleaseMemory(false);
                        ScanTwoPageViewModel.view = null;
                    }
                    ScanTwoPageViewModel = null;
                }
                // Passing -1 for both the minimum and maximum sizes to the Win32 call asks the
                // system to remove as many pages as possible from the working set.
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
            }
            catch (Exception ex)
            {
                //Not useful msgbox, only show err into debug log
                LoggerPSC.Default.Error(string.Format("Failed to clearScanView.ErrorCode:{0}", ex.Message));
            }
        }
        /// <summary>
        /// This public method was called to release the scan views and collect memory.
        /// </summary>
        public void Flush()
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                if (null != ScanBrowseViewModel)
                {
                    ScanBrowseViewModel.ReleaseMemory(false);
                    ScanBrowseViewModel = null;
                }

                if (null != ScanThumbnailViewModel)
                {
                    ScanThumbnailViewModel.ReleaseMemory();
                    ScanThumbnailViewModel = null;
                }

                if (null != ScanFullPageViewModel)
                {
                    if (null != ScanFullPageViewModel.view)
                    {
                        ScanFullPageViewModel.view.ReleaseMemory(false);
                        ScanFullPageViewModel.view = null;
                    }
                    ScanFullPageViewModel = null;
                }

                if (null != ScanTwoPageViewModel)
                {
                    if (null != ScanTwoPageViewModel.view)
                    {
                        ScanTwoPageViewModel.view.ReleaseMemory(false);
                        ScanTwoPageViewModel.view = null;
                    }
                    ScanTwoPageViewModel = null;
                }

                // Collect the released objects.
                GC.Collect();
                // Collect, wait for finalizers, then collect again: objects that become
                // unreachable only after their finalizers run are reclaimed by the second pass.
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch (Exception ex)
            {
                // Only the message is logged. The End debug line below is still written after a
                // failure.
                LoggerPSC.Default.Error(ex.Message);
            }

            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// BatchStatus Change
        /// </summary>
        public void ChangeBatchScanStatus()
        {
        }

        /// <summary>
        /// Autoshutdown
        /// </summary>
        public void AutoShutDown()
        {
            // With no job working, the application exits at once and no worker is started.
            if (0 == GlobalVariablesModel.GetJobWorkingCount())
            {
                Application.Current.Shutdown();
            }
            else
            {
                //close Hot Key.
                Utilities.Instance.UnregisterHotKey(100);
                Utilities.Instance.UnregisterHotKey(300);
                Utilities.Instance.UnregisterScanHotKey();
                // Invoke is synchronous, so the main window shows the auto-shutdown animation and
                // its buttons and menus are disabled before the waiting worker starts.
                App.mainWin.Dispatcher.Invoke(new Action(delegate()
                {
                    MainWindowViewModel mainWindowViewModel = WorkSpaceInstance.Instance.getMainWindowInstance();
                    mainWindowViewModel.AnimationCancelVisibility = false;
                    mainWindowViewModel.AnimationVisibility = true;
                    mainWindowViewModel.AnimationAutoShutdownVisibility = true;
                    mainWindowViewModel.SetMainWindowButtonChecked(true, false, false, false);
                    Utilities.Instance.SetMainWindowButtonEnabled(false);
                    //Status bar is not monitored.
                    Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);
                }), System.Windows.Threading.DispatcherPriority.Normal, null);
                // A new worker is created on each call. DoWork runs on a pool thread, and
                // RunWorkerCompleted is raised through the synchronization context that was
                // current when RunWorkerAsync was called.
                autoShutDownWorker = new BackgroundWorker();
                autoShutDownWorker.DoWork += new DoWorkEventHandler(AutoShutDownWorker_DoWork);
                autoShutDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(AutoShutDownWorkerCompleted);
                autoShutDownWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// This method is used to release all pages.
        /// </summary>
        /// <param name="isOnlyRemoveCopyData">if the value is false, need to release it.</param>
        /// <param name="showErrMsg">if the value is false, need to hide exception messages.</param>
        public void ReleasePage(bool isOnlyRemoveCopyData, bool showErrMsg)
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // isOnlyRemoveCopyData is passed straight to the channel. showErrMsg only decides
                // whether the fault is shown, and the error is logged either way.
                ScanChannel.ReleasePage(isOnlyRemoveCopyData);
            }
            catch (FaultException<PSCProcException> fe)
            {
                if (showErrMsg)
                {
                    Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                }
                LoggerPSC.Default.Error(string.Format("Failed to ReleasePage.ErrorCode:{0}", fe.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReleasePage. Message:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }




        #endregion
        #region //=========== [AutoShutDown] ===========
        #region //=========== [Method] ===========
        /// <summary>
        ///Waits in the background until no job is working.
        /// </summary>
        /// <remarks></remarks>
        private void AutoShutDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Polls the working-job count once per second, with no timeout or cancellation. For
            // example, a job that finishes after 5 seconds ends the loop on roughly the sixth
            // check.
            do
            {
                if (0 == GlobalVariablesModel.GetJobWorkingCount())
                {
                    break;
                }
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
            } while (true);
        }

        /// <summary>
        /// Shuts the application down when the BackgroundWorker has completed.
        /// </summary>
        private void AutoShutDownWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised only after the polling loop has seen a working count of zero.
            Application.Current.Shutdown();
        }
        #endregion
        #endregion
        #region //=========== [PrivateMethod] ===========
        /// <summary>
        /// Determine if it is a mandatory item
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static bool MandatoryRequired(Field p)
        {
            // True if any validation flag is set (required, length, numeric value, character mask)
            // or if the column type is DATETIME, BOOL, OTHER or TEXT. A field with no flags and
            // any other column type returns false.
            return p.m_bRequire || p.m_bUseLength || p.m_bUseNumericValue || p.m_bUseCharacterMask
                    || p.SPSColumnInfo.ColumnType == SPSColType.DATETIME
                    || p.SPSColumnInfo.ColumnType == SPSColType.BOOL
                    || p.SPSColumnInfo.ColumnType == SPSColType.OTHER
                    || p.SPSColumnInfo.ColumnType == SPSColType.TEXT;
        }
        #endregion


        #region //=========== [Members] ===========

        /// <summary>
        /// Workspace view-model collection.
        /// </summary>
        private static ObservableCollection<WorkspaceViewModel> viewModel = null;

        /// <summary>
        /// Used to save the previous document layout.
        /// Changed from 2 pages layout to 1 page layout or other.
        /// </summary>
        private static WorkspaceViewModel oldViewModel = null;

        /// <summary>
        /// Mainwindow view model
        /// </summary>
        private static MainWindowViewModel MainWindowViewModel = null;

        /// <summary>
        /// The batch manager viewmodel.
        /// </summary>
        private static BatchManagerViewModel BatchManagerViewModel = null;

        /// <summary>
        /// The scan browse viewmodel.
        /// </summary>
        private static ScanBrowseViewModel ScanBrowseViewModel = null;

        /// <summary>
        /// The scan thumbnail viewmodel.
        /// </summary>
        private static ScanThumbnailViewModel ScanThumbnailViewModel = null;

        /// <summary>
        /// The scan thumbnail item viewmodel.
        /// </summary>
        private static ScanThumbnailItemViewModel ScanThumbnailItemViewModel = null;

        /// <summary>
        /// The scan page viewmodel
        /// </summary>
        private static ScanTwoPageViewModel ScanTwoPageViewModel = null;

        /// <summary>
        /// Like the other members here, this is static, so it is shared by every WorkSpaceInstance.
        /// Flush and ReleaseMemory release its view and set it back to null.
        /// </summary>
        private static ScanFullPageViewModel ScanFullPageViewModel = null;

        /// <summary>
        /// The configuration setting views and view-model below are also static, so a single
        /// reference to each is held for the whole process.
        /// </summary>
        private static ConfigScanRectSettingViewModel ConfigScanRectSettingViewModel = null;

        private static ConfigTestSettingView ConfigTestSettingView = null;

        /// <summary>
        /// A single splitter reference is shared by all instances.
        /// </summary>
        private static System.Windows.Controls.GridSplitter gridSplitter = null;

        private static ConfigMetaDataSettingView g_ConfigMetaDataSettingView = null;

        private static ConfigDestinatoinSettingView g_ConfigDestinatoinSettingView = null;

        private static ConfigSeparationSettingView g_ConfigSeparationSettingView = null;

        private static ConfigNameSettingView g_ConfigNameSettingView = null;
        #endregion
    }
}
