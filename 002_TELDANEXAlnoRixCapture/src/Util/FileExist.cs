using System.IO;
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Util
{
	/// <summary>
	/// FileExist Class:common
    ///
    /// 1.	Check whether a file exists
    /// 2.	Delete the file
    /// 3.	Copy, append text and append XML files
    /// 4.	Determine whether a string survives the ANSI code page
    /// 5.	Get the size of the specified directory
    /// 6.	Determine if the file is being used
	/// </summary>
	public static class FileExist
	{
		#region Windows API transcoding conversion
		// Conversion Code 
		// Transfer the source string BSTR to LPTSTR complete the code page char
		[DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
		private static extern int WideCharToMultiByte(
			UInt32 CodePage, UInt32 dwFlags,
			[MarshalAs(UnmanagedType.LPWStr)] String lpWideCharStr,
			int cchWideChar,
			[MarshalAs(UnmanagedType.LPArray)]byte[] lpMultiByteStr,
			int cbMultiByte,
			IntPtr lpDefaultChar, IntPtr lpUsedDefaultChar);

		// Transfer the string multibyte-character conversion 
		[DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
		private static extern int MultiByteToWideChar(
			uint CodePage, uint dwFlags,
			[MarshalAs(UnmanagedType.LPArray)]byte[] lpMultiByteStr,
			int cbMultiByte,
			[Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder lpWideCharStr,
			int cchWideChar);
		#endregion

		#region IsFileExist
		/// <summary>
        /// Check file. Returns True if the file exists
		/// </summary>
        /// <param name="fullPath">File path</param>
        public static bool IsFileExist(string fullPath)
		{
			// True only for an existing file. A directory path or an invalid path gives false.
			bool result = false;
			if (File.Exists(fullPath))
			{
				result = true;
			}
			return result;
		}
		#endregion

		#region Delete the file
		/// <summary>
		/// Delete the files in the same directory.
		/// </summary>
		/// <param name="FilePath">Files to be deleted</param>
		public static void DelFile(string FilePath)
		{
			// Failures are logged and swallowed, so the caller cannot tell whether the file was
			// deleted.
			try
			{
				if (File.Exists(FilePath))
				{
					FileInfo fi = new FileInfo(FilePath);
					fi.Delete();
				}
			}
			catch (Exception e)
			{
				LoggerPSC.Default.Error(string.Format("Failed to DelFile.Error:{0}" ,e.Message));
			}
		}
		#endregion

		#region Copy File
		/// <summary>
		/// Overwrites the destination. Returns false if the source is missing or the copy throws,
		/// and the error is logged.
		/// </summary>
		public static bool CopyFile(string srcFileName, string destFileName)
		{
			bool result = false;
			try
			{
				if (File.Exists(srcFileName))
				{
					File.Copy(srcFileName, destFileName, true);
					result = true;
				}
			}
			catch (Exception e)
			{
				result = false;
				LoggerPSC.Default.Error(string.Format("Failed to CopyFile.Error:{0}" ,e.Message));
			}
			return result;
		}
		#endregion

		#region AddTXTFile
		/// <summary>
		/// Add the contents of the text file
		/// </summary>
		/// <param name="strSourceFilePath">Import the text file</param>
		/// <param name="strDestFilePath">Export a text file</param>
		public static void AddTXTFile(string strSourceFilePath, string strDestFilePath)
		{
			// Appends the source file's bytes to the destination, creating the destination if
			// needed. An IOException, such as a lock, is retried up to 5 times, 100 ms apart, and
			// the last one is rethrown.
			FileStream fs = null;
			FileStream fs2 = null;
			for (int retryCount = 0; retryCount < 5; retryCount++)
			{
				try
				{
					//	FileAccess.Write:Write is a.
					fs = new FileStream(strDestFilePath, FileMode.Append, FileAccess.Write);
					
					//	FileAccess.Read: Read-only.
					fs2 = new FileStream(strSourceFilePath, FileMode.Open, FileAccess.Read);

					//	Buffer size 
					byte[] temp = new byte[1024];
					int i = 0;
					
					//	Writing 
					while ((i = fs2.Read(temp, 0, 1024)) > 0)
					{
						fs.Write(temp, 0, i);
					}

					//especially when the Flush method of the Close method internally.
					if (fs2 != null)
					{
						// Both streams are closed and set to null so that the catch blocks do not
						// close them a second time.
						fs2.Close();
						fs2 = null;
					}

					if (fs != null)
					{
						fs.Close();
						fs = null;
					}
				}
				catch(IOException)
				{	
					if (fs2 != null)
					{
						fs2.Close();
						fs2 = null;
					}
					
					if (fs != null)
					{
						fs.Close();
						fs = null;
					}

					// The fifth attempt (retryCount 4) rethrows. A failure after a partial write
					// can append the same bytes again on retry.
					if (retryCount == 4)
					{
						throw;
					}
					else
					{
						System.Threading.Thread.Sleep(100);

						continue;
					}
				}
				catch (Exception e)
				{
					if (fs2 != null)
					{
						fs2.Close();
					}

					if (fs != null)
					{
						fs.Close();
					}

					LoggerPSC.Default.Error(string.Format("Failed to AddTXTFile.Error:{0}" ,e.Message));

					throw;
				}

				// Reached only on success, which ends the retry loop.
				break;
			}

		}
		#endregion

		#region AddXMLFile
		/// <summary>
		/// Add XML file
		/// </summary>
		/// <param name="strSourceXmlFilePath">Import the file directory</param>
		/// <param name="strDestXmlFilePath">Export file directory</param>
		public static void AddXMLFile(string strSourceXmlFilePath, string strDestXmlFilePath)
		{
			// Imports every child element of the source root under the destination root and saves
			// the result. IOExceptions are retried up to 5 times, 100 ms apart. Other exceptions
			// propagate without a retry.
			XmlDocument doc = null;
			XmlDocument xmlSource = null;

			// 0 means not merged yet and 1 means merged. If the save fails, a retry only saves
			// again and does not re-import the nodes twice.
			int status = 0;

			for (int retryCount = 0; retryCount < 5; retryCount++)
			{
				try
				{

					if (status == 0)
					{

						doc = new XmlDocument();
						xmlSource = new XmlDocument();
						// With a null resolver, no external DTDs or entities are fetched while
						// loading.
						doc.XmlResolver = null;
						xmlSource.XmlResolver = null;

						doc.Load(strDestXmlFilePath);
						xmlSource.Load(strSourceXmlFilePath);
						//get the root nodes of the directory
						XmlElement root = doc.DocumentElement;
						XmlElement rootSource = xmlSource.DocumentElement;
						XmlNode newNode;

						//Get the root node, appended under the node
						foreach (XmlElement sourceChild in rootSource.SelectNodes("*"))
						{
							//Importing the node 
							newNode = doc.ImportNode(sourceChild, true);

							//Under the first child node, add the newly import a node 
							root.AppendChild(newNode);

						}

						status = 1;

					}

					//Saving XML file
					if (status == 1)
					{
						doc.Save(strDestXmlFilePath);
					}

				}
				catch (IOException)
				{
					if (status == 0)
					{
						if (doc != null)
						{
							doc.RemoveAll();
							doc = null;
						}

						if (xmlSource != null)
						{
							xmlSource.RemoveAll();
							doc = null;
						}
					}

					if (retryCount == 4)
					{
						throw;
					}
					else
					{
						System.Threading.Thread.Sleep(100);

						continue;
					}
				}

				break;
			}
		}
		#endregion

		#region IsUnicode
		
		/// <summary>
		/// Determines whether the string contains characters that cannot be represented
		/// in the ANSI code page of the current thread.
		/// </summary>
		/// <param name="checkString">Confirmation string</param>
		/// <returns>True: the string changes on the round trip; False: the string is unchanged</returns>
		public static bool IsUnicode(string checkString )
		{

			// Returns true if the string changes on a round trip through the ANSI code page (code
			// page value 3, the thread's ANSI page). The string must not be null.
			int len = checkString.Length;
			// Up to two bytes per character plus a terminator. For example, a 10-character string
			// gets a 22-byte buffer.
			byte[] iBuffer = new byte[len * 2 + 2]; // 2 for indicating NULL End char
			StringBuilder mbBuffer = new StringBuilder(len * 2 + 1); // 1 for '\0'
			
			// Convert the Unicode string to the thread's ANSI code page.
			WideCharToMultiByte(3u, 0u, checkString, checkString.Length, iBuffer, iBuffer.Length, IntPtr.Zero, IntPtr.Zero);
			
			// Convert it back to Unicode.
			MultiByteToWideChar(3u, 0u, iBuffer, -1, mbBuffer, mbBuffer.Capacity);

			return checkString != mbBuffer.ToString();
		}

        #endregion

        #region GetDirectoryLength
        /// <summary>
        /// Get the size of the specified directory
        /// </summary>
        /// <param name="dirPath">Specify the folder directory path</param>
        public static long GetDirectoryLength(string dirPath)
        {
            //judging the incoming path is exist
            if (!Directory.Exists(dirPath))
            {
                // A missing directory reports size 0.
                return 0;
            }

            long len = 0;
            DirectoryInfo di = new DirectoryInfo(dirPath);
            try
            {
                //Getting file folder file information under
                foreach (FileInfo fi in di.GetFiles())
                {
                    len += fi.Length;
                }

                //Getting the file under a folder
                DirectoryInfo[] dis = di.GetDirectories();

                //file folder under the file exists
                if (dis.Length > 0)
                {
                    for (int i = 0; i < dis.Length; i++)
                    {
                        // Adds sizes recursively. An error in a subfolder only zeroes that
                        // subfolder's share.
                        len += GetDirectoryLength(dis[i].FullName);
                    }
                }
            }
            catch (Exception e)
            {
                // Any error, such as denied access, makes this level report 0 rather than a
                // partial total.
                len = 0;

                LoggerPSC.Default.Error(string.Format("Failed to GetDirectoryLength.Error:{0}" ,e.Message));
            }
            return len;
        }
        #endregion

        #region FileIsUsed
        /// <summary>
        /// Determine whether the file is being used
        /// </summary>
        /// <param name="fileFullPath">File path</param>
        public static bool FileIsUsed(string fileFullPath)
        {
            bool result = false;
            FileStream fileStream = null;
            // A missing file is reported as not in use.
            if (!File.Exists(fileFullPath))
            {
                result = false;
            }
            else
            {
                try
                {
                    //	FileAccess.ReadWrite:read-write.
                    //	FileShare.None:This prevents any other file open.
                    fileStream = File.Open(fileFullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    result = false;
                }
                catch (IOException ioEx)
                {
                    result = true;

                    LoggerPSC.Default.Error(string.Format("Failed to FileIsUsed.Error:{0}" ,ioEx.Message));
                }
                catch (Exception e)
                {
                    result = true;

                    LoggerPSC.Default.Error(string.Format("Failed to FileIsUsed.Error:{0}" ,e.Message));
                }
                finally
                {
                    if (fileStream != null)
                    {
                        try
                        {
                            fileStream.Close();
                        }
                        catch (Exception e)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to FileIsUsed.Error:{0}" ,e.Message));
                        }

                        fileStream = null;
                    }
                }
            }
            return result;
        }

        #endregion
    }
}
