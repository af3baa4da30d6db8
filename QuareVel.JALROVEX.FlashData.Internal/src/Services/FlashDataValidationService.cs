/*
 * Validates the parent references among a flash data set's records and reports the outcome through
 * the event log service rather than by return value or exception. Analyze rejects null and passes
 * the data to VerifyReferenceId. VerifyReferenceId gathers every record's primary ID once, then
 * walks the records in order, skipping exempt record types. It writes exactly one error or
 * information entry for each remaining record.
 */
namespace QuareVel.JALROVEX.FlashData.Internal.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JALROVEX.FlashData.Internal.Contracts.Model;
    using JALROVEX.FlashData.Internal.Contracts.Services;
    using EventLogManagement.Contracts.Services;
    using EventLogManagement.Model;
    using Infrastructure.Annotations;

    /// <summary>
    /// Checks that each record's reference ID points to an existing record's primary ID and writes
    /// one event log entry per checked record.
    /// </summary>
    internal class FlashDataValidationService : IFlashDataValidationService
    {
        /// <summary>
        /// The only place the check's results go; the class keeps no other state between calls.
        /// </summary>
        private readonly IProvideEventLogService _eventLogService;

        public FlashDataValidationService([NotNull]IProvideEventLogService eventLogService)
        {
            if (eventLogService == null)
            {
                throw new ArgumentNullException(nameof(eventLogService));
            }

            this._eventLogService = eventLogService;
        }

        /// <summary>
        /// Bad references are logged, not thrown, so a caller learns whether the data passed only
        /// by inspecting the event log.
        /// </summary>
        public void Analyze(IFlashData flashData)
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }

            this.VerifyReferenceId(flashData);
        }

        private void VerifyReferenceId([NotNull]IFlashData flashData)
        {
            if (flashData == null)
            {
                throw new ArgumentNullException(nameof(flashData));
            }

            // The records are enumerated twice, here and for the ID list, before the loop runs.
            var dfr = flashData.FlashDataRecords.ToList();
            // Built from all records, so a record may also satisfy the check by referring to
            // itself.
            var primaryRecordIds = flashData.FlashDataRecords.Select(f => f.PrimaryRecordId).ToList();

            // Record types that are never checked for a parent reference.
            var exceptions = new List<ushort>
                                 {
                                     (ushort)0x7100,
                                     (ushort)0xA100,
                                     (ushort)0xA060,
                                     (ushort)0xD000,
                                     (ushort)0x7700,
                                     (ushort)0xA050,
                                     (ushort)0x5001,
                                     (ushort)0x7400,
                                     (ushort)0x7800,
                                     (ushort)0x7900
                                 };

            // Example: X (non-exempt, ReferenceId null), Y (ReferenceId equal to X's
            // PrimaryRecordId) and Z (ReferenceId matching no PrimaryRecordId) give a
            // missing-reference error, an information entry and an invalid-reference error, in
            // that order.
            foreach (var flashDataRecord in dfr)
            {
                // Exempt records produce no log entry of any kind, not even an information one.
                if (exceptions.Contains(flashDataRecord.RecordIdentifier))
                {
                    continue;
                }

                // A missing or empty reference is reported separately from one that points to no
                // existing record.
                if ((!flashDataRecord.ReferenceId.HasValue) || (flashDataRecord.ReferenceId == Guid.Empty))
                {
                    this._eventLogService.AddError(PredefinedEventLogMessageType.FlashDataRecordMissingReferenceIdError, new[] { $"Record Type: {flashDataRecord.RecordIdentifier}", $"Record ID: {flashDataRecord.PrimaryRecordId}", "Reference ID: MISSING" });
                    continue;
                }

                // Duplicate primary IDs make no difference, since only presence is tested; each
                // lookup scans the whole list.
                if (!primaryRecordIds.Contains(flashDataRecord.ReferenceId))
                {
                    this._eventLogService.AddError(PredefinedEventLogMessageType.FlashDataRecordInvalidReferenceIdError, new[] { $"Record Type: {flashDataRecord.RecordIdentifier}", $"Record ID: {flashDataRecord.PrimaryRecordId}", $"Reference ID: {flashDataRecord.ReferenceId}" });
                    continue;
                }

                // Reached only when the reference is non-empty and matches some primary ID; this
                // is the one path logged as information rather than an error.
                this._eventLogService.AddInformation(PredefinedEventLogMessageType.FlashDataRecordInvalidReferenceIdGood, new[] { $"Record Type: {flashDataRecord.RecordIdentifier}", $"Record ID: {flashDataRecord.PrimaryRecordId}", $"Reference ID: {flashDataRecord.ReferenceId}" });
            }
        }
    }
}
