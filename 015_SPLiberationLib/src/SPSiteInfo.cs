using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace SPLiberationLib
{
    /// <summary>
    /// XmlInclude lets the serializer read and write addons sub-sites held in
    /// List&lt;SPSiteInfo&gt;.
    /// </summary>
    [XmlInclude(typeof(SPSiteInfoForAddons))]
    public class SPSiteInfo : IDisposable
    {
        #region メンバ
        protected string _url;
        protected string _user;
        protected string _pwd;
        protected string _domain;
        protected string _title;
        protected string _localTitle;
        protected bool _checked;
        protected List<SPSiteInfo> _subItems;
        #endregion

        public SPSiteInfo()
        {
            _subItems = new List<SPSiteInfo>();
        }

        public virtual void Dispose()
        {
            _url = null;
            _title = null;
            _localTitle = null;
            _checked = false;

            _user = null;
            _pwd = null;
            _domain = null;

            foreach (var item in _subItems)
            {
                item.Dispose();
            }
        }

        public WebServiceInfo ToWebServiceInfo()
        {
            return ToWebServiceInfo(null);
        }

        /// <summary>
        /// Stored credentials are Base64 of encrypted bytes and are decrypted here, each with its
        /// own provider.
        /// </summary>
        protected virtual WebServiceInfo ToWebServiceInfo(WebServiceInfo father)
        {
            var s = new WebServiceInfo(_url,
                CommonFuncs.Decrypt(Convert.FromBase64String(User), CommonFuncs.GetProviderForUser()),
                CommonFuncs.Decrypt(Convert.FromBase64String(Pwd), CommonFuncs.GetProviderForPwd()),
                CommonFuncs.Decrypt(Convert.FromBase64String(Domain), CommonFuncs.GetProviderForDomain()));

            // Father links are rebuilt at load time because they are not serialized.
            s.Father = father;
            s.SetSiteInfo(_title, _checked);
            s.SetLocalTitle(_localTitle);
            foreach (var item in _subItems)
            {
                s.WsInfoSubItems.Add(item.ToWebServiceInfo(s));
            }
            return s;
        }

        public static SPSiteInfo FromWebServiceInfo(WebServiceInfo wsInfo)
        {
            return FromWebServiceInfo(wsInfo, typeof(SPSiteInfo));
        }

        /// <summary>
        /// type picks the node class for the whole subtree, so addons trees are stored with their
        /// add-on lists.
        /// </summary>
        public static SPSiteInfo FromWebServiceInfo(WebServiceInfo wsInfo, Type type)
        {
            SPSiteInfo s = Activator.CreateInstance(type) as SPSiteInfo;
            s.Url = wsInfo.BaseUri.ToString();
            s.User = Convert.ToBase64String(CommonFuncs.Encrypt(wsInfo.User, CommonFuncs.GetProviderForUser()));
            s.Pwd = Convert.ToBase64String(CommonFuncs.Encrypt(wsInfo.Pwd, CommonFuncs.GetProviderForPwd()));
            s.Domain = Convert.ToBase64String(CommonFuncs.Encrypt(wsInfo.Domain, CommonFuncs.GetProviderForDomain()));
            s.Title = wsInfo.Title;
            s.LocalTitle = wsInfo.LocalTitle;
            s.IsChecked = wsInfo.IsChecked;
            if (typeof(SPSiteInfoForAddons) == type)
            {
                (s as SPSiteInfoForAddons).AddonsList.Clear();
                (s as SPSiteInfoForAddons).AddonsList.AddRange((wsInfo as WebServiceInfoForAddons).AddonsInfoItems);
            }
            foreach (var item in wsInfo.WsInfoSubItems)
            {
                SPSiteInfo f = FromWebServiceInfo(item, type);
                if (f != null)
                {
                    s.SubItems.Add(f);
                }
            }
            // Prunes unchecked branches with no checked descendant, so a null result means nothing
            // to persist; the caller then skips the node.
            if (s.SubItems.Count > 0 || s.IsChecked)
            {
                return s;
            }
            else
            {
                return null;
            }
        }

        #region プロパティ
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        public string Pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string LocalTitle
        {
            get { return _localTitle; }
            set { _localTitle = value; }
        }

        public bool IsChecked
        {
            get { return _checked; }
            set { _checked = value; }
        }

        public List<SPSiteInfo> SubItems
        {
            get { return _subItems; }
        }
        #endregion
    }

    public class SPSiteInfoForAddons : SPSiteInfo
    {
        protected List<AddonsInfo> _addonsList;

        public SPSiteInfoForAddons()
        {
            _addonsList = new List<AddonsInfo>();
        }

        public override void Dispose()
        {
            _addonsList.Clear();
            _addonsList = null;
            
            base.Dispose();
        }

        public List<AddonsInfo> AddonsList
        {
            get { return _addonsList; }
        }

        protected override WebServiceInfo ToWebServiceInfo(WebServiceInfo father)
        {
            var s = new WebServiceInfoForAddons(_url,
                CommonFuncs.Decrypt(Convert.FromBase64String(User), CommonFuncs.GetProviderForUser()),
                CommonFuncs.Decrypt(Convert.FromBase64String(Pwd), CommonFuncs.GetProviderForPwd()),
                CommonFuncs.Decrypt(Convert.FromBase64String(Domain), CommonFuncs.GetProviderForDomain()));

            s.Father = father;
            s.SetSiteInfo(_title, _checked);
            s.SetLocalTitle(_localTitle);
            s.AddonsInfoItems.Clear();
            s.AddonsInfoItems.AddRange(_addonsList);

            foreach (var item in _subItems)
            {
                s.WsInfoSubItems.Add((item as SPSiteInfoForAddons).ToWebServiceInfo(s));
            }
            return s;
        }
    }
}
