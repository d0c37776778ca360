using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface
{
    /// <summary>
    /// IScan interface 
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IEvent))]
    public interface IScan 
    {
        /// <summary>
        /// Add InitProc method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        bool InitProc(ProcStrings procStrings, PSCLicense.PSCProductType pscProudctType);

        /// <summary>
        /// Add UpdateSettings method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        bool UpdateSettings(PSCSettings settings, PSCReadOnlySettings hidenSettings,
                            PSCLicense.LicenseTypes licTypebool, bool isDiskImportActivated, PSCLicense.PSCProductType pscProudctType);

        /// <summary>
        /// Add Connect method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        bool Connect();

        /// <summary>
        /// Add BatchScan method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void BatchScan(DocumentTypeBean dbTypeBean, string jobId);

        /// <summary>
        /// Add AddScan method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void AddScan(bool doCheck2DBarcode);
        
        /// <summary>
        /// Add InsertScan method 
        /// </summary>
        /// <param name="pageIndex">index of page to insert</param>
        [OperationContract(IsOneWay = true)]
        void InsertScan(int pageIndex, bool doCheck2DBarcode);

        /// <summary>
        /// Add ReplaceScan method 
        /// </summary>
        /// <param name="pageIndex">index of page to replace</param>
        /// <param name="replacePageCount">Number of pages of which you want to replace</param>
        [OperationContract(IsOneWay = true)]
        void ReplaceScan(int pageIndex, int replacePageCount, bool doCheck2DBarcode);

        /// <summary>
        /// Add ASCReplaceScan method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ASCReplaceScan(int[] pageIndexes, bool doCheck2DBarcode);

        /// <summary>
        /// Add CancelScan method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        void CancelScan();

        /// <summary>
        /// Add GetPageInfo method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        PageInfo GetPageInfo(int pageIndex);
       
        /// <summary>
        /// Add GetScanStreamCount method
        /// </summary>
        /// <param name="pageSide">Type of page for counting. 0 = Front, 1 = Back</param>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        int GetScanStreamCount(PageInfo.PAGE_SIDE pageSide);

        /// <summary>
        /// Add GetGroupCount method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        int GetGroupCount();

        /// <summary>
        /// Add GetPageCount method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        int GetPageCount();

        /// <summary>
        ///   Add GetSeparatorString method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        string GetSeparatorString(int separatorIndex);

        /// <summary>
        /// Add DeletePage method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void DeletePage(int[] pageIndexs);

        /// <summary>
        /// Add IsEnableUndo method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        bool IsEnableUndo();

        /// <summary>
        /// Add IsEnableRedo method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        bool IsEnableRedo();

        /// <summary>
        /// Add RotateImage method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void RotateImage(int pageIndex, DocumentTypeBean.ROTATE_DEGREES degrees);

        /// <summary>
        /// Add DoneEdit method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void DoneEdit();

        /// <summary>
        /// Add EditUndo method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void EditUndo();

        /// <summary>
        /// Add EditRedo method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        void EditRedo();

        /// <summary>
        /// Add CutPage method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void CutPage(int[] pageIndexList);

        /// <summary>
        /// Add CopyPage method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        void CopyPage(int[] pageIndexList);

        /// <summary>
        /// Add PastePage method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void PastePage(int pageIndex);

        /// <summary>
        /// Add Mark method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        void Mark(int pageIndex, PageInfo.MARK_STATE markState);

        /// <summary>
        /// Add Unmark method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void Unmark(int pageIndex);

        /// <summary>
        /// Add UnmarkAll method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        void UnmarkAll();

        /// <summary>
        /// Add AddSeparator method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void AddSeparator(string separatorString);

        /// <summary>
        /// Add InsertSeparator method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void InsertSeparator(int index, string separatorString, DocumentTypeBean.SEP_INSERT_MODE sepInsertMode);

        /// <summary>
        /// Add DeleteSeparator method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void DeleteSeparator(int sepIndex);

        /// <summary>
        ///   Add UpdateSeparatorString method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void UpdateSeparatorString(int sepIndex, string separatorString);

        /// <summary>
        /// Add MoveImage method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void MoveImage(int pageIndex, int[] pageMoveIndexList, DocumentTypeBean.SEP_INSERT_MODE insertMode);

        /// <summary>
        /// Add AddFile method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        void AddFile(string[] imageFullPath);

        /// <summary>
        /// Add InsertFile method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        void InsertFile(int pageIndex, string[] imageFullPath);

        /// <summary>
        /// Add IsAssistedScanEnable method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        bool IsAssistedScanEnable();

        /// <summary>
        /// Add GetField method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        Field[] GetField(int pageIndex, string fieldID);

        /// <summary>
        /// Add UpdateField method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void UpdateField(int pageIndex, UpdateFieldInfo[] inFieldInfoArray, bool bMode);

        /// <summary>
        /// Add UpdateManualInputBatchFolder method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void UpdateManualInputBatchFolder(ref DocumentTypeBean documentTypeBean, string batchFolderName);

        /// <summary>
        /// Add SetCallBackResult method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void SetCallBackResult(Dictionary<string, GenericData> args=null);

        /// <summary>
        /// Add Release method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Release(DocumentTypeBean documentTypeBean, string jobID, bool bBatchRelease, string tempFolderPath);

        /// <summary>
        /// Add IsImageFromScanView method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        bool IsImageFromScanView();

        /// <summary>
        /// Add ShowScannerSettingsDialog method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ShowScannerSettingsDialog(bool isBackToPrevStatus);
        
        /// <summary>
        /// Add ReleasePage method
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void ReleasePage(bool isOnlyRemoveCopyData);

        /// <summary>
        /// Add SeparatorScan method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SeparatorScan(DocumentTypeBean documentTypeBean, DocumentTypeBean.SEPARATOR_TYPE sepType);

        /// <summary>
        /// Add FieldScan method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void FieldScan(DocumentTypeBean documentTypeBean);

        /// <summary>
        ///   Add Suspend method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Suspend(SuspendJobBean suspendJobBean, bool bTempFileSort, bool bIsCompleteBatch, bool jumpQC, bool isClearFilter);

        /// <summary>
        /// Add Review method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Review(string batchJobID);

        /// <summary>
        /// Add BatchSuspend method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void BatchSuspend(string batchFolderName, bool isTestScan
                        , bool bChangeJobState = false, bool jumpQC = false);

        /// <summary>
        /// Add GetSeparatorPageCount method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        int GetSeparatorPageCount(int streamCounter, int sepIndex);

        /// <summary>
        /// Add SetFilter method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void SetFilter(PageInfo.FILTER_KIND filterType);

        /// <summary>
        /// Add DoBatchSuspend method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        bool DoBatchSuspend();

        /// <summary>
        /// Add CancelRestore method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        bool CancelRestore();
        
        /// <summary>
        ///   Add DocumentAddScan method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DocumentAddScan(int pageIndex, bool doCheck2DBarcode);
       
        /// <summary>
        /// Add DocumentAddFile method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        Dictionary<string,GenericData> DocumentAddFile(int pageIndex, string[] imageFullPath);
        
        /// <summary>
        ///  Add MoveProcWindowLocation method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        bool MoveProcWindowLocation(int top, int left);

        /// <summary>
        /// Add IsASCEnable method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        bool IsASCEnable(bool bAfterScanCorrection, ReleaseSettingsInfo releaseSettingsInfo);

        /// <summary>
        /// Request-reply with a declared fault, unlike the one-way scan calls, so the caller blocks
        /// until the bean is applied and sees any failure directly.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void UpdateDocumentTypeBean(DocumentTypeBean documentTypeBean);

        /// <summary>
        /// Add ConfigReview method 
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ConfigReview(string profileFileName);

        /// <summary>
        /// One-way, so the call returns before the job is set to idle and no error is sent back;
        /// the client cannot tell whether the jobId was found.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SetExeToIdle(string jobId);

        /// <summary>
        /// No FaultContract is declared here, so a bad pageIndex reaches the client as an untyped
        /// fault rather than a PSCProcException.
        /// </summary>
        [OperationContract]
        int[] GetPageAllStreamRealIndexs(int pageIndex);
    }
}
