using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.View;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class AboutViewViewModel : WorkspaceViewModel
    {
        #region //=========== [Constructor] ===========

        /// <summary>
        /// Constructor
        /// </summary>
        public AboutViewViewModel()
        {
            LoggerPSC.Default.Debug(string.Format("AboutViewViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The version is read from the registry; if it cannot be read, an empty version is
                // inserted into the About text instead.
                PSCVersion = string.Format(Strings.AboutVersion0Lite, GetPSCVersion());
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AboutViewViewModel.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("AboutViewViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region //=========== [Attributes] ===========

        /// <summary>
        /// MainWindowTitle
        /// </summary>
        public string MainWindowTitle
        {
            get
            {
                return m_strMainWindowTitle;
            }
            set
            {
                m_strMainWindowTitle = value;
                OnPropertyChanged("MainWindowTitle");
            }
        }
        /// <summary>
        /// FlowDirec
        /// </summary>
        public FlowDirection FlowDirec
        {
            get
            {
                // The layout direction follows the global Arabic style setting, so the About
                // window mirrors itself for right-to-left languages.
                if (TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    return FlowDirection.RightToLeft;
                }
                else
                {
                    return FlowDirection.LeftToRight;
                }
            }
        }
        /// <summary>
        /// PSCVersion
        /// </summary>
        public string PSCVersion
        {
            get
            {
                return pSCVersion;
            }
            set
            {
                pSCVersion = value;
                OnPropertyChanged("PSCVersion");
            }
        }

        /// <summary>
        /// Retrieves the window object from the holder and casts it to
        /// the view type.
        /// </summary>
        /// <value>A reference to the window, or null if the window has
        /// been garbage collected.</value>
        public AboutView view
        {
            get
            {
                // A weak reference is kept, so this view model never keeps a closed window alive;
                // null is returned once the window has been collected or was never set.
                if (null == _viewHolder || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as AboutView;
            }

            set
            {
                if (null == value)
                {
                    _viewHolder = null;
                }
                else
                {
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// Uses the CloseAboutCommand instance to point to an anonymous method that closes
        /// the About dialog box. When a control's (Button) Click-property is bound to
        /// this property, the anonymous method is executed.
        /// </summary>
        /// <value>A delegate command referring to an anonymous method in the body
        /// of the assignment.</value>
        public ICommand CloseAboutCommand
        {
            get
            {
                // Each read of this property creates a new command and replaces the stored one.
                _Command = new RelayCommand(
                            param => this.CloseAbout(),
                            null);
                return _Command;
            }
        }

        #endregion

        #region //=========== [Methods] ===========
        /// <summary>
        /// Use to Close the AboutView
        /// </summary>
        public void CloseAbout()
        {
            LoggerPSC.Default.Debug(string.Format("AboutViewViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Setting DialogResult closes the window when it was opened with ShowDialog; a
                // null view throws here, and the exception is only logged.
                view.DialogResult = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CloseAbout.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("AboutViewViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Get PSC Version
        /// </summary>
        /// <returns>Get PSC Version</returns>
        private string GetPSCVersion()
        {
            LoggerPSC.Default.Debug(string.Format("AboutViewViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            RegistryKey myKey = null;
            string pcsVersion = "";
            try
            {
                // The key is looked up in the native registry view first and then in the 32-bit
                // Wow6432Node view, so the version is found whichever registry view the installer
                // wrote to.
                myKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TELDANEX\AlnoRix Capture Lite");
                if (null == myKey)
                {
                    myKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\TELDANEX\AlnoRix Capture Lite");
                }
                if (null != myKey)
                {

                    // A missing DisplayVersion value gives null, and a value of another type makes
                    // the cast throw; the throw is swallowed and an empty string is returned.
                    pcsVersion = (string)myKey.GetValue("DisplayVersion");
                }
            }
            catch (System.Exception)
            {

            }
            finally
            {
                if (null != myKey)
                {
                    // The key is closed in the finally block, so the handle is released whether
                    // the read succeeds or throws.
                    myKey.Close();
                }
            }
            LoggerPSC.Default.Debug(string.Format("AboutViewViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return pcsVersion;
        }
        #endregion
        #region //=========== [Members] ===========

        /// <summary>
        /// Version text shown in the About view.
        /// </summary>
        private string pSCVersion;

        /// <summary>used in <see cref="view"/> </summary>
        private WeakReference _viewHolder;

        ///<summary> used in <see cref="CloseAboutCommand"/> </summary>
        private RelayCommand _Command;

        /// <summary>
        /// This property is used to save the title of the MainWindow.
        /// </summary>
        public string m_strMainWindowTitle = GlobalVariablesModel.GetWinTitleInfo();
        #endregion
    }

}
