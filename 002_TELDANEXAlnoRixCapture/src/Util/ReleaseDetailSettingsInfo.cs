using TELDANEX.AlnoRix.Capture.Model;
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Util
{
    using DocumentTypeBean = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;

    /// <summary>
    /// Plain holder of per-side output and pixel settings; the fields are public and set directly
    /// by callers.
    /// </summary>
    public class ReleaseDetailSettingsInfo
    {
        /// <summary>
        /// Whether the front side is output; the constructor sets it to false explicitly.
        /// </summary>
        public bool m_bOutPutFront;
        /// <summary>
        /// Whether the back side is output; left at the default false.
        /// </summary>
        public bool m_bOutPutBack;
        /// <summary>
        /// Basic Front Pixel Type.
        /// </summary>
        public DocumentTypeBean.PIXEL_TYPE_KIND FrontPixel;

        /// <summary>
        /// Basic Back Pixel Type.
        /// </summary>
        public DocumentTypeBean.PIXEL_TYPE_KIND BackPixel;

        /// <summary>
        /// Basic Front Pixel Type list.
        /// </summary>
        public List<DocumentTypeBean.PIXEL_TYPE_KIND> BasicFrontPixelList;

        /// <summary>
        /// Basic Back Pixel Type list.
        /// </summary>
        public List<DocumentTypeBean.PIXEL_TYPE_KIND> BasicBackPixelList;

        /// <summary>
        /// File Format Pixel Type.
        /// </summary>

        public DocumentTypeBean.PIXEL_TYPE_KIND FileFormatPixel;

        /// <summary>
        /// Left at the default false, and the pixel lists stay null until a caller assigns them.
        /// </summary>
        public bool m_bMultiColor;
     
        /// <summary>
        /// Only the front flag is initialised here; the pixel kinds keep their enum default of
        /// zero.
        /// </summary>
        public ReleaseDetailSettingsInfo()
        {
            this.m_bOutPutFront = false;
        }
    }
}
