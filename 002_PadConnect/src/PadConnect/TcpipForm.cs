using System;
using System.Windows.Forms;

namespace PadConnect
{
    /// <summary>
    /// The TCP/IP retrieval settings: port, the one sender address allowed, the received documents
    /// folder and the three timeouts.
    /// </summary>
    public partial class TcpipForm : Form
    {
        static string sIniPath = Application.StartupPath + "\\PadConnect.ini";

        Configure config = new Configure(sIniPath);

        public TcpipForm()
        {
            InitializeComponent();
        }

        private void TcpipForm_Load(object sender, EventArgs e)
        {
            LoadSettings();
        }

        private void LoadSettings()
        {
            txtPort.Text = config._Port.ToString();
            chkSpecAdr.Checked = config._AllowSpecAddress == 1 ? true : false;
            txtIP.Text = config._IP;
            txtIP.Enabled = chkSpecAdr.Checked;
            txtDocFolder.Text = config._DocFolder;
            txtConnectTimeout.Text = config._ConnectTimeout;
            txtSendTimeout.Text = config._SendTimeout;
            txtReceiveTimeout.Text = config._ReceiveTimeout;
        }

        private bool SaveSettings()
        {
            try
            {
                // Converted first, so that a non-numeric port saves nothing.
                int iPort = Convert.ToInt32(txtPort.Text);
                config._Port = iPort;
                config._AllowSpecAddress = chkSpecAdr.Checked == true ? 1 : 0;
                config._IP = txtIP.Text;
                config._DocFolder = txtDocFolder.Text;
                config._ConnectTimeout = txtConnectTimeout.Text;
                config._SendTimeout = txtSendTimeout.Text;
                config._ReceiveTimeout = txtReceiveTimeout.Text;
                return true;
            }
            catch (Exception oErr)
            {
                MessageBox.Show("Failed to Save Configuration : " + oErr.Message);
                return false;
            }
        }

        private void chkSpecAdr_CheckedChanged(object sender, EventArgs e)
        {
            txtIP.Enabled = chkSpecAdr.Checked;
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
