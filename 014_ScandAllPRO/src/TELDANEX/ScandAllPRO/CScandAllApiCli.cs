/*
 * Wraps a native batch-settings record, reached through m_pBean, behind managed getters and
 * setters for a scanning batch. The settings cover output folders and file, color and compression
 * formats for a main and a sub output, job separation, barcode and zone-OCR regions, linking,
 * mail, FTP, SPS, PDF, printing and indexing options. Setters turn small public codes, mostly
 * starting at 1, into the native field values through switch tables, and the getters turn them
 * back, so each setter table and its reverse must be edited together. Main and sub settings share
 * private *Property helpers that take an isMain flag. Region setters scale coordinates by a unit
 * code, and the getters undo the scaling with the unit that SetRangeUnit stores. Scanning, image
 * retrieval and error state go through DoScan, GetImageData and Module1.
 */
using System;
using System.Drawing;
namespace TELDANEX.ScandAllPRO
{
	public partial class CScandAllApiCli : IDisposable
	{
		/// <summary>
		/// Snapshot of the current output settings, filled by GetCurrentFileInformation. The
		/// main-output fields come first, then the sub-output fields. Nothing in this class reads
		/// these fields back.
		/// </summary>
		public int m_bOldMultiStream;
		public int m_bOldColorDetect;
		public int m_iOldFileTypeID;
		public int m_lOldColorformat;
		public int m_lOldCompression;
		public int m_iOldSubFileTypeID;
		public int m_lOldSubColorformat;
		public int m_lOldSubCompression;
		public unsafe ih* m_pArrayCopyData;
		private static int MAX_PAGE_SIDE = 1;
		public static bool m_bScanDisplayPages = false;
		private static int MAX_STREAM_COUNTER = 1;
		private static int MAX_OCR_STRING = 64;
		private static int MAX_BARCODE_LENGTH = 32;
		/// <summary>
		/// Native settings record that every accessor dereferences directly. It must point to a
		/// live bean before any getter or setter runs, and nothing here checks it for null. Remove
		/// and DeleteBackUpFiles pass it on cast to CBatchBean*.
		/// </summary>
		private unsafe CExtendBatchBean* m_pBean;
		private int m_iWriteModeBackUp;
		private int m_bOcrLogConfirmBackUp;
		private short m_nPaperSupplyStatus;
		private int m_bBatchScanNotShowImage;
		private int m_bRestoreMode;
		private int m_iStreamCountFront;
		private int m_iStreamCountBack;
		private static unsafe ii* m_mapPaperSizeISIS;
		private static unsafe ii* m_mapPaperSizeTwain;
		private static unsafe ii* m_mapPaperSupply;
		/// <summary>
		/// These five names are what GetFilter compares the plugin tokens against. In this order
		/// they yield the filter codes 0 through 4.
		/// </summary>
		private static string m_strPluginCorrectionName;
		private static string m_strPluginFrameName;
		private static string m_strPluginInvertName;
		private static string m_strPluginLeftRightName;
		private static string m_strPluginUpsideDownName;
		public static int GetPushedButtonNumber()
		{
			return Module1.bkn();
		}
		/// <summary>
		/// Hands the bean to Module1.bit as a CBatchBean*. After this, m_pBean is not cleared here,
		/// so callers should not keep using the accessors.
		/// </summary>
		public unsafe void Remove()
		{
			Module1.bit((CBatchBean*)m_pBean);
		}
		public unsafe void SetType(short nType)
		{
			m_pBean->f_Type = (int)nType;
		}
		public void SetPaperSize(short nPaperSize, bool bDriverType)
		{
			SetPaperSizeProperty(nPaperSize, bDriverType);
		}
		public void SetPaperSupply(short nPaperSupply, short nPaperSupplyStatus)
		{
			SetPaperSupplyProperty(nPaperSupply, nPaperSupplyStatus);
		}
		public unsafe void SetDoMarkAutomaticImageQualityChecker(bool doMarkAutomaticImageQualityChecker)
		{
			m_pBean->f_DoMarkAutomaticImageQualityChecker = ConvertFormBoolToInt(doMarkAutomaticImageQualityChecker);
		}
		public unsafe void SetDoMarkMultifeed(bool doMarkMultifeed)
		{
			m_pBean->f_DoMarkMultifeed = ConvertFormBoolToInt(doMarkMultifeed);
		}
		/// <summary>
		/// Removes the mark from a single page by passing that index with true to DelMark.
		/// </summary>
		public int Unmark(int pageIndex)
		{
			return DelMark(pageIndex, true);
		}
		/// <summary>
		/// Calls DelMark with the index -2 and false, a different argument pair from Unmark, for
		/// the whole batch.
		/// </summary>
		public int UnmarkAll()
		{
			return DelMark(-2, false);
		}
		public unsafe void SetDoSaveToFile(bool doSaveToFile)
		{
			m_pBean->f_DoSaveToFile = ((!doSaveToFile) ? 0 : 1);
		}
		public unsafe void SetDoOutputSimultaneously(bool doOutputSimultaneously)
		{
			m_pBean->f_DoOutputSimultaneously = ((!doOutputSimultaneously) ? 0 : 1);
		}
		public unsafe void SetDoAutomaticDetection(bool doAutomaticDetection)
		{
			m_pBean->f_DoAutomaticDetection = ((!doAutomaticDetection) ? 0 : 1);
		}
		/// <summary>
		/// The native flag has the opposite meaning to the public one. True stores 0 in
		/// f_DoMemorySave, and false stores 1.
		/// </summary>
		public unsafe void SetDoCreateTemporaryFile(bool doCreateTemporaryFile)
		{
			int num = !doCreateTemporaryFile ? 1 : 0;
			m_pBean->f_DoMemorySave = num;
		}
		public void SetFolderName(string strFolderName)
		{
			SetFolderNameProperty(strFolderName, true);
		}
		public void SetFileFormat(short nFileFormat)
		{
			SetFileFormatProperty(nFileFormat, true);
		}
		/// <summary>
		/// Maps public color codes 1 to 8 to native f_Color values. Any other code, including 0,
		/// leaves the fallback 2748, and GetColorFormatProperty reads that value back as 0.
		/// </summary>
		public unsafe void SetColorFormat(short nColorFormat)
		{
			int num = 2748;
			// The switch subtracts 1 first, so public code 1 lands on case 0 and stores 0.
			switch (nColorFormat - 1)
			{
			case 0:
				num = 0;
				break;
			case 1:
				num = 16777216;
				break;
			case 2:
				num = 33554432;
				break;
			case 3:
				num = 50331648;
				break;
			// Public 5 and 6 are not in ascending native order. 5 stores 117440512 and 6 stores
			// 52428800, and GetColorFormatProperty keeps the same pairing when it reads them back.
			case 4:
				num = 117440512;
				break;
			case 5:
				num = 52428800;
				break;
			case 6:
				num = 119537664;
				break;
			case 7:
				num = 120586240;
				break;
			}
			m_pBean->f_Color = num;
		}
		public void SetCompressionType(short nCompressionType, bool isDecreaseColorNone)
		{
			SetCompressionTypeProperty(nCompressionType, isDecreaseColorNone, true);
		}
		public void SetFileName(bool doUseNameRule, CNameSchemaCli cNameSchemaCli)
		{
			SetFileNameProperty(true, doUseNameRule, cNameSchemaCli);
		}
		public unsafe void SetDoUseBatchFolder(bool doUseBatchFolder)
		{
			m_pBean->f_DoUseBatchFldr = ((!doUseBatchFolder) ? 0 : 1);
		}
		public void SetSubFolderName(string strSubFolderName)
		{
			SetFolderNameProperty(strSubFolderName, false);
		}
		public void SetSubFileFormat(short nSubFileFormat)
		{
			SetFileFormatProperty(nSubFileFormat, false);
		}
		/// <summary>
		/// Uses the same table as SetColorFormat but writes f_Subcolor. A change to one table must
		/// be made to both, and to SetDecreaseColorProperty.
		/// </summary>
		public unsafe void SetSubColorFormat(short nSubColorFormat)
		{
			int num = 2748;
			switch (nSubColorFormat - 1)
			{
			case 0:
				num = 0;
				break;
			case 1:
				num = 16777216;
				break;
			case 2:
				num = 33554432;
				break;
			case 3:
				num = 50331648;
				break;
			case 4:
				num = 117440512;
				break;
			case 5:
				num = 52428800;
				break;
			case 6:
				num = 119537664;
				break;
			case 7:
				num = 120586240;
				break;
			}
			m_pBean->f_Subcolor = num;
		}
		public void SetSubCompressionType(short bSubCompressionType, bool isSubDecreaseColorNone)
		{
			SetCompressionTypeProperty(bSubCompressionType, isSubDecreaseColorNone, false);
		}
		public void SetSubFileName(bool doSubUseNameRule, CNameSchemaCli cSubNameSchemaCli)
		{
			SetFileNameProperty(false, doSubUseNameRule, cSubNameSchemaCli);
		}
		public void SetJobSeparationType(short nJobSeparationType)
		{
			SetJobSeparatorProperty(nJobSeparationType);
		}
		public unsafe void SetSeparationPageNumber(short nSeparationPageNumber)
		{
			m_pBean->f_SeparateNo = nSeparationPageNumber;
		}
		public unsafe void SetDoRemovePatchCode(bool doRemovePatchCode)
		{
			// The patch-code option is stored in f_RemoveBlankPageSame, and DoRemovePatchCode
			// reads that same field.
			m_pBean->f_RemoveBlankPageSame = ((!doRemovePatchCode) ? 0 : 1);
		}
		public unsafe void SetDoRemovePatchCodeNextPage(bool doRemovePatchCodeNextPage)
		{
			m_pBean->f_RemoveBlankPageNext = ((!doRemovePatchCodeNextPage) ? 0 : 1);
		}
		public unsafe void SetDoRemoveBarcode(bool doRemoveBarcode)
		{
			// The barcode options use f_RemoveBlankPageEx1 here and f_RemoveBlankPageEx2 in the
			// next-page variant. Their getters read the same fields.
			m_pBean->f_RemoveBlankPageEx1 = ((!doRemoveBarcode) ? 0 : 1);
		}
		public unsafe void SetDoRemoveBarcodeNextPage(bool doRemoveBarcodeNextPage)
		{
			m_pBean->f_RemoveBlankPageEx2 = ((!doRemoveBarcodeNextPage) ? 0 : 1);
		}
		public unsafe void SetDoRemoveJobSeparator(bool doRemoveJobSeparator)
		{
			m_pBean->f_RemoveBlankPage3 = ((!doRemoveJobSeparator) ? 0 : 1);
		}
		public unsafe void SetDoRecognizeBarcode(bool doRecognizeBarcode)
		{
			m_pBean->f_BarcodeForPageb = ((!doRecognizeBarcode) ? 0 : 1);
		}
		public unsafe void SetDoStopScanningJobSeparator(bool doStopScanningJobSeparator)
		{
			m_pBean->f_SeparateAutoStop = ((!doStopScanningJobSeparator) ? 0 : 1);
		}
		public unsafe void SetDoUseZoneOCR(bool doUseZoneOCR)
		{
			m_pBean->f_DoZoneOcr = ((!doUseZoneOCR) ? 0 : 1);
		}
		public void SetLinkingType(short nLinkingType)
		{
			SetLinkingTypeProperty(nLinkingType);
		}
		public unsafe void SetDoDeleteScannedImageFilesAfterLinking(bool DoDeleteScannedImageFilesAfterLinking)
		{
			m_pBean->f_AppLinkDelete = ((!DoDeleteScannedImageFilesAfterLinking) ? 0 : 1);
		}
		/// <summary>
		/// The size limit is stored even when the check is off, so GetMailCheckOnSize can return a
		/// value while DoCheckMailSize is false.
		/// </summary>
		public unsafe void SetMail(bool doCheckMailSize, int iMailCheckOnSize)
		{
			int num;
			if (!doCheckMailSize)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			int num2 = num;
			m_pBean->f_DoMailSizeCheck = num2;
			m_pBean->f_MailSizeLimit = iMailCheckOnSize;
		}
		public unsafe void SetDoUseTwain(bool bUseTwain)
		{
			m_pBean->f_UseTWAIN = ((!bUseTwain) ? 0 : 1);
		}
		/// <summary>
		/// Stores the barcode search region that job separation uses, then passes the eight type
		/// flags to SetJobSeparationBarcodeDetectType. The coordinates are scaled by iRegionUnit on
		/// the way in. The getters scale them back by f_BarcodeDetectRangeMeasure, so call
		/// SetRangeUnit with the same unit.
		/// </summary>
		public unsafe void SetJobSeparationBarcodeDetectRange(bool isLimit, int iResolution, double dbTop, double dbBottom, double dbLeft, double dbRight, int iRegionUnit, bool isBarcodeTypeUpcEanJan, bool isBarcodeTypeCode39, bool isBarcodeTypeCode128, bool isBarcodeTypeCodabar, bool isBarcodeTypeITF, bool isBarcodeTypePDF417, bool isBarcodeTypeQRCode, bool isBarcodeTypeDataMatrix)
		{
			m_pBean->f_HavingBarcodeDetectRange = ((!isLimit) ? 0 : 1);
			// A negative resolution is stored as 0. The unit-2 branch below still divides by the
			// iResolution argument as it was passed.
			if (iResolution < 0)
			{
				m_pBean->f_BarcodeDetectResolutionXY = 0;
			}
			else
			{
				m_pBean->f_BarcodeDetectResolutionXY = iResolution;
			}
			CExtendBatchBean* pBean;
			// With no limit, only the range type is reset to 0. The four stored coordinates keep
			// their old values, but the getters return 0.0 while f_HavingBarcodeDetectRange is 0.
			if (m_pBean->f_HavingBarcodeDetectRange == 0)
			{
				pBean = m_pBean;
				pBean->f_BarcodeDetectRangeType = 0;
			}
			else
			{
				pBean = m_pBean;
				pBean->f_BarcodeDetectRangeType = 1;
				switch (iRegionUnit)
				{
				// Unit 1 divides each coordinate by 25.4. For example, 50.8 is stored as 2.0.
				case 1:
					pBean = m_pBean;
					pBean->f_BarcodeDetectTop = dbTop / 25.4;
					pBean = m_pBean;
					pBean->f_BarcodeDetectBottom = dbBottom / 25.4;
					pBean = m_pBean;
					pBean->f_BarcodeDetectLeft = dbLeft / 25.4;
					pBean = m_pBean;
					pBean->f_BarcodeDetectRight = dbRight / 25.4;
					break;
				// Unit 2 divides by the resolution. For example, 600 at 300 is stored as 2.0.
				case 2:
				{
					double num = (double)iResolution;
					pBean = m_pBean;
					pBean->f_BarcodeDetectTop = dbTop / num;
					pBean = m_pBean;
					pBean->f_BarcodeDetectBottom = dbBottom / num;
					pBean = m_pBean;
					pBean->f_BarcodeDetectLeft = dbLeft / num;
					pBean = m_pBean;
					pBean->f_BarcodeDetectRight = dbRight / num;
					break;
				}
				// Any other unit stores the coordinates unscaled.
				default:
					pBean = m_pBean;
					pBean->f_BarcodeDetectTop = dbTop;
					pBean = m_pBean;
					pBean->f_BarcodeDetectBottom = dbBottom;
					pBean = m_pBean;
					pBean->f_BarcodeDetectLeft = dbLeft;
					pBean = m_pBean;
					pBean->f_BarcodeDetectRight = dbRight;
					break;
				}
			}
			// The type flags are stored even when no range limit is set.
			SetJobSeparationBarcodeDetectType(isBarcodeTypeUpcEanJan, isBarcodeTypeCode39, isBarcodeTypeCode128, isBarcodeTypeCodabar, isBarcodeTypeITF, isBarcodeTypePDF417, isBarcodeTypeQRCode, isBarcodeTypeDataMatrix);
		}
		/// <summary>
		/// Always marks a zone-OCR rectangle as present and sets its type to 0. Coordinates are
		/// converted to whole numbers with truncation, so a round trip through the getters can lose
		/// precision. For example, 0.333 at 300 becomes 99 and reads back as 0.33. The unit codes
		/// here are 0 and 1, not the 1 and 2 used by the barcode region setter.
		/// </summary>
		public unsafe void SetZoneOcrRect(int iLanguage, int iResolution, double dbTop, double dbBottom, double dbLeft, double dbRight, int iRegionUnit)
		{
			m_pBean->f_HavingZoneOcrRect = 1;
			m_pBean->f_ZoneOcrResultLanguage = iLanguage;
			m_pBean->f_ZoneOcrResolution = iResolution;
			switch (iRegionUnit)
			{
			// Unit 0 multiplies by the resolution. For example, 1.5 at 200 is stored as 300.
			case 0:
			{
				double num = (double)iResolution;
				m_pBean->f_ZoneOcrRectTop = (int)(num * dbTop);
				m_pBean->f_ZoneOcrRectBottom = (int)(num * dbBottom);
				m_pBean->f_ZoneOcrRectLeft = (int)(num * dbLeft);
				m_pBean->f_ZoneOcrRectRight = (int)(num * dbRight);
				break;
			}
			// Unit 1 multiplies by the resolution and then divides by 25.4. For example, 25.4 at
			// 300 is stored as 300.
			case 1:
			{
				double num = (double)iResolution;
				m_pBean->f_ZoneOcrRectTop = (int)(num * dbTop / 25.4);
				m_pBean->f_ZoneOcrRectBottom = (int)(num * dbBottom / 25.4);
				m_pBean->f_ZoneOcrRectLeft = (int)(num * dbLeft / 25.4);
				m_pBean->f_ZoneOcrRectRight = (int)(num * dbRight / 25.4);
				break;
			}
			// Any other unit only truncates the values, so 12.9 becomes 12.
			default:
				m_pBean->f_ZoneOcrRectTop = (int)dbTop;
				m_pBean->f_ZoneOcrRectBottom = (int)dbBottom;
				m_pBean->f_ZoneOcrRectLeft = (int)dbLeft;
				m_pBean->f_ZoneOcrRectRight = (int)dbRight;
				break;
			}
			m_pBean->f_ZoneOcrRectType = 0;
		}
		/// <summary>
		/// Both region getters read this unit. With measure 2, the barcode getter multiplies by the
		/// resolution while the zone-OCR getter returns raw values. With measure 0, the barcode
		/// getter returns raw values while the zone-OCR getter divides by the resolution.
		/// </summary>
		public unsafe void SetRangeUnit(int regionUnit)
		{
			m_pBean->f_BarcodeDetectRangeMeasure = (short)regionUnit;
		}
		public unsafe void SetPrint(bool doPrintHeaderPageNumber, bool doPrintHeaderDate, int iPrintPageFormatType, bool doPrintCenter)
		{
			m_pBean->f_prtChkDocPage = ((!doPrintHeaderPageNumber) ? 0 : 1);
			m_pBean->f_prtChkDocDate = ((!doPrintHeaderDate) ? 0 : 1);
			m_pBean->f_prtPageType = iPrintPageFormatType;
			m_pBean->f_prtChkDocCenter = ((!doPrintCenter) ? 0 : 1);
		}
		/// <summary>
		/// Copies the raw native main and sub format fields into the public m_*Old* fields. It
		/// stores native values, not the public codes the getters return.
		/// </summary>
		public unsafe void GetCurrentFileInformation()
		{
			CExtendBatchBean* pBean = m_pBean;
			m_bOldMultiStream = pBean->f_DoOutputSimultaneously;
			m_bOldColorDetect = pBean->f_DoAutomaticDetection;
			m_iOldFileTypeID = pBean->f_FileType1;
			m_lOldColorformat = pBean->f_Color;
			m_lOldCompression = pBean->f_Compress;
			m_iOldSubFileTypeID = pBean->f_FileType2;
			m_lOldSubColorformat = pBean->f_Subcolor;
			m_lOldSubCompression = pBean->f_SubCompress;
		}
		public unsafe string GetDescription()
		{
			// The pointer that Module1.bkp returns for the field is read up to its first null
			// character by the string constructor. The other string getters below follow the same
			// pattern.
			return new string(Module1.bkp(&m_pBean->f_Description));
		}
		public unsafe short GetPixelType()
		{
			return (short)m_pBean->f_PixelType;
		}
		public unsafe short GetResolution()
		{
			return (short)m_pBean->f_Resolution;
		}
		/// <summary>
		/// Like the other Do* getters below, this treats any nonzero native value as true. The byte
		/// cast does not change the result.
		/// </summary>
		public unsafe bool DoMarkAutomaticImageQualityChecker()
		{
			int num;
			if (m_pBean->f_DoMarkAutomaticImageQualityChecker == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoMarkMultifeed()
		{
			int num;
			if (m_pBean->f_DoMarkMultifeed == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoOutputSimultaneously()
		{
			int num;
			if (m_pBean->f_DoOutputSimultaneously == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoAutomaticDetection()
		{
			int num;
			if (m_pBean->f_DoAutomaticDetection == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoCreateTemporaryFile()
		{
			// Reverses the inverted flag that SetDoCreateTemporaryFile writes. It returns true
			// only when f_DoMemorySave is 0.
			return (byte)((m_pBean->f_DoMemorySave != 0) ? 0 : 1) != 0;
		}
		public unsafe string GetFolderName()
		{
			return new string(Module1.bkp(&m_pBean->f_Folder));
		}
		/// <summary>
		/// Maps native file type IDs to public format codes by their offset from 35100. 35100 gives
		/// 1, 35111 gives 2, 35101 gives 3, 35102 gives 4, 35110 gives 5, 35103 gives 6, 35113
		/// gives 7 and 35112 gives 8. Any other ID gives 0. This is the same table as
		/// GetSubFileFormat and GetFileFormatProperty.
		/// </summary>
		public unsafe short GetFileFormat()
		{
			switch (m_pBean->f_FileType1 - 35100)
			{
			case 0:
				return 1;
			case 1:
				return 3;
			case 2:
				return 4;
			case 3:
				return 6;
			case 10:
				return 5;
			case 11:
				return 2;
			case 12:
				return 8;
			case 13:
				return 7;
			default:
				return 0;
			}
		}
		public unsafe short GetColorFormat()
		{
			// The color and compression getters share the private reverse tables with their sub
			// variants and pass in the main fields.
			return GetColorFormatProperty(m_pBean->f_Color);
		}
		public unsafe short GetCompressionType()
		{
			return GetCompressionTypeProperty(m_pBean->f_Compress);
		}
		public unsafe short GetJpegQuality()
		{
			return (short)m_pBean->f_QualityEx;
		}
		public CNameSchemaCli GetFileName()
		{
			return GetFileNameProperty(true);
		}
		public unsafe bool DoUseNameRule()
		{
			int num;
			// The result comes from Module1.bhf applied to the naming schema stored in the bean.
			// Any nonzero result counts as using the name rule.
			if (Module1.bhf((CNameSchema*)&m_pBean->f_SaveName) == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoUseBatchFolder()
		{
			int num;
			if (m_pBean->f_DoUseBatchFldr == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe string GetSubFolderName()
		{
			return new string(Module1.bkp(&m_pBean->f_Folder2));
		}
		public unsafe short GetSubFileFormat()
		{
			// The same mapping as GetFileFormat, read from f_FileType2.
			switch (m_pBean->f_FileType2 - 35100)
			{
			case 0:
				return 1;
			case 1:
				return 3;
			case 2:
				return 4;
			case 3:
				return 6;
			case 10:
				return 5;
			case 11:
				return 2;
			case 12:
				return 8;
			case 13:
				return 7;
			default:
				return 0;
			}
		}
		public unsafe short GetSubColorFormat()
		{
			return GetColorFormatProperty(m_pBean->f_Subcolor);
		}
		public unsafe short GetSubCompressionType()
		{
			return GetCompressionTypeProperty(m_pBean->f_SubCompress);
		}
		public CNameSchemaCli GetSubFileName()
		{
			return GetFileNameProperty(false);
		}
		public unsafe bool DoSubUseNameRule()
		{
			int num;
			if (Module1.bhf((CNameSchema*)&m_pBean->f_SubSaveName) == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		/// <summary>
		/// Reverses SetJobSeparatorProperty by checking the flags in a fixed priority: ResetCounter
		/// gives 1, Undulation gives 4, backside gives 5 with halftone or 3 without, and halftone
		/// alone gives 2. If no flag is set, it returns 0. If several flags are set by other code,
		/// the first match wins.
		/// </summary>
		public unsafe short GetJobSeparationType()
		{
			CExtendBatchBean* pBean = m_pBean;
			if (pBean->f_ResetCounter != 0)
			{
				return 1;
			}
			if (pBean->f_Undulation != 0)
			{
				return 4;
			}
			if (pBean->f_ResetCounterBackside != 0)
			{
				short num;
				if (pBean->f_HalftonePause == 0)
				{
					num = 3;
				}
				else
				{
					num = 5;
				}
				return num;
			}
			short result;
			if (pBean->f_HalftonePause == 0)
			{
				result = 0;
			}
			else
			{
				result = 2;
			}
			return result;
		}
		public unsafe short GetSeparationPageNumber()
		{
			return (short)m_pBean->f_SeparateNo;
		}
		public unsafe bool DoRemovePatchCode()
		{
			int num;
			if (m_pBean->f_RemoveBlankPageSame == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoRemovePatchCodeNextPage()
		{
			int num;
			if (m_pBean->f_RemoveBlankPageNext == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoRemoveBarcode()
		{
			int num;
			if (m_pBean->f_RemoveBlankPageEx1 == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoRemoveBarcodeNextPage()
		{
			int num;
			if (m_pBean->f_RemoveBlankPageEx2 == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoRemoveJobSeparator()
		{
			int num;
			if (m_pBean->f_RemoveBlankPage3 == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoRecognizeBarcode()
		{
			int num;
			if (m_pBean->f_BarcodeForPageb == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoStopScanningJobSeparator()
		{
			int num;
			if (m_pBean->f_SeparateAutoStop == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		/// <summary>
		/// Converts the delimited plugin list into filter codes 0 to 4, one for each token that
		/// equals one of the five static plugin names. The comparison is culture-sensitive and
		/// case-sensitive. Tokens that match no name are dropped.
		/// </summary>
		public unsafe short[] GetFilter()
		{
			short[] result = null;
			string text = new string(Module1.bkp(&m_pBean->f_PluginName));
			// RemoveEmptyEntries makes adjacent delimiters count as one, so empty tokens never
			// reach the matching loop.
			string[] array = text.Split(new string[]
			{
				new string(Module1.bkp(&m_pBean->f_PluginDelimiter))
			}, StringSplitOptions.RemoveEmptyEntries);
			// The array starts at the token count and num2 counts the matches. For example, three
			// tokens with one unknown give a final array of length 2.
			int num = array.Length;
			result = new short[num];
			int num2 = 0;
			for (int i = 0; i < num; i++)
			{
				if (string.Compare(CScandAllApiCli.m_strPluginCorrectionName, array[i]) == 0)
				{
					result[num2++] = 0;
				}
				else if (string.Compare(CScandAllApiCli.m_strPluginFrameName, array[i]) == 0)
				{
					result[num2++] = 1;
				}
				else if (string.Compare(CScandAllApiCli.m_strPluginInvertName, array[i]) == 0)
				{
					result[num2++] = 2;
				}
				else if (string.Compare(CScandAllApiCli.m_strPluginLeftRightName, array[i]) == 0)
				{
					result[num2++] = 3;
				}
				else if (string.Compare(CScandAllApiCli.m_strPluginUpsideDownName, array[i]) == 0)
				{
					result[num2++] = 4;
				}
			}
			// The array is trimmed only when some tokens were dropped. An empty plugin list
			// returns an empty array, not null.
			if (num != num2)
			{
				Array.Resize<short>(ref result, num2);
			}
			return result;
		}
		public unsafe bool DoUseZoneOCR()
		{
			int num;
			if (m_pBean->f_DoZoneOcr == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		/// <summary>
		/// Reverses SetLinkingTypeProperty. When f_AppLink is 0 it returns 0 regardless of
		/// f_LinkParameter. Otherwise parameter 2 gives 1, 3 gives 3, 4 gives 2, 6 gives 4 and 7
		/// gives 5. Parameter 5, or any other unlisted value, gives 0.
		/// </summary>
		public unsafe short GetLinkingType()
		{
			CExtendBatchBean* pBean = m_pBean;
			if (pBean->f_AppLink == 0)
			{
				return 0;
			}
			switch (pBean->f_LinkParameter - 2)
			{
			case 0:
				return 1;
			case 1:
				return 3;
			case 2:
				return 2;
			case 4:
				return 4;
			case 5:
				return 5;
			}
			return 0;
		}
		public unsafe bool DoDeleteScannedImageFilesAfterLinking()
		{
			int num;
			if (m_pBean->f_AppLinkDelete == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoCheckMailSize()
		{
			int num;
			if (m_pBean->f_DoMailSizeCheck == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe int GetMailCheckOnSize()
		{
			return m_pBean->f_MailSizeLimit;
		}
		public unsafe string GetFtpHostName()
		{
			return new string(Module1.bkp(&m_pBean->f_HostName));
		}
		public unsafe int GetFtpPortNumber()
		{
			return m_pBean->f_Port;
		}
		public unsafe string GetFtpFolder()
		{
			return new string(Module1.bkp(&m_pBean->f_FtpFolder));
		}
		public unsafe string GetFtpUserName()
		{
			return new string(Module1.bkp(&m_pBean->f_UserName));
		}
		public unsafe string GetFtpPassword()
		{
			return new string(Module1.bkp(&m_pBean->f_Password));
		}
		public unsafe bool DoFtpAnonymous()
		{
			int num;
			if (m_pBean->f_Anonymous == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe short GetFtpHowToConnect()
		{
			return (short)m_pBean->f_NoProxy;
		}
		public unsafe string GetFtpProxy()
		{
			return new string(Module1.bkp(&m_pBean->f_Proxy));
		}
		public unsafe string GetFtpAddressesDoNotUseProxy()
		{
			return new string(Module1.bkp(&m_pBean->f_NonProxyServer));
		}
		public unsafe bool DoFtpSetUpTimeOut()
		{
			int num;
			if (m_pBean->f_TimeSelect == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe short GetFtpSessionTimeOut()
		{
			return (short)m_pBean->f_Time;
		}
		public unsafe short GetFtpDataTransferTimeOut()
		{
			return (short)m_pBean->f_DataTime;
		}
		public unsafe bool DoFtpOverwrite()
		{
			int num;
			if (m_pBean->f_Overwrite == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe string GetApplicationPath()
		{
			return new string(Module1.bkp(&m_pBean->f_AppPath));
		}
		public unsafe string GetApplicationParameter()
		{
			return new string(Module1.bkp(&m_pBean->f_Parameter));
		}
		public unsafe bool DoUseTwain()
		{
			int num;
			if (m_pBean->f_UseTWAIN == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe int GetJobSeparationBarcodeResolution()
		{
			return m_pBean->f_BarcodeDetectResolutionXY;
		}
		public unsafe double GetJobSeparationBarcodeDetectRangeTop()
		{
			// Returns 0.0 whenever no range limit is set. Otherwise it scales the stored edge back
			// with GetBarcodeDetectRangePos, as the three getters below also do.
			CExtendBatchBean* pBean = m_pBean;
			if (pBean->f_HavingBarcodeDetectRange == 0)
			{
				return 0.0;
			}
			return GetBarcodeDetectRangePos(pBean->f_BarcodeDetectTop);
		}
		public unsafe double GetJobSeparationBarcodeDetectRangeBottom()
		{
			CExtendBatchBean* pBean = m_pBean;
			if (pBean->f_HavingBarcodeDetectRange == 0)
			{
				return 0.0;
			}
			return GetBarcodeDetectRangePos(pBean->f_BarcodeDetectBottom);
		}
		public unsafe double GetJobSeparationBarcodeDetectRangeLeft()
		{
			CExtendBatchBean* pBean = m_pBean;
			if (pBean->f_HavingBarcodeDetectRange == 0)
			{
				return 0.0;
			}
			return GetBarcodeDetectRangePos(pBean->f_BarcodeDetectLeft);
		}
		public unsafe double GetJobSeparationBarcodeDetectRangeRight()
		{
			CExtendBatchBean* pBean = m_pBean;
			if (pBean->f_HavingBarcodeDetectRange == 0)
			{
				return 0.0;
			}
			return GetBarcodeDetectRangePos(pBean->f_BarcodeDetectRight);
		}
		public unsafe bool IsBarcodeTypeUpcEanJan()
		{
			// Reports true only when all four bits 16, 32, 128 and 256 are set. If any one of them
			// is cleared, the whole group reads as off.
			if ((m_pBean->f_BarcodeDetect & 32) == 32 && (m_pBean->f_BarcodeDetect & 256) == 256 && (m_pBean->f_BarcodeDetect & 16) == 16 && (m_pBean->f_BarcodeDetect & 128) == 128)
			{
				return true;
			}
			return false;
		}
		public unsafe bool IsBarcodeTypeCode39()
		{
			// The single-type getters each test one bit: bit 1 here, bit 3 for Codabar, bit 0 for
			// ITF, bit 11 for PDF417, bit 30 for QR Code and bit 21 for DataMatrix.
			return (byte)(m_pBean->f_BarcodeDetect >> 1 & 1) != 0;
		}
		public unsafe bool IsBarcodeTypeCodabar()
		{
			return (byte)(m_pBean->f_BarcodeDetect >> 3 & 1) != 0;
		}
		public unsafe bool IsBarcodeTypeITF()
		{
			return (byte)(m_pBean->f_BarcodeDetect & 1) != 0;
		}
		public unsafe bool IsBarcodeTypePDF417()
		{
			return (byte)(m_pBean->f_BarcodeDetect >> 11 & 1) != 0;
		}
		public unsafe bool IsBarcodeTypeQRCode()
		{
			return (byte)(m_pBean->f_BarcodeDetect >> 30 & 1) != 0;
		}
		public unsafe bool IsBarcodeTypeDataMatrix()
		{
			return (byte)(m_pBean->f_BarcodeDetect >> 21 & 1) != 0;
		}
		public unsafe bool DoOutputIndexInfoEachDocument()
		{
			// Unlike most flag getters here, this is true only for exactly 1. Any other nonzero
			// value reads as false.
			return m_pBean->f_DoOutputIndexFilePerDoc == 1;
		}
		public unsafe string GetColumnDelimiter()
		{
			return new string(Module1.bkp(&m_pBean->f_Delimiter));
		}
		public unsafe int GetZoneOcrLnaguage()
		{
			return m_pBean->f_ZoneOcrResultLanguage;
		}
		public unsafe int GetZoneOcrResolution()
		{
			return m_pBean->f_ZoneOcrResolution;
		}
		public unsafe double GetZoneOcrRectTop()
		{
			// These four getters scale the stored whole-number coordinates back through
			// GetZoneOcrRectPos, which keys on the shared unit in f_BarcodeDetectRangeMeasure.
			return GetZoneOcrRectPos(m_pBean->f_ZoneOcrRectTop);
		}
		public unsafe double GetZoneOcrRectLeft()
		{
			return GetZoneOcrRectPos(m_pBean->f_ZoneOcrRectLeft);
		}
		public unsafe double GetZoneOcrRectRight()
		{
			return GetZoneOcrRectPos(m_pBean->f_ZoneOcrRectRight);
		}
		public unsafe double GetZoneOcrRectBottom()
		{
			return GetZoneOcrRectPos(m_pBean->f_ZoneOcrRectBottom);
		}
		public unsafe int GetRangeUnit()
		{
			return (int)m_pBean->f_BarcodeDetectRangeMeasure;
		}
		public unsafe string GetSPSHostName()
		{
			return new string(Module1.bkp(&m_pBean->f_SPSHostName));
		}
		public unsafe string GetSPSUserName()
		{
			return new string(Module1.bkp(&m_pBean->f_SPSUserName));
		}
		public unsafe string GetSPSPassword()
		{
			return new string(Module1.bkp(&m_pBean->f_SPSPassword));
		}
		public unsafe string GetSPSSiteName()
		{
			return new string(Module1.bkp(&m_pBean->f_SPSSiteName));
		}
		public unsafe string GetSPSFolder()
		{
			return new string(Module1.bkp(&m_pBean->f_SPSFolder));
		}
		public unsafe bool DoSPSCheckIn()
		{
			int num;
			if (m_pBean->f_SPSCheckIn == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe string GetSPSComment()
		{
			return new string(Module1.bkp(&m_pBean->f_SPSComment));
		}
		public unsafe bool DoSPSMakeDocumentPublic()
		{
			int num;
			if (m_pBean->f_SPSPublish == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe string GetSPSTitle()
		{
			return new string(Module1.bkp(&m_pBean->f_SPSTitle));
		}
		public unsafe string GetSPSDescription()
		{
			return new string(Module1.bkp(&m_pBean->f_SPSDescription));
		}
		public unsafe string GetSPSKeywords()
		{
			return new string(Module1.bkp(&m_pBean->f_SPSKeywords));
		}
		public unsafe bool DoSPSOverwrite()
		{
			int num;
			if (m_pBean->f_SPSOverWrite == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe int GetPDFImageQuality()
		{
			return m_pBean->f_PDFImageQuality;
		}
		public unsafe bool DoPDFColorHighCompression()
		{
			int num;
			if (m_pBean->f_PDFHighCompression == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoPDFConvertIntoSearchable()
		{
			int num;
			if (m_pBean->f_PDFSearchablePDF == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe int GetPDFLanguage()
		{
			return (int)m_pBean->f_PDFLanguage;
		}
		public unsafe bool DoPDFConvertOnlyFirstPage()
		{
			int num;
			if (m_pBean->f_PDFOnlyFristPage == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoPDFAddDocumentOpenPassword()
		{
			int num;
			if (m_pBean->f_PDFPassword == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoPDFUseFixedPassword()
		{
			int num;
			if (m_pBean->f_PDFFixedPassword == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe string GetPDFDocumentOpenPassword()
		{
			return new string(Module1.bkp(&m_pBean->f_PDFOpenPassword));
		}
		public unsafe bool DoOutputIndexInfo()
		{
			int num;
			if (m_pBean->f_DoAddTextInfo == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe string GetIndexingInfoFileName()
		{
			return new string(Module1.bkp(&m_pBean->f_TextInfoOut));
		}
		public unsafe short GetIndexingInfoFileType()
		{
			return (short)m_pBean->f_TextInfoTypeOut;
		}
		public unsafe bool DoIndexingInfoOverwrite()
		{
			int num;
			if (m_pBean->f_DoAddTextInfoOverwrite == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoPrintHeaderPageNumber()
		{
			int num;
			if (m_pBean->f_prtChkDocPage == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoPrintHeaderDate()
		{
			int num;
			if (m_pBean->f_prtChkDocDate == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe int GetPrintPageFormatType()
		{
			return m_pBean->f_prtPageType;
		}
		public unsafe bool DoPrintCenter()
		{
			int num;
			if (m_pBean->f_prtChkDocCenter == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe bool DoSaveToFile()
		{
			int num;
			if (m_pBean->f_DoSaveToFile == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe string GetRealScannerName()
		{
			return new string(Module1.bkp(&m_pBean->f_RealName));
		}
		public unsafe string GetDriverName()
		{
			return new string(Module1.bkp(&m_pBean->f_Driver));
		}
		public unsafe string GetSelectScannerName()
		{
			return new string(Module1.bkp(&m_pBean->f_Name));
		}
		/// <summary>
		/// A jam takes precedence over everything else. While Module1.g_bJam is set, the result is
		/// 1 whatever Module1.g_iErrorCode holds.
		/// </summary>
		public int GetErrorCode()
		{
			if (Module1.g_bJam)
			{
				return 1;
			}
			return Module1.g_iErrorCode;
		}
		/// <summary>
		/// The three scan entry points differ only in the mode passed to DoScan: 2 to add, 3 to
		/// insert and 4 to replace. Add always passes page index 0.
		/// </summary>
		public int AddScan(IntPtr ipHwnd)
		{
			return DoScan(0, ipHwnd, 2);
		}
		public int InsertScan(int pageIndex, IntPtr ipHwnd)
		{
			return DoScan(pageIndex, ipHwnd, 3);
		}
		public int ReplaceScan(int pageIndex, IntPtr ipHwnd)
		{
			return DoScan(pageIndex, ipHwnd, 4);
		}
		/// <summary>
		/// Fetches the full image. The thumbnail flag and both zoom factors are 0.
		/// </summary>
		public int GetImageData(int pageIndex, ref System.Drawing.Bitmap imageData)
		{
			int num = 0;
			// One local is passed by reference for all five size and format outputs, so they
			// overwrite each other and the values are discarded.
			return GetImageData(pageIndex, ref imageData, 0, 0, ref num, ref num, ref num, ref num, ref num, 0, 0);
		}
		public int GetImageThumbnail(int pageIndex, ref System.Drawing.Bitmap imageData, bool bMonoColorDivide, ref int iWidth, ref int iHeight, ref int iReslutionX, ref int iReslutionY, ref int iBitCount, int iZoomfactorMono, int iZoomfactorColor)
		{
			// Passes 1 as the thumbnail flag, and the mono-color split flag as 1 or 0, to the full
			// GetImageData overload.
			return GetImageData(pageIndex, ref imageData, 1, bMonoColorDivide ? 1 : 0, ref iWidth, ref iHeight, ref iReslutionX, ref iReslutionY, ref iBitCount, iZoomfactorMono, iZoomfactorColor);
		}
		public unsafe bool DoScanContinue()
		{
			int num;
			if (m_pBean->f_HopperContinue == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe void SetScanContinue(bool doScanContinue)
		{
			m_pBean->f_HopperContinue = ((!doScanContinue) ? 0 : 1);
		}
		/// <summary>
		/// True stores 1 and false stores -1. 0 is never written here, but DoOnlyOnePageScan treats
		/// any value other than 1, including 0, as false.
		/// </summary>
		public unsafe void SetOnlyOnePageScan(bool bOnlyOnePageScan)
		{
			bool flag = true;
			int num = 1;
			if (bOnlyOnePageScan != flag)
			{
				num = -num;
			}
			int num2 = num;
			m_pBean->f_OnlyOneEvent = (short)num2;
		}
		public unsafe bool DoOnlyOnePageScan()
		{
			bool result = m_pBean->f_OnlyOneEvent == 1;
			return result;
		}
		public bool IsFileSizeError()
		{
			return Module1.g_bFileSizeError;
		}
		public int GetFileSizeErrorIndex()
		{
			return Module1.bdu();
		}
		public unsafe bool IsDriverDetectPathcode()
		{
			int num;
			if (m_pBean->f_PatchCheckDetail == 0)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return (byte)num != 0;
		}
		public unsafe void SetDriverDetectPathcode(bool bDriverDetectPathcode)
		{
			m_pBean->f_PatchCheckDetail = ((!bDriverDetectPathcode) ? 0 : 1);
		}
		public unsafe void DeleteBackUpFiles()
		{
			// Passes the bean, cast to CBatchBean*, to the pointer-taking overload.
			DeleteBackUpFiles((CBatchBean*)m_pBean);
		}
		/// <summary>
		/// Converts a bool to the 1 or 0 form that the native flag fields use.
		/// </summary>
		private int ConvertFormBoolToInt(bool bBool)
		{
			int result;
			if (!bBool)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result;
		}
		/// <summary>
		/// Writes the packaging mode, the file type ID, the multipage flag and the extension either
		/// to the main fields or to the matching sub fields. Module1.biv receives the field address
		/// and the extension pointer.
		/// </summary>
		private unsafe void SetFileFormatProperty(bool isMain, int lSavePackaging, int iFileTypeID, bool bSaveMultipage, char* strSaveMainFileExt)
		{
			if (isMain)
			{
				m_pBean->f_Multi = lSavePackaging;
				m_pBean->f_FileType1 = iFileTypeID;
				m_pBean->f_SaveMultiPage = ((!bSaveMultipage) ? 0 : 1);
				Module1.biv(&m_pBean->f_SaveMainFileExt, strSaveMainFileExt);
				return;
			}
			m_pBean->f_SubMulti = lSavePackaging;
			m_pBean->f_FileType2 = iFileTypeID;
			m_pBean->f_SaveMultiPageSub = ((!bSaveMultipage) ? 0 : 1);
			Module1.biv(&m_pBean->f_SaveMainFileExt2, strSaveMainFileExt);
		}
		/// <summary>
		/// Uses the same color table and 2748 fallback as SetColorFormat, with isMain choosing
		/// f_Color or f_Subcolor.
		/// </summary>
		private unsafe void SetDecreaseColorProperty(short nDecreaseColor, bool isMain)
		{
			int num = 2748;
			switch (nDecreaseColor - 1)
			{
			case 0:
				num = 0;
				break;
			case 1:
				num = 16777216;
				break;
			case 2:
				num = 33554432;
				break;
			case 3:
				num = 50331648;
				break;
			case 4:
				num = 117440512;
				break;
			case 5:
				num = 52428800;
				break;
			case 6:
				num = 119537664;
				break;
			case 7:
				num = 120586240;
				break;
			}
			if (isMain)
			{
				m_pBean->f_Color = num;
				return;
			}
			m_pBean->f_Subcolor = num;
		}
		/// <summary>
		/// Translates a public compression code into the native compression value for the main or
		/// sub output.
		/// </summary>
		private unsafe void SetCompressionTypeProperty(short nCompressionType, bool isDecreaseColorNone, bool isMain)
		{
			// When color reduction is none, the requested code is mostly ignored. For file types
			// 35100 and 35111, which GetFileFormat reports as 1 and 2, code 0 stores 1 and any
			// other code stores 819. For every other file type, 819 is stored.
			if (isDecreaseColorNone)
			{
				if (isMain)
				{
					CExtendBatchBean* pBean = m_pBean;
					int f_FileType = pBean->f_FileType1;
					if (f_FileType != 35100 && f_FileType != 35111)
					{
						pBean->f_Compress = 819;
					}
					else if (nCompressionType == 0)
					{
						pBean->f_Compress = 1;
					}
					else
					{
						pBean->f_Compress = 819;
					}
				}
				else
				{
					CExtendBatchBean* pBean = m_pBean;
					int f_FileType = pBean->f_FileType2;
					if (f_FileType != 35100 && f_FileType != 35111)
					{
						pBean->f_SubCompress = 819;
					}
					else if (nCompressionType == 0)
					{
						pBean->f_SubCompress = 1;
					}
					else
					{
						pBean->f_SubCompress = 819;
					}
				}
				return;
			}
			int num;
			// Otherwise public codes 1 to 10 map to native values, and GetCompressionTypeProperty
			// reverses them. For example, 4 is stored as 34661 and reads back as 4.
			switch (nCompressionType - 1)
			{
			case 0:
				num = 4;
				break;
			case 1:
				num = 2;
				break;
			case 2:
				num = 3;
				break;
			case 3:
				num = 34661;
				break;
			case 4:
				num = 5;
				break;
			case 5:
				num = 32773;
				break;
			case 6:
				num = 6;
				break;
			case 7:
				num = 50015;
				break;
			case 8:
				num = 50016;
				break;
			case 9:
				num = 819;
				break;
			// Code 0 and any out-of-range code store 1, which GetCompressionTypeProperty reads
			// back as 0.
			default:
				num = 1;
				break;
			}
			if (isMain)
			{
				m_pBean->f_Compress = num;
				return;
			}
			m_pBean->f_SubCompress = num;
		}
		private unsafe void SetJpegQualityProperty(short nJpegQuality)
		{
			m_pBean->f_Quality = nJpegQuality;
		}
		/// <summary>
		/// Each public separation type sets all four flags, so stale flags from an earlier type are
		/// cleared. Type 1 sets ResetCounter, 2 sets HalftonePause, 3 sets ResetCounterBackside, 4
		/// sets Undulation, and 5 sets both backside and halftone.
		/// </summary>
		private unsafe void SetJobSeparatorProperty(short nJobSeparationType)
		{
			switch (nJobSeparationType - 1)
			{
			case 0:
				m_pBean->f_ResetCounter = 1;
				m_pBean->f_ResetCounterBackside = 0;
				m_pBean->f_HalftonePause = 0;
				m_pBean->f_Undulation = 0;
				return;
			case 1:
				m_pBean->f_ResetCounter = 0;
				m_pBean->f_ResetCounterBackside = 0;
				m_pBean->f_HalftonePause = 1;
				m_pBean->f_Undulation = 0;
				return;
			case 2:
				m_pBean->f_ResetCounter = 0;
				m_pBean->f_ResetCounterBackside = 1;
				m_pBean->f_HalftonePause = 0;
				m_pBean->f_Undulation = 0;
				return;
			case 3:
				m_pBean->f_ResetCounter = 0;
				m_pBean->f_ResetCounterBackside = 0;
				m_pBean->f_HalftonePause = 0;
				m_pBean->f_Undulation = 1;
				return;
			case 4:
				m_pBean->f_ResetCounter = 0;
				m_pBean->f_ResetCounterBackside = 1;
				m_pBean->f_HalftonePause = 1;
				m_pBean->f_Undulation = 0;
				return;
			// Code 0, or any unknown code, clears all four flags, which GetJobSeparationType reads
			// back as 0.
			default:
				m_pBean->f_ResetCounter = 0;
				m_pBean->f_ResetCounterBackside = 0;
				m_pBean->f_HalftonePause = 0;
				m_pBean->f_Undulation = 0;
				return;
			}
		}
		/// <summary>
		/// Public codes 1 to 5 turn linking on and store the parameters 2, 4, 3, 6 and 7, which
		/// GetLinkingType maps back to 1 to 5.
		/// </summary>
		private unsafe void SetLinkingTypeProperty(short nLinkingType)
		{
			switch (nLinkingType - 1)
			{
			case 0:
				m_pBean->f_AppLink = 1;
				m_pBean->f_LinkParameter = 2;
				return;
			case 1:
				m_pBean->f_AppLink = 1;
				m_pBean->f_LinkParameter = 4;
				return;
			case 2:
				m_pBean->f_AppLink = 1;
				m_pBean->f_LinkParameter = 3;
				return;
			case 3:
				m_pBean->f_AppLink = 1;
				m_pBean->f_LinkParameter = 6;
				return;
			case 4:
				m_pBean->f_AppLink = 1;
				m_pBean->f_LinkParameter = 7;
				return;
			// The off case clears only f_AppLink and leaves the previous f_LinkParameter in place.
			default:
				m_pBean->f_AppLink = 0;
				return;
			}
		}
		private short GetFileFormatProperty(int iFileFormat)
		{
			switch (iFileFormat - 35100)
			{
			case 0:
				return 1;
			case 1:
				return 3;
			case 2:
				return 4;
			case 3:
				return 6;
			case 10:
				return 5;
			case 11:
				return 2;
			case 12:
				return 8;
			case 13:
				return 7;
			default:
				return 0;
			}
		}
		/// <summary>
		/// Reverses the color table used by the setters. 0 gives 1, 16777216 gives 2, 33554432
		/// gives 3, 50331648 gives 4, 117440512 gives 5, 52428800 gives 6, 119537664 gives 7 and
		/// 120586240 gives 8. Every other value, including the 2748 fallback, gives 0.
		/// </summary>
		private short GetColorFormatProperty(int iColorFormat)
		{
			if (iColorFormat <= 52428800)
			{
				if (iColorFormat != 52428800)
				{
					if (iColorFormat <= 33554432)
					{
						switch (iColorFormat)
						{
						case 0:
							return 1;
						case 16777216:
							return 2;
						default:
							if (iColorFormat == 33554432)
							{
								return 3;
							}
							break;
						}
					}
					else
					{
						if (iColorFormat == 50331648)
						{
							return 4;
						}
					}
				}
				else
				{
					return 6;
				}
			}
			else
			{
				if (iColorFormat == 117440512)
				{
					return 5;
				}
				if (iColorFormat == 119537664)
				{
					return 7;
				}
				if (iColorFormat == 120586240)
				{
					return 8;
				}
			}
			return 0;
		}
		/// <summary>
		/// Reverses the compression table in SetCompressionTypeProperty. Native value 1 is not
		/// listed, so it falls to the default and reads back as 0.
		/// </summary>
		private short GetCompressionTypeProperty(int iCompressionType)
		{
			switch (iCompressionType)
			{
			case 2:
				return 2;
			case 3:
				return 3;
			case 4:
				return 1;
			case 5:
				return 5;
			case 6:
				return 7;
			case 819:
				return 10;
			case 32773:
				return 6;
			case 34661:
				return 4;
			case 50015:
				return 8;
			case 50016:
				return 9;
			default:
				return 0;
			}
		}
		/// <summary>
		/// This undoes the scaling in SetJobSeparationBarcodeDetectRange. It keys on
		/// f_BarcodeDetectRangeMeasure, which SetRangeUnit sets, not on the unit the setter was
		/// given, so both must agree for a value to round-trip. Unit 2 multiplies back by the
		/// stored resolution: 1.0 at 300 gives 300. Unit 1 multiplies by 25.4. Any other unit
		/// returns the stored value unchanged.
		/// </summary>
		private unsafe double GetBarcodeDetectRangePos(double dBarcodeDetectRangePos)
		{
			CExtendBatchBean* pBean = m_pBean;
			int f_BarcodeDetectRangeMeasure = (int)pBean->f_BarcodeDetectRangeMeasure;
			switch (f_BarcodeDetectRangeMeasure)
			{
			case 1:
				return dBarcodeDetectRangePos * 25.4;
			case 2:
				return (double)pBean->f_BarcodeDetectResolutionXY * dBarcodeDetectRangePos;
			default:
				return dBarcodeDetectRangePos;
			}
		}
		/// <summary>
		/// Undoes the scaling in SetZoneOcrRect by dividing by the stored OCR resolution. A
		/// resolution of 0 returns 0.0 instead of dividing.
		/// </summary>
		private unsafe double GetZoneOcrRectPos(int lZoneOcrRectPos)
		{
			CExtendBatchBean* pBean = m_pBean;
			int f_ZoneOcrResolution = pBean->f_ZoneOcrResolution;
			int f_BarcodeDetectRangeMeasure = (int)pBean->f_BarcodeDetectRangeMeasure;
			// Measure 0 divides by the resolution, so 300 at 200 gives 1.5. Measure 1 also
			// multiplies by 25.4, so 300 at 300 gives 25.4.
			switch (f_BarcodeDetectRangeMeasure)
			{
			case 0:
				if (f_ZoneOcrResolution == 0)
				{
					return 0.0;
				}
				return (double)lZoneOcrRectPos / (double)f_ZoneOcrResolution;
			case 1:
				if (f_ZoneOcrResolution == 0)
				{
					return 0.0;
				}
				return (double)lZoneOcrRectPos * 25.4 / (double)f_ZoneOcrResolution;
			// Any other measure, including 2, returns the stored value unscaled.
			default:
				return (double)lZoneOcrRectPos;
			}
		}
		/// <summary>
		/// Comparator over two int values in the -1, 0, 1 form. For example, 3 against 5 gives -1.
		/// Comparing instead of subtracting avoids overflow on extreme values such as int.MinValue
		/// against 1.
		/// </summary>
		private static unsafe int CompareFolderNo(void* pNo1, void* pNo2)
		{
			int num = *(int*)pNo1;
			int num2 = *(int*)pNo2;
			int num3;
			if (num == num2)
			{
				num3 = 0;
			}
			else
			{
				num3 = 1;
				if (num <= num2)
				{
					num3 = -num3;
				}
			}
			return num3;
		}
		/// <summary>
		/// Only the disposing path calls blg. A call with false does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				blg();
			}
		}
		/// <summary>
		/// Runs the disposing path once and tells the garbage collector to skip finalization for
		/// this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
