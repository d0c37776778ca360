namespace SPLiberationLib
{
    /// <summary>
    /// One stored site tree in the user settings.
    /// </summary>
    public class SiteSetting
    {
        public SiteSetting()
        {
        }

        public SiteSetting(SPSiteInfo siteData)
        {
            SiteData = siteData;
        }

        public SPSiteInfo SiteData { get; set; }
    }
}
