namespace SPLiberationLib
{
    /// <summary>
    /// The SharePoint web services that WebServiceInfo builds proxies for.
    /// </summary>
    public enum WRType
    {
        Webs,
        Lists,
        Views,
        Dws,
        Search,
        Copy,
    }
}
