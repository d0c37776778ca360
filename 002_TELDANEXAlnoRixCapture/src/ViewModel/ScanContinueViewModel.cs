/*
 * Provides the message for the dialog that asks whether to continue scanning. It selects a
 * localized text from a numeric reason passed to the constructor and exposes it through a bindable
 * property.
 */
using System;

using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using System.Windows;


namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class ScanContinueViewModel : WorkspaceViewModel
    {
        private string _ContinueScanMsg = string.Empty;

        public ScanContinueViewModel(int index)
        {
            LoggerPSC.Default.Debug(string.Format("ScanContinueViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Index 1 selects the feeder-empty message and index 2 the scan-jam message. Any
                // other value keeps the empty string, so the dialog shows no text.
                switch (index)
                {
                    case 1:
                        _ContinueScanMsg = TELDANEX.AlnoRix.Capture.Properties.Strings.MsgFeederEmptyContinue;
                        break;
                    case 2:
                        _ContinueScanMsg = TELDANEX.AlnoRix.Capture.Properties.Strings.MsgScanJamErrorContinue;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanContinueViewModel.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanContinueViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #region Messages

        public string ContinueScanMsg
        {
            get { return _ContinueScanMsg; }
            // Setting this later replaces the message chosen in the constructor and notifies the
            // binding.
            set
            {
                _ContinueScanMsg = value;
                OnPropertyChanged("ContinueScanMsg");
            }
        }

        #endregion
    }
}
