/*
 * Holds the image and caption shown for one destination output type. The constructor assigns both
 * through their property setters, so each raises a change notification, and the view is kept only
 * through a weak reference.
 */
using System;
using System.Windows;

using Microsoft.Win32;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Windows.Media.Imaging;
using TELDANEX.AlnoRix.Capture.View.UIParts;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class ConfigDestinationOutPutTypeViewModel : ViewModelBase
    {
        /// <summary>
        /// Weak so the view model does not keep its view alive; view returns null once unset or
        /// collected.
        /// </summary>
        private WeakReference _viewHolder;

        public ConfigDestinationOutPutType view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                    return null;

                return _viewHolder.Target as ConfigDestinationOutPutType;
            }
            set
            {
                if (value == null)
                    _viewHolder = null;
                else
                    _viewHolder = new WeakReference(value);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConfigDestinationOutPutTypeViewModel(BitmapImage bitmapImage, string strShowText)
        {
            LoggerPSC.Default.Debug(string.Format("ConfigDestinationOutPutTypeViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));

            // Set through the properties, so a PropertyChanged event is raised for each value.
            BitmapImage = bitmapImage;
            ShowText = strShowText;
            LoggerPSC.Default.Debug(string.Format("ConfigDestinationOutPutTypeViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        private string _showText = string.Empty;

        /// <summary>
        /// プロパティ名：ShowText
        /// </summary>
        public string ShowText
        {
            get
            {
                return this._showText;
            }

            set
            {
                this._showText = value;
                // Raised on every assignment, even when the value is unchanged.
                this.OnPropertyChanged("ShowText");
            }
        }

        /// <summary>
        /// Null until the constructor assigns it; the constructor stores whatever image it is
        /// given, including null.
        /// </summary>
        private BitmapImage _bitmapImage;

        /// <summary>
        /// プロパティ名：BitmapImage
        /// </summary>
        public BitmapImage BitmapImage
        {
            get
            {
                return this._bitmapImage;
            }

            set
            {
                this._bitmapImage = value;
                this.OnPropertyChanged("BitmapImage");
            }
        }

    }
}
