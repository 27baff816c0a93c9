/*
 * Finds IP cameras of four kinds on the local network over UDP and changes their network settings.
 * Choosing a local address binds three sockets to it, each with a background thread that hands
 * every datagram to the UI thread. ReceiveReply routes each datagram by the socket it arrived on
 * and turns it into a Camera for the list or into a status line. Selecting a camera fills the
 * settings boxes; the Set button checks them, remembers the camera in setCamera and sends the
 * kind-specific set messages. The camera's replies are then reported through ShowSetResult.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Singal_Form_Search_Tool
{
    public partial class Main : Form
    {
        //RunTop 协议的 cseq：搜索、设置IP、设置端口
        public static string csq = "1";
        public static string setRuntopIP = "2";
        public static string setRuntopPort = "3";

        /// <summary>
        /// Random 32 hex digits (format "N" has no dashes), fixed for the life of the process and
        /// sent with every Hichip and RunTop search and set request.
        /// </summary>
        private static readonly string clientID = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Bound to local port 12222; receives Hichip replies.
        /// </summary>
        private Socket hichipSocket;
        /// <summary>
        /// Bound to local port 41032; receives RunTop replies.
        /// </summary>
        private Socket runTopSocket;
        /// <summary>
        /// Bound to a port the OS chooses; shared by Object and Reecam traffic, which ReceiveReply
        /// tells apart by content.
        /// </summary>
        private Socket objectSocket;
        /// <summary>
        /// Camera of the last Set request, used to label the set replies; null until the first Set.
        /// </summary>
        private Camera setCamera;

        public Main()
        {
            InitializeComponent();
            // Applies the saved language to the controls before the lists are filled.
            SelectLanguages.SetApplicationLanguage(this);
            foreach (IPAddress ip in new PCNetwork().GetAllIPs())
            {
                comboBoxLocalIP.Items.Add(ip);
            }
            // Setting the index raises comboBoxLocalIP_SelectedIndexChanged, which is wired in
            // InitializeComponent, so the sockets are opened here. Searching before this would
            // pass null sockets to the senders.
            comboBoxLocalIP.SelectedIndex = 0;
            foreach (string language in SelectLanguages.GetShowLanguageList())
            {
                comboBoxLanguage.Items.Add(language);
            }
            comboBoxLanguage.SelectedItem = SelectLanguages.GetSelectedShowLanguage(SelectLanguages.GetSelectedLanguage());
            // Subscribed only after the initial selection, so showing the saved language does not
            // store it again or reapply it.
            comboBoxLanguage.SelectedIndexChanged += new EventHandler(comboBoxLanguage_SelectedIndexChanged);
        }

        #region UDP
        private void comboBoxLocalIP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Closing the old sockets first ends their receive threads and frees ports 12222 and
            // 41032, so the new Bind calls do not collide with them.
            CloseSockets();
            IPAddress localIP = (IPAddress)comboBoxLocalIP.SelectedItem;
            hichipSocket = OpenSocket(localIP, 12222);
            runTopSocket = OpenSocket(localIP, 41032);
            // Port 0 lets the OS pick a free port, so this socket never clashes with another
            // instance.
            objectSocket = OpenSocket(localIP, 0);
        }

        private Socket OpenSocket(IPAddress localIP, int port)
        {
            // IPv4 only, matching the IPAddress items that fill comboBoxLocalIP.
            Socket udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            udpSocket.Bind(new IPEndPoint(localIP, port));
            // One thread per socket; it blocks in Receive until the socket is closed.
            Thread receiveThread = new Thread(() => ReceiveUDP(udpSocket));
            // A background thread does not keep the process alive after the form closes.
            receiveThread.IsBackground = true;
            receiveThread.Start();
            return udpSocket;
        }

        private void ReceiveUDP(Socket udpSocket)
        {
            byte[] buffer = new byte[4096];
            try
            {
                while (true)
                {
                    int length = udpSocket.Receive(buffer);
                    // A new array is needed because buffer is overwritten by the next Receive
                    // before the queued UI callback runs.
                    byte[] data = new byte[length];
                    Array.Copy(buffer, data, length);
                    // BeginInvoke needs a window handle; datagrams that arrive without one are
                    // dropped.
                    if (IsHandleCreated)
                    {
                        // Queues the reply on the UI thread, where the list and labels may be
                        // changed.
                        BeginInvoke(new Action(() => ReceiveReply(udpSocket, data)));
                    }
                }
            }
            catch (Exception)
            {
                //套接字已关闭
            }
        }

        private void CloseSockets()
        {
            // The first call comes before any socket exists, hence the null checks. The fields
            // keep pointing at the closed sockets until they are replaced.
            foreach (Socket udpSocket in new Socket[] { hichipSocket, runTopSocket, objectSocket })
            {
                if (udpSocket != null)
                {
                    udpSocket.Close();
                }
            }
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseSockets();
        }

        private void ReceiveReply(Socket udpSocket, byte[] data)
        {
            try
            {
                // Matching by reference means a datagram queued from a socket that has since been
                // replaced matches no branch and is dropped.
                if (udpSocket == hichipSocket)
                {
                    ReceiveHichipReply(Encoding.ASCII.GetString(data));
                }
                else if (udpSocket == runTopSocket)
                {
                    ReceiveRunTopReply(Encoding.ASCII.GetString(data));
                }
                else if (udpSocket == objectSocket && GetObjectCameraProperty.IsObjectMessage(data))
                {
                    // Object and Reecam replies share objectSocket; IsObjectMessage decides, and
                    // anything else on that socket is parsed as Reecam.
                    ReceiveObjectReply(data);
                }
                else if (udpSocket == objectSocket)
                {
                    ReceiveReecamReply(data);
                }
            }
            catch (Exception)
            {
                //不是相机的回复（例如本机发出的广播）
            }
        }
        #endregion

        #region 回复
        private void ReceiveHichipReply(string data)
        {
            // "1" is the sequence value of a search reply; "2" and "3" are the replies to the
            // set-IP and set-port requests.
            if (GetHichipCameraProperty.IsReply(data, "1"))
            {
                // The same constructor order is used in every handler: IP, port, serial, DHCP
                // flag, raw id bytes (Reecam only), name, gateway, mask, DNS, kind, device id. A
                // field that is missing or malformed throws, and ReceiveReply drops the whole
                // reply.
                AddCamera(new Camera(
                    IPAddress.Parse(GetHichipCameraProperty.GetCameraInfo(data, GetHichipCameraProperty.InfoType.IP)),
                    int.Parse(GetHichipCameraProperty.GetCameraInfo(data, GetHichipCameraProperty.InfoType.Port)),
                    GetHichipCameraProperty.GetCameraInfo(data, GetHichipCameraProperty.InfoType.SN),
                    GetHichipCameraProperty.GetCameraInfo(data, GetHichipCameraProperty.InfoType.IsDHCP) == "on",
                    null,
                    GetHichipCameraProperty.GetCameraInfo(data, GetHichipCameraProperty.InfoType.DeviceName),
                    IPAddress.Parse(GetHichipCameraProperty.GetCameraInfo(data, GetHichipCameraProperty.InfoType.Gateway)),
                    IPAddress.Parse(GetHichipCameraProperty.GetCameraInfo(data, GetHichipCameraProperty.InfoType.SubnetMask)),
                    IPAddress.Parse(GetHichipCameraProperty.GetCameraInfo(data, GetHichipCameraProperty.InfoType.PriDNS)),
                    "Hichip",
                    GetHichipCameraProperty.GetCameraInfo(data, GetHichipCameraProperty.InfoType.DeviceID)));
            }
            else if (GetHichipCameraProperty.IsReply(data, "2") || GetHichipCameraProperty.IsReply(data, "3"))
            {
                // A Set sends two requests, so this can run twice; the label keeps the later
                // result.
                ShowSetResult(GetHichipCameraProperty.IsSuccess(data));
            }
        }

        private void ReceiveRunTopReply(string data)
        {
            // csq, setRuntopIP and setRuntopPort are the same sequence values that SendRunTopUDP
            // puts in the requests.
            if (GetRunTopCameraProperty.IsReply(data, csq))
            {
                AddCamera(new Camera(
                    IPAddress.Parse(GetRunTopCameraProperty.GetCameraInfo(data, GetRunTopCameraProperty.InfoType.IP)),
                    int.Parse(GetRunTopCameraProperty.GetCameraInfo(data, GetRunTopCameraProperty.InfoType.Port)),
                    GetRunTopCameraProperty.GetCameraInfo(data, GetRunTopCameraProperty.InfoType.SN),
                    GetRunTopCameraProperty.GetCameraInfo(data, GetRunTopCameraProperty.InfoType.IsDHCP) == "on",
                    null,
                    GetRunTopCameraProperty.GetCameraInfo(data, GetRunTopCameraProperty.InfoType.DeviceName),
                    IPAddress.Parse(GetRunTopCameraProperty.GetCameraInfo(data, GetRunTopCameraProperty.InfoType.Gateway)),
                    IPAddress.Parse(GetRunTopCameraProperty.GetCameraInfo(data, GetRunTopCameraProperty.InfoType.SubnetMask)),
                    IPAddress.Parse(GetRunTopCameraProperty.GetCameraInfo(data, GetRunTopCameraProperty.InfoType.PriDNS)),
                    "RunTop",
                    GetRunTopCameraProperty.GetCameraInfo(data, GetRunTopCameraProperty.InfoType.DeviceID)));
            }
            else if (GetRunTopCameraProperty.IsReply(data, setRuntopIP) || GetRunTopCameraProperty.IsReply(data, setRuntopPort))
            {
                ShowSetResult(GetRunTopCameraProperty.IsSuccess(data));
            }
        }

        private void ReceiveObjectReply(byte[] data)
        {
            // The text fields are read from an ASCII copy, while port and DHCP are read from the
            // raw bytes.
            string content = Encoding.ASCII.GetString(data);
            if (GetObjectCameraProperty.IsSearchReply(data))
            {
                string sn = GetObjectCameraProperty.GetCameraInfo(content, GetObjectCameraProperty.InfoType.SN);
                // The serial number also serves as the device id. BCASTPARAM is kept with the
                // camera because the Object set request is built from it.
                AddCamera(new Camera(
                    IPAddress.Parse(GetObjectCameraProperty.GetCameraInfo(content, GetObjectCameraProperty.InfoType.IP)),
                    GetObjectCameraProperty.GetPort(data),
                    sn,
                    GetObjectCameraProperty.IsDHCP(data),
                    null,
                    GetObjectCameraProperty.GetCameraInfo(content, GetObjectCameraProperty.InfoType.DeviceName),
                    IPAddress.Parse(GetObjectCameraProperty.GetCameraInfo(content, GetObjectCameraProperty.InfoType.Gateway)),
                    IPAddress.Parse(GetObjectCameraProperty.GetCameraInfo(content, GetObjectCameraProperty.InfoType.SubnetMask)),
                    IPAddress.Parse(GetObjectCameraProperty.GetCameraInfo(content, GetObjectCameraProperty.InfoType.SecDNS)),
                    "Object",
                    sn,
                    GetObjectCameraProperty.GetBCASTPARAM(data)));
            }
            else if (GetObjectCameraProperty.IsSetIPReply(data))
            {
                ShowSetResult(GetObjectCameraProperty.IsSuccess(data));
            }
        }

        private void ReceiveReecamReply(byte[] data)
        {
            // Opcode 1 is a search reply and 3 a set-IP reply; other opcodes are ignored.
            if (GetReecamCameraProperty.GetOPCode(data) == 1)
            {
                // The raw id bytes from offset 23 are stored as Camera.ID, and the Reecam set
                // request sends them back.
                byte[] id = GetReecamCameraProperty.GetByteArray(data, 23);
                // The id is padded with NUL bytes, so they are trimmed before it is shown as the
                // serial.
                string sn = Encoding.ASCII.GetString(id).TrimEnd('\0');
                AddCamera(new Camera(
                    GetReecamCameraProperty.ByteToIP(data, 57),
                    GetReecamCameraProperty.GetPort(data, 85),
                    sn,
                    GetReecamCameraProperty.GetDHCPStatus(data),
                    id,
                    GetReecamCameraProperty.GetStringUTF8(data, 36).Split('\0')[0],
                    GetReecamCameraProperty.ByteToIP(data, 65),
                    GetReecamCameraProperty.ByteToIP(data, 61),
                    GetReecamCameraProperty.ByteToIP(data, 69),
                    "Reecam",
                    sn));
            }
            else if (GetReecamCameraProperty.GetOPCode(data) == 3)
            {
                // A return value of 0 counts as success, anything else as failure.
                ShowSetResult(GetReecamCameraProperty.GetSetIPReturn(data) == 0);
            }
        }

        private void AddCamera(Camera camera)
        {
            // Each reply adds an entry; the list is emptied only by a new search.
            listBoxCameras.Items.Add(camera);
        }

        private void ShowSetResult(bool success)
        {
            // Set replies that arrive before any Set was sent are not reported.
            if (setCamera != null)
            {
                labelStatus.Text = setCamera.CamType + " " + setCamera.SN + (success ? ": settings changed" : ": setting failed");
            }
        }
        #endregion

        #region 界面
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // Results of the previous search are removed, so the list holds only replies to this
            // search.
            listBoxCameras.Items.Clear();
            SendHichipUDP.SendSearchUDPMessage(hichipSocket, clientID);
            SendObjectUDP.SendSearchUDPMessage(objectSocket);
            // Reecam search is opcode 0 with an empty body, sent through the shared objectSocket.
            SendReecamUDP.SendUDPMessageByMultipleWithByte(objectSocket, 0, new byte[0]);
            SendRunTopUDP.SendSearchUDPMessage(runTopSocket, clientID);
            labelStatus.Text = "Search sent";
        }

        private void listBoxCameras_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null after Clear or when nothing is selected; the boxes then keep
            // their old values.
            Camera camera = listBoxCameras.SelectedItem as Camera;
            if (camera != null)
            {
                textBoxIP.Text = camera.IP.ToString();
                textBoxSubnetMask.Text = camera.SubnetMask.ToString();
                textBoxGateway.Text = camera.Gateway.ToString();
                textBoxDNS.Text = camera.DNS.ToString();
                textBoxPort.Text = camera.Port.ToString();
                // User name and password are never filled from the camera; the user types them.
                checkBoxDHCP.Checked = camera.isDHCP;
            }
        }

        /// <summary>
        /// Returns the first failed check as a message, or null when everything passes. The IP,
        /// mask and gateway checks must come before the subnet check, because IPAddress.Parse
        /// throws on text that fails them.
        /// </summary>
        private string CheckSettings()
        {
            ushort port;
            if (!(listBoxCameras.SelectedItem is Camera))
            {
                return "Select a camera first";
            }
            if (!MainHelper.IPCheck(textBoxIP.Text))
            {
                return "IP address is not valid";
            }
            if (!MainHelper.SubnetMaskCheck(textBoxSubnetMask.Text))
            {
                return "Subnet mask is not valid";
            }
            if (!MainHelper.IPCheck(textBoxGateway.Text))
            {
                return "Gateway is not valid";
            }
            if (!MainHelper.IPCheck(textBoxDNS.Text))
            {
                return "DNS is not valid";
            }
            if (!MainHelper.IsInTheSameSubnet(IPAddress.Parse(textBoxIP.Text), IPAddress.Parse(textBoxSubnetMask.Text), IPAddress.Parse(textBoxGateway.Text)))
            {
                return "Gateway is not in the subnet of the IP address";
            }
            // ushort limits the port to 0 through 65535, so the int.Parse in buttonSetIP_Click
            // cannot fail afterwards.
            if (!ushort.TryParse(textBoxPort.Text, out port))
            {
                return "Port is not a number";
            }
            return null;
        }

        private void buttonSetIP_Click(object sender, EventArgs e)
        {
            string error = CheckSettings();
            if (error != null)
            {
                labelStatus.Text = error;
                return;
            }
            // Stored before sending so that ShowSetResult can name the camera when the replies
            // come in.
            setCamera = (Camera)listBoxCameras.SelectedItem;
            string username = textBoxUsername.Text;
            string password = textBoxPassword.Text;
            string ip = textBoxIP.Text;
            string subnetmask = textBoxSubnetMask.Text;
            string gateway = textBoxGateway.Text;
            string dns = textBoxDNS.Text;
            int port = int.Parse(textBoxPort.Text);
            bool isDHCP = checkBoxDHCP.Checked;
            // Hichip and RunTop get separate IP and port requests, while Object and Reecam carry
            // the port in the one set request. An unmatched kind sends nothing.
            switch (setCamera.CamType)
            {
                case "Hichip":
                    // isDHCP is passed for two parameters of the Hichip request.
                    SendHichipUDP.SendSetIPUDPMessage(hichipSocket, clientID, setCamera.DeviceID, username, password, ip, subnetmask, gateway, dns, isDHCP, isDHCP);
                    SendHichipUDP.SendSetPortUDPMessage(hichipSocket, clientID, setCamera.DeviceID, username, password, port);
                    break;
                case "RunTop":
                    SendRunTopUDP.SendSetIPUDPMessage(runTopSocket, clientID, setCamera.DeviceID, username, password, ip, subnetmask, gateway, dns, isDHCP);
                    SendRunTopUDP.SendSetPortUDPMessage(runTopSocket, clientID, setCamera.DeviceID, username, password, port);
                    break;
                case "Object":
                    // Object and Reecam requests both go out on objectSocket, the socket their
                    // replies come back to.
                    SendObjectUDP.SendSetIPUDPMessage(objectSocket, username, password, ip, subnetmask, gateway, dns, isDHCP, port, setCamera.BCASTPARAM);
                    break;
                case "Reecam":
                    SendReecamUDP.SendSetIPUDPMessage(objectSocket, setCamera.ID, username, password, ip, subnetmask, gateway, dns, port);
                    break;
            }
            labelStatus.Text = setCamera.CamType + " " + setCamera.SN + ": sent";
        }

        private void buttonAutoIP_Click(object sender, EventArgs e)
        {
            PCNetwork network = new PCNetwork();
            // GetUniqueIP must succeed before UniqueIP, UniqueSubnetMask, UniqueGateway and DNS1
            // are read.
            if (!network.GetUniqueIP())
            {
                labelStatus.Text = "No single network to take an address from";
                return;
            }
            IPAddress ip = network.UniqueIP;
            // Steps forward from the PC's own address and stops at the first address that does not
            // answer a ping. After 254 tries the last address tried is used even if it answered.
            for (int i = 0; i < 254; i++)
            {
                ip = MainHelper.LowIPAddressCheck(MainHelper.AddIPAddress(ip, 1));
                if (!MainHelper.PingIPAddress(ip))
                {
                    break;
                }
            }
            textBoxIP.Text = ip.ToString();
            textBoxSubnetMask.Text = network.UniqueSubnetMask.ToString();
            textBoxGateway.Text = network.UniqueGateway.ToString();
            textBoxDNS.Text = network.DNS1.ToString();
            // A static address is being proposed, so DHCP is cleared; the port box is left
            // unchanged.
            checkBoxDHCP.Checked = false;
        }

        private void comboBoxLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index into the display list is also used on GetLanguageList, so both lists must
            // be in the same order.
            SelectLanguages.SetSelectedLanguage((string)SelectLanguages.GetLanguageList()[comboBoxLanguage.SelectedIndex]);
            // Reapplies the texts to this open form at once.
            SelectLanguages.SetApplicationLanguage(this);
        }
        #endregion
    }
}
