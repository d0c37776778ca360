/*
 * A Yes/No confirmation dialog window. When it loads, it gets a new ScanCompleteBatchViewModel as
 * its data context, shows the "Question" system icon and puts focus on the Yes button. The Yes and
 * No buttons set DialogResult to true or false. In WPF this closes a window opened with ShowDialog
 * and passes that value back to the caller. Every handler logs any exception instead of rethrowing
 * it.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
namespace TELDANEX.AlnoRix.Capture.View
{
	/// <summary>
	/// Interaction logic for ScanCompleteBatchView.xaml
	/// </summary>
	public partial class ScanCompleteBatchView : Window
	{
		public ScanCompleteBatchView()
		{
			try
			{
				// If building the XAML fails, the error is only logged, so the window can still be
				// constructed with its named controls missing.
				this.InitializeComponent();
			}
			catch (Exception ex)
			{
				Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ScanCompleteBatchView.ErrorCode:{0}", ex.Message));
			}
		}
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				this.InvalidateVisual();
				// The view model is created on Loaded rather than in the constructor, so bindings
				// resolve only once the window is shown.
				this.DataContext = new ScanCompleteBatchViewModel();
				if (!GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
				{
					this.iconQuestion.Source = Util.Utilities.Instance.GetSystemIcon("Question");
				}
				else
				{
					this.iconQuestion.Source = Util.Utilities.Instance.GetSystemIcon("Question");
				}
				this.BtnYes.Focus();
			}
			catch (Exception ex)
			{
				Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to Window_Loaded.ErrorCode:{0}", ex.Message));
			}
		}
		private void BtnYes_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// WPF throws InvalidOperationException here when the window was not opened with
				// ShowDialog; the catch below logs it.
				this.DialogResult = new bool?(true);
			}
			catch (Exception ex)
			{
				Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to BtnYes_Click.ErrorCode:{0}", ex.Message));
			}
		}
		private void BtnNo_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.DialogResult = new bool?(false);
			}
			catch (Exception ex)
			{
				Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to BtnNo_Click.ErrorCode:{0}", ex.Message));
			}
		}
	}
}
