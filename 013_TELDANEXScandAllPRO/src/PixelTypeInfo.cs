/*
 * Pairs one pixel type kind with a list of pixel type values in settable properties;
 * ScanSettingsInfo holds a list of these entries.
 */
using System.Collections.Generic;

namespace TELDANEX.ScandAllPRO
{
    /// <summary>
    /// ピクセルタイプ出力情報を保持します。
    /// </summary>
    public class PixelTypeInfo
    {
        /// <summary>
        /// ピクセルタイプ情報
        /// </summary>
        private BatchProfile.PIXEL_TYPE_KIND pixelTypeKind;

        /// <summary>
        /// すべてのピクセルタイプの値を格納したリスト
        /// </summary>
        private List<BatchProfile.PIXEL_TYPE_KIND> pixelTypeValueList;

        /// <summary>
        /// ピクセルタイプ情報
        /// </summary>
        public BatchProfile.PIXEL_TYPE_KIND PixelTypeKind
        {
            get { return pixelTypeKind; }
            set { pixelTypeKind = value; }
        }

        /// <summary>
        /// すべてのピクセルタイプの値を格納したリスト
        /// </summary>
        public List<BatchProfile.PIXEL_TYPE_KIND> PixelTypeValueList
        {
            // The setter accepts any list, including null, and replaces the one made by the
            // constructor.
            get { return pixelTypeValueList; }
            set { pixelTypeValueList = value; }
        }

        /// <summary>
        /// PixelTypeInfoのインスタンスを生成します。
        /// </summary>
        public PixelTypeInfo()
        {
            // Starts as BIN with an empty, non-null list, so callers can add values without
            // creating the list first.
            this.pixelTypeKind = BatchProfile.PIXEL_TYPE_KIND.BIN;
            this.pixelTypeValueList = new List<BatchProfile.PIXEL_TYPE_KIND>();
        }
    }
}
