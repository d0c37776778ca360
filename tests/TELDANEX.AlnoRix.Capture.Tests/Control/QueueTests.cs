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
        /// A client: writes down each job it is told to run.
        /// </summary>
        private class Client : IControlEvent
        {
            public readonly List<string> Told = new List<string>();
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

            public bool GetReleaseCurrentState() { return false; }
            public bool CheckReleaseCallSuccess(string jobId) { return false; }
            public bool GetSuspendCurrentState() { return false; }
            public bool CheckSuspendCallSuccess(string jobId) { return false; }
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
        public void UnreachableClientLosesItsJobAndTheNextGoes()
        {
            Client gone = new Client { Unreachable = true };
            Client next = new Client();
            AskRelease(gone, "U1");
            AskRelease(next, "U2");

            Assert.False(ReleaseQueue.Instance.IsExistInQueue("U1", "Profile"));
            Assert.Equal(new[] { "U2/Profile" }, next.Told);
            ReleaseQueue.Instance.RemoveJob("U2", "Profile");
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
    }
}
