using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public partial class CommonFunc
    {
        private static List<CurrencyCultureInfo> currencyCultureInfoList;

        /// <summary>
        /// The currency formats a SharePoint currency column can take: every specific culture, by name.
        /// </summary>
        public static List<CurrencyCultureInfo> CurrencyCultureInfoList
        {
            get
            {
                if (currencyCultureInfoList == null)
                {
                    currencyCultureInfoList = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                        .OrderBy(c => c.DisplayName)
                        .Select(c => new CurrencyCultureInfo(c))
                        .ToList();
                }
                return currencyCultureInfoList;
            }
        }

        /// <summary>
        /// Most profiles the main program keeps, until the settings or the server say otherwise.
        /// </summary>
        public const int MAX_DOCTYPE_NUM = 100;

        /// <summary>
        /// The folder of the profile icons, with a trailing separator.
        /// </summary>
        public static readonly string SettingFilesIconPath = SettingFilesDirectory + "Icon" + System.IO.Path.DirectorySeparatorChar;

        /// <summary>
        /// Files of a job folder that are never transferred (Windows' thumbnail cache).
        /// </summary>
        public static readonly string[] SPECIFIC_FILENAME = new string[] { "Thumbs.db" };

        /// <summary>
        /// The services the scan process hosts; the address of each is its name followed by the process key.
        /// </summary>
        public enum PROCFUNC
        {
            LiteScanService,
            LiteDocumentTypeBeanService,
            LiteExecuteInfoService
        }

        /// <summary>
        /// Error codes (PSCProcException.ErrorCode) of a release. The scan process gives 10035 (fixed name
        /// cancelled), 10036 (overwrite cancelled), 10060 (release folder check failed) and 10051 to 10053
        /// (document server upload); the others have numbers of their own.
        /// </summary>
        public enum PROC_RESULT_CODE
        {
            WARN_FILE_NAME_IS_NOT_DEFINED = 10035,
            WARN_FILES_ALREADY_EXISTS = 10036,
            INFRO_RELEASE_SPACE_IS_FULL = 10037,
            INFRO_RELEASE_CONNECTOR = 10038,
            WARN_RELEASE_TARGET_APPLICATION_STARTUP_FAILED = 10039,
            WARN_UNABLE_CONNECT_SERVER_WHEN_RELEASE_K2 = 10040,
            WARN_RELEASE_UPLOAD_FAIELD = 10051,
            INFRO_RELEASE_UPLOAD_FILED = 10052,
            WARN_RELEASE_METADATA_FAILURE = 10053,
            WARN_CAN_NOT_ACCESS_RELEASE_FOLDER = 10060
        }

        /// <summary>
        /// The OCR language as the FCPA edition stores it; its language ids are those of LANG_ID_TYPE.
        /// </summary>
        public static DocumentTypeBean.LANG_ID_TYPE OCRLanguageConvertToFCPA(DocumentTypeBean.LANG_ID_TYPE language)
        {
            return language;
        }

        /// <summary>
        /// The searchable PDF language as the FCPA edition stores it; its language ids are those of LANG_ID_TYPE.
        /// </summary>
        public static DocumentTypeBean.LANG_ID_TYPE SearchableLanguageConvertToFCPA(DocumentTypeBean.LANG_ID_TYPE language)
        {
            return language;
        }
    }
}
