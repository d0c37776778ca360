/*
 * Yes/No/Save dialog backed by a CloseAskForEditModel, which receives the ToolButtonlView passed
 * in. The constructor sets the view model as DataContext, gives it a back-reference, loads the
 * system question icon and labels the three buttons from resources. The tool button view's
 * scanning animation runs while the window is loaded: the Loaded handler starts it and the
 * Unloaded handler stops it.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// CloseAskForEdit.xaml コードビハインド
    /// </summary>
    public partial class CloseAskForEdit : Window
    {
        ViewModel.CloseAskForEditModel vm;

        public CloseAskForEdit(ToolButtonlView toolButtonView)
        {
            InitializeComponent();//ウィンドウのインスタンス直後のメソッド

            vm = new ViewModel.CloseAskForEditModel(toolButtonView);
            this.DataContext = vm;

            (this.DataContext as ViewModel.CloseAskForEditModel).view = this;

            //Set question icon
            this.iconQuestion.Source = Util.Utilities.GetSystemIcon("Question");
            // The leading underscore makes the first letter of each label the button's access key.
            this.btnOk.Content = "_" + Properties.Strings.ButtonYes;
            this.btnCancel.Content = "_" + Properties.Strings.ButtonNo;
            this.btnSave.Content = "_" + Properties.Strings.ButtonSave;
        }

        private void windowLoaded(object sender, RoutedEventArgs e)
        {
            if (this != null)
            {
                //ウィンドウのTitleプロパティを設定
                this.Title = Properties.Strings.MainWindowAdminTitleLite;
            }

            // 実行中アニメーションの設定
            if (vm.ToolBTNView != null)
            {
                vm.ToolBTNView.ScannngAnimationCtrl(true);
            }
        }

        private void UnWindowLoad(object sender, RoutedEventArgs e)
        {
            // 実行中アニメーションの再生停止
            if (vm.ToolBTNView != null)
            {
                vm.ToolBTNView.ScannngAnimationCtrl(false);
            }
        }
    }
}
