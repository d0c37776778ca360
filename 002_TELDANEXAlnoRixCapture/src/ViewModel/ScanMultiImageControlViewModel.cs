/*
 * Wraps one preview page image for binding: an identifier, a descriptive label built from it, and
 * a bitmap whose setter notifies only on a real change. ReleaseMemory closes the bitmap's backing
 * stream, clears the bitmap so bound views drop it, and then forces a garbage collection.
 */
using System;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
	public class ScanMultiImageControlViewModel : ViewModelBase
	{
        public string ID { get; set; }

        public string Info
        {
            get
            {
                // Example: ID "7" gives "MultiImage(id = 7)", and a null ID gives "MultiImage(id =
                // )".
                return String.Format("MultiImage(id = {0})", ID);
            }
        }
        private BitmapImage source1;
        public BitmapImage Source1
        {
            get
            {
                return source1;
            }
            set
            {
                // This is a reference comparison, so assigning the same bitmap instance again
                // raises no notification.
                if (this.source1 != value)
                {
                    this.source1 = value;
                    OnPropertyChanged("Source1");
                }
            }
        }
        #region Constructors
        public ScanMultiImageControlViewModel()
        {
        }

        /// <summary>
        /// プレビューのメモリを開放
        /// </summary>        
        public void ReleaseMemory()
        {
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageControlViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (source1 != null)
                {
                    // Only bitmaps that were given a StreamSource have a stream to close; bitmaps
                    // loaded from a file or URI skip this step.
                    if (source1.StreamSource != null)
                    {
                        source1.StreamSource.Close();
                        source1.StreamSource.Dispose();
                    }
                    // Cleared through the property rather than the field so that bound views are
                    // notified and release their reference.
                    this.Source1 = null;
                }
                GC.Collect();
                GC.SuppressFinalize(true);
            }
            catch(Exception e)
            {
                // Any failure is logged and swallowed, so callers get no signal that the release
                // did not finish.
                LoggerPSC.Default.Error(string.Format("Failed to ReleaseMemory.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageControlViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
