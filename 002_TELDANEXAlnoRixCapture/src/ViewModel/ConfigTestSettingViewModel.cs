/*
 * Holds a working and a read-only copy of a document type profile for the config test screen,
 * along with the config mode and the saved or modified flags, and turns them into one scan button
 * panel model. The constructor copies its arguments into the public fields and publishes several
 * of them to static GlobalVariablesModel members, so other code reading those statics sees the
 * latest instance's profile. SetScanButton builds a fresh ScanDocItemViewModel from the working
 * profile and calls SetIconData, which picks the icon file location by config mode. The view is
 * held only through a weak reference, so this view model does not keep it alive.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Reflection;
using log4net;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ConfigTestSettingViewModel.
    /// </summary>
    public class ConfigTestSettingViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Document profile info.
        /// </summary>
        public DocumentTypeBean m_UsingdocumentProfileInfo;
        /// <summary>
        /// Document profile info.
        /// </summary>
        public DocumentTypeBean m_ReadOnlydocumentProfile;

        /// <summary>
        /// save and register
        /// </summary>
        public CommonFunc.CONFIG_MODE m_ConfigMode;

        /// <summary>
        /// m_bIsDocumentTypeModify
        /// </summary>
        public bool m_bIsDocumentTypeModify;

        /// <summary>
        /// m_bIsDocumentSaved
        /// </summary>
        public bool m_bIsDocumentSaved;

        /// <summary>
        /// m_bIsJobSaved
        /// </summary>
        public bool m_bIsJobSaved;

        /// <summary>
        /// m_bIsEditDriverProfile
        /// </summary>
        public bool m_bIsEditDriverProfile;

        /// <summary>
        /// Weak handle to the view; null when no view has been assigned or it was cleared.
        /// </summary>
        private WeakReference _viewHolder;
        /// <summary>
        /// Backing field for DocumentTypePanelVM, replaced as a whole on each SetScanButton call.
        /// </summary>
        private ScanDocItemViewModel _docTypePanelVM;

        #region WeakView
        /// <summary>
        /// Gets or sets ConfigTestSetting View
        /// </summary>
        public ConfigTestSettingView view
        {
            get 
            {
                // No view is reported both when none was set and when the garbage collector has
                // already reclaimed it.
                if (null == _viewHolder || false == _viewHolder.IsAlive)
                {
                    return null;
                }
                // The target can still be collected between the IsAlive check and this read, in
                // which case Target is null and null is returned.
                return _viewHolder.Target as ConfigTestSettingView;
            }
            set 
            {
                // Assigning null drops the holder entirely, so the getter then takes the early
                // null path.
                if (null == value) _viewHolder = null;
                else _viewHolder = new WeakReference(value);
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the DocumentTypePanelVM.
        /// </summary>
        public ScanDocItemViewModel DocumentTypePanelVM
        {
            get { return _docTypePanelVM; }
            set
            {
                _docTypePanelVM = value;
                // Raises the change notification so a bound view sees the newly built panel
                // object.
                OnPropertyChanged("DocumentTypePanelVM");
            }
        }
        /// <summary>
        /// ConfigTestSettingViewModel constructor
        /// </summary>
        /// <param name="ReadOnlydocumentProfile">ReadOnlydocumentProfile</param>
        /// <param name="UsingdocumentProfileInfo">Document profile info</param>
        /// <param name="configMode">save and register</param>
        /// <param name="isDocumentTypeModify">isDocumentTypeModify</param>
        /// <param name="isDocumentSaved">isDocumentSaved</param>
        /// <param name="isJobSaved">isJobSaved</param>
        /// <param name="isEditDriverProfile">isEditDriverProfile</param>
        public ConfigTestSettingViewModel(DocumentTypeBean ReadOnlydocumentProfile, DocumentTypeBean UsingdocumentProfileInfo, CommonFunc.CONFIG_MODE configMode, bool isDocumentTypeModify, bool isDocumentSaved, bool isJobSaved, bool isEditDriverProfile)
        {
            LoggerPSC.Default.Debug(string.Format("ReadOnlydocumentProfile.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // If either profile is null, construction stops here: all fields keep their defaults
            // (null, false) and nothing is published to GlobalVariablesModel.
            if (ReadOnlydocumentProfile == null || UsingdocumentProfileInfo == null)
            {
                return;
            }

            m_UsingdocumentProfileInfo = UsingdocumentProfileInfo;
            m_ReadOnlydocumentProfile = ReadOnlydocumentProfile;
            m_ConfigMode = configMode;
            m_bIsDocumentTypeModify = isDocumentTypeModify;
            m_bIsDocumentSaved = isDocumentSaved;

            // The job-saved state is looked up from the profile's XML name only in EDIT mode when
            // the caller passed false. A passed true is kept in any mode. For example, EDIT with
            // false runs the check, while ADD with false stays false.
            if (isJobSaved == false && configMode == CommonFunc.CONFIG_MODE.EDIT)
            {
                m_bIsJobSaved = Utilities.Instance.CheckIsJobSave(m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName);
            }
            else
            {
                m_bIsJobSaved = isJobSaved;
            }

            m_bIsEditDriverProfile = isEditDriverProfile;

            // These statics are overwritten by every instance that passes the null check, so they
            // reflect the most recently constructed view model.
            GlobalVariablesModel.m_configTestLinkUpWithPrinter = m_UsingdocumentProfileInfo.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter;
            GlobalVariablesModel.documentTypeBean = m_UsingdocumentProfileInfo;
            GlobalVariablesModel.configTestDocumentTypeBeanReadOnly = m_ReadOnlydocumentProfile;
            GlobalVariablesModel.configTestConfigMode = m_ConfigMode;

            LoggerPSC.Default.Debug(string.Format("ReadOnlydocumentProfile.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Format the document icon.
        /// </summary>
        private BitmapImage SetIconData()
        {
            LoggerPSC.Default.Debug(string.Format("ReadOnlydocumentProfile.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Starts as an empty image. It is returned unchanged when the mode matches none of the
            // three branches or when a load throws before the assignment.
            BitmapImage bitmapImage = new BitmapImage();
            try
            {
                if (m_ConfigMode == CommonFunc.CONFIG_MODE.ADD)
                {
                    if (m_UsingdocumentProfileInfo.m_strIconList.Count > 0)
                    {
                        try
                        {
                            // An empty display name is filled with the first listed icon. This
                            // writes back into the profile, so the choice persists after this
                            // call.
                            if (m_UsingdocumentProfileInfo.m_strDisplayIconName.Equals(string.Empty))
                            {
                                m_UsingdocumentProfileInfo.m_strDisplayIconName = m_UsingdocumentProfileInfo.m_strIconList[0];
                            }
                            // The folder and file name are joined by string concatenation rather
                            // than Path.Combine.
                            bitmapImage = Utilities.GetBitmapIconImageData(CommonFunc.SettingFilesIconPath + m_UsingdocumentProfileInfo.m_strDisplayIconName);
                        }
                        catch (System.Exception)
                        {
                            // This inner catch swallows load failures in ADD mode, keeping the
                            // empty image and writing only a debug line instead of the outer error
                            // log.
                            LoggerPSC.Default.Debug(string.Format("ConfigNameSettingViewModel Error"));
                        }
                    }
                    else
                    {
                        // ADD mode with an empty icon list yields null rather than an empty image.
                        bitmapImage = null;
                    }
                }
                else if (m_ConfigMode == CommonFunc.CONFIG_MODE.CLONE)
                {
                    // CLONE prefers an icon copy in the profile folder and falls back to the
                    // shared settings icon folder when no such file exists.
                    String strPath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), m_UsingdocumentProfileInfo.m_strDisplayIconName);
                    if ( File.Exists( strPath ) )
                    {
                        bitmapImage = Utilities.GetBitmapIconImageData(strPath);
                    }
                    else
                    {
                        bitmapImage = Utilities.GetBitmapIconImageData(CommonFunc.SettingFilesIconPath + m_UsingdocumentProfileInfo.m_strDisplayIconName);
                    }
                }
                else if (m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
                {
                    // In EDIT mode, an icon name unchanged from the read-only copy loads from the
                    // profile folder, with no existence check. A changed name loads from the
                    // settings icon folder. For example, "a.png" in both copies reads from the
                    // profile folder.
                    if (m_UsingdocumentProfileInfo.m_strDisplayIconName == m_ReadOnlydocumentProfile.m_strDisplayIconName)
                    {
                        bitmapImage = Utilities.GetBitmapIconImageData(Path.Combine(GlobalVariablesModel.GetProfileFolder(), m_UsingdocumentProfileInfo.m_strDisplayIconName));
                    }
                    else
                    {
                        bitmapImage = Utilities.GetBitmapIconImageData(CommonFunc.SettingFilesIconPath + m_UsingdocumentProfileInfo.m_strDisplayIconName);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("SetIconData.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ReadOnlydocumentProfile.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bitmapImage;
        }

        /// <summary>
        /// Set Scan button date.
        /// </summary>
        public void SetScanButton()
        {
            LoggerPSC.Default.Debug(string.Format("ReadOnlydocumentProfile.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Each call builds a new panel model; the property setter raises the change
                // notification for it.
                DocumentTypePanelVM = new ScanDocItemViewModel();
                DocumentTypePanelVM.AnimationVisibility = false;
                DocumentTypePanelVM.NoImageVisibilty = Visibility.Hidden;
                // This placeholder name is replaced further down by the profile's document type
                // name once the other fields are set.
                DocumentTypePanelVM.DocumentImageName = Strings.ConfigNameNewDocType;
                // The hotkey is shown, bracketed, only when the profile has a non-empty hotkey
                // string; otherwise the panel keeps its default.
                if (m_UsingdocumentProfileInfo.m_strHotKey != string.Empty)
                {
                    DocumentTypePanelVM.DocumentHotkey = Utilities.BracketString(Utilities.Instance.HotKeyToString(m_UsingdocumentProfileInfo.m_strHotKey));
                }

                DocumentTypePanelVM.DocumentImage = SetIconData();
                DocumentTypePanelVM.DocumentDescription = m_UsingdocumentProfileInfo.m_strDescComment;
                DocumentTypePanelVM.DocumentImageName = m_UsingdocumentProfileInfo.m_strDocumentTypeName;
                // Back-reference that lets the panel model reach this view model.
                DocumentTypePanelVM.configTestSettingViewModel = this;
                DocumentTypePanelVM.ToolTipIsEnabled = false;
                // The priority indicator is shown for every priority value other than NORMAL.
                if (m_UsingdocumentProfileInfo.m_ProfilePriority == DocumentTypeBean.PROFILE_PRIORITY.NORMAL)
                {
                    DocumentTypePanelVM.ProfilePriorityVisbility = false;
                }
                else
                {
                    DocumentTypePanelVM.ProfilePriorityVisbility = true;
                }
                DocumentTypePanelVM.NoImageVisibilty = Visibility.Hidden;
            }
            catch (System.Exception ex)
            {
                // Any failure is logged and swallowed. DocumentTypePanelVM keeps whatever was
                // assigned before the exception.
                LoggerPSC.Default.Error(string.Format("SetScanButton.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ReadOnlydocumentProfile.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
