/*
 * Maps a remote share to a local device name through the Windows networking API, and cancels that
 * name's mapping on request.
 */
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Helper
{
    /// <summary>
    /// ネットワーク共有ドライバーを作成する
    /// </summary>
    public class NetworkConnection
    {
        [DllImport("mpr.dll")]
        public static extern int WNetAddConnection2A(NETRESOURCE[] lpNetResource, string lpPassword, string lpUserName, int dwFlags);

        [DllImport("mpr.dll")]
        public static extern int WNetCancelConnection2A(string sharename, int dwFlags, int fForce);

        public static int Connect(string remotePath, string localPath, string username, string password)
        {
            NETRESOURCE[] netResource = new NETRESOURCE[1];

            netResource[0].dwScope = RESOURCE_SCOPE.RESOURCE_GLOBALNET;
            netResource[0].dwType = RESOURCE_TYPE.RESOURCETYPE_DISK;
            netResource[0].dwDisplayType = RESOURCE_DISPLAYTYPE.RESOURCEDISPLAYTYPE_SHARE;
            netResource[0].dwUsage = RESOURCE_USAGE.RESOURCEUSAGE_CONNECTABLE;
            netResource[0].lpLocalName = localPath;
            netResource[0].lpRemoteName = remotePath;

            //ネットワーク接続を解除
            Disconnect(localPath);

            int result = 0;

            // The local name's old mapping was cancelled just above and that result ignored, so a
            // name that was not mapped does not block the connect. The API's result code, zero on
            // success, is returned unchanged.
            result = WNetAddConnection2A(netResource, password, username, 1);
            return result;
        }

        public static int Disconnect(string localpath)
        {
            return WNetCancelConnection2A(localpath, 1, 1);
        }
    }
}
