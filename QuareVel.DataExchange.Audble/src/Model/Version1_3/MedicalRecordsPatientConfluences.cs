using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_3;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsPatientConfluences
{
}
