using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

namespace SPLiberationLib {
    /// <summary>
    /// Site information
    /// </summary>
    public class SitesInfo :XmlAnalyzerBase{
        /// <summary>
        /// Null or empty means no URL filtering. It stays set after GetSubSiteList returns and is
        /// only replaced by the next call to that method.
        /// </summary>
        protected string[] _urlList;

        public SitesInfo(string baseUrl):base(baseUrl) {
        }

        public SitesInfo(System.Uri baseUrl):base(baseUrl) {
        }

        public SitesInfo(WebServiceInfo wsInfo)
            : base(wsInfo) {
        }

        protected override DataPacketBase GetDataPacket(XmlNode sub) {
            return new SiteInfoPacket( sub);
        }

        protected override void SetTableColumnDefinitions(DataTable dt) {
            dt.Columns.Add(new DataColumn(SiteInfoPacket.COL_TITLE, typeof(string)));
            dt.Columns.Add(new DataColumn(SiteInfoPacket.COL_URL, typeof(string)));
        }

        protected override bool DefaultFilter(DataPacketBase dp) {
            var data = dp as SiteInfoPacket;
            // Matching ignores case under the current culture. It is checked against the Url
            // property, which goes through PaddingSlash, not against the raw attribute, so list
            // entries must be written in that form to match.
            return _urlList == null || _urlList.Length == 0 ||
                _urlList.Contains(data.Url, System.StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Get the web service type used by this class.
        /// </summary>
        /// <returns>Webs service type.</returns>
        protected override WRType GetWRType() {
            return WRType.Webs;
        }

        /// <summary>
        /// All subsite collections are acquired from SPWeb of the specified site.
        /// </summary>
        /// <returns>All subsite data for SPWeb object specified at the time of constructing</returns>
        public List<SiteInfoPacket> GetSubSiteList() {
            // Null turns the URL filter off, so every subsite of the base web is returned.
            return GetSubSiteList(null);
        }

        /// <summary>
        /// All subsite collections are acquired from SPWeb of the specified site.
        /// </summary>
        /// <param name="urlList">The information on urlList is acquired,
        /// if the urlList is not null and urlList.Length>0.</param>
        /// <returns>All subsite data for SPWeb object specified at the time of constructing</returns>
        protected List<SiteInfoPacket> GetSubSiteList(string[] urlList) {
            var webs = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.WebsWR.Webs;
            // Set before GetDataPackets so that DefaultFilter sees the list for this call.
            _urlList = urlList;
            var datPackets = GetDataPackets(webs.GetWebCollection());
            return datPackets.ConvertAll(ConvFunc);
        }

        /// <summary>
        /// All subsite collections are acquired from SPWeb of the specified site.
        /// </summary>
        /// <returns>All sub site data for SPWeb object specified at the time of constructing</returns>
        public List<SiteInfoPacket> GetAllSubSiteList() {
            var webs = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.WebsWR.Webs;
            // This uses GetAllSubWebCollection and neither sets nor clears _urlList.
            var datPackets = GetDataPackets(webs.GetAllSubWebCollection());
            return datPackets.ConvertAll(ConvFunc);
        }

        /// <summary>
        /// The site information specified is acquired from SPWeb.
        /// </summary>
        /// <returns>Site data for SPWeb object specified at the time of constructing.</returns>
        public SiteInfoPacket GetSiteInfo() {
            return GetSiteInfo(_wsInfo.BaseUri.ToString());
        }

        /// <summary>
        /// The site information specified is acquired from SPWeb.
        /// </summary>
        /// <param name="url">Designate the URL of the target site.</param>
        /// <returns>Site data for the site specified by the URL.</returns>
        public SiteInfoPacket GetSiteInfo(string url) {
            // The trailing slash is removed before the URL picks the service endpoint and is
            // passed to GetWeb. For example, "site/" becomes "site".
            url = url.TrimEnd('/');
            var webs = _wsInfo.GetWebService(GetWRType(), url) as SPLiberationLib.WebsWR.Webs;

            var dat = GetDataPacket(webs.GetWeb(url));

            // GetDataPacket always builds a SiteInfoPacket, so this cast does not produce null.
            return dat as SiteInfoPacket;
        }

        /// <summary>
        /// object type changing
        /// </summary>
        /// <param name="value">DataPacketBase object</param>
        /// <returns>SiteInfoPacket object</returns>
        protected SiteInfoPacket ConvFunc(DataPacketBase value) {
            // Gives null for a packet of any other type.
            return value as SiteInfoPacket;
        }

        /// <summary>
        /// Rename the title of the site.
        /// </summary>
        /// <param name="newname">a new title</param>
        public void RenameSiteTitle(string newname) {
            // Works through WebServiceInfo rather than the Webs service; which site gets the title
            // is decided there.
            _wsInfo.SetLocalTitle(newname);
        }
    }

    /// <summary>
    /// Site information packet
    /// </summary>
    public class SiteInfoPacket:DataPacketBase{
        protected string _title;
        protected string _url;

        public SiteInfoPacket(XmlNode node)
            : base(node) {
        }

        public override void Init(XmlNode node) {
            _title = GetAttributeValue(node.Attributes[COL_TITLE]);
            _url = GetAttributeValue(node.Attributes[COL_URL]);
        }

        public override DataRow ToDataRow(DataTable dt) {
            DataRow dr = dt.NewRow();
            dr[COL_TITLE] = _title;
            dr[COL_URL] = _url;
            return dr;
        }

        /// <summary>
        /// Title
        /// </summary>
        public string Title {
            get {
                return _title;
            }
        }
        /// <summary>
        /// Url
        /// </summary>
        public string Url {
            get {
                // The slash is padded only on read, so ToDataRow writes the stored URL unpadded.
                return CommonFuncs.PaddingSlash(_url);
            }
        }

        /// <summary>
        /// Title columns string format
        /// </summary>
        public static readonly string COL_TITLE = "Title";
        /// <summary>
        /// Url columns string format
        /// </summary>
        public static readonly string COL_URL = "Url";
    }
}
