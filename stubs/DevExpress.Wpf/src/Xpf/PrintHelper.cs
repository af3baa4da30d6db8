// Plain stand-in for DevExpress (WPF printing): sends the texts and pictures of a built document, at their
// places, to the printer chosen in the WPF print dialog or to the default printer.
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Printing;

public static class PrintHelper
{
    /// <summary>Asks for the printer first; nothing is printed when the dialog is cancelled.</summary>
    public static void Print(IDocumentSource? source)
    {
        var dialog = new PrintDialog();
        if (source is not null && dialog.ShowDialog() == true)
        {
            Print(source, dialog);
        }
    }

    /// <summary>Prints on the default printer.</summary>
    public static void PrintDirect(IDocumentSource? source)
    {
        if (source is not null)
        {
            Print(source, new PrintDialog());
        }
    }

    private static void Print(IDocumentSource source, PrintDialog dialog)
    {
        PrintingSystemBase printingSystem = source.PrintingSystemBase;
        if (printingSystem.Pages.Count == 0 && source is IReport report)
        {
            report.CreateDocument();
        }

        var document = new FixedDocument();
        foreach (DevExpress.XtraPrinting.Page page in printingSystem.Pages)
        {
            var fixedPage = new FixedPage { Width = ToPixels(page.PageSize.Width), Height = ToPixels(page.PageSize.Height) };
            var bricks = new NestedBrickIterator(page.InnerBricks);
            while (bricks.MoveNext())
            {
                // Only text and image bricks are drawn, text in the default font, and lines,
                // borders and backgrounds are left out, whereas the library prints each page as
                // its preview shows it.
                System.Windows.UIElement? element = bricks.CurrentBrick switch
                {
                    TextBrick { TextOnly: false } text when !string.IsNullOrEmpty(text.Text) => new TextBlock { Text = text.Text, Width = ToPixels(text.Size.Width) },
                    ImageBrick { Image: not null } image => new Image { Source = ToBitmap(image.Image), Width = ToPixels(image.Size.Width), Height = ToPixels(image.Size.Height) },
                    _ => null,
                };
                if (element is null)
                {
                    continue;
                }

                var placed = (VisualBrick)bricks.CurrentBrick;
                FixedPage.SetLeft(element, ToPixels(placed.Location.X));
                FixedPage.SetTop(element, ToPixels(placed.Location.Y));
                fixedPage.Children.Add(element);
            }

            document.Pages.Add(new PageContent { Child = fixedPage });
        }

        dialog.PrintDocument(document.DocumentPaginator, "Report");
    }

    /// <summary>Document units are 1/300 inch, WPF units 1/96 inch.</summary>
    private static double ToPixels(float documentUnits) => documentUnits * 96d / 300d;

    private static BitmapImage ToBitmap(System.Drawing.Image image)
    {
        using var stream = new System.IO.MemoryStream();
        image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
        stream.Position = 0;
        var bitmap = new BitmapImage();
        bitmap.BeginInit();
        bitmap.CacheOption = BitmapCacheOption.OnLoad;
        bitmap.StreamSource = stream;
        bitmap.EndInit();
        return bitmap;
    }
}
