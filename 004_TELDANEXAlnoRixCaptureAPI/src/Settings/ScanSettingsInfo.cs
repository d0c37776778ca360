using System.Collections.Generic;

namespace TELDANEX.AlnoRix.Capture.API.Settings
{
	/// <summary>
	/// 読取設定情報
	/// </summary>
    public class ScanSettingsInfo
    {
		/// <summary>
		/// キャリアシート利用設定
		/// </summary>
        public string CarrierSheetValue
        {
            get;
            set;
        }
		
		/// <summary>
		/// ドライバプロファイルの説明
		/// </summary>
        public string DriverProfileDesc
        {
            get;
            set;
        }
		
		/// <summary>
		/// ドライバプロファイルの番号
		/// </summary>
        public int DriverProfileIndex
        {
            get;
            set;
        }

        /// <summary>
        /// 追加/上書きモード（追加:true / 上書き:false）
        /// </summary>
        public bool IsAddMode { get; set; }

        /// <summary>
        /// 連続スキャンモード
        /// </summary>
        public ProfileSettings.ContinueScanMode DriverContinueScanMode
        {
            get;
            set;
        }
		
		/// <summary>
		/// ドライバページ分割モード
		/// </summary>
        public bool IsDriverDivideMode
        {
            get;
            set;
        }
		
		/// <summary>
		/// 原稿サイズ
		/// </summary>
        public ProfileSettings.PAPER_SIZE_KIND PaperSize
        {
            get;
            set;
        }
		
		/// <summary>
		/// 送り種別
		/// </summary>
        public ProfileSettings.PAPER_SUPPLY_KIND PaperSupplyType
        {
            get;
            set;
        }
		
		/// <summary>
		/// 送り種別値
		/// </summary>
        public ProfileSettings.PAPER_SUPPLY_KIND PaperSupplyValue
        {
            get;
            set;
        }
		
		/// <summary>
		/// カラー種別情報リスト
		/// </summary>
        public List<PixelTypeInfo> PixelTypeInfoList
        {
            get;
            set;
        }
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
        public ScanSettingsInfo()
        {
            // Starts as an empty list so callers can add colour type entries without checking for
            // null. The other properties keep their language defaults: null for the strings, zero
            // for the numbers, false for the flags and the zero value of each enum.
            PixelTypeInfoList = new List<PixelTypeInfo>();
        }
    }
}
