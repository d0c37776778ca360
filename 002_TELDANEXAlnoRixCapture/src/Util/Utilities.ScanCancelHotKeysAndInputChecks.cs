/*
 * Stops a running scan and resets the window afterwards, switches the system-wide hotkeys between
 * per-profile scan keys and a single stop key, brings the main window to the foreground, and
 * checks user input, field values and folder or file name patterns. Cancel state is shared through
 * GlobalVariablesModel: m_bIsScanCancelled, m_bIsScanning and a DispatcherTimer that polls until
 * scanning has ended. Hotkeys are bound by id to the current window handle: 100 for stop, and 101
 * plus the profile index for each scan profile. SetDoScanHotKey and SetDoStopHotKey each release
 * the other set. The name-pattern checks resolve patterns through CommonFunc.GetRulesValues and
 * then inspect the resulting rules by type.
 */
namespace TELDANEX.AlnoRix.Capture.Util
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.AccessControl;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.ServiceModel;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Threading;
    using System.Windows.Shell;
    using Microsoft.Win32;
    using ViewModel;
    using Proc.Interface.Utilities;
    using Proc.Interface;
    using System.Windows.Forms;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Model;
    using Model;
    using TELDANEX.AlnoRix.Capture.Properties;
    using Proc.Interface.Helper;
    using Proc.Interface.Bean;

    /// <summary>
    /// Class Utilities
    /// </summary>
    public partial class Utilities
    {
        #region Const

        /// <summary>
        /// DLLImport 
        /// </summary>
        /// <param name="hWnd">HWnd</param>
        /// <param name="id">Id</param>
        /// <returns>Return Int</returns>
        [DllImport("user32.dll")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        #endregion

        /// <summary>
        /// CancelScan
        /// </summary>
        /// <exception cref="Exception">Exception</exception>
        public void CancelScan()
        {
            // Entry and exit are logged at debug level with the current method name, as in several
            // methods below.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                if (App.mainWin != null)
                {
                    // The cancel button is disabled first so it can't be pressed again while the
                    // cancel request is running. The null check covers a call made before the main
                    // window exists.
                    App.mainWin.btnCancel.IsEnabled = false;
                }

                // The cancelled flag is raised before the request goes to ScanChannel, so code
                // that reads the flag sees the cancel even if the channel call throws.
                GlobalVariablesModel.m_bIsScanCancelled = true;
                ScanChannel.CancelScan();
                // WaitForScanCancel only starts a polling timer and returns at once; it does not
                // block. Because m_bIsScanning is set to false on the next line, the first timer
                // tick normally finds scanning ended and resets the animation state.
                WaitForScanCancel();
                GlobalVariablesModel.m_bIsScanning = false;

                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    // Hides the busy animation at once, without waiting for the timer tick.
                    App.mainWin.VM.AnimationVisibility = false;
                }

                // Focus goes back to the main window at SystemIdle priority, so it runs after
                // queued layout, render and input work on the dispatcher. The string argument is
                // an empty placeholder that the lambda ignores.
                App.mainWin.Dispatcher.BeginInvoke(
                    DispatcherPriority.SystemIdle,
                    new Action<string>((s) =>
                    {
                        System.Windows.Application.Current.MainWindow.Focus();
                    }),
                "");
            }
            catch (FaultException<Proc.Interface.Bean.PSCProcException> pscEx)
            {
                // A service fault carries a PSCProcException detail. Its error code is logged and
                // a generic failure message is shown. The scan-specific error handling then runs
                // with false as its last argument, and the main window is refreshed.
                LoggerPSC.Default.Error(string.Format("Failed to CancelScan.ErrorCode:{0}", pscEx.Detail.ErrorCode));
                string strErrorMessage = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToCancelScan);
                PSCMessageBox(strErrorMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                ShowScanErrorMessage(pscEx.Detail, GlobalVariablesModel.m_pScanType,false);
                RefreshMainWindow();
            }
            catch (Exception ex)
            {
                // Any other exception refreshes the main window and is only logged; no message is
                // shown to the user.
                RefreshMainWindow();
                LoggerPSC.Default.Error(string.Format("Failed to StopScan.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// ConfigCancelScan
        /// </summary>
        /// <exception cref="Exception">Exception</exception>
        public void ConfigCancelScan()
        {
            // Same cancel sequence as CancelScan, but the cancel button is not touched. A service
            // fault passes true to ShowScanErrorMessage and skips RefreshMainWindow.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Flag, channel call, timer start and m_bIsScanning reset run in the same order as
                // in CancelScan, so OnScanCancel sees the same state in both flows.
                GlobalVariablesModel.m_bIsScanCancelled = true;
                ScanChannel.CancelScan();
                WaitForScanCancel();
                GlobalVariablesModel.m_bIsScanning = false;

                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }

                // Restores focus at SystemIdle priority once pending dispatcher work has run.
                App.mainWin.Dispatcher.BeginInvoke(
                   DispatcherPriority.SystemIdle,
                   new Action<string>((s) =>
                   {
                       System.Windows.Application.Current.MainWindow.Focus();
                   }),
               "");
            }
            catch (FaultException<Proc.Interface.Bean.PSCProcException> pscEx)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CancelScan.ErrorCode:{0}", pscEx.Detail.ErrorCode));
                string strErrorMessage = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToCancelScan);
                PSCMessageBox(strErrorMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                ShowScanErrorMessage(pscEx.Detail, GlobalVariablesModel.m_pScanType,true);
            }
            catch (Exception ex)
            {
               // Other exceptions are only logged here; unlike CancelScan, the main window is not
               // refreshed.
               LoggerPSC.Default.Error(string.Format("Failed to StopScan.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// WaitForScanCancel
        /// </summary>
        public void WaitForScanCancel()
        {
            try
            {
                // A new timer is created on each call and stored in the shared field, replacing
                // any earlier reference. OnScanCancel stops it and clears the field once scanning
                // has ended.
                GlobalVariablesModel.dispatDocumentScan_CanceTimer = new DispatcherTimer();
                // TimeSpan(100L) is 100 ticks of 100 ns each, which is 10 microseconds. In
                // practice the tick rate is limited by the dispatcher rather than by this
                // interval.
                GlobalVariablesModel.dispatDocumentScan_CanceTimer.Interval = new TimeSpan(100L);
                GlobalVariablesModel.dispatDocumentScan_CanceTimer.Tick += new EventHandler(OnScanCancel);
                // The parameterless DispatcherTimer uses the dispatcher of the thread that creates
                // it, so OnScanCancel runs on the thread that called this method.
                GlobalVariablesModel.dispatDocumentScan_CanceTimer.Start();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WaitForScanCancel.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// OnScanCancel
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void OnScanCancel(object sender, EventArgs e)
        {
            try
            {
                // While scanning is still flagged, the tick does nothing and the timer keeps
                // firing. Polling ends only when m_bIsScanning reads false.
                if (!GlobalVariablesModel.m_bIsScanning)
                {
                    GlobalVariablesModel.m_bIsScanCancelled = true;
                    // m_waitForScanCancelModeBase decides which animation is hidden. When it is
                    // null, no view model is touched and only the timer is stopped.
                    if (m_waitForScanCancelModeBase != null)
                    {
                        // The choice depends on the runtime type's simple name. A
                        // ScanDocItemViewModel hides its own animation. Anything else falls back
                        // to the main window's view model, which hides both the animation and the
                        // event block.
                        if (m_waitForScanCancelModeBase.GetType().Name == "ScanDocItemViewModel")
                        {
                            ((ScanDocItemViewModel)(object)m_waitForScanCancelModeBase).AnimationVisibility = false;
                        }
                        else if (App.mainWin != null && App.mainWin.VM != null)
                        {
                            App.mainWin.VM.AnimationVisibility = false;
                            App.mainWin.VM.EventBlockVisibility = false;
                        }
                    }

                    // Stopping and clearing the shared timer ends polling; a later
                    // WaitForScanCancel creates a new one.
                    GlobalVariablesModel.dispatDocumentScan_CanceTimer.Stop();
                    GlobalVariablesModel.dispatDocumentScan_CanceTimer = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. An exception thrown before Stop leaves the timer
                // running, so the tick runs again.
                LoggerPSC.Default.Error(string.Format("Failed to OnScanCancel.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// SetDoScanHotKey
        /// </summary>
        public void SetDoScanHotKey()
        {
            // Scan hotkey ids start at 101 and follow the profile index: with three profiles the
            // ids are 101, 102 and 103.
            const int DOSCAN_ = 101;
            try
            {
                // Releases the stop hotkey, id 100, before the scan hotkeys are registered;
                // SetDoStopHotKey does the reverse.
                UnregisterHotKey(100);
                // With no settings or an empty profile list nothing is registered, although the
                // stop key has already been released.
                if (GlobalVariablesModel.settings == null || GlobalVariablesModel.settings.DocumentProfileList == null || GlobalVariablesModel.settings.DocumentProfileList.Count <= 0)
                {
                    return;
                }

                for (int index = 0; index < GlobalVariablesModel.settings.DocumentProfileList.Count; index++)
                {
                    // On a scan terminal, private profiles are skipped. A skipped profile still
                    // uses up its index, so each id stays tied to the profile's position in the
                    // list and UnregisterScanHotKey can release ids by position alone.
                    if (IsScanTerminal() && GlobalVariablesModel.settings.DocumentProfileList[index].m_ProfileType == DocumentTypeBean.PROFILE_TYPE.PRIVATE)
                    {
                        continue;
                    }

                    // Profiles with no hotkey text are skipped as well.
                    if (string.IsNullOrEmpty(GlobalVariablesModel.settings.DocumentProfileList[index].m_strHotKey))
                    {
                        continue;
                    }

                    // SetStringToHotKey catches and logs its own failures, so one bad hotkey does
                    // not stop the loop over the remaining profiles.
                    SetStringToHotKey(DOSCAN_ + index, GlobalVariablesModel.settings.DocumentProfileList[index].m_strHotKey);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetDoScanHotKey.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// SetDoStopHotKey
        /// </summary>
        public void SetDoStopHotKey()
        {
            // The stop hotkey always uses id 100, the id that SetDoScanHotKey releases.
            const int DOCSTOP_ = 100;
            try
            {
                // The stop key is registered before the scan keys are released. If settings is
                // null, reading the stop key text throws, the catch below logs it, and neither
                // step runs.
                SetStringToHotKey(DOCSTOP_, GlobalVariablesModel.settings.m_strHotKeyStopScan);
                UnregisterScanHotKey();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetDoScanHotKey.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// UnregisterScanHotKey
        /// </summary>
        public void UnregisterScanHotKey()
        {
            // Uses the same 101-plus-index scheme as SetDoScanHotKey, so for the same profile list
            // the ids released here match those registered there.
            const int DOSCAN_ = 101;
            try
            {
                // With no settings or profiles nothing is released, not even id 300.
                if (GlobalVariablesModel.settings == null || GlobalVariablesModel.settings.DocumentProfileList == null || GlobalVariablesModel.settings.DocumentProfileList.Count <= 0)
                {
                    return;
                }

                // Id 300 is released together with the scan hotkeys.
                UnregisterHotKey(300);
                for (int index = 0; index < GlobalVariablesModel.settings.DocumentProfileList.Count; index++)
                {
                    // Every index is released, including profiles that were skipped at
                    // registration. For an id that was never registered the Win32 call simply
                    // returns false, and that result is ignored.
                    UnregisterHotKey(DOSCAN_ + index); // cancel DoScan hotkey
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UnregisterToHotKey.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// UnregisterHotKey
        /// </summary>
        /// <param name="index">index</param>
        public void UnregisterHotKey(int index)
        {
            try
            {
                // Hotkeys are bound to a window handle, so release has to use the same window that
                // registered them. A zero handle means there is no window, and the call is
                // skipped.
                IntPtr hWnd = GetCurrentWindowHandle();
                if (!hWnd.Equals(IntPtr.Zero))
                {
                    UnregisterHotKey(hWnd, index);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UnregisterToHotKey.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// SetStringToHotKey
        /// </summary>
        /// <param name="Index">Index</param>
        /// <param name="SetString">SetString</param>
        public void SetStringToHotKey(int Index, string SetString)
        {
            try
            {
                // The INPUT_NOTHING placeholder means no hotkey is set, so nothing is registered.
                // A null string throws here and is only logged by the catch below.
                if (SetString.Equals(CommonFunc.INPUT_NOTHING))
                {
                    return;
                }

                // Without a window handle there is nothing to bind the hotkey to, so registration
                // is skipped.
                IntPtr hWnd = GetCurrentWindowHandle();
                if (hWnd.Equals(IntPtr.Zero))
                {
                    return;
                }

                int fsModifiers = 0;
                // The text is split on single spaces into tokens. Modifier tokens are OR-ed into
                // fsModifiers using the Win32 values Alt 0x1, Ctrl 0x2 and Shift 0x4. For example,
                // "Ctrl + Shift + F5" gives 0x2 | 0x4 = 6.
                string[] localStrings = SetString.Split(' ');
                Keys key = Keys.None;

                foreach (string strKey in localStrings)
                {
                    // Blank tokens, which come from repeated spaces, are ignored.
                    if (strKey.Trim() != string.Empty)
                    {
                        if (strKey == "Alt")
                        {
                            fsModifiers = fsModifiers | 0x1;
                        }

                        if (strKey == "Ctrl")
                        {
                            fsModifiers = fsModifiers | 0x2;
                        }

                        if (strKey == "Shift")
                        {
                            fsModifiers = fsModifiers | 0x4;
                        }

                        // keyInfo
                        Keys keyInfo = Keys.None;
                        ReturnStringToAscll(strKey);
                        try
                        {
                            // Modifier names and "+" leave keyInfo as Keys.None. Any other token
                            // is parsed case-insensitively against the WinForms Keys enum, so "f5"
                            // becomes Keys.F5.
                            if (strKey != "+" && strKey != "Alt" && strKey != "Ctrl" && strKey != "Shift")
                            {
                                keyInfo = (Keys)Enum.Parse(typeof(Keys), strKey, true);
                            }
                        }
                        catch (Exception exp)
                        {
                            // An unknown key name is logged and leaves keyInfo as None; the rest
                            // of the registration still runs.
                            LoggerPSC.Default.Error(string.Format("Failed to SetStringToHotKey.Error:{0}", exp.Message));
                        }
                        // Every non-blank token overwrites key, modifiers included, so only the
                        // last token decides the key: "Ctrl + F5" gives F5, while "F5 Ctrl" ends
                        // with None.
                        key = keyInfo;
                    }
                }

                // Registers the combined modifier flags and the final key under the given id on
                // the current window.
                RegisterHotKey(hWnd, Index, (uint)fsModifiers, key);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetStringToHotKey.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// SetPSCWindowOnFocus
        /// </summary>
        public void SetPSCWindowOnFocus()
        {
            try
            {
                // Resolves this application's main window handle and the current foreground
                // window. GetWindowThreadProcessId with a zero second argument returns only the
                // owning thread id, kept here in IntPtr variables.
                IntPtr PSCHandle = new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;
                IntPtr activeWindow = GetForegroundWindow();
                IntPtr latestCandoWindow = GetWindowThreadProcessId(PSCHandle, IntPtr.Zero);
                IntPtr foreActiveWindow = GetWindowThreadProcessId(activeWindow, IntPtr.Zero);
                // Windows limits which threads may change the foreground window. Attaching the
                // foreground thread's input to this window's thread lets SetForegroundWindow take
                // effect, and detaching right after stops the two threads from keeping a shared
                // input state.
                AttachThreadInput(foreActiveWindow, latestCandoWindow, 1);
                SetForegroundWindow(PSCHandle);
                AttachThreadInput(foreActiveWindow, latestCandoWindow, 0);
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetPSCWindowOnFocus.Error{0}", exp.Message));
            }
        }

        /// <summary>
        /// GetBytesLengthOfString
        /// </summary>
        /// <param name="str">str</param>
        /// <returns>Return Int</returns>
        public int GetBytesLengthOfString(string str)
        {
            // Delegates to ConfigCheckFunc, so the byte count is the same one used by the
            // configuration checks.
            return ConfigCheckFunc.GetBytesLengthOfString(str);
        }

        /// <summary>
        /// CheckInputString
        /// </summary>
        /// <param name="strInputString">strInputString</param>
        /// <returns>Return Bool</returns>
        public bool CheckInputString(string strInputString)
        {
            // Flag is true when the input is rejected. This is the reverse of the helpers it
            // calls, each of which returns false on bad input.
            bool Flag = false;
            string strMsg = string.Empty;

            try
            {
                // Checks run in a fixed order: forbidden characters, then CheckUnicodeChar, then
                // CheckWindowsDevice. Only the first failure shows a message, so the user sees one
                // error at a time.
                if (!CheckNGCharRecter(strInputString))
                {
                    strMsg = string.Format(Strings.MsgNgCharacter, strInputString);
                    PSCMessageBox(strMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    Flag = true;
                }
                else if (!CheckUnicodeChar(strInputString))
                {
                    strMsg = string.Format(Strings.MsgUnSupportChar, strInputString);
                    PSCMessageBox(strMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    Flag = true;
                }
                else if (!CheckWindowsDevice(strInputString))
                {
                    strMsg = string.Format(Strings.MsgNGWindowsDevice, strInputString);
                    PSCMessageBox(strMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    Flag = true;
                }
                
            }
            catch (Exception ex)
            {
                // An exception is logged, and Flag is returned as it stood when the exception
                // occurred.
                LoggerPSC.Default.Error(string.Format("Failed to CheckInputString.ErrorCode:{0}", ex.Message));
            }

            return Flag;
        }

        /// <summary>
        /// CheckFieldRules
        /// </summary>
        /// <param name="field">field</param>
        /// <param name="isRequired">isRequired</param>
        /// <param name="fieldInfo">FieldInfo</param>
        /// <param name="strResult">StrResult</param>
        /// <returns>Return Bool</returns>
        public bool CheckFieldRules(Proc.Interface.Bean.Field field, bool isRequired, SPSFieldInfo fieldInfo, string strResult)
        {
            // Flag is true when the value passes. It starts true, so values exempt from checking
            // pass.
            bool Flag = true;

            try
            {
                // Empty values, and the text "null" on optional fields, skip rule checking
                // entirely.
                if (!DoNotCheckRuleOrPrperty(isRequired, strResult))
                {
                    // The three rules run with short-circuit &&: numeric value, then length, then
                    // character mask. Checking stops at the first rule that fails.
                    Flag = ConfigCheckFunc.CheckFieldNumericValueRule(field, fieldInfo, strResult) &&
                        ConfigCheckFunc.CheckFieldLengthRule(field, strResult) &&
                        ConfigCheckFunc.CheckFieldCharacterMaskRule(field, strResult);
                }
            }
            catch (Exception)
            {
                // Any exception from a rule check counts as a failure.
                Flag = false;
            }

            return Flag;
        }

        /// <summary>
        /// DoNotCheckRuleOrPrperty
        /// </summary>
        /// <param name="isRequired">isRequired</param>
        /// <param name="strResult">strResult</param>
        /// <returns>Return Bool</returns>
        public bool DoNotCheckRuleOrPrperty(bool isRequired, string strResult)
        {
            // An empty or null string returns true whatever isRequired is. "NULL" is matched
            // case-insensitively and returns true when isRequired is false, but false when it is
            // true, so a required field holding that word is still checked against the rules.
            return string.IsNullOrEmpty(strResult) || (!isRequired && string.Compare(strResult, "null", true) == 0);
        }

        /// <summary>
        /// CanDrawZoneFieldType
        /// </summary>
        /// <param name="fieldtype">fieldtype</param>
        /// <returns>Return Bool</returns>
        public bool CanDrawZoneFieldType(DocumentTypeBean.FIELD_TYPE fieldtype)
        {
            // Only manual entry, OCR, barcode and choice-list fields return true; every other
            // field type returns false.
            switch (fieldtype)
            {
                case DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY:
                case DocumentTypeBean.FIELD_TYPE.OCR: // Zone :Define, OCR : Use
                case DocumentTypeBean.FIELD_TYPE.BARCODE: // Zone:define, OCR :use
                case DocumentTypeBean.FIELD_TYPE.CHOICE_LIST:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// CheckFileNameMayEmpty
        /// </summary>
        /// <param name="strFileName">strFileName</param>
        /// <param name="documentTypeBean">documentTypeBean</param>
        /// <returns>Return Bool</returns>
        private bool CheckFileNameMayEmpty(string strFileName, DocumentTypeBean documentTypeBean)
        {
            // Resolves a name pattern into rules and returns true as soon as any rule sets the
            // result. Nothing resets the result to false, so false comes back only when no rule
            // sets it. The callers below treat false as the failing case.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool bFileNameCanEmpty = false;

            try
            {
                bool bIsRule = false;
                // When the profile skips indexing on auto release, metadata rules never set the
                // result, whatever fields they reference.
                bool bIsAutoReleaseSkipIndex = ConfigCheckFunc.IsAutoReleaseSkipIndex(documentTypeBean);

                // bIsRule reports whether the text was recognised as a rule pattern; rulesResult
                // holds the rules it resolved to.
                List<RuleOject> rulesResult = CommonFunc.GetRulesValues(strFileName, true, documentTypeBean, string.Empty, ref bIsRule);

                // Text that is not a rule pattern returns true at once, without inspecting any
                // rules.
                if (!bIsRule)
                {
                    LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return true;
                }

                foreach (RuleOject rule in rulesResult)
                {
                    // For a metadata rule, each referenced field id is looked up in the profile's
                    // field list.
                    if (rule.rulesType == RULES_TYPE.META_DATA)
                    {
                        if (!bIsAutoReleaseSkipIndex)
                        {
                            foreach (string fieldID in rule.rulesValueList)
                            {
                                foreach (Proc.Interface.Bean.Field field in documentTypeBean.FieldSettingsList)
                                {
                                    if (field.m_strFieldID.Equals(fieldID))
                                    {
                                        // If the field is optional and IsFieldTypeMaybeEmpty
                                        // returns false for its type (system, choice list, none or
                                        // barcode), the search for this id ends without setting
                                        // the result.
                                        if (!field.m_bRequire && !this.IsFieldTypeMaybeEmpty(field.m_FieldType))
                                        {
                                            break;
                                        }

                                        // For a combination field, the profile's fields are
                                        // searched again for those listed in its combination id
                                        // list, and a match that meets the condition below sets
                                        // the result. The search for this id then stops whether or
                                        // not a match was found.
                                        if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION)
                                        {
                                            foreach (Proc.Interface.Bean.Field subField in documentTypeBean.FieldSettingsList)
                                            {
                                                foreach (var combinationFieldID in field.m_strCombinationMetaDataIDList)
                                                {
                                                    if (combinationFieldID.Equals(subField.m_strFieldID))
                                                    {
                                                        if (subField.m_bRequire || this.IsFieldTypeMaybeEmpty(field.m_FieldType))
                                                        {
                                                            bFileNameCanEmpty = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                            break;
                                        }

                                        // Any other matching field, which is either required or of
                                        // a type that may be empty, sets the result.
                                        bFileNameCanEmpty = true;
                                        break;
                                    }
                                }

                                // Once the result is set, the remaining field ids of this rule are
                                // skipped; the loop over rules continues.
                                if (bFileNameCanEmpty)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else if (rule.rulesType == RULES_TYPE.STRING)
                    {
                        //the temporary directory case, just ignore taise [/]
                        foreach (string tempaorayredirectory in rule.rulesValueList)
                        {
                            // Any literal value other than a single backslash sets the result; a
                            // value made of a lone separator leaves it unset.
                            if (!tempaorayredirectory.Equals("\\"))
                            {
                                bFileNameCanEmpty = true;
                                break;
                            }
                        }

                        continue;
                    }
                    else
                    {
                        // Any other rule type, such as a date rule, sets the result and ends the
                        // loop.
                        bFileNameCanEmpty = true;
                        break;
                    }
                }
            }
            catch
            {
                // A failure while resolving or inspecting the rules returns true.
                bFileNameCanEmpty = true;
            }

            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));

            return bFileNameCanEmpty;
        }

        /// <summary>
        /// IsFieldTypeMaybeEmpty
        /// </summary>
        /// <param name="fieldType">fieldType</param>
        /// <returns>Return Bool</returns>
        private bool IsFieldTypeMaybeEmpty(DocumentTypeBean.FIELD_TYPE fieldType)
        {
            // Returns false for SYSTEM, CHOICE_LIST, NONE and BARCODE, and true for every other
            // type; for example, MANUAL_ENTRY and COMBINATION both give true.
            return fieldType != DocumentTypeBean.FIELD_TYPE.SYSTEM && fieldType != DocumentTypeBean.FIELD_TYPE.SYSTEM &&
                fieldType != DocumentTypeBean.FIELD_TYPE.CHOICE_LIST && fieldType != DocumentTypeBean.FIELD_TYPE.CHOICE_LIST &&
                fieldType != DocumentTypeBean.FIELD_TYPE.CHOICE_LIST && fieldType != DocumentTypeBean.FIELD_TYPE.CHOICE_LIST
                && fieldType != DocumentTypeBean.FIELD_TYPE.CHOICE_LIST && fieldType != DocumentTypeBean.FIELD_TYPE.NONE &&
                fieldType != DocumentTypeBean.FIELD_TYPE.BARCODE;
        }

        /// <summary>
        /// ChangeInputKey
        /// </summary>
        /// <param name="strkey">strkey</param>
        /// <param name="e">Key event</param>
        /// <param name="bIsKeyOk">IsKeyOk</param>
        /// <param name="bCtrlPressed">CtrlPressed</param>
        /// <returns>Return String</returns>
        public string ChangeInputKey(string strkey, System.Windows.Input.KeyEventArgs e, ref bool bIsKeyOk, ref bool bCtrlPressed)
        {
            bool bIsConfigCheckScreen = false;
            // CommonFunc.CheckShortcut_KeyDown turns the key event into hotkey text and sets
            // bIsKeyOk and bCtrlPressed through the ref parameters. This call always passes false
            // for the config-check-screen flag.
            CommonFunc.CheckShortcut_KeyDown(e, ref strkey, ref bIsKeyOk, ref bCtrlPressed, ref bIsConfigCheckScreen);
            // bIsKeyOk is cleared for the localized "nothing" hotkey text, the INPUT_NOTHING
            // placeholder or empty text, even if the key handler accepted the key. The text itself
            // is still returned to the caller.
            if (strkey.Equals(Strings.SettingDialogHotKeyNothing) || strkey.Equals(CommonFunc.INPUT_NOTHING) || string.IsNullOrEmpty(strkey))
            {
                bIsKeyOk = false;
            }

            return strkey;
        }

        /// <summary>
        /// CheckFolderPathIsEmpty
        /// </summary>
        /// <param name="InputFolderAndNameSchema">InputFolderAndNameSchema</param>
        /// <param name="documentTypeBean">documentTypeBean</param>
        /// <returns>Return Bool</returns>
        private bool CheckFolderPathIsEmpty(FolderAndNameSchema InputFolderAndNameSchema, DocumentTypeBean documentTypeBean)
        {
            // Runs CheckFileNameMayEmpty on the whole output folder pattern and returns its
            // result; an exception returns true.
            bool bFileNameCanEmpty = false;

            try
            {
                bFileNameCanEmpty = CheckFileNameMayEmpty(InputFolderAndNameSchema.m_strOutputFolder, documentTypeBean);
                if (!bFileNameCanEmpty)
                {
                    return bFileNameCanEmpty;
                }
            }
            catch
            {
                bFileNameCanEmpty = true;
            }

            return bFileNameCanEmpty;
        }

        /// <summary>
        /// CheckFileNameIsEmpty
        /// </summary>
        /// <param name="InputFolderAndNameSchema">InputFolderAndNameSchema</param>
        /// <param name="documentTypeBean">documentTypeBean</param>
        /// <returns>Return Bool</returns>
        private bool CheckFileNameIsEmpty(FolderAndNameSchema InputFolderAndNameSchema, DocumentTypeBean documentTypeBean)
        {
            bool bFileNameCanEmpty = false;

            try
            {
                // Only the part after the last backslash is checked. In "abc\def" the separator is
                // at index 3, so "def" is passed on. Without a backslash the whole name is used.
                int folderSeparatorIndex = InputFolderAndNameSchema.m_strImageFileName.LastIndexOf("\\");
                if (folderSeparatorIndex >= 0)
                {
                    bFileNameCanEmpty = CheckFileNameMayEmpty(InputFolderAndNameSchema.m_strImageFileName.Substring(folderSeparatorIndex + 1), documentTypeBean);
                    if (!bFileNameCanEmpty)
                    {
                        return bFileNameCanEmpty;
                    }
                }
                else
                {
                    bFileNameCanEmpty = CheckFileNameMayEmpty(InputFolderAndNameSchema.m_strImageFileName, documentTypeBean);
                    if (!bFileNameCanEmpty)
                    {
                        return bFileNameCanEmpty;
                    }
                }
            }
            catch
            {
                // Any exception returns true, matching CheckFolderPathIsEmpty.
                bFileNameCanEmpty = true;
            }

            return bFileNameCanEmpty;
        }

        /// <summary>
        /// CheckFolderFileNameNGCharRecter
        /// </summary>
        /// <param name="ReleaseTo">ReleaseTo</param>
        /// <param name="strFileName">strFileName</param>
        /// <param name="isFolder">isFolder</param>
        /// <param name="usingdocumentProfileInfo">usingdocumentProfileInfo</param>
        /// <returns>Return Bool</returns>
        /// <exception cref="Exception">Exception</exception>
        private bool CheckFolderFileNameNGCharRecter(DocumentTypeBean.LINKING_TYPE ReleaseTo, string strFileName, bool isFolder, DocumentTypeBean usingdocumentProfileInfo)
        {
            // Returns false when a literal part of a folder or file name pattern contains a
            // forbidden character. Which characters are forbidden depends on the release target
            // and on whether a folder is being checked.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool Flag = true;
            char[] charList;
            // For network release, a folder may contain "/" but not a backslash, and a file name
            // may contain neither. For other targets the backslash is allowed, so local paths keep
            // their separators, and "/" is forbidden.
            if (ReleaseTo == DocumentTypeBean.LINKING_TYPE.NETWORK)
            {
                if (isFolder)
                {
                    charList = "?\\*\":<>|".ToCharArray();
                }
                else
                {
                    charList = "/?\\*\":<>|".ToCharArray();
                }
            }
            else
            {
                charList = "/?*\":<>|".ToCharArray();
            }

            // A network folder is checked as raw text: the whole string is searched for each
            // forbidden character, with no rule parsing, and any hit sets the result to false. The
            // loop keeps going after a hit, but the result stays false.
            if (isFolder && ReleaseTo == DocumentTypeBean.LINKING_TYPE.NETWORK)
            {
                foreach (char ch in charList)
                {
                    if (strFileName.IndexOf(ch) >= 0)
                    {
                        Flag = false;
                    }
                }
            }
            else
            {
                try
                {
                    if (isFolder)
                    {
                        // For a non-network folder the pattern is first resolved with the second
                        // argument false. Only the first resulting rule decides whether the
                        // leading path prefix is kept.
                        bool bIsUseOutputFolderNameField = false;
                        bool IsRule1 = false;
                        List<RuleOject> rulesResult = CommonFunc.GetRulesValues(strFileName, false, usingdocumentProfileInfo, string.Empty, ref IsRule1);
                        if (rulesResult != null && rulesResult.Count > 0)
                        {
                            // The prefix is kept when the first rule is a date rule, or a metadata
                            // rule whose field is a choice list with a date system value, or a
                            // combination with any choice-list sub-field. The metadata branch
                            // reads rulesValueList[0]; if that list is empty, the catch below
                            // returns false.
                            if (rulesResult[0].rulesType == RULES_TYPE.DATE)
                            {
                                bIsUseOutputFolderNameField = true;
                            }
                            else if (rulesResult[0].rulesType == RULES_TYPE.META_DATA)
                            {
                                foreach (Proc.Interface.Bean.Field field in usingdocumentProfileInfo.FieldSettingsList)
                                {
                                    if (rulesResult[0].rulesValueList[0].ToString() == field.m_strFieldID)
                                    {
                                        if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.CHOICE_LIST &&
                                            field.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE)
                                        {
                                            bIsUseOutputFolderNameField = true;
                                            break;
                                        }
                                        else if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION)
                                        {
                                            for (int i = 0; i < field.m_strCombinationMetaDataIDList.Count; i++)
                                            {
                                                foreach (Proc.Interface.Bean.Field SubField in usingdocumentProfileInfo.FieldSettingsList)
                                                {
                                                    if (SubField.m_strFieldID == field.m_strCombinationMetaDataIDList[i] &&
                                                        SubField.m_FieldType == DocumentTypeBean.FIELD_TYPE.CHOICE_LIST)
                                                    {
                                                        bIsUseOutputFolderNameField = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }

                        // Otherwise a name of three or more characters loses its root prefix, so a
                        // drive root's ":" is not caught by the character list. "\\server\share"
                        // drops two characters to become "server\share", while "C:\Out", or any
                        // other start, drops three to become "Out".
                        if (strFileName.Length >= 3 && !bIsUseOutputFolderNameField)
                        {
                            if (strFileName[0].Equals('\\'))
                            {
                                if (strFileName[1].Equals('\\'))
                                {
                                    strFileName = strFileName.Substring(2);
                                }
                                else
                                {
                                    strFileName = strFileName.Substring(3);
                                }
                            }
                            else
                            {
                                strFileName = strFileName.Substring(3);
                            }
                        }
                    }

                    // prepare check string input into filename,mayBe empty string;
                    bool IsRule = false;
                    // The possibly shortened name is resolved again, now with the second argument
                    // true. Text that is not a rule pattern passes at once.
                    List<RuleOject> rulesValue = CommonFunc.GetRulesValues(strFileName, true, usingdocumentProfileInfo, string.Empty, ref IsRule);

                    if (!IsRule)
                    {
                        LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return true;
                    }

                    // Only literal string rules are checked; values that come from fields or dates
                    // are not checked here. The first literal containing a forbidden character
                    // sets false and ends that rule's scan; later rules are still visited, but the
                    // result stays false.
                    foreach (var item in rulesValue)
                    {
                        if (item.rulesType == RULES_TYPE.STRING)
                        {
                            foreach (string temprarySetting in item.rulesValueList)
                            {
                                foreach (char ch in charList)
                                {
                                    if (temprarySetting.IndexOf(ch) >= 0)
                                    {
                                        Flag = false;
                                        break;
                                    }
                                }

                                if (!Flag)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any exception during rule handling counts as a failed check.
                    Flag = false;
                }
            }

            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
            return Flag;
        }

        /// <summary>
        /// CheckNGCharRecter
        /// </summary>
        /// <param name="strFileName">strFileName</param>
        /// <returns>Return Bool</returns>
        public bool CheckNGCharRecter(string strFileName)
        {
            // Returns false at the first character of Const.FILE_INVALID_CHARS found in the input.
            // An exception is logged, and the method then returns true.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                foreach (char ch in Const.FILE_INVALID_CHARS)
                {
                    if (strFileName.IndexOf(ch) >= 0)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckNGCharRecter.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// CheckUnicodeChar
        /// </summary>
        /// <param name="str">str</param>
        /// <returns>Return Bool</returns>
        public bool CheckUnicodeChar(string str)
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Only spaces are trimmed before FileExist.IsUnicode is called, so other
                // whitespace at the ends is passed through. A true result from it rejects the
                // input; an exception is logged and true is returned.
                if (FileExist.IsUnicode(str.Trim(' ')))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckUnicodeChar.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }
    }
}
