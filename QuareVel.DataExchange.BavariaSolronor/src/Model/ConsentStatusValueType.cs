namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum ConsentStatusValueType {
        
        Empty,
        
        Unknown,
        
        Full,
        
        MetabolicScreeningOnly,
        
        HearingScreeningOnly,
        
        Rejected,
    }
}
