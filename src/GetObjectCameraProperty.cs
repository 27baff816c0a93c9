/*
 * Reads fields out of reply packets at fixed positions. Header checks compare the leading bytes
 * with 0x44 0x48, optionally followed by a two-byte command pair. Text fields are cut from the
 * packet as a string at fixed character offsets and trimmed of NULs. Numeric and flag fields are
 * read from the byte array. Callers must pass buffers long enough for the offsets used, because
 * the reads index directly and throw otherwise. For example, IsSuccess needs at least 325 bytes.
 */
using System;

namespace Singal_Form_Search_Tool
{
    public static class GetObjectCameraProperty
    {
        //要获取的属性名称
        public enum InfoType
        {
            IP,
            SubnetMask,
            Gateway,
            PriDNS,
            SecDNS,
            Port,
            SN,
            DeviceName
        }
        /// <summary>
        /// Maps each field to an offset and length in the string. For example, IP is characters 4
        /// to 19. Port has no case here, so it falls to default and returns an empty string. Port
        /// is read as bytes by GetPort instead.
        /// </summary>
        public static string GetCameraInfo(string data,InfoType infotype)
        {
            switch (infotype)
            {
                case InfoType.IP:
                    return GetValue(data, 4, 16);
                case InfoType.SubnetMask:
                    return GetValue(data, 20,16);
                case InfoType.Gateway:
                    return GetValue(data, 36,16);
                case InfoType.PriDNS:
                    return GetValue(data, 52,16);
                case InfoType.SecDNS:
                    return GetValue(data, 68,16);
                case InfoType.SN:
                    return GetValue(data, 92, 32);
                case InfoType.DeviceName:
                    return GetValue(data, 124, 15);
               
                default:
                    return "";
            }
        }
        public static bool IsSuccess(byte[] data)
        {
            // Byte 324 comes directly after the 320-byte block that GetBCASTPARAM copies from
            // offset 4 (4 + 320 = 324). Zero means success.
            if(data[324]==0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool IsSearchReply(byte[] data)
        {
            byte[] replyByte = new byte[] { 0x44, 0x48, 0x01, 0x08 };
            byte[] header = new byte[4];
            // Throws if data has fewer than 4 bytes.
            System.Array.Copy(data, 0, header, 0, 4);
            if (ByteArrayEquals(header, replyByte))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Matches only the two-byte prefix, so it accepts both the search and the set-IP reply
        /// headers.
        /// </summary>
        public static bool IsObjectMessage(byte[] data)
        {
            byte[] replyByte = new byte[] { 0x44, 0x48 };
            byte[] header = new byte[2];
            System.Array.Copy(data, 0, header, 0, 2);
            if (ByteArrayEquals(header, replyByte))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool IsSetIPReply(byte[] data)
        {
            byte[] replyByte = new byte[] { 0x44, 0x48, 0x02, 0x08 };
            byte[] header = new byte[4];
            System.Array.Copy(data, 0, header, 0, 4);
            if (ByteArrayEquals(header, replyByte))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Substring throws if str is shorter than start + length. Trim removes NULs at both ends
        /// only, so NULs in the middle stay.
        /// </summary>
        private static string GetValue(string str,int start,int length)
        {
            string name = str.Substring(start, length);
            name = name.Trim("\0".ToCharArray());
            return name;
        }
        /// <summary>
        /// Compares element by element and returns false at the first mismatch.
        /// </summary>
        private static bool ByteArrayEquals(byte[] b1, byte[] b2)
        {
            if (b1.Length != b2.Length) 
                return false;
            if (b1 == null || b2 == null)
                return false;
            for (int i = 0; i < b1.Length; ++i)
            {
                if (b1[i] != b2[i]) 
                    return false;
            }
            return true;
        }
        public static int GetPort(byte[] contentByte)
        {
            byte[] port = new byte[2];
            port[0] = contentByte[90];
            port[1] = contentByte[91];
            // BitConverter uses machine byte order. On little-endian hardware, byte 90 is the low
            // byte, so 0x50, 0x00 gives 80.
            return BitConverter.ToUInt16(port, 0);
        }
        public static byte[] GetBCASTPARAM(byte[] contentByte)
        {
            byte[] BCASTPARAM = new byte[320];
            // Copies everything between the 4-byte header and the status byte at 324.
            System.Array.Copy(contentByte, 4, BCASTPARAM, 0, 320);
            return BCASTPARAM;
        }
        public static bool IsDHCP(byte[] contentByte)
        {
            // Only the exact value 1 counts as DHCP. Any other value gives false.
            if (contentByte[301] == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }




    }
}
