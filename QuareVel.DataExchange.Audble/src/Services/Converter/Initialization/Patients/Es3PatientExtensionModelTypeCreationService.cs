/*
 * Builds a blank ES3 patient extension with version 1, a new identifier, off the worklist, not
 * read-only, PatientKey 0 and empty custom fields.
 */
using QuareVel.DataExchange.Audble.Contracts.Services.Initialization;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Services.Converter.Initialization.Patients
{
    internal class Es3PatientExtensionModelTypeCreationService : ICreateEs3PatientExtensionModelType
    {
        public ES3_PatientExtensionModelType Create()
        {
            // LastModifiedByUser is empty and LastModifiedDate holds its type's default, so the
            // object carries no modification record until a caller sets them.
            return new ES3_PatientExtensionModelType
            {
                version = 1,
                UniqueId = $"{Guid.NewGuid()}",
                OnWorklist = false,
                PatientKey = 0,
                CustomField1 = string.Empty,
                CustomField2 = string.Empty,
                CustomField3 = string.Empty,
                CustomField4 = string.Empty,
                ReadOnly = false,
                LastModifiedByUser = string.Empty,
                LastModifiedDate = default
            };
        }
    }
}
