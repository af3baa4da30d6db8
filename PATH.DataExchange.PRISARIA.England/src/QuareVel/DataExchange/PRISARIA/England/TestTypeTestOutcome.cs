namespace QuareVel.DataExchange.PRISARIA.England;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/XMLSchema.xsd")]
public enum TestTypeTestOutcome
{
    CR,

    NCR,

    Incomplete,
}
