// Stands in for the Windows Phone framework: the phone's network state, read from this machine's
// interfaces through .NET's System.Net.NetworkInformation.
using SystemNetwork = System.Net.NetworkInformation;

namespace Microsoft.Phone.Net.NetworkInformation
{
    public enum NetworkInterfaceType
    {
        None,
        Ethernet,
        Wireless80211
    }

    public static class NetworkInterface
    {
        /// <summary>
        /// The type of the first operational interface that is not loopback; None where there is
        /// none.
        /// </summary>
        public static NetworkInterfaceType NetworkInterfaceType
        {
            get
            {
                foreach (SystemNetwork.NetworkInterface nic in SystemNetwork.NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.OperationalStatus == SystemNetwork.OperationalStatus.Up
                        && nic.NetworkInterfaceType != SystemNetwork.NetworkInterfaceType.Loopback)
                    {
                        return nic.NetworkInterfaceType == SystemNetwork.NetworkInterfaceType.Wireless80211
                            ? NetworkInterfaceType.Wireless80211
                            : NetworkInterfaceType.Ethernet;
                    }
                }

                return NetworkInterfaceType.None;
            }
        }
    }
}
