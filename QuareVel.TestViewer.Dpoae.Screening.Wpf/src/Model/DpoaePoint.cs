/*
 * Holds one chart point for a DPOAE test: its plot position, the source result detail, the DP and
 * noise levels shifted by a baseline and cut to whole numbers, and a multi-line summary built from
 * localized labels and units.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.TestViewer.Dpoae.Screening.Wpf.Resources;

namespace QuareVel.TestViewer.Dpoae.Screening.Wpf.Model;

public class DpoaePoint( JalrovexTestResultDetail? singleTestResultDetail, double singleDpValue, double singleNoiseValue, int frequency2, float x, float y, float baseline = -44.5f )
{
    public float X { get; set; } = x;

    public float Y { get; set; } = y;

    public float Baseline { get; set; } = baseline;

    public JalrovexTestResultDetail? SingleTestResult { get; set; } = singleTestResultDetail;

    /// <summary>
    /// The baseline is added before rounding, and the int cast then drops any fraction toward zero,
    /// e.g. 10.3 + -44.5 = -34.2 gives -34.
    /// </summary>
    public int? DpValue { get; set; } = (int)Math.Round( singleDpValue + baseline, 2 );

    public int? NoiseValue { get; set; } = (int)Math.Round( singleNoiseValue + baseline, 2 );

    /// <summary>
    /// Recomputes the values rather than reading DpValue and NoiseValue, so later changes to those
    /// properties leave the text as it was; the ratio line is their difference, e.g. -34 and -40
    /// give 6.
    /// </summary>
    public string? Summary { get; set; } = $"{StringResources.DpoaeScreeningViewer_Frequency2Label}: {frequency2} {QuareVel.TestViewer.Common.Wpf.Resources.StringResources.Common_Hertz}{Environment.NewLine}" +
                                           $"{StringResources.DpoaeScreeningViewer_DpLabel}: {(int)Math.Round( singleDpValue + baseline, 2 ):N0} {QuareVel.TestViewer.Common.Wpf.Resources.StringResources.Common_DecibelSpl}{Environment.NewLine}" +
                                           $"{StringResources.DpoaeScreeningViewer_NoiseLabel}: {(int)Math.Round( singleNoiseValue + baseline, 2 ):N0} {QuareVel.TestViewer.Common.Wpf.Resources.StringResources.Common_DecibelSpl}{Environment.NewLine}" +
                                           $"{StringResources.DpoaeScreeningViewer_SignalNoiseRatioLabel}: {(int)Math.Round( singleDpValue + baseline, 2 ) - (int)Math.Round( singleNoiseValue + baseline, 2 ):N0} {QuareVel.TestViewer.Common.Wpf.Resources.StringResources.Common_Decibel}";
}
