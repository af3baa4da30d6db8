/*
 * Converts a JalrovexTestResultDetail into a status icon. The first call to Convert runs
 * Initialize, which builds a result-to-BitmapImage lookup by loading each named bitmap from
 * IconResources and re-encoding it as PNG. Later calls reuse that lookup. Unknown results and
 * non-result values get the Undefined image.
 */
namespace QuareVel.TestViewer.Common.Wpf.Converters;

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.TestViewer.Common.Wpf.Resources;

public class TestResultToImageConverter : IValueConverter
{
   /// <summary>
   /// Only Undefined, Pass and Referred have icons.
   /// </summary>
   private IReadOnlyDictionary<JalrovexTestResultDetail, string?> _imageNameDictionary
      = new Dictionary<JalrovexTestResultDetail, string?>
      {
         {JalrovexTestResultDetail.Undefined, "TestIncomplete"},
         {JalrovexTestResultDetail.Pass, "TestPass"},
         {JalrovexTestResultDetail.Referred, "TestRefer"}
      };

   private IReadOnlyDictionary<JalrovexTestResultDetail, BitmapImage?>? _testResultImageDictionary;

   private bool _isInitialized;
   private object _initializationLocker = new();

   public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
   {
      Initialize();

      if (value is JalrovexTestResultDetail resultDetail)
      {
         if (_testResultImageDictionary?.ContainsKey(resultDetail) ?? false)
         {
            return _testResultImageDictionary[resultDetail]!;
         }
      }

      // value invalid => incomplete
      return _testResultImageDictionary?[JalrovexTestResultDetail.Undefined]!;
   }

   public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
   {
      throw new NotImplementedException();
   }

   private void Initialize()
   {
      // The check outside the lock skips locking once setup is done, and the check inside the lock
      // stops a second waiting thread from rebuilding the lookup.
      if (_isInitialized)
      {
         return;
      }

      lock (_initializationLocker)
      {
         if (_isInitialized)
         {
            return;
         }

         var testResultImageDictionary = new Dictionary<JalrovexTestResultDetail, BitmapImage?>();
         foreach (var imageNameKvp in _imageNameDictionary)
         {
            if (imageNameKvp.Value != null)
            {
               var image = CreateBitmapImage(imageNameKvp.Value);
               testResultImageDictionary.Add(imageNameKvp.Key, image);
            }
         }

         _testResultImageDictionary = testResultImageDictionary;


         _isInitialized = true;
      }
   }

   private BitmapImage? CreateBitmapImage(string imageName)
   {
      // A missing ResourceManager or a non-Bitmap resource gives null, and Initialize still stores
      // that null under its key.
      if (IconResources.ResourceManager?.GetObject(imageName) is not Bitmap bmp)
      {
         return null;
      }

      var image = new BitmapImage();
      using (var stream = new MemoryStream())
      {
         bmp.Save(stream, ImageFormat.Png);
         // Rewinds the stream so that BitmapImage decodes the PNG from its first byte.
         stream.Position = 0;
         image.BeginInit();
         image.StreamSource = stream;
         // OnLoad makes EndInit read the whole stream now, so the image stays usable after the
         // using block disposes the MemoryStream.
         image.CacheOption = BitmapCacheOption.OnLoad;
         image.EndInit();
      }

      return image;
   }
}
