/*
 * Carries an optional debug marker string for a wizard panel view model; the parameterless
 * constructor leaves _mark null, while the other stores the given text.
 */
using System.Windows;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    public class WizardPanelViewModel: WorkspaceViewModel
    {
        /// <summary>
        /// Debug用
        /// </summary>
        public string _mark
        {
            get;
            set;
        }

        public WizardPanelViewModel()
        {
        }
        /// <summary>
        /// Debug用
        /// </summary>
        /// <param name="mark"></param>
        public WizardPanelViewModel(string mark)
        {
            _mark = mark;
        }
    }
}
