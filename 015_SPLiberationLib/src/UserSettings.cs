using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace SPLiberationLib
{
    /// <summary>
    /// Base for the per-app settings; each subclass creates only the lists its app uses, and null
    /// lists are skipped throughout.
    /// </summary>
    public class UserSettings
    {
        protected static readonly string[] _defaultFileTypes = new string[] { "PDF", "JPG", "JPEG", "TIF", "TIFF", "BMP" };
        protected static readonly NameAndDisplayName[] _defaultSearchProperties = new NameAndDisplayName[] { 
            new NameAndDisplayName("Path", "ファイルパス"), 
            new NameAndDisplayName("Filename", "ファイル名"), 
            new NameAndDisplayName("FileExtension", "ファイルの種類"), 
            new NameAndDisplayName("Size", "ファイルサイズ"), 
            new NameAndDisplayName("ContentType", "コンテンツタイプ"), 
            new NameAndDisplayName("Title", "タイトル"), 
            new NameAndDisplayName("LastModifiedTime", "更新日時"), 
            new NameAndDisplayName("Created", "作成日時"), 
            new NameAndDisplayName("Author", "作成者"), 
            new NameAndDisplayName("Company", "会社名"), 
            new NameAndDisplayName("Department", "部署"), 
            new NameAndDisplayName("EMail", "電子メール"), 
            new NameAndDisplayName("JobTitle", "役職") };


        protected UserSettings()
        {
        }

        public virtual void Add(WebServiceInfo wsInfo)
        {
            SPSiteInfo d = SPSiteInfo.FromWebServiceInfo(wsInfo);
            if (d != null && _SPSiteDataList != null)
            {
                _SPSiteDataList.Add(new SiteSetting(d));
            }
        }

        public void SPSiteDataClear()
        {
            if (_SPSiteDataList != null)
            {
                _SPSiteDataList.Clear();
            }
        }

        public void DataInit()
        {
            if (_fileTypeList != null)
            {
                // Appends to the list, so running this on a list that already holds defaults would
                // duplicate them.
                _fileTypeList.AddRange(_defaultFileTypes);
            }

            if (_searchProperties != null)
            {
                _searchProperties.AddRange(_defaultSearchProperties);
            }

            // Replaces the scanner info only when some already exists; a null value stays null.
            if (_globalScannerInfo != null)
            {
                _globalScannerInfo = GlobalScannerInfo.Default;
            }
        }

        public XmlLogConfig LogConfig
        {
            get { return _logConfig; }
            set { _logConfig = value; }
        }

        public List<SiteSetting> SPSiteDataList
        {
            get { return _SPSiteDataList; }
        }

        public List<string> FileTypeList
        {
            get { return _fileTypeList; }
        }

        public List<SearchConditionInfo> FavoriteInfoList
        {
            get { return _favoriteInfoList; }
        }

        public SPSiteInfo SearchSiteInfo
        {
            get { return _searchSiteInfo; }
            set { _searchSiteInfo = value; }
        }

        public List<NameAndDisplayName> SearchProperties
        {
            get { return _searchProperties; }
        }

        public GlobalScannerInfo ScannerInfo
        {
            get { return _globalScannerInfo; }
            set { _globalScannerInfo = value; }
        }

        public static string[] DefaultFileTypes
        {
            get { return _defaultFileTypes; }
        }

        public NameAndDisplayName GetSearchPropertie(string name)
        {
            if (_searchProperties == null)
            {
                return null;
            }

            // The name match is ordinal and case sensitive; when names repeat, the first entry
            // wins.
            var q = from l in _searchProperties where (name == l.Name) select l;
            List<NameAndDisplayName> list = q.ToList();
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        protected List<SiteSetting> _SPSiteDataList;
        protected List<string> _fileTypeList;
        protected List<SearchConditionInfo> _favoriteInfoList;
        protected SPSiteInfo _searchSiteInfo;
        protected List<NameAndDisplayName> _searchProperties;
        protected ProfileController.AppType _appType;
        protected GlobalScannerInfo _globalScannerInfo;
        protected XmlLogConfig _logConfig = new XmlLogConfig();
    }
}
