/*
 * Rename dialog for a driver profile: it constructs its view model from the document type bean,
 * the profile in use and the monitor-stop flag, makes it the DataContext and links it back to the
 * window. StrDriverProfileName wraps a string field that starts empty.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ConfigSourceforRenameDriverProfile.xaml の相互作用ロジック
    /// </summary>
    public partial class ConfigSourceforRenameDriverProfile : Window
    {
        public String StrDriverProfileName { get { return strDriverProfileName; } set { strDriverProfileName = value; } }

        ViewModel.ConfigSourceforRenameDriverProfileViewModel vm;

        string strDriverProfileName = string.Empty;

        public ConfigSourceforRenameDriverProfile(IDocumentTypeBean iDocumentTypeBean, DocumentTypeBean usingDocumentProfileInfo, bool isStopMonitor)
        {
            InitializeComponent();
            vm = new ViewModel.ConfigSourceforRenameDriverProfileViewModel(iDocumentTypeBean, usingDocumentProfileInfo, isStopMonitor);
            DataContext = vm;
            vm.view = this;
            // Flow direction follows the global Arabic style flag and is flipped only when the
            // current direction disagrees with it.
            if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle && FlowDirection == FlowDirection.LeftToRight)
            { FlowDirection = FlowDirection.RightToLeft; }
            else if (!GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle && FlowDirection == FlowDirection.RightToLeft)
            { FlowDirection = FlowDirection.LeftToRight; }
            // Focus goes to ProfileName so typing starts there.
            ProfileName.Focus();
        }

        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

    }
}
