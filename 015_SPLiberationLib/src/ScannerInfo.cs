/*
 * Holds the settings for one scan: which scanner to use, the output file format, and whether to
 * show the settings window.
 */
namespace SPLiberationLib {
    public class ScannerInfo {
        #region enum
        /// <summary>
        /// The members have explicit values that are not consecutive, so casting an int gives a
        /// named member only for 1, 4 or 7.
        /// </summary>
        public enum SupportFiles {
            /// <summary>
            /// TIFF
            /// </summary>
            TIFF = 1,

            /// <summary>
            /// JPEG
            /// </summary>
            JPEG = 4,

            /// <summary>
            /// PDF
            /// </summary>
            PDF = 7
        };
        #endregion
        
        #region private fields
        protected string _scanner = string.Empty;
        /// <summary>
        /// A new instance defaults to TIFF, an empty scanner name and the settings window off.
        /// </summary>
        protected SupportFiles _fileType = SupportFiles.TIFF;
        protected bool _showSettingWindow;
        #endregion

        #region Properties
        public string Scanner {
            get { return _scanner; }
            set { _scanner = value; }
        }
        
        public SupportFiles FileType {
            get { return _fileType; }
            set { _fileType = value; }
        }

        public bool IsShowSettingWindow {
            get { return _showSettingWindow; }
            set { _showSettingWindow = value; }
        }
        #endregion
    }
}
