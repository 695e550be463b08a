using System;
using System.Windows.Forms;

namespace PadConnect
{
    /// <summary>
    /// The e-mail settings: none, SMTP (server, login, sender) or the desktop mail program, the subject
    /// and body (or an HTML file for the body), and whether the toolbar's e-mail button starts pressed.
    /// </summary>
    public partial class EmailForm : Form
    {
        static string sIniPath = Application.StartupPath + "\\PadConnect.ini";

        Configure config = new Configure(sIniPath);

        public EmailForm()
        {
            InitializeComponent();
        }

        private void EmailForm_Load(object sender, EventArgs e)
        {
            LoadSettings();
        }

        private void LoadSettings()
        {
            rdoNone.Checked = config._EMType == 0 ? true : false;
            rdoSmtp.Checked = config._EMType == 1 ? true : false;
            rdoMailProgram.Checked = config._EMType == 2 ? true : false;
            txtHost.Text = config._EMHost;
            txtPort.Text = config._EMPort.ToString();
            txtUser.Text = config._EMUser;
            txtPassword.Text = config._EMPassword;
            chkSsl.Checked = config._EMSsl == 1 ? true : false;
            txtFrom.Text = config._EMFrom;
            txtSubject.Text = config._EMSubject;
            txtBody.Text = config._EMBody;
            chkHtmlBody.Checked = config._EMHtmlBody == 1 ? true : false;
            txtHtmlPath.Text = config._EMHtmlPath;
            chkPressed.Checked = config._Pressed == 1 ? true : false;
            // Set explicitly because CheckedChanged fires only when the value changes.
            grSmtp.Enabled = rdoSmtp.Checked;
            txtHtmlPath.Enabled = chkHtmlBody.Checked;
        }

        private bool SaveSettings()
        {
            try
            {
                // Converted first, so that a non-numeric port saves nothing.
                int iPort = Convert.ToInt32(txtPort.Text);
                config._EMType = rdoSmtp.Checked == true ? 1 : (rdoMailProgram.Checked == true ? 2 : 0);
                config._EMHost = txtHost.Text;
                config._EMPort = iPort;
                config._EMUser = txtUser.Text;
                config._EMPassword = txtPassword.Text;
                config._EMSsl = chkSsl.Checked == true ? 1 : 0;
                config._EMFrom = txtFrom.Text;
                config._EMSubject = txtSubject.Text;
                config._EMBody = txtBody.Text;
                config._EMHtmlBody = chkHtmlBody.Checked == true ? 1 : 0;
                config._EMHtmlPath = txtHtmlPath.Text;
                config._Pressed = chkPressed.Checked == true ? 1 : 0;
                return true;
            }
            catch (Exception oErr)
            {
                MessageBox.Show("Failed to Save Configuration : " + oErr.Message);
                return false;
            }
        }

        private void rdoSmtp_CheckedChanged(object sender, EventArgs e)
        {
            grSmtp.Enabled = rdoSmtp.Checked;
        }

        private void chkHtmlBody_CheckedChanged(object sender, EventArgs e)
        {
            txtHtmlPath.Enabled = chkHtmlBody.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SaveSettings())
                this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
