using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using System.Windows.Automation;
using SPLiberationLib.Util;

namespace SPLiberationLib
{
    /// <summary>
    /// Holds the top-level sites of one profile, keyed by URL in the dictionary, with the list
    /// keeping insertion order; both collections must always hold the same URLs.
    /// </summary>
    public class ProfileController
    {
        public enum AppType
        {
            Manager,
            Search,
            Addons,
            /// <summary>
            /// The scan program and its process; they keep a site list as Manager does.
            /// </summary>
            PSC,
            IMC,
        }

        protected Dictionary<Uri, WebServiceInfo> _wsInfoDic;
        protected List<Uri> _orderedUrlList;
        protected AppType _appType;
        protected string _configPath;

        public ProfileController(AppType appType)
        {
            _appType = appType;
            // One file per app type, e.g. the Search app uses "SearchSettings.config" under
            // APP_FOLDER... actually the name is the enum name plus ".config", e.g.
            // "Search.config".
            _configPath = Global.APP_FOLDER + Enum.GetName(typeof(AppType), _appType) + ".config";

            _wsInfoDic = new Dictionary<Uri, WebServiceInfo>();
            _orderedUrlList = new List<Uri>();

            if (appType == AppType.Manager || appType == AppType.PSC || appType == AppType.IMC)
            {
                Global.userSettings = new ManagerSettings();
            }
            else if (appType == AppType.Search)
            {
                Global.userSettings = new SearchSettings();
            }
            else if (appType == AppType.Addons)
            {
                Global.userSettings = new AddonsSettings();
            }

            // On first run this writes a default file, so Load can later open it with
            // FileMode.Open.
            CreateSettingsFile();
        }

        public void Load()
        {
            // Load replaces the whole tree; any unsaved changes in memory are lost.
            Clear();

            XmlSerializer xs = null;
            if (_appType == AppType.Manager || _appType == AppType.PSC || _appType == AppType.IMC)
            {
                xs = new XmlSerializer(typeof(ManagerSettings));
            }
            else if (_appType == AppType.Search)
            {
                xs = new XmlSerializer(typeof(SearchSettings));
            }
            else if (_appType == AppType.Addons)
            {
                xs = new XmlSerializer(typeof(AddonsSettings));
            }

            using (FileStream fs = new FileStream(_configPath, FileMode.Open))
            {
                // Replaces the instance created in the constructor; an app type outside the three
                // cases leaves xs null and throws here.
                Global.userSettings = xs.Deserialize(fs) as UserSettings;
            }

            if (Global.userSettings.SPSiteDataList != null)
            {
                foreach (SiteSetting ssi in Global.userSettings.SPSiteDataList)
                {
                    // Addons settings must go through the addons overload, which keeps every site
                    // flat at top level instead of nesting it under a parent.
                    if (Global.userSettings is AddonsSettings)
                    {
                        UpdateWebServiceInfo(ssi.SiteData.ToWebServiceInfo() as WebServiceInfoForAddons);
                    }
                    else
                    {
                        UpdateWebServiceInfo(ssi.SiteData.ToWebServiceInfo());
                    }
                }
            }

            Synchronization();
        }

        public void Save()
        {
            Save(false);
        }

        /// <summary>
        /// bInit is true only for the first save, which seeds default file types and search
        /// properties.
        /// </summary>
        protected void Save(bool bInit)
        {
            if (bInit)
            {
                Global.userSettings.DataInit();
            }

            // The stored site list is rebuilt from the in-memory tree on every save, in
            // _orderedUrlList order.
            Global.userSettings.SPSiteDataClear();
            foreach (var url in _orderedUrlList)
            {
                Global.userSettings.Add(_wsInfoDic[url]);
            }

            XmlSerializer xs = null;
            if (_appType == AppType.Manager || _appType == AppType.PSC || _appType == AppType.IMC)
            {
                xs = new XmlSerializer(typeof(ManagerSettings));
            }
            else if (_appType == AppType.Search)
            {
                xs = new XmlSerializer(typeof(SearchSettings));
            }
            else if (_appType == AppType.Addons)
            {
                xs = new XmlSerializer(typeof(AddonsSettings));
            }

            using (FileStream fs = new FileStream(_configPath, FileMode.Create))
            {
                xs.Serialize(fs, Global.userSettings);
            }
        }

        public void Synchronization()
        {
            foreach (var url in _orderedUrlList)
            {
                Synchronization(_wsInfoDic[url]);
            }
        }

        public void Synchronization(WebServiceInfo wsInfo)
        {
            // Parent sites are synchronized before their children, depth first.
            wsInfo.Synchronization();
            foreach (var subInfo in wsInfo.WsInfoSubItems)
            {
                Synchronization(subInfo);
            }
        }

        protected void CreateSettingsFile()
        {
            FileInfo fi = new FileInfo(_configPath);
            // Creates the app folder if it is missing; the call does nothing when the folder
            // already exists.
            fi.Directory.Create();

            if (!fi.Exists)
            {
                Save(true);
            }
        }

        public void Clear()
        {
            _wsInfoDic.Clear();
            _orderedUrlList.Clear();
        }

        /// <summary>
        /// リストへ登録されている場合は上書きする
        /// </summary>
        /// <param name="newWsInfo"></param>
        public void UpdateWebServiceInfo(WebServiceInfo newWsInfo)
        {
            // rootWsInfo is the registered top-level site whose URL contains the new one; wsInfo
            // is an exact match at any depth.
            WebServiceInfo rootWsInfo = GetRootWebServiceInfo(newWsInfo.BaseUri);
            WebServiceInfo wsInfo = GetWebServiceInfo(newWsInfo.BaseUri);

            if (rootWsInfo == null)
            {
                newWsInfo.Update();

                //同リストに登録されているURLのうち、登録サイトURLの下位へ存在するものは削除する(上位で登録した場合は下位の情報をリストから削除する)
                foreach (var url in _orderedUrlList.ToArray())
                {
                    var urlpad = new Uri(CommonFuncs.PaddingSlash(url.ToString()));
                    if (newWsInfo.BaseUri.IsBaseOf(urlpad))
                    {
                        _wsInfoDic.Remove(url);
                        _orderedUrlList.Remove(url);
                    }
                }

                _wsInfoDic.Add(newWsInfo.BaseUri, newWsInfo);
                _orderedUrlList.Add(newWsInfo.BaseUri);
            }
            else if (rootWsInfo == wsInfo)
            {
                newWsInfo.Update();
                _wsInfoDic[newWsInfo.BaseUri] = newWsInfo;
            }
            else
            {
                if (wsInfo == null)
                {
                    WebServiceInfo rWinfo = newWsInfo;
                    WebServiceInfo work = null;
                    // Builds parent sites upward one URL level at a time until a level already in
                    // the tree is reached; each new parent borrows the root's credentials and
                    // fetches its title from the server.
                    do
                    {
                        rWinfo = ReverseCreate(rWinfo, rootWsInfo);
                        work = GetWebServiceInfo(rWinfo.BaseUri);
                    } while (work == null);

                    // rWinfo is the existing level's rebuilt copy, so only its single child chain
                    // is grafted onto the existing node.
                    work.WsInfoSubItems.Add(rWinfo.WsInfoSubItems[0]);
                }
                else
                {
                    // Swaps the node in place so its position among siblings is kept.
                    int index = wsInfo.Father.WsInfoSubItems.IndexOf(wsInfo);
                    wsInfo.Father.WsInfoSubItems[index] = newWsInfo;
                }
                rootWsInfo.Update();
            }
        }

        /// <summary>
        /// リストへ登録されている場合は上書きする
        /// </summary>
        /// <param name="newWsInfo"></param>
        public void UpdateWebServiceInfo(WebServiceInfoForAddons newWsInfo)
        {
            WebServiceInfo wsInfo = GetWebServiceInfo(newWsInfo.BaseUri);
            if (wsInfo != null)
            {
                newWsInfo.Update();
                _wsInfoDic[newWsInfo.BaseUri] = newWsInfo;
            }
            else
            {
                newWsInfo.Update();
                _wsInfoDic.Add(newWsInfo.BaseUri, newWsInfo);
                _orderedUrlList.Add(newWsInfo.BaseUri);
            }
        }

        public WebServiceInfo ReverseCreate(WebServiceInfo wsInfo, WebServiceInfo rootWsInfo)
        {
            // Contacts the parent site through SitesInfo, so this fails if the parent URL is
            // unreachable with the root's credentials.
            var b = new WebServiceInfo(CommonFuncs.GetFatherUrl(wsInfo.BaseUri), rootWsInfo.User, rootWsInfo.Pwd, rootWsInfo.Domain);
            SitesInfo siteInfo = new SitesInfo(b);
            b.SetSiteInfo(siteInfo.GetSiteInfo().Title, false);

            b.WsInfoSubItems.Add(wsInfo);
            return b;
        }

        public void DeleteWebServiceInfo(Uri url)
        {
            WebServiceInfo rootWsInfo = GetRootWebServiceInfo(url);
            WebServiceInfo wsInfo = GetWebServiceInfo(url);
            if (wsInfo != null)
            {
                // Deleting a top-level site drops its whole subtree; a nested site is detached
                // from its parent.
                if (rootWsInfo == wsInfo)
                {
                    _wsInfoDic.Remove(url);
                    _orderedUrlList.Remove(url);
                }
                else
                {
                    wsInfo.Father.WsInfoSubItems.Remove(wsInfo);
                    rootWsInfo.Update();
                }
            }
        }

        public void DeleteWebServiceInfo(WebServiceInfoForAddons wsInfo)
        {
            _wsInfoDic.Remove(wsInfo.BaseUri);
            _orderedUrlList.Remove(wsInfo.BaseUri);
        }

        public WebServiceInfo GetWebServiceInfo(Uri url)
        {
            WebServiceInfo rootWsInfo = GetRootWebServiceInfo(url);
            return rootWsInfo == null ? null : rootWsInfo.SearchWebServiceInfo(url);
        }

        public WebServiceInfo GetRootWebServiceInfo(Uri url)
        {
            Uri urlpad = new Uri(CommonFuncs.PaddingSlash(url.ToString()));
            // The first match in list order wins; UpdateWebServiceInfo keeps registered sites from
            // nesting, so at most one should match.
            foreach (var currentUrl in _orderedUrlList)
            {
                var cu = new Uri(CommonFuncs.PaddingSlash(currentUrl.ToString()));
                if (cu.IsBaseOf(urlpad))
                {
                    return _wsInfoDic[currentUrl];
                }
            }

            return null;
        }

        public WebServiceInfo GetWebServiceInfoFromFileUrl(Uri url)
        {
            WebServiceInfo rootWsInfo = GetRootWebServiceInfo(url);
            if (rootWsInfo != null)
            {
                Uri u = url;
                WebServiceInfo found;
                // Walks up the parent URLs of a file until one of them is a registered site; the
                // root match guarantees that the loop ends.
                do
                {
                    u = new Uri(CommonFuncs.PaddingSlash(CommonFuncs.GetFatherUrl(u)));
                    found = GetWebServiceInfo(u);
                } while (found == null);
                return found;
            }
            return null;
        }

        public void UpdateFavorite(SearchConditionInfo sci)
        {
            // Relies on SearchConditionInfo equality to find an existing favorite and replace it.
            if (Global.userSettings.FavoriteInfoList.Contains(sci))
            {
                int index = Global.userSettings.FavoriteInfoList.IndexOf(sci);
                Global.userSettings.FavoriteInfoList[index] = sci;
            }
            else
            {
                Global.userSettings.FavoriteInfoList.Add(sci);
            }
        }

        public void DeleteFavorite(SearchConditionInfo sci)
        {
            Global.userSettings.FavoriteInfoList.Remove(sci);
        }

        public bool IsAddonsAppExists(AddonsInfo addonsInfo, out AddonsInfo searchAddonsInfo)
        {
            searchAddonsInfo = null;

            foreach (Uri url in _orderedUrlList)
            {
                // Assumes every registered site is a WebServiceInfoForAddons, which is true only
                // for the Addons app type.
                if ((_wsInfoDic[url] as WebServiceInfoForAddons).IsExistAddons(addonsInfo.Type, addonsInfo.AppPath, addonsInfo.WindowName, out searchAddonsInfo))
                {
                    return true;
                }
            }
            return false;
        }

        public void DelAddonsAppExists(AddonsInfo addonsInfo)
        {
            _orderedUrlList.ForEach(x =>
                {
                    (_wsInfoDic[x] as WebServiceInfoForAddons).DelAddons(addonsInfo.Type, addonsInfo.AppPath, addonsInfo.WindowName);
                });
        }

        public Dictionary<AddonsInfo.AddonsType, AddonsInfo> GetMatched()
        {
            Dictionary<AddonsInfo.AddonsType, AddonsInfo> list = new Dictionary<AddonsInfo.AddonsType, AddonsInfo>();
            foreach (AddonsInfo.AddonsType type in Enum.GetValues(typeof(AddonsInfo.AddonsType)))
            {
                list[type] = GetMatched(type);
            }
            return list;
        }
        /// <summary>
        /// Matches against whatever window has focus right now.
        /// </summary>
        public AddonsInfo GetMatched(AddonsInfo.AddonsType type)
        {
            IntPtr hw = NativeFunctions.GetForegroundWindow();
            AutomationElement topwindow = AutomationElement.FromHandle(hw);
            return GetMatched(type, topwindow);
        }

        public Dictionary<AddonsInfo.AddonsType, AddonsInfo> GetMatched(AutomationElement topwindow)
        {
            Dictionary<AddonsInfo.AddonsType, AddonsInfo> list = new Dictionary<AddonsInfo.AddonsType, AddonsInfo>();
            foreach (AddonsInfo.AddonsType type in Enum.GetValues(typeof(AddonsInfo.AddonsType)))
            {
                list[type] = GetMatched(type, topwindow);
            }
            return list;
        }
        public AddonsInfo GetMatched(AddonsInfo.AddonsType type, AutomationElement topwindow)
        {
            string path = string.Empty;
            string className = topwindow.Current.ClassName;
            string windowName = topwindow.Current.Name;
            try
            {
                // プロセスの IDから プロセスを取得し、実行ファイルのパスを取得する
                path = Process.GetProcessById(topwindow.Current.ProcessId).MainModule.FileName;
            }
            catch
            {
                return null;
            }

            foreach (Uri url in _orderedUrlList)
            {
                AddonsInfo matchInfo = GetMatched(type, _wsInfoDic[url] as WebServiceInfoForAddons, path, className, windowName);
                if (matchInfo != null)
                {
                    return matchInfo;
                }
            }
            return null;
        }

        protected AddonsInfo GetMatched(AddonsInfo.AddonsType type, WebServiceInfoForAddons wsInfo, string path, string className, string windowName)
        {
            foreach (AddonsInfo infoUrl in wsInfo.AddonsInfoItems)
            {
                // The path is compared without case, but the window title and class name must
                // match exactly.
                if (infoUrl.Type == type 
                    && StringComparer.CurrentCultureIgnoreCase.Equals(infoUrl.AppPath, path)
                    && StringComparer.CurrentCulture.Equals(infoUrl.WindowName, windowName)
                    && StringComparer.CurrentCulture.Equals(infoUrl.ClassName, className))
                {
                    return infoUrl;
                }
            }

            // Searches depth first, so a match in the parent wins over one in its sub-sites.
            foreach (WebServiceInfoForAddons wsWork in wsInfo.WsInfoSubItems)
            {
                AddonsInfo work = GetMatched(type, wsWork, path, className, windowName);
                if (work != null)
                {
                    return work;
                }
            }

            return null;
        }

        public List<Uri> OrderedUrlList
        {
            get { return _orderedUrlList; }
        }

        public Dictionary<Uri, WebServiceInfo> WsInfoDic
        {
            get { return _wsInfoDic; }
        }
    }
}
