/*
 * Builds binary commands for a second camera protocol and broadcasts them to UDP port 8600. Each
 * packet is a fixed four-byte header. For the set-IP command, the header is followed by a
 * caller-supplied parameter block into which fixed-width, zero-padded text fields are written at
 * fixed offsets.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Singal_Form_Search_Tool
{
    public static class SendObjectUDP
    {
        /// <summary>
        /// Send Search UDP Message - no port
        /// </summary>
        /// <param name="udpSocket"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool SendUDPMessageNoPort(Socket udpSocket, byte[] message)
        {
            try
            {
                // This reverses the port test in SendHichipUDP: a socket bound to port 12222 never
                // sends these packets yet still returns true, and a socket error gives false.
                if (!udpSocket.LocalEndPoint.ToString().Contains(":12222"))
                {
                    udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    udpSocket.SendTo(message, message.Length, SocketFlags.None, new IPEndPoint(IPAddress.Parse("255.255.255.255"), 8600));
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
            // The result is a followed by b; for example, a 4-byte header and a 300-byte block
            // give 304 bytes.
            byte[] result = new byte[a.Length + b.Length];
            a.CopyTo(result, 0);
            b.CopyTo(result, a.Length);
            return result;
        }

        /// <summary>
        /// Send Search UDP Message
        /// </summary>
        /// <param name="udpSocket"></param>
        public static void SendSearchUDPMessage(Socket udpSocket)
        {
            byte[] sendmessage = new byte[] { 0x44, 0x48, 0x01, 0x01 };
            SendUDPMessageNoPort(udpSocket, sendmessage);
        }

        /// <summary>
        /// Add 0 in the string
        /// </summary>
        /// <param name="raw"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private static string Add0InString(string raw, int length)
        {
            StringBuilder addString = new StringBuilder(raw);

            // Pads with '\0' up to length. A longer raw is returned unchanged, and the caller then
            // copies only length bytes of it.
            for (int i = 0; i < length - raw.Length; i++)
            {
                addString.Append("\0");
            }

            return addString.ToString();
        }

        /// <summary>
        /// Add 0 in the string and return the byte array
        /// </summary>
        /// <param name="raw"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private static byte[] Add0InStringReturnArray(string raw, int length)
        {
            // Encoding.Default follows the platform's default encoding, so one character can take
            // more than one byte; the array can exceed length, and callers copy only its first
            // length bytes.
            return Encoding.Default.GetBytes(Add0InString(raw, length));
        }

        /// <summary>
        /// Send UDP message to set IP
        /// </summary>
        /// <param name="udpSocket"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="ip"></param>
        /// <param name="subnetmask"></param>
        /// <param name="gateway"></param>
        /// <param name="dns"></param>
        /// <param name="isDHCP"></param>
        /// <param name="port"></param>
        /// <param name="BCASTPARAM"></param>
        public static void SendSetIPUDPMessage(Socket udpSocket, string username, string password,
            string ip, string subnetmask, string gateway, string dns, bool isDHCP, int port, byte[] BCASTPARAM)
        {
            Array.Copy(Add0InStringReturnArray(ip, 16), 0, BCASTPARAM, 0, 16);
            Array.Copy(Add0InStringReturnArray(subnetmask, 16), 0, BCASTPARAM, 16, 16);
            Array.Copy(Add0InStringReturnArray(gateway, 16), 0, BCASTPARAM, 32, 16);
            Array.Copy(Add0InStringReturnArray("8.8.8.8", 16), 0, BCASTPARAM, 48, 16);
            Array.Copy(Add0InStringReturnArray(dns, 16), 0, BCASTPARAM, 64, 16);

            // Username and password take 32 bytes each, at offsets 232 and 264.
            Array.Copy(Add0InStringReturnArray(username, 32), 0, BCASTPARAM, 232, 32);
            Array.Copy(Add0InStringReturnArray(password, 32), 0, BCASTPARAM, 264, 32);

            // Copies the int's first two bytes in machine byte order; for example, port 80 gives
            // 0x50 0x00 on a little-endian PC.
            Array.Copy(BitConverter.GetBytes(port), 0, BCASTPARAM, 86, 2);

            if (isDHCP)
            {
                BCASTPARAM[297] = 1;
            }
            else
            {
                BCASTPARAM[297] = 0;
            }

            // The first two bytes match the search header, and the third byte differs: 0x02 here,
            // 0x01 for search.
            byte[] FIXEDPARAM = new byte[] { 0x44, 0x48, 0x02, 0x01 };

            byte[] sendmessage = Combine2ByteArray(FIXEDPARAM, BCASTPARAM);

            SendUDPMessageNoPort(udpSocket, sendmessage);
        }
    }
}
