namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;

using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.DataExchange.Model.DataExchangeResultSets;

/// <summary>
/// Provides an interface serializing PC format data into the device raw data format.
/// </summary>
public interface ISerializeDeviceRawDataService
{
    /// <summary>
    /// Serializes the provided device information service result set to his raw data representation.
    /// </summary>
    /// <param name="asagDevice">
    /// The <see cref="AsagDevice"/> the data is serialized for.
    /// </param>
    /// <param name="dataExchangeResultSet">
    /// The dataset to serialize.
    /// </param>
    /// <param name="deviceLocalizationInformation">Dictionary containing all localized text attached to the given device <paramref name="deviceUiCulture"/>.</param>
    /// <param name="deviceUiCulture">The device culture to send the localization information.</param>
    byte[] Serialize(AsagDevice asagDevice, IDataExchangeResultSet dataExchangeResultSet, Dictionary<int, string> deviceLocalizationInformation, string deviceUiCulture);

    /// <summary>
    /// Serializes the given <see cref="Nullable{T}" /> value based on <typeparamref name="T"/> to its byte representation.
    /// </summary>
    /// <param name="value">The value to serialize.</param>
    /// <typeparam name="T">The type of the value to serialize.</typeparam>
    /// <returns>Returns null if nullable has no value.</returns>
    byte[] Serialize<T>(T? value) where T : struct;

    /// <summary>
    /// Serializes the given enumeration <see cref="IEnumerable{T}" /> value based on <typeparamref name="T"/> to its byte representation.
    /// </summary>
    /// <param name="values">The enumerable containing the records to serialize one after another.</param>
    /// <typeparam name="T">The type of the value to serialize.</typeparam>
    /// <returns>Returns the serialized values or an empty byte array in case no items are available.</returns>
    byte[] Serialize<T>(IEnumerable<T>? values) where T : struct;

    /// <summary>
    /// Serializes the given <see cref="Nullable{T}" /> value based on <typeparamref name="T"/> to its unique field number and its byte representation.
    /// </summary>
    /// <param name="ufn">The unique field number <see cref="UniqueFieldNumber" />.</param>
    /// <param name="value">The value to serialize.</param>
    /// <typeparam name="T">The type of the value to serialize.</typeparam>
    /// <returns>Returns null if nullable has no value.</returns>
    byte[] Serialize<T>(UniqueFieldNumber ufn, T? value) where T : struct;
}
