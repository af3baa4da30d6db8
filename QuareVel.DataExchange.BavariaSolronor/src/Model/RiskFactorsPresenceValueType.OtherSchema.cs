/*
 * Risk factor presence is Empty, Unknown or Known; Empty is zero, so an unset presence writes
 * Empty.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlType(Namespace = "urn:solronor-bayern-de:hoerscreening-xml")]
    public enum RiskFactorsPresenceValueType
    {
        Empty,

        Unknown,

        Known,
    }
}
