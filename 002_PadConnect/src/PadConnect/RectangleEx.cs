/*
 * Adds a point-in-rectangle test whose edges count as inside: with Left 10 and Width 5, any X from
 * 10 to 15 passes.
 */
using System.Drawing;
using IPadDevices;

namespace PadConnect
{
    internal static class RectangleEx
    {
        public static bool IsInside(this System.Drawing.Point me, IPadDevices.Rectangle rect)
        {
            if (me.X < rect.Left)
                return false;
            if (me.X > (rect.Left + rect.Width))
                return false;
            if (me.Y < rect.Top)
                return false;
            if (me.Y > (rect.Top + rect.Height))
                return false;
            return true;
        }
    }
}
