namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

using QuareVel.JALROVEX.Model.Contracts.FlashData;

/// <summary>
/// Gets a service to write to a flash data object. 
/// </summary>
public interface IFlashDataWriterService
{
    /// <summary>
    /// Writes a collection of flash records to a given <see cref="IFlashData" />.
    /// </summary>
    /// <param name="flashData">The flash data to get the record from.</param>
    /// <param name="flashDataRecords">The collection of flash records to add.</param>
    /// <typeparam name="T">The type of the record to get.</typeparam>
    void Write<T>(IFlashData flashData, IEnumerable<T> flashDataRecords) where T : IFlashDataRecord;
}
