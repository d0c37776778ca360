/*
 * Code-behind for a two-list index setting panel. The constructor builds the view model from the
 * index info and the working and read-only document profiles and hands it a reference to the view.
 * On load it links the enclosing ConfigMetaDataSettingView to the view model and sets that view's
 * SubViewNum to 4. The two selection handlers keep only one list selected at a time and enable
 * just the move buttons that fit the current selection.
 */
namespace TELDANEX.AlnoRix.Capture.View
{
    using System.Windows.Controls;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using System.Windows;

    /// <summary>
    /// MetaDataIndexSettingView.xaml の相互作用ロジック
    /// </summary>
    public partial class MetaDataIndexSettingView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MetaDataIndexSettingView" /> class.
        /// </summary>
        /// <param name="indexInfoOutputType">Index info output type.</param>
        /// <param name="usingDocumentProfileInfo">Using document profile info.</param>
        /// <param name="m_ReadOnlydocumentProfile">Read only document profile.</param>
        public MetaDataIndexSettingView(IndexInfo indexInfoOutputType, DocumentTypeBean usingDocumentProfileInfo, DocumentTypeBean m_ReadOnlydocumentProfile)
        {
            this.InitializeComponent();
            this.DataContext = new MetaDataIndexSettingViewModel(indexInfoOutputType, usingDocumentProfileInfo, m_ReadOnlydocumentProfile);
            this.VM.view = this;
        }

        /// <summary>
        /// Gets vm.
        /// </summary>
        public MetaDataIndexSettingViewModel VM
        {
            get { return this.DataContext as MetaDataIndexSettingViewModel; }
        }

        /// <summary>
        /// The UserControl_ loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Null when the panel is not hosted in a ConfigMetaDataSettingView, in which case
            // SubViewNum is left alone.
            this.VM.confView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
            if (this.VM.confView != null)
            {
                this.VM.confView.VM.SubViewNum = 4;
            }
        }

        /// <summary>
        /// The enable selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Enable_SelectionChaged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (null == this.lbx_enableItem.SelectedItem)
            {
                this.btn_toRight.IsEnabled = false;
                return;
            }

            // Clearing the other list's selection fires Select_SelectionChaged with no item, which
            // disables left, up and down; they are also disabled here for when that list had no
            // selection and no event fires.
            this.lbx_selectItem.SelectedIndex = -1;
            this.btn_toRight.IsEnabled = true;

            this.btn_toLeft.IsEnabled = false;
            this.btn_down.IsEnabled = false;
            this.btn_upper.IsEnabled = false;

            this.lbx_enableItem.Focus();
        }

        /// <summary>
        /// The select selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Select_SelectionChaged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (null == this.lbx_selectItem.SelectedItem)
            {
                this.btn_toLeft.IsEnabled = false;
                this.btn_down.IsEnabled = false;
                this.btn_upper.IsEnabled = false;
                return;
            }

            this.lbx_enableItem.SelectedIndex = -1;
            this.btn_toRight.IsEnabled = false;

            this.btn_toLeft.IsEnabled = true;
            // Up is disabled on the first item and down on the last. Example: with three items,
            // index 2 enables up and disables down; with one item both are disabled.
            if (this.lbx_selectItem.SelectedIndex == 0)
            {
                this.btn_upper.IsEnabled = false;
            }
            else
            {
                this.btn_upper.IsEnabled = true;
            }

            if (this.lbx_selectItem.SelectedIndex == this.lbx_selectItem.Items.Count - 1)
            {
                this.btn_down.IsEnabled = false;
            }
            else
            {
                this.btn_down.IsEnabled = true;
            }

            this.lbx_selectItem.Focus();
        }
    }
}
