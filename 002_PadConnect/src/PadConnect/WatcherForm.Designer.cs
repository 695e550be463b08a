namespace PadConnect
{
    partial class WatcherForm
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
            this.lblIn = new System.Windows.Forms.Label();
            this.txtIn = new System.Windows.Forms.TextBox();
            this.lblOut = new System.Windows.Forms.Label();
            this.txtOut = new System.Windows.Forms.TextBox();
            this.chkPrompt = new System.Windows.Forms.CheckBox();
            this.grDefault = new System.Windows.Forms.GroupBox();
            this.lblLeft = new System.Windows.Forms.Label();
            this.txtLeft = new System.Windows.Forms.TextBox();
            this.lblTop = new System.Windows.Forms.Label();
            this.txtTop = new System.Windows.Forms.TextBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.rdoAllPages = new System.Windows.Forms.RadioButton();
            this.rdoLastPage = new System.Windows.Forms.RadioButton();
            this.rdoPage = new System.Windows.Forms.RadioButton();
            this.txtPage = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grDefault.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblIn
            // 
            this.lblIn.AutoSize = true;
            this.lblIn.Location = new System.Drawing.Point(12, 15);
            this.lblIn.Name = "lblIn";
            this.lblIn.Size = new System.Drawing.Size(56, 13);
            this.lblIn.TabIndex = 0;
            this.lblIn.Text = "In Folder :";
            // 
            // txtIn
            // 
            this.txtIn.Location = new System.Drawing.Point(110, 12);
            this.txtIn.Name = "txtIn";
            this.txtIn.Size = new System.Drawing.Size(300, 20);
            this.txtIn.TabIndex = 1;
            // 
            // lblOut
            // 
            this.lblOut.AutoSize = true;
            this.lblOut.Location = new System.Drawing.Point(12, 41);
            this.lblOut.Name = "lblOut";
            this.lblOut.Size = new System.Drawing.Size(64, 13);
            this.lblOut.TabIndex = 2;
            this.lblOut.Text = "Out Folder :";
            // 
            // txtOut
            // 
            this.txtOut.Location = new System.Drawing.Point(110, 38);
            this.txtOut.Name = "txtOut";
            this.txtOut.Size = new System.Drawing.Size(300, 20);
            this.txtOut.TabIndex = 3;
            // 
            // chkPrompt
            // 
            this.chkPrompt.AutoSize = true;
            this.chkPrompt.Location = new System.Drawing.Point(12, 67);
            this.chkPrompt.Name = "chkPrompt";
            this.chkPrompt.Size = new System.Drawing.Size(300, 17);
            this.chkPrompt.TabIndex = 4;
            this.chkPrompt.Text = "Prompt for a new file name when moving to the Out folder";
            this.chkPrompt.UseVisualStyleBackColor = true;
            // 
            // grDefault
            // 
            this.grDefault.Controls.Add(this.lblLeft);
            this.grDefault.Controls.Add(this.txtLeft);
            this.grDefault.Controls.Add(this.lblTop);
            this.grDefault.Controls.Add(this.txtTop);
            this.grDefault.Controls.Add(this.lblWidth);
            this.grDefault.Controls.Add(this.txtWidth);
            this.grDefault.Controls.Add(this.lblHeight);
            this.grDefault.Controls.Add(this.txtHeight);
            this.grDefault.Controls.Add(this.rdoAllPages);
            this.grDefault.Controls.Add(this.rdoLastPage);
            this.grDefault.Controls.Add(this.rdoPage);
            this.grDefault.Controls.Add(this.txtPage);
            this.grDefault.Location = new System.Drawing.Point(12, 93);
            this.grDefault.Name = "grDefault";
            this.grDefault.Size = new System.Drawing.Size(398, 128);
            this.grDefault.TabIndex = 5;
            this.grDefault.TabStop = false;
            this.grDefault.Text = "Default Signature Box";
            // 
            // lblLeft
            // 
            this.lblLeft.AutoSize = true;
            this.lblLeft.Location = new System.Drawing.Point(6, 22);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(31, 13);
            this.lblLeft.TabIndex = 6;
            this.lblLeft.Text = "Left :";
            // 
            // txtLeft
            // 
            this.txtLeft.Location = new System.Drawing.Point(60, 19);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.Size = new System.Drawing.Size(60, 20);
            this.txtLeft.TabIndex = 7;
            // 
            // lblTop
            // 
            this.lblTop.AutoSize = true;
            this.lblTop.Location = new System.Drawing.Point(140, 22);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(32, 13);
            this.lblTop.TabIndex = 8;
            this.lblTop.Text = "Top :";
            // 
            // txtTop
            // 
            this.txtTop.Location = new System.Drawing.Point(194, 19);
            this.txtTop.Name = "txtTop";
            this.txtTop.Size = new System.Drawing.Size(60, 20);
            this.txtTop.TabIndex = 9;
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(6, 48);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(41, 13);
            this.lblWidth.TabIndex = 10;
            this.lblWidth.Text = "Width :";
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(60, 45);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(60, 20);
            this.txtWidth.TabIndex = 11;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(140, 48);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(44, 13);
            this.lblHeight.TabIndex = 12;
            this.lblHeight.Text = "Height :";
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(194, 45);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(60, 20);
            this.txtHeight.TabIndex = 13;
            // 
            // rdoAllPages
            // 
            this.rdoAllPages.AutoSize = true;
            this.rdoAllPages.Location = new System.Drawing.Point(6, 74);
            this.rdoAllPages.Name = "rdoAllPages";
            this.rdoAllPages.Size = new System.Drawing.Size(83, 17);
            this.rdoAllPages.TabIndex = 14;
            this.rdoAllPages.Text = "On all pages";
            this.rdoAllPages.UseVisualStyleBackColor = true;
            // 
            // rdoLastPage
            // 
            this.rdoLastPage.AutoSize = true;
            this.rdoLastPage.Location = new System.Drawing.Point(140, 74);
            this.rdoLastPage.Name = "rdoLastPage";
            this.rdoLastPage.Size = new System.Drawing.Size(103, 17);
            this.rdoLastPage.TabIndex = 15;
            this.rdoLastPage.Text = "On the last page";
            this.rdoLastPage.UseVisualStyleBackColor = true;
            // 
            // rdoPage
            // 
            this.rdoPage.AutoSize = true;
            this.rdoPage.Location = new System.Drawing.Point(6, 100);
            this.rdoPage.Name = "rdoPage";
            this.rdoPage.Size = new System.Drawing.Size(68, 17);
            this.rdoPage.TabIndex = 16;
            this.rdoPage.Text = "On page :";
            this.rdoPage.UseVisualStyleBackColor = true;
            this.rdoPage.CheckedChanged += new System.EventHandler(this.rdoPage_CheckedChanged);
            // 
            // txtPage
            // 
            this.txtPage.Location = new System.Drawing.Point(90, 99);
            this.txtPage.Name = "txtPage";
            this.txtPage.Size = new System.Drawing.Size(60, 20);
            this.txtPage.TabIndex = 17;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(254, 232);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 18;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(335, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // WatcherForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(422, 267);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grDefault);
            this.Controls.Add(this.chkPrompt);
            this.Controls.Add(this.txtOut);
            this.Controls.Add(this.lblOut);
            this.Controls.Add(this.txtIn);
            this.Controls.Add(this.lblIn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WatcherForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Watcher Settings";
            this.Load += new System.EventHandler(this.WatcherForm_Load);
            this.grDefault.ResumeLayout(false);
            this.grDefault.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblIn;
        private System.Windows.Forms.TextBox txtIn;
        private System.Windows.Forms.Label lblOut;
        private System.Windows.Forms.TextBox txtOut;
        private System.Windows.Forms.CheckBox chkPrompt;
        private System.Windows.Forms.GroupBox grDefault;
        private System.Windows.Forms.Label lblLeft;
        private System.Windows.Forms.TextBox txtLeft;
        private System.Windows.Forms.Label lblTop;
        private System.Windows.Forms.TextBox txtTop;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.RadioButton rdoAllPages;
        private System.Windows.Forms.RadioButton rdoLastPage;
        private System.Windows.Forms.RadioButton rdoPage;
        private System.Windows.Forms.TextBox txtPage;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
