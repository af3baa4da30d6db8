/*
 * Derives both a yes/no sibling flag and a birth order string for the export from one optional
 * birth order string.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics
{
    using global::QuareVel.DataExchange.BavariaSolronor.Model;

    internal interface IConvertBavariaSolronorSiblingStateService
    {
        public (YesNoType isSibling, string siblingBirthOrder) Convert(string? birthOrder);
    }
}
