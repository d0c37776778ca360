/*
 * Holds the state of one file transfer and, for downloads, maps each server file name to a local
 * path under a settings folder. InitDownloadProfile replaces both lists, copies the server names
 * in order, and then builds the local list, so index i of each list refers to the same file. The
 * other public fields are not set by the download setup.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Storage.Interface.Bean;
using System;
using System.Collections.Generic;
using System.IO;

namespace TELDANEX.AlnoRix.Capture.AdminTool.Model
{
    public class TransmissionObject
    {
        public TransmissionPosition Position;
        public string JobId;
        public string JobSubFolder;
        public string ProfileName;
        public List<string> LocalFileNameList;
        public List<string> ServerFileNameList;
        public TransmissionAuthorization Authorization;
        public CommonFunc.CONFIG_MODE ConfigMode;
        public Exception TransEx;
        public string Key;

        /// <summary>
        /// Starts with empty lists so entries can be added without null checks.
        /// </summary>
        public TransmissionObject()
        {
            LocalFileNameList = new List<string>();
            ServerFileNameList = new List<string>();
        }

        public TransmissionObject(string[] serverFileNameList, string basicFileName, string settingsFolder, TransmissionAuthorization authorization)
        {
            InitDownloadProfile(serverFileNameList, basicFileName, settingsFolder, authorization);
        }

        /// <summary>
        /// A repeated call discards earlier entries instead of appending to them, and a null array
        /// makes AddRange throw.
        /// </summary>
        public void InitDownloadProfile(string[] serverFileNameList, string basicFileName, string settingsFolder, TransmissionAuthorization authorization)
        {
            LocalFileNameList = new List<string>();
            ServerFileNameList = new List<string>();

            Authorization = authorization;
            ServerFileNameList.AddRange(serverFileNameList);
            InitDownloadByProfile(basicFileName, settingsFolder);
        }

        private void InitDownloadByProfile(string basicFileName, string settingsFolder)
        {
             foreach (string serverFileName in ServerFileNameList)
             {
                 string localFilePath = GetDownloadFilePath(serverFileName, basicFileName, settingsFolder);
                 LocalFileNameList.Add(localFilePath);
             }
        }

        /// <summary>
        /// For basicFileName "A" and settingsFolder "S", "x/A.XML" maps to "S\A.XML", while
        /// "x/A.dat" or "x/B.xml" maps to "S\A\A.dat" or "S\A\B.xml". Only the extension is
        /// lower-cased, so the file name keeps its case.
        /// </summary>
        private string GetDownloadFilePath(string srcFileFullName, string basicFileName, string settingsFolder)
        {
            string ext = Path.GetExtension(srcFileFullName.ToLower());
            string fileNameOnly = Path.GetFileName(srcFileFullName);
            string destStr = string.Empty;

            // The comparison is case-sensitive, so "a.xml" with basicFileName "A" goes to the
            // subfolder.
            if (basicFileName == Path.GetFileNameWithoutExtension(fileNameOnly))
            {
                if ((ext.Contains(".png")) || (ext.Contains(".xml")) || (ext.Contains(".ini")) || (ext.Contains(".pav")))
                {
                    destStr = Path.Combine(settingsFolder, fileNameOnly);
                }
                else
                {
                    destStr = Path.Combine(settingsFolder, basicFileName, fileNameOnly);
                }
            }
            else
            {
                destStr = Path.Combine(settingsFolder, basicFileName, fileNameOnly);
            }

            return destStr;
        }
    }
}
