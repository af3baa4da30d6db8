/*
 * Holds report settings as numbers, flags, an address string and logo bytes; the constructor sets
 * the numbers and flags and leaves the address and logo null.
 */
using System.Diagnostics;

namespace QuareVel.SystemConfigurationManagement.Model;

[DebuggerDisplay("PaperFormat: {this.PaperFormat} / ReportOutputType: {this.ReportOutputType}")]
public class ReportConfiguration
{
    public int PaperFormat { get; set; }

    public int ReportOutputType { get; set; }

    public string ReportAddress { get; set; }

    public byte[] ReportLogo { get; set; }

    public int PrintPreviewCommentPresence { get; set; }

    public int IncludedPatientTestPhotoComment { get; set; }

    public bool DisplayBarcode { get; set; }

    public bool DisplayQrcode { get; set; }

    public ReportConfiguration()
    {
        this.PaperFormat = 0;
        this.ReportOutputType = 0;
        this.PrintPreviewCommentPresence = 0;
        // This number starts at 1, unlike the other three numbers, which start at zero.
        this.IncludedPatientTestPhotoComment = 1;
        this.DisplayBarcode = true;
        this.DisplayQrcode = true;
    }

}
