/*
 * Picks a display name for a test from its type signature, its detail record code and its test
 * name. Tymp tests get the ETF or impedance name depending on the detail code, and reflex tests
 * always get the reflex name. Quick ABR gets its name only when the detail code and the name both
 * match. Anything left unresolved falls back to the test name, with "PTA" mapped to the audio
 * resource.
 */
using JetBrains.Annotations;

using QuareVel.AudiologyTestManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel;

namespace QuareVel.AudiologyTestManagement.Extensions
{
    /// <summary>
    ///     Extension methods for <see cref="AudiologyTestInformation" />.
    /// </summary>
    [PublicAPI]
    public static class AudiologyTestInformationExtensions
    {
        /// <summary>Gets the detail name of the test.</summary>
        /// <param name="audiologyTestInformation">The audiology test information.</param>
        /// <returns>The detail name.</returns>
        public static string GetTestDetailName([NotNull] this AudiologyTestInformation audiologyTestInformation)
        {
            // Stays null when no branch below matches, which sends the result to the fallback at
            // the end.
            string testDetailName = null;
            if (Signatures.TestTymp.Equals(audiologyTestInformation.TestTypeSignature))
            {
                // A tymp test without detail information gets no specific name here and ends up in
                // the fallback.
                if (audiologyTestInformation.DetailInformation != null)
                {
                    switch (audiologyTestInformation.DetailInformation.TestTypeCode)
                    {
                        case FlashDataRecordIdentifiers.EtfNonPerforatedRecord:
                            testDetailName = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTest__TestType__Etf;
                            break;
                        // Any tymp detail code other than the non-perforated ETF record is named
                        // as impedance.
                        default:
                            testDetailName = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTest__TestType__Impedance;
                            break;
                    }
                }
            }
            else if (Signatures.TestReflex.Equals(audiologyTestInformation.TestTypeSignature))
            {
                testDetailName = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTest__TestType__Reflex;
            }
            else if (Signatures.TestAbrQuick.Equals(audiologyTestInformation.TestTypeSignature))
            {
                // All three conditions must hold; a quick-ABR signature with another detail code
                // or another name falls through, and the fallback then returns the raw test name.
                if ((audiologyTestInformation.DetailInformation != null) && (audiologyTestInformation.DetailInformation.TestTypeCode == FlashDataRecordIdentifiers.QuickAbrRecord)
                 && string.CompareOrdinal("ABR", audiologyTestInformation.TestName) == 0)
                {
                    testDetailName = ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTest__TestType__QuickAbr;
                }
            }

            if (string.IsNullOrEmpty(testDetailName))
            {
                // The ordinal comparison is case-sensitive, so only exactly "PTA" becomes the
                // audio resource; "pta" is returned unchanged, and a null name yields null.
                testDetailName = string.CompareOrdinal("PTA", audiologyTestInformation.TestName) == 0 ? ModelResources.Audio : audiologyTestInformation.TestName;
            }

            return testDetailName;
        }
    }
}
