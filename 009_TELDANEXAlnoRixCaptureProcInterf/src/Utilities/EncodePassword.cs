using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// Encodes the passwords that the settings and profile files keep, with the machine's data
    /// protection, so that every user of the station can read them back.
    /// </summary>
    public class EncodePassword
    {
        /// <summary>
        /// Encodes a password; an empty password stays empty.
        /// </summary>
        public string EncryptCookie(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return string.Empty;
            }
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.LocalMachine);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Decodes what EncryptCookie wrote; text that it did not write gives an empty string.
        /// </summary>
        public string DecryptCookie(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return string.Empty;
            }
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(cipherText), null, DataProtectionScope.LocalMachine);
                return Encoding.UTF8.GetString(data);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to {0}.Error:{1}", MethodBase.GetCurrentMethod(), ex.Message));
                return string.Empty;
            }
        }
    }
}
