/*
 * Holds one shortcut entry: a category number, the English function item name and the key text,
 * which start at zero or empty.
 */
namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    public class ShortcutInfo
    {
        public int iCategory { get; set; }
        public string strEnglishFunctionItem { get; set; }
        public string strShortcutKey { get; set; }

        public ShortcutInfo()
        {
            this.iCategory = 0;
            this.strEnglishFunctionItem = string.Empty;
            this.strShortcutKey = string.Empty;
        }

        /// <summary>
        /// Reads only md, not this instance, and returns a new copy; a null md throws
        /// NullReferenceException.
        /// </summary>
        public ShortcutInfo CopyClass(ShortcutInfo md)
        {
            return new ShortcutInfo
            {
                iCategory = md.iCategory,
                strEnglishFunctionItem = md.strEnglishFunctionItem,
                strShortcutKey = md.strShortcutKey
            };
        }
    }
}
