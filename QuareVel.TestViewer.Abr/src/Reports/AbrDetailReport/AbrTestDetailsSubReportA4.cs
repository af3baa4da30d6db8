using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Services;

namespace QuareVel.TestViewer.Abr.Reports.AbrDetailReport
{
    /// <summary>
    /// The per-trace table of a standard ABR or eABR test on A4 paper.
    /// </summary>
    public class AbrTestDetailsSubReportA4 : AbrTestDetailsSubReport
    {
        public AbrTestDetailsSubReportA4([NotNull] AbrDetailDataProviderService abrDetailDataProviderService)
            : base(abrDetailDataProviderService)
        {
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
        }
    }
}
