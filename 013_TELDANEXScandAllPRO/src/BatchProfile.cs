/*
 * Holds one batch scan profile as private fields exposed through get and set properties, along
 * with the constants and static lookup tables the rest of the partial class works with. Most
 * setters store the value as given and most getters return the field directly. Two setters do
 * more: ScannerName also passes a driver-type flag to the object held in scandAllApiCli, and
 * PaperSupply moves an automatic paper-supply status to manual. The public constants define two
 * placeholder sets that start with %, one for scan file name schemas and one for index info
 * entries. Static fields such as doScanDisplayPages, the language maps and the two mutex slots are
 * shared by every instance.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;

namespace TELDANEX.ScandAllPRO
{
    [GuidAttribute("36021390-9CE4-4889-A970-E9648F5B17CE")]
	public partial class BatchProfile : IBatchProfile ,IDisposable
	{
		/// <summary>
		/// Public constants like this one are copied into any assembly that references them when
		/// that assembly is compiled, so changing a value here only takes effect in callers after
		/// they are rebuilt.
		/// </summary>
		public const string RESERVED_WORD = "///ScandAllPRO///";

		/// <summary>
		/// Every schema token below that begins with % depends on this character, which is why a
		/// literal percent sign needs the doubled form on the next line.
		/// </summary>
		public const string SCHEMA_ESCAPETARGET_STRING						= "%";		// It's start of Scan File Schema and the escape target. 
		/// <summary>
		/// Example: a schema of Scan%%1 stands for the literal text Scan%1. The doubled form has to
		/// be matched before any single-% token, or %%D would be read as a stray % followed by the
		/// %D token.
		/// </summary>
		public const string SCHEMA_ESCAPED_STRING							= "%%";		// if found %% replace it to %
		/// <summary>
		/// Unlike the % tokens, this counter marker and the # page counter marker have no % prefix,
		/// so the %% escape has no effect on them.
		/// </summary>
		public const string SCHEMA_STR_DOCUMENT_COUNTER_DIGIT				= "$";		// Schema str of "document counter digit"
		public const string SCHEMA_STR_STARTVALUE_UPDATE					= "%U";		// Schema str of "document counter overwrite"
		/// <summary>
		/// %DF begins with the same two characters as %D, so a left-to-right matcher must try the
		/// three-character %DF first; otherwise %DF would be taken as %D followed by a plain F.
		/// </summary>
		public const string SCHEMA_STR_STARTVALUE_DIGITS_FIX				= "%DF";	// Schema str of "fix amount of dights for document counter"
		public const string SCHEMA_STR_FOLDER_SEPARATOR						= @"\";		// Schema str of "node entry"
		/// <summary>
		/// The three date-order tokens %Y, %M and %D are each two characters long and differ only
		/// in their second character.
		/// </summary>
		public const string SCHEMA_STR_DATEFORMAT_YYYYMMDD					= "%Y";		// Schema str of "Year-Month-Day"
		public const string SCHEMA_STR_DATEFORMAT_MMDDYYYY					= "%M";		// Schema str of "Month-Day-Year"
		public const string SCHEMA_STR_DATEFORMAT_DDMMYYYY					= "%D";		// Schema str of "Day-Month-Year"
		public const string SCHEMA_STR_DATE_SEPARATOR_NONE					= "%N";		// Schema str of "no seperation"
		public const string SCHEMA_STR_DATE_SEPARATOR_UNDERSCORE			= "%B";		// Schema str of "separate by underscore"
		public const string SCHEMA_STR_DATE_SEPARATOR_HYPHEN				= "%C";		// Schema str of "separate by hyphen"
		public const string SCHEMA_STR_DATE_ADDTIME							= "%T";		// Schema str of "add time to file name"(hhmmss)
		public const string SCHEMA_STR_PAGE_COUNTER_DIGIT					= "#";		// Schema str of "pages counter digit"
		public const string SCHEMA_STR_LINKING_IMPRINTER					= "%I";		// Schema str of "page linking with index info set"
		public const string SCHEMA_STR_SEPARATOR							= "%S";		// Schema str of "Use %S%% if % is used as a character."
		public const string SCHEMA_STR_RECOGNIZE_BARCODE					= "%B";		// Schema str of "Recognized Barcode" Format"%B".
		public const string SCHEMA_STR_ZONEOCR								= "%O";		// Schema str of "Zoning OCR Behind Format"%O".
		/// <summary>
		/// Declared with a % prefix, so unlike the $ and # markers this token is covered by the %%
		/// escape rule.
		/// </summary>
		public const string SCHEMA_STR_STREAM_COUNTER						= "%R";		// Schema str of "pages counter digit"
		public const string SCHEMA_STR_PAGE_SIDE							= "%P";		// Schema str of "patch page"
		public const string SCHEMA_STR_EDIT_STRING							= "%E";		// Schema str of "edit string"

		public const string INDEX_ESCAPETARGET_STRING						= "%";				// It's start of Scan File Schema and the escape target. 
		public const string INDEX_ESCAPED_STRING							= "%%";				// if found %% replace it to %
		/// <summary>
		/// Index info tokens form a set separate from the schema tokens, with the same % start and
		/// %% escape. Every token here is % plus exactly two characters, so each one can be matched
		/// as a fixed three-character slice of the text.
		/// </summary>
		public const string INDEX_STR_JOB_SEP_NO							= "%JN";			// index info index str of job seperator NO.
		public const string INDEX_STR_NUM_PAGE								= "%NP";			// index info index str of NUM PAGE(int).
		public const string INDEX_STR_PAGE_IN_DOCUMENT						= "%PD";			// index info index str of PAGE IN DOCUMENT(int).
		public const string INDEX_STR_PAGE_COUNTER							= "%PC";			// index info index str of PAGE COUNTER(int).
		public const string INDEX_STR_ACTUAL_PAGE_NUMBER					= "%AP";			// index info index str of ACTUAL PAGE NUMBER(int).
		public const string INDEX_STR_DATE_AND_TIME							= "%DT";			// index info index str of DATE AND TIME(string).
		public const string INDEX_STR_COMPUTER_NAME							= "%CN";			// index info index str of COMPUTER NAME(string).
		public const string INDEX_STR_USER_NAME								= "%UN";			// index info index str of USER NAME(string).
		public const string INDEX_STR_FULL_FILE_PATH						= "%FP";			// index info index str of FULL FILE PATH(string).
		public const string INDEX_STR_FILE_NAME								= "%FN";			// index info index str of FILE NAME(string).
		public const string INDEX_STR_FOLDER_NAME							= "%FO";			// index info index str of FOLDERNAME(string)
		public const string INDEX_STR_BATCH_FOLDER_NAME						= "%BF";			// index info index str of BATCH FOLDERNAME(string)
		public const string INDEX_STR_BATCH_PROFILE_NAME					= "%BP";			// index info index str of BATCH PROFILE NAME(string).
		public const string INDEX_STR_SCANNER_NAME							= "%SN";			// index info index str of SCANNER NAME(string).
		public const string INDEX_STR_RESOLUTION							= "%RS";			// index info index str of RESOLUTION(int)
		public const string INDEX_STR_WIDTH									= "%IW";			// index info index str of WIDTH(int).
		public const string INDEX_STR_HEIGHT								= "%IH";			// index info index str of HEIGHT(int).
		public const string INDEX_STR_PIXEL_TYPE							= "%PT";			// index info index str of PIXEL TYPE(string).
		public const string INDEX_STR_BARCODE								= "%BC";			// index info index str of BARCODE(string)
		public const string INDEX_STR_BARCODE_TYPE							= "%BT";			// index info index str of BARCODE TYPE(int)
		public const string INDEX_STR_ZONE_OCR								= "%ZO";			// index info index str of ZONE OCR String(string)
		public const string INDEX_STR_MARK_USER								= "%MU";			// index info index str of MARK USER(string)
		public const string INDEX_STR_MARK_MUTI_FEED						= "%MM";			// index info index str of MARK MULTI FEED(bool)
		public const string INDEX_STR_MARK_AIQC								= "%MA";			// index info index str of MARK AIQC(bool)
		/// <summary>
		/// %S1 to %S4 are three characters like every other index token and do not collide with the
		/// two-character schema token %S, since the two sets are separate.
		/// </summary>
		public const string INDEX_STR_STRING1								= "%S1";			// index info index str of STRING1. Added 2013g.
		public const string INDEX_STR_STRING2								= "%S2";			// index info index str of STRING2. Added 2013g.
		public const string INDEX_STR_STRING3								= "%S3";			// index info index str of STRING3. Added 2013g.
		public const string INDEX_STR_STRING4								= "%S4";			// index info index str of STRING4. Added 2013g.
		
		/// <summary>
		/// Three characters long like the rest of the index set, so it can be matched the same
		/// fixed-width way.
		/// </summary>
		public const string INDEX_STR_DISPLAY_PAGE_NUMBER					=  "%DN" ;
		
		/// <summary>
		/// Comma delimiter; DELIMITER_TAB further down is the other delimiter value this class
		/// defines.
		/// </summary>
		public const string DEFAULT_DELIMITER_COMMA							= ",";
		/// <summary>
		/// Four default texts numbered 1 to 4, the same count as the four indexingInfoItemString
		/// fields.
		/// </summary>
		public const string DEFAULT_STRING_1								= "string1";	//  Added 2013g.
		public const string DEFAULT_STRING_2								= "string2";	//  Added 2013g.
		public const string DEFAULT_STRING_3								= "string3";	//  Added 2013g.
		public const string DEFAULT_STRING_4								= "string4";	//  Added 2013g.

		/// <summary>
		/// The scan mode values are 2, 3, 4 and 8. INSERT (binary 011) shares the 0x2 bit with ADD
		/// (binary 010), so a mode must be compared as a whole value; masking with 0x2 would treat
		/// INSERT as ADD. DOCUMENTADD alone uses the 0x8 bit.
		/// </summary>
		internal const int SCAN_MODE_ADD									= 0x2;
		internal const int SCAN_MODE_INSERT									= 0x3;
		internal const int SCAN_MODE_REPLACE								= 0x4;
		internal const int SCAN_MODE_DOCUMENTADD							= 0x8;
		
		// constants
		private const string ENV_PATH					= "PATH";
		/// <summary>
		/// Wildcard search pattern. When passed to Directory.GetFiles, a three-letter extension
		/// pattern like this also matches longer extensions that begin with the same three letters,
		/// such as a .inix file.
		/// </summary>
		private const string MATCHER_INI				= "*.ini";
		/// <summary>
		/// Upper limit on the profile count, held as an int.
		/// </summary>
		private const int PROFILE_NUM_MAX				= 100;
		
		private const string SCANNER_SIPC				= "sipc";
		private const string SCANNER_ICUBE				= "iCube";
		/// <summary>
		/// This value and the next differ only in a space versus an underscore, so an exact string
		/// comparison against one will not match the other.
		/// </summary>
		private const string ALNORIX_IP_SCANNER_ICUBE_TWAIN = "AlnoRix IP";
		private const string ALNORIX_IP_SCANNER_ICUBE_ISIS = "AlnoRix_IP";

		private const string SCANNER_ICUBE_ISIS			= "Plus";
		/// <summary>
		/// A forward slash, distinct from the backslash held in SCHEMA_STR_FOLDER_SEPARATOR; the
		/// two are not interchangeable in string comparisons.
		/// </summary>
		private const string SEPARATOR					= "/";

		// MaxPaperSizeがレター、リーガル対応が確認できたスキャナー名のみ
		private const string SCANNER_NAME_FI_5015C		= "fi-5015C";
		/// <summary>
		/// Unlike the full model name above, the two constants named KEYWORD hold short name
		/// fragments. All three are gathered into SCANNERNAMES_ALL.
		/// </summary>
		private const string SCANNER_NAME_KEYWORD_VRS   = "VRS";
		private const string SCANNER_NAME_KEYWORD_ISWITCH = "Selector Switch";

		/// <summary>
		/// Timeout bounds of 1 and 300. The value 300 fits in the short type used by
		/// ftpSessionTimeOut and ftpDataTransferTimeOut, whose largest value is 32767.
		/// </summary>
		private const int MIN_TIMEOUT_TIME				= 1;
		private const int MAX_TIMEOUT_TIME				= 300;

		/// <summary>
		/// A limit of 128 on profile name length; the Name setter does not apply it.
		/// </summary>
		private const int MAX_PROFILENAME_LENGTH		= 128;
				
		private const int SCHEMA_STRING_MAX				= 32;
		/// <summary>
		/// Start value range of 1 to 2,000,000,000. The upper bound stays 147,483,647 below
		/// int.MaxValue (2,147,483,647), so a counter begun at the maximum can still be incremented
		/// that many times before an int overflows.
		/// </summary>
		private const int SCHEMA_STARTVALUE_MIN			= 1;
		private const int SCHEMA_STARTVALUE_MAX			= 2000000000;
		/// <summary>
		/// Digit count range of 1 to 10. Ten digits are enough to print SCHEMA_STARTVALUE_MAX,
		/// because 2000000000 has exactly ten digits.
		/// </summary>
		private const int SCHEMA_DIGIT_MIN				= 1;
		private const int SCHEMA_DIGIT_MAX				= 10;
		
		/// <summary>
		/// Resolution bounds of 50 to 1200 fit in the short resolution field. REGION_RESOLUTION_MIN
		/// further down raises the floor to 200.
		/// </summary>
		private const int RESOLUTION_MIN				= 50;
		private const int RESOLUTION_MAX				= 1200;
		private const int REGION_RESOLUTION_MIN			= 200;
		
		/// <summary>
		/// 9999 is the largest four-digit number and fits in the short separationPageNumber field,
		/// whose limit is 32767.
		/// </summary>
		private const int JOBSEP_PAGE_MIN				= 1;
		private const int JOBSEP_PAGE_MAX				= 9999;


		/// <summary>
		/// The bounds of 1 to 1,000,000 sit well inside the int range of mailCheckOnSize.
		/// </summary>
		private const int MAIL_FILESIZE_MIN             = 1;
		private const int MAIL_FILESIZE_MAX             = 1000000;


		/// <summary>
		/// A length limit of 16 for the PDF open password; the PDFDocumentOpenPassword setter
		/// stores its value without applying it.
		/// </summary>
		private const int PDF_PASSWORD_MAX				= 16;		// 20161221 add
        
		/// <summary>
		/// Allows only digits, ASCII letters, space and the listed ASCII punctuation. Inside the
		/// brackets, ,-. is a range covering comma, hyphen and period. The ^ anchor and the +
		/// quantifier require a match from the first character and at least one character, so an
		/// empty string does not match.
		/// </summary>
		private const string PASSWORD_PATTERN			= "^[0-9a-zA-Z !\"#\\$%&'\\(\\)\\*\\+,-./:;<=>\\?@\\[\\\\\\]\\^_`\\{\\|\\}~]+$";

		/// <summary>
		/// A negative sentinel held as a long, so it compares against a long result without
		/// conversion.
		/// </summary>
		private const long GET_ISPRESSSCANNERBUTTON_FAILED = -1;
		/// <summary>
		/// On Windows, a named kernel object whose name starts with Global\, as in the next name,
		/// is visible across all sessions, while a name without that prefix, as here, is local to
		/// the current session.
		/// </summary>
		private const string MUTEX_NAME_SCANDALLPRO_API = "ScandAllPROAPIMutexObject";
		private const string MUTEX_NAME_GLOBALGSCANDALLPROMUTEXOBJECT_API = "Global\\GalnoRixCaptureAPIMutexObject";
		/// <summary>
		/// This value and the next pair a single space with its spelled-out word. Any conversion
		/// between the two forms has to go both ways; otherwise a space would come back as the
		/// five-letter word.
		/// </summary>
		private const string INDEX_STRING_SPACE = " ";
		private const string INDEX_STRING_SPACE_SAVE = "SPACE";
		/// <summary>
		/// The same space as a char, for char-based string methods such as Split or Trim.
		/// </summary>
		private const char CHAR_SPACE = ' ';

		// profile
		private string		name;
		private string		description;
		private short		type;
		private string		scannerName;
		/// <summary>
		/// Stored separately from scannerName; neither setter updates the other.
		/// </summary>
		private string		realScannerName;
		private string		driverName;
		private string		selectScannerName;
		
		// basic
		private short		pixelType;
		private short		paperSize;
		/// <summary>
		/// No property exposes this field. The PaperSupply setter changes it from AUTOMATIC to
		/// MANUAL.
		/// </summary>
		private short		paperSupplyStatus;
		private short		paperSupply;
		private short		resolution;
		private bool		doSaveToFile;
		private bool		doMarkAutomaticImageQualityChecker;
		private bool		doMarkMultifeed;
		private bool		doOutputSimultaneously;
		private bool		doAutomaticDetection;
		private bool		doCreateTemporaryFile;
		private string		folderName;
		private short		fileFormat;
		private short		colorFormat;
		private short		compressionType;
		private short		jpegQuality;
		private string		fileNameOrNameSchema;
		private string		editString;
		private bool		isEditDocumentCounter;	// not use !!
		private bool		isEditPageCounter;		// not use !!
		private bool		doUseNameRule;

		// sub folder
		private string		batchFolderName;
		// 
		private string		subFolderName;
		/// <summary>
		/// The sub fields mirror the main output fields above one for one: folder, format, color,
		/// compression, name schema, edit string, the two counter flags and the name-rule flag.
		/// jpegQuality has no sub counterpart.
		/// </summary>
		private short		subFileFormat;
		private short		subColorFormat;
		private short		subCompressionType;
		private string		subFileNameOrNameSchema;
		private string		subEditString;
		private bool		isSubEditDocumentCounter;	// not use !!
		private bool		isSubEditPageCounter;		// not use !!
		private bool		doSubUseNameRule;

		// advanced
		private short		jobSeparationType;
		private short		separationPageNumber;
		private bool		doRemovePatchCode;
		private bool		doRemovePatchCodeNextPage;
		private bool		doDriverDetectPatchCode;
		private bool		doRemoveBarcode;
		private bool		doRecognizeBarcode;
		private bool		doRemoveBarcodeNextPage;
		private bool		doRemoveJobSeparator;
		private	bool		doStopScanningJobSeparator;
		private short[]		filter;		// not use !!
		private bool		doUseZoneOCR;		// not use !!

		// linking
		private short		linkingType;
		private bool		doCheckMailSize;
		private int			mailCheckOnSize;
		
		// ftp
		private string		ftpHostName;
		private int			ftpPortNumber;
		private string		ftpFolder;
		private string		ftpUserName;
		private string		ftpPassword;
		private bool		doFtpAnonymous;
		private short		ftpHowToConnect;
		private string		ftpProxy;
		private string		ftpAddressesDoNotUseProxy;
		private bool		doFtpSetUpTimeOut;
		private short		ftpSessionTimeOut;
		private short		ftpDataTransferTimeOut;
		private bool		doFtpOverwrite;

		// run application
		private string		applicationPath;
		private string		applicationParameter;

		// Driver
		private short driverType;
		
		// print
		private bool		doPrintHeaderPageNumber;
		private bool		doPrintHeaderDate;
		private int			printPageFormatType;
		private bool		doPrintCenter;
		
		// barcode region
		private double              barcodeRegionTop;
		/// <summary>
		/// Four doubles describe the barcode rectangle. This block has no unit field of its own;
		/// regionUnit sits with the zone OCR fields below.
		/// </summary>
		private double              barcodeRegionBottom;
		private double              barcodeRegionLeft;
		private double              barcodeRegionRight;
		/// <summary>
		/// An int, while the general resolution field is a short.
		/// </summary>
		private int					jobSeparationBarcodeResolution;
		
		// zone ocr
		private double              zoneOcrRegionTop;
		private double              zoneOcrRegionBottom;
		private double              zoneOcrRegionLeft;
		private double              zoneOcrRegionRight;
		/// <summary>
		/// The only unit field among the two region blocks.
		/// </summary>
		private int					regionUnit;
		private int					zoneOcrResolution;
		private int					zoneOcrLanguage;
		
		// sharepoint
		private string		spsHostName;
		private string		spsUserName;
		private string		spsPassword;
		private string		spsSiteName;
		private string		spsFolder;
		private bool		doSPSCheckIn;
		private string		spsComment;
		private bool		doSPSMakeDocumentPublic; 

		private string		spsTitle;
		private string 		spsDescription;
		private string		spsKeywords;
		private bool		doSPSOverwrite;

		// pdf
		private int			pdfImageQuality;
		private bool		doPDFColorHighCompression;
		private bool		doPDFConvertIntoSearchable;
		private int			pdfLanguage;
		private bool		doPDFConvertOnlyFirstPage;
		private bool		doPDFAddDocumentOpenPassword;
		private bool		doPDFUseFixedPassword;
		private	string		pdfDocumentOpenPassword;

		private bool doNotShowTwainErrorMessage;		// not use !!
		private bool doDeleteScannedImageFilesAfterLinking;		// not use !!
	
		// barcode type
		private bool isBarcodeTypeUpcEanJan;			// not use !!
		/// <summary>
		/// Each barcode type has its own bool, so several types can be enabled at the same time.
		/// </summary>
		private bool isBarcodeTypeCode39;
		private bool isBarcodeTypeCode128;
		private bool isBarcodeTypeCodabar;
		private bool isBarcodeTypeITF;
		private bool isBarcodeTypePDF417;
		private bool isBarcodeTypeQRCode;
		private bool isBarcodeTypeDataMatrix;
		
		// index info file
		private bool		doOutputIndexInfo;
		private string		indexingInfoFileName;
		private short		indexingInfoFileType;
		private bool		doIndexingInfoOverwrite;

		private bool doOutputIndexingInfoEachDocument;		// not use !!
		private string		indexingInfoItem;
		/// <summary>
		/// A string rather than a char, so a delimiter may be longer than one character.
		/// </summary>
		private string		columnDelimiter;
		private string		indexingInfoItemString1;
		private string		indexingInfoItemString2;
		private string		indexingInfoItemString3;
		private string		indexingInfoItemString4;

		/// <summary>
		/// Stored as a short while the SCAN_MODE constants are int. All four constant values fit,
		/// and comparing a short with an int widens the short first.
		/// </summary>
		private short		scanMode;

		private bool		setAssistScan;
		private bool		doScanContinue;
		private bool		doValidateISISScanButton;
		private bool		doOnlyOnePageScan;

		/// <summary>
		/// Static, so one value is shared by every BatchProfile in the process, and changing it
		/// through one profile changes it for all of them. It starts false once per application
		/// domain.
		/// </summary>
		private static bool doScanDisplayPages = false;
		
		/// <summary>
		/// Gathers the three scanner-name constants declared near the top into one array. A name
		/// added there becomes part of this list only if it is added here too.
		/// </summary>
		private static readonly string[] SCANNERNAMES_ALL		= new string[] {	SCANNER_NAME_FI_5015C
																					, SCANNER_NAME_KEYWORD_VRS
																					, SCANNER_NAME_KEYWORD_ISWITCH
																				};
		// MaxPaperSizeがA4対応かつ、Select Scannerを持たないスキャナー名のみ
		private static readonly string[] SCANNERNAMES_MAXPAPERSIZE_0	= new string[] {	"fi-4110"
																	,				"fi-4120"
																	,				"fi-4220"
																	,				"fi-4010"
																	,				"fi-4420"
																	,				"fi-5015C"
																	,				"fi-5120C"
																	,				"fi-5220C"
																	,				"fi-5530C2"
																	,				"fi-5750C"
																	,				"fi-5850C"
																	,				"fi-6010N2"
																	,				"fi-6130"
																	,				"fi-6130Z"
																	,				"fi-6140"
																	,				"fi-6140Z"
																	,				"fi-6240"
																	,				"fi-6240Z"
																	,				"fi-7030"
																	,				"fi-7160"
																	,				"fi-7180"
																	,				"fi-7260"
																	,				"fi-7280"
																	,				"N7100"
																	,				"S1100"
																	,				"S1100Z"
																	,				"S1300"
																	,				"S1300i"
																	,				"S1500"
																	,				"S1500M"
																	,				"S1850"
																	,				"S1850M"
																	,				"fi-7240"
																	,				"S1100i"
																	,				"fi-6230Z"
																	,				"fi-6125Z"
																	,				"fi-6225Z"																	
																	};

		// MaxPaperSizeがA4対応かつ、Select Scannerを持つスキャナー名のみ
		private static readonly string[] SCANNERNAMES_MAXPAPERSIZE_1	= new string[] {	"fi-bk"
																	,				"fi-ck"
																	,				"fi-cs"
																	,				"fi-60F"
																	,				"fi-62F"
																	,				"fi-65F"
																	,				"fi-66F"
                                                                    ,               "fi-65F-A3"};

		// MaxPaperSizeがA3対応かつ、Select Scannerを持たないスキャナー名のみ
		private static readonly string[] SCANNERNAMES_MAXPAPERSIZE_2	= new string[] {	"fi-5650C"
																	};

		// Card扱いとする機種。上記行のSCANNERNAMES_MAXPAPERSIZE_xと排他であること。
		private static readonly string[] SCANNERNAMES_CARD = new string[] {	"iX500"
																																														};
		
		// PaperSupplyの設定を行なわないスキャナー
		private static readonly string[] SCANNERNAMES_PAPERSUPPLY0		= new string[] {	"fi-60F"
																	,				"fi-62F"
																	,				"fi-65F"
																	,				"fi-66F"
																	,				"fi-4010"
																	,				"S300"
																	,				"fi-6010N"
                                                                    ,               "fi-65F-A3"
																	};

		// PaperSupplyの設定を行ない、かつサポートしていない項目が存在するスキャナー
		// UI上は読み取りトレイ１面としての動作が可能であり、DLLから指定された場合、
		// パフォーマンス向上のためにStatusだけ確認する。
		private static readonly string[] SCANNERNAMES_PAPERSUPPLY1		= new string[] {	"fi-7030"
																	,				"fi-7280"
                                                                    ,               "SP-170"
                                                                    ,               "SP-150"
                                                                    ,               "SP-140"
                                                                    ,               "SP-130N"
                                                                    ,               "fi-7260"
                                                                    ,               "fi-7180"
                                                                    ,               "fi-7160"
                                                                    ,               "fi-7240"
                                                                    ,               "fi-7140"
                                                                    ,               "fi-7225DWP"
                                                                    ,               "fi-7125DW"
                                                                    ,               "fi-6240Z"
                                                                    ,               "fi-6140Z"
                                                                    ,               "fi-6130Z"
                                                                    ,               "fi-6125Z"
                                                                    ,               "fi-6225Z"
                                                                    ,               "fi-6230Z"
																	};
																	
		// PaperSupplyの設定を行ない、DuplexToleranceをサポートしたスキャナー。
		// AppBoardの共通データにてデフォルト値がなく、戻す処理中でON/OFFする数がおかしくなる現象の発生。
		// この製品のClose時に、DuplexToleranceは始めからOFFにする。
		private static readonly string[] SCANNERNAMES_PAPERSUPPLY2		= new string[] {	"fi-6230Z"
																	,				"fi-6130"
																	,				"fi-6130Z"
																	,				"fi-6140"
																	,				"fi-6140Z"
																	,				"fi-6240"
																	,				"fi-6240Z"
																	};

		// PaperSupplyの設定を行ない、サポートしている機種 (Sharedrum)
		private static readonly string[] SCANNERNAMES_PAPERSUPPLY3		= new string[] {	"SP-25"
																																	};
		// PaperSupplyの設定を行ない、サポートしている機種
		private static readonly string[] SCANNERNAMES_PAPERSUPPLY4		= new string[] {	"SP-1120"
																	,				"SP-1120N"
																	,				"SP-1125"
																	,				"SP-1130"
																	,				"SP-1425"
                                                                    ,               "SP-1425W"
                                                                    ,               "SP-1435"
																	,				"SP-1445"
                                                                    ,               "SP-1445W"
                                                                    ,               "SP-1120W"
                                                                    ,               "SP-1130N"
                                                                    ,               "SP-1130W"
																	};											
		// Autodetectをサポートしているスキャナー
		private static readonly string[] SCANNERNAMES_AUTODETECT			= new string[] {	"fi-4010"
                                                                    ,               "fi-4110"
                                                                    ,               "fi-4120"
																	,				"fi-4220"
																	,				"fi-4420"
																	,				"fi-5220C"
																	,				"fi-5120C"
																	,				"fi-5530C2"
																	,				"fi-5650C"
																	,				"fi-5750C"
																	,				"fi-5015C"
																	,				"fi-5850C"
																	,				"fi-6010N2"
																	,				"fi-6130"
																	,				"fi-6130Z"
																	,				"fi-6140"
																	,				"fi-6140Z"
																	,				"fi-6240"
																	,				"fi-6240Z"
																	,				"fi-7030"
																	,				"fi-7280"
                                                                    ,               "SP-170"
                                                                    ,               "SP-150"
                                                                    ,               "SP-140"
                                                                    ,               "SP-130N"
                                                                    ,               "fi-7260"
                                                                    ,               "fi-7180"
                                                                    ,               "fi-7160"
                                                                    ,               "fi-7240"
                                                                    ,               "fi-7140"
                                                                    ,               "fi-7225DWP"
                                                                    ,               "fi-7125DW"
																	,				"N7100"
																	,				"S1100"
																	,				"S1100Z"
																	,				"S1300"
																	,				"S1300i"
																	,				"S1500"
																	,				"S1500M"
																	,				"SV600"																	
																	,				"S1850"
																	,				"S1850M"
																	,				"S1100i"
																	,				"fi-6230Z"
																	,				"fi-6125Z"
																	,				"fi-6225Z"
                                                                    ,               "fi-65F-A3"
																	};
																	
		// LongJobをサポートしているスキャナー
		private static readonly string[] SCANNERNAMES_MULTI				= new string[] {	"fi-60F"
																	,				"fi-62F"
																	,				"fi-65F"
																	,				"fi-66F"
																	,				"fi-5650C"
																	,				"fi-5750C"
																	};
																	
		// SampleHardJobSepararionの進行表示が出来ないスキャナー
		private static readonly string[] SCANNERNAMES_HARDJOBSEP			= new string[] {	"fi-5650C"
																	,				"fi-5750C"
																	,				"fi-7030"
																	,				"fi-7280"
																	,				"fi-5015C"
																	};
																	
		// AIIQカードが挿入されていると認識し、AIQCの項目をサポートしているスキャナー
		private static readonly string[] SCANNERNAMES_AUTOIMAGECHECK		= new string[] {	"fi-6130"
																	,				"fi-6130Z"
																	,				"fi-6140"
																	,				"fi-6140Z"
																	,				"fi-6240"
																	,				"fi-6240Z"

                                                                    ,                "fi-7140"
                                                                    ,                "fi-7240"

																	,				"SP-1120"
																	,				"SP-1120N"
																	,				"SP-1125"
																	,				"SP-1425"
                                                                    ,               "SP-1425W"
																	,				"SP-1130"
                                                                    ,               "SP-1120W"
                                                                    ,               "SP-1130N"
                                                                    ,               "SP-1130W"
                                                                    ,               "SP-170"
                                                                    ,               "SP-150"

																	,				"S1100"
																	};

		/// <summary>
		/// Like the other scanner-name arrays, this is a separate capability list. One model name
		/// can appear in several lists at once, and the paper-supply, auto-detect, multifeed and
		/// image-check lists share many names.
		/// </summary>
		private static readonly string[] SCANNERNAMES_MULTIFEEDCHECK		= new string[] {	"fi-60F"
																	,				"fi-62F"
																	,				"fi-65F"
																	,				"fi-66F"
																	,				"fi-4010"
																	,				"fi-6010N"
																	,				"fi-6130"
																	,				"fi-6130Z"
																	,				"fi-6140"
																	,				"fi-6140Z"
																	,				"fi-6240"
																	,				"fi-6240Z"
                                                                    ,               "fi-6230Z"
                                                                    ,               "fi-6125Z"
                                                                    ,               "fi-6225Z"
																	,				"fi-7030"
																	,				"fi-7280"
                                                                    ,               "SP-170"
                                                                    ,               "SP-150"
                                                                    ,               "SP-140"
                                                                    ,               "SP-130N"
                                                                    ,               "fi-7260"
                                                                    ,               "fi-7180"
                                                                    ,               "fi-7160"
																	,				"fi-7240"
                                                                    ,               "fi-7140"
                                                                    ,               "fi-7225DWP"
                                                                    ,               "fi-7125DW"
                                                                    ,               "iX500"
																	,				"S300"
																	,				"N7100"
																	,				"S1100"
																	,				"S1100Z"
																	,				"S1300"
																	,				"S1300i"
																	,				"S1500"
																	,				"S1500M"
																	,				"SV600"
																	,				"S1850"
																	,				"S1850M"
																	,				"S300"
																	,				"S1100i"
																	,				"fi-65F-A3"
																	};

		// Mimeの設定し使用できないファイル名
		private static readonly char[] FILE_INVALID_CHARS				= Path.GetInvalidFileNameChars();
        /// <summary>
        /// GetInvalidFileNameChars and GetInvalidPathChars each return a new array, so caching them
        /// in static fields avoids a copy per check. The path set leaves out the directory
        /// separators that the file-name set contains, so a full path has to be checked against
        /// this array and a single name against the other.
        /// </summary>
        private static readonly char[] PATH_INVALID_CHARS				= Path.GetInvalidPathChars();

		// 使用不可文字配列（2010/12 ADD）
		private	static	List<string>	arrayNGWord	= null;

		// 使用不可文字（バッチフォルダ名）を定義した配列
		private	static	readonly char[]	NOTUSE_BATCHFOLDERNAME_CHARS	= new char[]{'\\', '/', ':', '*', '?', '<', '>', '|'};
		
		// 使用不可文字（Windows専用の デバイス名称）を定義した配列
		private static List<string> arrayWindowsDeviceWord = null;

        /// <summary>
        /// Static readonly fixes only the reference, which is shared by all instances. Each table
        /// starts empty and can gain entries later. Hashtable keys and values are typed as object,
        /// so a lookup needs a cast.
        /// </summary>
        private static readonly System.Collections.Hashtable PDF_LANGID_MAP = new System.Collections.Hashtable();
        private static readonly System.Collections.Hashtable ZONEOCR_LANGID_MAP = new System.Collections.Hashtable();

        /// <summary>
        /// The delimiter is typed literally inside the quotes rather than as an escape sequence, so
        /// reformatting whitespace on this line would change its value.
        /// </summary>
        private static readonly string DELIMITER_TAB = "	";

		/// <summary>
		/// Static readonly rather than const, so the value is read at run time and is not copied
		/// into other assemblies.
		/// </summary>
		private static readonly int INDEX_STRING_MAX					= 25;
		/// <summary>
		/// The flags 1, 2 and 4 are distinct powers of two, so they can be combined with | and
		/// tested with &amp;. For example, 5 (1|4) holds the first and third flags.
		/// </summary>
		private static readonly int INDEX_INVALID_STRING_WAVE			= 1;
		private static readonly int INDEX_INVALID_STRING_SPACE			= 2;
		private static readonly int INDEX_INVALID_STRING_DOUBLE_QUOTES	= 4;

        /// <summary>
        /// Static slots that start null and are shared by every instance. A Mutex is owned by the
        /// thread that acquires it and must be released on that same thread.
        /// </summary>
        private static System.Threading.Mutex _mutex = null;
		private static System.Threading.Mutex _Gmutex = null;

		/// <summary>
		/// The setter stores any string, including null or empty, and does not apply
		/// MAX_PROFILENAME_LENGTH.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// A raw short with no range check.
		/// </summary>
		public short Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>
		/// Setting this property has a side effect on the API client object beyond storing the
		/// name.
		/// </summary>
		public string ScannerName
		{
			get { return scannerName; }
			set { 
				scannerName = value;
				// Sends true when driverType is 0 at the time of the call. Setting DriverType
				// afterwards does not repeat this call, so DriverType must be set before
				// ScannerName for the flag to match. scandAllApiCli must already be assigned
				// before this setter runs.
				scandAllApiCli.SetDoUseTwain(driverType == 0);
			}
		}
        /// <summary>
        /// RealScannerName  - Property.
        /// </summary>
        public string RealScannerName
        {
            get { return realScannerName; }
            set { realScannerName = value; }
        }
        public string DriverName
		{
			get { return driverName; }
			set { driverName = value; }
		}

		// Select Scanner用のスキャナ名。Scannerが持つ場合のみ有効。未選択はString.Emptyを指定する
		public string SelectScannerName
		{
			get { return selectScannerName; }
			set { selectScannerName = value; }
		}

		public short PixelType
		{
			get { return pixelType; }
			set { pixelType = value; }
		}

		public short PaperSize
		{
			get { return paperSize; }
			set { paperSize = value; }
		}

		/// <summary>
		/// The only setter in this class that also changes another field.
		/// </summary>
		public short PaperSupply
		{
			get { return paperSupply; }
			set {
				// The value is stored before the status check, and the status switch happens even
				// when the new value equals the old one.
				paperSupply = value;
				
				// 元設定が「Automatic」なら機種に関わらず「Manual」に設定する
				if ( paperSupplyStatus == ( short )PaperSupplyStatus.AUTOMATIC ) {
					
					// Example: with the status at AUTOMATIC, setting PaperSupply to 1 leaves
					// paperSupply at 1 and the status at MANUAL. A second set finds MANUAL and
					// leaves the status alone.
					paperSupplyStatus = ( short )PaperSupplyStatus.MANUAL;
				}
			}
		}

		/// <summary>
		/// Not clamped to RESOLUTION_MIN and RESOLUTION_MAX here; a value of 30 is stored as 30.
		/// </summary>
		public short Resolution
		{
			get { return resolution; }
			set { resolution = value; }
		}

		public bool DoSaveToFile
		{
			get { return doSaveToFile; }
			set { doSaveToFile = value; }
		}

		public bool DoMarkAutomaticImageQualityChecker
		{
			get { return doMarkAutomaticImageQualityChecker; }
			set { doMarkAutomaticImageQualityChecker = value; }
		}

		public bool DoMarkMultifeed
		{
			get { return doMarkMultifeed; }
			set { doMarkMultifeed = value; }
		}

		public bool DoOutputSimultaneously 
		{
			get { return doOutputSimultaneously; }
			set { doOutputSimultaneously = value; }
		}

		public bool DoAutomaticDetection
		{
			get { return doAutomaticDetection; }
			set { doAutomaticDetection = value; }
		}

		public bool DoCreateTemporaryFile
		{
			get { return doCreateTemporaryFile; }
			set { doCreateTemporaryFile = value; }
		}

		public string FolderName
		{
			get { return folderName; }
			set { folderName = value; }
		}

		public short FileFormat
		{
			get { return fileFormat; }
			set { fileFormat = value; }
		}

		public short ColorFormat
		{
			get { return colorFormat; }
			set { colorFormat = value; }
		}

		public short CompressionType
		{
			get { return compressionType; }
			set { compressionType = value; }
		}

		/// <summary>
		/// A short with no range check in the setter.
		/// </summary>
		public short JPEGQuality
		{
			get { return jpegQuality; }
			set { jpegQuality = value; }
		}

		/// <summary>
		/// Stored as given; no % token is expanded or checked when the value is set.
		/// </summary>
		public string FileNameOrNameSchema
		{
			get { return fileNameOrNameSchema; }
			set { fileNameOrNameSchema = value; }
		}

		// ファイル名変換用の文字列
		public string EditString
		{
			get { return editString; }
			set { editString = value; }
		}

		// ドキュメントカウンター訂正可否 not use !!
		public bool IsEditDocumentCounter
		{
			get { return isEditDocumentCounter; }
			set { isEditDocumentCounter = value; }
		}

		// ページカウンター訂正可否 not use !!
		public bool IsEditPageCounter
		{
			get { return isEditPageCounter; }
			set { isEditPageCounter = value; }
		}

		public bool DoUseNameRule
		{
			get { return doUseNameRule; }
			set { doUseNameRule = value; }
		}

		public string BatchFolderName
		{
			get { return batchFolderName; }
			set { batchFolderName = value; }
		}

		public string SubFolderName
		{
			get { return subFolderName; }
			set { subFolderName = value; }
		}

		public short SubFileFormat
		{
			get { return subFileFormat; }
			set { subFileFormat = value; }
		}

		public short SubColorFormat
		{
			get { return subColorFormat; }
			set { subColorFormat = value; }
		}

		public short SubCompressionType
		{
			get { return subCompressionType; }
			set { subCompressionType = value; }
		}

		public string SubFileNameOrNameSchema
		{
			get { return subFileNameOrNameSchema; }
			set { subFileNameOrNameSchema = value; }
		}

		// ファイル名変換用の文字列
		public string SubEditString
		{
			get { return subEditString; }
			set { subEditString = value; }
		}

		// ドキュメントカウンター訂正可否 not use !!
		public bool IsSubEditDocumentCounter
		{
			get { return isSubEditDocumentCounter; }
			set { isSubEditDocumentCounter = value; }
		}

		// ページカウンター訂正可否 not use !!
		public bool IsSubEditPageCounter
		{
			get { return isSubEditPageCounter; }
			set { isSubEditPageCounter = value; }
		}

		public bool DoSubUseNameRule
		{
			get { return doSubUseNameRule; }
			set { doSubUseNameRule = value; }
		}

		public short JobSeparationType
		{
			get { return jobSeparationType; }
			set { jobSeparationType = value; }
		}

		/// <summary>
		/// Not limited to JOBSEP_PAGE_MIN and JOBSEP_PAGE_MAX in this setter.
		/// </summary>
		public short SeparationPageNumber
		{
			get { return separationPageNumber; }
			set { separationPageNumber = value; }
		}

		public bool DoRemovePatchCode
		{
			get { return doRemovePatchCode; }
			set { doRemovePatchCode = value; }
		}

		public bool DoRemovePatchCodeNextPage
		{
			get { return doRemovePatchCodeNextPage; }
			set { doRemovePatchCodeNextPage = value; }
		}

		public bool DoDriverDetectPatchCode
		{
			get { return doDriverDetectPatchCode; }
			set { doDriverDetectPatchCode = value; }
		}

		public bool DoRemoveBarcode
		{
			get { return doRemoveBarcode; }
			set { doRemoveBarcode = value; }
		}

		public bool DoRecognizeBarcode
		{
			get { return doRecognizeBarcode; }
			set { doRecognizeBarcode = value; }
		}
		
		public bool DoRemoveBarcodeNextPage
		{
			get { return doRemoveBarcodeNextPage; }
			set { doRemoveBarcodeNextPage = value; }
		}

		public bool DoRemoveJobSeparator
		{
			get { return doRemoveJobSeparator; }
			set { doRemoveJobSeparator = value; }
		}
		public bool DoStopScanningJobSeparator
		{
			get { return doStopScanningJobSeparator; }
			set { doStopScanningJobSeparator = value; }
		}

		/// <summary>
		/// Returns and stores the array reference itself, not a copy, so changes a caller makes to
		/// the array's elements show up in the profile.
		/// </summary>
		public short[] Filter
		{
			get { return filter; }
			set { filter = value; }
		}

		public bool DoUseZoneOCR
		{
			get { return doUseZoneOCR; }
			set { doUseZoneOCR = value; }
		}

		public short LinkingType
		{
			get { return linkingType; }
			set { linkingType = value; }
		}

		public bool DoCheckMailSize
		{
			get { return doCheckMailSize; }
			set { doCheckMailSize = value; }
		}

		/// <summary>
		/// Not limited to MAIL_FILESIZE_MIN and MAIL_FILESIZE_MAX in this setter.
		/// </summary>
		public int MailCheckOnSize
		{
			get { return mailCheckOnSize; }
			set { mailCheckOnSize = value; }
		}

		/// <summary>
		/// The FTP properties store their values as given; the port, timeouts and proxy lists get
		/// no range or format check in these setters.
		/// </summary>
		public string FtpHostName
		{
			get { return ftpHostName; }
			set { ftpHostName = value; }
		}

		public int FtpPortNumber
		{
			get { return ftpPortNumber; }
			set { ftpPortNumber = value; }
		}

		public string FtpFolder
		{
			get { return ftpFolder; }
			set { ftpFolder = value; }
		}

		public string FtpUserName
		{
			get { return ftpUserName; }
			set { ftpUserName = value; }
		}

		public string FtpPassword
		{
			get { return ftpPassword; }
			set { ftpPassword = value; }
		}

		public bool DoFtpAnonymous
		{
			get { return doFtpAnonymous; }
			set { doFtpAnonymous = value; }
		}

		public short FtpHowToConnect
		{
			get { return ftpHowToConnect; }
			set { ftpHowToConnect = value; }
		}

		public string FtpProxy
		{
			get { return ftpProxy; }
			set { ftpProxy = value; }
		}

		public string FtpAddressesDoNotUseProxy
		{
			get { return ftpAddressesDoNotUseProxy; }
			set { ftpAddressesDoNotUseProxy = value; }
		}

		public bool DoFtpSetUpTimeOut
		{
			get { return doFtpSetUpTimeOut; }
			set { doFtpSetUpTimeOut = value; }
		}

		/// <summary>
		/// Not limited to MIN_TIMEOUT_TIME and MAX_TIMEOUT_TIME in this setter.
		/// </summary>
		public short FtpSessionTimeOut
		{
			get { return ftpSessionTimeOut; }
			set { ftpSessionTimeOut = value; }
		}

		public short FtpDataTransferTimeOut
		{
			get { return ftpDataTransferTimeOut; }
			set { ftpDataTransferTimeOut = value; }
		}
		
		public bool DoFtpOverwrite
		{
			get { return doFtpOverwrite; }
			set { doFtpOverwrite = value; }
		}

		public string ApplicationPath
		{
			get { return applicationPath; }
			set { applicationPath = value; }
		}
		
		public string ApplicationParameter
		{
			get { return applicationParameter; }
			set { applicationParameter = value; }
		}
		
		/// <summary>
		/// Changing this value does not call SetDoUseTwain; only the ScannerName setter does.
		/// </summary>
		public short DriverType
		{
			get { return driverType; }
			set { driverType = value; }
		}
		
		/// <summary>
		/// No ordering between top and bottom, or left and right, is enforced; each setter accepts
		/// any double, including NaN.
		/// </summary>
		public double BarcodeRegionTop
		{
			get { return barcodeRegionTop; }
			set { barcodeRegionTop = value; }
		}

		public double BarcodeRegionBottom
		{
			get { return barcodeRegionBottom; }
			set { barcodeRegionBottom = value; }
		}

		public double BarcodeRegionLeft
		{
			get { return barcodeRegionLeft; }
			set { barcodeRegionLeft = value; }
		}

		public double BarcodeRegionRight
		{
			get { return barcodeRegionRight; }
			set { barcodeRegionRight = value; }
		}
		
		public int JobSeparationBarcodeResolution
		{
			get { return jobSeparationBarcodeResolution; }
			set { jobSeparationBarcodeResolution = value; }
		}
		
		public double ZoneOcrRegionTop
		{
			get { return zoneOcrRegionTop; }
			set { zoneOcrRegionTop = value; }
		}

		public double ZoneOcrRegionBottom
		{
			get { return zoneOcrRegionBottom; }
			set { zoneOcrRegionBottom = value; }
		}

		public double ZoneOcrRegionLeft
		{
			get { return zoneOcrRegionLeft; }
			set { zoneOcrRegionLeft = value; }
		}

		public double ZoneOcrRegionRight
		{
			get { return zoneOcrRegionRight; }
			set { zoneOcrRegionRight = value; }
		}
		
		public int RegionUnit
		{
			get { return regionUnit; }
			set { regionUnit = value; }
		}

		public int ZoneOcrResolution
		{
			get { return zoneOcrResolution; }
			set { zoneOcrResolution = value; }
		}

		public int ZoneOcrLanguage
		{
			get { return zoneOcrLanguage; }
			set { zoneOcrLanguage = value; }
		}
		
		public string SPSHostName
		{
			get { return spsHostName; }
			set { spsHostName = value; }
		}
		
		public string SPSUserName
		{
			get { return spsUserName; }
			set { spsUserName = value; }
		}
		
		public string SPSPassword
		{
			get { return spsPassword; }
			set { spsPassword = value; }
		}
		
		public string SPSSiteName
		{
			get { return spsSiteName; }
			set { spsSiteName = value; }
		}
		
		public string SPSFolder
		{
			get { return spsFolder; }
			set { spsFolder = value; }
		}
		public bool DoSPSCheckIn
		{
			get { return doSPSCheckIn; }
			set { doSPSCheckIn = value; }
		}
		public string SPSComment
		{
			get { return spsComment; }
			set { spsComment = value; }
		}

		public bool DoSPSMakeDocumentPublic
		{
			get { return doSPSMakeDocumentPublic; }
			set { doSPSMakeDocumentPublic = value; }
		}
		
		public string SPSTitle
		{
			get { return spsTitle; }
			set { spsTitle = value; }
		}
		public string SPSDescription
		{
			get { return spsDescription; }
			set { spsDescription = value; }
		}
		
		public string SPSKeywords
		{
			get { return spsKeywords; }
			set { spsKeywords = value; }
		}

		public bool DoSPSOverwrite
		{
			get { return doSPSOverwrite; }
			set { doSPSOverwrite = value; }
		}
		
		/// <summary>
		/// An int with no range check in the setter.
		/// </summary>
		public int PDFImageQuality
		{
			get { return pdfImageQuality; }
			set { pdfImageQuality = value; }
		}
		
		public bool DoPDFColorHighCompression
		{
			get { return doPDFColorHighCompression; }
			set { doPDFColorHighCompression = value; }
		}

		public bool DoPDFConvertIntoSearchable
		{
			get { return doPDFConvertIntoSearchable; }
			set { doPDFConvertIntoSearchable = value; }
		}
		
		/// <summary>
		/// Stores any int; this setter does not look the value up in PDF_LANGID_MAP.
		/// </summary>
		public int PDFLanguage
		{
			get { return pdfLanguage; }
			set 
			{ 
				{
					pdfLanguage = value;
				}
			}
		}
		public bool DoPDFConvertOnlyFirstPage
		{
			get { return doPDFConvertOnlyFirstPage; }
			set { doPDFConvertOnlyFirstPage = value; }
		}
		public bool DoPDFAddDocumentOpenPassword
		{
			get { return doPDFAddDocumentOpenPassword; }
			set { doPDFAddDocumentOpenPassword = value; }
		}
		public bool DoPDFUseFixedPassword
		{
			get { return doPDFUseFixedPassword; }
			set { doPDFUseFixedPassword = value; }
		}
		/// <summary>
		/// Stored as given, with no length or pattern check in this setter.
		/// </summary>
		public string PDFDocumentOpenPassword
		{
			get { return pdfDocumentOpenPassword; }
			set { pdfDocumentOpenPassword = value; }
		}

		public bool DoOutputIndexInfo
		{
			get { return doOutputIndexInfo; }
			set { doOutputIndexInfo = value; }
		}

		public string IndexingInfoFileName
		{
			get { return indexingInfoFileName; }
			set { indexingInfoFileName = value; }
		}

		public short IndexingInfoFileType
		{
			get { return indexingInfoFileType; }
			set { indexingInfoFileType = value; }
		}

		public bool DoIndexingInfoOverwrite
		{
			get { return doIndexingInfoOverwrite; }
			set { doIndexingInfoOverwrite = value; }
		}

		public bool DoPrintHeaderPageNumber
		{
			get { return doPrintHeaderPageNumber; }
			set { doPrintHeaderPageNumber = value; }
		}
		
		public bool DoPrintHeaderDate
		{
			get { return doPrintHeaderDate; }
			set { doPrintHeaderDate = value; }
		}
		
		public int PrintPageFormatType
		{
			get { return printPageFormatType; }
			set { printPageFormatType = value; }
		}
		
		public bool DoPrintCenter
		{
			get { return doPrintCenter; }
			set { doPrintCenter = value; }
		}
		
		// 読取中にエラーがあっても確認メッセージ表示をしない
		public bool DoNotShowTwainErrorMessage
		{
			get { return doNotShowTwainErrorMessage; }
			set { doNotShowTwainErrorMessage = value; } 
		}
		// 読取完了後にAPIが保持する読み取り画像ファイルを削除する
		public bool DoDeleteScannedImageFilesAfterLinking
		{
			get { return doDeleteScannedImageFilesAfterLinking; }
			set { doDeleteScannedImageFilesAfterLinking = value; }
		}

		public bool IsBarcodeTypeUpcEanJan
		{
			get { return isBarcodeTypeUpcEanJan; }
			set { isBarcodeTypeUpcEanJan = value; }
		}

		public bool IsBarcodeTypeCode39
		{
			get { return isBarcodeTypeCode39; }
			set { isBarcodeTypeCode39 = value; }
		}

		public bool IsBarcodeTypeCode128
		{
			get { return isBarcodeTypeCode128; }
			set { isBarcodeTypeCode128 = value; }
		}

		public bool IsBarcodeTypeCodabar
		{
			get { return isBarcodeTypeCodabar; }
			set { isBarcodeTypeCodabar = value; }
		}

		public bool IsBarcodeTypeITF
		{
			get { return isBarcodeTypeITF; }
			set { isBarcodeTypeITF = value; }
		}

		public bool IsBarcodeTypePDF417
		{
			get { return isBarcodeTypePDF417; }
			set { isBarcodeTypePDF417 = value; }
		}

		public bool IsBarcodeTypeQRCode
		{
			get { return isBarcodeTypeQRCode; }
			set { isBarcodeTypeQRCode = value; }
		}

		public bool IsBarcodeTypeDataMatrix
		{
			get { return isBarcodeTypeDataMatrix; }
			set { isBarcodeTypeDataMatrix = value; }
		}

		public bool DoOutputIndexingInfoEachDocument
		{
			get { return doOutputIndexingInfoEachDocument; }
			set { doOutputIndexingInfoEachDocument = value; }
		}

		public string IndexingInfoItem
		{
			get { return indexingInfoItem; }
			set { indexingInfoItem = value; }
		}
		/// <summary>
		/// Accepts any string, including an empty one.
		/// </summary>
		public string ColumnDelimiter
		{
			get { return columnDelimiter; }
			set { columnDelimiter = value; }
		}
		public string IndexingInfoItemString1
		{
			get { return indexingInfoItemString1; }
			set { indexingInfoItemString1 = value; }
		}
		public string IndexingInfoItemString2
		{
			get { return indexingInfoItemString2; }
			set { indexingInfoItemString2 = value; }
		}
		public string IndexingInfoItemString3
		{
			get { return indexingInfoItemString3; }
			set { indexingInfoItemString3 = value; }
		}
		public string IndexingInfoItemString4
		{
			get { return indexingInfoItemString4; }
			set { indexingInfoItemString4 = value; }
		}

		/// <summary>
		/// Accepts any short, not only the SCAN_MODE values.
		/// </summary>
		public short ScanMode
		{
			get { return scanMode; }
			set { scanMode = value; }
		}

		/// <summary>
		/// A plain bool property, read and written like the others.
		/// </summary>
		public bool SetAssistScan
		{
			get { return setAssistScan; }
			set { setAssistScan = value; }
		}
		
		public bool DoScanContinue
		{
			get { return doScanContinue; }
			set { doScanContinue = value; }
		}

        /// <summary>
        /// Holds a delegate that stays null until it is assigned, so it must be checked before it
        /// is invoked.
        /// </summary>
        private Scan.ScanEditFileNameEventHandler scanEditFileNameFunc;
		/// <summary>
		/// Read by the ScannerName setter, so it must be assigned before ScannerName is set.
		/// </summary>
		private CScandAllApiCli scandAllApiCli;
		/// <summary>
		/// A fixed folder name held as a constant.
		/// </summary>
		private const string PROFILE_TEMP_SAVE_FOLDER = "$$$ScandAllPRO API$$$";

	}
}
