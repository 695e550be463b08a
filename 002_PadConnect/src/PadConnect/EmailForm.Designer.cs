namespace PadConnect
{
    partial class EmailForm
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
            this.grType = new System.Windows.Forms.GroupBox();
            this.rdoNone = new System.Windows.Forms.RadioButton();
            this.rdoSmtp = new System.Windows.Forms.RadioButton();
            this.rdoMailProgram = new System.Windows.Forms.RadioButton();
            this.grSmtp = new System.Windows.Forms.GroupBox();
            this.lblHost = new System.Windows.Forms.Label();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.chkSsl = new System.Windows.Forms.CheckBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblFrom = new System.Windows.Forms.Label();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblBody = new System.Windows.Forms.Label();
            this.txtBody = new System.Windows.Forms.TextBox();
            this.chkHtmlBody = new System.Windows.Forms.CheckBox();
            this.txtHtmlPath = new System.Windows.Forms.TextBox();
            this.chkPressed = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grType.SuspendLayout();
            this.grSmtp.SuspendLayout();
            this.SuspendLayout();
            // 
            // grType
            // 
            this.grType.Controls.Add(this.rdoNone);
            this.grType.Controls.Add(this.rdoSmtp);
            this.grType.Controls.Add(this.rdoMailProgram);
            this.grType.Location = new System.Drawing.Point(12, 12);
            this.grType.Name = "grType";
            this.grType.Size = new System.Drawing.Size(400, 48);
            this.grType.TabIndex = 0;
            this.grType.TabStop = false;
            this.grType.Text = "Email Type";
            // 
            // rdoNone
            // 
            this.rdoNone.AutoSize = true;
            this.rdoNone.Location = new System.Drawing.Point(6, 20);
            this.rdoNone.Name = "rdoNone";
            this.rdoNone.Size = new System.Drawing.Size(51, 17);
            this.rdoNone.TabIndex = 1;
            this.rdoNone.Text = "None";
            this.rdoNone.UseVisualStyleBackColor = true;
            // 
            // rdoSmtp
            // 
            this.rdoSmtp.AutoSize = true;
            this.rdoSmtp.Location = new System.Drawing.Point(100, 20);
            this.rdoSmtp.Name = "rdoSmtp";
            this.rdoSmtp.Size = new System.Drawing.Size(55, 17);
            this.rdoSmtp.TabIndex = 2;
            this.rdoSmtp.Text = "SMTP";
            this.rdoSmtp.UseVisualStyleBackColor = true;
            this.rdoSmtp.CheckedChanged += new System.EventHandler(this.rdoSmtp_CheckedChanged);
            // 
            // rdoMailProgram
            // 
            this.rdoMailProgram.AutoSize = true;
            this.rdoMailProgram.Location = new System.Drawing.Point(200, 20);
            this.rdoMailProgram.Name = "rdoMailProgram";
            this.rdoMailProgram.Size = new System.Drawing.Size(86, 17);
            this.rdoMailProgram.TabIndex = 3;
            this.rdoMailProgram.Text = "Mail program";
            this.rdoMailProgram.UseVisualStyleBackColor = true;
            // 
            // grSmtp
            // 
            this.grSmtp.Controls.Add(this.lblHost);
            this.grSmtp.Controls.Add(this.txtHost);
            this.grSmtp.Controls.Add(this.lblPort);
            this.grSmtp.Controls.Add(this.txtPort);
            this.grSmtp.Controls.Add(this.lblUser);
            this.grSmtp.Controls.Add(this.txtUser);
            this.grSmtp.Controls.Add(this.chkSsl);
            this.grSmtp.Controls.Add(this.lblPassword);
            this.grSmtp.Controls.Add(this.txtPassword);
            this.grSmtp.Controls.Add(this.lblFrom);
            this.grSmtp.Controls.Add(this.txtFrom);
            this.grSmtp.Location = new System.Drawing.Point(12, 66);
            this.grSmtp.Name = "grSmtp";
            this.grSmtp.Size = new System.Drawing.Size(400, 128);
            this.grSmtp.TabIndex = 4;
            this.grSmtp.TabStop = false;
            this.grSmtp.Text = "SMTP Server";
            // 
            // lblHost
            // 
            this.lblHost.AutoSize = true;
            this.lblHost.Location = new System.Drawing.Point(6, 22);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(35, 13);
            this.lblHost.TabIndex = 5;
            this.lblHost.Text = "Host :";
            // 
            // txtHost
            // 
            this.txtHost.Location = new System.Drawing.Point(90, 19);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(200, 20);
            this.txtHost.TabIndex = 6;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(300, 22);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(32, 13);
            this.lblPort.TabIndex = 7;
            this.lblPort.Text = "Port :";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(340, 19);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(50, 20);
            this.txtPort.TabIndex = 8;
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(6, 48);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(35, 13);
            this.lblUser.TabIndex = 9;
            this.lblUser.Text = "User :";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(90, 45);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(200, 20);
            this.txtUser.TabIndex = 10;
            // 
            // chkSsl
            // 
            this.chkSsl.AutoSize = true;
            this.chkSsl.Location = new System.Drawing.Point(300, 47);
            this.chkSsl.Name = "chkSsl";
            this.chkSsl.Size = new System.Drawing.Size(46, 17);
            this.chkSsl.TabIndex = 11;
            this.chkSsl.Text = "SSL";
            this.chkSsl.UseVisualStyleBackColor = true;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(6, 74);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(59, 13);
            this.lblPassword.TabIndex = 12;
            this.lblPassword.Text = "Password :";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(90, 71);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(200, 20);
            this.txtPassword.TabIndex = 13;
            this.txtPassword.PasswordChar = '*';
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(6, 100);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(36, 13);
            this.lblFrom.TabIndex = 14;
            this.lblFrom.Text = "From :";
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new System.Drawing.Point(90, 97);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(200, 20);
            this.txtFrom.TabIndex = 15;
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(12, 206);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(49, 13);
            this.lblSubject.TabIndex = 16;
            this.lblSubject.Text = "Subject :";
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(102, 203);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(310, 20);
            this.txtSubject.TabIndex = 17;
            // 
            // lblBody
            // 
            this.lblBody.AutoSize = true;
            this.lblBody.Location = new System.Drawing.Point(12, 232);
            this.lblBody.Name = "lblBody";
            this.lblBody.Size = new System.Drawing.Size(37, 13);
            this.lblBody.TabIndex = 18;
            this.lblBody.Text = "Body :";
            // 
            // txtBody
            // 
            this.txtBody.Location = new System.Drawing.Point(102, 229);
            this.txtBody.Name = "txtBody";
            this.txtBody.Size = new System.Drawing.Size(310, 60);
            this.txtBody.TabIndex = 19;
            this.txtBody.Multiline = true;
            // 
            // chkHtmlBody
            // 
            this.chkHtmlBody.AutoSize = true;
            this.chkHtmlBody.Location = new System.Drawing.Point(12, 301);
            this.chkHtmlBody.Name = "chkHtmlBody";
            this.chkHtmlBody.Size = new System.Drawing.Size(79, 17);
            this.chkHtmlBody.TabIndex = 20;
            this.chkHtmlBody.Text = "HTML Body";
            this.chkHtmlBody.UseVisualStyleBackColor = true;
            this.chkHtmlBody.CheckedChanged += new System.EventHandler(this.chkHtmlBody_CheckedChanged);
            // 
            // txtHtmlPath
            // 
            this.txtHtmlPath.Location = new System.Drawing.Point(102, 299);
            this.txtHtmlPath.Name = "txtHtmlPath";
            this.txtHtmlPath.Size = new System.Drawing.Size(310, 20);
            this.txtHtmlPath.TabIndex = 21;
            // 
            // chkPressed
            // 
            this.chkPressed.AutoSize = true;
            this.chkPressed.Location = new System.Drawing.Point(12, 327);
            this.chkPressed.Name = "chkPressed";
            this.chkPressed.Size = new System.Drawing.Size(210, 17);
            this.chkPressed.TabIndex = 22;
            this.chkPressed.Text = "Email toolbar button pressed by default";
            this.chkPressed.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(256, 356);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 23;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(337, 356);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // EmailForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 391);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkPressed);
            this.Controls.Add(this.txtHtmlPath);
            this.Controls.Add(this.chkHtmlBody);
            this.Controls.Add(this.txtBody);
            this.Controls.Add(this.lblBody);
            this.Controls.Add(this.txtSubject);
            this.Controls.Add(this.lblSubject);
            this.Controls.Add(this.grSmtp);
            this.Controls.Add(this.grType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmailForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Email Settings";
            this.Load += new System.EventHandler(this.EmailForm_Load);
            this.grType.ResumeLayout(false);
            this.grType.PerformLayout();
            this.grSmtp.ResumeLayout(false);
            this.grSmtp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grType;
        private System.Windows.Forms.RadioButton rdoNone;
        private System.Windows.Forms.RadioButton rdoSmtp;
        private System.Windows.Forms.RadioButton rdoMailProgram;
        private System.Windows.Forms.GroupBox grSmtp;
        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.CheckBox chkSsl;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.TextBox txtFrom;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label lblBody;
        private System.Windows.Forms.TextBox txtBody;
        private System.Windows.Forms.CheckBox chkHtmlBody;
        private System.Windows.Forms.TextBox txtHtmlPath;
        private System.Windows.Forms.CheckBox chkPressed;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
