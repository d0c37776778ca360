/*
 * A WPF settings view for test scanning that sizes its panels to the main window and manages scan
 * hotkeys while it is shown. The constructor sizes the layout from the main window's size, resizes
 * it on every SizeChanged, and unsubscribes on Unloaded. WindowLoaded needs the view model already
 * set as DataContext. It builds the profile summary, enables the document type panel only on scan
 * terminals, registers the view with the workspace, and rebuilds hotkey registrations.
 * WindowUnLoaded releases hotkey 300 and clears the workspace reference.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View.UIParts;

namespace TELDANEX.AlnoRix.Capture.View
{
    public partial class ConfigTestSettingView : UserControl
    {
        public TELDANEX.AlnoRix.Capture.ViewModel.ConfigTestSettingViewModel VM
        {
            get
            {
                // Yields null when DataContext is unset or of another type, so callers must only
                // use it after the view model is assigned.
                return DataContext as TELDANEX.AlnoRix.Capture.ViewModel.ConfigTestSettingViewModel;
            }
        }
        /// <summary>
        /// Cleared in the constructor; not changed anywhere else in this view.
        /// </summary>
        public bool m_bIsTestScanning;
        private SizeChangedEventHandler sizeChangedEventHandler;

        /// <summary>
        /// 文書種別情報のチャンネルオブジェクト
        /// </summary>
        public IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                CommonFunc.PROC_KEY key = CommonFunc.PROC_KEY.SCAN;

                // Looks up the scan process through the shared CommunicationTool on every get.
                return CommunicationTool.Instance.GetProc(key, true, true, "", "").GetDocumentTypeBeanChannel(true);
            }
        }

        public ConfigTestSettingView()
        {
            InitializeComponent();
            this.m_bIsTestScanning = false;
            MainWindow win = Application.Current.MainWindow as MainWindow;
            // For example, a window 900 high gives 760 and a layout height of 720. Below 140 the
            // value is reset to 140, giving 100. A window 1200 wide gives a list grid 845 wide and
            // 740 high, with the list 677 high. At 355 or narrower, only the width reverts to NaN,
            // which means automatic size.
            this.sizeChangedEventHandler = delegate(object param0, SizeChangedEventArgs param1)
            {
                double num;
                Size renderSize = win.RenderSize;
                num = renderSize.Height - 140.0;
                if ((num < 0.0))
                {
                    num = 140.0;
                }
                double height = (num - 40.0);
                GridLength gridLength = new GridLength(height);
                (this.layoutSettingRoot).Height = gridLength;
                renderSize = win.RenderSize;
                if ((renderSize.Width - 355.0) > 0.0)
                {
                    this.informationListGrid.Width = (win.RenderSize.Width - 355.0);
                    this.informationListGrid.Height = (win.RenderSize.Height - 160.0);
                    this.ListInformation.Width = this.informationListGrid.Width;
                    this.ListInformation.Height = (this.informationListGrid.Height - 63.0);
                    return;
                }
                (this.informationListGrid).Width = double.NaN;
            };
            win.SizeChanged += this.sizeChangedEventHandler;
            // Runs once now so the first layout is sized before any resize. The null event args
            // are never read.
            sizeChangedEventHandler(this, null);
            // Detaching stops the main window from keeping this view alive and resizing it after
            // it leaves the tree.
            this.Unloaded += delegate(object param0, RoutedEventArgs param1)
            {
                if ((this.sizeChangedEventHandler != null))
                {
                    win.SizeChanged -= this.sizeChangedEventHandler;
                }
            };
        }

        private void WindowLoaded(System.Object sender, System.Windows.RoutedEventArgs ex)
        {
            // VM is read from DataContext, so it throws a NullReferenceException if no view model
            // was bound before loading.
            VM.view = this;
            this.DataContext = VM;

            //ボタンの制御
            VM.SetScanButton();


            DocumentTypeBean.DRIVER_TYPE nDriverId = Utilities.Instance.GetDriverType();

            ConfigDocInfoSummaryView DocSummaryView = new ConfigDocInfoSummaryView(VM.m_UsingdocumentProfileInfo, nDriverId);
            ListInformation.Children.Add(DocSummaryView);

            // On a non-terminal, the panel is disabled and its border is shown over it.
            if (Utilities.IsScanTerminal() == false)
            {
                this.docTypePanel.IsEnabled = false;
                this.docTypePanelBorder.Visibility = Visibility.Visible;
            }
            else
            {
                this.docTypePanel.IsEnabled = true;
                this.docTypePanelBorder.Visibility = Visibility.Hidden;
            }

            WorkSpaceInstance.Instance.setConfigTest(this);

            TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.UnregisterScanHotKey();

            try
            {
                // Profile hotkeys get id 101 plus the list index, so the profile at index 2
                // registers as 102.
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.UnregisterHotKey(100);
                if (GlobalVariablesModel.settings != null && GlobalVariablesModel.settings.DocumentProfileList != null && GlobalVariablesModel.settings.DocumentProfileList.Count > 0)
                {
                    for (int i = 0; i < GlobalVariablesModel.settings.DocumentProfileList.Count; i++)
                    {
                        // On scan terminals, public profiles get no hotkey.
                        if (Utilities.IsScanTerminal() && GlobalVariablesModel.settings.DocumentProfileList[i].m_ProfileType == DocumentTypeBean.PROFILE_TYPE.PUBLIC)
                        {
                            continue;
                        }
                        // Profiles without a hotkey are skipped. So is the one in use, matched by
                        // XML file name, because it is registered under id 300 below.
                        if (!String.IsNullOrEmpty(GlobalVariablesModel.settings.DocumentProfileList[i].m_strHotKey) && GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName != VM.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName)
                        {
                            TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.SetStringToHotKey(101 + i, GlobalVariablesModel.settings.DocumentProfileList[i].m_strHotKey);
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
            }


            // Still reached when the settings or the profile list are missing.
            TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.SetStringToHotKey(300, VM.m_UsingdocumentProfileInfo.m_strHotKey);

            // The save button's state comes from comparing the read-only profile, the in-use
            // profile and the modify flag.
            ToolButtonView.SaveButton.IsEnabled = Util.Utilities.Instance.IsDocumentTypeModify(VM.m_ReadOnlydocumentProfile, VM.m_UsingdocumentProfileInfo, VM.m_bIsDocumentTypeModify);
        }

        private void WindowUnLoaded(System.Object sender, System.Windows.RoutedEventArgs ex)
        {
            // Releases the in-use profile hotkey and drops the workspace reference set by
            // setConfigTest.
            TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.UnregisterHotKey(300);
            TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.ClearConfigTestView();
        }
    }
}
