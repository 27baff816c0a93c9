/*
 * Builds text commands for one camera protocol and broadcasts them on UDP port 12222. Each builder
 * assembles an "HDS/1.0" request with CRLF-separated headers, encodes it as ASCII and passes it to
 * SendUDPMessageNoPort. The CSeq values 1, 2 and 3 mark search, set-IP and set-port requests, and
 * GetHichipCameraProperty.IsReply compares reply CSeq values against such codes.
 */
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace Singal_Form_Search_Tool
{
    public static class SendHichipUDP
    {
        /// <summary>
        /// Send hichip UDP Message
        /// </summary>
        /// <param name="udpSocket"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool SendUDPMessageNoPort(Socket udpSocket, byte[] message)
        {
            try
            {
                // Sends only from a socket whose local endpoint text contains ":12222". Any other
                // socket is skipped and true is still returned, while a socket error gives false.
                if (udpSocket.LocalEndPoint.ToString().Contains(":12222"))
                {
                    udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    udpSocket.SendTo(message, message.Length, SocketFlags.None, new IPEndPoint(IPAddress.Parse("255.255.255.255"), 12222));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void SendSetIPUDPMessage(Socket udpSocket, string clientID, string deviceID, string username, string password,
            string ip, string subnetmask, string gateway, string dns, bool isDHCP, bool isAutoDNS)
        {
            StringBuilder setting = new StringBuilder("netconf set -ipaddr ");
            setting.Append(ip);
            setting.Append(" -netmask ");
            setting.Append(subnetmask);
            setting.Append(" -gateway ");
            setting.Append(gateway);
            setting.Append(" -dhcp ");
            if (isDHCP)
            {
                setting.Append("on");
            }
            else
            {
                setting.Append("off");
            }
            setting.Append(" -fdnsip ");
            setting.Append(dns);
            setting.Append(" -sdnsip 8.8.8.8");
            setting.Append(" -dnsstat ");
            if (isAutoDNS)
            {
                setting.Append("1");
            }
            else
            {
                setting.Append("0");
            }

            StringBuilder sendmessage = new StringBuilder("CMD * HDS/1.0\r\n");
            sendmessage.Append("CSeq:2\r\n");
            sendmessage.Append("Client-ID:" + clientID + "\r\n");
            sendmessage.Append("Accept-Type:text/HDP\r\n");
            // username and password are written as-is after "Basic", joined by a colon.
            sendmessage.Append("Authorization:Basic " + username + ":" + password + "\r\n");
            sendmessage.Append("Device-ID:" + deviceID + "\r\n");
            // Content-Length counts the body's characters, which matches its byte count for ASCII
            // text. A blank line separates the headers from the body.
            sendmessage.Append("Content-Length:" + setting.Length + "\r\n\r\n");
            sendmessage.Append(setting);
            sendmessage.Append("\r\n\r\n");

            byte[] data = Encoding.ASCII.GetBytes(sendmessage.ToString());

            // The send result is dropped, so this method gives its caller no sign of whether the
            // packet went out.
            SendUDPMessageNoPort(udpSocket, data);
        }

        public static void SendSetPortUDPMessage(Socket udpSocket, string clientID, string deviceID, string username, string password, int port)
        {
            StringBuilder setting = new StringBuilder("httpport set -httpport ");
            setting.Append(port);

            StringBuilder sendmessage = new StringBuilder("CMD * HDS/1.0\r\n");
            sendmessage.Append("CSeq:3\r\n");
            sendmessage.Append("Client-ID:" + clientID + "\r\n");
            sendmessage.Append("Accept-Type:text/HDP\r\n");
            sendmessage.Append("Authorization:Basic " + username + ":" + password + "\r\n");
            sendmessage.Append("Device-ID:" + deviceID + "\r\n");
            // Example: port 80 gives the body "httpport set -httpport 80", so Content-Length is
            // 25.
            sendmessage.Append("Content-Length:" + setting.Length + "\r\n\r\n");
            sendmessage.Append(setting);
            sendmessage.Append("\r\n\r\n");

            byte[] data = Encoding.ASCII.GetBytes(sendmessage.ToString());

            SendUDPMessageNoPort(udpSocket, data);
        }

        public static void SendSearchUDPMessage(Socket udpSocket, string clientID)
        {
            StringBuilder sendmessage = new StringBuilder("SEARCH * HDS/1.0\r\n");
            sendmessage.Append("CSeq:1\r\n");
            sendmessage.Append("Client-ID:" + clientID + "\r\n");
            sendmessage.Append("Accept-Type:text/HDP\r\n");
            // A search carries no body, hence Content-Length:0 followed by the blank line that
            // ends the headers.
            sendmessage.Append("Content-Length:0\r\n\r\n");

            byte[] data = Encoding.ASCII.GetBytes(sendmessage.ToString());

            SendUDPMessageNoPort(udpSocket, data);
        }
    }
}
