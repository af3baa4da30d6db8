/*
 * Translates between patient field identifiers and the instrument's unique field numbers using one
 * fixed table that is built when the service is created. TryConvert looks up the key directly.
 * TryConvertBack searches the table's values and only succeeds when exactly one key maps to the
 * requested number. Get hands out the same dictionary instance the conversions read, so any change
 * made through it is seen by later calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal;

internal class PatientFieldNumberToUfnConverterService : IConvertPatientFieldNumberToUfnService
{
    /// <summary>
    /// A direct key lookup. It returns false, with uniqueFieldNumber left at its default, for any
    /// field that has no entry in the table.
    /// </summary>
    public bool TryConvert(PatientFieldNumber patientFieldNumber, out UniqueFieldNumber uniqueFieldNumber)
    {
        return _dictionary.TryGetValue(patientFieldNumber, out uniqueFieldNumber);
    }

    /// <summary>
    /// Reverse lookup with no inverse index: every call scans the dictionary values linearly.
    /// </summary>
    public bool TryConvertBack(UniqueFieldNumber uniqueFieldNumber, out PatientFieldNumber patientFieldNumber)
    {
        // The out parameter must be assigned before the early return, so failure always yields the
        // default value.
        patientFieldNumber = default(PatientFieldNumber);

        // This fails both when the number is absent and when it is ambiguous. If two keys shared a
        // value, there would be no single answer, so the method returns false instead of picking
        // one. The 45 table entries as written hold 45 distinct values, so only entries added
        // through Get can trigger the duplicate case.
        if (!_dictionary.ContainsValue(uniqueFieldNumber) || _dictionary.Values.Count(i => i == uniqueFieldNumber) > 1)
        {
            return false;
        }

        // The checks above guarantee exactly one match here, so this never falls back to the
        // default pair.
        patientFieldNumber = _dictionary.FirstOrDefault(kvp => kvp.Value == uniqueFieldNumber).Key;

        return true;
    }

    /// <summary>
    /// This returns the live table rather than a copy. Adding or changing entries alters what both
    /// conversion methods see.
    /// </summary>
    public Dictionary<PatientFieldNumber, UniqueFieldNumber> Get()
    {
        return _dictionary;
    }

    /// <summary>
    /// Each patient field maps to one unique field number. New entries must keep their values
    /// distinct, or TryConvertBack starts refusing those numbers.
    /// </summary>
    private readonly Dictionary<PatientFieldNumber, UniqueFieldNumber> _dictionary = new Dictionary<PatientFieldNumber, UniqueFieldNumber>
    {
        { PatientFieldNumber.PatientRecordNumber, (UniqueFieldNumber)28929 },
        { PatientFieldNumber.PatientHospitalId, (UniqueFieldNumber)28982 },
        { PatientFieldNumber.PatientContactFirstName1, (UniqueFieldNumber)28931 },
        { PatientFieldNumber.PatientContactLastName, (UniqueFieldNumber)28933 },
        { PatientFieldNumber.PatientContactDateOfBirth, (UniqueFieldNumber)28930 },
        { PatientFieldNumber.PatientContactTimeOfBirth, (UniqueFieldNumber)28993 },
        { PatientFieldNumber.PatientGestationalAge, (UniqueFieldNumber)28991 },
        { PatientFieldNumber.PatientRaceTypeId, (UniqueFieldNumber)28992 },
        { PatientFieldNumber.PatientContactGender, (UniqueFieldNumber)28934 },
        { PatientFieldNumber.PatientContactBirthLocation, (UniqueFieldNumber)28937 },
        { PatientFieldNumber.PatientContactWeight, (UniqueFieldNumber)28936 },
        { PatientFieldNumber.PatientContactHeight, (UniqueFieldNumber)28935 },
        { PatientFieldNumber.PatientContactTitle, (UniqueFieldNumber)28940 },
        { PatientFieldNumber.PatientContactInitial, (UniqueFieldNumber)28941 },
        { PatientFieldNumber.PatientContactAlsoKnownAs, (UniqueFieldNumber)28942 },
        { PatientFieldNumber.PatientContactPrimaryAddressAddress1, (UniqueFieldNumber)28948 },
        { PatientFieldNumber.PatientContactPrimaryAddressZip, (UniqueFieldNumber)28950 },
        { PatientFieldNumber.PatientContactPrimaryAddressCity, (UniqueFieldNumber)28951 },
        { PatientFieldNumber.PatientContactPrimaryAddressState, (UniqueFieldNumber)28952 },
        { PatientFieldNumber.PatientContactPrimaryAddressPhone, (UniqueFieldNumber)28954 },
        { PatientFieldNumber.PatientContactPrimaryAddressCellPhone, (UniqueFieldNumber)28955 },
        { PatientFieldNumber.MotherContactFirstName1, (UniqueFieldNumber)28963 },
        { PatientFieldNumber.MotherContactLastName, (UniqueFieldNumber)28964 },
        { PatientFieldNumber.MotherContactPrimaryAddressAddress1, (UniqueFieldNumber)28983 },
        { PatientFieldNumber.MotherContactPrimaryAddressZip, (UniqueFieldNumber)28984 },
        { PatientFieldNumber.MotherContactPrimaryAddressCity, (UniqueFieldNumber)28985 },
        
        { PatientFieldNumber.MotherContactPrimaryAddressPhone, (UniqueFieldNumber)28986 },
        { PatientFieldNumber.MotherContactDateOfBirth, (UniqueFieldNumber)28990 },
        { PatientFieldNumber.MotherContactExternalIdentifier, (UniqueFieldNumber)28994 },
        { PatientFieldNumber.MotherContactSocialSecurityNumber, (UniqueFieldNumber)29001 },
        { PatientFieldNumber.MotherContactEMail1, (UniqueFieldNumber)28957 },
        { PatientFieldNumber.CaregiverContactFirstName1, (UniqueFieldNumber)28965 },
        { PatientFieldNumber.CaregiverContactLastName, (UniqueFieldNumber)28966 },
        { PatientFieldNumber.PatientNicuStatus, (UniqueFieldNumber)28960 },
        { PatientFieldNumber.PatientConsentState, (UniqueFieldNumber)28961 },
        { PatientFieldNumber.PatientProtocol, (UniqueFieldNumber)29004 },
        { PatientFieldNumber.PatientScreeningConsent, (UniqueFieldNumber)28987 },
        { PatientFieldNumber.PatientTrackingConsent, (UniqueFieldNumber)28989 },
        { PatientFieldNumber.PatientRiskIndicatorSummary, (UniqueFieldNumber)28980 },
        { PatientFieldNumber.PatientAudiologyReferral, (UniqueFieldNumber)28995 },
        { PatientFieldNumber.PatientReferralTo, (UniqueFieldNumber)28996 },
        { PatientFieldNumber.PatientReferralFrom, (UniqueFieldNumber)28997 },
        { PatientFieldNumber.PatientReferralDate, (UniqueFieldNumber)28998 },
        { PatientFieldNumber.PatientReferralPhone, (UniqueFieldNumber)28999 },
        { PatientFieldNumber.PatientGuidQrCode, (UniqueFieldNumber)29179 }
    };
}
