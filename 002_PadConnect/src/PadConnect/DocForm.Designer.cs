namespace PadConnect
{
    partial class DocForm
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
            this.components = new System.ComponentModel.Container();
            this.splitDoc = new System.Windows.Forms.SplitContainer();
            this.pnlPage = new System.Windows.Forms.Panel();
            this.picPage = new System.Windows.Forms.PictureBox();
            this.picSign = new System.Windows.Forms.PictureBox();
            this.tmrSign = new System.Windows.Forms.Timer(this.components);
            this.dlgPrint = new System.Windows.Forms.PrintDialog();
            this.splitDoc.Panel1.SuspendLayout();
            this.splitDoc.Panel2.SuspendLayout();
            this.splitDoc.SuspendLayout();
            this.pnlPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSign)).BeginInit();
            this.SuspendLayout();
            // 
            // splitDoc
            // 
            this.splitDoc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitDoc.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitDoc.Location = new System.Drawing.Point(0, 0);
            this.splitDoc.Name = "splitDoc";
            // 
            // splitDoc.Panel1
            // 
            this.splitDoc.Panel1.Controls.Add(this.pnlPage);
            // 
            // splitDoc.Panel2
            // 
            this.splitDoc.Panel2.Controls.Add(this.picSign);
            this.splitDoc.Size = new System.Drawing.Size(800, 600);
            this.splitDoc.SplitterDistance = 500;
            this.splitDoc.TabIndex = 0;
            this.splitDoc.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitDoc_SplitterMoved);
            // 
            // pnlPage
            // 
            this.pnlPage.AutoScroll = true;
            this.pnlPage.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pnlPage.Controls.Add(this.picPage);
            this.pnlPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPage.Location = new System.Drawing.Point(0, 0);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Size = new System.Drawing.Size(500, 600);
            this.pnlPage.TabIndex = 0;
            // 
            // picPage
            // 
            this.picPage.Location = new System.Drawing.Point(0, 0);
            this.picPage.Name = "picPage";
            this.picPage.Size = new System.Drawing.Size(100, 100);
            this.picPage.TabIndex = 0;
            this.picPage.TabStop = false;
            this.picPage.Paint += new System.Windows.Forms.PaintEventHandler(this.picPage_Paint);
            this.picPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picPage_MouseDown);
            this.picPage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picPage_MouseMove);
            this.picPage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picPage_MouseUp);
            // 
            // picSign
            // 
            this.picSign.BackColor = System.Drawing.SystemColors.Window;
            this.picSign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSign.Location = new System.Drawing.Point(0, 0);
            this.picSign.Name = "picSign";
            this.picSign.Size = new System.Drawing.Size(296, 600);
            this.picSign.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSign.TabIndex = 0;
            this.picSign.TabStop = false;
            // 
            // tmrSign
            // 
            this.tmrSign.Tick += new System.EventHandler(this.tmrSign_Tick);
            // 
            // dlgPrint
            // 
            this.dlgPrint.UseEXDialog = true;
            // 
            // DocForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.splitDoc);
            this.Name = "DocForm";
            this.Text = "DocForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DocForm_FormClosed);
            this.splitDoc.Panel1.ResumeLayout(false);
            this.splitDoc.Panel2.ResumeLayout(false);
            this.splitDoc.ResumeLayout(false);
            this.pnlPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSign)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitDoc;
        private System.Windows.Forms.Panel pnlPage;
        private System.Windows.Forms.PictureBox picPage;
        private System.Windows.Forms.PictureBox picSign;
        private System.Windows.Forms.Timer tmrSign;
        private System.Windows.Forms.PrintDialog dlgPrint;
    }
}
