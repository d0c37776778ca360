/*
 * Dialog for editing a batch folder name. On load it proposes the stored manual-input batch folder
 * name with its trailing number incremented. It shows the sample file name only when printer
 * link-up is on and page-counter printing is off, and it enables OK only while the text is not
 * blank. Each text change rechecks OK and refreshes the sample name through the view model.
 * UpdateBatchProfile hands the view model's edited string to WorkSpaceInstance to be saved.
 */
namespace TELDANEX.AlnoRix.Capture.View {
    using System.Windows;
    using System.Windows.Controls;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.Model;
    using System.Windows.Interop;
    using System.Windows.Threading;
    using System;
    using System.Runtime.InteropServices;
    using System.Linq;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

    public partial class ScanBatchFolderEdit : Window {
        /// <summary>
        /// Created in the constructor; OnInitDialog receives this window before the view model
        /// becomes the DataContext and gets its view back reference.
        /// </summary>
        ScanBatchFolderEditViewModel VM;
        public short m_sDriverType;

        // The IntPtr type represents a native pointer. It is suitable either for holding handles...
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, //handle
                                                   int bRevert); //revert changes to default

        /// <summary>
        /// With bRevert 0, GetSystemMenu returns the window's own system menu, and Window_Loaded
        /// changes one of its items through EnableMenuItem.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

        public string m_strPrintString = string.Empty;

        public ScanBatchFolderEdit(short sDriverType) {
            try {
                InitializeComponent();
                m_sDriverType = sDriverType;

                VM = new ScanBatchFolderEditViewModel();
                VM.OnInitDialog(this);
                this.DataContext = VM;
                ((ScanBatchFolderEditViewModel)this.DataContext).view = this;
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to ScanBatchFolderEdit.ErrorCode:" + objException.Message);
		    }
        }
				
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            try {
                // Close ボタンを非活性化
                IntPtr hMenu = IntPtr.Zero;

                if (VM != null) {
                    // The proposed name is the stored batch folder name after
                    // GetPrinterPageCountString increments its trailing number.
                    VM.txtCharacterString1 = GetPrinterPageCountString(GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_strManualInputBatchFolder);
                }

                // The sample file name and its label appear only when printing is linked and the
                // page counter is not printed. They are hidden, not collapsed, so the layout keeps
                // their space.
                if (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter &&
                    !GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter) {
                    this.lblDocumentCounter1.Visibility = Visibility.Visible;
                    this.txtFileName1.Visibility = Visibility.Visible;
                    VM.UpdateSampleFileName( txtCharacterString1.Text );
                }
                else {
                    this.lblDocumentCounter1.Visibility = Visibility.Hidden;
                    this.txtFileName1.Visibility = Visibility.Hidden;
                }
                
                CheckInputEditableString();
                // Invoke waits while App.mainWin's dispatcher runs this at Background priority,
                // after work queued at higher priorities. Only then is the system menu item
                // changed and focus handed to the view model.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<String>((s) => {
                // to set focus to the first textbox
                    hMenu = GetSystemMenu(new WindowInteropHelper(this).Handle, 0);
                    EnableMenuItem(hMenu, 61536, 3);
                    VM.SetFocus();
                }), "");
            }

            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to Window_Loaded.ErrorCode:" + objException.Message);
		    }
        }

        public void CheckInputEditableString() {
            
            string strBuf = string.Empty;
            bool bEmpty = false;

            try {
                // Trim(' ') removes only space characters, so text made of tabs still enables OK.
                strBuf = txtCharacterString1.Text.Trim(' ');
                if (string.IsNullOrEmpty(strBuf) == true) bEmpty = true;
                if (bEmpty) {
                    btnOK.IsEnabled = false;
                }
                else {
                    btnOK.IsEnabled = true;
                }
            }

            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to CheckInputEditableString.ErrorCode:" + objException.Message);
		    }
        }

        private void txtCharacterString1_Changed(object sender, TextChangedEventArgs e) {
            try {
                CheckInputEditableString();
                VM.UpdateSampleFileName(txtCharacterString1.Text);
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to txtCharacterString1_Changed.ErrorCode:" + objException.Message);
		    }											
        }

        /// <summary>
        /// Increments the run of trailing digits and keeps its width. "Batch0009" gives
        /// "Batch0010". "Batch99" would need a third digit, so it wraps to "Batch01". A name with
        /// no trailing digits, an empty name, or one with more than eight trailing digits comes
        /// back unchanged. A null name throws, and the method returns an empty string.
        /// </summary>
        private string GetPrinterPageCountString(string InputBatchFolder) {
            try {
                int nCount = 0;
                string strTypeNumberString;
                string strTypeCharacterString;
                string strBuf;

                // The loop stops at the first non-digit counted from the end. nCount therefore
                // ends as the number of trailing digits, or as the full length when every
                // character is a digit.
                for (nCount = 0; nCount < InputBatchFolder.Length; nCount++) {
                    strTypeCharacterString = InputBatchFolder.Substring(InputBatchFolder.Length - (nCount + 1));
                    strTypeNumberString = new string(strTypeCharacterString.ToCharArray().TakeWhile(c => "0123456789".Contains(c)).ToArray());
                    if (strTypeNumberString.Length == 0) {
                        break;
                    }
                }
                if (nCount != 0) {
                    strTypeCharacterString = InputBatchFolder.Remove(0, (InputBatchFolder.Length - nCount));
                    strBuf = InputBatchFolder.Substring(0, (InputBatchFolder.Length - nCount));

                    // Eight digits at most always fit in Int32, so the conversion cannot overflow;
                    // longer runs are left as they are.
                    if (strTypeCharacterString.Length <= 8) {
                        int nTmp = Convert.ToInt32(strTypeCharacterString);
                        var len = strTypeCharacterString.Length;
                        // Builds a format such as "{0:D4}" so the incremented number keeps its
                        // leading zeros.
                        strTypeCharacterString = "{0:D" + len + "}";
                        strTypeNumberString = string.Format(strTypeCharacterString, nTmp + 1);

                        //桁数が増えて場合に
                        if (strTypeNumberString.Length > len)
                        {
                            strTypeNumberString = string.Format(strTypeCharacterString, 1);
                        }
                        InputBatchFolder = strBuf + strTypeNumberString;
                    }
                }
            }

            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to GetPrinterPageCountString.ErrorCode:" + objException.Message);
                return string.Empty;
		    }

            return InputBatchFolder;
        }

        public string GetBatchFoloderPrintString() {
            return m_strPrintString;
        }

        public void UpdateBatchProfile() {
            try {
                // Does nothing without a view model; otherwise the view model's edited string is
                // what goes into the saved batch profile.
                if (VM != null) WorkSpaceInstance.Instance.UpdateAndSaveBatchProfile(VM.m_strTxtEditableString1);
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to UpdateBatchProfile.ErrorCode:" + objException.Message);
		    }
        }
    }
}
