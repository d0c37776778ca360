/*
 * Backs an ICR setting view with a numeric length value, seeded from the constructor argument, and
 * a flag that enables or disables length input. Both properties raise change notifications so the
 * view's bindings refresh, and the view itself is held only through a weak reference.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using System;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class ICRSettingViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Weak reference, so view returns null once the control is collected.
        /// </summary>
        private WeakReference _viewHolder;
        public ICRSettingView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as ICRSettingView;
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

        private int _nuermicMaxMinNum;
        public int NuermicMaxMinNum
        {
            get { return _nuermicMaxMinNum; }
            set { _nuermicMaxMinNum = value; OnPropertyChanged("NuermicMaxMinNum"); }
        }

        /// <summary>
        /// Length input starts enabled until a caller clears it.
        /// </summary>
        private bool _isICRLengthEnabled = true;
        public bool IsICRLengthEnabled
        {
            get
            {
                return _isICRLengthEnabled;
            }
            set
            {
                _isICRLengthEnabled = value;
                OnPropertyChanged("IsICRLengthEnabled");
            }
        }

        public ICRSettingViewModel(int iICRTextLength)
        {
            LoggerPSC.Default.Debug(string.Format("ICRSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Goes through the property setter, so the change notification is raised; any
                // failure is logged and the value stays at 0.
                NuermicMaxMinNum = iICRTextLength;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ICRSettingViewModel.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ICRSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
    }
}
