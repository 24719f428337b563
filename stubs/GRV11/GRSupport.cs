// Stand-in for the GRV11 library on Mesa: bitmap fonts drawn with System.Drawing into
// display lists, and the viewport read back from Mesa into an image file.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GRV11
{
    public class GRSupport
    {
        /// <summary>
        /// Makes 256 display lists from listBase on, one per character code; each draws the
        /// character with glBitmap and moves the raster position on by its width.
        /// </summary>
        public static void SupportCreateBitmapFont(GR gr, IntPtr hdc, string fontName, int size, ref int listBase)
        {
            listBase = gr.glGenLists(256);
            GR.Native.glPixelStorei(GR.GL_UNPACK_ALIGNMENT, 1);
            using (Font font = new Font(fontName, size, GraphicsUnit.Pixel))
            using (Bitmap bmp = new Bitmap(size * 2, size + size / 2, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                for (int code = 0; code < 256; code++)
                {
                    g.Clear(Color.Black);
                    if (code >= 32) g.DrawString(((char)code).ToString(), font, Brushes.White, 0, 0);
                    // The width is where the drawn glyph ends, plus a pixel of spacing.
                    int width = 0;
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                            if (bmp.GetPixel(x, y).G > 127) width = x + 2;
                    if (code == ' ') width = size / 3;
                    width = Math.Min(width, bmp.Width);
                    int rowBytes = (width + 7) / 8;
                    byte[] bits = new byte[Math.Max(1, rowBytes * bmp.Height)];
                    for (int y = 0; y < bmp.Height; y++)
                        for (int x = 0; x < width; x++)
                            if (bmp.GetPixel(x, bmp.Height - 1 - y).G > 127)
                                bits[y * rowBytes + x / 8] |= (byte)(0x80 >> (x % 8));
                    gr.glNewList(listBase + code, GR.GL_COMPILE);
                    GR.Native.glBitmap(width, bmp.Height, 0, size / 4, width, 0, bits);
                    gr.glEndList();
                }
            }
        }

        /// <summary>
        /// Reads the viewport's pixels and saves them in the given format.
        /// </summary>
        public static bool SupportWriteViewportToImageFile(GR gr, string fileName, ImageFormat format)
        {
            int[] viewport = new int[4];
            gr.glGetIntegerv(GR.GL_VIEWPORT, viewport);
            int width = viewport[2], height = viewport[3];
            if (width <= 0 || height <= 0) return false;
            byte[] pixels = new byte[width * height * 4];
            GR.Native.glPixelStorei(GR.GL_PACK_ALIGNMENT, 1);
            gr.glReadPixels(viewport[0], viewport[1], width, height, GR.GL_BGRA, GR.GL_UNSIGNED_BYTE, pixels);
            GCHandle handle = GCHandle.Alloc(pixels, GCHandleType.Pinned);
            try
            {
                using (Bitmap image = ToBitmap(handle.AddrOfPinnedObject(), width, height))
                {
                    image.Save(fileName, format);
                }
            }
            finally
            {
                handle.Free();
            }
            return true;
        }

        /// <summary>
        /// A bitmap of BGRA pixels stored bottom-up, alpha ignored.
        /// </summary>
        internal static Bitmap ToBitmap(IntPtr pixels, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppRgb);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
            byte[] row = new byte[width * 4];
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(pixels + (height - 1 - y) * width * 4, row, 0, row.Length);
                Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
            }
            bmp.UnlockBits(data);
            return bmp;
        }
    }
}
