using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Helper
{
    /// <summary>
    /// The Win32 NETRESOURCE structure that WNetAddConnection2A takes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NETRESOURCE
    {
        public RESOURCE_SCOPE dwScope;
        public RESOURCE_TYPE dwType;
        public RESOURCE_DISPLAYTYPE dwDisplayType;
        public RESOURCE_USAGE dwUsage;
        public string lpLocalName;
        public string lpRemoteName;
        public string lpComment;
        public string lpProvider;
    }

    /// <summary>
    /// Scope of a network resource.
    /// </summary>
    public enum RESOURCE_SCOPE
    {
        RESOURCE_CONNECTED = 1,
        RESOURCE_GLOBALNET = 2,
        RESOURCE_REMEMBERED = 3
    }

    /// <summary>
    /// Type of a network resource.
    /// </summary>
    public enum RESOURCE_TYPE
    {
        RESOURCETYPE_ANY = 0,
        RESOURCETYPE_DISK = 1,
        RESOURCETYPE_PRINT = 2
    }

    /// <summary>
    /// How a network resource is displayed.
    /// </summary>
    public enum RESOURCE_DISPLAYTYPE
    {
        RESOURCEDISPLAYTYPE_GENERIC = 0,
        RESOURCEDISPLAYTYPE_DOMAIN = 1,
        RESOURCEDISPLAYTYPE_SERVER = 2,
        RESOURCEDISPLAYTYPE_SHARE = 3
    }

    /// <summary>
    /// Usage of a network resource.
    /// </summary>
    public enum RESOURCE_USAGE
    {
        RESOURCEUSAGE_CONNECTABLE = 1,
        RESOURCEUSAGE_CONTAINER = 2
    }
}
