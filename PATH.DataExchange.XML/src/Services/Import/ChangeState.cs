/*
 * Unchanged has the value 0, so it is this enum's default value.
 */
namespace PATH.DataExchange.XML.Services.Import;

internal enum ChangeState
{
    Unchanged,
    Changed,
    New,
}
