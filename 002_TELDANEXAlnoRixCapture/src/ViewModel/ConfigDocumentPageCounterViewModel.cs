/*
 * Edits the document and page counter settings of one FolderAndNameSchema inside a pop-up panel of
 * ConfigDestinatoinSettingView. The constructor copies the schema's flags and turns its four
 * integer values into strings so text boxes can bind to them. After that, the bound properties
 * change only this view model's fields. CounterOkCommand checks the fixed-digit rule, parses the
 * strings back into the schema entry selected by the sharp type, and closes the panel;
 * CounterCancelCommand closes it without writing anything. Both commands find the parent view from
 * view, so view must be set before either runs.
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
    /// Page카운터와Document카운터ViewModel
    /// </summary>
    public class ConfigDocumentPageCounterViewModel : WorkspaceViewModel
    {
        #region Field

        /// <summary>
        /// Selects which entry of the destination's m_FolderAndSchemaSettingList the OK command
        /// writes to, because its numeric enum value is used directly as the list index.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SHARP_TYPE m_sharpType;

        #region Document번호인쇄와Page번호인쇄패널
        private Boolean m_bDigitsFix; // 자리수고정
        private Boolean m_bEditDocumentCounter; // Document카운터의 초기화
        private Boolean m_bEditPageCounter; // Page카운터의 초기화
        private Boolean m_bUpdateDocument; // 갱신Document
        private Boolean m_bUpdatePage; // 갱신Page
        /// <summary>
        /// The four counter numbers are held as strings while editing and are parsed with
        /// Int32.Parse only when OK is pressed, so any text is accepted until then.
        /// </summary>
        private String m_strDcMinDigit;
        private String m_strDocStartValue;
        private String m_strPageStartValue;
        private String m_strPcMinDigit;
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Takes a snapshot of the schema's values into this view model's own fields. The OK
        /// command writes back to the list entry it looks up from the parent view, not to this
        /// parameter.
        /// </summary>
        public ConfigDocumentPageCounterViewModel(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SHARP_TYPE shareType, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.FolderAndNameSchema folderAndNameSchema)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigDocumentPageCounterViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            this.m_sharpType = shareType;
            this.m_bDigitsFix = folderAndNameSchema.m_bDigitsFix;
            this.m_bEditDocumentCounter = folderAndNameSchema.m_bEditDocumentCounter;
            this.m_bEditPageCounter = folderAndNameSchema.m_bEditPageCounter;
            this.m_bUpdateDocument = folderAndNameSchema.m_bUpdateDocument;
            this.m_bUpdatePage = folderAndNameSchema.m_bUpdatePage;
            this.m_strDcMinDigit = folderAndNameSchema.m_iDcMinDigit.ToString();
            this.m_strDocStartValue = folderAndNameSchema.m_iDocStartValue.ToString();
            this.m_strPageStartValue = folderAndNameSchema.m_iPageStartValue.ToString();
            this.m_strPcMinDigit = folderAndNameSchema.m_iPcMinDigit.ToString();
            LoggerPSC.Default.Debug(String.Format("ConfigDocumentPageCounterViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region Property

        #region handler
        /// <summary>
        /// Holds the view weakly so this view model does not keep it alive. The getter returns null
        /// if the view was never set or has been collected, and assigning null clears the holder.
        /// </summary>
        private WeakReference _viewHolder;
        public ConfigDocumentPageCounterView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as ConfigDocumentPageCounterView;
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
        /// Weak reference to the parent settings view. Each command reassigns it just before use,
        /// so it only reflects the most recent lookup.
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


        #region 자리수고정
        // 입력된값

        public string DcStartValue
        {
            get { return m_strDocStartValue; }
            set
            {
                if (m_strDocStartValue != value)
                {
                    m_strDocStartValue = value;
                    OnPropertyChanged("DcStartValue");
                }
            }
        }

        public string DcMinDigit
        {
            get { return m_strDcMinDigit; }
            set
            {
                if (m_strDcMinDigit != value)
                {
                    m_strDcMinDigit = value;
                    OnPropertyChanged("DcMinDigit");
                }
            }
        }

        public string PcStartValue
        {
            get { return m_strPageStartValue; }
            set
            {
                if (m_strPageStartValue != value)
                {
                    m_strPageStartValue = value;
                    OnPropertyChanged("PcStartValue");
                }
            }
        }

        public string PcMinDigit
        {
            get { return m_strPcMinDigit; }
            set
            {
                if (m_strPcMinDigit != value)
                {
                    m_strPcMinDigit = value;
                    OnPropertyChanged("PcMinDigit");
                }
            }
        }
        #endregion

        #region 갱신Document갱신Page
        //갱신Document
        public bool UpdDc
        {
            get { return m_bUpdateDocument; }
            set
            {
                if (m_bUpdateDocument != value)
                {
                    m_bUpdateDocument = value;
                    OnPropertyChanged("UpdDc");
                }
            }
        }
        /// <summary>
        /// Inverse view of the same m_bUpdateDocument flag, for paired bindings: setting UnUpdDc to
        /// true stores false in the flag, so UpdDc then reads false.
        /// </summary>
        public bool UnUpdDc
        {
            get { return !m_bUpdateDocument; }
            set
            {
                m_bUpdateDocument = !value;
                OnPropertyChanged("UnUpdDc");
            }
        }
        //갱신Page
        public bool UpdPage
        {
            get { return m_bUpdatePage; }

            set
            {
                if (m_bUpdatePage != value)
                {
                    m_bUpdatePage = value;
                    OnPropertyChanged("UpdPage");
                }
            }
        }
        /// <summary>
        /// Same inverse pairing as UnUpdDc, over the m_bUpdatePage flag.
        /// </summary>
        public bool UnUpdPage
        {
            get { return !m_bUpdatePage; }
            set
            {
                m_bUpdatePage = !value;
                OnPropertyChanged("UnUpdPage");
            }
        }
        #endregion

        #region Document카운터와페이지카운터
        //Document카운터의 초기화
        public bool EdtDcCounter
        {
            get { return m_bEditDocumentCounter; }
            set
            {
                m_bEditDocumentCounter = value;
                OnPropertyChanged("EdtDcCounter");
            }
        }

        //Page카운터의 초기화
        public bool EdtPgCounter
        {
            get { return m_bEditPageCounter; }
            set
            {
                m_bEditPageCounter = value;
                OnPropertyChanged("EdtPgCounter");
            }
        }

        public bool DigitsFix
        {
            get { return m_bDigitsFix; }
            set
            {
                if (m_bDigitsFix != value)
                {
                    m_bDigitsFix = value;
                    OnPropertyChanged("DigitsFix");
                }
            }
        }

        #endregion

        #endregion

        #region Command
        /// <summary>
        /// Shared by both command getters. Each read of CounterOkCommand or CounterCancelCommand
        /// builds a new RelayCommand, stores it here and returns it, so the field holds whichever
        /// command was requested last.
        /// </summary>
        private RelayCommand _Command;
        public ICommand CounterOkCommand
        {
            get
            {
                _Command = new RelayCommand(param =>
                    {
                        // Fixed-digit rule: with DigitsFix on, the page start value may not have
                        // more characters than the page minimum digit count. Example: PcStartValue
                        // "12345" with PcMinDigit "3" gives 5 > 3, so error SX04039E is shown and
                        // the panel stays open; "123" with "3" passes.
                        if ((m_bDigitsFix && (m_strPageStartValue.Length > Int32.Parse(m_strPcMinDigit))))
                        {
                            Utilities.Instance.ShowConfigErrorMessage("SX04039E", "");
                        }
                        else
                        {
                            // The parent ConfigDestinatoinSettingView is the result of
                            // SearchParentItem for view; its VM holds the profile that receives
                            // the edited values.
                            confView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(view);
                            try
                            {
                                // The entry is changed in place in the profile's list. The cast of
                                // m_sharpType picks its index, so the enum values must line up
                                // with the list order.
                                TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.FolderAndNameSchema folderAndNameSchema = confView.VM.m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList[(int)this.m_sharpType];
                                folderAndNameSchema.m_bDigitsFix = m_bDigitsFix;
                                folderAndNameSchema.m_bEditDocumentCounter = m_bEditDocumentCounter;
                                folderAndNameSchema.m_bEditPageCounter = m_bEditPageCounter;
                                folderAndNameSchema.m_bUpdateDocument = m_bUpdateDocument;
                                folderAndNameSchema.m_bUpdatePage = m_bUpdatePage;
                                // Each Int32.Parse throws on empty or non-numeric text or an
                                // out-of-range number, and the empty catch below absorbs it.
                                // Assignments made before the failing one stay applied and later
                                // ones are skipped. Example: with DcStartValue "abc", the flags
                                // and m_iDcMinDigit are written, while the three remaining numbers
                                // keep their old values.
                                folderAndNameSchema.m_iDcMinDigit = Int32.Parse(m_strDcMinDigit);
                                folderAndNameSchema.m_iDocStartValue = Int32.Parse(m_strDocStartValue);
                                folderAndNameSchema.m_iPageStartValue = Int32.Parse(m_strPageStartValue);
                                folderAndNameSchema.m_iPcMinDigit = Int32.Parse(m_strPcMinDigit);
                            }
                            catch
                            {
                            }
                            // The panel closes after the try block whether or not parsing
                            // succeeded: its children are removed, the panel and background are
                            // collapsed, and SubViewNum goes back to 0.
                            confView.CounterSettings.Children.Clear();
                            confView.VM.ShowCounterSettings = System.Windows.Visibility.Collapsed;
                            confView.VM.BackgroudShow = System.Windows.Visibility.Collapsed;
                            confView.VM.SubViewNum = 0;
                            // The parent then re-evaluates its sharp warning messages and the
                            // enabled state of its save button; the Cancel command does not do
                            // this step.
                            confView.VM.CheckAllSharpWarningMessageShow();
                            confView.VM.UpdateToolSaveButtonEnable();
                        }
                    }
                );
                return _Command;
            }
        }


        public ICommand CounterCancelCommand
        {
            get
            {
                _Command = new RelayCommand(param =>
                    {
                        // Closes the panel the same way as OK but writes nothing to the schema, so
                        // the edits held here are not copied anywhere.
                        confView = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(view);
                        confView.CounterSettings.Children.Clear();
                        confView.VM.ShowCounterSettings = System.Windows.Visibility.Collapsed;
                        confView.VM.BackgroudShow = System.Windows.Visibility.Collapsed;
                        confView.VM.SubViewNum = 0;
                    }
                );
                return _Command;
            }
        }
        #endregion

        #region Method

        #region 종료(처리 없음)
        #endregion

        #endregion

        #region Function
        /// <summary>
        /// 메인 콘텐츠 그리드 폭(프랑스어 스타일에서는 넓게)
        /// </summary>
        public double MainContentGridWidth
        {
            // Returns 758 when the French language style flag is set and 748 otherwise, so the
            // bound grid is 10 units wider in that style.
            get
            {
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bFrenchStyle)
                {
                    return 758;
                }
                else
                {
                    return 748;
                }
            }
        }
        #endregion
    }

}
