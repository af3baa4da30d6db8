/*
 * Imports patients from a file, given string-keyed lookups for pediatricians, audiologists,
 * nursery types, race types and hospitals.
 */
#region Using Directives

using System.Collections.Generic;

using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.FacilityManagement.Model;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;

internal interface IImportHiTrackPatientsService
{
    /// <summary>
    /// Only a bool comes back; every lookup is passed as a read-only dictionary view.
    /// </summary>
    bool ImportPatients(string fileName, IReadOnlyDictionary<string, ContactStuff> pediatricians, IReadOnlyDictionary<string, ContactStuff> audiologists, IReadOnlyDictionary<string, NurseryType> nurseryTypes, IReadOnlyDictionary<string, RaceType> raceTypes, IReadOnlyDictionary<string, Facility> hospitals, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService);
}
