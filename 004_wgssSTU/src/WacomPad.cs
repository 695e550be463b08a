using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using IPadDevices;
using wgssSTU;

namespace PadWacomNew
{
    /// <summary>
    /// The Wacom STU pad: the first USB pad, its pen samples in screen pixels, the sign place with OK / Clear / Cancel.
    /// </summary>
    public class WacomPad : IPadContract
    {
        private bool _created;
        private Tablet _tablet;
        private ICapability _capability;
        private encodingMode _encodingMode;

        public event VoidDelegate OnDeviceArrived;
        public event VoidDelegate OnDeviceRemoved;
        public event PenDelegate OnPenData;

        public IPadDevices.Rectangle SignArea { get; private set; }
        public IPadDevices.Rectangle OKButton { get; private set; }
        public IPadDevices.Rectangle ClearButton { get; private set; }
        public IPadDevices.Rectangle CancelButton { get; private set; }

        public void Create(Control.ControlCollection controls)
        {
            _created = true;
            Connect();
        }

        public void Destroy()
        {
            _created = false;
            Disconnect();
        }

        /// <summary>Looks for the pad again while it is away; raises OnDeviceArrived when it is back.</summary>
        public bool IsConnected()
        {
            if (_tablet == null && _created && Connect() && OnDeviceArrived != null)
                OnDeviceArrived();
            return _tablet != null;
        }

        public void Clear()
        {
            if (_tablet != null)
                _tablet.setClearScreen();
        }

        public void ShowSignPlace(Bitmap image)
        {
            if (_tablet == null)
                return;
            int w = _capability.screenWidth, h = _capability.screenHeight;
            using (Bitmap screen = new Bitmap(w, h))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(screen))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, new System.Drawing.Rectangle(SignArea.Left, SignArea.Top, SignArea.Width, SignArea.Height));
                    DrawButton(g, OKButton, "OK");
                    DrawButton(g, ClearButton, "Clear");
                    DrawButton(g, CancelButton, "Cancel");
                }
                screen.Save(ms, ImageFormat.Png);
                object data = new ProtocolHelper().resizeAndFlatten(ms.ToArray(), (ushort)w, (ushort)h, (byte)_encodingMode, Scale.Scale_Stretch);
                _tablet.writeImage((byte)_encodingMode, data);
            }
        }

        private bool Connect()
        {
            UsbDevices usbDevices = new UsbDevices();
            if (usbDevices.Count == 0)
                return false;
            Tablet tablet = new Tablet();
            if (tablet.usbConnect(usbDevices[0], true).value != 0)
                return false;
            _capability = tablet.getCapability();
            string model = tablet.getInformation().modelName;
            if (model == "STU-520")
                _encodingMode = encodingMode.EncodingMode_16bit;
            else if (model.StartsWith("STU-53") || model.StartsWith("STU-54"))
                _encodingMode = encodingMode.EncodingMode_24bit;
            else
                _encodingMode = encodingMode.EncodingMode_1bit;

            // buttons in a strip along the bottom, the sign area above
            int w = _capability.screenWidth, h = _capability.screenHeight, gap = w / 80;
            int bw = (w - 4 * gap) / 3, bh = h / 6 - gap, top = h - gap - bh;
            OKButton = new IPadDevices.Rectangle(gap, top, bw, bh);
            ClearButton = new IPadDevices.Rectangle(2 * gap + bw, top, bw, bh);
            CancelButton = new IPadDevices.Rectangle(3 * gap + 2 * bw, top, bw, bh);
            SignArea = new IPadDevices.Rectangle(0, 0, w, top - gap);

            tablet.onPenData += tablet_onPenData;
            tablet.onGetReportException += tablet_onGetReportException;
            _tablet = tablet;
            return true;
        }

        private void Disconnect()
        {
            if (_tablet == null)
                return;
            _tablet.onPenData -= tablet_onPenData;
            _tablet.onGetReportException -= tablet_onGetReportException;
            _tablet.disconnect();
            _tablet = null;
        }

        private void tablet_onPenData(IPenData pPenData)
        {
            int x = pPenData.x * (_capability.screenWidth - 1) / _capability.tabletMaxX;
            int y = pPenData.y * (_capability.screenHeight - 1) / _capability.tabletMaxY;
            if (OnPenData != null)
                OnPenData(x, y, pPenData.pressure);
        }

        // the pad reports an exception when it is unplugged
        private void tablet_onGetReportException(ITabletEventsException pException)
        {
            Disconnect();
            if (OnDeviceRemoved != null)
                OnDeviceRemoved();
        }

        private static void DrawButton(Graphics g, IPadDevices.Rectangle r, string text)
        {
            System.Drawing.Rectangle rc = new System.Drawing.Rectangle(r.Left + 1, r.Top + 1, r.Width - 2, r.Height - 2);
            using (Pen pen = new Pen(Color.Black, 2))
                g.DrawRectangle(pen, rc);
            using (Font font = new Font(FontFamily.GenericSansSerif, r.Height / 3f, GraphicsUnit.Pixel))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(text, font, Brushes.Black, rc, sf);
        }
    }
}
