/*
 * Fixed GUIDs for the standard local admin and user profiles, the send-error test tag and the tag
 * data type of additional transfer information.
 */
namespace PATH.DataExchange.PRISARIA.England.Model;

/// <summary>
/// All used Signitures and Guids for s4h data exchange.
/// </summary>
public static class S4HSignatures
{
    /// <summary>
    /// These are static readonly fields, so each string is parsed once when the class is first used
    /// and the value is shared from then on.
    /// </summary>
    public static readonly Guid StandardLocalAdminId = new("F086E30E-9C0A-4C38-AB1C-9D0C2EF0A547");
    public static readonly Guid StandardLocalAdminProfileId = new("B811EB83-F226-4E21-B54C-78A365145613");
    public static readonly Guid SeniorScreenerProfileId = new("BDBC6BA6-1DA4-4A23-AA42-F99AC538D0C0");
    public static readonly Guid S4HTagSendTestError = new("70526AC1-AECC-47EA-9946-44FAB841D5CA");
    public static readonly Guid S4HAdditionalTransferInformationTagDataType = new("F9EA4F0E-C8CD-4B61-A921-6834A1B7438D");
}
