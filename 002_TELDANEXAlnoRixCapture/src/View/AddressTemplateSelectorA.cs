using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.View {
	public class AddressTemplateSelectorA : DataTemplateSelector {

		public override DataTemplate SelectTemplate(object item, DependencyObject container) {

			// The cast throws if a container other than a ContentPresenter is passed.
			ContentPresenter cp = (ContentPresenter)container; // "container" is the element to which this item is latched

			// The collapsed selection box's presenter has the ComboBox as its templated parent;
			// presenters inside the open list belong to item containers, so they take the expanded
			// template.
			if (cp.TemplatedParent is ComboBox) { // the "container" latches into an item of the combobox's "Set Values" display
				cp.Height = new SourceView_TrivialProperties().ParaValueRowHeight; // needed for variable row height
				return (DataTemplate)cp.FindResource("AddressComboCollapsedA");
			} else { // the container latches into the combobox's "drop down" display
				return (DataTemplate)cp.FindResource("AddressComboExpandedA");
			}
		}

	}
}
