using System;
using System.Reflection;
using System.Windows.Forms;

namespace PadConnect
{
    /// <summary>
    /// Shows the program's title, version, copyright, company and description from its assembly attributes.
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            Assembly asm = Assembly.GetExecutingAssembly();
            string sTitle = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyTitleAttribute))).Title;
            this.Text = "About " + sTitle;
            lblTitle.Text = sTitle;
            lblVersion.Text = "Version " + asm.GetName().Version.ToString();
            lblCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyCopyrightAttribute))).Copyright;
            lblCompany.Text = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyCompanyAttribute))).Company;
            txtDescription.Text = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyDescriptionAttribute))).Description;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
