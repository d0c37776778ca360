/*
 * Holds the display state of one event row in a settings list: its title, tooltip text, combo-box
 * selection and a list of icon items, each raising change notification when set. The row's view is
 * held weakly, and Index and m_iIndexNumber carry positions without notifying bindings.
 */
using System;
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    /// <summary>
    /// EventItemView ViewModel Class
    /// </summary>
    public class EventItemViewMode : ViewModelBase
    {
        #region Constractor

        /// <summary>
        /// Event毎の表示のViewModeを作る
        /// </summary>
        public EventItemViewMode()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// インデックス
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// View保持用のWeakReference
        /// </summary>
        private WeakReference _viewHolder;
        /// <summary>
        /// Held weakly so the row view model does not keep its view alive; null is returned before
        /// assignment and after collection.
        /// </summary>
        public View.EventItemView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive) return null;
                return _viewHolder.Target as View.EventItemView;
            }
            set
            {
                if (value == null)
                    _viewHolder = null;
                else
                    _viewHolder = new WeakReference(value);
            }
        }

        #endregion
         #region Members
        /// <summary>
        /// Starts at -1; as a public field, its reads and writes bypass change notification.
        /// </summary>
        public int m_iIndexNumber = -1;
        #endregion

        #region LabShowTitle

        /// <summary>
        /// Event毎の表示の文言
        /// </summary>
        private string labShowTitle;
        public string LabShowTitle
        {
            get { return labShowTitle; }
            set
            {
                labShowTitle = value;
                OnPropertyChanged("LabShowTitle");
            }
        }
        #endregion

        #region TextToolTip

        /// <summary>
        /// Event毎の説明文
        /// </summary>
        private string textToolTip = Properties.Strings.SettingDialogEventComboDoNothing;
        /// <summary>
        /// Defaults to the SettingDialogEventComboDoNothing resource string until a caller sets a
        /// different text.
        /// </summary>
        public string TextToolTip
        {
            get { return textToolTip; }
            set
            {
                textToolTip = value;
                OnPropertyChanged("TextToolTip");
            }
        }
        #endregion

        #region ComboBoxSelectedIndex

        /// <summary>
        /// ComboBox 選択状態
        /// </summary>
        private int comboBoxSelectedIndex;
        /// <summary>
        /// Defaults to 0, the first combo-box entry, until a caller sets it.
        /// </summary>
        public int ComboBoxSelectedIndex
        {
            get { return comboBoxSelectedIndex; }
            set
            {
                comboBoxSelectedIndex = value;
                OnPropertyChanged("ComboBoxSelectedIndex");
            }
        }
        #endregion

        #region DocumentProfileScanList

        private ObservableCollection<ViewModel.SettingsUsabilityViewModel.IconData> documentProfileScanList = new ObservableCollection<ViewModel.SettingsUsabilityViewModel.IconData>();
        /// <summary>
        /// Replacing the collection raises PropertyChanged, while adding or removing items is
        /// reported by the ObservableCollection itself, so bindings see both kinds of change.
        /// </summary>
        public ObservableCollection<ViewModel.SettingsUsabilityViewModel.IconData> DocumentProfileScanList
        {
            get { return documentProfileScanList; }
            set
            {
                documentProfileScanList = value;
                OnPropertyChanged("DocumentProfileScanList");
            }
        }
        #endregion
    }
}
