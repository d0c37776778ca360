/*
 * Holds the display state of a startup-initialization workspace: an enabled flag, a name, a text
 * and an image. Each is exposed as a bindable property whose setter raises a change notification
 * through the inherited OnPropertyChanged, so bound views refresh. A private initializer fills the
 * name from a localized resource string and logs its start, its end and any failure instead of
 * throwing.
 */
using System;
using System.Xml.Serialization;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Windows.Media;
using System.Reflection;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using System.Security.Policy;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
	public class PSCInitializeViewModel : WorkspaceViewModel
	{
        private string strXmlPath = string.Empty;
        private bool _buttonEnabled;
        private string _initialname = string.Empty;
        private string _initialText = string.Empty;
        private ImageSource _imageSource;

        /// <summary>
        /// Every set raises a notification, even when the new value equals the old one.
        /// </summary>
        public bool ButtonEnabled
        {
            get
            {
                return _buttonEnabled;
            }
            set
            {
                _buttonEnabled = value;
                OnPropertyChanged("ButtonEnabled");
            }
        }

        public string InitialName
        {
            get
            {
                return _initialname;
            }
            set
            {
                _initialname = value;
                OnPropertyChanged("InitialName");
            }
        }
        /// <summary>
        /// Reads always return the localized AboutVersion11Lite resource string. A value assigned
        /// here is stored in _initialText and announced, but bindings that re-read the property
        /// still get the resource string.
        /// </summary>
        public string InitialText
        {
            get
            {
               return TELDANEX.AlnoRix.Capture.Properties.Strings.AboutVersion11Lite;
            }
            set
            {
                _initialText = value;
                OnPropertyChanged("InitialText");
            }
        }
        public ImageSource ImageSource
        {
            get
            {
                return _imageSource;
            }
            set
            {
                _imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        private void Initialize()
        {
            LoggerPSC.Default.Debug(string.Format("PSCInitializeViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // A failure reading the resource is logged with its message and swallowed, which
                // leaves InitialName unchanged.
                InitialName = TELDANEX.AlnoRix.Capture.Properties.Strings.StartUpInitialize;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Initialize.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("PSCInitializeViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        public void ConfirmUpdateInfo()
        {
        }

        public PSCInitializeViewModel()
        {
        }
	}
}
