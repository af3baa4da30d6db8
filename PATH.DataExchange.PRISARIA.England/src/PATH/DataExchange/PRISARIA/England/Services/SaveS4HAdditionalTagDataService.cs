/*
 * Saves the extended data of S4H transfer-information tag data to a file. Any other
 * additional-data type is ignored without error. The byte payload is deserialized from JSON into
 * S4HAdditionalTransferInformation, and its ExtendedData bytes are written to fileName. Save and
 * SaveAsync follow the same steps and differ only in the write call. Any failure after the type
 * check is logged with the tag id and data type, then rethrown.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.TagManagement.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Model.Internals;
using PATH.DataExchange.PRISARIA.England.Model;
using QuareVel.Serialization.Json.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Services
{
    internal class SaveS4HAdditionalTagDataService : ISaveAdditionalTagDataService
    {
        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;
        private IProvideJsonDeserializationService<byte[]> jsonDeserializationService;

        public SaveS4HAdditionalTagDataService(QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService, IProvideJsonDeserializationService<byte[]> jsonDeserializationService)
        {
            this._logger = logFactoryService.Create(Constants.LoggerName);
            this.jsonDeserializationService = jsonDeserializationService;
        }

        #region ISaveAdditionalTagDataService Members

        public void Save(Guid tagId, Guid additionalTagDataType, byte[] additionalData, string fileName)
        {
            // The null check comes before the type check. Null data throws even for types this
            // service would otherwise ignore.
            if (additionalData == null)
            {
                throw new ArgumentNullException(nameof(additionalData));
            }

            if (additionalTagDataType != S4HSignatures.S4HAdditionalTransferInformationTagDataType)
            {
                return;
            }

            try
            {
                // The `is { }` pattern skips writing, with no error, when the deserializer returns
                // null.
                if (jsonDeserializationService.Deserialize<S4HAdditionalTransferInformation>(additionalData) is { } additionalTransferInformation)
                {
                    // An empty or null fileName, or null ExtendedData, also results in no write
                    // and no error.
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        if (additionalTransferInformation.ExtendedData != null)
                        {
                            // WriteAllBytes creates the file or overwrites an existing one.
                            File.WriteAllBytes(fileName, additionalTransferInformation.ExtendedData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error(ex, "Failure while saving additional tag data for tag {TagId} with type {AdditionalTagDataType}", tagId, additionalTagDataType);
                // `throw;` rethrows the original exception with its stack trace after logging it.
                throw;
            }
        }

        public async Task SaveAsync(Guid tagId, Guid additionalTagDataType, byte[] additionalData, string fileName, CancellationToken cancellationToken)
        {
            if (additionalData == null)
            {
                throw new ArgumentNullException(nameof(additionalData));
            }

            if (additionalTagDataType != S4HSignatures.S4HAdditionalTransferInformationTagDataType)
            {
                return;
            }

            try
            {
                if (jsonDeserializationService.Deserialize<S4HAdditionalTransferInformation>(additionalData) is { } additionalTransferInformation)
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        if (additionalTransferInformation.ExtendedData != null)
                        {
                            // The cancellation token is passed to the write. A cancellation
                            // exception is caught, logged and rethrown like any other failure.
                            await File.WriteAllBytesAsync(fileName, additionalTransferInformation.ExtendedData, cancellationToken);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error(ex, "Failure while saving additional tag data for tag {TagId} with type {AdditionalTagDataType}", tagId, additionalTagDataType);
                throw;
            }
        }

        #endregion
    }
}
