/*
 * Lists neonatology levels from Basic to Level3. Basic is the zero value, so an unset field of
 * this type serializes as Basic.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum NeonatologyTypes {
        
        Basic,
        
        Level1,
        
        Level2,
        
        Level3,
    }
}
