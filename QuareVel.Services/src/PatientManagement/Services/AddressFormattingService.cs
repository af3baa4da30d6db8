/*
 * Builds display strings for contacts and their addresses. The three public name methods all route
 * into BuildFullName with different flags. It joins the given names with spaces, places them after
 * the surname behind a comma, and can append the date of birth or the organisation in brackets.
 * The separator handling is delegated to the injected string builder extension service.
 * GetAddressLine returns either the street line or a postal-code-and-city line.
 */
using System;
using System.Text;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services
{
    internal class AddressFormattingService : IFormatAddressDataService
    {
        private readonly IProvideStringBuilderExtensionsService _stringBuilderService;

        public AddressFormattingService(IProvideStringBuilderExtensionsService stringBuilderService)
        {
            _stringBuilderService = stringBuilderService ?? throw new ArgumentNullException(nameof(stringBuilderService));
        }


        public string GetFullName(Contact contact)
        {
            return BuildFullName(contact);
        }

        public string GetFullNameWithDoB(Contact contact)
        {
            return BuildFullName(contact, true);
        }

        public string GetAddressLine(ContactAddress contactAddress, int addressLineNo)
        {
            if (contactAddress == null)
                throw new ArgumentNullException(nameof(contactAddress));
            if (addressLineNo < 1 || addressLineNo > 2)
                throw new ArgumentOutOfRangeException(nameof(addressLineNo));

            switch (addressLineNo)
            {
                case 1:
                    return contactAddress.Address1?.Trim() ?? string.Empty;
                case 2:
                    // The result is trimmed again so that a missing part leaves no stray space.
                    // For example, Zip "4000" with City "Springfield" gives "4000 Springfield",
                    // and a null Zip gives " Springfield", which trims to "Springfield".
                    return ($"{contactAddress.Zip?.Trim()} {contactAddress.City?.Trim()}").Trim();
                default:
                    return string.Empty;
            }
        }


        public string GetFullNameWithOrganization(Contact contact)
        {
            return BuildFullName(contact, false, true);
        }


        /// <summary>
        /// Both flags default to false, so GetFullName gets the bare name. The date of birth and
        /// the organisation are only appended when their flag is set.
        /// </summary>
        private string BuildFullName(Contact contact, bool withDob = false, bool withOrganization = false)
        {
            if (contact == null) 
                throw new ArgumentNullException(nameof(contact));

            var stringBuilderGivenNames = new StringBuilder();
            _stringBuilderService.AppendWithSeparator(stringBuilderGivenNames, " ", contact.Forename1, contact.Forename2, contact.Initial);

            var stringBuilderResult = new StringBuilder();
            stringBuilderResult.Append(contact.Surname);
            _stringBuilderService.AppendWithSeparator(stringBuilderResult, ", ", stringBuilderGivenNames.ToString());

            if (withDob)
            {
                if (contact.DateOfBirth.HasValue)
                {
                    // The short date pattern is read from the installed UI culture, while ToString
                    // applies that pattern using the current culture's formatting data. A date of
                    // birth with no value adds nothing.
                    _stringBuilderService.AppendWithSeparator(stringBuilderResult, ", ", contact.DateOfBirth.Value.ToString(System.Globalization.CultureInfo.InstalledUICulture.DateTimeFormat.ShortDatePattern));
                }
            }

            if (withOrganization && !string.IsNullOrWhiteSpace(contact.Organisation))
            {
                // The organisation is bracketed and joined with a space, so Surname "Doe" with
                // given names "Jane" and Organisation "Clinic" yields "Doe, Jane [Clinic]". Blank
                // or whitespace-only organisations are skipped.
                _stringBuilderService.AppendWithSeparator(stringBuilderResult, " ", "[" + contact.Organisation + "]");
            }
            return stringBuilderResult.ToString();
        }

    }
}
