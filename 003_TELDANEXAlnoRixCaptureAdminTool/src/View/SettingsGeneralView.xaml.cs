/*
 * Sizes this settings panel from the main window's size and, in WindowLoad, copies the shared
 * settings object Utilities.m_PSCSettings into the view model: logo image and name, password
 * fields, work folder path, thumbnail quality, driver type and sample profile names. The
 * constructor subscribes a resize handler to the main window, runs it once at once, and
 * unsubscribes it on Unloaded. The two numeric text box handlers work as a pair through
 * isNeedRestoreText and oldNum. TextBoxNumber_Error picks a replacement value, and
 * NumberTextBox_TextChanged later writes it back through the dispatcher.
 */
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// SettingsGeneralView.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingsGeneralView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// ビュー高
        /// </summary>
        const int GENERALRENDERSIZEHEIGHT = 154;

        /// <summary>
        /// ビュー幅
        /// </summary>
        const int GENERALRENDERSIZEWIDTH = 670;

        /// <summary>
        /// 横の線の長さ区別
        /// </summary>
        const int GENERALINEWIDTH = 194;

        /// <summary>
        /// 作業フォルダーのリサイズ区別
        /// </summary>
        const int GENERAWORKIMAGE = 624;

        /// <summary>
        /// 本稼動ファイルのリサイズ区別
        /// </summary>
        const int GENERALOGONAME = 519;

        /// <summary>
        /// スキャン方法のリサイズ区別
        /// </summary>
        const int GENERATYPELINE = 582;

        const int GENESCROLLVIEW = 14;


        /// <summary>
        /// ロゴ名のテキストブロックの幅
        /// </summary>
        public const double GENERALLOGOTEXTBLOCKWIDTH = 75;

        /// <summary>
        /// ロゴ名の画像の幅
        /// </summary>
        public const double GENERALLOGOIMAGEWIDTH = 400;

        /// <summary>
        /// ロゴ名の名の幅
        /// </summary>
        public const double GENERALLOGONAMEWIDTH = 505;

        /// <summary>
        /// Kept in a field so that the same delegate instance that was added to the main window's
        /// SizeChanged can be removed again in Unloaded.
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler;

        /// <summary>
        /// Set by TextBoxNumber_Error once it has stored a replacement in oldNum;
        /// NumberTextBox_TextChanged reads it and clears it.
        /// </summary>
        private bool isNeedRestoreText = false;

        /// <summary>
        /// SettingsGeneralViewModelのインスタンスを取得
        /// </summary>
        public SettingsGeneralViewModel VM { get { return this.DataContext as SettingsGeneralViewModel; } }


        /// <summary>
        /// ビューオブジェクト　SettingsGeneralView のコンストラクタ。
        /// </summary>
        public SettingsGeneralView()
        {
            InitializeComponent();

            // The main window must be a MainWindow, because the handler below uses win without a
            // null check and is called right away.
            var win = System.Windows.Application.Current.MainWindow as MainWindow;

            sizeChangedEventHandler = (param0, param1) =>
            {
                // Example: a 1000×600 window gives a row height of 446, DisplayLine and
                // WorkFolderLine 806, txLogoImage and txtWorkFolder 376, tbxLogoName 481 and
                // DriverTypeLine 418.
                double heightDiff = win.RenderSize.Height - GENERALRENDERSIZEHEIGHT;
                double widthDiff = win.RenderSize.Width - GENERALRENDERSIZEWIDTH;
                // A window shorter than 154 would give a negative row height, so the row falls
                // back to 154 instead; the widths are not clamped.
                if (heightDiff < 0)
                {
                    heightDiff = GENERALRENDERSIZEHEIGHT;
                }
                double height = heightDiff;
                layoutSettingRoot.Height = new GridLength(height);
                this.DisplayLine.Width = win.RenderSize.Width - GENERALINEWIDTH;
                this.txLogoImage.Width = win.RenderSize.Width - GENERAWORKIMAGE;
                this.tbxLogoName.Width = win.RenderSize.Width - GENERALOGONAME;
                this.DriverTypeLine.Width = win.RenderSize.Width - GENERATYPELINE;
                this.txtWorkFolder.Width = win.RenderSize.Width - GENERAWORKIMAGE;
                this.WorkFolderLine.Width = win.RenderSize.Width - GENERALINEWIDTH;
            };
            win.SizeChanged += sizeChangedEventHandler;
            // Runs once with null arguments, which the handler ignores, so the sizes are applied
            // before the first real resize.
            sizeChangedEventHandler(this, null);

            this.Unloaded += (param0, param1) =>
            {
                if (sizeChangedEventHandler != null)
                {
                    // Without this, the main window keeps calling the handler, and keeps this
                    // control referenced, after the view is unloaded.
                    win.SizeChanged -= sizeChangedEventHandler;
                }
            };
        }
        /// <summary>
        /// View 読み込みイベント。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void WindowLoad(object sender, RoutedEventArgs ex)
        {
            // VM is read from DataContext, so DataContext must already hold a
            // SettingsGeneralViewModel here, or this line throws.
            VM.view = this;
            this.DataContext = this.VM;
            (this.DataContext as SettingsGeneralViewModel).view = this;

            ///画面初期化
            try
            {
                // Both logo labels take the larger label width, and each box shrinks by that
                // width, so label plus box stays 475 (image) and 580 (name). Example: label widths
                // 90 and 80 give both labels 90, txLogoImage 385 and tbxLogoName 490. These widths
                // replace the ones the resize handler set, until the next resize.
                if (this.tbkLogoImage.ActualWidth > this.tbkLogoName.ActualWidth)
                {
                    this.tbkLogoName.Width = this.tbkLogoImage.ActualWidth;
                    this.txLogoImage.Width = (GENERALLOGOIMAGEWIDTH + GENERALLOGOTEXTBLOCKWIDTH) - this.tbkLogoImage.ActualWidth;
                    this.tbxLogoName.Width = (GENERALLOGONAMEWIDTH + GENERALLOGOTEXTBLOCKWIDTH) - this.tbkLogoImage.ActualWidth;
                }
                else
                {
                    this.tbkLogoImage.Width = this.tbkLogoName.ActualWidth;
                    this.txLogoImage.Width = (GENERALLOGOIMAGEWIDTH + GENERALLOGOTEXTBLOCKWIDTH) - this.tbkLogoName.ActualWidth;
                    this.tbxLogoName.Width = (GENERALLOGONAMEWIDTH + GENERALLOGOTEXTBLOCKWIDTH) - this.tbkLogoName.ActualWidth;
                }
            }
            catch (Exception e)
            {
                // If measuring fails, the fixed defaults of 75, 400 and 505 are used and the
                // message is logged.
                this.tbkLogoName.Width = GENERALLOGOTEXTBLOCKWIDTH;
                this.tbkLogoImage.Width = GENERALLOGOTEXTBLOCKWIDTH;
                this.txLogoImage.Width = GENERALLOGOIMAGEWIDTH;
                this.tbxLogoName.Width = GENERALLOGONAMEWIDTH;

                LoggerPSC.Default.Error(string.Format("Error Message :{0}", e.Message));
            }

            //SaveButton設定
            ToolButtonView.SaveButton.IsEnabled = VM.m_bIsSaveButtonIsEnable;

            // Any exception while setting the logo image is swallowed here, so the rest of the
            // settings still load.
            try
            {
                //カバーイメージ設定
                if (Utilities.m_PSCSettings.m_strLogoImageFilePath.Replace(" ", "").Equals(""))
                {
                    //ロゴファイルパスが未設定の場合
                    this.VM.GeneralLogoImageSource = new BitmapImage(new Uri(Const.CurrentDirectory + "\\assets\\img_logo_PSClite.png"));
                }
                else
                {
                    //ロゴファイルが存在するか
                    try
                    {
                        // If building the image from the configured path throws, the bundled
                        // default logo is shown instead.
                        this.VM.GeneralLogoImageSource = new BitmapImage(new Uri(Utilities.m_PSCSettings.m_strLogoImageFilePath));
                    }
                    catch (Exception ef)
                    {
                        //デフォルトロゴ使用
                        this.VM.GeneralLogoImageSource = new BitmapImage(new Uri(Const.CurrentDirectory + "\\assets\\img_logo_PSClite.png"));
                    }
                    // CoverImages keeps the configured path even when the default logo is the one
                    // displayed.
                    this.VM.CoverImages = Utilities.m_PSCSettings.m_strLogoImageFilePath;

                }
            }
            catch (Exception ef)
            {
            }

            //パスワードを使用
            this.VM.CkbUsePasswordSelected = Utilities.m_PSCSettings.m_bUsePassword;
            this.VM.AdminPassword = Utilities.m_PSCSettings.m_strAdminPassword;
            this.VM.AdminPasswordConfirm = Utilities.m_PSCSettings.m_strAdminPasswordConfirm;
            //ファイルパス設定
            if (Utilities.GetPSCProudctType() == PSCLicense.PSCProductType.MUITILITE)
            {
                // The MUITILITE product shows the sharing folder; every other product type shows
                // the storage server work folder.
                this.VM.ConfigFile = Utilities.m_PSCSettings.m_strSharingFolder;
            }
            else
            {
                this.VM.ConfigFile = Utilities.m_PSCSettings.m_strStorageSeverWorkFolder;
            }
            //Admin PasswordとConfirm文字をトグル
            if (Utilities.m_PSCSettings.m_bUsePassword)
            {
                // The password and confirmation panels can be edited only while the use-password
                // setting is on.
                this.StackPanelPsw.IsEnabled = true;
                this.StackPanelConfrimPsw.IsEnabled = true;
            }
            else
            {
                this.StackPanelPsw.IsEnabled = false;
                this.StackPanelConfrimPsw.IsEnabled = false;
            }

            //イメージ品質設定
            if (Utilities.m_PSCSettings.m_ThumbnailQuality == PSCSettings.IMAGE_QUALITY.LOW)
            {
                // Only the matching flag is set to true and none is cleared, so the other quality
                // flags keep their earlier values; a quality outside these three changes nothing.
                this.VM.IsCheckLow = true;
            }
            else if (Utilities.m_PSCSettings.m_ThumbnailQuality == PSCSettings.IMAGE_QUALITY.MEDIUM)
            {
                this.VM.IsCheckMedium = true;
            }
            else if (Utilities.m_PSCSettings.m_ThumbnailQuality == PSCSettings.IMAGE_QUALITY.HIGH)
            {
                this.VM.IsCheckHigh = true;
            }
            //スキャン方法設定
            if (Utilities.m_PSCSettings.m_DriverType == DocumentTypeBean.DRIVER_TYPE.TWAIN)
            {
                // The radio flags are set from the stored driver type before the lines below force
                // that setting to TWAIN, so IsCheckIsis can be true while the setting now says
                // TWAIN.
                this.VM.IsCheckTwain = true;
            }
            else if (Utilities.m_PSCSettings.m_DriverType == DocumentTypeBean.DRIVER_TYPE.ISIS)
            {
                this.VM.IsCheckIsis = true;
            }
 
            //サンプルプロファイル名設定
            VM.SampleBinDocTypeName = Utilities.GetSampleName((int)DocumentTypeBean.EnTeldanexSampleProfile.TELDANEX_BINARY);
            VM.SampleColorDocTypeName = Utilities.GetSampleName((int)DocumentTypeBean.EnTeldanexSampleProfile.TELDANEX_COLOR);
            VM.SampleColAutoDocTypeName = Utilities.GetSampleName((int)DocumentTypeBean.EnTeldanexSampleProfile.TELDANEX_COLORAUTOCROP);
            //一般設定ではスキャン方法の項目を非表示にする
            if (this is SettingsGeneralView)
            {
                // This check is always true inside this class, so the driver type row is always
                // hidden and the shared setting is always overwritten with TWAIN.
                this.DriverTypeGrid.Visibility = Visibility.Hidden;
                Utilities.m_PSCSettings.m_DriverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;
            }
            

            //ロゴ名設定
            this.VM.LogoNameInput = Utilities.m_PSCSettings.m_strDescription;
            // Focus moves to the wizard panel's General button once loading is done.
            WizardPanelView.GeneralButton.Focus();
        }

        /// <summary>
        /// カバーイメージのキー入力不可制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CoverImage_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab is let through so focus can still leave the box; every other key is marked
            // handled.
            if (e.Key != Key.Tab)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// コンフィグファイルのキー入力不可制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfigFile_KeyDown(object sender, KeyEventArgs e)
        {
            // Same rule as the cover image box: only Tab goes unhandled.
            if (e.Key != Key.Tab)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Holds the last accepted value, or the replacement chosen by the error handler; it starts
        /// as "1".
        /// </summary>
        private string oldNum = "1";

        /// <summary>
        /// NumberTextBoxのエラーイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxNumber_Error(object sender, ValidationErrorEventArgs e)
        {
            // Acts only while the static flag on IntValidationRule is set, and clears it at the
            // end so each flagged error is handled once.
            if (IntValidationRule.IsNumberValidWrong)
            {
                TextBox tbx = sender as TextBox;
                // ErrorContent is treated as the rejected text, and an empty value or "0" is
                // replaced with the minimum of 3.
                if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.ToString().Equals("0"))
                {
                    isNeedRestoreText = true;
                    oldNum = "3";
                }
                else
                {
                    long num = 0;
                    // When the text is not a long or has a leading zero, the box's current Text is
                    // restored if it parses; otherwise nothing is queued and oldNum stays as it
                    // was.
                    if (!long.TryParse(e.Error.ErrorContent.ToString(), out num) || e.Error.ErrorContent.ToString().StartsWith("0"))
                    {
                        //65535より大きい場合と 数字以外の場合
                        if (long.TryParse(tbx.Text.ToString(), out num))
                        {
                            isNeedRestoreText = true;
                            oldNum = tbx.Text.ToString();
                        }
                    }
                    else
                    {
                        // Numeric values are kept within 3 to 500: "2" becomes "3", "800" becomes
                        // "500", and "250" queues nothing. Both branches below cap at 500, so the
                        // box name does not change the result.
                        if (num < 3)
                        {
                            isNeedRestoreText = true;
                            oldNum = "3";
                        }
                        else if (tbx.Name.Equals("nud_dcStartValue") || tbx.Name.Equals("nud_pcStartValue"))
                        {
                            if (num > 500)
                            {
                                isNeedRestoreText = true;
                                oldNum = "500";
                            }
                        }
                        else
                        {
                            if (num > 500)
                            {
                                isNeedRestoreText = true;
                                oldNum = "500";
                            }
                        }
                    }
                }
                IntValidationRule.IsNumberValidWrong = false;

            }
        }

        /// <summary>
        /// 文字数制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tbx = sender as TextBox;
            long num = 0;
            // A pending restore is written later through the dispatcher, after the current change
            // has finished; that write fires TextChanged again, and the restored text then passes
            // the parse and becomes oldNum.
            if (isNeedRestoreText)
            {
                isNeedRestoreText = false;
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { tbx.Text = oldNum; }));
            }
            else
            {
                // Text that does not parse, including empty text, is replaced by the last accepted
                // value, while any text that does parse is accepted as is, because no range check
                // is made here.
                if (!long.TryParse(tbx.Text, out num))
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { tbx.Text = oldNum; }));
                }
                else
                {
                    oldNum = tbx.Text;
                }
            }

        }
    }
}
