/*
 * Backs the batch counter sub-panel, where the start value and minimum digit count are edited as
 * text. The constructor seeds both strings from a BatchNameSchema. The OK command finds the
 * enclosing ConfigNameSettingView by walking up from the bound view, parses both strings into that
 * parent's batch name settings, then clears and hides the sub-panel. Cancel closes the panel the
 * same way without writing anything back. The view property must be set before either command
 * runs, because the parent search starts from it.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using System.Windows;
using System.Windows.Input;
using System;


namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// バッチ連番 の ビューモデル
    /// </summary>  
    public class ConfigBatchCounterViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// ビューホルダー
        /// </summary>
        private WeakReference _viewHolder;

        /// <summary>
        /// ビューホルダー
        /// </summary>
        private WeakReference _viewHolder2;

        /// <summary>
        /// コマンド
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// ビュー 設定
        /// </summary>
        public ConfigBatchCounterView view
        {
            get
            {
                // Returns null when the view was never set, was set to null, or has since been
                // garbage collected.
                if (_viewHolder == null || _viewHolder.IsAlive == false)
                {
                    return null;
                }
                else
                {
                    // The `as` cast also yields null if the stored target is not a
                    // ConfigBatchCounterView.
                    return _viewHolder.Target as ConfigBatchCounterView;
                }
            }
            set
            {
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    // The view is held weakly, so this view model does not keep the view alive on
                    // its own.
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// ビュー 設定
        /// </summary>
        public ConfigNameSettingView confView
        {
            get
            {
                if (_viewHolder2 == null || _viewHolder2.IsAlive == false)
                {
                    return null;
                }
                else
                {
                    return _viewHolder2.Target as ConfigNameSettingView;
                }
            }
            set
            {
                if (value == null)
                {
                    _viewHolder2 = null;
                }
                else
                {
                    // Each command overwrites this holder with the result of its parent search, so
                    // it reflects the most recent lookup.
                    _viewHolder2 = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// バッチ連番開始値
        /// </summary>
        String _strBatchCounterStartVal;

        /// <summary>
        /// バッチ連番開始値設定用プロパティ
        /// </summary>
        public String BatchCounterStartVal
        {
            get
            {
                return _strBatchCounterStartVal;
            }
            set
            {
                // String comparison is by value, so assigning identical text raises no
                // PropertyChanged notification.
                if (_strBatchCounterStartVal != value)
                {
                    _strBatchCounterStartVal = value;
                    base.OnPropertyChanged("BatchCounterStartVal");
                }
            }
        }

        /// <summary>
        /// バッチ連番最小桁数
        /// </summary>
        String _strBatchCounterMinDigit;

        /// <summary>
        /// バッチ連番最小桁数設定用プロパティ
        /// </summary>
        public String BatchCounterMinDigit
        {
            get
            {
                return _strBatchCounterMinDigit;
            }
            set
            {
                if (_strBatchCounterMinDigit != value)
                {
                    _strBatchCounterMinDigit = value;
                    base.OnPropertyChanged("BatchCounterMinDigit");
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="batchNameSchema">
        /// バッチ連番設定
        /// </param>
        public ConfigBatchCounterViewModel(BatchNameSchema batchNameSchema)
        {
            // The fields are set directly rather than through the properties, so no change
            // notifications fire during construction.
            _strBatchCounterMinDigit = batchNameSchema.BatchMinDigit.ToString();
            _strBatchCounterStartVal = batchNameSchema.BatchStartValue.ToString();
        }

        /// <summary>
        /// バッチ連番Okボタン コマンド
        /// </summary>
        public ICommand CounterOkCommand
        {
            get
            {
                // Every read of this getter builds a new RelayCommand and overwrites _Command, so
                // the shared field holds whichever command was read last.
                _Command = new RelayCommand(param =>
                {
                    // The lookup starts from the weakly held view, so it depends on that view
                    // still being alive and set.
                    confView = Utilities.SearchParentItem<ConfigNameSettingView>(view);

                    //「開始値」「最小桁数」を「バッチ名称設定情報」に格納する。
                    try
                    {
                        var dateNameSchema = confView.VM.m_UsingdocumentProfileInfo.BatchNameSettings;
                        // int.Parse throws on empty, non-numeric or out-of-range text. If the
                        // start value fails, for example "12a", the minimum digit line is skipped
                        // and both schema values stay unchanged. If only the minimum digit fails,
                        // the new start value has already been stored.
                        dateNameSchema.BatchStartValue = int.Parse(this.BatchCounterStartVal);
                        dateNameSchema.BatchMinDigit = int.Parse(this.BatchCounterMinDigit);
                    }
                    catch
                    {
                        // 編集そのものは発生不可能の想定
                    }
                                        
                    // Removing the children takes the counter panel out of the parent's container;
                    // this runs whether or not parsing succeeded.
                    confView.CounterSettings.Children.Clear();

                    // These three assignments return the parent to its state with no sub-view
                    // shown.
                    confView.VM.ShowCounterSettings = Visibility.Collapsed;
                    confView.VM.BackgroudShow = Visibility.Collapsed;
                    confView.VM.SubViewNum = 0;
                });
                return _Command;
            }
        }

        /// <summary>
        /// バッチ連番Cancelボタン コマンド
        /// </summary>
        public ICommand CounterCancelCommand
        {
            get
            {
                _Command = new RelayCommand(param =>
                {
                    // No values are written here, so edits made in the panel are discarded and the
                    // schema keeps its previous values.
                    confView = Utilities.SearchParentItem<ConfigNameSettingView>(view);
                    
                    confView.CounterSettings.Children.Clear();
                    
                    confView.VM.ShowCounterSettings = Visibility.Collapsed;
                    confView.VM.BackgroudShow = Visibility.Collapsed;
                    confView.VM.SubViewNum = 0;
                });
                return _Command;
            }
        }
    }
}
