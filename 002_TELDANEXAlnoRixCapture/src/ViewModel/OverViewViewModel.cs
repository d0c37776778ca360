/*
 * Fills the overview dialog with three entries, each a heading and a text, where the text variant
 * depends on whether the Pro edition is running. The do-not-show-again checkbox reads and writes
 * GlobalVariablesModel.settings.m_bOverViewNotShow through CheckModalDialog. The close command
 * sets the dialog's DialogResult to false, and the window title and text direction come from
 * global settings.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class OverViewViewModel : WorkspaceViewModel
    {
        #region Constructor(和初期化)

        /// <summary>
        /// コンストラクタ
        /// ListViewにデータを反映
        /// </summary>
        public OverViewViewModel()
        {
            LoggerPSC.Default.Debug(string.Format("OverViewViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The edition is checked once and then decides all three texts below.
                bool isAlnoRixPro = GlobalVariablesModel.IsPSCProVersion();
                // Assigning through the property writes the current stored value back via
                // CheckModalDialog and raises a change; if settings is null this throws before
                // itemViewModel is created, and the error is logged with the collection left null.
                IsCheckOverView = GlobalVariablesModel.settings.m_bOverViewNotShow;
                // Entries appear in the order they are added: general overview first, then the
                // entries built from OverviewInfo7 and OverviewInfo9.
                itemViewModel = new ObservableCollection<TELDANEX.AlnoRix.Capture.Model.OverViewModel>();
                TELDANEX.AlnoRix.Capture.Model.OverViewModel overViewModel = new TELDANEX.AlnoRix.Capture.Model.OverViewModel();
                overViewModel.OverView1 = Strings.MenuOverviewPSC;
                if (isAlnoRixPro)
                {
                    overViewModel.OverView2 = Strings.OverviewInfo6;
                }
                else
                {
                    overViewModel.OverView2 = Strings.OverviewInfo6_Basic;
                }
                itemViewModel.Add(overViewModel);

                // A fresh model is created for each entry, so the three entries do not share one
                // object.
                overViewModel = new TELDANEX.AlnoRix.Capture.Model.OverViewModel();
                overViewModel.OverView1 = Strings.OverviewInfo7;
                if (isAlnoRixPro)
                {
                    overViewModel.OverView2 = Strings.OverviewInfo8;
                }
                else
                {
                    overViewModel.OverView2 = Strings.OverviewInfo8_Basic;
                }
                itemViewModel.Add(overViewModel);

                overViewModel = new TELDANEX.AlnoRix.Capture.Model.OverViewModel();
                overViewModel.OverView1 = Strings.OverviewInfo9;
                if (isAlnoRixPro)
                {
                    overViewModel.OverView2 = Strings.OverviewInfo10;
                }
                else
                {
                    overViewModel.OverView2 = Strings.OverviewInfo10_Basic;
                }
                itemViewModel.Add(overViewModel);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CloseOverView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("OverViewViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Event

        /// <summary>
        /// Close button's click event
        /// </summary>
        public void CloseOverView()
        {
            LoggerPSC.Default.Debug(string.Format("OverViewViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Setting DialogResult on a modally shown window closes it; if the view has
                // already been collected the resulting exception is logged instead.
                view.DialogResult = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CloseOverView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("OverViewViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Store whether the OverView is shown again
        /// </summary>
        /// <param name="bValue"></param>
        public void CheckModalDialog(bool bValue)
        {
            LoggerPSC.Default.Debug(string.Format("OverViewViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Without loaded settings the choice is not stored anywhere.
                if (GlobalVariablesModel.settings != null)
                {
                    GlobalVariablesModel.settings.m_bOverViewNotShow = bValue;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckModalDialog.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("OverViewViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Property

        #region Main Window Title
        /// <summary>
        /// The title is read once when the view model is created, before the constructor body runs.
        /// </summary>
        public string m_strMainWindowTitle = GlobalVariablesModel.GetWinTitleInfo();
        /// <summary>
        /// Main window title show model name
        /// </summary>
        public string MainWindowTitle
        {
            get { return m_strMainWindowTitle; }

            set { m_strMainWindowTitle = value; OnPropertyChanged("MainWindowTitle"); }
        }

        /// <summary>
        /// Language FlowDirection
        /// </summary>
        public FlowDirection FlowDirec
        {
            get
            {
                // Arabic-style languages get right-to-left layout and every other language gets
                // left-to-right.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    return FlowDirection.RightToLeft;
                }
                else
                {
                    return FlowDirection.LeftToRight;
                }
            }
        }
        #endregion

        public ObservableCollection<TELDANEX.AlnoRix.Capture.Model.OverViewModel> itemViewModel { get; set; }

        #region Over View
        private WeakReference _viewHolder;
        private bool _isCheckOverView = false;
        public OverViewView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as OverViewView;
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
        /// Checkbox
        /// </summary>
        public bool IsCheckOverView
        {
            get
            {
                // The getter reads the shared setting directly, so the checkbox always shows the
                // stored value.
                return GlobalVariablesModel.settings.m_bOverViewNotShow;
            }
            set
            {
                _isCheckOverView = value;
                // Stores the choice in the shared settings first, then raises the change so the
                // checkbox re-reads it.
                CheckModalDialog(value);
                OnPropertyChanged("IsCheckOverView");
            }
        }
        #endregion

        #region Button View Command

        private RelayCommand _Command;//命令变量

        public ICommand CloseOverViewCommand
        {
            get
            {

                // Each read creates a new command that calls CloseOverView.
                _Command = new RelayCommand((param) => this.CloseOverView(), null);
                return _Command;
            }
        }
        #endregion

        #endregion
    }
}
