/*
 * Decides whether an audit trail session, data entry or entity field matches a filter string. Each
 * test turns the record's values into text and checks whether any of them contains the filter,
 * ignoring case. The converters are created once per static class and reused on every call.
 */
using System.Globalization;
using System.Windows;
using QuareVel.ANNA.Modules.AuditTrail.Converters;
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.ANNA.Modules.AuditTrail.ViewModels;

public static class AuditTrailSessionExtensions
{
    private static readonly CultureInfo Culture;
    private static readonly AuditTrailSessionShortenIdConverter AuditTrailSessionShortenIdConverter;
    private static readonly AuditTrailSessionOriginIdToStringConverter AuditTrailSessionOriginIdToStringConverter;

    static AuditTrailSessionExtensions()
    {
        // The culture comes from the default of WPF's FrameworkElement.Language, or "en" if that
        // default is missing. This way, timestamp text follows the default language of WPF
        // elements.
        Culture = new CultureInfo(FrameworkElement.LanguageProperty.GetMetadata(typeof(FrameworkElement))?.DefaultValue is System.Windows.Markup.XmlLanguage xmlLanguage 
            ? xmlLanguage.IetfLanguageTag
            : "en");
        AuditTrailSessionShortenIdConverter = new AuditTrailSessionShortenIdConverter();
        AuditTrailSessionOriginIdToStringConverter = new AuditTrailSessionOriginIdToStringConverter();
    }

    public static bool FulfillsFilter(this AuditTrailSession session, string filter)
    {
        // Results are cast with as, so a converter that returns something other than a string
        // gives null, and null counts as no match.
        var valueId = AuditTrailSessionShortenIdConverter.Convert(session.Id, typeof(string), null, CultureInfo.InvariantCulture) as string;
        var valueOrigin = AuditTrailSessionOriginIdToStringConverter.Convert(session.Origin, typeof(string), null, CultureInfo.InvariantCulture) as string;
        // "G" gives a short date with long time, so under en-US a filter of "PM" matches every
        // afternoon session.
        var valueTimestamp = session.Timestamp.ToString("G", Culture);
        // One matching value is enough. The timestamp text is never null, so an empty filter
        // matches every session. A null filter makes string.Contains throw.
        return valueId?.Contains(filter, StringComparison.InvariantCultureIgnoreCase) == true ||
            valueOrigin?.Contains(filter, StringComparison.InvariantCultureIgnoreCase) == true ||
            session.UserLoginName?.Contains(filter, StringComparison.InvariantCultureIgnoreCase) == true ||
            valueTimestamp.Contains(filter, StringComparison.InvariantCultureIgnoreCase);
    }
}

public static class AuditTrailDataEntryExtensions
{
    private static readonly AuditTrailDataEntryToStringConverter AuditTrailDataEntryToStringConverter = new();

    public static bool FulfillsFilter(this AuditTrailDataEntry entry, string filter)
    {
        var value = AuditTrailDataEntryToStringConverter.Convert(entry, typeof(string), null, CultureInfo.InvariantCulture) as string;
        // The operation's text is also tested, so typing an operation's name finds entries even
        // when the converted text leaves it out.
        return value?.Contains(filter, StringComparison.InvariantCultureIgnoreCase) == true ||
            entry.Operation.ToString().Contains(filter, StringComparison.InvariantCultureIgnoreCase);
    }
}

public static class AuditTrailEntityFieldExtensions
{
    public static bool FulfillsFilter(this AuditTrailEntityField field, string filter)
    {
        // Name is read with no null check. When Value is null, only the name can match.
        return field.Name.Contains(filter, StringComparison.InvariantCultureIgnoreCase) ||
            field.Value?.Contains(filter, StringComparison.InvariantCultureIgnoreCase) == true;
    }
}
