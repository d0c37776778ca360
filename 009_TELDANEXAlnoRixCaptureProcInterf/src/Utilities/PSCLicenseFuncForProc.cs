/*
 * Decides whether a scanner may be used: the public check accepts every name, and a private helper
 * compares scanner names while treating a model followed by Z as a different model.
 */
using System;
using System.Linq;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public class PSCLicenseFuncForProc 
    {

        #region メソッド

        /// <summary>
        /// 調なスキャナがサービスで使える
        /// </summary>
        /// <param name="scannerName"></param>
        /// <returns></returns>
        public static bool CheckScannerIsAvaliable(string scannerName)
        {
            return true;
        }

        /// <summary>
        /// Z機種を除いて
        /// </summary>
        /// <param name="scanner"></param>
        /// <returns></returns>
        private static bool IsSameScanner(string scanner, string compare)
        {
            bool ret = false;
            string sread = scanner.ToUpper();
            string compareStr = compare.ToUpper();
            if (sread.Contains(compareStr))
            {
                // Only the first occurrence is checked, ignoring case: with compare X-100, scanner
                // X-100Z gives false, while X-100 or X-100C gives true.
                string endStr = sread.Substring(sread.IndexOf(compareStr) + compareStr.Length);
                if (endStr.Length > 0 && endStr.StartsWith("Z"))
                {
                    ret = false;
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }

        #endregion

       
    }
}
