/*
 * Plain data holder that pairs a scanner's integer index with its driver name. DriverName starts
 * as an empty string, not null.
 */
namespace TELDANEX.ScandAllPRO {
    public class ScannerInfo {
        private int index;
        public int Index {
            get { return index; }
            set { index = value; }
        }

        private string driverName = string.Empty;
        public string DriverName {
            get { return driverName; }
            set { driverName = value; }
        }
    }
}
