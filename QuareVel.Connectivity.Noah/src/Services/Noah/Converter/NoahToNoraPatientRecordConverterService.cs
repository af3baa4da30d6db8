/*
 * Maps a Noah patient record onto a new NoraPatientEntity. It copies the identity fields, derives
 * a PatientId from the Noah id and turns the numeric gender code into the Gender enum.
 */
using System;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter;
using QuareVel.Encryption;
using QuareVel.PatientManagement.Model;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Connectivity.Noah.Services.Noah.Converter
{
    /// <summary>
    /// Provides patient data conversion.
    /// </summary>
    /// <seealso cref="QuareVel.Connectivity.Noah.Contracts.Services.Converter.IConvertNoahPatientRecordService{T}" />
    public class NoahToNoraPatientRecordConverterService : IConvertNoahPatientRecordService<NoraPatientEntity>
    {
        #region - Implementation of IConvertNoahPatientRecordService -

        /// <summary>
        /// Converts patient data from Noah.
        /// </summary>
        /// <param name="noahPatient">The Noah patient.</param>
        /// <exception cref="System.ArgumentNullException">noahPatient</exception>
        public NoraPatientEntity ConvertPatientFromNoah(Himsa.Noah.Modules.Patient noahPatient)
        {
            // A null patient fails at once instead of producing an entity with no identity.
            if (noahPatient == null) throw new ArgumentNullException(nameof(noahPatient));

            // PatientId comes from MD5Engine applied to the Noah id formatted as text, so an id of
            // 42 is hashed as "42". NoahPatientId keeps the raw id.
            var noraPatient = new NoraPatientEntity
            {
                NoahPatientId = noahPatient.Id,
                PatientId = MD5Engine.GetMD5HashGuid($"{noahPatient.Id}"),
                PatientLastName = noahPatient.LastName,
                PatientFirstName = noahPatient.FirstName,
                PatientMiddleName = noahPatient.MiddleName,
                PatientDoB = noahPatient.BirthDate,
                SocialSecurityNumber = noahPatient.SSNumber
            };

            // Noah codes 1 and 2 map to Female and Male; 0 and any other value map to
            // NotAvailable.
            switch (noahPatient.Gender)
            {
                // Code 0 gives the same result as the default branch: Gender.Empty.
                case 0:
                    noraPatient.Gender = Gender.Empty;
                    break;
                case 1:
                    noraPatient.Gender = Gender.Female;
                    break;
                case 2:
                    noraPatient.Gender = Gender.Male;
                    break;
                // Unknown codes, such as 3, end here instead of throwing.
                default:
                    noraPatient.Gender = Gender.Empty;
                    break;
            }

            // Each call builds a new entity, and nothing is cached or shared between calls.
            return noraPatient;
        }

        #endregion
    }
}
