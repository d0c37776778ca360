/*
 * Backs a dialog that asks for a new driver profile name and saves it. DriverProfileNameText trims
 * spaces from the input and enables OK only when something is left. OK stops the TWAIN monitor,
 * checks the scanner, and passes the view, both document beans and the name to
 * Utilities.DoNewDriverProfile; on success it writes the returned profile name to the view and
 * closes with DialogResult true. Cancel closes with DialogResult false, and the beans and
 * stop-monitor flag come from the constructor.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using System;
using System.Windows.Input;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class ConfigSourceforRenameDriverProfileViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// The dialog is held weakly; view becomes null once the window is collected, and the
        /// buttons then cannot reach it.
        /// </summary>
        private WeakReference _viewHolder;
        public ConfigSourceforRenameDriverProfile view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as ConfigSourceforRenameDriverProfile;
            }
            set
            {
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    _viewHolder = new WeakReference(value);
                }
            }
        }
        private string driverProfileNameText = string.Empty;
        public string DriverProfileNameText
        {
            get
            {
                return driverProfileNameText;
            }
            set
            {
                // Trim(' ') removes only space characters, so "  Scan A " becomes "Scan A", while
                // an all-space entry becomes empty and disables OK; a null value throws here.
                driverProfileNameText = value.Trim(' ');
                if (driverProfileNameText.Equals(string.Empty))
                {
                    IsEnabledBtnOk = false;
                }
                else
                {
                    IsEnabledBtnOk = true;
                }
                OnPropertyChanged("DriverProfileNameText");
            }
        }
        private IDocumentTypeBean iDocumentTypeBeanViewModel;
        private DocumentTypeBean usingDocumentProfileInfoViewModel;
        private bool isNeedStopMonitor = false;
        /// <summary>
        /// OK stays disabled until a non-empty name is typed.
        /// </summary>
        private bool isEnabledBtnOk = false;
        public bool IsEnabledBtnOk
        {
            get
            {
                return isEnabledBtnOk;
            }
            set
            {
                isEnabledBtnOk = value;
                OnPropertyChanged("IsEnabledBtnOk");
            }
        }
        private RelayCommand _Command;
        public ICommand btnToOk
        {
            get
            {
                // Each read builds a new RelayCommand and stores it in the single _Command field,
                // which the cancel command also overwrites.
                _Command = new RelayCommand((param) => this.BtnOkCmd(), null);
                return _Command;
            }
        }

        public ICommand btnToCancel
        {
            get
            {
                _Command = new RelayCommand((param) => this.BtnCancelCmd(), null);
                return _Command;
            }
        }

        /// <summary>
        /// isStopMonitor is kept and later passed to both CheckOpenScanner and DoNewDriverProfile
        /// when OK is pressed.
        /// </summary>
        public ConfigSourceforRenameDriverProfileViewModel(IDocumentTypeBean iDocumentTypeBean, DocumentTypeBean usingDocumentProfileInfo, bool isStopMonitor)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceforRenameDriverProfileViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            iDocumentTypeBeanViewModel = iDocumentTypeBean;
            usingDocumentProfileInfoViewModel = usingDocumentProfileInfo;
            isNeedStopMonitor = isStopMonitor;
            LoggerPSC.Default.Debug(string.Format("ConfigSourceforRenameDriverProfileViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        private void BtnOkCmd()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceforRenameDriverProfileViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            string driverprofileName = string.Empty;
            try
            {
                // The monitor is stopped and the scanner checked before the save, so both run even
                // when the save later fails.
                iDocumentTypeBeanViewModel.StopTwainMonitor();
                iDocumentTypeBeanViewModel.CheckOpenScanner(isNeedStopMonitor);
                // driverprofileName is filled through ref and used only when the save reports
                // success; on false the dialog simply stays open.
                bool isSaveFile = Utilities.DoNewDriverProfile(view, iDocumentTypeBeanViewModel, usingDocumentProfileInfoViewModel, DriverProfileNameText, ref driverprofileName, isNeedStopMonitor);
                if (isSaveFile)
                {
                    view.StrDriverProfileName = driverprofileName;
                    view.DialogResult = true;
                    view.Close();
                }
            }
            catch (Exception)
            {
                // Any exception from the monitor, scanner or save steps shows a save-failure
                // message owned by the dialog, and the dialog stays open for another try.
                Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFailedInSaveDriverProfile, Util.Const.MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, view);
            }
            LoggerPSC.Default.Debug(string.Format("ConfigSourceforRenameDriverProfileViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        public void BtnCancelCmd()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigSourceforRenameDriverProfileViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // False tells the caller that no profile was saved.
            view.DialogResult = false;
            view.Close();
            LoggerPSC.Default.Debug(string.Format("ConfigSourceforRenameDriverProfileViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
    }
}
