using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using IPadDevices;
using Topaz;

namespace PadTopaz
{
    /// <summary>
    /// The Topaz T-L460 pad through the SDK's signature control: its pen samples in LCD pixels, the sign place
    /// with OK / Clear / Cancel on its 240 x 64 monochrome LCD.
    /// </summary>
    public class TopazPad : IPadContract
    {
        private const int LcdWidth = 240, LcdHeight = 64, TabletMaxX = 2040, TabletMaxY = 544;

        private SigPlusNET _sig;
        private bool _connected;

        public event VoidDelegate OnDeviceArrived;
        public event VoidDelegate OnDeviceRemoved;
        public event PenDelegate OnPenData;

        // the sign area on the left, the buttons stacked on the right
        public IPadDevices.Rectangle SignArea { get; } = new IPadDevices.Rectangle(0, 0, 176, LcdHeight);
        public IPadDevices.Rectangle OKButton { get; } = new IPadDevices.Rectangle(178, 2, 60, 18);
        public IPadDevices.Rectangle ClearButton { get; } = new IPadDevices.Rectangle(178, 23, 60, 18);
        public IPadDevices.Rectangle CancelButton { get; } = new IPadDevices.Rectangle(178, 44, 60, 18);

        /// <summary>The signature control lives, hidden, among the given controls.</summary>
        public void Create(Control.ControlCollection controls)
        {
            _sig = new SigPlusNET();
            _sig.Visible = false;
            _sig.PenEvent += sig_PenEvent;
            controls.Add(_sig);
            Connect();
        }

        public void Destroy()
        {
            if (_sig == null)
                return;
            _sig.SetTabletState(0);
            _sig.Dispose();
            _sig = null;
            _connected = false;
        }

        /// <summary>Notices the pad going away (OnDeviceRemoved) and opens it again once it is back (OnDeviceArrived).</summary>
        public bool IsConnected()
        {
            if (_sig == null)
                return false;
            if (_connected && _sig.GetTabletState() == 0)
            {
                _connected = false;
                if (OnDeviceRemoved != null)
                    OnDeviceRemoved();
            }
            if (!_connected && Connect() && OnDeviceArrived != null)
                OnDeviceArrived();
            return _connected;
        }

        public void Clear()
        {
            if (_connected)
                _sig.LCDClear();
        }

        public void ShowSignPlace(Bitmap image)
        {
            if (!_connected)
                return;
            using (Bitmap screen = new Bitmap(LcdWidth, LcdHeight))
            {
                using (Graphics g = Graphics.FromImage(screen))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, new System.Drawing.Rectangle(SignArea.Left, SignArea.Top, SignArea.Width, SignArea.Height));
                    g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                    DrawButton(g, OKButton, "OK");
                    DrawButton(g, ClearButton, "Clear");
                    DrawButton(g, CancelButton, "Cancel");
                }
                _sig.LCDWriteBitmap(0, 0, LcdWidth, LcdHeight, screen);
            }
        }

        private bool Connect()
        {
            _sig.SetTabletState(1);
            _connected = _sig.GetTabletState() == 1;
            return _connected;
        }

        private void sig_PenEvent(object sender, PenEventArgs e)
        {
            if (OnPenData != null)
                OnPenData(e.X * (LcdWidth - 1) / TabletMaxX, e.Y * (LcdHeight - 1) / TabletMaxY, e.Pressure);
        }

        private static void DrawButton(Graphics g, IPadDevices.Rectangle r, string text)
        {
            System.Drawing.Rectangle rc = new System.Drawing.Rectangle(r.Left, r.Top, r.Width - 1, r.Height - 1);
            g.DrawRectangle(Pens.Black, rc);
            using (Font font = new Font(FontFamily.GenericSansSerif, r.Height / 2f, GraphicsUnit.Pixel))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(text, font, Brushes.Black, rc, sf);
        }
    }
}
