/*
 * Holds one short index slot for each kind of indexing item (page counts and positions, date,
 * machine and user names, file and folder names, scanner and image data, barcode and OCR results,
 * separator marks), plus four text fields. The constructor sets every short slot to -1 and gives
 * each text field placeholder text. A slot still at -1 can therefore be told apart from any zero
 * or positive value written later. INDEX_KIND_NUM equals the number of short fields declared here,
 * 29.
 */
namespace TELDANEX.ScandAllPRO
{
    public class CIndexingInfoItem
    {
        /// <summary>
        /// Every short field in this class starts at -1, including m_nldxDisPlayPageNo, which is
        /// declared after the strings.
        /// </summary>
        public short    m_nldxJobSepNo;                     //ジョブ分離番号
        public short    m_nldxNumPage;                      //バッチページ数
        public short    m_nldxPageInDocument;               //ドキュメント内のページ数
        public short    m_nldxPageCounter;                  //読み取り順番(スキャン順)
        public short    m_nldxActualPageNumber;             //入力用トレイ上ページ位置
        public short    m_nldxDateAndTime;                  //日時
        public short    m_nldxComputerName;                 //コンピュータ名
        public short    m_nldxUserName;                     //ユーザー名
        public short    m_nldxFullFilePath;                 //ファイルフルパス名
        public short    m_nldxFileName;                     //ファイル名
        public short    m_nldxFolderName;                   //フォルダ名
        public short    m_nldxBatchFolderName;              //バッチフォルダ名
        public short    m_nldxBatchProfileName;             //バッチプロファイル名
        public short    m_nldxScannerName;                  //スキャナ名
        public short    m_nldxResolution;                   //解像度
        public short    m_nldxWidth;                        //画像の横幅(単位：ピクセル)
        public short    m_nldxHeight;                       //画像の縦幅(単位：ピクセル)
        public short    m_nldxPixelType;                    //カラー(インデックスからは取得できないので着色)
        public short    m_nldxBarcode;                      //読み取ったバーコード番号
        public short    m_nldxBarcodeType;                  //読み取ったバーコードの形式
        public short    m_nldxZoneOcr;                      //読み取ったゾーンOCRデータ
        public short    m_nldxMarkUser;                     //分離用紙(ユーザー)
        public short    m_nldxMarkMultifeed;                //分離用紙(マルチ搬送)
        public short    m_nldxMarkAIQC;                     //分離用紙(大量情報)
        public short    m_nldxString1;                      //文字列1(すべて保存時など状況により変化)
        public short    m_nldxString2;                      //文字列2(すべて保存時など状況により変化)
        public short    m_nldxString3;                      //文字列3(すべて保存時など状況により変化)
        public short    m_nldxString4;                      //文字列4(すべて保存時など状況により変化)
        /// <summary>
        /// Unlike the short slots, these four hold text. They start as non-empty placeholders
        /// rather than null or empty, so code that reads them before they are assigned gets that
        /// placeholder.
        /// </summary>
        public string   m_strldxString1;                    //文字列1(取得データを格納)
        public string   m_strldxString2;                    //文字列2(取得データを格納)
        public string   m_strldxString3;                    //文字列3(取得データを格納)
        public string   m_strldxString4;                    //文字列4(取得データを格納)
        public short    m_nldxDisPlayPageNo;                //ファイル名の擬似表示処理用ページ番号

        /// <summary>
        /// Assigns every field explicitly. A field added to the class but left out here would start
        /// at 0 (short) or null (string) instead of -1 or a placeholder, and a 0 cannot be told
        /// apart from a real index of 0.
        /// </summary>
        public CIndexingInfoItem()
        {
            m_nldxJobSepNo       	   = -1;
	        m_nldxNumPage        	   = -1;
	        m_nldxPageInDocument 	   = -1;
            m_nldxPageCounter    	   = -1;
	        m_nldxActualPageNumber     = -1;
            m_nldxDateAndTime    	   = -1;
            m_nldxComputerName   	   = -1;
            m_nldxUserName       	   = -1;
            m_nldxFullFilePath   	   = -1;
            m_nldxFileName       	   = -1;
            m_nldxFolderName     	   = -1;
            m_nldxBatchFolderName 	   = -1;
            m_nldxBatchProfileName 	   = -1;
            m_nldxScannerName    	   = -1;
            m_nldxResolution     	   = -1;
            m_nldxWidth          	   = -1;
            m_nldxHeight         	   = -1;
            m_nldxPixelType      	   = -1;
            m_nldxBarcode        	   = -1;
            m_nldxBarcodeType    	   = -1;
            m_nldxZoneOcr        	   = -1;
            m_nldxMarkUser       	   = -1;
            m_nldxMarkMultifeed  	   = -1;
            m_nldxMarkAIQC       	   = -1;
            m_nldxString1        	   = -1;
            m_nldxString2        	   = -1;
            m_nldxString3        	   = -1;
            m_nldxString4        	   = -1;
            // The placeholders are numbered 1 to 4 to match the field names, so none of these
            // strings is null right after construction.
            m_strldxString1      	   = "string1";
            m_strldxString2      	   = "string2";
            m_strldxString3      	   = "string3";
            m_strldxString4      	   = "string4";	
            m_nldxDisPlayPageNo     = -1;    		
        }
        /// <summary>
        /// A static int shared by all instances, holding 29, the count of short fields above.
        /// Nothing in the code ties it to the field list, so adding or removing a short slot leaves
        /// it wrong until it is edited as well.
        /// </summary>
        public static int INDEX_KIND_NUM = 29;
    };
}
