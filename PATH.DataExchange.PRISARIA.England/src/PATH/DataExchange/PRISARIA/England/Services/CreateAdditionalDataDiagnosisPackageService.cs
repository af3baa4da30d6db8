/*
 * Packs named text parts into one zip archive for a diagnosis package. Create encodes each usable
 * value as UTF-8 under its key and passes the resulting map to the zip archive service. It returns
 * the archive bytes paired with the DataContentZipArchive signature, which labels their content.
 */
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace PATH.DataExchange.PRISARIA.England.Services
{
    internal class CreateAdditionalDataDiagnosisPackageService : PATH.DataExchange.PRISARIA.England.Contracts.Services.ICreateAdditionalDataDiagnosisPackageService
    {
        private ICreateEaOZipArchiveService _zipArchiveService;
        private readonly ILogger _logger;

        public CreateAdditionalDataDiagnosisPackageService(ILogFactoryService logFactoryService, ICreateEaOZipArchiveService zipArchiveService)
        {
            _zipArchiveService = zipArchiveService;
            _logger = logFactoryService.Create(Model.Constants.LoggerName);
        }

        public (Guid, byte[]) Create(Dictionary<string, string> contentElements)
        {
            if (contentElements == null)
            {
                throw new ArgumentNullException(nameof(contentElements));
            }

            try
            {
                Dictionary<string, byte[]> contentItems = new Dictionary<string, byte[]>();
                foreach (var contentElement in contentElements)
                {
                    // Any pair whose key or value is null, empty or whitespace is skipped, so
                    // {"a":"x","b":" "} yields an archive with only entry a. Add never meets a
                    // duplicate key because the source dictionary's keys are already unique.
                    if (string.IsNullOrWhiteSpace(contentElement.Key) || string.IsNullOrWhiteSpace(contentElement.Value))
                    {
                        continue;
                    }

                    var rawData = Encoding.UTF8.GetBytes(contentElement.Value); 
                    contentItems.Add(contentElement.Key, rawData);
                }

                // .Result blocks until the archive is built. A failure arrives wrapped in an
                // AggregateException, which the catch block logs and rethrows as is.
                var zipData = _zipArchiveService.GetAsync(contentItems, null, CancellationToken.None).Result;
                return (QuareVel.Signatures.DataContentZipArchive, zipData);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while creating addtional data.");
                throw;
            }
        }
    }
}
