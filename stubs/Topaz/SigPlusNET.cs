// Stands in for the Topaz SigPlus .NET signature control (the WinForms control of the pad's SDK): the
// tablet state (on opens the pad, if it is there), writing a picture to the pad's monochrome LCD, clearing
// the LCD, and the pen event carrying tablet coordinates and pressure, all over the one SimulatedPad.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Topaz
{
    public class SigPlusNET : Control
    {
        internal int tabletState;

        /// <summary>A pen sample while the tablet is on: X, Y in tablet units, Pressure 0 when the pen is up.</summary>
        public event EventHandler<PenEventArgs> PenEvent;

        /// <summary>1 opens the pad (the state stays 0 while no pad is there), 0 closes it.</summary>
        public void SetTabletState(int state)
        {
            if (state != 0 && SimulatedPad.plugged)
            {
                SimulatedPad.control = this;
                tabletState = 1;
            }
            else
            {
                if (SimulatedPad.control == this)
                    SimulatedPad.control = null;
                tabletState = 0;
            }
        }

        /// <summary>1 while the pad is open; 0 once it is closed or has gone away.</summary>
        public int GetTabletState()
        {
            return tabletState;
        }

        /// <summary>Writes the picture stretched to the LCD rectangle; a dark pixel sets an LCD dot.</summary>
        public void LCDWriteBitmap(int x, int y, int width, int height, Bitmap bitmap)
        {
            CheckOpen();
            using (Bitmap scaled = new Bitmap(bitmap, width, height))
                for (int i = 0; i < width; i++)
                    for (int j = 0; j < height; j++)
                    {
                        Color c = scaled.GetPixel(i, j);
                        bool dark = c.R * 299 + c.G * 587 + c.B * 114 < 128000;
                        SimulatedPad.screen.SetPixel(x + i, y + j, dark ? Color.Black : Color.White);
                    }
        }

        public void LCDClear()
        {
            CheckOpen();
            SimulatedPad.screen = SimulatedPad.Blank();
        }

        internal void RaisePen(int x, int y, int pressure)
        {
            if (PenEvent != null)
                PenEvent(this, new PenEventArgs(x, y, pressure));
        }

        private void CheckOpen()
        {
            if (tabletState == 0)
                throw new InvalidOperationException("The tablet is not open.");
        }
    }

    public class PenEventArgs : EventArgs
    {
        public PenEventArgs(int x, int y, int pressure) { X = x; Y = y; Pressure = pressure; }
        public int X { get; }
        public int Y { get; }
        public int Pressure { get; }
    }
}
