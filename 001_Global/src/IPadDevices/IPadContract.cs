using System.Drawing;
using System.Windows.Forms;

namespace IPadDevices
{
    public delegate void VoidDelegate();

    /// <summary>
    /// A pen sample: x, y in pad screen pixels, pressure 0 when the pen is up.
    /// </summary>
    public delegate void PenDelegate(int x, int y, int pressure);

    /// <summary>
    /// A rectangle in pad screen pixels.
    /// </summary>
    public class Rectangle
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public Rectangle(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }
    }

    /// <summary>
    /// What the station needs of a signature pad driver.
    /// </summary>
    public interface IPadContract
    {
        void Create(Control.ControlCollection controls);
        void Destroy();
        bool IsConnected();
        void Clear();

        event VoidDelegate OnDeviceArrived;
        event VoidDelegate OnDeviceRemoved;
        event PenDelegate OnPenData;

        /// <summary>The part of the pad's screen where the sign place is shown and signed.</summary>
        Rectangle SignArea { get; }
        Rectangle OKButton { get; }
        Rectangle ClearButton { get; }
        Rectangle CancelButton { get; }

        /// <summary>Shows the picture of the sign place in the sign area, with the OK / Clear / Cancel buttons.</summary>
        void ShowSignPlace(Bitmap image);
    }
}
