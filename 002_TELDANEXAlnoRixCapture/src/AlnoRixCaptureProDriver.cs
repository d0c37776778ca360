using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceModel.Description;
using TELDANEX.AlnoRix.Capture.Proc;
using System.Xml.Serialization;
using TELDANEX.AlnoRix.Capture;

namespace TELDANEX.AlnoRix.Capture
{
    #region Constant and Enum
    /// <summary>
    /// Store the setup file name.
    /// </summary>
    public class SetUpFilename
    {
        /// <summary>
        /// Process-wide counters held in static fields; every caller reads and writes the same
        /// values until the process ends.
        /// </summary>
        static int m_iBlankPageCount = 0;           // Blank Page Count
        static int m_iDocumentBlankCount = 0;       // Document Count
        /// <summary>
        /// Starts at 9 so that the first increment lands on 0.
        /// </summary>
        static int ind = 9;

        public static void SetBlankPageCount(int iValue) { m_iBlankPageCount = iValue; }
        public static int GetBlankPageCount() { return m_iBlankPageCount; }

        public static void SetDocumentBlankCount(int iValue) { m_iDocumentBlankCount = iValue; }
        public static int GetDocumentBlankCount() { return m_iDocumentBlankCount; }

        /// <summary>
        /// Wraps the index into 0..9; since it starts at 9, the first call yields 0. The field is
        /// static and unsynchronized, so concurrent callers share one counter and can interleave.
        /// </summary>
        public static void StatusIncrement() { ind++; ind = ind % 10; }
    }

    /// <summary>
    /// The disk to save the image file.
    /// </summary>
    public static class ConstsDiskPath
    {
        /// <summary>
        /// The path of disk D.
        /// </summary>
        public static readonly string DiskPathD = @"D:\";
        /// <summary>
        /// The path of disk C.
        /// </summary>
        public static readonly string DiskPathC = @"C:\";
    }

    /// <summary>
    /// The constants define.
    /// </summary>
    public static class ConstsDriver
    {
        /// <summary>
        /// The file path which no blank page detected.
        /// </summary>
        public static readonly string BlankPageCountFile = @"CountImageFile\BlankPage\BlankPageCount.txt";
        /// <summary>
        /// Each backup path mirrors its primary path, with CountImageFileBackup in place of
        /// CountImageFile. Keep both in step when renaming. Both are relative, so they resolve
        /// against the process working directory.
        /// </summary>
        public static readonly string BackUpBlankPageCountFile = @"CountImageFileBackup\BlankPage\BlankPageCount.txt";
        /// <summary>
        /// The file path which blank page detected.
        /// </summary>
        public static readonly string BlankPageAfterCountFile = @"CountImageFile\BlankPage\BlankPageAfterPageCount.txt";
        public static readonly string BackUpBlankPageAfterCountFile = @"CountImageFileBackup\BlankPage\BlankPageAfterPageCount.txt";
        /// <summary>
        /// The file path which no blank page document detected.
        /// </summary>
        public static readonly string DocBlankPageCountFile = @"CountImageFile\BlankPage\DocumentCount.txt";
        public static readonly string BackUpDocBlankPageCountFile = @"CountImageFileBackup\BlankPage\DocumentCount.txt";
        /// <summary>
        /// The file path which blank page document detected.
        /// </summary>
        public static readonly string DockBlankPageAfterCountFile = @"CountImageFile\BlankPage\DocumentAfterCount.txt";
        public static readonly string BackUpDocBlankPageAfterCountFile = @"CountImageFileBackup\BlankPage\DocumentAfterCount.txt";
        /// <summary>
        /// The file path which no multifeed document detected.
        /// </summary>
        public static readonly string MultiFeedCountFile = @"CountImageFile\Multifeed\MultiFeedCount.txt";
        public static readonly string BackUpMultiFeedCountFile = @"CountImageFileBackup\Multifeed\MultiFeedCount.txt";
        /// <summary>
        /// The file path which mulitfeed document detected.
        /// </summary>
        public static readonly string MultiFeedAfterCountFile = @"CountImageFile\Multifeed\MultiFeedAfterCount.txt";
        public static readonly string BackUpMultiFeedAfterCountFile = @"CountImageFileBackup\Multifeed\MultiFeedAfterCount.txt";
        /// <summary>
        /// The file path which PreMultiFeed count file.
        /// </summary>
        public static readonly string PreMultiFeedCountFile = @"CountImageFile\Multifeed\PreMultiFeedCount.txt";
        public static readonly string BackUpPreMultiFeedCountFile = @"CountImageFileBackup\Multifeed\PreMultiFeedCount.txt";
        /// <summary>
        /// The file path which PostMultiFeed count file.
        /// </summary>
        public static readonly string PostMultiFeedCountFile = @"CountImageFile\Multifeed\PostMultiFeedCount.txt";
        public static readonly string BackUpPostMultiFeedCountFile = @"CountImageFileBackup\Multifeed\PostMultiFeedCount.txt";
        /// <summary>
        /// The file path which carrier sheet detected.
        /// </summary>
        public static readonly string CarrierSheetAfterFile = @"CountImageFile\CarrierSheet\CarrierSheetAfterCount.txt";
        public static readonly string BackUpCarrierSheetAfterFile = @"CountImageFileBackup\CarrierSheet\CarrierSheetAfterCount.txt";
        /// <summary>
        /// The file path which ScanningParam.ini.
        /// </summary>
        public static readonly string SystemDefaultDirPathForFileName = @"Resources\ibml0.ini";
        /// <summary>
        /// Relative path, resolved the same way as the count files above.
        /// </summary>
        public static readonly string UserConfigFilePatch = @"Configuration\Config.ini";
    }

    /// <summary>
    /// Current device status.
    /// </summary>
    public enum DeviceStatus
    {
        /// <summary>
        /// After instance AlnoRix
        /// </summary>
        STATUS_CREATED,
        /// <summary>
        /// After execute ScannerInit()
        /// </summary>
        STATUS_INITIALIZED,
        /// <summary>
        /// After open scanner.
        /// </summary>
        STATUS_OPENED,
        /// <summary>
        /// AlnoRix is scanning.
        /// </summary>
        STATUS_SCANNING,
        /// <summary>
        /// After after scanner.
        /// </summary>
        STATUS_CLOSED,
    }

    /// <summary>
    /// Sleep time.
    /// </summary>
    enum WAITTIME
    {
        /// <summary>
        /// Each member's value equals the number in its name, so a cast to int gives 10, 30 or 50.
        /// </summary>
        WAIT10 = 10,
        WAIT30 = 30,
        WAIT50 = 50,
    }

    /// <summary>
    /// The style of form closing.
    /// </summary>
    public enum FormClosingKind
    {
        /// <summary>
        /// The values are implicit (0, 1, 2), so reordering the members changes their numeric
        /// values.
        /// </summary>
        FormClosingKind_User, // When user click "Cancel" button on the form to stop scanning.
        FormClosingKind_Device, // When AlnoRixIP stop scanning.
        FormClosingKind_Other,
    }

    /// <summary>
    /// Error recovery.
    /// </summary>
    public enum ErrorRecovery
    {
        /// <summary>
        /// None is 0, the default value for an unset field of this type.
        /// </summary>
        None,
        PickRetry,
    }
    #endregion

    public partial class AlnoRixCaptureProDriver : Component
    {
        /// <summary>
        /// Empty constructor; the rest of this partial class is defined elsewhere.
        /// </summary>
        public AlnoRixCaptureProDriver()
        {
        }
    }
}
