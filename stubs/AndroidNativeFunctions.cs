// Stand-in for the phone's network check (not the phone): online when this machine has a network
// interface up other than loopback, so a run inside `unshare -rn` is offline.
using System.Linq;
using System.Net.NetworkInformation;

public static class AndroidNativeFunctions
{
    /// <summary>
    /// Set only by a test's own call, to try the other answer.
    /// </summary>
    public static bool? connected;

    public static bool isConnectInternet()
    {
        return connected ?? NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
    }
}
