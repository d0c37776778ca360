/*
 * A modal confirmation dialog asking whether to save the configuration, with Yes, No and Save
 * buttons. Each button stores its choice in m_colseMode and sets DialogResult, which closes the
 * window. Yes and Save both yield true, so the caller must read m_colseMode to tell them apart.
 * The message shown depends on the edit-mode flag passed to the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ConfigConfirmAbortedView.xaml
    /// </summary>
    public partial class ConfigConfirmAbortedView : Window
    {
        // Whether Edit Mode
        private bool m_bIsEditMode = false;

        /// <summary>
        /// Stays NO unless a button handler changes it, so closing the window by other means reads
        /// as No.
        /// </summary>
        public Const.COLSE_MODE m_colseMode = Const.COLSE_MODE.NO;

        /// <summary>
        /// ConfigConfirmAbortedView
        /// </summary>
        public ConfigConfirmAbortedView(bool IsEditMode)
        {
            InitializeComponent();

            iconQuestion.Source = Utilities.Instance.GetSystemIcon("Question");

            Title = GlobalVariablesModel.GetWinTitleInfo();

            // Only read in WindowLoaded to pick the message.
            this.m_bIsEditMode = IsEditMode;

            // The leading underscore makes the first letter of each caption its access key.
            BtnYes.Content = "_" + Properties.Strings.ButtonYes;

            BtnNo.Content = "_" + Properties.Strings.ButtonNo;

            BtnSave.Content = "_" + Properties.Strings.ButtonSave;
        }

        /// <summary>
        /// ConfigConfirmAbortedView Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void WindowLoaded(object sender, RoutedEventArgs ex)
        {
            // The view model and the message are set on Loaded, not in the constructor.
            this.DataContext = new ConfigConfirmAbortedViewModel();
            if (m_bIsEditMode)
            {
                ShowText.Text = Properties.Strings.MsgConfigSaveConfirmEdit;
            }
            else
            {
                ShowText.Text = Properties.Strings.MsgConfigSaveConfirm;
            }
        }

        /// <summary>
        /// Yes button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnYes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_colseMode = Const.COLSE_MODE.YES;
                // Setting DialogResult throws if the window was not opened with ShowDialog; the
                // catch only logs it, leaving the window open.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to BtnYes_Click.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// No button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_colseMode = Const.COLSE_MODE.NO;
                // False closes the dialog the same way, with m_colseMode already set to NO.
                this.DialogResult = false;
            }
            catch (Exception ex)
            {
                Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to BtnNo_Click.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Save Button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_colseMode = Const.COLSE_MODE.SAVE;
                DialogResult = true;
            }
            catch (Exception ex)
            {
                Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to BtnSave_Click.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
