/*
 * Pulls values out of a text reply by taking the text between a known prefix and a terminator.
 * Each InfoType has its own prefix. Some terminators have a space before the semicolon and some do
 * not, so each pair must match the reply exactly. A field that is missing, or whose pattern fails,
 * yields an empty string instead of an exception.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Singal_Form_Search_Tool
{
    public static class GetRunTopCameraProperty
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
            IsDHCP,
            IsAutoDNS,
            DeviceID,
            DeviceName, SN
        }
        public static string GetCameraInfo(string data,InfoType infotype)
        {
            switch (infotype)
            {
                case InfoType.Port:
                    return GetValue(data, "var http-port = \"", "\";\r\n");
                case InfoType.IP:
                    return GetValue(data, "var ip = \"", "\" ;\r\n");
                case InfoType.SubnetMask:
                    return GetValue(data, "var netmask = \"", "\" ;\r\n");
                case InfoType.Gateway:
                    return GetValue(data, "var gateway = \"", "\" ;\r\n");
                case InfoType.PriDNS:
                    return GetValue(data, "var fdnsip = \"", "\" ;\r\n");
                case InfoType.SecDNS:
                    return GetValue(data, "var sdnsip = \"", "\" ;\r\n");
                case InfoType.IsAutoDNS:
                    return GetValue(data, "var dnsstat = \"", "\" ;\r\n");
                case InfoType.IsDHCP:
                    return GetValue(data, "var dhcpflag = \"", "\" ;\r\n");
                case InfoType.DeviceID:
                    return GetValue(data, "device-id:", "\r\n");
                case InfoType.DeviceName:
                    return GetValue(data, "var dev-name = \"", "\";\r\n");
                case InfoType.SN:
                    return GetValue(data, "var p2p-id = \"", "\";\r\n");
                default:
                    return "";
            }

        }
        public static bool IsSuccess(string data)
        {
            // Success requires this exact text, including the quotes around 200.
            if (data.Contains("var respcode = \"200\""))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool IsReply(string data, string replyCode)
        {
            // Matches by exact string comparison on the value that follows "cseq:" up to the line
            // break.
            if (GetValue(data, "cseq:", "\r\n") == replyCode)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static string GetValue(string str, string start, string end)
        {
            string txt = "";
            try
            {
                // Lookbehind and lookahead keep the prefix and terminator out of the match, and
                // the lazy quantifier stops at the first terminator. Both are inserted as regex
                // syntax without escaping.
                Regex r = new Regex("(?<=(" + start + "))[.\\s\\S]*?(?=(" + end + "))", RegexOptions.Multiline | RegexOptions.Singleline);
                // When nothing matches, Match returns an unsuccessful match whose Value is an
                // empty string.
                txt = r.Match(str).Value;

            }
            catch
            {
                txt = "";
            }
            return txt;
        }
    }
}
