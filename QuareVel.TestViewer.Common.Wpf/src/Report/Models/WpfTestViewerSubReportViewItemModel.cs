/*
 * Renders a test viewer control offscreen into an image for the report. The constructor starts the
 * control on the tests when it supports that, lays it out at the given size, renders it at 300
 * DPI, encodes it to PNG in memory and keeps a Bitmap copy in TestResultImage.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DrawingImage = System.Drawing.Image;

namespace QuareVel.TestViewer.Common.Wpf.Report.Models
{
  public class WpfTestViewerSubReportViewItemModel
  {
    public WpfTestViewerSubReportViewItemModel(UserControl testViewerUserControl, IEnumerable<AudiologyTestInformation> audiologyTests, int reportResultImageWidth, int reportResultImageHeight)
    {
      if (testViewerUserControl is IProvideStartOperation provideStartOperation)
      {
        provideStartOperation.Start(audiologyTests);
      }
      Size originalSize = new Size(reportResultImageWidth, reportResultImageHeight);
      testViewerUserControl.Measure(originalSize);
      testViewerUserControl.Arrange(new Rect(originalSize));
      testViewerUserControl.UpdateLayout();

      // The scale is 300 / 96 = 3.125, so a 400 x 200 layout becomes a 1250 x 625 pixel bitmap
      // that keeps the same logical size.
      double dpi = 300;
      double scaleFactor = dpi / 96.0;
      // Invoking an empty delegate at Loaded priority first lets higher-priority dispatcher work,
      // such as layout and binding, run before the control is rendered.
      Dispatcher.CurrentDispatcher.Invoke(delegate { }, DispatcherPriority.Loaded);

      RenderTargetBitmap bitmap = new(
        (int)(reportResultImageWidth * scaleFactor),
        (int)(reportResultImageHeight * scaleFactor),
        dpi,
        dpi,
        System.Windows.Media.PixelFormats.Pbgra32
      );
      bitmap.Render(testViewerUserControl);

      PngBitmapEncoder encoder = new();
      encoder.Frames.Add(BitmapFrame.Create(bitmap));

      using MemoryStream ms = new();
      encoder.Save(ms);
      // The stream is disposed when the constructor ends, so the loaded image is copied into a
      // bitmap that no longer reads from it.
      using DrawingImage loadedImage = DrawingImage.FromStream(ms);
      TestResultImage = new System.Drawing.Bitmap(loadedImage);
    }

    public DrawingImage TestResultImage { get; set; }
  }
}
