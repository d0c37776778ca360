/*
 * Holds release settings as a data contract: pixel-type entries, carrier sheet value, divide mode
 * and two paper supply kinds. The default constructor yields an empty entry list and NONE supply
 * kinds, and the copy constructor rebuilds every entry and its output list, so changes to a copy's
 * lists leave the source untouched.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
	/// <summary>
	/// ReleaseSettingsInfo class
	/// </summary>
	[DataContract]
	public class ReleaseSettingsInfo
	{
		/// <summary>
		/// ReleaseSettingsInfoList
		/// </summary>
		[DataMember]
		public List<PixelTypeInfo> ReleaseSettingsInfoList { get; set; }

		/// <summary>
		/// CarrierSheetValue
		/// </summary>
		[DataMember]
		public string CarrierSheetValue { get; set; }

		/// <summary>
		/// IsDivideMode
		/// </summary>
		[DataMember]
		public bool IsDivideMode { get; set; }

		/// <summary>
		/// PaperSupplyType
		/// </summary>
		[DataMember]
		public DocumentTypeBean.PAPER_SUPPLY_KIND PaperSupplyType { get; set; }

		/// <summary>
		/// PaperSupplyValue
		/// </summary>
		[DataMember]
		public DocumentTypeBean.PAPER_SUPPLY_KIND PaperSupplyValue { get; set; }

		/// <summary>
		/// ReleaseSettingsInfo class constructor
		/// </summary>
		public ReleaseSettingsInfo()
		{
			// An empty list, not null, lets a default-built instance be passed to the copy
			// constructor, whose loop walks this list.
			ReleaseSettingsInfoList = new List<PixelTypeInfo>();
			CarrierSheetValue = string.Empty;
			IsDivideMode = false;
			PaperSupplyType = DocumentTypeBean.PAPER_SUPPLY_KIND.NONE;
			PaperSupplyValue = DocumentTypeBean.PAPER_SUPPLY_KIND.NONE;
		}

		/// <summary>
		/// ReleaseSettingsInfo class constructor
		/// </summary>
		/// <param name="previousReleaseSettingsInfo">ReleaseSettingsInfo class instance</param>
		public ReleaseSettingsInfo(ReleaseSettingsInfo previousReleaseSettingsInfo)
		{
			// The source must be non-null, and so must its list and each entry's output list, or
			// the loops below throw.
			CarrierSheetValue = previousReleaseSettingsInfo.CarrierSheetValue;
			IsDivideMode = previousReleaseSettingsInfo.IsDivideMode;
			PaperSupplyType = previousReleaseSettingsInfo.PaperSupplyType;
			PaperSupplyValue = previousReleaseSettingsInfo.PaperSupplyValue;
			// A new list, so adding to or removing from the copy never changes the source.
			ReleaseSettingsInfoList = new List<PixelTypeInfo>();
			PixelTypeInfo tmpPixelTypeInfo;
			foreach (PixelTypeInfo tInfo in previousReleaseSettingsInfo.ReleaseSettingsInfoList)
			{
				tmpPixelTypeInfo = new PixelTypeInfo();
				tmpPixelTypeInfo.PixcelTypeKind = tInfo.PixcelTypeKind;
				tmpPixelTypeInfo.OutPutFileInfoList = new List<DocumentTypeBean.PIXEL_TYPE_KIND>();
				// Enum values are copied one by one into a fresh list, so the copy shares no list
				// with the source entry.
				foreach (DocumentTypeBean.PIXEL_TYPE_KIND kind in tInfo.OutPutFileInfoList)
				{
					tmpPixelTypeInfo.OutPutFileInfoList.Add(kind);
				}

				ReleaseSettingsInfoList.Add(tmpPixelTypeInfo);
			}
		}
	}
}
