/*
 * Finds the PC's active IPv4 setup so that one local address, mask, gateway and DNS server can be
 * offered. The constructor fills interfaces with up Ethernet and Wi-Fi adapters that hold at least
 * one IPv4 address. GetUniqueIP must run after that to fill the Unique* properties and DNS1, and
 * it returns false when no single consistent choice exists. The private helpers each re-read an
 * adapter's IP properties and return IPv4-only lists, and subnet tests compare addresses as 32-bit
 * numbers.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Collections.Generic;

namespace Singal_Form_Search_Tool
{
    public class PCNetwork
    {
        /// <summary>
        /// Filled once by the constructor, and every other method reads from this list, so adapters
        /// that come up later are not seen.
        /// </summary>
        public List<NetworkInterface> interfaces { get; set; }
        /// <summary>
        /// These stay null until GetUniqueIP returns true.
        /// </summary>
        public IPAddress UniqueIP { get; set; }
        public IPAddress UniqueSubnetMask { get; set; }
        public IPAddress UniqueGateway { get; set; }
        public IPAddress DNS1 { get; set; }
        public IPAddress DNS2 { get; set; }

        public PCNetwork()
        {
            interfaces = new List<NetworkInterface>();
            
            NetworkInterface[] networkCards = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface netWork in networkCards)
            {
                // Reset for each adapter; it counts IPv4 unicast addresses so that adapters with
                // only IPv6 are skipped.
                int getIPv4Count = 0;
                if (netWork.NetworkInterfaceType == NetworkInterfaceType.Ethernet || netWork.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    // Adapters that are not up are dropped even when they still report addresses.
                    if (netWork.OperationalStatus != OperationalStatus.Up)
                    {
                        continue;
                    }
                    IPInterfaceProperties ips = netWork.GetIPProperties();
                    UnicastIPAddressInformationCollection gips = ips.UnicastAddresses;
                    foreach (UnicastIPAddressInformation gip in gips)
                    {
                        if (gip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            getIPv4Count++;
                        }
                    }
                    if (getIPv4Count == 0)
                    {
                        continue;
                    }
                    interfaces.Add(netWork);
                }

                DNS2 = IPAddress.Parse("8.8.4.4");
            }
        }

        public bool GetUniqueIP()
        {
            // With exactly one adapter the choice comes from that adapter's own addresses; with
            // zero or several, the shared-gateway path below is used.
            if (interfaces.Count == 1)
            {
                List<IPAddress> ips = GetIPAddressFromNetworkInterface(interfaces[0]);
                List<IPAddress> gateways = GetGatewayFromNetworkInterface(interfaces[0]);
                List<IPAddress> subnetmasks = GetSubnetMaskFromNetworkInterface(interfaces[0]);
                List<IPAddress> dnss = GetDNSFromNetworkInterface(interfaces[0]);

                // No gateway, or more than one, on the single adapter means there is no unique
                // choice, and the method returns false.
                if (ips.Count == 1 && gateways.Count == 1)
                {
                    if (IsInTheSameSubnet(ips[0], subnetmasks[0], gateways[0]))
                    {
                        UniqueIP = ips[0];
                        UniqueSubnetMask = subnetmasks[0];
                        UniqueGateway = gateways[0];
                        DNS1 = dnss[0];
                        return true;
                    }
                }
                else if (ips.Count >= 1 && gateways.Count == 1)
                {
                    // With several addresses, the first one whose subnet contains the gateway
                    // wins; if none does, the method falls through to false.
                    for (int i = 0; i < ips.Count; i++)
                    {
                        if (IsInTheSameSubnet(ips[i], subnetmasks[i], gateways[0]))
                        {
                            UniqueIP = ips[i];
                            UniqueSubnetMask = subnetmasks[i];
                            UniqueGateway = gateways[0];
                            DNS1 = dnss[0];
                            return true;
                        }
                    }
                }
            }
            else
            {
                if (this.IsAllAdapterHasOnlyOneGateway())
                {
                    IPAddress ip = IPAddress.Any;
                    IPAddress subnetmask = IPAddress.Any;
                    IPAddress gateway = IPAddress.Any;
                    if (this.IsAllGatewayTheSame(out ip,out subnetmask,out gateway))
                    {
                        UniqueIP = ip;
                        UniqueSubnetMask = subnetmask;
                        UniqueGateway = gateway;
                        DNS1 = IPAddress.Parse("8.8.8.8");
                        return true;
                    }
                }
            }

            return false;
        }

        public List<IPAddress> GetAllIPs()
        {
            List<IPAddress> ips = new List<IPAddress>();

            foreach (NetworkInterface interfaceit in interfaces)
            {
                ips.AddRange(GetIPAddressFromNetworkInterface(interfaceit));
            }

            // An empty result is replaced by IPAddress.Any, so callers always get at least one
            // entry.
            if(ips.Count == 0)
            {
                ips.Add(IPAddress.Any);
            }

            return ips;
        }

        public List<IPAddress> GetSameInterfaceIPAddressByIPAddress(IPAddress ip)
        {
            // Returns the whole IPv4 list of the first adapter that owns ip, or null when no
            // listed adapter has it.
            foreach (NetworkInterface interfaceit in interfaces)
            {
                List<IPAddress> ips = GetIPAddressFromNetworkInterface(interfaceit);
                foreach (IPAddress subip in ips)
                {
                    if (subip.Equals(ip))
                    {
                        return ips;
                    }
                }
            }
            return null;
        }

        private List<IPAddress> GetIPAddressFromNetworkInterface(NetworkInterface netInterface)
        {
            List<IPAddress> ips = new List<IPAddress>();

            IPInterfaceProperties ipInterfaceProperties = netInterface.GetIPProperties();
            UnicastIPAddressInformationCollection unicastIPAddresses = ipInterfaceProperties.UnicastAddresses;
            foreach (UnicastIPAddressInformation unicastadd in unicastIPAddresses)
            {
                if (unicastadd.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    ips.Add(unicastadd.Address);
                }
            }

            return ips;
        }

        private List<IPAddress> GetSubnetMaskFromNetworkInterface(NetworkInterface netInterface)
        {
            List<IPAddress> subnetMasks = new List<IPAddress>();

            IPInterfaceProperties ipInterfaceProperties = netInterface.GetIPProperties();
            UnicastIPAddressInformationCollection unicastIPAddresses = ipInterfaceProperties.UnicastAddresses;
            foreach (UnicastIPAddressInformation unicastadd in unicastIPAddresses)
            {
                if (unicastadd.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    // IPv4Mask is read in the same order and with the same filter as
                    // GetIPAddressFromNetworkInterface, which keeps the two lists index-aligned.
                    subnetMasks.Add(unicastadd.IPv4Mask);
                }
            }

            return subnetMasks;
        }

        private List<IPAddress> GetGatewayFromNetworkInterface(NetworkInterface netInterface)
        {
            List<IPAddress> gateways = new List<IPAddress>();

            IPInterfaceProperties ipInterfaceProperties = netInterface.GetIPProperties();
            GatewayIPAddressInformationCollection gatewayIPAddresses = ipInterfaceProperties.GatewayAddresses;

            foreach (GatewayIPAddressInformation gateway in gatewayIPAddresses)
            {
                if (gateway.Address.AddressFamily == AddressFamily.InterNetwork && !gateway.Address.Equals(IPAddress.Any))
                {
                    gateways.Add(gateway.Address);
                }
            }

            return gateways;
        }

        private List<IPAddress> GetDNSFromNetworkInterface(NetworkInterface netInterface)
        {
            List<IPAddress> dnses = new List<IPAddress>();

            IPInterfaceProperties ipInterfaceProperties = netInterface.GetIPProperties();
            IPAddressCollection dnsIPAddresses = ipInterfaceProperties.DnsAddresses;

            foreach (IPAddress dnsIPAddress in dnsIPAddresses)
            {
                if (dnsIPAddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    dnses.Add(dnsIPAddress);
                }
            }

            if (dnses.Count == 0)
            {
                dnses.Add(IPAddress.Parse("8.8.4.4"));
            }

            return dnses;
        }

        private bool IsInTheSameSubnet(IPAddress ip, IPAddress subnetmask, IPAddress ip2)
        {
            return (this.IPToLong(ip) & this.IPToLong(subnetmask)) == (this.IPToLong(ip2) & this.IPToLong(subnetmask));
        }

        private long IPToLong(IPAddress ip)
        {
            long[] ipBytes = new long[4];
            // Works on the dotted text, so only IPv4 addresses are handled; an IPv6 text would not
            // split into four parts and the indexing would throw.
            string[] strP = ip.ToString().Split('.');
            ipBytes[0] = long.Parse(strP[0]);
            ipBytes[1] = long.Parse(strP[1]);
            ipBytes[2] = long.Parse(strP[2]);
            ipBytes[3] = long.Parse(strP[3]);
            return (ipBytes[0] << 24) + (ipBytes[1] << 16) + (ipBytes[2] << 8) + ipBytes[3];
        }

        private bool IsAllAdapterHasOnlyOneGateway()
        {
            foreach (NetworkInterface interfaceit in this.interfaces)
            {
                // An adapter with no gateway passes this test; only two or more gateways on one
                // adapter fail it.
                if (this.GetGatewayFromNetworkInterface(interfaceit).Count > 1)
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsAllGatewayTheSame(out IPAddress ip, out IPAddress subnetmask, out IPAddress gateway)
        {
            ip = IPAddress.Any;
            subnetmask = IPAddress.Parse("255.255.255.0");
            gateway = IPAddress.Any;
            IPAddress tmpGateway = IPAddress.Any;
            List<IPAddress> gateways = new List<IPAddress>();

            foreach (NetworkInterface interfaceit in this.interfaces)
            {
                gateways.AddRange(this.GetGatewayFromNetworkInterface(interfaceit));
            }

            // When no adapter has a gateway the result is false, so GetUniqueIP reports no unique
            // setup.
            if(gateways.Count == 0)
            {
                return false;
            }
            else
            {
                if (gateways.Count == 1)
                {
                    tmpGateway = gateways[0];
                }

                for (int i = 0; i < gateways.Count - 1; i++)
                {
                    if (!gateways[i].Equals(gateways[i + 1]))
                    {
                        return false;
                    }
                    else
                    {
                        tmpGateway = gateways[i];
                    }
                }

                // Only each adapter's first gateway is checked, which covers it because every
                // adapter has at most one gateway here.
                for (int j = 0; j < interfaces.Count; j++)
                {
                    List<IPAddress> tmpGateways = GetGatewayFromNetworkInterface(interfaces[j]);
                    List<IPAddress> tmpIPs = GetIPAddressFromNetworkInterface(interfaces[j]);
                    List<IPAddress> tmpsubnetmasks = GetSubnetMaskFromNetworkInterface(interfaces[j]);

                    if (tmpGateways.Count > 0)
                    {
                        if (tmpGateways[0].Equals(tmpGateway))
                        {
                            gateway = tmpGateway;
                            for (int n = 0; n < tmpIPs.Count; n++)
                            {
                                // Later matching addresses overwrite earlier ones, so the last
                                // address in the gateway's subnet on the last matching adapter is
                                // kept. With no match, ip stays IPAddress.Any and true is still
                                // returned.
                                if (this.IsInTheSameSubnet(tmpIPs[n], tmpsubnetmasks[n], tmpGateway))
                                {
                                    ip = tmpIPs[n];
                                    subnetmask = tmpsubnetmasks[n];
                                }
                            }
                        }
                    }
                }

                return true;
            }

            
        }
    }
}
