/*
 * Holds two settable text values on a workspace view model, with no logic of its own.
 */
namespace TELDANEX.AlnoRix.Capture.Model
{
    using TELDANEX.AlnoRix.Capture.ViewModel;

    public class OverViewModel : WorkspaceViewModel
    {
        #region ----- プロパティ -----

        public string OverView1 { get; set; }

        public string OverView2 { get; set; }

        #endregion
    }
}
