namespace PATH.DataExchange.PRISARIA.England.Model.Reports;

/// <summary>
/// Represents the result of an S4H data export operation.
/// </summary>
public class S4HTransmissionReport
{
    /// <summary>
    /// A list containing protocol records for successfully exported test data.
    /// </summary>
    public readonly List<TransmissionProtocolItem> GoodExports;

    /// <summary>
    /// A list containing protocol records for test data that could not be exported due to various reasons.
    /// </summary>
    public readonly List<TransmissionProtocolItem> BadExports;


    /// <summary>
    /// Creates a new report instance.
    /// </summary>
    public S4HTransmissionReport()
    {
        // Both lists are readonly fields created here, so they are never null. Callers can still
        // add or clear items, but cannot swap the lists.
        GoodExports = new List<TransmissionProtocolItem>();
        BadExports = new List<TransmissionProtocolItem>();
    }
}
