using QuareVel.AudiologyTestManagement.Model.Enums;

namespace PATH.DataExchange.PRISARIA.England.Model.Reports;

/// <summary>
/// Represents a single protocol record in an S4H data export.
/// </summary>
public class TransmissionProtocolItem
{
    /// <summary>
    /// A GUID identifying the S4H data exchange operation that transmitted the test data.
    /// </summary>
    public Guid TransmissionId { get; set; }

    /// <summary>
    /// The GUID of the exported patient.
    /// </summary>
    public Guid PatientId { get; set; }

    /// <summary>
    /// The GUID of the transmitted test.
    /// </summary>
    public Guid TestId { get; set; }

    /// <summary>
    /// The test type.
    /// </summary>
    public TestType TestType { get; set; }

    /// <summary>
    /// The date and time when the test was performed.
    /// </summary>
    public DateTime? TestTime { get; set; }

    /// <summary>
    /// The export or transmission result message text.
    /// </summary>
    public string Message { get; set; }

    /// <summary>
    /// The flag indicating if this was an error message.
    /// </summary>
    public bool IsError { get; set; }

    /// <summary>
    /// The category of the message being exported.
    /// </summary>
    public EspDataExchangeMessageCategory MessageCategory { get; set; }

    /// <summary>
    /// Represents an additional text to produce an individual message.
    /// </summary>
    public string AdditionalText { get; set; }

    /// <summary>
    /// the data of the audio test
    /// </summary>
    public byte[] Data { get; set; }

    /// <remarks>
    /// Dto declaration.
    /// </remarks>
    public TransmissionProtocolItem()
    {
    }
}
