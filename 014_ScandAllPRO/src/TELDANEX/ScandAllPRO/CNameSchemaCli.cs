/*
 * Holds the settings of one file naming schema: fourteen short element indexes, start value,
 * minimum digits and update flags for the document and page counters, date and time choices, four
 * user strings, and edit-string options. The constructor sets every index to -1 and starts both
 * counters at 1 with a minimum of one digit. It also turns every flag off, sets the date choices
 * to 0, and sets the first string to "image". SCHEMA_KIND_NUM holds 14, the number of m_nIdx
 * fields.
 */
namespace TELDANEX.ScandAllPRO
{
	public class CNameSchemaCli
	{
        //******************************************************
        //****	                 型変数定義                 ****
        //******************************************************
        public short m_nIdxDocCounter;      //要素インデックス - ドキュメントカウンタ
        public short m_nIdxSepFolder;       //分離フォルダ可否確認インデックス  - Separator Folder
        public short m_nIdxStr1;            //要素インデックス - 文字列１
        public short m_nIdxStr2;            //要素インデックス - 文字列２
        public short m_nIdxStr3;            //要素インデックス - 文字列３
        public short m_nIdxStr4;            //要素インデックス - 文字列４
        public short m_nIdxDateTime;        //要素インデックス - 日時
        public short m_nIdxPageCounter;     //要素インデックス - ページカウンタ
        public short m_nIdxSeparator;       //要素インデックス - 文書分離用紙文字列
        public short m_nIdxRecognizeBarcode;//要素インデックス - 認識バーコード文字列
        public short m_nIdxZoneOcr;         //要素インデックス - 認識ゾーンOCR文字列
        public short m_nIdxStreamCounter;	//要素インデックス - ストリームカウンタ
        public short m_nIdxPageSide;		//要素インデックス - ページ表裏
        public short m_nIdxEditString;		//要素インデックス - 文字列編集
        /// <summary>
        /// The counter start values and minimum digit counts are ints, unlike the short indexes, so
        /// they can hold values beyond the short range of -32768 to 32767.
        /// </summary>
        public int   m_iDcStartingValue;    //開始値 - ドキュメントカウンタ
        public int   m_iDcMinDigit;         //最小桁数 - ドキュメントカウンタ
        public bool  m_bDcStartingValueAutoUpdate;//開始値自動更新 - ドキュメントカウンタ
        public int   m_iPcStartingValue;    //開始値 - ページカウンタ
        public int   m_iPcMinDigit;         //最小桁数 - ページカウンタ
        public bool  m_bPcStartingValueAutoUpdate;//開始値自動更新 - ページカウンタ
        public bool  m_bPcLinkingImprinter;       //印字部連動機能いる - ページカウンタ
		public bool  m_bPcStartingValueDigitsFix; //開始値の桁数を固定する - ページカウンタ
        public short m_nDtFormat;           //日時フォーマット
        public short m_nDtSeparator;        //日時区切り文字
        public bool  m_bDtAddTime;          //時刻追加
        public string m_strStr1;            //文字列１
        public string m_strStr2;            //文字列２
        public string m_strStr3;            //文字列３
        public string m_strStr4;            //文字列４
        public string m_strFileName;        //ファイル名格納用
        public string m_strEditString;		//編集文字列
        public bool		m_bEditDocumentCounter;	//編集文字列ドキュメントカウンタ
        public bool		m_bEditPageCounter;		//編集文字列ページカウンタ

        /// <summary>
        /// Gives every field a value, so a new schema is fully defined without further calls. A
        /// counter that is never configured starts at 1 with a one-digit minimum.
        /// </summary>
        public CNameSchemaCli()
		{
            m_nIdxDocCounter        = -1;
            m_nIdxSepFolder		    = -1;
            m_nIdxStr1              = -1;
            m_nIdxStr2              = -1;
            m_nIdxStr3              = -1;
            m_nIdxStr4              = -1;
            m_nIdxDateTime          = -1;
            m_nIdxPageCounter       = -1;
            m_nIdxSeparator         = -1;
            m_nIdxRecognizeBarcode  = -1;
            m_nIdxZoneOcr           = -1;
            m_nIdxStreamCounter		= -1;
		    m_nIdxPageSide			= -1;
		    m_nIdxEditString		= -1;
		    // Both counters share the same defaults of start 1 and minimum 1. Only their
		    // auto-update, imprinter and digit-fix flags differ by name, and all of those start
		    // off.
		    m_iDcStartingValue      = 1;
            m_iDcMinDigit           = 1;
		    m_bDcStartingValueAutoUpdate = false;
		    m_iPcStartingValue      = 1;
		    m_iPcMinDigit           = 1;
		    m_bPcStartingValueAutoUpdate = false;
		    m_bPcLinkingImprinter      = false;
		    m_bPcStartingValueDigitsFix = false;
		    m_nDtFormat             = 0;
		    m_nDtSeparator          = 0;
		    m_bDtAddTime            = false;
		    // Only the first string defaults to "image". Strings 2 to 4 get numbered placeholders,
		    // and the file name and edit string start empty rather than null.
		    m_strStr1               = "image";
		    m_strStr2               = "string2";
		    m_strStr3               = "string3";
		    m_strStr4               = "string4";
		    m_strFileName           = "";	
        	m_strEditString			= "";
        	m_bEditDocumentCounter	= false;
        	m_bEditPageCounter		= false;
		}
		
		/// <summary>
		/// Static and shared by all instances. Its 14 matches the count of m_nIdx fields only
		/// because both are kept in step by hand.
		/// </summary>
		public static int SCHEMA_KIND_NUM = 14;
	};
}
