/*
 * Renders a test viewer control offscreen into a bitmap for a report image. The constructor starts
 * the viewer with the tests, lays it out at the requested size, lets queued dispatcher work
 * finish, then renders it, encodes it as PNG and decodes it into a System.Drawing image.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.TestViewer.Algo.Wpf.Report.Models;

public class AlgoTestViewerSubReportViewItemModel
{
    public System.Drawing.Image TestResultImage
    {
        get;
        set;
    }

    public AlgoTestViewerSubReportViewItemModel(UserControl algoTestViewerUserControl, IEnumerable<AudiologyTestInformation> audiologyTests, int reportResultImageWidth, int reportResultImageHeight)
    {
        // The control must implement IProvideStartOperation, or this cast throws
        // InvalidCastException.
        IProvideStartOperation startableViewer = (IProvideStartOperation)algoTestViewerUserControl;
        startableViewer.Start(audiologyTests);

        System.Windows.Size size = new System.Windows.Size(reportResultImageWidth, reportResultImageHeight);

        algoTestViewerUserControl.Measure(size);
        algoTestViewerUserControl.Arrange(new Rect(size));
        algoTestViewerUserControl.UpdateLayout();
     
        // An empty action invoked at Loaded priority makes queued work of higher priority run
        // first, so pending layout and binding updates finish before the snapshot.
        Dispatcher.CurrentDispatcher.Invoke(() =>
        {
        }, DispatcherPriority.Loaded);

        // At 96 DPI one device-independent unit is one pixel, so the layout size and the bitmap
        // size match.
        RenderTargetBitmap renderBitmap = new RenderTargetBitmap(reportResultImageWidth, reportResultImageHeight, 96, 96, PixelFormats.Pbgra32);
        renderBitmap.Render(algoTestViewerUserControl);

        var encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(renderBitmap));

        using MemoryStream stream = new MemoryStream();
        encoder.Save(stream);
        // The stream is disposed when the constructor ends, so the loaded image is copied into a
        // bitmap that no longer reads from it.
        using System.Drawing.Image loadedImage = System.Drawing.Image.FromStream(stream);
        TestResultImage = new System.Drawing.Bitmap(loadedImage);
    }
}
