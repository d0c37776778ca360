/*
 * Holds the barcode-detection settings as a data contract: an m_bAreaSelected flag, one on/off
 * flag per barcode symbology, and a DetectRange in BarcodeSepRange. The default constructor sets
 * the starting selection. The second constructor copies another instance member by member, so the
 * copy can be changed without touching the source.
 */
namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    #region "using ステートメント"
    using System.Runtime.Serialization;
    #endregion
    /// <summary>
    ///  Barcodeの属性
    /// </summary>
    [DataContractAttribute()]
    public class BarCode
    {
        #region "プロパティ"
        /// <summary>
        /// 領域指定フラグ
        /// </summary>
        [DataMemberAttribute()]
        public bool m_bAreaSelected
        {
            // The class is serialized through DataContractSerializer, which does not run a
            // constructor when it reads data back, so any member missing from the data comes back
            // as false or null rather than as the defaults set below.
            set;
            get;
        }
        /// <summary>
        /// BarcodeTypeCodabar
        /// </summary>
        [DataMemberAttribute()]
        public bool IsBarcodeTypeCodabar
        {
            set;
            get;
        }
        /// <summary>
        /// BarcodeTypeCode128
        /// </summary>
        [DataMemberAttribute()]
        public bool IsBarcodeTypeCode128
        {
            set;
            get;
        }
        /// <summary>
        /// BarcodeTypeCode39
        /// </summary>
        [DataMemberAttribute()]
        public bool IsBarcodeTypeCode39
        {
            set;
            get;
        }
        /// <summary>
        /// BarcodeTypeITF
        /// </summary>
        [DataMemberAttribute()]
        public bool IsBarcodeTypeITF
        {
            set;
            get;
        }
        /// <summary>
        /// BarcodeTypeUpcEanJan
        /// </summary>
        [DataMemberAttribute()]
        public bool IsBarcodeTypeUpcEanJan
        {
            set;
            get;
        }
        /// <summary>
        /// BarcodeTypePDF417
        /// </summary>
        [DataMemberAttribute()]
        public bool IsBarcodeTypePDF417
        {
            set;
            get;
        }
        /// <summary>
        /// BarcodeTypeQRCode
        /// </summary>
        [DataMemberAttribute()]
        public bool IsBarcodeTypeQRCode
        {
            set;
            get;
        }
        /// <summary>
        /// BarcodeTypeDataMatrix
        /// </summary>
        [DataMemberAttribute()]
        public bool IsBarcodeTypeDataMatrix
        {
            set;
            get;
        }
        /// <summary>
        /// BarcodeTypeAztecCode
        /// </summary>
        [DataMemberAttribute()]
        public bool IsBarcodeTypeAztecCode
        {
            set;
            get;
        }
        /// <summary>
        /// Barcode範囲検出レンジ
        /// </summary>
        [DataMemberAttribute()]
        public DetectRange BarcodeSepRange
        {
            set;
            get;
        }

        #endregion

        #region "メソッド(public)"

        /// <summary>
        ///  BarCodeのデフォルトコンストラクタ
        /// </summary>
        public BarCode()
        {
            // Defaults: Codabar, Code 128, Code 39, ITF and UPC/EAN/JAN are switched on, while
            // PDF417, QR Code, Data Matrix and Aztec start switched off until a caller enables
            // them.
            m_bAreaSelected = false;
            this.IsBarcodeTypeCodabar = true;
            this.IsBarcodeTypeCode128 = true;
            this.IsBarcodeTypeCode39 = true;
            this.IsBarcodeTypeITF = true;
            this.IsBarcodeTypeUpcEanJan = true;
            this.IsBarcodeTypePDF417 = false;
            this.IsBarcodeTypeQRCode = false;
            this.IsBarcodeTypeDataMatrix = false;
            this.IsBarcodeTypeAztecCode = false;
            // A fresh DetectRange is created here, so BarcodeSepRange is never null right after
            // default construction.
            this.BarcodeSepRange = new DetectRange();
        }

        /// <summary>
        ///  One instance deep copy
        /// </summary>
        /// <param name="barcode">Barcode object</param>
        public BarCode(BarCode barcode)
        {
            // The source must not be null, because its members are read directly; every bool is a
            // value type and is copied as is.
            m_bAreaSelected = barcode.m_bAreaSelected;
            this.IsBarcodeTypeCodabar = barcode.IsBarcodeTypeCodabar;
            this.IsBarcodeTypeCode128 = barcode.IsBarcodeTypeCode128;
            this.IsBarcodeTypeCode39 = barcode.IsBarcodeTypeCode39;
            this.IsBarcodeTypeITF = barcode.IsBarcodeTypeITF;
            this.IsBarcodeTypeUpcEanJan = barcode.IsBarcodeTypeUpcEanJan;
            this.IsBarcodeTypePDF417 = barcode.IsBarcodeTypePDF417;
            this.IsBarcodeTypeQRCode = barcode.IsBarcodeTypeQRCode;
            this.IsBarcodeTypeDataMatrix = barcode.IsBarcodeTypeDataMatrix;
            this.IsBarcodeTypeAztecCode = barcode.IsBarcodeTypeAztecCode;
            // A new DetectRange is built from the source's, so the copy never holds the same
            // DetectRange instance as the source; a null range in the source stays null in the
            // copy.
            this.BarcodeSepRange = barcode.BarcodeSepRange != null?new DetectRange(barcode.BarcodeSepRange):null;
        }
        #endregion
    }
}
