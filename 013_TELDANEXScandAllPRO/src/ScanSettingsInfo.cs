/*
 * Holds scan settings as settable properties: the paper supply type and selection, a carrier sheet
 * value and a list of PixelTypeInfo entries. The constructor gives every field a starting value,
 * so a new instance has no null members until a setter is passed null.
 */
using System;
using System.Collections.Generic;

namespace TELDANEX.ScandAllPRO
{
	/// <summary>
	/// スキャン設定情報を保持します。
	/// </summary>
	public class ScanSettingsInfo
	{
		/// <summary>
		/// 給紙タイプ情報
		/// </summary>
		private BatchProfile.PAPER_SUPPLY_KIND paperSupplyType;
		/// <summary>
		/// 給紙選択情報
		/// </summary>
		private BatchProfile.PAPER_SUPPLY_KIND paperSupplyValue;

		///<summary>
		///キャリアシート情報
		///</summary>
		private string carrierSheetValue;

        /// <summary>
        /// ピクセルタイプ情報リスト
        /// </summary>
        private List<PixelTypeInfo> pixelTypeInfoList;

        /// <summary>
        /// ピクセルタイプ情報リストを取得・設定します。
        /// </summary>
        public List<PixelTypeInfo> PixelTypeInfoList
        {
            // Returns the stored list itself, so adding to it changes this object's settings; the
            // setter may replace it, even with null.
            get { return pixelTypeInfoList; }
            set { pixelTypeInfoList = value; }
        }

		/// <summary>
		/// 給紙タイプ情報を取得・設定します。
		/// </summary>
		public BatchProfile.PAPER_SUPPLY_KIND PaperSupplyType
		{
			get { return paperSupplyType; }
			set { paperSupplyType = value; }
		}

		/// <summary>
		/// 給紙選択情報を取得・設定します。
		/// </summary>
		public BatchProfile.PAPER_SUPPLY_KIND PaperSupplyValue
		{
			get { return paperSupplyValue; }
			set { paperSupplyValue = value; }
		}

		/// <summary>
		/// キャリアシート情報を取得・設定します。
		/// </summary>
		public string CarrierSheetValue
		{
			get { return carrierSheetValue; }
			set { carrierSheetValue = value; }
		}

		/// <summary>
		/// ScanSettingsInfoのインスタンスを生成します。
		/// </summary>
		public ScanSettingsInfo()
		{
            this.pixelTypeInfoList = new List<PixelTypeInfo>();
			// Both paper supply fields start as NONE and the carrier sheet value as an empty
			// string, not null.
			this.paperSupplyType = BatchProfile.PAPER_SUPPLY_KIND.NONE;
			this.paperSupplyValue = BatchProfile.PAPER_SUPPLY_KIND.NONE;
			this.carrierSheetValue = String.Empty;
		}
	}
}
