// Stand-in of the Windows Runtime (not on these machines): network information. The phone is taken to be
// on a network with internet access when this machine has a network interface that is up.
using System.Linq;
using System.Net.NetworkInformation;

namespace Windows.Networking.Connectivity
{
    public enum NetworkConnectivityLevel { None, LocalAccess, ConstrainedInternetAccess, InternetAccess }

    public sealed partial class ConnectionProfile
    {
        internal ConnectionProfile()
        {
        }

        public NetworkConnectivityLevel GetNetworkConnectivityLevel()
        {
            return NetworkConnectivityLevel.InternetAccess;
        }
    }

    public static partial class NetworkInformation
    {
        public static ConnectionProfile GetInternetConnectionProfile()
        {
            var up = NetworkInterface.GetAllNetworkInterfaces().Any(i => i.OperationalStatus == OperationalStatus.Up);
            return up ? new ConnectionProfile() : null;
        }
    }
}
