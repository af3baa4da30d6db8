namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum EarResultType {
        
        PASS,
        
        REFER,
        
        INCOMPLETE,
        
        NOT_TESTED,
        
        CALCULATION_FAIL,
        
        PROBE_ERROR,
        
        SYSTEM_FAIL,
        
        BAD_CONDITIONS,
        
        COULDNOTTEST,
        
        INVALID,
        
        NOTREQUIRED,
        
        MISSED,
        
        REFUSED,
        
        TRANSFERRED,
        
        DECEASED,
        
        SCHEDULED,
        
        BROKENAPPOINTMENT,
        
        LOST,
        
        FOLLOWUPDISCONTINUED,
        
        NOSCREENING,
        
        FAILED,
        
        EMPTY,
        
        ENVRETEST,
        
        DIAGNOSTIC,
    }
}
