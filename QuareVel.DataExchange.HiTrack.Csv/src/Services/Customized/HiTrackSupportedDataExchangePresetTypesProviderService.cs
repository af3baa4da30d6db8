/*
 * Declares which data-exchange preset types this module supports: HiTrack CSV and one further
 * signature.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Customized;

using System;
using System.Collections.Generic;

using QuareVel.DataExchangeManagement.Services;

internal class HiTrackSupportedDataExchangePresetTypesProviderService : IProvideSupportedDataExchangePresetTypesService
{
    #region Fields

    /// <summary>
    /// Built once per instance; Get returns the same collection on each call.
    /// </summary>
    private readonly IEnumerable<Guid> _supportedTypes = [Signatures.DataExchangeHiTrackCsv, Signatures.DataExchangeAnnaXimple];

    #endregion

    #region Methods


    public IEnumerable<Guid> Get()
    {
        return _supportedTypes;
    }

    #endregion
}
