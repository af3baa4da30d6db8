/*
 * Word forms Yes and No sit beside letter forms Y and N; Empty is the zero default.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum RiskFactorValueType {

        Empty,

        Unknown,

        No,

        Yes,

        Y,

        N,
    }
}
