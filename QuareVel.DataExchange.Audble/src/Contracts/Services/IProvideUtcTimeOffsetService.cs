namespace QuareVel.DataExchange.Audble.Contracts.Services;

/// <summary>
/// Defines a contract for a service that provides utc time offsets.
/// </summary>
/// <threadsafety static="true" instance="true"/>
internal interface IProvideUtcTimeOffsetService {

    /// <summary>
    /// Provides the offset between a local and its corresponding universal times.
    /// </summary>
    /// <param name="dateTime">
    /// The <see cref="DateTime"/> structure that indicates the local time.
    /// </param>
    /// <returns>
    /// A <see cref="TimeSpan"/> structure that indicates the offset between the
    /// local time and Coordinated Universal Time (UTC).
    /// </returns>
    public TimeSpan GetOffsetFromLocalDateTime(DateTime dateTime);
}
