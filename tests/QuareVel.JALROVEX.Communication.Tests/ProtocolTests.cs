/*
 * Wires the block protocol services into a container the way the application does, then checks
 * packaging, validation, encryption, command execution and listening over the `DeviceDouble`
 * channel. Package tests turn a payload into blocks, serialize each block to raw bytes, optionally
 * corrupt them, parse them back and validate them against a command. Execution tests plug a
 * `DeviceDouble` into the execution service as its channel and assert the command's final state
 * and the number of writes. Each test gets its own container and temporary log folder, and both
 * are removed in `Dispose`.
 */
using QuareVel.Encryption.Aes.Contracts.Services;
using QuareVel.Encryption.Aes.Rijndael;
using QuareVel.Extensions;
using QuareVel.FlashDataManagement.Services.ValueConverter;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Communication;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.Validation;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Converter;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Package;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Validation;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.Logger.Log4Net;
using QuareVel.Timer;

namespace QuareVel.JALROVEX.Communication.Tests;

/// <summary>
/// The block protocol the device jobs rest on, joined as AppBootstrap joins it, without a device.
/// </summary>
public sealed class ProtocolTests : IDisposable
{
    /// <summary>
    /// A folder named by a fresh GUID, so every test instance has its own log folder.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "qv-com-" + Guid.NewGuid().ToString("N"));
    private readonly ITypeResolverService _resolver;

    /// <summary>
    /// Builds the container the way the application does: infrastructure first, then the two value
    /// converters the communication services depend on, then the communication registrations.
    /// </summary>
    public ProtocolTests()
    {
        Directory.CreateDirectory(_folder);
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        // The container registers itself as `ITypeRegistrationService`, so services asking for
        // that interface get this same instance.
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Guid.NewGuid(), Path.Combine(_folder, "AppLogFile"));
        DependencyRegistrationEncryptionAesRijndael.RegisterServices(typeManagementService);
        DependencyRegistrationExtensions.RegisterServices(typeManagementService);
        DependencyRegistrationTimer.RegisterServices(typeManagementService);
        // The program registers these through the kernel's registration.
        typeManagementService.TryRegisterTypeAsLifetimeScope<IConvertFlashToPcDataValueService, FlashToPcDataValueConverterService>();
        typeManagementService.TryRegisterTypeAsLifetimeScope<IConvertPcToFlashDataValueService, PcToFlashDataValueConverterService>();
        DependencyRegistrationsAsagCommunication.RegisterServices(typeManagementService);
        // After `RegistrationComplete` no more types are registered; every resolve in the tests
        // goes through this resolver.
        _resolver = typeManagementService.RegistrationComplete();
    }

    public void Dispose()
    {
        // The resolver is disposed first, so the logger it built lets go of its files before the
        // folder is deleted.
        _resolver.Dispose();
        Directory.Delete(_folder, true);
    }

    /// <summary>
    /// Splits the payload into blocks using the command's block size, and encrypts it when the
    /// command says so. A failed split fails the test.
    /// </summary>
    private BinaryBlockDataPackage[] CreatePackages(DeviceCommand command, byte[] payLoad)
    {
        Assert.True(_resolver.Resolve<ICreateBinaryDataPackageFromDeviceCommandService>()
            .TryCreate(command.ExecutionCommand, command.BlockSize, payLoad, command.IsPayLoadEncrypted, out var packages));
        return packages;
    }

    /// <summary>
    /// Serializes a package to raw bytes and parses them back. `corrupt` edits the byte array in
    /// place between the two steps, so the parse sees the damaged bytes.
    /// </summary>
    private BinaryBlockDataPackage SendAndReceive(BinaryBlockDataPackage package, Action<byte[]>? corrupt = null)
    {
        var rawData = _resolver.Resolve<ICreateCommunicationRawDataService>().Create(package);
        corrupt?.Invoke(rawData);
        // Parsing must succeed even for damaged bytes; checksum and length errors are left to the
        // validation service.
        Assert.True(_resolver.Resolve<ICreateBinaryBlockDataPackageService>().TryCreate(rawData, out var received));
        return received;
    }

    [Fact]
    public void CommandBlocksSurviveTheWireAndValidate()
    {
        // `BlockSize` is set on the command object itself before it is split.
        var command = DeviceCommands.AppendToInstrumentFlash;
        command.BlockSize = 100;
        var payLoad = Enumerable.Range(0, 150).Select(i => (byte)i).ToArray();

        var packages = CreatePackages(command, payLoad);

        // With 150 payload bytes and a block size of 100, the split yields three packages, a count
        // fixed by the service's split rule.
        Assert.Equal(3, packages.Length);
        var received = packages.Select(package => SendAndReceive(package)).ToArray();
        // The payloads joined in order give back the original 150 bytes exactly, so unencrypted
        // blocks carry no padding.
        Assert.Equal(payLoad, received.SelectMany(package => package.PayLoad));
        Assert.All(received, package => Assert.Equal(DataPackageValidationResult.Valid,
            _resolver.Resolve<IBinaryBlockDataPackageValidateService>().Validate(command, package)));
        // Block numbers start at 0 and rise by one per block.
        Assert.Equal(new ushort[] { 0, 1, 2 }, received.Select(package => package.BlockNumber));
    }

    [Fact]
    public void ACorruptedPayloadByteFailsTheChecksum()
    {
        var command = DeviceCommands.SetDateTime;
        var package = CreatePackages(command, new byte[] { 1, 2, 3, 4 }).Single();

        // The byte two places past the transmission header is flipped with XOR 0xFF, which changes
        // every bit, so the byte always differs from the original.
        var received = SendAndReceive(package, rawData => rawData[BinaryBlockDataPackage.TransmissionHeaderSize + 2] ^= 0xFF);

        Assert.Equal(DataPackageValidationResult.ChecksumMismatch,
            _resolver.Resolve<IBinaryBlockDataPackageValidateService>().Validate(command, received));
    }

    [Fact]
    public void APackageCutShortOrForAnotherCommandIsNotValid()
    {
        var package = CreatePackages(DeviceCommands.SetDateTime, new byte[] { 1, 2, 3, 4 }).Single();
        var rawData = _resolver.Resolve<ICreateCommunicationRawDataService>().Create(package);
        var validation = _resolver.Resolve<IBinaryBlockDataPackageValidateService>();

        // Dropping the last byte still parses, but validation reports that data is missing.
        Assert.True(_resolver.Resolve<ICreateBinaryBlockDataPackageService>().TryCreate(rawData.Take(rawData.Length - 1).ToArray(), out var cutShort));
        Assert.Equal(DataPackageValidationResult.NotEnoughData, validation.Validate(DeviceCommands.SetDateTime, cutShort));
        // An intact package checked against a different command is invalid, so validation compares
        // the command as well as the checksum.
        Assert.Equal(DataPackageValidationResult.InvalidData, validation.Validate(DeviceCommands.Reboot, SendAndReceive(package)));
    }

    [Fact]
    public void AnEncryptedPayloadDecryptsWithTheRegisteredKey()
    {
        var command = DeviceCommands.AppendToInstrumentFlashEncrypted;
        var payLoad = Enumerable.Range(0, 20).Select(i => (byte)i).ToArray();

        var received = SendAndReceive(CreatePackages(command, payLoad).Single());

        // The first 20 received bytes must differ from the plain payload, showing that the block
        // was encrypted on the way out.
        Assert.NotEqual(payLoad, received.PayLoad.Take(payLoad.Length));
        var keyService = _resolver.Resolve<IProvideRijndaelEncryptionKeyService>();
        // Decrypts with the key and IV of the registered key provider, the same ones used to
        // encrypt.
        var decrypted = _resolver.Resolve<IProvideRijndaelEncryptionService>().Decrypt(received.PayLoad, keyService.Iv, keyService.Key);
        // The payload is padded with 0xFF up to the cipher's 16-byte blocks before it is encrypted.
        Assert.Equal(payLoad.Concat(Enumerable.Repeat((byte)0xFF, 12)), decrypted);
    }

    /// <summary>
    /// The device reads written bytes with the same parser the computer uses, giving null for
    /// unparsable bytes, and writes replies with the same serializer.
    /// </summary>
    private DeviceDouble Device(Func<BinaryBlockDataPackage, BinaryBlockDataPackage?> answer) => new(
        rawData => _resolver.Resolve<ICreateBinaryBlockDataPackageService>().TryCreate(rawData, out var block) ? block : null,
        answer, _resolver.Resolve<ICreateCommunicationRawDataService>().Create);

    /// <summary>
    /// Builds the device's response to a block, carrying the block's command and the given state.
    /// </summary>
    private BinaryBlockDataPackage Reply(BinaryBlockDataPackage block, PackageState state)
    {
        Assert.True(_resolver.Resolve<ICreateBinaryBlockResponsePackageService>().TryCreate(block.Command, state, out var reply));
        return reply;
    }

    /// <summary>
    /// The channel is set on the resolved execution service before the command runs. The same
    /// command object is returned, with its execution state and received data updated.
    /// </summary>
    private async Task<DeviceCommand> ExecuteAsync(DeviceCommand command, DeviceDouble device)
    {
        var executionService = _resolver.Resolve<IDeviceCommandExecutionService>();
        executionService.CommunicationChannelService = device;
        await executionService.ExecuteAsync(command, CancellationToken.None);
        return command;
    }

    [Fact]
    public async Task ASendingCommandIsPerformedOnceTheDeviceAcknowledgesEveryBlock()
    {
        var command = DeviceCommands.AppendToInstrumentFlash;
        command.BlockSize = 100;
        command.DeviceRawDataPayLoad = Enumerable.Range(0, 150).Select(i => (byte)i).ToList();
        // Every block gets an acknowledgement.
        var device = Device(block => Reply(block, PackageState.PackageAcknowledged));

        Assert.Equal(DeviceCommandState.Performed, (await ExecuteAsync(command, device)).ExecutionState);
        // Three writes for three blocks means no block was sent twice.
        Assert.Equal(3, device.BlocksWritten);
    }

    [Fact]
    public async Task AReceivingCommandCollectsTheDevicePayload()
    {
        var deviceInformation = new byte[] { 7, 8, 9 };
        // Only a requested package gets data back: the device sends one block holding
        // `deviceInformation`, marked acknowledged.
        var device = Device(block =>
        {
            // The computer's acknowledgement of the data gets no answer.
            if (block.State != PackageState.PackageRequested)
                return null;
            var data = CreatePackages(DeviceCommands.GetInstrumentInformation, deviceInformation).Single();
            data.State = PackageState.PackageAcknowledged;
            return data;
        });

        var command = await ExecuteAsync(DeviceCommands.GetInstrumentInformation, device);

        Assert.Equal(DeviceCommandState.Performed, command.ExecutionState);
        // The received payload equals the three bytes the device sent.
        Assert.Equal(deviceInformation, command.ReceivedPayloadData);
    }

    [Fact]
    public async Task ACommandEndsWhenTheDeviceAbortsOrStaysSilentAfterOneRetransmission()
    {
        // An abort reply ends the command with the instrument-abort state.
        var aborted = await ExecuteAsync(DeviceCommands.Reboot, Device(block => Reply(block, PackageState.CommunicationAborted)));
        Assert.Equal(DeviceCommandState.InstrumentAbort, aborted.ExecutionState);

        var command = DeviceCommands.Reboot;
        // A short first-acknowledge timeout keeps the silent case brief.
        command.FirstAcknowledgeTimeout = 100;
        var silentDevice = Device(_ => null);

        Assert.Equal(DeviceCommandState.CommunicationChannelIsNotAvailable, (await ExecuteAsync(command, silentDevice)).ExecutionState);
        // Two writes are the first send plus one retransmission; after that the command gives up
        // with the channel-not-available state.
        Assert.Equal(2, silentDevice.BlocksWritten);
    }

    [Fact]
    public async Task ACommandAfterOneThatRanOutOfRetransmissionsStillGetsItsOwn()
    {
        // The same execution service runs both commands, so this checks that the first command's
        // spent retransmission is not counted against the second.
        var executionService = _resolver.Resolve<IDeviceCommandExecutionService>();
        var failed = DeviceCommands.Reboot;
        failed.FirstAcknowledgeTimeout = 100;
        executionService.CommunicationChannelService = Device(_ => null);
        await executionService.ExecuteAsync(failed, CancellationToken.None);
        Assert.Equal(DeviceCommandState.CommunicationChannelIsNotAvailable, failed.ExecutionState);

        // The device asks once for the block again, then acknowledges it.
        var answers = 0;
        // The first reply asks for the block again and every later reply acknowledges it, so the
        // second command needs exactly one retransmission.
        executionService.CommunicationChannelService = Device(block => Reply(block, answers++ == 0 ? PackageState.PackageNotAcknowledged : PackageState.PackageAcknowledged));
        var command = DeviceCommands.Reboot;
        await executionService.ExecuteAsync(command, CancellationToken.None);

        Assert.Equal(DeviceCommandState.Performed, command.ExecutionState);
    }

    [Fact]
    public async Task DataArrivingAfterTheCallerCancelsIsAnsweredWithAnAbort()
    {
        using var cancellation = new CancellationTokenSource();
        var sent = new List<PackageState>();
        // Declared before the lambda so the lambda can call `device.Send` on the double it belongs
        // to.
        DeviceDouble device = null!;
        device = Device(block =>
        {
            sent.Add(block.State);
            // On the first written block the test cancels, then has the device acknowledge at once
            // through `Send`, before `Write` returns.
            if (sent.Count == 1)
            {
                // The caller cancels while the command goes out, and the device answers at once.
                cancellation.Cancel();
                device.Send(Reply(block, PackageState.PackageAcknowledged));
            }
            // Returning null means no delayed reply; the only answer is the one sent above.
            return null;
        });
        var executionService = _resolver.Resolve<IDeviceCommandExecutionService>();
        executionService.CommunicationChannelService = device;
        var command = DeviceCommands.Reboot;

        // Cancellation surfaces as an `OperationCanceledException` or a type derived from it.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => executionService.ExecuteAsync(command, cancellation.Token));

        // The second written block is the abort the computer sends in answer to the data that
        // arrived after cancelling.
        Assert.Equal(2, sent.Count);
        Assert.Equal(PackageState.CommunicationAborted, sent[1]);
        Assert.Equal(DeviceCommandState.Canceled, command.ExecutionState);
    }

    [Fact]
    public void TheListenerPassesTheFirstRequestsPayloadToItsSubscribers()
    {
        var payLoad = new byte[] { 1, 2, 3 };
        var device = Device(_ => null);
        // The listener is given the channel before `Start`, and the handler is subscribed before
        // any data arrives.
        var listener = _resolver.Resolve<IProvideDeviceCommandListenerService>();
        listener.CommunicationChannelService = device;
        DeviceCommand? received = null;
        listener.DeviceCommandReceivedEventHandler += (_, e) => received = e.DeviceCommand;
        listener.Start();

        // `Send` raises the data event on this thread, and the assertion follows with no wait, so
        // the listener must hand the command to its subscribers within this call.
        device.Send(CreatePackages(DeviceCommands.HandlePrintRequest, payLoad).Single());

        Assert.Equal(payLoad, received?.DeviceRawDataPayLoad);
    }
}
