using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[System.Serializable()]
public class MedicalRecordsTypePatientConfluences {
}
