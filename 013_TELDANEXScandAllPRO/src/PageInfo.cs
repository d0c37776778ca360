/*
 * Holds the details of one scanned page, copied value by value from a CPageInfo, and fetches that
 * page's image through the BatchProfile linked to it. The constructor leaves that link null, so
 * SetBatchProfile must be called before GetImageData or either public GetImageThumbnail overload,
 * or they throw a ScandAllPROException. Both image paths rethrow a ScandAllPROException as it is
 * and wrap any other exception as FAILED_GET_IMAGE. Fetching a thumbnail also overwrites Width,
 * Height, ResolutionX, ResolutionY and BitCount with the values the BatchProfile reports.
 */
using System;
using System.Drawing;

namespace TELDANEX.ScandAllPRO
{
	/// <summary>
	/// 取り出したページ情報を格納するクラスです。
	/// </summary>
	public class PageInfo
	{
		/// <summary>
		/// Values kept by MarkState; MARK_SET_AUTOIMAGE is 2 and MARK_SET_USER is set to 4, so 3
		/// has no name here.
		/// </summary>
		public enum MARK_STATE : short
		{   
			MARK_SET_NON = 0,
			MARK_SET_MULTIFEED,
			MARK_SET_AUTOIMAGE,
			MARK_SET_USER=4
		};

		/// <summary>
		/// The constructor casts an integer to this type, so the numbers 0 to 3 map to these
		/// members in order.
		/// </summary>
		public enum ORIENTATION : int
		{
		/*! @brief 補正なし
		*/
			ORIENTATION_0 = 0,

			/*! @brief 右回転補正
			*/
			ORIENTATION_90 = 1,

			/*! @brief 180度回転補正
			*/
			ORIENTATION_180 = 2,

			/*! @brief 左回転補正
			*/
			ORIENTATION_270 = 3,
		};

		/// <summary>
		/// Expected values of PageSide; the PageSide setter does not check a value against them.
		/// </summary>
		public const string PAGE_SIDE_FRONT = "F";
		public const string PAGE_SIDE_BACK = "B";

		/// <summary>
		/// 実行されたバッチプロファイル
		/// </summary>
		private BatchProfile execBatchProfile;
		/// <summary>
		/// ページ番号
		/// </summary>
		private int pageIndex;

		/// <summary>
		/// ページの画像データのパス
		/// </summary>
		private String filePath;

		/// <summary>
		/// セパレータ番号
		/// </summary>
		private int separatorIndex;

		/// <summary>
		/// Kept as int rather than MARK_STATE, and written only through the MarkState setter, which
		/// turns 3 into 1.
		/// </summary>
		private int markState;

		private string barcodeString;

		private string zoneOcrString;

		/// <summary>
		/// ストリーム番号
		/// </summary>
		private int streamCounter;

		/// <summary>
		/// 表裏割当
		/// </summary>
		private string pageSide;

		/// <summary>
		/// 一時保存画像データのパス
		/// </summary>
		private string tempFilePath;

		/// <summary>
		/// 幅
		/// </summary>
		private int width;

		/// <summary>
		/// 高さ
		/// </summary>
		private int height;

		/// <summary>
		/// X方向解像度
		/// </summary>
		private int resolutionX;

		/// <summary>
		/// Y方向解像度
		/// </summary>
		private int resolutionY;

		/// <summary>
		/// ビット数
		/// </summary>
		private int bitCount;

		private ORIENTATION orientation;

		string separatorString;

		/// <summary>
		/// CPageInfoからPageInfoを生成します。
		/// </summary>
		/// <param name="cpageInfo">ページ情報</param>
		internal PageInfo(CPageInfo cpageInfo)
		{
			// Each value is copied through its property setter, so the MarkState mapping of 3 to 1
			// also applies here.
			this.PageIndex = cpageInfo.m_iPageIndex;
			this.FilePath = cpageInfo.m_strFilePath;
			this.SeparatorIndex = cpageInfo.m_iSeparatorIndex;
			this.MarkState = cpageInfo.m_iMarkState;
			this.BarcodeString = cpageInfo.m_strBarcodeString;
			this.ZoneOcrString = cpageInfo.m_strZoneocrString;
			this.StreamCounter = cpageInfo.m_iStreamCounter;
			this.TempFilePath = cpageInfo.m_strTempFilePath;
			this.PageSide = cpageInfo.m_strPageSide;
			this.Width = cpageInfo.m_iWidth;
			this.Height = cpageInfo.m_iHeight;
			this.ResolutionX = cpageInfo.m_iResolutionX;
			this.ResolutionY = cpageInfo.m_iResolutionY;
			this.BitCount = cpageInfo.m_iBitCount;
			// The cast does not check range; an integer outside 0 to 3 is kept as an unnamed
			// ORIENTATION value.
			this.Orientation = (ORIENTATION)cpageInfo.m_iOrientation;
			this.SeparatorString = cpageInfo.m_strSeparatorString;
			// No BatchProfile is linked yet, so image requests throw
			// PAGE_NO_ASSOCIATE_BATCHPROFILE until SetBatchProfile supplies one.
			this.execBatchProfile = null;
		}

		/// <summary>
		/// ページ番号を取得・設定します。
		/// </summary>
		public int PageIndex
		{
			get { return this.pageIndex; }
			set { this.pageIndex = value; }
		}

		/// <summary>
		/// ページの画像データのパスを取得・設定します。
		/// </summary>
		public String FilePath
		{
			get { return this.filePath; }
			set { this.filePath = value; }
		}

		/// <summary>
		/// セパレータ番号を取得・設定します。
		/// </summary>
		public int SeparatorIndex
		{
			get { return this.separatorIndex; }
			set { this.separatorIndex = value; }
		}

		public int MarkState
		{
			get { return this.markState;}
			set 
			{
				// A raw 3 is stored as MARK_SET_MULTIFEED, so setting 3 reads back as 1; every
				// other value, including ones outside the enum, is stored unchanged.
				if (value == 3)
				{
					this.markState = (int)MARK_STATE.MARK_SET_MULTIFEED;
				}
				else
				{
					this.markState = value;
				}

			}
		}

		public string BarcodeString
		{
			get { return barcodeString; }
			set { barcodeString = value; }
		}
		public string ZoneOcrString
		{
			get { return zoneOcrString; }
			set { zoneOcrString = value; }
		}

		/// <summary>
		/// ストリーム番号
		/// </summary>
		public int StreamCounter
		{
			get { return this.streamCounter; }
			set { this.streamCounter = value; }
		}

		/// <summary>
		/// 表裏割当を取得・設定します。
		/// </summary>
		public string PageSide
		{
			get { return this.pageSide; }
			set { this.pageSide = value; }
		}

		/// <summary>
		/// 一時保存画像データのパスを取得・設定します。
		/// </summary>
		public string TempFilePath
		{
			get { return this.tempFilePath; }
			set { this.tempFilePath = value; }
		}

		/// <summary>
		/// 幅を取得・設定します。
		/// </summary>
		public int Width
		{
			get { return this.width; }
			set { this.width = value; }
		}

		/// <summary>
		/// 高さを取得・設定します。
		/// </summary>
		public int Height
		{
			get { return this.height; }
			set { this.height = value; }
		}

		/// <summary>
		/// X方向解像度を取得・設定します。
		/// </summary>
		public int ResolutionX
		{
			get { return this.resolutionX; }
			set { this.resolutionX = value; }
		}

		/// <summary>
		/// Y方向解像度を取得・設定します。
		/// </summary>
		public int ResolutionY
		{
			get { return this.resolutionY; }
			set { this.resolutionY = value; }
		}

		/// <summary>
		/// ビット数を取得・設定します。
		/// </summary>
		public int BitCount
		{
			get { return this.bitCount; }
			set { this.bitCount = value; }
		}

		public ORIENTATION Orientation
		{
			get { return this.orientation; }
			set { this.orientation = value; }
		}

		public string SeparatorString
		{
			get { return this.separatorString;	}
			set { this.separatorString = value; }
		}
		/// <summary>
		/// ページ情報に対し、オペレーションを実行したBatchProfileを関連づけます。
		/// </summary>
		/// <param name="batchProfile">実行されたバッチプロファイル</param>
		internal void SetBatchProfile(BatchProfile batchProfile)
		{
			// Replaces any earlier link; passing null makes the image methods throw again.
			this.execBatchProfile = batchProfile;
		}

		/// <summary>
		/// ページ画像を取得します。
		/// </summary>
		/// <exception cref="ScandAllPROException">
		/// 画像取得に失敗した場合。
		/// </exception>
		/// <returns>ページの画像を返します。</returns>
		public Bitmap GetImageData()
		{
			// ページ情報が実行されたBatchProfileを関連づけていない場合例外
			if (this.execBatchProfile == null)
			{
				throw new ScandAllPROException(ResourceUtil.ERRORCODE.PAGE_NO_ASSOCIATE_BATCHPROFILE);
			}

			try
			{
				// The image is looked up by PageIndex, so changing PageIndex after linking changes
				// which page is read.
				return this.execBatchProfile.GetImageData(this.PageIndex);
			}
			catch (ScandAllPROException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				// Any exception other than ScandAllPROException is wrapped with FAILED_GET_IMAGE,
				// and the original is passed along with it.
				throw new ScandAllPROException(ResourceUtil.ERRORCODE.FAILED_GET_IMAGE, ex);
			}
		}

		/// <summary>
		/// ページのサムネイル画像を取得します。
		/// </summary>
		/// <exception cref="ScandAllPROException">
		/// 画像取得に失敗した場合。
		/// </exception>
		/// <returns>ページのサムネイル画像を返します。</returns>
		private Bitmap GetImageThumbnail(bool isMonoColorDivide, int zoomFactorMono, int zoomFactorColor)
		{
			// ページ情報が実行されたBatchProfileを関連づけていない場合例外
			if (this.execBatchProfile == null)
			{
				throw new ScandAllPROException(ResourceUtil.ERRORCODE.PAGE_NO_ASSOCIATE_BATCHPROFILE);
			}

			try
			{
				// Each starts at zero and receives the page's measurement from the BatchProfile
				// through its ref argument.
				int width = 0, height = 0, resolutionX = 0, resolutionY = 0, bitCount = 0;
				Bitmap image = execBatchProfile.GetImageThumbnail(this.PageIndex, isMonoColorDivide,
					ref width, ref height, ref resolutionX, ref resolutionY, ref bitCount,
					zoomFactorMono, zoomFactorColor);
				// Reached only when the call returns without throwing, so after a failure the
				// stored size, resolution and bit count keep their earlier values.
				this.Width = width;
				this.Height = height;
				this.ResolutionX = resolutionX;
				this.ResolutionY = resolutionY;
				this.BitCount = bitCount;
				return image;
			}
			catch (ScandAllPROException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new ScandAllPROException(ResourceUtil.ERRORCODE.FAILED_GET_IMAGE, ex);
			}
		}

		public Bitmap GetImageThumbnail(int zoomFactorMono, int zoomFactorColor)
		{
			// Passes true for isMonoColorDivide, with separate zoom factors for mono and color.
			return GetImageThumbnail(true, zoomFactorMono, zoomFactorColor);
		}
		public Bitmap GetImageThumbnail(int zoomFactor)
		{
			// Passes false and uses the one zoom factor for both the mono and the color argument.
			return GetImageThumbnail(false, zoomFactor, zoomFactor);
		}
	}
}
