/*
 * Decodes fields of a reply by byte offset. IPs come from four bytes, the port from two bytes read
 * in big-endian order, text from 30-byte UTF-8 slices, and an id from 13 bytes. The caller chooses
 * the offset for those fields. The DHCP flag, the op code and the set-IP return code are read at
 * fixed positions.
 */
using System;
using System.Text;
using System.Net;

namespace Singal_Form_Search_Tool
{
    public static class GetReecamCameraProperty
    {
        public static IPAddress ByteToIP(byte[] contentByte, int startIndex)
        {
            byte[] ip = new byte[4];

            System.Array.Copy(contentByte, startIndex, ip, 0, 4);
            string ipAddress = null;
            for (int j = 0; j < ip.Length; j++)
            {
                //若不是第一个数组元素，则输出IP控制符"."
                if (j != 0)
                {
                    ipAddress += ".";
                }
                ipAddress = ipAddress + ip[j].ToString();
            }
            return IPAddress.Parse(ipAddress);
        }
        public static int GetPort(byte[] contentByte, int startIndex)
        {
            byte[] port = new byte[2];
            // Swaps the two bytes so that the big-endian wire value reads correctly through
            // BitConverter on little-endian hardware. For example, bytes 0x1F, 0x90 give 0x1F90 =
            // 8080.
            port[0] = contentByte[startIndex + 1];
            port[1] = contentByte[startIndex];
            return BitConverter.ToUInt16(port, 0);
        }
        public static string GetStringUTF8(byte[] contentByte, int startIndex)
        {
            byte[] contentBytesUTF8 = new byte[30];
            System.Array.Copy(contentByte, startIndex, contentBytesUTF8, 0, 30);
            // Always decodes exactly 30 bytes, so any trailing NUL bytes stay in the result as
            // '\0' characters.
            return System.Text.Encoding.GetEncoding("utf-8").GetString(contentBytesUTF8);
        }
        public static bool GetDHCPStatus(byte[] contentByte)
        {
            // Only the exact value 1 at byte 87 means DHCP is on.
            if (contentByte[87] == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static byte[] GetByteArray(byte[] contentByte, int startIndex)
        {
            byte[] bytesResult = new byte[13];
            System.Array.Copy(contentByte, startIndex, bytesResult, 0, 13);
            return bytesResult;

        }
        public static int GetOPCode(byte[] contentByte)
        {
            byte[] opCode = new byte[2];
            // Unlike GetPort, these bytes are not swapped, so the op code is read in machine byte
            // order.
            opCode[0] = contentByte[4];
            opCode[1] = contentByte[5];
            return BitConverter.ToUInt16(opCode, 0);
        }
        public static int GetSetIPReturn(byte[] contentByte)
        {
            byte[] returnCode = new byte[2];
            returnCode[0] = contentByte[23];
            returnCode[1] = contentByte[24];
            return BitConverter.ToUInt16(returnCode, 0);
        }

    }
}
