/*
 * Builds text commands for a third camera protocol, headed "VVVDEVS/2.0", and broadcasts them to
 * UDP port 41030 from a socket bound to port 41032. Headers are lowercase key:value lines ended by
 * a blank line, and command messages add credentials before it and a command line after it. Each
 * message's cseq is read from a static field of Main when the message is built.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace Singal_Form_Search_Tool
{
    public static class SendRunTopUDP
    {
        /// <summary>
        /// Send Run Top UDP message
        /// </summary>
        /// <param name="udpSocket"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool SendUDPMessageNoPort(Socket udpSocket, byte[] message)
        {
            try
            {
                // Sends only when the local endpoint contains ":41032", and the target is port
                // 41030. Other sockets are skipped with true, and socket errors give false.
                if (udpSocket.LocalEndPoint.ToString().Contains(":41032"))
                {
                    udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    udpSocket.SendTo(message, message.Length, SocketFlags.None, new IPEndPoint(IPAddress.Parse("255.255.255.255"), 41030));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Send Set IP UDP Message
        /// </summary>
        /// <param name="udpSocket"></param>
        /// <param name="clientID"></param>
        /// <param name="deviceID"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ip"></param>
        /// <param name="subnetmask"></param>
        /// <param name="gateway"></param>
        /// <param name="dns"></param>
        /// <param name="isDHCP"></param>
        public static void SendSetIPUDPMessage(Socket udpSocket, string clientID, string deviceID, string username, string password,
            string ip, string subnetmask, string gateway, string dns, bool isDHCP)
        {
            StringBuilder setting = new StringBuilder("netcfg -act set");
            // With DHCP on, only the DHCP and automatic-DNS switches are sent, and ip, subnetmask,
            // gateway and dns are ignored.
            if (isDHCP)
            {
                setting.Append(" -dhcp on");
                setting.Append(" -dnsstat 1");
            }
            else
            {
                setting.Append(" -ipaddr ");
                setting.Append(ip);
                setting.Append(" -netmask ");
                setting.Append(subnetmask);
                setting.Append(" -gateway ");
                setting.Append(gateway);
                setting.Append(" -fdnsip ");
                setting.Append(dns);
                setting.Append(" -sdnsip 8.8.8.8");
            }

            StringBuilder sendmessage = new StringBuilder("VVVDEVS/2.0\r\n");
            sendmessage.Append("client-id:" + clientID + "\r\n");
            sendmessage.Append("device-id:" + deviceID + "\r\n");
            // cseq takes the value of Main.setRuntopIP at the time of the call.
            sendmessage.Append("cseq:" + Main.setRuntopIP + "\r\n");
            sendmessage.Append("cmdtype:command\r\n");
            sendmessage.Append("user:" + username + "\r\n");
            // The blank line after pwd ends the header block; unlike the HDS messages, no
            // Content-Length header is sent.
            sendmessage.Append("pwd:" + password + "\r\n\r\n");
            sendmessage.Append(setting);
            sendmessage.Append("\r\n\r\n");

            byte[] data = Encoding.ASCII.GetBytes(sendmessage.ToString());

            SendUDPMessageNoPort(udpSocket, data);
        }

        /// <summary>
        /// Send Set Port UDP Message
        /// </summary>
        /// <param name="udpSocket"></param>
        /// <param name="clientID"></param>
        /// <param name="deviceID"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="port"></param>
        public static void SendSetPortUDPMessage(Socket udpSocket, string clientID, string deviceID, string username, string password, int port)
        {
            StringBuilder setting = new StringBuilder("netport -act set -httpport ");
            // Example: port 8080 gives the command line "netport -act set -httpport 8080".
            setting.Append(port);

            StringBuilder sendmessage = new StringBuilder("VVVDEVS/2.0\r\n");
            sendmessage.Append("client-id:" + clientID + "\r\n");
            sendmessage.Append("device-id:" + deviceID + "\r\n");
            // cseq takes the value of Main.setRuntopPort at the time of the call.
            sendmessage.Append("cseq:" + Main.setRuntopPort + "\r\n");
            sendmessage.Append("cmdtype:command\r\n");
            sendmessage.Append("user:" + username + "\r\n");
            sendmessage.Append("pwd:" + password + "\r\n\r\n");
            sendmessage.Append(setting);
            sendmessage.Append("\r\n\r\n");

            byte[] data = Encoding.ASCII.GetBytes(sendmessage.ToString());

            SendUDPMessageNoPort(udpSocket, data);
        }

        /// <summary>
        /// Send search UDP message
        /// </summary>
        /// <param name="udpSocket"></param>
        public static void SendSearchUDPMessage(Socket udpSocket, string clientID)
        {
            StringBuilder sendmessage = new StringBuilder("VVVDEVS/2.0\r\n");
            sendmessage.Append("client-id:" + clientID + "\r\n");
            // Uses "*" in place of a device ID, and a search sends no credentials and no command
            // line.
            sendmessage.Append("device-id:*\r\n");
            sendmessage.Append("cseq:" + Main.csq + "\r\n");
            // The blank line ends the message; nothing follows it.
            sendmessage.Append("cmdtype:search\r\n\r\n");

            byte[] data = Encoding.ASCII.GetBytes(sendmessage.ToString());

            SendUDPMessageNoPort(udpSocket, data);
        }
    }
}
