/*
 * Selects the most recent test with a given type signature and test object from a dictionary that
 * maps test records to their detail records. The chosen detail is returned cast to the caller's
 * type. When record identifiers are given, the newest test whose detail type code is among them
 * wins; otherwise the newest matching test wins outright. The method returns false with a default
 * out value when nothing qualifies.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.FlashDataManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.AudiologyTestManagement.Services
{
    public class LatestTestSelectionService : ISelectLatestTestInformationService
    {
        /// <summary>
        /// Implemented explicitly, so this method is reachable only through the interface. The out
        /// value is set to default before any early return.
        /// </summary>
        bool ISelectLatestTestInformationService.TryGetLatestTestDetailInformation<T>(Dictionary<AudiologyTestInformation, ITestInformation> testDictionary, Guid testTypeSignature, TestObject testObject, out T testDetailInformation, IEnumerable<FlashDataRecordIdentifiers> subRecordIdentifiers)
        {
        
            if (testDictionary == null)
                throw new ArgumentNullException("testDictionary");
            testDetailInformation = default(T);
            AudiologyTestInformation latestTest = null;

            if (!testDictionary.Any())
            {
                return false;
            }

            // This query is deferred and runs when enumerated below. It is ordered newest first by
            // TestDate, so the first hit in the loop is the latest qualifying test.
            var orderedTestList = testDictionary.Keys.Where(t =>
            (t.TestTypeSignature == testTypeSignature) && (t.ETestObject == testObject)).OrderByDescending(t => t.TestDate);

            // An array argument is reused as is, and any other sequence is materialized once. Null
            // becomes empty, which selects the unfiltered branch.
            var identifierArray = subRecordIdentifiers as FlashDataRecordIdentifiers[] ?? subRecordIdentifiers?.ToArray() ?? new FlashDataRecordIdentifiers[0];

            if (identifierArray.Any())
            {
                foreach (var orderedTest in orderedTestList)
                {
                    var detailInformation = testDictionary[orderedTest];

                    // Tests whose detail is null or has no type code are passed over when
                    // filtering by identifiers.
                    if ((detailInformation != null) && (detailInformation.TestTypeCode != null))
                    {
                        var testTypeCode = detailInformation.TestTypeCode;

                        // Codes that are not a defined FlashDataRecordIdentifiers value are
                        // skipped rather than cast.
                        if (Enum.IsDefined(typeof(FlashDataRecordIdentifiers), testTypeCode))
                        {
                            FlashDataRecordIdentifiers typeCode = (FlashDataRecordIdentifiers)testTypeCode;

                            // Example: with identifiers {A} and tests whose codes are B then A
                            // (newest first), the loop skips the newer B test and selects the
                            // older A test.
                            if (identifierArray.Contains(typeCode))
                            {
                                latestTest = orderedTest;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without identifiers, the detail's contents are not examined, so a test whose
                // detail is null can still be chosen here.
                latestTest = orderedTestList.FirstOrDefault();
            }
            if (latestTest == null)
            {
                return false;
            }
            testDetailInformation = (T)testDictionary[latestTest];
            return true;
        }
    }
}
