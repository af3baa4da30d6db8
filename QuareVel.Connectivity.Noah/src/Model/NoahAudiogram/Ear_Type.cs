using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram
{
	[Serializable]
	[GeneratedCode("xsd", "4.6.1590.0")]
	[XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
	public enum Ear_Type
	{
		Right,
		Left,
		Binaural,
	}
}
