using System.Runtime.Serialization;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
	/// <summary>
	/// PageInfo
	/// </summary>
	[ServiceContract]
	public class PageInfo
	{
		/// <summary>
		/// markState
		/// </summary>
		[DataContract(Name = "MARK_STATE")]
		public enum MARK_STATE
		{
			/// <summary>
			/// none
			/// </summary>
			[EnumMember]
			NONE = 0x00000000,

			/// <summary>
			/// multiFeed
			/// </summary>
			[EnumMember]
			MULTIFEED = 0x00000001,

			/// <summary>
			/// autoImage
			/// </summary>
			[EnumMember]
			AUTOIMAGE = 0x00000002,

			/// <summary>
			/// user
			/// </summary>
			[EnumMember]
			USER = 0x00000004,

			/// <summary>
			/// blankPage
			/// </summary>
			[EnumMember]
			BLANKPAGE = 0x00000008,
		}

		/// <summary>
		/// pageSide
		/// </summary>
		[DataContract(Name = "PAGE_SIDE")]
		public enum PAGE_SIDE
		{
			/// <summary>
			/// frontSide
			/// </summary>
			[EnumMember]
			FRONT_SIDE = 0,

			/// <summary>
			/// backSide
			/// </summary>
			[EnumMember]
			BACK_SIDE = 1,
		}

		/// <summary>
		/// orentation
		/// </summary>
		[DataContract(Name = "ORIENTATION")]
		public enum ORIENTATION
		{
			/// <summary>
			/// ORIENTATION_0
			/// </summary>
			[EnumMember]
			ORIENTATION_0 = 0,

			/// <summary>
			/// ORIENTATION_90
			/// </summary>
			[EnumMember]
			ORIENTATION_90 = 1,

			/// <summary>
			/// ORIENTATION_180
			/// </summary>
			[EnumMember]
			ORIENTATION_180 = 2,

			/// <summary>
			/// ORIENTATION_270
			/// </summary>
			[EnumMember]
			ORIENTATION_270 = 3,
		}

		/// <summary>
		/// filter kind
		/// </summary>
		[DataContract(Name = "FILTER_KIND")]
		public enum FILTER_KIND
		{
			/// <summary>
			/// no filter
			/// </summary>
			[EnumMember]
			OFF,

			/// <summary>
			/// multifeed
			/// </summary>
			[EnumMember]
			MULTIFEED,

			/// <summary>
			/// AIQC
			/// </summary>
			[EnumMember]
			AIQC,

			/// <summary>
			/// blank page
			/// </summary>
			[EnumMember]
			BLANK,

			/// <summary>
			/// mark-sheet.
			/// </summary>
			[EnumMember]
			MARK,

			/// <summary>
			/// Unindexed page.
			/// </summary>
			[EnumMember]
			UNINDEXED,
		}

		/// <summary>
		/// pageIndex
		/// </summary>
		[DataMember]
		public int PageIndex { get; set; }

		/// <summary>
		/// ファイルパス
		/// </summary>
		[DataMember]
		public string FilePath { get; set; }

		/// <summary>
		/// separatorIndex
		/// </summary>
		[DataMember]
		public int SeparatorIndex { get; set; }

		/// <summary>
		/// markState
		/// </summary>
		[DataMember]
		public int MarkState { get; set; }

		/// <summary>
		/// stream count
		/// </summary>
		[DataMember]
		public int StreamCount { get; set; }

		/// <summary>
		/// page side
		/// </summary>
		[DataMember]
		public PAGE_SIDE PageSide { get; set; }

		/// <summary>
		/// width of a page
		/// </summary>
		[DataMember]
		public int Width { get; set; }

		/// <summary>
		/// height of a page
		/// </summary>
		[DataMember]
		public int Height { get; set; }

		/// <summary>
		/// resolution X
		/// </summary>
		[DataMember]
		public int ResolutionX { get; set; }

		/// <summary>
		/// Resolution Y
		/// </summary>
		[DataMember]
		public int ResolutionY { get; set; }

		/// <summary>
		/// grayscale or monochrome
		/// </summary>
		[DataMember]
		public int BitCount { get; set; }

		/// <summary>
		/// orientation
		/// </summary>
		[DataMember]
		public ORIENTATION Orientation { get; set; }

		/// <summary>
		/// temp file path
		/// </summary>
		[DataMember]
		public string TempFilePath { get; set; }
		/// <summary>
		/// batchSeparatorIndex
		/// </summary>
		[DataMember]
		public int BatchSeparatorIndex { get; set; }

		/// <summary>
		/// Filter Kind.
		/// </summary>
		[DataMember]
		public FILTER_KIND Filter { get; set; }

		/// <summary>
		/// Filtered?.
		/// </summary>
		[DataMember]
		public bool Filtered { get; set; }

        /// <summary>
        /// tempThumbnailFilePath
        /// </summary>
        [DataMember]
        public string TempThumbnailFilePath { get; set; }
	}
}
