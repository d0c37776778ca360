/*
 * Static helpers that put a question or warning to the user through
 * Utilities.Instance.PSCMessageBox and turn the reply into a bool or, for the FTP cases, into ref
 * values. Most methods log a Start line, show one modal box and return true only when the user
 * answers Yes. The jam and unsupported-feature dialogs first bring the main window to the front
 * with a topmost/not-topmost toggle, so their box does not open behind other windows. The password
 * and FTP helpers hand the work to the main window's view model, reached through
 * WorkSpaceInstance, and the FTP helpers parse its "number|bool" reply back into their ref
 * arguments.
 */
using System;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.Model
{
    /// <summary>
    /// Holds no instance state and every member is static, so it can be called from any callback
    /// without creating an object.
    /// </summary>
    internal class CallBackDialog
    {
        #region Window Toggle

        /// <summary>
        /// Insert-after handles for SetWindowPos: -1 puts the window above all non-topmost windows
        /// and keeps it there, and -2 moves it back among the non-topmost windows.
        /// </summary>
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);

        [DllImport("user32.dll")]
        private static extern Int32 SetWindowLong(HandleRef hWnd, Int32 nIndex, Int32 dwNewLong);

        /// <summary>
        /// The calls in this class change only the z-order; NOMOVE and NOSIZE make the zero X, Y,
        /// cx and cy arguments ignored.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

        #endregion

        /// <summary>
        /// Records a jam event, then asks whether to go on; true means the user chose Yes, and any
        /// other answer gives false.
        /// </summary>
        public static bool StopWithJam()
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", MethodBase.GetCurrentMethod()));

            //Resurface AlnoRix Capture window
            IntPtr window = new WindowInteropHelper(App.mainWin).Handle;
            Utilities.Instance.SetPSCWindowOnFocus();

            // Making the window topmost and then at once not topmost lifts it to the front without
            // leaving it pinned above other applications.
            SetWindowPos(window, (int)HWND_TOPMOST, 0, 0, 0, 0, (int)(Const.SWP.NOMOVE | Const.SWP.NOSIZE));
            SetWindowPos(window, (int)HWND_NOTOPMOST, 0, 0, 0, 0, (int)(Const.SWP.NOMOVE | Const.SWP.NOSIZE));

            // The event is recorded before the question, so it is logged whatever the user
            // answers.
            EventLogInfo log = new EventLogInfo(Const.EVENT_LOG_KIND.JAM, Const.EVENT_LOG_MSG.SCAN_STOPJAM);
            Utilities.Instance.PSCReportEvent(log, false);

            System.Windows.MessageBoxResult result =
                    Utilities.Instance.PSCMessageBox( Strings.MsgScanJamErrorContinue,
                                                      Const.MESSAGE_TYPE.QUESTION,
                                                      System.Windows.MessageBoxButton.YesNo );        

            if (result == System.Windows.MessageBoxResult.Yes)
            {
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return true;
            }
            else
            {
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return false;
            }
        }

        /// <summary>
        /// Shows up to two warnings in a row and returns true only if the last box shown got Yes.
        /// AIQC set and Yes, multifeed set and Yes gives true; AIQC set and No gives false with no
        /// second box; neither flag set gives false with no box at all.
        /// </summary>
        public static bool DoNotSupportAIQCOrMultifeed( bool isSetAIQC, bool isSetMultiFeed )
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", MethodBase.GetCurrentMethod()));

            //Resurface AlnoRix Capture window
            IntPtr window = new WindowInteropHelper(App.mainWin).Handle;
            Utilities.Instance.SetPSCWindowOnFocus();

            SetWindowPos(window, (int)HWND_TOPMOST, 0, 0, 0, 0, (int)(Const.SWP.NOMOVE | Const.SWP.NOSIZE));
            SetWindowPos(window, (int)HWND_NOTOPMOST, 0, 0, 0, 0, (int)(Const.SWP.NOMOVE | Const.SWP.NOSIZE));

            // Starting from No is what makes the method return false when neither flag is set and
            // no box is shown.
            System.Windows.MessageBoxResult result = System.Windows.MessageBoxResult.No;

            if( isSetAIQC ){

                result =
                    Utilities.Instance.PSCMessageBox( Strings.MsgWarnNotSupportImageAIQC,
                                                      Const.MESSAGE_TYPE.WARNING,
                                                      System.Windows.MessageBoxButton.YesNo );

            }
            // The multifeed warning is reached only when AIQC is not set or its warning was
            // accepted; with AIQC accepted and multifeed not set, the Yes from the first box stays
            // in result and the method returns true.
            if( !isSetAIQC || ( result == System.Windows.MessageBoxResult.Yes && isSetAIQC ) )
            {

                if( isSetMultiFeed ){
                    result =
                        Utilities.Instance.PSCMessageBox( Strings.MsgWarnNotSupportMultifeed,
                                                          Const.MESSAGE_TYPE.WARNING,
                                                          System.Windows.MessageBoxButton.YesNo );

                }
            }

            if (result == System.Windows.MessageBoxResult.Yes)
            {
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return true;
            }
            else
            {
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return false;
            }
        }

        /// <summary>
        /// Brings the window into focus but, unlike the two methods above, does not toggle its
        /// z-order before asking.
        /// </summary>
        public static bool ScanDuplex()
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", MethodBase.GetCurrentMethod()));

            //Resurface AlnoRix Capture window
            Utilities.Instance.SetPSCWindowOnFocus();

            System.Windows.MessageBoxResult result =
                    Utilities.Instance.PSCMessageBox( Strings.MsgQuestionDuplexScan,
                                                      Const.MESSAGE_TYPE.QUESTION,
                                                      System.Windows.MessageBoxButton.YesNo );        

            if (result == System.Windows.MessageBoxResult.Yes)
            {
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return true;
            }
            else
            {
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return false;
            }
        }

        /// <summary>
        /// pageIndex is zero-based, so index 0 is shown to the user as page "1"; sharpType goes
        /// into the message as its integer value.
        /// </summary>
        public static bool MultiTiffOver2GB( DocumentTypeBean.SHARP_TYPE sharpType, int pageIndex )
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string pageNo = (pageIndex + 1).ToString();
            string msg = string.Format( Strings.MsgInvalidPageSize, (int)sharpType, pageNo);

            System.Windows.MessageBoxResult result =
                    Utilities.Instance.PSCMessageBox( msg,
                                                      Const.MESSAGE_TYPE.WARNING,
                                                      System.Windows.MessageBoxButton.YesNo );

            // PSCMessageBox shows a warning with OK only, so OK is the answer that goes on.
            if (result == System.Windows.MessageBoxResult.OK)
            {
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return true;
            }
            else
            {
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return false;
            }
        }
        
        /// <summary>
        /// fileName fills the first placeholder of the question. Yes returns true at once; any
        /// other answer shows a follow-up warning, whose reply is not read, and returns false.
        /// </summary>
        public static bool OverWrite(string fileName, bool hasExistOverwriteErr)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", MethodBase.GetCurrentMethod()));

            String formatErrorMsg = string.Format(Strings.MsgAskToOverwrite, fileName);

            System.Windows.MessageBoxResult result =
                    Utilities.Instance.PSCMessageBox( formatErrorMsg,
                                                      Const.MESSAGE_TYPE.QUESTION,
                                                      System.Windows.MessageBoxButton.YesNo );

            if (result == System.Windows.MessageBoxResult.Yes)
            {
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return  true;
            }

            Utilities.Instance.PSCMessageBox( Strings.MsgOverWriteWarning,
                                              Const.MESSAGE_TYPE.WARNING,
                                              System.Windows.MessageBoxButton.YesNo );

            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
            return false;
        }

        /// <summary>
        /// Same Yes-to-true mapping as the other questions, held in okButton so there is a single
        /// exit with the End log.
        /// </summary>
        public static bool OverWriteToAsk()
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", MethodBase.GetCurrentMethod()));

            bool okButton = false;

            System.Windows.MessageBoxResult resultOverwriteToAsk =
                    Utilities.Instance.PSCMessageBox( Strings.MsgOverWriteToAsk,
                                                      Const.MESSAGE_TYPE.QUESTION,
                                                      System.Windows.MessageBoxButton.YesNo
                                                     );
            if (resultOverwriteToAsk == System.Windows.MessageBoxResult.Yes)
            {
                okButton = true;
            }
            else
            {
                okButton = false;
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
            return okButton;
        }

        public static bool FixFileName() 
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", MethodBase.GetCurrentMethod()));

            System.Windows.MessageBoxResult result =
                    Utilities.Instance.PSCMessageBox( Strings.MsgAskToFixFileName,
                                                      Const.MESSAGE_TYPE.QUESTION,
                                                      System.Windows.MessageBoxButton.YesNo
                                                      );

            if (result == System.Windows.MessageBoxResult.Yes)
            {
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return true;
            }
            else
            { 
                LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
                return false;
            }
        }

        /// <summary>
        /// Answers true without showing any dialog, so a caller that asks here always goes ahead.
        /// </summary>
        public static bool SPFileOverWrite(string fileName)
        {
            return true;
        }

        /// <summary>
        /// Returns whatever the main window's view model gives back from SetScanSavePassword; no
        /// logging or window handling is done here.
        /// </summary>
        public static string InputPDFPassword()
        {
            MainWindowViewModel mainWindow = WorkSpaceInstance.Instance.getMainWindowInstance();
            return mainWindow.SetScanSavePassword();
        }

        /// <summary>
        /// Both ref values go in as the current choice and come back replaced by the view model's
        /// reply, which must have the form "number|bool"; for example "2|True" sets result to 2 and
        /// apply to true.
        /// </summary>
        public static void FTPFileOverWrite(ref int result, ref bool apply, string fileName)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strRet = string.Empty;
            MainWindowViewModel mainWindow = WorkSpaceInstance.Instance.getMainWindowInstance(); 
            // The third argument 0 selects the overwrite case; FTPFileUploadErr passes 1 for the
            // upload-error case.
            strRet = mainWindow.SetScanSaveOverwrite(result, apply, 0, fileName);
            string[] strArr = strRet.Split('|');

            // A reply without a '|' or with a part that Convert cannot parse throws here, and
            // nothing in this method catches it; Convert.ToBoolean accepts "True" or "False" in
            // any letter case.
            result = System.Convert.ToInt32(strArr[0].ToString());
            apply = System.Convert.ToBoolean(strArr[1].ToString());

            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Same exchange and parsing as FTPFileOverWrite, with the view model called in its
        /// upload-error mode, so the same reply format and failure cases apply.
        /// </summary>
        public static void FTPFileUploadErr(ref int result, ref bool apply, string fileName)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strRet = string.Empty;
            MainWindowViewModel mainWindow = WorkSpaceInstance.Instance.getMainWindowInstance();
            strRet = mainWindow.SetScanSaveOverwrite(result, apply, 1, fileName);
            string[] strArr = strRet.Split('|');

            result = System.Convert.ToInt32(strArr[0].ToString());
            apply = System.Convert.ToBoolean(strArr[1].ToString());

            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
