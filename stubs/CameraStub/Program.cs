// Stand-in for the camera devices: one camera of each kind (Hichip, Object, Reecam, RunTop),
// its settings held in memory, answering search and set requests on the kinds' UDP ports.
// Usage: mono CameraStub.exe [user] [password]   (admin / admin by default)
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CameraStub
{
    class Cam
    {
        public string Id, Sn, Name, Ip, Mask, Gateway, Dns;
        public int Port;
        public bool Dhcp;
    }

    static class Program
    {
        static string user = "admin", password = "admin";
        static readonly object cameras = new object();
        static readonly Cam hichip = new Cam { Id = "HI-000001", Sn = "HICHIP00001", Name = "Hichip Cam", Ip = "192.168.1.88", Mask = "255.255.255.0", Gateway = "192.168.1.1", Dns = "192.168.1.1", Port = 80 };
        static readonly Cam obj = new Cam { Id = "OBJ2024000002", Sn = "OBJ2024000002", Name = "Object Cam", Ip = "10.0.0.50", Mask = "255.0.0.0", Gateway = "10.0.0.1", Dns = "10.0.0.2", Port = 8080 };
        static readonly Cam reecam = new Cam { Id = "RCM0000000003", Sn = "RCM0000000003", Name = "Reecam Cam", Ip = "192.168.77.33", Mask = "255.255.255.0", Gateway = "192.168.77.1", Dns = "192.168.77.1", Port = 81, Dhcp = true };
        static readonly Cam runTop = new Cam { Id = "RT-000004", Sn = "RUNTOP00004", Name = "RunTop Cam", Ip = "172.16.5.20", Mask = "255.255.0.0", Gateway = "172.16.0.1", Dns = "172.16.0.2", Port = 8081 };

        static void Main(string[] args)
        {
            if (args.Length == 2)
            {
                user = args[0];
                password = args[1];
            }
            Listen(12222, Hichip);
            Listen(8600, Object);
            Listen(10000, Reecam);
            Listen(41030, RunTop);
            Console.WriteLine("cameras listening");
            Thread.Sleep(Timeout.Infinite);
        }

        static void Listen(int port, Func<byte[], byte[]> answer)
        {
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, port));
            new Thread(() =>
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] request = udp.Receive(ref from);
                    byte[] reply = null;
                    lock (cameras)
                    {
                        try
                        {
                            reply = answer(request);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(port + ": bad request: " + e.Message);
                        }
                    }
                    Console.WriteLine(port + " from " + from + ": " + (reply == null ? "ignored" : "answered"));
                    if (reply != null)
                    {
                        udp.Send(reply, reply.Length, from);
                    }
                }
            }).Start();
        }

        // "-key value" pairs of a Hichip or RunTop command line
        static Dictionary<string, string> Options(string body)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            string[] words = body.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i + 1 < words.Length; i++)
            {
                if (words[i].StartsWith("-"))
                {
                    options[words[i].Substring(1)] = words[i + 1];
                }
            }
            return options;
        }

        // "Key:value" header lines up to the empty line; the rest is the body
        static Dictionary<string, string> Headers(string text, out string body)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int end = text.IndexOf("\r\n\r\n");
            body = end < 0 ? "" : text.Substring(end + 4);
            foreach (string line in (end < 0 ? text : text.Substring(0, end)).Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    headers[line.Substring(0, colon)] = line.Substring(colon + 1);
                }
            }
            return headers;
        }

        static void Apply(Cam cam, Dictionary<string, string> options)
        {
            string value;
            if (options.TryGetValue("ipaddr", out value)) cam.Ip = value;
            if (options.TryGetValue("netmask", out value)) cam.Mask = value;
            if (options.TryGetValue("gateway", out value)) cam.Gateway = value;
            if (options.TryGetValue("fdnsip", out value)) cam.Dns = value;
            if (options.TryGetValue("dhcp", out value)) cam.Dhcp = value == "on";
            if (options.TryGetValue("httpport", out value)) cam.Port = int.Parse(value);
        }

        static byte[] Hichip(byte[] request)
        {
            string body;
            Dictionary<string, string> headers = Headers(Encoding.ASCII.GetString(request), out body);
            string reply = "HDS/1.0 200 OK\r\nCSeq:" + headers["CSeq"] + "\r\n\r\n";
            if (Encoding.ASCII.GetString(request).StartsWith("SEARCH"))
            {
                return Encoding.ASCII.GetBytes(reply + "Device-ID=" + hichip.Id + "\r\nDevice-Name=" + hichip.Name
                    + "\r\nIP=" + hichip.Ip + "\r\nMASK=" + hichip.Mask + "\r\nGateway=" + hichip.Gateway
                    + "\r\nFdns=" + hichip.Dns + "\r\nSdns=8.8.8.8\r\nDhcp=" + (hichip.Dhcp ? "on" : "off")
                    + "\r\nDdns=" + (hichip.Dhcp ? "1" : "0") + "\r\nHttp-Port=" + hichip.Port + "\r\nUID=" + hichip.Sn + "\r\n");
            }
            if (headers["Device-ID"] != hichip.Id)
            {
                return null;
            }
            if (headers["Authorization"] != "Basic " + user + ":" + password)
            {
                return Encoding.ASCII.GetBytes(reply + "[Unauthorized]\r\n");
            }
            Apply(hichip, Options(body));
            return Encoding.ASCII.GetBytes(reply + "[Success]\r\n");
        }

        static byte[] RunTop(byte[] request)
        {
            string body;
            Dictionary<string, string> headers = Headers(Encoding.ASCII.GetString(request), out body);
            string reply = "VVVDEVS/2.0 200 OK\r\ncseq:" + headers["cseq"] + "\r\ndevice-id:" + runTop.Id + "\r\n\r\n";
            if (headers["cmdtype"] == "search")
            {
                return Encoding.ASCII.GetBytes(reply + "var respcode = \"200\";\r\nvar ip = \"" + runTop.Ip + "\" ;\r\nvar netmask = \"" + runTop.Mask
                    + "\" ;\r\nvar gateway = \"" + runTop.Gateway + "\" ;\r\nvar fdnsip = \"" + runTop.Dns + "\" ;\r\nvar sdnsip = \"8.8.8.8\" ;\r\nvar dnsstat = \""
                    + (runTop.Dhcp ? "1" : "0") + "\" ;\r\nvar dhcpflag = \"" + (runTop.Dhcp ? "on" : "off") + "\" ;\r\nvar http-port = \"" + runTop.Port
                    + "\";\r\nvar dev-name = \"" + runTop.Name + "\";\r\nvar p2p-id = \"" + runTop.Sn + "\";\r\n");
            }
            if (headers["device-id"] != runTop.Id)
            {
                return null;
            }
            if (headers["user"] != user || headers["pwd"] != password)
            {
                return Encoding.ASCII.GetBytes(reply + "var respcode = \"401\";\r\n");
            }
            Apply(runTop, Options(body));
            return Encoding.ASCII.GetBytes(reply + "var respcode = \"200\";\r\n");
        }

        // Object: 4-byte head, then a 320-byte block; offsets below are packet offsets
        static void PutString(byte[] packet, int offset, int length, string value)
        {
            Array.Clear(packet, offset, length);
            Encoding.ASCII.GetBytes(value, 0, Math.Min(value.Length, length), packet, offset);
        }

        static string GetString(byte[] packet, int offset, int length)
        {
            return Encoding.ASCII.GetString(packet, offset, length).TrimEnd('\0');
        }

        static byte[] Object(byte[] request)
        {
            if (request[0] != 0x44 || request[1] != 0x48)
            {
                return null;
            }
            if (request[2] == 0x02)
            {
                if (GetString(request, 92, 32) != obj.Sn)
                {
                    return null;
                }
                bool allowed = GetString(request, 236, 32) == user && GetString(request, 268, 32) == password;
                if (allowed)
                {
                    obj.Ip = GetString(request, 4, 16);
                    obj.Mask = GetString(request, 20, 16);
                    obj.Gateway = GetString(request, 36, 16);
                    obj.Dns = GetString(request, 68, 16);
                    obj.Port = BitConverter.ToUInt16(request, 90);
                    obj.Dhcp = request[301] == 1;
                }
                byte[] setReply = ObjectPacket(0x02, 325);
                setReply[324] = (byte)(allowed ? 0 : 1);
                return setReply;
            }
            return ObjectPacket(0x01, 324);
        }

        static byte[] ObjectPacket(byte kind, int length)
        {
            byte[] packet = new byte[length];
            packet[0] = 0x44;
            packet[1] = 0x48;
            packet[2] = kind;
            packet[3] = 0x08;
            PutString(packet, 4, 16, obj.Ip);
            PutString(packet, 20, 16, obj.Mask);
            PutString(packet, 36, 16, obj.Gateway);
            PutString(packet, 52, 16, "8.8.8.8");
            PutString(packet, 68, 16, obj.Dns);
            BitConverter.GetBytes((ushort)obj.Port).CopyTo(packet, 90);
            PutString(packet, 92, 32, obj.Sn);
            PutString(packet, 124, 15, obj.Name);
            PutString(packet, 236, 32, user);
            packet[301] = (byte)(obj.Dhcp ? 1 : 0);
            return packet;
        }

        // Reecam: 23-byte "MO_I" head with the opcode at 4, then the body
        static byte[] Reecam(byte[] request)
        {
            if (Encoding.ASCII.GetString(request, 0, 4) != "MO_I")
            {
                return null;
            }
            int opcode = BitConverter.ToUInt16(request, 4);
            if (opcode == 0)
            {
                byte[] reply = ReecamPacket(1, 65);
                PutString(reply, 23, 13, reecam.Id);
                PutString(reply, 36, 21, reecam.Name);
                IPAddress.Parse(reecam.Ip).GetAddressBytes().CopyTo(reply, 57);
                IPAddress.Parse(reecam.Mask).GetAddressBytes().CopyTo(reply, 61);
                IPAddress.Parse(reecam.Gateway).GetAddressBytes().CopyTo(reply, 65);
                IPAddress.Parse(reecam.Dns).GetAddressBytes().CopyTo(reply, 69);
                reply[85] = (byte)(reecam.Port >> 8);
                reply[86] = (byte)reecam.Port;
                reply[87] = (byte)(reecam.Dhcp ? 1 : 0);
                return reply;
            }
            if (opcode != 2 || GetString(request, 27, 13) != reecam.Id)
            {
                return null;
            }
            bool allowed = GetString(request, 40, 13) == user && GetString(request, 53, 13) == password;
            if (allowed)
            {
                reecam.Ip = new IPAddress(new[] { request[66], request[67], request[68], request[69] }).ToString();
                reecam.Mask = new IPAddress(new[] { request[70], request[71], request[72], request[73] }).ToString();
                reecam.Gateway = new IPAddress(new[] { request[74], request[75], request[76], request[77] }).ToString();
                reecam.Dns = new IPAddress(new[] { request[78], request[79], request[80], request[81] }).ToString();
                reecam.Port = request[82] << 8 | request[83];
            }
            byte[] setReply = ReecamPacket(3, 2);
            setReply[23] = (byte)(allowed ? 0 : 1);
            return setReply;
        }

        static byte[] ReecamPacket(short opcode, int bodyLength)
        {
            byte[] packet = new byte[23 + bodyLength];
            Encoding.ASCII.GetBytes("MO_I").CopyTo(packet, 0);
            BitConverter.GetBytes(opcode).CopyTo(packet, 4);
            BitConverter.GetBytes(bodyLength).CopyTo(packet, 15);
            return packet;
        }
    }
}
