namespace TELDANEX.AlnoRix.Capture.TWAIN {
    /// <summary>
    /// Represents the source stream file path.
    /// </summary>
    public class ASCSourceStreamFilePath {
        /// <summary>
        /// Holds the source stream image file path.
        /// </summary>
        private string sourceStreamImgFilePath;

        /// <summary>
        /// Holds the source stream info file path.
        /// </summary>
        private string sourceStreamInfoFilePath;

        /// <summary>
        /// Gets SourceStreamImgFilePath.
        /// </summary>
        public string SourceStreamImgFilePath {
            get {
                return sourceStreamImgFilePath;
            }

            // Only code inside this assembly can replace the path, so outside callers see the
            // paths as read-only.
            internal set {
                sourceStreamImgFilePath = value;
            }
        }

        /// <summary>
        /// Gets SourceStreamInfoFilePath.
        /// </summary>
        public string SourceStreamInfoFilePath {
            get {
                return sourceStreamInfoFilePath;
            }

            internal set {
                sourceStreamInfoFilePath = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ASCSourceStreamFilePath"/> class.
        /// </summary>
        /// <param name="sourceStreamImgFilePath">Source stream image file path.</param>
        /// <param name="sourceStreamInfoFilePath">Source stream info file path.</param>
        internal ASCSourceStreamFilePath(string sourceStreamImgFilePath, string sourceStreamInfoFilePath) {
            // The arguments have the same names as the fields, so this is needed to write to the
            // fields and not to the parameters.
            this.sourceStreamImgFilePath = sourceStreamImgFilePath;
            this.sourceStreamInfoFilePath = sourceStreamInfoFilePath;
        }
    }
}
