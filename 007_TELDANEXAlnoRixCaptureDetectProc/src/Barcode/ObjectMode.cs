/*
 * Carries the five attribute strings of one settings element as read by XmlTool.
 */
namespace TELDANEX.AlnoRix.Capture.DetectProc.Barcode
{
    internal class ObjectMode
    {
        public string strName { get; set; }

        public string strValue { get; set; }

        public string typeName { get; set; }

        public string strHotKey { get; set; }

        public string strToolTip { get; set; }
    }
}
