using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_4
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
	public class A5_TestDetailsModelType
	{
		public byte version { get; set; }

		public string ResultId { get; set; }

		public ScreeningMethodType Method { get; set; }

		public ScreeningApplicationType Application { get; set; }

		public string MyogenicNoise { get; set; }

		public string AmbientNoise { get; set; }

		public string Impedance_vc { get; set; }

		public string Impedance_nc { get; set; }

		public int BlockCount { get; set; }

		public double Duration { get; set; }

		public System.DateTime StartTime { get; set; }

		public float TotalTestTime { get; set; }

		public string ScreeningInterrupts { get; set; }

		public string RawData { get; set; }

		public A5_LeftAbrDetailsType LeftDetails { get; set; }

		public A5_RightAbrDetailsType RightDetails { get; set; }

		public string UniqueId { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
	public class ScreeningMethodType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ScreeningMethodId id { get; set; }

		[System.Xml.Serialization.XmlTextAttribute()]
		public ScreeningMethodValue Value { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
	public class ScreeningApplicationType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ScreeningApplicationId id { get; set; }

		[System.Xml.Serialization.XmlTextAttribute()]
		public ScreeningApplicationValue Value { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
	public class A5_LeftAbrDetailsType
	{
		public byte version { get; set; }

		public string DetailsId { get; set; }

		public EarType TestedEar { get; set; }

		public LeftTestResultType Result { get; set; }

		public EarScreeningStateType FullResult { get; set; }

		public int Sweeps { get; set; }

		public int SweepsRejected { get; set; }

		public int LR { get; set; }

		public int TemplateShift { get; set; }

		public string BinoRan { get; set; }

		public string ABRSummaryData { get; set; }

		public string LikehoodRatioHistory { get; set; }

		public short LikehoodRatioHistoryCount { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string type { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
	public class LeftTestResultType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public LeftTestResultId id { get; set; }

		[System.Xml.Serialization.XmlTextAttribute()]
		public LeftTestResultValue Value { get; set; }
	}
}
