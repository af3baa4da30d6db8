/*
 * Splits a command's payload into a numbered sequence of binary block packages that each fit a
 * requested transmission size, optionally encrypting each block first. TryCreate subtracts the
 * header size from the requested size and, when encrypting, rounds the result down to a multiple
 * of 16. It then cuts the payload into chunks of that size and hands each chunk to Create or
 * CreateEncrypted. CreateEncrypted pads a chunk with 0xFF to a multiple of 16, encrypts it with
 * the key and IV from the key service and then calls Create. As a result, each package's header,
 * size and MD5 checksum describe the bytes placed in the package.
 */
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Package;
using QuareVel.JALROVEX.Communication.Model;
using QuareVel.Encryption.Aes.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Package;

internal class BinaryBlockDataPackageFromDeviceCommandCreationService : ICreateBinaryDataPackageFromDeviceCommandService
{
    private readonly ILogger _logger;
    private readonly IProvideRijndaelEncryptionService _encryptionService;
    private readonly IProvideRijndaelEncryptionKeyService _encryptionKeyService;

    /// <inheritdoc />
    public BinaryBlockDataPackageFromDeviceCommandCreationService(
        ILogFactoryService logFactoryService,
        IProvideRijndaelEncryptionService encryptionService,
        IProvideRijndaelEncryptionKeyService encryptionKeyService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }


        _encryptionService = encryptionService ?? throw new ArgumentNullException(nameof(encryptionService));

        _encryptionKeyService = encryptionKeyService ?? throw new ArgumentNullException(nameof(encryptionKeyService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public bool TryCreate(
        string command,
        int requestedBlockSize,
        byte[] playLoad,
        bool isPayLoadEncrypted,
        out BinaryBlockDataPackage[] binaryBlockDataPackages)
    {
        var startTime = DateTime.Now;
        var totalLength = 0;
        byte[] data = new byte[] {};
        
        try
        {
            if (playLoad != null && playLoad.Any())
            {
                data = playLoad;
                totalLength = data.Length;
            }

            _logger.Debug($"Starting creation of data packages for {totalLength:N0} bytes");

            // Payload room per package is the requested size minus the header that precedes the
            // payload.
            var realBlockSize = requestedBlockSize - BinaryBlockDataPackage.TransmissionHeaderSize;

            // When that room is below the header size, the block size becomes the header size plus
            // the whole requested size instead; with a header of H and a requested size R under 2H
            // this yields H + R.
            if (realBlockSize < BinaryBlockDataPackage.TransmissionHeaderSize)
            {
                _logger.Info($"Block Size of {realBlockSize:N0} bytes of data package smaller than header size {BinaryBlockDataPackage.TransmissionHeaderSize:N0} bytes");
                realBlockSize = BinaryBlockDataPackage.TransmissionHeaderSize + requestedBlockSize;
            }

            if (isPayLoadEncrypted)
            {
                // Encrypted blocks are kept at multiples of 16 bytes, the cipher block length, so
                // the room is rounded down: 1,000 becomes 992, and anything under 16, such as 10,
                // is raised to 16 by Math.Max.
                var blockSizeModulus = realBlockSize % 16;

                if (blockSizeModulus > 0)
                {
                    var newBlockSize = Math.Max(realBlockSize - blockSizeModulus, 16);
                    _logger.Debug($"Optimized block size of {realBlockSize:N0} bytes to {newBlockSize:N0} bytes");
                    realBlockSize = newBlockSize;
                }
            }

            var totalBlocks = 0;

            if (realBlockSize > 0)
            {
                // Decimal division with ceiling gives a partial last chunk its own block: 2,500
                // bytes at 992 per block gives 3 blocks.
                totalBlocks = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(totalLength) / Convert.ToDecimal(realBlockSize)));
                _logger.Debug($"Computed total number of {totalBlocks:N0} blocks using block size of {realBlockSize:N0} bytes");
            }

            // An empty or null payload yields zero blocks at this point; raising the count to one
            // makes sure the command still becomes a single package with an empty payload.
            if (totalBlocks == 0)
            {
                totalBlocks++;
            }

            binaryBlockDataPackages = new BinaryBlockDataPackage[totalBlocks];

            for (var index = 0; index < totalBlocks; index++)
            {
                var blockData = new byte[] { };

                // The last block gets only the remainder: in the 2,500-byte example the blocks
                // carry 992, 992 and 516 bytes.
                var dataRemainingToSend = data.Length - (index * realBlockSize);
                var copyLength = dataRemainingToSend < realBlockSize ? dataRemainingToSend : realBlockSize;

                // Skipped for an empty payload, which leaves blockData as an empty array.
                if (data.Length > 0)
                {
                    blockData = new byte[copyLength];

                    Array.Copy(
                        data,
                        index * realBlockSize,
                        blockData,
                        0,
                        copyLength);
                }

                if (!isPayLoadEncrypted)
                {
                    binaryBlockDataPackages[index] = Create(
                        command,
                        index,
                        totalBlocks,
                        PackageState.PackageRequested,
                        blockData);
                }
                else
                {
                    binaryBlockDataPackages[index] = CreateEncrypted(
                        command,
                        index,
                        totalBlocks,
                        PackageState.PackageRequested,
                        blockData);
                }

                _logger.Debug($"Block {index} / {totalBlocks}: Record length {blockData.Length:N0} bytes / with block size {realBlockSize:N0} bytes created in {(DateTime.Now - startTime).TotalMilliseconds:N0} ms");
            }

            _logger.Debug($"Completed requested raw data package (payload) creation. Total length of raw data (payload) {totalLength:N0} bytes, Total Packages {totalBlocks}, Creation Time {(DateTime.Now - startTime).TotalMilliseconds} ms.");
        }
        catch (Exception e)
        {
            // Logs the failure together with the command and rethrows, so the method either
            // returns true or throws; no path here returns false.
            _logger.Error(e, "Failure while creating datapackages for {0}.", command);
            throw;
        }

        return true;
    }

    /// <summary>
    /// Builds one package header around a payload that is already in its final plain or encrypted
    /// form.
    /// </summary>
    private BinaryBlockDataPackage Create(
        string command,
        int blockNumber,
        int totalBlocks,
        PackageState status,
        byte[] payLoad)
    {
        // A null or empty command, or a block number at or beyond the total, throws; this guards
        // direct calls as well as the loop in TryCreate.
        if (string.IsNullOrEmpty(command))
        {
            throw new ArgumentNullException(nameof(command));
        }

        if (blockNumber >= totalBlocks)
        {
            throw new ArgumentOutOfRangeException(nameof(blockNumber));
        }

        var requestMessageFromHost = new BinaryBlockDataPackage();

        var tempPayLoad = payLoad ?? new byte[] { };
        requestMessageFromHost.Command = command;
        requestMessageFromHost.TransmissionHeaderSignal = 0x2468;
        // Convert.ToUInt16 throws an OverflowException for block numbers, counts or payload
        // lengths above 65,535, which surfaces through TryCreate's rethrow.
        requestMessageFromHost.BlockNumber = Convert.ToUInt16(blockNumber);
        requestMessageFromHost.TotalBlocks = Convert.ToUInt16(totalBlocks);
        requestMessageFromHost.State = status;
        requestMessageFromHost.PayLoadSize = Convert.ToUInt16(tempPayLoad.Length);
        requestMessageFromHost.PayLoad = tempPayLoad;

        // The MD5 hash is taken over the stored payload, so for encrypted packages it covers the
        // ciphertext; an empty payload leaves CheckSum unset here, and the validator skips its
        // checksum check for empty payloads.
        if (tempPayLoad.Length > 0)
        {
            var md5 = System.Security.Cryptography.MD5.Create();
            requestMessageFromHost.CheckSum = md5.ComputeHash(requestMessageFromHost.PayLoad);
        }

        return requestMessageFromHost;
    }

    private BinaryBlockDataPackage CreateEncrypted(
        string command,
        int blockNumber,
        int totalBlocks,
        PackageState status,
        byte[] payLoad)
    {
        if (string.IsNullOrEmpty(command))
        {
            throw new ArgumentNullException(nameof(command));
        }

        if (blockNumber >= totalBlocks)
        {
            throw new ArgumentOutOfRangeException(nameof(blockNumber));
        }

        byte[] encryptedPayLoad = new byte[] { };

        if (payLoad != null)
        {
            int payLoadLength = payLoad.Length;

            if (payLoadLength > 0)
            {
                int blockSizeModulo = payLoadLength % 16;

                if (blockSizeModulo > 0)
                {
                    // Pads with 0xFF bytes up to the next multiple of 16: the 516-byte last chunk
                    // has remainder 4, so 12 bytes are appended to make 528.
                    int expandByCount = 16 - blockSizeModulo;

                    var tempDataBytes = new List<byte>();
                    tempDataBytes.AddRange(payLoad);

                    var paddingBytes = Enumerable.Repeat((byte)0xFF, expandByCount);
                    tempDataBytes.AddRange(paddingBytes);

                    payLoad = tempDataBytes.ToArray();
                }

                // Key and IV are read from the key service on each call; a null or empty chunk is
                // not encrypted and reaches Create as an empty array.
                encryptedPayLoad = _encryptionService.Encrypt(payLoad, _encryptionKeyService.Iv, _encryptionKeyService.Key);
            }
        }

        // The resulting PayLoadSize is the padded, encrypted length, not the original chunk
        // length.
        var binaryBlockDataPackage = Create(command, blockNumber, totalBlocks, status, encryptedPayLoad);

        return binaryBlockDataPackage;
    }
}
