/*
 * Supplies a pick list of text values keyed by integer.
 */
using System.Collections.Generic;

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Configuration;

public interface IProvideHiTrackPickListConfigurationService
{
    Dictionary<int, string> GetPickList();
}
