/*
 * Lists the kinds of screening a measurement belongs to, written by member name. VPP is the zero
 * value, so a MeasurementType whose Screening is never set writes VPP.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum ScreeningType {
        
        VPP,
        
        Check,
        
        Monitoring,
        
        MonitoringConfirmation,
        
        CheckNoScreening,
        
        MonitoringConfirmationNoScreening,
    }
}
