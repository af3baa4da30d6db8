using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram
{
	[Serializable]
	[GeneratedCode("xsd", "4.6.1590.0")]
	[XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
	public enum TransducerCalibrationStandard_Type
	{
		Unknown,
		NoTransducerCalibrationStandard,
		ISO389,
		ISO389_FFEQ,
		ISO7566,
		ISO7566_FFEQ,
		ISO8798,
		ISO8798_FFEQ,
		ISO226,
		ISO226_FFEQ,
		ANSIS36,
		ANSIS36_FFEQ,
		User1,
		User2,
		User3,
	}
}
