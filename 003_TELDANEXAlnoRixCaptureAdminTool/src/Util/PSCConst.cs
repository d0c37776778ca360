namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
    /// <summary>
    /// The style dictionaries that App merges into its resources
    /// </summary>
    public static class PSCConst
    {
        /// <summary>
        /// Base styles (Western languages and Russian)
        /// </summary>
        public const string STYLE_FILE_NAME_BASIC = "/TELDANEX.AlnoRix.Capture.AdminTool;component/src/Styles/BaseStyles.xaml";

        /// <summary>
        /// Base styles for Korean
        /// </summary>
        public const string STYLE_FILE_NAME_KOREAN = "/TELDANEX.AlnoRix.Capture.AdminTool;component/src/Styles/BaseStylesForKorean.xaml";

        /// <summary>
        /// Base styles for traditional Chinese
        /// </summary>
        public const string STYLE_FILE_NAME_ZH_HANT = "/TELDANEX.AlnoRix.Capture.AdminTool;component/src/Styles/BaseStylesForZhHant.xaml";

        /// <summary>
        /// Base styles for simplified Chinese
        /// </summary>
        public const string STYLE_FILE_NAME_ZH_HANS = "/TELDANEX.AlnoRix.Capture.AdminTool;component/src/Styles/BaseStylesForZhHans.xaml";

        /// <summary>
        /// Base styles for Japanese
        /// </summary>
        public const string STYLE_FILE_NAME_JAPAN = "/TELDANEX.AlnoRix.Capture.AdminTool;component/src/Styles/BaseStylesForJapan.xaml";

        /// <summary>
        /// Base styles for Arabic
        /// </summary>
        public const string STYLE_FILE_NAME_ARABIC = "/TELDANEX.AlnoRix.Capture.AdminTool;component/src/Styles/BaseStylesForArabic.xaml";

        /// <summary>
        /// Styles and templates shared by all languages
        /// </summary>
        public const string COMMON_DICTIONARY_FILE_NAME = "/TELDANEX.AlnoRix.Capture.AdminTool;component/src/Styles/CommonStyle.xaml";

        /// <summary>
        /// Literal resources shared by all languages
        /// </summary>
        public const string LITERAL_DICTIONARY_FILE_NAME = "/TELDANEX.AlnoRix.Capture.AdminTool;component/src/Styles/LiteralDictionary.xaml";
    }
}
