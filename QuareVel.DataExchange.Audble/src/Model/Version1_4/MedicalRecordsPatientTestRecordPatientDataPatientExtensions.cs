using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_4;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsPatientTestRecordPatientDataPatientExtensions {
    
    private ABaer_PatientModelType aBaer_PatientModelField;
    
    private Adam_PatientModelType adam_PatientModelField;
    
    private A5PatientExtensionType a5PatientExtensionField;
    
    private ES3_PatientExtensionModelType eS3_PatientExtensionModelField;
    
    private HiTrack_PatientModelType hiTrack_PatientModelField;
    
    public ABaer_PatientModelType ABaer_PatientModel {
        get {
            return this.aBaer_PatientModelField;
        }
        set {
            this.aBaer_PatientModelField = value;
        }
    }
    
    public Adam_PatientModelType Adam_PatientModel {
        get {
            return this.adam_PatientModelField;
        }
        set {
            this.adam_PatientModelField = value;
        }
    }
    
    public A5PatientExtensionType A5PatientExtension {
        get {
            return this.a5PatientExtensionField;
        }
        set {
            this.a5PatientExtensionField = value;
        }
    }
    
    public ES3_PatientExtensionModelType ES3_PatientExtensionModel {
        get {
            return this.eS3_PatientExtensionModelField;
        }
        set {
            this.eS3_PatientExtensionModelField = value;
        }
    }
    
    public HiTrack_PatientModelType HiTrack_PatientModel {
        get {
            return this.hiTrack_PatientModelField;
        }
        set {
            this.hiTrack_PatientModelField = value;
        }
    }
}
