using System;
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Control.Model;
using TELDANEX.AlnoRix.Capture.Control.QueueManager;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using Xunit;

namespace TELDANEX.AlnoRix.Capture.Tests.Control
{
    /// <summary>
    /// The release and suspend queues as ControlImplementation drives them, with test clients.
    /// </summary>
    public class QueueTests
    {
        /// <summary>
        /// A client: writes down each job it is told to run, and answers the checks as 002's
        /// ControlCallBack does: whether its release (suspend) executes now, and whether the
        /// release (suspend) of a job was called.
        /// </summary>
        private class Client : IControlEvent
        {
            public readonly List<string> Told = new List<string>();
            public readonly List<string> Called = new List<string>();
            public bool Executing;
            public bool Unreachable;

            public void OnJobRelease(string jobID, string profileName)
            {
                if (Unreachable)
                {
                    throw new TimeoutException("client gone");
                }
                Told.Add(jobID + "/" + profileName);
            }

            public void OnJobSuspend(string jobID, bool isGetOcrBarCodeField, SuspendJobBean.JOB_STATE state, bool isNewJob)
            {
                Told.Add(string.Format("{0}/{1}/{2}/{3}", jobID, isGetOcrBarCodeField, state, isNewJob));
            }

            public bool GetReleaseCurrentState() { return Answer(Executing); }
            public bool CheckReleaseCallSuccess(string jobId) { return Answer(Called.Contains(jobId)); }
            public bool GetSuspendCurrentState() { return Answer(Executing); }
            public bool CheckSuspendCallSuccess(string jobId) { return Answer(Called.Contains(jobId)); }

            private bool Answer(bool answer)
            {
                if (Unreachable)
                {
                    throw new TimeoutException("client gone");
                }
                return answer;
            }
        }

        /// <summary>
        /// CheckReleaseJobExecState as ControlImplementation does it.
        /// </summary>
        private static void AskRelease(Client client, string jobID, CommonTool.JOB_PRIORITY priority = CommonTool.JOB_PRIORITY.NORMAL)
        {
            ReleaseJobInfo newJob = new ReleaseJobInfo(jobID, jobID, "Profile", "client", client);
            newJob.JobPriority = priority;
            ReleaseQueue.Instance.Enqueue(newJob);
        }

        [Fact]
        public void WaitingClientIsToldToReleaseWhenTheRunningJobIsReportedDone()
        {
            Client first = new Client();
            Client second = new Client();

            AskRelease(first, "R1");
            AskRelease(second, "R2");
            Assert.Equal(new[] { "R1/Profile" }, first.Told);
            Assert.Empty(second.Told);
            Assert.True(ReleaseQueue.Instance.IsExistInQueue("R2", "Profile"));

            ReleaseQueue.Instance.RemoveJob("R1", "Profile");
            Assert.Equal(new[] { "R2/Profile" }, second.Told);
            Assert.False(ReleaseQueue.Instance.IsExistInQueue("R1", "Profile"));
            Assert.True(ReleaseQueue.Instance.IsExistInQueue("R2", "Profile"));

            ReleaseQueue.Instance.RemoveJob("R2", "Profile");
            Assert.False(ReleaseQueue.Instance.IsExistInQueue("R2", "Profile"));
        }

        [Fact]
        public void RemovedWaitingJobIsNeverToldToGo()
        {
            Client client = new Client();
            AskRelease(client, "X1");
            AskRelease(client, "X2");
            AskRelease(client, "X3");

            ReleaseQueue.Instance.RemoveJob("X2", "Profile");
            ReleaseQueue.Instance.RemoveJob("X1", "Profile");
            ReleaseQueue.Instance.RemoveJob("X3", "Profile");

            Assert.Equal(new[] { "X1/Profile", "X3/Profile" }, client.Told);
        }

        [Fact]
        public void HighPriorityJobGoesBeforeNormalJobsWaitingLonger()
        {
            Client client = new Client();
            AskRelease(client, "P1");
            AskRelease(client, "P2");
            AskRelease(client, "P3", CommonTool.JOB_PRIORITY.HIGH);

            ReleaseQueue.Instance.RemoveJob("P1", "Profile");
            ReleaseQueue.Instance.RemoveJob("P3", "Profile");
            ReleaseQueue.Instance.RemoveJob("P2", "Profile");

            Assert.Equal(new[] { "P1/Profile", "P3/Profile", "P2/Profile" }, client.Told);
        }

        [Fact]
        public void ReleaseIsDoneOnceItsCallCameAndItNoLongerExecutes()
        {
            Client first = new Client();
            Client second = new Client();
            AskRelease(first, "D1");
            AskRelease(second, "D2");

            // not yet called (the client still shows its last release), then called and executing
            ReleaseQueue.Instance.CheckRunningJob();
            first.Called.Add("D1");
            first.Executing = true;
            ReleaseQueue.Instance.CheckRunningJob();
            Assert.True(ReleaseQueue.Instance.IsExistInQueue("D1", "Profile"));
            Assert.Empty(second.Told);

            first.Executing = false;
            ReleaseQueue.Instance.CheckRunningJob();
            Assert.False(ReleaseQueue.Instance.IsExistInQueue("D1", "Profile"));
            Assert.Equal(new[] { "D2/Profile" }, second.Told);

            second.Called.Add("D2");
            ReleaseQueue.Instance.CheckRunningJob();
            Assert.False(ReleaseQueue.Instance.IsExistInQueue("D2", "Profile"));
        }

        [Fact]
        public void UnreachableClientLosesItsJobAndTheNextGoes()
        {
            Client gone = new Client { Unreachable = true };
            Client next = new Client();
            Client last = new Client();
            AskRelease(gone, "U1");
            AskRelease(next, "U2");
            AskRelease(last, "U3");

            Assert.False(ReleaseQueue.Instance.IsExistInQueue("U1", "Profile"));
            Assert.Equal(new[] { "U2/Profile" }, next.Told);

            // gone while its job runs: the check drops it
            next.Unreachable = true;
            ReleaseQueue.Instance.CheckRunningJob();
            Assert.False(ReleaseQueue.Instance.IsExistInQueue("U2", "Profile"));
            Assert.Equal(new[] { "U3/Profile" }, last.Told);
            ReleaseQueue.Instance.RemoveJob("U3", "Profile");
        }

        [Fact]
        public void SuspendJobsGoOneAtATimeWithWhatTheClientAskedFor()
        {
            Client client = new Client();
            SuspendQueue.Instance.Enqueue(new SuspendJobInfo("S1", "S1", true, false, SuspendJobBean.JOB_STATE.QC, client));
            SuspendQueue.Instance.Enqueue(new SuspendJobInfo("S2", "S2", false, true, SuspendJobBean.JOB_STATE.SCAN, client));
            Assert.Equal(new[] { "S1/True/QC/False" }, client.Told);

            SuspendQueue.Instance.RemoveJob("S1");
            SuspendQueue.Instance.RemoveJob("S2");

            Assert.Equal(new[] { "S1/True/QC/False", "S2/False/SCAN/True" }, client.Told);
        }

        [Fact]
        public void SuspendIsDoneOnceItsCallCameAndItNoLongerExecutes()
        {
            Client client = new Client();
            SuspendQueue.Instance.Enqueue(new SuspendJobInfo("T1", "T1", false, false, SuspendJobBean.JOB_STATE.SCAN, client));
            SuspendQueue.Instance.Enqueue(new SuspendJobInfo("T2", "T2", false, false, SuspendJobBean.JOB_STATE.SCAN, client));

            client.Called.Add("T1");
            client.Executing = true;
            SuspendQueue.Instance.CheckRunningJob();
            Assert.Equal(new[] { "T1/False/SCAN/False" }, client.Told);

            client.Executing = false;
            SuspendQueue.Instance.CheckRunningJob();
            Assert.Equal(new[] { "T1/False/SCAN/False", "T2/False/SCAN/False" }, client.Told);

            SuspendQueue.Instance.RemoveJob("T2");
        }
    }
}
