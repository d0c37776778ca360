/*
 * Code-behind for a control that edits one field's choice list. The constructor builds a
 * ConfigChoiceListViewModel from the given Field, gives that view model a reference back to this
 * view, and sets the text direction from the global Arabic-style flag. On load it looks up the
 * enclosing ConfigMetaDataSettingView, stores it on the view model, and sets that view's
 * SubViewNum to 1. The import check box turns the choice text box off while checked and back on
 * when unchecked.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// フィールドの項目コントロール
    /// </summary>
    public partial class ConfigChoiceList : UserControl, IComponentConnector
    {
        /// <summary>
        /// ViewModelインスタンス
        /// </summary>
        public ConfigChoiceListViewModel VM
        {
            // Returns null whenever DataContext is not a ConfigChoiceListViewModel, so callers
            // depend on the constructor having assigned it first.
            get { return DataContext as ConfigChoiceListViewModel; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="InputField">Field</param>
        public ConfigChoiceList(Field InputField)
        {
            InitializeComponent();
            DataContext = new ConfigChoiceListViewModel(InputField);
            // This must come after the DataContext assignment, because VM reads DataContext and
            // would be null before it.
            VM.view = this;
            // Direction is read once at construction, so a later change to the global flag does
            // not affect a control that already exists.
            if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
            {
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
            else
            {
                this.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            }
        }

        /// <summary>
        /// user ctrl Load.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //親Viewを検索し、取得する。
            VM.confView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
            //親Viewを取得成功場合
            if (null != VM.confView)
            {
                //アクセス可能 
                VM.confView.VM.SubViewNum = 1;
            }
        }

        /// <summary>
        /// ファイルインポートチェック
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="ex">RoutedEventArgs</param>
        private void ImportChecked(object sender, RoutedEventArgs ex)
        {
            // Disabling the box does not clear it, so any typed text stays there and comes back
            // when import is unchecked.
            ChoiceListStringTbx.IsEnabled = false;
        }

        /// <summary>
        /// ファイルインポートアンチェック
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="ex">RoutedEventArgs</param>
        private void ImportUnChecked(object sender, RoutedEventArgs ex)
        {
            ChoiceListStringTbx.IsEnabled = true;
        }
    }
}
