using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.View;
using System;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    /// <summary>
    /// This class defines the viewmodel for the Setting Activate view.
    /// </summary>
    public class SettingsActivateViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Member variable storing save button state.
        /// </summary>
        public bool m_bIsSaveButtonIsEnable;

        //2015/06/04 PSC Modify Start
        /// <summary>
        /// Member variable storing PSC license type.
        /// </summary>
        public Proc.Interface.Bean.PSCLicense.PSCProductType m_PSCLicenseType;

        /// <summary>
        /// Command object.
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsActivateViewModel" /> class.
        /// </summary>
        /// <param name="isSaveButtonIsEnable">The is save button is enable.</param>
        public SettingsActivateViewModel(bool isSaveButtonIsEnable)
        {
            m_bIsSaveButtonIsEnable = isSaveButtonIsEnable;
        }
        //2015/06/04 PSC Modify End

        private WeakReference _viewHolder;
        /// <summary>
        /// Keeps only a weak reference to the view, so this view model does not keep a closed view
        /// in memory; it returns null once the view has been collected or was never set.
        /// </summary>
        public SettingsActivateView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as SettingsActivateView;
            }
            set
            {
                // Assigning null drops the holder completely, so later reads return null without
                // checking it.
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
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsActivateViewModel"/> class.
        /// </summary>
        /// <param name="_view">The _view.</param>
        public SettingsActivateViewModel(SettingsGeneralView _view)
        {
        }

        /// <summary>
        /// All of these license text fields start empty rather than null, so bound text blocks show
        /// blank until they are filled in.
        /// </summary>
        private string _licenseNameText = string.Empty;
        /// <summary>
        /// Gets or sets the license name text.
        /// </summary>
        /// <value>
        /// The license name text.
        /// </value>
        public string LicenseNameText
        {
            get
            {
                return _licenseNameText;
            }

            set
            {
                _licenseNameText = value;
                OnPropertyChanged("LicenseNameText");
            }
        }

        private string _licensedToText = string.Empty;
        /// <summary>
        /// Gets or sets the licensed to text.
        /// </summary>
        /// <value>
        /// The licensed to text.
        /// </value>
        public string LicensedToText
        {
            get
            {
                return _licensedToText;
            }
            set
            {
                _licensedToText = value;
                OnPropertyChanged("LicensedToText");
            }
        }

        private string _licenseCodeText = string.Empty;
        /// <summary>
        /// Gets or sets the license code text.
        /// </summary>
        /// <value>
        /// The license code text.
        /// </value>
        public string LicenseCodeText
        {
            get
            {
                return _licenseCodeText;
            }
            set
            {
                _licenseCodeText = value;
                OnPropertyChanged("LicenseCodeText");
            }
        }

        private string _licenseTypeText = string.Empty;
        /// <summary>
        /// Gets or sets the license type text.
        /// </summary>
        /// <value>
        /// The license type text.
        /// </value>
        public string LicenseTypeText
        {
            get
            {
                return _licenseTypeText;
            }
            set
            {
                _licenseTypeText = value;
                OnPropertyChanged("LicenseTypeText");
            }
        }

        private string _licensedFeaturesText = string.Empty;
        /// <summary>
        /// Gets or sets the licensed features text.
        /// </summary>
        /// <value>
        /// The licensed features text.
        /// </value>
        public string LicensedFeaturesText
        {
            get
            {
                return _licensedFeaturesText;
            }
            set
            {
                _licensedFeaturesText = value;
                OnPropertyChanged("LicensedFeaturesText");
            }
        }

        private string _machineIdText = string.Empty;
        /// <summary>
        /// Gets or sets the machine id text.
        /// </summary>
        /// <value>
        /// The machine id text.
        /// </value>
        public string MachineIdText
        {
            get
            {
                return _machineIdText;
            }
            set
            {
                _machineIdText = value;
                OnPropertyChanged("MachineIdText");
            }
        }

        private string _maintenanceExpirationLabelText = string.Empty;
        /// <summary>
        /// Gets or sets the maintenance expiration label text.
        /// </summary>
        /// <value>
        /// The maintenance expiration label text.
        /// </value>
        public string MaintenanceExpirationLabelText
        {
            get
            {
                return _maintenanceExpirationLabelText;
            }
            set
            {
                _maintenanceExpirationLabelText = value;
                OnPropertyChanged("MaintenanceExpirationLabelText");
            }
        }

        private string _maintenanceExpirationText = string.Empty;
        /// <summary>
        /// Gets or sets the maintenance expiration text.
        /// </summary>
        /// <value>
        /// The maintenance expiration text.
        /// </value>
        public string MaintenanceExpirationText
        {
            get
            {
                return _maintenanceExpirationText;
            }
            set
            {
                _maintenanceExpirationText = value;
                OnPropertyChanged("MaintenanceExpirationText");
            }
        }

        private string _licenseManageInfoTextA = string.Empty;
        /// <summary>
        /// Gets or sets the license manage information text a.
        /// </summary>
        /// <value>
        /// The license manage information text a.
        /// </value>
        public string LicenseManageInfoTextA
        {
            get
            {
                return _licenseManageInfoTextA;
            }
            set
            {
                _licenseManageInfoTextA = value;
                OnPropertyChanged("LicenseManageInfoTextA");
            }
        }

        private string _licenseManageInfoTextB = string.Empty;
        /// <summary>
        /// Gets or sets the license manage information text b.
        /// </summary>
        /// <value>
        /// The license manage information text b.
        /// </value>
        public string LicenseManageInfoTextB
        {
            get
            {
                return _licenseManageInfoTextB;
            }
            set
            {
                _licenseManageInfoTextB = value;
                OnPropertyChanged("LicenseManageInfoTextB");
            }
        }

        private string _licenseManageInfoTextC = string.Empty;
        /// <summary>
        /// Gets or sets the license manage information text c.
        /// </summary>
        /// <value>
        /// The license manage information text c.
        /// </value>
        public string LicenseManageInfoTextC
        {
            get
            {
                return _licenseManageInfoTextC;
            }
            set
            {
                _licenseManageInfoTextC = value;
                OnPropertyChanged("LicenseManageInfoTextC");
            }
        }

        private string _licenseManageInfoTextD = string.Empty;
        /// <summary>
        /// Gets or sets the license manage information text d.
        /// </summary>
        /// <value>
        /// The license manage information text d.
        /// </value>
        public string LicenseManageInfoTextD
        {
            get
            {
                return _licenseManageInfoTextD;
            }
            set
            {
                _licenseManageInfoTextD = value;
                OnPropertyChanged("LicenseManageInfoTextD");
            }
        }
        /// <summary>
        /// Every visibility flag starts true, so all the labels and buttons show until something
        /// turns them off.
        /// </summary>
        private bool _maintenanceExpirationLabelVisibility = true;
        /// <summary>
        /// Gets or sets a value indicating whether [maintenance expiration label visibility].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [maintenance expiration label visibility]; otherwise, <c>false</c>.
        /// </value>
        public bool MaintenanceExpirationLabelVisibility
        {
            get
            {
                return _maintenanceExpirationLabelVisibility;
            }
            set
            {
                _maintenanceExpirationLabelVisibility = value;
                OnPropertyChanged("MaintenanceExpirationLabelVisibility");
            }
        }

        private bool _maintenanceExpirationTextVisibility = true;
        /// <summary>
        /// Gets or sets a value indicating whether [maintenance expiration text visibility].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [maintenance expiration text visibility]; otherwise, <c>false</c>.
        /// </value>
        public bool MaintenanceExpirationTextVisibility
        {
            get
            {
                return _maintenanceExpirationTextVisibility;
            }
            set
            {
                _maintenanceExpirationTextVisibility = value;
                OnPropertyChanged("MaintenanceExpirationTextVisibility");
            }
        }

        private bool _showDiskImportActivate = true;
        /// <summary>
        /// Gets or sets a value indicating whether [show disk import activate].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show disk import activate]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowDiskImportActivate
        {
            get
            {
                return _showDiskImportActivate;
            }
            set
            {
                _showDiskImportActivate = value;
                OnPropertyChanged("ShowDiskImportActivate");
            }
        }

        private bool _activateVisibility = true;
        /// <summary>
        /// Gets or sets a value indicating whether [activate visibility].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [activate visibility]; otherwise, <c>false</c>.
        /// </value>
        public bool ActivateVisibility
        {
            get
            {
                return _activateVisibility;
            }
            set
            {
                _activateVisibility = value;
                OnPropertyChanged("ActivateVisibility");
            }
        }

        private bool _deactivateVisibility = true;
        /// <summary>
        /// Gets or sets a value indicating whether [deactivate visibility].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [deactivate visibility]; otherwise, <c>false</c>.
        /// </value>
        public bool DeactivateVisibility
        {
            get
            {
                return _deactivateVisibility;
            }
            set
            {
                _deactivateVisibility = value;
                OnPropertyChanged("DeactivateVisibility");
            }
        }

        private bool _diskImportActivateVisibility = true;
        /// <summary>
        /// Gets or sets a value indicating whether [disk import activate visibility].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [disk import activate visibility]; otherwise, <c>false</c>.
        /// </value>
        public bool DiskImportActivateVisibility
        {
            get
            {
                return _diskImportActivateVisibility;
            }
            set
            {
                _diskImportActivateVisibility = value;
                OnPropertyChanged("DiskImportActivateVisibility");
            }
        }

        private bool _diskImportDeactivateVisibility = true;
        /// <summary>
        /// Gets or sets a value indicating whether [disk import deactivate visibility].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [disk import deactivate visibility]; otherwise, <c>false</c>.
        /// </value>
        public bool DiskImportDeactivateVisibility
        {
            get
            {
                return _diskImportDeactivateVisibility;
            }
            set
            {
                _diskImportDeactivateVisibility = value;
                OnPropertyChanged("DiskImportDeactivateVisibility");
            }
        }

        /// <summary>
        /// Nullable so it can bind to a three-state control; it starts as true.
        /// </summary>
        private bool? _diskImportActivateButtonButtonEnabled = true;
        /// <summary>
        /// Gets or sets the disk import activate button button enabled.
        /// </summary>
        /// <value>
        /// The disk import activate button button enabled.
        /// </value>
        public bool? DiskImportActivateButtonButtonEnabled
        {
            get
            {
                return _diskImportActivateButtonButtonEnabled;
            }
            set
            {
                _diskImportActivateButtonButtonEnabled = value;
                OnPropertyChanged("DiskImportActivateButtonButtonEnabled");
            }
        }

        private string _showDiskImportActivateString = string.Empty;
        /// <summary>
        /// Gets or sets the show disk import activate string.
        /// </summary>
        /// <value>
        /// The show disk import activate string.
        /// </value>
        public string ShowDiskImportActivateString
        {
            get
            {
                return _showDiskImportActivateString;
            }
            set
            {
                _showDiskImportActivateString = value;
                OnPropertyChanged("ShowDiskImportActivateString");
            }
        }

        /// <summary>
        /// A starting height of 25 for the license information grid, in the units the binding uses.
        /// </summary>
        private int licInfoGridHeight = 25;
        /// <summary>
        /// Gets or sets the height of the license information grid.
        /// </summary>
        /// <value>
        /// The height of the license information grid.
        /// </value>
        public int LicInfoGridHeight
        {
            get
            {
                return licInfoGridHeight;
            }
            set
            {
                licInfoGridHeight = value;
                OnPropertyChanged("LicInfoGridHeight");
            }
        }

        /// <summary>
        /// Define the command for the tell me more button.
        /// </summary>
        public System.Windows.Input.ICommand TellMeMoreCommand
        {
            get
            {
                // Each getter returns a new RelayCommand and overwrites the single shared _Command
                // field. A binding keeps the instance it read, so the shared field says nothing
                // about which command a button holds.
                _Command = new RelayCommand(
            (param) =>
            {
                TellMeMoreButtonClick();
            },
            null);

                return _Command;
            }
        }

        /// <summary>
        /// Define the command for the purchase license button.
        /// </summary>
        public System.Windows.Input.ICommand BuyCommand
        {
            get
            {
                _Command = new RelayCommand(
            (param) =>
            {
                BuyButtonClick();


            },
            null);

                return _Command;
            }
        }

        /// <summary>
        /// Define the command for the activate button.
        /// </summary>
        public System.Windows.Input.ICommand ActivateCommand
        {
            get
            {
                _Command = new RelayCommand(
            (param) =>
            {
                ActivateButtonClick();


            },
            null);

                return _Command;
            }
        }

        /// <summary>
        /// Define the command for the deactivate button.
        /// </summary>
        public System.Windows.Input.ICommand DeactivateCommand
        {
            get
            {
                _Command = new RelayCommand(
            (param) =>
            {
                DeactivateButtonClick();


            },
            null);

                return _Command;
            }
        }

        /// <summary>
        /// Define the command for the disk import update activate button.
        /// </summary>
        public System.Windows.Input.ICommand DiskImportActivateCommand
        {
            get
            {
                _Command = new RelayCommand(
            (param) =>
            {
                DiskImportActivateButtonClick();


            },
            null);

                return _Command;
            }
        }

        /// <summary>
        /// Define the command for the disk import update deactivate button.
        /// </summary>
        public System.Windows.Input.ICommand DiskImportDeactivateCommand
        {
            get
            {
                _Command = new RelayCommand(
            (param) =>
            {
                DiskImportDeactivateButtonClick();


            },
            null);

                return _Command;
            }
        }

        /// <summary>
        /// Define the command for the renew license button.
        /// </summary>
        public System.Windows.Input.ICommand RenewButtonCommand
        {
            get
            {
                _Command = new RelayCommand(
            (param) =>
            {
                RenewButtonClick();
            },
            null);

                return _Command;
            }
        }

        /// <summary>
        /// Tells me more button click.
        /// </summary>
        private void TellMeMoreButtonClick()
        {
            // Opens whatever address the read-only settings hold; this view model does not check
            // that the value is empty or well formed.
            Utilities.StartLink(Utilities.ReadOnlySettings.m_strTellMeMoreUrl);
        }

        /// <summary>
        /// Buys the button click.
        /// </summary>
        private void BuyButtonClick()
        {
            // Shares the link helper with the Tell Me More and Renew buttons, so the purchase,
            // renewal and information pages differ only in which settings value they open.
            Utilities.StartLink(Utilities.ReadOnlySettings.m_strBuyUrl);
        }

        /// <summary>
        /// Activates the button click.
        /// </summary>
        private void ActivateButtonClick()
        {

        }

        /// <summary>
        /// Deactivates the button click.
        /// </summary>
        private void DeactivateButtonClick()
        {

        }

        /// <summary>
        /// Disks the import activate button click.
        /// </summary>
        private void DiskImportActivateButtonClick()
        {

        }

        /// <summary>
        /// Disks the import deactivate button click.
        /// </summary>
        private void DiskImportDeactivateButtonClick()
        {

        }

        /// <summary>
        /// Renews the button click.
        /// </summary>
        private void RenewButtonClick()
        {
            // Opens the renewal address through the same helper as the purchase and information
            // buttons.
            Utilities.StartLink(Utilities.ReadOnlySettings.m_strRenewUrl);
        }
    }
}
