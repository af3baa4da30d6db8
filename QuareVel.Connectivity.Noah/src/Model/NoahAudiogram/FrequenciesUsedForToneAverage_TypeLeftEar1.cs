using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram
{
	[Serializable]
	[GeneratedCode("xsd", "4.6.1590.0")]
	[XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
	public enum FrequenciesUsedForToneAverage_TypeLeftEar1
	{
		[XmlEnum("125")]
		Item125,

		[XmlEnum("250")]
		Item250,

		[XmlEnum("500")]
		Item500,

		[XmlEnum("750")]
		Item750,

		[XmlEnum("1000")]
		Item1000,

		[XmlEnum("1500")]
		Item1500,

		[XmlEnum("2000")]
		Item2000,

		[XmlEnum("3000")]
		Item3000,

		[XmlEnum("4000")]
		Item4000,

		[XmlEnum("6000")]
		Item6000,

		[XmlEnum("8000")]
		Item8000,

		[XmlEnum("12000")]
		Item12000,

		[XmlEnum("16000")]
		Item16000,
		User1,
		User2,
		User3,
	}
}
