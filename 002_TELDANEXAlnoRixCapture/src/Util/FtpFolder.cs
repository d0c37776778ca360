namespace TELDANEX.AlnoRix.Capture.Util
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

    /// <summary>
    /// Provides some useful functions for FTP server.
    /// </summary>
    public class FtpFolder
    {
        /// <summary>
        /// Default constant for Anonymous name
        /// </summary>
        private const string ANONYMOUS_USERNAME = "anonymous";

        /// <summary>
        /// FTP folder URI
        /// </summary>
        private string ftpURI;

        /// <summary>
        /// FTP UserID for login
        /// </summary>
        private string ftpUserID;

        /// <summary>
        /// FTP password for login
        /// </summary>
        private string ftpPassword;

        /// <summary>
        /// FTP anonymous login
        /// </summary>
        private bool ftpAnonymous;

        /// <summary>
        /// FTP Anonymous login email password
        /// </summary>
        private string ftpEmailAddress;

        /// <summary>
        /// Parameterized constructor, attach credentials for this FTP server
        /// </summary>
        /// <param name="strFtpUri">FTP URI</param>
        /// <param name="strFtpUserID">FTP server username</param>
        /// <param name="strFtpPassword">FTP server password</param>
        public FtpFolder(string strFtpUri, string strFtpUserID, string strFtpPassword)
            : this(strFtpUri, strFtpUserID, strFtpPassword, false, "")
        {
        }

        /// <summary>
        /// Parameterized constructor, attach credentials for this FTP server
        /// </summary>
        /// <param name="strFtpUri">FTP URI</param>
        /// <param name="strFtpUserID">FTP server username</param>
        /// <param name="strFtpPassword">FTP server password</param>
        /// <param name="bFtpAnonymous">FTP login as Anonymous</param>
        /// <param name="strFtpEmailAddress">FTP anonymous login email password</param>
        public FtpFolder(string strFtpUri, string strFtpUserID, string strFtpPassword, bool bFtpAnonymous, string strFtpEmailAddress)
        {
            this.ftpURI = "ftp://" + strFtpUri;
            this.ftpUserID = strFtpUserID;
            this.ftpPassword = strFtpPassword;
            this.ftpAnonymous = bFtpAnonymous;
            this.ftpEmailAddress = strFtpEmailAddress;
        }

        /// <summary>
        /// Gets or sets FTP folder URL
        /// </summary>
        public string URI
        {
            get { return this.ftpURI; }
            set { this.ftpURI = value; }
        }

        /// <summary>
        /// Method to get valid credentials 
        /// </summary>
        /// <returns>ICredentials</returns>
        private ICredentials GetCredentials()
        {
            string username = this.ftpUserID;
            string password = this.ftpPassword;

            // Anonymous login ignores the stored user and password, and sends the e-mail address
            // as the password.
            if (this.ftpAnonymous)
            {
                username = ANONYMOUS_USERNAME;
                password = this.ftpEmailAddress;
            }

            return new NetworkCredential(username, password);
        }

        /// <summary>
        /// Finds the listed name that a detailed listing line ends with
        /// </summary>
        /// <param name="names">Names from the name listing</param>
        /// <param name="detailLine">One line of the detailed listing</param>
        /// <returns>Longest matching name, or null if none matches</returns>
        private string FindListedName(string[] names, string detailLine)
        {
            string match = null;
            string line = detailLine.TrimEnd();
            foreach (string name in names)
            {
                if (!string.IsNullOrEmpty(name) && line.EndsWith(" " + name) && (match == null || name.Length > match.Length))
                {
                    match = name;
                }
            }

            return match;
        }

        /// <summary>
        /// Method to get file and folder details shared via FTP connection
        /// </summary>
        /// <returns>String array of file and folder details</returns>
        private string[] GetFilesDetailList()
        {
            try
            {
                StringBuilder responseData = new StringBuilder();

                // Every listing opens its own non-keep-alive connection; a Uri that cannot be
                // parsed throws here.
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(new Uri(this.ftpURI));
                ftp.KeepAlive = false;
                ftp.Credentials = this.GetCredentials();
                ftp.Method = WebRequestMethods.Ftp.ListDirectoryDetails;

                WebResponse webResponse = ftp.GetResponse();
                // Listing text is decoded with the system ANSI code page, so names in other
                // encodings may be garbled.
                StreamReader responseReader = new StreamReader(webResponse.GetResponseStream(), Encoding.Default);

                string strLine = responseReader.ReadLine();
                while (strLine != null)
                {
                    responseData.Append(strLine);
                    // Lines are joined with "\n" and split again below, which gives one element
                    // per listing line.
                    responseData.Append("\n");
                    strLine = responseReader.ReadLine();
                }

                if (!string.IsNullOrEmpty(responseData.ToString()))
                {
                    // The trailing separator is removed so that Split does not produce an empty
                    // last element; an empty listing still returns one empty string.
                    responseData.Remove(responseData.ToString().LastIndexOf("\n"), 1);
                }

                responseReader.Close();
                webResponse.Close();

                // The stream and response are closed only on success; if an exception occurs they
                // are left for the finalizer.
                return responseData.ToString().Split('\n');
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
        }

        /// <summary>
        /// Method to get name of files and folders shared via FTP connection
        /// </summary>
        /// <returns>String array of name of files and folders</returns>
        private string[] GetFilesList()
        {
            try
            {
                StringBuilder responseData = new StringBuilder();

                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(new Uri(this.ftpURI));
                ftp.KeepAlive = false;
                ftp.Credentials = this.GetCredentials();
                ftp.Method = WebRequestMethods.Ftp.ListDirectory;

                WebResponse webResponse = ftp.GetResponse();
                StreamReader responseReader = new StreamReader(webResponse.GetResponseStream(), Encoding.Default);

                string strLine = responseReader.ReadLine();
                while (strLine != null)
                {
                    // Some servers return full paths in NLST; only the last path segment is kept
                    // as the name.
                    if (strLine.Contains("/"))
                    {
                        string[] MyArr = strLine.Split('/');
                        strLine = MyArr[MyArr.Length - 1];
                    }

                    responseData.Append(strLine);
                    responseData.Append("\n");
                    strLine = responseReader.ReadLine();
                }

                if (!string.IsNullOrEmpty(responseData.ToString()))
                {
                    responseData.Remove(responseData.ToString().LastIndexOf("\n"), 1);
                }

                responseReader.Close();
                webResponse.Close();

                return responseData.ToString().Split('\n');
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method to get name of folders shared via FTP connection
        /// </summary>
        /// <returns>String array of name of folders</returns>
        public string[] GetDirectoryList()
        {
            try
            {
                //// get the response from URI after we have attached our credentials
                string[] lstDetailFolders = this.GetFilesList();
                // Two separate listings are taken; each folder line of the detailed list is
                // matched to the name from the name list that it ends with.
                string[] lstFolders = this.GetFilesDetailList();
                string strFolders = string.Empty;
                bool bIsDir = false;

                //// find folders from the response
                for (int i = 0; i < lstFolders.Length; i++)
                {
                    bIsDir = false;
                    string strLine = lstFolders[i];

                    if (!string.IsNullOrEmpty(strLine))
                    {
                        // "<DIR>" marks a folder in the Windows/IIS-style listing format.
                        int dirPos = strLine.IndexOf("<DIR>");

                        // A position above zero is required, so a line that starts with "<DIR>"
                        // would not match this test.
                        if (dirPos > 0)
                        {
                            bIsDir = true;
                        }
                        else if (strLine.Trim().Substring(0, 1).ToUpper() == "D")
                        {
                            bIsDir = true;
                        }

                        if (bIsDir)
                        {
                            string strName = this.FindListedName(lstDetailFolders, strLine);
                            if (strName != null)
                            {
                                strFolders = strFolders + strName + "\n";
                            }
                        }
                    }
                }

                // The result always ends with an empty element, because of the trailing "\n"; with
                // no folders it is a single empty string.
                return strFolders.Split('\n');
            }
            catch (Exception ex)
            {
                WebException wex = ex as WebException;
                // A WebException whose message contains 550, typically meaning the path was not
                // found or not accessible, is treated as an empty folder list; all other errors
                // propagate.
                if (wex == null || !wex.Message.Contains("550"))
                {
                    throw ex;
                }
                else
                {
                    return new string[0];
                }
            }
        }
    }
}
