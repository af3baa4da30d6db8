/*
 * Converts gender between the patient model and the exchange GenderType. Outbound conversion uses
 * a four-entry map and falls back to the Empty pair. Inbound conversion reads the Value alone,
 * through a switch that handles three exchange values. The two directions are not symmetric, so a
 * value sent out may not read back as the same model value.
 */
using System.Collections.Generic;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;
using pathmanagementmodel = QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.Audble.Services.Converter
{
    internal class AudbleGenderValueConverterService : IConvertAudbleGenderValueService
    {
        private readonly Dictionary<pathmanagementmodel.Gender, (GenderId genderId, GenderValue genderValue)> _pathToAudble = new Dictionary<pathmanagementmodel.Gender, (GenderId genderId, GenderValue genderValue)>
        {
            {
                pathmanagementmodel.Gender.Empty,
                (GenderId.Item230, GenderValue.Empty)
            },
            {
                pathmanagementmodel.Gender.Female,
                (GenderId.Item232, GenderValue.Female)
            },
            {
                pathmanagementmodel.Gender.Male,
                (GenderId.Item233, GenderValue.Male)
            },
            {
                // Indeterminate maps outbound to the exchange Unknown value, but inbound Unknown is not
                // mapped back, so Indeterminate does not survive a round trip.
                pathmanagementmodel.Gender.Indeterminate,
                (GenderId.Item231, GenderValue.Unknown)
            }
        };

        /// <summary>
        /// The null-conditional makes a null GenderType yield false with a null gender instead of
        /// throwing, unlike the consent and NICU inbound conversions. Unknown, and any other
        /// unlisted Value, falls to the default arm.
        /// </summary>
        public (bool, pathmanagementmodel.Gender?) TryConvert(GenderType audbleGender)
        {
            return audbleGender?.Value switch
            {
                GenderValue.Female => (true, pathmanagementmodel.Gender.Female),
                GenderValue.Male => (true, pathmanagementmodel.Gender.Male),
                GenderValue.Empty => (true, pathmanagementmodel.Gender.Empty),
                _ => (false, null),
            };
        }


        public (bool, GenderType) TryConvertToAudble(pathmanagementmodel.Gender? pathGender)
        {
            // Fallback is the Empty pair, read from the map, so that entry must remain.
            var audbleGender = new GenderType
            {
                id = _pathToAudble[pathmanagementmodel.Gender.Empty].genderId,
                Value = _pathToAudble[pathmanagementmodel.Gender.Empty].genderValue
            };

            // A null gender returns false with the Empty pair, the same as a gender value that is
            // not in the map.
            if (!pathGender.HasValue || !_pathToAudble.ContainsKey(pathGender.Value))
            {
                return (false, audbleGender);
            }

            // Male, for example, becomes Item233 with Male and a true flag.
            audbleGender.id = _pathToAudble[pathGender.Value].genderId;
            audbleGender.Value = _pathToAudble[pathGender.Value].genderValue;

            return (true, audbleGender);
        }
    }
}
