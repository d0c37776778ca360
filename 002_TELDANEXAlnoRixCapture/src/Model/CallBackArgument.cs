using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.Model
{
    /// <summary>
    /// Argument of callback
    /// </summary>
    public class CallBackArgument
    {
        // Is execute process successfully
        public bool OperationCompleted;
        // ScanJobID
        public string TempReleaseJobID = string.Empty;
        // Exception
        public PSCProcException PSCProcEx;
        // Data dictionary
        public Dictionary<string, GenericData> DataDictionary;
        // ScanJobID
        public string TempSuspendJobID = string.Empty;
        // ProfileName
        public string TempReleaseProfileName = string.Empty;
        // Main window view model
        public MainWindowViewModel mainWindowViewModel;
        // Browse view model
        public ScanBrowseViewModel scanBrowseViewModel;
        // Thumbnail view model
        public ScanThumbnailViewModel scanThumbnailViewModel;
        // FullPage view model
        public ScanFullPageViewModel scanFullPageViewModel;
        // TwoPage view model
        public ScanTwoPageViewModel scanTwoPageViewModel;
        // ScanRectSetting view model
        public ConfigScanRectSettingViewModel scanRectSettingViewModel;
        // Old page count
        public int iOldPageCount;
        // Old group count
        public int iOldGroupCount;
        // Old Next index of scan job before delete document.
        public int iOldNextIndexInScanJob;
        // Document add scan image flag
        public bool bDocumentAddScan = false;
        // Do refresh
        public bool bDoRefresh = false;
        // DocumentType
        public DocumentTypeBean documentTypeBean;
        // Suspend job bean
        public SuspendJobBean suspendJobBean;
        // Batch suspend job idList
        public string[] batchSuspendJobIDList;
        // Insert index
        public int iInsertIndex = -1;
        // Old state
        public SuspendJobBean.JOB_STATE oldState;
        // IsNewJob
        public bool IsNewJob = false;
        /// <summary>
        /// Plain field with no initializer, so it reads false unless the sender sets it. Fields are
        /// public and not synchronized; the background operation and the UI share the same
        /// instance, so each side should touch only the members set for its own step.
        /// </summary>
        public bool DoCheckJobAbort = false;
    }
}
