using System.Collections.Generic;
using System.Xml.Serialization;

namespace SPLiberationLib
{
    /// <summary>
    /// Manager profiles create only the site list.
    /// </summary>
    public class ManagerSettings : UserSettings
    {
        public ManagerSettings()
        {
            _SPSiteDataList = new List<SiteSetting>();
        }
    }
}
