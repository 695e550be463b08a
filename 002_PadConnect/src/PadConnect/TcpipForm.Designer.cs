namespace PadConnect
{
    partial class TcpipForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.chkSpecAdr = new System.Windows.Forms.CheckBox();
            this.lblIP = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.lblDocFolder = new System.Windows.Forms.Label();
            this.txtDocFolder = new System.Windows.Forms.TextBox();
            this.lblConnectTimeout = new System.Windows.Forms.Label();
            this.txtConnectTimeout = new System.Windows.Forms.TextBox();
            this.lblSendTimeout = new System.Windows.Forms.Label();
            this.txtSendTimeout = new System.Windows.Forms.TextBox();
            this.lblReceiveTimeout = new System.Windows.Forms.Label();
            this.txtReceiveTimeout = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(12, 15);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(32, 13);
            this.lblPort.TabIndex = 0;
            this.lblPort.Text = "Port :";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(230, 12);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(100, 20);
            this.txtPort.TabIndex = 1;
            // 
            // chkSpecAdr
            // 
            this.chkSpecAdr.AutoSize = true;
            this.chkSpecAdr.Location = new System.Drawing.Point(12, 41);
            this.chkSpecAdr.Name = "chkSpecAdr";
            this.chkSpecAdr.Size = new System.Drawing.Size(282, 17);
            this.chkSpecAdr.TabIndex = 2;
            this.chkSpecAdr.Text = "Allow receiving messages from specific address only";
            this.chkSpecAdr.UseVisualStyleBackColor = true;
            this.chkSpecAdr.CheckedChanged += new System.EventHandler(this.chkSpecAdr_CheckedChanged);
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(30, 67);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(23, 13);
            this.lblIP.TabIndex = 3;
            this.lblIP.Text = "IP :";
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(230, 64);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(150, 20);
            this.txtIP.TabIndex = 4;
            // 
            // lblDocFolder
            // 
            this.lblDocFolder.AutoSize = true;
            this.lblDocFolder.Location = new System.Drawing.Point(12, 93);
            this.lblDocFolder.Name = "lblDocFolder";
            this.lblDocFolder.Size = new System.Drawing.Size(146, 13);
            this.lblDocFolder.TabIndex = 5;
            this.lblDocFolder.Text = "Received Documents Folder :";
            // 
            // txtDocFolder
            // 
            this.txtDocFolder.Location = new System.Drawing.Point(230, 90);
            this.txtDocFolder.Name = "txtDocFolder";
            this.txtDocFolder.Size = new System.Drawing.Size(250, 20);
            this.txtDocFolder.TabIndex = 6;
            // 
            // lblConnectTimeout
            // 
            this.lblConnectTimeout.AutoSize = true;
            this.lblConnectTimeout.Location = new System.Drawing.Point(12, 119);
            this.lblConnectTimeout.Name = "lblConnectTimeout";
            this.lblConnectTimeout.Size = new System.Drawing.Size(119, 13);
            this.lblConnectTimeout.TabIndex = 7;
            this.lblConnectTimeout.Text = "Connect Timeout (ms) :";
            // 
            // txtConnectTimeout
            // 
            this.txtConnectTimeout.Location = new System.Drawing.Point(230, 116);
            this.txtConnectTimeout.Name = "txtConnectTimeout";
            this.txtConnectTimeout.Size = new System.Drawing.Size(100, 20);
            this.txtConnectTimeout.TabIndex = 8;
            // 
            // lblSendTimeout
            // 
            this.lblSendTimeout.AutoSize = true;
            this.lblSendTimeout.Location = new System.Drawing.Point(12, 145);
            this.lblSendTimeout.Name = "lblSendTimeout";
            this.lblSendTimeout.Size = new System.Drawing.Size(104, 13);
            this.lblSendTimeout.TabIndex = 9;
            this.lblSendTimeout.Text = "Send Timeout (ms) :";
            // 
            // txtSendTimeout
            // 
            this.txtSendTimeout.Location = new System.Drawing.Point(230, 142);
            this.txtSendTimeout.Name = "txtSendTimeout";
            this.txtSendTimeout.Size = new System.Drawing.Size(100, 20);
            this.txtSendTimeout.TabIndex = 10;
            // 
            // lblReceiveTimeout
            // 
            this.lblReceiveTimeout.AutoSize = true;
            this.lblReceiveTimeout.Location = new System.Drawing.Point(12, 171);
            this.lblReceiveTimeout.Name = "lblReceiveTimeout";
            this.lblReceiveTimeout.Size = new System.Drawing.Size(119, 13);
            this.lblReceiveTimeout.TabIndex = 11;
            this.lblReceiveTimeout.Text = "Receive Timeout (ms) :";
            // 
            // txtReceiveTimeout
            // 
            this.txtReceiveTimeout.Location = new System.Drawing.Point(230, 168);
            this.txtReceiveTimeout.Name = "txtReceiveTimeout";
            this.txtReceiveTimeout.Size = new System.Drawing.Size(100, 20);
            this.txtReceiveTimeout.TabIndex = 12;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(324, 204);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(405, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // TcpipForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(492, 239);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtReceiveTimeout);
            this.Controls.Add(this.lblReceiveTimeout);
            this.Controls.Add(this.txtSendTimeout);
            this.Controls.Add(this.lblSendTimeout);
            this.Controls.Add(this.txtConnectTimeout);
            this.Controls.Add(this.lblConnectTimeout);
            this.Controls.Add(this.txtDocFolder);
            this.Controls.Add(this.lblDocFolder);
            this.Controls.Add(this.txtIP);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.chkSpecAdr);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.lblPort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TcpipForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TCP/IP Settings";
            this.Load += new System.EventHandler(this.TcpipForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.CheckBox chkSpecAdr;
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.Label lblDocFolder;
        private System.Windows.Forms.TextBox txtDocFolder;
        private System.Windows.Forms.Label lblConnectTimeout;
        private System.Windows.Forms.TextBox txtConnectTimeout;
        private System.Windows.Forms.Label lblSendTimeout;
        private System.Windows.Forms.TextBox txtSendTimeout;
        private System.Windows.Forms.Label lblReceiveTimeout;
        private System.Windows.Forms.TextBox txtReceiveTimeout;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
