using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using QuareVel.AudiologyTestManagement.Model.Maus;

namespace QuareVel.AudiologyTestManagement.Extensions.Maus
{
    /// <summary>
    ///     Contains several extension methods dealing with <see cref="MausTestInformation" />.
    /// </summary>
    [PublicAPI]
    public static class MausTestInformationExtensions
    {
        public static int GetSyllableSequences([NotNull] this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation.PointList == null)
            {
                // The message says "must not be >= 19", but the check actually rejects lists
                // shorter than 19.
                throw new Exception("PointList must not be null");
            }
            if (mausTestInformation.PointList.Length < 19)
            {
                throw new Exception("PointList.Length must not be >= 19");
            }
            // Syllable sequences is the sum of points 0–18; the following blocks are 19–42 (words
            // under noise), 43–65 (phoneme discrimination) and 66–88 (phoneme identification).
            return mausTestInformation.GetRawValues(mausTestInformation.PointList, 0, 19);
        }

        /// <summary>Gets the range of the syllable sequences test value..</summary>
        /// <param name="mausTestInformation">the extended MausTestInformation</param>
        /// <returns>The test result range for column seven with correction for the reference age</returns>
        public static int GetSyllableSequencesTestValueRange([NotNull] this MausTestInformation mausTestInformation)
        {
            // Row indices 0–5 select the subtest in the age-reference table; this one uses row 0.
            return mausTestInformation.GetResultCode(mausTestInformation.SyllableSequences, mausTestInformation.AgeRef, 0);
        }

        /// <summary>Words the under noise right test value range.</summary>
        /// <param name="mausTestInformation">The extended MausTestInformation</param>
        /// <returns>The test result range for column eight with correction for the reference age</returns>
        public static int GetWordsUnderNoiseRightTestValueRange([NotNull] this MausTestInformation mausTestInformation)
        {
            return mausTestInformation.GetResultCode(mausTestInformation.WordsUnderNoiseRightRawValue, mausTestInformation.AgeRef, 1);
        }

        /// <summary>Gets the range of the words under noise left test value.</summary>
        /// <returns>The test result range for column nine with correction for the reference age</returns>
        public static int GetWordsUnderNoiseLeftTestValueRange([NotNull] this MausTestInformation mausTestInformation)
        {
            return mausTestInformation.GetResultCode(mausTestInformation.WordsUnderNoiseLeftRawValue, mausTestInformation.AgeRef, 2);
        }

        /// <summary>Gets the words under noise in the left ear.</summary>
        public static int GetWordsUnderNoiseRawValue([NotNull] this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation.PointList == null)
            {
                throw new Exception("PointList must not be null");
            }
            if (mausTestInformation.PointList.Length < (19 + 24))
            {
                throw new Exception("PointList.Length must not be >= (19 + 24)");
            }
            return mausTestInformation.GetRawValues(mausTestInformation.PointList, 19, 24);
        }

        /// <summary>Returns the accumulated values of words under noise listed in the point list.</summary>
        /// <returns>The test value</returns>
        public static int GetWordsUnderNoiseTestValueRange([NotNull] this MausTestInformation mausTestInformation)
        {
            return mausTestInformation.GetResultCode(mausTestInformation.WordsUnderNoiseRawValue, mausTestInformation.AgeRef, 3);
        }

        /// <summary>Gets the phoneme discrimination.</summary>
        public static int GetPhonemeDiscrimination([NotNull] this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation.PointList == null)
            {
                throw new Exception("PointList must not be null");
            }
            if (mausTestInformation.PointList.Length < (43 + 23))
            {
                throw new Exception("PointList.Length must not be >= (43 + 23)");
            }
            return mausTestInformation.GetRawValues(mausTestInformation.PointList, 43, 23);
        }

        /// <summary>Returns the accumulated values of phoneme discrimination test listed in the point list.</summary>
        /// <param name="mausTestInformation">extended MausTestInformation</param>
        public static int GetPhonemeDiscriminationValueRange([NotNull] this MausTestInformation mausTestInformation)
        {
            return mausTestInformation.GetResultCode(mausTestInformation.PhonemeDiscrimination, mausTestInformation.AgeRef, 4);
        }

        /// <summary>Gets the phoneme identification.</summary>
        public static int GetPhonemeIdentification([NotNull] this MausTestInformation mausTestInformation)
        {
            if (mausTestInformation.PointList == null)
            {
                throw new Exception("PointList must not be null");
            }
            if (mausTestInformation.PointList.Length < (66 + 23))
            {
                throw new Exception("PointList.Length must not be >= (66 + 23)");
            }
            return mausTestInformation.GetRawValues(mausTestInformation.PointList, 66, 23);
        }

        /// <summary>Returns the accumulated values of phoneme identification test listed in the point list.</summary>
        /// <param name="mausTestInformation">the extended MausTestInformation</param>
        public static int GetPhonemeIdentificationValueRange([NotNull] this MausTestInformation mausTestInformation)
        {
            return mausTestInformation.GetResultCode(mausTestInformation.PhonemeIdentification, mausTestInformation.AgeRef, 5);
        }

        private static int GetRawValues([NotNull] this MausTestInformation mausTestInformation, [NotNull] IList<int> points, int startValue, int length)
        {
            Contract.Requires(points != null);
            // Summing range [startValue, startValue + length) must lie inside the list; the range
            // is checked only when contract rewriting is enabled.
            Contract.Requires(points.Count >= startValue + length);
            Contract.Requires(startValue >= 0);
            Contract.Requires(length >= 0);

            int result = 0;
            for (int i = startValue; i < startValue + length; i++)
            {
                result += points[i];
            }
            return result;
        }

        public static int GetResultCode([NotNull] this MausTestInformation mausTestInformation, int rawValue, int? ageRef, int index)
        {
            // The index must be in 0..5, and ageRef must be 0, 1 or 2 (the three age bands), or
            // the matrix access throws.
            Contract.Requires(index < 6);

            // Dimensions are [subtest, age band, band threshold]; per the header, the four
            // thresholds correspond to columns 7–10.
            var testResultMatrix = new[,,]
                                   {
                                       /**         Raw Score	 	 	 	 
                                        * Age 	zw. 4 und 5 Jahren	zw. 5 und 6 Jahren	zw. 6 und 7 Jahren
                                        * 		7      8 	 9   	10  7  	8  9   	10  7   	8    9   	10 
                                        */
                                       {
                                           {10, 17, 30, 36}, {11, 18, 31, 35}, {12, 20, 32, 35}
                                       },
                                       {
                                           {6, 9, 12, 13}, {6, 9, 12, 13}, {7, 9, 13, 13}
                                       },
                                       {
                                           {7, 10, 13, 13}, {7, 10, 13, 13}, {8, 10, 13, 13}
                                       },
                                       {
                                           {14, 19, 23, 24}, {14, 19, 24, 25}, {16, 19, 24, 25}
                                       },
                                       {
                                           {10, 17, 21, 22}, {11, 18, 22, 23}, {14, 18, 22, 23}
                                       },
                                       {
                                           {8, 12, 18, 20}, {9, 14, 20, 22}, {11, 15, 21, 23}
                                       }
                                   };

            int result = 0;
            // A null age reference gives result code 0.
            if (ageRef != null)
            {
                int reference = ageRef.Value;
                for (result = 0; result < 4; result++)
                {
                    // The result is the index of the first threshold the raw value does not
                    // exceed, plus one if it is equal; a value above all four gives 4. Example for
                    // row 0, age band 0 (10, 17, 30, 36): raw 17 gives 2, raw 18 gives 2, and raw
                    // 9 gives 0.
                    if (rawValue <= testResultMatrix[index, reference, result])
                    {
                        if (rawValue == testResultMatrix[index, reference, result])
                            result++;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
