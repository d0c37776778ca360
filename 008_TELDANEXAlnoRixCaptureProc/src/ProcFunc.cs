/*
 * Translates scan-profile settings between the capture application's beans (DocumentTypeBean,
 * Field, Separator, ReleaseSettingsInfo, RuleOject) and the scanning API's ProfileSettings types,
 * in both directions, and writes them into a ProfileSettings batch profile. The SetBatchProfile*
 * methods each read a DocumentTypeBean and replace one area of the profile: index output, barcode
 * fields, document and batch separation, or output file format. GetReleaseSettingInfoFromDriver
 * and GetParamsFromScanSettingsInfo pull the driver's current scan settings back into the bean.
 * GetScanSettingsInfoFromParams goes the other way and builds driver scan settings from the bean.
 * Other helpers turn API and WCF exceptions into PSCProcException, handle files and folders with
 * logged errors, pick scanner drivers, evaluate file-name rule items and size thumbnails. No
 * method keeps state between calls, and most log their start and end at debug level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Settings.Detect;
using TELDANEX.AlnoRix.Capture.API.Settings.Field;
using TELDANEX.AlnoRix.Capture.API.Settings.Separator;
using TELDANEX.AlnoRix.Capture.API.Util;
using System.Drawing.Imaging;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using System.Globalization;
using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.API.Batch;
using PageInfo = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo;
using PixelTypeInfo = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PixelTypeInfo;
using FieldInfo = TELDANEX.AlnoRix.Capture.API.Batch.FieldInfo;
using INDEXINFOITEM = TELDANEX.AlnoRix.Capture.API.Util.Const.INDEXINFOITEM;

namespace TELDANEX.AlnoRix.Capture.Proc
{
	/// <summary>
	/// Holds only static members; the private constructor below keeps instances from being created,
	/// so every helper is called as ProcFunc.Method.
	/// </summary>
	public class ProcFunc
	{
		public enum SPS_UPLOAD_STEP
		{
			CONNECT = 0,
			UPLOAD_DOC = 1,
			UPLOAD_META_DATA = 2
		}

		public const int DEFAULT_DPI = 300;

		public const int CAPTURE_PROCESS_CHECK_INTERVAL = 1;

		public const int SAVE_PROFILE_SUCCESS = 0;

		/// <summary>
		/// 2^31 bytes, which is one more than int.MaxValue, so the value has to be a long literal.
		/// </summary>
		public const long BYTES_2GB = 2147483648L;

		private ProcFunc()
		{
		}

		/// <summary>
		/// Converts one capture-side field into its API settings. Only barcode fields are
		/// supported: any other type logs an error and throws a plain Exception, so callers must
		/// filter first, as SetBatchProfileFieldsSettings does.
		/// </summary>
		public static FieldSettings ConvertFieldSettingToAPI(Field srcField)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			FieldSettings fieldSettings = null;
			if (srcField.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
			{
				fieldSettings = ProcFunc.SetBarCodeFieldSetting(srcField);
			}
			else
			{
				LoggerPSC.Default.Error("Unknown field type.");
				throw new Exception();
			}
			// ID and name are copied after the type-specific settings object exists, so
			// SetBarCodeFieldSetting does not have to set them itself.
			fieldSettings.FieldID = srcField.m_strFieldID;
			fieldSettings.FieldName = srcField.m_strFieldName;
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return fieldSettings;
		}

		/// <summary>
		/// Unknown values fall back to FRONT, so the result is always a defined API side.
		/// </summary>
		public static TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_SIDE ConvertPageSideToAPI(PageInfo.PAGE_SIDE pageSide)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_SIDE page_SIDE;
			switch (pageSide)
			{
			case PageInfo.PAGE_SIDE.FRONT_SIDE:
				page_SIDE = TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_SIDE.FRONT;
				break;
			case PageInfo.PAGE_SIDE.BACK_SIDE:
				page_SIDE = TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_SIDE.BACK;
				break;
			default:
				page_SIDE = TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_SIDE.FRONT;
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return page_SIDE;
		}

		/// <summary>
		/// Converts by numeric value, not by name: a capture kind with value n becomes the API kind
		/// with the same number n. For example, 3 gives API value 3, while 12 or -2 fall outside
		/// the accepted range and give -1. ConvertPaperSupplyKindToCapture applies the same rule in
		/// reverse.
		/// </summary>
		public static ProfileSettings.PAPER_SUPPLY_KIND ConvertPaperSupplyKindToAPI(DocumentTypeBean.PAPER_SUPPLY_KIND paperSupplyKind)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ProfileSettings.PAPER_SUPPLY_KIND result;
			int kindValue = (int)paperSupplyKind;
			// The accepted range is -1 to 8 inclusive. Both ends are kept as they are; only values
			// beyond them are clamped to -1.
			if (kindValue >= -1 && kindValue <= 8)
			{
				result = (ProfileSettings.PAPER_SUPPLY_KIND)kindValue;
			}
			else
			{
				result = (ProfileSettings.PAPER_SUPPLY_KIND)(-1);
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Maps each pixel-type kind to the API member with the same name. Any value not listed
		/// becomes BIN, so the method never throws.
		/// </summary>
		public static ProfileSettings.PIXEL_TYPE_KIND ConvertPixelTypeKindToAPI(DocumentTypeBean.PIXEL_TYPE_KIND pixelTypeKind)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ProfileSettings.PIXEL_TYPE_KIND result;
			switch (pixelTypeKind)
			{
			case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
				result = ProfileSettings.PIXEL_TYPE_KIND.BIN;
				break;
			case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
				result = ProfileSettings.PIXEL_TYPE_KIND.GRAY8;
				break;
			case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
				result = ProfileSettings.PIXEL_TYPE_KIND.COLOR24;
				break;
			case DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT:
				result = ProfileSettings.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT;
				break;
			case DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE:
				result = ProfileSettings.PIXEL_TYPE_KIND.MULTI_IMAGE;
				break;
			case DocumentTypeBean.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE:
				result = ProfileSettings.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE;
				break;
			case DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET:
				result = ProfileSettings.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET;
				break;
			default:
				result = ProfileSettings.PIXEL_TYPE_KIND.BIN;
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Builds a new API ScanSettingsInfo from the bean's release settings. It copies the paper
		/// supply, the carrier sheet and the divide mode, then converts every pixel-type entry
		/// together with its list of output kinds. Resolution lists are not filled here.
		/// GetReleaseSettingInfoFromDriver compares this result with the driver's settings, and
		/// DeepValueCompare skips resolution lists, so the two stay consistent.
		/// </summary>
		public static ScanSettingsInfo ConvertScanSettingInfoToAPI(ReleaseSettingsInfo releaseSettingInfo)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ScanSettingsInfo scanSettingsInfo = new ScanSettingsInfo();
			scanSettingsInfo.PaperSupplyType = ProcFunc.ConvertPaperSupplyKindToAPI(releaseSettingInfo.PaperSupplyType);
			// PaperSupplyValue goes through the same numeric paper-supply conversion as
			// PaperSupplyType, so the -1 to 8 clamp applies to it too.
			scanSettingsInfo.PaperSupplyValue = ProcFunc.ConvertPaperSupplyKindToAPI(releaseSettingInfo.PaperSupplyValue);
			scanSettingsInfo.CarrierSheetValue = releaseSettingInfo.CarrierSheetValue;
			scanSettingsInfo.IsDriverDivideMode = releaseSettingInfo.IsDivideMode;
			// Entry order is kept, and so is the order of each output list. This matters because
			// DeepValueCompare compares lists position by position, so a reordered list counts as
			// different.
			foreach (PixelTypeInfo current in releaseSettingInfo.ReleaseSettingsInfoList)
			{
				TELDANEX.AlnoRix.Capture.API.Settings.PixelTypeInfo pixelTypeInfo = new TELDANEX.AlnoRix.Capture.API.Settings.PixelTypeInfo();
				pixelTypeInfo.PixelTypeKind = ProcFunc.ConvertPixelTypeKindToAPI(current.PixcelTypeKind);
				foreach (DocumentTypeBean.PIXEL_TYPE_KIND current2 in current.OutPutFileInfoList)
				{
					pixelTypeInfo.PixelTypeValueList.Add(ProcFunc.ConvertPixelTypeKindToAPI(current2));
				}
				scanSettingsInfo.PixelTypeInfoList.Add(pixelTypeInfo);
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return scanSettingsInfo;
		}

		/// <summary>
		/// Only ADD, INSERT and DOCUMENT_ADD are accepted. Any other value throws
		/// ArgumentOutOfRangeException before the end log is written.
		/// </summary>
		public static ProfileSettings.FILE_PROCESS_TYPE ConvertFileProcessTypeToAPI(DocumentTypeBean.FILE_PROCESS_TYPE processType)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ProfileSettings.FILE_PROCESS_TYPE result;
			switch (processType)
			{
			case DocumentTypeBean.FILE_PROCESS_TYPE.ADD:
				result = ProfileSettings.FILE_PROCESS_TYPE.ADD;
				break;
			case DocumentTypeBean.FILE_PROCESS_TYPE.INSERT:
				result = ProfileSettings.FILE_PROCESS_TYPE.INSERT;
				break;
			case DocumentTypeBean.FILE_PROCESS_TYPE.DOCUMENT_ADD:
				result = ProfileSettings.FILE_PROCESS_TYPE.DOCUMENT_ADD;
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Turns one file-name rule from the naming editor into an API NameRuleItem. The layout of
		/// rulesValueList depends on rulesType and is the same one GetRulesValue reads. The casts
		/// and indexes are not guarded for most types, so a missing or mistyped value throws to the
		/// caller. Rule types not handled in the switch return an item with a default RuleItem and
		/// an empty ParaList.
		/// </summary>
		public static NameRuleItem ConvertNameRuleItemToAPI(RuleOject ruleObject)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			NameRuleItem nameRuleItem = new NameRuleItem();
			RULES_TYPE rulesType = ruleObject.rulesType;
			List<object> rulesValueList = ruleObject.rulesValueList;
			switch (rulesType)
			{
			case RULES_TYPE.PROFILE_NAME:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.PROFILE_NAME;
				// The profile name is resolved from the bean at index 0 right away, so ParaList
				// holds the name string, not the bean. A null or empty list gives an item with no
				// parameter.
				if (rulesValueList != null && rulesValueList.Count > 0)
				{
					DocumentTypeBean documentTypeBean = (DocumentTypeBean)rulesValueList[0];
					nameRuleItem.ParaList.Add(documentTypeBean.m_strDocumentTypeName);
				}
				break;
			case RULES_TYPE.STRING:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
				if (rulesValueList != null && rulesValueList.Count > 0)
				{
					nameRuleItem.ParaList.Add(rulesValueList[0]);
				}
				break;
			case RULES_TYPE.USER_NAME:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.USER_NAME;
				break;
			case RULES_TYPE.STATION_NAME:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STATION_NAME;
				break;
			case RULES_TYPE.ENVIRONMENT_VALUE:
				// Layout is [bool, string name]. false selects the user item and true the system
				// item. GetRulesValue reads the same flag and uses false for the User target and
				// true for the Machine target.
				if (!(bool)rulesValueList[0])
				{
					nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.USER_ENVIRONMENT_VALUE;
					nameRuleItem.ParaList.Add((string)rulesValueList[1]);
				}
				else
				{
					nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.SYS_ENVIRONMENT_VALUE;
					nameRuleItem.ParaList.Add((string)rulesValueList[1]);
				}
				break;
			case RULES_TYPE.DATE:
			{
				// Layout is [bool useYearDay, value, int pattern]. When useYearDay is true, index
				// 1 is an int that GetRulesValue uses as an index into
				// CommonFunc.RULE_ITEM_DATE_SPLIT. When it is false, index 1 is a format string:
				// the literal "System format" selects DATE_SYS, and any other string is kept as
				// the parameter while index 2 picks the pattern.
				bool useYearDay = (bool)rulesValueList[0];
				if (useYearDay)
				{
					nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DATE_YYDDD;
					nameRuleItem.ParaList.Add((int)rulesValueList[1]);
				}
				else if ("System format".Equals((string)rulesValueList[1]))
				{
					nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DATE_SYS;
				}
				else
				{
					// Pattern numbers 0 to 7 select the fixed items. For example, [false, some
					// format, 2] gives DATE_DDMMYYYY. A number outside 0 to 7 leaves RuleItem at
					// its default, and the format string is still added below.
					switch ((int)rulesValueList[2])
					{
					case 0:
						nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DATE_YYYYMMDD;
						break;
					case 1:
						nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DATE_MMDDYYYY;
						break;
					case 2:
						nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DATE_DDMMYYYY;
						break;
					case 3:
						nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DATE_DD;
						break;
					case 4:
						nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DATE_MM;
						break;
					case 5:
						nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DATE_YY;
						break;
					case 6:
						nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DATE_YYYY;
						break;
					case 7:
						nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DATE_YYDDD;
						break;
					}
					nameRuleItem.ParaList.Add(rulesValueList[1]);
				}
				break;
			}
			// Time rules always become the 24-hour item. The format string at index 0 is passed
			// along unchanged and GetRulesValue applies it later.
			case RULES_TYPE.TIME:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.TIME_HHMMSS_24;
				nameRuleItem.ParaList.Add(rulesValueList[0]);
				break;
			case RULES_TYPE.META_DATA:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.META_DATA;
				nameRuleItem.ParaList.Add((string)rulesValueList[0]);
				break;
			case RULES_TYPE.SEPARATOR:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.SEPARATOR;
				break;
			case RULES_TYPE.PAGE_COUNTER:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER;
				break;
			case RULES_TYPE.DOCUMENT_COUNTER:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.DOCUMENT_COUNTER;
				break;
			case RULES_TYPE.EDIT_STRING:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.EDIT_STRING;
				break;
			case (RULES_TYPE)16:
				nameRuleItem.RuleItem = (ProfileSettings.NAME_RULE_ITEM)25;
				break;
			case (RULES_TYPE)12:
				nameRuleItem.RuleItem = (ProfileSettings.NAME_RULE_ITEM)19;
				break;
			case RULES_TYPE.SKIP:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.FOLDER_SEPARATOR;
				nameRuleItem.ParaList.Add((string)rulesValueList[0]);
				break;
			case RULES_TYPE.MULTI_OUTPUT_NUMBER:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STREAM_COUNTER;
				break;
			case RULES_TYPE.BATCH_NAME:
				nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.BATCH_NAME;
				if (rulesValueList != null && rulesValueList.Count > 0)
				{
					nameRuleItem.ParaList.Add(rulesValueList[0]);
				}
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return nameRuleItem;
		}

		/// <summary>
		/// Reverse of ConvertPaperSupplyKindToAPI, with the same numeric pass-through for -1 to 8
		/// and the same clamp to -1 for anything else.
		/// </summary>
		public static DocumentTypeBean.PAPER_SUPPLY_KIND ConvertPaperSupplyKindToCapture(ProfileSettings.PAPER_SUPPLY_KIND paperSupplyKind)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			DocumentTypeBean.PAPER_SUPPLY_KIND result;
			int kindValue = (int)paperSupplyKind;
			if (kindValue >= -1 && kindValue <= 8)
			{
				result = (DocumentTypeBean.PAPER_SUPPLY_KIND)kindValue;
			}
			else
			{
				result = (DocumentTypeBean.PAPER_SUPPLY_KIND)(-1);
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Reverse of ConvertPixelTypeKindToAPI. Every named kind maps to its namesake, and unknown
		/// values become BIN.
		/// </summary>
		public static DocumentTypeBean.PIXEL_TYPE_KIND ConvertPixelTypeKindToCapture(ProfileSettings.PIXEL_TYPE_KIND pixelTypeKind)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			DocumentTypeBean.PIXEL_TYPE_KIND result;
			switch (pixelTypeKind)
			{
			case ProfileSettings.PIXEL_TYPE_KIND.BIN:
				result = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
				break;
			case ProfileSettings.PIXEL_TYPE_KIND.GRAY8:
				result = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
				break;
			case ProfileSettings.PIXEL_TYPE_KIND.COLOR24:
				result = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
				break;
			case ProfileSettings.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT:
				result = DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT;
				break;
			case ProfileSettings.PIXEL_TYPE_KIND.MULTI_IMAGE:
				result = DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE;
				break;
			case ProfileSettings.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE:
				result = DocumentTypeBean.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE;
				break;
			case ProfileSettings.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET:
				result = DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET;
				break;
			default:
				result = DocumentTypeBean.PIXEL_TYPE_KIND.BIN;
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Converts each entry with ConvertPixelTypeKindToCapture and keeps the order. A null list
		/// throws NullReferenceException at the foreach, and an empty list gives an empty result.
		/// </summary>
		public static List<DocumentTypeBean.PIXEL_TYPE_KIND> ConvertPixelTypeKindListToCapture(List<ProfileSettings.PIXEL_TYPE_KIND> pixelTypeKindList)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			List<DocumentTypeBean.PIXEL_TYPE_KIND> list = new List<DocumentTypeBean.PIXEL_TYPE_KIND>();
			foreach (ProfileSettings.PIXEL_TYPE_KIND current in pixelTypeKindList)
			{
				list.Add(ProcFunc.ConvertPixelTypeKindToCapture(current));
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return list;
		}

		/// <summary>
		/// Copies only the three counts into a new PagesInfo. A null input returns null right away,
		/// without the end log.
		/// </summary>
		public static PagesInfo ConvertPagesInfoToCapture(PageInfoList pageInfoList)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			if (pageInfoList == null)
			{
				return null;
			}
			PagesInfo result = new PagesInfo
			{
				PageCount = pageInfoList.PageCount,
				SeparatorCount = pageInfoList.SeparatorCount,
				SeparatorPageCount = pageInfoList.SeparatorPageCount
			};
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Maps an API page to the capture PageInfo. A null page returns null.
		/// </summary>
		public static PageInfo ConvertPageInfoToCapture(TELDANEX.AlnoRix.Capture.API.Batch.PageInfo pageInfo)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			if (pageInfo == null)
			{
				return null;
			}
			// Separator indexes are shifted up by one: API DocSepIndex 0 becomes SeparatorIndex 1,
			// and 2 becomes 3. BatchSepIndex is shifted the same way. PageIndex is copied
			// unshifted, and Filter is cast by numeric value.
			PageInfo result = new PageInfo
			{
				PageIndex = pageInfo.Index,
				FilePath = pageInfo.FilePath,
				SeparatorIndex = pageInfo.DocSepIndex + 1,
				MarkState = pageInfo.MarkState,
				StreamCount = pageInfo.StreamCounter,
				PageSide = ProcFunc.ConvertPageSideToCapture(pageInfo.PageSide),
				Width = pageInfo.Width,
				Height = pageInfo.Height,
				ResolutionX = pageInfo.ResolutionX,
				ResolutionY = pageInfo.ResolutionY,
				BitCount = pageInfo.BitCount,
				Orientation = ProcFunc.ConvertOrientationToCapture(pageInfo.Orientation),
				TempFilePath = pageInfo.TempFileFullPath,
				TempThumbnailFilePath = pageInfo.TempThumbnailFileFullPath,
				BatchSeparatorIndex = pageInfo.BatchSepIndex + 1,
				Filter = (PageInfo.FILTER_KIND)pageInfo.Filter,
				Filtered = pageInfo.Filtered
			};
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Maps the four right-angle orientations by name. Any other value is treated as 0 degrees.
		/// </summary>
		public static PageInfo.ORIENTATION ConvertOrientationToCapture(TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_ORIENTATION orientation)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			PageInfo.ORIENTATION result;
			switch (orientation)
			{
			case TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_ORIENTATION.ORIENTATION_0:
				result = PageInfo.ORIENTATION.ORIENTATION_0;
				break;
			case TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_ORIENTATION.ORIENTATION_90:
				result = PageInfo.ORIENTATION.ORIENTATION_90;
				break;
			case TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_ORIENTATION.ORIENTATION_180:
				result = PageInfo.ORIENTATION.ORIENTATION_180;
				break;
			case TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_ORIENTATION.ORIENTATION_270:
				result = PageInfo.ORIENTATION.ORIENTATION_270;
				break;
			default:
				result = PageInfo.ORIENTATION.ORIENTATION_0;
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Every value other than FRONT becomes BACK_SIDE. ConvertPageSideToAPI handles unknown
		/// input the opposite way and sends it to FRONT.
		/// </summary>
		public static PageInfo.PAGE_SIDE ConvertPageSideToCapture(TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_SIDE pageSide)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			PageInfo.PAGE_SIDE result = (pageSide != TELDANEX.AlnoRix.Capture.API.Batch.PageInfo.PAGE_SIDE.FRONT) ? PageInfo.PAGE_SIDE.BACK_SIDE : PageInfo.PAGE_SIDE.FRONT_SIDE;
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Returns true when the extension contains csv, xml or txt, written either fully
		/// lower-case or fully upper-case. ".CSV" and ".xml" match, ".Txt" does not, and because
		/// Contains is used ".csvx" also matches. A null path makes GetExtension return null, and
		/// the resulting exception is caught and gives false.
		/// </summary>
		public static bool IsIndexFile(string filePath)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			bool result;
			try
			{
				string extension = Path.GetExtension(filePath);
				if (extension.Contains("csv") || extension.Contains("CSV") || extension.Contains("xml") || extension.Contains("XML") || extension.Contains("txt") || extension.Contains("TXT"))
				{
					result = true;
					// Returning from inside try still runs the finally block, so the end log is
					// written on every path.
					return result;
				}
				result = false;
				return result;
			}
			catch
			{
				result = false;
			}
			finally
			{
				LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			}
			return result;
		}

		/// <summary>
		/// Builds a new IndexSettings from the bean's index-output options and replaces
		/// batchProfile.IndexSett with it. The file name and BIndexSpecified both depend on
		/// m_bAutomatically: automatic mode uses the automatic file name and clears
		/// BIndexSpecified. Otherwise the user's file name is used and the flag is set. The batch
		/// name is stored as given.
		/// </summary>
		public static void SetBatchProfileIndexSettings(DocumentTypeBean documentTypeBean, string strBatchName, ProfileSettings batchProfile)
		{
			IndexSettings indexSettings = new IndexSettings();
			indexSettings.DoOutputIndexInfo = documentTypeBean.OutPutIndexInfo.m_bOutputIndexInfo;
			if (documentTypeBean.OutPutIndexInfo.m_bAutomatically)
			{
				indexSettings.IndexingInfoFileName = documentTypeBean.OutPutIndexInfo.m_strIndexAutomaticallyFileName;
			}
			else
			{
				indexSettings.IndexingInfoFileName = documentTypeBean.OutPutIndexInfo.m_strIndexFileName;
			}
			indexSettings.IndexingInfoFileType = (short)documentTypeBean.OutPutIndexInfo.m_IndexInfoFileType;
			// When releasing to mail or print, overwriting the index file is always turned off,
			// whatever the bean says. Every other destination uses the bean's overwrite option.
			switch (documentTypeBean.DestinationSettings.m_ReleaseTo)
			{
			case DocumentTypeBean.LINKING_TYPE.MAIL:
			case DocumentTypeBean.LINKING_TYPE.PRINT:
				indexSettings.DoIndexingInfoOverwrite = false;
				break;
			default:
				indexSettings.DoIndexingInfoOverwrite = documentTypeBean.OutPutIndexInfo.m_bIndexInfoOverwrite;
				break;
			}
			indexSettings.BIndexOneFileForDocument = documentTypeBean.OutPutIndexInfo.m_bOutputIndexInfoEachDocument;
			indexSettings.BIndexSpecified = (!documentTypeBean.OutPutIndexInfo.m_bAutomatically);
			// The slash-separated item string from the bean is parsed by IndexOutputItems. Unknown
			// item names are dropped there.
			indexSettings.IndexInfoItemList = ProcFunc.IndexOutputItems(documentTypeBean.OutPutIndexInfo.m_strIndexInfoTypeString);
			// The column delimiter is set only for CSV. Other file types leave it at the
			// IndexSettings default.
			if (documentTypeBean.OutPutIndexInfo.m_IndexInfoFileType == DocumentTypeBean.INDEXINGINFO_FILETYPE.CSV)
			{
				indexSettings.ColumnDelimiter = documentTypeBean.OutPutIndexInfo.m_strIndexInfoCSVSeparator;
			}
			// True for the mail and print destinations. For those, the index output is told that
			// the folder path is empty.
			bool isFolderPathEmptyOutput = documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.MAIL || documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.PRINT || documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.PRINT;
			indexSettings.IsFolderPathEmptyOutput = isFolderPathEmptyOutput;
			indexSettings.IndexingInfoBatchName = strBatchName;
			batchProfile.IndexSett = indexSettings;
		}

		/// <summary>
		/// Replaces batchProfile.ArrayField with settings for the bean's barcode fields, in list
		/// order. If the bean has no field list, or an empty one, ArrayField is left as it was. If
		/// it has fields but none are barcodes, ArrayField becomes an empty list.
		/// </summary>
		public static void SetBatchProfileFieldsSettings(DocumentTypeBean documentTypeBean, ProfileSettings batchProfile)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			if (documentTypeBean.FieldSettingsList != null && documentTypeBean.FieldSettingsList.Count > 0)
			{
				List<FieldSettings> list = new List<FieldSettings>();
				for (int i = 0; i < documentTypeBean.FieldSettingsList.Count; i++)
				{
					Field field = documentTypeBean.FieldSettingsList[i];
					// Only barcode zones have settings in the API; the other fields get their
					// values in the main program.
					if (field.m_FieldType != DocumentTypeBean.FIELD_TYPE.BARCODE)
					{
						continue;
					}
					FieldSettings item = ProcFunc.ConvertFieldSettingToAPI(field);
					list.Add(item);
				}
				batchProfile.ArrayField = list;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// Rebuilds the profile's document and batch separator settings from the bean. Both slots
		/// are cleared first. Then barcode, patch code, page count and blank page settings are
		/// written in that order. Each kind goes to the document slot when its separator Equals the
		/// bean's DocSeparator, and to the batch slot otherwise. Because later kinds overwrite the
		/// slot, enabling barcode and page count on the same separator leaves page count in it.
		/// Patch code is the exception: it combines with an earlier entry of type
		/// BARCODE_AND_PATCHCODE instead of replacing it.
		/// </summary>
		public static void SetBatchProfileSeparation(DocumentTypeBean documentTypeBean, ProfileSettings batchProfile, bool ignoreDoc = false, bool ignoreBatch = false)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			bool flag = false;
			// Clearing first means a kind that is switched off in the bean cannot leave old
			// settings behind from an earlier call on the same profile.
			batchProfile.DocSepSett = null;
			batchProfile.BatchSepSett = null;
			Separator docSeparator = documentTypeBean.DocSeparator;
			Separator batchSeparator = documentTypeBean.BatchSeparator;
			// Each Get*Separator call returns the document separator when that kind is enabled
			// there, otherwise the batch separator when it is enabled there, otherwise null. A
			// kind enabled on both separators therefore ends up in the document slot only.
			Separator blankPageSeparator = ProcFunc.GetBlankPageSeparator(documentTypeBean);
			Separator pageCountSeparator = ProcFunc.GetPageCountSeparator(documentTypeBean);
			Separator patchCodeSeparator = ProcFunc.GetPatchCodeSeparator(documentTypeBean);
			Separator barcodeSeparator = ProcFunc.GetBarcodeSeparator(documentTypeBean);
			Separator ocrSeparator = ProcFunc.GetOCRSeparator(documentTypeBean);
			Separator hardwareSeparator = ProcFunc.GetHardwareSeparator(documentTypeBean);
			if (barcodeSeparator != null)
			{
				BarcodeSepSettings barcodeSepSettings = new BarcodeSepSettings();
				// The detect range is given in pixels, and its resolution is taken from the
				// separation image's DPI, so the API reads the rectangle at the scale at which it
				// was drawn.
				barcodeSepSettings.BarcodeSettings.RegionUnit = ProfileSettings.REGION_UNIT.PIXEL;
				barcodeSepSettings.BarcodeSettings.DetectRange = barcodeSeparator.m_BarcodeSep.BarcodeSepRange.ToRectAngle();
				barcodeSepSettings.BarcodeSettings.IsBarcodeTypeUpcEanJan = barcodeSeparator.m_BarcodeSep.IsBarcodeTypeUpcEanJan;
				barcodeSepSettings.BarcodeSettings.IsBarcodeTypeCode39 = barcodeSeparator.m_BarcodeSep.IsBarcodeTypeCode39;
				barcodeSepSettings.BarcodeSettings.IsBarcodeTypeCode128 = barcodeSeparator.m_BarcodeSep.IsBarcodeTypeCode128;
				barcodeSepSettings.BarcodeSettings.IsBarcodeTypeCodabar = barcodeSeparator.m_BarcodeSep.IsBarcodeTypeCodabar;
				barcodeSepSettings.BarcodeSettings.IsBarcodeTypeITF = barcodeSeparator.m_BarcodeSep.IsBarcodeTypeITF;
				barcodeSepSettings.BarcodeSettings.IsBarcodeTypePDF417 = barcodeSeparator.m_BarcodeSep.IsBarcodeTypePDF417;
				barcodeSepSettings.BarcodeSettings.IsBarcodeTypeQRCode = barcodeSeparator.m_BarcodeSep.IsBarcodeTypeQRCode;
				barcodeSepSettings.BarcodeSettings.IsBarcodeTypeDataMatrix = barcodeSeparator.m_BarcodeSep.IsBarcodeTypeDataMatrix;
				barcodeSepSettings.BarcodeSettings.IsBarcodeTypeAztecCode = barcodeSeparator.m_BarcodeSep.IsBarcodeTypeAztecCode;
				barcodeSepSettings.BarcodeSettings.Resolution = barcodeSeparator.SeparationImage.m_iPageDpi;
				barcodeSepSettings.DoRemoveSeparator = barcodeSeparator.m_bRemoveBarcodeSep;
				// The field ID is passed only when the separator is linked to a barcode field.
				// Otherwise an empty ID goes with DoUseFiled set to false.
				if (barcodeSeparator.m_bUseBarcodeField)
				{
					barcodeSepSettings.DoUseFiled = true;
					barcodeSepSettings.FieldId = barcodeSeparator.m_strBarcodeFieldId;
				}
				else
				{
					barcodeSepSettings.DoUseFiled = false;
					barcodeSepSettings.FieldId = string.Empty;
				}
				if (barcodeSeparator.Equals(docSeparator))
				{
					if (!flag)
					{
						batchProfile.DocSepSett = barcodeSepSettings;
					}
				}
				else
				{
					batchProfile.BatchSepSett = barcodeSepSettings;
				}
			}
			if (patchCodeSeparator != null)
			{
				PatchCodeSepSettings patchCodeSepSettings = new PatchCodeSepSettings();
				// Patch-code detection is delegated to the driver only for TWAIN profiles. Every
				// other driver type has it done by the API.
				if (batchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
				{
					patchCodeSepSettings.DoDriverDetect = true;
				}
				else
				{
					patchCodeSepSettings.DoDriverDetect = false;
				}
				patchCodeSepSettings.DoRemoveSeparator = patchCodeSeparator.m_bRemovePatchCodeSep;
				patchCodeSepSettings.DetectPatchCodeType = ProcFunc.GetPatchCodeType(patchCodeSeparator.m_PatchCodeSep);
				if (patchCodeSeparator.Equals(docSeparator))
				{
					if (!flag)
					{
						// If the document slot already holds settings of type
						// BARCODE_AND_PATCHCODE, the barcode part is kept, taken via an as-cast,
						// and paired with these patch-code settings in a new combined object. In
						// every other case patch code replaces the slot.
						bool docIsBarcodeAndPatchCode = batchProfile.DocSepSett != null && batchProfile.DocSepSett.SeparatorType == ProfileSettings.SEPARATOR_TYPE.BARCODE_AND_PATCHCODE;
						if (docIsBarcodeAndPatchCode)
						{
							BarcodeAndPathcodeSepSettings barcodeAndPathcodeSepSettings = new BarcodeAndPathcodeSepSettings();
							barcodeAndPathcodeSepSettings.BarcodeSepSettings = (batchProfile.DocSepSett as BarcodeSepSettings);
							barcodeAndPathcodeSepSettings.PatchcodeSepSettings = patchCodeSepSettings;
							batchProfile.DocSepSett = barcodeAndPathcodeSepSettings;
						}
						else
						{
							batchProfile.DocSepSett = patchCodeSepSettings;
						}
					}
				}
				else
				{
					// Same combining rule as for the document slot, applied to the batch slot.
					bool batchIsBarcodeAndPatchCode = batchProfile.BatchSepSett != null && batchProfile.BatchSepSett.SeparatorType == ProfileSettings.SEPARATOR_TYPE.BARCODE_AND_PATCHCODE;
					if (batchIsBarcodeAndPatchCode)
					{
						BarcodeAndPathcodeSepSettings barcodeAndPathcodeSepSettings = new BarcodeAndPathcodeSepSettings();
						barcodeAndPathcodeSepSettings.BarcodeSepSettings = (batchProfile.BatchSepSett as BarcodeSepSettings);
						barcodeAndPathcodeSepSettings.PatchcodeSepSettings = patchCodeSepSettings;
						batchProfile.BatchSepSett = barcodeAndPathcodeSepSettings;
					}
					else
					{
						batchProfile.BatchSepSett = patchCodeSepSettings;
					}
				}
			}
			if (pageCountSeparator != null)
			{
				PageCountSepSettings pageCountSepSettings = new PageCountSepSettings();
				pageCountSepSettings.SeparationPageNumber = pageCountSeparator.m_sPageCountSepNumber;
				if (pageCountSeparator.Equals(docSeparator))
				{
					if (!flag)
					{
						batchProfile.DocSepSett = pageCountSepSettings;
					}
				}
				else
				{
					batchProfile.BatchSepSett = pageCountSepSettings;
				}
			}
			if (blankPageSeparator != null)
			{
				BlankPageSepSettings blankPageSepSettings = new BlankPageSepSettings();
				blankPageSepSettings.DoRemoveSeparator = blankPageSeparator.m_bRemoveBlankPageSep;
				if (blankPageSeparator.Equals(docSeparator))
				{
					if (!flag)
					{
						batchProfile.DocSepSett = blankPageSepSettings;
					}
				}
				else
				{
					batchProfile.BatchSepSett = blankPageSepSettings;
				}
			}
			// The ignore flags are applied last, so they win over anything set above. A caller can
			// use them to keep one kind of separation out of the profile.
			if (ignoreDoc)
			{
				batchProfile.DocSepSett = null;
			}
			if (ignoreBatch)
			{
				batchProfile.BatchSepSett = null;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// Collects one SchemaInfo (output file type and compression) for each folder-and-schema
		/// entry, in list order, and passes them to the private overload. That overload reads index
		/// 0 for plain color modes and index j for the j-th output of multi-output modes.
		/// </summary>
		public static void SetBatchProfileFileFormat(ProfileSettings batchProfile, DocumentTypeBean documentTypeBean)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			List<SchemaInfo> list = new List<SchemaInfo>();
			for (int i = 0; i < documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList.Count; i++)
			{
				FolderAndNameSchema folderAndNameSchema = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i];
				SchemaInfo item = new SchemaInfo(folderAndNameSchema.m_OutputFileType, folderAndNameSchema.m_CompressionType);
				list.Add(item);
			}
			ProcFunc.SetBatchProfileFileFormat(batchProfile, documentTypeBean.ReleaseSettingsInfo, list);
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// Builds exactly three SchemaInfo entries from a suspended job, one for each SHARP_TYPE
		/// value 0, 1 and 2. That way list position i always lines up with enum value i. A key
		/// missing from the dictionary gets a default SchemaInfo.
		/// </summary>
		public static void SetBatchProfileFileFormat(ProfileSettings batchProfile, SuspendJobBean suspendJobBean)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			List<SchemaInfo> list = new List<SchemaInfo>();
			for (int i = 0; i < 3; i++)
			{
				SchemaInfo item = default(SchemaInfo);
				DocumentTypeBean.SHARP_TYPE key;
				// The key comes from parsing the loop number as text. Enum.TryParse accepts
				// numeric strings, so "0", "1" and "2" become SHARP_TYPE values 0, 1 and 2.
				Enum.TryParse<DocumentTypeBean.SHARP_TYPE>(i.ToString(), out key);
				if (suspendJobBean.m_DicSchemaInfo.TryGetValue(key, out item))
				{
					list.Add(item);
				}
				else
				{
					list.Add(default(SchemaInfo));
				}
			}
			ProcFunc.SetBatchProfileFileFormat(batchProfile, suspendJobBean.m_ReleaseSettingsInfo, list);
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// Turns any exception into a PSCProcException. A WCF fault carrying a PSCProcException
		/// returns that detail object itself, and an API PSCException is converted by the overload
		/// below. For any other exception, a message that parses as an integer becomes the error
		/// code with an empty ParaList. For example, new Exception("10038") gives ErrorCode 10038.
		/// Otherwise errorCode is used and the message becomes the only parameter. A null ex throws
		/// at ex.Message.
		/// </summary>
		public static PSCProcException GetPSCProcEx(Exception ex, int errorCode = 10033)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			FaultException<PSCProcException> faultException = ex as FaultException<PSCProcException>;
			TELDANEX.AlnoRix.Capture.API.Util.PSCException apiException = ex as TELDANEX.AlnoRix.Capture.API.Util.PSCException;
			PSCProcException result;
			if (faultException != null)
			{
				result = faultException.Detail;
			}
			else if (apiException != null)
			{
				result = ProcFunc.GetPSCProcEx(apiException);
			}
			else
			{
				result = new PSCProcException
				{
					ParaList = new List<string>()
				};
				int code;
				// This is how callers that throw new Exception(code.ToString()) pass a numeric
				// code through. GetReleaseSettingInfoFromDriver builds one that way.
				if (int.TryParse(ex.Message, out code))
				{
					result.ErrorCode = code;
				}
				else
				{
					result.ErrorCode = errorCode;
					result.ParaList.Add(ex.Message);
				}
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Converts an API PSCException into a new PSCProcException. The error code is copied
		/// unless it is 1121: then detail 65 becomes 10060, 121 becomes 10036, 122 becomes 10035,
		/// and any other detail keeps 1121. For example, ErrCode 1121 with DetailErrCode 121 gives
		/// ErrorCode 10036.
		/// </summary>
		public static PSCProcException GetPSCProcEx(TELDANEX.AlnoRix.Capture.API.Util.PSCException ex)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			PSCProcException pSCProcException = new PSCProcException();
			pSCProcException = new PSCProcException();
			pSCProcException.ErrorCode = ex.ErrCode;
			if (ex.ErrCode == 1121)
			{
				int detailErrCode = ex.DetailErrCode;
				if (detailErrCode != 65)
				{
					switch (detailErrCode)
					{
					case 121:
						pSCProcException.ErrorCode = 10036;
						break;
					case 122:
						pSCProcException.ErrorCode = 10035;
						break;
					}
				}
				else
				{
					pSCProcException.ErrorCode = 10060;
				}
			}
			// The detail code is carried over only when ERROR_DETAIL_CODE defines it. Any
			// undefined number becomes NON rather than an unnamed enum value.
			ERROR_DETAIL_CODE detailErrorCode = ERROR_DETAIL_CODE.NON;
			if (Enum.IsDefined(typeof(ERROR_DETAIL_CODE), ex.DetailErrCode))
			{
				detailErrorCode = (ERROR_DETAIL_CODE)ex.DetailErrCode;
			}
			pSCProcException.DetailErrorCode = detailErrorCode;
			// ParaList always ends up as a new, non-null list, so callers can add to it or
			// enumerate it without checking for null.
			if (ex.ParaList != null)
			{
				pSCProcException.ParaList = new List<string>(ex.ParaList);
			}
			else
			{
				pSCProcException.ParaList = new List<string>(0);
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return pSCProcException;
		}

		/// <summary>
		/// Deletes the file if it exists. Any failure, such as a locked file or missing rights, is
		/// logged and swallowed, so the caller never sees an exception and has to check File.Exists
		/// if it needs to know the outcome.
		/// </summary>
		public static void DelFile(string FilePath)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			try
			{
				if (File.Exists(FilePath))
				{
					FileInfo fileInfo = new FileInfo(FilePath);
					fileInfo.Delete();
				}
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DelFile", ex));
			}
			finally
			{
				LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			}
		}

		/// <summary>
		/// Creates the folder, including any missing parent folders, if it does not exist. Errors
		/// are logged and swallowed, as in DelFile.
		/// </summary>
		public static void CreateDir(string dirPath)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			try
			{
				if (!Directory.Exists(dirPath))
				{
					Directory.CreateDirectory(dirPath);
				}
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DelDir", ex));
			}
			finally
			{
				LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			}
		}

		/// <summary>
		/// Deletes the folder recursively, with everything in it. As with the other file helpers,
		/// errors are logged and not rethrown.
		/// </summary>
		public static void DelDir(string dirPath)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			try
			{
				if (Directory.Exists(dirPath))
				{
					Directory.Delete(dirPath, true);
				}
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DelDir", ex));
			}
			finally
			{
				LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			}
		}

		/// <summary>
		/// Moves a file by copying it over dstPath and then deleting the source, trying up to five
		/// times with 100 ms pauses. If the copy still fails on the fifth attempt, the exception is
		/// rethrown. If only the delete keeps failing, the method returns normally and the source
		/// stays in place. Example: the copy succeeds on attempt 1, but the source is locked
		/// through attempt 5, so both files remain and no error is raised.
		/// </summary>
		public static void RetryCopyFile(string srcPath, string dstPath)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			System.IO.FileInfo fileInfo = null;
			int step = 0;
			for (int i = 0; i < 5; i++)
			{
				try
				{
					// step records progress, so later attempts retry only the delete and never copy
					// again.
					if (step == 0)
					{
						fileInfo = new System.IO.FileInfo(srcPath);
						fileInfo.CopyTo(dstPath, true);
						step = 1;
					}
					if (step == 1)
					{
						fileInfo.Delete();
						break;
					}
				}
				catch (Exception)
				{
					// The pause is taken only between attempts, never after the last one.
					if (i != 4)
					{
						System.Threading.Thread.Sleep(100);
					}
					else
					{
						// Only a copy failure is rethrown. A delete failure after a successful
						// copy ends the loop quietly.
						if (step != 1)
						{
							throw;
						}
						break;
					}
				}
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// Reads the driver's current scan settings through the profile and writes them into the
		/// bean. It returns null when the driver reports no pixel types or anything throws, and
		/// true after a normal update. It returns false when showMessage is set, the pixel types
		/// differ from the bean's, and the bean already had some. In that false case the bean has
		/// still been updated.
		/// </summary>
		public static bool? GetReleaseSettingInfoFromDriver(ref ProfileSettings batchProfile, ref DocumentTypeBean documentTypeBean, bool isBackToPrevStatus, bool showMessage)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			bool? result = null;
			Exception ex = null;
			try
			{
				// isBackToPrevStatus is passed straight to the profile, which decides which state
				// of the driver settings to read.
				ScanSettingsInfo scanSettingsInfo = batchProfile.GetScanSettingsInfo(isBackToPrevStatus);
				// An empty pixel-type list leaves the bean untouched and the result null.
				if (scanSettingsInfo.PixelTypeInfoList.Count == 0)
				{
					result = null;
				}
				else
				{
					// Carrier sheet, divide mode and both paper-supply values are copied every
					// time, before the pixel types are compared.
					documentTypeBean.ReleaseSettingsInfo.CarrierSheetValue = scanSettingsInfo.CarrierSheetValue;
					documentTypeBean.ReleaseSettingsInfo.IsDivideMode = scanSettingsInfo.IsDriverDivideMode;
					documentTypeBean.ReleaseSettingsInfo.PaperSupplyType = ProcFunc.ConvertPaperSupplyKindToCapture(scanSettingsInfo.PaperSupplyType);
					documentTypeBean.ReleaseSettingsInfo.PaperSupplyValue = ProcFunc.ConvertPaperSupplyKindToCapture(scanSettingsInfo.PaperSupplyValue);
					// Converts the bean's own settings to the API form so both lists have the same
					// types for DeepValueCompare. That comparison skips resolution lists, so a
					// change that only affects resolution does not count as a difference here.
					if (!ProcFunc.DeepValueCompare(scanSettingsInfo.PixelTypeInfoList, ProcFunc.ConvertScanSettingInfoToAPI(documentTypeBean.ReleaseSettingsInfo).PixelTypeInfoList))
					{
						// The exception is only created, never thrown. Its presence after the
						// try/catch turns the result into false, which tells the caller the bean's
						// existing output settings were replaced.
						if (showMessage && documentTypeBean.ReleaseSettingsInfo.ReleaseSettingsInfoList != null && documentTypeBean.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count > 0)
						{
							ex = new Exception(10038.ToString());
						}
						// Indexes 0 to 2 are used directly, so m_FolderAndSchemaSettingList must
						// hold at least three entries. Otherwise ArgumentOutOfRangeException is
						// caught below and the method returns null.
						for (int i = 0; i < 3; i++)
						{
							documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i].m_bUseOutputFolder = false;
						}
						// The bean's pixel-type list is rebuilt from the driver's, entry by entry,
						// and the output folders are switched on again to match.
						documentTypeBean.ReleaseSettingsInfo.ReleaseSettingsInfoList.Clear();
						for (int j = 0; j < scanSettingsInfo.PixelTypeInfoList.Count; j++)
						{
							TELDANEX.AlnoRix.Capture.API.Settings.PixelTypeInfo pixelTypeInfo = scanSettingsInfo.PixelTypeInfoList[j];
							PixelTypeInfo item = new PixelTypeInfo(ProcFunc.ConvertPixelTypeKindToCapture(pixelTypeInfo.PixelTypeKind), ProcFunc.ConvertPixelTypeKindListToCapture(pixelTypeInfo.PixelTypeValueList));
							documentTypeBean.ReleaseSettingsInfo.ReleaseSettingsInfoList.Add(item);
							// Folder 0 is used as soon as any entry exists. Folder 1 is added for
							// MULTI_IMAGE, or for SWITCH_BY_CODE_SHEET in auto-color style. Folder
							// 2 is added when such an entry has exactly three output kinds. For
							// example, MULTI_IMAGE with three kinds enables folders 0, 1 and 2,
							// and with two kinds only 0 and 1.
							documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0].m_bUseOutputFolder = true;
							if (pixelTypeInfo.PixelTypeKind == ProfileSettings.PIXEL_TYPE_KIND.MULTI_IMAGE || (pixelTypeInfo.PixelTypeKind == ProfileSettings.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET && documentTypeBean.m_SwitchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE))
							{
								documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1].m_bUseOutputFolder = true;
								if (pixelTypeInfo.PixelTypeValueList.Count == 3)
								{
									documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2].m_bUseOutputFolder = true;
								}
							}
						}
						CommonFunc.UpdateDefaultFileFormatAndCompressionType(ref documentTypeBean);
					}
					// Runs whether or not the pixel types changed, so paper supply, paper size,
					// color mode and resolution in the bean always follow the driver.
					ProcFunc.GetParamsFromScanSettingsInfo(scanSettingsInfo, documentTypeBean);
					result = new bool?(true);
				}
			}
			catch (Exception er)
			{
				result = null;
				LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to Get releaseSettingInfo", er));
			}
			// Checked after the catch, so a difference found before a later exception still yields
			// false rather than null.
			if (ex != null)
			{
				result = new bool?(false);
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Derives the bean's simple scan options from the driver's settings. Paper supply becomes
		/// SIMPLEX, DUPLEX or DRIVER. Carrier-sheet supplies force paper size to DRIVER. Color mode
		/// and resolution are set from the single pixel type, or to DRIVER when there are several.
		/// The pixel-type list must not be empty: index 0 is read without a check, and
		/// GetReleaseSettingInfoFromDriver only calls this after confirming the count.
		/// </summary>
		public static void GetParamsFromScanSettingsInfo(ScanSettingsInfo scansettingsinfo, DocumentTypeBean documentTypeBean)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ProfileSettings.PAPER_SUPPLY_KIND paperSupplyType = scansettingsinfo.PaperSupplyType;
			// AUTO and both ADF kinds count as simplex. NONE, and every kind not listed, leaves
			// the choice to the driver.
			switch (paperSupplyType)
			{
			case ProfileSettings.PAPER_SUPPLY_KIND.AUTO:
			case ProfileSettings.PAPER_SUPPLY_KIND.ADF:
			case ProfileSettings.PAPER_SUPPLY_KIND.ADF_BACKSIDE:
				documentTypeBean.m_PaperSupply = DocumentTypeBean.PAPER_SUPPLY.SIMPLEX;
				break;
			case ProfileSettings.PAPER_SUPPLY_KIND.DUPLEX:
				documentTypeBean.m_PaperSupply = DocumentTypeBean.PAPER_SUPPLY.DUPLEX;
				break;
			case ProfileSettings.PAPER_SUPPLY_KIND.NONE:
				documentTypeBean.m_PaperSupply = DocumentTypeBean.PAPER_SUPPLY.DRIVER;
				break;
			default:
				documentTypeBean.m_PaperSupply = DocumentTypeBean.PAPER_SUPPLY.DRIVER;
				break;
			}
			// The continue-scan mode is cast by numeric value and is taken only when the driver
			// reports a paper supply. With NONE, the bean keeps its previous mode.
			if (paperSupplyType != ProfileSettings.PAPER_SUPPLY_KIND.NONE)
			{
				documentTypeBean.m_DriverContinueScan = (DocumentTypeBean.CONTINUE_SCAN_MODE)scansettingsinfo.DriverContinueScanMode;
			}
			// A carrier sheet defines its own size, so the bean hands paper size to the driver
			// instead of converting the reported size.
			if (paperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.CARRIERSHEET_SPREAD || paperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.CARRIERSHEET_SINGLECLIPPING || paperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.CARRIERSHEET_DUPLEXCLIPPING)
			{
				documentTypeBean.m_PaperSize = DocumentTypeBean.PAPER_SIZE.DRIVER;
			}
			else
			{
				documentTypeBean.m_PaperSize = ProcFunc.ConvertPaperSizeKindToCapture(scansettingsinfo.PaperSize);
			}
			// With more than one pixel-type entry no single color or resolution describes the
			// scan, so both go to DRIVER.
			if (scansettingsinfo.PixelTypeInfoList.Count > 1)
			{
				documentTypeBean.m_ColorMode = DocumentTypeBean.COLOR_MODE.DRIVER;
				documentTypeBean.m_Resolution = DocumentTypeBean.RESOLUTION_TYPE.DRIVER;
			}
			else
			{
				// Only one entry remains here. Pixel types that are not listed in the switch leave
				// color mode and resolution unchanged.
				ProfileSettings.PIXEL_TYPE_KIND pixelTypeKind = scansettingsinfo.PixelTypeInfoList[0].PixelTypeKind;
				switch (pixelTypeKind)
				{
				case ProfileSettings.PIXEL_TYPE_KIND.BIN:
					documentTypeBean.m_ColorMode = DocumentTypeBean.COLOR_MODE.BIN;
					// Plain modes take the first resolution of the entry. A resolution outside 150
					// to 600 DPI maps to DRIVER.
					documentTypeBean.m_Resolution = ProcFunc.ConvertPapeResolutionToCapture(scansettingsinfo.PixelTypeInfoList[0].PaperResolutionList[0]);
					break;
				case ProfileSettings.PIXEL_TYPE_KIND.GRAY8:
					documentTypeBean.m_ColorMode = DocumentTypeBean.COLOR_MODE.GRAY8;
					documentTypeBean.m_Resolution = ProcFunc.ConvertPapeResolutionToCapture(scansettingsinfo.PixelTypeInfoList[0].PaperResolutionList[0]);
					break;
				case ProfileSettings.PIXEL_TYPE_KIND.COLOR24:
					documentTypeBean.m_ColorMode = DocumentTypeBean.COLOR_MODE.COLOR24;
					documentTypeBean.m_Resolution = ProcFunc.ConvertPapeResolutionToCapture(scansettingsinfo.PixelTypeInfoList[0].PaperResolutionList[0]);
					break;
				case ProfileSettings.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT:
					// Only the exact pair BIN first and COLOR24 second counts as the app's
					// auto-color mode; any other pair becomes DRIVER.
					// GetScanSettingsInfoFromParams writes this same pair back. The list needs at
					// least two values, or the index throws.
					if (scansettingsinfo.PixelTypeInfoList[0].PixelTypeValueList[0] == ProfileSettings.PIXEL_TYPE_KIND.BIN && scansettingsinfo.PixelTypeInfoList[0].PixelTypeValueList[1] == ProfileSettings.PIXEL_TYPE_KIND.COLOR24)
					{
						documentTypeBean.m_ColorMode = DocumentTypeBean.COLOR_MODE.AUTO_COLOR_DETECT;
					}
					else
					{
						documentTypeBean.m_ColorMode = DocumentTypeBean.COLOR_MODE.DRIVER;
					}
					// Auto-color scans may carry a resolution for each output, so the bean's
					// single resolution is left to the driver.
					documentTypeBean.m_Resolution = DocumentTypeBean.RESOLUTION_TYPE.DRIVER;
					break;
				case ProfileSettings.PIXEL_TYPE_KIND.MULTI_IMAGE:
				case ProfileSettings.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET:
				case ProfileSettings.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE:
					documentTypeBean.m_ColorMode = DocumentTypeBean.COLOR_MODE.DRIVER;
					documentTypeBean.m_Resolution = DocumentTypeBean.RESOLUTION_TYPE.DRIVER;
					break;
				}
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// Builds driver scan settings from the bean, starting from the driver's current settings.
		/// The bean's simplex or duplex choice is combined with the driver's current paper supply.
		/// The bean's paper size is converted unless a carrier sheet is in use. For color, the
		/// bean's mode and resolution replace the pixel types, or only the resolutions are forced
		/// when the mode is DRIVER.
		/// </summary>
		public static ScanSettingsInfo GetScanSettingsInfoFromParams(ScanSettingsInfo currentScansettingsinfo, DocumentTypeBean documentTypeBean)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ScanSettingsInfo scanSettingsInfo = new ScanSettingsInfo();
			// When the driver has no paper supply, the bean's continue-scan mode is not applied
			// and the driver's current mode is kept.
			if (currentScansettingsinfo.PaperSupplyType != ProfileSettings.PAPER_SUPPLY_KIND.NONE)
			{
				scanSettingsInfo.DriverContinueScanMode = (ProfileSettings.ContinueScanMode)documentTypeBean.m_DriverContinueScan;
			}
			else
			{
				scanSettingsInfo.DriverContinueScanMode = currentScansettingsinfo.DriverContinueScanMode;
			}
			// Only SIMPLEX and DUPLEX change the supply. Any other bean value keeps the driver's
			// type and value, and only this default branch copies PaperSupplyValue.
			switch (documentTypeBean.m_PaperSupply)
			{
			case DocumentTypeBean.PAPER_SUPPLY.SIMPLEX:
			{
				ProfileSettings.PAPER_SUPPLY_KIND paperSupplyType = currentScansettingsinfo.PaperSupplyType;
				// SIMPLEX turns DUPLEX or NONE into AUTO and keeps every other simplex-style
				// supply, such as ADF, as it is.
				if (paperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.DUPLEX || paperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.NONE)
				{
					scanSettingsInfo.PaperSupplyType = ProfileSettings.PAPER_SUPPLY_KIND.AUTO;
				}
				else
				{
					scanSettingsInfo.PaperSupplyType = currentScansettingsinfo.PaperSupplyType;
				}
				break;
			}
			case DocumentTypeBean.PAPER_SUPPLY.DUPLEX:
			{
				ProfileSettings.PAPER_SUPPLY_KIND paperSupplyType = currentScansettingsinfo.PaperSupplyType;
				// DUPLEX turns AUTO, the ADF kinds and NONE into DUPLEX. Carrier-sheet supplies
				// and other kinds are kept.
				if (paperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.AUTO || paperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.ADF || paperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.ADF_BACKSIDE || paperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.NONE)
				{
					scanSettingsInfo.PaperSupplyType = ProfileSettings.PAPER_SUPPLY_KIND.DUPLEX;
				}
				else
				{
					scanSettingsInfo.PaperSupplyType = currentScansettingsinfo.PaperSupplyType;
				}
				break;
			}
			default:
				scanSettingsInfo.PaperSupplyType = currentScansettingsinfo.PaperSupplyType;
				scanSettingsInfo.PaperSupplyValue = currentScansettingsinfo.PaperSupplyValue;
				break;
			}
			// The test uses the driver's current supply, not the new one, and sends OTHER for
			// carrier sheets. GetParamsFromScanSettingsInfo makes the same check when it reads the
			// size back.
			if (currentScansettingsinfo.PaperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.CARRIERSHEET_SPREAD || currentScansettingsinfo.PaperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.CARRIERSHEET_SINGLECLIPPING || currentScansettingsinfo.PaperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.CARRIERSHEET_DUPLEXCLIPPING)
			{
				scanSettingsInfo.PaperSize = ProfileSettings.PAPER_SIZE_KIND.OTHER;
			}
			else
			{
				scanSettingsInfo.PaperSize = ProcFunc.ConvertPaperSizeKindToAPI(documentTypeBean.m_PaperSize);
			}
			// In DRIVER color mode the driver's pixel-type entries are kept, and only their
			// resolution entries are overwritten with one common value.
			if (documentTypeBean.m_ColorMode == DocumentTypeBean.COLOR_MODE.DRIVER)
			{
				scanSettingsInfo.PixelTypeInfoList = currentScansettingsinfo.PixelTypeInfoList;
				// RESOLUTION_OTHER is the value written when the bean leaves resolution to the
				// driver as well.
				ProfileSettings.PAPER_RESOLUTION_KIND paperResolutionKind = ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_OTHER;
				if (documentTypeBean.m_Resolution != DocumentTypeBean.RESOLUTION_TYPE.DRIVER)
				{
					paperResolutionKind = ProcFunc.ConvertPapeResolutionToAPI(documentTypeBean.m_Resolution);
				}
				for (int i = 0; i < scanSettingsInfo.PixelTypeInfoList.Count; i++)
				{
					for (int j = 0; j < scanSettingsInfo.PixelTypeInfoList[i].PaperResolutionList.Count; j++)
					{
						scanSettingsInfo.PixelTypeInfoList[i].PaperResolutionList[j] = paperResolutionKind;
					}
				}
			}
			else
			{
				TELDANEX.AlnoRix.Capture.API.Settings.PixelTypeInfo pixelTypeInfo = new TELDANEX.AlnoRix.Capture.API.Settings.PixelTypeInfo();
				// Writes back the exact BIN-then-COLOR24 pair that GetParamsFromScanSettingsInfo
				// recognizes as auto-color, with one resolution for each output, so a round trip
				// keeps the mode.
				if (documentTypeBean.m_ColorMode == DocumentTypeBean.COLOR_MODE.AUTO_COLOR_DETECT)
				{
					pixelTypeInfo.PixelTypeKind = ProfileSettings.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT;
					pixelTypeInfo.PixelTypeValueList.Add(ProfileSettings.PIXEL_TYPE_KIND.BIN);
					pixelTypeInfo.PixelTypeValueList.Add(ProfileSettings.PIXEL_TYPE_KIND.COLOR24);
					pixelTypeInfo.PaperResolutionList.Add(ProcFunc.ConvertPapeResolutionToAPI(documentTypeBean.m_Resolution));
					pixelTypeInfo.PaperResolutionList.Add(ProcFunc.ConvertPapeResolutionToAPI(documentTypeBean.m_Resolution));
				}
				else
				{
					// BIN, GRAY8 and COLOR24 become a single pixel type with one resolution. Other
					// modes reach ConvertColorModeToAPI and fall back to BIN there.
					pixelTypeInfo.PixelTypeKind = ProcFunc.ConvertColorModeToAPI(documentTypeBean.m_ColorMode);
					pixelTypeInfo.PaperResolutionList.Add(ProcFunc.ConvertPapeResolutionToAPI(documentTypeBean.m_Resolution));
				}
				scanSettingsInfo.PixelTypeInfoList.Add(pixelTypeInfo);
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			return scanSettingsInfo;
		}

		/// <summary>
		/// Only the three plain modes map by name, and everything else becomes BIN.
		/// GetScanSettingsInfoFromParams handles DRIVER and auto-color before it calls this.
		/// </summary>
		public static ProfileSettings.PIXEL_TYPE_KIND ConvertColorModeToAPI(DocumentTypeBean.COLOR_MODE colorMode)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ProfileSettings.PIXEL_TYPE_KIND result;
			switch (colorMode)
			{
			case DocumentTypeBean.COLOR_MODE.BIN:
				result = ProfileSettings.PIXEL_TYPE_KIND.BIN;
				break;
			case DocumentTypeBean.COLOR_MODE.GRAY8:
				result = ProfileSettings.PIXEL_TYPE_KIND.GRAY8;
				break;
			case DocumentTypeBean.COLOR_MODE.COLOR24:
				result = ProfileSettings.PIXEL_TYPE_KIND.COLOR24;
				break;
			default:
				result = ProfileSettings.PIXEL_TYPE_KIND.BIN;
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Clears ScannerName when the scanner may not be used. For AlnoRix NX that means an
		/// Import source when disk import is disallowed, or an unlicensed scanner. For other
		/// drivers it means the product is AlnoRix IP. Any exception also clears it.
		/// </summary>
		public static void CheckScannerByLicense(string scannerName, ProfileSettings batchProfile, PSCReadOnlySettings readOnlySettings)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			try
			{
				bool flag = false;
				if (batchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
				{
					// The "Import" test is a case-sensitive substring match on the scanner name.
					bool flag2 = scannerName.IndexOf("Import") != -1;
					if (!ProcFunc.IsDiskImportAllowed(readOnlySettings))
					{
						if (flag2)
						{
							flag = true;
						}
					}
					// The license is checked only for non-Import scanners. Import sources are
					// judged by the disk-import rule above.
					if (!flag2 && !PSCLicenseFuncForProc.CheckScannerIsAvaliable(scannerName))
					{
						flag = true;
					}
				}
				else if (readOnlySettings.PSCType == PSCLicense.PSCProductType.IPPIX)
				{
					flag = true;
				}
				if (flag)
				{
					batchProfile.ScannerName = string.Empty;
				}
			}
			catch
			{
				// Any exception, such as a null scannerName at IndexOf, clears the scanner, the
				// same as a failed check.
				batchProfile.ScannerName = string.Empty;
			}
			finally
			{
				LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			}
		}

		/// <summary>
		/// Looks for a AlnoRix IP driver whose name, ignoring any "#suffix", matches the
		/// profile's current scanner, and switches the profile to that exact entry. If none
		/// matches, doChangeScanner is set and the product is AlnoRix IP, the profile falls
		/// back to the first licensed non-Import driver. Returns true only if ScannerName was
		/// changed. Any exception yields false.
		/// </summary>
		public static bool ChangeScannerPort(ProfileSettings batchProfile, PSCReadOnlySettings readOnlySettings, bool doChangeScanner = true, bool doUseDiskImport = true)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			List<string> list = new List<string>();
			bool result = false;
			try
			{
				// The driver list comes from the profile. A null or empty list leaves the scanner
				// name unchanged and the result false.
				list = batchProfile.GetScannerList();
				string text = string.Empty;
				// Reduces the current name to its base by cutting at the last '#' and trimming.
				// For example, "Scanner A #2" gives "Scanner A". Names of two characters or fewer
				// leave the base empty.
				if (batchProfile.ScannerName != null && batchProfile.ScannerName.Length > 2)
				{
					int num = batchProfile.ScannerName.LastIndexOf("#");
					text = ((num != -1) ? batchProfile.ScannerName.Substring(0, num).Trim() : batchProfile.ScannerName.Trim());
				}
				List<string> list2 = new List<string>();
				if (list != null && list.Count<string>() > 0)
				{
					for (int i = 0; i < list.Count<string>(); i++)
					{
						// The prefix test runs on the upper-cased name, so the case of the driver
						// name does not matter.
						if (list[i].ToUpper().StartsWith("ALNORIX_IP") || list[i].ToUpper().StartsWith("ALNORIX IP"))
						{
							// An entry equal to the current name is skipped, so keeping the same
							// scanner never counts as a change.
							if (list[i].Length >= 3 && !(batchProfile.ScannerName == list[i]))
							{
								// Import entries are never chosen here; only licensed non-Import
								// drivers go into the candidate list.
								bool flag = list[i].IndexOf("Import") != -1;
								if (!flag)
								{
									if (doUseDiskImport && ProcFunc.IsDiskImportAllowed(readOnlySettings) || !flag)
									{
										if (flag || PSCLicenseFuncForProc.CheckScannerIsAvaliable(list[i]))
										{
											// The candidates are collected as the loop goes. They
											// are only used when no base name matched, and in that
											// case the loop has run over the whole list.
											list2.Add(list[i]);
											int num2 = list[i].LastIndexOf("#");
											string text2 = (num2 != -1) ? list[i].Substring(0, num2).Trim() : list[i].Trim();
											// Compares the base names with CompareTo, which uses
											// the current culture, so a different suffix after '#'
											// still matches.
											if (text2.CompareTo(text) == 0)
											{
												batchProfile.ScannerName = list[i];
												result = true;
												break;
											}
										}
									}
								}
							}
						}
					}
					// The fallback uses GetDefaultDriver. Since every candidate is a non-Import
					// name, it picks the first licensed one.
					if (!result)
					{
						if (doChangeScanner && list2.Count > 0 && readOnlySettings.PSCType == PSCLicense.PSCProductType.IPPIX)
						{
							batchProfile.ScannerName = ProcFunc.GetDefaultDriver(list2);
							result = true;
						}
					}
				}
			}
			catch (Exception)
			{
				result = false;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Formats as "msg.ErrorCode:code". For example, ("Failed to DelFile", 5) gives "Failed to
		/// DelFile.ErrorCode:5".
		/// </summary>
		public static string GetErrorLog(string msg, int errCode)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			return string.Format("{0}.ErrorCode:{1}", msg, errCode);
		}

		/// <summary>
		/// Builds a log line from an exception. It uses the code from an API exception first, then
		/// from a WCF fault's detail, then from a message that parses as an integer. Otherwise it
		/// falls back to "msg.ErrorMessage:text" with the raw message.
		/// </summary>
		public static string GetErrorLog(string msg, Exception ex)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			string result = string.Empty;
			int code = 0;
			TELDANEX.AlnoRix.Capture.API.Util.PSCException apiException = ex as TELDANEX.AlnoRix.Capture.API.Util.PSCException;
			FaultException<PSCProcException> faultException = ex as FaultException<PSCProcException>;
			if (apiException != null)
			{
				result = ProcFunc.GetErrorLog(msg, apiException.ErrCode);
			}
			else if (faultException != null)
			{
				result = ProcFunc.GetErrorLog(msg, faultException.Detail.ErrorCode);
			}
			else if (int.TryParse(ex.Message, out code))
			{
				result = ProcFunc.GetErrorLog(msg, code);
			}
			else
			{
				result = string.Format("{0}.ErrorMessage:{1}", msg, ex.Message);
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Reports whether another handle blocks opening the file exclusively. It tries up to ten
		/// times back to back, with no pause, and returns false on the first success. It returns
		/// true when all ten attempts fail, whatever the reason, including missing rights. A file
		/// that does not exist counts as not in use.
		/// </summary>
		public static bool FileIsUsed(string fileFullPath, bool doCheckWriteAccess = true)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			bool result = false;
			FileStream fileStream = null;
			if (!File.Exists(fileFullPath))
			{
				result = false;
			}
			else
			{
				for (int i = 0; i < 10; i++)
				{
					// With doCheckWriteAccess false, only read access is requested, so a read-only
					// file is not reported as in use.
					FileAccess access = (doCheckWriteAccess ? FileAccess.ReadWrite : FileAccess.Read);
					try
					{
						// FileShare.None makes the open fail while any other handle is open on the
						// file, which is the condition being tested.
						fileStream = File.Open(fileFullPath, FileMode.Open, access, FileShare.None);
						result = false;
						break;
					}
					catch (IOException)
					{
						result = true;
					}
					catch (Exception)
					{
						result = true;
					}
					finally
					{
						if (fileStream != null)
						{
							try
							{
								fileStream.Close();
							}
							catch (Exception)
							{
							}
							fileStream = null;
						}
					}
				}
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// The Get*Separator methods all follow this pattern: the document separator wins when the
		/// kind is enabled on it, then the batch separator, and otherwise null. Both separators on
		/// the bean must be non-null, or the flag read throws.
		/// </summary>
		public static Separator GetOCRSeparator(DocumentTypeBean documentTypeBean)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			Separator result = null;
			if (documentTypeBean.DocSeparator.m_bUseOcrSep)
			{
				result = documentTypeBean.DocSeparator;
			}
			else if (documentTypeBean.BatchSeparator.m_bUseOcrSep)
			{
				result = documentTypeBean.BatchSeparator;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return result;
		}

		public static Separator GetBarcodeSeparator(DocumentTypeBean documentTypeBean)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			Separator result = null;
			if (documentTypeBean.DocSeparator.m_bUseBarcodeSep)
			{
				result = documentTypeBean.DocSeparator;
			}
			else if (documentTypeBean.BatchSeparator.m_bUseBarcodeSep)
			{
				result = documentTypeBean.BatchSeparator;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return result;
		}

		public static Separator GetBlankPageSeparator(DocumentTypeBean documentTypeBean)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			Separator result = null;
			if (documentTypeBean.DocSeparator.m_bUseBlankPageSep)
			{
				result = documentTypeBean.DocSeparator;
			}
			else if (documentTypeBean.BatchSeparator.m_bUseBlankPageSep)
			{
				result = documentTypeBean.BatchSeparator;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return result;
		}

		public static Separator GetPatchCodeSeparator(DocumentTypeBean documentTypeBean)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			Separator result = null;
			if (documentTypeBean.DocSeparator.m_bUsePatchCodeSep)
			{
				result = documentTypeBean.DocSeparator;
			}
			else if (documentTypeBean.BatchSeparator.m_bUsePatchCodeSep)
			{
				result = documentTypeBean.BatchSeparator;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return result;
		}

		public static Separator GetPageCountSeparator(DocumentTypeBean documentTypeBean)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			Separator result = null;
			if (documentTypeBean.DocSeparator.m_bUsePageCountSep)
			{
				result = documentTypeBean.DocSeparator;
			}
			else if (documentTypeBean.BatchSeparator.m_bUsePageCountSep)
			{
				result = documentTypeBean.BatchSeparator;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return result;
		}

		public static Separator GetHardwareSeparator(DocumentTypeBean documentTypeBean)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			Separator result = null;
			if (documentTypeBean.DocSeparator.m_bUseHardWareSep)
			{
				result = documentTypeBean.DocSeparator;
			}
			else if (documentTypeBean.BatchSeparator.m_bUseHardWareSep)
			{
				result = documentTypeBean.BatchSeparator;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Evaluates one file-name rule, using the output start time for date and time rules.
		/// paraList uses the same layout as in ConvertNameRuleItemToAPI. Any exception, such as a
		/// bad cast or a missing index, is swallowed and gives an empty string. Rule types not
		/// handled here also give an empty string. An environment variable that does not exist
		/// returns null.
		/// </summary>
		public static string GetRulesValue(RULES_TYPE rulesType, List<object> paraList, DateTime outputPagesStartDateTime)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			string result = string.Empty;
			try
			{
				switch (rulesType)
				{
				case RULES_TYPE.PROFILE_NAME:
				{
					DocumentTypeBean documentTypeBean = (DocumentTypeBean)paraList[0];
					result = documentTypeBean.m_strDocumentTypeName;
					break;
				}
				case RULES_TYPE.STRING:
					result = (string)paraList[0];
					break;
				case RULES_TYPE.USER_NAME:
					result = Environment.UserName;
					break;
				case RULES_TYPE.STATION_NAME:
					result = Environment.MachineName;
					break;
				case RULES_TYPE.ENVIRONMENT_VALUE:
					// false reads the User environment and true reads the Machine environment,
					// matching the flag stored by ConvertNameRuleItemToAPI.
					if (!(bool)paraList[0])
					{
						result = Environment.GetEnvironmentVariable((string)paraList[1], EnvironmentVariableTarget.User);
					}
					else
					{
						result = Environment.GetEnvironmentVariable((string)paraList[1], EnvironmentVariableTarget.Machine);
					}
					break;
				case RULES_TYPE.DATE:
				{
					bool useYearDay = (bool)paraList[0];
					if (useYearDay)
					{
						// Year-day form: two-digit year, then the separator chosen by the int at
						// index 1, then the day of the year padded to three digits. For example,
						// day 36 is written as "036".
						result = outputPagesStartDateTime.ToString("yy") + CommonFunc.RULE_ITEM_DATE_SPLIT[(int)paraList[1]] + string.Format("{0:D3}", outputPagesStartDateTime.DayOfYear);
					}
					else if ("System format".Equals((string)paraList[1]))
					{
						// ToShortDateString uses the current culture, so the text, including its
						// separators, depends on the machine's regional settings.
						result = outputPagesStartDateTime.Date.ToShortDateString();
					}
					else
					{
						// Any other entry at index 1 is used as a .NET custom date format string
						// on the start time.
						result = outputPagesStartDateTime.ToString((string)paraList[1]);
					}
					break;
				}
				case RULES_TYPE.TIME:
					result = outputPagesStartDateTime.ToString((string)paraList[0]);
					break;
				case RULES_TYPE.META_DATA:
					result = (string)paraList[0];
					break;
				}
			}
			catch (Exception)
			{
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Linear search for the first item with the given rule kind. A null list throws, and an
		/// empty list gives false.
		/// </summary>
		public static bool Contains(List<NameRuleItem> itemList, ProfileSettings.NAME_RULE_ITEM containItem)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			bool result = false;
			foreach (NameRuleItem current in itemList)
			{
				if (current.RuleItem == containItem)
				{
					result = true;
					break;
				}
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Splits a path at backslashes into text (STRING) items separated by FOLDER_SEPARATOR
		/// items. Example: "\a\\b" gives FOLDER_SEPARATOR, a, FOLDER_SEPARATOR, FOLDER_SEPARATOR,
		/// b. Empty segments add no text, but each non-final one still adds its separator. A null or
		/// empty input adds nothing.
		/// </summary>
		public static void SplitNameRule_String(string itemString, ref NameRule nameRule)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			if (string.IsNullOrEmpty(itemString))
			{
				LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
				return;
			}
			string[] separator = new string[]
			{
				"\\"
			};
			// StringSplitOptions.None keeps empty segments, which is how leading and doubled
			// backslashes become separator items.
			string[] segments = itemString.Split(separator, StringSplitOptions.None);
			for (int i = 0; i < segments.Length; i++)
			{
				// Only a leading empty segment gets its own separator here. Later empty segments
				// add just the separator that follows them.
				if (i == 0 && string.IsNullOrEmpty(segments[i]))
				{
					NameRuleItem separatorItem = new NameRuleItem
					{
						RuleItem = ProfileSettings.NAME_RULE_ITEM.FOLDER_SEPARATOR
					};
					nameRule.NameRuleItemList.Add(separatorItem);
				}
				else
				{
					if (!string.IsNullOrEmpty(segments[i]))
					{
						NameRuleItem nameRuleItem = new NameRuleItem();
						nameRuleItem.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
						nameRuleItem.ParaList.Add(segments[i]);
						nameRule.NameRuleItemList.Add(nameRuleItem);
					}
					if (i != segments.Length - 1)
					{
						NameRuleItem separatorItem = new NameRuleItem
						{
							RuleItem = ProfileSettings.NAME_RULE_ITEM.FOLDER_SEPARATOR
						};
						nameRule.NameRuleItemList.Add(separatorItem);
					}
				}
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// After-scan correction is enabled only when the release settings allow assisted scanning.
		/// Otherwise it is forced off whatever bAfterScanCorrection says.
		/// </summary>
		public static void SetBatchProfileASC(ReleaseSettingsInfo releaseSettingsInfo, bool bAfterScanCorrection, ProfileSettings batchProfile)
		{
			if (CommonFunc.IsAssistedScanEnableFromReleaseSettings(releaseSettingsInfo))
			{
				batchProfile.DoAfterScanCorrection = bAfterScanCorrection;
			}
			else
			{
				batchProfile.DoAfterScanCorrection = false;
			}
		}

		/// <summary>
		/// Returns the first scanner whose name does not contain "Import". If every name contains
		/// it, the first entry is returned, and a null or empty list gives an empty string. For
		/// example, ["X Import", "Y"] gives "Y", and ["X Import"] gives "X Import".
		/// </summary>
		public static string GetDefaultDriver(List<string> scannerList)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
			string result = string.Empty;
			if (scannerList != null && scannerList.Count > 0)
			{
				result = scannerList[0];
				foreach (string current in scannerList)
				{
					if (!current.Contains("Import"))
					{
						result = current;
						break;
					}
				}
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Tries to open the file for reading and closes it right away. Any failure, including a
		/// missing file, a bad path or a sharing conflict, gives false.
		/// </summary>
		public static bool CheckFileHasReadAccess(string filePath)
		{
			bool result = false;
			try
			{
				FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
				fileStream.Close();
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Finds the first field with the given ID and writes its XML type name in parentheses, so
		/// a type name T gives "(T)". Any exception sets result to an empty string. A missing ID
		/// passes null to CommonFunc, whose handling decides the outcome.
		/// </summary>
		public static void GetFieldXmlOutputInfo(string fieldID, List<Field> fieldLst, ProcStrings strings, ref string result)
		{
			try
			{
				Field field = fieldLst.Where((Field fi) => fi.m_strFieldID == fieldID).FirstOrDefault<Field>();
				string fieldTypeNameForXMLIndex = CommonFunc.GetFieldTypeNameForXMLIndex(field, fieldLst, strings);
				result = string.Format("({0})", fieldTypeNameForXMLIndex);
			}
			catch
			{
				result = string.Empty;
			}
		}

		/// <summary>
		/// Keeps only the lowest iPageDigit decimal digits when the index has more digits than
		/// that. For example, 12345 with 3 digits gives 12345 % 1000 = 345, while 42 with 3 digits
		/// stays 42. With 0 digits the divisor is 1, so any index gives 0.
		/// </summary>
		public static int GetDigitsFixPageIndex(int iPageIndex, int iPageDigit)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			int result = iPageIndex;
			string indexText = iPageIndex.ToString();
			// The length is that of the decimal text and includes a minus sign, so negative
			// indexes need one digit fewer before they are cut.
			if (indexText.Length > iPageDigit)
			{
				// 10 to the power iPageDigit, computed as a double and parsed back to int. For 3
				// digits this gives 1000.
				int divisor = int.Parse(Math.Pow(10.0, (double)iPageDigit).ToString());
				result = iPageIndex % divisor;
			}
			else
			{
				result = iPageIndex;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		public static bool IsDiskImportAllowed(PSCReadOnlySettings readOnlySettings)
		{
			return false;
		}

		/// <summary>
		/// Collects the fields for a page. It looks at the page itself first, then at the
		/// document's page indexes in order, and keeps the first occurrence of each field ID. It
		/// stops as soon as the count equals fieldCnt. If the count never equals fieldCnt, every
		/// listed page is read.
		/// </summary>
		public static FieldInfo[] GetFiledLst(int pageIndex, int[] docPageIndexLst, int fieldCnt, BatchInfo batchInfo)
		{
			List<int> pageIndexList = new List<int>();
			pageIndexList.Add(pageIndex);
			if (docPageIndexLst != null && docPageIndexLst.Length > 0)
			{
				pageIndexList.AddRange(docPageIndexLst);
			}
			List<FieldInfo> fieldList = new List<FieldInfo>();
			foreach (int current in pageIndexList)
			{
				TELDANEX.AlnoRix.Capture.API.Batch.PageInfo pageInfo = batchInfo.GetPageInfo(current);
				ProcFunc.GetFiledLst(pageInfo, ref fieldList);
				// Checked only after a whole page, so a page that brings the count past fieldCnt
				// does not stop the scan.
				if (fieldList.Count == fieldCnt)
				{
					break;
				}
			}
			return fieldList.ToArray();
		}

		/// <summary>
		/// Adds the page's fields whose IDs are not already in the list. A null list is created
		/// through the ref parameter, and a null page or empty field list adds nothing.
		/// </summary>
		public static void GetFiledLst(TELDANEX.AlnoRix.Capture.API.Batch.PageInfo pageInfo, ref List<FieldInfo> fieldLst)
		{
			if (fieldLst == null)
			{
				fieldLst = new List<FieldInfo>();
			}
			if (pageInfo != null && pageInfo.FieldList != null && pageInfo.FieldList.Count > 0)
			{
				foreach (FieldInfo current in pageInfo.FieldList)
				{
					FieldInfo fi = current;
					int index = fieldLst.FindIndex((FieldInfo f) => f.FieldID == fi.FieldID);
					if (index < 0)
					{
						fieldLst.Add(fi);
					}
				}
			}
		}

		/// <summary>
		/// Parses val with DateTime.TryParse under the current culture. On a failed parse, TryParse
		/// sets dateTime to DateTime.MinValue and the method returns false. If an exception occurs
		/// before parsing, for example when fi is null, dateTime stays at DateTime.Now and false is
		/// returned.
		/// </summary>
		public static bool ConvertStringToDateTimeFormat(FieldInfo fi, string val, out DateTime dateTime)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			bool result = false;
			dateTime = DateTime.Now;
			try
			{
				Field field = new Field
				{
					m_strFieldID = fi.FieldID,
					m_strFieldResult = fi.FieldResult
				};
				result = DateTime.TryParse(val, out dateTime);
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Debug(ProcFunc.GetErrorLog("Failed to ConvertStringToDateTimeFormat", ex));
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Converts a field's result to a number using the column settings of the first field with
		/// the same ID. NUMBER columns use the current culture with sign, decimal point, thousands
		/// separator, exponent and white space allowed. CURRENCY columns use the culture named in
		/// CurrencyFormat with NumberStyles.Any. Any other column type, or no matching settings,
		/// returns false with number 0.
		/// </summary>
		public static bool ConvertValueToDouble(FieldInfo fi, Field[] fieldSettings, out double number)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			bool result = false;
			number = 0.0;
			Field field = new Field();
			field.m_strFieldID = fi.FieldID;
			field.m_strFieldResult = fi.FieldResult;
			SPSColType columnType = SPSColType.NONE;
			Field matchedField = null;
			foreach (Field setting in fieldSettings)
			{
				if (setting.m_strFieldID == field.m_strFieldID)
				{
					columnType = setting.SPSColumnInfo.ColumnType;
					matchedField = setting;
					break;
				}
			}
			if (matchedField != null)
			{
				CultureInfo culture = CommonFunc.GetCurrentCulture(false);
				switch (columnType)
				{
				case SPSColType.NUMBER:
					result = (CommonFunc.CheckIsDoubleValue(field, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, culture, matchedField.SPSColumnInfo.Decimals, out number) == CommonFunc.FIELD_PROPERTY_ERROR.NONE);
					break;
				case SPSColType.CURRENCY:
					// The culture comes from the stored name. An unknown name makes the
					// CultureInfo constructor throw, and this method does not catch it.
					culture = new CultureInfo(matchedField.SPSColumnInfo.CurrencyFormat);
					result = (CommonFunc.CheckIsDoubleValue(field, NumberStyles.Any, culture, matchedField.SPSColumnInfo.Decimals, out number) == CommonFunc.FIELD_PROPERTY_ERROR.NONE);
					break;
				}
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Maps each file format to the API member with the same name. Any other value, including
		/// NONE, becomes NONE.
		/// </summary>
		public static ProfileSettings.FILE_FORMAT ConvertFileFormat(DocumentTypeBean.FILE_FORMAT fileFormat)
		{
			ProfileSettings.FILE_FORMAT result = (ProfileSettings.FILE_FORMAT)(-1);
			switch (fileFormat)
			{
			case DocumentTypeBean.FILE_FORMAT.BITMAP:
				result = ProfileSettings.FILE_FORMAT.BITMAP;
				break;
			case DocumentTypeBean.FILE_FORMAT.JPEG:
				result = ProfileSettings.FILE_FORMAT.JPEG;
				break;
			case DocumentTypeBean.FILE_FORMAT.PDF:
				result = ProfileSettings.FILE_FORMAT.PDF;
				break;
			case DocumentTypeBean.FILE_FORMAT.JPEG2000:
				result = ProfileSettings.FILE_FORMAT.JPEG2000;
				break;
			case DocumentTypeBean.FILE_FORMAT.SINGLEPAGE_PDF:
				result = ProfileSettings.FILE_FORMAT.SINGLEPAGE_PDF;
				break;
			case DocumentTypeBean.FILE_FORMAT.TIFF:
				result = ProfileSettings.FILE_FORMAT.TIFF;
				break;
			case DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF:
				result = ProfileSettings.FILE_FORMAT.MULTIPAGE_TIFF;
				break;
			case DocumentTypeBean.FILE_FORMAT.SINGLEPAGE_PDF_A:
				result = ProfileSettings.FILE_FORMAT.SINGLEPAGE_PDF_A;
				break;
			case DocumentTypeBean.FILE_FORMAT.PDF_A:
				result = ProfileSettings.FILE_FORMAT.PDF_A;
				break;
			default:
				result = ProfileSettings.FILE_FORMAT.NONE;
				break;
			}
			return result;
		}

		/// <summary>
		/// Maps compression types by name, with the first four in the outer switch and the rest in
		/// the inner one. NONE, and any unknown value, stays NONE.
		/// </summary>
		public static ProfileSettings.COMPRESSION_TYPE ConvertCompressionType(DocumentTypeBean.COMPRESSION_TYPE compressionType)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ProfileSettings.COMPRESSION_TYPE result = ProfileSettings.COMPRESSION_TYPE.NONE;
			switch (compressionType)
			{
			case DocumentTypeBean.COMPRESSION_TYPE.G3_1D:
				result = ProfileSettings.COMPRESSION_TYPE.G3_1D;
				break;
			case DocumentTypeBean.COMPRESSION_TYPE.G3_2D:
				result = ProfileSettings.COMPRESSION_TYPE.G3_2D;
				break;
			case DocumentTypeBean.COMPRESSION_TYPE.G4:
				result = ProfileSettings.COMPRESSION_TYPE.G4;
				break;
			case DocumentTypeBean.COMPRESSION_TYPE.JBIG:
				result = ProfileSettings.COMPRESSION_TYPE.JBIG;
				break;
			default:
				switch (compressionType)
				{
				case DocumentTypeBean.COMPRESSION_TYPE.PACKBITS:
					result = ProfileSettings.COMPRESSION_TYPE.PACKBITS;
					break;
				case DocumentTypeBean.COMPRESSION_TYPE.LZW:
					result = ProfileSettings.COMPRESSION_TYPE.LZW;
					break;
				case DocumentTypeBean.COMPRESSION_TYPE.JBIG:
					result = ProfileSettings.COMPRESSION_TYPE.JBIG;
					break;
				case DocumentTypeBean.COMPRESSION_TYPE.JPEG:
					result = ProfileSettings.COMPRESSION_TYPE.JPEG;
					break;
				case DocumentTypeBean.COMPRESSION_TYPE.SOFTWARE_DETERMINED:
					result = ProfileSettings.COMPRESSION_TYPE.SOFTWARE_DETERMINED;
					break;
				case DocumentTypeBean.COMPRESSION_TYPE.PROGRESSIVEJPEG:
					result = ProfileSettings.COMPRESSION_TYPE.PROGRESSIVEJPEG;
					break;
				case DocumentTypeBean.COMPRESSION_TYPE.JPEG2000:
					result = ProfileSettings.COMPRESSION_TYPE.JPEG2000;
					break;
				}
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// RATE1 to RATE7 map to QUALITY_1 to QUALITY_7. Any other value gives QUALITY_4.
		/// </summary>
		public static ProfileSettings.JPEG_QUALITY ConvertJpegQuality(DocumentTypeBean.JPEG_QUALITY quality)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ProfileSettings.JPEG_QUALITY result = ProfileSettings.JPEG_QUALITY.QUALITY_4;
			switch (quality)
			{
			case DocumentTypeBean.JPEG_QUALITY.RATE1:
				result = ProfileSettings.JPEG_QUALITY.QUALITY_1;
				break;
			case DocumentTypeBean.JPEG_QUALITY.RATE2:
				result = ProfileSettings.JPEG_QUALITY.QUALITY_2;
				break;
			case DocumentTypeBean.JPEG_QUALITY.RATE3:
				result = ProfileSettings.JPEG_QUALITY.QUALITY_3;
				break;
			case DocumentTypeBean.JPEG_QUALITY.RATE4:
				result = ProfileSettings.JPEG_QUALITY.QUALITY_4;
				break;
			case DocumentTypeBean.JPEG_QUALITY.RATE5:
				result = ProfileSettings.JPEG_QUALITY.QUALITY_5;
				break;
			case DocumentTypeBean.JPEG_QUALITY.RATE6:
				result = ProfileSettings.JPEG_QUALITY.QUALITY_6;
				break;
			case DocumentTypeBean.JPEG_QUALITY.RATE7:
				result = ProfileSettings.JPEG_QUALITY.QUALITY_7;
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Chooses the thumbnail factor from the image-quality setting: HIGH uses the 400 factor,
		/// MEDIUM 300 and LOW 200. Anything else uses 400. CalcThumbnailSize reads the factor as a
		/// target size in pixels.
		/// </summary>
		public static int GetThumbnailFactor(PSCSettings.IMAGE_QUALITY quality)
		{
			int result = CommonFunc.FACTOR_OF_THUMBNAIL_400;
			switch (quality)
			{
			case PSCSettings.IMAGE_QUALITY.HIGH:
				result = CommonFunc.FACTOR_OF_THUMBNAIL_400;
				break;
			case PSCSettings.IMAGE_QUALITY.MEDIUM:
				result = CommonFunc.FACTOR_OF_THUMBNAIL_300;
				break;
			case PSCSettings.IMAGE_QUALITY.LOW:
				result = CommonFunc.FACTOR_OF_THUMBNAIL_200;
				break;
			default:
				result = CommonFunc.FACTOR_OF_THUMBNAIL_400;
				break;
			}
			return result;
		}

		/// <summary>
		/// True only for BITMAP or TIFF output with no compression. The private
		/// SetBatchProfileFileFormat uses it to decide when scanning must stay uncompressed.
		/// </summary>
		private static bool IsTiffOrBmpWithNoCompression(DocumentTypeBean.COMPRESSION_TYPE compressionType, DocumentTypeBean.FILE_FORMAT fileFormat)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			bool result = false;
			if (compressionType == DocumentTypeBean.COMPRESSION_TYPE.NONE)
			{
				if (fileFormat == DocumentTypeBean.FILE_FORMAT.BITMAP || fileFormat == DocumentTypeBean.FILE_FORMAT.TIFF)
				{
					result = true;
				}
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Compares two object graphs by value using reflection. Both null is equal and one null is
		/// not, and the runtime types must match exactly. Value types use Equals, arrays and
		/// generic collections are compared element by element, IComparable objects use CompareTo,
		/// and any other object is compared member by member. GetReleaseSettingInfoFromDriver uses
		/// it to decide whether the driver changed the pixel-type settings.
		/// </summary>
		private static bool DeepValueCompare(object srcobj, object compareToObj)
		{
			if (srcobj == null && compareToObj == null)
			{
				return true;
			}
			if (srcobj == null || compareToObj == null)
			{
				return false;
			}
			Type type = srcobj.GetType();
			Type type2 = compareToObj.GetType();
			if (type != type2)
			{
				return false;
			}
			// Boxed values such as enums and ints are compared with Equals, so two equal enum
			// members match even though they are separate boxes.
			if (type.IsValueType)
			{
				return srcobj.Equals(compareToObj);
			}
			if (type.IsArray)
			{
				return ProcFunc.DeepValueCompareArray(srcobj as Array, compareToObj as Array);
			}
			// List<T> and Dictionary types are generic and go to DeepValueCompareGenericType, as
			// does the non-generic Hashtable, which is matched by its full name.
			if (type.IsGenericType || type.FullName == "System.Collections.Hashtable")
			{
				return ProcFunc.DeepValueCompareGenericType(srcobj, compareToObj);
			}
			// Strings end up here and compare with String.CompareTo, which uses the current
			// culture.
			if (srcobj is IComparable)
			{
				return (srcobj as IComparable).CompareTo(compareToObj) == 0;
			}
			// DeclaredOnly limits the walk to members declared on the exact runtime type, so
			// members inherited from a base class are not compared.
			BindingFlags bindingAttr = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			MemberInfo[] members = type.GetMembers(bindingAttr);
			for (int i = 0; i < members.Length; i++)
			{
				MemberInfo memberInfo = members[i];
				if (memberInfo.Name.Equals("m_strSchemaString") || memberInfo.Name.Equals("m_iDocStartValue"))
				{
					return true;
				}
				// Members whose name contains PaperResolutionList, with a capital or lower-case
				// first letter, are skipped. Resolution lists therefore never make two settings
				// differ.
				if (memberInfo.Name.IndexOf("PaperResolutionList") <= -1 && memberInfo.Name.IndexOf("paperResolutionList") <= -1)
				{
					if (memberInfo.MemberType == MemberTypes.Field)
					{
						System.Reflection.FieldInfo fieldInfo = (System.Reflection.FieldInfo)memberInfo;
						if (!ProcFunc.DeepValueCompare(fieldInfo.GetValue(srcobj), fieldInfo.GetValue(compareToObj)))
						{
							return false;
						}
					}
					else if (memberInfo.MemberType == MemberTypes.Property)
					{
						PropertyInfo propertyInfo = (PropertyInfo)memberInfo;
						if (!ProcFunc.DeepValueCompare(propertyInfo.GetValue(srcobj, null), propertyInfo.GetValue(compareToObj, null)))
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Equal only when the lengths match and every element at the same index compares equal
		/// through DeepValueCompare.
		/// </summary>
		private static bool DeepValueCompareArray(Array srcArray, Array comparedArray)
		{
			if (srcArray.Length != comparedArray.Length)
			{
				return false;
			}
			for (int i = 0; i < srcArray.Length; i++)
			{
				if (!ProcFunc.DeepValueCompare(srcArray.GetValue(i), comparedArray.GetValue(i)))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Tries the object as an IList first. If it is not one, the as-casts give null, the Count
		/// access throws, and the catch retries it as an IDictionary. Dictionaries are equal when
		/// the counts match and every key's value compares equal on both sides. A key missing on
		/// the compared side yields null there and fails the comparison. A generic type that is
		/// neither a list nor a dictionary compares as false.
		/// </summary>
		private static bool DeepValueCompareGenericType(object src, object compared)
		{
			try
			{
				IList srcList = src as IList;
				IList comparedList = compared as IList;
				if (srcList.Count != comparedList.Count)
				{
					return false;
				}
				for (int i = 0; i < srcList.Count; i++)
				{
					if (!ProcFunc.DeepValueCompare(srcList[i], comparedList[i]))
					{
						return false;
					}
				}
				return true;
			}
			catch (Exception)
			{
				try
				{
					IDictionary srcDictionary = src as IDictionary;
					IDictionary comparedDictionary = compared as IDictionary;
					if (srcDictionary.Count != comparedDictionary.Count)
					{
						return false;
					}
					foreach (object current in srcDictionary.Keys)
					{
						if (!ProcFunc.DeepValueCompare(comparedDictionary[current], srcDictionary[current]))
						{
							return false;
						}
					}
					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Chooses the format in which the driver delivers images, based on the release settings
		/// and per-output schemas. It starts from TIFF, G3_2D and COLOR24. A single plain color
		/// type (BIN, GRAY8 or COLOR24) takes its format and color from schema 0 and returns early.
		/// Every other setup scans all entries: any uncompressed TIFF or BMP output switches to
		/// uncompressed BITMAP, otherwise any BIN output switches to BITMAP with JPEG. If neither
		/// applies, the defaults stay, and an empty list also keeps them.
		/// </summary>
		private static void SetBatchProfileFileFormat(ProfileSettings batchProfile, ReleaseSettingsInfo releaseSettingsInfo, List<SchemaInfo> schemaInfoList)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			batchProfile.FileFormat = ProfileSettings.FILE_FORMAT.TIFF;
			batchProfile.CompressionType = ProfileSettings.COMPRESSION_TYPE.G3_2D;
			batchProfile.ColorFormat = ProfileSettings.COLOR_FORMAT.COLOR24;
			if (releaseSettingsInfo.ReleaseSettingsInfoList.Count == 1)
			{
				if (releaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.BIN || releaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8 || releaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24)
				{
					SchemaInfo schemaInfo = schemaInfoList[0];
					// JPEG output with JPEG compression, or JPEG 2000 with JPEG 2000, sends NONE
					// for both format and compression to the API.
					if ((schemaInfo.m_OutputFileType == DocumentTypeBean.FILE_FORMAT.JPEG && schemaInfo.m_CompressionType == DocumentTypeBean.COMPRESSION_TYPE.JPEG) || (schemaInfo.m_OutputFileType == DocumentTypeBean.FILE_FORMAT.JPEG2000 && schemaInfo.m_CompressionType == DocumentTypeBean.COMPRESSION_TYPE.JPEG2000))
					{
						batchProfile.FileFormat = ProfileSettings.FILE_FORMAT.NONE;
						batchProfile.CompressionType = ProfileSettings.COMPRESSION_TYPE.NONE;
					}
					else
					{
						// Casts by numeric value rather than through ConvertFileFormat and
						// ConvertCompressionType, so this line depends on both enum pairs
						// numbering their members alike.
						batchProfile.FileFormat = (ProfileSettings.FILE_FORMAT)schemaInfo.m_OutputFileType;
						batchProfile.CompressionType = (ProfileSettings.COMPRESSION_TYPE)schemaInfo.m_CompressionType;
					}
					switch (releaseSettingsInfo.ReleaseSettingsInfoList[0].PixcelTypeKind)
					{
					case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
						batchProfile.ColorFormat = ProfileSettings.COLOR_FORMAT.BIN;
						break;
					case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
						batchProfile.ColorFormat = ProfileSettings.COLOR_FORMAT.GRAY8;
						break;
					case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
						batchProfile.ColorFormat = ProfileSettings.COLOR_FORMAT.COLOR24;
						break;
					}
					// PDF or PDF/A output with JPEG or PackBits compression is sent with
					// compression NONE, while the PDF format is kept.
					bool pdfWithJpegOrPackBits = (schemaInfo.m_CompressionType == DocumentTypeBean.COMPRESSION_TYPE.JPEG || schemaInfo.m_CompressionType == DocumentTypeBean.COMPRESSION_TYPE.PACKBITS) && (schemaInfo.m_OutputFileType == DocumentTypeBean.FILE_FORMAT.PDF || schemaInfo.m_OutputFileType == DocumentTypeBean.FILE_FORMAT.PDF_A);
					if (pdfWithJpegOrPackBits)
					{
						batchProfile.CompressionType = ProfileSettings.COMPRESSION_TYPE.NONE;
					}
					LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
					return;
				}
			}
			bool uncompressedTiffOrBmp = false;
			bool blackAndWhite = false;
			for (int i = 0; i < releaseSettingsInfo.ReleaseSettingsInfoList.Count; i++)
			{
				PixelTypeInfo pixelTypeInfo = releaseSettingsInfo.ReleaseSettingsInfoList[i];
				// Plain color entries always test schema 0. Multi-output entries below test schema
				// j for output j instead, so schemaInfoList needs as many entries as the longest
				// output list.
				SchemaInfo schemaInfo = schemaInfoList[0];
				switch (pixelTypeInfo.PixcelTypeKind)
				{
				case DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT:
				case DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE:
				case DocumentTypeBean.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE:
				case DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET:
					// Example: AUTOCOLOR_DETECT with outputs [BIN, COLOR24] and schemas JPEG/JPEG
					// and TIFF/G4. Output 0 is compressed but BIN, so blackAndWhite becomes true.
					// Output 1 is compressed TIFF. The result is BITMAP with JPEG.
					for (int j = 0; j < pixelTypeInfo.OutPutFileInfoList.Count; j++)
					{
						schemaInfo = schemaInfoList[j];
						if (!uncompressedTiffOrBmp)
						{
							uncompressedTiffOrBmp = ProcFunc.IsTiffOrBmpWithNoCompression(schemaInfo.m_CompressionType, schemaInfo.m_OutputFileType);
							if (uncompressedTiffOrBmp)
							{
								// Leaves only the inner loop. The outer check on uncompressedTiffOrBmp then ends
								// the scan, and the uncompressed rule wins over the
								// black-and-white rule.
								break;
							}
						}
						// Once set, the black-and-white flag stays true. Any one BIN output among
						// all entries is enough.
						if (!blackAndWhite)
						{
							blackAndWhite = (pixelTypeInfo.OutPutFileInfoList[j] == DocumentTypeBean.PIXEL_TYPE_KIND.BIN);
						}
					}
					break;
				default:
					if (!uncompressedTiffOrBmp)
					{
						uncompressedTiffOrBmp = ProcFunc.IsTiffOrBmpWithNoCompression(schemaInfo.m_CompressionType, schemaInfo.m_OutputFileType);
					}
					if (!blackAndWhite)
					{
						blackAndWhite = (pixelTypeInfo.PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.BIN);
					}
					break;
				}
				if (uncompressedTiffOrBmp)
				{
					break;
				}
			}
			// Uncompressed output is checked first, so it decides the format even when a BIN
			// output was also seen.
			if (uncompressedTiffOrBmp)
			{
				batchProfile.FileFormat = ProfileSettings.FILE_FORMAT.BITMAP;
				batchProfile.CompressionType = ProfileSettings.COMPRESSION_TYPE.NONE;
			}
			else if (blackAndWhite)
			{
				batchProfile.FileFormat = ProfileSettings.FILE_FORMAT.BITMAP;
				batchProfile.CompressionType = ProfileSettings.COMPRESSION_TYPE.JPEG;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// Copies the nine barcode-type switches, the detect rectangle and the field image's DPI
		/// into new API barcode settings. ConvertFieldSettingToAPI adds the ID and name afterwards.
		/// </summary>
		private static BarcodeFieldSettings SetBarCodeFieldSetting(Field srcField)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			BarcodeFieldSettings barcodeFieldSettings = new BarcodeFieldSettings();
			barcodeFieldSettings.BarcodeSettings.IsBarcodeTypeUpcEanJan = srcField.BarcodeSetting.IsBarcodeTypeUpcEanJan;
			barcodeFieldSettings.BarcodeSettings.IsBarcodeTypeCode39 = srcField.BarcodeSetting.IsBarcodeTypeCode39;
			barcodeFieldSettings.BarcodeSettings.IsBarcodeTypeCode128 = srcField.BarcodeSetting.IsBarcodeTypeCode128;
			barcodeFieldSettings.BarcodeSettings.IsBarcodeTypeCodabar = srcField.BarcodeSetting.IsBarcodeTypeCodabar;
			barcodeFieldSettings.BarcodeSettings.IsBarcodeTypeITF = srcField.BarcodeSetting.IsBarcodeTypeITF;
			barcodeFieldSettings.BarcodeSettings.IsBarcodeTypePDF417 = srcField.BarcodeSetting.IsBarcodeTypePDF417;
			barcodeFieldSettings.BarcodeSettings.IsBarcodeTypeQRCode = srcField.BarcodeSetting.IsBarcodeTypeQRCode;
			barcodeFieldSettings.BarcodeSettings.IsBarcodeTypeDataMatrix = srcField.BarcodeSetting.IsBarcodeTypeDataMatrix;
			barcodeFieldSettings.BarcodeSettings.IsBarcodeTypeAztecCode = srcField.BarcodeSetting.IsBarcodeTypeAztecCode;
			barcodeFieldSettings.BarcodeSettings.Resolution = srcField.FieldImage.m_iPageDpi;
			barcodeFieldSettings.BarcodeSettings.DetectRange = srcField.BarcodeSetting.BarcodeSepRange.ToRectAngle();
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return barcodeFieldSettings;
		}

		/// <summary>
		/// Splits text of the form "kind-value" at '-' with CommonFunc.SplitValue. The part after
		/// the split goes to pathValue. "User variables" sets mode to true and "System variables"
		/// sets it to false, and any other kind leaves mode unchanged.
		/// </summary>
		private static void GetEnvironmentValue(string srcString, ref bool mode, ref string pathValue)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			string variableKind = null;
			CommonFunc.SplitValue(srcString, '-', out variableKind, out pathValue);
			if (variableKind == "User variables")
			{
				mode = true;
			}
			else if (variableKind == "System variables")
			{
				mode = false;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
		}

		/// <summary>
		/// Builds a combined mask by OR-ing in the constant of each enabled barcode type. Enabling
		/// several types gives the union of their bits, and none enabled gives 0.
		/// </summary>
		private static long GetBarCodeType(BarCode barCode)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			long typeMask = 0L;
			typeMask |= (barCode.IsBarcodeTypeUpcEanJan ? 432L : 0L);
			typeMask |= (barCode.IsBarcodeTypeCode39 ? 2L : 0L);
			typeMask |= (barCode.IsBarcodeTypeCode128 ? 536870916L : 0L);
			typeMask |= (barCode.IsBarcodeTypeCodabar ? 8L : 0L);
			typeMask |= (barCode.IsBarcodeTypeITF ? 1L : 0L);
			typeMask |= (barCode.IsBarcodeTypePDF417 ? 2048L : 0L);
			typeMask |= (barCode.IsBarcodeTypeQRCode ? 1073741824L : 0L);
			typeMask |= (barCode.IsBarcodeTypeDataMatrix ? 2097152L : 0L);
			typeMask |= (barCode.IsBarcodeTypeAztecCode ? 131072L : 0L);
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return typeMask;
		}

		/// <summary>
		/// Splits the string at '/' and maps each exactly spelled, case-sensitive item name to its
		/// index item. Unknown names and empty segments are dropped, while order and duplicates are
		/// kept. For example, "PageNumber/FileName" gives [INDEX_PAGE_COUNTER, INDEX_FILE_NAME]. A
		/// null string throws at Split.
		/// </summary>
		private static List<INDEXINFOITEM> IndexOutputItems(string IndexingInfoStr)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			List<INDEXINFOITEM> items = new List<INDEXINFOITEM>();
			string[] itemNames = IndexingInfoStr.Split(new char[]
			{
				'/'
			});
			for (int i = 0; i < itemNames.Length; i++)
			{
				if (itemNames[i].Equals("SeparatorNo"))
				{
					items.Add(INDEXINFOITEM.INDEX_JOB_SEP_NO);
				}
				else if (itemNames[i].Equals("TotalPagesInCurrentDocument"))
				{
					items.Add(INDEXINFOITEM.INDEX_STR_TOTAL_PAGE_IN_DOCUMENT);
				}
				else if (itemNames[i].Equals("PageNumberInDocument"))
				{
					items.Add(INDEXINFOITEM.INDEX_PAGE_IN_DOCUMENT);
				}
				else if (itemNames[i].Equals("PageNumber"))
				{
					items.Add(INDEXINFOITEM.INDEX_PAGE_COUNTER);
				}
				else if (itemNames[i].Equals("ActualPageNumber"))
				{
					items.Add(INDEXINFOITEM.INDEX_ACTUAL_PAGE_NUMBER);
				}
				else if (itemNames[i].Equals("DateTime"))
				{
					items.Add(INDEXINFOITEM.INDEX_STR_DATE_AND_TIME);
				}
				else if (itemNames[i].Equals("ComputerName"))
				{
					items.Add(INDEXINFOITEM.INDEX_STR_COMPUTER_NAME);
				}
				else if (itemNames[i].Equals("UserName"))
				{
					items.Add(INDEXINFOITEM.INDEX_STR_USER_NAME);
				}
				else if (itemNames[i].Equals("FullPath"))
				{
					items.Add(INDEXINFOITEM.INDEX_FULL_PATH);
				}
				else if (itemNames[i].Equals("FileName"))
				{
					items.Add(INDEXINFOITEM.INDEX_FILE_NAME);
				}
				else if (itemNames[i].Equals("FolderName"))
				{
					items.Add(INDEXINFOITEM.INDEX_FOLDER_NAME);
				}
				else if (itemNames[i].Equals("ScannerName"))
				{
					items.Add(INDEXINFOITEM.INDEX_SCANNER_NAME);
				}
				else if (itemNames[i].Equals("Resolution"))
				{
					items.Add(INDEXINFOITEM.INDEX_RESOLUTION);
				}
				else if (itemNames[i].Equals("Width"))
				{
					items.Add(INDEXINFOITEM.INDEX_IMAGE_WIDTH);
				}
				else if (itemNames[i].Equals("Height"))
				{
					items.Add(INDEXINFOITEM.INDEX_IMAGE_HEIGHT);
				}
				else if (itemNames[i].Equals("Barcode"))
				{
					items.Add(INDEXINFOITEM.INDEX_STR_BARCODE);
				}
				else if (itemNames[i].Equals("BarcodeType"))
				{
					items.Add(INDEXINFOITEM.INDEX_STR_BARCODE_TYPE);
				}
				else if (itemNames[i].Equals("ZoneOCR"))
				{
					items.Add(INDEXINFOITEM.INDEX_STR_ZONE_OCR);
				}
				else if (itemNames[i].Equals("BitDepth"))
				{
					items.Add(INDEXINFOITEM.INDEX_BITDEPTH);
				}
				else if (itemNames[i].Equals("MarkUser"))
				{
					items.Add(INDEXINFOITEM.INDEX_MARK_USER);
				}
				else if (itemNames[i].Equals("MarkMultifeed"))
				{
					items.Add(INDEXINFOITEM.INDEX_MARK_MULTIFEED);
				}
				else if (itemNames[i].Equals("MarkAIQC"))
				{
					items.Add(INDEXINFOITEM.INDEX_MARK_AIQC);
				}
				else if (itemNames[i].Equals("MarkBlankPage"))
				{
					items.Add(INDEXINFOITEM.INDEX_MARK_BLANKPAGE);
				}
				else if (itemNames[i].Equals("BarcodeSep"))
				{
					items.Add(INDEXINFOITEM.INDEX_STR_BARCODE_SEP);
				}
				else if (itemNames[i].Equals("BarcodeSepType"))
				{
					items.Add(INDEXINFOITEM.INDEX_STR_BARCODE_SEP_TYPE);
				}
				else if (itemNames[i].Equals("ZoneOCRSep"))
				{
					items.Add(INDEXINFOITEM.INDEX_STR_ZONE_OCR_SEP);
				}
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return items;
		}

		/// <summary>
		/// Lists the enabled patch-code types in the fixed order 1, 2, 3, 4, 6, T. If none is
		/// enabled, the list is empty.
		/// </summary>
		private static List<ProfileSettings.PATCH_CODE_TYPE> GetPatchCodeType(PatchCode patchCode)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			List<ProfileSettings.PATCH_CODE_TYPE> list = new List<ProfileSettings.PATCH_CODE_TYPE>();
			if (patchCode.IsPatchcodeTypePatch1)
			{
				list.Add(ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_1);
			}
			if (patchCode.IsPatchcodeTypePatch2)
			{
				list.Add(ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_2);
			}
			if (patchCode.IsPatchcodeTypePatch3)
			{
				list.Add(ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_3);
			}
			if (patchCode.IsPatchcodeTypePatch4)
			{
				list.Add(ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_4);
			}
			if (patchCode.IsPatchcodeTypePatch6)
			{
				list.Add(ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_6);
			}
			if (patchCode.IsPatchcodeTypePatchT)
			{
				list.Add(ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_T);
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return list;
		}

		/// <summary>
		/// Maps the named paper sizes. Sizes not listed, including OTHER, are left to the driver.
		/// </summary>
		private static DocumentTypeBean.PAPER_SIZE ConvertPaperSizeKindToCapture(ProfileSettings.PAPER_SIZE_KIND paperSizeKind)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			DocumentTypeBean.PAPER_SIZE result = DocumentTypeBean.PAPER_SIZE.DRIVER;
			switch (paperSizeKind)
			{
			case ProfileSettings.PAPER_SIZE_KIND.LEGAL:
				result = DocumentTypeBean.PAPER_SIZE.LEGAL;
				break;
			case ProfileSettings.PAPER_SIZE_KIND.EXECUTIVE:
				result = DocumentTypeBean.PAPER_SIZE.EXECTIVE;
				break;
			case ProfileSettings.PAPER_SIZE_KIND.A3:
				result = DocumentTypeBean.PAPER_SIZE.A3;
				break;
			case ProfileSettings.PAPER_SIZE_KIND.A4:
				result = DocumentTypeBean.PAPER_SIZE.A4;
				break;
			case ProfileSettings.PAPER_SIZE_KIND.A5:
				result = DocumentTypeBean.PAPER_SIZE.A5;
				break;
			case ProfileSettings.PAPER_SIZE_KIND.MAX:
				result = DocumentTypeBean.PAPER_SIZE.MAX;
				break;
			case ProfileSettings.PAPER_SIZE_KIND.LETTER:
				result = DocumentTypeBean.PAPER_SIZE.LETTER;
				break;
			default:
				result = DocumentTypeBean.PAPER_SIZE.DRIVER;
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Reverse of ConvertPaperSizeKindToCapture. DRIVER and any unknown size become OTHER.
		/// </summary>
		private static ProfileSettings.PAPER_SIZE_KIND ConvertPaperSizeKindToAPI(DocumentTypeBean.PAPER_SIZE paperSize)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ProfileSettings.PAPER_SIZE_KIND result = ProfileSettings.PAPER_SIZE_KIND.OTHER;
			switch (paperSize)
			{
			case DocumentTypeBean.PAPER_SIZE.LEGAL:
				result = ProfileSettings.PAPER_SIZE_KIND.LEGAL;
				break;
			case DocumentTypeBean.PAPER_SIZE.A4:
				result = ProfileSettings.PAPER_SIZE_KIND.A4;
				break;
			case DocumentTypeBean.PAPER_SIZE.A5:
				result = ProfileSettings.PAPER_SIZE_KIND.A5;
				break;
			case DocumentTypeBean.PAPER_SIZE.EXECTIVE:
				result = ProfileSettings.PAPER_SIZE_KIND.EXECUTIVE;
				break;
			case DocumentTypeBean.PAPER_SIZE.A3:
				result = ProfileSettings.PAPER_SIZE_KIND.A3;
				break;
			case DocumentTypeBean.PAPER_SIZE.MAX:
				result = (ProfileSettings.PAPER_SIZE_KIND)0;
				break;
			case DocumentTypeBean.PAPER_SIZE.LETTER:
				result = ProfileSettings.PAPER_SIZE_KIND.LETTER;
				break;
			default:
				result = ProfileSettings.PAPER_SIZE_KIND.OTHER;
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Only 150, 200, 240, 300, 400 and 600 DPI have their own values. Any other resolution is
		/// left to the driver.
		/// </summary>
		private static DocumentTypeBean.RESOLUTION_TYPE ConvertPapeResolutionToCapture(ProfileSettings.PAPER_RESOLUTION_KIND resolutionKind)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			DocumentTypeBean.RESOLUTION_TYPE result = DocumentTypeBean.RESOLUTION_TYPE.DRIVER;
			switch (resolutionKind)
			{
			case ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_150:
				result = DocumentTypeBean.RESOLUTION_TYPE.DPI150;
				break;
			case ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_200:
				result = DocumentTypeBean.RESOLUTION_TYPE.DPI200;
				break;
			case ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_240:
				result = DocumentTypeBean.RESOLUTION_TYPE.DPI240;
				break;
			case ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_300:
				result = DocumentTypeBean.RESOLUTION_TYPE.DPI300;
				break;
			case ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_400:
				result = DocumentTypeBean.RESOLUTION_TYPE.DPI400;
				break;
			case ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_600:
				result = DocumentTypeBean.RESOLUTION_TYPE.DPI600;
				break;
			default:
				result = DocumentTypeBean.RESOLUTION_TYPE.DRIVER;
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Reverse of ConvertPapeResolutionToCapture. DRIVER and unlisted values become
		/// RESOLUTION_OTHER, which GetScanSettingsInfoFromParams also writes when the bean leaves
		/// resolution to the driver.
		/// </summary>
		private static ProfileSettings.PAPER_RESOLUTION_KIND ConvertPapeResolutionToAPI(DocumentTypeBean.RESOLUTION_TYPE resolutionKind)
		{
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
			ProfileSettings.PAPER_RESOLUTION_KIND result = ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_OTHER;
			switch (resolutionKind)
			{
			case DocumentTypeBean.RESOLUTION_TYPE.DPI150:
				result = ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_150;
				break;
			case DocumentTypeBean.RESOLUTION_TYPE.DPI200:
				result = ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_200;
				break;
			case DocumentTypeBean.RESOLUTION_TYPE.DPI240:
				result = ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_240;
				break;
			case DocumentTypeBean.RESOLUTION_TYPE.DPI300:
				result = ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_300;
				break;
			case DocumentTypeBean.RESOLUTION_TYPE.DPI400:
				result = ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_400;
				break;
			case DocumentTypeBean.RESOLUTION_TYPE.DPI600:
				result = ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_600;
				break;
			default:
				result = ProfileSettings.PAPER_RESOLUTION_KIND.RESOLUTION_OTHER;
				break;
			}
			LoggerPSC.Default.Debug(string.Format("ProcFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
			return result;
		}

		/// <summary>
		/// Searches the installed image decoders for one whose format GUID matches the given
		/// ImageFormat. Returns null when none matches.
		/// </summary>
		private static ImageCodecInfo GetEncoder(ImageFormat format)
		{
			ImageCodecInfo[] imageDecoders = ImageCodecInfo.GetImageDecoders();
			for (int i = 0; i < imageDecoders.Length; i++)
			{
				ImageCodecInfo imageCodecInfo = imageDecoders[i];
				if (imageCodecInfo.FormatID == format.Guid)
				{
					return imageCodecInfo;
				}
			}
			return null;
		}

		private static bool ThumbnailCallback()
		{
			return false;
		}

		/// <summary>
		/// Computes a thumbnail size that keeps the aspect ratio and never enlarges the image. The
		/// sizes are cut toward zero. For example, 2000 by 400 with factor 400 gives 400 by 80. 300
		/// by 100 with factor 400 stays 300 by 100.
		/// </summary>
		public static void CalcThumbnailSize(int width, int height, int factor, out int thumbWidth, out int thumbHeight)
		{
			double exactWidth = (double)width;
			double exactHeight = (double)height;
			// The first scale fits the width into factor pixels. For 2000 wide and factor 400 that
			// is 5.
			double divisor = (double)width / (double)factor;
			// A tall page switches to a height-based scale with a target of 0.85 times factor. For
			// example, 1000 by 3400 with factor 400: 3400 / 180 is about 18.9, which is more than
			// 1000 / 400 = 2.5. So the divisor becomes 3400 / 340 = 10, and the thumbnail is about
			// 100 by 340.
			if ((double)height / ((double)factor * 0.45) > divisor)
			{
				divisor = (double)height / ((double)factor * 0.85);
			}
			double percent = 100.0;
			// A divisor of 1 or less means the image already fits, so percent stays 100 and the
			// size is unchanged.
			if (divisor > 1.0)
			{
				double scaledWidth = (double)width / divisor;
				percent = scaledWidth / (double)width * 100.0;
			}
			exactWidth = percent / 100.0 * (double)width;
			exactHeight = percent / 100.0 * (double)height;
			// Casting to int drops the fraction, so a computed 99.9 becomes 99.
			thumbWidth = (int)exactWidth;
			thumbHeight = (int)exactHeight;
		}
	}
}
