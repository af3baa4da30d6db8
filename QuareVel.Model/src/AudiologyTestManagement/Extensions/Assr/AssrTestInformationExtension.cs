/*
 * Turns the raw data held by an ASSR test record into model objects: settings bytes into an
 * AssrSetting, raw point blocks into AssrPoint objects using a byte layout chosen by firmware
 * revision, and parallel threshold lists into per-ear threshold points.
 * GetThresholdFrequencyPointList relies on GetAssrPointList to fill in results when no type list
 * exists, and GetAssrPointList runs GetAssrPoints and GetAssrPoint in turn. The flash data
 * converter is passed down this whole chain and does the value conversions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;

namespace QuareVel.AudiologyTestManagement.Extensions.Assr
{
    /// <summary>
    /// Contains a number of useful and important extension methods for hydrating the test information container.
    /// </summary>
    public static class AssrTestInformationExtension
    {
        /// <summary>
        /// Level marking a frequency that was not tested; threshold points carrying it are dropped
        /// rather than returned.
        /// </summary>
        private const int AssrUntestedFrequencyValue = 0x1111;

        /// <summary>
        /// The GetAssrSetting method reads and returns the settings data.
        /// </summary>
        /// <param name="assrTestInformation"> The assr session information.</param>
        /// <param name="convertFlashToPcDataValueService">The flash data converter.</param>
        /// <returns>an instance of <see cref="AssrSetting"/>.</returns>
        public static AssrSetting GetAssrSetting(this AssrTestInformation assrTestInformation, IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
        {
            // Returns null when there are no settings or fewer than 42 bytes, so callers must
            // handle a missing setting.
            if (assrTestInformation.Settings != null)
            {
                if (assrTestInformation.Settings.Length >= 42)
                {
                    return new AssrSetting(assrTestInformation.Settings, assrTestInformation.FirmwareVersion,convertFlashToPcDataValueService);
                }
            }

            return null;
        }

        /// <summary>
        /// Parses and returns a list of assr points.
        /// </summary>
        /// <param name="assrTestInformation"> The assr session information.</param>
        /// <param name="flashDataConverter">The flash data converter.</param>
        /// <returns>a list of <see cref="AssrPoint"/>.</returns>
        public static IEnumerable<AssrPoint> GetAssrPointList(this AssrTestInformation assrTestInformation,
            IConvertFlashToPcDataValueService flashDataConverter)
        {
            // A missing firmware version becomes revision 0, which GetAssrPoint treats as below
            // 4631 and so reads with the 16-byte header layout.
            var revision = 0;
            if (assrTestInformation.FirmwareVersion.HasValue)
            {
                revision = assrTestInformation.FirmwareVersion.Value;
            }

            return GetAssrPoints(assrTestInformation.AssrPoints, revision, flashDataConverter);
        }

        /// <summary>
        /// returns true if is adaptive test.
        /// </summary>
        /// <param name="assrTestInformation"> The assr session information.</param>
        public static bool CheckIsAssrAdaptiveTest(this AssrTestInformation assrTestInformation)
        {
            // A test counts as adaptive only when the frequency list has entries and at least one
            // ear's values list has entries; the type lists are not checked here.
            return assrTestInformation.ThresholdFrequenciesList != null
                && assrTestInformation.ThresholdFrequenciesList.Any()
                && ((assrTestInformation.ThresholdValuesLeftEarList != null
                && assrTestInformation.ThresholdValuesLeftEarList.Any()) || (
                assrTestInformation.ThresholdValuesRightEarList != null
                && assrTestInformation.ThresholdValuesRightEarList.Any()));
        }

        /// <summary>
        /// Parses and returns a list of threshold assr points.
        /// </summary>
        /// <param name="assrTestInformation"> The assr session information.</param>
        /// <param name="convertFlashToPcDataValueService">The flash data converter.</param>
        /// <returns>a list of <see cref="AssrPoint"/>.</returns>
        public static List<AssrPoint> GetThresholdFrequencyPointList(this AssrTestInformation assrTestInformation,
            IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
        {
            // Stays null when the test is not adaptive, so callers get null rather than an empty
            // list; an adaptive test can still yield an empty list if every level is untested.
            List<AssrPoint> aseerPointList = null;
            if (CheckIsAssrAdaptiveTest(assrTestInformation))
            {
                aseerPointList = new List<AssrPoint>();
                // Computed once so the loop can skip an ear with no values; both cannot be false
                // here, because the adaptive check requires one of them.
                var leftEarHasNews = assrTestInformation.ThresholdValuesLeftEarList != null
                                      && assrTestInformation.ThresholdValuesLeftEarList.Any();
                var rightEarHasNews = assrTestInformation.ThresholdValuesRightEarList != null
                                      && assrTestInformation.ThresholdValuesRightEarList.Any();

                // The ear value and type lists are read by the same index as the frequency list.
                // Each ear only uses indexes within its own values list; a type list that is used
                // must be at least as long as its ear's values list, or indexing throws.
                for (var i = 0; i < assrTestInformation.ThresholdFrequenciesList.Length; i++)
                {

                    var frequency = assrTestInformation.ThresholdFrequenciesList[i];
                    ushort level;
                    AssrPointResult result;
                    // The index bound lets an ear's values list be shorter than the frequency
                    // list; frequencies past its end get no point for this ear.
                    if (leftEarHasNews && i < assrTestInformation.ThresholdValuesLeftEarList.Length)
                    {
                        level = assrTestInformation.ThresholdValuesLeftEarList[i];
                        if (assrTestInformation.ThresholdTypesLeftEarList != null && assrTestInformation.ThresholdTypesLeftEarList.Any())
                        {
                            // The raw type value is cast straight to AssrPointResult with no range
                            // check.
                            result = (AssrPointResult)assrTestInformation.ThresholdTypesLeftEarList[i];
                        }
                        else
                        {
                            // Without a type list the result defaults to Referred and becomes Pass
                            // if any decoded point for the left ear at this frequency passed; e.g.
                            // decoded points left 1000 Referred and left 1000 Pass give Pass. All
                            // raw point data is decoded again for each such index.
                            result = AssrPointResult.Referred;
                            var items = assrTestInformation.GetAssrPointList(convertFlashToPcDataValueService);

                            foreach (var item in items)
                            {
                                if (item.EarCode == DeviceEarCode.LeftEar)
                                {
                                    if (item.Frequency == frequency)
                                    {
                                        if (item.DeviceTestResult == AssrPointResult.Pass)
                                        {
                                            result = AssrPointResult.Pass;
                                        }
                                    }
                                }
                            }
                        }

                        // The result is worked out before this check, so an untested level still
                        // costs the lookup but adds no point.
                        if (level != AssrUntestedFrequencyValue)
                        {
                            aseerPointList.Add(new AssrPoint
                            {
                                Frequency = frequency,
                                EarCode = DeviceEarCode.LeftEar,
                                Level = level,
                                DeviceTestResult = result
                            });
                        }
                    }

                    // Same steps for the right ear, run after the left for the same index, so
                    // output is grouped by frequency with left first; e.g. frequencies 500 and
                    // 1000, one left value and two right values give left 500, right 500, right
                    // 1000.
                    if (rightEarHasNews && i < assrTestInformation.ThresholdValuesRightEarList.Length)
                    {
                        level = assrTestInformation.ThresholdValuesRightEarList[i];
                        if (assrTestInformation.ThresholdTypesRightEarList != null && assrTestInformation.ThresholdTypesRightEarList.Any())
                        {
                            result = (AssrPointResult)assrTestInformation.ThresholdTypesRightEarList[i];
                        }
                        else
                        {
                            result = AssrPointResult.Referred;
                            var items = assrTestInformation.GetAssrPointList(convertFlashToPcDataValueService);

                            foreach (var item in items)
                            {
                                if (item.EarCode == DeviceEarCode.RightEar)
                                {
                                    if (item.Frequency == frequency)
                                    {
                                        if (item.DeviceTestResult == AssrPointResult.Pass)
                                        {
                                            result = AssrPointResult.Pass;
                                        }
                                    }
                                }
                            }
                        }

                        if (level != AssrUntestedFrequencyValue)
                        {
                            aseerPointList.Add(new AssrPoint
                            {
                                Frequency = frequency,
                                EarCode = DeviceEarCode.RightEar,
                                Level = level,
                                DeviceTestResult = result
                            });
                        }
                    }
                }
            }

            return aseerPointList;
        }

        /// <summary>
        /// Each entry in the raw list is one point block; the list itself must not be null, as a
        /// foreach over null throws.
        /// </summary>
        private static List<AssrPoint> GetAssrPoints(List<byte[]> assrPointsRawData, int firmwareRevision,
            IConvertFlashToPcDataValueService flashDataConverter)
        {
            var points = new List<AssrPoint>();
            foreach (var assrPointRawData in assrPointsRawData)
            {
                var count = Math.Floor(((decimal)assrPointRawData.Length / 144));
                for (decimal index = 0;
                     index <= count;
                     index += 144)
                {
                    // The whole block is passed, header and curve together, and the firmware
                    // revision picks how it is read.
                    var assrPoint = GetAssrPoint(assrPointRawData, firmwareRevision, flashDataConverter);
                    if (assrPoint != null)
                    {
                        points.Add(assrPoint);
                    }
                }
            }

            return points;
        }

        private static AssrPoint GetAssrPoint(byte[] assrPointRawData, int firmwareRevision,
            IConvertFlashToPcDataValueService flashDataConverter)
        {
            // The firmware revision picks one of three layouts: below 4631, 4631 to 4694, and 4695
            // up; the ranges do not overlap, so exactly one flag is true.
            var isCK5520 = firmwareRevision < 4631;
            var isCK5530 = firmwareRevision >= 4631 &&
                           firmwareRevision < 4695;
            var isCK5540 = firmwareRevision >= 4695;


            // Header lengths are 16, 22 and 24 bytes for the three ranges; each step adds two-byte
            // fields at the end, so earlier offsets stay the same.
            var headerLength = 24;
            if (isCK5520)
            {
                headerLength = 16;
            }
            else if (isCK5530)
            {
                headerLength = 22;
            }

            var assrPoint = new AssrPoint();
            // A block shorter than its header leaves every header field at its default and also
            // yields no curve, yet a point is still returned.
            if (assrPointRawData.Length >= headerLength)
            {
                // Offsets 0 to 14 hold eight two-byte values read in every layout.
                assrPoint.EarCode = (DeviceEarCode)flashDataConverter.ToUInt16(assrPointRawData, 0);
                assrPoint.Frequency = flashDataConverter.ToUInt16(assrPointRawData, 2);
                assrPoint.Level = flashDataConverter.ToUInt16(assrPointRawData, 4);
                assrPoint.DeviceTestResult = (AssrPointResult)flashDataConverter.ToUInt16(assrPointRawData, 6);
                assrPoint.Fmod = flashDataConverter.ToUInt16(assrPointRawData, 8);
                assrPoint.Artefact = flashDataConverter.ToUInt16(assrPointRawData, 10);
                assrPoint.Impedance0End = flashDataConverter.ToUInt16(assrPointRawData, 12);
                assrPoint.Impedance1End = flashDataConverter.ToUInt16(assrPointRawData, 14);
                // The two newer ranges add signal, noise and finish values at offsets 16 to 20;
                // the newest adds one more at 22.
                if (isCK5530 || isCK5540)
                {
                    assrPoint.SignalAmplitude = flashDataConverter.ToUInt16(assrPointRawData, 16);
                    assrPoint.NoiseAmplitude = flashDataConverter.ToUInt16(assrPointRawData, 18);
                    assrPoint.FinishedAt = flashDataConverter.ToUInt16(assrPointRawData, 20);
                }
                if (isCK5540)
                {
                    assrPoint.IsAssr40HzWith4Frequencies = flashDataConverter.ToUInt16(assrPointRawData, 22);
                }
            }

            // Every byte after the header becomes the critical curve; e.g. a 144-byte block with
            // revision 4650 uses header 22 and gives 122 curve bytes. A block of exactly header
            // length leaves CriticalCurve unset.
            if (assrPointRawData.Length > headerLength)
            {
                var length = assrPointRawData.Length - headerLength;
                var criticalCurveBytes = new byte[length];
                Array.Copy(assrPointRawData, headerLength, criticalCurveBytes, 0, length);
                assrPoint.CriticalCurve = flashDataConverter.ToUInt8Array(criticalCurveBytes, length);
            }

            return assrPoint;
        }
    }
}
