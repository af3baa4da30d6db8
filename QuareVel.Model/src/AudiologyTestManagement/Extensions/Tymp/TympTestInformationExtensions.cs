using System;
using System.Numerics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using QuareVel.AudiologyTestManagement.Model.Tymp;

namespace QuareVel.AudiologyTestManagement.Extensions.Tymp
{
    /// <summary>
    ///     Extension methods for <see cref="TympTestInformation" />.
    /// </summary>
    [PublicAPI]
    public static class TympTestInformationExtensions
    {
        /// <param name="tympTestInformation">The extended TympTestInformation.</param>
        /// <returns>The conversion constants are returned as complex numbers: cA (normal impedance) and cV (ECV).</returns>
        /// <remarks>
        ///     The depicted formulas is done server-side (!) for all the items in the TraceReList (and TraceImList).
        ///     (!) TraceReList[n] + j TraceImList[n].
        /// </remarks>
        public static Complex[] GetConversionConstants(this TympTestInformation tympTestInformation)
        {
            var cA = new Complex(0.0, 0.0);
            var cV = new Complex(0.0, 0.0);
            if (tympTestInformation.ConversionConstantsDB != null)
            {
                // The stored constants are used only if the first UInt16 matches the current probe
                // tone frequency; otherwise both constants stay zero.
                if (BitConverter.ToUInt16(tympTestInformation.ConversionConstantsDB, 0) == tympTestInformation.GetSettingsParsed().ToneFreq)
                {
                    // Byte layout: offset 0 is the frequency (UInt16), offsets 4/8 are the real
                    // and imaginary parts of cA, and 12/16 are those of cV, each a Single; the
                    // buffer needs at least 20 bytes.
                    cA = new Complex(BitConverter.ToSingle(tympTestInformation.ConversionConstantsDB, 4), BitConverter.ToSingle(tympTestInformation.ConversionConstantsDB, 8));
                    cV = new Complex(BitConverter.ToSingle(tympTestInformation.ConversionConstantsDB, 12), BitConverter.ToSingle(tympTestInformation.ConversionConstantsDB, 16));
                }
            }
            // Index 0 is cA and index 1 is cV, and callers depend on this order.
            return new[] { cA, cV };
        }

        /// <summary>Gets the tymp traces.</summary>
        /// <param name="tympTestInformation">The extended TympTestInformation.</param>
        public static TympTrace GetTympTraces(this TympTestInformation tympTestInformation)
        {
            var tympTrace = new TympTrace();
            // With zero constants, every trace point comes out as 0, not NaN, unless Zn is zero.
            Complex[] coefficients = tympTestInformation.GetConversionConstants();
            Complex cA = coefficients[0];
            Complex cV = coefficients[1];

            int[] traceReList = tympTestInformation.TraceReList;
            int[] traceImList = tympTestInformation.TraceImList;

            // TraceImList must be at least as long as TraceReList, because the loop indexes both
            // with the same n.
            tympTrace.TraceY = new double[traceReList.Length];
            tympTrace.TraceB = new double[traceReList.Length];
            tympTrace.TraceG = new double[traceReList.Length];
            for (int n = 0; n < traceReList.Length; n++)
            {
                var Zn = new Complex(traceReList[n], traceImList[n]);
                // Admittance for point n is cV / Zn − cA; Y is its magnitude, B its imaginary part
                // and G its real part.
                Complex Gamma_Y_n = cV / Zn - cA;
                tympTrace.TraceY[n] = Gamma_Y_n.Magnitude;
                tympTrace.TraceB[n] = Gamma_Y_n.Imaginary;
                tympTrace.TraceG[n] = Gamma_Y_n.Real;
            }

            return tympTrace;
        }

        /// <summary>Calculates the traces and buffers them in the instance properties.</summary>
        /// <param name="tympTestInformation">The extended TympTestInformation.</param>
        public static void CalculateTraces(this TympTestInformation tympTestInformation)
        {
            // The traces are computed only once; a non-null TraceY means they are already cached,
            // even if the constants or the raw lists have changed since.
            if (tympTestInformation.TraceY == null)
            {
                // Each GetConversionConstants call parses the settings again, so this line and the
                // next do the same parsing twice.
                Complex cA = tympTestInformation.GetConversionConstants()[0];
                Complex cV = tympTestInformation.GetConversionConstants()[1];

                int[] traceReList = tympTestInformation.TraceReList;
                int[] traceImList = tympTestInformation.TraceImList;

                tympTestInformation.TraceY = new double[traceReList.Length];
                tympTestInformation.TraceB = new double[traceReList.Length];
                tympTestInformation.TraceG = new double[traceReList.Length];
                for (int n = 0; n < traceReList.Length; n++)
                {
                    var Zn = new Complex(traceReList[n], traceImList[n]);
                    Complex Gamma_Y_n = cV / Zn - cA;
                    tympTestInformation.TraceY[n] = Gamma_Y_n.Magnitude;
                    tympTestInformation.TraceB[n] = Gamma_Y_n.Imaginary;
                    tympTestInformation.TraceG[n] = Gamma_Y_n.Real;
                }
            }
        }

        /// <param name="tympTestInformation">The extended TympTestInformation.</param>
        /// <returns>Settings are parsed.</returns>
        public static TympEepromSettings GetSettingsParsed(this TympTestInformation tympTestInformation)
        {
            TympEepromSettings settingsParsed;
            if (tympTestInformation.Settings != null)
            {
                // The raw settings bytes are pinned while they are copied into the struct, so the
                // GC cannot move the array during the copy.
                GCHandle handle = GCHandle.Alloc(tympTestInformation.Settings, GCHandleType.Pinned);
                settingsParsed = (TympEepromSettings)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(TympEepromSettings));
                handle.Free();
            }
            else
            {
                // Defaults used when no settings are stored: ±200 daPa, 100 daPa/s and a 226 Hz
                // probe tone.
                settingsParsed = new TympEepromSettings { DaPaMax = 200, DaPaMin = -200, DaPaPerSec = 100, ToneFreq = 226 };
            }
            return settingsParsed;
        }

        /// <summary>
        ///     To be used only during capture phase. When replaying, the TympState stored in DB is to be used.
        /// </summary>
        /// <returns>Valid ACQ_STATE bits after capture.</returns>
        public static int GetValidTympState(this TympTestInformation tympTestInformation)
        {
            if (tympTestInformation.TympState == null)
            {
                // Without a stored state, only the capture bit is set, plus PeakFound when Peakml
                // is positive.
                int tympState = (int)TympStateType.EcvValid;
                if ((tympTestInformation.Peakml ?? 0.0) > 0.0)
                    tympState |= (int)TympStateType.PeakValid;
                return tympState; // hide bits which may come from contralateral otherwise
            }

            return tympTestInformation.TympState.Value;
        }

        /// <summary>Determines whether the status [is set] for the test.</summary>
        /// <param name="testInformation">The extended TympTestInformation.</param>
        /// <param name="bit">The bit.</param>
        /// <returns>
        ///     <c>true</c> if the status [is set] for the test; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsStatusSet(this TympTestInformation testInformation, TympStateType bit)
        {
            if (testInformation == null)
            {
                return false;
            }

            // Returns true if any bit of the given mask is set in the effective state.
            return (testInformation.GetValidTympState() & (int)bit) != 0;
        }

        /// <summary>
        ///     Interpreteds the tympanometry result curve.
        /// </summary>
        /// <param name="testInformation">The extended TympTestInformation.</param>
        /// <returns>The type of the curve.</returns>
        public static string GetTympType(this TympTestInformation testInformation)
        {
            string type = string.Empty;

            // If ECV, peak volume or peak pressure is missing, the result is an empty type, not
            // "B".
            if (testInformation.ECV == null || testInformation.Peakml == null || testInformation.PeakdaPa == null)
            {
                return type;
            }

            // [Greenlee2010], figure 6, "Formal" levels
            if (IsWithinRange(0.4, 2.0, testInformation.ECV.Value) == 0)
            {
                if (testInformation.IsStatusSet(TympStateType.PeakValid))
                {
                    // Pressure window [-100, 50] daPa: below it gives type C, and above it gives
                    // an empty result.
                    switch (IsWithinRange(-100, 50, testInformation.PeakdaPa.Value))
                    {
                        case 0:
                            // Within the pressure window, a peak of 0.3–2.0 ml gives A, a lower
                            // peak gives As and a higher one gives Ad; the bounds are inclusive.
                            switch (IsWithinRange(0.3, 2.0, testInformation.Peakml.Value))
                            {
                                case 0:
                                    type = "A";
                                    break;
                                case -1:
                                    type = "As";
                                    break;
                                case 1:
                                    type = "Ad";
                                    break;
                            }
                            break;
                        case -1:
                            type = "C";
                            break;
                        default:
                            type = string.Empty;
                            break;
                    }
                }
                else
                {
                    type = "B";
                }
            }
            else
            {
                // An ECV outside 0.4–2.0 makes the curve unclassifiable, whatever the peak is.
                type = "ECV?";
            }
            return type;
        }

        /// <summary>Determines whether the [is within range] [the specified range low end].</summary>
        /// <param name="rangeLowEnd">The range low end.</param>
        /// <param name="rangeHighEnd">The range high end.</param>
        /// <param name="value">The value.</param>
        /// <returns>1 if the value is above the range, -1 if below, otherwise 0.</returns>
        private static int IsWithinRange(double rangeLowEnd, double rangeHighEnd, double value)
        {
            // The range test is inclusive at both ends, so a value exactly at a bound counts as
            // within range (0).
            if (value > rangeHighEnd)
                return 1;
            if (value < rangeLowEnd)
                return -1;
            return 0;
        }
    }
}
