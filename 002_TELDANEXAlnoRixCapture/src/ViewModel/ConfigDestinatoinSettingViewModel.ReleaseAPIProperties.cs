/*
 * Holds the bindable properties for the release-API destination: panel visibility, connection
 * inputs, and the library and content-type choices fetched from the service. A change to any
 * connection input (URL, ID, password, Windows authentication) calls cleanReleaseAPIList. Choosing
 * a library stores its URL and then fetches the content types for it. Choosing a content type is
 * checked against the job's saved state and confirmed before the metadata is fetched.
 */
using System;
using System.Linq;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    #region Using Release API
    /// <summary>
    /// Set Release API
    /// </summary>
    public partial class ConfigDestinatoinSettingViewModel : WorkspaceViewModel
    {
        #region Property

        public Visibility ShowReleaseAPIWindowsAuth
        {
            get
            {
                return showReleaseAPIWindowsAuth;
            }
            set
            {
                showReleaseAPIWindowsAuth = value;
                OnPropertyChanged("ShowReleaseAPIWindowsAuth");
            }
        }

        public Visibility ShowReleaseConnect
        {
            get
            {
                return showReleaseConnect;
            }
            set
            {
                showReleaseConnect = value;
                OnPropertyChanged("ShowReleaseConnect");
            }
        }

        /// <summary>
        /// Destination Release API
        /// </summary>
        public bool DestinationReleaseAPI
        {
            get
            {
                // True only while the profile's release target is RELEASEAPI.
                if (LINKING_TYPE.RELEASEAPI != m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                // As with the other destinations, only a true value switches the target, and false
                // leaves it alone.
                if (value)
                {
                    m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo = LINKING_TYPE.RELEASEAPI;
                    if (view != null)
                    {
                        view.CheckUsingBatchFolderIsVisible();
                    }
                    UpdateWizardRelease();
                    CheckFolderPathEnable();
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("DestinationReleaseAPI");
                // ButtonAccessEnable is re-read because it depends on the release-API target and
                // on its access requirement.
                OnPropertyChanged("ButtonAccessEnable");
            }
        }

        public Visibility ShowReleaseAPISetting
        {
            get
            {
                return showReleaseAPISetting;
            }
            set
            {
                showReleaseAPISetting = value;
                OnPropertyChanged("ShowReleaseAPISetting");
            }
        }

        public string StrReleaseAPIOptions
        {
            get
            {
                // Always returns an empty string.
                return string.Empty;
            }
        }

        #region Setting

        public string ReleaseAPIURL
        {
            get
            {
                return m_strRELEASEAPIURL;
            }
            set
            {
                // Only space characters are trimmed. Tabs and other whitespace are kept.
                m_strRELEASEAPIURL = value.Trim(' ');
                // Every change to a connection input is followed by cleanReleaseAPIList.
                cleanReleaseAPIList();
                OnPropertyChanged("ReleaseAPIURL");
            }
        }

        public string ReleaseAPIID
        {
            get
            {
                return m_strRELEASEAPIID;
            }
            set
            {
                m_strRELEASEAPIID = value.Trim(' ');
                cleanReleaseAPIList();
                OnPropertyChanged("ReleaseAPIID");
            }
        }

        public string ReleaseAPIPassword
        {
            get
            {
                return m_strRELEASEAPIPassword;
            }
            set
            {
                // Unlike the URL and ID, the password is stored untrimmed, so leading and trailing
                // spaces count.
                m_strRELEASEAPIPassword = value;
                cleanReleaseAPIList();
                OnPropertyChanged("ReleaseAPIPassword");
            }
        }

        public bool CheckReleaseAPIWindowsAuth
        {
            get
            {
                return m_bRELEASEAPIWindowsAuth;
            }
            set
            {
                m_bRELEASEAPIWindowsAuth = value;
                // The ID field is enabled only when Windows authentication is off.
                ReleaseAPIIDIsEnabled = !value;
                cleanReleaseAPIList();
                OnPropertyChanged("CheckReleaseAPIWindowsAuth");
            }
        }

        public bool ReleaseAPIIDIsEnabled
        {
            get
            {
                return releaseAPIIDIsEnabled;
            }
            set
            {
                releaseAPIIDIsEnabled = value;
                OnPropertyChanged("ReleaseAPIIDIsEnabled");
            }
        }

        public ObservableCollection<string> strReleaseAPILibraryList
        {
            get
            {
                return _RELEASEAPILibraryList;
            }
            set
            {
                // A null value keeps the current list, but the notification is still raised.
                if (value != null && value.Count >= 0)
                {
                    _RELEASEAPILibraryList = value;
                }
                OnPropertyChanged("strReleaseAPILibraryList");
            }
        }

        public int iReleaseAPILibraryindex
        {
            get
            {
                return _iRELEASEAPILibraryIndex;
            }
            set
            {
                _iRELEASEAPILibraryIndex = value;
                // An index outside the list clears the stored library URL and returns without
                // raising a notification. For example, -1 when the combo is emptied.
                if (value < 0 || value >= strReleaseAPILibraryList.Count)
                {
                    m_strRELEASEAPILibraryUrl = string.Empty;
                    return;
                }
                else
                {
                    // The URL is stored and set before the content types are fetched, so the
                    // lookup follows the newly chosen library.
                    m_strRELEASEAPILibraryUrl = strReleaseAPILibraryList[_iRELEASEAPILibraryIndex];
                    SetReleaseAPILibrary();
                    GetReleaseAPIContentsTypeList();
                }
                OnPropertyChanged("iReleaseAPILibraryindex");
            }
        }

        public ObservableCollection<string> strReleaseAPIContentsTypeList
        {
            get
            {
                return _ReleaseAPIContentsTypeList;
            }
            set
            {
                if (value != null && value.Count >= 0)
                {
                    _ReleaseAPIContentsTypeList = value;
                }
                OnPropertyChanged("strReleaseAPIContentsTypeList");
            }
        }

        public int iReleaseAPIContentsTypeIndex
        {
            get
            {
                return _iRELEASEAPIContentsTypeIndex;
            }
            set
            {
                // Keeps the previous index so that a refused or declined change can be reverted.
                int iTempIndex = _iRELEASEAPIContentsTypeIndex;
                _iRELEASEAPIContentsTypeIndex = value;
                // Outside the list, the stored content type is cleared and the setter returns
                // without raising a notification.
                if (value < 0 || value >= strReleaseAPIContentsTypeList.Count)
                {
                    m_strRELEASEAPIContentsType = string.Empty;
                    return;
                }
                else
                {
                    // The first in-range assignment only arms m_ReleaseAPISelectionChangedType. It
                    // does not store the content type or fetch metadata. Later assignments go
                    // through the checks below.
                    if (m_ReleaseAPISelectionChangedType)
                    {
                        // Once the job has been saved, the content type may not change: an error
                        // is shown and the old index is restored.
                        if (m_bIsJobSaved)
                        {
                            Utilities.Instance.PSCMessageBox(Strings.MsgCannotChgSharepoint, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            _iRELEASEAPIContentsTypeIndex = iTempIndex;
                            // Tells the view the combo's change was rejected.
                            view.bIscomboContentsReleaseAPIUnChanged = true;
                        }
                        else
                        {
                            // For an unsaved job, the user must confirm before the content type
                            // and its metadata are synchronised.
                            MessageBoxResult result = Utilities.Instance.PSCMessageBox(Strings.MsgConfirmSyncSharePoint, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo, null);

                            if (result == MessageBoxResult.Yes)
                            {
                                // The name is stored and set before GetReleaseAPIMetaDataList so
                                // the metadata follows the chosen content type.
                                m_strRELEASEAPIContentsType = strReleaseAPIContentsTypeList[_iRELEASEAPIContentsTypeIndex];
                                SetReleaseAPIContentsTypeList();
                                GetReleaseAPIMetaDataList();
                            }
                            else
                            {
                                // Declining restores the previous index. The notification below
                                // then pushes it back to the combo.
                                _iRELEASEAPIContentsTypeIndex = iTempIndex;
                                view.bIscomboContentsReleaseAPIUnChanged = true;
                            }
                        }
                    }
                    else
                    {
                        m_ReleaseAPISelectionChangedType = true;
                    }


                }
                OnPropertyChanged("iReleaseAPIContentsTypeIndex");
            }
        }

        #endregion

        #endregion

    }
    #endregion
}
