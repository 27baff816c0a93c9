namespace Singal_Form_Search_Tool
{
    partial class Main
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelLocalIP = new System.Windows.Forms.Label();
            this.comboBoxLocalIP = new System.Windows.Forms.ComboBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.listBoxCameras = new System.Windows.Forms.ListBox();
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.labelIP = new System.Windows.Forms.Label();
            this.textBoxIP = new System.Windows.Forms.TextBox();
            this.labelSubnetMask = new System.Windows.Forms.Label();
            this.textBoxSubnetMask = new System.Windows.Forms.TextBox();
            this.labelGateway = new System.Windows.Forms.Label();
            this.textBoxGateway = new System.Windows.Forms.TextBox();
            this.labelDNS = new System.Windows.Forms.Label();
            this.textBoxDNS = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.checkBoxDHCP = new System.Windows.Forms.CheckBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonSetIP = new System.Windows.Forms.Button();
            this.buttonAutoIP = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.groupBoxSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelLocalIP
            // 
            this.labelLocalIP.AutoSize = true;
            this.labelLocalIP.Location = new System.Drawing.Point(12, 15);
            this.labelLocalIP.Name = "labelLocalIP";
            this.labelLocalIP.Size = new System.Drawing.Size(53, 13);
            this.labelLocalIP.TabIndex = 0;
            this.labelLocalIP.Text = "Local IP:";
            // 
            // comboBoxLocalIP
            // 
            this.comboBoxLocalIP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLocalIP.Location = new System.Drawing.Point(90, 12);
            this.comboBoxLocalIP.Name = "comboBoxLocalIP";
            this.comboBoxLocalIP.Size = new System.Drawing.Size(160, 21);
            this.comboBoxLocalIP.TabIndex = 1;
            this.comboBoxLocalIP.SelectedIndexChanged += new System.EventHandler(this.comboBoxLocalIP_SelectedIndexChanged);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(260, 10);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(90, 25);
            this.buttonSearch.TabIndex = 2;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // labelLanguage
            // 
            this.labelLanguage.AutoSize = true;
            this.labelLanguage.Location = new System.Drawing.Point(440, 15);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(58, 13);
            this.labelLanguage.TabIndex = 3;
            this.labelLanguage.Text = "Language:";
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.Location = new System.Drawing.Point(530, 12);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(130, 21);
            this.comboBoxLanguage.TabIndex = 4;
            // 
            // listBoxCameras
            // 
            this.listBoxCameras.DisplayMember = "cameraShowInfo";
            this.listBoxCameras.Location = new System.Drawing.Point(12, 45);
            this.listBoxCameras.Name = "listBoxCameras";
            this.listBoxCameras.Size = new System.Drawing.Size(420, 303);
            this.listBoxCameras.TabIndex = 5;
            this.listBoxCameras.SelectedIndexChanged += new System.EventHandler(this.listBoxCameras_SelectedIndexChanged);
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Controls.Add(this.labelIP);
            this.groupBoxSettings.Controls.Add(this.textBoxIP);
            this.groupBoxSettings.Controls.Add(this.labelSubnetMask);
            this.groupBoxSettings.Controls.Add(this.textBoxSubnetMask);
            this.groupBoxSettings.Controls.Add(this.labelGateway);
            this.groupBoxSettings.Controls.Add(this.textBoxGateway);
            this.groupBoxSettings.Controls.Add(this.labelDNS);
            this.groupBoxSettings.Controls.Add(this.textBoxDNS);
            this.groupBoxSettings.Controls.Add(this.labelPort);
            this.groupBoxSettings.Controls.Add(this.textBoxPort);
            this.groupBoxSettings.Controls.Add(this.checkBoxDHCP);
            this.groupBoxSettings.Controls.Add(this.labelUsername);
            this.groupBoxSettings.Controls.Add(this.textBoxUsername);
            this.groupBoxSettings.Controls.Add(this.labelPassword);
            this.groupBoxSettings.Controls.Add(this.textBoxPassword);
            this.groupBoxSettings.Controls.Add(this.buttonSetIP);
            this.groupBoxSettings.Controls.Add(this.buttonAutoIP);
            this.groupBoxSettings.Location = new System.Drawing.Point(440, 45);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new System.Drawing.Size(220, 303);
            this.groupBoxSettings.TabIndex = 6;
            this.groupBoxSettings.TabStop = false;
            this.groupBoxSettings.Text = "Network settings";
            // 
            // labelIP
            // 
            this.labelIP.AutoSize = true;
            this.labelIP.Location = new System.Drawing.Point(10, 28);
            this.labelIP.Name = "labelIP";
            this.labelIP.Size = new System.Drawing.Size(61, 13);
            this.labelIP.TabIndex = 0;
            this.labelIP.Text = "IP address:";
            // 
            // textBoxIP
            // 
            this.textBoxIP.Location = new System.Drawing.Point(95, 25);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.Size = new System.Drawing.Size(115, 20);
            this.textBoxIP.TabIndex = 1;
            // 
            // labelSubnetMask
            // 
            this.labelSubnetMask.AutoSize = true;
            this.labelSubnetMask.Location = new System.Drawing.Point(10, 55);
            this.labelSubnetMask.Name = "labelSubnetMask";
            this.labelSubnetMask.Size = new System.Drawing.Size(73, 13);
            this.labelSubnetMask.TabIndex = 2;
            this.labelSubnetMask.Text = "Subnet mask:";
            // 
            // textBoxSubnetMask
            // 
            this.textBoxSubnetMask.Location = new System.Drawing.Point(95, 52);
            this.textBoxSubnetMask.Name = "textBoxSubnetMask";
            this.textBoxSubnetMask.Size = new System.Drawing.Size(115, 20);
            this.textBoxSubnetMask.TabIndex = 3;
            // 
            // labelGateway
            // 
            this.labelGateway.AutoSize = true;
            this.labelGateway.Location = new System.Drawing.Point(10, 82);
            this.labelGateway.Name = "labelGateway";
            this.labelGateway.Size = new System.Drawing.Size(52, 13);
            this.labelGateway.TabIndex = 4;
            this.labelGateway.Text = "Gateway:";
            // 
            // textBoxGateway
            // 
            this.textBoxGateway.Location = new System.Drawing.Point(95, 79);
            this.textBoxGateway.Name = "textBoxGateway";
            this.textBoxGateway.Size = new System.Drawing.Size(115, 20);
            this.textBoxGateway.TabIndex = 5;
            // 
            // labelDNS
            // 
            this.labelDNS.AutoSize = true;
            this.labelDNS.Location = new System.Drawing.Point(10, 109);
            this.labelDNS.Name = "labelDNS";
            this.labelDNS.Size = new System.Drawing.Size(33, 13);
            this.labelDNS.TabIndex = 6;
            this.labelDNS.Text = "DNS:";
            // 
            // textBoxDNS
            // 
            this.textBoxDNS.Location = new System.Drawing.Point(95, 106);
            this.textBoxDNS.Name = "textBoxDNS";
            this.textBoxDNS.Size = new System.Drawing.Size(115, 20);
            this.textBoxDNS.TabIndex = 7;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(10, 136);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(29, 13);
            this.labelPort.TabIndex = 8;
            this.labelPort.Text = "Port:";
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(95, 133);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(115, 20);
            this.textBoxPort.TabIndex = 9;
            // 
            // checkBoxDHCP
            // 
            this.checkBoxDHCP.AutoSize = true;
            this.checkBoxDHCP.Location = new System.Drawing.Point(95, 160);
            this.checkBoxDHCP.Name = "checkBoxDHCP";
            this.checkBoxDHCP.Size = new System.Drawing.Size(56, 17);
            this.checkBoxDHCP.TabIndex = 10;
            this.checkBoxDHCP.Text = "DHCP";
            this.checkBoxDHCP.UseVisualStyleBackColor = true;
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Location = new System.Drawing.Point(10, 190);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(61, 13);
            this.labelUsername.TabIndex = 11;
            this.labelUsername.Text = "User name:";
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Location = new System.Drawing.Point(95, 187);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(115, 20);
            this.textBoxUsername.TabIndex = 12;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(10, 217);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 13;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(95, 214);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(115, 20);
            this.textBoxPassword.TabIndex = 14;
            // 
            // buttonSetIP
            // 
            this.buttonSetIP.Location = new System.Drawing.Point(10, 255);
            this.buttonSetIP.Name = "buttonSetIP";
            this.buttonSetIP.Size = new System.Drawing.Size(95, 28);
            this.buttonSetIP.TabIndex = 15;
            this.buttonSetIP.Text = "Set";
            this.buttonSetIP.UseVisualStyleBackColor = true;
            this.buttonSetIP.Click += new System.EventHandler(this.buttonSetIP_Click);
            // 
            // buttonAutoIP
            // 
            this.buttonAutoIP.Location = new System.Drawing.Point(115, 255);
            this.buttonAutoIP.Name = "buttonAutoIP";
            this.buttonAutoIP.Size = new System.Drawing.Size(95, 28);
            this.buttonAutoIP.TabIndex = 16;
            this.buttonAutoIP.Text = "Auto IP";
            this.buttonAutoIP.UseVisualStyleBackColor = true;
            this.buttonAutoIP.Click += new System.EventHandler(this.buttonAutoIP_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(12, 358);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(648, 20);
            this.labelStatus.TabIndex = 7;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 387);
            this.Controls.Add(this.labelLocalIP);
            this.Controls.Add(this.comboBoxLocalIP);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.labelLanguage);
            this.Controls.Add(this.comboBoxLanguage);
            this.Controls.Add(this.listBoxCameras);
            this.Controls.Add(this.groupBoxSettings);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Main";
            this.Text = "IP Camera Search Tool";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelLocalIP;
        private System.Windows.Forms.ComboBox comboBoxLocalIP;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Label labelLanguage;
        private System.Windows.Forms.ComboBox comboBoxLanguage;
        private System.Windows.Forms.ListBox listBoxCameras;
        private System.Windows.Forms.GroupBox groupBoxSettings;
        private System.Windows.Forms.Label labelIP;
        private System.Windows.Forms.TextBox textBoxIP;
        private System.Windows.Forms.Label labelSubnetMask;
        private System.Windows.Forms.TextBox textBoxSubnetMask;
        private System.Windows.Forms.Label labelGateway;
        private System.Windows.Forms.TextBox textBoxGateway;
        private System.Windows.Forms.Label labelDNS;
        private System.Windows.Forms.TextBox textBoxDNS;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.CheckBox checkBoxDHCP;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Button buttonSetIP;
        private System.Windows.Forms.Button buttonAutoIP;
        private System.Windows.Forms.Label labelStatus;
    }
}
