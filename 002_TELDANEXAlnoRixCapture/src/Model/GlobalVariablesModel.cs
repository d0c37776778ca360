using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Reflection;
using System.ServiceModel;
using System.Collections.ObjectModel;
using log4net;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;

using System.Diagnostics;
using System.Windows.Threading;

using System.Windows.Media.Imaging;

namespace TELDANEX.AlnoRix.Capture.Model
{
  class GlobalVariablesModel
  {

    internal static ProcStrings ProcStrings = null;
    #region Common Field
    /// <summary>
    /// This always equals ReleasingJobList.Count plus SuspendingJobList.Count, as recomputed after
    /// every add and remove.
    /// </summary>
    private static int jobWorkingCount = 0;
    private static List<WorkingJobInfo> releasingJobList = null;
    private static List<WorkingJobInfo> suspendingJobList = null;

    /// <summary>
    /// Releasing Job list.
    /// </summary>
    public static List<WorkingJobInfo> ReleasingJobList
    {
      // The list is created on first access. This check is not locked, so the first access should
      // happen from one thread.
      get
      {
        if (releasingJobList == null)
        {
          releasingJobList = new List<WorkingJobInfo>();
        }
        return releasingJobList;
      }
    }

    /// <summary>
    /// Suspending Job list.
    /// </summary>
    public static List<WorkingJobInfo> SuspendingJobList
    {
      // The list is created on first access. This check is not locked, so the first access should
      // happen from one thread.
      get
      {
        if (suspendingJobList == null)
        {
          suspendingJobList = new List<WorkingJobInfo>();
        }
        return suspendingJobList;
      }
    }

    internal static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCSettings settings;
    public static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCReadOnlySettings ReadOnlySettings;
    internal static Brush m_brushSepOver = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1F7DBA"));
    internal static Brush m_brushSepNormal = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#CCCCCC"));
    internal static Brush m_brushSepLightBlue = new SolidColorBrush(Colors.LightBlue);
    internal static Brush m_brushInfoBarWhite = new SolidColorBrush(Colors.White);
    internal static Brush m_brushInfoBarNormal = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E6E6E6"));
    internal static Brush m_brushFieldEditBorderNormal = new SolidColorBrush(Colors.CornflowerBlue);
    internal static Brush m_brushFieldEditBorderRed = new SolidColorBrush(Colors.Red);
    internal static Brush m_brushFieldEditBorderGreen = new SolidColorBrush(Colors.LightGreen);
    internal static Brush m_brushItemBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C2E5FA"));
    internal static Brush m_brushItemNormal = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF4F4F5"));

    internal struct LANGUAGESTYLE
    {
      internal static bool m_bStyleChange;

      internal static bool m_bGermanStyle;

      internal static bool m_bItalianStyle;

      internal static bool m_bSpanishStyle;

      internal static bool m_bFrenchStyle;

      internal static bool m_bRussianStyle;

      internal static bool m_bPortugueseStyle;

      internal static bool m_bTurkishStyle;

      internal static bool m_bArabicStyle;

      internal static bool m_bChineseStyle;

      internal static bool m_bChineseHantStyle;

      internal static bool m_bJapanStyle;

      internal static bool m_bKoreanStyle;
    }

    internal static DocumentTypeBean documentTypeBean = new DocumentTypeBean(DocumentTypeBean.DRIVER_TYPE.TWAIN);
    internal static SuspendJobBean suspendJobBean = new SuspendJobBean();
    internal static IntPtr m_pProcessMainWindowHwnd = IntPtr.Zero;
    internal static bool m_bIsScanStopHotkey = false;//scan stop by hotkey. 
    internal static bool m_bModalDialogShow = false;
    internal static System.Windows.Controls.WebBrowser browserOnlineResource = new System.Windows.Controls.WebBrowser();

    /// <summary>
    /// MultiStream Value
    /// </summary>
    internal static int m_bFieldMaxNumber = 20;

    /// <summary>
    /// Hide sample profile count
    /// </summary>
    internal static int m_iHideSampleProfileCount = 0;

    //Scan special page, whether or not link to Printer.
    internal static bool m_configTestLinkUpWithPrinter = false;
    //Scan special page config mode
    internal static DocumentTypeBean configTestDocumentTypeBeanReadOnly = new DocumentTypeBean(DocumentTypeBean.DRIVER_TYPE.TWAIN);
    internal static CommonFunc.CONFIG_MODE configTestConfigMode = CommonFunc.CONFIG_MODE.ADD; // Create Doc Test

    /// <summary>
    /// Whether or not have doing scan job save, for docnuemt type
    /// </summary>
    internal static bool m_bIsDocnuemtTypeScanJobSaved = false;

    /// <summary>
    /// Whether or not have doing scan job save, for document profile
    /// </summary>
    internal static bool m_bIsDocumentProfileSave = false;

    /// <summary>
    /// If it is a command-line scan
    /// </summary>
    internal static bool m_bCommandLineScan = false;

    /// <summary>
    /// Whether to exit after scanning via command-line
    /// </summary>
    internal static bool m_bCommandLineExit = false;

    /// <summary>
    /// command-line batch folder
    /// </summary>
    internal static string m_strCommandLineBatchFolder = string.Empty;

    /// <summary>
    /// If to exit app after scan
    /// </summary>
    internal static bool m_bAfterScanExitApp = false;

    /// <summary>
    /// If command-line scanning
    /// </summary>
    internal static bool m_bCommandLineScanning = false;

    /// <summary>
    /// Scan List Index for edit Document Type
    /// </summary>
    internal static int m_iScanListIndex = -1;

    /// <summary>
    /// selected scan type xml file name to edit for document type
    /// </summary>
    internal static string m_strScanDocXmlFileName = string.Empty;

    /// <summary>
    /// hotkey name for edit.
    /// </summary>
    internal static string m_strHotkeyName = string.Empty;

    /// <summary>
    /// selected document type xml file name to edit for norm/col
    /// </summary>
    internal static string m_strSelectedDocumentXmlFileName = string.Empty;

    /// <summary>
    /// selected con_document type xml file name to edit for con/col
    /// </summary>
    internal static string m_strSelectedConDocXmlFileName = string.Empty;

    /// <summary>
    /// previous index for document type to go back when cancel
    /// </summary>
    internal static bool m_bBeforeIsQC = false;

    /// <summary>
    /// application is first start or not
    /// </summary>
    internal static bool m_bIsInitial = false;

    #region Multi Page

    /// <summary>
    /// Whether stop review, so can save changed images.
    /// If editing and reviewing, can't save the changed images. Need stop the Review.
    /// </summary>
    internal static bool stopReivew = false;

    /// <summary>
    /// To record scan, for scan from view mode.
    /// </summary>
    internal static Util.Const.SCANFROMVIEW_MODE m_ScanFromViewMode;

    /// <summary>
    /// To record config doc, for scan from view mode.
    /// </summary>
    internal static Util.Const.SCANFROMVIEW_MODE m_ConfigDocFromView;
    #endregion

    #region Multi Download

    internal static Util.Const.JOB_REIVEW_PROGRESS reviewProgress = Util.Const.JOB_REIVEW_PROGRESS.NONE;
    internal static bool m_bDoCancelReview = false;
    internal static string downloadWorkerKey = string.Empty;

    internal static string m_strSelectedJobID = string.Empty;

    /// <summary>
    /// A value of -1 matches no defined process type until a review sets it.
    /// </summary>
    internal static CommonFunc.PROCESS_TYPE m_pScanType = (CommonFunc.PROCESS_TYPE)(-1); // scantype for review mode: release and suspend

    #endregion
    #region JOB

    internal static bool m_bMessageBoxShow = false;

    /// <summary>
    /// cancel scan for view;So exit for batch send.
    /// </summary>
    internal static bool m_bIsScanCancelled = false;

    //export or Add scan
    internal static bool m_bIsScanning = false;

    /// <summary>
    /// Is doing batch
    /// </summary>
    internal static bool m_bIsDoingBatchScan = false;

    /// <summary>
    /// JOB ID
    /// </summary>
    internal static string m_strJobID = string.Empty;

    /// <summary>
    /// First JOB Batch Separator index 
    /// </summary>
    internal static int m_iBatchSepJobIDNo = -1;

    /// <summary>
    /// batch separator job
    /// </summary>
    internal static bool m_bRecycleShowBatchSepJob = false;

    // batchseparator job recycle ID list
    internal static string[] m_batchSepJobIDList = null;

    /// <summary>
    /// is job editting.
    /// </summary>
    internal static bool m_bIsJobEditting = false;

    // job status
    internal static SuspendJobBean.JOB_STATE m_strJobState = SuspendJobBean.JOB_STATE.NONE;

    //The display sharp of job list
    internal static int m_iJobDisplaySharp = -1;

    /// <summary>
    /// job info filter mode
    /// </summary>
    internal static SuspendJobBean.FILTER_MODE m_JobFilterMode = SuspendJobBean.FILTER_MODE.FILTEROFF;

    #endregion

    #region IMAGE_EDIT

    /// <summary>
    /// Is Scan Folder edit box showed
    /// </summary>
    internal static bool m_bIsScanBatchFolderEditShow = false;

    /// <summary>
    /// Is Scan Folder edit box printer checkbox checked
    /// </summary>
    internal static bool m_bIsScanBatchFolderUsingPrinter = false;

    /// <summary>
    /// Is doc continue scan box showed
    /// </summary>
    internal static bool m_bIsContinueScanShow = false;

    // opened file directory
    internal static string m_strFileOpenDirectory = string.Empty;

    // Pre-opened file type: 0 - all; 1-picture(.jpg .bmp .png .jpe .gif .tif .tiff);2 - mulit(.tif .tiff .pdf);3 - other
    internal static int m_iPreOpenFileType = 0;

    /// <summary>
    /// timer  for online Document Scan page
    /// </summary>
    internal static DispatcherTimer dispatDocumentScan_CanceTimer = null;

    #endregion

    internal static int m_iProcessMainWindowProcessID = 0;

    /// <summary>
    /// Whether or not have edited BatchJob in current session for BatchManager Displaying
    /// </summary>
    internal static bool m_bEditedBatchJob = false;

    /// <summary>
    /// Whether or not can paste last copied image to doc manager view.
    /// </summary>
    internal static bool m_bCanPaste = false;

    /// <summary>
    /// Count of images displayed in sanner preview view.
    /// </summary>
    internal static int m_iSanDisplayCount = 0;

    /// <summary>
    /// Is Editable NameSchema editbox showed
    /// </summary>
    internal static bool m_bIsEditableNameschemaShow = false;

    /// <summary>
    /// Is job edit separator showed
    /// </summary>
    internal static bool m_bIsSeparatorEditShow = false;

    // field error index
    internal static int m_iFieldCheckFailedIndex = -1;

    /// <summary>
    /// Selected Field information.
    /// </summary>
    internal struct MFIELD
    {
      internal static int m_iFieldIndex = -1;
      internal static string m_strFieldID = string.Empty;
      internal static bool m_bDeleteRect = false;
      internal static Util.Const.FIELD_MODE m_iToMultiImage = Util.Const.FIELD_MODE.DEFAULT;
      /// <summary>
      /// The image DPI starts at 200 until an image sets it.
      /// </summary>
      internal static double m_dCurrentImageDpi = 200;
      internal static Field[] m_selectedField = null;
      internal static Field[] m_currentImageField = null;
      internal static bool m_bHaveDoneUpdateField = false;
    }

    /// <summary>
    /// display sharp count
    /// </summary>
    internal static int m_iDisplaySharpTotalCount = 0;


    /// <summary>
    /// Current MultiStream number which is selected by user.
    /// MultiStream number start from 1
    /// </summary>
    internal static int m_iOldMaxMultiStreamCount = 1;

    /// <summary>
    /// How many release settings (stacks: front, front and back) a profile has.
    /// </summary>
    internal enum MULTI_STACK_KIND
    {
      STEP_1_MULTI_STACK = 1,
      STEP_2_MULTI_STACK = 2
    }
    /// <summary>
    /// Multi-stream numbers start at 1. Use SetCurrentMultiStreamAndDisplaySharpMode so that
    /// m_DisplaySharpMode stays in step.
    /// </summary>
    internal static int m_iCurrentMultiStreamNumber = 1;
    internal static int m_iCurrentIndex = -1;

    /// <summary>
    /// Current collection index of UI edit control or scan control.
    /// </summary>
    internal static int m_iCurrentIndexScanJob = -1;

    /// <summary>
    /// The first index of each scan job.if the scan directly,it is -1.
    /// </summary>
    internal static int m_iCurrentDocFirstIndexScanJob = -1;

    /// <summary>
    /// Scan Mode
    /// </summary>
    internal static Util.Const.SCAN_MODE m_ScanMode = Util.Const.SCAN_MODE.ADDSCAN;

    /// <summary>
    /// Rotation ange
    /// </summary>
    internal static Util.Const.EDITROTATE_MODE m_RotateMode = Util.Const.EDITROTATE_MODE.ROTATE90;

    /// <summary>
    /// Edit Delete
    /// </summary>
    internal static Util.Const.EDITDELETE_MODE m_EditMode = Util.Const.EDITDELETE_MODE.DELETE;

    /// <summary>
    /// Mark
    /// </summary>
    internal static Util.Const.MARK_MODE m_MarkMode = Util.Const.MARK_MODE.MARK;

    /// <summary>
    /// Undo Redo
    /// </summary>
    internal static Util.Const.UNDOREDO_MODE m_UndoRedoMode = Util.Const.UNDOREDO_MODE.UNDO;

    /// <summary>
    /// Display Mode
    /// </summary>
    internal static SuspendJobBean.DISPLAY_MODE m_DisplayMode = SuspendJobBean.DISPLAY_MODE.TWOPAGE;

    /// <summary>
    /// FITTO Mode
    /// </summary>
    internal static Util.Const.FITTO_MODE m_FitToMode = Util.Const.FITTO_MODE.FITTOSCALE;

    /// <summary>
    /// Temp FITTO view model
    /// </summary>
    internal static Util.Const.FITTO_MODE m_TempFitToMode = Util.Const.FITTO_MODE.FITTOSCALE;

    /// <summary>
    /// Filter Mode
    /// </summary>
    internal static SuspendJobBean.FILTER_MODE m_FilterMode = SuspendJobBean.FILTER_MODE.FILTEROFF;

    /// <summary>
    /// Display Sharp
    /// </summary>
    internal static Util.Const.DISPLAYSHARP_MODE m_DisplaySharpMode = Util.Const.DISPLAYSHARP_MODE.DISPLAYSHARP1;

    /// <summary>
    /// File Mode
    /// </summary>
    internal static Util.Const.FILE_MODE m_FileMode = Util.Const.FILE_MODE.INSERTFILE;
    #endregion

    #region [HELP Function]

    internal static System.Windows.Controls.WebBrowser browserHelp = new System.Windows.Controls.WebBrowser();
    internal static string htmlFolderFile = string.Empty;
    internal static DispatcherTimer dispatcherTimer = new DispatcherTimer(DispatcherPriority.Normal);
    //==Help TimeOut 60000;
    internal static int helpTimeOut = 60000;
    internal static int helpTimeSpan = 100;
    internal static int helpTimeCount = 0;
    /// <summary>
    /// The id is generated once per process and stays the same for the rest of the run.
    /// </summary>
    internal static readonly string ClientId = Guid.NewGuid().ToString();
    #endregion

    //Value for getting product type only once
    internal static bool b_mIsGetProductTypeFromLicense = false;
    /// <summary>
    /// Set the Multi Stream Number that the current scan is using.
    /// Highlight the DSharp Button
    /// </summary>
    /// <param name="sharpType"></param>
    public static void SetCurrentMultiStreamAndDisplaySharpMode(DocumentTypeBean.SHARP_TYPE sharpType)
    {
      // SHARP_TYPE counts from zero while stream numbers start at 1. For example, an enum value of
      // 0 becomes stream 1.
      SetCurrentMultiStreamAndDisplaySharpMode((int)sharpType + 1);
    }

    /// <summary>
    /// Set the Multi Stream Number that the current scan is using.
    /// Highlight the DSharp Button
    /// </summary>
    /// <param name="iSharpType"></param>
    public static void SetCurrentMultiStreamAndDisplaySharpMode(int iSharpType)
    {
      m_iCurrentMultiStreamNumber = iSharpType;
      // Only streams 1 to 3 map to a display mode. Any other number is stored in
      // m_iCurrentMultiStreamNumber but leaves m_DisplaySharpMode unchanged.
      if (m_iCurrentMultiStreamNumber == 1)
      {
        m_DisplaySharpMode = Util.Const.DISPLAYSHARP_MODE.DISPLAYSHARP1;
      }
      else if (m_iCurrentMultiStreamNumber == 2)
      {
        m_DisplaySharpMode = Util.Const.DISPLAYSHARP_MODE.DISPLAYSHARP2;
      }
      else if (m_iCurrentMultiStreamNumber == 3)
      {
        m_DisplaySharpMode = Util.Const.DISPLAYSHARP_MODE.DISPLAYSHARP3;
      }
    }
    #region public method

    #region pscsettings
    /// <summary>
    /// load PSCSettings.xml
    /// and load HiddenVariables.xml
    /// </summary>
    public void LoadPscSettings()
    {
      settings = new PSCSettings();
      // The object created on the line above is replaced immediately by the loaded settings.
      settings = PSCSettingsManager.Instance.LoadPSCSettings("");
      // ReadOnlySettings is filled through ref, so LoadSettings must run after this method has
      // been called.
      PSCReadOnlySettingsManager.Instance.LoadSettings(CommonFunc.HiddenSettingFileName, ref ReadOnlySettings);
    }
    public bool LoadSettings(bool checkServer, out bool connectFailed)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
      connectFailed = false;

      try
      {
        // Both settings objects must already be loaded by LoadPscSettings. Otherwise the method
        // returns false and nothing is changed.
        if (settings == null || ReadOnlySettings == null)
          return false;

        // A fresh id of length 19 is generated on every load, so MachineId is not kept between
        // calls.
        ReadOnlySettings.MachineId = CommonFunc.GetNewId(19);

        if (IsPSCProVersion())
        {
          settings.m_DriverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;

          if (checkServer)
          {
            settings.m_strStorageSeverAddress = CommonFunc.LoadStorageSeverAddress();
            ReadOnlySettings.m_bRunWithServer = true;
            // A loopback server address that is also marked as this machine's own storage server
            // means it runs locally, so server mode is switched off.
            if (settings.m_strStorageSeverAddress.Equals("127.0.0.1")
                && settings.m_bIsMyStorageSever)
            {
              ReadOnlySettings.m_bRunWithServer = false;
            }
          }
          // When checkServer is false, m_bRunWithServer keeps the value it already had, so the
          // earlier state decides the branch.
          if (ReadOnlySettings.m_bRunWithServer)
          {
            if (checkServer)
            {
              StorageProfileFunc.Instance.ClearUserRequest(out connectFailed);
            }
            // The profile list is cleared before the request, so after a failed connection it
            // stays empty instead of holding stale entries.
            settings.DocumentProfileList.Clear();
            //==正常に処理を続けた場合だけ、実行する処理
            if (!connectFailed)
            {
              settings.DocumentProfileList = StorageProfileFunc.Instance.GetDocumentProfileList(true);
            }
          }
          else
          {
            settings.DocumentProfileList.Clear();
            if (string.IsNullOrEmpty(settings.m_strStorageSeverWorkFolder))
            {
              settings.m_strStorageSeverWorkFolder = Path.Combine(CommonFunc.SettingFilesDirectory, "Storage");
            }
            // GetProfileFolder reads m_bRunWithServer and m_strStorageSeverWorkFolder, so both
            // must be set before this line. In local mode the profiles come from the storage work
            // folder.
            settings.DocumentProfileList = PSCSettingsManager.Instance.LoadProfileList(GlobalVariablesModel.GetProfileFolder()).DocumentProfileList;
          }
        }
        else
        {
          // Non-Pro editions always run locally and without the automatic QC/Index job display.
          ReadOnlySettings.m_bRunWithServer = false;
          
          //AlnoRix Pro以外 は　QCIndex機能　を使用しない。デフォルト値は　"FALSE"
          settings.m_bAutoShowNextQCAndIndexJob = false;
          

          settings.DocumentProfileList.Clear();
          if (string.IsNullOrEmpty(settings.m_strStorageSeverWorkFolder))
          {
            settings.m_strStorageSeverWorkFolder = Path.Combine(CommonFunc.SettingFilesDirectory, "Storage");
          }
          settings.DocumentProfileList = PSCSettingsManager.Instance.LoadProfileList(GlobalVariablesModel.GetProfileFolder()).DocumentProfileList;
        }

        SetFieldsMaxNumber();

        //default path
        string path = string.Empty;
        // This fallback joins the parts without Path.Combine, unlike the other fallbacks. It is
        // reached only if the folder is still empty after the branches above.
        if (settings.m_strStorageSeverWorkFolder.Equals(string.Empty))
        {
          path = CommonFunc.SettingFilesDirectory + "Storage";
          settings.m_strStorageSeverWorkFolder = path;
        }

        // Settings that carry no version take the running version from the read-only settings.
        if ( string.IsNullOrEmpty (settings.m_strSettingsVersion))                                   
        {
          settings.m_strSettingsVersion = ReadOnlySettings.m_strPSCVersion;
        }

        LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        return true;
      }
      catch (Exception ex)
      {
        // Any exception makes the method return false. Settings changed before the failure stay
        // changed.
        LoggerPSC.Default.Error(string.Format("Failed to LoadSettings.ErrorCode:{0}", ex.Message));
        LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        return false;
      }
    }

    /// <summary>
    /// Set Fields Max Number
    /// </summary>
    private static void SetFieldsMaxNumber()
    {
      // The field limit is always forced to 1 here, overriding the initial value of 20.
      m_bFieldMaxNumber = 1;
    }

    /// <summary>
    /// Get the content showed in win title lite
    /// </summary>
    /// <returns></returns>
    public static string GetWinTitleInfo()
    {
      return Properties.Strings.MainWindowTitleLite;
    }

    /// <summary>
    /// Return has field to show or not
    /// [basic]
    /// </summary>
    /// <returns></returns>
    public static bool IsBasicHasFieldToShow()
    {
      // Field display applies only to non-Pro editions whose document type has field settings.
      // Because IsPSCProVersion always returns false, only the field settings decide the result.
      return (!IsPSCProVersion()) && (documentTypeBean.HasAnyFieldSettings());
    }

    /// <summary>
    /// Judge PSC product is Pro Version or not
    /// </summary>
    public static bool IsPSCProVersion()
    {
      // It always returns false, so every Pro-only branch in LoadSettings is never taken.
      return (false);
    }

    /// <summary>
    /// Get Product Type
    /// </summary>
    public static PSCLicense.PSCProductType GetPSCProductType()
    {
      return PSCLicense.PSCProductType.PSCLITE;
    }
    #endregion

    #region job

    /// <summary>
    /// Get working job count
    /// </summary>
    /// <returns></returns>
    public static int GetJobWorkingCount()
    {
      return jobWorkingCount;
    }

    /// <summary>
    /// Check job aborted or not.
    /// </summary>
    /// <param name="jobId">JOB ID</param>
    /// <param name="type">PROCESS_TYPE</param>
    /// <returns></returns>
    public static bool IsJobAborted(string jobId, CommonFunc.PROCESS_TYPE type)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
      // An id found in neither list, or a type other than the two managers, counts as aborted. A
      // job that has already been removed therefore stops its worker.
      bool bAbort = true;
      if (type == CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER)
      {
        for (int i=0; i<SuspendingJobList.Count; i++)
        {
          if (SuspendingJobList[i].JobId == jobId)
          {
            // A job counts as aborted only when abort was requested and aborting is currently
            // allowed. WorkingJobStatusUpdate switches CanDoAbort off around steps that must not
            // be interrupted.
            bAbort = SuspendingJobList[i].Abort && SuspendingJobList[i].CanDoAbort;
            break;
          }
        }
      }
      else if (type == CommonFunc.PROCESS_TYPE.ADD_RELEASE_MANAGER)
      {
        for (int i = 0; i < ReleasingJobList.Count; i++)
        {
          if (ReleasingJobList[i].JobId == jobId)
          {
            bAbort = ReleasingJobList[i].Abort && ReleasingJobList[i].CanDoAbort;
            break;
          }
        }
      }
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
      return bAbort;
    }

    /// <summary>
    /// Get working job profile name
    /// </summary>
    /// <param name="jobId"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetWorkingJobProfileName(string jobId, CommonFunc.PROCESS_TYPE type)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
      // An empty string is returned when the id or type has no match.
      string sProfileName = string.Empty;
      if (type == CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER)
      {
        for (int i = 0; i < SuspendingJobList.Count; i++)
        {
          if (SuspendingJobList[i].JobId == jobId)
          {
            sProfileName = SuspendingJobList[i].ProfileName;
            break;
          }
        }
      }
      else if (type == CommonFunc.PROCESS_TYPE.ADD_RELEASE_MANAGER)
      {
        for (int i = 0; i < ReleasingJobList.Count; i++)
        {
          if (ReleasingJobList[i].JobId == jobId)
          {
            sProfileName = ReleasingJobList[i].ProfileName;
            break;
          }
        }
      }

      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
      return sProfileName;
    }

    /// <summary>
    /// WorkingJobList Add, if the item not exist, otherwise do nothing
    /// </summary>
    public static bool WorkingJobAdd(string jobId, string batchName, string profileName, CommonFunc.PROCESS_TYPE type, bool isRetryUpload = false, bool isBatchRelease = false)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

      bool bAdd = false;
      try
      {
        // The info object is built before the duplicate check, but it is stored and shown only
        // when bAdd is true.
        WorkingJobInfo jobInfo = new WorkingJobInfo(jobId, batchName, profileName, type);
        if (isRetryUpload)
        {
          jobInfo.WorkingJobType = CommonFunc.WORKING_JOB_TYPE.RETRYING;
        }
        jobInfo.IsBatchRelease = isBatchRelease;

        switch (type)
        {
          case CommonFunc.PROCESS_TYPE.ADD_RELEASE_MANAGER:
            // An id already in the list is not added a second time, and bAdd stays false. The
            // caller uses that to avoid starting a second time counter for the same job.
            if (!IsWrokingJobExistInList(jobId, GlobalVariablesModel.ReleasingJobList))
            {
              bAdd = true;
              GlobalVariablesModel.ReleasingJobList.Add(jobInfo);
            }
            break;

          case CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER:
            if (!IsWrokingJobExistInList(jobId, GlobalVariablesModel.SuspendingJobList))
            {
              bAdd = true;
              GlobalVariablesModel.SuspendingJobList.Add(jobInfo);
            }
            break;

          default:
            break;
        }

        // The count is recomputed even when nothing was added, so it always equals the total of
        // both lists.
        jobWorkingCount = GlobalVariablesModel.ReleasingJobList.Count + GlobalVariablesModel.SuspendingJobList.Count;

        if (bAdd)
        {
          // The view model is told only about new entries. An exception from it is logged and
          // swallowed after the list already holds the job, so the list can run ahead of the UI.
          MainWindowViewModel mainVM = WorkSpaceInstance.Instance.getMainWindowInstance();
          mainVM.AddWorkingJob(jobInfo , type );
        }
      }
      catch (Exception ex)
      {
        LoggerPSC.Default.Error(string.Format("Failed to WorkingJobAdd.Error:{0}", ex.Message));
      }

      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));

      //return the value for set time counter clock
      return bAdd;
    }

    /// <summary>
    /// Release batch job
    /// </summary>
    /// <param name="jobId">Job Id</param>
    /// <returns></returns>
    public static bool IsReleaseBatchJob(string jobId)
    {
      // Find returns null when no releasing job has this id, and reading IsBatchRelease then
      // throws NullReferenceException. Callers must pass an id that is currently in
      // ReleasingJobList.
      return (ReleasingJobList.Find(e => e.JobId == jobId).IsBatchRelease);
    }

    /// <summary>
    /// Check working job exist in list or not
    /// </summary>
    /// <param name="jobId">JOB ID</param>
    /// <param name="type">PROCESS_TYPE</param>
    /// <returns></returns>
    public static bool IsWrokingJobExistInList(string jobId, CommonFunc.PROCESS_TYPE type)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

      bool bIsWrokingJobExistInList = false;
      switch (type)
      {
        case CommonFunc.PROCESS_TYPE.ADD_RELEASE_MANAGER:
          bIsWrokingJobExistInList = IsWrokingJobExistInList(jobId, GlobalVariablesModel.ReleasingJobList);
          break;

        case CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER:
          bIsWrokingJobExistInList = IsWrokingJobExistInList(jobId, GlobalVariablesModel.SuspendingJobList);
          break;

        default:
          break;
      }

      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
      return bIsWrokingJobExistInList;
    }

    /// <summary>
    /// Working job exist in list or not
    /// </summary>
    /// <param name="jobId">JOB ID</param>
    /// <param name="list">WorkingJobInfo</param>
    /// <returns>work job is exist ? true</returns>
    private static bool IsWrokingJobExistInList(string jobId, List<WorkingJobInfo> list)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
      bool bFlag = false;
      if (list != null)
      {
        for (int i = 0; i < list.Count; i++)
        {
          if (list[i].JobId == jobId)
          {
            bFlag = true;
            break;
          }
        }
      }

      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
      return bFlag;
    }

    /// <summary>
    /// WorkingJobList update
    /// </summary>
    /// <param name="jobId">JOB ID</param>
    /// <param name="type">PROCESS_TYPE</param>
    /// <param name="canDoAbort">Whether to allow cancel</param>
    public static void WorkingJobStatusUpdate(string jobId, CommonFunc.PROCESS_TYPE type, bool canDoAbort)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

      if (type == CommonFunc.PROCESS_TYPE.ADD_RELEASE_MANAGER)
      {
        for (int i = 0; i < ReleasingJobList.Count; i++)
        {
          if (ReleasingJobList[i].JobId == jobId)
          {
            ReleasingJobList[i].CanDoAbort = canDoAbort;
          }
        }
      }
      else if (type == CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER)
      {
        for (int i = 0; i < SuspendingJobList.Count; i++)
        {
          if (SuspendingJobList[i].JobId == jobId)
          {
            SuspendingJobList[i].CanDoAbort = canDoAbort;
          }
        }
      }

      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
    }

    public static void WorkingJobStatusUpdate(string jobId, CommonFunc.PROCESS_TYPE type, CommonFunc.WORKING_JOB_TYPE workingJobType, bool canDoAutoAbort = false)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
      
      // Invoke blocks the caller until the UI thread has run this block, because
      // ItemViewModel.UpdateStatus touches bound view models. Calling it from a thread that the UI
      // thread is itself waiting on would deadlock.
      App.mainWin.Dispatcher.Invoke((System.Action)(() =>
      {
        if (type == CommonFunc.PROCESS_TYPE.ADD_RELEASE_MANAGER)
        {
          for (int i = 0; i < ReleasingJobList.Count; i++)
          {
            // Every entry with a matching id is updated, so duplicates, if any exist, stay
            // consistent.
            if (ReleasingJobList[i].JobId == jobId)
            {
              // JOB TYPE 
              ReleasingJobList[i].WorkingJobType = workingJobType;
              ReleasingJobList[i].CanDoAutoAbort = canDoAutoAbort;
              ReleasingJobList[i].ItemViewModel.UpdateStatus();
            }
          }
        }
        else if (type == CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER)
        {
          for (int i = 0; i < SuspendingJobList.Count; i++)
          {
            if (SuspendingJobList[i].JobId == jobId)
            {
              // JOB TYPE
              SuspendingJobList[i].WorkingJobType = workingJobType;
              SuspendingJobList[i].CanDoAutoAbort = canDoAutoAbort;
              SuspendingJobList[i].ItemViewModel.UpdateStatus();
            }
          }
        }
      }),System.Windows.Threading.DispatcherPriority.Normal);
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
    }

    /// <summary>
    /// Update releasing job , Notified
    /// </summary>
    /// <param name="jobId">Job ID</param>
    public static void ReleasingJobNotified(string jobId)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

      for(int i=0; i<ReleasingJobList.Count ; i++)
      {
        if (ReleasingJobList[i].JobId == jobId)
        {
          // Every releasing entry with this id is marked. Suspending jobs are never marked here.
          ReleasingJobList[i].HasNotified = true;
        }
      }

      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
    }

    /// <summary>
    /// If Releasing job is notified or not.
    /// </summary>
    /// <param name="jobId">Job ID</param>
    public static bool IsReleasingJobNotified(string jobId)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
      bool bFlag = false;
      // When the id appears more than once, the last match decides the result. An unknown id
      // returns false.
      for (int i = 0; i < ReleasingJobList.Count; i++)
      {
        if (ReleasingJobList[i].JobId == jobId)
        {
          bFlag = ReleasingJobList[i].HasNotified;
        }
      }

      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
      return bFlag;
    }

    /// <summary>
    /// Job Folder used in server mode.
    /// </summary>
    public static string GetJobShareFolder()
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

      // In server mode the shared folder from the settings is used. In local mode jobs live in the
      // "work" subfolder of the storage folder.
      string strFolderPath = settings.m_strSharingFolder;
      if (ReadOnlySettings.m_bRunWithServer == false)
      {
        // An empty storage folder is filled in and stored as a side effect, so a later read sees
        // the default.
        if (string.IsNullOrEmpty(settings.m_strStorageSeverWorkFolder))
        {
          settings.m_strStorageSeverWorkFolder = Path.Combine(CommonFunc.SettingFilesDirectory, "Storage");
        }
        strFolderPath = Path.Combine(settings.m_strStorageSeverWorkFolder, "work");
      }

      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));

      return strFolderPath;
    }

    /// <summary>
    /// Profile Folder.
    /// </summary>
    public static string GetProfileFolder()
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

      // In server mode profiles are read from the settings directory. In local mode they are read
      // from the storage work folder itself, not from its "work" subfolder.
      string strFolderPath = CommonFunc.SettingFilesDirectory;
      if (ReadOnlySettings.m_bRunWithServer == false)
      {
        if (string.IsNullOrEmpty(settings.m_strStorageSeverWorkFolder))
        {
          settings.m_strStorageSeverWorkFolder = Path.Combine(CommonFunc.SettingFilesDirectory, "Storage");
        }
        strFolderPath = settings.m_strStorageSeverWorkFolder;
      }

      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));

      return strFolderPath;
    }

    /// <summary>
    /// Working job -1
    /// </summary>
    public static void WorkingJobMinus(bool doEndJobRelease, string jobId, string profileName = "", bool releaseSuccess = false, bool isTestJob = false)
    {
      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

      try
      {
        // EndJobRelease tells the storage server the job is over. It is sent only in server mode
        // and only for a non-empty id. A failure is logged and does not stop the local cleanup
        // below.
        if (doEndJobRelease && !string.IsNullOrEmpty(jobId) && ReadOnlySettings.m_bRunWithServer)
        {
          StorageProfileFunc.Instance.EndJobRelease(jobId, profileName, releaseSuccess, isTestJob);
        }
      }
      catch (System.Exception ex)
      {
        LoggerPSC.Default.Error(string.Format("Failed to do EndJobRelease.Error:{0}", ex.Message));
      }


      //update work folder when release job success
      if (jobWorkingCount == 1 ||
          (jobWorkingCount > 0 && !ReadOnlySettings.m_bDelayRefreshBatchManager))
      {
        // BeginInvoke at SystemIdle does not wait, so the reload runs later on the UI thread,
        // after the list removal below has finished.
        App.mainWin.Dispatcher.BeginInvoke((System.Action)(() =>
        {
          ObservableCollection<WorkspaceViewModel> collection = WorkSpaceInstance.Instance.getInstance();
          if (collection != null && collection.Count > 0)
          {
            // The reload happens only when the first workspace is the batch manager view and no
            // animation is showing, so a view busy animating is not rebuilt underneath it.
            if (collection[0].GetType().ToString().Contains("BatchManagerView")
              && App.mainWin != null && App.mainWin.VM != null && !App.mainWin.VM.AnimationVisibility)
            {
              BatchManagerViewModel batchView = WorkSpaceInstance.Instance.getBatchManagerView();
              if (batchView != null)
              {
                batchView.Reload();
              }
            }
          }

        }), System.Windows.Threading.DispatcherPriority.SystemIdle);
      }

      try
      {
        if (!string.IsNullOrEmpty(jobId))
        {
          CommonFunc.PROCESS_TYPE type = CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER;
          bool removed = false;
          for (int i = 0; i < ReleasingJobList.Count; i++)
          {
            if (jobId == ReleasingJobList[i].JobId)
            {
              type = CommonFunc.PROCESS_TYPE.ADD_RELEASE_MANAGER;
              removed = true;
              // Removing at i while counting up skips the element that shifts into slot i, so a
              // second entry with the same id right after the first stays in the list.
              // WorkingJobAdd never adds a duplicate id, so in practice one match is removed.
              ReleasingJobList.RemoveAt(i);
            }
          }
          // The suspending list is searched only when the id was not found among releasing jobs,
          // so an id present in both lists loses only its releasing entry.
          if (!removed)
          {
            for (int i = 0; i < SuspendingJobList.Count; i++)
            {
              if (jobId == SuspendingJobList[i].JobId)
              {
                type = CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER;
                removed = true;
                SuspendingJobList.RemoveAt(i);
              }
            }
          }

          if (removed)
          {
            // The view model entry is removed only when a list entry was removed, which keeps the
            // UI list and these lists the same length.
            MainWindowViewModel mainVM = WorkSpaceInstance.Instance.getMainWindowInstance();
            mainVM.DeleteWorkingJob(jobId, type);
          }
        }

        // The count is always rebuilt from both list sizes, not decremented, so it cannot drift if
        // a call finds no matching id.
        jobWorkingCount = GlobalVariablesModel.ReleasingJobList.Count + GlobalVariablesModel.SuspendingJobList.Count;
      }
      catch (Exception ex)
      {
        LoggerPSC.Default.Error(string.Format("Failed to WorkingJobMinus.Error:{0}", ex.Message));
      }
      
      // When the last job ends, the status message is cleared. Auto release after scan starts only
      // when no job is being added, so a job about to join does not trigger it early.
      if (jobWorkingCount == 0)
      {
        Utilities.Instance.SetMainWindowStatusMessage( string.Empty);
        if (!WorkSpaceInstance.Instance.AddingJob)
        {
          WorkSpaceInstance.Instance.DoAfterScanAutoRelease();
        }
      }

      LoggerPSC.Default.Debug(string.Format("GlobalVariablesModel.cs {0}:End", MethodBase.GetCurrentMethod()));
    }

    /// <summary>
    /// Gets version number of application
    /// </summary>
    /// <returns></returns>
    public static string GetCurrentVersion()
    {
      // The same value is also the only storage version offered by GetAvailableStorageVersion.
      return "1.0.0.1";
    }

    /// <summary>
    /// Gets available version number
    /// for profile management.
    /// </summary>
    /// <returns></returns>
    public static List<string> GetAvailableStorageVersion()
    {
      List<string> availableVersions = new List<string>();

      //For DocumentScanProfileManagerView combobox bind DocumentProfile.Version
      //If some profile is incorrect version, exception is occurred.
      //It is a desire specification that uses current version.
      //So change the new version at profile changed.
      availableVersions.Add(GlobalVariablesModel.GetCurrentVersion());

      return availableVersions;
    }
    #endregion
    #endregion

  }
}
