using System;
using System.IO;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.RecoveryTool;
using Xunit;

namespace TELDANEX.AlnoRix.Capture.Tests.RecoveryTool
{
    public class RecoveryToolTests : IDisposable
    {
        private readonly TestFolder folder = new TestFolder();
        private readonly string work;

        public RecoveryToolTests()
        {
            folder.SaveSettings();
            work = Path.Combine(folder.Path, "Work");
            AddJob("J1", SuspendJobBean.JOB_STATUS.LOCKED, "alice");
            AddJob("J2", SuspendJobBean.JOB_STATUS.ASSIGNED, "");
            AddJob("J3", SuspendJobBean.JOB_STATUS.LOCKED, "");
            AddJob("J4", SuspendJobBean.JOB_STATUS.WAITING, "");
        }

        public void Dispose()
        {
            folder.Dispose();
        }

        private void AddJob(string id, SuspendJobBean.JOB_STATUS status, string op)
        {
            SuspendJobBean bean = new SuspendJobBean();
            bean.m_JobID = id;
            bean.m_JobName = "Batch " + id;
            bean.m_JobStatus = status;
            bean.m_Operator = op;
            bean.m_ReleaseSettingsInfo = new ReleaseSettingsInfo();
            SuspendJobBeanManager.Instance.SaveSuspendJobBean(bean, work);
        }

        private SuspendJobBean.JOB_STATUS Status(string id)
        {
            return SuspendJobBeanManager.Instance.LoadJobBean(SuspendJobBeanManager.Instance.GetJobXMLPath(work, id)).m_JobStatus;
        }

        /// <summary>
        /// Runs the tool's Main with the arguments and returns what it printed.
        /// </summary>
        private static string Run(params string[] args)
        {
            TextWriter old = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                typeof(RecoveryFunc).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(old);
            }
            return output.ToString();
        }

        [Fact]
        public void ListShowsLockedRunningAndSuspendedJobsOnly()
        {
            string output = Run("/l");
            Assert.Contains("J1\t Batch J1\t LOCKED.", output);
            Assert.Contains("J2\t Batch J2\t ASSIGNED.", output);
            Assert.DoesNotContain("J4", output);
            Assert.Equal(SuspendJobBean.JOB_STATUS.LOCKED, Status("J1"));
        }

        [Fact]
        public void NamedJobsAreResetToAbortedWithAnOperatorElseToWait()
        {
            Run("/p:J1", "J2");
            Assert.Equal(SuspendJobBean.JOB_STATUS.EXCEPTION, Status("J1"));
            Assert.Equal(SuspendJobBean.JOB_STATUS.WAITING, Status("J2"));
            Assert.Equal(SuspendJobBean.JOB_STATUS.LOCKED, Status("J3"));
        }

        [Fact]
        public void AllResetsLockedJobsAndLeavesRunningOnes()
        {
            Run("/a");
            Assert.Equal(SuspendJobBean.JOB_STATUS.EXCEPTION, Status("J1"));
            Assert.Equal(SuspendJobBean.JOB_STATUS.WAITING, Status("J3"));
            Assert.Equal(SuspendJobBean.JOB_STATUS.ASSIGNED, Status("J2"));
        }

        [Fact]
        public void UnknownOrMissingSwitchIsRefusedAndChangesNothing()
        {
            Assert.Equal(10058, RecoveryFunc.AnalyzeCMD(new[] { "/x" }, out _, out _, out _, out _));
            Assert.Equal(10058, RecoveryFunc.AnalyzeCMD(new string[0], out _, out _, out _, out _));
            Run("/x:J1");
            Assert.Equal(SuspendJobBean.JOB_STATUS.LOCKED, Status("J1"));
        }
    }
}
