/*
 * Distinguishes a file format type (0) from a stream format type (1).
 */
namespace QuareVel.DataExchange.Model
{
    public enum DataExchangeFormatType
    {
        File = 0x00,
        Stream = 0x01
    }
}
