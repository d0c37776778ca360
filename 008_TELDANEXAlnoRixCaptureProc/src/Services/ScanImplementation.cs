/*
 * Serves the scan contract for the capture process by working on state held in the application's
 * main window. Nearly every property here reads and writes a same-named member of App.mainWin, so
 * any value set here is shared with every other user of that window. InitProc must run before the
 * other calls, because it creates the batch, the scan profile and the document-type implementation
 * they use. UpdateSettings loads new settings and closes any release or suspend request still
 * marked as executing. BatchScan, AddScan and DocumentAddScan queue their work on the main
 * window's dispatcher and return at once. A failure inside that work becomes a PSCProcException
 * and goes to DoAfterOperation, while success is handled by the completion handlers they pass on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.ServiceModel;
using System.Reflection;

using log4net.Core;
using log4net;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Threading;


using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using PageInfo = TELDANEX.AlnoRix.Capture.API.Batch.PageInfo;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using TELDANEX.AlnoRix.Capture.API;
using TELDANEX.AlnoRix.Capture.API.Scan;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Util;
using static TELDANEX.AlnoRix.Capture.API.Util.Detector;

using FieldInfo = TELDANEX.AlnoRix.Capture.API.Batch.FieldInfo;

namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    /// <summary>
    /// ScanImplementation
    /// </summary>
    public partial class ScanImplementation:IScan
    {

        #region Variables
#pragma warning disable
        /// <summary>
        /// 
        /// </summary>
        private string currBatchSepFirstJobId;
        /// <summary>
        /// 
        /// </summary>
        private bool isPageScanHasEx;
        /// <summary>
        /// Barcode channel
        /// </summary>
        private BarcodeChannnel detectBarcodeChannel;
        /// <summary>
        /// Barcode interface
        /// </summary>
        private TELDANEX.AlnoRix.Capture.DetectProc.Interface.IBarcode barcodeProxy;
        /// <summary>
        /// Scan buffer parameter
        /// </summary>
        private ReplaceScanArgs replaceScanArgs;
        #endregion

        /// <summary>
        /// 
        /// </summary>
        private MainWindow MainWin
        {
            // App.mainWin is read again on every access and never cached, so every forwarding
            // property below acts on whichever window App.mainWin refers to at that moment.
            get
            {
                return App.mainWin;
            }
        }
        #region Main Window Variables

        /// <summary>
        /// Permanent batch
        /// </summary>
        private BatchInfo PermanetBatch
        {
            // The batch is owned by the main window. InitProc replaces it with a new BatchInfo,
            // and every scan and field method below works on whatever this getter returns at the
            // time of the call.
            get
            {
                return MainWin.PermanetBatch;
            }
            // Assigning here replaces the main window's batch for all of its users, not only for
            // this class.
            set
            {
                MainWin.PermanetBatch = value;
            }
        }
        /// <summary>
        /// Permanetly profile
        /// </summary>
        private ProfileSettings PermanetBatchProfile
        {
            // The profile that the scan calls hand to the batch. InitProc creates it, and AddScan
            // and DocumentAddScan change its DoScanDisplayPages before they scan.
            get
            {
                return MainWin.PermanetBatchProfile;
            }
            set
            {
                MainWin.PermanetBatchProfile = value;
            }
        }
        /// <summary>
        /// Current document type bean
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean CurrentDocumentTypeBean
        {
            // AddScan reads m_bScanDisplayPages from this bean, so it must be set before AddScan
            // is called.
            get
            {
                return MainWin.CurrentDocumentTypeBean;
            }
            set
            {
                MainWin.CurrentDocumentTypeBean = value;
            }
        }

        /// <summary>
        /// Current suspend job bean
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean CurrentSuspendJobBean
        {
            get
            {
                return MainWin.CurrentSuspendJobBean;
            }
            set
            {
                MainWin.CurrentSuspendJobBean = value;
            }
        }

        /// <summary>
        /// Current fisc canner
        /// </summary>
        private TWAINManager CurrentFiScn
        {
            get
            {
                return MainWin.CurrentFiScn;
            }
            set
            {
                MainWin.CurrentFiScn = value;
            }
        }

        /// <summary>
        /// Message box result
        /// </summary>
        private Nullable<bool> messageResult
        {
            // Shares the result of a message box with the main window. Nothing in this file reads
            // it.
            get
            {
                return MainWin.messageResult;
            }
            set
            {
                MainWin.messageResult = value;
            }
        }

        #endregion

        #region Public Variables
        /// <summary>
        /// PDF password.
        /// </summary>
        private string pdfPassword
        {
            get
            {
                return MainWin.PDFPassword;
            }
            set
            {
                MainWin.PDFPassword = value;
            }
        }

        /// <summary>
        /// IPP call back channel
        /// </summary>
        private IEvent ScanCallBack
        {
            // The callback channel lives on the main window, so it survives across calls to this
            // service.
            get
            {
                return MainWin.ScanCallBack;
            }
            set
            {
                MainWin.ScanCallBack = value;
            }
        }

        /// <summary>
        /// Current process Type
        /// </summary>
        private CommonFunc.PROCESS_TYPE ProcessType
        {
            // The scan entry points write ADD or INSERT here before they queue work. Any code that
            // runs later reads the value from the main window.
            get
            {
                return MainWin.ProcessType;
            }
            set
            {
                MainWin.ProcessType = value;
            }
        }

        private bool bIsSetSelectedSettingFile
        {
            // Forwards to the main window flag of the same name. This file neither reads nor
            // writes it.
            get
            {
                return MainWin.bIsSetSelectedSettingFile;
            }
            set
            {
                MainWin.bIsSetSelectedSettingFile = value;
            }
        }

        /// <summary>
        /// Get or Set new mainwindow handle.
        /// </summary>
        private IntPtr handle
        {
            // InitProc fills this with the Win32 handle of the WPF main window.
            get
            {
                return MainWin.handle;
            }
            set
            {
                MainWin.handle = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private bool m_isImageFromScanView
        {
            // InitProc sets this to true. Nothing else in this file changes it.
            get
            {
                return MainWin.m_isImageFromScanView;
            }
            set
            {
                MainWin.m_isImageFromScanView = value;
            }
        }

        /// <summary>
        /// Save spad file OverWrite option.
        /// </summary>
        private bool spFileOverWriteStatus
        {
            get
            {
                return MainWin.SPOverWriteStatus;
            }
            set
            {
                MainWin.SPOverWriteStatus = value;
            }
        }
        /// <summary>
        /// Current document type bean implementation.
        /// </summary>
        private DocumentTypeBeanImplementation CurrentDocTypeBeanImplementation
        {
            get
            {
                return MainWin.CurrentDocTypeBeanImplementation;
            }
            set
            {
                MainWin.CurrentDocTypeBeanImplementation = value;
            }
        }

        /// <summary>
        /// Setting parameter of AlnoRixCapture-Server.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCSettings PermanetSettings
        {
            // UpdateSettings replaces this object, and it is also passed to GetProfileFolder.
            get
            {
                return MainWin.PermanetSettings;
            }
            set
            {
                MainWin.PermanetSettings = value;
            }

        }

        /// <summary>
        /// String value of external displayed to user.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.ProcStrings PermanetStrings
        {
            get
            {
                return MainWin.PermanetStrings;
            }
            set
            {
                MainWin.PermanetStrings = value;
            }

        }
        /// <summary>
        /// Setting value of application and file.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense.LicenseTypes PermanetLicType
        {
            get
            {
                return MainWin.PermanetLicType;
            }
            set
            {
                MainWin.PermanetLicType = value;
            }
        }


        /// <summary>
        /// readonly setting of  AlnoRixCapture-Server.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCReadOnlySettings PermanetReadOnlySettings
        {
            // After UpdateSettings replaces this object, it also writes the license type, the
            // disk-import flag and the product type onto it. The scan methods pass it to the
            // license check and to the port change.
            get
            {
                return MainWin.PermanetReadOnlySettings;
            }
            set
            {
                MainWin.PermanetReadOnlySettings = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private bool getCallBackResult
        {
            get
            {
                return MainWin.getCallBackResult;
            }
            set
            {
                MainWin.getCallBackResult = value;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        private bool HasInitialed
        {
            // Guard flag for InitProc, kept on the main window so that it lasts for the window's
            // lifetime.
            get
            {
                return MainWin.HasInitialed;
            }
            set
            {
                MainWin.HasInitialed = value;
            }
        }

        /// <summary>
        /// Lock Scanner Profile Result
        /// </summary>
        private int LockScannerProfileResult
        {
            get
            {
                return MainWin.LockScannerProfileResult;
            }
            set
            {
                MainWin.LockScannerProfileResult = value;
            }
        }

        /// <summary>
        /// List Separator suspend job information
        /// </summary>
        private List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.BatchSeparatorSuspendInfoBean> BatchSepaSuspInfoBeanlst
        {
            get
            {
                return MainWin.BatchSepaSuspInfoBeanlst;
            }
            set
            {
                MainWin.BatchSepaSuspInfoBeanlst = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private string ScanStartTime
        {
            get
            {
                return MainWin.ScanStartTime;
            }
            set
            {
                MainWin.ScanStartTime = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private int ftpDlgResult
        {
            get
            {
                return MainWin.FTPDlgResult;
            }
            set
            {
                MainWin.FTPDlgResult = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private int ftpDlgApply
        {
            get
            {
                return MainWin.FTPDlgApply;
            }
            set
            {
                MainWin.FTPDlgApply = value;
            }
        }

        /// <summary>
        /// release request state
        /// </summary>
        private CommonFunc.RELEASE_EXEC_STATE ReleaseExecState
        {
            // UpdateSettings moves this from EXECUTING to FIN.
            get
            {
                return MainWin.ReleaseExecState;
            }
            set
            {
                MainWin.ReleaseExecState = value;
            }
        }

        /// <summary>
        /// release request Job id
        /// </summary>
        private string ReleaseExecJobID
        {
            get
            {
                return MainWin.ReleaseExecJobID;
            }
            set
            {
                MainWin.ReleaseExecJobID = value;
            }
        }

        /// <summary>
        /// suspend job state
        /// </summary>
        private CommonFunc.SUSPEND_EXEC_STATE SuspendExecState
        {
            // UpdateSettings moves this from EXECUTING to FIN, in the same way as the release
            // state.
            get
            {
                return MainWin.SuspendExecState;
            }
            set
            {
                MainWin.SuspendExecState = value;
            }
        }

        /// <summary>
        /// suspend request Job id
        /// </summary>
        private string SuspendExecJobID
        {
            get
            {
                return MainWin.SuspendExecJobID;
            }
            set
            {
                MainWin.SuspendExecJobID = value;
            }
        }
        #endregion

        /// <summary>
        /// Get or set Job id
        /// </summary>
        private string JobId { get; set; }

        /// <summary>
        /// Get or set the flag whether the flowsetting file is used when exec BatchScan.
        /// </summary>
        private bool m_IsConfigJobScan { get; set; }

        #region Initial Process

        #region IScan member

        /// <see cref="TELDANEX.AlnoRix.Capture.Proc.Interface.IScan"/>
        /// <summary>
        /// Initialization processing
        /// </summary>
        /// <param name="procStrings">External displayed state</param>
        /// <param name="pscProudctType">Product type</param>
        /// <returns></returns>
        public bool InitProc(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.ProcStrings procStrings, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense.PSCProductType pscProudctType)
        {
            // Each public method logs Start on entry and logs End in finally, so the End line is
            // written even when the method throws.
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // On any call after the first, the whole block is skipped and true is returned, so
                // the procStrings passed to a later call never replace the strings stored on the
                // first one.
                if (!this.HasInitialed)
                {
                    PermanetStrings = procStrings;
                    // Hands the main window, DetectBarcode and DetectOCR to ProfileSettings.Init
                    // before any profile object is created below.
                    ProfileSettings.Init(this.MainWin, DetectBarcode, DetectOCR);
                    //Register Scan event
                    this.InitScanEvent();
                    //Set value to IPP main window handler
                    handle = new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;
                    // Initialization Batch Info  
                    PermanetBatch = new BatchInfo();
                    // A new, empty profile is made here. The scan methods expect a filled-in
                    // profile, which later code outside this method must supply.
                    PermanetBatchProfile = new ProfileSettings();
                    m_isImageFromScanView = true;
                    // Batch scans begin without the configured-job flag.
                    m_IsConfigJobScan = false;

                    // Initialization DocumentTypeBeanImplementation
                    CurrentDocTypeBeanImplementation = new DocumentTypeBeanImplementation();
                    // Initializes the SPLiberationLib globals for the PSC application type.
                    SPLiberationLib.Global.Init(SPLiberationLib.ProfileController.AppType.PSC);
                    // The flag is set only after every step above has succeeded. If any step
                    // throws, HasInitialed stays false and the next call runs the whole
                    // initialization again.
                    HasInitialed = true;
                }
                // Returns true both for a fresh initialization and when it has already been done.
                // Failure is reported only as a thrown fault.
                return true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to InitProc", ex));
                // Every exception from initialization reaches the client as
                // FaultException<PSCProcException>, built by GetPSCProcEx with 10033 as its code
                // argument.
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        #endregion

        /// <see cref="TELDANEX.AlnoRix.Capture.Proc.Interface.IScan"/>
        /// <summary>
        /// Update global setting infomation to Proc, After change Setting in Title View
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="readOnlySettings"></param>
        /// <param name="licType"></param>
        /// <param name="isDiskImportActivated"></param>
        /// <param name="pscProudctType">Product type</param>
        /// <returns></returns>
        public bool UpdateSettings(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCSettings settings, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCReadOnlySettings readOnlySettings, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense.LicenseTypes licType, bool isDiskImportActivated, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense.PSCProductType pscProudctType)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                //Refresh value of PermanetSettings for MainWindowImplementation Class
                this.PermanetSettings = settings;
                // The three assignments after this one write onto the read-only settings that were
                // just stored, so they take effect in the shared state at once.
                this.PermanetReadOnlySettings = readOnlySettings;
                this.PermanetLicType = licType;
                // PermanetLicType is assigned on the line before, so the value copied here is the
                // licType that was passed in.
                this.PermanetReadOnlySettings.LicType = this.PermanetLicType;
                this.PermanetReadOnlySettings.IsDiskImportActivated = isDiskImportActivated;
                // The product type passed in is stored only in the read-only settings.
                this.PermanetReadOnlySettings.PSCType = pscProudctType;

                //Create Profile Filder
                ProcFunc.CreateDir(CommonFunc.GetProfileFolder(settings, readOnlySettings));
                // create job temp folder
                ProcFunc.CreateDir(GetJobWorkFolder(false, ""));
                // change release request state
                if (this.ReleaseExecState == CommonFunc.RELEASE_EXEC_STATE.EXECUTING)
                {
                    // Only an EXECUTING release request changes. Any other state is left as it is,
                    // and the job ID is cleared with an empty string.
                    SetReleaseExecState(CommonFunc.RELEASE_EXEC_STATE.FIN, string.Empty);
                }
                // change suspend job state
                if (this.SuspendExecState == CommonFunc.SUSPEND_EXEC_STATE.EXECUTING)
                {
                    // Handled in the same way as the release state: only EXECUTING moves to FIN,
                    // with an empty job ID.
                    SetSuspendExecState(CommonFunc.SUSPEND_EXEC_STATE.FIN, string.Empty);
                }
                
                // The directories are created before the state resets. If either CreateDir throws,
                // neither state is reset and the caller gets a fault with code argument 10033.
                return true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to UpdateSettings", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Connect
        /// </summary>
        /// <returns>true:Success false:Fail</returns>
        public bool Connect()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Returns true without doing any work, and finally still logs End.
                return true;
            }
            catch (PSCException ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BatchProfile.Init().ErrorCode:{0} Error:{1}", ex.ErrCode, ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        #region IScan member

        /// <see cref="TELDANEX.AlnoRix.Capture.Proc.Interface.IScan"/>
        /// <summary>
        /// Is Assisted enable
        /// </summary>
        /// <returns></returns>
        public bool IsAssistedScanEnable()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Reads the profile straight from the main window, which is the same object as
                // PermanetBatchProfile.
                return MainWin.PermanetBatchProfile.IsAssistedScanEnabled();
            }
            catch (PSCException ex)
            {
                // The scanner port is changed and the call retried only for the TWAIN driver with
                // the scanner-not-found error (1115). Every other scanner exception is passed on with its own
                // error code.
                if ((MainWin.PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN) &&
                    (ex.ErrCode == (int)ERROR_CODE.ERROR_SELECTED_SCANNER))
                {
                    // When ChangeScannerPort returns true, the check runs exactly once more. When
                    // it returns false, the original exception is reported.
                    if (ProcFunc.ChangeScannerPort(MainWin.PermanetBatchProfile, this.PermanetReadOnlySettings, true, true))
                    {
                        //After error handling succeeds, retry the processing that has failed.
                        try
                        {
                            return MainWin.PermanetBatchProfile.IsAssistedScanEnabled();
                        }
                        catch (Exception exRetry)
                        {
                            LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to IsAssistedScanEnable", exRetry));
                            // A failure of the retry is wrapped with code argument 10033, while
                            // the first PSCException keeps its own code through GetPSCProcEx(ex).
                            throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(exRetry, 10033));
                        }
                    }
                    else
                    {
                        LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to IsAssistedScanEnable", ex));
                        // An exception thrown inside a catch block is not caught by a later catch
                        // of the same try, so this fault goes straight to the caller and does not
                        // reach the generic handler below.
                        throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex));
                    }
                }
                else
                {
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to IsAssistedScanEnable", ex));
                    throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex));
                }
            }
            catch (Exception ex)
            {
                // Handles exceptions that are not PSCException, such as a failure to reach the
                // profile, with code argument 10033.
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to IsAssistedScanEnable", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }
        #endregion



        #endregion

        #region API Wrapper Function

        #region Document

        #region IScan member

        /// <see cref="TELDANEX.AlnoRix.Capture.Proc.Interface.IScan"/>
        /// <summary>
        /// Get page field
        /// </summary>
        /// <param name="pageIndex">page index</param>
        /// <param name="fieldID">field id</param>
        /// <returns>return field</returns>
        public TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field[] GetField(int pageIndex, string fieldID)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // With a non-empty fieldID the result has one element. With an empty one it holds
                // every field of the page, in list order. For example, a page with three fields
                // and fieldID "" gives an array of three.
                TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field[] ReturnField = null;
                PageInfo mPageInfo = this.PermanetBatch.GetPageInfo(pageIndex);
                // Only string.Empty selects all fields. Any other value, including null, takes the
                // single-field path.
                if (fieldID != string.Empty)
                {
                    ReturnField = new  TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field[1];
                    FieldInfo fieldInfo = mPageInfo.GetField(fieldID);
                    ReturnField[0] = GetFieldItem(fieldInfo);
                }
                else
                {
                    // A page with no fields yields an empty array, not null.
                    ReturnField = new  TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field[mPageInfo.FieldList.Count];
                    for (int index = 0; index < mPageInfo.FieldList.Count; index++)
                    {
                        // Each entry of FieldList is cast to FieldInfo, so an entry of any other
                        // type throws and the catch below turns the result into null.
                        ReturnField[index] = GetFieldItem((FieldInfo)mPageInfo.FieldList[index]);
                    }
                }
                return ReturnField;
            }
            catch
            {
                // Every failure, such as a bad page index or a field that is not found, is
                // swallowed without logging, and the caller gets null instead of a fault.
                return null;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <returns></returns>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field GetFieldItem(FieldInfo fieldInfo)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Copies ID, name, result and DPI for every field type. Only barcode zones receive the
            // type and the default settings below.
            TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field mField = new TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field();
            mField.m_strFieldID = fieldInfo.FieldID;
            mField.m_strFieldName = fieldInfo.FieldName;
            mField.m_strFieldResult = fieldInfo.FieldResult;
            mField.FieldImage.m_iPageDpi = fieldInfo.FieldDpi;
            // A field type other than BARCODEZONE falls to default, so m_FieldType and the other
            // settings keep whatever values the Field constructor gives them.
            switch (fieldInfo.FieldType)
            {
                case ProfileSettings.FIELD_TYPE.BARCODEZONE:
                    mField.m_FieldType = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FIELD_TYPE.BARCODE;

                    // If any one edge of the region is non-zero, the region counts as a selected
                    // area. If all four edges are zero, no area is selected and BarcodeSepRange is
                    // not set.
                    if (fieldInfo.Region.Top != 0
                        || fieldInfo.Region.Bottom != 0
                        || fieldInfo.Region.Left != 0
                        || fieldInfo.Region.Right != 0)
                    {
                        mField.BarcodeSetting.m_bAreaSelected = true;
                        // Converts the field's Rectangle into the detect-range form that the
                        // barcode setting uses.
                        mField.BarcodeSetting.BarcodeSepRange = this.RectangleToDetectRange(fieldInfo.Region);
                    }
                    else
                    {
                        mField.BarcodeSetting.m_bAreaSelected = false;
                    }

                    // The validation, lookup and display options below are all switched off for
                    // barcode fields.
                    mField.m_bReadOnly = false;
                    mField.m_bRequire = false;
                    mField.m_bSticky = false;
                    mField.m_bUseCharacterMask = false;
                    mField.m_bUseLength = false;
                    mField.m_bUseNumericValue = false;
                    mField.m_bDatabaseLookup = false;
                    mField.m_bIsHideField = false;
                    mField.m_strUseCharacterRulesMask = string.Empty;
                    // -1 is used for the length and numeric limits that are switched off above.
                    mField.m_iMinLength = -1;
                    mField.m_iMaxLength = -1;
                    mField.m_dMinNumericValue = -1;
                    mField.m_dMaxNumericValue = -1;
                    // new DateTime() is DateTime.MinValue, so no scan time is carried with the
                    // field.
                    mField.m_dScanStartTime = new DateTime();
                    mField.m_bAllPagesApplied = true;
                    // Applied to all pages, so no single page number is given and -1 is used.
                    mField.m_iAppliedPageNo = -1;
                    // Marks the converted field as updated.
                    mField.m_bUpdated = true;
                    break;
                default:
                    break;
            }
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            // No try block surrounds this, so an exception goes to the caller, and in GetField the
            // caller turns it into null.
            return mField;
        }

        /// <see cref="TELDANEX.AlnoRix.Capture.Proc.Interface.IScan"/>
        /// <summary>
        /// Update field
        /// </summary>
        /// <param name="pageIndex">page index</param>
        /// <param name="fieldInfoArray">Field infomation</param>
        /// <param name="bIsUpdateMode"></param>
        public void UpdateField(int pageIndex, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.UpdateFieldInfo[] fieldInfoArray, bool bIsUpdateMode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Builds one batch FieldInfo for each entry, keeping the order. An empty array
                // gives an empty update, and a null array throws and becomes a fault.
                List<FieldInfo> FieldInfoList = new List<FieldInfo>();
                for (int index = 0; index < fieldInfoArray.Length; index++)
                {
                    FieldInfo fieldInfo = new FieldInfo();
                    fieldInfo.FieldID = fieldInfoArray[index].FieldID;
                    fieldInfo.FieldDpi = fieldInfoArray[index].FieldDpi;
                    // The entry's StrValue becomes the stored field result. FieldName and
                    // FieldType are not set on the new FieldInfo.
                    fieldInfo.FieldResult = fieldInfoArray[index].StrValue;
                    // The bean region is converted with ToRectAngle into the Rectangle form that
                    // the batch stores.
                    fieldInfo.Region = fieldInfoArray[index].Region.ToRectAngle();
                    FieldInfoList.Add(fieldInfo);
                }
                // The page index and the update-mode flag are passed on unchanged. The batch
                // decides how they are applied.
                PermanetBatch.UpdateField(pageIndex, FieldInfoList.ToArray(), bIsUpdateMode);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to UpdateField", ex));
                throw new FaultException<PSCProcException>(ProcFunc.GetPSCProcEx(ex, 10033));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <see cref="TELDANEX.AlnoRix.Capture.Proc.Interface.IScan"/>
        /// <summary>
        /// Batch scan
        /// </summary>
        /// <param name="dbTypeBean">Document type bean</param>
        /// <param name="jobId">Job id</param>
        public void BatchScan(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean dbTypeBean, string jobId)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // Sets the callback channel on the calling thread, before the scan is queued, so it is
            // in place when later work reports through it.
            SetCallBackChannel();

            // Written inside the queued delegate. A non-null value after the try means the scan
            // could not be started.
            PSCProcException procEx = null;
            // Reset here on the calling thread before queuing. AddScan and DocumentAddScan reset
            // it inside their delegates instead.
            isPageScanHasEx = false;
            // BeginInvoke returns at once, so BatchScan never throws the scan's errors to its
            // caller. They reach the client only through DoAfterOperation.
            App.mainWin.Dispatcher.BeginInvoke((Action)(() =>
            {
                try
                {
                    // Checks the profile's scanner against the license. If this check throws,
                    // GotoBatch is never called.
                    ProcFunc.CheckScannerByLicense(PermanetBatchProfile.ScannerName, PermanetBatchProfile, PermanetReadOnlySettings);

                    // The batch scan itself (job ID, scan events, profile and scan) runs only after the
                    // license check above has succeeded.
                    GotoBatch(jobId, dbTypeBean);
                }
                catch (FaultException<PSCProcException> ex)
                {
                    //Warning of outside Setting(ver.1.3)
                    procEx = ex.Detail;
                    // Any fault raised here, such as from the license check, is reported as
                    // scanner-not-found (1115), whatever code it carried.
                    procEx.ErrorCode = (int)PSCProcStatusCode.DETECT_SCANNER_ERROR;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to BatchScan", ex));
                    // Any other exception is logged and wrapped with code argument 10033, keeping
                    // whatever it carried.
                    procEx = ProcFunc.GetPSCProcEx(ex, 10033);
                }
                // DoAfterOperation runs only when the scan could not be started. A successful
                // start reports nothing here.
                if (procEx != null)
                {
                    // Clears Topmost before the failure is reported.
                    MainWin.Topmost = false;
                    DoAfterOperation(procEx);
                }
                // Logged at the end of the queued work, so it can appear well after BatchScan has
                // returned.
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }), DispatcherPriority.Normal);
        }

        /// <see cref="TELDANEX.AlnoRix.Capture.Proc.Interface.IScan"/>
        /// <summary>
        /// Add page to end of batch
        /// </summary>
        /// <param name="doCheck2DBarcode">Whether to detect barcode for page separation</param>
        public void AddScan(bool doCheck2DBarcode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Set before queuing, so the shared process type already reads ADD when the queued
            // work runs.
            ProcessType = CommonFunc.PROCESS_TYPE.ADD;
            // These lines run outside any try block, so a missing document-type bean throws
            // straight to the caller and no work is queued.
            PermanetBatchProfile.DoScanDisplayPages = CurrentDocumentTypeBean.m_bScanDisplayPages;
            SetCallBackChannel();
            //Add scanning
            App.mainWin.Dispatcher.BeginInvoke((Action)delegate()
            {
                // Stays null in this method, so DoAfterOperation gets no extra data when AddScan
                // fails.
                Dictionary<string, GenericData> args = null;
                isPageScanHasEx = false;
                PSCProcException procEx = null;
                try
                {
                    ProcFunc.CheckScannerByLicense(PermanetBatchProfile.ScannerName, PermanetBatchProfile, PermanetReadOnlySettings);
                    // When the barcode check is on, the image-file step is prepared first. Then
                    // CreateImageFile is registered with the batch as its after-scan-save handler.
                    if (doCheck2DBarcode)
                    {
                        InitCreateImageFile();
                        PermanetBatch.SetScanEvents(new BatchInfo.AfterScanSaveFileHandler(CreateImageFile));
                    }
                    // Raises the window above others while scanning. Only the failure path below
                    // lowers it again.
                    MainWin.Topmost = true;
                    // Passes the profile, the thumbnail factor, the barcode flag and the
                    // completion handler that takes over once the scan has started.
                    PermanetBatch.AddScan(PermanetBatchProfile, GetThumbnailFactor(), doCheck2DBarcode, twainAddScan_RunWorkerCompleted);                       
                }
                catch (FaultException<PSCProcException> ex)
                {
                    // The fault's detail is reused, and its code is overwritten below.
                    procEx = ex.Detail;
                    // A fault raised here is reported as scanner-not-found (1115), whatever code it
                    // carried.
                    procEx.ErrorCode = (int)PSCProcStatusCode.DETECT_SCANNER_ERROR;
                }
                catch (PSCException ex)
                {
                    // when occured error(error code 1115 or 2024),try to change port and resume scaning.
                    if (PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN && (ex.ErrCode == (int)ERROR_CODE.ERROR_SELECTED_SCANNER || ex.ErrCode == (int)ERROR_CODE.ERROR_SCANNER_NAME))
                    {
                        // On success, AddScan is called exactly once more with the same arguments.
                        // When no port change is made, the original error is reported with its own
                        // code.
                        if (ProcFunc.ChangeScannerPort(PermanetBatchProfile, PermanetReadOnlySettings, true, true))
                        {
                            try
                            {
                                PermanetBatch.AddScan(PermanetBatchProfile, GetThumbnailFactor(), doCheck2DBarcode, twainAddScan_RunWorkerCompleted);
                            }
                            catch (Exception exretry)
                            {
                                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to AddScan", exretry));
                                // A failure of the retry is reported with code argument 10033, not
                                // with the scanner's code.
                                procEx = ProcFunc.GetPSCProcEx(exretry, 10033);
                            }
                        }
                        else
                        {
                            LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to AddScan", ex));
                            procEx = ProcFunc.GetPSCProcEx(ex);
                        }
                    }
                    // occured other error,he following should be processed.
                    else
                    {
                        LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to AddScan", ex));
                        procEx = ProcFunc.GetPSCProcEx(ex);
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to AddScan", ex));
                    // Any exception that is not PSCException becomes a PSCProcException with code
                    // argument 10033.
                    procEx = ProcFunc.GetPSCProcEx(ex, 10033);
                }
                if (procEx != null)
                {
                    MainWin.Topmost = false;
                    // args is still null here.
                    DoAfterOperation(procEx, args);
                }
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            },DispatcherPriority.Normal);
        }

        /// <see cref="TELDANEX.AlnoRix.Capture.Proc.Interface.IScan"/>
        /// <summary>
        /// Document add scan
        /// </summary>
        /// <param name="pageIndex">Insert target page index</param>
        /// <param name="doCheck2DBarcode">Whether to detect barcode for page separation at last</param>
        public void DocumentAddScan(int pageIndex, bool doCheck2DBarcode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Set before queuing, so the shared process type reads INSERT while this scan runs.
            ProcessType = CommonFunc.PROCESS_TYPE.INSERT;
            //Get document's page's insert start index
            int insertIndex = 0;
            PermanetBatchProfile.DoScanDisplayPages = false; //When insert scanning always isn't preview only no separation page

            SetCallBackChannel();
            //Insert scanning
            App.mainWin.Dispatcher.BeginInvoke((Action)delegate()
            {
                isPageScanHasEx = false;
                PSCProcException procEx = null;
                try
                {
                    ProcFunc.CheckScannerByLicense(PermanetBatchProfile.ScannerName, PermanetBatchProfile, PermanetReadOnlySettings);
                    if (doCheck2DBarcode)
                    {
                        // Unlike AddScan, this only prepares the image-file step. No after-save
                        // handler is registered with the batch.
                        InitCreateImageFile();
                    }
                    MainWin.Topmost = true;
                    // The page index is passed unchanged to the batch, which inserts the scanned
                    // pages there and then calls twainDocumentAddScan_RunWorkerCompleted.
                    PermanetBatch.DocumentAddScan(pageIndex, PermanetBatchProfile, GetThumbnailFactor(), doCheck2DBarcode, twainDocumentAddScan_RunWorkerCompleted);
                }
                catch (FaultException<PSCProcException> ex)
                {
                    procEx = ex.Detail;
                    // Reported as the scanner-detection error, whatever code the fault carried.
                    procEx.ErrorCode = (int)PSCProcStatusCode.DETECT_SCANNER_ERROR;
                }
                catch (PSCException ex)
                {
                    // when occured error(error code 1115 or 2024),try to change port and resume scaning.
                    if (PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN && (ex.ErrCode == (int)ERROR_CODE.ERROR_SELECTED_SCANNER || ex.ErrCode == (int)ERROR_CODE.ERROR_SCANNER_NAME))
                    {
                        // Same port change and single retry as in AddScan, with the same insert
                        // target page.
                        if (ProcFunc.ChangeScannerPort(PermanetBatchProfile, PermanetReadOnlySettings, true, true))
                        {
                            try
                            {
                                PermanetBatch.DocumentAddScan(pageIndex, PermanetBatchProfile, GetThumbnailFactor(), doCheck2DBarcode, twainDocumentAddScan_RunWorkerCompleted);
                            }
                            catch (Exception exretry)
                            {
                                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DocumentAddScan", exretry));
                                procEx = ProcFunc.GetPSCProcEx(exretry, 10033);
                            }
                        }
                        else
                        {
                            LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DocumentAddScan", ex));
                            procEx = ProcFunc.GetPSCProcEx(ex);
                        }
                    }
                    // occured other error,he following should be processed.
                    else
                    {
                        LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DocumentAddScan", ex));
                        procEx = ProcFunc.GetPSCProcEx(ex);
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DocumentAddScan", ex));
                    // Any exception that is not PSCException is wrapped with code argument 10033.
                    procEx = ProcFunc.GetPSCProcEx(ex, 10033);
                }
                if (procEx != null)
                {
                    MainWin.Topmost = false;
                    // Unlike AddScan, a failure here sends a dictionary to DoAfterOperation. It
                    // holds one entry: the insert index under the enum name of
                    // DOCUMENT_APP_ADD_PAGE_FIRST_INSERT_INDEX.
                    Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
                    args.Add(CommonFunc.GENERIC_DATA_KEY.DOCUMENT_APP_ADD_PAGE_FIRST_INSERT_INDEX.ToString(), new GenericData(insertIndex));
                    DoAfterOperation(procEx, args);
                }
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
                return;
            },DispatcherPriority.Normal);
        }

        #endregion
        #endregion
        #endregion
    }
}
