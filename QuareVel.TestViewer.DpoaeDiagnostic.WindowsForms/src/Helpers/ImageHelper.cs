/*
 * Recolours a bitmap in place by scanning every pixel with GetPixel and SetPixel and replacing
 * each fully opaque pure black pixel with the given colour. It returns the same modified bitmap
 * instance.
 */
using System.Drawing;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Helpers
{
    public static class ImageHelper
    {
        public static Image ReCoulor(Bitmap image, Color color)
        {
            for (int x = 0; x < image.Width; x++)
            {
                for (int y = 0; y < image.Height; y++)
                {
                    var pixel = image.GetPixel(x, y);
                    if (pixel == Color.FromArgb(255, 0, 0, 0))
                    {
                        image.SetPixel(x, y, color);
                    }
                }
            }
            return image;
        }
    }
}
