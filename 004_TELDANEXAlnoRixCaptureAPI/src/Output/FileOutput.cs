/*
 * Turns a list of scanned pages into image files on disk, building each folder and file name from
 * the profile's naming rules and advancing document and page counters as pages go by. OutputPages
 * drives one run. OutputBegin resets the per-run state and checks whether names would collide.
 * OutputPage is then called for each page to advance the counters, build and check the target
 * path, and record it. OutputEnd writes the files that were not written at once and moves any
 * temporary copies into place. OutputPageList, tempOutputPageList and SaveFilePageIndexesList stay
 * parallel by index; afterwards the counters become the profile's next starting values, and
 * temporary folders are removed even when a step throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Image;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.API.Output
{
    /// <summary>
    /// Base output for single-file formats; GetFileOutput returns FileOutputMultiTiff, a subclass,
    /// for multipage TIFF, and the virtual begin, page, counter and end methods and the protected
    /// state below are shared with it.
    /// </summary>
    public class FileOutput
    {
        /// <summary>
        /// Picks which counter GetNextIndex reports: the document counter or the page counter.
        /// </summary>
        public enum INDEX_ITEM
        {
            DOC_INDEX,
            PAGE_INDEX
        }

        #region File Save

        /// <summary>
        /// Current value written by DOCUMENT_COUNTER name items; OutputBegin loads it from the
        /// profile's starting value and CalculateDocCounterAndPageCounter raises it each time a new
        /// separator starts.
        /// </summary>
        protected int documentCounter;
        /// <summary>
        /// Current value written by PAGE_COUNTER name items; it starts at the profile's starting
        /// value and either advances per page or restarts at a new document.
        /// </summary>
        protected int pageCounter;
        /// <summary>
        /// Pages handled so far in the current run; zero marks the first page, for which the
        /// counters are not advanced.
        /// </summary>
        protected int pageCount;

        protected ProfileSettings profileSettings;
        protected ArrayList pageInfoList;
        protected ArrayList docSeparatorInfoList;
        /// <summary>
        /// Current overwrite answer; a reply from the handler replaces QUESTION, so later
        /// collisions in the same run reuse that answer, and OutputEnd hands it back to the caller.
        /// </summary>
        protected ProfileSettings.OVER_WRITE_MODE overWriteMode;
        protected BatchInfo.OverWriteHandler overWriteFunc;
        protected BatchInfo.FixFileNameHandler fixFileNameFunc;
        /// <summary>
        /// When set, OutputPage writes each file at once and OutputEnd neither writes nor moves
        /// files.
        /// </summary>
        protected bool isScanSave;
        /// <summary>
        /// Set to true by the constructor; together with the profile's same-file-name setting it
        /// decides whether a repeated path counts as a collision and whether OutputEnd writes the
        /// files.
        /// </summary>
        protected bool isSinglePageFile;
        /// <summary>
        /// Set when the naming rules would give different pages one file name and this was
        /// accepted; OutputPage then returns false, so OutputPages stops after one page.
        /// </summary>
        protected bool isOnlyOneFileOutput;
        /// <summary>
        /// Timestamp shared by all date and time name items of one run, so every page of the run
        /// gets the same date text.
        /// </summary>
        protected DateTime outputPagesStartDateTime;
        /// <summary>
        /// When set, files are written to a temporary path first and moved to their final path in
        /// OutputEnd.
        /// </summary>
        protected bool isFirstMakeTempFolder;
        /// <summary>
        /// Holds one temporary path for each entry of OutputPageList at the same index; entries are
        /// removed and re-added together with it.
        /// </summary>
        protected List<string> tempOutputPageList; // Save File Compare the temporary file path.
        /// <summary>
        /// Time-based name of the hidden subfolder placed beside each target file when no temporary
        /// root is given; empty otherwise.
        /// </summary>
        protected string tempFolderName;
        /// <summary>
        /// Root for temporary files; when empty, temporaries go into a tempFolderName subfolder of
        /// each target folder instead.
        /// </summary>
        protected string tempFolderPath;

        /// <summary>
        /// Pages counted per document separator index; CalculateSepPageCount adds an entry when a
        /// separator starts and increments it for each following page.
        /// </summary>
        public Dictionary<int, int> SaveSepPageCountInfoMap { get; protected set; }
        public List<string> OutputPageList { get; protected set; } // Used to compare the physical file path or write pc temporary folder path to check overwrite override.
        /// <summary>
        /// For each entry of OutputPageList, the page indexes to save into that file; OutputPage
        /// here stores one index per entry.
        /// </summary>
        public List<List<int>> SaveFilePageIndexesList { get; protected set; }

        /// <summary>
        /// True only when the list exists, is non-empty and pageIndex lies in 0..Count-1; for
        /// example index 3 in a three-page list is out of range.
        /// </summary>
        protected bool IsPageExist(int pageIndex)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            bool isExist = true;

            if (pageInfoList == null)
            {
                isExist = false;
            }
            else if (pageInfoList.Count <= 0)
            {
                isExist = false;
            }
            else if (pageIndex < 0 || pageIndex >= pageInfoList.Count)
            {
                isExist = false;
            }

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return isExist;
        }

        /// <summary>
        /// Compares the separator index of the page with that of the previous output page; pages of
        /// one separator form one document, so a different index means a new document starts.
        /// </summary>
        protected bool IsNewSeperator(int pageIndex, int prevPageIndex)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            bool newSeparator = false;
            if (!IsPageExist(prevPageIndex)) //Can not be less than 0
            {
                newSeparator = true;
            }

            var page = (PageInfo)pageInfoList[pageIndex];
            var prevPage = (PageInfo)pageInfoList[prevPageIndex];
            if (page.DocSepIndex == prevPage.DocSepIndex)
            {
                newSeparator = false;
            }
            else
            {
                newSeparator = true;
            }

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return newSeparator;
        }
       
        /// <summary>
        /// Builds the final path for one page. The file name comes from the profile's name rules,
        /// is joined to the folder the caller built, split into drive, folders and name by
        /// ProcessFileName, and given the extension of the file format. On return saveFolderName
        /// holds the folder part without name-rule subfolders, and, only when a temporary copy is
        /// used, tempFilePath holds the matching temporary path. Throws when the path is too long,
        /// the name is empty or invalid, a folder can't be created or overwriting is refused.
        /// </summary>
        protected string GetSaveFullPath(PageInfo pageInfo, ref string saveFolderName, bool isFirstMakeTempFolder, ref string tempFilePath)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            Logger.Default.Info(string.Format("MakeSaveFileName:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            List<NameRuleItem> nameRuleItemList = profileSettings.NameSchema.NameRuleItemList;
            string saveFileName = MakeSaveFolderOrFileName(pageInfo, nameRuleItemList);

            // Check Folder Name, Create Folder
            string saveFolderFullName = saveFolderName;
            // ******* File Name *******
            string saveFolderNameWithoutDriverPart = saveFolderName;
            // Example: folder "C:\Out" and name "Doc\0001" (from a FOLDER_SEPARATOR item) leave
            // saveFolderFullName "C:\Out\Doc\", saveFileName "0001",
            // saveFolderNameWithoutDriverPart "Out\Doc\", and return "C:\Out" into saveFolderName,
            // if the suffix handling leaves the parts unchanged.
            saveFolderName = ProcessFileName(ref saveFolderFullName, ref saveFileName, ref saveFolderNameWithoutDriverPart);

            // Combined full pathname of saved
            string fileFormatString = GetFileFormatString(profileSettings.FileFormat);
            // saveFolderFullName already ends with a backslash, so plain concatenation gives for
            // example "C:\Out\Doc\0001.tif".
            string saveFileFullName = saveFolderFullName + saveFileName + fileFormatString;
            Logger.Default.Info(string.Format("saveFileFullName:{0}", saveFileFullName)); //$NON-NLS-1$

            // Check the length of the file name is more than 240
            CheckFileFullPathLength(saveFileFullName);

            // A path that exists on disk, or one already produced in this run, goes through the
            // overwrite decision, which throws when overwriting is refused.
            if (IsCallOverWriteFunc(saveFileFullName, OutputPageList))
            {
                CallOverWriteFunc(saveFileFullName);
            }

            // Creates the target folder, including name-rule subfolders, as a visible folder.
            ProcessDirectory(saveFolderFullName, false);

            if (isFirstMakeTempFolder)
            {
                // The drive-less form lets the temporary path repeat the target's folder structure
                // below tempFolderPath.
                string saveFileFullNameWithoutDriverPart = saveFolderNameWithoutDriverPart + saveFileName + fileFormatString;
                tempFilePath = GetTempFilePathFromSaveFilePath(saveFileFullName, saveFileFullNameWithoutDriverPart, tempFolderPath, tempFolderName);
                string directory = Path.GetDirectoryName(tempFilePath);
                // The temporary folder is hidden only when it sits beside the target file, that is
                // when no temporary root was supplied.
                ProcessDirectory(directory, string.IsNullOrEmpty(tempFolderPath));
            }

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return saveFileFullName;
        }

        /// <summary>
        /// Concatenates one piece per name rule item in list order, with nothing between pieces;
        /// used for both the profile's folder item list and its file name item list. Items that
        /// lack their parameter, and item kinds not listed, add nothing, so the result can be
        /// empty.
        /// </summary>
        protected string MakeSaveFolderOrFileName(PageInfo pageInfo, List<NameRuleItem> nameRuleItemList)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            var sb = new StringBuilder();

            foreach (NameRuleItem nameRuleItem in nameRuleItemList)
            {
                switch (nameRuleItem.RuleItem)
                {
                    case ProfileSettings.NAME_RULE_ITEM.STRING:
                    case ProfileSettings.NAME_RULE_ITEM.PROFILE_NAME:
                    case ProfileSettings.NAME_RULE_ITEM.BATCH_NAME:
                        // The first parameter holds the literal text for these items.
                        if (nameRuleItem.ParaList != null && nameRuleItem.ParaList.Count > 0)
                        {
                            sb.Append(nameRuleItem.ParaList[0]);
                        }
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.USER_NAME:
                        sb.Append(Environment.UserName);
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.STATION_NAME:
                        // The machine's host name as reported by the network stack.
                        IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
                        sb.Append(ipProperties.HostName);
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.EDIT_STRING:
                        sb.Append(profileSettings.NameSchema.EditString);
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.USER_ENVIRONMENT_VALUE:
                    case ProfileSettings.NAME_RULE_ITEM.SYS_ENVIRONMENT_VALUE:
                        if (nameRuleItem.ParaList != null && nameRuleItem.ParaList.Count > 0)
                        {
                            // The first parameter names the variable, read from the user or
                            // machine scope; a variable that is not set returns null, and
                            // appending null adds nothing.
                            EnvironmentVariableTarget target = EnvironmentVariableTarget.User;
                            if (nameRuleItem.RuleItem == ProfileSettings.NAME_RULE_ITEM.SYS_ENVIRONMENT_VALUE)
                            {
                                target = EnvironmentVariableTarget.Machine;
                            }
                            sb.Append(Environment.GetEnvironmentVariable((string)nameRuleItem.ParaList[0], target));
                        }
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.DATE_SYS:
                        // Uses the run's start time, formatted with the current culture's short
                        // date pattern.
                        sb.Append(outputPagesStartDateTime.Date.ToShortDateString());
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.DATE_YYYYMMDD:
                    case ProfileSettings.NAME_RULE_ITEM.DATE_MMDDYYYY:
                    case ProfileSettings.NAME_RULE_ITEM.DATE_DDMMYYYY:
                    case ProfileSettings.NAME_RULE_ITEM.DATE_DD:
                    case ProfileSettings.NAME_RULE_ITEM.DATE_MM:
                    case ProfileSettings.NAME_RULE_ITEM.DATE_YY:
                    case ProfileSettings.NAME_RULE_ITEM.DATE_YYYY:
                    case ProfileSettings.NAME_RULE_ITEM.DATE_YYDDD:
                    case ProfileSettings.NAME_RULE_ITEM.TIME_HHMMSS_24:
                        if (nameRuleItem.ParaList != null && nameRuleItem.ParaList.Count > 0)
                        {
                            // For YYDDD the first parameter indexes Const.DATE_STRING_SPLIT to
                            // pick the text placed between the two-digit year and the three-digit
                            // day of the year; the 36th day is written 036.
                            if (nameRuleItem.RuleItem == ProfileSettings.NAME_RULE_ITEM.DATE_YYDDD)
                            {
                                sb.Append(outputPagesStartDateTime.ToString("yy") + Const.DATE_STRING_SPLIT[(int)nameRuleItem.ParaList[0]] + string.Format("{0:D3}", outputPagesStartDateTime.DayOfYear));
                            }
                            else
                            {
                                // For the other date and time items the first parameter is a
                                // DateTime format string applied to the run's start time.
                                sb.Append(outputPagesStartDateTime.ToString((string)nameRuleItem.ParaList[0]));
                            }
                        }
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.DOCUMENT_COUNTER:
                        // Builds a format such as {0:D4} from the minimum digit count, so counter
                        // 7 with four digits gives 0007; longer values keep all their digits.
                        string docDigitString = "{0:D" + profileSettings.NameSchema.DocumentMinDigit.ToString() + "}";
                        sb.Append(string.Format(docDigitString, documentCounter));
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER:
                        int pageIndex = pageCounter;
                        // With fixed digits the counter is first cut to its last PageMinDigit
                        // digits: 1005 with three digits becomes 5 and is written 005.
                        if(profileSettings.NameSchema.IsPcStartingValueDigitsFix)
                        {
                            pageIndex = GetDigitsFixPageIndex(pageIndex, profileSettings.NameSchema.PageMinDigit);
                        }
                        string pageDigitString = "{0:D" + profileSettings.NameSchema.PageMinDigit.ToString() + "}";
                        sb.Append(string.Format(pageDigitString, pageIndex));
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.FOLDER_SEPARATOR:
                        // A backslash makes ProcessFileName treat the text before it as a
                        // subfolder.
                        sb.Append(@"\");
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.META_DATA:
                        if (nameRuleItem.ParaList != null && nameRuleItem.ParaList.Count > 0)
                        {
                            // The first parameter names a metadata field of the page; a field that
                            // is not found adds nothing.
                            var fi = pageInfo.GetField(nameRuleItem.ParaList[0].ToString());
                            if (fi != null)
                            {
                                string FieldResult = fi.FieldResult;
                                // The field text goes through GetStringSuffix and, for barcode
                                // zone fields, through GetUnicodeStringByByteCount with 128 before
                                // it is appended.
                                FieldResult = CommonFunc.Instance.GetStringSuffix(FieldResult, true, false, true, true, false);
                                if (fi.FieldType == ProfileSettings.FIELD_TYPE.BARCODEZONE)
                                {
                                    FieldResult = CommonFunc.Instance.GetUnicodeStringByByteCount(FieldResult, 128);
                                }

                                sb.Append(FieldResult);
                            }
                        }
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.OUTPUT_SIDE:
                        // F for front pages, B for any other side.
                        sb.Append(pageInfo.PageSide == PageInfo.PAGE_SIDE.FRONT ? "F" : "B");
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.SEPARATOR:
                        // Appended only when the page's separator index lies inside
                        // docSeparatorInfoList.
                        if (IsDocSepExist(pageInfo.DocSepIndex))
                        {
                            string separatorString = ((SeparatorInfo)docSeparatorInfoList[pageInfo.DocSepIndex]).SeparatorString;
                            if (string.IsNullOrEmpty(separatorString))
                            {
                                // A separator without its own text gets a 1-based four-digit
                                // default: index 2 gives SEPARATOR0003.
                                separatorString = string.Format("{0}{1:D4}", "SEPARATOR", pageInfo.DocSepIndex + 1);
                            }
                            separatorString = CommonFunc.Instance.GetUnicodeStringByByteCount(separatorString, 128);
                            sb.Append(separatorString);
                        }
                        break;

                    case ProfileSettings.NAME_RULE_ITEM.STREAM_COUNTER:
                        sb.Append(pageInfo.StreamCounter.ToString());
                        break;

                    default:
                        break;
                }
            }

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return sb.ToString();
        }

        /// <summary>
        /// Counts pages per separator: a new separator adds its index with one page, and a
        /// following page of the same separator adds one. Dictionary.Add throws on a key already
        /// present, so each separator's pages are expected in one contiguous run. A page that is
        /// not new and whose separator has no entry is not counted.
        /// </summary>
        protected void CalculateSepPageCount(Dictionary<int, int> saveSepPageCountInfoMap, bool isNewSeperator, int seperatorIndex)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            if (isNewSeperator)
            {
                saveSepPageCountInfoMap.Add(seperatorIndex, 1);
            }
            else
            {
                if (saveSepPageCountInfoMap.ContainsKey(seperatorIndex))
                {
                    saveSepPageCountInfoMap[seperatorIndex] += 1;
                }
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        /// <summary>
        /// Writes the given pages to one file in the chosen format: BITMAP and JPEG2000 through
        /// SaveBMP and JPEG through SaveJPEG use only the first page, while both TIFF formats pass
        /// every page to SaveTiff. Formats not listed write nothing. A failure is rethrown as a
        /// PSCException carrying the error message and the path.
        /// </summary>
        protected void SaveFile(string fullFilePath, ProfileSettings.FILE_FORMAT fileFormat, ProfileSettings.COMPRESSION_TYPE compressionType, int fileBitDepth, ProfileSettings.JPEG_QUALITY jpegQuailty, List<PageInfo> piList)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            Logger.Default.Info(string.Format("SaveFile Start. File Format:{0}", fileFormat.ToString()));
            try
            {
                switch (fileFormat)
                {
                    case ProfileSettings.FILE_FORMAT.BITMAP:
                    case ProfileSettings.FILE_FORMAT.JPEG2000:
                        {
                            ImageFunc.Instance.SaveBMP(fullFilePath, piList[0], fileBitDepth);
                        }
                        break;
                    case ProfileSettings.FILE_FORMAT.TIFF:
                    case ProfileSettings.FILE_FORMAT.MULTIPAGE_TIFF:
                        {
                            MultiTiffFunc.Instance.SaveTiff(fullFilePath, piList, compressionType, fileBitDepth, (int)jpegQuailty);
                        }
                        break;
                    case ProfileSettings.FILE_FORMAT.JPEG:
                        {
                            ImageFunc.Instance.SaveJPEG(fullFilePath, piList[0], (int)jpegQuailty, fileBitDepth);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Checked first so an over-long path is reported by its own exception instead of
                // the general save error.
                CheckFileFullPathLength(fullFilePath);
                PSCException pex = ex as PSCException;
                if (pex != null)
                {
                    PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1001, 0, new string[0]);
                }
                throw PSCException.GetPSCEx(ex, 1121, 57, new string[] { ex.Message, fullFilePath });
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        protected string MakeTempFolderName()
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            // Time of day down to milliseconds as nine digits; 14:30:05.250 gives 143005250.
            string folderName = DateTime.Now.ToString("HHmmssfff");
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return folderName;
        }

        /// <summary>
        /// Without a temporary root, inserts tempFolderName as an extra folder just before the file
        /// name: "C:\Out\Doc\0001.tif" with name 143005250 becomes "C:\Out\Doc\143005250\0001.tif".
        /// With a root such as "T:\tmp", the drive-less target "Out\Doc\0001.tif" is placed under
        /// it as "T:\tmp\Out\Doc\0001.tif".
        /// </summary>
        protected string GetTempFilePathFromSaveFilePath(string saveFilePath, string saveFilePathWithoutDriverPart, string tempFolderPath, string tempFolderName)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            string tempFilePath = string.Empty;
            string path = string.Empty;

            // Replace Parent directory with TempFolder
            if (string.IsNullOrEmpty(tempFolderPath))
            {
                path = saveFilePath;
                // Adding one moves the insertion point just past the last backslash, in front of
                // the file name.
                int index = path.LastIndexOf(@"\") + 1;
                if (index >= 0 && index < path.Length)
                {
                    path = path.Insert(index, tempFolderName + @"\");
                    tempFilePath = path;
                }
            }
            else
            {
                path = saveFilePathWithoutDriverPart;
                path = tempFolderPath + @"\" + path;
                tempFilePath = path;
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return tempFilePath;
        }

        /// <summary>
        /// Throws a PSCException naming the path when its byte count, as reported by
        /// GetUnicodeStringByteCount, is above 240.
        /// </summary>
        protected void CheckFileFullPathLength(string fileFullPath)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            int length = CommonFunc.Instance.GetUnicodeStringByteCount(fileFullPath);

            if (length > 240)
            {
                throw PSCException.GetPSCEx(1121, 56, new string[] { fileFullPath });
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        /// <summary>
        /// Reports a collision when the file already exists on disk, or when the same path was
        /// already produced in this run and names are not meant to be shared by several pages.
        /// </summary>
        protected bool IsCallOverWriteFunc(string saveFileFullName, List<string> outputPageList)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            bool diskExistsFlag = File.Exists(saveFileFullName);
            if (diskExistsFlag)
            {
                Logger.Default.Info(string.Format("DiskExistsFile:{0}", saveFileFullName));
            }
            // When pages are not single files and the profile saves several pages under one name,
            // a repeated path is expected and does not count as a collision.
            bool pageExistsFlag = (isSinglePageFile || !profileSettings.NameSchema.IsSaveSameFileName())
                            && outputPageList.Exists(x => x.Equals(saveFileFullName));
            if (pageExistsFlag)
            {
              Logger.Default.Info(string.Format("ReleasePageExistsFile:{0}", saveFileFullName));
            }
            bool result = diskExistsFlag ? true : pageExistsFlag;
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return result;
        }

        /// <summary>
        /// Creates the directory, with any missing parents, only when it does not exist, and marks
        /// the new directory hidden when asked; any failure while creating becomes a PSCException
        /// naming the directory. An existing directory is left as it is, attributes included.
        /// </summary>
        protected void ProcessDirectory(string directory, bool isSetHide)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                    if (isSetHide)
                    {
                        FileAttributes attribute = File.GetAttributes(directory);
                        File.SetAttributes(directory, attribute | FileAttributes.Hidden);
                    }
                }
                catch
                {
                    throw PSCException.GetPSCEx(1121, 50, new string[] { directory });
                }
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        /// <summary>
        /// Removes temporary output after a run. Without a temporary root it deletes, recursively,
        /// the folder holding each temporary file, which is the timestamped subfolder; with a root
        /// it deletes the whole root. Errors while deleting are ignored, so cleanup does not
        /// replace the run's own exception.
        /// </summary>
        protected void DeleteTempFilesAndFolders()
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            try
            {
                if (isFirstMakeTempFolder)
                {
                    if (string.IsNullOrEmpty(tempFolderPath))
                    {
                        for (int i = 0; i < tempOutputPageList.Count; ++i)
                        {
                            string directory = Path.GetDirectoryName(tempOutputPageList[i]);
                            if (Directory.Exists(directory))
                            {
                                Directory.Delete(directory, true);
                            }
                        }
                        // Cleared so that a second cleanup call finds nothing left to delete.
                        tempOutputPageList.Clear();
                    }
                    else
                    {
                        if (Directory.Exists(tempFolderPath))
                        {
                            Directory.Delete(tempFolderPath, true);
                        }
                    }
                }
            }
            catch
            {
            }

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        // Test if index exists
        private bool IsDocSepExist(int docSepIndex)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            // True only when the separator list exists, is non-empty and docSepIndex lies in
            // 0..Count-1.
            bool isExist = true;

            if (docSeparatorInfoList == null)
            {
                isExist = false;
            }
            else if (docSeparatorInfoList.Count <= 0)
            {
                isExist = false;
            }
            else if (docSepIndex < 0 || docSepIndex >= docSeparatorInfoList.Count)
            {
                isExist = false;
            }

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return isExist;
        }

        /// <summary>
        /// Suffix processing, driving part and directory part separation
        /// </summary>
        /// <param name="folderName">Folder path</param>
        /// <param name="fileName"> file name</param>
        /// <param name="folderNameWithoutDriverPart">Folder path does not contain the drive part</param>
        /// <returns>Folder path containing the driven part</returns>
        private string ProcessFileName(ref string folderName, ref string fileName, ref string folderNameWithoutDriverPart)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            // Makes the folder end with exactly one backslash and joins the name to it, so rule
            // output "Doc\0001" becomes "C:\Out\Doc\0001".
            folderName = folderName.TrimEnd(new char[] { '\\' });
            folderName += @"\";
            fileName = fileName.TrimEnd(new char[] { '\\' });
            fileName = folderName + fileName;
            string driverPath = string.Empty;

            // Check the validity and acquisition driver part
            fileName = CheckDriverPath(fileName, ref driverPath);

            // Strips the root from the folder and then, using the folder's remaining length, the
            // folder from the joined path, leaving only the rule-generated part: "Out\" and
            // "Doc\0001" in the example.
            string driverRemoveFolderName = folderName.Substring(driverPath.Length, folderName.Length - driverPath.Length);
            string driverRemoveFileName = fileName.Substring(driverRemoveFolderName.Length, fileName.Length - driverRemoveFolderName.Length);

            driverRemoveFolderName = CommonFunc.Instance.GetStringSuffix(driverRemoveFolderName, false, true, false, false, false);
            driverRemoveFileName = CommonFunc.Instance.GetStringSuffix(driverRemoveFileName, false, true, false, false, false);

            // Splitting "Out\" gives a trailing empty element, so folderIndex points at that empty
            // slot and every real folder element lies at or before it.
            string[] folderArray = driverRemoveFolderName.Split('\\');
            string[] fileArray =  driverRemoveFileName.Split('\\');
            int folderIndex = folderArray.Length - 1;
            string folderPath = string.Empty;

            // Folder and name segments are walked as one list: segments up to folderIndex form the
            // returned folder path, every segment but the last forms the drive-less hierarchy, and
            // the last one becomes the file name.
            var pathList = new List<string>();
            pathList.AddRange(folderArray);
            pathList.AddRange(fileArray);

            folderPath = driverPath;
            folderName = driverPath;
            fileName = string.Empty;

            var sb = new StringBuilder(folderPath);
            var sbHierarchy = new StringBuilder();
            for (int i = 0; i < pathList.Count; ++i)
            {
                // Trailing spaces are dropped from each segment, and empty segments, such as those
                // from doubled backslashes, are skipped.
                pathList[i] = pathList[i].TrimEnd(new char[] { ' ' });
                if (string.IsNullOrEmpty(pathList[i]))
                {
                    continue;
                }

                // Block device verification
                if (CommonFunc.Instance.IsWindowsDeviceUsed(pathList[i]))
                {
                    // Block device, if used to directly give up
                    throw PSCException.GetPSCEx(1121, 63, new string[] { pathList[i].TrimEnd(new char[] { ' ' }) });
                }
                else if (i < pathList.Count - 1)
                {
                    if (i <= folderIndex)
                    {
                        sb.Append(pathList[i] + @"\");
                    }
                    sbHierarchy.Append(pathList[i] + @"\");
                }
                else if (i == pathList.Count - 1)
                {
                    // When the last segment is empty it is skipped, so fileName stays empty and
                    // the check below throws.
                    fileName = pathList[i];
                }
            }

            // Example result: hierarchy "Out\Doc\", folderName "C:\Out\Doc\", fileName "0001" and
            // returned folderPath "C:\Out".
            folderNameWithoutDriverPart = sbHierarchy.ToString();
            folderName = folderName + folderNameWithoutDriverPart; ;

            folderPath = sb.ToString().TrimEnd(new char[] { '\\' });

            // For network output the full target folder is checked, and created when missing,
            // before any file is written.
            if (profileSettings.DoReleaseToNetwork)
            {
                string username = profileSettings.NetworkFolderID;
                string pwd = profileSettings.NetworkFolderPassword;
                string netpath = folderName;
                if (!IsAccessToNetworkFolder(netpath, username, pwd, false, profileSettings.NetworkFolderUseDefaultCred))
                {
                    throw PSCException.GetPSCEx(1121, 65, new string[] { netpath });
                }
            }

            // ******* File name verification The file name exist ******* //
            if (string.IsNullOrEmpty(fileName))
            {
                throw PSCException.GetPSCEx(1121, 64, new string[0]);
            }

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return folderPath;
        }

        /// <summary>
        /// Keeps only the last pageDigit decimal digits when the number is longer: 1234 with 3
        /// digits gives 1234 % 1000 = 234, while 99 stays 99. The result can be 0, as for 1000.
        /// </summary>
        private int GetDigitsFixPageIndex(int pageIndex, int pageDigit)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            string pageIndexString = pageIndex.ToString();
            int newPageIndex = pageIndex;
            if(pageIndexString.Length > pageDigit)
            {
                newPageIndex = pageIndex % (int)Math.Pow(10, pageDigit);                
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return newPageIndex;
        }

        /// <summary>
        /// Extension for the target path; BITMAP and JPEG2000 both map to .bmp, matching SaveFile,
        /// which saves both through SaveBMP. Formats not listed give an empty extension.
        /// </summary>
        private string GetFileFormatString(ProfileSettings.FILE_FORMAT fileFormat)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            string result = string.Empty;
            switch (fileFormat)
            {
                case ProfileSettings.FILE_FORMAT.BITMAP:
                case ProfileSettings.FILE_FORMAT.JPEG2000:
                    result = ".bmp";
                    break;

                case ProfileSettings.FILE_FORMAT.TIFF:
                case ProfileSettings.FILE_FORMAT.MULTIPAGE_TIFF:
                    result = ".tif";
                    break;

                case ProfileSettings.FILE_FORMAT.JPEG:
                    result = ".jpg";
                    break;
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return result;
        }

        /// <summary>
        /// Decides whether the naming rules would make different pages share one file name. It
        /// checks only when the file name has no page counter, neither name list has metadata, the
        /// page list holds other than exactly one page and pages are not written at scan time. It
        /// then returns true when at least two separators have pages of this stream and the name
        /// has neither document counter nor separator item, or, with single-page files, when any
        /// separator holds more than one page of this stream.
        /// </summary>
        private bool IsFixFileName(ProfileSettings fileSettings, int streamCounter)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            List<NameRuleItem> list = fileSettings.FolderNameItemList;
            NameRule nameSchema = fileSettings.NameSchema;

            bool result = false;
            if (!nameSchema.HasItem(ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER)
                && !CommonFunc.Instance.HasNameRuleItemInList(list, ProfileSettings.NAME_RULE_ITEM.META_DATA)
                && !nameSchema.HasItem(ProfileSettings.NAME_RULE_ITEM.META_DATA)
                && pageInfoList.Count != 1 
                && !isScanSave)
            {
                int count = 0;
                for (int i = 0; i < docSeparatorInfoList.Count; ++i)
                {
                    // Example: separators 0 and 1 each holding pages of this stream, with no
                    // document counter or separator item in the name, reach count 2 and give true.
                    int sepCount = GetPageCountByDocSepIndexAndStreamCounter(i, streamCounter);
                    if (sepCount > 0)
                    {
                        count++;
                        if (count >= 2)
                        {
                            if (!nameSchema.HasItem(ProfileSettings.NAME_RULE_ITEM.DOCUMENT_COUNTER))
                            {
                                if (!nameSchema.HasItem(ProfileSettings.NAME_RULE_ITEM.SEPARATOR))
                                {
                                    result = true;
                                    break;
                                }
                            }
                        }
                    }
                    // If you have to stitch the same file name, and there are more than 2 pages in the original file, then Make a different file name
                    if (isSinglePageFile && sepCount > 1)
                    {
                        result = true;
                        break;
                    }
                }
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return result;
        }

        /// <summary>
        /// Counts the pages of one separator and stream. Stops at the first page with a higher
        /// separator index, so pageInfoList is expected in ascending separator order; matching
        /// pages placed after that point are not counted.
        /// </summary>
        private int GetPageCountByDocSepIndexAndStreamCounter(int docSepIndex, int streamCounter)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            int pageCount = 0;
            foreach (PageInfo pi in pageInfoList)
            {
                if (pi.DocSepIndex > docSepIndex)
                {
                    break;
                }
                if (pi.DocSepIndex == docSepIndex && pi.StreamCounter == streamCounter)
                {
                    pageCount++;
                }
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return pageCount;
        }

        /// <summary>
        /// Splits a full path into its root and the rest. A path starting with a backslash needs a
        /// second one and another backslash after the server name, giving a root like "\\server\";
        /// otherwise the first three characters, such as "C:\", are the root and must exist. Paths
        /// shorter than eight characters are rejected, and every rejection throws the same
        /// PSCException.
        /// </summary>
        private string CheckDriverPath(string fullPath, ref string driverPath)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            const int DEFAULT_DRIVE_LEN = 3;        // Drive C: Root directory Path length is 3

            int driveNameLen = DEFAULT_DRIVE_LEN;
            // Eight is the three-character root plus at least five further characters.
            if (fullPath.Length < driveNameLen + 5)
            {
                throw PSCException.GetPSCEx(1121, 51, new string[0]);
            }
            bool isNetwork = false;

            if (fullPath.Substring(0, 1).Equals(@"\"))
            {
                if (!fullPath.Substring(1, 1).Equals(@"\"))
                {
                    throw PSCException.GetPSCEx(1121, 51, new string[0]);
                }

                // The search starts at position 2 to skip the leading double backslash; the
                // backslash found ends the server name.
                int index = fullPath.IndexOf('\\', 2);
                if (index < 0)
                {
                    throw PSCException.GetPSCEx(1121, 51, new string[0]);
                }
                driveNameLen = index + 1;

                isNetwork = true;
            }

            driverPath = fullPath.Substring(0, driveNameLen);
            string fileName = fullPath.Substring(driveNameLen, fullPath.Length - driveNameLen);
            if (!isNetwork && !Directory.Exists(driverPath))
            {
                throw PSCException.GetPSCEx(1121, 51, new string[0]);
            }

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return fileName;
        }
        
        /// <summary>
        /// Checks that a network folder can be reached, creating it when missing, and returns false
        /// instead of throwing. The first call, with usepwd false, relies on the current
        /// connection; if listing or creating fails and onlyUseDefault is false, it calls itself
        /// once with usepwd true, which first connects with the profile's account through net use
        /// and then tries again.
        /// </summary>
        private bool IsAccessToNetworkFolder(string netpath, string username, string pwd, bool usepwd, bool onlyUseDefault)
        {
            try
            {
                Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                if (usepwd)
                {
                    Uri result = null;
                    try
                    {
                        // With an account the path must parse as a file URI; its authority, the
                        // server part of a UNC path, gives the share root to connect to.
                        result = new Uri(netpath);
                        if (!result.IsFile)
                        {
                            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                            return false;
                        }
                    }
                    catch
                    {
                        Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                        return false;
                    }
                    string ntpath = string.Format(@"\\{0}", result.Authority);
                    RunNetUseCmd(ntpath, username, pwd);
                }

                var dirInfo = new DirectoryInfo(netpath);
                if (dirInfo.Exists)
                {
                    // Listing the subfolders forces an access check against the share.
                    dirInfo.GetDirectories(); // Just to figure out  connection exists. In fact just stay connected
                }
                else
                {
                    dirInfo.Create();
                    // A fresh DirectoryInfo reads the folder's state again after creation.
                    dirInfo = new DirectoryInfo(netpath);
                    if (!dirInfo.Exists)
                    {
                        throw new Exception();
                    }
                }

                Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                return true;
            }
            catch
            {
                // The retry happens at most once, because the second call has usepwd set.
                if (!usepwd && !onlyUseDefault)
                {
                    Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                    return IsAccessToNetworkFolder(netpath, username, pwd, true, onlyUseDefault);
                }
                else
                {
                    Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Runs net use with the server path, password and user name, each quoted; any exception is
        /// logged and rethrown to IsAccessToNetworkFolder, which turns it into a false result.
        /// </summary>
        private void RunNetUseCmd(string netpath, string username, string pwd)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            try
            {
                CommonFunc.Instance.RunCmd(string.Format(@"{0} ""{1}"" ""{2}"" /user:""{3}""", "net use", SanitizeCmdArgument(netpath), SanitizeCmdArgument(pwd), SanitizeCmdArgument(username)));
            }
            catch
            {
                Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                throw;
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        // Keeps a value inside its quoted command argument
        private static string SanitizeCmdArgument(string value)
        {
            // Null and empty values are returned as they are; otherwise every double quote,
            // carriage return and line feed is removed.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace("\"", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty);
        }

        /// <summary>
        /// Decides whether a colliding path may be overwritten and throws a PSCException when it
        /// may not. In QUESTION mode the handler's answer becomes the new mode, so a YES or NO
        /// answer is reused for later collisions without asking again; any answer but YES refuses.
        /// Without a handler QUESTION refuses, NO refuses, and any other mode allows.
        /// </summary>
        private void CallOverWriteFunc(string saveFileFullName)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            bool overwrite = true;
            if (overWriteMode == ProfileSettings.OVER_WRITE_MODE.QUESTION)
            {
                if (overWriteFunc != null)
                {
                    overWriteMode = overWriteFunc(saveFileFullName);
                    if (overWriteMode != ProfileSettings.OVER_WRITE_MODE.YES)
                    {
                        overwrite = false;
                    }
                }
                else
                {
                    overwrite = false;
                }
            }
            else if (overWriteMode == ProfileSettings.OVER_WRITE_MODE.NO)
            {
                overwrite = false;
            }

            if (!overwrite)
            {
                Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                throw PSCException.GetPSCEx(1121, 121, new string[0]);
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        /// <summary>
        /// When IsFixFileName finds that pages would share one name, output is limited to one file.
        /// An earlier agreement passed in fixNameResult is reused without asking; otherwise the
        /// handler is asked, and a true answer is stored in fixNameResult for the caller. A missing
        /// handler or a false answer throws a PSCException.
        /// </summary>
        private void CallFixNameFunc(ProfileSettings fileSettings, BatchInfo.FixFileNameHandler fixNameFunc, int streamCounter, ref bool fixNameResult)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            // Multi-page same filename, whether the conditions for different file names  
            if (IsFixFileName(fileSettings, streamCounter))
            {
                // Has been determine whether the question does not join
                if (fixNameResult){
                    isOnlyOneFileOutput = true;
                }
                else if (fixNameFunc != null && fixNameFunc())
                {
                    isOnlyOneFileOutput = true;
                    fixNameResult = true;
                }
                else
                {
                    Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                    throw PSCException.GetPSCEx(1121, 122, new string[0]);
                }
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        #endregion


        /// <summary>
        /// Keeps references to the profile, the two handlers and the shared page and separator
        /// lists. Counters and per-run collections are set again by OutputBegin, so these starting
        /// values matter only until a run begins.
        /// </summary>
        public FileOutput(ProfileSettings profileSettings, BatchInfo.OverWriteHandler overWriteFunc, BatchInfo.FixFileNameHandler fixFileNameFunc, ArrayList pageInfoList, ArrayList docSeparatorInfoList, bool isScanSave)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            this.profileSettings = profileSettings;
            this.overWriteFunc = overWriteFunc;
            this.fixFileNameFunc = fixFileNameFunc;

            this.documentCounter = 0;
            this.pageCounter = 0;

            this.pageInfoList = pageInfoList;
            this.docSeparatorInfoList = docSeparatorInfoList;

            this.overWriteMode = ProfileSettings.OVER_WRITE_MODE.QUESTION;
            this.pageCount = 0;
            this.isScanSave = isScanSave;
            this.isSinglePageFile = true;
            this.isOnlyOneFileOutput = false;

            this.SaveSepPageCountInfoMap = new Dictionary<int, int>();
            this.OutputPageList = new List<string>();
            this.SaveFilePageIndexesList = new List<List<int>>();
            this.outputPagesStartDateTime = DateTime.Now;
            this.tempOutputPageList = new List<string>();
            this.tempFolderName = string.Empty;
            this.tempFolderPath = string.Empty;
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        /// <summary>
        /// Empty finalizer; it releases nothing.
        /// </summary>
        ~FileOutput()
        {
        }

        /// <summary>
        /// get FileOutput object.
        /// </summary>
        public static FileOutput GetFileOutput(ProfileSettings fileSettings, BatchInfo.OverWriteHandler overWrite, BatchInfo.FixFileNameHandler fixFileName, ArrayList pageList, ArrayList docSepList, ProfileSettings.FILE_FORMAT fileFormat, bool isScanAndSave)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            // MULTIPAGE_TIFF gets FileOutputMultiTiff; every other format, single-page TIFF
            // included, uses this class.
            switch (fileFormat)
            {
                case ProfileSettings.FILE_FORMAT.MULTIPAGE_TIFF:
                    {
                        Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                        return new FileOutputMultiTiff(fileSettings, overWrite, fixFileName, pageList, docSepList, isScanAndSave);
                    }
                default:
                    {
                        Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                        return new FileOutput(fileSettings, overWrite, fixFileName, pageList, docSepList, isScanAndSave);
                    }
            }
        }

        /// <summary>
        /// Output start
        /// </summary>
        public virtual void OutputBegin(int streamCounter, ProfileSettings.OVER_WRITE_MODE writeMode, ref bool fixNameResult, DateTime outputPagesStartDateTime, bool isFirstMakeTempFolder, string tempFolderPath)
        {
           
            // Resets the per-run state before the first page: counters take the profile's starting
            // values, the overwrite mode comes from the caller, and the output lists are emptied.
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            // Because header file information may be modified, where will have to copy the file name counter.
            this.documentCounter = profileSettings.NameSchema.DocumentStartingValue;
            this.pageCounter = profileSettings.NameSchema.PageStartingValue;
            this.overWriteMode = writeMode;
            this.pageCount = 0;
            this.isOnlyOneFileOutput = false;
            this.SaveSepPageCountInfoMap.Clear();
            this.OutputPageList.Clear();
            this.SaveFilePageIndexesList.Clear();
            this.outputPagesStartDateTime = outputPagesStartDateTime; ;
            this.isFirstMakeTempFolder = isFirstMakeTempFolder;
            this.tempFolderPath = tempFolderPath;

            this.tempOutputPageList.Clear();
            // A timestamped subfolder name is needed only when temporaries go next to their target
            // files.
            if (isFirstMakeTempFolder && string.IsNullOrEmpty(tempFolderPath))
            {
                this.tempFolderName = MakeTempFolderName();
            }
            else
            {
                this.tempFolderName = string.Empty;
            }


            // Runs last, so a refusal throws after the state was reset; OutputPages still cleans
            // up in its finally block.
            CallFixNameFunc(profileSettings, this.fixFileNameFunc, streamCounter, ref fixNameResult);

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        /// <summary>
        /// Specify the output pageIndex
        /// </summary>
        /// <param name="pageIndex">Specify the output of pageIndex</param>
        /// <param name="prevPageIndex">Pages Index Before specified Output</param>
        /// <returns>Will Output Individual Page true / false</returns>
        public virtual bool OutputPage(int pageIndex, int prevPageIndex)
        {
         
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            if (!IsPageExist(pageIndex))
            {
                throw PSCException.GetPSCEx(2069, 0, new string[0]);
            }

            // Counters are advanced before any name is built, because the name items read
            // documentCounter and pageCounter.
            int seperatorIndex = 0;
            bool isNewSeperator = CalculateDocCounterAndPageCounter(pageIndex, prevPageIndex, ref seperatorIndex);

            var pageInfo = (PageInfo)pageInfoList[pageIndex];
            // The folder comes from the folder item list; GetSaveFullPath replaces it with the
            // folder part of the final path, which is stored on the page for index output.
            var folderOrFileName = MakeSaveFolderOrFileName(pageInfo, this.profileSettings.FolderNameItemList);
            var tempFilePath = string.Empty;
            string path = GetSaveFullPath(pageInfo, ref folderOrFileName, isFirstMakeTempFolder, ref tempFilePath);

            pageInfo.FolderPathForIndexOuput = folderOrFileName;

            // Scan-time saving and temporary-first saving write the file now; otherwise OutputEnd
            // writes it.
            if (isScanSave || isFirstMakeTempFolder)
            {
                var list = new List<PageInfo>() { pageInfo};
                // Generation of image files
                SaveFile(isFirstMakeTempFolder ? tempFilePath : path, this.profileSettings.FileFormat, this.profileSettings.CompressionType, this.profileSettings.FileBitDepth, this.profileSettings.JPEGQuality, list);      
            }

            // Output portion is accumulated
            pageCount++;
            pageInfo.FilePath = path;
            CalculateSepPageCount(this.SaveSepPageCountInfoMap, isNewSeperator, seperatorIndex);
            
            // Add file path 
            int index = OutputPageList.IndexOf(path); // Find the same path
            // A path produced again replaces its earlier entry: that index is removed from all
            // three parallel lists and the new entry appended, so only the latest page for a path
            // is saved there. Example: lists [A, B] and path A again give [B, A].
            if (index >= 0)
            {
                OutputPageList.RemoveAt(index);                
            }

            OutputPageList.Add(path);

            if (isFirstMakeTempFolder)
            {
                if (index >= 0)
                {
                    tempOutputPageList.RemoveAt(index);
                }
                tempOutputPageList.Add(tempFilePath);
            }

            var pageIndexes = new List<int>();
            pageIndexes.Add(pageIndex);

            if (index >= 0)
            {
                SaveFilePageIndexesList.RemoveAt(index);
            }

            SaveFilePageIndexesList.Add(pageIndexes);

            
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            // False when only one file may be produced, which makes OutputPages stop after this
            // page.
            return !this.isOnlyOneFileOutput;
        }

        /// <summary>
        /// Calculate the header information
        /// </summary>
        public virtual bool CalculateDocCounterAndPageCounter(int pageIndex, int prevPageIndex, ref int seperatorIndex)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            // The first page of a run counts as a new separator and keeps the starting counters.
            bool newSeparator = true;
            var pageInfo = (PageInfo)pageInfoList[pageIndex];
            seperatorIndex = pageInfo.DocSepIndex;

            if (pageCount > 0)
            {
                var nameSchema = this.profileSettings.NameSchema;

                // OutputPages passes -1 as prevPageIndex only for its first page, where pageCount
                // is still 0, so this comparison is skipped for it.
                newSeparator = IsNewSeperator(pageIndex, prevPageIndex);
                if (newSeparator)
                {
                    documentCounter++;
                }

                // With a document counter in the name, a new document restarts the page counter at
                // its starting value unless auto-update is on, when it keeps counting. Example:
                // starting values 1 and separators [0, 0, 1] give page counters 1, 2, 1 and
                // document counters 1, 1, 2.
                if (nameSchema.HasItem(ProfileSettings.NAME_RULE_ITEM.DOCUMENT_COUNTER) && newSeparator != false)
                {
                    if (!nameSchema.IsPcStartingValueAutoUpdate)
                    {
                        pageCounter = nameSchema.PageStartingValue;
                    }
                    else
                    {
                        pageCounter++;
                    }
                }
                else
                {
                    pageCounter++;
                }
            }

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return newSeparator;
        }

        /// <summary>
        /// output end
        /// </summary>
        public virtual void OutputEnd(ref ProfileSettings.OVER_WRITE_MODE writeMode)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            // With scan-time saving every file is already written, so only the overwrite mode is
            // handed back.
            if(!isScanSave)
            {
                //when isFirstMakeTempFolder is true,it has wrote file to temp folder.
                if (!isFirstMakeTempFolder || (!isSinglePageFile && profileSettings.NameSchema.IsSaveSameFileName()))
                {                
                    // Each recorded path is saved with its listed pages, to its temporary path
                    // when temporaries are used; this runs when nothing was written yet or when
                    // several pages share one file.
                    for (int i = 0; i < OutputPageList.Count; ++i)
                    {
                        var page = new List<PageInfo>();
                        var pageIndexes = SaveFilePageIndexesList[i];

                        foreach (int index in pageIndexes)
                        {
                            var pageInfo = (PageInfo)pageInfoList[index];
                            page.Add(pageInfo);
                        }

                        SaveFile(this.isFirstMakeTempFolder ? this.tempOutputPageList[i] : OutputPageList[i],
                            this.profileSettings.FileFormat,
                            this.profileSettings.CompressionType,
                            this.profileSettings.FileBitDepth,
                            this.profileSettings.JPEGQuality, 
                            page);
                    }
                }

                // Each temporary file replaces its target by the same index: an existing target is
                // deleted and the temporary moved in. A failure is reported with the target path,
                // after the length check.
                if (isFirstMakeTempFolder)
                {
                    for(int i = 0; i < tempOutputPageList.Count; ++i)
                    {
                        try
                        {
                            if (File.Exists(OutputPageList[i]))
                            {
                                File.Delete(OutputPageList[i]);
                            }
                            File.Move(tempOutputPageList[i], OutputPageList[i]);
                        }
                        catch(Exception ex)
                        {
                            CheckFileFullPathLength(OutputPageList[i]);
                            throw PSCException.GetPSCEx(ex, 1121, 53, new string[] { OutputPageList[i] });                            
                        }
                    }
                }
            }

            // Returns the possibly updated overwrite answer so the caller can pass it to the next
            // run.
            writeMode = this.overWriteMode;
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        /// <summary>
        ///  According to the specified page index, output
        /// </summary>
        /// <param name="pageIndexes">Specified data index array that needs to be output</param>
        public void OutputPages(int[] pageIndexes, int streamCounter, ref ProfileSettings.OVER_WRITE_MODE writeMode, ref bool fixNameResult, DateTime outputPagesStartDateTime, bool isFirstMakeTempFolder, string tempFolderPath)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            try
            {
                OutputBegin(streamCounter, writeMode, ref fixNameResult, outputPagesStartDateTime, isFirstMakeTempFolder, tempFolderPath);

                for (int i = 0; i < pageIndexes.Length; ++i)
                {
                    int pageIndex = pageIndexes[i];
                    // The previous index is the preceding element of pageIndexes, not pageIndex -
                    // 1, so separators are compared in the caller's order.
                    int prevPageIndex = i > 0 ? pageIndexes[i - 1] : -1;
                    bool oneFileFlag = OutputPage(pageIndex, prevPageIndex);

                    // Only one reporting operations continue to determine whether the interruption of the output
                    if (!oneFileFlag)
                    {
                        break;
                    }
                }

                // OutputEnd runs before the counter update, so a failed write leaves the profile's
                // starting values as they were.
                this.OutputEnd(ref writeMode);

                // Counter Update
                profileSettings.NameSchema.DocumentStartingValue = GetNextIndex(INDEX_ITEM.DOC_INDEX);
                profileSettings.NameSchema.PageStartingValue = GetNextIndex(INDEX_ITEM.PAGE_INDEX);
            }
            finally
            {
                // Delete temp file and temp folder
                DeleteTempFilesAndFolders();
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
        }

        /// <summary>
        /// Get the next counter starting value, you need to bring to the next batch
        /// </summary>
        public int GetNextIndex(INDEX_ITEM indexItem)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            // Gives the starting value for the next run: the next counter value when the counter
            // is in the file name and auto-update is on, otherwise the unchanged starting value.
            // Values past 2,000,000,000 wrap to 1.
            NameRule nameRule = this.profileSettings.NameSchema;
            int nextIndex;
            if (indexItem == INDEX_ITEM.DOC_INDEX)
            {
                nextIndex = nameRule.DocumentStartingValue;
                if (nameRule.HasItem(ProfileSettings.NAME_RULE_ITEM.DOCUMENT_COUNTER))
                {
                    if (nameRule.IsDcStartingValueAutoUpdate)
                    {
                        nextIndex = this.documentCounter + 1;
                        if (nextIndex > 2000000000)
                        {
                            nextIndex = 1;
                        }
                    }
                }

                Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
                return nextIndex;
            }

            nextIndex = nameRule.PageStartingValue;
            if (nameRule.HasItem(ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER))
            {
                if (nameRule.IsPcStartingValueAutoUpdate)
                {
                    nextIndex = this.pageCounter + 1;
                    if (nextIndex > 2000000000)
                    {
                        nextIndex = 1;
                    }
                    // With fixed digits the next page value is cut to its last digits and 0
                    // becomes 1: counter 999 with three digits gives 1000, then 0, then 1.
                    if(nameRule.IsPcStartingValueDigitsFix)
                    {
                        nextIndex = GetDigitsFixPageIndex(nextIndex, nameRule.PageMinDigit);
                        if(nextIndex == 0)
                        {
                            nextIndex = 1;
                        }
                    }
                }
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodBase.GetCurrentMethod())); //$NON-NLS-1$
            return nextIndex;
        }
        
       
    }
}
