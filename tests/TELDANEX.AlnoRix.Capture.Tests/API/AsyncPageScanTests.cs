using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Common;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Settings.Separator;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;
using Xunit;

namespace TELDANEX.AlnoRix.Capture.Tests.API
{
    public class AsyncPageScanTests : IDisposable
    {
        private readonly ApiBatchFolder folder = new ApiBatchFolder();

        public void Dispose()
        {
            folder.Dispose();
        }

        [Theory]
        [InlineData(TwainConstants.PatchCodeType.PATCH_CODE2, true)]
        [InlineData(TwainConstants.PatchCodeType.None, false)]
        public void ScannedPageWithAPatchCodeStartsADocument(TwainConstants.PatchCodeType patchCode, bool isSeparator)
        {
            ProfileSettings sett = ApiBatchFolder.Settings(ProfileSettings.FILE_FORMAT.BITMAP);
            sett.DocSepSett = new PatchCodeSepSettings();
            string file = folder.NewPage(sett, Color.White).TempFileFullPath;
            TwainPageInfo scanned = new TwainPageInfo() { ScannedFileName = file, PatchCode = patchCode };

            AsyncPageScanOutputArgs result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            AsyncPageScan.Instance.Init(BatchInfo.SCAN_MODE.ADD_SCAN, sett, (s, e) => { result = (AsyncPageScanOutputArgs)e.Result; done.Set(); }, doc => 0);
            AsyncPageScan.Instance.AsyncDetectSepStart(new AsyncPageScanInputArgs(BatchInfo.SCAN_MODE.ADD_SCAN, scanned, Constants.THUMBNAIL_FACTOR_400, false));
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(20)));
            AsyncPageScan.Instance.Release();

            Assert.False(result.IsExistErr);
            Assert.Equal(120, result.Pi.Width);
            Assert.Equal(isSeparator, result.IsNewDocSep);
            if (isSeparator)
            {
                Assert.Equal(ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_2, result.NewDocSep.PatchCodeType);
            }
        }

        [Theory]
        [InlineData(TwainErrorCode.JAM, PSCException.ECODE_BATCHSCAN_ERROR, 1)]
        [InlineData(TwainErrorCode.OpenedADFCover, PSCException.ECODE_BATCHSCAN_ERROR, 3)]
        [InlineData(TwainErrorCode.Cancel, PSCException.ECODE_BATCHSCAN_CANCEL, 15)]
        public void ScanErrorOfTheDriverIsReportedWithItsCodes(TwainErrorCode twainErrorCode, int errCode, int detailErrCode)
        {
            TwainException twainEx = new TwainException(ErrorCode.FailedScan, DetailErrorCode.Error, twainErrorCode);

            PSCException pscEx = PSCException.GetPSCEx(System.Reflection.MethodBase.GetCurrentMethod(), twainEx, BatchInfo.SCAN_MODE.BATCH_SCAN, new ProfileSettings());

            Assert.Equal(errCode, pscEx.ErrCode);
            Assert.Equal(detailErrCode, pscEx.DetailErrCode);
        }
    }
}
