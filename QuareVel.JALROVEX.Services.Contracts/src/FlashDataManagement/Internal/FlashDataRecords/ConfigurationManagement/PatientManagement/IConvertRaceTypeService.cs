/*
 * Contract that turns race types into race type flash records, with a sequence of device
 * localization strings passed as a second input.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.RaceTypeManagement;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;

public interface IConvertRaceTypeService
{
    IEnumerable<RaceTypeFlashRecord> Convert(IEnumerable<RaceType> raceTypes, IEnumerable<string> deviceLocalizationInformation);
}
