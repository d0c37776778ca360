using System.Collections.Generic;
using System.Xml.Serialization;

namespace SPLiberationLib
{
    /// <summary>
    /// Search profiles keep favorites only; the site list stays null, so Add and SPSiteDataClear do
    /// nothing.
    /// </summary>
    public class SearchSettings : UserSettings
    {
        public SearchSettings()
        {
            _favoriteInfoList = new List<SearchConditionInfo>();
        }
    }
}
