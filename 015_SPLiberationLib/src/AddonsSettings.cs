using System.Collections.Generic;
using System.Xml.Serialization;

namespace SPLiberationLib
{
    /// <summary>
    /// Addons profiles create only the site list.
    /// </summary>
    public class AddonsSettings : UserSettings
    {
        public AddonsSettings()
        {
            _SPSiteDataList = new List<SiteSetting>();
        }
    }
}
