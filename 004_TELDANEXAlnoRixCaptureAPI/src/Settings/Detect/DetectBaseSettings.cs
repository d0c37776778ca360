/*
 * Holds a detection rectangle and the resolution it was measured at, and maps that rectangle onto
 * a scanned page. GetDetectImageRange scales the rectangle by the ratio of the page's horizontal
 * resolution to the stored one. It then moves the rectangle's edges to match the page's
 * orientation. When Resolution is 0, or the range's Right or Bottom edge is 0, the stored
 * rectangle comes back unchanged.
 */
using System.Linq;
using TELDANEX.AlnoRix.Capture.API.Batch;
using System.Drawing;

namespace TELDANEX.AlnoRix.Capture.API.Settings.Detect
{
    /// <summary>
    /// DetectBaseSettings
    /// </summary>
    public class DetectBaseSettings
    {

        /*-------------------------------------------------------------------------
         * Properties
         *------------------------------------------------------------------------*/
        public bool IsAreaSelected { get; set; }
        public Rectangle DetectRange { get; set; }
        public ProfileSettings.REGION_UNIT RegionUnit { get; set; }
        /// <summary>
        /// The resolution that the DetectRange coordinates were measured at. A value of 0 turns off
        /// scaling and rotation in GetDetectImageRange, which also keeps the ratio from dividing by
        /// zero.
        /// </summary>
        public int Resolution { get; set; }

        /*-------------------------------------------------------------------------
         * Constructor
         *------------------------------------------------------------------------*/
        /// <summary>
        /// DetectBaseSettings
        /// </summary>
        public DetectBaseSettings()
        {
            // Starts as an all-zero rectangle, so until a range is set GetDetectImageRange skips
            // its scaling branch and returns this empty rectangle.
            this.DetectRange = new Rectangle();
        }

        /*-------------------------------------------------------------------------
         * Methods
         *------------------------------------------------------------------------*/
        /// <summary>
        /// caculate detect rect
        /// </summary>
        public Rectangle GetDetectImageRange(PageInfo pageInfo)
        {
            Rectangle ret = this.DetectRange;

            //Start from a copy of the detection range.
            ret = new Rectangle(ret.X,
                        this.DetectRange.Y,
                        this.DetectRange.Width,
                        this.DetectRange.Height);

            //Is detection range GUI settings only when.
            if (this.Resolution != 0 &&
                this.DetectRange.Bottom != 0 &&
                this.DetectRange.Right != 0)
            {
                //The ratio of resolution of the image and later detection settings.
                double resolutioRate = (double)pageInfo.ResolutionX / (double)this.Resolution;
                // A page ResolutionX of 0 gives a ratio of 0, and a negative ratio would collapse
                // or flip the rectangle, so both fall back to a rate of 1. Example: stored 200 and
                // page 300 give a rate of 1.5.
                if (resolutioRate <= 0)
                    resolutioRate = 1.0f;
                //Correct the rectangular area of the image
                int top = (int)((double)this.DetectRange.Top * resolutioRate);
                // Each edge is scaled and then truncated toward zero by the int cast. With a rate
                // of 1.5, X=100, Y=50, W=200, H=100 gives top 75, bottom 225, left 150 and right
                // 450.
                int bottom = (int)((double)this.DetectRange.Bottom * resolutioRate);
                int left = (int)((double)this.DetectRange.Left * resolutioRate);
                int right = (int)((double)this.DetectRange.Right * resolutioRate);

                // The scaled edges are copied because each rotation case reads them after it has
                // started overwriting top, left, bottom and right.
                int tmp_top = top;
                int tmp_bottom = bottom;
                int tmp_left = left;
                int tmp_right = right;

                //complete image when angle orientation
                switch (pageInfo.Orientation)
                {
                    // Maps the rectangle through the page height. With Height 2000 the example
                    // gives left 75, top 1550, right 225 and bottom 1850, so width and height swap
                    // to 150 and 300.
                    case PageInfo.PAGE_ORIENTATION.ORIENTATION_90:
                        //top
                        top = pageInfo.Height - tmp_right;
                        //left
                        left = tmp_top;
                        //bottom
                        bottom = pageInfo.Height - tmp_left;
                        //right
                        right = tmp_bottom;
                        break;
                    // Mirrors the rectangle against both page width and page height, which keeps
                    // its width and height.
                    case PageInfo.PAGE_ORIENTATION.ORIENTATION_180:
                        //top
                        top = pageInfo.Height - tmp_bottom;
                        //left
                        left = pageInfo.Width - tmp_right;
                        //bottom
                        bottom = pageInfo.Height - tmp_top;
                        //right
                        right = pageInfo.Width - tmp_left;
                        break;
                    // Mirrors the rectangle through the page width and swaps width and height, the
                    // opposite turn to the 90 case.
                    case PageInfo.PAGE_ORIENTATION.ORIENTATION_270:
                        //top
                        top = tmp_left;
                        //left
                        left = pageInfo.Width - tmp_bottom;
                        //bottom
                        bottom = tmp_right;
                        //right
                        right = pageInfo.Width - tmp_top;
                        break;
                    case PageInfo.PAGE_ORIENTATION.ORIENTATION_0:
                    // Any unlisted orientation is treated like 0 and keeps the scaled edges as
                    // they are.
                    default:
                        break;
                }
                //the detection range area.
                ret = new Rectangle(left,
                                    top,
                                    right - left,
                                    bottom - top);
            }

            return ret;
        }
    }
}
