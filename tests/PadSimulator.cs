using System;
using System.Drawing;
using System.Reflection;
using IPadDevices;

/// <summary>
/// Feeds the simulated pad (the type named SimulatedPad, wgssSTU's or Topaz's) of the driver the program loaded: the
/// driver is loaded with Assembly.LoadFile, so the pad is looked up in the driver instance's own assembly.
/// </summary>
public static class PadSimulator
{
    internal static object Call(IPadContract pad, string name, params object[] args)
    {
        Type sim = Array.Find(pad.GetType().Assembly.GetTypes(), t => t.Name == "SimulatedPad");
        return sim.GetMethod(name, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
    }

    /// <summary>A pen sample at a pad screen pixel (turned into tablet units).</summary>
    public static void Pen(IPadContract pad, int screenX, int screenY, int pressure)
    {
        int maxX = (int)Call(pad, "get_TabletMaxX"), maxY = (int)Call(pad, "get_TabletMaxY");
        int w = (int)Call(pad, "get_ScreenWidth") - 1, h = (int)Call(pad, "get_ScreenHeight") - 1;
        Call(pad, "Pen", (screenX * maxX + w - 1) / w, (screenY * maxY + h - 1) / h, pressure);
    }

    public static void Unplug(IPadContract pad) { Call(pad, "Unplug"); }

    public static void Plug(IPadContract pad) { Call(pad, "Plug"); }

    public static Bitmap Screen(IPadContract pad) { return (Bitmap)Call(pad, "get_Screen"); }
}
