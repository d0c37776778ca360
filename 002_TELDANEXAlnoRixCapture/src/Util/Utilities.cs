/*
 * Provides WPF helper operations that share state through GlobalVariablesModel. It turns a named
 * system icon into a BitmapSource, and it supplies a window-enumeration callback that stores the
 * handle of the window whose process id and title match the saved main-window values. It also
 * shows themed message boxes: the public overload flashes a minimized main window and then hands
 * off to the private overload. That overload picks the icon, buttons and owner from the message
 * type and the read-only settings, and can report the text to an event log. Each method catches
 * its own exceptions, logs them and returns a default value.
 */
using System;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Drawing;
using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Model;
using System.Runtime.InteropServices;
using System.Windows;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Text;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// Utility class.
    /// </summary>
    public partial class Utilities
    {
        /// <summary>
        /// get message icon data
        /// </summary>
        public BitmapSource GetSystemIcon(Object parameter)
        {
            // Stays null when the lookup or conversion fails, so callers must handle a null image.
            BitmapSource image = null;
            try
            {
                // Looks up a public static property of SystemIcons whose name is the parameter's
                // text; for example "Warning" yields SystemIcons.Warning. An unknown name makes
                // GetProperty return null, so GetValue throws, and a null parameter throws on
                // ToString; both cases land in the catch.
                System.Drawing.Icon SystemIcon =
                  (System.Drawing.Icon)
                  (typeof(System.Drawing.SystemIcons)).GetProperty(
                  parameter.ToString(),
                  System.Reflection.BindingFlags.Public |
                  System.Reflection.BindingFlags.Static).GetValue(null, null);
                // Int32Rect.Empty converts the whole icon, and FromEmptyOptions keeps the icon's
                // own pixel size.
                image = System.Windows.Interop.Imaging.
                  CreateBitmapSourceFromHIcon(
                  SystemIcon.Handle,
                  System.Windows.Int32Rect.Empty,
                  System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Exception exp)
            {
                // Only the exception message is logged; the caller receives null.
                LoggerPSC.Default.Error(string.Format("Failed to GetSystemIcon.ErrorCode:{0}", exp.Message));
            }
            return image;
        }

        /// <summary>
        /// Get the window handle of the caller
        /// </summary>
        /// <param name="hwnd">window handle</param>
        /// <param name="lParam">parameter</param>
        /// <returns>TRUE:Continue FALSE:Stop</returns>
        public bool CallBackReport(int hwnd, int lParam)
        {
            // The int handle and lParam, plus the bool return, match the shape of a
            // window-enumeration callback that is called once per top-level window.
            try
            {
                // Get the window handle of the caller
                IntPtr pWindow = (IntPtr)hwnd;
                // Filled by GetWindowThreadProcessId and compared against the process id stored in
                // GlobalVariablesModel.
                int processId;
                // Get window process information
                GetWindowThreadProcessId(pWindow, out processId);
                // Get the window title that belong to the window handle
                StringBuilder windowTitle = new StringBuilder(512);
                // The title is read into a 512-character buffer. A window qualifies only when both
                // its process id and its full title equal the stored values, and only then is its
                // handle written to GlobalVariablesModel.m_pProcessMainWindowHwnd.
                GetWindowText(pWindow, windowTitle, windowTitle.Capacity);

                // Pointer if process equals AlnoRixCapture and title equals MainWindow
                if ((processId == GlobalVariablesModel.m_iProcessMainWindowProcessID) &&
                    (windowTitle.ToString() == MainWindowViewModel.m_strMainWindowTitle))
                {
                    // Save the window handle
                    GlobalVariablesModel.m_pProcessMainWindowHwnd = pWindow;
                }
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CallBackReport.ErrorCode:{0}", exp.Message));
            }
            // Returning true even after a match or an exception keeps enumeration going over every
            // window, so if several windows match, the last one visited wins.
            return true;
        }

        #region AlnoRix Capture MessageBox
        /// <summary>
        /// AlnoRix Capture MessageBox
        /// </summary>
        /// <param name="outputString">Output message</param>
        /// <param name="type">Message Type</param>
        /// <param name="questionStyle">MessageBoxButton style</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult PSCMessageBox(string outputString, Const.MESSAGE_TYPE type = Const.MESSAGE_TYPE.INFOMATION, MessageBoxButton questionStyle = MessageBoxButton.YesNo, Window showWindow = null)
        {
            // The flash step has its own try so that a failure here never prevents the message box
            // from being shown.
            try
            {
                // Needs Application.Current.MainWindow; when there is none, WindowInteropHelper
                // throws and the catch below only logs it.
                IntPtr handle = new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;
                // The window is flashed only while it is minimized, so the user notices a dialog
                // raised behind the taskbar.
                if (IsIconic(handle))
                {
                    FlashWindow(handle, true);
                }
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to check window Minimize or Add blink.Error:{0}", exp.Message));
            }

            // Whether the text is also sent to the event log follows the global setting
            // m_bOutPutMessageLog.
            return PSCMessageBox(outputString, type, GlobalVariablesModel.settings.m_bOutPutMessageLog, questionStyle, showWindow);
        }

        /// <summary>
        /// AlnoRix Capture MessageBox
        /// </summary>
        /// <param name="outputString">Output message</param>
        /// <param name="type">Message Type</param>
        /// <param name="output">Output Log</param>
        /// <param name="questionStyle">MessageBoxButton style</param>
        /// <returns>MessageBoxResult</returns>
        private MessageBoxResult PSCMessageBox(string outputString, Const.MESSAGE_TYPE type, bool output, MessageBoxButton questionStyle, Window showWindow)
        {
            // Marks globally that a message box is in progress; the normal path clears it again
            // before returning.
            GlobalVariablesModel.m_bMessageBoxShow = true;

            // None is returned whenever no box is shown and no automatic answer applies.
            MessageBoxResult ret = MessageBoxResult.None;
            MessageBoxOptions messageBoxOption = MessageBoxOptions.None;

            try
            {
                // The Arabic language style switches the box to right-aligned, right-to-left text.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle == true)
                {
                    messageBoxOption = MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
                }

                bool isOutputMessage = false;
                DocumentTypeBean.EVENT_LOG_TYPE eventLogType = DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION;

                string winTitleInfo = GlobalVariablesModel.GetWinTitleInfo();

                #region MessageBoxImage.Question
                if (type == Const.MESSAGE_TYPE.QUESTION)
                {
                    // A question must offer a choice, so OK or any other style outside YesNo,
                    // OKCancel and YesNoCancel is replaced by YesNo.
                    if ((questionStyle != MessageBoxButton.YesNo) && (questionStyle != MessageBoxButton.OKCancel) && (questionStyle != MessageBoxButton.YesNoCancel))
                    {
                        questionStyle = MessageBoxButton.YesNo;
                    }
                    // Owner precedence is the explicit showWindow, then the application main
                    // window, then no owner.
                    if (showWindow != null)
                    {
                        ret = System.Windows.MessageBox.Show(showWindow, outputString, winTitleInfo, questionStyle, MessageBoxImage.Question, MessageBoxResult.None, messageBoxOption);
                    }
                    else if (System.Windows.Application.Current.MainWindow != null)
                    {
                        ret = System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, outputString, winTitleInfo, questionStyle, MessageBoxImage.Question, MessageBoxResult.None, messageBoxOption);
                    }
                    else
                    {
                        ret = System.Windows.MessageBox.Show(outputString, winTitleInfo, questionStyle, MessageBoxImage.Question, MessageBoxResult.None, messageBoxOption);
                    }
                    isOutputMessage = true;
                    eventLogType = DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION;
                }
                #endregion
                #region MessageBoxImage.Infomation
                else if (type == Const.MESSAGE_TYPE.INFOMATION)
                {
                    // Information boxes always show a single OK button and ignore questionStyle.
                    if (showWindow != null)
                    {
                        ret = System.Windows.MessageBox.Show(showWindow, outputString, winTitleInfo, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, messageBoxOption);
                    }
                    else if (System.Windows.Application.Current.MainWindow != null)
                    {
                        ret = System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, outputString, winTitleInfo, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, messageBoxOption);
                    }
                    else
                    {
                        ret = System.Windows.MessageBox.Show(outputString, winTitleInfo, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, messageBoxOption);
                    }
                    isOutputMessage = true;
                    eventLogType = DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION;
                }
                #endregion
                #region MessageBoxImage.Wearning
                else if (GlobalVariablesModel.ReadOnlySettings.m_bNoError == false)
                {
                    // This branch runs only when errors are not suppressed, and warnings
                    // additionally require m_bNoWarning to be false.
                    if (type == Const.MESSAGE_TYPE.WARNING)
                    {
                        if (GlobalVariablesModel.ReadOnlySettings.m_bNoWarning == false)
                        {
                            // Warnings default to OK; OKCancel is kept as passed.
                            MessageBoxButton messageBoxButton = MessageBoxButton.OK;
                            if (questionStyle == MessageBoxButton.OKCancel)
                            {
                                messageBoxButton = questionStyle;
                            }
                            // For these two specific warning texts, any requested style is
                            // honored. For example, YesNo passes through here although it would
                            // otherwise fall back to OK.
                            if (outputString.Equals(Strings.MsgWarnNotSupportImageAIQC) || outputString.Equals(Strings.MsgWarnNotSupportMultifeed))
                            {
                                messageBoxButton = questionStyle;
                            }
                            if (showWindow != null)
                            {
                                ret = System.Windows.MessageBox.Show(showWindow, outputString, winTitleInfo, messageBoxButton, MessageBoxImage.Warning, MessageBoxResult.None, messageBoxOption);
                            }
                            else if (System.Windows.Application.Current.MainWindow != null)
                            {
                                ret = System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, outputString, winTitleInfo, messageBoxButton, MessageBoxImage.Warning, MessageBoxResult.None, messageBoxOption);
                            }
                            else
                            {
                                ret = System.Windows.MessageBox.Show(outputString, winTitleInfo, messageBoxButton, MessageBoxImage.Warning, MessageBoxResult.None, messageBoxOption);
                            }
                            isOutputMessage = true;
                            eventLogType = DocumentTypeBean.EVENT_LOG_TYPE.WARNING;
                        }
                        else
                        {
                            // A suppressed OKCancel warning answers OK automatically so the caller
                            // proceeds as if confirmed; any other suppressed style returns None.
                            if (questionStyle == MessageBoxButton.OKCancel)
                            {
                                ret = MessageBoxResult.OK;
                            }
                        }
                    }
                    #endregion
                    #region MessageBoxImage.Error
                    else
                    {
                        // When no showWindow is given, the error box is owned by App.mainWin
                        // rather than Application.Current.MainWindow, which the other types use.
                        if (showWindow != null)
                        {
                            ret = System.Windows.MessageBox.Show(showWindow, outputString, winTitleInfo, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, messageBoxOption);
                        }
                        else if (App.mainWin != null)
                        {
                            ret = System.Windows.MessageBox.Show(App.mainWin, outputString, winTitleInfo, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, messageBoxOption);
                        }
                        else
                        {
                            ret = System.Windows.MessageBox.Show(outputString, winTitleInfo, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, messageBoxOption);
                        }
                        isOutputMessage = true;
                        eventLogType = DocumentTypeBean.EVENT_LOG_TYPE.ERROR;
                    }
                }
                #endregion
                #region MessageBoxImage.Wearning _ MessageBoxImage.Error
                else
                {
                    // Reached for warnings and errors when errors are suppressed. It repeats the
                    // automatic OK for OKCancel warnings, and every other case returns None
                    // without showing anything.
                    if ((GlobalVariablesModel.ReadOnlySettings.m_bNoError == true) && (type == Const.MESSAGE_TYPE.WARNING) && (questionStyle == MessageBoxButton.OKCancel))
                    {
                        ret = MessageBoxResult.OK;
                    }
                }
                #endregion

                // Only a box that was actually shown is logged, and only when the output flag is
                // set.
                if (isOutputMessage == true)
                {
                    if (output == true)
                    {
                        // Sends the text and the numeric event type (information, warning or
                        // error, as chosen above) through the document-type channel of the SCAN
                        // process.
                        CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, false, "", "").GetDocumentTypeBeanChannel(true).ReportEvent(outputString, (int)eventLogType);
                    }
                }

                GlobalVariablesModel.m_bMessageBoxShow = false;
            }
            catch (Exception exp)
            {
                // On an exception, ret keeps whatever value was set before the failure.
                LoggerPSC.Default.Error(string.Format("Failed to PSCMessageBox.ErrorCode:{0}", exp.Message));
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Converted to ASCII characters
        /// </summary>
        /// <param name="SetString"></param>
        /// <returns></returns>
        private int ReturnStringToAscll(string SetString)
        {
            // Returns the sum of each character's ASCII byte; for example "AB" gives 65 + 66 =
            // 131, and an empty string gives 0.
            int sum = 0;
            try
            {
                foreach (char ch in SetString)
                {
                    char[] chars = new char[] { ch };
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    // ASCIIEncoding's default fallback turns a non-ASCII character into '?', so
                    // such characters each add 63.
                    int code = encoding.GetBytes(chars)[0];
                    sum += code;
                }
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReturnStringToAscll.ErrorCode:{0}", exp.Message));
            }
            // A null string makes the foreach throw, which is caught, so the result is 0.
            return sum;
        }
    }
}
