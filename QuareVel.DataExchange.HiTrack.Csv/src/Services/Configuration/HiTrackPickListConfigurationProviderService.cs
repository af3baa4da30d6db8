/*
 * Maps bit-flag values to the display names of the HiTrack pick lists. Each key is a single power
 * of two, so several lists can be combined into one mask.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Configuration;

using System.Collections.Generic;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Configuration;


internal class HiTrackPickListConfigurationProviderService : IProvideHiTrackPickListConfigurationService
{
    #region Methods

    public Dictionary<int, string> GetPickList()
    {
        // A new dictionary is built on each call. Bit 0 (value 1) is not used, and Patients comes
        // first although it has the highest bit, 128.
        Dictionary<int, string> pickList = new()
        {
            {128, "Patients" }, // Bit 7
            {2, "Pediatricians / Physicians" }, // Bit 1
            {4, "Audiologists" }, // Bit 2
            {8, "Screeners / Users" }, // Bit 3
            {16, "Nursery Types" }, // Bit 4
            {32, "Race Types" }, //bit 5
            {64, "Hospitals / Facilities" }, // Bit 6
        };

        return pickList;
    }

    #endregion
}
