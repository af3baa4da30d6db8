using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_3;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsPatientTestRecordTest
{
    private TestModelType testModelField;

    private MedicalRecordsPatientTestRecordTestTestExtensions testExtensionsField;

    private string[] testConfluenceReferencesField;

    /// <remarks/>
    public TestModelType TestModel
    {
        get
        {
            return this.testModelField;
        }
        set
        {
            this.testModelField = value;
        }
    }

    /// <remarks/>
    public MedicalRecordsPatientTestRecordTestTestExtensions TestExtensions
    {
        get
        {
            return this.testExtensionsField;
        }
        set
        {
            this.testExtensionsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("Guid", IsNullable = false)]
    public string[] TestConfluenceReferences
    {
        get
        {
            return this.testConfluenceReferencesField;
        }
        set
        {
            this.testConfluenceReferencesField = value;
        }
    }
}
