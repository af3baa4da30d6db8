/*
 * Turns a byte array into a System.Drawing.Image by decoding it from an in-memory stream,
 * returning null for an empty array.
 */
using System.Drawing;
using System.IO;
using QuareVel.UserInterface.Contracts.Gui.Services.Images;

namespace QuareVel.UserInterface.WindowsForms.Gui.Services
{
    internal class ImageProviderService : IProvideImageService<Image>
    {
        public Image Get(byte[] imageData)
        {
            if (imageData.Length == 0) return null;

            var img = Image.FromStream(new MemoryStream(imageData));
            return img;
        }
    }
}
