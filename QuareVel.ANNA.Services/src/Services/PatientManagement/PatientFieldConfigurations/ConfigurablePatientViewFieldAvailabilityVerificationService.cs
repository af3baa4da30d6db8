/*
 * Decides whether a patient field number may appear in the configurable patient view by looking it
 * up in a fixed per-instance set. The set is filled once at construction and never modified. Any
 * field number not listed, including enum values added later, is reported as unavailable.
 */
using System;
using System.Collections.Generic;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations;

internal class ConfigurablePatientViewFieldAvailabilityVerificationService : IVerifyConfigurablePatientViewFieldAvailabilityService
{
    #region fields
        
    /// <summary>
    /// This set is the whole rule. A field becomes available only by adding it here. Both
    /// PatientContactGender and Gender are listed, so either number passes. HashSet removes
    /// duplicates, so listing a value twice has no effect.
    /// </summary>
    private readonly HashSet<PatientFieldNumber> _availableListFields = new()
    {
        PatientFieldNumber.MedicalRecordNumber,
        PatientFieldNumber.PatientRecordNumber,
        PatientFieldNumber.PatientContactDateOfBirth,
        PatientFieldNumber.PatientContactLastName,
        PatientFieldNumber.PatientContactFirstName1,
        PatientFieldNumber.PatientContactFirstName2,
        PatientFieldNumber.PatientContactGender,
        PatientFieldNumber.Gender,
        PatientFieldNumber.PatientContactPrimaryAddressZip,
        PatientFieldNumber.PatientContactPrimaryAddressCity,
        PatientFieldNumber.PatientContactPrimaryAddressAddress1,
        PatientFieldNumber.HouseNumber,
        PatientFieldNumber.PatientContactPrimaryAddressCountry,
        PatientFieldNumber.PatientContactNationality,
        PatientFieldNumber.PatientImportantRemark,
        PatientFieldNumber.AdditionalInfo,
        PatientFieldNumber.MotherContactDateOfBirth,
        PatientFieldNumber.MotherContactLastName,
        PatientFieldNumber.MotherContactPrimaryAddressAddress1,
        PatientFieldNumber.MotherHouseNumber,
        PatientFieldNumber.MotherContactPrimaryAddressCountry,
        PatientFieldNumber.MotherRemarks,
        PatientFieldNumber.MotherContactPrimaryAddressCity,
        PatientFieldNumber.MotherContactPrimaryAddressPhone,
        PatientFieldNumber.MotherContactPrimaryAddressCellPhone,
        PatientFieldNumber.CaregiverContactDateOfBirth,
        PatientFieldNumber.CaregiverContactLastName,
        PatientFieldNumber.PatientFreeText1,
        PatientFieldNumber.PatientFreeText2,
        PatientFieldNumber.PatientFreeText3,
        PatientFieldNumber.PatientFreeText4
    };

    #endregion
        
    #region methods
        
    /// <summary>
    /// The answer is a constant-time hash lookup with no other inputs or state. For example,
    /// MotherRemarks returns true, while any mother field not in the set returns false.
    /// </summary>
    public Boolean IsAvailable(PatientFieldNumber fieldNumber)
    {
        return _availableListFields.Contains(fieldNumber);
    } 
        
    #endregion
}
