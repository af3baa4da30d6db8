/*
 * Reads one field of a patient record, chosen by a PatientFieldNumber, and returns that value
 * together with its runtime type. The public method looks the number up in a static table and
 * calls the matching lambda. Each lambda walks one section of the record: Patient, PatientContact,
 * MotherContact or CaregiverContact, or one of the three contact address sections. It uses
 * null-conditional access, so a missing record or section gives (null, null) instead of an
 * exception. Values come back boxed as object, so a set nullable DateTime reports
 * typeof(DateTime), not the nullable type.
 */
using System;
using System.Collections.Generic;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.Dto.PatientManagement;

/// <summary>
/// Extension methods for reading single fields of a DtoPatientInformation by PatientFieldNumber.
/// All lookups go through one static table that is built once, when the class is first used. The
/// table is shared by every caller and every thread. It is only read here after construction.
/// </summary>
public static class DtoPatientInformationHelperExtensions
{
    /// <summary>
    /// Returns the value of one field and the runtime type of that value. The result is (null,
    /// null) in three cases that the caller cannot tell apart: the field number is not in the
    /// table, the field number is listed with a stub getter, or the field is present but holds
    /// null. A null dtoPatientInformation is allowed, because an extension method can be called on
    /// a null reference. Every getter tolerates that with "?." and then yields (null, null). When
    /// Value is not null, Type is Value.GetType(). Example: a record whose
    /// Patient.DischargeTimeStamp is set returns (that DateTime boxed, typeof(DateTime)).
    /// </summary>
    public static (object? Value, Type? Type) GetFieldValueFromPatientFieldNumber(this DtoPatientInformation dtoPatientInformation, PatientFieldNumber pfn)
    {
        // Enum keys use the default equality comparer, so any numeric value cast to
        // PatientFieldNumber is accepted here. A value with no entry simply misses the lookup
        // instead of throwing.
        if (!_dictFieldNumberValueMapping.TryGetValue(pfn, out var valueFunc))
        {
            // Field numbers outside the table produce the same empty result as unsupported or null
            // fields. Callers that need to know whether a field is supported cannot learn it from
            // this return value.
            return (null, null);
        }
        // The getter reads the property twice, once for Value and once for GetType. The two parts
        // match as long as the property returns the same object on both reads.
        return valueFunc(dtoPatientInformation);
    }

    /// <summary>
    /// The table maps each field number to a getter; some getters read a property whose name
    /// differs from the key, for example PatientReferralDate reads ReferralTimeStamp and
    /// PatientGuidQrCode reads Patient.Id. The collection initializer calls Add once per entry, so
    /// a repeated key throws while the type initializes and makes the whole class unusable. The
    /// Created, Modified and Id entries call GetType with a plain dot, but the null-conditional
    /// chain still skips that call when the instance or the section is null. Example: with
    /// PatientContactAddress null, the PatientContactPrimaryAddressCity entry short-circuits and
    /// returns (null, null).
    /// </summary>
    private static Dictionary<PatientFieldNumber, Func<DtoPatientInformation, (object? Value, Type? Type)>> _dictFieldNumberValueMapping = new()
    {
        { PatientFieldNumber.PatientRecordNumber, instance => (instance?.Patient?.PatientRecordNumber, instance?.Patient?.PatientRecordNumber?.GetType()) },
        { PatientFieldNumber.PatientBirthOrder, instance => (instance?.Patient?.BirthOrder, instance?.Patient?.BirthOrder?.GetType()) },
        { PatientFieldNumber.PatientHospitalId, instance => (instance?.Patient?.HospitalId, instance?.Patient?.HospitalId?.GetType()) },
        { PatientFieldNumber.PatientDischargeTimeStamp, instance => (instance?.Patient?.DischargeTimeStamp, instance?.Patient?.DischargeTimeStamp?.GetType()) },
        { PatientFieldNumber.PatientDeceasedTimeStamp, instance => (instance?.Patient?.DeceasedTimeStamp, instance?.Patient?.DeceasedTimeStamp?.GetType()) },
        { PatientFieldNumber.PatientNicuStatus, instance => (instance?.Patient?.NicuStatus, instance?.Patient?.NicuStatus?.GetType()) },
        { PatientFieldNumber.PatientConsentState, instance => (instance?.Patient?.ConsentState, instance?.Patient?.ConsentState?.GetType()) },
        { PatientFieldNumber.PatientScreeningConsent, instance => (instance?.Patient?.ScreeningConsent, instance?.Patient?.ScreeningConsent?.GetType()) },
        { PatientFieldNumber.PatientTrackingConsent, instance => (instance?.Patient?.TrackingConsent, instance?.Patient?.TrackingConsent?.GetType()) },
        { PatientFieldNumber.PatientType, instance => (instance?.Patient?.PatientType, instance?.Patient?.PatientType?.GetType()) },
        { PatientFieldNumber.PatientPhysician, instance => (instance?.Patient?.Physician, instance?.Patient?.Physician?.GetType()) },
        { PatientFieldNumber.PatientPhysicianId, instance => (instance?.Patient?.PhysicianId, instance?.Patient?.PhysicianId?.GetType()) },
        { PatientFieldNumber.PatientAudiologist, instance => (instance?.Patient?.Audiologist, instance?.Patient?.Audiologist?.GetType()) },
        { PatientFieldNumber.PatientAudiologistId, instance => (instance?.Patient?.AudiologistId, instance?.Patient?.AudiologistId?.GetType()) },
        { PatientFieldNumber.PatientNurseryTypeId, instance => (instance?.Patient?.NurseryTypeId, instance?.Patient?.NurseryTypeId?.GetType()) },
        { PatientFieldNumber.PatientRaceTypeId, instance => (instance?.Patient?.RaceTypeId, instance?.Patient?.RaceTypeId?.GetType()) },
        { PatientFieldNumber.PatientMedication, instance => (instance?.Patient?.Medication, instance?.Patient?.Medication?.GetType()) },
        { PatientFieldNumber.PatientCreated, instance => (instance?.Patient?.Created, instance?.Patient?.Created.GetType()) },
        { PatientFieldNumber.PatientModified, instance => (instance?.Patient?.Modified, instance?.Patient?.Modified.GetType()) },
        { PatientFieldNumber.PatientBirthSiteId, instance => (instance?.Patient?.BirthSiteId, instance?.Patient?.BirthSiteId?.GetType()) },
        { PatientFieldNumber.PatientBirthFacilityId, instance => (instance?.Patient?.BirthFacilityId, instance?.Patient?.BirthFacilityId?.GetType()) },
        { PatientFieldNumber.PatientBirthLocationTypeId, instance => (instance?.Patient?.BirthLocationTypeId, instance?.Patient?.BirthLocationTypeId?.GetType()) },
        { PatientFieldNumber.PatientGestationalAge, instance => (instance?.Patient?.GestationalAge, instance?.Patient?.GestationalAge?.GetType()) },
        { PatientFieldNumber.PatientAudiologyReferral, instance => (instance?.Patient?.AudiologyReferral, instance?.Patient?.AudiologyReferral?.GetType()) },
        { PatientFieldNumber.PatientReferralDate, instance => (instance?.Patient?.ReferralTimeStamp, instance?.Patient?.ReferralTimeStamp?.GetType()) },
        { PatientFieldNumber.PatientReferralTo, instance => (instance?.Patient?.ReferralTo, instance?.Patient?.ReferralTo?.GetType()) },
        { PatientFieldNumber.PatientReferralFrom, instance => (instance?.Patient?.ReferralFrom, instance?.Patient?.ReferralFrom?.GetType()) },
        { PatientFieldNumber.PatientReferralPhone, instance => (instance?.Patient?.ReferralPhone, instance?.Patient?.ReferralPhone?.GetType()) },
        { PatientFieldNumber.PatientGuidQrCode, instance => (instance?.Patient?.Id, instance?.Patient?.Id.GetType()) },
        { PatientFieldNumber.PatientContactTitle, instance => (instance?.PatientContact?.Title, instance?.PatientContact?.Title?.GetType()) },
        { PatientFieldNumber.PatientContactLastName, instance => (instance?.PatientContact?.Surname, instance?.PatientContact?.Surname?.GetType()) },
        { PatientFieldNumber.PatientContactFirstName1, instance => (instance?.PatientContact?.Forename1, instance?.PatientContact?.Forename1?.GetType()) },
        { PatientFieldNumber.PatientContactFirstName2, instance => (instance?.PatientContact?.Forename2, instance?.PatientContact?.Forename2?.GetType()) },
        { PatientFieldNumber.PatientContactDateOfBirth, instance => (instance?.PatientContact?.DateOfBirth, instance?.PatientContact?.DateOfBirth?.GetType()) },
        { PatientFieldNumber.PatientContactInitial, instance => (instance?.PatientContact?.Initial, instance?.PatientContact?.Initial?.GetType()) },
        { PatientFieldNumber.PatientContactAlsoKnownAs, instance => (instance?.PatientContact?.AlsoKnownAs, instance?.PatientContact?.AlsoKnownAs?.GetType()) },
        { PatientFieldNumber.PatientContactHeight, instance => (instance?.PatientContact?.Height, instance?.PatientContact?.Height?.GetType()) },
        { PatientFieldNumber.PatientContactWeight, instance => (instance?.PatientContact?.Weight, instance?.PatientContact?.Weight?.GetType()) },
        { PatientFieldNumber.PatientContactBirthLocation, instance => (instance?.PatientContact?.BirthLocation, instance?.PatientContact?.BirthLocation?.GetType()) },
        { PatientFieldNumber.PatientContactLanguageCode, instance => (instance?.PatientContact?.LanguageCode, instance?.PatientContact?.LanguageCode?.GetType()) },
        { PatientFieldNumber.PatientContactNationalityCode, instance => (instance?.PatientContact?.NationalityCode, instance?.PatientContact?.NationalityCode?.GetType()) },
        { PatientFieldNumber.PatientContactSocialSecurityNumber, instance => (instance?.PatientContact?.SocialSecurityNumber, instance?.PatientContact?.SocialSecurityNumber?.GetType()) },
        { PatientFieldNumber.PatientContactEMail1, instance => (instance?.PatientContact?.EMail1, instance?.PatientContact?.EMail1?.GetType()) },
        { PatientFieldNumber.PatientContactEMail2, instance => (instance?.PatientContact?.EMail2, instance?.PatientContact?.EMail2?.GetType()) },
        { PatientFieldNumber.PatientContactOrganization, instance => (instance?.PatientContact?.Organisation, instance?.PatientContact?.Organisation?.GetType()) },
        { PatientFieldNumber.PatientContactNationality, instance => (instance?.PatientContact?.Nationality, instance?.PatientContact?.Nationality?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressAddress1, instance => (instance?.PatientContactAddress?.Address1, instance?.PatientContactAddress?.Address1?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressAddress2, instance => (instance?.PatientContactAddress?.Address2, instance?.PatientContactAddress?.Address2?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressZip, instance => (instance?.PatientContactAddress?.Zip, instance?.PatientContactAddress?.Zip?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressCity, instance => (instance?.PatientContactAddress?.City, instance?.PatientContactAddress?.City?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressCountry, instance => (instance?.PatientContactAddress?.Country, instance?.PatientContactAddress?.Country?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressState, instance => (instance?.PatientContactAddress?.State, instance?.PatientContactAddress?.State?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressPhone, instance => (instance?.PatientContactAddress?.Phone, instance?.PatientContactAddress?.Phone?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressCellPhone, instance => (instance?.PatientContactAddress?.CellPhone, instance?.PatientContactAddress?.CellPhone?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressFax, instance => (instance?.PatientContactAddress?.Fax, instance?.PatientContactAddress?.Fax?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressEmail, instance => (instance?.PatientContactAddress?.Email, instance?.PatientContactAddress?.Email?.GetType()) },
        { PatientFieldNumber.PatientContactPrimaryAddressComment, instance => (instance?.PatientContactAddress?.Comment, instance?.PatientContactAddress?.Comment?.GetType()) },
        { PatientFieldNumber.PatientContactCalculatedDateOfBirth, instance => (instance?.PatientContact?.CalculatedDateOfBirth, instance?.PatientContact?.CalculatedDateOfBirth?.GetType()) },
        { PatientFieldNumber.PatientContactGender, instance => (instance?.PatientContact?.Gender, instance?.PatientContact?.Gender?.GetType()) },
        { PatientFieldNumber.PatientContactCreated, instance => (instance?.PatientContact?.Created, instance?.PatientContact?.Created.GetType()) },
        { PatientFieldNumber.PatientContactModified, instance => (instance?.PatientContact?.Modified, instance?.PatientContact?.Modified.GetType()) },
        { PatientFieldNumber.MotherContactTitle, instance => (instance?.MotherContact?.Title, instance?.MotherContact?.Title?.GetType()) },
        { PatientFieldNumber.MotherContactLastName, instance => (instance?.MotherContact?.Surname, instance?.MotherContact?.Surname?.GetType()) },
        { PatientFieldNumber.MotherContactFirstName1, instance => (instance?.MotherContact?.Forename1, instance?.MotherContact?.Forename1?.GetType()) },
        { PatientFieldNumber.MotherContactFirstName2, instance => (instance?.MotherContact?.Forename2, instance?.MotherContact?.Forename2?.GetType()) },
        { PatientFieldNumber.MotherContactInitial, instance => (instance?.MotherContact?.Initial, instance?.MotherContact?.Initial?.GetType()) },
        { PatientFieldNumber.MotherContactAlsoKnownAs, instance => (instance?.MotherContact?.AlsoKnownAs, instance?.MotherContact?.AlsoKnownAs?.GetType()) },
        { PatientFieldNumber.MotherContactDateOfBirth, instance => (instance?.MotherContact?.DateOfBirth, instance?.MotherContact?.DateOfBirth?.GetType()) },
        { PatientFieldNumber.MotherContactHeight, instance => (instance?.MotherContact?.Height, instance?.MotherContact?.Height?.GetType()) },
        { PatientFieldNumber.MotherContactWeight, instance => (instance?.MotherContact?.Weight, instance?.MotherContact?.Weight?.GetType()) },
        { PatientFieldNumber.MotherContactBirthLocation, instance => (instance?.MotherContact?.BirthLocation, instance?.MotherContact?.BirthLocation?.GetType()) },
        { PatientFieldNumber.MotherContactLanguageCode, instance => (instance?.MotherContact?.LanguageCode, instance?.MotherContact?.LanguageCode?.GetType()) },
        { PatientFieldNumber.MotherContactNationalityCode, instance => (instance?.MotherContact?.NationalityCode, instance?.MotherContact?.NationalityCode?.GetType()) },
        { PatientFieldNumber.MotherContactSocialSecurityNumber, instance => (instance?.MotherContact?.SocialSecurityNumber, instance?.MotherContact?.SocialSecurityNumber?.GetType()) },
        { PatientFieldNumber.MotherContactEMail1, instance => (instance?.MotherContact?.EMail1, instance?.MotherContact?.EMail1?.GetType()) },
        { PatientFieldNumber.MotherContactEMail2, instance => (instance?.MotherContact?.EMail2, instance?.MotherContact?.EMail2?.GetType()) },
        { PatientFieldNumber.MotherContactOrganization, instance => (instance?.MotherContact?.Organisation, instance?.MotherContact?.Organisation?.GetType()) },
        { PatientFieldNumber.MotherContactCalculatedDateOfBirth, instance => (instance?.MotherContact?.CalculatedDateOfBirth, instance?.MotherContact?.CalculatedDateOfBirth?.GetType()) },
        { PatientFieldNumber.MotherContactGender, instance => (instance?.MotherContact?.Gender, instance?.MotherContact?.Gender?.GetType()) },
        { PatientFieldNumber.MotherContactCreated, instance => (instance?.MotherContact?.Created, instance?.MotherContact?.Created.GetType()) },
        { PatientFieldNumber.MotherContactModified, instance => (instance?.MotherContact?.Modified, instance?.MotherContact?.Modified.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressAddress1, instance => (instance?.MotherContactAddress?.Address1, instance?.MotherContactAddress?.Address1?.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressAddress2, instance => (instance?.MotherContactAddress?.Address2, instance?.MotherContactAddress?.Address2?.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressZip, instance => (instance?.MotherContactAddress?.Zip, instance?.MotherContactAddress?.Zip?.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressCity, instance => (instance?.MotherContactAddress?.City, instance?.MotherContactAddress?.City?.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressCountry, instance => (instance?.MotherContactAddress?.Country, instance?.MotherContactAddress?.Country?.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressState, instance => (instance?.MotherContactAddress?.State, instance?.MotherContactAddress?.State?.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressPhone, instance => (instance?.MotherContactAddress?.Phone, instance?.MotherContactAddress?.Phone?.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressCellPhone, instance => (instance?.MotherContactAddress?.CellPhone, instance?.MotherContactAddress?.CellPhone?.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressFax, instance => (instance?.MotherContactAddress?.Fax, instance?.MotherContactAddress?.Fax?.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressEmail, instance => (instance?.MotherContactAddress?.Email, instance?.MotherContactAddress?.Email?.GetType()) },
        { PatientFieldNumber.MotherContactPrimaryAddressComment, instance => (instance?.MotherContactAddress?.Comment, instance?.MotherContactAddress?.Comment?.GetType()) },
        { PatientFieldNumber.MotherContactExternalIdentifier, instance => (instance?.MotherContact?.ExternalIdentifier, instance?.MotherContact?.ExternalIdentifier?.GetType()) },
        { PatientFieldNumber.MotherContactRaceType, instance => (instance?.MotherContact?.RaceType, instance?.MotherContact?.RaceType?.GetType()) },
        { PatientFieldNumber.MotherContactEducationLevel, instance => (instance?.MotherContact?.EducationLevel, instance?.MotherContact?.EducationLevel?.GetType()) },
        { PatientFieldNumber.MotherContactEthnicity, instance => (instance?.MotherContact?.Ethnicity, instance?.MotherContact?.Ethnicity?.GetType()) },
        { PatientFieldNumber.MotherContactMaidenName, instance => (instance?.MotherContact?.MaidenName, instance?.MotherContact?.MaidenName?.GetType()) },
        { PatientFieldNumber.CaregiverContactTitle, instance => (instance?.CaregiverContact?.Title, instance?.CaregiverContact?.Title?.GetType()) },
        { PatientFieldNumber.CaregiverContactLastName, instance => (instance?.CaregiverContact?.Surname, instance?.CaregiverContact?.Surname?.GetType()) },
        { PatientFieldNumber.CaregiverContactFirstName1, instance => (instance?.CaregiverContact?.Forename1, instance?.CaregiverContact?.Forename1?.GetType()) },
        { PatientFieldNumber.CaregiverContactFirstName2, instance => (instance?.CaregiverContact?.Forename2, instance?.CaregiverContact?.Forename2?.GetType()) },
        { PatientFieldNumber.CaregiverContactInitial, instance => (instance?.CaregiverContact?.Initial, instance?.CaregiverContact?.Initial?.GetType()) },
        { PatientFieldNumber.CaregiverContactAlsoKnownAs, instance => (instance?.CaregiverContact?.AlsoKnownAs, instance?.CaregiverContact?.AlsoKnownAs?.GetType()) },
        { PatientFieldNumber.CaregiverContactDateOfBirth, instance => (instance?.CaregiverContact?.DateOfBirth, instance?.CaregiverContact?.DateOfBirth?.GetType()) },
        { PatientFieldNumber.CaregiverContactGender, instance => (instance?.CaregiverContact?.Gender, instance?.CaregiverContact?.Gender?.GetType()) },
        { PatientFieldNumber.CaregiverContactHeight, instance => (instance?.CaregiverContact?.Height, instance?.CaregiverContact?.Height?.GetType()) },
        { PatientFieldNumber.CaregiverContactWeight, instance => (instance?.CaregiverContact?.Weight, instance?.CaregiverContact?.Weight?.GetType()) },
        { PatientFieldNumber.CaregiverContactBirthLocation, instance => (instance?.CaregiverContact?.BirthLocation, instance?.CaregiverContact?.BirthLocation?.GetType()) },
        { PatientFieldNumber.CaregiverContactLanguageCode, instance => (instance?.CaregiverContact?.LanguageCode, instance?.CaregiverContact?.LanguageCode?.GetType()) },
        { PatientFieldNumber.CaregiverContactNationalityCode, instance => (instance?.CaregiverContact?.NationalityCode, instance?.CaregiverContact?.NationalityCode?.GetType()) },
        { PatientFieldNumber.CaregiverContactSocialSecurityNumber, instance => (instance?.CaregiverContact?.SocialSecurityNumber, instance?.CaregiverContact?.SocialSecurityNumber?.GetType()) },
        { PatientFieldNumber.CaregiverContactEMail1, instance => (instance?.CaregiverContact?.EMail1, instance?.CaregiverContact?.EMail1?.GetType()) },
        { PatientFieldNumber.CaregiverContactEMail2, instance => (instance?.CaregiverContact?.EMail2, instance?.CaregiverContact?.EMail2?.GetType()) },
        { PatientFieldNumber.CaregiverContactOrganization, instance => (instance?.CaregiverContact?.Organisation, instance?.CaregiverContact?.Organisation?.GetType()) },
        { PatientFieldNumber.CaregiverContactCreated, instance => (instance?.CaregiverContact?.Created, instance?.CaregiverContact?.Created.GetType()) },
        { PatientFieldNumber.CaregiverContactModified, instance => (instance?.CaregiverContact?.Modified, instance?.CaregiverContact?.Modified.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressAddress1, instance => (instance?.CaregiverContactAddress?.Address1, instance?.CaregiverContactAddress?.Address1?.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressAddress2, instance => (instance?.CaregiverContactAddress?.Address2, instance?.CaregiverContactAddress?.Address2?.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressZip, instance => (instance?.CaregiverContactAddress?.Zip, instance?.CaregiverContactAddress?.Zip?.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressCity, instance => (instance?.CaregiverContactAddress?.City, instance?.CaregiverContactAddress?.City?.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressCountry, instance => (instance?.CaregiverContactAddress?.Country, instance?.CaregiverContactAddress?.Country?.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressState, instance => (instance?.CaregiverContactAddress?.State, instance?.CaregiverContactAddress?.State?.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressPhone, instance => (instance?.CaregiverContactAddress?.Phone, instance?.CaregiverContactAddress?.Phone?.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressCellPhone, instance => (instance?.CaregiverContactAddress?.CellPhone, instance?.CaregiverContactAddress?.CellPhone?.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressFax, instance => (instance?.CaregiverContactAddress?.Fax, instance?.CaregiverContactAddress?.Fax?.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressEmail, instance => (instance?.CaregiverContactAddress?.Email, instance?.CaregiverContactAddress?.Email?.GetType()) },
        { PatientFieldNumber.CaregiverContactPrimaryAddressComment, instance => (instance?.CaregiverContactAddress?.Comment, instance?.CaregiverContactAddress?.Comment?.GetType()) },
        { PatientFieldNumber.CaregiverContactExternalIdentifier, instance => (instance?.CaregiverContact?.ExternalIdentifier, instance?.CaregiverContact?.ExternalIdentifier?.GetType()) },
    };
}
