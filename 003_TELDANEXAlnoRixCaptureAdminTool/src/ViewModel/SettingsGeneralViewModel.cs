/*
 * Backs the General settings tab of the admin tool. Nearly every setter writes its value straight
 * into the shared Utilities.m_PSCSettings object and then calls UpdateToolSaveButtonEnable, which
 * recomputes the Save button state on the view through Utilities.IsDocumentTypeModify. The view is
 * held only through a WeakReference, and any step that touches it is skipped until the view
 * property is assigned. The constructor decides where the document profile limit comes from: local
 * settings when the storage server is this machine or the product is not ALNORIX_CAPTURE, and the
 * storage server otherwise. Commands open the cover image and folder pickers and reset the sample
 * profiles, either by rebuilding them in the local work folder (OperSampleDocType) or by asking
 * the storage server to do it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using System.Windows.Input;
using System.Windows;
using System.ServiceModel;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using System.Windows.Forms;
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.AdminTool.View;
using TELDANEX.AlnoRix.Capture.Storage.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Storage.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Windows.Documents;
using TELDANEX.AlnoRix.Capture.Proc.Interface;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    ///<summary>
    ///General Tab View Model
    ///</summary>
    public class SettingsGeneralViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// 保存ボタン有効無効
        /// Save button enabled disabled
        /// </summary>
        public bool m_bIsSaveButtonIsEnable;

        #region Field
        /// <summary>
        /// Relay Command control which has context menu
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// Model holder
        /// </summary>
        private WeakReference _viewHolder;

        /// <summary>
        /// Path of cover images
        /// </summary>
        string strLogoImageFile = string.Empty;

        /// <summary>
        /// Use to set password or not
        /// </summary>
        private bool ckbUsePasswordSelected = false;

        /// <summary>
        /// Admin password
        /// </summary>
        private string strAdminPassword;

        /// <summary>
        /// Admin password confirm
        /// </summary>
        private string strPasswordConfirm;

        /// <summary>
        /// Cover image source
        /// </summary>
        private ImageSource generalLogoImageSource;

        /// <summary>
        /// File path of Cover image
        /// </summary>
        private string coverImages = "";

        /// <summary>
        /// Config file path
        /// </summary>
        private string configFile = "";

        /// <summary>
        /// Logo name input
        /// </summary>
        private string logoNameInput = "";


        /// <summary>
        /// Image of Low selected
        /// </summary>
        private bool? isCheckLow = false;


        /// <summary>
        /// Image of Medium selected
        /// </summary>
        private bool? isCheckMedium = false;


        /// <summary>
        /// Image of High selected
        /// </summary>
        private bool? isCheckHigh = false;

        /// <summary>
        /// Used TWAIN to select image
        /// </summary>
        private bool? isCheckTwain = false;


        /// <summary>
        /// Usede ISIS to select image
        /// </summary>
        private bool? isCheckIsis = false;

        /// <summary>
        /// Use to enable or disable reset sample profile
        /// </summary>
        private bool? _resetSampleProfileEnabled = false;

        /// <summary>
        /// max document profile number
        /// </summary>
        private int _maxDocumentProfileNumber = 100;

        /// <summary>
        /// use max document or not
        /// </summary>
        private bool _isUsingMaxDocument = true;

        /// <summary>
        /// using bin sampleDoc name
        /// </summary>
        private string _sampleBinDocTypeName = string.Empty;

        /// <summary>
        /// using color sampleDoc name
        /// </summary>
        private string _sampleColorDocTypeName = string.Empty;

        /// <summary>
        /// using colAuto sampleDoc name
        /// </summary>
        private string _sampleColAutoDocTypeName = string.Empty;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for class SettingsGeneralViewModel
        /// </summary>
        public SettingsGeneralViewModel(bool isSaveButtonIsEnable)
        {
            // Stored as passed in; the rest of the constructor does not read it.
            m_bIsSaveButtonIsEnable = isSaveButtonIsEnable;
            // The reset button follows the display-sample setting, as in the
            // CkbDisplaySampleSelected setter. The view is not attached yet, so the Save button
            // recompute triggered by this setter does nothing here.
            if (Utilities.m_PSCSettings.m_bDisplaySampleProfile)
            {
                this.ResetSampleProfileEnabled = true;
            }
            else
            {
                this.ResetSampleProfileEnabled = false;
            }

            if ((Utilities.m_PSCSettings.m_strStorageSeverAddress.Equals("127.0.0.1") && Utilities.m_PSCSettings.m_bIsMyStorageSever) ||
                (Utilities.m_PSCSettings.m_strStorageSeverAddress.Equals("localhost") && Utilities.m_PSCSettings.m_bIsMyStorageSever) ||
                (Utilities.GetPSCProudctType() != PSCLicense.PSCProductType.ALNORIX_CAPTURE))
            {
                // Only a stored limit from 3 to 500 inclusive is kept. For example, 2 or 501 falls
                // back to Const.MAX_DOCTYPE_NUM. The setter then writes the accepted value back to
                // m_iMaxDocumentProfileNumber, because the local condition holds.
                if (Utilities.m_PSCSettings.m_iMaxDocumentProfileNumber >= 3 && Utilities.m_PSCSettings.m_iMaxDocumentProfileNumber <= 500)
                {
                    this.MaxDocumentProfileNumber = Utilities.m_PSCSettings.m_iMaxDocumentProfileNumber;
                }
                else
                {
                    this.MaxDocumentProfileNumber = Const.MAX_DOCTYPE_NUM;
                }
                // Marks the limit as coming from local settings. The return skips any contact with
                // the storage server.
                this.IsUsingMaxDocument = true;
                return;
            }

            // Remote case. A failing Init is only logged, and GetMaxDocumentProfileNumber is still
            // called afterwards. The setter's local condition is false in this branch, so the
            // server's limit is not copied into m_PSCSettings.
            try
            {
                StorageProfileFunc.Instance.Init();
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("InitStorageSever.ErrorCode:{0}", e.Message));
            }
            this.MaxDocumentProfileNumber = StorageProfileFunc.Instance.GetMaxDocumentProfileNumber();
            this.IsUsingMaxDocument = false;
        }
        #endregion
        #region Method
        /// <summary>
        /// Open Dialog for chose picture
        /// </summary>
        private void CoverImagesBrowseFileDialog()
        {
            // The filter offers bmp, jpg and png as three separate entries, so the user sees one
            // type at a time.
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

            openFileDialog.Filter = "Bmp File(*.bmp)|*.bmp|Jpg File(*.jpg)|*.jpg|Png File(*.png)|*.png";

            // Nothing changes unless the user confirms with OK.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                strLogoImageFile = openFileDialog.FileName;
                CoverImages = strLogoImageFile;
                // The chosen path is stored in the settings before the image is decoded. A file
                // that fails to load therefore stays in the settings, while only the preview falls
                // back to the bundled logo.
                Utilities.m_PSCSettings.m_strLogoImageFilePath = CoverImages;
                try
                {
                    GeneralLogoImageSource = new BitmapImage(new Uri(Utilities.m_PSCSettings.m_strLogoImageFilePath));
                }
                catch (Exception e)
                {
                    LoggerPSC.Default.Error(string.Format("CoverImagesBrowseFileDialog.Error:{0}", e.Message));
                    // The fallback logo path is built from Const.CurrentDirectory plus a fixed
                    // relative path.
                    GeneralLogoImageSource = new BitmapImage(new Uri(Const.CurrentDirectory + "\\" + "assets\\img_logo_PSClite.png"));
                }
                this.UpdateToolSaveButtonEnable();

            }
        }

        /// <summary>
        /// Open Dialog to choise folder
        /// </summary>
        private void ConfigFileBrowseFileDialog()
        {
            // The work folder may not change while unreleased batches exist. ALNORIX_CAPTURE
            // checks the sharing folder itself. Other products check the "work" subfolder of the
            // storage work folder but preselect the parent folder.
            bool isBatchExist = false;
            string WorkFolder = string.Empty;
            try
            {
                if (Utilities.GetPSCProudctType() == PSCLicense.PSCProductType.ALNORIX_CAPTURE)
                {
                    isBatchExist = Utilities.IsUnReleasedBatchExist(Utilities.m_PSCSettings.m_strSharingFolder);
                    WorkFolder = Utilities.m_PSCSettings.m_strSharingFolder;
                }
                else
                {
                    isBatchExist = Utilities.IsUnReleasedBatchExist(Path.Combine(Utilities.m_PSCSettings.m_strStorageSeverWorkFolder, "work"));
                    WorkFolder = Utilities.m_PSCSettings.m_strStorageSeverWorkFolder;
                }
            }
            catch (Exception ex)
            {
                // A failing check is logged at debug level and treated as "no batch". WorkFolder
                // may then stay empty, so no folder is preselected.
                LoggerPSC.Default.Debug(ex.Message);
            }

            if (isBatchExist)
            {
                // The Yes/No result is ignored; either answer leaves the folder unchanged.
                Utilities.PSCMessageBox(Strings.MsgSuspendExistError, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                return;
            }
            FolderBrowserDialog openFileDialog = new FolderBrowserDialog();

            // A folder is preselected only when one is already configured.
            if (!WorkFolder.Equals(""))
                openFileDialog.SelectedPath = WorkFolder;

            // The dialog result is not examined. Whatever SelectedPath holds afterwards is written
            // back, so closing without a choice writes the preselected folder, or an empty string
            // when none was preselected.
            openFileDialog.ShowDialog();

            // The setting written here is the same one whose batches were checked above, chosen by
            // product type.
            if (Utilities.GetPSCProudctType() == PSCLicense.PSCProductType.ALNORIX_CAPTURE)
            {
                Utilities.m_PSCSettings.m_strSharingFolder = openFileDialog.SelectedPath;
                ConfigFile = Utilities.m_PSCSettings.m_strSharingFolder;
            }
            else
            {
                Utilities.m_PSCSettings.m_strStorageSeverWorkFolder = openFileDialog.SelectedPath;
                ConfigFile = Utilities.m_PSCSettings.m_strStorageSeverWorkFolder;
            }
            this.UpdateToolSaveButtonEnable();
        }

        /// <summary>
        /// Get or Set view
        /// </summary>
        public SettingsGeneralView view
        {
            get
            {
                // The view can be garbage-collected while this model lives; a dead or absent
                // reference yields null, and every caller must test for it.
                if (_viewHolder == null || !_viewHolder.IsAlive)
                    return null;
                return _viewHolder.Target as SettingsGeneralView;
            }
            set
            {
                // Assigning null drops the reference entirely rather than keeping a dead
                // WeakReference.
                if (value == null)
                {
                    //Uncast
                    _viewHolder = null;
                    return;
                }
                //Cast
                _viewHolder = new WeakReference(value);
            }
        }

        /// <summary>
        /// Cover Images Browser event
        /// </summary>
        public ICommand CoverImagesBrowse
        {
            get
            {
                // Every read builds a new RelayCommand and overwrites the shared _Command field.
                // The field therefore holds only the last command built by any of the three
                // properties. The can-execute argument is null.
                _Command = new RelayCommand(new Action<object>(param => this.CoverImagesBrowseFileDialog()), null);
                return _Command;
            }
        }

        /// <summary>
        /// Config File Browser Event
        /// </summary>
        public ICommand ConfigFileBrowse
        {
            get
            {
                // Same pattern as CoverImagesBrowse: a new command on each read, replacing
                // _Command.
                _Command = new RelayCommand(new Action<object>(param => this.ConfigFileBrowseFileDialog()), null);
                return _Command;
            }
        }

        /// <summary>
        /// reset sample profile event
        /// </summary>
        public ICommand ResetSampleProfile
        {
            get
            {
                // Same pattern: a new command on each read, replacing _Command.
                _Command = new RelayCommand(new Action<object>(param => this.GotoResetSampleProfile()), null);
                return _Command;
            }
        }

        /// <summary>
        /// Management File Path
        /// </summary>
        public string CoverImages
        {
            get { return coverImages; }
            set
            {
                // Only stores and notifies. The settings path is written by
                // CoverImagesBrowseFileDialog, not here.
                coverImages = value;
                base.OnPropertyChanged("CoverImages");

            }
        }


        /// <summary>
        /// Config File Path
        /// </summary>
        public string ConfigFile
        {
            get { return configFile; }
            set
            {
                // Only stores and notifies; the folder settings are written by
                // ConfigFileBrowseFileDialog.
                configFile = value;
                base.OnPropertyChanged("ConfigFile");
            }
        }

        /// <summary>
        /// Logo Name Input
        /// </summary>
        public string LogoNameInput
        {
            get { return logoNameInput; }
            set
            {
                logoNameInput = value;
                // The logo name is kept in the settings' m_strDescription field.
                Utilities.m_PSCSettings.m_strDescription = logoNameInput;
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("LogoNameInput");
            }
        }

        /// <summary>
        /// Get or Set values to use password
        /// </summary>
        public bool CkbUsePasswordSelected
        {
            get
            {
                return this.ckbUsePasswordSelected;
            }
            set
            {
                ckbUsePasswordSelected = value;
                Utilities.m_PSCSettings.m_bUsePassword = ckbUsePasswordSelected;
                this.UpdateToolSaveButtonEnable();
                // The password panels are switched only when a view is attached. A value set
                // before the view is assigned leaves the panels as they are until the property is
                // set again.
                if (view != null)
                {
                    if (ckbUsePasswordSelected)
                    {
                        view.StackPanelPsw.IsEnabled = true;
                        view.StackPanelConfrimPsw.IsEnabled = true;
                    }
                    else
                    {
                        view.StackPanelPsw.IsEnabled = false;
                        view.StackPanelConfrimPsw.IsEnabled = false;
                    }
                }
                base.OnPropertyChanged("CkbUsePasswordSelected");
            }
        }

        /// <summary>
        /// Get or Set values to display sampleDoc or not
        /// </summary>
        public bool CkbDisplaySampleSelected
        {
            get
            {
                // No backing field: the getter reads the shared settings, so outside changes to
                // m_bDisplaySampleProfile show up on the next read.
                return Utilities.m_PSCSettings.m_bDisplaySampleProfile;
            }
            set
            {
                // Setting ResetSampleProfileEnabled also recomputes the Save button, so one change
                // here recomputes it twice.
                if (value)
                {
                    this.ResetSampleProfileEnabled = true;
                }
                else
                {
                    this.ResetSampleProfileEnabled = false;
                }
                Utilities.m_PSCSettings.m_bDisplaySampleProfile = value;
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("CkbDisplaySampleSelected");
            }
        }

        /// <summary>
        /// Get or Set values for changing bi-level, half-tone, or grayscale
        /// </summary>
        public bool CkbChangeBinarySelected
        {
            get
            {
                // The checkbox maps directly to m_bIsGrayScale.
                return Utilities.m_PSCSettings.m_bIsGrayScale;
            }
            set
            {
                Utilities.m_PSCSettings.m_bIsGrayScale = value;
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("CkbChangeBinarySelected");
            }
        }

        /// <summary>
        /// Get or Set values for showing confirming message or not
        /// </summary>
        public bool CkbShowconfrmingSelected
        {
            get
            {
                return Utilities.m_PSCSettings.m_bIsShowConfirmingMessage;
            }
            set
            {
                Utilities.m_PSCSettings.m_bIsShowConfirmingMessage = value;
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("CkbShowconfrmingSelected");
            }
        }

        /// <summary>
        /// Get or Set values for showing conpletion window or not
        /// </summary>
        public bool CkbShowSummarySelected
        {
            get
            {
                return Utilities.m_PSCSettings.m_bShowSummary;
            }
            set
            {
                Utilities.m_PSCSettings.m_bShowSummary = value;
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("CkbShowSummarySelected");
            }
        }

        /// <summary>
        /// Admin password
        /// </summary>
        public string AdminPassword
        {
            get
            {
                return this.strAdminPassword;
            }
            set
            {
                strAdminPassword = value;
                // Each assignment copies the value into the settings, in step with the
                // confirmation field below.
                Utilities.m_PSCSettings.m_strAdminPassword = strAdminPassword;
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("AdminPassword");
            }
        }

        /// <summary>
        /// Admin password confirm
        /// </summary>
        public string AdminPasswordConfirm
        {
            get
            {
                return this.strPasswordConfirm;
            }
            set
            {
                this.strPasswordConfirm = value;
                // The confirmation is stored separately from the password in the settings.
                Utilities.m_PSCSettings.m_strAdminPasswordConfirm = strPasswordConfirm;
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("AdminPasswordConfirm");
            }
        }

        /// <summary>
        /// Cover image
        /// </summary>
        public ImageSource GeneralLogoImageSource
        {
            get
            {
                return this.generalLogoImageSource;
            }
            set
            {
                generalLogoImageSource = value;
                base.OnPropertyChanged("GeneralLogoImageSource");
            }
        }

        /// <summary>
        /// Get or Set values for selecting low quality thumbnails or not
        /// </summary>
        public bool? IsCheckLow
        {
            get
            {
                return isCheckLow;
            }
            set
            {
                isCheckLow = value;
                // Radio-style group: only a true value writes the quality, and false or null
                // leaves the setting alone. For example, moving from Low to Medium sets Low to
                // false (no write) and Medium to true (writes MEDIUM), so the order of the two
                // calls does not matter.
                if (isCheckLow == true)
                {
                    Utilities.m_PSCSettings.m_ThumbnailQuality = PSCSettings.IMAGE_QUALITY.LOW;
                }
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("IsCheckLow");
            }
        }

        /// <summary>
        /// Get or Set values for selecting medium quality thumbnails or not
        /// </summary>
        public bool? IsCheckMedium
        {
            get
            {
                return isCheckMedium;
            }
            set
            {
                isCheckMedium = value;
                // Same rule as IsCheckLow: only true writes MEDIUM.
                if (isCheckMedium == true)
                {
                    Utilities.m_PSCSettings.m_ThumbnailQuality = PSCSettings.IMAGE_QUALITY.MEDIUM;
                }
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("IsCheckMedium");
            }
        }

        /// <summary>
        /// Get or Set values for selecting high quality thumbnails or not
        /// </summary>
        public bool? IsCheckHigh
        {
            get
            {
                return isCheckHigh;
            }
            set
            {
                isCheckHigh = value;
                // Same rule: only true writes HIGH.
                if (isCheckHigh == true)
                {
                    Utilities.m_PSCSettings.m_ThumbnailQuality = PSCSettings.IMAGE_QUALITY.HIGH;
                }
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("IsCheckHigh");
            }
        }

        /// <summary>
        /// Get or Set values for selecting Twain driver as scanner driver or not
        /// </summary>
        public bool? IsCheckTwain
        {
            get
            {
                return isCheckTwain;
            }
            set
            {
                isCheckTwain = value;
                // Driver choice follows the same rule as the quality group: only a true value
                // writes TWAIN.
                if (isCheckTwain == true)
                {
                    Utilities.m_PSCSettings.m_DriverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;
                }
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("IsCheckTwain");

            }
        }

        /// <summary>
        /// Get or Set values for selecting ISIS driver as scanner driver or not
        /// </summary>
        public bool? IsCheckIsis
        {
            get
            {
                return isCheckIsis;
            }
            set
            {
                isCheckIsis = value;
                // Only true writes ISIS; unchecking leaves m_DriverType as it was.
                if (isCheckIsis == true)
                {
                    Utilities.m_PSCSettings.m_DriverType = DocumentTypeBean.DRIVER_TYPE.ISIS;
                }
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("IsCheckIsis");

            }
        }

        /// <summary>
        /// Reset sample profile Property With PropertyChange notify
        /// </summary>
        public bool? ResetSampleProfileEnabled
        {
            get
            {
                return this._resetSampleProfileEnabled;
            }
            set
            {
                // Besides notifying, this recomputes the Save button, so the constructor and
                // CkbDisplaySampleSelected both trigger it.
                this._resetSampleProfileEnabled = value;
                this.UpdateToolSaveButtonEnable();
                base.OnPropertyChanged("ResetSampleProfileEnabled");
            }
        }

        /// <summary>
        /// Select max value for master lock
        /// </summary>
        public int MaxDocumentProfileNumber
        {
            get
            {
                return this._maxDocumentProfileNumber;
            }
            set
            {
                this._maxDocumentProfileNumber = value;
                // The limit is written to the settings only under the constructor's local-limit
                // condition. In the remote case it stays a display value only.
                if ((Utilities.m_PSCSettings.m_strStorageSeverAddress.Equals("127.0.0.1") && Utilities.m_PSCSettings.m_bIsMyStorageSever) ||
                    (Utilities.m_PSCSettings.m_strStorageSeverAddress.Equals("localhost") && Utilities.m_PSCSettings.m_bIsMyStorageSever) ||
                    (Utilities.GetPSCProudctType() != PSCLicense.PSCProductType.ALNORIX_CAPTURE))
                {
                    Utilities.m_PSCSettings.m_iMaxDocumentProfileNumber = value;
                }
                // This setter notifies before recomputing the Save button, the reverse of most
                // other setters.
                base.OnPropertyChanged("MaxDocumentProfileNumber");
                this.UpdateToolSaveButtonEnable();
            }
        }

        /// <summary>
        /// Using max document number
        /// </summary>
        public bool IsUsingMaxDocument
        {
            get
            {
                return this._isUsingMaxDocument;
            }
            set
            {
                // Unlike most setters, this one does not recompute the Save button.
                this._isUsingMaxDocument = value;
                base.OnPropertyChanged("IsUsingMaxDocument");
            }
        }

        /// <summary>
        /// using bin sampleDoc name Property With PropertyChange notify
        /// </summary>
        public string SampleBinDocTypeName
        {
            get
            {
                return this._sampleBinDocTypeName;
            }
            set
            {
                // Stores and notifies only; no settings field is written.
                this._sampleBinDocTypeName = value;
                base.OnPropertyChanged("SampleBinDocTypeName");
            }
        }

        /// <summary>
        /// using color sampleDoc name Property With PropertyChange notify
        /// </summary>
        public string SampleColorDocTypeName
        {
            get
            {
                return this._sampleColorDocTypeName;
            }
            set
            {
                this._sampleColorDocTypeName = value;
                base.OnPropertyChanged("SampleColorDocTypeName");
            }
        }

        /// <summary>
        /// using colAuto sampleDoc name Property With PropertyChange notify
        /// </summary>
        public string SampleColAutoDocTypeName
        {
            get
            {
                return this._sampleColAutoDocTypeName;
            }
            set
            {
                this._sampleColAutoDocTypeName = value;
                base.OnPropertyChanged("SampleColAutoDocTypeName");
            }
        }

        #endregion

        #region Function
        /// <summary>
        /// Go to reset sample profile
        /// </summary>
        private void GotoResetSampleProfile()
        {
			MessageBoxResult msgboxResult = MessageBoxResult.None;
			// Nothing happens unless the user answers Yes.
			msgboxResult = Utilities.PSCMessageBox(Strings.ConfirmResetSampleProfileSentence, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
			if (MessageBoxResult.Yes == msgboxResult)
			{
				// Single or enterprise
				if (Utilities.CheckIsSingleMode())
				{
					// Single mode rebuilds the samples in the local work folder. Otherwise the
					// storage server is asked to reset them.
					this.OperSampleDocType();
				}
				else
				{
					try
					{
						StorageProfileFunc.Instance.Init();
						bool ConnectSuccess = false;
						SvcResult res = StorageProfileFunc.Instance.ResetSampleProfile(out ConnectSuccess);
						// A true out flag is handled as a connection failure and shows the
						// connect-error message. Only false goes on to examine res.State.
						if (ConnectSuccess == true)
						{
							Utilities.PSCMessageBox(Strings.MsgFailedConnectStorageServerError, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
						}
						else
						{
							switch (res.State)
							{
								// The server reset the samples: no message.
								case FileState.IDLE:
									break;
								// The server reports the profiles as in use.
								case FileState.BEING_USED:
									Utilities.PSCMessageBox(Strings.MsgConfigEditUsingProfile, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
									break;
								case FileState.MAX_RANGE:
									// The limit is refreshed from the server only when the
									// read-only settings name "localhost" as this machine's own
									// server while the current settings do not. Otherwise the
									// message uses the limit already held.
									if (Utilities.m_PSCReadOnlySettings.m_strStorageSeverAddress.Equals("localhost") && Utilities.m_PSCReadOnlySettings.m_bIsMyStorageSever && (!Utilities.m_PSCSettings.m_bIsMyStorageSever))
									{
										this.MaxDocumentProfileNumber = StorageProfileFunc.Instance.GetMaxDocumentProfileNumber();
									}
									string mesUpper = string.Format(Strings.MsgOverDocumentProfileLimit, this.MaxDocumentProfileNumber.ToString());
									Utilities.PSCMessageBox(mesUpper, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
									break;
								// Any other state is reported as a failed reset.
								default:
									Utilities.PSCMessageBox(Strings.MsgFailedToResetSample, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
									break;
							}
						}
					}
					catch
					{
						// Any exception in this branch, including one from Init, is reported as a
						// connection failure.
						Utilities.PSCMessageBox(Strings.MsgFailedConnectStorageServerError, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
					}
				}
			}
        }

        /// <summary>
        /// Rebuilds the sample profiles in the local work folder. Existing sample entries are
        /// removed from the profile list, the sample files are copied over, fresh entries are
        /// appended, and the list is saved. Paths are joined by plain concatenation, so
        /// Const.SettingFilesDirectory must end with a separator.
        /// </summary>
        public void OperSampleDocType()
        {
            string AppDir = Const.SettingFilesDirectory;
            string SampleDoctypeFolderName = "Sample";
            string StorageFolderName = "Storage";
            string SamplePath = AppDir + SampleDoctypeFolderName;
            string StoragePath = AppDir + StorageFolderName;
            string StorageLogFolder = string.Empty;
            string singleXmlFileNameWithoutExtension = string.Empty;
            string singleProfileNameWithoutExtension = string.Empty;
            string WorkFolder = string.Empty;

            DocumentProfileInfoList oDocProfileList = new DocumentProfileInfoList();
            List<string> xmlFileList = new List<string>();
            int nIndexOfxmlfile = 0;
            List<string> needRemovelist = new List<string>();
            try
            {
                // Get storage folder
                if (Utilities.m_PSCSettings.m_strStorageSeverWorkFolder != "")
                {
                    // A configured storage work folder wins; an empty setting falls back to the
                    // "Storage" folder under the settings directory.
                    WorkFolder = Utilities.m_PSCSettings.m_strStorageSeverWorkFolder;
                }
                else
                {
                    WorkFolder = StoragePath;
                }
                // Check if sample folder is exist
                if (!Directory.Exists(SamplePath))
                {
                    // Without the sample source folder nothing is changed.
                    Utilities.PSCMessageBox(Strings.MsgFailedToResetSample, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    return;
                }
                // Check if work folder exist
                if (!Directory.Exists(WorkFolder))
                {
                    // A missing work folder is created so the copies and the profile list save
                    // below can succeed.
                    DirectoryInfo tempWorkFolder = new DirectoryInfo(WorkFolder);
                    tempWorkFolder.Create();
                }
                // Check if one profilelist file exist
                if (!File.Exists(WorkFolder + "\\" + CommonFunc.PROFILELISTFILENAME))
                {
                    // Create one profilelist file with existing workfolder
                    PSCSettingsManager.Instance.SaveProfileList(oDocProfileList, WorkFolder);
                }
                // Now there must be a profileList
                oDocProfileList = PSCSettingsManager.Instance.LoadProfileList(WorkFolder);
                // xmlFileList mirrors DocumentProfileList index for index, so a position found in
                // one list is valid in the other.
                for (int i = 0; i < oDocProfileList.DocumentProfileList.Count; i++)
                {
                    // get list of files which are in storage (profilelist file) as a list
                    xmlFileList.Add(oDocProfileList.DocumentProfileList[i].m_strDocumentXmlFileName);
                }
                // Cope for 3 sampleDocs
                for (int i = 0; i < Const.DOCTYPE_SAMPLE_XML_LIST.Length; i++)
                {
                    // IndexOf finds the first entry with each sample name, so at most one entry
                    // per sample name is collected.
                    nIndexOfxmlfile = xmlFileList.IndexOf(Const.DOCTYPE_SAMPLE_XML_LIST[i]);
                    if (nIndexOfxmlfile != -1)
                    {
                        needRemovelist.Add(oDocProfileList.DocumentProfileList[nIndexOfxmlfile].m_strDocumentXmlFileName);
                    }
                }
                // The limit reserves 3 slots for the samples. For example, with a limit of 100 and
                // one sample already present, 99 profiles fail (99 > 100 - 3 + 1 = 98). With 98
                // profiles it passes, giving 98 - 1 + 3 = 100 after the rebuild. When 3 samples
                // are already present, the check is skipped.
                if (needRemovelist.Count < 3 && oDocProfileList.DocumentProfileList.Count > MaxDocumentProfileNumber - 3 + needRemovelist.Count)
                {
                    string mesUpper = string.Format(Strings.MsgOverhundredFailedToInit, this.MaxDocumentProfileNumber.ToString());
                    Utilities.PSCMessageBox(mesUpper, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    return;
                }

                foreach (string item in needRemovelist)
                {
                    // Both lists are shortened at the same index to keep them aligned. LastIndexOf
                    // removes the last entry with the name, so if a sample name appears twice, one
                    // copy stays.
                    nIndexOfxmlfile = xmlFileList.LastIndexOf(item);
                    // After delete above we can safely delete three profiles in storage list
                    oDocProfileList.DocumentProfileList.RemoveAt(nIndexOfxmlfile);
                    // After delete above we can safely delete three profiles in storage list
                    xmlFileList.RemoveAt(nIndexOfxmlfile);
                }
                // Each sample's XML and its PNG of the same base name are copied over any existing
                // files. Copies run before the list is saved, so a failing copy leaves earlier
                // files copied but the list unchanged.
                for (int i = 0; i < Const.DOCTYPE_SAMPLE_XML_LIST.Length; i++)
                {
                    singleProfileNameWithoutExtension = Path.GetFileNameWithoutExtension(Const.DOCTYPE_SAMPLE_XML_LIST[i]);
                    // Copy file comes first because it's not enough even if we copy profile list cause this products have own files so we have to copy these 
                    File.Copy(SamplePath + "\\" + Const.DOCTYPE_SAMPLE_XML_LIST[i], WorkFolder + "\\" + Const.DOCTYPE_SAMPLE_XML_LIST[i], true);
                    // Assume those names are not in copied werk folder it's created newly just above so copy them
                    singleXmlFileNameWithoutExtension = Const.DOCTYPE_SAMPLE_XML_LIST[i].Substring(0, Const.DOCTYPE_SAMPLE_XML_LIST[i].Length - 4);
                    // The base name is the XML name minus its last four characters, so each sample
                    // name must end in a four-character extension such as ".xml".
                    File.Copy(SamplePath + "\\" + singleXmlFileNameWithoutExtension + ".png", WorkFolder + "\\" + singleXmlFileNameWithoutExtension + ".png", true);
                }


                for (int i = 0; i < Const.DOCTYPE_SAMPLE_XML_LIST.Length; i++)
                {
                    DocumentProfileInfo tempdocProfileInfo = new DocumentProfileInfo();
                    singleXmlFileNameWithoutExtension = Const.DOCTYPE_SAMPLE_XML_LIST[i].Substring(0, Const.DOCTYPE_SAMPLE_XML_LIST[i].Length - 4);
                    tempdocProfileInfo.m_strDocumentXmlFileName = Const.DOCTYPE_SAMPLE_XML_LIST[i];
                    tempdocProfileInfo.m_strDocumentName = Utilities.GetSampleName(i);
                    tempdocProfileInfo.m_strIconFileName = singleXmlFileNameWithoutExtension + ".png";
                    // Adding i seconds gives each new entry a distinct, increasing time, for
                    // example now, now+1s and now+2s, which keeps the samples in list order.
                    tempdocProfileInfo.m_dtCreateTime = DateTime.UtcNow.AddSeconds(i);
                    tempdocProfileInfo.m_dtModifyTime = DateTime.UtcNow.AddSeconds(i);
                    tempdocProfileInfo.m_strHotKey = CommonFunc.INPUT_NOTHING;
                    // Fresh entries are appended after the user's profiles, not put back at their
                    // old positions.
                    oDocProfileList.DocumentProfileList.Add(tempdocProfileInfo);
                }

                // Saving the list is the last step; any failure before it leaves the saved list
                // unchanged.
                PSCSettingsManager.Instance.SaveProfileList(oDocProfileList, WorkFolder);
                this.UpdateToolSaveButtonEnable();
            }
            catch (Exception)
            {
                // The Save button is recomputed on failure too, before the error is shown.
                this.UpdateToolSaveButtonEnable();
                Utilities.PSCMessageBox(Strings.MsgFailedToResetSample, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
            }
        }

        /// <summary>
        /// Update save and apply button enabled
        /// </summary>
        private void UpdateToolSaveButtonEnable()
        {
            if (view != null)
            {
                // The current enabled state is passed in, and IsDocumentTypeModify returns the new
                // state. With no view attached, nothing is recomputed.
                view.ToolButtonView.SaveButton.IsEnabled = Utilities.IsDocumentTypeModify(view.ToolButtonView.SaveButton.IsEnabled);
            }
        }
        #endregion
    }
}
