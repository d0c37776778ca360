using System;
using System.Collections.Generic;
using System.Data;

namespace SPLiberationLib
{
    /// <summary>
    /// Reads the managed properties exposed by the site's search service and keeps the ones this
    /// app can show.
    /// </summary>
    public class SearchMetadatasInfo
    {
        protected WebServiceInfo _wsInfo;

        public SearchMetadatasInfo(string baseUrl)
            : this(new Uri(baseUrl))
        {
        }

        /// <summary>
        /// Resolves through the global profile; an unregistered URL yields null, and the later
        /// query then throws.
        /// </summary>
        public SearchMetadatasInfo(Uri baseUrl)
            : this(Global.pc.GetWebServiceInfo(baseUrl))
        {
        }

        public SearchMetadatasInfo(WebServiceInfo wsInfo)
        {
            _wsInfo = wsInfo;
        }

        protected SearchMetadataInfoPacket GetDataPacket(DataRow row)
        {
            SearchMetadataInfoPacket dataPacket = new SearchMetadataInfoPacket(row);

            return dataPacket;
        }

        protected List<SearchMetadataInfoPacket> GetDataPackets(DataTable table)
        {
            List<SearchMetadataInfoPacket> list = new List<SearchMetadataInfoPacket>();

            foreach (DataRow row in table.Rows)
            {
                SearchMetadataInfoPacket dp = GetDataPacket(row);

                if (DefaultFilter(dp))
                {
                    list.Add(dp);
                }
            }

            return list;
        }

        public List<SearchMetadataInfoPacket> GetManagedSearchProperties()
        {
            SearchWR.QueryService query = _wsInfo.GetWebService(GetWRType()) as SearchWR.QueryService;
            DataSet ds = query.GetSearchMetadata();

            // Only the first table of the metadata DataSet is read.
            return GetDataPackets(ds.Tables[0]);
        }

        protected bool DefaultFilter(SearchMetadataInfoPacket dp)
        {
            // Keeps a property when it is retrievable and configured by the user, or when its
            // description carries the "SPLiberation_" marker, no matter how it is configured.
            return (dp.Retrievable && Global.userSettings.GetSearchPropertie(dp.Name) != null) ||
                dp.Description.StartsWith(Global.SERACH_PROPERTIES_SYMBOL, StringComparison.CurrentCultureIgnoreCase);
        }

        protected WRType GetWRType()
        {
            return WRType.Search;
        }
    }

    public class SearchMetadataInfoPacket
    {
        public static readonly string COL_NAME = "Name";
        public static readonly string COL_DESCRIPTION = "Description";
        public static readonly string COL_TYPE = "Type";
        public static readonly string COL_RETRIEVABLE = "Retrievable";
        public static readonly string COL_FULLTEXTQUERIABLE = "FullTextQueriable";

        public static readonly string COL_DISPLAYNAME = "DisplayName";

        protected string _name;
        protected string _description;
        protected string _type;
        protected bool _retrievable;
        protected bool _fullTextQueriable;

        protected string _displayName;

        protected bool _allFieldsObject;

        protected SearchMetadataInfoPacket() { }

        public SearchMetadataInfoPacket(DataRow row)
        {
            Init(row);
        }

        public void Init(DataRow row)
        {
            _allFieldsObject = false;

            // Direct casts throw when a column is DBNull or missing.
            _name = (string)row[COL_NAME];
            _description = (string)row[COL_DESCRIPTION];
            _type = (string)row[COL_TYPE];
            _retrievable = (bool)row[COL_RETRIEVABLE];
            _fullTextQueriable = (bool)row[COL_FULLTEXTQUERIABLE];

            // Falls back to the internal name when no display name is configured.
            _displayName = _name;
            NameAndDisplayName nad = Global.userSettings.GetSearchPropertie(_name);
            if (nad != null)
            {
                _displayName = nad.DisplayName;
            }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Description
        {
            get { return _description; }
        }

        public string _Type
        {
            get { return _type; }
        }

        public bool Retrievable
        {
            get { return _retrievable; }
        }

        public bool FullTextQueriable
        {
            get { return _fullTextQueriable; }
        }

        public string DisplayName
        {
            get { return _displayName; }
        }

        public bool IsAllFieldsObject
        {
            get { return _allFieldsObject; }
        }

        /// <summary>
        /// Each read returns a new instance; it stands for "search all fields" and is never
        /// produced by Init.
        /// </summary>
        public static SearchMetadataInfoPacket AllFieldsInfoPacket
        {
            get
            {
                SearchMetadataInfoPacket p = new SearchMetadataInfoPacket();
                p._name = Global.ALL_FIELDS.Name;
                p._displayName = Global.ALL_FIELDS.DisplayName;
                p._type = typeof(string).FullName;
                p._retrievable = false;
                p._description = string.Empty;
                p._fullTextQueriable = false;

                p._allFieldsObject = true;

                return p;
            }
        }
    }
}
