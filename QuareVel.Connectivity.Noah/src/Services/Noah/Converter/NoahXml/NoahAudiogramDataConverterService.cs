/*
 * Turns PTA test records into HIMSA Noah audiometric standard objects, packed into batches. Each
 * test first becomes an interim record holding up to one air and one bone tone-threshold audiogram
 * and one uncomfortable-level audiogram. Tests with a timestamp are then grouped by calendar day
 * and packed into batches under the per-session limits. Each batch is returned paired with the
 * test informations it was built from. Private helpers map ear, stimulus-type and symbol codes to
 * Noah enums. No instance state is kept; the only shared member is the static logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.AudiologyTestManagement.Model.Pta;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml;
using QuareVel.Connectivity.Noah.Model.NoahAudiogram;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

namespace QuareVel.Connectivity.Noah.Services.Noah.Converter.NoahXml
{
    public class NoahAudiogramDataConverterService : INoahAudiogramDataConverterService
    {
        /// <summary>
        /// Levels at or below this value count as absent: a threshold, masking or UCL value is used
        /// only when strictly greater, so -11 is dropped and -10 is kept.
        /// </summary>
        private const int ValidLimit = -11;
        /// <summary>
        /// Cap on tone-threshold audiograms per batch; because the check uses &gt;=, a batch is
        /// closed before its total would reach 18.
        /// </summary>
        private const int MaxOccurenceAudioPerNoahSession = 18;
        /// <summary>
        /// Cap on uncomfortable-level audiograms per batch, applied with the same &gt;= check as
        /// the tone-threshold cap.
        /// </summary>
        private const int MaxOccurenceUclPerNoahSession = 6;

        /// <summary>
        /// Shared by every catch block, which logs the failure before rethrowing it.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        /// <summary>
        ///     Gets a list of Noah audiogram representations from a list of PTA pest informations.
        /// </summary>
        /// <param name="ptaTestInforamtionList">List of PTA test informations.</param>
        /// <returns>A list of Noah audiogram representation types. Each one of these types represent a single Noah-audiogram measurement.</returns>
        public IEnumerable<Tuple<HIMSAAudiometricStandard, IEnumerable<ITestInformation>>> ConvertPtaTestsToNoah(IEnumerable<PtaTestInformation> ptaTestInforamtionList)
        {
            // A null list throws; an empty list yields an empty result.
            if (ptaTestInforamtionList == null) throw new ArgumentNullException("ptaTestInforamtionList");

            var interimAudiogramList = new List<InterimNoahAudiogram>();

            // Iterate the PTA test informations and covert it to Noah.

            foreach (var ptaTestDetailInformation in ptaTestInforamtionList)
            {
                // Tests are converted in input order. A null element makes
                // ConvertSinglePtaTestToNoah throw, and any conversion failure escapes here and
                // aborts the whole call.
                var interimAudiogram = ConvertSinglePtaTestToNoah(ptaTestDetailInformation);
                if (interimAudiogram != null)
                {
                    interimAudiogramList.Add(interimAudiogram);
                }
            }

            var combinedAudiogramBatchMap = new List<Tuple<HIMSAAudiometricStandard, IEnumerable<ITestInformation>>>();
            // Tests without a timestamp are dropped here, after conversion. Grouping on Date puts
            // every test from the same calendar day, at any time of day, into one group. Groups
            // come out in order of their first appearance and keep the input order inside.
            var testsPerDateList = interimAudiogramList
                .Where(t => t.PtaTestInformation.TestTimeStamp.HasValue)
                .GroupBy(t => t.PtaTestInformation.TestTimeStamp.Value.Date)
                .ToList();

            foreach (var testsDateTimeMap in testsPerDateList)
            {
                var testCount = testsDateTimeMap.Count();
                // Accumulators for the batch now being filled. They are declared per date group,
                // so batches never mix days.
                var combinedAudiometricTestsList = new List<HIMSAAudiometricStandardToneThresholdAudiogram>();
                var combinedUclStandardList = new List<HIMSAAudiometricStandardUncomfortableLevel>();
                // Travels with the built standard so the caller knows which tests each batch came
                // from.
                var combinedAudiometricTestInformationList = new List<ITestInformation>();

                for (var i = 0; i < testCount; i++)
                {
                    // Lets the batch still open be emitted after the last test of the group has
                    // been added.
                    var isLastTest = i == testCount - 1;
                    var test = testsDateTimeMap.ElementAt(i);
                    if (test != null)
                    {
                        var audioStandardCount = test.StandardToneThresholdAudiogram?.Count ?? 0;
                        var uclStandardCount = test.StandardUncomfortableLevel?.Count ?? 0;
                        // Example: with 15 audiograms gathered and a test bringing 3, 15 + 3 = 18
                        // >= 18, so the open batch is emitted first and this test starts the next
                        // one. A test's audiograms are never split across batches.
                        var isAudioStandardLimitSurpassed = combinedAudiometricTestsList.Count + audioStandardCount >= MaxOccurenceAudioPerNoahSession;
                        var isUclStandardLimitSurpassed = combinedUclStandardList.Count + uclStandardCount >= MaxOccurenceUclPerNoahSession;
                        // Either limit closes the batch, so tone-threshold and UCL data from the
                        // same tests stay together.
                        if (isAudioStandardLimitSurpassed || isUclStandardLimitSurpassed)
                        {
                            var combainedAudiometricStandard = CreateNoahAudiogram(combinedAudiometricTestsList, combinedUclStandardList);
                            if (combainedAudiometricStandard != null)
                            {
                                combinedAudiogramBatchMap.Add(new Tuple<HIMSAAudiometricStandard, IEnumerable<ITestInformation>>(combainedAudiometricStandard, combinedAudiometricTestInformationList));
                            }

                            // New lists are made rather than cleared, because the emitted tuple
                            // still refers to the previous test-information list, and clearing it
                            // would empty that batch's list.
                            combinedAudiometricTestsList = new List<HIMSAAudiometricStandardToneThresholdAudiogram>();
                            combinedUclStandardList = new List<HIMSAAudiometricStandardUncomfortableLevel>();
                            combinedAudiometricTestInformationList = new List<ITestInformation>();
                        }

                        if (test.StandardToneThresholdAudiogram?.Any() == true)
                        {
                            combinedAudiometricTestsList.AddRange(test.StandardToneThresholdAudiogram);
                        }

                        if (test.StandardUncomfortableLevel?.Any() == true)
                        {
                            combinedUclStandardList.AddRange(test.StandardUncomfortableLevel);
                        }

                        if (test.PtaTestInformation != null)
                        {
                            combinedAudiometricTestInformationList.Add(test.PtaTestInformation);
                        }
                    }

                    // Final flush for this date group, placed after the current test is added so
                    // its data lands in the last batch.
                    if (isLastTest)
                    {
                        var combainedAudiometricStandard = CreateNoahAudiogram(combinedAudiometricTestsList, combinedUclStandardList);
                        if (combainedAudiometricStandard != null)
                        {
                            combinedAudiogramBatchMap.Add(new Tuple<HIMSAAudiometricStandard, IEnumerable<ITestInformation>>(combainedAudiometricStandard, combinedAudiometricTestInformationList));
                        }
                    }
                }
            }
            // One tuple per batch, with date groups in first-appearance order and batches in fill
            // order inside each group.
            return combinedAudiogramBatchMap;
        }

        /// <summary>
        /// Packs the gathered lists into one standard. ToArray copies them, so later changes to the
        /// lists do not reach the result. A null or empty list leaves the matching property unset
        /// rather than assigning an empty array.
        /// </summary>
        private HIMSAAudiometricStandard CreateNoahAudiogram(List<HIMSAAudiometricStandardToneThresholdAudiogram> thresholdAudiogramList, List<HIMSAAudiometricStandardUncomfortableLevel> currentUncomfortableLevelTestList)
        {
            var combainedAudiometricStandard = new HIMSAAudiometricStandard();
            if (thresholdAudiogramList?.Any() == true)
            {
                combainedAudiometricStandard.ToneThresholdAudiogram = thresholdAudiogramList.ToArray();
            }

            if (currentUncomfortableLevelTestList?.Any() == true)
            {
                combainedAudiometricStandard.UncomfortableLevel = currentUncomfortableLevelTestList.ToArray();
            }

            return combainedAudiometricStandard;
        }

        /// <summary>
        /// Each of the three sections runs only when its level list exists and holds at least one
        /// value above ValidLimit. A test with none still yields an interim with empty lists, which
        /// is grouped and listed with a batch like any other.
        /// </summary>
        private InterimNoahAudiogram ConvertSinglePtaTestToNoah(PtaTestInformation ptaTestDetailInformation)
        {
            if (ptaTestDetailInformation == null) throw new ArgumentNullException("ptaTestDetailInformation");

            var noahAudiogram = new InterimNoahAudiogram { PtaTestInformation = ptaTestDetailInformation };
            try
            {

                // Make Air threshold audiogram.
                if (ptaTestDetailInformation.AudiogramThresholdList != null && ptaTestDetailInformation.AudiogramThresholdList.Any(p => p > ValidLimit))
                {
                    try
                    {
                        // Air conduction takes the main threshold, result and air masking lists.
                        // With isAc true, the output becomes an air conductor unless the ear code
                        // is a loudspeaker.
                        var ac_thshAudiogram = CreateNoahToneThresholdAudiogram(ear: ptaTestDetailInformation.Ear,
                            stimulusType: ptaTestDetailInformation.StimType,
                            frequencies: ptaTestDetailInformation.AudiogramFrequencyList,
                            thresholds: ptaTestDetailInformation.AudiogramThresholdList,
                            symbols: ptaTestDetailInformation.AudiogramThresholdResultList,
                            masking: ptaTestDetailInformation.MaskingAirList,
                            isAc: true);

                        if (ac_thshAudiogram != null)
                        {
                            noahAudiogram.StandardToneThresholdAudiogram.Add(ac_thshAudiogram);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the specific step; the bare throw keeps the original stack trace.
                        Logger.Error(ex, "Failure while converting audiogram to Noah threshold audiogram.");
                        throw;
                    }
                }

                // Make bone threshold audiogram.
                if (ptaTestDetailInformation.ThresholdsBoneList != null && ptaTestDetailInformation.ThresholdsBoneList.Any(p => p > ValidLimit))
                {
                    try
                    {
                        // Bone conduction reuses AudiogramFrequencyList, so the bone thresholds,
                        // symbols and masking must match its length or the builder throws
                        // ArgumentOutOfRangeException.
                        var thshAudiogram = CreateNoahToneThresholdAudiogram(ear: ptaTestDetailInformation.Ear,
                            stimulusType: ptaTestDetailInformation.StimType,
                            frequencies: ptaTestDetailInformation.AudiogramFrequencyList,
                            thresholds: ptaTestDetailInformation.ThresholdsBoneList,
                            symbols: ptaTestDetailInformation.SymbolsBoneList,
                            masking: ptaTestDetailInformation.MaskingBoneList,
                            isAc: false);

                        if (thshAudiogram != null)
                        {
                            noahAudiogram.StandardToneThresholdAudiogram.Add(thshAudiogram);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Same log-and-rethrow as the air section, with the bone failure logged
                        // here before the outer block logs it again.
                        Logger.Error(ex, "Failure while converting audiogram to Noah threshold audiogram.");
                        throw;
                    }
                }
                // Make Uncomfortable Level audiogram
                if (ptaTestDetailInformation.UclLevelList != null && ptaTestDetailInformation.UclLevelList.Any(p => p > ValidLimit))
                {
                    try
                    {
                        // UCL levels are sent with isAc true, so their output is an air conductor
                        // or loudspeaker. No masking list is passed.
                        var uclAudiogram = CreateNoahUncomfortableLevelAudiogram(ear: ptaTestDetailInformation.Ear,
                            stimulusType: ptaTestDetailInformation.StimType,
                            frequencies: ptaTestDetailInformation.AudiogramFrequencyList,
                            thresholds: ptaTestDetailInformation.UclLevelList,
                            symbols: ptaTestDetailInformation.UclSymbolList,
                            isAc: true);

                        if (uclAudiogram != null)
                        {
                            noahAudiogram.StandardUncomfortableLevel.Add(uclAudiogram);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "Failure while converting audiogram to Noah uncomfortable level audiogram.");
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure from the three sections reaches here and is logged a second time
                // before it propagates to ConvertPtaTestsToNoah.
                Logger.Error(ex, "Failure while converting PTA to Noah audiogram");
                throw;
            }

            return noahAudiogram;
        }


        /// <summary>
        ///     Creates a new audiogram from Pta audiogram.
        /// </summary>
        /// <param name="ear">The ear.</param>
        /// <param name="frequencies">Array of frequencies.</param>
        /// <param name="thresholds">Array of thesholds.</param>
        /// <param name="symbols">Array of symbols.</param>
        /// <param name="stimulusType"></param>
        /// <param name="masking">Array of masking</param>
        /// <param name="isAc"></param>
        /// <returns>The created audiogram.</returns>
        private HIMSAAudiometricStandardToneThresholdAudiogram CreateNoahToneThresholdAudiogram([CanBeNull] DeviceEarCode? ear, [CanBeNull] int? stimulusType,
            [NotNull] int[] frequencies, [NotNull] int[] thresholds, [NotNull] int[] symbols, [NotNull] int[] masking, bool isAc)
        {
            // The NotNull annotations are enforced at runtime by these four checks.
            if (frequencies == null) throw new ArgumentNullException("frequencies");
            if (thresholds == null) throw new ArgumentNullException("thresholds");
            if (symbols == null) throw new ArgumentNullException("symbols");
            if (masking == null) throw new ArgumentNullException("masking");

            // The four arrays are parallel: index i of each describes the same test point, so all
            // lengths must match.
            if (frequencies.Length != thresholds.Length || thresholds.Length != symbols.Length || symbols.Length != masking.Length)
            {
                throw new ArgumentOutOfRangeException("frequencies, thresholds, symbols, masking");
            }

            // Stimulus conditions are shared by all points of this audiogram and are always
            // weighted in HL.
            var measurementCondition = new AudioMetricMeasurementConditions_Type
            {
                StimulusSignalType = GetPtaSignalType(stimulusType),
                StimulusSignalOutput = GetPtaStimOut(ear, isAc),
                StimulusdBWeighting = dBweighting_Type.HL
            };

            var audiogram = new HIMSAAudiometricStandardToneThresholdAudiogram
            {
                AudMeasurementConditions = measurementCondition
            };

            // Masking conditions are set once for the whole audiogram when any masking entry is
            // valid, even one whose threshold is later dropped.
            if (masking.Any(p => p > ValidLimit))
            {
                // Masking is always sent to an air conductor on the side opposite the stimulus. Only a
                // right air or bone stimulus maps to left, so binaural, free-field and unknown
                // stimuli fall through to the right side.
                audiogram.AudMeasurementConditions.MaskingSignalOutput = (audiogram.AudMeasurementConditions.StimulusSignalOutput == SignalOutput_Type.AirConductorRight ||
                                                                          audiogram.AudMeasurementConditions.StimulusSignalOutput == SignalOutput_Type.BoneConductorRight)
                    ? SignalOutput_Type.AirConductorLeft
                    : SignalOutput_Type.AirConductorRight;
                // Masking is always recorded as narrow-band noise weighted in HL.
                audiogram.AudMeasurementConditions.MaskingSignalType = AudioMetricMeasurementConditions_TypeStimulusSignalType.NarrowBandNoise;
                audiogram.AudMeasurementConditions.MaskingdBWeighting = dBweighting_Type.HL;
            }

            // Despite its name, validFrq holds the kept threshold levels in their original order;
            // they become each point's StimulusLevel.
            var validFrq = Array.FindAll(thresholds, p => p > ValidLimit);
            var aFrq = new int[validFrq.Length];
            var aMsk = new int[validFrq.Length];
            var aSym = new int[validFrq.Length];

            // k is the write index that compacts the parallel arrays. Example: thresholds [-20,
            // 15, 30] with frequencies [250, 500, 1000] give validFrq [15, 30] and aFrq [500,
            // 1000].
            var k = 0;
            for (var i = 0; i < thresholds.Length; i++)
            {
                if (thresholds[i] > ValidLimit)
                {
                    aFrq[k] = frequencies[i];
                    aMsk[k] = masking[i];
                    aSym[k] = symbols[i];
                    // Any kept point whose symbol IsThresholdResultSupportedByNoah rejects makes
                    // the whole conversion fail. Points with dropped thresholds are not checked.
                    if (!IsThresholdResultSupportedByNoah(aSym[k], aFrq[k]))
                    {
                        throw new InvalidOperationException("Forehead placement is not supported by Noah");
                    }
                    k++;
                }
            }
            // One tone point per kept threshold, in frequency-list order.
            audiogram.TonePoints = new TonePoints_Type[validFrq.Length];
            for (var i = 0; i < validFrq.Length; i++)
            {
                audiogram.TonePoints[i] = new TonePoints_Type
                {
                    StimulusFrequency = aFrq[i].ToString(),
                    StimulusLevel = validFrq[i],
                    TonePointStatus = GetPtaPointStatus(aSym[i])
                };

                // Masking is attached per point only when that point's own masking value is valid.
                // The Specified flag marks MaskingLevel as present.
                if (aMsk[i] > ValidLimit)
                {
                    audiogram.TonePoints[i].MaskingFrequency = aFrq[i].ToString();
                    audiogram.TonePoints[i].MaskingLevel = aMsk[i];
                    audiogram.TonePoints[i].MaskingLevelSpecified = true;
                }
            }

            return audiogram;
        }

        /// <summary>
        ///     Creates a new audiogram from Pta Uncomfortable Level audiogram.
        /// </summary>
        /// <param name="ear">The ear.</param>
        /// <param name="frequencies">Array of frequencies.</param>
        /// <param name="thresholds">Array of thesholds.</param>
        /// <param name="symbols">Array of symbols.</param>
        /// <param name="stimulusType"></param>
        /// <param name="isAc"></param>
        /// <returns>The created audiogram.</returns>
        private HIMSAAudiometricStandardUncomfortableLevel CreateNoahUncomfortableLevelAudiogram([CanBeNull] DeviceEarCode? ear, [CanBeNull] int? stimulusType,
            [NotNull] int[] frequencies, [NotNull] int[] thresholds, [NotNull] int[] symbols, bool isAc)
        {
            if (frequencies == null) throw new ArgumentNullException("frequencies");
            if (thresholds == null) throw new ArgumentNullException("thresholds");
            if (symbols == null) throw new ArgumentNullException("symbols");

            // Same parallel-array rule as the tone-threshold builder, without a masking array.
            if (frequencies.Length != thresholds.Length || thresholds.Length != symbols.Length)
            {
                throw new ArgumentOutOfRangeException("frequencies, thresholds, symbols");
            }

            // Built exactly like the tone-threshold conditions. UCL audiograms never get masking
            // conditions.
            var measurementCondition = new AudioMetricMeasurementConditions_Type
            {
                StimulusSignalType = GetPtaSignalType(stimulusType),
                StimulusSignalOutput = GetPtaStimOut(ear, isAc),
                StimulusdBWeighting = dBweighting_Type.HL
            };

            var audiogram = new HIMSAAudiometricStandardUncomfortableLevel
            {
                AudMeasurementConditions = measurementCondition,
            };

            // Same compaction as the tone-threshold builder: levels at or below ValidLimit are
            // dropped along with their frequency and symbol.
            var validFrq = Array.FindAll(thresholds, p => p > ValidLimit);
            var aFrq = new int[validFrq.Length];
            var aSym = new int[validFrq.Length];

            var k = 0;
            for (var i = 0; i < thresholds.Length; i++)
            {
                if (thresholds[i] > ValidLimit)
                {
                    aFrq[k] = frequencies[i];
                    aSym[k] = symbols[i];
                    IsThresholdResultSupportedByNoah(aSym[k], aFrq[k]);
                    k++;
                }
            }
            // UCL points carry only frequency, level and status, never masking.
            audiogram.TonePoints = new TonePoints_Type[validFrq.Length];
            for (var i = 0; i < validFrq.Length; i++)
            {
                audiogram.TonePoints[i] = new TonePoints_Type
                {
                    StimulusFrequency = aFrq[i].ToString(),
                    StimulusLevel = validFrq[i],
                    TonePointStatus = GetPtaPointStatus(aSym[i])
                };
            }

            return audiogram;
        }


        /// <summary>
        ///     Converts a PTA stimulus type to a Noah audiometric measurement condition type.
        /// </summary>
        /// <param name="stimlusType">Stimulus type.</param>
        /// <returns>Audiometric measurement condition type.</returns>
        private static AudioMetricMeasurementConditions_TypeStimulusSignalType GetPtaSignalType(int? stimlusType)
        {
            // A missing stimulus type maps to Unknown.
            if (stimlusType == null) return AudioMetricMeasurementConditions_TypeStimulusSignalType.Unknown;

            // The raw int is cast; any value not matched below, including values outside the enum,
            // becomes Unknown.
            switch ((PtaStimTypes)stimlusType.Value)
            {
                case PtaStimTypes.Sin:
                case PtaStimTypes.PulsedSin:
                    return AudioMetricMeasurementConditions_TypeStimulusSignalType.PureTone;
                case PtaStimTypes.Fm:
                    return AudioMetricMeasurementConditions_TypeStimulusSignalType.Warble;
                default:
                    return AudioMetricMeasurementConditions_TypeStimulusSignalType.Unknown;
            }
        }


        /// <summary>
        ///     Converts a PTA stimulation output to a Noah audiometric stimulation output.
        /// </summary>
        /// <param name="ear">The ear to use.</param>
        /// <param name="isAc"></param>
        /// <returns>Noah audiometric stimuluation output.</returns>
        private SignalOutput_Type GetPtaStimOut([CanBeNull] DeviceEarCode? ear, bool isAc)
        {
            // A null ear matches no case and yields Unknown. Loudspeaker codes ignore isAc.
            // Example: LeftEar with isAc false gives BoneConductorLeft.
            switch (ear)
            {
                case DeviceEarCode.LeftEar:
                    return isAc ? SignalOutput_Type.AirConductorLeft : SignalOutput_Type.BoneConductorLeft;
                case DeviceEarCode.RightEar:
                    return isAc ? SignalOutput_Type.AirConductorRight : SignalOutput_Type.BoneConductorRight;
                case DeviceEarCode.BothEars:
                    return isAc ? SignalOutput_Type.AirConductorBinaural : SignalOutput_Type.BoneConductorBinaural;
                case DeviceEarCode.LeftLoudspeaker:
                    return SignalOutput_Type.FreeFieldLeft;
                case DeviceEarCode.RightLoudspeaker:
                    return SignalOutput_Type.FreeFieldRight;
                case DeviceEarCode.BothLoudspeakers:
                    return SignalOutput_Type.FreeFieldBinaural;
                default:
                    return SignalOutput_Type.Unknown;
            }
        }

        /// <summary>
        ///     Converts a PTA symbol to a Noah point status.
        /// </summary>
        /// <param name="symbol">The symbol to convert.</param>
        /// <returns>A Noah point status.</returns>
        private static PointStatus_Type GetPtaPointStatus(int symbol)
        {
            // Only the listed result codes map to NoResponse; every other value, including ones
            // outside the enum, maps to Normal.
            switch ((AudiogramThresholdResult)symbol)
            {
                case AudiogramThresholdResult.InsertPhoneResponse:
                case AudiogramThresholdResult.MaskingShiftNoResponse:
                case AudiogramThresholdResult.StapediusInsertResponse:
                case AudiogramThresholdResult.StapediusAirResponse:
                case AudiogramThresholdResult.BoneShiftNoResponse:
                case AudiogramThresholdResult.BothToneBCNoResponse:
                case AudiogramThresholdResult.BothBCMaskableNoResponse:
                case AudiogramThresholdResult.BoneTest:
                case AudiogramThresholdResult.PlateauA:
                case AudiogramThresholdResult.PlateauB:
                case AudiogramThresholdResult.NoResponseB:
                case AudiogramThresholdResult.InsertNoResponse:
                case AudiogramThresholdResult.InsertTubePossiblePerforation:
                case AudiogramThresholdResult.InsertTubeNoResponse:
                case AudiogramThresholdResult.InsertTubeExternalEarResponse:
                case AudiogramThresholdResult.StapediusInsertNoResponse:
                case AudiogramThresholdResult.StapediusNoResponse:
                case AudiogramThresholdResult.StapediusTubeNoResponse:
                case AudiogramThresholdResult.ForeheadBoneNoResponse:
                case AudiogramThresholdResult.ForeheadBoneMaskedNoResponse:
                case AudiogramThresholdResult.FreeFieldNoResponse:
                    return PointStatus_Type.NoResponse;
                default:
                    return PointStatus_Type.Normal;
            }
        }

        /// <summary>
        /// Returns false for the insert-tube, forehead-bone and stapedius-tube codes listed below.
        /// The tone-threshold builder throws on false, which stops the conversion of the whole
        /// test.
        /// </summary>
        private static bool IsThresholdResultSupportedByNoah(int sym, int frq)
        {
            switch (sym)
            {
                case (int)AudiogramThresholdResult.InsertTubeNoResponse:
                case (int)AudiogramThresholdResult.InsertTubePossiblePerforation:
                case (int)AudiogramThresholdResult.InsertTubeExternalEarResponse:
                case (int)AudiogramThresholdResult.ForeheadBoneResponse:
                case (int)AudiogramThresholdResult.ForeheadBoneMaskedResponse:
                case (int)AudiogramThresholdResult.StapediusTubeResponse:
                    return false;
                default:
                    return true;
            }
        }
    }
}
