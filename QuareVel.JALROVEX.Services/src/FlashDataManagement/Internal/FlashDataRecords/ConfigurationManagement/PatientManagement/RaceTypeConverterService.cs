/*
 * Turns patient race types into flash records, in ascending order of their order numbers. Null
 * entries are skipped. Each remaining race type contributes its id as the primary record id and
 * its name as Localization01.
 */
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;
using QuareVel.PatientManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using RaceTypeFlashRecord = QuareVel.JALROVEX.Model.FlashDataRecords.RaceTypeManagement.RaceTypeFlashRecord;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement
{
    internal class RaceTypeConverterService : IConvertRaceTypeService
    {
        ///<inheritdoc cref="IConvertRaceTypeService"/>
        public IEnumerable<RaceTypeFlashRecord> Convert(IEnumerable<RaceType> raceTypes, IEnumerable<string> deviceLocalizationInformation)
        {
            if (raceTypes == null)
            {
                // A null input is rejected, whereas an empty sequence gives an empty result.
                throw new ArgumentNullException(nameof(raceTypes));
            }

            // OrderBy is stable, so race types with equal order numbers keep their input order in
            // the output.
            var orderedRaceTypes = raceTypes.OrderBy(rt => rt.OrderNumber).ToList();

            var raceTypeFlashRecords = new List<RaceTypeFlashRecord>();
            foreach (var raceType in orderedRaceTypes)
            {
                if (raceType == null)
                {
                    continue;
                }

                // The name is copied as given into Localization01, and no other localization field
                // is set.
                var flashRecord = new RaceTypeFlashRecord
                {
                    PrimaryRecordId = raceType.Id,
                    Localization01 = raceType.Name
                };

                raceTypeFlashRecords.Add(flashRecord);
            }

            return raceTypeFlashRecords;
        }
    }
}
