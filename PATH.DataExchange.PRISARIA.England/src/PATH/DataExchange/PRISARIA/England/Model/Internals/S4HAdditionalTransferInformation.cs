namespace PATH.DataExchange.PRISARIA.England.Model.Internals;

/// <summary>
/// Contains additional information that are sent with the message.
/// </summary>
internal class S4HAdditionalTransferInformation
{
    /// <summary>
    /// The S4H transmission ID.
    /// </summary>
    public Guid? S4HTransmissionId { get; set; }
    /// <summary>
    /// The S4H transmission result description.
    /// </summary>
    public string S4HTransmissionResultDescription { get; set; }
    /// <summary>
    /// Additional extention information that are sent with the message.
    /// </summary>
    public byte[] ExtendedData { get; set; }
    /// <summary>
    /// Type identification GUID for the <see cref="ExtendedData"/> that are sent with the message.
    /// </summary>
    public Guid? ExtendedDataType { get; set; }
}
