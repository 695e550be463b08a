// SKELETON: replaced by the station gaps issue.
using System.Windows.Forms;

namespace PadConnect
{
    public partial class WatcherForm : Form
    {
        public WatcherForm() { }
    }
}
