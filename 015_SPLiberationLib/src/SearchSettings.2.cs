/*
 * Search preferences: the constructor gives the list, site and property fields empty starting
 * values, and SearchMaxCount starts at DefaultSearchMaxCount, 5000.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SPLiberationLib
{
    public class SearchSettings : UserSettings
    {
        public const int DefaultSearchMaxCount = 5000;
        protected int _searchMaxCount = DefaultSearchMaxCount;

        /// <summary>
        /// Creating each collection here lets callers add items without first checking for null.
        /// </summary>
        public SearchSettings()
        {
            _fileTypeList = new List<string>();
            _favoriteInfoList = new List<SearchConditionInfo>();
            _searchSiteInfo = new SPSiteInfo();
            _searchProperties = new List<NameAndDisplayName>();
        }

        public int SearchMaxCount
        {
            get { return _searchMaxCount; }
            set { _searchMaxCount = value; }
        }
    }
}
