/*
 * Static helpers for ABR and ECochG traces that convert between Jewett marker values, chart x
 * values and sample indices, and compute SP and AP marker amplitudes. Marker values relate to x
 * values by a factor of 1.6, and a sample index is an x value minus the plot start, with a missing
 * start read as 0. ComputeEcgAmplitudes averages two scaled traces and measures the SP and AP
 * markers against the baseline marker. The text methods then format those amplitudes for display.
 */
using System;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Extensions.Abr;

namespace QuareVel.TestViewer.Abr.Helper
{
    public class AbrQuickTestHelper
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        /// <summary>
        /// Half-width of the smoothing window, so each marker averages up to five samples (index-2
        /// to index+2).
        /// </summary>
        private const int EcgAmpSmooth = 2;
        private const int SpApInvalid = 32767;

        /// <summary>
        /// Slots in the marker value and flag arrays read by ComputeEcgAmplitudes: 0 is the
        /// baseline, 2 is SP and 3 is AP.
        /// </summary>
        private const int IndexBl = 0;
        private const int IndexSp = 2;
        private const int IndexAp = 3;

        /// <summary>
        /// Keys that UiAbrTraceHelper uses to look up the trace holding the markers (2) and the two
        /// traces that are averaged (0 and 1).
        /// </summary>
        public const int EcgTraceAlt = 2;
        public const int EcgTraceFirst = 0;
        public const int EcgTraceSecond = 1;

        /// <summary>
        /// The arrays are indexed by Jewett first and trace second; the value is stored and its
        /// validity byte is set to 0.
        /// </summary>
        private static void FixValue(int trace, int jewett, int value, int[][] jewettValues, byte[][] jewettValidities)
        {
            jewettValues[jewett][trace] = value;
            jewettValidities[jewett][trace] = 0;
        }

        /// <summary>
        /// Multiplies by 1.6 and rounds to the nearest integer, ties to even, e.g. 10 gives 16 and
        /// 7 gives 11.2, which rounds to 11.
        /// </summary>
        public static int ConvertJewettMsToXValue(int jewettValue)
        {
            return Convert.ToInt32((jewettValue * 8) / 5.0);
        }

        /// <summary>
        /// For example, 10 with plot start 4 gives 16 - 4 = 12.
        /// </summary>
        public static int ConvertJewettMsToSeriesIndex(int jewettValue, int? pStart)
        {
            return Convert.ToInt32(jewettValue * 1.6) - (pStart ?? 0);
        }

        public static double ConvertSeriesIndexToXValue(int index, int? pStart)
        {
            return index + (pStart ?? 0);
        }

        public static int ConvertSeriesIndexToJewettMs(int index, int? pStart)
        {
            return ConvertXValueToJewettMs(ConvertSeriesIndexToXValue(index, pStart));
        }

        /// <summary>
        /// Snaps an x value onto the Jewett grid, e.g. 17 gives 11, and 11 gives 17.6, which rounds
        /// to 18.
        /// </summary>
        public static double ConvertXValueToXValueWithJewett(double xValue)
        {
            return ConvertJewettMsToXValue(ConvertXValueToJewettMs(xValue));
        }

        /// <summary>
        /// Divides by 1.6 and rounds ties to even, e.g. 17 gives 10.625, which rounds to 11.
        /// </summary>
        public static int ConvertXValueToJewettMs(double xValue)
        {
            return Convert.ToInt32(xValue / 1.6);
        }

        /// <summary>
        /// Rounding can give a Jewett value whose index lies past the given one, so the value is
        /// lowered one step at a time until its index falls within 0 and index. For example, index
        /// 9 with start 0 gives 5.625, which rounds to 6, but 6 maps to index 10, so the result is
        /// 5, which maps to 8. Returns 0 once the index goes negative.
        /// </summary>
        public static int ConvertSeriesIndexToJewettMsSafely(int index, int? pStart)
        {
            var jewettMs = ConvertSeriesIndexToJewettMs(index, pStart);
            int computedIndex;
            do
            {
                computedIndex = ConvertJewettMsToSeriesIndex(jewettMs, pStart);
                if (computedIndex >= 0 && computedIndex <= index)
                {
                    return jewettMs;
                }
                jewettMs -= 1;
            } while (computedIndex >= 0);

            return 0;
        }

        /// <summary>
        /// False for a null test or when the test's default Jewett count per trace is zero or less.
        /// </summary>
        public static bool IsJewettMovementAllowed(AbrQuickTestInformation testInformation)
        {
            return testInformation != null && testInformation.GetDefaultNumberOfJewettsPerTrace() > 0;
        }

        /// <summary>
        /// Each outputs stays null when its marker flag is 0. abrTrace2 is read up to abrTrace1's
        /// length, so it needs at least that many samples.
        /// </summary>
        public static void ComputeEcgAmplitudes(
            sbyte[] abrTrace1, float scalingFactor1,
            sbyte[] abrTrace2, float scalingFactor2,
            int[] markerValues, byte[] markerFlags,
            int? plotStart, out int? spAmplitude, out int? apAmplitude)
        {
            float blValue = 0;
            float ampValue = 0;
            float ampValue1 = 0;
            float ampValue2 = 0;
            spAmplitude = null;
            apAmplitude = null;

            var length = abrTrace1.Length;
            float[] sampleValues = new float[length];
            // Calculate the average of both EcochG traces
            for(int j= 0; j < length; j++)
            {
                ampValue1 = abrTrace1[j] * scalingFactor1;
                ampValue2 = abrTrace2[j] * scalingFactor2;
                sampleValues[j] = (ampValue1 + ampValue2) / 2;
            }

            // When the baseline flag is 0 the baseline stays 0, so SP and AP are measured from
            // zero.
            if (markerFlags[IndexBl] != 0)
            {
                // Integer division truncates, e.g. marker 9 gives 144 / 10 = 14; with plot start 4
                // that is index 10, and samples 8 to 12 are averaged.
                var xValue = (markerValues[IndexBl] * 16) / 10;
                // Averages samples from index-2 to index+2, clamped to the first and last sample.
                var index = xValue - (plotStart ?? 0);
                int count = 0;
                var start = Math.Max(index - EcgAmpSmooth, 0);
                for (int i = start; i <= Math.Min(index + EcgAmpSmooth, length - 1); i++)
                {
                    blValue += sampleValues[i];
                    count++;
                }
                blValue /= count;
            }
            // ampValue is reset so the SP average does not carry over earlier sums; the same holds
            // again before AP.
            ampValue = 0;
            if (markerFlags[IndexSp] != 0)
            {
                var xValue = (markerValues[IndexSp] * 16) / 10;
                var index = xValue - (plotStart ?? 0);
                int count = 0;
                var start = Math.Max(index - EcgAmpSmooth, 0);
                for (int i = start; i <= Math.Min(index + EcgAmpSmooth, length - 1); i++)
                {
                    ampValue += sampleValues[i];
                    count++;
                }
                ampValue /= count;
                // The difference from the baseline is truncated toward zero by the cast.
                spAmplitude = (int)(ampValue - blValue);
            }
            ampValue = 0;
            if (markerFlags[IndexAp] != 0)
            {
                var xValue = (markerValues[IndexAp] * 16) / 10;
                var index = xValue - (plotStart ?? 0);
                int count = 0;
                var start = Math.Max(index - EcgAmpSmooth, 0);
                for (int i = start; i <= Math.Min(index + EcgAmpSmooth, length - 1); i++)
                {
                    ampValue += sampleValues[i];
                    count++;
                }
                ampValue /= count;
                apAmplitude = (int)(ampValue - blValue);
            }
        }

        public static string ApMarkerText(int? apAmplitude)
        {
            if (!apAmplitude.HasValue)
            {
                return string.Empty;
            }

            return string.Format("AP {0}nV", apAmplitude.Value);
        }

        public static string SpMarkerText(int? spAmplitude)
        {
            if (!spAmplitude.HasValue)
            {
                return string.Empty;
            }

            return string.Format("SP {0}nV", spAmplitude.Value);
        }

        /// <summary>
        /// Returns empty text when either amplitude is missing or zero, which also rules out
        /// dividing by zero. Otherwise it gives the ratio to two decimals in the current culture,
        /// e.g. 300 and 600 give "SP/AP 0.50".
        /// </summary>
        public static string SpApMarkerText(int? spAmplitude, int? apAmplitude)
        {
            if (!spAmplitude.HasValue || spAmplitude.Value == 0 || !apAmplitude.HasValue || apAmplitude.Value == 0)
            {
                return string.Empty;
            }

            return string.Format("SP/AP {0:0.00}", (double?)spAmplitude / apAmplitude.Value);
        }

    }
}
