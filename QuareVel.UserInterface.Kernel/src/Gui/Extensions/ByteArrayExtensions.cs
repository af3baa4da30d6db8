/*
 * Decodes image bytes, such as PNG output from the bitmap extension, into a Bitmap.
 */
using System.Drawing;
using System.IO;

namespace QuareVel.UserInterface.Gui.Extensions
{
    public static class ByteArrayExtensions
    {
        public static System.Drawing.Bitmap ConvertToBitmap(this byte[] rawData)
        {
            // Null or empty input returns null without decoding.
            if (rawData == null || rawData.Length == 0)
            {
                return null;
            }

            var image = Image.FromStream(new MemoryStream(rawData));
            // The cast yields null when the decoded image is not a Bitmap.
            return image as System.Drawing.Bitmap;
        }
    }
}
