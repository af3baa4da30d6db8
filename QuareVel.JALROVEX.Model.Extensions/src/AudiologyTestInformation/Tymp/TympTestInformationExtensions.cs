/*
 * Turns a stored tympanometry record into admittance traces and a tymp type label.
 * GetSettingsParsed decodes the raw Settings bytes into a TympEepromSettings struct, or returns
 * fixed defaults; GetConversionConstants uses that struct's ToneFreq to decide whether the
 * calibration bytes in ConversionConstantsDb apply. GetTympTraces returns new arrays, while
 * CalculateTraces fills the record's own TraceY, TraceB and TraceG once and leaves them alone
 * afterwards. GetTympType reads Ecv, PeakDaPa and PeakMl together with the state bits from
 * GetValidTympState, and compares each value to an inclusive range through IsWithinRange.
 */
using System;
using System.Numerics;
using System.Runtime.InteropServices;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using GCHandle = System.Runtime.InteropServices.GCHandle;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Tymp;

/// <summary>
/// Provides extension methods using the <see cref="TympTestInformation"/>.
/// </summary>
public static class TympTestInformationExtensions
{
    /// <summary>
    /// Get the device specific conversion constants.
    /// </summary>
    /// <param name="tympTestInformation">The class instance.</param>
    /// <returns>The conversion constants.</returns>
    public static Complex[] GetConversionConstants(this TympTestInformation tympTestInformation)
    {
        if (tympTestInformation is null)
        {
            throw new ArgumentNullException(nameof(tympTestInformation));
        }

        var z0 = new Complex(0, 0);
        var img0 = new Complex(0, 0);

        // With no calibration buffer, both constants stay zero, so every trace sample becomes zero
        // for any non-zero impedance.
        if (tympTestInformation.ConversionConstantsDb is not null)
        {
            // BitConverter uses the machine's byte order, and the buffer needs at least 2 bytes
            // here and 20 bytes once the frequencies match.
            var toneFreq = BitConverter.ToUInt16(tympTestInformation.ConversionConstantsDb, 0);
            var settings = tympTestInformation.GetSettingsParsed();

            // Calibration applies only to the tone it was recorded with; if Settings is null, the
            // defaults put ToneFreq at 226, so the first two bytes must decode to 226 before the
            // floats are used.
            if (toneFreq == settings.ToneFreq)
            {
                z0 = new Complex(BitConverter.ToSingle(tympTestInformation.ConversionConstantsDb, 4), BitConverter.ToSingle(tympTestInformation.ConversionConstantsDb, 8));
                img0 = new Complex(BitConverter.ToSingle(tympTestInformation.ConversionConstantsDb, 12), BitConverter.ToSingle(tympTestInformation.ConversionConstantsDb, 16));
            }
        }

        // Callers read index 0 as the value subtracted from each sample and index 1 as the gain
        // divided by the impedance.
        return new[] { z0, img0 };
    }

    /// <summary>
    /// Get the magnitude of the Tymptraces Y = Gi (Admittance), G (Conductivity), B (Susceptance).
    /// </summary>
    /// <param name="tympTestInformation">The class instance.</param>
    /// <returns>The tymp trace.</returns>
    public static TympTrace GetTympTraces(this TympTestInformation tympTestInformation)
    {
        if (tympTestInformation is null)
        {
            throw new ArgumentNullException(nameof(tympTestInformation));
        }

        var tympTrace = new TympTrace();

        var conversionConstants = tympTestInformation.GetConversionConstants();
        var conversionConstant = conversionConstants[0];
        var gain = conversionConstants[1];

        // TraceImList must hold at least as many entries as TraceReList, because its length is
        // never checked and the loop runs over the real list only.
        var traceRealValues = tympTestInformation.TraceReList ?? Array.Empty<int>();
        var traceImgValues = tympTestInformation.TraceImList ?? Array.Empty<int>();

        tympTrace.TraceY = new double[traceRealValues.Length];
        tympTrace.TraceB = new double[traceRealValues.Length];
        tympTrace.TraceG = new double[traceRealValues.Length];

        for (var i = 0; i < traceRealValues.Length; i++)
        {
            var impedance = new Complex(traceRealValues[i], traceImgValues[i]);
            // Each sample is an impedance; dividing the gain by it gives admittance, and then the
            // device constant is subtracted. Example: gain 2+0i, impedance 1+1i and constant 0
            // give 1−1i, so Y is about 1.414, B is −1 and G is 1.
            var admittance = (gain / impedance) - conversionConstant;

            tympTrace.TraceY[i] = admittance.Magnitude;
            tympTrace.TraceB[i] = admittance.Imaginary;
            tympTrace.TraceG[i] = admittance.Real;
        }

        return tympTrace;
    }

    /// <summary>
    /// Calculates the magnitude of the Tymptraces in the given <see cref="TympTestInformation"/> Y = Gi (Admittance), G (Conductivity), B (Susceptance).
    /// </summary>
    /// <param name="tympTestInformation">The given <see cref="TympTestInformation"/>.</param>
    public static void CalculateTraces(this TympTestInformation tympTestInformation)
    {
        if (tympTestInformation is null)
        {
            throw new ArgumentNullException(nameof(tympTestInformation));
        }

        // Traces are computed only when TraceY is missing, so traces already stored on the record
        // are never recomputed, even if the raw lists change later.
        if (tympTestInformation.TraceY is null)
        {
            var conversionConstant = tympTestInformation.GetConversionConstants()[0];
            var gain = tympTestInformation.GetConversionConstants()[1];

            var traceRealValues = tympTestInformation.TraceReList ?? Array.Empty<int>();
            var traceImgValues = tympTestInformation.TraceImList ?? Array.Empty<int>();

            tympTestInformation.TraceY = new double[traceRealValues.Length];
            tympTestInformation.TraceB = new double[traceRealValues.Length];
            tympTestInformation.TraceG = new double[traceRealValues.Length];

            for (var i = 0; i < traceRealValues.Length; i++)
            {
                var impedance = new Complex(traceRealValues[i], traceImgValues[i]);
                var admittance = (gain / impedance) - conversionConstant;

                tympTestInformation.TraceY[i] = admittance.Magnitude;
                tympTestInformation.TraceB[i] = admittance.Imaginary;
                tympTestInformation.TraceG[i] = admittance.Real;
            }
        }
    }

    /// <summary>
    /// Get settings from internal buffer. If settings are <see langword="null"/> a default setting is retuned.
    /// </summary>
    /// <param name="tympTestInformation">The given <see cref="TympTestInformation"/>.</param>
    /// <returns>Returns the setting.</returns>
    public static TympEepromSettings GetSettingsParsed(this TympTestInformation tympTestInformation)
    {
        if (tympTestInformation is null)
        {
            throw new ArgumentNullException(nameof(tympTestInformation));
        }

        TympEepromSettings result;

        if (tympTestInformation.Settings is not null)
        {
            // No using directive, see https://learn.microsoft.com/en-us/dotnet/framework/interop/how-to-marshal-an-array-of-structures-from-unmanaged-to-managed-code
            GCHandle iptr = default;
            try
            {
                // Pinning keeps the byte array at a fixed address while Marshal reads the struct
                // layout from it. The buffer must be at least as large as the struct's marshalled
                // size.
                iptr = GCHandle.Alloc(tympTestInformation.Settings, GCHandleType.Pinned);

                var parsedResult = Marshal.PtrToStructure(iptr.AddrOfPinnedObject(), typeof(QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp.TympEepromSettings));
                if (parsedResult is TympEepromSettings)
                {
                    var settings = (TympEepromSettings)parsedResult;
                    result = settings;
                }
                else
                {
                    result = CreateDefaultTympEpromSettings();
                }
            }
            finally
            {
                iptr.Free();
            }
        }
        else
        {
            result = CreateDefaultTympEpromSettings();
        }

        return result;
    }

    private static TympEepromSettings CreateDefaultTympEpromSettings()
    {
        // These defaults are also what GetConversionConstants compares against when no Settings
        // bytes exist.
        var result = new TympEepromSettings { DaPaMax = 200, DaPaMin = -200, DaPaPerSec = 100, ToneFreq = 226 };
        return result;
    }

    /// <summary>
    /// Gets the proper <see cref="TympStateType"/> for the current <see cref="TympTestInformation"/>.
    /// </summary>
    /// <param name="tympTestInformation">The given <see cref="TympTestInformation"/>.</param>
    /// <returns>The proper <see cref="TympStateType"/>.</returns>
    public static int GetValidTympState(this TympTestInformation tympTestInformation)
    {
        if (tympTestInformation is null)
        {
            throw new ArgumentNullException(nameof(tympTestInformation));
        }

        // A stored TympState always wins. Without one, ECV is treated as valid, and the peak
        // counts as valid only when PeakMl is positive; a null PeakMl fails the comparison.
        if (tympTestInformation.TympState is null)
        {
            var validState = (int)TympStateType.EcvValid;

            if (tympTestInformation.PeakMl > 0)
            {
                validState |= (int)TympStateType.PeakValid;
            }

            return validState;
        }

        return tympTestInformation.TympState.Value;
    }

    /// <summary>
    /// Checks if the provided <see cref="TympStateType"/> is part of the tymp status.
    /// </summary>
    /// <param name="testInformation">The given <see cref="TympTestInformation"/>.</param>
    /// <param name="bit">A <see cref="TympStateType"/>.</param>
    /// <returns><see langword="true"/> if the provided <see cref="TympStateType"/> is part of the tymp status.</returns>
    public static bool IsStatusSet(this TympTestInformation testInformation, TympStateType bit)
    {
        if (testInformation is null)
        {
            throw new ArgumentNullException(nameof(testInformation));
        }

        var tympState = testInformation.GetValidTympState();

        return (tympState & (int)bit) != 0;
    }

    /// <summary>
    /// Get the tymp type string.
    /// </summary>
    /// <param name="testInformation">The given <see cref="TympTestInformation"/>.</param>
    /// <returns>The tymp type string.</returns>
    public static string GetTympType(this TympTestInformation testInformation)
    {
        if (testInformation is null)
        {
            throw new ArgumentNullException(nameof(testInformation));
        }

        var result = string.Empty;

        // Each of the three measurements is required, and if one is missing the label stays empty
        // rather than being guessed.
        if (testInformation.Ecv is null || testInformation.PeakMl is null || testInformation.PeakDaPa is null)
        {
            return result;
        }

        // An ECV outside 0.4 to 2 inclusive gives "ECV?" before the peak is looked at, and an
        // in-range ECV with no valid peak gives "B".
        if (IsWithinRange(0.4, 2, testInformation.Ecv.Value) == 0)
        {
            if (testInformation.IsStatusSet(TympStateType.PeakValid))
            {
                // Pressure is sorted into three bands. For example, PeakDaPa of −150 is below
                // −100, so IsWithinRange returns −1 and the label is "C", while a value above 50
                // returns 1 and falls to the default, which gives an empty label.
                switch (IsWithinRange(-100, 50, testInformation.PeakDaPa.Value))
                {
                    case 0:
                    {
                        // Only a pressure in −100 to 50 reaches the amplitude check. For example,
                        // PeakMl 0.2 gives "As", 1.0 gives "A", and 2.5 gives "Ad".
                        switch (IsWithinRange(0.3, 2, testInformation.PeakMl.Value))
                        {
                            case 0:
                                result = "A";
                                break;
                            case -1:
                                result = "As";
                                break;
                            case 1:
                                result = "Ad";
                                break;
                            default:
                                break;
                        }

                        break;
                    }

                    case -1:
                        result = "C";
                        break;
                    default:
                        result = string.Empty;
                        break;
                }
            }
            else
            {
                result = "B";
            }
        }
        else
        {
            result = "ECV?";
        }

        return result;
    }

    /// <summary>
    /// Both ends are inclusive: the result is 1 above the high end, −1 below the low end and 0
    /// otherwise. For example, IsWithinRange(0.4, 2, 2) gives 0 and IsWithinRange(0.4, 2, 0.39)
    /// gives −1.
    /// </summary>
    private static int IsWithinRange(double rangeLowEnd, double rangeHighEnd, double value)
    {
        if (value > rangeHighEnd)
        {
            return 1;
        }

        return value < rangeLowEnd ? -1 : 0;
    }
}
