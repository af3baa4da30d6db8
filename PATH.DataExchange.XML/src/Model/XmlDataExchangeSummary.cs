/*
 * Overall exchange outcome: ok, with problems, or with errors.
 */
namespace PATH.DataExchange.XML.Model;

public enum XmlDataExchangeSummary
{
    Ok = 0,
    WithProblems = 1,
    WithErrors = 2,
}
