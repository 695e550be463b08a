using System;
using System.Windows.Forms;

namespace PadConnect
{
    /// <summary>
    /// The customer's details sent with the licence mail.
    /// </summary>
    public partial class frmDetails : Form
    {
        public string _Company = "";
        public string _Name = "";
        public string _Phone = "";
        public string _Email = "";

        public frmDetails()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _Company = txtCompany.Text;
            _Name = txtName.Text;
            _Phone = txtPhone.Text;
            _Email = txtEmail.Text;
        }
    }
}
