/*
 * Feeds the ECochG traces from a UI trace dictionary into AbrQuickTestHelper.ComputeEcgAmplitudes.
 * Keys 0 and 1 supply the two traces that are averaged. The trace at key 2 supplies the markers,
 * their flags and the plot start, and it receives the SP and AP amplitudes.
 */
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using System.Collections.Generic;

namespace QuareVel.TestViewer.Abr.Helper
{
    public class UiAbrTraceHelper
    {
        public static void ComputeEcgAmplitudes(IReadOnlyDictionary<int, UiAbrTrace> uiAbrTraces)
        {
            // Returns and leaves every trace unchanged if any of the three keys is absent or maps
            // to null.
            if (!uiAbrTraces.TryGetValue(AbrQuickTestHelper.EcgTraceAlt, out var uiAbrTrace1) ||
                !uiAbrTraces.TryGetValue(AbrQuickTestHelper.EcgTraceFirst, out var uiAbrTrace2) ||
                !uiAbrTraces.TryGetValue(AbrQuickTestHelper.EcgTraceSecond, out var uiAbrTrace3) ||
                uiAbrTrace1 == null || uiAbrTrace2 == null || uiAbrTrace3 == null)
            {
                return;
            }

            var abrTraceValidity = uiAbrTrace1.AbrTraceJewettValidFlags;
            // The validity flags are copied into a byte array because the amplitude helper takes
            // its marker flags as bytes.
            byte[] offBandFlag = new byte[abrTraceValidity.Length];

            for (var i = 0; i < abrTraceValidity.Length; i++)
            {
                offBandFlag[i] = (byte)abrTraceValidity[i];
            }

            AbrQuickTestHelper.ComputeEcgAmplitudes(
                        uiAbrTrace2.AbrTraceRawData, uiAbrTrace2.UsedScalingFactor,
                        uiAbrTrace3.AbrTraceRawData, uiAbrTrace3.UsedScalingFactor,
                        uiAbrTrace1.AbrTraceJewetts, offBandFlag, uiAbrTrace1.PlotStart,
                        out var spAmplitude, out var apAmplitude);

            // When a marker's flag is 0 its amplitude is null, which clears any value stored
            // before.
            uiAbrTrace1.EcochgSpMarkerAmplitude = spAmplitude;
            uiAbrTrace1.EcochgApMarkerAmplitude = apAmplitude;
        }
    }
}
