/*
 * Outcome codes for a raw data transformation, from None as 0 up to Successfully as 3.
 */
namespace QuareVel.DataIntegrationManagement.Model
{
    public enum RawDataTransformationStatusType
    {
        None                     = 0,
        RawDataParsingFailed     = 1,
        RawDataFormatError       = 2,
        Successfully             = 3
    }
}
