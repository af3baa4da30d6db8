using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram
{
	[Serializable]
	[GeneratedCode("xsd", "4.6.1590.0")]
	[XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
	public enum Transducer_Type
	{
		Unknown,
		NoTransducerType,
		TDH39,
		HDA200,
		EARTONE3A,
		DT48,
		TDH49,
		B71,
		B72,
		Beoton,
		Holmberg,
		User1,
		User2,
		User3,
		EARTONE5A,

		[XmlEnum("Eartone3A-ABR")]
		Eartone3AABR,
		TDH50,
		IP30,
		DD45,
		B81,
		DD65,
		Holmco_PD81,
		Holmco_PD95,
		HDA280,
	}
}
