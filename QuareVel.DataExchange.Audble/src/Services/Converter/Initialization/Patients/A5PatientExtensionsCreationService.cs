/*
 * Builds a blank A5 patient extension with version 1, a newly generated identifier, empty user
 * texts and default user dates.
 */
using QuareVel.DataExchange.Audble.Contracts.Services.Initialization;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Services.Converter.Initialization.Patients
{
    internal class A5PatientExtensionsCreationService : ICreateA5PatientExtension
    {
        public A5PatientExtensionType Create()
        {
            // Guid.NewGuid runs on each Create, so every returned object gets its own UniqueId,
            // and the strings are empty rather than null.
            return new A5PatientExtensionType
            {
                version = 1,
                UniqueId = $"{Guid.NewGuid()}",
                UserText1 = string.Empty,
                UserText2 = string.Empty,
                UserText3 = string.Empty,
                UserText4 = string.Empty,
                UserText5 = string.Empty,
                UserDate1 = default,
                UserDate2 = default,
                UserDate3 = default,
                UserDate4 = default,
                UserDate5 = default
            };
        }
    }
}
