/*
 * Builds a new HiTrackCsvStreamWriter on each ProvideWriter call and gives every writer the same
 * three injected services. The factory holds services rather than a writer, so each caller gets
 * its own writer instance. The constructor rejects null for any of the three, so ProvideWriter
 * never creates a writer with a missing dependency.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Exporter;

using System;

using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.Contracts.Services.Stream;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.Stream;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

internal class ProvideHiTrackCsvStreamWriterService : IProvideCsvStreamWriterService<HiTrackTest>
{
    #region Fields

    private readonly ILogFactoryService _logFactoryService;

    private readonly IProvideEntityInformationService _entityInformationService;

    private readonly IProvideFileSystemOperationsService _fileSystemInformationService;

    #endregion

    #region Constructor

    public ProvideHiTrackCsvStreamWriterService(ILogFactoryService logFactoryService, IProvideEntityInformationService entityInformationService, IProvideFileSystemOperationsService fileSystemInformationService)
    {
        _logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
        _entityInformationService = entityInformationService ?? throw new ArgumentNullException(nameof(entityInformationService));
        _fileSystemInformationService = fileSystemInformationService ?? throw new ArgumentNullException(nameof(fileSystemInformationService));
    }

    #endregion

    public ICsvStreamWriter<HiTrackTest> ProvideWriter()
    {
        // A new instance is created on every call and not kept here, so the caller holds the only
        // reference to it.
        return new HiTrackCsvStreamWriter(_logFactoryService, _entityInformationService, _fileSystemInformationService);
    }
}
