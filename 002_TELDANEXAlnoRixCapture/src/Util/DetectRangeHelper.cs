/*
 * Static helpers that read, clear and assign the four edges of a DetectRange; each one returns
 * without effect, or returns false, when the range is null.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System;

namespace TELDANEX.AlnoRix.Capture.Util
{
    public class DetectRangeHelper
    {

		/// <summary>
		/// Whether to set the range
		/// </summary>
		public static bool IsDetectRangeSetArea(DetectRange detectRange)
		{
			if (detectRange == null)
			{
				return false;
			}

			bool check = false;

			// Any single nonzero edge counts as set: Left = 5 with the other three at 0 returns
			// true.
			if (detectRange.m_iDetectRangeBottom != 0 ||
				detectRange.m_iDetectRangeLeft != 0 ||
				detectRange.m_iDetectRangeRight != 0 ||
				detectRange.m_iDetectRangeTop != 0)
			{
				check = true;
			}

			return check;
		}

		public static void ClearDetectRange(DetectRange detectRange)
		{
			if (detectRange == null)
			{
				return;
			}

			detectRange.m_iDetectRangeBottom = 0;
			detectRange.m_iDetectRangeLeft = 0;
			detectRange.m_iDetectRangeRight = 0;
			detectRange.m_iDetectRangeTop = 0;
		}

		/// <summary>
		/// Arguments run bottom, left, right, top; passing all zeros leaves the range unset, just
		/// as ClearDetectRange does.
		/// </summary>
		public static void SetDetectRange(DetectRange detectRange, Int32 iRangeBottom,Int32 iRangeLeft,Int32 iRangeRight,Int32 iRangeTop)
		{
			if (detectRange == null)
			{
				return;
			}

			detectRange.m_iDetectRangeBottom = iRangeBottom;
			detectRange.m_iDetectRangeLeft = iRangeLeft;
			detectRange.m_iDetectRangeRight = iRangeRight;
			detectRange.m_iDetectRangeTop = iRangeTop;
		}

	}
}
