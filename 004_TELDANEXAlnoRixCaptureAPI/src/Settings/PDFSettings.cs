namespace TELDANEX.AlnoRix.Capture.API.Settings
{
    /// <summary>
    /// PDF設定情報
    /// </summary>
    public class PDFSettings
    {
        /// <summary>
        /// PDF画像品質
        /// </summary>
        public short PDFImageQuality { get; set; }

        /// <summary>
        /// ドキュメントを開くパスワード定型設定使用有無
        /// </summary>
        public bool DoPDFUseFixedPassword { get; set; }
        /// <summary>
        /// ドキュメントを開くパスワード
        /// </summary>
        public string PDFDocumentOpenPassword { get; set; }
        /// <summary>
        /// カラー高圧縮設定
        /// </summary>
        public bool DoPDFColorHighCompression { get; set; }
        /// <summary>
        /// 先頭ページのみを対象とする設定
        /// </summary>
        public bool DoPDFConvertOnlyFirstPage { get; set; }
        /// <summary>
        /// ドキュメントを開くパスワードを設定する設定
        /// </summary>
        public bool DoPDFAddDocumentOpenPassword { get; set; }
        /// <summary>
        /// 全文検索PDF変換に変更する設定
        /// </summary>
        public bool DoPDFConvertIntoSearchable { get; set; }

        /// <summary>
        /// 全文検索PDF OCR言語設定
        /// </summary>
        public int PDFLanguage { get; set; }
    }
}
