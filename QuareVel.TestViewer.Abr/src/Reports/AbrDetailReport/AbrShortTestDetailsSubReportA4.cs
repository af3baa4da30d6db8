using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Services;

namespace QuareVel.TestViewer.Abr.Reports.AbrDetailReport
{
    /// <summary>
    /// The per-level table of a quick ABR or ECochG test on A4 paper; it prints as the Letter
    /// table does.
    /// </summary>
    public class AbrShortTestDetailsSubReportA4 : AbrShortTestDetailsSubReportLetter
    {
        public AbrShortTestDetailsSubReportA4([NotNull] AbrDetailDataProviderService abrDetailDataProviderService)
            : base(abrDetailDataProviderService)
        {
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
        }
    }
}
