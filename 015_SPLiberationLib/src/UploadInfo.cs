/*
 * Tracks one file to upload: its local path, the target folder URL and the upload state. The state
 * starts as Standby, and callers set it through Result.
 */
using System;
using System.IO;

namespace SPLiberationLib {
    public class UploadInfo {
        #region enum
        /// <summary>
        /// N and OK are aliases that share the values of Standby and Success, so comparisons treat
        /// each pair as equal.
        /// </summary>
        public enum Results {
            Standby,
            Uploading,
            Success,
            Cancelled,
            Error,
            /// <summary>Not uploaded yet (Standby).</summary>
            N = Standby,
            /// <summary>Uploaded (Success).</summary>
            OK = Success
        };
        #endregion

        #region private fields
        protected string _filepath;
        protected Uri _urlFolder;
        protected Results _result;
        #endregion

        #region constructors
        public UploadInfo(string filepath, Uri urlFolder) {
            _filepath = filepath;
            _urlFolder = urlFolder;
            _result = Results.Standby;
        }
        #endregion

        #region Properties
        public string FilePath {
            get { return _filepath; }
        }
        
        public Uri UriFolder {
            get { return _urlFolder; }
        }

        public Uri Url {
            get {
                // Built anew on each read. It joins the folder, passed through
                // CommonFuncs.PaddingSlash, with only the file name of the local path, so
                // docs\a.pdf contributes a.pdf.
                return new Uri(CommonFuncs.PaddingSlash(_urlFolder.ToString()) + Path.GetFileName(_filepath));
            }
        }
        
        public Results Result {
            get { return _result; }
            set { _result = value; }
        }
        #endregion
    }
}
