/*
 * Joins the raw bytes of every record in a flash data set into one contiguous image. Records are
 * sorted by record identifier and encoded one at a time by the record creation service, each
 * marked with the valid record state. A record that fails is logged and skipped, and the whole
 * result is then reported as failed. The result is also rejected if it grows beyond the fixed
 * flash size limit.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using QuareVel.Logger.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.RawData;


namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.RawData;

internal class InstrumentRawDataCreationService : ICreateInstrumentRawDataService
{
    private readonly ILogger _logger;
    private readonly ICreateInstrumentRawDataRecordService _instrumentRawDataRecordCreationService;
    private readonly IProvideHexDumpService _hexDumpService;

    /// <summary>
    /// Maximum flash size in bytes
    /// </summary>
    private const ulong MaxFlashSizeInBytes = 0x200000UL;

    /// <summary>
    /// The logger is created only after its factory has been checked, because it is obtained from
    /// that factory rather than injected.
    /// </summary>
    public InstrumentRawDataCreationService(ILogFactoryService logFactoryService, ICreateInstrumentRawDataRecordService instrumentRawDataRecordCreationService, IProvideHexDumpService hexDumpService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _instrumentRawDataRecordCreationService = instrumentRawDataRecordCreationService ?? throw new ArgumentNullException(nameof(instrumentRawDataRecordCreationService));
        _hexDumpService = hexDumpService ?? throw new ArgumentNullException(nameof(hexDumpService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Returns true with an empty array when there are no records. Otherwise it returns false on
    /// any record failure or when the image exceeds the flash size, but rawData still receives the
    /// bytes built so far in both failure cases.
    /// </summary>
    public bool TryCreateRawData(IFlashData flashData, out byte[] rawData)
    {
        if (flashData == null)
        {
            throw new ArgumentNullException(nameof(flashData));
        }

        if (!flashData.FlashDataRecords.Any())
        {
            rawData = [];
            return true;
        }

        // The records are written in ascending identifier order. LINQ OrderBy is stable, so
        // records that share an identifier keep their original relative order.
        var records = flashData.FlashDataRecords.OrderBy(fdr => fdr.RecordIdentifier).ToList();
        var rawDataRecordList = new List<byte>();
        var hasErrors = false;

        foreach (var fdr in records)
        {
            if (fdr == null)
            {
                continue;
            }

            // Passing true writes every record with the valid record state. A successful call that
            // yields null is treated as a failure as well.
            if (_instrumentRawDataRecordCreationService.TryCreate(fdr, out var flashRecordRawData, true) && flashRecordRawData != null)
            {
                rawDataRecordList.AddRange(flashRecordRawData);
            }
            else
            {
                // The loop carries on after a failure, so every failing record gets its own log
                // entry rather than only the first.
                _logger.Error($"Failure while creating raw data for record with identifier \"{_hexDumpService.GetHexDump(fdr.RecordIdentifier)}\".");

                hasErrors = true;
            }
        }

        rawData = rawDataRecordList.ToArray();

        // The error check runs before the size check, so an image that is both incomplete and
        // oversized is reported only as a failure.
        if (hasErrors)
        {
            return false;
        }

        // 0x200000 is 2,097,152 bytes, which fits in an int, so the cast is lossless.
        if (rawData.Length > (int)MaxFlashSizeInBytes)
        {
            return false;
        }

        return true;
    }
}
