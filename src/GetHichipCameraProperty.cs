/*
 * Pulls fields out of a camera's text reply by taking the text between a key and the next CRLF.
 * GetCameraInfo maps each InfoType to its key, IsSuccess checks the first bracketed status word,
 * and IsReply checks the CSeq header. All three go through the one regex helper GetValue, which
 * gives an empty string when the key is absent.
 */
using System.Text.RegularExpressions;

namespace Singal_Form_Search_Tool
{
    public static class GetHichipCameraProperty
    {
        public enum InfoType
        {
            IP,
            SubnetMask,
            Gateway,
            PriDNS,
            SecDNS,
            Port,
            IsDHCP,
            IsAutoDNS,
            DeviceID,
            DeviceName,
            SN
        }

        /// <summary>
        /// Get the information from camera raw data
        /// </summary>
        /// <param name="data"></param>
        /// <param name="infotype"></param>
        /// <returns></returns>
        public static string GetCameraInfo(string data, InfoType infotype)
        {
            switch (infotype)
            {
                case InfoType.IP:
                    return GetValue(data, "IP=", "\r\n");
                case InfoType.SubnetMask:
                    return GetValue(data, "MASK=", "\r\n");
                case InfoType.Gateway:
                    return GetValue(data, "Gateway=", "\r\n");
                case InfoType.PriDNS:
                    return GetValue(data, "Fdns=", "\r\n");
                case InfoType.SecDNS:
                    return GetValue(data, "Sdns=", "\r\n");
                case InfoType.Port:
                    return GetValue(data, "Http-Port=", "\r\n");
                case InfoType.IsAutoDNS:
                    return GetValue(data, "Ddns=", "\r\n");
                case InfoType.IsDHCP:
                    return GetValue(data, "Dhcp=", "\r\n");
                case InfoType.DeviceID:
                    return GetValue(data, "Device-ID=", "\r\n");
                case InfoType.DeviceName:
                    return GetValue(data, "Device-Name=", "\r\n");
                case InfoType.SN:
                    return GetValue(data, "UID=", "\r\n");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Camera data is success
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool IsSuccess(string data)
        {
            // "[[]" and "[]]" are regex character classes for a literal '[' and ']', so
            // "[Success]\r\n" yields "Success"; any other first bracketed word, or none, gives
            // false.
            if (GetValue(data, @"[[]", @"[]]") == "Success")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the specific reply
        /// </summary>
        /// <param name="data"></param>
        /// <param name="replyCode"></param>
        /// <returns></returns>
        public static bool IsReply(string data, string replyCode)
        {
            // The CSeq value is compared exactly, so "CSeq:2\r\n" matches replyCode "2" but not
            // "02".
            if (GetValue(data, "CSeq:", "\r\n") == replyCode)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get the string in <start, end>
        /// </summary>
        /// <param name="str"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private static string GetValue(string str, string start, string end)
        {
            string rc = "";
            try
            {
                // start and end are inserted as regex text without escaping, so callers must pass
                // valid patterns. Lookbehind and lookahead keep both delimiters out of the match,
                // and the lazy "[.\s\S]*?" stops at the first end after the first start. Only the
                // first match is used, and no match gives Value "". A bad pattern or a null str
                // throws and is turned into "" below.
                Regex rg = new Regex(@"(?<=(" + start + "))[.\\s\\S]*?(?=(" + end + "))", RegexOptions.Multiline | RegexOptions.Singleline);
                rc = rg.Match(str).Value;
            }
            catch
            {
                rc = "";
            }

            return rc;
        }
    }
}
