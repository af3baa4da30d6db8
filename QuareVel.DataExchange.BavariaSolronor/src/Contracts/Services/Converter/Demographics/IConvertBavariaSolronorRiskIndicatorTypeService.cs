/*
 * Maps a risk indicator id to a risk factor name; the nullable result allows for ids that have no
 * name.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics
{
    using System;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;

    internal interface IConvertBavariaSolronorRiskIndicatorTypeService
    {
        RiskFactorNameType? Convert(Guid riskIndicatorId);
    }
}
