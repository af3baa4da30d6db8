/*
 * Contract for turning a string into an Audble value, with a length limit that defaults to 50.
 */
namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter.ToAudble;

public interface IConvertToAudbleDataValueService {

    string GetString(
        string value,
        bool isNullable = false,
        ushort maxLength = 50);
}
