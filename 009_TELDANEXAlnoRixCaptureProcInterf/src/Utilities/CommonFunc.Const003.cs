namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public partial class CommonFunc
    {
        /// <summary>
        /// The sample profiles' XML files (as 003 Util/Const.cs), in the order of
        /// DocumentTypeBean.EnTeldanexSampleProfile
        /// </summary>
        public static readonly string[] DOCTYPE_SAMPLE_XML_LIST = new string[]
        {
            "DocTypeSample1.XML",
            "DocTypeSample2.XML",
            "DocTypeSample3.XML",
        };

        /// <summary>
        /// PSCSettings.m_ApVersion of the professional edition
        /// </summary>
        public const string RELEASE_VERSION_PROFESSIONAL = "Professional";

        /// <summary>
        /// PSCSettings.m_ApVersion of the Lite edition
        /// </summary>
        public const string RELEASE_VERSION_LITE = "Lite";
    }
}
