using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[System.Serializable()]
public class MedicalRecordsTypePatientTestRecordPatientDataPatientExtensions {
    
    private HiTrack_PatientModelType hiTrack_PatientModelField;
    
    public HiTrack_PatientModelType HiTrack_PatientModel {
        get => hiTrack_PatientModelField;
        set => hiTrack_PatientModelField = value;
    }
}
