
/*
 * Contract for looking up static resource texts by resource name or by enum element, with an
 * optional culture code or codes and an optional format. Every TryGet follows the try pattern: it
 * returns a bool and hands the value back through an out parameter declared nullable.
 */
namespace QuareVel.ResourceManagement.Contracts.Services;

public interface IProvideStaticResourcesService
{
    bool TryGet(string resourceName, out string? text);

    bool TryGet(string resourceName, string? cultureCode, out string? text);
    
    bool TryGet(string resourceName, string[] cultureCodes, out Dictionary<string, string>? translations);

    bool TryGet(Enum enumElement, out string? translation, string? format = null);

    bool TryGet(Enum enumElement, string? cultureCode, out string? translation, string? format = null);

    bool TryGet<TEnum>(int? numericEnumValue, out string? translation, string? format = null) where TEnum : Enum;
}
