using System.Drawing;
using System.Windows.Forms;

namespace WinFormsApp1
{
    partial class frmMain
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            label1 = new Label();
            linkLabel1 = new LinkLabel();
            grpConfiguration = new GroupBox();
            btnFirmware = new Button();
            btnConfiguration = new Button();
            btnOpen = new Button();
            lblNodeName = new Label();
            lblIpAddress = new Label();
            lblFwVersion = new Label();
            lblRSSI = new Label();
            label5 = new Label();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            groupBox1 = new GroupBox();
            listBox1 = new ListBox();
            grpConfiguration.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label1.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(12, 9);
            label1.Name = "label1";
            label1.Size = new Size(610, 35);
            label1.TabIndex = 5;
            label1.Text = "HeatBoosters appear only after you have completed the configuration and connection to your WiFi network is established. Read the manual for instructions.";
            // 
            // linkLabel1
            // 
            linkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            linkLabel1.AutoSize = true;
            linkLabel1.Location = new Point(472, 334);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new Size(150, 15);
            linkLabel1.TabIndex = 6;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "Copyright Vendor Devices";
            linkLabel1.LinkClicked += linkLabel1_LinkClicked;
            // 
            // grpConfiguration
            // 
            grpConfiguration.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            grpConfiguration.Controls.Add(btnFirmware);
            grpConfiguration.Controls.Add(btnConfiguration);
            grpConfiguration.Controls.Add(btnOpen);
            grpConfiguration.Controls.Add(lblNodeName);
            grpConfiguration.Controls.Add(lblIpAddress);
            grpConfiguration.Controls.Add(lblFwVersion);
            grpConfiguration.Controls.Add(lblRSSI);
            grpConfiguration.Controls.Add(label5);
            grpConfiguration.Controls.Add(label4);
            grpConfiguration.Controls.Add(label3);
            grpConfiguration.Controls.Add(label2);
            grpConfiguration.Location = new Point(285, 53);
            grpConfiguration.Name = "grpConfiguration";
            grpConfiguration.Size = new Size(337, 266);
            grpConfiguration.TabIndex = 8;
            grpConfiguration.TabStop = false;
            grpConfiguration.Text = "Configuration of selected item";
            // 
            // btnFirmware
            // 
            btnFirmware.Location = new Point(6, 225);
            btnFirmware.Name = "btnFirmware";
            btnFirmware.Size = new Size(142, 30);
            btnFirmware.TabIndex = 6;
            btnFirmware.Text = "Update firmware...";
            btnFirmware.UseVisualStyleBackColor = true;
            btnFirmware.Click += btnFirmware_Click;
            // 
            // btnConfiguration
            // 
            btnConfiguration.Location = new Point(6, 189);
            btnConfiguration.Name = "btnConfiguration";
            btnConfiguration.Size = new Size(142, 30);
            btnConfiguration.TabIndex = 5;
            btnConfiguration.Text = "Configure...";
            btnConfiguration.UseVisualStyleBackColor = true;
            btnConfiguration.Click += btnConfiguration_Click;
            // 
            // btnOpen
            // 
            btnOpen.Location = new Point(6, 153);
            btnOpen.Name = "btnOpen";
            btnOpen.Size = new Size(142, 30);
            btnOpen.TabIndex = 4;
            btnOpen.Text = "Open web app...";
            btnOpen.UseVisualStyleBackColor = true;
            btnOpen.Click += btnOpen_Click;
            // 
            // lblNodeName
            // 
            lblNodeName.AutoSize = true;
            lblNodeName.Location = new Point(148, 25);
            lblNodeName.Name = "lblNodeName";
            lblNodeName.Size = new Size(12, 15);
            lblNodeName.TabIndex = 3;
            lblNodeName.Text = "-";
            // 
            // lblIpAddress
            // 
            lblIpAddress.AutoSize = true;
            lblIpAddress.Location = new Point(148, 55);
            lblIpAddress.Name = "lblIpAddress";
            lblIpAddress.Size = new Size(12, 15);
            lblIpAddress.TabIndex = 3;
            lblIpAddress.Text = "-";
            // 
            // lblFwVersion
            // 
            lblFwVersion.AutoSize = true;
            lblFwVersion.Location = new Point(148, 85);
            lblFwVersion.Name = "lblFwVersion";
            lblFwVersion.Size = new Size(12, 15);
            lblFwVersion.TabIndex = 3;
            lblFwVersion.Text = "-";
            // 
            // lblRSSI
            // 
            lblRSSI.AutoSize = true;
            lblRSSI.Location = new Point(148, 115);
            lblRSSI.Name = "lblRSSI";
            lblRSSI.Size = new Size(12, 15);
            lblRSSI.TabIndex = 3;
            lblRSSI.Text = "-";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(12, 115);
            label5.Name = "label5";
            label5.Size = new Size(114, 15);
            label5.TabIndex = 2;
            label5.Text = "WiFi signal strength:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(12, 85);
            label4.Name = "label4";
            label4.Size = new Size(100, 15);
            label4.TabIndex = 1;
            label4.Text = "Firmware version:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(12, 25);
            label3.Name = "label3";
            label3.Size = new Size(42, 15);
            label3.TabIndex = 1;
            label3.Text = "Name:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 55);
            label2.Name = "label2";
            label2.Size = new Size(65, 15);
            label2.TabIndex = 0;
            label2.Text = "IP-address:";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            groupBox1.Controls.Add(listBox1);
            groupBox1.Location = new Point(12, 53);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(267, 296);
            groupBox1.TabIndex = 9;
            groupBox1.TabStop = false;
            groupBox1.Text = "Detected HeatBoosters";
            // 
            // listBox1
            // 
            listBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listBox1.FormattingEnabled = true;
            listBox1.IntegralHeight = false;
            listBox1.ItemHeight = 15;
            listBox1.Location = new Point(6, 22);
            listBox1.Name = "listBox1";
            listBox1.ScrollAlwaysVisible = true;
            listBox1.Size = new Size(255, 268);
            listBox1.TabIndex = 1;
            listBox1.SelectedIndexChanged += listBox1_SelectedIndexChanged;
            listBox1.DoubleClick += listBox1_DoubleClick;
            // 
            // frmMain
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(634, 361);
            Controls.Add(groupBox1);
            Controls.Add(grpConfiguration);
            Controls.Add(linkLabel1);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimumSize = new Size(650, 400);
            Name = "frmMain";
            Text = "HeatBooster Discovery v0.0";
            FormClosed += frmMain_FormClosed;
            Load += frmMain_Load;
            grpConfiguration.ResumeLayout(false);
            grpConfiguration.PerformLayout();
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Label label1;
        private LinkLabel linkLabel1;
        private GroupBox grpConfiguration;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label lblNodeName;
        private Label lblIpAddress;
        private Label lblFwVersion;
        private Label lblRSSI;
        private Label label5;
        private Button btnOpen;
        private GroupBox groupBox1;
        private ListBox listBox1;
        private Button btnFirmware;
        private Button btnConfiguration;
    }
}
