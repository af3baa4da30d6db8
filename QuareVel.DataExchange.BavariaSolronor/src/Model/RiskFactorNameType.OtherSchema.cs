/*
 * Names risk factors by single letters, and XmlSerializer writes each by its member name. The
 * declared order is not alphabetical, so the zero value is B, the default for a RiskFactorName
 * that is never set.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum RiskFactorNameType {
        
        B,
        
        D,
        
        E,
        
        K,
        
        H,
        
        C,
        
        F,
        
        G,
        
        I,
        
        L,
        
        N,
        
        M,
    }
}
