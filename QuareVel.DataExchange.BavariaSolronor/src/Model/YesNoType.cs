/*
 * No and Yes are fixed at 0 and 1, so an unset field such as PublicHealthServicesRejected writes
 * No.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum YesNoType
    {

        No = 0,

        Yes = 1,
    }
}
