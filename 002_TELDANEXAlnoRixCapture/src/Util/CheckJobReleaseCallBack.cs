/*
 * Tracks jobs sent for release and reports any job whose release entry has vanished on the control
 * side, then drops it. AddCheckJob and Remove change a shared dictionary under syncRoot. They
 * start a background Worker when the dictionary holds exactly one job and stop it when the
 * dictionary is empty; both do nothing unless m_bRunWithServer is set. The Worker reads the same
 * dictionary through the singleton and takes the same lock. Once a minute it asks the release
 * control whether each job is still queued and passes any lost job to
 * WorkSpaceInstance.ReleaseCtrlLost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;

namespace TELDANEX.AlnoRix.Capture.Util
{
    public class CheckJobReleaseCallBack
    {
        /// <summary>
        /// Keyed by job id. Callers and the Worker thread read and change it, each while holding
        /// syncRoot.
        /// </summary>
        private volatile Dictionary<string, ReleaseJobInfo> dicReleasingJob = new Dictionary<string, ReleaseJobInfo>();

        private object syncRoot = new object();

        private static CheckJobReleaseCallBack instance;

        private Worker workerObject;
        private Thread workerThread;

        public static CheckJobReleaseCallBack Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CheckJobReleaseCallBack();
                }
                return instance;
            }
        }

        private Control.Interface.IControl releaseCtrl
        {
            get
            {
                // Looked up again on every access, so each check uses the channel that
                // CommunicationTool holds at that moment.
                return CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL);
            }
        }
        private void Start()
        {
            try
            {
                // Any earlier worker is stopped first, so the two fields always refer to a single
                // thread.
                this.Stop();
                this.workerObject = new Worker();
                this.workerThread = new Thread(this.workerObject.DoWork);
                this.workerThread.Start();
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Start.Error:{0}", exp.Message));
            }
        }

        private void Stop()
        {
            try
            {
                if (this.workerObject != null)
                    this.workerObject.RequestStop();

                if (this.workerThread != null)
                {
                    // RequestStop alone takes effect only after the worker's current one-second
                    // sleep. Abort ends the thread at once, and Join waits until it has finished.
                    this.workerThread.Abort();
                    this.workerThread.Join();
                }
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to StopSend.Error:{0}", exp.Message));
            }
            finally
            {
                // Cleared even when stopping failed, so the next Start always creates a new
                // worker.
                this.workerObject = null;
                this.workerThread = null;
            }
        }

        public void AddCheckJob(string jobId, string profileName, Proc.Interface.Bean.SuspendJobBean jobBean)
        {
            ReleaseJobInfo job;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(syncRoot, ref lockTaken);
                // Without a server, jobs are never recorded, so IsJobInQueue returns false for
                // them.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    if (dicReleasingJob == null)
                    {
                        dicReleasingJob = new Dictionary<string, ReleaseJobInfo>();
                    }
                    // A duplicate job id keeps its first ReleaseJobInfo; the new profile name and
                    // bean are ignored.
                    if (!dicReleasingJob.ContainsKey(jobId))
                    {
                        job = new ReleaseJobInfo(jobId, profileName, jobBean);
                        dicReleasingJob.Add(jobId, job);
                    }
                    // Restarts the worker whenever this call leaves exactly one entry. That covers
                    // the first job added to an empty dictionary, and also a duplicate add while
                    // one job exists.
                    if (dicReleasingJob.Keys.Count == 1)
                    {
                        Stop();
                        Start();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(syncRoot);
            }
        }

        public void Remove(string jobId)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(syncRoot, ref lockTaken);
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    if (dicReleasingJob.ContainsKey(jobId))
                    {
                        dicReleasingJob.Remove(jobId);
                    }
                    // Stops the worker once no jobs remain. Stop does nothing if no worker is
                    // stored.
                    if (dicReleasingJob.Keys.Count == 0)
                    {
                        Stop();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(syncRoot);
            }
        }

        /// <summary>
        /// 需要加锁保证多线程安全
        /// </summary>
        public bool IsJobInQueue(string jobId)
        {
            bool isPreInQueue = false;
            try
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(syncRoot, ref lockTaken);
                    // Reflects membership only at this moment; the Worker may remove the job as
                    // soon as the lock is released.
                    isPreInQueue = dicReleasingJob.ContainsKey(jobId);
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(syncRoot);
                }

            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to IsJobInQueue.Error:{0}", exp.Message));
            }
            return isPreInQueue;
        }

        #region worker

        public class Worker
        {
            private volatile bool _shouldStop;

            private Control.Interface.IControl releaseCtrl
            {
                get
                {
                    return CheckJobReleaseCallBack.Instance.releaseCtrl;
                }
            }

            private Dictionary<string, ReleaseJobInfo> dicReleasingJob
            {
                get
                {
                    return CheckJobReleaseCallBack.Instance.dicReleasingJob;
                }
            }

            public void DoWork()
            {
                // Counts one-second ticks. The check runs at tick 10 and the counter resets at 60,
                // so checks fall at about 10 s, 70 s, 130 s and so on after start.
                int nCheckTime = 0;
                while (!_shouldStop)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                    nCheckTime++;
                    if (nCheckTime == 10)
                    {
                        try
                        {
                            bool lockTaken = false;
                            try
                            {
                                // syncRoot is held for the whole scan, including the 100 ms pause
                                // after each job. AddCheckJob, Remove and IsJobInQueue wait until
                                // the scan ends.
                                Monitor.Enter(CheckJobReleaseCallBack.instance.syncRoot, ref lockTaken);
                                List<string> list = new List<string>();
                                foreach (var item in dicReleasingJob)
                                {
                                    try
                                    {
                                        if (!releaseCtrl.IsJobIdInReleaseQueue(item.Key, item.Value.ProfileName))
                                        {   //防止主动释放方没有移除
                                            WorkSpaceInstance.Instance.ReleaseCtrlLost(item.Value);
                                            list.Add(item.Key);
                                        }
                                        Thread.Sleep(TimeSpan.FromMilliseconds(100));
                                    }
                                    catch
                                    {
                                        WorkSpaceInstance.Instance.ReleaseCtrlLost(item.Value);
                                        list.Add(item.Key);
                                    }
                                    // Trace with jobs A then B: if A is still queued, the list is
                                    // empty after A and B is never asked about. If A was lost, B
                                    // is checked as well.
                                    if (list.Count == 0)//解决第一次取的key中有提前释放
                                    {
                                        break;//首次检查正常，停止此次循环
                                    }
                                }
                                // Removal waits until after the foreach, because changing a
                                // Dictionary while enumerating it throws.
                                foreach (string item in list)
                                {
                                    dicReleasingJob.Remove(item);
                                }
                                // With nothing left, the worker ends itself; the break leaves the
                                // while loop after finally releases the lock. A later AddCheckJob
                                // starts a new worker.
                                if(dicReleasingJob == null || dicReleasingJob.Count == 0)
                                {
                                    //退出该线程
                                    _shouldStop = true;
                                    break;
                                }
                                
                            }
                            finally
                            {
                                if (lockTaken)
                                    Monitor.Exit(CheckJobReleaseCallBack.instance.syncRoot);
                            }
                        }
                        catch (ThreadAbortException)
                        {

                        }
                        catch (Exception exp)
                        {
                            // Other failures are logged and the loop moves on to the next tick. A
                            // ThreadAbortException from Stop is caught separately and not logged.
                            LoggerPSC.Default.Error(String.Format("Failed to DoCheck.Error:{0}", exp.Message));
                        }
                    }
                    else if (nCheckTime >= 60)
                    {
                        nCheckTime = 0;
                    }
                }
            }
            public void RequestStop()
            {
                _shouldStop = true;
            }
        }
        #endregion
    }
}
