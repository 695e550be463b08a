namespace PadConnect
{
    partial class ConfigForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PadConnect.ConfigForm));
            this.lblPad = new System.Windows.Forms.Label();
            this.cmbPad = new System.Windows.Forms.ComboBox();
            this.chkShow = new System.Windows.Forms.CheckBox();
            this.chkAutoNext = new System.Windows.Forms.CheckBox();
            this.chkAutoFinish = new System.Windows.Forms.CheckBox();
            this.chkSignOnly = new System.Windows.Forms.CheckBox();
            this.chkOrderByPage = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkPrint = new System.Windows.Forms.CheckBox();
            this.cmbPrinters = new System.Windows.Forms.ComboBox();
            this.chkAutoStart = new System.Windows.Forms.CheckBox();
            this.chkWriteToLog = new System.Windows.Forms.CheckBox();
            this.txtSignTimeout = new System.Windows.Forms.TextBox();
            this.lblSignTimeout = new System.Windows.Forms.Label();
            this.dlgColor = new System.Windows.Forms.ColorDialog();
            this.btnSelectColor = new System.Windows.Forms.Button();
            this.picSignColor = new System.Windows.Forms.PictureBox();
            this.rdoTcpip = new System.Windows.Forms.RadioButton();
            this.rdoWatcher = new System.Windows.Forms.RadioButton();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkOnTop = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdoFifo = new System.Windows.Forms.RadioButton();
            this.rdoLifo = new System.Windows.Forms.RadioButton();
            this.chkMail = new System.Windows.Forms.CheckBox();
            this.cmdEmail = new System.Windows.Forms.Button();
            this.chkForce = new System.Windows.Forms.CheckBox();
            this.chkDynPrint = new System.Windows.Forms.CheckBox();
            this.rdoAutoPrinter = new System.Windows.Forms.RadioButton();
            this.rdoChoosePrinter = new System.Windows.Forms.RadioButton();
            this.grPrinter = new System.Windows.Forms.GroupBox();
            this.btnAbout = new System.Windows.Forms.Button();
            this.chkStartManual = new System.Windows.Forms.CheckBox();
            this.lblPass = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picSignColor)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grPrinter.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPad
            // 
            this.lblPad.AutoSize = true;
            this.lblPad.Location = new System.Drawing.Point(12, 15);
            this.lblPad.Name = "lblPad";
            this.lblPad.Size = new System.Drawing.Size(59, 13);
            this.lblPad.TabIndex = 0;
            this.lblPad.Text = "Pad Type :";
            // 
            // cmbPad
            // 
            this.cmbPad.FormattingEnabled = true;
            this.cmbPad.Items.AddRange(new object[] {
            "Topaz T-L460-HSB-R",
            "Wacom STU"});
            this.cmbPad.Location = new System.Drawing.Point(110, 12);
            this.cmbPad.Name = "cmbPad";
            this.cmbPad.Size = new System.Drawing.Size(121, 21);
            this.cmbPad.TabIndex = 1;
            // 
            // chkShow
            // 
            this.chkShow.AutoSize = true;
            this.chkShow.Location = new System.Drawing.Point(12, 166);
            this.chkShow.Name = "chkShow";
            this.chkShow.Size = new System.Drawing.Size(285, 17);
            this.chkShow.TabIndex = 7;
            this.chkShow.Text = "Show the document on the screen during the signature";
            this.chkShow.UseVisualStyleBackColor = true;
            // 
            // chkAutoNext
            // 
            this.chkAutoNext.AutoSize = true;
            this.chkAutoNext.Location = new System.Drawing.Point(12, 189);
            this.chkAutoNext.Name = "chkAutoNext";
            this.chkAutoNext.Size = new System.Drawing.Size(188, 17);
            this.chkAutoNext.TabIndex = 8;
            this.chkAutoNext.Text = "Automatically jump to the next sign";
            this.chkAutoNext.UseVisualStyleBackColor = true;
            this.chkAutoNext.CheckedChanged += new System.EventHandler(this.chkAutoNext_CheckedChanged);
            // 
            // chkAutoFinish
            // 
            this.chkAutoFinish.AutoSize = true;
            this.chkAutoFinish.Location = new System.Drawing.Point(12, 212);
            this.chkAutoFinish.Name = "chkAutoFinish";
            this.chkAutoFinish.Size = new System.Drawing.Size(234, 17);
            this.chkAutoFinish.TabIndex = 9;
            this.chkAutoFinish.Text = "Automatic termination after the last signature";
            this.chkAutoFinish.UseVisualStyleBackColor = true;
            // 
            // chkSignOnly
            // 
            this.chkSignOnly.AutoSize = true;
            this.chkSignOnly.Location = new System.Drawing.Point(12, 235);
            this.chkSignOnly.Name = "chkSignOnly";
            this.chkSignOnly.Size = new System.Drawing.Size(169, 17);
            this.chkSignOnly.TabIndex = 10;
            this.chkSignOnly.Text = "Sign place on pad screen only";
            this.chkSignOnly.UseVisualStyleBackColor = true;
            // 
            // chkOrderByPage
            // 
            this.chkOrderByPage.AutoSize = true;
            this.chkOrderByPage.Location = new System.Drawing.Point(12, 258);
            this.chkOrderByPage.Name = "chkOrderByPage";
            this.chkOrderByPage.Size = new System.Drawing.Size(164, 17);
            this.chkOrderByPage.TabIndex = 11;
            this.chkOrderByPage.Text = "Signs order by place on page";
            this.chkOrderByPage.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(530, 354);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 12;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(368, 354);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(449, 354);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkPrint
            // 
            this.chkPrint.AutoSize = true;
            this.chkPrint.Location = new System.Drawing.Point(314, 212);
            this.chkPrint.Name = "chkPrint";
            this.chkPrint.Size = new System.Drawing.Size(167, 17);
            this.chkPrint.TabIndex = 34;
            this.chkPrint.Text = "Print document after signature";
            this.chkPrint.UseVisualStyleBackColor = true;
            this.chkPrint.CheckedChanged += new System.EventHandler(this.chkPrint_CheckedChanged);
            // 
            // cmbPrinters
            // 
            this.cmbPrinters.FormattingEnabled = true;
            this.cmbPrinters.Location = new System.Drawing.Point(80, 18);
            this.cmbPrinters.Name = "cmbPrinters";
            this.cmbPrinters.Size = new System.Drawing.Size(200, 21);
            this.cmbPrinters.TabIndex = 35;
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.AutoSize = true;
            this.chkAutoStart.Location = new System.Drawing.Point(314, 143);
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.Size = new System.Drawing.Size(197, 17);
            this.chkAutoStart.TabIndex = 36;
            this.chkAutoStart.Text = "Auto Start Application with Windows";
            this.chkAutoStart.UseVisualStyleBackColor = true;
            this.chkAutoStart.CheckedChanged += new System.EventHandler(this.chkAutoStart_CheckedChanged);
            // 
            // chkWriteToLog
            // 
            this.chkWriteToLog.AutoSize = true;
            this.chkWriteToLog.Location = new System.Drawing.Point(314, 189);
            this.chkWriteToLog.Name = "chkWriteToLog";
            this.chkWriteToLog.Size = new System.Drawing.Size(105, 17);
            this.chkWriteToLog.TabIndex = 37;
            this.chkWriteToLog.Text = "Allow write to log";
            this.chkWriteToLog.UseVisualStyleBackColor = true;
            // 
            // txtSignTimeout
            // 
            this.txtSignTimeout.Location = new System.Drawing.Point(110, 281);
            this.txtSignTimeout.Name = "txtSignTimeout";
            this.txtSignTimeout.Size = new System.Drawing.Size(121, 20);
            this.txtSignTimeout.TabIndex = 39;
            // 
            // lblSignTimeout
            // 
            this.lblSignTimeout.AutoSize = true;
            this.lblSignTimeout.Location = new System.Drawing.Point(9, 284);
            this.lblSignTimeout.Name = "lblSignTimeout";
            this.lblSignTimeout.Size = new System.Drawing.Size(75, 13);
            this.lblSignTimeout.TabIndex = 38;
            this.lblSignTimeout.Text = "Sign Timeout :";
            // 
            // btnSelectColor
            // 
            this.btnSelectColor.Location = new System.Drawing.Point(12, 310);
            this.btnSelectColor.Name = "btnSelectColor";
            this.btnSelectColor.Size = new System.Drawing.Size(75, 23);
            this.btnSelectColor.TabIndex = 40;
            this.btnSelectColor.Text = "Sign Color";
            this.btnSelectColor.UseVisualStyleBackColor = true;
            this.btnSelectColor.Click += new System.EventHandler(this.btnSelectColor_Click);
            // 
            // picSignColor
            // 
            this.picSignColor.BackColor = System.Drawing.Color.Blue;
            this.picSignColor.Location = new System.Drawing.Point(113, 310);
            this.picSignColor.Name = "picSignColor";
            this.picSignColor.Size = new System.Drawing.Size(118, 23);
            this.picSignColor.TabIndex = 41;
            this.picSignColor.TabStop = false;
            // 
            // rdoTcpip
            // 
            this.rdoTcpip.AutoSize = true;
            this.rdoTcpip.Location = new System.Drawing.Point(9, 20);
            this.rdoTcpip.Name = "rdoTcpip";
            this.rdoTcpip.Size = new System.Drawing.Size(61, 17);
            this.rdoTcpip.TabIndex = 42;
            this.rdoTcpip.TabStop = true;
            this.rdoTcpip.Text = "TCP/IP";
            this.rdoTcpip.UseVisualStyleBackColor = true;
            // 
            // rdoWatcher
            // 
            this.rdoWatcher.AutoSize = true;
            this.rdoWatcher.Location = new System.Drawing.Point(9, 43);
            this.rdoWatcher.Name = "rdoWatcher";
            this.rdoWatcher.Size = new System.Drawing.Size(122, 17);
            this.rdoWatcher.TabIndex = 43;
            this.rdoWatcher.TabStop = true;
            this.rdoWatcher.Text = "File System Watcher";
            this.rdoWatcher.UseVisualStyleBackColor = true;
            // 
            // btnConfigure
            // 
            this.btnConfigure.Location = new System.Drawing.Point(6, 66);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(124, 23);
            this.btnConfigure.TabIndex = 44;
            this.btnConfigure.Text = "Configure...";
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnConfigure);
            this.groupBox1.Controls.Add(this.rdoTcpip);
            this.groupBox1.Controls.Add(this.rdoWatcher);
            this.groupBox1.Location = new System.Drawing.Point(12, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(281, 98);
            this.groupBox1.TabIndex = 45;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Retrieval System";
            // 
            // chkOnTop
            // 
            this.chkOnTop.AutoSize = true;
            this.chkOnTop.Location = new System.Drawing.Point(314, 166);
            this.chkOnTop.Name = "chkOnTop";
            this.chkOnTop.Size = new System.Drawing.Size(217, 17);
            this.chkOnTop.TabIndex = 46;
            this.chkOnTop.Text = "Always on top when there is a document";
            this.chkOnTop.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdoFifo);
            this.groupBox2.Controls.Add(this.rdoLifo);
            this.groupBox2.Location = new System.Drawing.Point(314, 39);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(291, 70);
            this.groupBox2.TabIndex = 47;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Documents Processing Order";
            // 
            // rdoFifo
            // 
            this.rdoFifo.AutoSize = true;
            this.rdoFifo.Location = new System.Drawing.Point(6, 43);
            this.rdoFifo.Name = "rdoFifo";
            this.rdoFifo.Size = new System.Drawing.Size(130, 17);
            this.rdoFifo.TabIndex = 1;
            this.rdoFifo.TabStop = true;
            this.rdoFifo.Text = "First In First Out (FIFO)";
            this.rdoFifo.UseVisualStyleBackColor = true;
            // 
            // rdoLifo
            // 
            this.rdoLifo.AutoSize = true;
            this.rdoLifo.Location = new System.Drawing.Point(6, 20);
            this.rdoLifo.Name = "rdoLifo";
            this.rdoLifo.Size = new System.Drawing.Size(131, 17);
            this.rdoLifo.TabIndex = 0;
            this.rdoLifo.TabStop = true;
            this.rdoLifo.Text = "Last In First Out (LIFO)";
            this.rdoLifo.UseVisualStyleBackColor = true;
            // 
            // chkMail
            // 
            this.chkMail.AutoSize = true;
            this.chkMail.Location = new System.Drawing.Point(314, 329);
            this.chkMail.Name = "chkMail";
            this.chkMail.Size = new System.Drawing.Size(148, 17);
            this.chkMail.TabIndex = 48;
            this.chkMail.Text = "Send email after signature";
            this.chkMail.UseVisualStyleBackColor = true;
            this.chkMail.CheckedChanged += new System.EventHandler(this.chkMail_CheckedChanged);
            // 
            // cmdEmail
            // 
            this.cmdEmail.Location = new System.Drawing.Point(500, 325);
            this.cmdEmail.Name = "cmdEmail";
            this.cmdEmail.Size = new System.Drawing.Size(105, 23);
            this.cmdEmail.TabIndex = 49;
            this.cmdEmail.Text = "Email Settings...";
            this.cmdEmail.UseVisualStyleBackColor = true;
            this.cmdEmail.Click += new System.EventHandler(this.cmdEmail_Click);
            // 
            // chkForce
            // 
            this.chkForce.AutoSize = true;
            this.chkForce.Location = new System.Drawing.Point(314, 120);
            this.chkForce.Name = "chkForce";
            this.chkForce.Size = new System.Drawing.Size(120, 17);
            this.chkForce.TabIndex = 50;
            this.chkForce.Text = "Force pad signature";
            this.chkForce.UseVisualStyleBackColor = true;
            // 
            // chkDynPrint
            // 
            this.chkDynPrint.AutoSize = true;
            this.chkDynPrint.Location = new System.Drawing.Point(40, 45);
            this.chkDynPrint.Name = "chkDynPrint";
            this.chkDynPrint.Size = new System.Drawing.Size(240, 17);
            this.chkDynPrint.TabIndex = 51;
            this.chkDynPrint.Text = "Print to dynamic printer according to file name";
            this.chkDynPrint.UseVisualStyleBackColor = true;
            // 
            // rdoAutoPrinter
            // 
            this.rdoAutoPrinter.AutoSize = true;
            this.rdoAutoPrinter.Location = new System.Drawing.Point(8, 21);
            this.rdoAutoPrinter.Name = "rdoAutoPrinter";
            this.rdoAutoPrinter.Size = new System.Drawing.Size(72, 17);
            this.rdoAutoPrinter.TabIndex = 52;
            this.rdoAutoPrinter.TabStop = true;
            this.rdoAutoPrinter.Text = "Automatic";
            this.rdoAutoPrinter.UseVisualStyleBackColor = true;
            this.rdoAutoPrinter.CheckedChanged += new System.EventHandler(this.rdoAutoPrinter_CheckedChanged);
            // 
            // rdoChoosePrinter
            // 
            this.rdoChoosePrinter.AutoSize = true;
            this.rdoChoosePrinter.Location = new System.Drawing.Point(8, 68);
            this.rdoChoosePrinter.Name = "rdoChoosePrinter";
            this.rdoChoosePrinter.Size = new System.Drawing.Size(94, 17);
            this.rdoChoosePrinter.TabIndex = 53;
            this.rdoChoosePrinter.TabStop = true;
            this.rdoChoosePrinter.Text = "Choose Printer";
            this.rdoChoosePrinter.UseVisualStyleBackColor = true;
            this.rdoChoosePrinter.CheckedChanged += new System.EventHandler(this.rdoChoosePrinter_CheckedChanged);
            // 
            // grPrinter
            // 
            this.grPrinter.Controls.Add(this.rdoChoosePrinter);
            this.grPrinter.Controls.Add(this.cmbPrinters);
            this.grPrinter.Controls.Add(this.rdoAutoPrinter);
            this.grPrinter.Controls.Add(this.chkDynPrint);
            this.grPrinter.Location = new System.Drawing.Point(314, 230);
            this.grPrinter.Name = "grPrinter";
            this.grPrinter.Size = new System.Drawing.Size(291, 93);
            this.grPrinter.TabIndex = 54;
            this.grPrinter.TabStop = false;
            // 
            // btnAbout
            // 
            this.btnAbout.Location = new System.Drawing.Point(12, 354);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(75, 23);
            this.btnAbout.TabIndex = 55;
            this.btnAbout.Text = "About";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // chkStartManual
            // 
            this.chkStartManual.AutoSize = true;
            this.chkStartManual.Location = new System.Drawing.Point(12, 143);
            this.chkStartManual.Name = "chkStartManual";
            this.chkStartManual.Size = new System.Drawing.Size(226, 17);
            this.chkStartManual.TabIndex = 56;
            this.chkStartManual.Text = "Start Application in manual signature mode";
            this.chkStartManual.UseVisualStyleBackColor = true;
            // 
            // lblPass
            // 
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new System.Drawing.Point(317, 15);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(88, 13);
            this.lblPass.TabIndex = 57;
            this.lblPass.Text = "Admin Password:";
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(411, 12);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(183, 20);
            this.txtPass.TabIndex = 58;
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(621, 389);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.lblPass);
            this.Controls.Add(this.chkStartManual);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.grPrinter);
            this.Controls.Add(this.chkForce);
            this.Controls.Add(this.cmdEmail);
            this.Controls.Add(this.chkMail);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.chkOnTop);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.picSignColor);
            this.Controls.Add(this.btnSelectColor);
            this.Controls.Add(this.txtSignTimeout);
            this.Controls.Add(this.lblSignTimeout);
            this.Controls.Add(this.chkWriteToLog);
            this.Controls.Add(this.chkAutoStart);
            this.Controls.Add(this.chkPrint);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.chkOrderByPage);
            this.Controls.Add(this.chkSignOnly);
            this.Controls.Add(this.chkAutoFinish);
            this.Controls.Add(this.chkAutoNext);
            this.Controls.Add(this.chkShow);
            this.Controls.Add(this.cmbPad);
            this.Controls.Add(this.lblPad);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.Text = "Configure";
            this.Load += new System.EventHandler(this.ConfigForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picSignColor)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grPrinter.ResumeLayout(false);
            this.grPrinter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPad;
        private System.Windows.Forms.ComboBox cmbPad;
        private System.Windows.Forms.CheckBox chkShow;
        private System.Windows.Forms.CheckBox chkAutoNext;
        private System.Windows.Forms.CheckBox chkAutoFinish;
        private System.Windows.Forms.CheckBox chkSignOnly;
        private System.Windows.Forms.CheckBox chkOrderByPage;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkPrint;
        private System.Windows.Forms.ComboBox cmbPrinters;
        private System.Windows.Forms.CheckBox chkAutoStart;
        private System.Windows.Forms.CheckBox chkWriteToLog;
        private System.Windows.Forms.TextBox txtSignTimeout;
        private System.Windows.Forms.Label lblSignTimeout;
        private System.Windows.Forms.ColorDialog dlgColor;
        private System.Windows.Forms.Button btnSelectColor;
        private System.Windows.Forms.PictureBox picSignColor;
        private System.Windows.Forms.RadioButton rdoTcpip;
        private System.Windows.Forms.RadioButton rdoWatcher;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkOnTop;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rdoFifo;
        private System.Windows.Forms.RadioButton rdoLifo;
        private System.Windows.Forms.CheckBox chkMail;
        private System.Windows.Forms.Button cmdEmail;
        private System.Windows.Forms.CheckBox chkForce;
        private System.Windows.Forms.CheckBox chkDynPrint;
        private System.Windows.Forms.RadioButton rdoAutoPrinter;
        private System.Windows.Forms.RadioButton rdoChoosePrinter;
        private System.Windows.Forms.GroupBox grPrinter;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.CheckBox chkStartManual;
        private System.Windows.Forms.Label lblPass;
        private System.Windows.Forms.TextBox txtPass;
    }
}
