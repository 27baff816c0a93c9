/*
 * Static network helpers: a ping with a 250 ms timeout, text checks for IPv4 addresses and masks,
 * and IPv4 arithmetic done on a 32-bit value held in a long. It can also move an address out of
 * two low host ranges and test whether two addresses share a subnet. IPToLong and LongToIP convert
 * through dotted strings, so these helpers handle only IPv4 addresses.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.NetworkInformation;

namespace Singal_Form_Search_Tool
{   
    public static class MainHelper
    {        
        /// <summary>
        /// Any exception, as well as any reply status other than Success, gives false.
        /// </summary>
        public static bool PingIPAddress(IPAddress ip)
        {
            try
            {
                Ping pingSender = new Ping();
                PingReply reply = pingSender.Send(ip.ToString(), 250);
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        #region IP设置检测
        public static bool IPCheck(string ip)
        {
            // The regex already limits the input to four octets of 0 to 255.
            if (System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$"))
            {
                string[] IPparts = ip.Split(new char[] { '.' });
                if (IPparts.Length == 4 || IPparts.Length == 6)
                {
                    if (int.Parse(IPparts[0]) < 255 && int.Parse(IPparts[0]) > 0 && int.Parse(IPparts[1]) < 255 && int.Parse(IPparts[2]) < 255 && int.Parse(IPparts[3]) < 255 && int.Parse(IPparts[3]) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;

        }
        public static bool SubnetMaskCheck(string ip)
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$"))
            {
                string[] IPparts = ip.Split(new char[] { '.' });
                if (IPparts.Length == 4 || IPparts.Length == 6)
                {
                    if (int.Parse(IPparts[0]) < 256 && int.Parse(IPparts[1]) < 256 && int.Parse(IPparts[2]) < 256 && int.Parse(IPparts[3]) < 256)
                    {
                        return true;
                    }
                }
            }
            return false;

        }
        public static IPAddress AddIPAddress(IPAddress ip, int num)
        {
            long ipLong = IPToLong(ip) + num;
            if (ipLong >> 8 == IPToLong(ip) >> 8)
            {
                return LongToIP(ipLong);
            }
            // 4294967040 is 0xFFFFFF00, which keeps the first three octets.
            ipLong = ((IPToLong(ip) & 4294967040) | (ipLong & 255));
            return LongToIP(ipLong);

        }
        private static long IPToLong(IPAddress ip)
        {
            long[] ipBytes = new long[4];
            string[] ipSplits = ip.ToString().Split(new char[] { '.' });
            ipBytes[0] = long.Parse(ipSplits[0]);
            ipBytes[1] = long.Parse(ipSplits[1]);
            ipBytes[2] = long.Parse(ipSplits[2]);
            ipBytes[3] = long.Parse(ipSplits[3]);
            return (ipBytes[0] << 24) + (ipBytes[1] << 16) + (ipBytes[2] << 8) + ipBytes[3];
        }
        private static IPAddress LongToIP(long longIP)
        {
            StringBuilder ip = new StringBuilder("");
            ip.Append((longIP >> 24));
            ip.Append(".");
            // 16777215 is 0xFFFFFF, so this isolates the second octet. The next masks, 0xFFFF and
            // 0xFF, isolate the third and fourth.
            ip.Append((longIP & 16777215) >> 16);
            ip.Append(".");
            ip.Append((longIP & 65535) >> 8);
            ip.Append(".");
            ip.Append((longIP & 255));
            return IPAddress.Parse(ip.ToString());
        }
        public static IPAddress LowIPAddressCheck(IPAddress ip)
        {
            long ipLongCode = IPToLong(ip);
            string[] ipSplits = ip.ToString().Split(new char[] { '.' });
            if (Convert.ToInt32(ipSplits[3]) <= 20)
            {
                ipLongCode = ipLongCode & 4294967040;
                ipLongCode = ipLongCode + 21;
                return LongToIP(ipLongCode);
            }
            else if (Convert.ToInt32(ipSplits[3]) <= 120 && Convert.ToInt32(ipSplits[3]) >= 100)
            {
                ipLongCode = ipLongCode & 4294967040;
                ipLongCode = ipLongCode + 121;
                return LongToIP(ipLongCode);
            }
            else
            {
                return ip;
            }

        }
        public static bool IsInTheSameSubnet(IPAddress ip, IPAddress subnetmask, IPAddress ip2)
        {
            // Both addresses are ANDed with the mask, and the resulting network parts are
            // compared.
            if ((IPToLong(ip) & IPToLong(subnetmask)) == ((IPToLong(ip2) & IPToLong(subnetmask))))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

    }
}
