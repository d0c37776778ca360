/*
 * Declares the request-reply service operations behind document type profiles: loading one from an
 * XML path, saving, deleting or building a default one, and choosing the driver type, scanner and
 * driver setting file. Other operations exchange scan and release settings with the driver, read
 * OCR text or a barcode from a RECT region of an image file, and list libraries and properties
 * from a CMIS server. Every operation declares PSCProcException as its fault, so a client sees
 * service failures as FaultException<PSCProcException>. Each ref parameter, such as the
 * DocumentTypeBean in SetScannerName or the PSCSettings in SaveDocumentTypeBean, is sent to the
 * service, and the value the service leaves is copied back into the caller's variable.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface
{
    /// <summary>
    /// IDocumentTypeBean interface 
    /// </summary>
    [ServiceContract]
    public interface IDocumentTypeBean 
    {
        /// <summary>
        /// Add GetDocumentTypeBean method 
        /// </summary>
        /// <returns>DocumentTypeBean</returns>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        DocumentTypeBean GetDocumentTypeBean(string xmlPath, PSCSettings pscSettings
                                                , bool isRefreshSummary
                                                , ref DocumentTypeBean.DRIVER_TYPE driverType);

        /// <summary>
        /// Add SaveDocumentTypeBean method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void SaveDocumentTypeBean(DocumentTypeBean documentTypeBean
                                  , CommonFunc.CONFIG_MODE configMode
                                  , ref PSCSettings pscSettings);

        /// <summary>
        /// Add SetScanMode method 
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        void SetScanMode(bool doAssistScan);

        /// <summary>
        /// Add GetScanMode method 
        /// </summary>
        /// <returns>doAssistScan</returns>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        bool GetScanMode();

        /// <summary>
        /// Add GetDriverType method 
        /// </summary>
        /// <returns>DRIVER_TYPE</returns>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        DocumentTypeBean.DRIVER_TYPE GetDriverType();

        /// <summary>
        /// Add DeleteDocumentTypeBean method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void DeleteDocumentTypeBean(string documentTypeFileName);

        /// <summary>
        /// Add GetDefaultDocumentTypeBean method 
        /// </summary>
        /// <returns>DocumentTypeBean</returns>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        DocumentTypeBean GetDefaultDocumentTypeBean(CommonFunc.CONFIG_MODE configMode, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.DRIVER_TYPE driverType, string xmlName, PSCSettings pscSettings);

        /// <summary>
        /// Add SetScannerName method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void SetScannerName(ref DocumentTypeBean documentTypeBean
                            , bool isBackToPrevStatus
                            , string scannerName = "DEFAULT"
                            , bool doCheckOpenScanner = true);

        /// <summary>
        ///  Add method SetDriverSelectedSettingFile
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void SetDriverSelectedSettingFile(string settingFile);

        /// <summary>
        /// Add StopTwainMonitor method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        bool StopTwainMonitor();

        /// <summary>
        /// Add method GetZoneOcrString
        /// </summary>
        /// <param name="language">Language of the input character</param>
        /// <returns>string</returns>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        string GetZoneOcrString( string imageFilePath,
                                string temporaryFolder,
                                RECT region,
                                DocumentTypeBean.LANG_ID_TYPE language,
                                int degrees,
                                DocumentTypeBean.ICR_MODETYPE FieldMarkingType,
                                int lCells );

        /// <summary>
        /// Add method GetScannerProfileList
        /// </summary>
        /// <returns>string[]</returns>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        string[] GetScannerProfileList(ref DocumentTypeBean documentTypeBean, bool changePort, bool isBackToPrevStatus);

        /// <summary>
        /// Add method SetDriverType
        /// </summary>
        /// <param name="driverType">Driver type</param>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void SetDriverType(DocumentTypeBean.DRIVER_TYPE driverType);

        /// <summary>
        /// Add method GetScannerList
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        string[] GetScannerList();

        /// <summary>
        ///  Add GetBarcodeString method
        /// </summary>
        /// <returns>string</returns>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        string GetBarcodeString( string imageFilePath,
                                 RECT region,
                                 bool isBarcodeTypeCodabar,
                                 bool isBarcodeTypeCode128,
                                 bool isBarcodeTypeCode39,
                                 bool isBarcodeTypeITF,
                                 bool isBarcodeTypeUpcEanJan,
                                 bool isBarcodeTypePDF417,
                                 bool isBarcodeTypeQRCode,
                                 bool isBarcodeTypeDataMatrix,
                                 bool isBarcodeTypeAztecCode );

        /// <summary>
        /// Add GetRealScannerName
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        string GetRealScannerName();

        /// <summary>
        /// Add GetScannerName
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        string GetScannerName();

        /// <summary>
        /// Add GetDriverName
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        string GetDriverName();
        
        /// <summary>
        ///  Add method GetSelectScannerName
        /// </summary>
        /// <returns>string</returns>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        string GetSelectScannerName();

        /// <summary>
        ///  Add method CheckOpenScanner
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void CheckOpenScanner(bool isBackToPrevStatus);

        /// <summary>
        /// Add SetScannerNameEx method
        /// </summary>
        [FaultContract(typeof(PSCProcException))]
        [OperationContract]
        void SetScannerNameEx(ScannerInfo scannerInfo);

        /// <summary>
        /// Add GetSelectedSettingFile method 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        string GetSelectedSettingFile(bool isBackToPrevStatus);

        /// <summary>
        /// Add GetReleaseSettingInfoFromDriver method 
        /// </summary>
        /// <returns>bool?</returns>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        bool? GetReleaseSettingInfoFromDriver(ref DocumentTypeBean documentTypeBean
                                            , bool isBackToPrevStatus
                                            , bool showMessage);

        /// <summary>
        /// Add SetScanParaToDriver method 
        /// </summary>
        /// <returns>int</returns>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        int SetScanParaToDriver(DocumentTypeBean documentTypeBean
                                , bool isAddMode
                                , int driverProfileIndex
                                , string driverProfileDesc
                                , bool isBackToPrevStatus);

        /// <summary>
        /// Add ReportEvent method
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        void ReportEvent(string msgTest, int iEventType);

        /// <summary>
        /// Takes no input and returns only a bool, which is all a client gets back apart from a
        /// possible PSCProcException fault. IScan and IExecuteInfo each declare a Connect with the
        /// same signature, so a class implementing more than one of these contracts can satisfy all
        /// of them with a single public Connect method.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (PSCProcException))]
        bool Connect();

        /// <summary>
        /// Takes a server address, a user name and a password as separate plain strings on each
        /// call, and returns the library names as a list. GetPropertiesOnCmisServer takes the same
        /// three values plus one library string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        List<string> GetLibraries(string url, string username, string password);

        /// <summary>
        /// Returns the properties as a dictionary from string to string, so each key appears once
        /// and maps to a single string value. The url, username and password are passed again here
        /// rather than referring back to an earlier GetLibraries call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PSCProcException))]
        Dictionary<string, string> GetPropertiesOnCmisServer(string url, string username, string password, string library);

    }
}
