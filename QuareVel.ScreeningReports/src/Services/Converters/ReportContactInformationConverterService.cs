/*
 * Maps a patient-management Contact into the flat ReportContactInformation that report layouts
 * bind to. Most fields are copied one to one, and three are derived: a display date string, a
 * localized gender label and a full name. Name formatting is delegated to the injected
 * IFormatAddressDataService, which is the only state the converter holds, so one instance can
 * serve any number of calls.
 */
using System;
using System.Globalization;
using QuareVel.ScreeningReports.ReportDto;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.ScreeningReports.Services.Converters;

public class ReportContactInformationConverterService
{
    private readonly IFormatAddressDataService _addressFormatService;

    public ReportContactInformationConverterService(IFormatAddressDataService addressFormatService)
    {
        _addressFormatService = addressFormatService ?? throw new ArgumentNullException(nameof(addressFormatService));
    }
    
    /// <summary>
    /// fullNameWithDoB chooses which formatter method fills FullName: GetFullNameWithDoB when true,
    /// and GetFullName when the caller passes nothing.
    /// </summary>
    public ReportContactInformation Convert(Contact contact, bool fullNameWithDoB = false)
    {
        if (contact == null)
        {
            throw new ArgumentNullException(nameof(contact));  
        }
        
        // DateOfBirth is an empty string when the contact has no birth date; otherwise it uses the
        // installed UI culture's short date pattern (for example M/d/yyyy), while ToString(string)
        // takes separators and names from the current thread culture. DoB keeps the raw nullable
        // value.
        var reportInformation = new ReportContactInformation
        {
            Id = contact.Id,
            Title = contact.Title,
            Forename1 = contact.Forename1,
            Initial = contact.Initial,
            Surname = contact.Surname,
            AlsoKnownAs = contact.AlsoKnownAs,
            DateOfBirth = contact.DateOfBirth == null ? string.Empty : contact.DateOfBirth.Value.ToString(CultureInfo.InstalledUICulture.DateTimeFormat.ShortDatePattern),
            DoB = contact.DateOfBirth,
            CalculatedDateOfBirth = contact.CalculatedDateOfBirth,
            Height = contact.Height,
            Weight = contact.Weight,
            BirthLocation = contact.BirthLocation,
            LanguageCode = contact.LanguageCode,
            NationalityCode = contact.NationalityCode,
            SocialSecurityNumber = contact.SocialSecurityNumber,
            EMail = contact.EMail1,
            Organisation = contact.Organisation,
            FullName = fullNameWithDoB ? _addressFormatService.GetFullNameWithDoB(contact) : _addressFormatService.GetFullName(contact)
        };
        
        // Only the three listed Gender values get a localized label from ModelResources; any other
        // value leaves Gender as ReportContactInformation initializes it.
        switch (contact.Gender) 
        {
            case Gender.Male:
                reportInformation.Gender = ModelResources.QuareVel__PatientManagement__Model__Gender__Male; 
                break;
            case Gender.Female:
                reportInformation.Gender = ModelResources.QuareVel__PatientManagement__Model__Gender__Female; 
                break;
            case Gender.Indeterminate:
                reportInformation.Gender = ModelResources.QuareVel__PatientManagement__Model__Gender__Indeterminate; 
                break;
        }
        
        return reportInformation;
    }
}
