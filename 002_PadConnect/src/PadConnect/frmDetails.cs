// SKELETON: replaced by the licence issue.
using System.Windows.Forms;

namespace PadConnect
{
    public partial class frmDetails : Form
    {
        public string _Company = "", _Name = "", _Phone = "", _Email = "";
        public frmDetails() { }
    }
}
