/*
 * Groups static helpers for the capture process: Windows service control through
 * ServiceController, resolution of job, profile and temp folders, running the external profile
 * export and import tools, file listing and access checks, driver profile name conversion, and
 * validation of captured field values. The folder helpers branch on m_bRunWithServer, choosing
 * between the sharing or settings folder and the storage work folder. Field validation runs from
 * CheckFieldProperties to a type-specific check: date checks rebuild partial system values through
 * GetDateFormatDateTime, and number checks end in CheckNumberDecimals, with GetBytesLength
 * deciding whether blank values pass. CheckPageCounterOrDocumentCounter reads the rules for a name
 * and resolves metadata rules through the recursive CheckFieldConfig.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Text.RegularExpressions;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
	public partial class CommonFunc
	{
		/// <summary>
		/// Returns true only when the service exists and its status reads Running. Stopped, Paused
		/// and any pending state give false, and an exception such as one for an unknown service
		/// name is logged and also gives false.
		/// </summary>
		public static bool IsServiceOpen(string serviceName)
		{
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			bool result = false;
			try {
				using (ServiceController serviceController = new ServiceController(serviceName)) {
					if (serviceController.Status == ServiceControllerStatus.Running) {
						result = true;
					}
				}
			}
			catch (Exception ex) {
				LoggerPSC.Default.Error(string.Format("Failed to IsServiceOpen.Error:{0}", ex.Message));
				result = false;
			}
			finally {
				LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			}
			return result;
		}

		/// <summary>
		/// A Stopped service gets a start request. A Paused service is first stopped through
		/// StopService, which uses its own controller, and then gets a start request. Start returns
		/// without waiting for Running, so true means a request was made or none was needed (a
		/// service already Running or in a pending state), not that the service is up. Any
		/// exception is logged and gives false.
		/// </summary>
		public static bool OpenService(string serviceName)
		{
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			try {
				using (ServiceController serviceController = new ServiceController(serviceName)) {
					if (serviceController.Status == ServiceControllerStatus.Stopped) {
						serviceController.Start();
					}
					if (serviceController.Status == ServiceControllerStatus.Paused) {
						StopService(serviceName);
						serviceController.Start();
					}
				}
				return true;
			}
			catch (Exception ex) {
				LoggerPSC.Default.Error(string.Format("Failed to ChangeServiceStartMode.Error:{0}", ex.Message));
				return false;
			}
			finally {
				LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			}
		}

		/// <summary>
		/// Returns true when the service is already Stopped or a stop has been requested. Stop does
		/// not wait for Stopped, so a caller that needs the final state must poll. Failures such as
		/// an unknown name or a service that refuses to stop are logged and return false.
		/// </summary>
		public static bool StopService(string serviceName)
		{
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			try {
				bool result = false;
				using (ServiceController serviceController = new ServiceController(serviceName)) {
					if (serviceController.Status == ServiceControllerStatus.Stopped) {
						result = true;
					}
					if (serviceController.Status != ServiceControllerStatus.Stopped) {
						serviceController.Stop();
						result = true;
					}
				}
				return result;
			}
			catch (Exception ex) {
				LoggerPSC.Default.Error(string.Format("Failed to ChangeServiceStartMode.Error:{0}", ex.Message));
				return false;
			}
			finally {
				LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			}
		}

		/// <summary>
		/// ServiceHelper.ChangeStartMode does the actual change. This wrapper only turns any
		/// exception, whether from building the controller or from that call, into a logged false.
		/// </summary>
		public static bool ChangeServiceStartMode(ServiceStartMode mode, string serviceName)
		{
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			try {
				ServiceController serviceController = new ServiceController(serviceName);
				ServiceHelper.ChangeStartMode(serviceController, mode);
				return true;
			}
			catch (Exception ex) {
				LoggerPSC.Default.Error(string.Format("Failed to ChangeServiceStartMode.Error:{0}", ex.Message));
				return false;
			}
			finally {
				LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			}
		}

		/// <summary>
		/// With a server (m_bRunWithServer true), jobs sit directly in the sharing folder.
		/// Standalone, they sit in a "work" child of the storage work folder, so D:\Store becomes
		/// D:\Store\work.
		/// </summary>
		private static string GetJobFolder(PSCSettings settings, PSCReadOnlySettings readOnlySettings)
		{
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			string jobFolder = settings.m_strSharingFolder;
			if (!readOnlySettings.m_bRunWithServer) {
				jobFolder = Path.Combine(settings.m_strStorageSeverWorkFolder, "work");
			}
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return jobFolder;
		}

		/// <summary>
		/// A non-empty profileFileName yields a file path inside the profile folder, not a job
		/// folder; only a null or empty name falls back to the plain job folder. In standalone mode
		/// the two differ by one level: profile files sit in the storage work folder, jobs in its
		/// "work" child.
		/// </summary>
		public static string GetJobFolder(PSCSettings settings, PSCReadOnlySettings readOnlySettings, string profileFileName)
		{
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			string result = profileFileName;
			if (string.IsNullOrEmpty(profileFileName)) {
				result = GetJobFolder(settings, readOnlySettings);
			}
			else {
				result = Path.Combine(GetProfileFolder(settings, readOnlySettings), profileFileName);
			}
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Standalone, this is the same storage work folder whose "work" child GetJobFolder
		/// returns. With a server it is SettingFilesDirectory.
		/// </summary>
		public static string GetProfileFolder(PSCSettings settings, PSCReadOnlySettings readOnlySettings)
		{
			string result = SettingFilesDirectory;
			if (!readOnlySettings.m_bRunWithServer) {
				result = settings.m_strStorageSeverWorkFolder;
			}
			return result;
		}

		/// <summary>
		/// Builds &lt;job folder&gt;\Temp\DEFAULT_DIRECTORYNAME\tempFolder. As with any
		/// Path.Combine, a rooted tempFolder discards the parts before it.
		/// </summary>
		public static string GetTempDirectoryForUplaod(PSCSettings settings, PSCReadOnlySettings readOnlySettings, string tempFolder)
		{
			return Path.Combine(GetJobFolder(settings, readOnlySettings), "Temp", CommonFunc.DEFAULT_DIRECTORYNAME, tempFolder);
		}

		public static string GetAlnoRixIPFolder()
		{
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			string result = string.Empty;
			// On a 64-bit OS the tools are looked up under the 32-bit Program Files folder.
			// ProgramFilesX86 resolves there whatever the bitness of this process, whereas
			// ProgramFiles would point at the 64-bit folder for a 64-bit process.
			if (Environment.Is64BitOperatingSystem) {
				result = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "AlnoRix IP", "TWAIN", "Profile");
			}
			else {
				result = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "AlnoRix IP", "TWAIN", "Profile");
			}
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return result;
		}

		public static string GetProfileImportPath()
		{
			return Path.Combine(GetAlnoRixIPFolder(), "pfimport.exe");
		}

		public static string GetProfileExportPath()
		{
			return Path.Combine(GetAlnoRixIPFolder(), "pfexport.exe");
		}

		/// <summary>
		/// An existing file is kept untouched unless overwrite is true. In that case it is deleted
		/// first, so any file found afterwards comes from this export. The tool gets the path in
		/// quotes so spaces survive, and the call blocks until the tool exits. Failures are only
		/// logged, so a caller cannot tell that no export happened.
		/// </summary>
		public static void ExportProfile(string path, bool overwrite = false)
		{
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			try {
				if (File.Exists(path)) {
					if (!overwrite) {
						return;
					}
					File.Delete(path);
				}
				System.Diagnostics.Process process = System.Diagnostics.Process.Start(GetProfileExportPath(), string.Format("-o -m -z -f \"{0}\"", path));
				process.WaitForExit();
				// SetFileAccount runs only after the export tool has exited, so it acts on the
				// finished file.
				SetFileAccount(path);
			}
			catch (Exception ex) {
				LoggerPSC.Default.Error(string.Format("Failed to ExportProfile.Error:{0}", ex.Message));
			}
			finally {
				LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			}
		}

		/// <summary>
		/// Blocks until the import tool exits. The path is passed in quotes and is not checked for
		/// existence first, and a failure to start the tool is logged and swallowed.
		/// </summary>
		public static void ImportProfile(string path)
		{
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			try {
				System.Diagnostics.Process process = System.Diagnostics.Process.Start(GetProfileImportPath(), string.Format("-a -m -z -f \"{0}\"", path));
				process.WaitForExit();
			}
			catch (Exception ex) {
				LoggerPSC.Default.Error(string.Format("Failed to ImportProfile.Error:{0}", ex.Message));
			}
			finally {
				LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			}
		}

		public static string GetScannerProfilePath(string folder)
		{
			return System.IO.Path.Combine(folder, SCANNER_PROFILE_NAME);
		}

		/// <summary>
		/// Keeps each path whose file-name part is not in specificName, in the original order.
		/// Matching uses String.Equals, so it is ordinal and case-sensitive and ignores
		/// directories. Example: ["C:\a\x.tif", "C:\b\y.xml"] with ["y.xml"] gives ["C:\a\x.tif"].
		/// </summary>
		public static List<string> GetFileNameListWithoutSpecificFile(List<string> fileNameLst, string[] specificName)
		{
			LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			List<string> result = new List<string>();
			try {
				// If the file list is null or empty, the result is an empty list, not the input.
				if (fileNameLst != null && fileNameLst.Count > 0) {
					string fileName;
					bool isExistFile;
					foreach (string filePathName in fileNameLst) {
						fileName = System.IO.Path.GetFileName(filePathName);
						isExistFile = false;
						// A null exclusion array is treated as empty, so every path is kept
						// instead of an exception being thrown.
						foreach (string exceptFileName in specificName ?? new string[0]) {
							if (fileName.Equals(exceptFileName)) {
								isExistFile = true;
								break;
							}
						}
						if (!isExistFile) {
							result.Add(filePathName);
						}
					}
				}
			}
			catch (Exception ex) {
				LoggerPSC.Default.Error(string.Format("Failed to GetFileNameListWithoutSpecificFile.Error:{0}", ex.Message));
				// On any exception the caller gets the original list object back unfiltered. Later
				// changes to the result therefore also change the input list.
				result = fileNameLst;
			}
			finally {
				LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			}
			return result;
		}

		/// <summary>
		/// Each ref flag is set to true when a rule of the matching kind is found and is never set
		/// to false, so callers must initialise the flags. The rules come from GetRulesValues for
		/// the given name or folder, and its has_meta_data output is not used here. An exception is
		/// logged and leaves any flags already set.
		/// </summary>
		public static void CheckPageCounterOrDocumentCounter(DocumentTypeBean m_UsingdocumentProfileInfo, string strFilenameOrFolderPath, bool bIsFileName, ref bool bPageCounter, ref bool bDocumentCounter, ref bool bCheckMultiOutPutNumber)
		{
			bool has_meta_data = false;
			try {
				List<RuleOject> rules_list = GetRulesValues(strFilenameOrFolderPath, bIsFileName, m_UsingdocumentProfileInfo, "", ref has_meta_data);
				if (rules_list != null) {
					foreach (RuleOject rule in rules_list) {
						switch (rule.rulesType) {
						case RULES_TYPE.DOCUMENT_COUNTER:
							bDocumentCounter = true;
							break;
						case RULES_TYPE.PAGE_COUNTER:
							bPageCounter = true;
							break;
						case RULES_TYPE.MULTI_OUTPUT_NUMBER:
							bCheckMultiOutPutNumber = true;
							break;
						case RULES_TYPE.META_DATA:
							// The first value of a META_DATA rule is taken as a field ID. A rule
							// with no values throws here, and the catch then ends the loop.
							CheckFieldConfig(m_UsingdocumentProfileInfo, rule.rulesValueList[0].ToString(), ref bPageCounter, ref bDocumentCounter);
							break;
						}
					}
				}
			}
			catch (Exception ex) {
				LoggerPSC.Default.Error(string.Format("Failed to CheckFieldConfig.ErrorCode:{0}", ex.Message));
			}
		}

		/// <summary>
		/// Returns true only if the file can be opened for reading and writing at this moment. A
		/// missing file, a read-only file, missing rights, or another handle that does not share
		/// write access all give false. This constructor itself shares only reads while the file is
		/// open.
		/// </summary>
		public static bool HasAccessToFile(string path)
		{
			bool result = false;
			try {
				FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite);
				fileStream.Close();
				result = true;
			}
			catch (Exception ex) {
				LoggerPSC.Default.Error(string.Format("Failed to CheckIsFileHasAccess.Error:{0}", ex.Message));
			}
			return result;
		}

		/// <summary>
		/// Works depth-first and appends. Files of dir come before those of its subdirectories, and
		/// entries already in fileLst are kept. A missing dir adds nothing, but errors such as
		/// denied access to a subdirectory propagate to the caller.
		/// </summary>
		public static void GetDirFiles(string dir, ref List<string> fileLst)
		{
			if (fileLst == null) {
				fileLst = new List<string>();
			}
			if (Directory.Exists(dir)) {
				fileLst.AddRange(Directory.GetFiles(dir));
				string[] dirs = Directory.GetDirectories(dir);
				foreach (string d in dirs) {
					GetDirFiles(d, ref fileLst);
				}
			}
		}

		/// <summary>
		/// Finds the field whose ID is strID and, for a SYSTEM field, sets the flag for its value
		/// type: DOCUMENT_NUMBER sets bDocumentCounter and PAGE_NUMBER sets bPageCounter. A
		/// COMBINATION field recurses into each member ID, so a combination of a text field and a
		/// page-number field sets bPageCounter. Other field and value types set nothing.
		/// </summary>
		private static void CheckFieldConfig(DocumentTypeBean m_UsingdocumentProfileInfo, string strID, ref bool bPageCounter, ref bool bDocumentCounter)
		{
			int i = 0;
			for (int n = 0; n < m_UsingdocumentProfileInfo.FieldSettingsList.Count; n++) {
				if (strID.Equals(m_UsingdocumentProfileInfo.FieldSettingsList[n].m_strFieldID)) {
					i = n;
					break;
				}
			}
			if (m_UsingdocumentProfileInfo.FieldSettingsList[i].m_FieldType == DocumentTypeBean.FIELD_TYPE.SYSTEM) {
				if (m_UsingdocumentProfileInfo.FieldSettingsList[i].m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.DOCUMENT_NUMBER) {
					bDocumentCounter = true;
				}
				else if (m_UsingdocumentProfileInfo.FieldSettingsList[i].m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.PAGE_NUMBER) {
					bPageCounter = true;
				}
				return;
			}
			if (m_UsingdocumentProfileInfo.FieldSettingsList[i].m_FieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION) {
				int j = 0;
				for (int count = m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strCombinationMetaDataIDList.Count; j < count; j++) {
					CheckFieldConfig(m_UsingdocumentProfileInfo, m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strCombinationMetaDataIDList[j], ref bPageCounter, ref bDocumentCounter);
				}
			}
		}

		/// <summary>
		/// Returns the text before the character that precedes the first colon, dropping that
		/// separator: in "05 :Scan" the colon is at 3, so the result is "05". No colon, or a colon
		/// at position 0, gives an empty string.
		/// </summary>
		public static string GetDriverProfileIndexFromName(string profileName)
		{
			int index = profileName.IndexOf(":");
			string profileIndex = string.Empty;
			if (index >= 1) {
				profileIndex = profileName.Substring(0, index - 1);
			}
			return profileIndex;
		}

		/// <summary>
		/// Splits the name as GetDriverProfileIndexFromName does, with strRight keeping the
		/// separator before the colon. Forward, a numeric index above MAX_DRIVER_PROFILE_COUNT
		/// becomes "A" plus the index modulo MAX_DRIVER_PROFILE_COUNT + 1, and a non-numeric index
		/// makes int.Parse throw. Reverse, every "A" in the index becomes "10", so "A05 :Scan"
		/// gives "1005 :Scan". Null, empty and colon-less names come back unchanged.
		/// </summary>
		public static string ConvertDriverProfileName(string profileName, bool reverse)
		{
			if (string.IsNullOrEmpty(profileName)) {
				return profileName;
			}
			int index = profileName.IndexOf(":");
			string strProfileIndex = string.Empty;
			string strRight = string.Empty;
			if (index < 1) {
				return profileName;
			}
			strProfileIndex = profileName.Substring(0, index - 1);
			strRight = profileName.Substring(index - 1);
			if (!reverse) {
				int iProfileIndex = int.Parse(strProfileIndex);
				if (iProfileIndex <= MAX_DRIVER_PROFILE_COUNT) {
					return profileName;
				}
				// D2 pads the remainder to at least two digits, so a remainder of 5 becomes "05".
				string iIndex = string.Format("{0:D2}", iProfileIndex % (MAX_DRIVER_PROFILE_COUNT + 1));
				return "A" + iIndex + strRight;
			}
			else {
				if (strProfileIndex.IndexOf("A") >= 0) {
					strProfileIndex = strProfileIndex.Replace("A", "10");
					return strProfileIndex + strRight;
				}
				return profileName;
			}
		}

		/// <summary>
		/// Applies the same index conversion as ConvertDriverProfileName to a bare index. Forward
		/// keeps values up to MAX_DRIVER_PROFILE_COUNT and rewrites larger ones with an "A" prefix,
		/// throwing on non-numeric input. Reverse turns "A05" into "1005". Null or empty input is
		/// returned as is.
		/// </summary>
		public static string ConvertDriverProfileNameIndex(string index, bool reverse)
		{
			if (string.IsNullOrEmpty(index)) {
				return index;
			}
			if (!reverse) {
				int iProfileIndex = int.Parse(index);
				if (iProfileIndex <= MAX_DRIVER_PROFILE_COUNT) {
					return index;
				}
				string iIndex = string.Format("{0:D2}", iProfileIndex % (MAX_DRIVER_PROFILE_COUNT + 1));
				return "A" + iIndex;
			}
			else {
				if (index.IndexOf("A") >= 0) {
					index = index.Replace("A", "10");
				}
				return index;
			}
		}

		/// <summary>
		/// The first entry of fieldSettings with the same field ID picks the column type and the
		/// check to run. Without a match the result is NONE and type stays NONE, and text-like
		/// columns always pass. Any exception, such as an unknown currency culture name or a
		/// non-integer Decimals, is reported as TYPE, and type may already hold the matched column
		/// type then.
		/// </summary>
		public static FIELD_PROPERTY_ERROR CheckFieldProperties(Field field, Field[] fieldSettings, out SPSColType type)
		{
			FIELD_PROPERTY_ERROR error = FIELD_PROPERTY_ERROR.NONE;
			type = SPSColType.NONE;
			try {
				CultureInfo culture = GetCurrentCulture(false);
				System.DateTime result = System.DateTime.Now;
				double number = 0.0;
				foreach (Field sf in fieldSettings) {
					if (field.m_strFieldID == sf.m_strFieldID) {
						type = sf.SPSColumnInfo.ColumnType;
						switch (type) {
						case SPSColType.NONE:
						case SPSColType.TEXT:
						case SPSColType.OTHER:
							error = FIELD_PROPERTY_ERROR.NONE;
							break;
						case SPSColType.NUMBER:
							error = CheckIsDoubleValue(field, NumberStyles.Number | NumberStyles.AllowExponent, culture, sf.SPSColumnInfo.Decimals, out number);
							break;
						case SPSColType.DATETIME:
							error = CheckIsDateValue(field, field.m_dScanStartTime, out result);
							break;
						case SPSColType.CURRENCY:
							// Currency text is parsed in the culture named by the column's
							// CurrencyFormat with NumberStyles.Any, so that culture's symbols and
							// group separators are accepted.
							culture = new CultureInfo(sf.SPSColumnInfo.CurrencyFormat);
							error = CheckIsDoubleValue(field, NumberStyles.Any, culture, sf.SPSColumnInfo.Decimals, out number);
							break;
						case SPSColType.BOOL:
							error = CheckIsBooleanValue(field, culture);
							break;
						}
						break;
					}
				}
			}
			catch {
				error = FIELD_PROPERTY_ERROR.TYPE;
			}
			return error;
		}

		/// <summary>
		/// System DATE and TIME fields hold only part of a date and are rebuilt around the scan
		/// start time. Any other field must parse as a whole with DateTime.TryParse under the
		/// current culture.
		/// </summary>
		public static FIELD_PROPERTY_ERROR CheckIsDateValue(Field field, System.DateTime scanStartTime, out System.DateTime dt)
		{
			FIELD_PROPERTY_ERROR error = FIELD_PROPERTY_ERROR.NONE;
			dt = System.DateTime.Now;
			if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.SYSTEM && (field.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE || field.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.TIME)) {
				error = (GetDateFormatDateTime(field, scanStartTime, out dt) ? FIELD_PROPERTY_ERROR.NONE : FIELD_PROPERTY_ERROR.TYPE);
			}
			else {
				error = (System.DateTime.TryParse(field.m_strFieldResult, out dt) ? FIELD_PROPERTY_ERROR.NONE : FIELD_PROPERTY_ERROR.TYPE);
			}
			return error;
		}

		/// <summary>
		/// Rebuilds a full timestamp. Each component of scanStartTime is formatted in en-US, the
		/// part the field holds replaces its counterpart, and the result must parse exactly as
		/// "yyyy-MM-dd HH:mm:ss". A DD field of "31" with a scan start in a 30-day month therefore
		/// fails at the final parse. Early failures leave dt equal to scanStartTime, while a failed
		/// final parse sets dt to DateTime.MinValue.
		/// </summary>
		public static bool GetDateFormatDateTime(Field field, System.DateTime scanStartTime, out System.DateTime dt)
		{
			bool isValid = false;
			dt = scanStartTime;
			string dateString = string.Empty;
			string mainCulture = "en-US";
			string strDate = scanStartTime.ToString("yyyy-MM-dd", new CultureInfo(mainCulture));
			string strYYYY = scanStartTime.ToString(CommonFunc.DATE_STRING_YYYY, new CultureInfo(mainCulture));
			string strMM = scanStartTime.ToString("MM", new CultureInfo(mainCulture));
			string strDD = scanStartTime.ToString(CommonFunc.DATE_STRING_DD, new CultureInfo(mainCulture));
			string strTime = scanStartTime.ToString("HH:mm:ss", new CultureInfo(mainCulture));
			string strHour = scanStartTime.ToString("HH", new CultureInfo(mainCulture));
			string strMin = scanStartTime.ToString("mm", new CultureInfo(mainCulture));
			string strSec = scanStartTime.ToString("ss", new CultureInfo(mainCulture));
			if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.SYSTEM && field.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE) {
				switch (field.m_SystemDateFormat) {
				case DocumentTypeBean.FIELD_DATE_FORMAT.DD:
					strDD = field.m_strFieldResult;
					dateString = string.Format("{0}-{1}-{2} {3}:{4}:{5}", strYYYY, strMM, strDD, strHour, strMin, strSec);
					break;
				case DocumentTypeBean.FIELD_DATE_FORMAT.MM:
					strMM = field.m_strFieldResult;
					dateString = string.Format("{0}-{1}-{2} {3}:{4}:{5}", strYYYY, strMM, strDD, strHour, strMin, strSec);
					break;
				case DocumentTypeBean.FIELD_DATE_FORMAT.YY:
					strYYYY = field.m_strFieldResult;
					System.DateTime tempDateTime = System.DateTime.Now;
					// The two-digit year is widened through the culture calendar's two-digit-year
					// rule before it goes into the rebuilt string.
					if (System.DateTime.TryParseExact(strYYYY, "yy", new CultureInfo(mainCulture), DateTimeStyles.None, out tempDateTime)) {
						strYYYY = tempDateTime.ToString(CommonFunc.DATE_STRING_YYYY, new CultureInfo(mainCulture));
						dateString = string.Format("{0}-{1}-{2} {3}:{4}:{5}", strYYYY, strMM, strDD, strHour, strMin, strSec);
						break;
					}
					return false;
				case DocumentTypeBean.FIELD_DATE_FORMAT.YYYY:
					strYYYY = field.m_strFieldResult;
					dateString = string.Format("{0}-{1}-{2} {3}:{4}:{5}", strYYYY, strMM, strDD, strHour, strMin, strSec);
					break;
				case DocumentTypeBean.FIELD_DATE_FORMAT.YYYYMMDD:
					strDate = field.m_strFieldResult;
					tempDateTime = System.DateTime.Now;
					// Full-date formats are parsed exactly and reformatted; only the time of day
					// comes from the scan start.
					if (System.DateTime.TryParseExact(strDate, CommonFunc.YYYY_MM_DD, new CultureInfo(mainCulture), DateTimeStyles.None, out tempDateTime)) {
						strDate = tempDateTime.ToString("yyyy-MM-dd", new CultureInfo(mainCulture));
						dateString = string.Format("{0} {1}", strDate, strTime);
						break;
					}
					return false;
				case DocumentTypeBean.FIELD_DATE_FORMAT.MMDDYYYY:
					strDate = field.m_strFieldResult;
					tempDateTime = System.DateTime.Now;
					if (System.DateTime.TryParseExact(strDate, CommonFunc.MM_DD_YYYY, new CultureInfo(mainCulture), DateTimeStyles.None, out tempDateTime)) {
						strDate = tempDateTime.ToString("yyyy-MM-dd", new CultureInfo(mainCulture));
						dateString = string.Format("{0} {1}", strDate, strTime);
						break;
					}
					return false;
				case DocumentTypeBean.FIELD_DATE_FORMAT.DDMMYYYY:
					strDate = field.m_strFieldResult;
					tempDateTime = System.DateTime.Now;
					if (System.DateTime.TryParseExact(strDate, CommonFunc.DD_MM_YYYY, new CultureInfo(mainCulture), DateTimeStyles.None, out tempDateTime)) {
						strDate = tempDateTime.ToString("yyyy-MM-dd", new CultureInfo(mainCulture));
						dateString = string.Format("{0} {1}", strDate, strTime);
						break;
					}
					return false;
				case DocumentTypeBean.FIELD_DATE_FORMAT.SYSFORMAT:
					// SYSFORMAT accepts anything the current culture can parse, but only its date
					// part is kept; the time still comes from scanStartTime.
					if (System.DateTime.TryParse(field.m_strFieldResult, out tempDateTime)) {
						strDate = tempDateTime.ToString("yyyy-MM-dd", new CultureInfo(mainCulture));
						dateString = string.Format("{0} {1}", strDate, strTime);
						break;
					}
					return false;
				case DocumentTypeBean.FIELD_DATE_FORMAT.YYDDD:
					// The value is two year digits and a three-digit day of the year. Parsing "yy"
					// alone yields January 1 of that year, and adding the day number minus one
					// moves to that day. The year check rejects day numbers that leave the year,
					// so 000 (one day back) and 366 in a non-leap year both fail.
					if (Regex.IsMatch(field.m_strFieldResult, "^\\d{5}$")) {
						strYYYY = field.m_strFieldResult.Substring(0, 2);
						tempDateTime = System.DateTime.Now;
						if (System.DateTime.TryParseExact(strYYYY, "yy", new CultureInfo(mainCulture), DateTimeStyles.None, out tempDateTime)) {
							strYYYY = tempDateTime.ToString(CommonFunc.DATE_STRING_YYYY, new CultureInfo(mainCulture));
							string strMonthDays = field.m_strFieldResult.Substring(2, 3);
							tempDateTime = tempDateTime.AddDays(double.Parse(strMonthDays) - 1.0);
							if (tempDateTime.ToString(CommonFunc.DATE_STRING_YYYY, new CultureInfo(mainCulture)) == strYYYY) {
								strDate = tempDateTime.ToString("yyyy-MM-dd", new CultureInfo(mainCulture));
								dateString = string.Format("{0} {1}", strDate, strTime);
								break;
							}
							return false;
						}
						return false;
					}
					return false;
				default:
					return false;
				}
			}
			// For TIME fields only the time is replaced, and strDate keeps the scan start date. A
			// field that is neither a system DATE nor TIME leaves dateString empty, so the final
			// parse fails.
			if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.SYSTEM && field.m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.TIME) {
				System.DateTime result;
				if (System.DateTime.TryParseExact(field.m_strFieldResult, CommonFunc.HHMMSS, new CultureInfo(mainCulture), DateTimeStyles.None, out result)) {
					strTime = result.ToString("HH:mm:ss", new CultureInfo(mainCulture));
					dateString = string.Format("{0} {1}", strDate, strTime);
				}
				else {
					return false;
				}
			}
			isValid = System.DateTime.TryParseExact(dateString, "yyyy-MM-dd HH:mm:ss", new CultureInfo(mainCulture), DateTimeStyles.None, out dt);
			return isValid;
		}

		/// <summary>
		/// A blank value passes only when GetBytesLength equals its length, that is, when it holds
		/// no character above U+00FF. A full-width space U+3000 counts 2 against a length of 1 and
		/// gives TYPE, and a null value throws at Trim. Non-blank text must parse with the given
		/// style and culture. If decimals is set, the number must also fit that many places, or the
		/// result is NUMBER; a non-integer decimals string makes int.Parse throw.
		/// </summary>
		public static FIELD_PROPERTY_ERROR CheckIsDoubleValue(Field field, NumberStyles style, CultureInfo culture, string decimals, out double number)
		{
			FIELD_PROPERTY_ERROR error = FIELD_PROPERTY_ERROR.NONE;
			number = 0.0;
			if (string.IsNullOrEmpty(field.m_strFieldResult.Trim())) {
				int bytesLength = GetBytesLength(field.m_strFieldResult);
				int strLength = field.m_strFieldResult.Length;
				error = ((bytesLength == strLength) ? FIELD_PROPERTY_ERROR.NONE : FIELD_PROPERTY_ERROR.TYPE);
			}
			else {
				error = (double.TryParse(field.m_strFieldResult, style, culture, out number) ? FIELD_PROPERTY_ERROR.NONE : FIELD_PROPERTY_ERROR.TYPE);
				if (error == FIELD_PROPERTY_ERROR.NONE && !string.IsNullOrEmpty(decimals)) {
					error = (CheckNumberDecimals(number, int.Parse(decimals)) ? FIELD_PROPERTY_ERROR.NONE : FIELD_PROPERTY_ERROR.NUMBER);
				}
			}
			return error;
		}

		/// <summary>
		/// Blank values follow the same rule as in CheckIsDoubleValue, and "true" or "false" in any
		/// letter case passes. Anything else passes only if it parses as a number, with no limit on
		/// decimal places.
		/// </summary>
		public static FIELD_PROPERTY_ERROR CheckIsBooleanValue(Field field, CultureInfo culture)
		{
			FIELD_PROPERTY_ERROR error = FIELD_PROPERTY_ERROR.NONE;
			if (string.IsNullOrEmpty(field.m_strFieldResult.Trim())) {
				int bytesLength = GetBytesLength(field.m_strFieldResult);
				int strLength = field.m_strFieldResult.Length;
				error = ((bytesLength == strLength) ? FIELD_PROPERTY_ERROR.NONE : FIELD_PROPERTY_ERROR.TYPE);
			}
			else if (field.m_strFieldResult.ToUpper() == "TRUE" || field.m_strFieldResult.ToUpper() == "FALSE") {
				error = FIELD_PROPERTY_ERROR.NONE;
			}
			else {
				double number = 0.0;
				error = CheckIsDoubleValue(field, NumberStyles.Number | NumberStyles.AllowExponent, culture, string.Empty, out number);
			}
			return error;
		}

		public static bool CheckNumberDecimals(double number, int decimals)
		{
			bool result = false;
			// Scales by 10^decimals and fails if any fraction remains. Example: 1.25 with 2
			// decimals gives 125 and passes; 1.255 gives 125.5 and fails. Binary doubles can leave
			// a tiny remainder, which is accepted when rounding to the allowed places keeps the value.
			double tempNumber = number * Math.Pow(10.0, decimals);
			double tempTruncateNumber = Math.Truncate(tempNumber);
			double tp = Math.Abs((tempNumber - tempTruncateNumber));
			// The range tests come first because Math.Round throws for digits below 0 or above 15,
			// and the short-circuit keeps it from being called then. Such decimals therefore fail
			// only when a fraction remains after scaling.
			if (tp > 0.0 && (decimals < 0 || decimals > 15 || Math.Round(number, decimals) != number)) {
				result = false;
			}
			else {
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Counts one per UTF-16 code unit, plus one more when its high byte is non-zero;
		/// Encoding.Unicode is little-endian, so the odd indexes hold the high bytes. "a" counts 1,
		/// "あ" counts 2, and a surrogate pair counts 4. A null string throws from GetBytes.
		/// </summary>
		public static int GetBytesLength(string s)
		{
			int charCount = 0;
			byte[] bytes = System.Text.Encoding.Unicode.GetBytes(s);
			for (int i = 0; i < bytes.Length; i++) {
				if (i % 2 == 0) {
					charCount++;
				}
				else if (bytes[i] > 0) {
					charCount++;
				}
			}
			return charCount;
		}
	}
}
