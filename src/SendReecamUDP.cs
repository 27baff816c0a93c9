using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;

namespace Singal_Form_Search_Tool
{
    public static class SendReecamUDP
    {
        #region Send and Receive
        /// <summary>
        /// Sets the broadcast option on each call. If the local endpoint text contains ":12222", it
        /// sends nothing but still returns true. It returns false only when an exception is thrown.
        /// </summary>
        public static bool SendUDPMessageNoPort(Socket udpSocket, byte[] message)
        {
            try
            {
                if (!udpSocket.LocalEndPoint.ToString().Contains(":12222"))
                {
                    udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    udpSocket.SendTo(message, message.Length, SocketFlags.None, new IPEndPoint(IPAddress.Parse("255.255.255.255"), 10000));
                }
                return true;
            }
            catch
            {
                return false;
            }

        }
        public static byte[] Combine2ByteArray(byte[] a, byte[] b)
        {
            // Returns a new array holding a followed by b.
            byte[] retArray = new byte[a.Length + b.Length];
            a.CopyTo(retArray, 0);
            b.CopyTo(retArray, a.Length);
            return retArray;
        }
        public static void SendUDPMessageByMultipleWithByte(Socket udpSocket, short operateCodeShort, byte[] contentMessage)
        {
            byte[] preByte = System.Text.Encoding.ASCII.GetBytes("MO_I");
            // BitConverter writes the op code and the length in machine byte order. The port in
            // the set-IP content is converted to network order first instead.
            byte[] operateCode = System.BitConverter.GetBytes(operateCodeShort);
            byte[] flag = new byte[1];
            byte[] reserved = new byte[8];
            byte[] messageLength = System.BitConverter.GetBytes(contentMessage.Length);
            byte[] reserved2 = new byte[4];
            //传输的流程
            //header byte[]
            byte[] headerPre = SendReecamUDP.Combine2ByteArray(preByte, operateCode);
            byte[] flagByteCom = SendReecamUDP.Combine2ByteArray(headerPre, flag);
            byte[] reservedByteCom = SendReecamUDP.Combine2ByteArray(flagByteCom, reserved);
            byte[] messageLengthByteCom = SendReecamUDP.Combine2ByteArray(reservedByteCom, messageLength);
            byte[] header = SendReecamUDP.Combine2ByteArray(messageLengthByteCom, reserved2);
            byte[] messageToSend = SendReecamUDP.Combine2ByteArray(header, contentMessage);
            SendReecamUDP.SendUDPMessageNoPort(udpSocket, messageToSend);
        }
        /// <summary>
        /// The content is a 4-byte DHCP type, then id, then 26 zero bytes, then IP, mask, gateway
        /// and DNS at 4 bytes each, then a 2-byte port.
        /// </summary>
        public static void SendSetIPUDPMessage(Socket udpSocket, byte[] id, string username, string password, string ip, string subnetmask, string gateway, string dns, int port)
        {
            byte[] dhcpType = new byte[] { 0x00, 0x00, 0x00, 0x01 };
            byte[] reserved2 = new byte[26];
            byte[] userNameByte = System.Text.Encoding.ASCII.GetBytes(username);
            byte[] passwordByte = System.Text.Encoding.ASCII.GetBytes(password);
            byte[] ipByte = GetIPAddressArray(ip);
            byte[] subnetmaskByte = GetIPAddressArray(subnetmask);
            byte[] gatewayByte = GetIPAddressArray(gateway);
            byte[] dnsByte = GetIPAddressArray(dns);
            // Converting to network order before GetBytes makes the port big-endian on the wire.
            // For example, 8080 is sent as 0x1F, 0x90.
            Int16 portShortHostToNetWork = System.Net.IPAddress.HostToNetworkOrder((Int16)port);
            byte[] portByte = System.BitConverter.GetBytes(portShortHostToNetWork);
            //传输的流程
            byte[] dhcpTypeIDByteCom = SendReecamUDP.Combine2ByteArray(dhcpType, id);
            byte[] userPasswordByteCom = SendReecamUDP.Combine2ByteArray(dhcpTypeIDByteCom, reserved2);
            byte[] ipByteCom = SendReecamUDP.Combine2ByteArray(userPasswordByteCom, ipByte);
            byte[] subnetmaskByteCom = SendReecamUDP.Combine2ByteArray(ipByteCom, subnetmaskByte);
            byte[] gatewayByteCom = SendReecamUDP.Combine2ByteArray(subnetmaskByteCom, gatewayByte);
            byte[] dnsByteCom = SendReecamUDP.Combine2ByteArray(gatewayByteCom, dnsByte);
            byte[] portByteCom = SendReecamUDP.Combine2ByteArray(dnsByteCom, portByte);
            // The username and password are written in place over existing bytes. With a 13-byte
            // id, offset 17 is the start of the 26-byte zero block (4 + 13 = 17), and offset 30
            // splits that block into two 13-byte fields.
            System.Array.Copy(userNameByte, 0, portByteCom, 17, userNameByte.Length);
            System.Array.Copy(passwordByte, 0, portByteCom, 30, passwordByte.Length);
            SendUDPMessageByMultipleWithByte(udpSocket, 2, portByteCom);

        }
        /// <summary>
        /// Expects at least four dot-separated integer parts. int.Parse throws on non-numeric text.
        /// </summary>
        private static byte[] GetIPAddressArray(string ip)
        {
            byte[] ipByteArray = new byte[4];
            string[] ipParts = ip.Split(new char[] { '.' });
            for (int i = 0; i < 4; i++)
            {
                ipByteArray[i] = (byte)int.Parse(ipParts[i]);
            }
            return ipByteArray;
        }
        #endregion 
    }

}
