/*
 * Uploads files one at a time on a BackgroundWorker fed by a shared queue that is locked on every
 * access. Callers start the worker with ReadyToUpload, add files with PushUploadFile, then call
 * AllUploadFilesPushed. A null entry marks the end of the queue and stops the loop. CancelUpload
 * marks queued files cancelled, leaves only that marker, and requests cancellation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace SPLiberationLib
{
    public class UploadSingleThread : Upload
    {
        public UploadSingleThread(string baseUrl)
            : this(new Uri(baseUrl))
        {
        }

        public UploadSingleThread(Uri baseUrl)
            : this(Global.pc.GetWebServiceInfo(baseUrl))
        {
        }

        public UploadSingleThread(WebServiceInfo wsInfo)
            : base(wsInfo)
        {
        }

        public void ReadyToUpload(ProgressChangedEventHandler progressChangedFunc, RunWorkerCompletedEventHandler completedFunc)
        {
            // Call this before CancelUpload, which uses _bgWorker. The worker starts at once and
            // waits for entries, so files may be pushed before or after this call.
            _bgWorker = new BackgroundWorker();            
            _bgWorker.WorkerReportsProgress = true;
            _bgWorker.WorkerSupportsCancellation = true;
            _bgWorker.DoWork += new DoWorkEventHandler(BgWorker_DoWork);
            if (progressChangedFunc != null)
                _bgWorker.ProgressChanged += new ProgressChangedEventHandler(progressChangedFunc);
            if (completedFunc != null)
                _bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(completedFunc);
            _bgWorker.RunWorkerAsync();
        }

        public void AllUploadFilesPushed()
        {
            lock (_uploadList)
            {
                // The null marker stops BgWorker_DoWork once the files ahead of it are done.
                _uploadList.Enqueue(null);
            }
        }

        public void CancelUpload()
        {
            lock (_uploadList)
            {
                foreach (var uploadInfo in _uploadList)
                {
                    if (uploadInfo != null)
                        uploadInfo.Result = UploadInfo.Results.Cancelled;
                }
                _uploadList.Clear();
                // Re-adding the marker after clearing lets the loop end. A file already uploading
                // sees CancellationPending instead.
                _uploadList.Enqueue(null);
            }
            _bgWorker.CancelAsync();
        }

        public void PushUploadFile(UploadInfo uploadInfo)
        {
            lock (_uploadList)
            {
                _uploadList.Enqueue(uploadInfo);
            }
        }

        protected BackgroundWorker _bgWorker;
        protected Queue<UploadInfo> _uploadList = new Queue<UploadInfo>();

        protected void BgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UploadInfo info = null;
            BackgroundWorker worker = sender as BackgroundWorker;
            while (true)
            {
                lock (_uploadList)
                {
                    if (_uploadList.Count == 0)
                    {
                        // While the queue is empty the loop spins: Sleep(0) only yields the time
                        // slice, and continue leaves the lock so pushers can enqueue.
                        System.Threading.Thread.Sleep(0);
                        continue;
                    }
                    info = _uploadList.Dequeue();
                }
                if (info == null)
                    break;
                try
                {
                    info.Result = UploadInfo.Results.Uploading;
                    // e.Result is overwritten per file, so the completed handler sees only the
                    // last upload's value.
                    e.Result = CommonFuncs.UploadFile(info.FilePath, info.UriFolder, _wsInfo.Cred, worker);
                    // A cancel during the upload gives Cancelled and 0 percent; otherwise OK and
                    // 100.
                    info.Result = worker.CancellationPending ? UploadInfo.Results.Cancelled : UploadInfo.Results.OK;
                    worker.ReportProgress(worker.CancellationPending ? 0 : 100, e.Result);
                }
                catch
                {
                    info.Result = UploadInfo.Results.Error;
                    e.Result = null;
                    // Rethrowing ends the loop, leaving later files unprocessed, and the exception
                    // reaches the completed handler as its Error.
                    throw;
                }
            }
        }
    }
}
