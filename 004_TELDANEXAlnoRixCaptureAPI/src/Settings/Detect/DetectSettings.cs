/*
 * Holds on/off switches for nine barcode types and folds them into one integer bit mask. It also
 * declares an OCR settings type that shares the same base. Callers set the Is… properties in any
 * order, then call GetDetectedBarcodeType, which ORs a fixed mask for each enabled type. The mask
 * is rebuilt on every call, so changes to the flags show up on the next call.
 */
namespace TELDANEX.AlnoRix.Capture.API.Settings.Detect
{
    public class BarcodeSettings : DetectBaseSettings
    {
        /// <summary>
        /// All nine flags start false, so a new instance returns 0 from GetDetectedBarcodeType
        /// until some property is set to true.
        /// </summary>
        private bool barcodeTypeCodabar;
        private bool barcodeTypeCode128;
        private bool barcodeTypeCode39;
        private bool barcodeTypeITF;
        private bool barcodeTypeUpcEanJan;
        private bool barcodeTypePDF417;
        private bool barcodeTypeQRCode;
        private bool barcodeTypeDataMatrix;
        private bool barcodeTypeAztecCode;

        public bool IsBarcodeTypeCodabar
        {
            get
            {
                return this.barcodeTypeCodabar;
            }
            set
            {
                this.barcodeTypeCodabar = value;
            }
        }

        public bool IsBarcodeTypeCode128
        {
            get
            {
                return this.barcodeTypeCode128;
            }
            set
            {
                this.barcodeTypeCode128 = value;
            }
        }

        public bool IsBarcodeTypeCode39
        {
            get
            {
                return this.barcodeTypeCode39;
            }
            set
            {
                this.barcodeTypeCode39 = value;
            }
        }

        public bool IsBarcodeTypeITF
        {
            get
            {
                return this.barcodeTypeITF;
            }
            set
            {
                this.barcodeTypeITF = value;
            }
        }

        public bool IsBarcodeTypeUpcEanJan
        {
            get
            {
                return this.barcodeTypeUpcEanJan;
            }
            set
            {
                this.barcodeTypeUpcEanJan = value;
            }
        }

        public bool IsBarcodeTypePDF417
        {
            get
            {
                return this.barcodeTypePDF417;
            }
            set
            {
                this.barcodeTypePDF417 = value;
            }
        }

        public bool IsBarcodeTypeQRCode
        {
            get
            {
                return this.barcodeTypeQRCode;
            }
            set
            {
                this.barcodeTypeQRCode = value;
            }
        }

        public bool IsBarcodeTypeDataMatrix
        {
            get
            {
                return this.barcodeTypeDataMatrix;
            }
            set
            {
                this.barcodeTypeDataMatrix = value;
            }
        }

        public bool IsBarcodeTypeAztecCode
        {
            get
            {
                return this.barcodeTypeAztecCode;
            }
            set
            {
                this.barcodeTypeAztecCode = value;
            }
        }

        /// <summary>
        /// Barcodeの設定情報
        /// </summary>
        public BarcodeSettings()
        {
        }

        /// <summary>
        /// バーコードタイプの設定情報をすべて取得して、ビット値にまとめる
        /// </summary>
        /// <returns>バーコードタイプの設定情報をすべてビット値にまとめた整数</returns>
        public int GetDetectedBarcodeType()
        {
            // The mask starts empty and each step below only adds bits, never clears them, so the
            // order of the steps does not change the result.
            int barcodetypebin = 0;

            // When the flag is false, the value ORed in is the current mask itself, which leaves
            // it unchanged. When true, 0x1b0 sets four bits at once: 0x100, 0x80, 0x20 and 0x10.
            barcodetypebin |= this.IsBarcodeTypeUpcEanJan ? 0x1b0 : barcodetypebin |= 0; // UPC/EAN/JAN
            barcodetypebin |= this.IsBarcodeTypeCode39 ? 0x2 : barcodetypebin |= 0; //code39
            // This mask sets two bits, 0x20000000 and 0x4, so enabling Code 128 alone returns
            // 536870916.
            barcodetypebin |= this.IsBarcodeTypeCode128 ? 0x20000004 : barcodetypebin |= 0; // Code 128
            barcodetypebin |= this.IsBarcodeTypeCodabar ? 0x8 : barcodetypebin |= 0; //codabar
            barcodetypebin |= this.IsBarcodeTypeITF ? 0x1 : barcodetypebin |= 0; // ITF 
            barcodetypebin |= this.IsBarcodeTypePDF417 ? 0x800 : barcodetypebin |= 0; //PDF417
            // 0x40000000 is bit 30, the highest bit used by any mask here, so the sign bit is
            // never set and the result is never negative.
            barcodetypebin |= this.IsBarcodeTypeQRCode ? 0x40000000 : barcodetypebin |= 0; //QR Code
            barcodetypebin |= this.IsBarcodeTypeDataMatrix ? 0x200000 : barcodetypebin |= 0; // Data Matrix
            barcodetypebin |= this.IsBarcodeTypeAztecCode ? 0x20000 : barcodetypebin |= 0; // Aztec
            // For example, with only UPC/EAN/JAN and Code39 enabled, the result is 0x1b0 | 0x2 =
            // 0x1b2, which is 434.
            return barcodetypebin;
        }
    }

    /// <summary>
    /// Declares no members of its own, so all of its settings come from DetectBaseSettings.
    /// </summary>
    public class OCRSettings : DetectBaseSettings
    {
        /// <summary>
        /// OCRの設定情報
        /// </summary>
        public OCRSettings()
        {
        }

    }


}
