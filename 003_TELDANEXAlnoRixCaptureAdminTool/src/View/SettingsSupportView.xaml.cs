/*
 * Lays out and fills the support settings page, sizing it to the application's main window. The
 * constructor attaches a resize handler to the main window's SizeChanged event, runs it once
 * straight away, and detaches it when the page unloads. WindowLoad sets the view model's
 * back-reference and copies log-output flags from the shared Utilities.m_PSCSettings into the view
 * model's check box properties. It also shows or hides the QC and indexing check boxes and the
 * help block by product type and current culture. The link handlers pass addresses read from
 * Utilities.ReadOnlySettings to Utilities.StartLink. The resize handler's log-view heights follow
 * the same product-type and culture split that WindowLoad uses for visibility, so the two must be
 * changed together.
 */
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// サポートページの処理クラスです。
    /// </summary>
    public partial class SettingsSupportView : UserControl
    {
        #region 定数

        /// <summary>
        /// ハイパーリンクの高さ
        /// </summary>
        private const int SUPPORTRENDERSIZEHEIGHT = 154;

        /// <summary>
        /// ハイパーリンクの幅
        /// </summary>
        private const int SUPPORTRENDERSIZEWIDTH = 670;

        /// <summary>
        /// 境界線の横幅
        /// </summary>
        private const int SUPPORTRENDERLINEWIDTH = 194;

        /// <summary>
        /// ログビューの高さ
        /// </summary>
        private const int SUPPORTRSCROLLLOGVIEWHEIGHT = 400;

        /// <summary>
        /// ログビュー
        /// </summary>
        private const int SUPPORTRSCROLLLOGVIEW = 50;

        /// <summary>
        /// ログビュー
        /// </summary>
        private const int SUPPORTRSCROLLLOGVIEWHEIGHTPRO = 100;

        #endregion

        #region フィールド

        /// <summary>
        /// サイズ変更イベントハンドラー
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler;

        #endregion

        #region プロパティ

        /// <summary>
        /// ViewModelの取得
        /// </summary>
        public SettingsSupportViewModel VM 
        {
            // Uses the as operator, so this is null whenever DataContext holds anything other than
            // a SettingsSupportViewModel.
            get { return DataContext as SettingsSupportViewModel; }
        }

        #endregion

        #region コンストラクト

        /// <summary>
        /// コンストラクトです。
        /// </summary>
        public SettingsSupportView()
        {
            // InitializeComponent must run first, because the resize handler invoked below touches
            // named elements such as layoutSettingRoot and ScrollLogView, and those are created
            // here.
            InitializeComponent();
            // Both lambdas below capture the main window, and its RenderSize drives every size set
            // here; the as cast yields null if the main window is not a MainWindow.
            MainWindow win = Application.Current.MainWindow as MainWindow;

            // Resizeを行う場合、
            sizeChangedEventHandler = (s, arg) =>
            {
                // The root grid row gets the window height minus 154, so an 800-high window gives
                // 646.
                double svRenderSizeHeight = win.RenderSize.Height - SUPPORTRENDERSIZEHEIGHT;
                if (svRenderSizeHeight < 0)
                {
                    // A window under 154 high would give a negative value, which GridLength
                    // rejects with an exception, so the height falls back to 154; a 100-high
                    // window gives 154, not -54.
                    svRenderSizeHeight = SUPPORTRENDERSIZEHEIGHT;
                }
                double svRenderSizeHeightDouble = svRenderSizeHeight;
                this.layoutSettingRoot.Height = new GridLength(svRenderSizeHeightDouble);
                //水平線の横幅を更新する
                this.NeedAssistantLine.Width = win.RenderSize.Width - SUPPORTRENDERLINEWIDTH;
                // Both separators use the same 194 margin, so a 1000-wide window gives 806 for
                // each.
                this.SupportToolsLine.Width = win.RenderSize.Width - SUPPORTRENDERLINEWIDTH;
                //評価/Promotion/開発版でログビューの高さをリサイズする
                if (Utilities.GetPSCProudctType() != PSCProductType.Standard)
                {
                    // Editions other than Standard hide the help block and four check boxes, so
                    // the log area gets the window height less 400 plus 50; an 800-high window
                    // gives 450. The result is held at 50 or more, so a short window still leaves
                    // a small scrollable area.
                    this.ScrollLogView.Height = Math.Max(SUPPORTRSCROLLLOGVIEW, win.RenderSize.Height - SUPPORTRSCROLLLOGVIEWHEIGHT + SUPPORTRSCROLLLOGVIEW);
                }
                else
                {
                    string currentCulureInfo = CultureInfo.CurrentCulture.ToString();
                    // The culture name is compared as an exact string, so only en-US and fr-CA
                    // match here; en-GB or fr-FR take the else branch.
                    if (currentCulureInfo == "en-US" || currentCulureInfo == "fr-CA")
                    {
                        // Standard in en-US or fr-CA also shows the help block, so the log area
                        // gets the window height less 450; an 800-high window gives 350.
                        double svScrollLogView = win.RenderSize.Height - SUPPORTRSCROLLLOGVIEWHEIGHT - SUPPORTRSCROLLLOGVIEW;
                        if (svScrollLogView <= SUPPORTRSCROLLLOGVIEW)
                        {
                            // Heights of 50 or less become 50; for example, a 400-high window
                            // computes -50 and ends up at 50.
                            svScrollLogView = SUPPORTRSCROLLLOGVIEW;
                        }
                        this.ScrollLogView.Height = svScrollLogView;
                    }
                    else
                    {
                        // Standard in other cultures hides the help block, so the log area gets
                        // the window height less 300; an 800-high window gives 500. As in the
                        // non-Standard branch, the result is held at 50 or more.
                        this.ScrollLogView.Height = Math.Max(SUPPORTRSCROLLLOGVIEW, win.RenderSize.Height - SUPPORTRSCROLLLOGVIEWHEIGHT + SUPPORTRSCROLLLOGVIEWHEIGHTPRO);
                    }
                }
            };
            // The subscription is made on the main window, which outlives this page, so the
            // handler has to be removed again in Unloaded.
            win.SizeChanged += sizeChangedEventHandler;
            // Runs the handler once so sizes are right before the first resize; the null event
            // args do no harm because the handler reads only win.RenderSize.
            sizeChangedEventHandler(this,null);
            // 閉じるイベントハンドラーを登録します。
            this.Unloaded += (s, arg) =>
            {
                if (sizeChangedEventHandler != null)
                {
                    // Detaching stops the main window from keeping this page alive through the
                    // handler's closure and from resizing its controls after unload.
                    win.SizeChanged -= sizeChangedEventHandler;
                }
            };
        }

        #endregion

        #region メソッド

        /// <summary>
        /// ページが読み込まれるたびに実行する処理です。
        /// </summary>
        /// <param name="sender">イベント発行元オブジェクト</param>
        /// <param name="ex">イベント引数</param>
        private void WindowLoad(object sender, RoutedEventArgs ex)
        {
            // ViewModelを取得
            this.VM.view = this;
            this.DataContext = this.VM;
            ((SettingsSupportViewModel)this.DataContext).view = this;
            // Each check box property is seeded from the matching flag in the shared settings
            // object, so the page shows the stored log choices each time it loads.
            VM.CkbDisplayedmessagesSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutMessageLog;
            VM.CkbSelectedLogEventsSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutEventLog;
            VM.CkbScanningSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutScanEventLog;
            VM.CkbPageRemovalSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutPageDeletedEventLog;
            VM.CkbPaperJamSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutJamEventLog;
            VM.CkbMultifeedSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutMultifeedEventLog;
            VM.CkbOtherErrorsSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutOtherErrorLogEvent;
            VM.CkbCreatedBatchSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutCreatedBatchLog;
            VM.CkbStartScanSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutStartScanLog;
            VM.CkbEndScanSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutEndScanLog;
            VM.CkbStartQCSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutStartQCLog;
            VM.CkbEndQCSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutEndQCLog;
            VM.CkbStartIndexingSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutStartIndexingLog;
            VM.CkbEndIndexingSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutEndIndexingLog;
            VM.CkbStartReleaseSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutStartReleaseLog;
            VM.CkbEndReleaseSelected = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings.m_bOutPutEndReleaseLog;
            // Standard shows the QC and indexing check boxes, and the help block additionally
            // needs en-US or fr-CA; these rules match the height branches in the resize handler.
            if (Utilities.GetPSCProudctType() == PSCProductType.Standard)
            {
                this.ckbStartQC.Visibility = Visibility.Visible;
                this.ckbEndQC.Visibility = Visibility.Visible;
                this.ckbStartIndexing.Visibility = Visibility.Visible;
                this.ckbEndIndexing.Visibility = Visibility.Visible;
                string currentCulureInfo = CultureInfo.CurrentCulture.ToString();
                if (currentCulureInfo == "en-US" || currentCulureInfo == "fr-CA")
                {
                    this.NeedAssistantViewTitle.Visibility = Visibility.Visible;
                    this.NeedAssistantView.Visibility = Visibility.Visible;
                }
                else
                {
                    this.NeedAssistantViewTitle.Visibility = Visibility.Collapsed;
                    this.NeedAssistantView.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                // Editions other than Standard hide the help block and the four QC and indexing
                // check boxes, whatever the culture.
                this.NeedAssistantViewTitle.Visibility = Visibility.Collapsed;
                this.NeedAssistantView.Visibility = Visibility.Collapsed;
                this.ckbStartQC.Visibility = Visibility.Collapsed;
                this.ckbEndQC.Visibility = Visibility.Collapsed;
                this.ckbStartIndexing.Visibility = Visibility.Collapsed;
                this.ckbEndIndexing.Visibility = Visibility.Collapsed;
            }

            // Moves keyboard focus to the support button on WizardPanelView each time the page
            // loads; the save button's enabled state is then set from
            // Utilities.IsDocumentTypeModify given the view model's m_bIsSaveButtonIsEnable flag.
            WizardPanelView.SupportButton.Focus();
            //保存ボタン
            this.ToolButtonView.SaveButton.IsEnabled = TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.IsDocumentTypeModify(VM.m_bIsSaveButtonIsEnable);
        }

        /// <summary>
        /// ナレッジベースがクリックされたです。
        /// </summary>
        /// <param name="sender">イベント発行元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void hylKnowledgeBase_Click(Object sender, RoutedEventArgs e)
        {
            // Each link handler reads its address from Utilities.ReadOnlySettings at click time
            // and passes it through StartLink, so changing a link means changing that setting
            // rather than this code.
            StartLink(TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.ReadOnlySettings.m_strKnowledgeBase);
        }

        /// <summary>
        /// ユーザーフォーラムがクリックされます。
        /// </summary>
        /// <param name="sender">イベント発行元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void hylUserForum_Click(Object sender, RoutedEventArgs e)
        {
            StartLink(TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.ReadOnlySettings.m_strUserForum );
        }

        /// <summary>
        /// チュートリアルがクリックされます。
        /// </summary>
        /// <param name="sender">イベント発行元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void hylTutorials_Click(Object sender, RoutedEventArgs e)
        {
            StartLink(TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.ReadOnlySettings.m_strTutorials);
        }


        /// <summary>
        /// ウェブサイトがクリックされます。
        /// </summary>
        /// <param name="sender">イベント発行元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void hylWebsite_Click(Object sender, RoutedEventArgs e)
        {
            StartLink(TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.ReadOnlySettings.m_Website);
        }
        /// <summary>
        /// Eメールがクリックされます。
        /// </summary>
        /// <param name="sender">イベント発行元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void hylEmail_Click(Object sender, RoutedEventArgs e)
        {
            StartLink(TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.ReadOnlySettings.m_strEmail);
        }
        #endregion

        #region イベント
        /// <summary>
        /// 各リンクのメソッド
        /// </summary>
        /// <param name="link">リンクのURI</param>
        private void StartLink(string link)
        {
            // All five link handlers route their address through here; any handling of the address
            // itself is done inside Utilities.StartLink.
            TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.StartLink(link);
        }
        #endregion
    }
}
