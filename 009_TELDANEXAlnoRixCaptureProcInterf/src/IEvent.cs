using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Collections.Generic;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface
{
    /// <summary>
    /// IEvent class
    /// </summary>
    public interface IEvent
    {
        /// <summary>
        /// Add method OnAfterPageScan
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnAfterPageScan(PageInfo pageInfo, int iScanType, PagesInfo pagesInfo);

        /// <summary>
        /// Add method OnAfterOperation
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnAfterOperation(PSCProcException procEx, Dictionary<string, GenericData> dic = null);
       
        /// <summary>
        /// Add method OnScanVirtualDuplex
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnScanVirtualDuplex();
        
        /// <summary>
        /// Add method OnFixFileName
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnFixFileName();

        /// <summary>
        /// Add method OnOverWrite
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnOverWrite(string fileName, bool hasExistOverwriteErr);

        /// <summary>
        /// Add method OnJam
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnJam();
       
        /// <summary>
        /// Add method OnMultiTiffOver2GB
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnMultiTiffOver2GB(DocumentTypeBean.SHARP_TYPE sharpType, int pageIndex);

        /// <summary>
        /// Add method OnOverWriteToAsk
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnOverWriteToAsk();

        /// <summary>
        /// Add method OnDoAbort
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnDoAbort(string jobId);

        /// <summary>
        ///  Add method OnSetPDFPassword
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnSetPDFPassword();

        /// <summary>
        /// Add method OnFTPUploadFileOverWrite
        /// </summary>
        /// <param name="fileName">FTP file name in error</param>
        [OperationContract(IsOneWay = true)]
        void OnFTPUploadFileOverWrite(string fileName, int result);

        /// <summary>
        /// Add method OnFTPUploadFileErr
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnFTPUploadFileErr(string fileName);

        /// <summary>
        /// Add method OnNotSupportAIQCOrMultifeed
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnNotSupportAIQCOrMultifeed(bool isSetAIQC, bool isSetMultiFeed);

        /// <summary>
        /// One-way callback, so the service never waits for the client and any exception thrown by
        /// the client handler is not reported back. The page and document counters are passed as
        /// lists, which lets several counts travel in one call.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnUpdateCounter(string jobId, string profileName, SuspendJobBean suspendJobBean, List<int> pageCounter, List<int> docCounter);
    }
}
