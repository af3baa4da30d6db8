/*
 * Holds string keys shared within the ABR viewer.
 */
namespace QuareVel.TestViewer.Abr.Model
{
    public class LocalSignatures
    {
        public static readonly string UiAbrTracesReportParameter = "UiAbrTracesReportParameter";
    }
}
