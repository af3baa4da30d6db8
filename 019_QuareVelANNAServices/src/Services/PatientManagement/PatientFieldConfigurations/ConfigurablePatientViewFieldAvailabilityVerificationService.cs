using System;
using System.Collections.Generic;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations;

/// <summary>
/// A patient view field is available only if its number is in the fixed set below; any value not
/// listed, including new enum members, reports false.
/// </summary>
internal class ConfigurablePatientViewFieldAvailabilityVerificationService : IVerifyConfigurablePatientViewFieldAvailabilityService
{
    #region fields
        
    /// <summary>
    /// Adding or removing an entry here directly changes which fields IsAvailable accepts;
    /// duplicates would be ignored by the HashSet.
    /// </summary>
    private readonly HashSet<PatientFieldNumber> _availableListFields = new()
    {
        PatientFieldNumber.MedicalRecordNumber,
        PatientFieldNumber.PatientRecordNumber,
        PatientFieldNumber.DateOfBirth,
        PatientFieldNumber.LastName,
        PatientFieldNumber.FirstName,
        PatientFieldNumber.MiddleName,
        PatientFieldNumber.Sex,
        PatientFieldNumber.Gender,
        PatientFieldNumber.ZipCode,
        PatientFieldNumber.City,
        PatientFieldNumber.Street,
        PatientFieldNumber.HouseNumber,
        PatientFieldNumber.Country,
        PatientFieldNumber.Nationality,
        PatientFieldNumber.Remarks,
        PatientFieldNumber.AdditionalInfo,
        PatientFieldNumber.MotherDateOfBirth,
        PatientFieldNumber.MotherLastName,
        PatientFieldNumber.MotherStreet,
        PatientFieldNumber.MotherHouseNumber,
        PatientFieldNumber.MotherCountry,
        PatientFieldNumber.MotherRemarks,
        PatientFieldNumber.MotherCity,
        PatientFieldNumber.MotherPhoneNumber,
        PatientFieldNumber.MotherMobileNumber,
        PatientFieldNumber.CaregiverDateOfBirth,
        PatientFieldNumber.CaregiverLastName,
        PatientFieldNumber.UserDefinedField1,
        PatientFieldNumber.UserDefinedField2,
        PatientFieldNumber.UserDefinedField3,
        PatientFieldNumber.UserDefinedField4
    };

    #endregion
        
    #region methods
        
    public Boolean IsAvailable(PatientFieldNumber fieldNumber)
    {
        return _availableListFields.Contains(fieldNumber);
    } 
        
    #endregion
}
