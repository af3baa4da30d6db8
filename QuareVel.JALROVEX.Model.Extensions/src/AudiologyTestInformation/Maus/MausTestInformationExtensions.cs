using System;
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Maus;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Maus
{
    /// <summary>
    /// Provides extension method for <see cref="MausTestInformation"/>
    /// </summary>
    public static class MausTestInformationExtensions
    {
        /// <summary>
        /// Sums the syllable squences raw values.
        /// </summary>
        public static int GetSyllableSequences(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation?.PointList == null)
                throw new Exception("PointList must not be null");

            // The syllable score sums points 0 to 18, so at least 19 points are needed.
            if (mausTestInformation.PointList.Length < 19)
                throw new Exception("PointList.Length must not be >= 19");

            return GetRawValues(mausTestInformation, mausTestInformation.PointList, 0, 19);
        }

        /// <summary>
        /// Returns the translated and from the measured item count calculated result.
        /// 1=bad range
        /// 2=normal range low
        /// 3=normal range high
        /// 4=very good range
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public static int GetSyllableSequencesTestValueRange(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation == null)
                throw new ArgumentNullException(nameof(mausTestInformation));

            // Silben
            return GetResultCode(mausTestInformation, GetSyllableSequences(mausTestInformation), mausTestInformation.AgeRef, 0);
        }

        /// <summary>
        /// Returns the translated and from the measured item count calculated result.
        /// 1=bad range
        /// 2=normal range low
        /// 3=normal range high
        /// 4=very good range
        /// </summary>
        public static int WordsUnderNoiseRightTestValueRange(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation == null)
                throw new ArgumentNullException(nameof(mausTestInformation));

            return GetResultCode(mausTestInformation, GetWordsUnderNoiseRightRawValue(mausTestInformation), mausTestInformation.AgeRef, 1);
        }

        /// <summary>
        /// Sums the words under right raw value.
        /// </summary>
        public static int GetWordsUnderNoiseRightRawValue(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation == null)
                throw new ArgumentNullException(nameof(mausTestInformation));

            // raw value starts at 19 and paired with left raw value, due to quality visualisation
            int[] valueList = { 19, 20, 21, 25, 26, 27, 31, 32, 33, 37, 38, 39 };

            // read all values and return the sum
            int sum = 0;
            for (int i = 0; i < 12; ++i)
            {
                // A null PointList adds 0 for each entry, but a list shorter than 43 points throws
                // on indexing.
                sum += mausTestInformation.PointList?[valueList[i]] ?? 0;
            }

            return sum;
        }

        /// <summary>
        /// Returns the translated and from the measured item count calculated result.
        /// 1=bad range
        /// 2=normal range low
        /// 3=normal range high
        /// 4=very good range
        /// </summary>
        public static int GetWordsUnderNoiseLeftTestValueRange(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation == null)
                throw new ArgumentNullException(nameof(mausTestInformation));

            return GetResultCode(mausTestInformation, GetWordsUnderNoiseLeftRawValue(mausTestInformation), mausTestInformation.AgeRef, 2);
        }

        /// <summary>
        /// Sums the words uner left raw value.
        /// </summary>
        public static int GetWordsUnderNoiseLeftRawValue(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation == null)
                throw new ArgumentNullException(nameof(mausTestInformation));

            // raw value starts at 22 and paired with right raw value, due to quality visualisation
            int[] valueList = { 22, 23, 24, 28, 29, 30, 34, 35, 36, 40, 41, 42 };

            // read all values and return the sum
            int sum = 0;
            for (int i = 0; i < 12; ++i)
            {
                sum += mausTestInformation.PointList?[valueList[i]] ?? 0;
            }

            return sum;
        }

        /// <summary>
        /// Gets the sum of raw values.
        /// </summary>
        public static int GetWordsUnderNoiseRawValue(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation?.PointList == null)
                throw new Exception("PointList must not be null");

            // The combined words score sums all 24 points from 19 to 42, both ears together.
            if (mausTestInformation.PointList.Length < 43)
                throw new Exception("PointList.Length must not be >= (19 + 24)");

            return GetRawValues(mausTestInformation, mausTestInformation.PointList, 19, 24);
        }

        /// <summary>
        /// Returns the translated and from the measured item count calculated result.
        /// 1=bad range
        /// 2=normal range low
        /// 3=normal range high
        /// 4=very good range
        /// </summary>
        public static int WordsUnderNoiseTestValueRange(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation == null)
                throw new ArgumentNullException(nameof(mausTestInformation));

            return GetResultCode(mausTestInformation, GetWordsUnderNoiseRawValue(mausTestInformation), mausTestInformation.AgeRef, 3);
        }

        /// <summary>
        /// Sums the raw value for phoneme discrimination.
        /// </summary>
        public static int GetPhonemeDiscrimination(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation?.PointList == null)
                throw new Exception("PointList must not be null");

            // Phoneme discrimination sums the 23 points from 43 to 65.
            if (mausTestInformation.PointList.Length < 66)
                throw new Exception("PointList.Length must not be >= (43 + 23)");

            return GetRawValues(mausTestInformation, mausTestInformation.PointList, 43, 23);
        }

        /// <summary>
        /// Returns the translated and from the measured item count calculated result.
        /// 1=bad range
        /// 2=normal range low
        /// 3=normal range high
        /// 4=very good range
        /// </summary>
        public static int GetPhonemeDiscriminationValueRange(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation == null)
                throw new ArgumentNullException(nameof(mausTestInformation));

            return GetResultCode(mausTestInformation, GetPhonemeDiscrimination(mausTestInformation), mausTestInformation.AgeRef, 4);
        }

        /// <summary>
        /// Sums the raw values for phoneme identifications.
        /// </summary>
        public static int GetPhonemeIdentification(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation?.PointList == null)
                throw new Exception("PointList must not be null");

            // Phoneme identification sums the 23 points from 66 to 88.
            if (mausTestInformation.PointList.Length < 89)
                throw new Exception("PointList.Length must not be >= (66 + 23)");

            return GetRawValues(mausTestInformation, mausTestInformation.PointList, 66, 23);
        }

        /// <summary>
        /// Returns the translated and from the measured item count calculated result.
        /// 1=bad range
        /// 2=normal range low
        /// 3=normal range high
        /// 4=very good range
        /// </summary>
        public static int GetPhonemeIdentificationValueRange(this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation == null)
                throw new ArgumentNullException(nameof(mausTestInformation));

            return GetResultCode(mausTestInformation, GetPhonemeIdentification(mausTestInformation), mausTestInformation.AgeRef, 5);
        }

        /// <summary>
        /// Summs up raw values
        /// </summary>
        private static int GetRawValues(
            this MausTestInformation mausTestInformation,
            IList<int> points, int startValue, int length)
        {
            if (points == null)
                throw new ArgumentNullException(nameof(points));
            // The range must end inside the list: start 66 with length 23 needs at least 89
            // points.
            if (points.Count < startValue + length)
                throw new ArgumentOutOfRangeException(nameof(points));
            if(startValue < 0)
                throw new ArgumentOutOfRangeException(nameof(startValue));
            if(length < 0)
                throw new ArgumentOutOfRangeException(nameof(length));

            int sum = 0;
            for (int i = startValue; i < startValue + length; ++i)
                sum += points[i];

            return sum;
        }

        /// <param name="index">0 = Silben | 1 = Worte re in Rauschen | 2 = Worte li in Rauschen | 3 = Worte in Rauschen gesamt |
        ///                              4 = Phonemunterscheidung | 5 = Phonemidentifikation</param>
        private static int GetResultCode(this MausTestInformation mausTestInformation,
            int rawValue, int? ageRef, int index)
        {
            if (index > 5)
                throw new ArgumentOutOfRangeException(nameof(index));

            // The table is indexed by test, then age group 0 to 2, then four ascending limits;
            // AgeRef outside 0 to 2 throws on lookup.
            int[,,] HFWL = new int[6, 3, 4]
            {
                // 0 = Silben
                { { 10, 17, 30, 36 }, { 11, 18, 31, 35 }, { 12, 20, 32, 35 } },
                // 1 = Worte re in Rauschen
                { { 6, 9, 12, 13 }, { 6, 9, 12, 13 }, { 7, 9, 13, 13 } },
                // 2 = Worte li in Rauschen
                { { 7, 10, 13, 13 }, { 7, 10, 13, 13 }, { 8, 10, 13, 13 } },
                // 3 = Worte in Rauschen gesamt
                { { 14, 19, 23, 24 }, { 14, 19, 24, 25 }, { 16, 19, 24, 25 } },
                // 4 = Phonemunterscheidung
                { { 10, 17, 21, 22 }, { 11, 18, 22, 23 }, { 14, 18, 22, 23 } },
                // 5 = Phonemidentifikation
                { { 8, 12, 18, 20 }, { 9, 14, 20, 22 }, { 11, 15, 21, 23 } }
            };

            int resultCode = 0;

            // Without an age group the code stays 0, a value that is none of the documented
            // ranges.
            if (ageRef != null)
            {
                int igroup = ageRef.Value;

                // The code is the number of limits the score exceeds, plus one when it equals a
                // limit. For syllables in age group 0 (limits 10, 17, 30, 36): 15 gives 1, 17
                // gives 2, 31 gives 3 and 40 gives 4.
                for (resultCode = 0; resultCode < 4; resultCode++)
                {
                    if (rawValue <= HFWL[index, igroup, resultCode])
                    {
                        if (rawValue == HFWL[index, igroup, resultCode])
                            resultCode++;

                        break;
                    }
                }
            }

            return resultCode;
        }
    }
}
