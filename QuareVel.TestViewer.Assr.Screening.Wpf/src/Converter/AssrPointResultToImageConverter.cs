/*
 * Maps an AssrPointResult to a cached WPF BitmapImage icon for use in bindings. The first Convert
 * call runs Initialize, which builds the whole result-to-image table once under a double-checked
 * lock, turning each named icon resource into a PNG-decoded bitmap through CreateBitmapImage.
 * Later calls only read that table, and any value it lacks gets the Empty icon. ConvertBack is not
 * supported.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;
using QuareVel.TestViewer.Common.Wpf.Resources;
using DrawingImaging = System.Drawing.Imaging;

namespace QuareVel.TestViewer.Assr.Screening.Wpf.Converter
{
    internal class AssrPointResultToImageConverter : IValueConverter
    {
        /// <summary>
        /// Maps each result to a resource name in IconResources; only these three keys ever get an
        /// image.
        /// </summary>
        private readonly IReadOnlyDictionary<AssrPointResult, string> _imageNameDictionary = new Dictionary<AssrPointResult, string>()
        {
            { AssrPointResult.Empty, nameof(IconResources.TestIncomplete) },
            { AssrPointResult.Pass, nameof(IconResources.TestPass) },
            { AssrPointResult.Referred, nameof(IconResources.TestRefer) }
        };

        /// <summary>
        /// Replaced as a whole by Initialize, so a reader sees either the empty table or the
        /// finished one, never a half-filled one.
        /// </summary>
        private IReadOnlyDictionary<AssrPointResult, BitmapImage> _testResultImageDictionary = new ConcurrentDictionary<AssrPointResult, BitmapImage>();
        /// <summary>
        /// Read outside the lock as a fast path and set only after the finished table is in place.
        /// </summary>
        private bool _isInitialized = false;
        private readonly object _initializationLocker = new object();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The table is built lazily on the first conversion rather than in the constructor.
            Initialize();

            // Unknown values, nulls and results with no icon all fall back to the Empty image.
            if (value is AssrPointResult assrPointResult &&
                _testResultImageDictionary.ContainsKey(assrPointResult))
            {
                return _testResultImageDictionary[assrPointResult];
            }

            return _testResultImageDictionary[AssrPointResult.Empty];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            lock (_initializationLocker)
            {
                // Checked again inside the lock because another thread may have finished
                // initializing while this one waited.
                if (_isInitialized)
                {
                    return;
                }

                var imageDictionary = new Dictionary<AssrPointResult, BitmapImage>();
                foreach (var image in _imageNameDictionary)
                {
                    if (image.Value != null)
                    {
                        var bitmapImage = CreateBitmapImage(image.Value);
                        imageDictionary.Add(image.Key, bitmapImage);
                    }
                }

                // The order matters: the flag is set only after the table is assigned.
                _testResultImageDictionary = imageDictionary;
                _isInitialized = true;
            }
        }

        private BitmapImage CreateBitmapImage(string imageName)
        {
            // Yields null when there is no resource manager or the resource is not a
            // System.Drawing.Bitmap, and Initialize still stores that null under its key.
            var image = IconResources.ResourceManager?.GetObject(imageName) as System.Drawing.Bitmap;

            if (image == null)
            {
                return default;
            }

            var newBitmapImage = new BitmapImage();

            using (var stream = new MemoryStream())
            {
                // Re-encodes the GDI+ bitmap as PNG bytes that the WPF decoder can read.
                image.Save(stream, DrawingImaging.ImageFormat.Png);

                // Rewinds the stream, since after Save it sits at the end and the decoder would
                // find no data.
                stream.Position = 0;

                newBitmapImage.BeginInit();
                newBitmapImage.StreamSource = stream;
                // OnLoad makes EndInit read the whole stream, so the image stays valid after the
                // using block disposes it.
                newBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                newBitmapImage.EndInit();
            }

            return newBitmapImage;
        }
    }
}
