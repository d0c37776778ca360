using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// ドキュメントタイプBean.
    /// [業務仕様]
    /// ドキュメントタイプで使用する全ての項目
    /// </summary>
    [DataContract()]
    public class DocumentTypeBean
    {
        #region DataMember

        /// <summary>
        /// ドキュメントタイプのXMLファイル名
        /// </summary>
        [DataMember]
        public string m_strDocumentTypeXmlName { get; set; }

        /// <summary>
        /// ドキュメントタイプのバージョン番号
        /// </summary>
        [DataMember]
        public string m_strDocumentVersion { get; set; }

        /// <summary>
        /// ドキュメントタイプ名
        /// </summary>
        [DataMember]
        public string m_strDocumentTypeName { get; set; }

        /// <summary>
        /// ドキュメントタイプ表示のアイコン名
        /// </summary>
        [DataMember]
        public string m_strDisplayIconName { get; set; }

        /// <summary>
        /// ドキュメントタイプの説明
        /// </summary>
        [DataMember]
        public string m_strDescComment { get; set; }

        /// <summary>
        /// ドキュメントタイプ画面アイコンリスト
        /// </summary>
        [DataMember]
        public List<string> m_strIconList { get; set; }

        /// <summary>
        /// プロファイルの修正日
        /// </summary>
        [DataMember]
        public DateTime m_dtModifyTime { get; set; }

        /// <summary>
        /// プロファイルの作成日
        /// </summary>
        [DataMember]
        public DateTime m_dtCreateTime { get; set; }

        /// <summary>
        /// ホットキー
        /// </summary>
        [DataMember]
        public String m_strHotKey { get; set; }

        /// <summary>
        /// プロファイル種別
        /// </summary>
        [DataMember]
        public PROFILE_TYPE m_ProfileType { get; set; }

        /// <summary>
        /// プロファイル優先度
        /// </summary>
        [DataMember]
        public PROFILE_PRIORITY m_ProfilePriority { get; set; }

        /// <summary>
        /// スキャナー名(Plug-Inはスキャナー名は常に"AlnoRix Scanner Adapter-Plug-in")
        /// </summary>
        [DataMember]
        public string m_strScannerName { get; set; }

        /// <summary>
        /// スキャナー名(Pull-inはスキャナ名が入っている)
        /// </summary>
        [DataMember]
        public string m_strRealScannerName { get; set; }

        /// <summary>
        /// ドライバ名
        /// </summary>
        [DataMember]
        public string m_strDriverName { get; set; }

        /// <summary>
        /// 選択したスキャナー名(有線／無線の情報を含む)
        /// </summary>
        [DataMember]
        public string m_strSelectScannerName { get; set; }
        /// <summary>
        /// 解像度設定
        /// </summary>
        [DataMember]
        public RESOLUTION_TYPE m_Resolution { get; set; }
        /// <summary>
        /// 色設定
        /// </summary>
        [DataMember]
        public COLOR_MODE m_ColorMode { get; set; }

        /// <summary>
        /// 原稿紙設定
        /// </summary>
        [DataMember]
        public PAPER_SUPPLY m_PaperSupply { get; set; }

        /// <summary>
        /// 紙サイズ設定
        /// </summary>
        [DataMember]
        public PAPER_SIZE m_PaperSize { get; set; }

        /// <summary>
        /// 連続読み込み継続読取設定
        /// </summary>
        [DataMember]
        public CONTINUE_SCAN_MODE m_DriverContinueScan { get; set; }

        /// <summary>
        /// リリースするのto来isの設定が変化
        /// </summary>
        [DataMember]
        public bool m_bReleaseSettingInfoChange { get; set; }

        /// <summary>
        /// スキャン後自動補正
        /// </summary>
        [DataMember]
        public bool m_bAfterScanCorrection { get; set; }

        /// <summary>
        /// 選択するプロファイル名
        /// </summary>
        [DataMember]
        public string m_strProfileSelected { get; set; }

        /// <summary>
        /// イメージ品質チェック切替設定
        /// </summary>
        [DataMember]
        public bool m_bMarkAutomaticImageQualityChecker { get; set; }

        /// <summary>
        /// Mark Multifeed
        /// </summary>
        [DataMember]
        public bool m_bMarkMultifeed { get; set; }

        /// <summary>
        /// Mark Blank Pages
        /// </summary>
        [DataMember]
        public bool m_bMarkBlankPages { get; set; }

        /// <summary>
        ///スキャン依頼時にウインドウのMinimizeを実施
        /// </summary>
        [DataMember]
        public bool m_bScanWindowMinimize { get; set; }

        /// <summary>
        ///操作完了後処理設定[スキャン後ScanPerformerのExitを実施]
        /// </summary>
        [DataMember]
        public bool m_bAfterScanClose { get; set; }

        /// <summary>
        ///ページ引き抜き後設定[ビューワを閉じる]
        /// </summary>
        [DataMember]
        public bool m_bIsSkipQC { get; set; }

        /// <summary>
        ///ページ表示切替設定[ページを表示する]
        /// </summary>
        [DataMember]
        public bool m_bScanDisplayPages { get; set; }

        /// <summary>
        ///ページ引き抜き後設定[リリース後に表示画像から削除する]
        /// </summary>
        [DataMember]
        public bool m_bReleaseAfterScan { get; set; }

        /// <summary>
        ///スキャン後Index入力画面表示切替設定[Index入力画面をスキップする]
        /// </summary>
        [DataMember]
        public bool SkipIndex { get; set; }

        /// <summary>
        /// バッチIDの指定がある場合、プロファイルの設定で上書き/上書きしないを判断する。
        /// </summary>
        [DataMember]
        public bool m_bOverWrite { get; set; }

        /// <summary>
        /// コードシートの種類からバッチを切替えるか判定するMode
        /// </summary>
        [DataMember]
        public SWITCH_BY_CODE_SHEET_MODE m_SwitchByCodeSheetMode { get; set; }

        /// <summary>
        /// アプリケーション設定 [出力先設定情報.]
        /// </summary>
        [DataMember]
        public Destination DestinationSettings { get; set; }

        /// <summary>
        /// アプリケーション設定 [PDF/JPEG設定情報.]
        /// </summary>
        [DataMember]
        public PdfJpegOption PdfJpegOptionSettings { get; set; }

        /// <summary>
        /// アプリケーション設定 [外部ファイル出力設定情報.]
        /// </summary>
        [DataMember]
        public IndexInfo OutPutIndexInfo { get; set; }

        /// <summary>
        /// アプリケーション設定 [Index情報.]
        /// </summary>
        [DataMember]
        public List<Field> FieldSettingsList { get; set; }

        /// <summary>
        /// アプリケーション設定 [ドキュメント分離定義情報.]
        /// </summary>
        [DataMember]
        public Separator DocSeparator { get; set; }

        /// <summary>
        /// アプリケーション設定 [バッチ分離定義情報.]
        /// </summary>
        [DataMember]
        public Separator BatchSeparator { get; set; }

        /// <summary>
        /// アプリケーション設定 [リリース/Export設定.]
        /// </summary>
        [DataMember]
        public ReleaseSettingsInfo ReleaseSettingsInfo { get; set; }

        /// <summary>
        ///　印刷情報
        /// </summary>
        [DataMember]
        public String PrintString { get; set; }

        /// <summary>
        /// 設定が引き継いできたかどうか
        /// </summary>
        [DataMember]
        public bool IsLoadBatchProfileSucceed { get; set; }

        /// <summary>
        /// 追加する必要なライセンス数
        /// </summary>
        [DataMember]
        public int m_iCreateProfileLicenseNum { get; set; }

        /// <summary>
        /// アプリケーション設定 [バッチ名自動設定情報.]
        /// </summary>
        [DataMember]
        public BatchNameSchema BatchNameSettings { get; set; }

        #endregion

        /// <summary>
        /// Builds a profile with every setting at its default. DataContractSerializer does not run
        /// constructors when it deserializes, so these defaults apply only to profiles created in
        /// code. A loaded profile keeps whatever the stream held, and a member missing from the
        /// stream stays null or zero rather than taking the value set here.
        /// </summary>
        public DocumentTypeBean(DRIVER_TYPE driverType)
        {
            // Text members start as empty strings rather than null, so a new profile can be shown
            // or written out without null checks.
            this.m_strDocumentTypeXmlName = string.Empty;
            this.m_strDocumentVersion = string.Empty;
            this.m_strDocumentTypeName = string.Empty;
            // "" and string.Empty are the same value here.
            this.m_strDisplayIconName = "";
            this.m_strDescComment = string.Empty;
            this.m_strHotKey = string.Empty;
            // A new profile is PUBLIC with NORMAL priority. In PROFILE_PRIORITY, HIGH is 0, so a
            // zero value means high priority, not normal.
            this.m_ProfileType = PROFILE_TYPE.PUBLIC;
            this.m_ProfilePriority = PROFILE_PRIORITY.NORMAL;
            this.m_strScannerName = string.Empty;
            this.m_strRealScannerName = string.Empty;
            this.m_strDriverName = string.Empty;
            this.m_strSelectScannerName = string.Empty;
            // The scan settings default to DRIVER (0) on this line and the three after it, which
            // leaves resolution, colour, feed and paper size to the driver's own choice.
            // Resolution values other than DRIVER equal their dpi, for example DPI300 = 300.
            this.m_Resolution = RESOLUTION_TYPE.DRIVER;
            this.m_ColorMode = COLOR_MODE.DRIVER;
            this.m_PaperSupply = PAPER_SUPPLY.DRIVER;
            this.m_PaperSize = PAPER_SIZE.DRIVER;
            this.m_bAfterScanCorrection = false;
            this.m_strProfileSelected = string.Empty;
            this.m_bMarkAutomaticImageQualityChecker = false;
            this.m_bMarkMultifeed = false;
            this.m_bMarkBlankPages = false;
            // This is the only viewing flag that defaults to true, so a new profile shows the
            // scanned pages.
            this.m_bScanDisplayPages = true;
            this.m_bAfterScanClose = false;
            this.m_bIsSkipQC = false;
            this.m_bScanWindowMinimize = false;
            this.m_bReleaseAfterScan = false;
            this.SkipIndex = false;
            // Each nested settings object is created new for this profile, so two profiles never
            // share one. Callers can fill these in without checking for null on a newly built
            // profile, but not on a deserialized one.
            this.DestinationSettings = new Destination();
            this.PdfJpegOptionSettings = new PdfJpegOption();
            // driverType is used only here and on the next line. It is passed through so both
            // separators start with defaults that suit TWAIN or ISIS; no other member depends on
            // it.
            this.DocSeparator = new Separator(driverType);
            // This is a separate instance from DocSeparator, so changing the document separator
            // never changes the batch separator.
            this.BatchSeparator = new Separator(driverType);
            // The profile does not overwrite a batch ID by default.
            this.m_bOverWrite = false;
            // The default is AUTOCOLOR_DETECT_STYLE (0), not OFF (-1), so a new profile starts
            // with code-sheet switching in the auto colour detect style. Anything that tests for
            // "switching disabled" has to compare against OFF, not against zero.
            this.m_SwitchByCodeSheetMode = SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE;
            this.ReleaseSettingsInfo = new ReleaseSettingsInfo();
            // Starts empty rather than null, so HasAnyFieldSettings is false until a field is
            // added.
            this.FieldSettingsList = new List<Field>();
            this.OutPutIndexInfo = new IndexInfo();

            // Starts empty rather than null, so callers can add icons straight away.
            this.m_strIconList = new List<string>();
            // Stored in UTC, so anything showing it in local time has to convert. Creation and
            // modification time are read with two separate calls, so they can differ by a few
            // ticks. They should not be compared for exact equality to mean "never modified".
            this.m_dtCreateTime = DateTime.UtcNow;
            // Set equal to creation time on a new profile; code that saves changes is expected to
            // update it.
            this.m_dtModifyTime = DateTime.UtcNow;
            this.PrintString = string.Empty;
            // DRIVER here is 2, not 0 as it is in the other scan-setting enums, so a zero value in
            // this member means OFF, not DRIVER.
            this.m_DriverContinueScan = CONTINUE_SCAN_MODE.DRIVER;
            this.m_bReleaseSettingInfoChange = false;
            this.BatchNameSettings = new BatchNameSchema();
            // Zero means no extra licences are needed for this profile.
            this.m_iCreateProfileLicenseNum = 0;
        }

        public bool HasAnyFieldSettings()
        {
            // Null-safe, so a deserialized profile whose list member was absent gives false
            // instead of throwing. A null list and an empty list both count as no field settings.
            return this.FieldSettingsList != null && this.FieldSettingsList.Count > 0;
        }

        /// <summary>
        /// True only when at least one field exists and every field is a SYSTEM field marked
        /// read-only.
        /// </summary>
        public bool HasOnlySystemReadOnlyFieldSettings()
        {
            // Without this check, a null list would make All() throw, and an empty list would give
            // true. An empty or null list is reported as not having only system read-only fields.
            if (!this.HasAnyFieldSettings())
            {
                return false;
            }

            // All() returns true for an empty sequence, which is why the guard above is needed.
            // Every element must be non-null, because a null entry throws when its m_FieldType is
            // read. One field that is not SYSTEM, or one SYSTEM field that is not read-only, makes
            // the result false. For example, three SYSTEM read-only fields give true, while adding
            // one MANUAL_ENTRY field gives false.
            return this.FieldSettingsList.All(
                p => (p.m_FieldType == DocumentTypeBean.FIELD_TYPE.SYSTEM) && p.m_bReadOnly);
        }

        /// <summary>
        /// BARCODE_TYPE
        /// </summary>
        [DataContract()]
        public enum BARCODE_TYPE
        {
            /// <summary>
            /// UNKNOW
            /// </summary>
            [EnumMember]
            UNKNOW = 0,

            /// <summary>
            /// UPC_EAN_JAN.
            /// </summary>
            [EnumMember]
            UPC_EAN_JAN = 1,

            /// <summary>
            /// CODE39.
            /// </summary>
            [EnumMember]
            CODE39 = 2,

            /// <summary>
            /// CODE128/EAN128.
            /// </summary>
            [EnumMember]
            CODE128_EAN128 = 3,

            /// <summary>
            /// CODABAR.
            /// </summary>
            [EnumMember]
            CODABAR = 4,

            /// <summary>
            /// ITF.
            /// </summary>
            [EnumMember]
            ITF = 5,

            /// <summary>
            /// PDF417.
            /// </summary>
            [EnumMember]
            PDF417 = 6,

            /// <summary>
            /// QR_CODE.
            /// </summary>
            [EnumMember]
            QRCODE = 7,

            /// <summary>
            /// DATAMATRIX.
            /// </summary>
            [EnumMember]
            DATAMATRIX = 8
        }

        /// <summary>
        /// BIT_COUNT.
        /// </summary>
        [DataContract()]
        public enum BIT_COUNT
        {
            /// <summary>
            /// none.
            /// </summary>
            [EnumMember]
            NONE = 0,

            /// <summary>
            /// 2valued.
            /// </summary>
            [EnumMember]
            BIN = 1,

            /// <summary>
            /// 256gray.
            /// </summary>
            [EnumMember]
            GRAY = 8,

            /// <summary>
            /// 1670 万色.
            /// </summary>
            [EnumMember]
            COLOR = 24
        }

        /// <summary>
        /// CHARACTER_MASK.
        /// </summary>
        [DataContract()]
        public enum CHARACTER_MASK
        {
            /// <summary>
            /// any character.
            /// </summary>
            [EnumMember]
            ANY_CHARACTER = 0,

            /// <summary>
            /// any alpha character.
            /// </summary>
            [EnumMember]
            ANY_ALPHA_CHARACTER = 1,

            /// <summary>
            /// any numeric character.
            /// </summary>
            [EnumMember]
            ANY_NUMERIC_CHARACTER = 2,

            /// <summary>
            /// one or more.
            /// </summary>
            [EnumMember]
            ONE_OR_MORE = 3,

            /// <summary>
            /// zore or more.
            /// </summary>
            [EnumMember]
            ZERO_OR_MORE = 4
        }

        /// <summary>
        /// COLOR_MODE.
        /// </summary>
        [DataContract()]
        public enum COLOR_MODE
        {
            /// <summary>
            /// ドライバで選択された項目に設定する
            /// </summary>
            [EnumMember]
            DRIVER = 0,

            /// <summary>
            /// 白黒
            /// </summary>
            [EnumMember]
            BIN = 1,

            /// <summary>
            /// グレースケール
            /// </summary>
            [EnumMember]
            GRAY8 = 2,

            /// <summary>
            /// カラー
            /// </summary>
            [EnumMember]
            COLOR24 = 3,

            /// <summary>
            /// 自動カラー判別
            /// </summary>
            [EnumMember]
            AUTO_COLOR_DETECT = 4
        }

        /// <summary>
        /// COMPRESSION_TYPE.
        /// </summary>
        [DataContract()]
        public enum COMPRESSION_TYPE
        {
            /// <summary>
            /// none.
            /// </summary>
            [EnumMember]
            NONE = 0,

            /// <summary>
            /// tiff g4 fax code irreversible.
            /// </summary>
            [EnumMember]
            G4 = 1,

            /// <summary>
            /// tiff g3_1d fax code irreversible.
            /// </summary>
            [EnumMember]
            G3_1D = 2,

            /// <summary>
            /// tiff g3_2d fax code irreversible.
            /// </summary>
            [EnumMember]
            G3_2D = 3,

            /// <summary>
            /// tiff jbig ball code irreversible.
            /// </summary>
            [EnumMember]
            JBIG = 4,

            /// <summary>
            /// tiff lzw irreversible.
            /// </summary>
            [EnumMember]
            LZW = 5,

            /// <summary>
            /// tiff pack bits irreversible.
            /// </summary>
            [EnumMember]
            PACKBITS = 6,

            /// <summary>
            /// jpeg.
            /// </summary>
            [EnumMember]
            JPEG = 7,

            /// <summary>
            /// progressive jpeg.
            /// </summary>
            [EnumMember]
            PROGRESSIVEJPEG = 8,

            /// <summary>
            /// jpeg2000 irreversible or reversible.
            /// </summary>
            [EnumMember]
            JPEG2000 = 9,


            /// <summary>
            /// SOFTWARE_DETERMINED
            /// </summary>
            [EnumMember]
            SOFTWARE_DETERMINED = 10
        }

        /// <summary>
        /// CONTINUE_SCAN_MODE.
        /// </summary>
        [DataContract()]
        public enum CONTINUE_SCAN_MODE
        {
            /// <summary>
            /// 設定しない.
            /// </summary>
            [EnumMember]
            OFF = 0,

            /// <summary>
            /// ScanPerformerの設定した連続スキャン有無
            /// </summary>
            [EnumMember]
            MAN = 1,

            /// <summary>
            /// ドライバで選択する項目に従う
            /// </summary>
            [EnumMember]
            DRIVER = 2,
        }

        /// <summary>
        /// DATE_FORMAT.
        /// </summary>
        [DataContract()]
        public enum DATE_FORMAT
        {
            /// <summary>
            /// yearmonthday format.
            /// </summary>
            [EnumMember]
            YYYYMMDD = 0,

            /// <summary>
            /// monthdayyear format.
            /// </summary>
            [EnumMember]
            MMDDYYYY = 1,

            /// <summary>
            /// daymonthyear format.
            /// </summary>
            [EnumMember]
            DDMMYYYY = 2
        }

        /// <summary>
        /// DATE_SEP_FORMAT.
        /// </summary>
        [DataContract()]
        public enum DATE_SEP_FORMAT
        {
            /// <summary>
            /// non.
            /// </summary>
            [EnumMember]
            NONE = 0,

            /// <summary>
            /// under segment.
            /// </summary>
            [EnumMember]
            UNDER = 1,

            /// <summary>
            /// hyphen segment.
            /// </summary>
            [EnumMember]
            HYPHEN = 2
        }

        /// <summary>
        /// DRIVER_TYPE.
        /// </summary>
        [DataContract()]
        public enum DRIVER_TYPE
        {
            /// <summary>
            /// twain.
            /// </summary>
            [EnumMember]
            TWAIN = 0,

            /// <summary>
            /// isis.
            /// </summary>
            [EnumMember]
            ISIS = 1
        }

        /// <summary>
        /// The sample profiles, in the order of CommonFunc.DOCTYPE_SAMPLE_XML_LIST.
        /// </summary>
        public enum EnTeldanexSampleProfile
        {
            /// <summary>
            /// DocTypeSample1.XML: black and white.
            /// </summary>
            TELDANEX_BINARY = 0,

            /// <summary>
            /// DocTypeSample2.XML: color.
            /// </summary>
            TELDANEX_COLOR = 1,

            /// <summary>
            /// DocTypeSample3.XML: color with automatic cropping.
            /// </summary>
            TELDANEX_COLORAUTOCROP = 2
        }

        /// <summary>
        /// EVENT_LOG_TYPE.
        /// </summary>
        [DataContract()]
        public enum EVENT_LOG_TYPE
        {
            /// <summary>
            /// infomation.
            /// </summary>
            [EnumMember]
            INFORMATION = 0,

            /// <summary>
            /// warning.
            /// </summary>
            [EnumMember]
            WARNING = 1,

            /// <summary>
            /// error.
            /// </summary>
            [EnumMember]
            ERROR = 2
        }

        /// <summary>
        /// FIELD_DATE_FORMAT.
        /// </summary>
        [DataContract()]
        public enum FIELD_DATE_FORMAT
        {
            /// <summary>
            /// YYYYMMDD.
            /// </summary>
            [EnumMember]
            YYYYMMDD = 0,

            /// <summary>
            /// MMDDYYYY.
            /// </summary>
            [EnumMember]
            MMDDYYYY = 1,

            /// <summary>
            /// DDMMYYYY.
            /// </summary>
            [EnumMember]
            DDMMYYYY = 2,

            /// <summary>
            /// DD.
            /// </summary>
            [EnumMember]
            DD = 3,

            /// <summary>
            /// MM.
            /// </summary>
            [EnumMember]
            MM = 4,

            /// <summary>
            /// YY.
            /// </summary>
            [EnumMember]
            YY = 5,

            /// <summary>
            /// YYYY.
            /// </summary>
            [EnumMember]
            YYYY = 6,

            /// <summary>
            /// YYDDD.
            /// </summary>
            [EnumMember]
            YYDDD = 7,

            /// <summary>
            /// SYSFORMAT.
            /// </summary>
            [EnumMember]
            SYSFORMAT = 8
        }

        /// <summary>
        /// FIELD_TYPE.
        /// </summary>
        [DataContract()]
        public enum FIELD_TYPE
        {
            /// <summary>
            /// none.
            /// </summary>
            [EnumMember]
            NONE = 0,

            /// <summary>
            /// OCR.
            /// </summary>
            [EnumMember]
            OCR = 1,

            /// <summary>
            /// バーコード.
            /// </summary>
            [EnumMember]
            BARCODE = 2,

            /// <summary>
            /// システム値.
            /// </summary>
            [EnumMember]
            SYSTEM = 3,

            /// <summary>
            /// 組み合わせ.
            /// </summary>
            [EnumMember]
            COMBINATION = 4,

            /// <summary>
            /// 選択リスト.
            /// </summary>
            [EnumMember]
            CHOICE_LIST = 5,

            /// <summary>
            /// データベース会話機能.
            /// </summary>
            [EnumMember]
            DATABASE_LOOKUP = 6,

            /// <summary>
            /// 手入力.
            /// </summary>
            [EnumMember]
            MANUAL_ENTRY = 7,

            /// <summary>
            /// 結合分離機能.
            /// </summary>
            [EnumMember]
            SPLIT = 8,

            /// <summary>
            /// Json解析.
            /// </summary>
            [EnumMember]
            JSONPARSING = 9,

            /// <summary>
            /// Json値取得.
            /// </summary>
            [EnumMember]
            JSONVALUE = 10,
        }

        /// <summary>
        /// FILE_FORMAT.
        /// </summary>
        [DataContract()]
        public enum FILE_FORMAT
        {
            /// <summary>
            /// none.
            /// </summary>
            [EnumMember]
            NONE = -1,

            /// <summary>
            /// bitmap.
            /// </summary>
            [EnumMember]
            BITMAP = 0,

            /// <summary>
            /// tiff.
            /// </summary>
            [EnumMember]
            TIFF = 1,

            /// <summary>
            /// multipage tiff.
            /// </summary>
            [EnumMember]
            MULTIPAGE_TIFF = 2,

            /// <summary>
            /// jpeg2000.
            /// </summary>
            [EnumMember]
            JPEG2000 = 3,

            /// <summary>
            /// jpeg.
            /// </summary>
            [EnumMember]
            JPEG = 4,

            /// <summary>
            /// pdf.
            /// </summary>
            [EnumMember]
            PDF = 5,

            /// <summary>
            /// single page pdf.
            /// </summary>
            [EnumMember]
            SINGLEPAGE_PDF = 6,

            /// <summary>
            /// pdf a.
            /// </summary>
            [EnumMember]
            PDF_A = 7,

            /// <summary>
            /// single page pdf a.
            /// </summary>
            [EnumMember]
            SINGLEPAGE_PDF_A = 8
        }

        /// <summary>
        /// FILE_PROCESS_TYPE.
        /// </summary>
        [DataContract()]
        public enum FILE_PROCESS_TYPE
        {
            /// <summary>
            /// add.
            /// </summary>
            [EnumMember]
            ADD = 0,

            /// <summary>
            /// insert.
            /// </summary>
            [EnumMember]
            INSERT = 1,

            /// <summary>
            /// document add.
            /// </summary>
            [EnumMember]
            DOCUMENT_ADD = 2
        }

        /// <summary>
        /// FILTER_TYPE.
        /// </summary>
        [DataContract()]
        public enum FILTER_TYPE
        {
            /// <summary>
            /// 向き補正.
            /// </summary>
            [EnumMember]
            ORIENTATION_CORRECTION = 0,

            /// <summary>
            /// 縁消し.
            /// </summary>
            [EnumMember]
            PAGE_EDGE_FILLER = 1,

            /// <summary>
            /// ネガ画像化.
            /// </summary>
            [EnumMember]
            NEGATIVE_IMAGE = 2,

            /// <summary>
            /// 反転画像化.
            /// </summary>
            [EnumMember]
            MIRRORING = 3,

            /// <summary>
            /// 上下反転.
            /// </summary>
            [EnumMember]
            VERTICAL_FLIP = 4
        }

        /// <summary>
        /// FTP_HOWTO_CONNECT.
        /// </summary>
        [DataContract()]
        public enum FTP_HOWTO_CONNECT
        {
            /// <summary>
            /// direct.
            /// </summary>
            [EnumMember]
            DIRECT = 0,

            /// <summary>
            /// EXINTING.
            /// </summary>
            [EnumMember]
            EXISTING_SETTING = 1,

            /// <summary>
            /// USE PROXY SERVER.
            /// </summary>
            [EnumMember]
            PROXY_SERVER = 2
        }

        /// <summary>
        /// The number of output streams (files per page) of a release.
        /// </summary>
        public enum MULTI_STREAM_TYPE
        {
            MULTI_STREAM_1 = 1,
            MULTI_STREAM_2 = 2,
            MULTI_STREAM_3 = 3
        }

        /// <summary>
        /// ICR_MODETYPE.
        /// </summary>
        [DataContract()]
        public enum ICR_MODETYPE
        {
            /// <summary>
            /// simpletext.
            /// </summary>
            [EnumMember]
            SIMPLETEXT = 0,

            /// <summary>
            /// simpleunderlinedtext.
            /// </summary>
            [EnumMember]
            UNDERLINEDTEXT = 1,

            /// <summary>
            /// textinaframe.
            /// </summary>
            [EnumMember]
            TEXTINFRAME = 2,

            /// <summary>
            /// greyboxes.
            /// </summary>
            [EnumMember]
            GREYBOXES = 3,

            /// <summary>
            /// charboxseries.
            /// </summary>
            [EnumMember]
            CHARBOXSERIES = 4,

            /// <summary>
            /// simple combs.
            /// </summary>
            [EnumMember]
            SIMPLECOMB = 5,

            /// <summary>
            /// combsinaframe.
            /// </summary>
            [EnumMember]
            COMBINFRAME = 6,

            /// <summary>
            /// partiontedframe.
            /// </summary>
            [EnumMember]
            PARTIONEDFRAME = 7
        }

        /// <summary>
        /// INDEXINGINFO_FILETYPE.
        /// </summary>
        [DataContract()]
        public enum INDEXINGINFO_FILETYPE
        {
            /// <summary>
            /// unicode text.
            /// </summary>
            [EnumMember]
            UNICODE_TEXT = 0,

            /// <summary>
            /// csv.
            /// </summary>
            [EnumMember]
            CSV = 1,

            /// <summary>
            /// xml.
            /// </summary>
            [EnumMember]
            XML = 2
        }

        /// <summary>
        /// JPEG_QUALITY.
        /// </summary>
        [DataContract()]
        public enum JPEG_QUALITY
        {
            /// <summary>
            /// no quality setting.
            /// </summary>
            [EnumMember]
            NONE = 0,

            /// <summary>
            /// level1.normal quality image.
            /// </summary>
            [EnumMember]
            RATE1 = 1,

            /// <summary>
            /// level2.
            /// </summary>
            [EnumMember]
            RATE2 = 2,

            /// <summary>
            /// level3.
            /// </summary>
            [EnumMember]
            RATE3 = 3,

            /// <summary>
            /// level4.
            /// </summary>
            [EnumMember]
            RATE4 = 4,

            /// <summary>
            /// level5.
            /// </summary>
            [EnumMember]
            RATE5 = 5,

            /// <summary>
            /// level6.
            /// </summary>
            [EnumMember]
            RATE6 = 6,

            /// <summary>
            /// level7.
            /// </summary>
            [EnumMember]
            RATE7 = 7
        }

        /// <summary>
        /// LANG_ID_TYPE.
        /// </summary>
        [DataContract()]
        public enum LANG_ID_TYPE
        {
            /// <summary>
            /// none.
            /// </summary>
            [EnumMember]
            NONE = 0,

            /// <summary>
            /// arabic.
            /// </summary>
            [EnumMember]
            ARABIC = 1025,

            /// <summary>
            /// chinese_traditional.
            /// </summary>
            [EnumMember]
            CHINESE_TRADITIONAL = 1028,

            /// <summary>
            /// german.
            /// </summary>
            [EnumMember]
            GERMAN = 1031,

            /// <summary>
            /// greek.
            /// </summary>
            [EnumMember]
            GREEK = 1032,

            /// <summary>
            /// english.
            /// </summary>
            [EnumMember]
            ENGLISH = 1033,

            /// <summary>
            /// french.
            /// </summary>
            [EnumMember]
            FRENCH = 1036,

            /// <summary>
            /// italian.
            /// </summary>
            [EnumMember]
            ITALIAN = 1040,

            /// <summary>
            /// japanese.
            /// </summary>
            [EnumMember]
            JAPANESE = 1041,

            /// <summary>
            /// korean.
            /// </summary>
            [EnumMember]
            KOREAN = 1042,

            /// <summary>
            /// portugese.
            /// </summary>
            [EnumMember]
            PORTUGUESE = 1046,

            /// <summary>
            /// russian.
            /// </summary>
            [EnumMember]
            RUSSIAN = 1049,

            /// <summary>
            /// turkish.
            /// </summary>
            [EnumMember]
            TURKISH = 1055,

            /// <summary>
            /// chinese_simplified.
            /// </summary>
            [EnumMember]
            CHINESE_SIMPLIFIED = 2052,

            /// <summary>
            /// spanish.
            /// </summary>
            [EnumMember]
            SPANISH = 3082
        }

        /// <summary>
        /// LINKING_TYPE.
        /// </summary>
        [DataContract()]
        public enum LINKING_TYPE
        {
            /// <summary>
            /// none.
            /// </summary>
            [EnumMember]
            NONE = 0,

            /// <summary>
            /// ftp.
            /// </summary>
            [EnumMember]
            FTP = 1,

            /// <summary>
            /// SharePoint.
            /// </summary>
            [EnumMember]
            SPS = 2,

            /// <summary>
            /// mail.
            /// </summary>
            [EnumMember]
            MAIL = 3,

            /// <summary>
            /// print.
            /// </summary>
            [EnumMember]
            PRINT = 4,

            /// <summary>
            /// another application.
            /// </summary>
            [EnumMember]
            ANOTHER_APPLICATION = 5,

            /// <summary>
            /// network.
            /// </summary>
            [EnumMember]
            NETWORK = 6,

            /// <summary>
            /// releaseapi.
            /// </summary>
            [EnumMember]
            RELEASEAPI = 7,

            /// <summary>
            /// document management system (not released to by this edition).
            /// </summary>
            [EnumMember]
            XDOC = 8,

            /// <summary>
            /// content platform (not released to by this edition).
            /// </summary>
            [EnumMember]
            FILENET_CPS = 9
        }

        /// <summary>
        /// PAPER_SIZE.
        /// </summary>
        [DataContract()]
        public enum PAPER_SIZE
        {
            /// <summary>
            /// ドライバで選択された項目に設定する
            /// </summary>
            [EnumMember]
            DRIVER = 0,

            /// <summary>
            /// レター(一般EXCEL等の帳票)
            /// </summary>
            [EnumMember]
            LETTER = 1,

            /// <summary>
            /// リーガル(官公庁文書)
            /// </summary>
            [EnumMember]
            LEGAL = 2,

            /// <summary>
            /// エグゼクティブ6インチ」
            /// </summary>
            [EnumMember]
            EXECTIVE = 3,

            /// <summary>
            /// A3サイズ
            /// </summary>
            [EnumMember]
            A3 = 4,

            /// <summary>
            /// A4サイズ
            /// </summary>
            [EnumMember]
            A4 = 5,

            /// <summary>
            /// A5サイズ
            /// </summary>
            [EnumMember]
            A5 = 6,

            /// <summary>
            /// 総合的な長さ
            /// </summary>
            [EnumMember]
            MAX = 7
        }

        /// <summary>
        /// PAPER_SUPPLY.
        /// </summary>
        [DataContract()]
        public enum PAPER_SUPPLY
        {
            /// <summary>
            /// ドライバで選択された項目に設定する
            /// </summary>
            [EnumMember]
            DRIVER = 0,

            /// <summary>
            /// 片面 シングルhatch
            /// </summary>
            [EnumMember]
            SIMPLEX = 1,

            /// <summary>
            /// 両面 デュプレックス
            /// </summary>
            [EnumMember]
            DUPLEX = 2
        }

        /// <summary>
        /// PAPER_SUPPLY_KIND.
        /// </summary>
        [DataContract()]
        public enum PAPER_SUPPLY_KIND
        {
            /// <summary>
            /// none.
            /// </summary>
            [EnumMember]
            NONE = -1,

            /// <summary>
            /// ADF.
            /// </summary>
            [EnumMember]
            ADF = 0,

            /// <summary>
            /// ADF BACK SIDE.
            /// </summary>
            [EnumMember]
            ADF_BACKSIDE = 1,

            /// <summary>
            /// hardware duplex.
            /// </summary>
            [EnumMember]
            DUPLEX = 2,

            /// <summary>
            /// flatbed.
            /// </summary>
            [EnumMember]
            FLATBED = 3,

            /// <summary>
            /// software duplex.
            /// </summary>
            [EnumMember]
            VIRTUAL_DUPLEX = 4,

            /// <summary>
            /// ドライバで選択された項目に設定する
            /// </summary>
            [EnumMember]
            AUTO = 5,

            /// <summary>
            /// carriersheet spread.
            /// </summary>
            [EnumMember]
            CARRIERSHEET_SPREAD = 6,

            /// <summary>
            /// carriersheet single clipping.
            /// </summary>
            [EnumMember]
            CARRIERSHEET_SINGLECLIPPING = 7,

            /// <summary>
            /// carriersheet duplex clipping.
            /// </summary>
            [EnumMember]
            CARRIERSHEET_DUPLEXCLIPPING = 8
        }

        /// <summary>
        /// PDF_IMAGE_QUALITY.
        /// </summary>
        [DataContract()]
        public enum PDF_IMAGE_QUALITY
        {
            /// <summary>
            /// no quality setting.
            /// </summary>
            [EnumMember]
            NONE = 0,

            /// <summary>
            /// level1.normal quality image.
            /// </summary>
            [EnumMember]
            RATE1 = 1,

            /// <summary>
            /// level2.
            /// </summary>
            [EnumMember]
            RATE2 = 2,

            /// <summary>
            /// level3.
            /// </summary>
            [EnumMember]
            RATE3 = 3,

            /// <summary>
            /// level4.
            /// </summary>
            [EnumMember]
            RATE4 = 4,

            /// <summary>
            /// level5.
            /// </summary>
            [EnumMember]
            RATE5 = 5
        }

        /// <summary>
        /// PIXEL_TYPE_KIND.
        /// </summary>
        [DataContract()]
        public enum PIXEL_TYPE_KIND
        {
            /// <summary>
            /// bin.
            /// </summary>
            [EnumMember]
            BIN = 0,

            /// <summary>
            /// gray8.
            /// </summary>
            [EnumMember]
            GRAY8 = 1,

            /// <summary>
            /// color24.
            /// </summary>
            [EnumMember]
            COLOR24 = 2,

            /// <summary>
            /// auto color detect.
            /// </summary> 
            [EnumMember]
            AUTOCOLOR_DETECT = 3,

            /// <summary>
            /// multi image.
            /// </summary> 
            [EnumMember]
            MULTI_IMAGE = 4,

            /// <summary>
            /// paper length judge.
            /// </summary> 
            [EnumMember]
            PAPER_LENGTH_JUDGE = 5,

            /// <summary>
            /// switch by code sheet.
            /// </summary> 
            [EnumMember]
            SWITCH_BY_CODE_SHEET = 6,

            /// <summary>
            /// 14-bit gray (the main program's display kinds).
            /// </summary>
            [EnumMember]
            PIXEL_TYPE_GREY14 = 7,

            /// <summary>
            /// multi-color 24-bit (the main program's display kinds).
            /// </summary>
            [EnumMember]
            PIXEL_TYPE_MC24 = 8
        }

        /// <summary>
        /// PRINT_PAGE_FORMAT_TYPE.
        /// </summary>
        [DataContract()]
        public enum PRINT_PAGE_FORMAT_TYPE
        {
            /// <summary>
            /// Actual pixel size and resolution
            /// </summary>
            [EnumMember]
            IN_PIXEL_UNITS = 0,

            /// <summary>
            /// Object pixel size and resolution automatically set to fit the output paper size
            /// </summary>
            [EnumMember]
            FIT_PAGE = 1,

            /// <summary>
            /// Object actual dot count size and resolution
            /// </summary>
            [EnumMember]
            ACTUAL_SIZE = 2
        }

        /// <summary>
        /// PROFILE_PRIORITY.
        /// </summary>
        [DataContract()]
        public enum PROFILE_PRIORITY
        {
            /// <summary>
            /// 高
            /// </summary>
            [EnumMember]
            HIGH = 0,

            /// <summary>
            /// 通常
            /// </summary>
            [EnumMember]
            NORMAL = 1
        }

        /// <summary>
        /// PROFILE_TYPE.
        /// </summary>
        [DataContract()]
        public enum PROFILE_TYPE
        {
            /// <summary>
            /// 非公開.
            /// </summary>
            [EnumMember]
            PRIVATE = 0,

            /// <summary>
            /// 公開.
            /// </summary>
            [EnumMember]
            PUBLIC = 1
        }

        /// <summary>
        /// REGION_UNIT.
        /// </summary>
        [DataContract()]
        public enum REGION_UNIT
        {
            /// <summary>
            /// inch.
            /// </summary>
            [EnumMember]
            INCH = 0,

            /// <summary>
            /// mm.
            /// </summary>
            [EnumMember]
            MM = 1,

            /// <summary>
            /// pixel.
            /// </summary>
            [EnumMember]
            PIXEL = 2
        }

        /// <summary>
        /// RESOLUTION_TYPE.
        /// </summary>
        [DataContract()]
        public enum RESOLUTION_TYPE
        {
            /// <summary>
            /// ドライバで選択された項目に設定する
            /// </summary>
            [EnumMember]
            DRIVER = 0,

            /// <summary>
            /// 150dpi
            /// </summary>
            [EnumMember]
            DPI150 = 150,

            /// <summary>
            /// 200dpi
            /// </summary>
            [EnumMember]
            DPI200 = 200,

            /// <summary>
            /// 240dpi
            /// </summary>
            [EnumMember]
            DPI240 = 240,

            /// <summary>
            /// 300dpi
            /// </summary>
            [EnumMember]
            DPI300 = 300,

            /// <summary>
            /// 400dpi
            /// </summary>
            [EnumMember]
            DPI400 = 400,

            /// <summary>
            /// 600dpi
            /// </summary>
            [EnumMember]
            DPI600 = 600
        }

        /// <summary>
        /// ROTATE_DEGREES.
        /// </summary>
        [DataContract()]
        public enum ROTATE_DEGREES
        {
            /// <summary>
            /// cw90.
            /// </summary>
            [EnumMember]
            CW90 = 0,

            /// <summary>
            /// ccw90.
            /// </summary>
            [EnumMember]
            CCW90 = 1,

            /// <summary>
            /// cw180.
            /// </summary>
            [EnumMember]
            CW180 = 2
        }

        /// <summary>
        /// SCAN_MODE.
        /// </summary>
        [DataContract()]
        public enum SCAN_MODE
        {
            /// <summary>
            /// 通常
            /// </summary>
            [EnumMember]
            NORMAL = 0,

            /// <summary>
            /// TWAINアシスト
            /// </summary>
            [EnumMember]
            ASSISTED = 1
        }

        /// <summary>
        /// SEPARATION_TYPE.
        /// </summary>
        [DataContract()]
        public enum SEPARATION_TYPE
        {
            /// <summary>
            /// none.
            /// </summary>
            [EnumMember]
            NONE = 0,

            /// <summary>
            /// pages per separator.
            /// </summary>
            [EnumMember]
            PAGES_PER_SEPARATOR = 1,

            /// <summary>
            /// barcode.
            /// </summary>
            [EnumMember]
            BARCODE = 2,

            /// <summary>
            /// patchcode.
            /// </summary>
            [EnumMember]
            PATCHCODE = 3,

            /// <summary>
            /// HW separator.
            /// </summary>
            [EnumMember]
            HARDWARE = 4,

            /// <summary>
            /// barcode and patchcode.
            /// </summary>
            [EnumMember]
            BARCODE_AND_PATCHCODE = 5,

            /// <summary>
            /// blank page.
            /// </summary>
            [EnumMember]
            BLANKPAGE = 6,

            /// <summary>
            /// zone ocr.
            /// </summary>
            [EnumMember]
            ZONEOCR = 7
        }

        /// <summary>
        /// SEPARATOR_TYPE.
        /// </summary>
        [DataContract()]
        public enum SEPARATOR_TYPE
        {
            /// <summary>
            /// DOC Separator.
            /// </summary>
            [EnumMember]
            DOC_SEPARATOR = 0,

            /// <summary>
            /// BATCH Separator.
            /// </summary>
            [EnumMember]
            BATCH_SEPARATOR = 1,

            /// <summary>
            /// no separator (an index zone).
            /// </summary>
            [EnumMember]
            NONE = 2
        }

        /// <summary>
        /// SEP_INSERT_MODE.
        /// </summary>
        [DataContract()]
        public enum SEP_INSERT_MODE
        {
            /// <summary>
            /// group.
            /// </summary>
            [EnumMember]
            INSERTSEPA_GROUP = 0,

            /// <summary>
            /// page.
            /// </summary>
            [EnumMember]
            INSERTSEPA_PAGE = 1
        }

        /// <summary>
        /// SHARP_TYPE.
        /// </summary>
        [DataContract()]
        public enum SHARP_TYPE
        {
            /// <summary>
            /// sharp1.
            /// </summary>
            [EnumMember]
            SHARP1 = 0,

            /// <summary>
            /// sharp2.
            /// </summary>
            [EnumMember]
            SHARP2 = 1,

            /// <summary>
            /// sharp3.
            /// </summary>
            [EnumMember]
            SHARP3 = 2
        }

        /// <summary>
        /// SWITCH_BY_CODE_SHEET_MODE.
        /// </summary>
        public enum SWITCH_BY_CODE_SHEET_MODE
        {
            /// <summary>
            /// OFF.
            /// </summary>
            [EnumMember]
            OFF = -1,

            /// <summary>
            /// AUTOCOLORDETECT STYLE.
            /// </summary>
            [EnumMember]
            AUTOCOLOR_DETECT_STYLE = 0,

            /// <summary>
            /// MULTI IMAGE STYLE.
            /// </summary>
            [EnumMember]
            MULTI_IMAGE_STYLE = 1
        }

        /// <summary>
        /// SYSTEM_VALUE_TYPE.
        /// </summary>
        [DataContract()]
        public enum SYSTEM_VALUE_TYPE
        {
            /// <summary>
            /// profile name.
            /// </summary>
            [EnumMember]
            PROFILE_NAME = 0,

            /// <summary>
            /// batch name.
            /// </summary>
            [EnumMember]
            BATCH_NAME = 1,

            /// <summary>
            /// original file name.
            /// </summary>
            [EnumMember]
            ORIGINAL_FILE_NAME = 2,

            /// <summary>
            /// user name.
            /// </summary>
            [EnumMember]
            USER_NAME = 3,

            /// <summary>
            /// station name.
            /// </summary>
            [EnumMember]
            STATION_NAME = 4,

            /// <summary>
            /// document number.
            /// </summary>
            [EnumMember]
            DOCUMENT_NUMBER = 5,

            /// <summary>
            /// page number.
            /// </summary>
            [EnumMember]
            PAGE_NUMBER = 6,

            /// <summary>
            /// EnvironmentValue.
            /// </summary>
            [EnumMember]
            ENVIRONMENT_VALUE = 7,

            /// <summary>
            /// date.
            /// </summary>
            [EnumMember]
            DATE = 8,

            /// <summary>
            /// time.
            /// </summary>
            [EnumMember]
            TIME = 9,

            /// <summary>
            /// OUTPUT_SIDE.
            /// </summary>
            [EnumMember]
            OUTPUT_SIDE = 10
        }

        /// <summary>
        /// TIFF_COMPRESSION.
        /// </summary>
        [DataContract()]
        public enum TIFF_COMPRESSION
        {
            /// <summary>
            /// Other CompressionMethod.
            /// </summary>
            [EnumMember]
            OTHER = 0,

            /// <summary>
            /// Tiff Compression method with JBIG.
            /// </summary>
            [EnumMember]
            JBIG = 1,

            /// <summary>
            /// Tiff Compression method with LZW.
            /// </summary>
            [EnumMember]
            LZW = 2
        }

        /// <summary>
        /// UPDATAFIELD_MODE.
        /// </summary>
        [DataContract()]
        public enum UPDATAFIELD_MODE
        {
            /// <summary>
            /// リドゥ.
            /// </summary>
            [EnumMember]
            UPDATAFIELD_REDO = 0,

            /// <summary>
            /// 分割編集.
            /// </summary>
            [EnumMember]
            UPDATAFIELD_EDIT = 1
        }
    }
}
