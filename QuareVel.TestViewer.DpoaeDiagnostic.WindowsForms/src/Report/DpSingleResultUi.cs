using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using System.Drawing;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Report;

/// <summary>
/// <para>
/// A mutable DP data structure for test report generation.
/// </para>
/// </summary>
public class DpSingleResultUi : DpSingleTestResult
{
    /// <summary>
    /// Settable image shown alongside a single DP result in the report.
    /// </summary>
    public Image ResultImage
    {
        get;
        set;
    }
}
