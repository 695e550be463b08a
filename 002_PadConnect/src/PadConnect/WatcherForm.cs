using System;
using System.Windows.Forms;

namespace PadConnect
{
    /// <summary>
    /// The File System Watcher settings: In and Out folders, the new-name prompt and the default
    /// signature box for documents that come without a companion .xml.
    /// </summary>
    public partial class WatcherForm : Form
    {
        static string sIniPath = Application.StartupPath + "\\PadConnect.ini";

        Configure config = new Configure(sIniPath);

        public WatcherForm()
        {
            InitializeComponent();
        }

        private void WatcherForm_Load(object sender, EventArgs e)
        {
            LoadSettings();
        }

        private void LoadSettings()
        {
            txtIn.Text = config._In;
            txtOut.Text = config._Out;
            chkPrompt.Checked = config._Prompt == 1 ? true : false;
            txtLeft.Text = config._DefLeft.ToString();
            txtTop.Text = config._DefTop.ToString();
            txtWidth.Text = config._DefWidth.ToString();
            txtHeight.Text = config._DefHeight.ToString();
            txtPage.Text = config._DefPage.ToString();
            // As in ConfigForm, the buttons share a group box: with all three values 0 none is selected.
            rdoAllPages.Checked = config._DefAllPage == 1 ? true : false;
            rdoPage.Checked = config._DefIsPage == 1 ? true : false;
            rdoLastPage.Checked = config._DefLastPage == 1 ? true : false;
            txtPage.Enabled = rdoPage.Checked;
        }

        private bool SaveSettings()
        {
            try
            {
                // Converted first, so that a non-numeric value saves nothing.
                int iLeft = Convert.ToInt32(txtLeft.Text);
                int iTop = Convert.ToInt32(txtTop.Text);
                int iWidth = Convert.ToInt32(txtWidth.Text);
                int iHeight = Convert.ToInt32(txtHeight.Text);
                int iPage = Convert.ToInt32(txtPage.Text);
                config._In = txtIn.Text;
                config._Out = txtOut.Text;
                config._Prompt = chkPrompt.Checked == true ? 1 : 0;
                config._DefLeft = iLeft;
                config._DefTop = iTop;
                config._DefWidth = iWidth;
                config._DefHeight = iHeight;
                config._DefPage = iPage;
                config._DefAllPage = rdoAllPages.Checked == true ? 1 : 0;
                config._DefIsPage = rdoPage.Checked == true ? 1 : 0;
                config._DefLastPage = rdoLastPage.Checked == true ? 1 : 0;
                return true;
            }
            catch (Exception oErr)
            {
                MessageBox.Show("Failed to Save Configuration : " + oErr.Message);
                return false;
            }
        }

        private void rdoPage_CheckedChanged(object sender, EventArgs e)
        {
            txtPage.Enabled = rdoPage.Checked;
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
