/*
 * Extends the site node with a list of add-on records. Update stamps this site's base URI on each
 * add-on before linking and updating the children. Lookups and deletions by app path and window
 * name also descend into child nodes, while those by library path work on this node only. Child
 * nodes are treated as WebServiceInfoForAddons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SPLiberationLib;

namespace SPLiberationLib
{
    public class WebServiceInfoForAddons : WebServiceInfo
    {
        protected List<AddonsInfo> _addonsInfoItems;

        #region ctor

        public WebServiceInfoForAddons(string baseUrl)
            : this(baseUrl, null, null, null)
        { }

        public WebServiceInfoForAddons(string baseUrl, string user, string pwd)
            : this(baseUrl, user, pwd, null)
        { }

        public WebServiceInfoForAddons(WebServiceInfo wsInfoCopyFrom, string newUrl)
            : this(newUrl, wsInfoCopyFrom.User, wsInfoCopyFrom.Pwd, wsInfoCopyFrom.Domain)
        { }

        public WebServiceInfoForAddons(string baseUrl, string user, string pwd, string domain )
            : base(baseUrl, user, pwd, domain)
        {
            _addonsInfoItems = new List<AddonsInfo>();
        }
        #endregion ctor

        public override void Update()
        {
            foreach (AddonsInfo i in _addonsInfoItems)
            {
                // Each add-on is pointed at this site's URI; base.Update then links the children
                // and calls their overridden Update, so the whole subtree is stamped.
                i.SetBaseUri(BaseUri);
            }
            base.Update();
        }

        public bool IsExistAddons(AddonsInfo.AddonsType type, string libPath)
        {
            // The library path is compared case-insensitively under the current culture, and only
            // this node's list is searched.
            var v1 = from li in _addonsInfoItems
                     where li.Type == type
                     && StringComparer.CurrentCultureIgnoreCase.Equals(li.LibPath, libPath)
                     select li;
            return v1.ToArray().Length > 0;
        }

        public bool IsExistAddons(AddonsInfo.AddonsType type, string appPath, string windowName, out AddonsInfo addonsInfo)
        {
            addonsInfo = null;
            // The app path is compared case-insensitively but the window name case-sensitively;
            // for example "C:\App.exe" matches "c:\app.exe", but window "Main" does not match
            // "main".
            var v1 = from li in _addonsInfoItems
                     where li.Type == type
                     && StringComparer.CurrentCultureIgnoreCase.Equals(li.AppPath, appPath)
                     && StringComparer.CurrentCulture.Equals(li.WindowName, windowName)
                     select li;

            // The first match on this node wins; otherwise children are searched depth-first. If
            // nothing matches, the out value ends as null.
            AddonsInfo[] addons = v1.ToArray();
            if (addons.Length > 0)
            {
                addonsInfo = addons[0];
                return true;
            }

            foreach (WebServiceInfoForAddons wsInfo in _wsInfoSubItems)
            {
                if (wsInfo.IsExistAddons(type, appPath, windowName, out addonsInfo)) return true;
            }
            return false;
        }

        public void AddAddons(AddonsInfo addonsInfo)
        { 
            //for sync
            DelAddons(addonsInfo.Type, addonsInfo.LibPath);

            // The add-on gets this site's URI now, without waiting for the next Update.
            addonsInfo.SetBaseUri(BaseUri);
            _addonsInfoItems.Add(addonsInfo); 
        }

        public void DelAddons(AddonsInfo.AddonsType type, string libPath)
        {
            _addonsInfoItems.RemoveAll(x => 
                x.Type == type
                && StringComparer.CurrentCultureIgnoreCase.Equals(x.LibPath, libPath));
        }

        public void DelAddons(AddonsInfo.AddonsType type, string appPath, string windowName)
        {
            _addonsInfoItems.RemoveAll(x => 
                x.Type == type
                && StringComparer.CurrentCultureIgnoreCase.Equals(x.AppPath, appPath)
                && StringComparer.CurrentCulture.Equals(x.WindowName, windowName));

            // The same removal is repeated in every child subtree.
            _wsInfoSubItems.ForEach(x => (x as WebServiceInfoForAddons).DelAddons(type, appPath, windowName));
        }

        public List<AddonsInfo> AddonsInfoItems
        {
            get
            {
                return _addonsInfoItems;
            }
            // Replacing the list leaves the new items without this site's URI until Update or
            // AddAddons stamps them.
            set
            {
                _addonsInfoItems = value;
            }
        }
    }
}
