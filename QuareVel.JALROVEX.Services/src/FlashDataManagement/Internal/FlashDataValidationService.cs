/*
 * Checks cross-record references in loaded flash data and only logs what it finds. Analyze runs
 * VerifyReferenceId, which compares each record's ReferenceId with the PrimaryRecordId values of
 * all records in the same flash data and logs an error for a missing or unmatched reference; apart
 * from the null check nothing is thrown or returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.Logger.Contracts;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal
{
    internal class FlashDataValidationService : IFlashDataValidationService
    {
        #region Fields

        private readonly ILogger _logger;

        #endregion

        #region Constructors

        public FlashDataValidationService(ILogFactoryService logFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        public void Analyze(IFlashData flashData)
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }

            VerifyReferenceId(flashData);
        }

        private void VerifyReferenceId(IFlashData flashData)
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }

            List<IFlashDataRecord> flashDataRecords = flashData.FlashDataRecords.ToList();
            // The primary IDs a reference may point to are taken from every record, including
            // those exempt from the check below.
            List<Guid?> records = flashData.FlashDataRecords.Select(f => f.PrimaryRecordId).ToList();

            // Records of these record types are exempt from the reference check and skipped.
            List<ushort> referenceIdMandatory = new List<ushort>
            {
                0x7100,
                0xA100,
                0xA060,
                0xD000,
                0x7700,
                0xA050,
                0x5001,
                0x7400,
                0x7800,
                0x7900
            };

            foreach (IFlashDataRecord flashDataRecord in flashDataRecords)
            {
                if (flashDataRecord == null || referenceIdMandatory.Contains(flashDataRecord.RecordIdentifier))
                {
                    continue;
                }

                // A null or empty Guid counts as missing; such a record is logged once here and
                // not reported again as unmatched.
                if (flashDataRecord.ReferenceId == null || flashDataRecord.ReferenceId == Guid.Empty)
                {
                    _logger.Error($"Flash data - missing reference ID: Record Type: 0x{flashDataRecord.RecordIdentifier:X4}, Record ID: \"{flashDataRecord.PrimaryRecordId}\", Reference ID: MISSING");
                    continue;
                }

                // A reference matching no record's primary ID in this flash data is logged as
                // invalid, but the record stays in place.
                if (!records.Contains(flashDataRecord.ReferenceId))
                {
                    _logger.Error($"Flash data - invalid reference ID: Record Type: 0x{flashDataRecord.RecordIdentifier:X4}, Record ID: \"{flashDataRecord.PrimaryRecordId}\", Reference ID: \"{flashDataRecord.ReferenceId}\"");
                }
            }
        }

        #endregion
    }
}
