/*
 * Encodes an image as PNG bytes by saving it into an in-memory stream.
 */
using System.Drawing.Imaging;
using System.IO;

namespace QuareVel.UserInterface.Gui.Extensions
{
    public static class BitmapExtensions
    {
        public static byte[] ConvertToPngByteArray(this System.Drawing.Image bitmap)
        {
            var raw = new byte[0];
            // A null image yields an empty array rather than null.
            if (bitmap == null)
            {
                return raw;
            }

            var converter = new MemoryStream();
            bitmap.Save(converter, ImageFormat.Png);

            raw = converter.ToArray();
            return raw;
        }
    }
}
