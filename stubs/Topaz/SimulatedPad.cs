// Stands in for the Topaz SigPlus SDK's pad: the one simulated T-L460 (SigLite LCD 1x5), a 240 x 64
// monochrome LCD under a tablet of 2040 x 544 logical units (8.5 a dot both ways). Code feeds it pen
// samples and plugs / unplugs it, and reads back what its LCD shows.
using System.Drawing;

namespace Topaz
{
    public static class SimulatedPad
    {
        internal static bool plugged = true;
        internal static SigPlusNET control;
        internal static Bitmap screen = Blank();

        public static int TabletMaxX { get { return 2040; } }
        public static int TabletMaxY { get { return 544; } }
        public static int ScreenWidth { get { return 240; } }
        public static int ScreenHeight { get { return 64; } }

        /// <summary>A copy of what the pad's LCD shows.</summary>
        public static Bitmap Screen { get { return new Bitmap(screen); } }

        /// <summary>A pen sample in tablet units; it reaches the control that has the pad open, if any.</summary>
        public static void Pen(int tabletX, int tabletY, int pressure)
        {
            if (control != null)
                control.RaisePen(tabletX, tabletY, pressure);
        }

        /// <summary>The pad goes away: its LCD goes blank and the control that had it open finds its tablet state 0.</summary>
        public static void Unplug()
        {
            plugged = false;
            screen = Blank();
            if (control != null)
                control.tabletState = 0;
            control = null;
        }

        /// <summary>The pad is back: a control can open it again.</summary>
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
