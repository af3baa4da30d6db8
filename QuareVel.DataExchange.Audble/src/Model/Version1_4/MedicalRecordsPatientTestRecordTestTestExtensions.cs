using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_4;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsPatientTestRecordTestTestExtensions {
    
    private A3i_ABRModelType a3i_ABRModelField;
    
    private ABaer_ABRTestModelType aBaer_ABRTestModelField;
    
    private ABaer_DPOAETestModelType aBaer_DPOAETestModelField;
    
    private ABaer_TEOAETestModelType aBaer_TEOAETestModelField;
    
    private ABaer_TestModelType aBaer_TestModelField;
    
    private Adam_TestModelType adam_TestModelField;
    
    private A5_TestDetailsModelType a5_TestDetailsModelField;
    
    private A5TestExtensionModelType a5TestExtensionModelField;
    
    private AuDX_DpoaeModelType auDX_DpoaeModelField;
    
    private AuDX_TeoaeModelType auDX_TeoaeModelField;
    
    private ES3_TestDetailResultType eS3_TestDetailResultField;
    
    private ASII_DPOAEDiagModelType aSII_DPOAEDiagModelField;
    
    private ESII_ABRModelType eSII_ABRModelField;
    
    private ESII_DPOAEModelType eSII_DPOAEModelField;
    
    private ESII_TEOAEModelType eSII_TEOAEModelField;
    
    public A3i_ABRModelType A3i_ABRModel {
        get {
            return this.a3i_ABRModelField;
        }
        set {
            this.a3i_ABRModelField = value;
        }
    }
    
    public ABaer_ABRTestModelType ABaer_ABRTestModel {
        get {
            return this.aBaer_ABRTestModelField;
        }
        set {
            this.aBaer_ABRTestModelField = value;
        }
    }
    
    public ABaer_DPOAETestModelType ABaer_DPOAETestModel {
        get {
            return this.aBaer_DPOAETestModelField;
        }
        set {
            this.aBaer_DPOAETestModelField = value;
        }
    }
    
    public ABaer_TEOAETestModelType ABaer_TEOAETestModel {
        get {
            return this.aBaer_TEOAETestModelField;
        }
        set {
            this.aBaer_TEOAETestModelField = value;
        }
    }
    
    public ABaer_TestModelType ABaer_TestModel {
        get {
            return this.aBaer_TestModelField;
        }
        set {
            this.aBaer_TestModelField = value;
        }
    }
    
    public Adam_TestModelType Adam_TestModel {
        get {
            return this.adam_TestModelField;
        }
        set {
            this.adam_TestModelField = value;
        }
    }
    
    public A5_TestDetailsModelType A5_TestDetailsModel {
        get {
            return this.a5_TestDetailsModelField;
        }
        set {
            this.a5_TestDetailsModelField = value;
        }
    }
    
    public A5TestExtensionModelType A5TestExtensionModel {
        get {
            return this.a5TestExtensionModelField;
        }
        set {
            this.a5TestExtensionModelField = value;
        }
    }
    
    public AuDX_DpoaeModelType AuDX_DpoaeModel {
        get {
            return this.auDX_DpoaeModelField;
        }
        set {
            this.auDX_DpoaeModelField = value;
        }
    }
    
    public AuDX_TeoaeModelType AuDX_TeoaeModel {
        get {
            return this.auDX_TeoaeModelField;
        }
        set {
            this.auDX_TeoaeModelField = value;
        }
    }
    
    public ES3_TestDetailResultType ES3_TestDetailResult {
        get {
            return this.eS3_TestDetailResultField;
        }
        set {
            this.eS3_TestDetailResultField = value;
        }
    }
    
    public ASII_DPOAEDiagModelType ASII_DPOAEDiagModel {
        get {
            return this.aSII_DPOAEDiagModelField;
        }
        set {
            this.aSII_DPOAEDiagModelField = value;
        }
    }
    
    public ESII_ABRModelType ESII_ABRModel {
        get {
            return this.eSII_ABRModelField;
        }
        set {
            this.eSII_ABRModelField = value;
        }
    }
    
    public ESII_DPOAEModelType ESII_DPOAEModel {
        get {
            return this.eSII_DPOAEModelField;
        }
        set {
            this.eSII_DPOAEModelField = value;
        }
    }
    
    public ESII_TEOAEModelType ESII_TEOAEModel {
        get {
            return this.eSII_TEOAEModelField;
        }
        set {
            this.eSII_TEOAEModelField = value;
        }
    }
}
