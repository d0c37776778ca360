/*
 * Holds twenty independent text values, DBFillin1 through DBFillin20, on a workspace view model.
 * They are plain auto-properties, so setting one runs no validation and raises no notification
 * from this class.
 */
namespace TELDANEX.AlnoRix.Capture.Model
{
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

    public class ScanFieldDBFillinModel : WorkspaceViewModel
    {
        #region ----- プロパティ -----

        /// <summary>
        /// Each value starts as null and accepts any string, including an empty one. Nothing in
        /// this class ties one numbered value to another, so each can be read or written on its
        /// own.
        /// </summary>
        public string DBFillin1 { get; set; }
        public string DBFillin2 { get; set; }
        public string DBFillin3 { get; set; }
        public string DBFillin4 { get; set; }
        public string DBFillin5 { get; set; }
        public string DBFillin6 { get; set; }
        public string DBFillin7 { get; set; }
        public string DBFillin8 { get; set; }
        public string DBFillin9 { get; set; }
        public string DBFillin10 { get; set; }
        public string DBFillin11 { get; set; }
        public string DBFillin12 { get; set; }
        public string DBFillin13 { get; set; }
        public string DBFillin14 { get; set; }
        public string DBFillin15 { get; set; }
        public string DBFillin16 { get; set; }
        public string DBFillin17 { get; set; }
        public string DBFillin18 { get; set; }
        public string DBFillin19 { get; set; }
        public string DBFillin20 { get; set; }

        #endregion

        #region ----- 公開メソッド -----
        public void SetVM(ScanFieldDBFillinModel model)
        {

        }
        #endregion
    }
}
