using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public partial class CommonFunc
    {
        /// <summary>Thumbnail factor of the high image quality.</summary>
        public const int FACTOR_OF_THUMBNAIL_400 = 400;

        /// <summary>Thumbnail factor of the standard image quality.</summary>
        public const int FACTOR_OF_THUMBNAIL_300 = 300;

        /// <summary>Thumbnail factor of the low image quality.</summary>
        public const int FACTOR_OF_THUMBNAIL_200 = 200;

        /// <summary>The highest page counter that fits in seven digits; above it the counter takes eight.</summary>
        public const int NEED_FIX_PAGECOUNTER = 9999999;

        /// <summary>The highest eight-digit page counter.</summary>
        public const int EIGHT_DIGITS_PAGECOUNTER = 99999999;

        /// <summary>
        /// Whether a batch folder is used: the profile asks for one and the destination writes
        /// folders (a folder, a network folder or an FTP server).
        /// </summary>
        public static bool IsSupportBatchFolder(DocumentTypeBean.LINKING_TYPE releaseTo, bool useBatchFolder)
        {
            return useBatchFolder
                && (releaseTo == DocumentTypeBean.LINKING_TYPE.NONE
                    || releaseTo == DocumentTypeBean.LINKING_TYPE.NETWORK
                    || releaseTo == DocumentTypeBean.LINKING_TYPE.FTP);
        }

        /// <summary>
        /// Whether the release process runs a release (IExecuteInfo.GetReleaseCurrentState).
        /// </summary>
        public enum RELEASE_EXEC_STATE
        {
            FIN = 0,
            EXECUTING
        }

        /// <summary>
        /// Whether the suspend process runs a suspend (IExecuteInfo.GetSuspendCurrentState).
        /// </summary>
        public enum SUSPEND_EXEC_STATE
        {
            FIN = 0,
            EXECUTING
        }

        /// <summary>
        /// Items of a name rule that the release changes for the imprinter's page counter.
        /// </summary>
        public enum NAME_SCHEMA_CHANGE_ITEM
        {
            IS_PcStartingValue_DIGIT_FIX,
            IS_PcStartingValueDigitsFix,
            LINK_UP_WITH_PRINTER
        }

        /// <summary>
        /// How the page counter was fixed by the imprinter during a release.
        /// </summary>
        public enum PAGECOUNTER_FIX_PROCESS
        {
            NONE = 0,
            FIXED_PAGECOUNTER_BY_EMBOSSER,
            NO_FIXED_PAGECOUNTER_BY_EMBOSSER
        }

        /// <summary>
        /// Kind of upload SPLiberationLib does.
        /// </summary>
        public enum RELEASE_TYPE
        {
            SharePoint = 0
        }
    }
}
