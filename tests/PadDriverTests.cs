using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IPadDevices;
using PadConnect;
using Rectangle = IPadDevices.Rectangle;
using Xunit;

/// <summary>The pad drivers PadWacomNew.dll and PadTopaz.dll as MainForm.RegPad loads them, over their simulated pads.</summary>
public class PadDriverTests : IDisposable
{
    private IPadContract pad;

    private IPadContract Load(string file)
    {
        Assembly asm = Assembly.LoadFile(Application.StartupPath + "\\" + file);
        foreach (Type t in asm.GetTypes())
            if (t.GetInterface("IPadContract") != null) { pad = (IPadContract)asm.CreateInstance(t.FullName); break; }
        PadSimulator.Plug(pad);
        pad.Create(new Form().Controls);
        return pad;
    }

    public void Dispose() { if (pad != null) pad.Destroy(); }

    private static int Dark(Bitmap b, int left, int top, int width, int height)
    {
        int n = 0;
        for (int x = left; x < left + width; x++)
            for (int y = top; y < top + height; y++)
                if (b.GetPixel(x, y).GetBrightness() < 0.5f) n++;
        return n;
    }

    [Theory, InlineData("PadWacomNew.dll"), InlineData("PadTopaz.dll")]
    public void CreateConnects_PenFarCornerReachesScreenFarCorner_PressureZeroIsPenUp(string driver)
    {
        Load(driver);
        Assert.True(pad.IsConnected());
        var samples = new List<int[]>();
        pad.OnPenData += (x, y, p) => samples.Add(new[] { x, y, p });
        PadSimulator.Call(pad, "Pen", PadSimulator.Call(pad, "get_TabletMaxX"), PadSimulator.Call(pad, "get_TabletMaxY"), 512);
        int w = (int)PadSimulator.Call(pad, "get_ScreenWidth"), h = (int)PadSimulator.Call(pad, "get_ScreenHeight");
        PadSimulator.Pen(pad, w / 2, h / 2, 0);
        Assert.Equal(new[] { w - 1, h - 1, 512 }, samples[0]);
        Assert.Equal(new[] { w / 2, h / 2, 0 }, samples[1]);
    }

    [Theory, InlineData("PadWacomNew.dll"), InlineData("PadTopaz.dll")]
    public void ShowSignPlace_PictureInSignAreaButtonsInTheirRectangles_ClearBlanks(string driver)
    {
        Load(driver);
        Rectangle[] buttons = { pad.OKButton, pad.ClearButton, pad.CancelButton };
        Rectangle s = pad.SignArea;
        using (Bitmap pic = new Bitmap(40, 20))
        {
            using (Graphics g = Graphics.FromImage(pic))
            {
                g.Clear(Color.Red);
                g.FillRectangle(Brushes.White, 20, 0, 20, 20);
            }
            pad.ShowSignPlace(pic);
        }
        using (Bitmap screen = PadSimulator.Screen(pad))
        {
            // red as it is on a colour screen, a dark dot on a monochrome one
            int[] red = { Color.Red.ToArgb(), Color.Black.ToArgb() };
            Assert.Contains(screen.GetPixel(s.Left + s.Width / 4, s.Top + s.Height / 2).ToArgb(), red);
            Assert.Equal(Color.White.ToArgb(), screen.GetPixel(s.Left + s.Width * 3 / 4, s.Top + s.Height / 2).ToArgb());
            Assert.Contains(screen.GetPixel(s.Left + s.Width / 16, s.Top + s.Height * 15 / 16).ToArgb(), red);
            Assert.Equal(Color.White.ToArgb(), screen.GetPixel(s.Left + s.Width * 15 / 16, s.Top + s.Height / 16).ToArgb());
            int buttonsDark = 0;
            foreach (Rectangle b in buttons)
            {
                Assert.True(b.Left >= s.Left + s.Width || b.Top >= s.Top + s.Height, "beside or below the sign area");
                Assert.True(b.Top + b.Height <= screen.Height && b.Left + b.Width <= screen.Width);
                int dark = Dark(screen, b.Left, b.Top, b.Width, b.Height);
                Assert.True(dark > 2 * (b.Width + b.Height), "border and label inside the button");
                buttonsDark += dark;
            }
            Assert.Equal(buttonsDark, Dark(screen, 0, 0, screen.Width, screen.Height) - Dark(screen, s.Left, s.Top, s.Width, s.Height));
        }
        pad.Clear();
        using (Bitmap screen = PadSimulator.Screen(pad))
            Assert.Equal(0, Dark(screen, 0, 0, screen.Width, screen.Height));
    }

    [Theory, InlineData("PadWacomNew.dll"), InlineData("PadTopaz.dll")]
    public void UnplugRaisesRemoved_PlugRaisesArrived_DestroyDisconnects(string driver)
    {
        Load(driver);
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

    /// <summary>The pad type picks the driver RegPad loads, and the tray icon follows the pad's plugging.</summary>
    [Theory, InlineData("Wacom STU", "PadWacomNew.dll"), InlineData("Topaz T-L460-HSB-R", "PadTopaz.dll")]
    public void RegPadLoadsThePadTypesDriver_TrayIconFollowsPlugging(string padType, string driver)
    {
        const BindingFlags privateInstance = BindingFlags.Instance | BindingFlags.NonPublic;
        string ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");
        File.WriteAllLines(ini, new[] { "[Common]", "Pad Type=" + padType });
        using (var main = new MainForm())
            try
            {
                typeof(MainForm).GetField("config", privateInstance).SetValue(main, new Configure(ini));
                typeof(MainForm).GetMethod("RegPad", privateInstance).Invoke(main, null);
                pad = main._pad;
                Assert.Equal(driver, Path.GetFileName(pad.GetType().Assembly.Location));
                var tray = (NotifyIcon)typeof(MainForm).GetField("notifyIcon", privateInstance).GetValue(main);
                Func<Icon, int> colour = icon => { using (Bitmap b = icon.ToBitmap()) return b.GetPixel(b.Width / 2, b.Height / 2).ToArgb(); };
                foreach (bool plugged in new[] { false, true })
                {
                    if (plugged) PadSimulator.Plug(pad); else PadSimulator.Unplug(pad);
                    typeof(MainForm).GetMethod("tmpPadConnected_Tick", privateInstance).Invoke(main, new object[] { null, EventArgs.Empty });
                    Assert.Equal(colour(plugged ? PadConnect.Properties.Resources.green : PadConnect.Properties.Resources.red), colour(tray.Icon));
                    Assert.Equal(plugged, (bool)typeof(MainForm).GetField("_padConnected", privateInstance).GetValue(main));
                }
            }
            finally { File.Delete(ini); }
    }
}
