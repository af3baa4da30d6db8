/*
 * Maps a speech and auditory-processing test record onto exchange columns, keyed by
 * Signatures.TestMaus. PointList holds per-item scores. Two computed columns sum fixed sets of
 * PointList indices, taken from the rightWords and leftWords tables, to give per-side raw values.
 * Every other score column has a getter that throws DataExchangeColumnNotSupportedException. The
 * exception names the namespace, the MausTestInformationExtensions class and the Get method that
 * supplies the value instead, so callers must use those extension methods. None of the computed or
 * throwing columns has a setter.
 */
using System;
using QuareVel.AudiologyTestManagement.Extensions.Maus;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.Exceptions;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Maus
{
    /// <summary>
    /// Speech and auditory-processing record for the Type1077Instrument exchange system; several score columns
    /// only throw and point to helpers in MausTestInformationExtensions.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, FlashDataRecordIdentifiers.MausRecord)]
    public class MausTestInformation : TestInformationBase
    {
        /// <summary>
        /// DetailTestTypeSignature and DataExchangeEntitySignature both return this value, keeping
        /// the type and entity identity the same.
        /// </summary>
        public static Guid TestTypeSignature => Signatures.TestMaus;

        /// <inheritdoc />
        public override Guid DetailTestTypeSignature => TestTypeSignature;

        /// <inheritdoc />
        public override TestType TestType => TestType.Maus;

        /// <summary>
        /// This uses the same Guid as DetailTestTypeSignature.
        /// </summary>
        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        // additional columns, which are not part of TestInformationBase

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MausTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override AudiologyTestResultDetail? TestResult { get => base.TestResult; set => base.TestResult = value; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MausVersion, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override int? Version { get => base.Version; set => base.Version = value; }

        /// <summary>
        /// The raw-value getters below index this array up to position 42. It must therefore hold
        /// at least 43 entries when they are read, or they throw; a null array also makes them
        /// throw.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MausPointList, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] PointList { get; set; }

        /// <summary>
        /// AgeRef is an ordinary nullable column; nothing in this class reads it.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MausAgeRef, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? AgeRef { get; set; }

        /// <summary>
        /// The getter always throws. The exception carries this type, the int property type, the
        /// property name, and the extension namespace, class and method (GetSyllableSequences) to
        /// call instead. The bare [Obsolete] also produces a compiler warning at every use.
        /// </summary>
        [Obsolete]
        [DataExchangeColumn]
        public int SyllableSequences { get => throw new DataExchangeColumnNotSupportedException(GetType(), typeof(int), nameof(SyllableSequences), "QuareVel.AudiologyTestManagement.Extensions.Maus", nameof(MausTestInformationExtensions), nameof(MausTestInformationExtensions.GetSyllableSequences), $"{nameof(MausTestInformation)}.{nameof(MausTestInformation.SyllableSequences)} has been deprecated and should not be used. If you are seeing this error message and are an application end user, please contact Northwind Audiology Ltd."); }

        /// <summary>
        /// This follows the same throwing pattern as SyllableSequences, but it points callers at
        /// GetSyllableSequencesTestValueRange.
        /// </summary>
        [Obsolete]
        [DataExchangeColumn]
        public int SyllableSequencesTestValueRange { get => throw new DataExchangeColumnNotSupportedException(GetType(), typeof(int), nameof(SyllableSequencesTestValueRange), "QuareVel.AudiologyTestManagement.Extensions.Maus", nameof(MausTestInformationExtensions), nameof(MausTestInformationExtensions.GetSyllableSequencesTestValueRange), $"{nameof(MausTestInformation)}.{nameof(MausTestInformation.SyllableSequencesTestValueRange)} has been deprecated and should not be used. If you are seeing this error message and are an application end user, please contact Northwind Audiology Ltd."); }

        /// <summary>
        /// Twelve PointList indices, in runs of three: 19–21, 25–27, 31–33 and 37–39. The leftWords
        /// table fills the gaps between them (22–24, 28–30, 34–36, 40–42). Together the two tables
        /// cover 19 to 42 with no index counted twice. These fields carry no column attribute and
        /// are not exchanged.
        /// </summary>
        private readonly int[] rightWords = new[] { 19, 20, 21, 25, 26, 27, 31, 32, 33, 37, 38, 39 };
        private readonly int[] leftWords = new[] { 22, 23, 24, 28, 29, 30, 34, 35, 36, 40, 41, 42 };

        /// <summary>
        /// This is one of only two score columns in the class that computes a value instead of
        /// throwing. It sums PointList at the rightWords indices.
        /// </summary>
        [DataExchangeColumn]
        public int WordsUnderNoiseRightRawValue
        {
            get
            {
                // If PointList holds 1 at indices 19, 20 and 21 and 0 at every other right-side
                // index, the loop returns 3.
                var rawValue = 0;
                // The bound 12 is fixed, not taken from rightWords.Length. An index added to the
                // table would be ignored unless this bound is raised with it.
                for (var i = 0; i < 12; i++)
                    rawValue += PointList[rightWords[i]];
                return rawValue;
            }
        }

        /// <summary>
        /// The right-side raw value is computed above, but its value range always throws and points
        /// to GetWordsUnderNoiseRightTestValueRange.
        /// </summary>
        [DataExchangeColumn]
        public int WordsUnderNoiseRightTestValueRange { get => throw new DataExchangeColumnNotSupportedException(GetType(), typeof(int), nameof(WordsUnderNoiseRightTestValueRange), "QuareVel.AudiologyTestManagement.Extensions.Maus", nameof(MausTestInformationExtensions), nameof(MausTestInformationExtensions.GetWordsUnderNoiseRightTestValueRange), $"{nameof(MausTestInformation)}.{nameof(MausTestInformation.WordsUnderNoiseRightTestValueRange)} has been deprecated and should not be used. If you are seeing this error message and are an application end user, please contact Northwind Audiology Ltd."); }

        /// <summary>
        /// This mirrors the right-side getter, summing PointList at the twelve leftWords indices.
        /// </summary>
        [DataExchangeColumn]
        public int WordsUnderNoiseLeftRawValue
        {
            get
            {
                var rawValue = 0;
                // As on the right side, the fixed bound must match the length of leftWords.
                for (var i = 0; i < 12; i++)
                    rawValue += PointList[leftWords[i]];
                return rawValue;
            }
        }

        /// <summary>
        /// This throws and directs callers to GetWordsUnderNoiseLeftTestValueRange.
        /// </summary>
        [DataExchangeColumn]
        public int WordsUnderNoiseLeftTestValueRange { get => throw new DataExchangeColumnNotSupportedException(GetType(), typeof(int), nameof(WordsUnderNoiseLeftTestValueRange), "QuareVel.AudiologyTestManagement.Extensions.Maus", nameof(MausTestInformationExtensions), nameof(MausTestInformationExtensions.GetWordsUnderNoiseLeftTestValueRange), $"{nameof(MausTestInformation)}.{nameof(MausTestInformation.WordsUnderNoiseLeftTestValueRange)} has been deprecated and should not be used. If you are seeing this error message and are an application end user, please contact Northwind Audiology Ltd."); }

        /// <summary>
        /// Although both side sums are computed in this class, the overall raw value always throws
        /// and names GetWordsUnderNoiseRawValue instead.
        /// </summary>
        [DataExchangeColumn]
        public int WordsUnderNoiseRawValue { get => throw new DataExchangeColumnNotSupportedException(GetType(), typeof(int), nameof(WordsUnderNoiseRawValue), "QuareVel.AudiologyTestManagement.Extensions.Maus", nameof(MausTestInformationExtensions), nameof(MausTestInformationExtensions.GetWordsUnderNoiseRawValue), $"{nameof(MausTestInformation)}.{nameof(MausTestInformation.WordsUnderNoiseRawValue)} has been deprecated and should not be used. If you are seeing this error message and are an application end user, please contact Northwind Audiology Ltd."); }

        /// <summary>
        /// This throws and names GetWordsUnderNoiseTestValueRange as its replacement.
        /// </summary>
        [DataExchangeColumn]
        public int WordsUnderNoiseTestValueRange { get => throw new DataExchangeColumnNotSupportedException(GetType(), typeof(int), nameof(WordsUnderNoiseTestValueRange), "QuareVel.AudiologyTestManagement.Extensions.Maus", nameof(MausTestInformationExtensions), nameof(MausTestInformationExtensions.GetWordsUnderNoiseTestValueRange), $"{nameof(MausTestInformation)}.{nameof(MausTestInformation.WordsUnderNoiseTestValueRange)} has been deprecated and should not be used. If you are seeing this error message and are an application end user, please contact Northwind Audiology Ltd."); }

        /// <summary>
        /// The phoneme columns from here on use the same throwing pattern; this one names
        /// GetPhonemeDiscrimination.
        /// </summary>
        [DataExchangeColumn]
        public int PhonemeDiscrimination { get => throw new DataExchangeColumnNotSupportedException(GetType(), typeof(int), nameof(PhonemeDiscrimination), "QuareVel.AudiologyTestManagement.Extensions.Maus", nameof(MausTestInformationExtensions), nameof(MausTestInformationExtensions.GetPhonemeDiscrimination), $"{nameof(MausTestInformation)}.{nameof(MausTestInformation.PhonemeDiscrimination)} has been deprecated and should not be used. If you are seeing this error message and are an application end user, please contact Northwind Audiology Ltd."); }

        /// <summary>
        /// This throws and names GetPhonemeDiscriminationValueRange.
        /// </summary>
        [DataExchangeColumn]
        public int PhonemeDiscriminationValueRange { get => throw new DataExchangeColumnNotSupportedException(GetType(), typeof(int), nameof(PhonemeDiscriminationValueRange), "QuareVel.AudiologyTestManagement.Extensions.Maus", nameof(MausTestInformationExtensions), nameof(MausTestInformationExtensions.GetPhonemeDiscriminationValueRange), $"{nameof(MausTestInformation)}.{nameof(MausTestInformation.PhonemeDiscriminationValueRange)} has been deprecated and should not be used. If you are seeing this error message and are an application end user, please contact Northwind Audiology Ltd."); }

        /// <summary>
        /// This throws and names GetPhonemeIdentification.
        /// </summary>
        [DataExchangeColumn]
        public int PhonemeIdentification { get => throw new DataExchangeColumnNotSupportedException(GetType(), typeof(int), nameof(PhonemeIdentification), "QuareVel.AudiologyTestManagement.Extensions.Maus", nameof(MausTestInformationExtensions), nameof(MausTestInformationExtensions.GetPhonemeIdentification), $"{nameof(MausTestInformation)}.{nameof(MausTestInformation.PhonemeIdentification)} has been deprecated and should not be used. If you are seeing this error message and are an application end user, please contact Northwind Audiology Ltd."); }

        /// <summary>
        /// This throws and names GetPhonemeIdentificationValueRange. As with every throwing column
        /// here, reading it fails regardless of what PointList holds.
        /// </summary>
        [DataExchangeColumn]
        public int PhonemeIdentificationValueRange { get => throw new DataExchangeColumnNotSupportedException(GetType(), typeof(int), nameof(PhonemeIdentificationValueRange), "QuareVel.AudiologyTestManagement.Extensions.Maus", nameof(MausTestInformationExtensions), nameof(MausTestInformationExtensions.GetPhonemeIdentificationValueRange), $"{nameof(MausTestInformation)}.{nameof(MausTestInformation.PhonemeIdentificationValueRange)} has been deprecated and should not be used. If you are seeing this error message and are an application end user, please contact Northwind Audiology Ltd."); }
    }
}
