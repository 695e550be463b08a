// Stands in for the Wacom STU SDK (COM wgssSTU) and its pad: the image conversion to the pad's screen
// encodings (24-bit RGB, 16-bit RGB565, 1-bit packed rows with a set bit for a dark pixel; the bulk
// variants carry the same data) and, for the simulated pad, back to a picture.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace wgssSTU
{
    public class ProtocolHelper
    {
        /// <summary>Decodes an image file, scales it onto a white screen and flattens it to the encoding.</summary>
        public object resizeAndFlatten(object bitmapData, ushort screenWidth, ushort screenHeight, byte encodingMode, Scale scale)
        {
            using (Bitmap src = new Bitmap(new MemoryStream((byte[])bitmapData)))
            using (Bitmap bmp = new Bitmap(screenWidth, screenHeight))
            {
                Rectangle r = new Rectangle(0, 0, screenWidth, screenHeight);
                if (scale == Scale.Scale_Clip)
                    r.Size = src.Size;
                else if (scale == Scale.Scale_Fit)
                {
                    double f = Math.Min((double)screenWidth / src.Width, (double)screenHeight / src.Height);
                    r = new Rectangle((screenWidth - (int)(src.Width * f)) / 2, (screenHeight - (int)(src.Height * f)) / 2, (int)(src.Width * f), (int)(src.Height * f));
                }
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.DrawImage(src, r);
                }
                return Flatten(bmp, encodingMode);
            }
        }

        internal static byte[] Flatten(Bitmap bmp, byte encoding)
        {
            int w = bmp.Width, h = bmp.Height, mode = encoding & 0x0F;
            int[] px = new int[w * h];
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(bd.Scan0, px, 0, px.Length);
            bmp.UnlockBits(bd);
            byte[] data = new byte[Length(w, h, mode)];
            for (int i = 0; i < px.Length; i++)
            {
                int r = (px[i] >> 16) & 0xFF, g = (px[i] >> 8) & 0xFF, b = px[i] & 0xFF;
                if (mode == (int)encodingMode.EncodingMode_24bit)
                {
                    data[i * 3] = (byte)r; data[i * 3 + 1] = (byte)g; data[i * 3 + 2] = (byte)b;
                }
                else if (mode == (int)encodingMode.EncodingMode_16bit)
                {
                    int v = ((r >> 3) << 11) | ((g >> 2) << 5) | (b >> 3);
                    data[i * 2] = (byte)v; data[i * 2 + 1] = (byte)(v >> 8);
                }
                else if (r * 299 + g * 587 + b * 114 < 128000)
                    data[i / w * ((w + 7) / 8) + i % w / 8] |= (byte)(0x80 >> (i % w % 8));
            }
            return data;
        }

        internal static Bitmap Unflatten(byte[] data, int w, int h, byte encoding)
        {
            int mode = encoding & 0x0F;
            if (data.Length != Length(w, h, mode))
                throw new ArgumentException("The image does not fit the screen in this encoding.");
            int[] px = new int[w * h];
            for (int i = 0; i < px.Length; i++)
            {
                int r, g, b;
                if (mode == (int)encodingMode.EncodingMode_24bit)
                {
                    r = data[i * 3]; g = data[i * 3 + 1]; b = data[i * 3 + 2];
                }
                else if (mode == (int)encodingMode.EncodingMode_16bit)
                {
                    int v = data[i * 2] | (data[i * 2 + 1] << 8);
                    r = (v >> 11) * 255 / 31; g = ((v >> 5) & 0x3F) * 255 / 63; b = (v & 0x1F) * 255 / 31;
                }
                else
                    r = g = b = (data[i / w * ((w + 7) / 8) + i % w / 8] & (0x80 >> (i % w % 8))) != 0 ? 0 : 255;
                px[i] = unchecked((int)0xFF000000) | (r << 16) | (g << 8) | b;
            }
            Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(px, 0, bd.Scan0, px.Length);
            bmp.UnlockBits(bd);
            return bmp;
        }

        private static int Length(int w, int h, int mode)
        {
            if (mode == (int)encodingMode.EncodingMode_24bit) return w * h * 3;
            if (mode == (int)encodingMode.EncodingMode_16bit) return w * h * 2;
            if (mode == (int)encodingMode.EncodingMode_1bit) return (w + 7) / 8 * h;
            throw new NotSupportedException("Encoding mode " + mode + " is not supported.");
        }
    }
}
