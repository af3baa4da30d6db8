namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FlashData;

/// <summary>
/// Gets a service to read from a flash data object.
/// </summary>
public interface IFlashDataReaderService
{
    /// <summary>
    /// Gets all records of type <typeparamref name="T"/> from a <see cref="IFlashData" />.
    /// </summary>
    /// <param name="flashData">The flash data to get the record from.</param>
    /// <param name="flashRecordIdentifiers">The record type identifiers of the record to get.</param>
    /// <typeparam name="T">The type of the record to get.</typeparam>
    IEnumerable<T> Get<T>(IFlashData flashData, IEnumerable<FlashDataRecordIdentifier>? flashRecordIdentifiers = default) where T : class, new();

    /// <summary>
    /// Gets all records of the provided type from a <see cref="IFlashData" />.
    /// </summary>
    /// <param name="type">The type of the records to get.</param>
    /// <param name="flashData">The flash data to get the record from.</param>
    /// <param name="flashRecordIdentifiers">The record type identifiers of the record to get.</param>
    IEnumerable<object>? Get(Type type, IFlashData flashData, IEnumerable<FlashDataRecordIdentifier>? flashRecordIdentifiers = default);
}
