/*
 * Binds the generic CSV stream writer to HiTrackTest records. All writing behavior comes from
 * CsvStreamWriter<HiTrackTest>, and the constructor only passes the logging, entity-information
 * and file-system services to the base class.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Exporter;

using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.Stream;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

internal class HiTrackCsvStreamWriter : CsvStreamWriter<HiTrackTest>
{
    #region Constructor

    public HiTrackCsvStreamWriter(ILogFactoryService logFactoryService, IProvideEntityInformationService entityInformationService, IProvideFileSystemOperationsService fileSystemInformationService)
        : base(logFactoryService, entityInformationService, fileSystemInformationService)
    {
    }

    #endregion
}
