/*
 * Edits PDF and JPEG output options for a profile in a panel of ConfigDestinatoinSettingView. The
 * constructor copies the PdfJpegOption values into fields, and the bound properties change only
 * those fields. OkCommand writes them back into the profile's existing PdfJpegOptionSettings
 * object, then closes the panel. When both password flags are on, OK first rejects an empty
 * password or confirmation, then a mismatch, then any character that is not an ASCII letter or
 * digit. Each rejection shows one error and leaves the panel open. CancelCommand closes the panel
 * without writing back, and view must be set before either command runs.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Controls;
using System.Text.RegularExpressions;

using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Pdf/Jpeg상세설정화이면ViewModel
    /// </summary>
    public class ConfigPdfJpegOptionViewModel : WorkspaceViewModel
    {
        #region Field

        #region Pdf/Jpeg
        // PDF/JPEG저장설정

        private Boolean m_bAddPasswdToOpen; 
        private Boolean m_bColorHighCompression; 
        private Boolean m_bOcrOnlyTopPage; 
        private Boolean m_bSavePasswdToOpen; 
        /// <summary>
        /// Public, so it can also be reached directly as a field; CheckOCR reads and writes this
        /// same value.
        /// </summary>
        public Boolean m_bSearchablePDF; 
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.JPEG_QUALITY m_JpegQuality; 
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PDF_IMAGE_QUALITY m_PdfImageQuality;
        /// <summary>
        /// A public field with no bound property in this class; OK copies back whatever value it
        /// holds.
        /// </summary>
        public TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.LANG_ID_TYPE m_SearchablePDFLanguage; 
        private String m_strPasswdToOpen;

        /// <summary>
        /// Holds the first character that failed the password check, which OkCommand reads to fill
        /// in the error message. It starts as a space and keeps its last value between checks.
        /// </summary>
        private char cIllegal = ' ';
        private String m_strPasswordConfirm;
        #endregion
        #endregion

        #region Constructor
        public ConfigPdfJpegOptionViewModel(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PdfJpegOption pdfJpegOption)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigPdfJpegOptionViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            this.m_bAddPasswdToOpen = pdfJpegOption.m_bAddPasswdToOpen;
            this.m_bColorHighCompression = pdfJpegOption.m_bColorHighCompression;
            this.m_bOcrOnlyTopPage = pdfJpegOption.m_bOcrOnlyTopPage;
            this.m_bSavePasswdToOpen = pdfJpegOption.m_bSavePasswdToOpen;
            this.m_bSearchablePDF = pdfJpegOption.m_bSearchablePDF;
            this.m_JpegQuality = pdfJpegOption.m_JpegQuality;
            this.m_PdfImageQuality = pdfJpegOption.m_PdfImageQuality;
            this.m_SearchablePDFLanguage = pdfJpegOption.m_SearchablePDFLanguage;
            this.m_strPasswdToOpen = pdfJpegOption.m_strPasswdToOpen;
            // The confirmation starts equal to the stored password, so an unchanged saved password
            // passes the match check without being typed again.
            this.m_strPasswordConfirm = this.m_strPasswdToOpen;
            LoggerPSC.Default.Debug(String.Format("ConfigPdfJpegOptionViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region Property

        #region handler
        /// <summary>
        /// Weakly held so this view model does not keep its view alive; the getter returns null
        /// after collection.
        /// </summary>
        private WeakReference _viewHolder;
        public ConfigPdfJpegOptionView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as ConfigPdfJpegOptionView;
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
        /// Parent settings view, reassigned by each command just before use.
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

        #region 고압축설정
        public bool CheckHighCompression
        {
            get { return m_bColorHighCompression; }
            set
            {
                m_bColorHighCompression = value;
                OnPropertyChanged("CheckHighCompression");
            }
        }
        #endregion
        #region OCR설정
        public bool CheckOCR
        {
            get { return m_bSearchablePDF; }
            set
            {
                m_bSearchablePDF = value;
                OnPropertyChanged("CheckOCR");
            }
        }
        public bool Checkfirstpagesearchable
        {
            get { return m_bOcrOnlyTopPage; }
            set
            {
                m_bOcrOnlyTopPage = value;
                OnPropertyChanged("Checkfirstpagesearchable");
            }
        }
        #endregion

        #region 암호저장
        public bool CheckPassword
        {
            get { return m_bAddPasswdToOpen; }
            set
            {
                m_bAddPasswdToOpen = value;
                OnPropertyChanged("CheckPassword");
                // EnabledPassword depends on this flag, so its change is announced too, which lets
                // bindings on the password boxes re-evaluate.
                OnPropertyChanged("EnabledPassword");
            }
        }
        #endregion

        #region 암호고정
        public bool CheckFixPassword
        {
            get { return m_bSavePasswdToOpen; }
            set
            {
                m_bSavePasswdToOpen = value;
                OnPropertyChanged("CheckFixPassword");
                // Same reason as in CheckPassword: EnabledPassword also depends on this flag.
                OnPropertyChanged("EnabledPassword");
            }
        }
        #endregion

        #region 패스워드
        public string Password
        {
            get { return m_strPasswdToOpen; }
            set
            {
                m_strPasswdToOpen = value;
                OnPropertyChanged("Password");
            }
        }
        #endregion
        #region 패스워드(확인용)
        public string PasswordConfirm
        {
            get { return m_strPasswordConfirm; }
            set
            {
                m_strPasswordConfirm = value;
                OnPropertyChanged("PasswordConfirm");
            }
        }
        #endregion
        #region 비활성설정(패스워드)
        /// <summary>
        /// True only when both CheckFixPassword and CheckPassword are on. It has no setter and is
        /// refreshed through the notifications those two properties raise. Example: password on and
        /// fix off gives false, so OK skips every password check.
        /// </summary>
        public bool EnabledPassword
        {
            get { return (CheckFixPassword && CheckPassword); }
        }

        #endregion
        #region 슬라이드바설정
        //Jpeg
        public int JpegSliderValue
        {
            // The slider value is the enum's numeric value. The setter casts any int back to
            // JPEG_QUALITY without checking that it names a defined member, so the slider range
            // must match the enum.
            get { return (int)m_JpegQuality; }
            set
            {
                m_JpegQuality = (TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.JPEG_QUALITY)value;
                OnPropertyChanged("JpegSliderValue");
            }
        }
        //Pdf
        public int PdfSliderValue
        {
            get { return (int)m_PdfImageQuality; }
            set
            {
                // Same int-to-enum mapping as JpegSliderValue, for PDF_IMAGE_QUALITY.
                m_PdfImageQuality = (TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PDF_IMAGE_QUALITY)value;
                OnPropertyChanged("PdfSliderValue");
            }
        }
        #endregion
        #endregion

        #region Command
        /// <summary>
        /// Shared by both command getters; each read builds a new RelayCommand, stores it here and
        /// returns it.
        /// </summary>
        private RelayCommand _Command;

        #region
        /// <summary>
        /// Returns true when every password character on its own matches ^[A-Za-z0-9]+$, meaning
        /// each is an ASCII letter or digit. At the first character that fails, it stores that
        /// character in cIllegal and returns false. Example: "ab_1" stops at '_' and returns false,
        /// while "ab12" returns true. An empty password returns true because the loop never runs. A
        /// null password throws inside the try and returns false without changing cIllegal.
        /// </summary>
        private bool IsPwdIllegal()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigPdfJpegOptionViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {

                Regex r = new Regex(@"^[A-Za-z0-9]+$");
                foreach (char c in this.m_strPasswdToOpen)
                {
                    if (!r.IsMatch(c.ToString()))
                    {
                        cIllegal = c;
                        LoggerPSC.Default.Debug(String.Format("ConfigPdfJpegOptionViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                LoggerPSC.Default.Debug(String.Format("ConfigPdfJpegOptionViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return false;
            }
            LoggerPSC.Default.Debug(String.Format("ConfigPdfJpegOptionViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return true;
        }

        #endregion

        public ICommand OkCommand
        {
            get
            {
                _Command = new RelayCommand(param =>
                    {
                        if (EnabledPassword)
                        {
                            // The checks run in this order, and each failure shows one message and
                            // returns, so only the first problem is reported.
                            if (m_strPasswdToOpen == string.Empty || m_strPasswordConfirm == string.Empty)
                            {
                                string message = Strings.MsgPdfPasswdEmpty;
                                Util.Utilities.Instance.PSCMessageBox(message, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, null);
                                return;
                            }
                            // Ordinal string comparison, so case and every character must match
                            // exactly.
                            if (m_strPasswdToOpen != m_strPasswordConfirm)
                            {
                                string message = Strings.MsgPasswordNotSame;
                                Util.Utilities.Instance.PSCMessageBox(message, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, null);
                                return;
                            }
                            if(!IsPwdIllegal())
                            {
                                string message = Strings.MsgPasswordIllegal;
                                // Replaces the first assignment with the formatted text, filling
                                // in the offending character; the "" + turns the char into a
                                // string.
                                message = String.Format(Strings.MsgPasswordIllegal, "" + cIllegal);
                                Util.Utilities.Instance.PSCMessageBox(message, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK, null);
                                return;
                            }
                        }

                        // The parent view is the result of SearchParentItem for view; its VM holds
                        // the profile being edited.
                        confView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(view);

                        // Values are written into the profile's existing PdfJpegOptionSettings
                        // object in place. PasswordConfirm is not stored, and the password is
                        // stored even when the password flags are off.
                        confView.VM.m_UsingdocumentProfileInfo.PdfJpegOptionSettings.m_bAddPasswdToOpen = m_bAddPasswdToOpen;
                        confView.VM.m_UsingdocumentProfileInfo.PdfJpegOptionSettings.m_bColorHighCompression = m_bColorHighCompression;
                        confView.VM.m_UsingdocumentProfileInfo.PdfJpegOptionSettings.m_bOcrOnlyTopPage = m_bOcrOnlyTopPage;
                        confView.VM.m_UsingdocumentProfileInfo.PdfJpegOptionSettings.m_bSavePasswdToOpen = m_bSavePasswdToOpen;
                        confView.VM.m_UsingdocumentProfileInfo.PdfJpegOptionSettings.m_bSearchablePDF = m_bSearchablePDF;
                        confView.VM.m_UsingdocumentProfileInfo.PdfJpegOptionSettings.m_JpegQuality = this.m_JpegQuality;
                        confView.VM.m_UsingdocumentProfileInfo.PdfJpegOptionSettings.m_PdfImageQuality = this.m_PdfImageQuality;
                        confView.VM.m_UsingdocumentProfileInfo.PdfJpegOptionSettings.m_SearchablePDFLanguage = m_SearchablePDFLanguage;
                        confView.VM.m_UsingdocumentProfileInfo.PdfJpegOptionSettings.m_strPasswdToOpen = m_strPasswdToOpen;
                        // Closes the panel: it is hidden along with the background, its children
                        // are removed, and SubViewNum is reset to 0.
                        confView.VM.ShowPdfJpegOption = System.Windows.Visibility.Collapsed;
                        confView.VM.BackgroudShow = System.Windows.Visibility.Collapsed;
                        confView.PdfJpegOption.Children.Clear();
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
                _Command = new RelayCommand(param =>
                    {
                        // Runs the same closing steps as OK without writing any option, so the
                        // profile keeps its previous values.
                        confView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(view);
                        confView.VM.ShowPdfJpegOption = System.Windows.Visibility.Collapsed;
                        confView.VM.BackgroudShow = System.Windows.Visibility.Collapsed;
                        confView.PdfJpegOption.Children.Clear();
                        confView.VM.SubViewNum = 0;
                    }
                );
                return _Command;
            }
        }
        #endregion
        #region Function
        #endregion
 
    }
}
