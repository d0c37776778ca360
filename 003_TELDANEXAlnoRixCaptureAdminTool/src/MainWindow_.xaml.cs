/*
 * Hosts the main admin window. It hooks a Win32 message handler into the main window's HwndSource,
 * sets a minimum height from the primary monitor height and the DPI scale factor, and restores the
 * saved window placement from the shared Utilities settings. Loading then calls the view model and
 * registers the window with App. Three application-defined messages raise error or warning boxes,
 * and WM_DPICHANGED recomputes the minimum height. Closing is always cancelled and exiting is left
 * to the view model. A key release that leaves the settings different from their read-only copy
 * sets an App flag.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using TELDANEX.AlnoRix.Capture.AdminTool.Model;
using TELDANEX.AlnoRix.Capture.AdminTool.Model.Win32;
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
namespace TELDANEX.AlnoRix.Capture.AdminTool
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private Dpi systemDpi;
        private Dpi currentDpi;

        /// <summary>
        /// This is the PresentationSource of this window, kept so that OnClosed can remove the
        /// hook. It stays null if Loaded never ran.
        /// </summary>
        private HwndSource source;

        /// <summary>
        /// MinHeight is set to this value, in device-independent units, when the primary monitor
        /// height divided by the vertical scale factor is greater than it.
        /// </summary>
        const double defaultMinHeight = 768d;

        /// <summary>
        /// Holds the lParam of the last custom message that opened a box. Any of the three messages
        /// arriving again with that same lParam opens no box.
        /// </summary>
        private IntPtr m_iGetMSGTime = IntPtr.Zero;
   
        public MainWindow()
        {
            this.InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            HwndSource hs = HwndSource.FromHwnd(new WindowInteropHelper(Application.Current.MainWindow).Handle);
            if (hs != null)
            {
                hs.AddHook(this.WndProc);
            }


            this.systemDpi = this.GetSystemDpi();

            this.source = PresentationSource.FromVisual(this) as HwndSource;
              
            Point scaleFactor = this.GetDpiScaleFactor();

            double scaleFactorWidth = scaleFactor.X;
            double scaleFactorHeight = scaleFactor.Y;

            //SystemInformation.PrimaryMonitorSizeが768以下であれば下記処理を行う
            //最低ウィンドウ高さを、モニタの高さにして対応する
            double primaryMonitorSize = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;

            // Example: a 1080-pixel monitor with a vertical scale factor of 1.5 gives 720, which
            // is at most 768. MinHeight then becomes the working-area height divided by 1.5, so
            // 1040 gives about 693. A factor of 1.0 gives 1080, and MinHeight becomes 768.
            if ((primaryMonitorSize / scaleFactorHeight) <= defaultMinHeight)
            {
                MinHeight = System.Windows.Forms.SystemInformation.WorkingArea.Height / scaleFactorHeight; 
            }
            else
            {
                MinHeight = defaultMinHeight;
            }
            
            // AdminTool画面位置が保存できない不具合を修正。
            SetWindowPos();
            //add begin
            (this.DataContext as MainWindowViewModel).MainWindow_Loded();
            // App.mainWin is set before SendCallBackMessage runs, so that call sees this window
            // through App.
            App.mainWin = this;
            App.SendCallBackMessage();
            Util.Const.MSG_TITLE = Strings.MainWindowAdminTitleLite;
            //add end
        }

        /// <summary>
        /// AdminTool 画面位置の保存
        /// </summary>
        public void SetWindowPos()
        {
            //タイトルバーあり
            IntPtr hwnd = Capture.AdminTool.Util.Utilities.FindAdminToolWindowHwnd();
            // Nothing is restored if the admin tool window handle can't be found. Otherwise the
            // saved placement in m_PSCSettings is copied field by field into the shared
            // Utilities.m_WindowPlacement.
            if (!(hwnd.Equals(IntPtr.Zero)))
            {
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.flags = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.flags;
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.length = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.length;
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.ptMaxPosition.x = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.ptMaxPosition.x;
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.ptMaxPosition.y = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.ptMaxPosition.y;
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.ptMinPosition.x = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.ptMinPosition.x;
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.ptMinPosition.y = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.ptMinPosition.y;
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.rcNormalPosition.bottom = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.rcNormalPosition.bottom;
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.rcNormalPosition.left = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.rcNormalPosition.left;
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.rcNormalPosition.right = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.rcNormalPosition.right;
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.rcNormalPosition.top = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.rcNormalPosition.top;
                Capture.AdminTool.Util.Utilities.m_WindowPlacement.showCmd = Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.showCmd;

                // All fields being zero means no placement was saved. In that case the window's
                // current placement is read into m_WindowPlacement and applied back, and the saved
                // showCmd becomes 1 (SW_SHOWNORMAL).
                if (Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.flags == 0 &&
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.length == 0 &&
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.showCmd == 0 &&
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.ptMaxPosition.x == 0 &&
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.ptMaxPosition.y == 0 &&
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.ptMinPosition.x == 0 &&
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.ptMinPosition.y == 0 &&
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.rcNormalPosition.left == 0 &&
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.rcNormalPosition.top == 0 &&
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.rcNormalPosition.right == 0 &&
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.rcNormalPosition.bottom == 0)
                {
                    //位置指定情報がない場合はイニシャルとする
                    Capture.AdminTool.Util.Utilities.GetWindowPlacement(hwnd, ref Capture.AdminTool.Util.Utilities.m_WindowPlacement);
                    Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.showCmd = 1;
                    Capture.AdminTool.Util.Utilities.SetWindowPlacement(hwnd, ref Capture.AdminTool.Util.Utilities.m_WindowPlacement);
                }
                else
                {
                    //最大化以外の場合は通常表示で設定
                    if (Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.showCmd != 3)
                    {
                        // Any saved showCmd other than 3 (SW_MAXIMIZE) is set to 1 (SW_SHOWNORMAL)
                        // in the saved settings.
                        Capture.AdminTool.Util.Utilities.m_PSCSettings.m_WindowForAdminToolPlacement.showCmd = 1;
                    }
                    Capture.AdminTool.Util.Utilities.SetWindowPlacement(hwnd, ref Capture.AdminTool.Util.Utilities.m_WindowPlacement);
                }

            }
        }

        void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling stops WPF from closing the window here. MainWindowViewModel.ExitPro,
            // reached through WorkSpaceInstance, carries out the exit.
            e.Cancel = true;
            MainWindowViewModel mainVM = Util.WorkSpaceInstance.getMainWindowInstance();
            mainVM.ExitPro();
        }

        /// <summary>
        /// Window_KeyUp
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">KeyEventArgs</param>
        private void MainWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            //ボタン制御のためのロジックを追加
            if (!CommonFunc.DeepValueCompare(Util.Utilities.m_PSCSettings, Util.Utilities.m_PSCReadOnlySettings))
            {
                //設定モードにした後で、設定値を変更した時だけ「OK」状態に遷移する。
                this.IsEnableSaveButton(true);
            }       
        }
        
        /// <summary>
        /// IsEnableSaveButton
        /// </summary>
        /// <param name="bIsEnable">bool</param>
        private void IsEnableSaveButton(bool bIsEnable)
        {
            // Sets the App flag regardless of bIsEnable. MainWindow_KeyUp calls this whenever a
            // key release finds that a deep comparison of m_PSCSettings with m_PSCReadOnlySettings
            // shows a difference, and nothing here clears the flag.
            App.m_bIsSaveMessageBoxShow = true;
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Exceptions are logged and not rethrown, so a failing message box or DPI change never
            // escapes into the message loop.
            try
            {
                switch (msg)
                {
                    // 0x0408, 0x0409 and 0x040A are in the WM_USER range (0x0400 and up), so they
                    // are application-defined. Each one shows its box only when no box is already
                    // open and its lParam differs from the last one, and it leaves handled false.
                    case 0x0409:
                        //When AdminTool be starting ,if CapturePro is running and Hotkey to Start CaptureProo be sent,
                        //user fail to start the scan because HotKey is used with the AdminTool.To avoid this,there is a message box.
                        if (!Util.Utilities.m_bIsMessageBoxShow)
                        {
                            // This check drops repeats. A second 0x0409 with the same lParam shows
                            // nothing, even after the first box has closed.
                            if (m_iGetMSGTime != lParam)
                            {
                                m_iGetMSGTime = lParam;
                                Util.Utilities.PSCMessageBox(Properties.Strings.MsgHotKeyCantScan
                                        , Const.MESSAGE_TYPE.ERROR
                                        , MessageBoxButton.YesNo);
                            }
                        }
                        break;
                    case 0x0408:
                        //When AdminTool be starting ,if CapturePro is running and Event to Start CaptureProo be sent, 
                        //user fail to start the scan because HotKey is used with the AdminTool.To avoid this,there is a message box
                        if (!Util.Utilities.m_bIsMessageBoxShow)
                        {
                            if (m_iGetMSGTime != lParam)
                            {
                                m_iGetMSGTime = lParam;
                                Util.Utilities.PSCMessageBox(Properties.Strings.MsgEventCantScan
                                        , Const.MESSAGE_TYPE.ERROR
                                        , MessageBoxButton.YesNo);
                            }
                        }
                        break;

                    case (int)WindowMessage.WM_DPICHANGED:
                        // For WM_DPICHANGED, Win32 puts the new Y DPI in the high word of wParam
                        // and the X DPI in the low word. Both are passed on, high word first.
                        ushort hiWord = wParam.ToHiWord();
                        ushort loWord = wParam.ToLoWord();

                        this.ChangeDpi(new Dpi(hiWord, loWord));

                        // Setting handled stops WPF from passing this message on to later hooks or
                        // to default processing.
                        handled = true;
                        break;
                    case 0x040A:
                        //画像転送画面と結果一覧を起動した直後にショートカットキーをスキャン前にアプリケーションを起動できなくしている。
                        if (!Util.Utilities.m_bIsMessageBoxShow)
                        {
                            if (m_iGetMSGTime != lParam)
                            {
                                m_iGetMSGTime = lParam;
                                // Unlike the other two messages, this one is shown as a warning.
                                Util.Utilities.PSCMessageBox(Properties.Strings.MsgFaildStartWebSite
                                        , Const.MESSAGE_TYPE.WARNING
                                        , MessageBoxButton.YesNo);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AdminToolMainWindow WndProc.ErrorCode:{0}", ex.Message));
            }

            return hwnd;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            try
            {
                // Runs as soon as the Win32 handle exists, which is before Window_Loaded adds the
                // same hook. Errors are logged so that window creation goes on.
                HwndSource hs = HwndSource.FromHwnd(new WindowInteropHelper(Application.Current.MainWindow).Handle);
                if (hs != null)
                {
                    hs.AddHook(this.WndProc);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnSourceInitialized.ErrorCode:{0}", ex.Message));
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Only the source saved in Window_Loaded is unhooked. It is null if Loaded never ran.
            if (this.source != null)
            {
                this.source.RemoveHook(this.WndProc);
            }
        }

        private void ChangeDpi(Dpi dpi)
        {
            // The dpi argument plays no part in the scale. MinHeight is recomputed from
            // GetDpiScaleFactor exactly as in Window_Loaded, and dpi is only stored afterwards.
            Point scaleFactor = this.GetDpiScaleFactor();

            double scaleFactorWidth = scaleFactor.X;
            double scaleFactorHeight = scaleFactor.Y;

            //SystemInformation.PrimaryMonitorSizeが768以下であれば下記処理を行う
            //最低ウィンドウ高さを、モニタの縦解像度にして対応する
            double primaryMonitorSize = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;

            if ((primaryMonitorSize / scaleFactorHeight) <= defaultMinHeight)
            {
                MinHeight = System.Windows.Forms.SystemInformation.WorkingArea.Height / scaleFactorHeight;
            }
            else
            {
                MinHeight = defaultMinHeight;
            }

            currentDpi = dpi;
        }
    }

}
