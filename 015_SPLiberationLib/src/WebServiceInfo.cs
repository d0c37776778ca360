/*
 * Describes one site as a node in a tree: a base URI, credentials built from user, password and
 * domain, a title, a local title, a checked flag and child nodes. For a given WRType it builds the
 * matching SOAP proxy, aimed at an .asmx endpoint under "_vti_bin/" and carrying these
 * credentials. SearchWebServiceInfo finds a node by URI depth-first. Update sets each child's
 * Father, so it has to run after children are added. Synchronization asks the site for its title
 * and records in IsExist whether the call succeeded.
 */
using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System.Net;

namespace SPLiberationLib
{
    public class WebServiceInfo
    {
        protected Uri _baseUri;
        protected ICredentials _cred;

        protected List<WebServiceInfo> _wsInfoSubItems;

        protected string _user;
        protected string _pwd;
        protected string _domain;

        protected string _title;
        protected string _localTitle;
        protected bool _checked;

        /// <summary>
        /// The parent node; it is null for a root and is set only by the Father setter or by the
        /// parent's Update.
        /// </summary>
        protected WebServiceInfo _father;



        //for property 'IsExist'
        protected bool _exist;

        #region ctor

        public WebServiceInfo(string baseUrl)
            : this(baseUrl, null, null, null)
        { }

        public WebServiceInfo(string baseUrl, string user, string pwd)
            : this(baseUrl, user, pwd, null)
        { }

        /// <summary>
        /// Only the user, password and domain are copied; the title, children, local title and
        /// checked flag start fresh.
        /// </summary>
        public WebServiceInfo(WebServiceInfo wsInfoCopyFrom, string newUrl)
            : this(newUrl, wsInfoCopyFrom.User, wsInfoCopyFrom.Pwd, wsInfoCopyFrom.Domain)
        { }

        public WebServiceInfo(string baseUrl, string user, string pwd, string domain )
        {
            // GetWebServiceUrl later appends "_vti_bin/..." directly to the base text, so the text
            // is normalized with PaddingSlash before it is parsed; new Uri throws for a relative
            // or malformed URL.
            baseUrl = CommonFuncs.PaddingSlash(baseUrl);
            this._baseUri = new Uri(baseUrl);
            this._father = null;
            _wsInfoSubItems = new List<WebServiceInfo>();
            SetUserInfo(user, pwd, domain);

            _localTitle = string.Empty;
        }
        #endregion ctor

        #region prop
        public Uri BaseUri
        {
            get 
            {
                return _baseUri;
            }
        }

        public ICredentials Cred
        {
            get
            {
                return _cred;
            }
        }

        public List<WebServiceInfo> WsInfoSubItems
        {
            set
            {
                _wsInfoSubItems = value;
            }
            get
            {
                return _wsInfoSubItems;
            }
        }

        //basic info properties

        public string User
        {
            get
            {
                return _user;
            }
        }
        public string Pwd
        {
            get
            {
                return _pwd;
            }
        }
        public string Domain
        { 
            get
            {
                return _domain;
            }
        }

        public WebServiceInfo Father
        {
            set
            {
                _father = value;

            }
            get
            {
                return _father;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
        }
        public string LocalTitle
        {
            get
            {
                return _localTitle;
            }
        }
        public bool IsChecked
        {
            get
            {
                return _checked;
            }
        }
        public bool IsExist
        {
            get
            {
                return _exist;
            }
        }
        #endregion prop

        #region methods

        /// <summary>
        /// Credentials are chosen in order. A non-null domain gives a NetworkCredential with that
        /// domain. Otherwise a non-null user gives one without a domain. Otherwise the process's
        /// DefaultCredentials are used. For example ("bob", "x", null) gives
        /// NetworkCredential("bob", "x").
        /// </summary>
        public void SetUserInfo(string user, string pwd, string domain )
        {
            _user = user;
            _pwd = pwd;
            _domain = domain;

            if (_domain != null)
            {
                _cred = new NetworkCredential(user, pwd, _domain);
            }
            else if (_user != null)
            {
                _cred = new NetworkCredential(user, pwd);
            }
            else
            {
                _cred = CredentialCache.DefaultCredentials;
            }
        }

        public void SetSiteInfo(string title, bool isChecked)
        {
            // This only stores the values; Synchronization is the method that fetches the title
            // from the site.
            this._title = title;
            this._checked = isChecked;
        }

        public void SetLocalTitle(string localTitle)
        {
            _localTitle = localTitle;
        }

        public WebServiceInfo SearchWebServiceInfo(Uri url)
        {
            // Uri's == operator compares by value, not by reference. The search checks this node
            // first, then each child subtree in list order, and returns the first match, or null
            // if none.
            if (_baseUri == url) return this;
            
            foreach (WebServiceInfo i in _wsInfoSubItems)
            {
                WebServiceInfo wsInfo = i.SearchWebServiceInfo(url);
                if(wsInfo != null) return wsInfo;
             }
            return null;
        }

        public virtual void Update()
        {
            // Each child's parent link is set before recursing, so one call on the root links
            // every node to its parent; subclasses override this to do per-node work first.
            foreach (WebServiceInfo i in _wsInfoSubItems)
            {
                i._father = this;
                i.Update();
            }
        }
        
        public void Synchronization()
        {
            try
            {
                // Any WebException, such as an unreachable site or a rejected login, marks the
                // site as not existing and leaves the old title; other exceptions propagate.
                SitesInfo si = new SitesInfo(this);
                _title = si.GetSiteInfo().Title;
            }
            catch (WebException)
            {
                _exist = false;
                return;
            }
            // Reached only after the title was read, so IsExist and Title are updated together.
            _exist = true;
        }

        public string GetWebServiceUrl(WRType type)
        {
            // The base URI is passed as text and parsed again by the string overload.
            return GetWebServiceUrl(_baseUri.ToString(), type);
        }
        /// <summary>
        /// The base is slash-padded and then the endpoint for the type is appended; for example a
        /// base ".../site/" with WRType.Lists gives ".../site/_vti_bin/Lists.asmx". A type not in
        /// the switch yields an empty string.
        /// </summary>
        public string GetWebServiceUrl(Uri baseUri, WRType type)
        {
            Uri ws = null;
            string tmpstr = CommonFuncs.PaddingSlash(baseUri.ToString());

            switch (type)
            {
                case WRType.Webs:
                    ws = new Uri(tmpstr + "_vti_bin/Webs.asmx");
                    break;
                case WRType.Lists:
                    ws = new Uri(tmpstr + "_vti_bin/Lists.asmx");
                    break;
                case WRType.Views:
                    ws = new Uri(tmpstr + "_vti_bin/Views.asmx");
                    break;
                case WRType.Dws:
                    ws = new Uri(tmpstr + "_vti_bin/Dws.asmx");
                    break;
                case WRType.Search:
                    ws = new Uri(tmpstr + "_vti_bin/Search.asmx");
                    break;
                case WRType.Copy:
                    ws = new Uri(tmpstr + "_vti_bin/Copy.asmx");
                    break;
            }
            if (ws != null)
            {
                return ws.ToString();
            }
            return string.Empty;
        }

        public string GetWebServiceUrl(string baseUrl, WRType type)
        {
            return GetWebServiceUrl(new Uri(baseUrl), type);
        }

        public SoapHttpClientProtocol GetWebService(WRType type)
        {
            return GetWebService(type, null);
        }

        /// <summary>
        /// A null baseUrl targets this node's own endpoint, while a given baseUrl targets that site
        /// instead; in both cases the proxy carries this node's credentials.
        /// </summary>
        public SoapHttpClientProtocol GetWebService(WRType type, string baseUrl)
        {
            SoapHttpClientProtocol sc = null;
            switch (type)
            {
                case WRType.Webs:
                    sc = new SPLiberationLib.WebsWR.Webs();
                    break;
                case WRType.Lists:
                    sc = new SPLiberationLib.ListsWR.Lists();
                    break;
                case WRType.Views:
                    sc = new SPLiberationLib.ViewsWR.Views();
                    break;
                case WRType.Dws:
                    sc = new SPLiberationLib.DwsWR.Dws();
                    break;
                case WRType.Search:
                    sc = new SPLiberationLib.SearchWR.QueryService();
                    break;
                case WRType.Copy:
                    sc = new SPLiberationLib.CopyWR.Copy();
                    break;
            }
            if (baseUrl == null)
            {
                sc.Url = GetWebServiceUrl(type);
            }
            else
            {
                sc.Url = GetWebServiceUrl(baseUrl, type);
            }
            sc.Credentials = _cred;
            return sc;
        }


        #endregion methods
    }
}
