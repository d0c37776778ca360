/*
 * Edits FTP destination settings in a panel of ConfigDestinatoinSettingView. The constructor
 * copies every field of the given Ftp object into private fields, and the bound properties change
 * only those fields. OkCommand assembles a new Ftp from them and validates it with
 * CheckFtpSettings. If the check passes, it stores the new object as the profile's m_FtpSettings
 * and closes the panel. CancelCommand closes the panel without storing anything. Both commands
 * find the parent view from view, so view must be set before either runs.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Ftp상세설정화이면ViewModel
    /// </summary>
    public class ConfigFtpSettingViewModel : WorkspaceViewModel
    {
        #region Field

        #region  Ftp사용설정
        // Ftp사용설정관련
        private Boolean m_bDoFtpAnonymous; // 사용자설정:true 보안사용자:false
        /// <summary>
        /// Whether the two timeout values are to be applied. The timeouts themselves are kept even
        /// when this is false, and they are still copied into the new Ftp on OK.
        /// </summary>
        private Boolean m_bDoFtpSetUpTimeOut; // Timeout설정
        // Ftp사용자설정관련
        private Int32 m_iFtpPortNumber; // Port번호
        /// <summary>
        /// Timeouts are Int16, so the bound values are limited to the short range.
        /// </summary>
        private Int16 m_sFtpDataTransferTimeOut; // Data전송시Timeout
        private Int16 m_sFtpSessionTimeOut; // Session Timeout
        private string m_strEmailAddresses; // Email주소
        private string m_strFtpFolder; // 폴더명
        private string m_strFtpHostName; // Host네임
        private string m_strFtpPassword; // 패스워드
        private string m_strFtpUserName; // 사용자명
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Copies values instead of keeping usingFtpSettings, so edits here leave that object
        /// untouched. On OK, the profile gets a fresh Ftp in its place rather than a changed one.
        /// </summary>
        public ConfigFtpSettingViewModel(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Ftp usingFtpSettings)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigFtpSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            m_bDoFtpAnonymous = usingFtpSettings.m_bDoFtpAnonymous;
            m_bDoFtpSetUpTimeOut = usingFtpSettings.m_bDoFtpSetUpTimeOut;
            m_iFtpPortNumber = usingFtpSettings.m_iFtpPortNumber;
            m_sFtpDataTransferTimeOut = usingFtpSettings.m_sFtpDataTransferTimeOut;
            m_sFtpSessionTimeOut = usingFtpSettings.m_sFtpSessionTimeOut;
            m_strEmailAddresses = usingFtpSettings.m_strEmailAddresses;
            m_strFtpFolder = usingFtpSettings.m_strFtpFolder;
            m_strFtpHostName = usingFtpSettings.m_strFtpHostName;
            m_strFtpPassword = usingFtpSettings.m_strFtpPassword;
            m_strFtpUserName = usingFtpSettings.m_strFtpUserName;
            LoggerPSC.Default.Debug(String.Format("ConfigFtpSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region Property

        #region handler
        /// <summary>
        /// Weakly held so this view model does not keep its view alive. The getter returns null if
        /// the view was never set or has been collected.
        /// </summary>
        private WeakReference _viewHolder;
        public ConfigFtpSettingView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as ConfigFtpSettingView;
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
        /// <summary>
        /// Parent settings view, reassigned from SearchParentItem by each command just before use.
        /// </summary>
        private WeakReference _viewHolder2;
        public ConfigDestinatoinSettingView confView
        {
            get
            {
                if (_viewHolder2 == null || !_viewHolder2.IsAlive)
                {
                    return null;
                }
                return _viewHolder2.Target as ConfigDestinatoinSettingView;
            }
            set
            {
                if (value == null)
                {
                    _viewHolder2 = null;
                }
                else
                {
                    _viewHolder2 = new WeakReference(value);
                }
            }
        }
        #endregion
        #endregion

        #region Command
        /// <summary>
        /// Both command getters write here: each read creates a new RelayCommand, stores it and
        /// returns it, so the field only holds the last one requested.
        /// </summary>
        private RelayCommand _Command;
        public ICommand OkCommand
        {
            get
            {
                _Command = new RelayCommand(param =>
                    {
                        // A new Ftp is built from the current field values, so the profile's
                        // existing settings are replaced as a whole, and only after validation
                        // succeeds.
                        TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Ftp ftpSetting = new TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Ftp();
                        ftpSetting.m_bDoFtpAnonymous = m_bDoFtpAnonymous;
                        ftpSetting.m_bDoFtpSetUpTimeOut = m_bDoFtpSetUpTimeOut;
                        ftpSetting.m_iFtpPortNumber = m_iFtpPortNumber;
                        ftpSetting.m_sFtpDataTransferTimeOut = m_sFtpDataTransferTimeOut;
                        ftpSetting.m_sFtpSessionTimeOut = m_sFtpSessionTimeOut;
                        ftpSetting.m_strEmailAddresses = m_strEmailAddresses;
                        ftpSetting.m_strFtpFolder = m_strFtpFolder;
                        ftpSetting.m_strFtpHostName = m_strFtpHostName;
                        ftpSetting.m_strFtpPassword = m_strFtpPassword;
                        ftpSetting.m_strFtpUserName = m_strFtpUserName;

                        // When CheckFtpSettings returns false, the command returns before touching
                        // the parent view, so the panel stays open with the edited values.
                        if (!Utilities.Instance.CheckFtpSettings(ftpSetting))
                        {
                            return;
                        }

                        confView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(view);

                        // Assigns the new object to the profile's destination settings; anything
                        // still referring to the previous Ftp object keeps the old values.
                        confView.VM.m_UsingdocumentProfileInfo.DestinationSettings.m_FtpSettings = ftpSetting;
                        confView.VM.ShowFtpSetting = System.Windows.Visibility.Collapsed;
                        confView.VM.BackgroudShow = System.Windows.Visibility.Collapsed;
                        confView.FTPSetting.Children.Clear();
                        confView.VM.SubViewNum = 0;
                    }
                );
                return _Command;
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                // Hides the panel and background and resets SubViewNum to 0 without assigning
                // anything to the profile, so the edits made here are not copied anywhere.
                _Command = new RelayCommand(param =>
                    {
                        confView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(view);
                        confView.VM.ShowFtpSetting = System.Windows.Visibility.Collapsed;
                        confView.VM.BackgroudShow = System.Windows.Visibility.Collapsed;
                        confView.VM.SubViewNum = 0;
                    }
                );
                return _Command;
            }
        }
        #endregion

        #region Function

        /// <summary>
        /// 서버명
        /// </summary>
        public string FtpHostName
        {
            get { return m_strFtpHostName; }
            set
            {
                // Trim removes only space characters, not tabs or other whitespace, and a null
                // value throws before the field is set. Example: "  abc  " is stored as "abc".
                m_strFtpHostName = value.Trim(new char[] { ' ' });
                OnPropertyChanged("FtpHostName");
            }
        }
        /// <summary>
        /// 전송대상폴더
        /// </summary>
        public string FtpFolder
        {
            get { return m_strFtpFolder; }
            set
            {
                m_strFtpFolder = value.Trim(new char[] { ' ' });
                OnPropertyChanged("FtpFolder");
            }
        }
        /// <summary>
        /// 사용자명
        /// </summary>
        public string FtpUserName
        {
            get { return m_strFtpUserName; }
            set
            {
                m_strFtpUserName = value.Trim(new char[] { ' ' });
                OnPropertyChanged("FtpUserName");
            }
        }
        public int FtpPortNumber
        {
            get { return m_iFtpPortNumber; }
            set
            {
                // The port number is stored exactly as given, with no range check in this setter.
                m_iFtpPortNumber = value;
                OnPropertyChanged("FtpPortNumber");
            }
        }
        public string Password
        {
            get { return m_strFtpPassword; }
            set
            {
                // Unlike the text fields around it, the password is not trimmed, so leading or
                // trailing spaces are kept.
                m_strFtpPassword = value;
                OnPropertyChanged("Password");
            }
        }
        /// <summary>
        /// Anonymous설정
        /// </summary>
        public bool DoFtpAnonymous
        {
            get { return m_bDoFtpAnonymous; }
            set
            {
                m_bDoFtpAnonymous = value;
                OnPropertyChanged("DoFtpAnonymous");
            }
        }
        /// <summary>
        /// Email주소
        /// </summary>
        public string MailAddress
        {
            get { return m_strEmailAddresses; }
            set
            {
                // Trimmed of spaces the same way as the host name, folder and user name.
                m_strEmailAddresses = value.Trim(new char[] { ' ' });
                OnPropertyChanged("MailAddress");
            }
        }
        /// <summary>
        /// Timeout설정체크박스
        /// </summary>
        public bool DoFtpSetUpTimeOut
        {
            get { return m_bDoFtpSetUpTimeOut; }
            set
            {
                m_bDoFtpSetUpTimeOut = value;
                OnPropertyChanged("DoFtpSetUpTimeOut");
            }
        }

        /// <summary>
        /// 세션Timeout시간
        /// </summary>
        public short FtpSessionTimeOut
        {
            get { return m_sFtpSessionTimeOut; }
            set
            {
                // Stored as given, and kept even while DoFtpSetUpTimeOut is false.
                m_sFtpSessionTimeOut = value;
                OnPropertyChanged("FtpSessionTimeOut");
            }
        }

        /// <summary>
        /// Data Transfer Time Out시간 
        /// </summary>
        public short FtpDataTransferTimeOut
        {
            get { return m_sFtpDataTransferTimeOut; }
            set
            {
                m_sFtpDataTransferTimeOut = value;
                OnPropertyChanged("FtpDataTransferTimeOut");
            }
        }
        #endregion
    }
}
