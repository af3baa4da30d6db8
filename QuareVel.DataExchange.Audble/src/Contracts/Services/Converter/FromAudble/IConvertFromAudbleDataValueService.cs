namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter.FromAudble;

/// <summary>
/// Defines a service that converts.from audble data values
/// </summary>
internal interface IConvertFromAudbleDataValueService {
    /// <summary>
    /// Check if the value is empty and return null if true
    /// </summary>
    /// <param name="value">the string to investigate</param>
    /// <param name="ignoreNullTermination">If true the value is imported as long as \0 is encountered. Default is true.</param>
    /// <returns>null for empty string else the value or trimmed value if <paramref name="ignoreNullTermination"/> is set to true.</returns>
    string? GetValue(string value, bool ignoreNullTermination = true);

    /// <summary>
    /// Check if the value is empty and return null instead
    /// </summary>
    /// <param name="value">the date time to investigate</param>
    /// <returns>dateTime or null</returns>
    /// <exception cref="ArgumentNullException">for empty date times</exception>
    DateTime? GetValue(DateTime value);
}
