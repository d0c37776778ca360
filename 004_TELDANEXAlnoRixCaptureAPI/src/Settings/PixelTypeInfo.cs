/*
 * Describes one colour kind for scanning: the kind itself, a list of resolutions and a list of
 * colour values. The constructor gives a new instance empty lists instead of null and sets the
 * kind to BIN until a caller assigns another.
 */
using System.Collections.Generic;

namespace TELDANEX.AlnoRix.Capture.API.Settings
{
	/// <summary>
	/// カラー種別情報
	/// </summary>
    public class PixelTypeInfo
    {
		/// <summary>
		/// 解像度一覧
		/// </summary>
        public List<ProfileSettings.PAPER_RESOLUTION_KIND> PaperResolutionList
        {
            get;
            set;
        }

		/// <summary>
		/// カラー種別
		/// </summary>
        public ProfileSettings.PIXEL_TYPE_KIND PixelTypeKind
        {
            get;
            set;
        }
		
		/// <summary>
		/// カラー値リスト
		/// </summary>
        public List<ProfileSettings.PIXEL_TYPE_KIND> PixelTypeValueList
        {
            get;
            set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PixelTypeInfo()
        {
            this.PaperResolutionList = new List<ProfileSettings.PAPER_RESOLUTION_KIND>();
            this.PixelTypeValueList = new List<ProfileSettings.PIXEL_TYPE_KIND>();
            this.PixelTypeKind = ProfileSettings.PIXEL_TYPE_KIND.BIN;
        }
    }
}
