/*
 * Turns a DialogImage value into a WPF bitmap for a message box icon. It maps the enum member to a
 * resource key, reads that key as a byte array from the resources of ToolbarResources, and decodes
 * the bytes into a BitmapImage. Each failure yields null instead of an exception: a null input, a
 * value of another type, an image with no key, or a resource that is missing or not a byte array.
 * The target type, parameter and culture are not used.
 */
using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using QuareVel.UserInterface.Model.Gui.Dialogs;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.MessageBoxes
{
    public class DialogImageConverter : IValueConverter
    {
        #region Member Variables

        readonly Type _resourceManagerType; 

        #endregion Member Variables
            
        #region Constructor

        public DialogImageConverter()
        {
            _resourceManagerType = typeof(ToolbarResources);
        }

        #endregion Constructor

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return null;
            }

            string resourceStringKey = null;

            try
            {
                // The explicit cast throws InvalidCastException for a boxed value of any other
                // type, and the catch below turns that into null.
                if ((DialogImage) value is DialogImage image)
                {
                    switch (image)
                    {
                        // None, and any member not listed, leaves the key null, so no image is
                        // produced.
                        case DialogImage.None:
                            break;
                        case DialogImage.Cancel:
                            resourceStringKey = "ImgDialogCancel";
                            break;
                        // Error and Warning share the same attention image.
                        case DialogImage.Error:
                            resourceStringKey = "ImgDialogAttention";
                            break;
                        case DialogImage.Hand:
                            resourceStringKey = "ImgDialogHand";
                            break;
                        case DialogImage.Information:
                            resourceStringKey = "ImgDialogInfo";
                            break;
                        case DialogImage.Question:
                            resourceStringKey = "ImgDialogQuestion";
                            break;
                        case DialogImage.Stop:
                            resourceStringKey = "ImgDialogStop";
                            break;
                        case DialogImage.Warning:
                            resourceStringKey = "ImgDialogAttention";
                            break;
                    }
                }
            }
            catch (InvalidCastException)
            {
                return null;
            }

            if (string.IsNullOrEmpty(resourceStringKey))
            {
                return null;
            }

            // A new ResourceManager is created on each call. The bytes found are wrapped in a
            // memory stream, and the bitmap decodes from that stream at EndInit.
            if (new ResourceManager(_resourceManagerType).GetObject(resourceStringKey) is not byte[] data)
            {
                return null;
            }
            
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.StreamSource = new MemoryStream(data);
            bitmap.EndInit();

            return bitmap;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter
    }
}
