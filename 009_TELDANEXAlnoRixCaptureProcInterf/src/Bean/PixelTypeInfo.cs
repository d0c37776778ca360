using System.Runtime.Serialization;
using System.Collections.Generic;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
	/// <summary>
	/// PixelTypeInfo class
	/// </summary>
	[DataContract]
	public class PixelTypeInfo
	{
		/// <summary>
		/// PixcelTypeKind
		/// </summary>
		[DataMember]
		public DocumentTypeBean.PIXEL_TYPE_KIND PixcelTypeKind { get; set; }

		/// <summary>
		/// OutPutFileInfoList
		/// </summary>
		[DataMember]
		public List<DocumentTypeBean.PIXEL_TYPE_KIND> OutPutFileInfoList { get; set; }

		/// <summary>
		/// PixelTypeInfo class constructor
		/// </summary>
		/// <param name="pixelTypeKind">pixelTypeKind</param>
		/// <param name="outPutFileInfoList">outPutFileInfoList</param>
		public PixelTypeInfo(DocumentTypeBean.PIXEL_TYPE_KIND pixelTypeKind, List<DocumentTypeBean.PIXEL_TYPE_KIND> outPutFileInfoList)
		{
			// The list is stored as given, not copied, so later changes by the caller show through
			// this instance.
			PixcelTypeKind = pixelTypeKind;
			// A null list is accepted here and is left null.
			OutPutFileInfoList = outPutFileInfoList;
		}

		/// <summary>
		/// PixelTypeInfo class constructor
		/// </summary>
		public PixelTypeInfo()
		{
		}
	}
}
