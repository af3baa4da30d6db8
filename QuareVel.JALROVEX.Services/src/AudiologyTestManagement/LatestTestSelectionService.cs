/*
 * Finds the newest entry in a test dictionary that matches a test type signature and test object.
 * When sub-record identifiers are passed, only entries whose value's test type code is one of them
 * can be selected. The chosen value is cast to the caller's type T.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement;

internal class LatestTestSelectionService : ISelectLatestTestInformationService
{
    bool ISelectLatestTestInformationService.TryGetLatestTestDetailInformation<T>(Dictionary<AudiologyTestInformation, IJalrovexTestInformation> testDictionary, Guid testTypeSignature, TestObject testObject, out T testDetailInformation, IEnumerable<FlashDataRecordIdentifier> subRecordIdentifiers)
    {
        if (testDictionary == null)
        {
            throw new ArgumentNullException(nameof(testDictionary));
        }

        testDetailInformation = default;

        if (!testDictionary.Any())
        {
            return false;
        }

        AudiologyTestInformation latestTestInformation = null;

        // Null keys drop out, because t? yields null and a null never equals the signature.
        var filteredKeys = testDictionary
            .Keys
            .Where(t => t?.TestTypeSignature == testTypeSignature
            && t.ETestObject == testObject);
        // OrderByDescending is stable, so entries with equal test dates keep the dictionary's
        // enumeration order and the first of them wins.
        var latestFilteredKeys = filteredKeys.OrderByDescending(t => t.TestDate);

        // A null sequence becomes an empty array and so means no restriction. An array is used as
        // it is, and any other sequence is enumerated once.
        var selectedSubRecordIdentifiers = subRecordIdentifiers as FlashDataRecordIdentifier[] ?? subRecordIdentifiers?.ToArray() ?? [];
        if (selectedSubRecordIdentifiers.Any())
        {
            foreach (var testInformation in latestFilteredKeys)
            {
                var asagTestInformation = testDictionary[testInformation];
                if (asagTestInformation?.TestTypeCode == null)
                {
                    continue;
                }

                var testTypeCode = asagTestInformation.TestTypeCode;
                // Values with a null code, or a code that is not a defined
                // FlashDataRecordIdentifier, are skipped, so they can never be chosen while
                // sub-records are given.
                if (!Enum.IsDefined(typeof(FlashDataRecordIdentifier), testTypeCode))
                {
                    continue;
                }

                var subRecordIdentifier = testTypeCode;
                if (selectedSubRecordIdentifiers.Contains(subRecordIdentifier))
                {
                    latestTestInformation = testInformation;
                    break;
                }
            }
        }
        else
        {
            // Without sub-records the value is not checked, so a null value can still be returned
            // with true.
            latestTestInformation = latestFilteredKeys.FirstOrDefault();
        }

        if (latestTestInformation == null)
        {
            return false;
        }

        // The cast through object throws InvalidCastException when the stored value is not a T.
        // False is returned only for an empty dictionary or when no key matches.
        testDetailInformation = (T)(object)testDictionary[latestTestInformation];
        return true;
    }
}
