/*
 * Lists the kinds of measurement written to the XML. XmlSerializer writes each member by its name,
 * so renaming a member changes the output text.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum MeasurementTypeType {
        
        OAE,
        
        TEOAE,
        
        DPOAE,
        
        AABR,
        
        NoScreening,
    }
}
