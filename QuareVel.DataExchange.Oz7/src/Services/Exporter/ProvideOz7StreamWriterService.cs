/*
 * Supplies writers for Oz7 records: each ProvideWriter call returns a new binary entity writer
 * built from the stored logging, entity information and file system services. The caller owns the
 * returned writer and sets its file name, opens, writes, closes and disposes it.
 */
using System.Text;
using QuareVel.DataExchange.Contracts.Services.EntityInfo;
using QuareVel.DataExchange.Contracts.Services.Stream;
using QuareVel.DataExchange.Oz7.Model;
using QuareVel.DataExchange.Stream;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataExchange.Oz7.Services.Exporter;

internal class ProvideOz7StreamWriterService : IProvideBinaryEntityWriterService<Oz7Record>
{
   private readonly ILogFactoryService _logFactoryService;
   private readonly IProvideEntityInformationService _entityInformationService;
   private readonly IProvideFileSystemOperationsService _fileSystemInformationService;

   public ProvideOz7StreamWriterService(
      ILogFactoryService logFactoryService,
      IProvideEntityInformationService entityInformationService,
      IProvideFileSystemOperationsService fileSystemInformationService)
   {
      _logFactoryService = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
      _entityInformationService = entityInformationService ?? throw new ArgumentNullException(nameof(entityInformationService));
      _fileSystemInformationService = fileSystemInformationService ?? throw new ArgumentNullException(nameof(fileSystemInformationService));
   }

   /// <summary>
   /// The object initializer sets the options on each new writer, so every writer is created with
   /// ASCII as its encoding.
   /// </summary>
   public IEntityStreamWriter<Oz7Record> ProvideWriter() => new BinaryEntityWriter<Oz7Record>(_logFactoryService, _entityInformationService, _fileSystemInformationService)
   {
      Options =
      {
         Encoding = Encoding.ASCII
      }
   };
}
