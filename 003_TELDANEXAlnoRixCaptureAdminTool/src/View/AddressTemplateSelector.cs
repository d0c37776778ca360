/*
 * Picks the address item template by where the item is drawn. A ContentPresenter whose
 * TemplatedParent is the ComboBox itself, which is the closed selection box, gets the
 * "AddressComboCollapsed" resource. Any other presenter, such as one inside the drop-down list,
 * gets "AddressComboExpanded".
 */
using System.Windows.Controls;
using System.Windows;


namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    public class AddressTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Convert to type <see cref="DataTemplate"/>.
        /// </summary>
        /// <param name="item">parameter.</param>
        /// <param name="container">parameter.</param>
        /// <returns>「Type」</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The container must be a ContentPresenter, otherwise this cast throws; FindResource
            // also throws when a key is not found up the element tree.
            ContentPresenter presenter = (ContentPresenter)container;

            if (presenter.TemplatedParent is ComboBox)
            {
                //コンボボックスで選択済みの場合のデータテンプレート
                return (DataTemplate)presenter.FindResource("AddressComboCollapsed");
            }
            else
            {
                //非選択の場合のデータテンプレート
                return (DataTemplate)presenter.FindResource("AddressComboExpanded");
            }

        }

    }
}
