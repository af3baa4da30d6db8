/*
 * Builds a blank ABaer patient model with version 1, a newly generated identifier, empty strings
 * for every text field, a default UserDate and UserLogical set to false.
 */
using QuareVel.DataExchange.Audble.Contracts.Services.Initialization;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Services.Converter.Initialization.Patients
{
    internal class ABaerPatientModelTypeCreationService : ICreateABaerPatientModelType
    {
        public ABaer_PatientModelType Create()
        {
            // Height, Weight and UserNumber are held as strings, so they start empty rather than
            // at zero; UniqueId is the new Guid's standard text form, different on each call.
            return new ABaer_PatientModelType
            {
                version = 1,
                UniqueId = $"{Guid.NewGuid()}",
                Height = string.Empty,
                Weight = string.Empty,
                Handedness = string.Empty,
                History = string.Empty,
                UserNumber = string.Empty,
                UserDate = default,
                UserLogical = false,
                UserMemo = string.Empty,
                UserText1 = string.Empty,
                UserText2 = string.Empty,
                UserText3 = string.Empty,
                Status = string.Empty,
                RiskFactors = string.Empty,
                MemoCombo1 = string.Empty,
                MemoCombo2 = string.Empty,
                TextCombo1 = string.Empty,
                TextCombo2 = string.Empty
            };
        }
    }
}
