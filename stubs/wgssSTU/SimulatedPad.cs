// Stands in for the Wacom STU SDK (COM wgssSTU) and its pad: the one simulated pad, a colour STU-530
// (800 x 480 screen, tablet 9600 x 6000). Code feeds it pen samples and plugs / unplugs it, and reads
// back the picture last written to its screen.
using System.Drawing;
using System.IO;

namespace wgssSTU
{
    public static class SimulatedPad
    {
        internal const ushort ProductId = 0xA5;
        internal const string ModelName = "STU-530";

        internal static bool plugged = true;
        internal static Tablet tablet;
        internal static Bitmap screen = Blank();

        public static int TabletMaxX { get { return 9600; } }
        public static int TabletMaxY { get { return 6000; } }
        public static int ScreenWidth { get { return 800; } }
        public static int ScreenHeight { get { return 480; } }

        /// <summary>A copy of what the pad's screen shows.</summary>
        public static Bitmap Screen { get { return new Bitmap(screen); } }

        /// <summary>A pen sample in tablet units; it reaches the tablet connected to the pad, if any.</summary>
        public static void Pen(int tabletX, int tabletY, int pressure)
        {
            if (tablet != null)
                tablet.RaisePenData(new PenData((ushort)tabletX, (ushort)tabletY, (ushort)pressure));
        }

        /// <summary>The pad goes away: its screen goes blank and the connected tablet gets a report exception.</summary>
        public static void Unplug()
        {
            plugged = false;
            screen = Blank();
            Tablet t = tablet;
            tablet = null;
            if (t != null)
                t.RaiseReportException(new IOException("The device was removed."));
        }

        /// <summary>The pad is back: UsbDevices lists it again.</summary>
        public static void Plug()
        {
            plugged = true;
        }

        internal static Bitmap Blank()
        {
            Bitmap b = new Bitmap(ScreenWidth, ScreenHeight);
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(Color.White);
            return b;
        }
    }
}
