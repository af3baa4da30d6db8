using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Services;

namespace QuareVel.TestViewer.Abr.Reports.AbrDetailReport
{
    /// <summary>
    /// The per-trace table of a standard ABR or eABR test on Letter paper.
    /// </summary>
    public class AbrTestDetailsSubReportLetter : AbrTestDetailsSubReport
    {
        public AbrTestDetailsSubReportLetter([NotNull] AbrDetailDataProviderService abrDetailDataProviderService)
            : base(abrDetailDataProviderService)
        {
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Letter;
        }
    }
}
