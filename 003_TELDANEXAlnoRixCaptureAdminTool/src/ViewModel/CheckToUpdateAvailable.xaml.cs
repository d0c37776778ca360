/*
 * View model for a dialog about an available update. It exposes text and visibility properties
 * that raise OnPropertyChanged for binding. Three commands end the dialog through the view's
 * DialogResult: OK and Save set true, and Cancel sets false. The view is held only by a
 * WeakReference, so the view model does not keep the window alive, and the view must be assigned
 * before a command runs.
 */
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Windows;
using System.Windows.Input;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    /// <summary>
    /// Check whether the software is the latest version ViewModel
    /// </summary>
    public class CheckToUpdateAvailableViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Weak link to the window; it is cleared to null when view is set to null.
        /// </summary>
        private WeakReference _viewHolder;
        private RelayCommand _Command;

        /// <summary>
        /// Returns null once the window has been collected or when no view was assigned.
        /// </summary>
        public View.CheckToUpdateAvailable view
        {
            get { return _viewHolder != null && _viewHolder.IsAlive ? _viewHolder.Target as View.CheckToUpdateAvailable : null; }
            set
            {
                if (value == null)
                {
                    this._viewHolder = null;
                }
                else
                {
                    this._viewHolder = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// Update AlnoRixCapture (no further reminders checked)
        /// </summary>
        public ICommand btnToSave
        {
            get
            {
                // Each read of a command property builds a new RelayCommand and stores it in the
                // shared _Command field, overwriting whichever command was read before.
                _Command = new RelayCommand(param => this.BtnSaveCmd(), null);
                return _Command;
            }
        }

        /// <summary>
        /// Update AlnoRixCapture
        /// </summary>
        public ICommand btnToOk
        {
            get
            {
                _Command = new RelayCommand(param => this.BtnOkCmd(), null);
                return _Command;
            }
        }

        /// <summary>
        /// No update
        /// </summary>
        public ICommand btnToCancel
        {
            get
            {
                _Command = new RelayCommand(param => this.BtnCancelCmd(), null);
                return _Command;
            }
        }

        /// <summary>
        /// Window title
        /// </summary>
        private string _showWindowTitle = string.Empty;
        public string ShowWindowTitle
        {
            get { return this._showWindowTitle; }
            set
            {
                this._showWindowTitle = value;
                this.OnPropertyChanged("ShowWindowTitle");
            }
        }

        /// <summary>
        /// Display message
        /// </summary>
        private string _showTextString = string.Empty;
        public string ShowTextString
        {
            get { return this._showTextString; }
            set
            {
                this._showTextString = value;
                this.OnPropertyChanged("ShowTextString");
            }
        }

        /// <summary>
        /// Display the hyperlink message
        /// </summary>
        private string _showLinkString = string.Empty;
        public string ShowLinkString
        {
            get { return this._showLinkString; }
            set
            {
                this._showLinkString = value;
                this.OnPropertyChanged("ShowLinkString");
            }
        }

        /// <summary>
        /// Hyperlink message displayed in popup window
        /// </summary>
        private string _windowShowLinkString = Strings.AlnoRixHome;
        /// <summary>
        /// Starts from the AlnoRixHome resource string rather than empty, unlike the other text
        /// properties.
        /// </summary>
        public string WindowShowLinkString
        {
            get { return this._windowShowLinkString; }
            set
            {
                this._windowShowLinkString = value;
                this.OnPropertyChanged("WindowShowLinkString");
            }
        }

        /// <summary>
        /// Displaying the message view
        /// </summary>
        private Visibility _showTextNoHyperlink = Visibility.Hidden;
        /// <summary>
        /// Both message panels start Hidden; whoever fills the view model sets the one to show.
        /// </summary>
        public Visibility ShowTextNoHyperlink
        {
            get { return this._showTextNoHyperlink; }
            set
            {
                this._showTextNoHyperlink = value;
                this.OnPropertyChanged("ShowTextNoHyperlink");
            }
        }

        /// <summary>
        /// View hyperlink message
        /// </summary>
        private Visibility _showTextHyperlink = Visibility.Hidden;
        public Visibility ShowTextHyperlink
        {
            get { return this._showTextHyperlink; }
            set
            {
                this._showTextHyperlink = value;
                this.OnPropertyChanged("ShowTextHyperlink");
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CheckToUpdateAvailableViewModel()
        {
        }

        private void BtnOkCmd()
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, and ShowDialog
            // returns this value to the caller. Save and OK give the same result, so the result
            // alone does not tell them apart.
            this.view.DialogResult = true;
        }

        private void BtnSaveCmd()
        {
            this.view.DialogResult = true;
        }

        private void BtnCancelCmd()
        {
            // false marks the dialog as declined.
            this.view.DialogResult = false;
        }

    }
}
