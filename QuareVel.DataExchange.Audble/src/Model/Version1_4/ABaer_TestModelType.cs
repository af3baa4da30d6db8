using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_4
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
	public class ABaer_TestModelType
	{
		public byte version { get; set; }

		public double Age { get; set; }

		public string AgeUnits { get; set; }

		public string Technician { get; set; }

		public string TestFacility { get; set; }

		public string TestLocation { get; set; }

		public string Reason { get; set; }

		public string ReferredBy { get; set; }

		public string Doctor { get; set; }

		public string TestInfo { get; set; }

		public string Medication { get; set; }

		public string Comment { get; set; }

		public string Sedation { get; set; }

		public string Activation { get; set; }

		public string Results { get; set; }

		public string Interpretation { get; set; }

		public string Conclusion { get; set; }

		public string Recommendation { get; set; }

		public bool Analyzed { get; set; }

		public bool Reviewed { get; set; }

		public bool Interpreted { get; set; }

		public bool Reported { get; set; }

		public string SystemNumber { get; set; }

		public string FileName { get; set; }

		public string FileStatus { get; set; }

		public bool Archived { get; set; }

		public string ArchiveDisk { get; set; }

		public System.DateTime ArchiveDate { get; set; }

		public System.DateTime ArchiveTime { get; set; }

		public System.DateTime StartTime { get; set; }

		public System.DateTime EndTime { get; set; }

		public string MemoCombo1 { get; set; }

		public string MemoCombo2 { get; set; }

		public string MemoCombo3 { get; set; }

		public string MemoCombo4 { get; set; }

		public string MemoCombo5 { get; set; }

		public string MemoCombo6 { get; set; }

		public string MemoCombo7 { get; set; }

		public string MemoCombo8 { get; set; }

		public string MemoCombo9 { get; set; }

		public string MemoCombo10 { get; set; }

		public string MemoCombo11 { get; set; }

		public string MemoCombo12 { get; set; }

		public string MemoCombo13 { get; set; }

		public string MemoCombo14 { get; set; }

		public string MemoCombo15 { get; set; }

		public string MemoCombo16 { get; set; }

		public string TextCombo1 { get; set; }

		public string TextCombo2 { get; set; }

		public string TextCombo3 { get; set; }

		public string TextCombo4 { get; set; }

		public string TextCombo5 { get; set; }

		public int AOAETestType { get; set; }

		public int AOAEUnitType { get; set; }

		public string UniqueId { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
	public class ABaer_TEOAETestModelType
	{
		public byte version { get; set; }

		public LeftTeResultType Left_Te_Result { get; set; }

		public RightTeResultType Right_Te_Result { get; set; }

		public string UniqueId { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
	public class LeftTeResultType
	{
		public byte version { get; set; }

		public double Artifacts { get; set; }

		public double AUDXSerial { get; set; }

		public double AudxTestID { get; set; }

		public bool Printed { get; set; }

		public double ProtocolID { get; set; }

		public double Stability { get; set; }

		public double Sweeps { get; set; }

		public bool TestOrigin { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string type { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
	public class RightTeResultType
	{
		public byte version { get; set; }

		public double Artifacts { get; set; }

		public double AUDXSerial { get; set; }

		public double AudxTestID { get; set; }

		public bool Printed { get; set; }

		public double ProtocolID { get; set; }

		public double Stability { get; set; }

		public double Sweeps { get; set; }

		public bool TestOrigin { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string type { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
	public class RightDpResultType
	{
		public byte version { get; set; }

		public double Artifacts { get; set; }

		public double AUDXSerial { get; set; }

		public double AudxTestID { get; set; }

		public string Printed { get; set; }

		public double ProtocolID { get; set; }

		public double Stability { get; set; }

		public double Sweeps { get; set; }

		public string TestOrigin { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string type { get; set; }
	}
}
