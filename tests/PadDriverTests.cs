using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using IPadDevices;
using Rectangle = IPadDevices.Rectangle;
using Xunit;

/// <summary>The Wacom driver PadWacomNew.dll as MainForm.RegPad loads it, over the simulated pad.</summary>
public class PadDriverTests : IDisposable
{
    private readonly IPadContract pad;

    public PadDriverTests()
    {
        Assembly asm = Assembly.LoadFile(Application.StartupPath + "\\PadWacomNew.dll");
        foreach (Type t in asm.GetTypes())
            if (t.GetInterface("IPadContract") != null) { pad = (IPadContract)asm.CreateInstance(t.FullName); break; }
        PadSimulator.Plug(pad);
        pad.Create(new Form().Controls);
    }

    public void Dispose() { pad.Destroy(); }

    private static int Dark(Bitmap b, int left, int top, int width, int height)
    {
        int n = 0;
        for (int x = left; x < left + width; x++)
            for (int y = top; y < top + height; y++)
                if (b.GetPixel(x, y).GetBrightness() < 0.5f) n++;
        return n;
    }

    [Fact]
    public void CreateConnects_PenFarCornerReachesScreenFarCorner_PressureZeroIsPenUp()
    {
        Assert.True(pad.IsConnected());
        var samples = new List<int[]>();
        pad.OnPenData += (x, y, p) => samples.Add(new[] { x, y, p });
        PadSimulator.Call(pad, "Pen", PadSimulator.Call(pad, "get_TabletMaxX"), PadSimulator.Call(pad, "get_TabletMaxY"), 512);
        PadSimulator.Pen(pad, 400, 240, 0);
        int w = (int)PadSimulator.Call(pad, "get_ScreenWidth"), h = (int)PadSimulator.Call(pad, "get_ScreenHeight");
        Assert.Equal(new[] { w - 1, h - 1, 512 }, samples[0]);
        Assert.Equal(new[] { 400, 240, 0 }, samples[1]);
    }

    [Fact]
    public void ShowSignPlace_PictureInSignAreaButtonsInTheirRectangles_ClearBlanks()
    {
        Rectangle[] buttons = { pad.OKButton, pad.ClearButton, pad.CancelButton };
        Rectangle s = pad.SignArea;
        using (Bitmap pic = new Bitmap(40, 20))
        {
            using (Graphics g = Graphics.FromImage(pic))
            {
                g.Clear(Color.Red);
                g.FillRectangle(Brushes.Blue, 20, 0, 20, 20);
            }
            pad.ShowSignPlace(pic);
        }
        using (Bitmap screen = PadSimulator.Screen(pad))
        {
            Assert.Equal(Color.Red.ToArgb(), screen.GetPixel(s.Left + s.Width / 4, s.Top + s.Height / 2).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), screen.GetPixel(s.Left + s.Width * 3 / 4, s.Top + s.Height / 2).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), screen.GetPixel(s.Left + s.Width / 16, s.Top + s.Height * 15 / 16).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), screen.GetPixel(s.Left + s.Width * 15 / 16, s.Top + s.Height / 16).ToArgb());
            int buttonsDark = 0;
            foreach (Rectangle b in buttons)
            {
                Assert.True(b.Top >= s.Top + s.Height && b.Top + b.Height <= screen.Height && b.Left + b.Width <= screen.Width);
                int border = 2 * (b.Width + b.Height) * 2 - 16, dark = Dark(screen, b.Left, b.Top, b.Width, b.Height);
                Assert.True(dark > border, "border and label inside the button");
                buttonsDark += dark;
            }
            Assert.Equal(buttonsDark, Dark(screen, 0, s.Top + s.Height, screen.Width, screen.Height - s.Top - s.Height));
        }
        pad.Clear();
        using (Bitmap screen = PadSimulator.Screen(pad))
            Assert.Equal(0, Dark(screen, 0, 0, screen.Width, screen.Height));
    }

    [Fact]
    public void UnplugRaisesRemoved_PlugRaisesArrived_DestroyDisconnects()
    {
        var events = new List<string>();
        pad.OnDeviceRemoved += () => events.Add("removed");
        pad.OnDeviceArrived += () => events.Add("arrived");
        PadSimulator.Unplug(pad);
        Assert.False(pad.IsConnected());
        Assert.Equal(new[] { "removed" }, events);
        PadSimulator.Plug(pad);
        Assert.True(pad.IsConnected());
        Assert.Equal(new[] { "removed", "arrived" }, events);
        pad.Destroy();
        Assert.False(pad.IsConnected());
        int pens = 0;
        pad.OnPenData += (x, y, p) => pens++;
        PadSimulator.Pen(pad, 10, 10, 100);
        Assert.Equal(0, pens);
    }
}
