using System.Collections.Generic;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// แtฅฮGuฆCItฅiSVe
    /// </summary>
    public class SaveValue
    {
        /// <summary>
        /// แtฅฮGuฆCItถ·arฅiKeysOCR
        /// </summary>
        public List<List<ObjectMode>> lstKeysOCR = new List<List<ObjectMode>>();

        /// <summary>
        /// แtฅฮGuฆCItถ·arฅiKeysBarcode
        /// </summary>
        public List<List<ObjectMode>> lstKeysBarcode = new List<List<ObjectMode>>();

        /// <summary>
        /// แtฅฮGuฆCItถ·arฅiPageIndex
        /// </summary>
        public List<ObjectMode> lstPageIndexItem = new List<ObjectMode>();

        /// <summary>
        /// แtฅฮGuฆCItถ·arฅiStreamCounter
        /// </summary>
        public List<ObjectMode> lstStreamCounterItem = new List<ObjectMode>();
    }
}
