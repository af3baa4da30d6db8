/*
 * Supplies the base data set creation logic with the VistaDB data adapter creation service, which
 * is injected directly rather than resolved per data store id.
 */
using QuareVel.AdoNetCore.Contracts.Services.Adapter;
using QuareVel.AdoNetCore.Services.DataSet;
using QuareVel.AdoNetCore.VistaDb.Services.Adapter;
using QuareVel.Logger.Contracts.Services;
using System;

namespace QuareVel.AdoNetCore.VistaDb.Services.DataSet;

/// <summary>
/// Creates data sets through the VistaDB data adapter.
/// </summary>
internal class VistaDbDataSetCreationService : DataSetCreationServiceBase
{
    /// <inheritdoc/>
    protected override ICreateDataAdapterService DataAdapterCreationService { get; }

    public VistaDbDataSetCreationService(ILogFactoryService logFactoryService, VistaDbDataAdapterCreationService dataAdapterCreationService)
        : base(logFactoryService)
    {
        // A null adapter service fails construction at once instead of on first use.
        DataAdapterCreationService = dataAdapterCreationService ?? throw new ArgumentNullException(nameof(dataAdapterCreationService));
    }
}
