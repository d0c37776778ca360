namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// XmlTool's conversions of a value to its settings text, called on the value.
    /// </summary>
    public static class XmlToolExtensions
    {
        /// <summary>
        /// "1" or "0", as XmlTool.GetSaveXMLBool writes it.
        /// </summary>
        public static string GetSaveXMLBool(this bool b)
        {
            return XmlTool.GetSaveXMLBool(b);
        }

        /// <summary>
        /// "1", "0" or "-1", as XmlTool.GetSaveXMLBoolEx writes it.
        /// </summary>
        public static string GetSaveXMLBoolEx(this bool? b)
        {
            return XmlTool.GetSaveXMLBoolEx(b);
        }
    }
}
