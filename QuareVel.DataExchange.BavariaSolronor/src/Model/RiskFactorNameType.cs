using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum RiskFactorNameType
    {
        AbnormalApgarScores,
        
        BacterialMeningitis,
        
        BirthWeight,
        
        CareGiverConsern,
        
        CongenitalInfection,
        
        CranioFacialAnomalies,
        
        FamilyHistory,
        
        HeadTrauma,
        
        Hyperbilirubinemia,
        
        Illness,
        
        MechanicalVentilation,
        
        Neonatal,
        
        IntensivStation,
        
        OtoxicMedication,
        
        ProgressivHlSyndromes,
        
        Recurrent,
        
        Stigmata,
        
        AntibioticTherapy,
        
        LKG,

        EarlyBirth, 
        
        PerinatalInfection, 
        
        ProlongedVentilation, 
        
        SevereAsphyxiaAtBirth, 
        
        SyndromeAssociated, 
        
        Other,
    }
}
