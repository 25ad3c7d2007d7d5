// Stand-in for the Android native-functions plug-in: the network state is this machine's, and a
// toast is printed.
using System;
using System.Linq;
using System.Net.NetworkInformation;

public static class AndroidNativeFunctions
{
    /// <summary>Online when a network interface other than loopback is up.</summary>
    public static bool isConnectInternet()
    {
        return NetworkInterface.GetAllNetworkInterfaces().Any(n =>
            n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
    }

    public static void ShowToast(string text)
    {
        Console.WriteLine("toast: " + text);
    }
}
