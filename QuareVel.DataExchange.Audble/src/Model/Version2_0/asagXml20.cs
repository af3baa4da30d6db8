namespace QuareVel.DataExchange.Audble.Model.Version2_0 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class PreampModelType {
        
        private byte versionField;
        
        private string serialNumberField;
        
        private string versionField1;
        
        private byte preampTypeField;
        
        private byte compatibleTypeField;
        
        private System.DateTime manufacturingDateField;
        
        private string uniqueIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Version {
            get {
                return this.versionField1;
            }
            set {
                this.versionField1 = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public byte PreampType {
            get {
                return this.preampTypeField;
            }
            set {
                this.preampTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public byte CompatibleType {
            get {
                return this.compatibleTypeField;
            }
            set {
                this.compatibleTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.DateTime ManufacturingDate {
            get {
                return this.manufacturingDateField;
            }
            set {
                this.manufacturingDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class _PreampModelType {
        
        private PreampModelType preampModelField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PreampModelType PreampModel {
            get {
                return this.preampModelField;
            }
            set {
                this.preampModelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_LeftTeTestDataType {
        
        private byte versionField;
        
        private string qCountersField;
        
        private ushort frameCounterField;
        
        private ushort badFramesField;
        
        private ushort instFramesField;
        
        private byte masterVolField;
        
        private byte peakMaxField;
        
        private byte bestClassField;
        
        private byte relativeTimeField;
        
        private ProbeTypeType probeTypeField;
        
        private byte evalStartField;
        
        private byte critField;
        
        private ushort teVersionField;
        
        private sbyte waveExpField;
        
        private string waveDataField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ushort FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ushort BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ushort InstFrames {
            get {
                return this.instFramesField;
            }
            set {
                this.instFramesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public byte MasterVol {
            get {
                return this.masterVolField;
            }
            set {
                this.masterVolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public byte PeakMax {
            get {
                return this.peakMaxField;
            }
            set {
                this.peakMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public byte BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public byte RelativeTime {
            get {
                return this.relativeTimeField;
            }
            set {
                this.relativeTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public byte EvalStart {
            get {
                return this.evalStartField;
            }
            set {
                this.evalStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public byte Crit {
            get {
                return this.critField;
            }
            set {
                this.critField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public ushort TeVersion {
            get {
                return this.teVersionField;
            }
            set {
                this.teVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public sbyte WaveExp {
            get {
                return this.waveExpField;
            }
            set {
                this.waveExpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string WaveData {
            get {
                return this.waveDataField;
            }
            set {
                this.waveDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ProbeTypeType {
        
        private ProbeTypeId idField;
        
        private ProbeTypeValue valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ProbeTypeId id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public ProbeTypeValue Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_RightTeTestDataType {
        
        private byte versionField;
        
        private string qCountersField;
        
        private ushort frameCounterField;
        
        private ushort badFramesField;
        
        private ushort instFramesField;
        
        private byte masterVolField;
        
        private byte peakMaxField;
        
        private byte bestClassField;
        
        private byte relativeTimeField;
        
        private ProbeTypeType probeTypeField;
        
        private byte evalStartField;
        
        private byte critField;
        
        private ushort teVersionField;
        
        private sbyte waveExpField;
        
        private string waveDataField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ushort FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ushort BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ushort InstFrames {
            get {
                return this.instFramesField;
            }
            set {
                this.instFramesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public byte MasterVol {
            get {
                return this.masterVolField;
            }
            set {
                this.masterVolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public byte PeakMax {
            get {
                return this.peakMaxField;
            }
            set {
                this.peakMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public byte BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public byte RelativeTime {
            get {
                return this.relativeTimeField;
            }
            set {
                this.relativeTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public byte EvalStart {
            get {
                return this.evalStartField;
            }
            set {
                this.evalStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public byte Crit {
            get {
                return this.critField;
            }
            set {
                this.critField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public ushort TeVersion {
            get {
                return this.teVersionField;
            }
            set {
                this.teVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public sbyte WaveExp {
            get {
                return this.waveExpField;
            }
            set {
                this.waveExpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string WaveData {
            get {
                return this.waveDataField;
            }
            set {
                this.waveDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_TEOAEModelType {
        
        private byte versionField;
        
        private ESII_RightTeTestDataType rightEarDataField;
        
        private ESII_LeftTeTestDataType leftEarDataField;
        
        private string uniqueIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ESII_RightTeTestDataType RightEarData {
            get {
                return this.rightEarDataField;
            }
            set {
                this.rightEarDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ESII_LeftTeTestDataType LeftEarData {
            get {
                return this.leftEarDataField;
            }
            set {
                this.leftEarDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_LeftDpTestDataType {
        
        private byte versionField;
        
        private byte calLevelField;
        
        private byte calResultField;
        
        private string singleResultField;
        
        private string winnersField;
        
        private string frameCounterField;
        
        private string maxCritsField;
        
        private string qCountersField;
        
        private string frequenciesField;
        
        private ushort dpVersionField;
        
        private string vectorsField;
        
        private string relTimeField;
        
        private byte leakSkipFlagField;
        
        private ProbeTypeType probeTypeField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public byte CalLevel {
            get {
                return this.calLevelField;
            }
            set {
                this.calLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public byte CalResult {
            get {
                return this.calResultField;
            }
            set {
                this.calResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string SingleResult {
            get {
                return this.singleResultField;
            }
            set {
                this.singleResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Winners {
            get {
                return this.winnersField;
            }
            set {
                this.winnersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string MaxCrits {
            get {
                return this.maxCritsField;
            }
            set {
                this.maxCritsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Frequencies {
            get {
                return this.frequenciesField;
            }
            set {
                this.frequenciesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public ushort DpVersion {
            get {
                return this.dpVersionField;
            }
            set {
                this.dpVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Vectors {
            get {
                return this.vectorsField;
            }
            set {
                this.vectorsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string RelTime {
            get {
                return this.relTimeField;
            }
            set {
                this.relTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public byte LeakSkipFlag {
            get {
                return this.leakSkipFlagField;
            }
            set {
                this.leakSkipFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_RightDpTestDataType {
        
        private byte versionField;
        
        private byte calLevelField;
        
        private byte calResultField;
        
        private string singleResultField;
        
        private string winnersField;
        
        private string frameCounterField;
        
        private string maxCritsField;
        
        private string qCountersField;
        
        private string frequenciesField;
        
        private ushort dpVersionField;
        
        private string vectorsField;
        
        private string relTimeField;
        
        private byte leakSkipFlagField;
        
        private ProbeTypeType probeTypeField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public byte CalLevel {
            get {
                return this.calLevelField;
            }
            set {
                this.calLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public byte CalResult {
            get {
                return this.calResultField;
            }
            set {
                this.calResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string SingleResult {
            get {
                return this.singleResultField;
            }
            set {
                this.singleResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Winners {
            get {
                return this.winnersField;
            }
            set {
                this.winnersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string MaxCrits {
            get {
                return this.maxCritsField;
            }
            set {
                this.maxCritsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Frequencies {
            get {
                return this.frequenciesField;
            }
            set {
                this.frequenciesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public ushort DpVersion {
            get {
                return this.dpVersionField;
            }
            set {
                this.dpVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Vectors {
            get {
                return this.vectorsField;
            }
            set {
                this.vectorsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string RelTime {
            get {
                return this.relTimeField;
            }
            set {
                this.relTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public byte LeakSkipFlag {
            get {
                return this.leakSkipFlagField;
            }
            set {
                this.leakSkipFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_DPOAEModelType {
        
        private byte versionField;
        
        private ESII_RightDpTestDataType rightEarDataField;
        
        private ESII_LeftDpTestDataType leftEarDataField;
        
        private string uniqueIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ESII_RightDpTestDataType RightEarData {
            get {
                return this.rightEarDataField;
            }
            set {
                this.rightEarDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ESII_LeftDpTestDataType LeftEarData {
            get {
                return this.leftEarDataField;
            }
            set {
                this.leftEarDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_LeftABRTestDataType {
        
        private byte versionField;
        
        private string qCountersField;
        
        private ushort frameCounterField;
        
        private ushort badFramesField;
        
        private ushort instFramesField;
        
        private byte masterVolField;
        
        private byte peakMaxField;
        
        private byte bestClassField;
        
        private string impedancesField;
        
        private byte critMaxField;
        
        private byte relativeTimeField;
        
        private byte abrStimLevelField;
        
        private byte abrCouplerField;
        
        private ProbeTypeType probeTypeField;
        
        private ushort abrVersionField;
        
        private sbyte waveExpField;
        
        private string waveDataField;
        
        private string esPeaksField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ushort FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ushort BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ushort InstFrames {
            get {
                return this.instFramesField;
            }
            set {
                this.instFramesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public byte MasterVol {
            get {
                return this.masterVolField;
            }
            set {
                this.masterVolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public byte PeakMax {
            get {
                return this.peakMaxField;
            }
            set {
                this.peakMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public byte BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Impedances {
            get {
                return this.impedancesField;
            }
            set {
                this.impedancesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public byte CritMax {
            get {
                return this.critMaxField;
            }
            set {
                this.critMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public byte RelativeTime {
            get {
                return this.relativeTimeField;
            }
            set {
                this.relativeTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public byte AbrStimLevel {
            get {
                return this.abrStimLevelField;
            }
            set {
                this.abrStimLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public byte AbrCoupler {
            get {
                return this.abrCouplerField;
            }
            set {
                this.abrCouplerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public ushort AbrVersion {
            get {
                return this.abrVersionField;
            }
            set {
                this.abrVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public sbyte WaveExp {
            get {
                return this.waveExpField;
            }
            set {
                this.waveExpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string WaveData {
            get {
                return this.waveDataField;
            }
            set {
                this.waveDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string EsPeaks {
            get {
                return this.esPeaksField;
            }
            set {
                this.esPeaksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_RightABRTestDataType {
        
        private byte versionField;
        
        private string qCountersField;
        
        private ushort frameCounterField;
        
        private ushort badFramesField;
        
        private ushort instFramesField;
        
        private byte masterVolField;
        
        private byte peakMaxField;
        
        private byte bestClassField;
        
        private string impedancesField;
        
        private byte critMaxField;
        
        private byte relativeTimeField;
        
        private byte abrStimLevelField;
        
        private byte abrCouplerField;
        
        private ProbeTypeType probeTypeField;
        
        private ushort abrVersionField;
        
        private sbyte waveExpField;
        
        private string waveDataField;
        
        private string esPeaksField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ushort FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ushort BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ushort InstFrames {
            get {
                return this.instFramesField;
            }
            set {
                this.instFramesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public byte MasterVol {
            get {
                return this.masterVolField;
            }
            set {
                this.masterVolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public byte PeakMax {
            get {
                return this.peakMaxField;
            }
            set {
                this.peakMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public byte BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Impedances {
            get {
                return this.impedancesField;
            }
            set {
                this.impedancesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public byte CritMax {
            get {
                return this.critMaxField;
            }
            set {
                this.critMaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public byte RelativeTime {
            get {
                return this.relativeTimeField;
            }
            set {
                this.relativeTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public byte AbrStimLevel {
            get {
                return this.abrStimLevelField;
            }
            set {
                this.abrStimLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public byte AbrCoupler {
            get {
                return this.abrCouplerField;
            }
            set {
                this.abrCouplerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public ushort AbrVersion {
            get {
                return this.abrVersionField;
            }
            set {
                this.abrVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public sbyte WaveExp {
            get {
                return this.waveExpField;
            }
            set {
                this.waveExpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string WaveData {
            get {
                return this.waveDataField;
            }
            set {
                this.waveDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string EsPeaks {
            get {
                return this.esPeaksField;
            }
            set {
                this.esPeaksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_ABRModelType {
        
        private byte versionField;
        
        private ESII_RightABRTestDataType rightEarDataField;
        
        private ESII_LeftABRTestDataType leftEarDataField;
        
        private string uniqueIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ESII_RightABRTestDataType RightEarData {
            get {
                return this.rightEarDataField;
            }
            set {
                this.rightEarDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ESII_LeftABRTestDataType LeftEarData {
            get {
                return this.leftEarDataField;
            }
            set {
                this.leftEarDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
    }
}
