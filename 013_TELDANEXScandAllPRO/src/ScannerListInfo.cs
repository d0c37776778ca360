/*
 * Holds a scanner-name array and a driver-name array, set only from inside the assembly through
 * internal setters. The getters return the arrays themselves, so elements a caller changes show up
 * in later reads.
 */
namespace TELDANEX.ScandAllPRO
{
    /// <summary>
    /// スキャナ名称とドライバ名称の配列から作成されたコレクションを保持する
    /// </summary>
    public class ScannerListInfo
    {
        private string[] scannerNameList;
        private string[] driverNameList;

        /// <summary>
        /// スキャナ名称配列
        /// </summary>
        public string[] ScannerNameList
        {
          get { return scannerNameList; }
          internal set { scannerNameList = value; }
        }
        /// <summary>
        /// ドライバ名称配列
        /// </summary>
        public string[] DriverNameList
        {
          get { return driverNameList; }
          internal set { driverNameList = value; }
        }
    }
}
