/*
 * Exposes a single bindable flag telling the scan controller view whether to use Arabic layout.
 * The flag is read once from the global language style when the view model is constructed.
 */
using System;

using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;

using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls.Primitives;
using TELDANEX.AlnoRix.Capture.View;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class ScanControllerViewModel : ViewModelBase
    {
        private bool _isArabic;
        /// <summary>
        /// The setter raises a change notification, so the flag can be switched later without
        /// building a new view model.
        /// </summary>
        public bool IsArabic
        {
            get { return _isArabic; }
            set
            {
                _isArabic = value;
                OnPropertyChanged("IsArabic");
            }
        }

        public ScanControllerViewModel()
        {
            LoggerPSC.Default.Debug(string.Format("ScanControllerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The global setting is copied only at construction. A later change to
                // GlobalVariablesModel.LANGUAGESTYLE does not reach this view model unless
                // IsArabic is set again.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    IsArabic = true;
                }
                else
                {
                    IsArabic = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanControllerViewModel.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanControllerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
    }
}
