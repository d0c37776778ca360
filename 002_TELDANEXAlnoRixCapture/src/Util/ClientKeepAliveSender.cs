/*
 * Tells the storage server this client is alive by calling StorageProfileFunc.KeepClientAlive in a
 * loop on a background thread. A failed call is logged and the loop goes on. Between calls the
 * thread sleeps for m_iStorageCheckTimeOutReq seconds, a setting read again on every pass. Stop
 * sets the worker's flag, aborts the thread and waits for it to end.
 */
using System;
using System.Linq;
using System.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;

namespace TELDANEX.AlnoRix.Capture.Util
{
    public class ClientKeepAliveSender
    {
        private  static ClientKeepAliveSender instance;

        private Worker workerObject;
        private Thread workerThread;

        public static ClientKeepAliveSender Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ClientKeepAliveSender();
                }
                return instance;
            }
        }

        public void Start()
        {
            try
            {
                // Call Stop before calling Start again, because Stop only reaches the worker and
                // thread stored by the latest Start.
                this.workerObject = new Worker();
                this.workerThread = new Thread(this.workerObject.DoWork);
                // As a background thread, it does not keep the process running when the
                // application exits.
                this.workerThread.IsBackground = true;
                this.workerThread.Start();
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Start.Error:{0}", exp.Message));
            }
        }

        public void Stop()
        {
            try
            {
                if (this.workerObject != null)
                    this.workerObject.RequestStop();

                if (this.workerThread != null)
                {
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
                // Cleared even if stopping failed, so a later Stop leaves the old thread alone.
                this.workerObject = null;
                this.workerThread = null;
            }
        }

        public class Worker
        {
            private volatile bool _shouldStop;
            public void DoWork()
            {
                while (!_shouldStop)
                {
                    try
                    {
                        // 告知服务器文件系统存活行
                        StorageProfileFunc.Instance.KeepClientAlive();

                    }
                    catch (Exception exp)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to DoSend.Error:{0}", exp.Message));
                    }
                    // A RequestStop is seen only after this sleep ends, while Stop's Abort ends
                    // the thread sooner. A setting of 0 gives no pause between calls.
                    Thread.Sleep(
                        TimeSpan.FromSeconds(
                            GlobalVariablesModel.ReadOnlySettings.m_iStorageCheckTimeOutReq));
                }
            }
            public void RequestStop()
            {
                _shouldStop = true;
            }
        }

    }

}
