/*
 * Holds what is known about one scanned page: its index and file paths, the separator page it
 * belongs to, its mark state, barcode and zone OCR text, stream counter, side, and image size,
 * resolution, bit depth and orientation. The constructor sets both indexes to -1, the stream
 * counter to 1 and the side to "F". Every other number starts at 0, and every other string starts
 * empty rather than null.
 */
namespace TELDANEX.ScandAllPRO
{
    public class CPageInfo
    {
        public int      m_iPageIndex;       //ページインデックス番号
        public string   m_strFilePath;      //ファイルパス
        public int      m_iSeparatorIndex;  //分離ページインデックス番号
        public int      m_iMarkState;       //マーク状態
        public string   m_strBarcodeString; //バーコード認識文字列
        public string   m_strZoneocrString; //ゾーンOCR認識文字列
        public int      m_iStreamCounter;	//ストリームカウンプ格納用
        public string   m_strPageSide;		//ページ表裏格納用
        public string   m_strTempFilePath;  //テンポラリパス格納用
        public int      m_iWidth;           //画像の横幅
        public int      m_iHeight;          //画像の縦幅
        public int      m_iResolutionX;     //横解像度
        public int      m_iResolutionY;     //縦解像度
        public int      m_iBitCount;        //色深度
        public int      m_iOrientation;     //回転方向
        public string   m_strSeparatorString;	//文書分離用紙文字列

        public CPageInfo()
        {
            // The page and separator indexes are the only fields at -1, which keeps them apart
            // from the measurements that start at 0.
            m_iPageIndex		= -1;						// ページインデックス番号
            m_strFilePath		= "";						// ファイルパス
            m_iSeparatorIndex	= -1;						// 分離ページインデックス番号
            m_iMarkState		= 0; 						// マーク状態
            m_strBarcodeString	= "";						// バーコード認識文字列
            m_strZoneocrString	= ""; 						// ゾーンOCR認識文字列
            // Besides the two indexes, these are the only fields whose defaults are not 0 or
            // empty.
            m_iStreamCounter	= 1;						// ストリームカウンプ格納用
            m_strPageSide		= "F";						// ページ表裏格納用	
            m_strTempFilePath	= ""; 						// テンポラリパス格納用	
            m_iWidth			= 0; 						// 画像の横幅
            m_iHeight			= 0; 						// 画像の縦幅
            m_iResolutionX		= 0; 						// 横解像度
            m_iResolutionY		= 0; 						// 縦解像度
            m_iBitCount			= 0; 						// 色深度
            m_iOrientation		= 0; 						// 回転方向
            m_strSeparatorString= "";						// 文書分離用紙文字列	
        }
    };
}
