/*
 * A dialog window for editing a naming schema, with three character-string boxes and six counter
 * boxes (document and page counters 1 to 3). The constructor builds the controls, creates
 * ScanEditableNameschemaViewModel, passes this window to it and makes it the data context. Each
 * text change goes to the view model. OK stays enabled only while every enabled string box holds
 * text after spaces are trimmed. For the counter boxes, TextBoxNumber_Error sets a one-shot
 * restore flag and the value to restore. The next NumberTextBox_TextChanged puts that value back
 * through a deferred dispatcher call, using the shared fields oldNum, m_bIsNeedRestoreText and
 * lastNums. GlobalVariablesModel.m_bIsEditableNameschemaShow is true from Loaded until Closing.
 */
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.View
{
	public partial class ScanEditableNameschema : Window
	{
		/// <summary>
		/// The counter text last accepted or chosen for restore. It is shared by all six counter
		/// boxes and is what each one passes to the view model.
		/// </summary>
		private string oldNum = "1";

		/// <summary>
		/// Set by TextBoxNumber_Error and cleared by the next NumberTextBox_TextChanged, so it
		/// triggers exactly one restore.
		/// </summary>
		private bool m_bIsNeedRestoreText;

		/// <summary>
		/// The last text in each counter box that parsed as a long. A box with no entry falls back
		/// to "1".
		/// </summary>
		private Dictionary<TextBox, string> lastNums = new Dictionary<TextBox, string>();

		private ScanEditableNameschemaViewModel vm;

		/// <summary>
		/// Win32 imports used on Loaded to change this window's system menu.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);
		[DllImport("User32.dll")]
		public static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);
		public ScanEditableNameschema()
		{
			try
			{
				this.InitializeComponent();
				// InitializeComponent runs first, so the named controls exist before the view
				// model gets this window.
				this.vm = new ScanEditableNameschemaViewModel();
				this.vm.OnInitDialog(this);
				base.DataContext = this.vm;
				((ScanEditableNameschemaViewModel)base.DataContext).view = this;
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to ScanEditableNameschema.ErrorCode:{0}", ex.Message));
			}
		}
		private void EditableNameschema_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				IntPtr hMenu = IntPtr.Zero;
				// Sets the starting OK state from the text already in the boxes.
				this.CheckInputEditableString();
				// Dispatcher.Invoke runs the delegate synchronously on the main window's
				// dispatcher at Background priority. The unused string argument only satisfies the
				// Action<string> signature.
				App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(delegate(string s)
				{
					hMenu = GetSystemMenu(new WindowInteropHelper(this).Handle, 0);
					// Passes a fixed item id and flag value to change one entry of this window's
					// system menu.
					EnableMenuItem(hMenu, 61536, 3);
					this.vm.SetFocus();
				}), "");
				GlobalVariablesModel.m_bIsEditableNameschemaShow = true;
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to EditableNameschema_Loaded.ErrorCode:{0}", ex.Message));
			}
		}
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			try
			{
				GlobalVariablesModel.m_bIsEditableNameschemaShow = false;
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to Window_Closing.ErrorCode:{0}", ex.Message));
			}
		}
		/// <summary>
		/// Only enabled boxes are checked, and only the space character is trimmed. For example, an
		/// enabled box holding "   " trims to "" and disables OK, while a disabled empty box is
		/// ignored.
		/// </summary>
		public void CheckInputEditableString()
		{
			string characterString1 = string.Empty;
			string characterString2 = string.Empty;
			string characterString3 = string.Empty;
			bool anyBlank = false;
			try
			{
				if (this.txtCharacterString1.IsEnabled)
				{
					characterString1 = this.txtCharacterString1.Text.Trim(new char[]
					{
						' '
					});
					if (string.IsNullOrEmpty(characterString1))
					{
						anyBlank = true;
					}
				}
				if (this.txtCharacterString2.IsEnabled)
				{
					characterString2 = this.txtCharacterString2.Text.Trim(new char[]
					{
						' '
					});
					if (string.IsNullOrEmpty(characterString2))
					{
						anyBlank = true;
					}
				}
				if (this.txtCharacterString3.IsEnabled)
				{
					characterString3 = this.txtCharacterString3.Text.Trim(new char[]
					{
						' '
					});
					if (string.IsNullOrEmpty(characterString3))
					{
						anyBlank = true;
					}
				}
				if (anyBlank)
				{
					this.btnOK.IsEnabled = false;
				}
				else
				{
					this.btnOK.IsEnabled = true;
				}
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to CheckInputEditableString.ErrorCode:{0}", ex.Message));
			}
		}
		private void txtCharacterString1_Changed(object sender, TextChangedEventArgs e)
		{
			try
			{
				TextBox textBox = sender as TextBox;
				if (!textBox.IsEnabled)
				{
					return;
				}
				this.CheckInputEditableString();
				// The view model gets the untrimmed text along with the box index 1, 2 or 3.
				this.vm.UpdateSampleFileName(1, this.txtCharacterString1.Text);
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to txtCharacterString1_Changed.ErrorCode:{0}", ex.Message));
			}
		}
		private void txtCharacterString2_Changed(object sender, TextChangedEventArgs e)
		{
			try
			{
				TextBox textBox = sender as TextBox;
				if (!textBox.IsEnabled)
				{
					return;
				}
				this.CheckInputEditableString();
				this.vm.UpdateSampleFileName(2, this.txtCharacterString2.Text);
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to txtCharacterString2_Changed.ErrorCode:{0}", ex.Message));
			}
		}
		private void txtCharacterString3_Changed(object sender, TextChangedEventArgs e)
		{
			try
			{
				TextBox textBox = sender as TextBox;
				if (!textBox.IsEnabled)
				{
					return;
				}
				this.CheckInputEditableString();
				this.vm.UpdateSampleFileName(3, this.txtCharacterString3.Text);
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to txtCharacterString3_Changed.ErrorCode:{0}", ex.Message));
			}
		}
		/// <summary>
		/// Three paths. If the restore flag is set, the text is put back to oldNum later. If the
		/// text does not parse as a long, oldNum becomes that box's last valid text or "1" and is
		/// put back later. Otherwise the text is recorded as the new valid value. For example, if
		/// "12" becomes "12a", oldNum is "12", the view model gets "12" at once, and the deferred
		/// reset fires this handler again, this time on the parse path.
		/// </summary>
		private void NumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				TextBox textBox = sender as TextBox;
				long number = 0L;
				if (this.m_bIsNeedRestoreText)
				{
					this.m_bIsNeedRestoreText = false;
					// BeginInvoke at Loaded priority delays the revert until after the current
					// text change has finished being handled.
					this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(delegate
					{
						textBox.Text = this.oldNum;
					}));
				}
				else
				{
					if (!long.TryParse(textBox.Text, out number))
					{
						string restore;
						this.oldNum = this.lastNums.TryGetValue(textBox, out restore) ? restore : "1";
						this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(delegate
						{
							textBox.Text = this.oldNum;
						}));
					}
					else
					{
						this.oldNum = textBox.Text;
						this.lastNums[textBox] = textBox.Text;
					}
				}
				// Boxes are matched by their XAML name. A box with any other name forwards
				// nothing.
				if (textBox.Name.Equals("txtDocumentCounter1"))
				{
					this.vm.txtDocumentCounter1TextChanged(this.oldNum);
				}
				else if (textBox.Name.Equals("txtDocumentCounter2"))
				{
					this.vm.txtDocumentCounter2TextChanged(this.oldNum);
				}
				else if (textBox.Name.Equals("txtDocumentCounter3"))
				{
					this.vm.txtDocumentCounter3TextChanged(this.oldNum);
				}
				else if (textBox.Name.Equals("txtPageCounter1"))
				{
					this.vm.txtPageCounter1TextChanged(this.oldNum);
				}
				else if (textBox.Name.Equals("txtPageCounter2"))
				{
					this.vm.txtPageCounter2TextChanged(this.oldNum);
				}
				else if (textBox.Name.Equals("txtPageCounter3"))
				{
					this.vm.txtPageCounter3TextChanged(this.oldNum);
				}
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to NumberTextBox_TextChanged.ErrorCode:{0}", ex.Message));
			}
		}
		/// <summary>
		/// Acts only when IntValidationRule.IsNumberValidWrong is set, and clears that flag
		/// afterwards. It only picks a value and sets the flag; the text itself changes in
		/// NumberTextBox_TextChanged.
		/// </summary>
		private void TextBoxNumber_Error(object sender, ValidationErrorEventArgs e)
		{
			try
			{
				if (IntValidationRule.IsNumberValidWrong)
				{
					TextBox textBox = sender as TextBox;
					// An empty or "0" error content resets to "1".
					if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.ToString().Equals("0"))
					{
						this.m_bIsNeedRestoreText = true;
						this.oldNum = "1";
					}
					else
					{
						long number = 0L;
						// Content that does not parse, or that has a leading zero such as "007",
						// restores the box's current text, but only if that text parses.
						if (!long.TryParse(e.Error.ErrorContent.ToString(), out number) || e.Error.ErrorContent.ToString().StartsWith("0"))
						{
							if (long.TryParse(textBox.Text.ToString(), out number))
							{
								this.m_bIsNeedRestoreText = true;
								this.oldNum = textBox.Text;
							}
						}
						else if (number < 1L)
						{
							this.m_bIsNeedRestoreText = true;
							this.oldNum = "1";
						}
						else if (textBox.Name.Equals("txtDocumentCounter1") || textBox.Name.Equals("txtPageCounter1") || textBox.Name.Equals("txtDocumentCounter2") || textBox.Name.Equals("txtPageCounter2") || textBox.Name.Equals("txtDocumentCounter3") || textBox.Name.Equals("txtPageCounter3"))
						{
							// The six counter boxes are capped, so "3000000000" restores to
							// "2000000000". A value from 1 to 2000000000 leaves the flag unset.
							if (number > 2000000000L)
							{
								this.m_bIsNeedRestoreText = true;
								this.oldNum = "2000000000";
							}
						}
					}
					IntValidationRule.IsNumberValidWrong = false;
				}
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(string.Format("Failed to TextBoxNumber_Error.ErrorCode:{0}", ex.Message));
			}
		}
	}
}
