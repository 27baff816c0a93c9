/*
 * Holds the network settings of one discovered camera and builds a tab-padded line of serial, name
 * and endpoint for display. Both constructors fill the same properties, and the second also keeps
 * a raw parameter block. The display text is computed once, during construction, so later changes
 * to SN, Name, IP or Port do not update cameraShowInfo. Each padding helper first cuts its input
 * at the first NUL character, so padded fixed-size fields show only their text.
 */
using System;
using System.Net;

namespace Singal_Form_Search_Tool
{
    public class Camera
    {
        /// <summary>
        /// cameraURL is built from ip and port, and cameraShowInfo is derived from sn, name and
        /// that endpoint, so sn and name must not be null here.
        /// </summary>
        public Camera(IPAddress ip, int port, string sn, bool dhcp, byte[] id, string name,IPAddress gateway,IPAddress subnetmask,IPAddress dns,string camtype,string deviceID)
        {
            //初始化相机各个属性
            this.cameraURL = new IPEndPoint(ip, port);
            this.isDHCP = dhcp;
            this.ID = id;
            this.IP = ip;
            this.Port = port;
            this.SN = sn;
            //初始化其他信息
            this.SubnetMask = subnetmask;
            this.Gateway = gateway;
            this.DNS = dns;
            this.Name = name;
            this.CamType = camtype;
            this.DeviceID = deviceID;
            //设置用于用户UI界面显示的信息
            this.cameraShowInfo = SetTabFormatWith3Tab(sn)
                                + SetTabFormatWith2Tab(name)
                                + this.cameraURL.ToString();
        }
        /// <summary>
        /// Does the same work as the other constructor and also stores the BCASTPARAM array
        /// reference as given.
        /// </summary>
        public Camera(IPAddress ip, int port, string sn, bool dhcp, byte[] id, string name, IPAddress gateway, IPAddress subnetmask, IPAddress dns, string camtype, string deviceID, byte[] BCASTPARAM)
        {
            //初始化相机各个属性
            this.cameraURL = new IPEndPoint(ip, port);
            this.isDHCP = dhcp;
            this.ID = id;
            this.IP = ip;
            this.Port = port;
            this.SN = sn;
            //初始化其他信息
            this.SubnetMask = subnetmask;
            this.Gateway = gateway;
            this.DNS = dns;
            this.Name = name;
            this.CamType = camtype;
            this.DeviceID = deviceID;
            //设置用于用户UI界面显示的信息
            this.cameraShowInfo = SetTabFormatWith3Tab(sn)
                                + SetTabFormatWith2Tab(name)
                                + this.cameraURL.ToString();
            this.BCASTPARAM = BCASTPARAM;

        }
        public IPEndPoint cameraURL { get; set; }
        /// <summary>
        /// Set once by the constructors as serial column + name column + "ip:port".
        /// </summary>
        public string cameraShowInfo { get; set; }
        public bool isDHCP { get; set; }
        public byte[] ID { get; set; }
        public IPAddress IP { get; set; }
        public int Port { get; set; }
        public string SN { get; set; }
        public IPAddress Gateway { get; set; }
        public IPAddress SubnetMask { get; set; }
        public IPAddress DNS { get; set; }
        public string Name { get; set; }
        public string CamType { get; set; }
        public byte[] BCASTPARAM { get; set; }
        public string DeviceID
        {
            get;
            set;
        }
        /// <summary>
        /// Pads to a column with a tab count chosen from the trimmed length: up to 8 characters
        /// gets four tabs, 9 to 16 gets two, and longer gets one. For example, "ABC\0\0" becomes
        /// "ABC\t\t\t\t".
        /// </summary>
        private string SetTabFormatWith3Tab(string rawString)
        {
            string str = "";
            // Split always returns at least one element, so index 0 is valid even for an empty
            // string.
            string snToShow = rawString.Split(new char[] { '\0' })[0];
            if (snToShow.Length <= 8)
            {
                str = str + snToShow + "\t\t\t\t";
            }
            else if (snToShow.Length > 8 && snToShow.Length <= 16)
            {
                str = str + snToShow + "\t\t";
            }
            else
            {
                str = str + snToShow + "\t";
            }
            return str;
        }
        /// <summary>
        /// Uses a strict limit: fewer than 8 characters gets two tabs, and 8 or more gets one. For
        /// example, "Door" becomes "Door\t\t".
        /// </summary>
        private string SetTabFormatWith2Tab(string rawString)
        {
            string str = "";
            string snToShow = rawString.Split(new char[] { '\0' })[0];
            if (snToShow.Length < 8)
            {
                str = str + snToShow + "\t\t";
            }
            else
            {
                str = str + snToShow + "\t";
            }

            return str;
        }
    }
}
