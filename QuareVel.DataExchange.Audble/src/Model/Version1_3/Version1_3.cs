#pragma warning disable 1591

namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class _SystemModelType {
        
        private SystemModelType systemModelField;
        
        private string idField;
        
        public SystemModelType SystemModel {
            get {
                return this.systemModelField;
            }
            set {
                this.systemModelField = value;
            }
        }
        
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
    public partial class ATACalibrationDataType {
        
        private byte versionField;
        
        private uint lE_thres_micField;
        
        private uint rE_thres_micField;
        
        private uint lE_min_acousticField;
        
        private uint lE_max_acousticField;
        
        private uint rE_min_acousticField;
        
        private uint rE_max_acousticField;
        
        private ushort dB_calLevel1Field;
        
        private uint lE_calLevel1Field;
        
        private uint rE_calLevel1Field;
        
        private ushort dB_calLevel2Field;
        
        private uint lE_calLevel2Field;
        
        private uint rE_calLevel2Field;
        
        private ushort dB_calLevel3Field;
        
        private uint lE_calLevel3Field;
        
        private uint rE_calLevel3Field;
        
        private ushort dB_calLevel4Field;
        
        private uint lE_calLevel4Field;
        
        private uint rE_calLevel4Field;
        
        private ushort dB_calLevel5Field;
        
        private uint lE_calLevel5Field;
        
        private uint rE_calLevel5Field;
        
        private string typeField;
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public uint LE_thres_mic {
            get {
                return this.lE_thres_micField;
            }
            set {
                this.lE_thres_micField = value;
            }
        }
        
        public uint RE_thres_mic {
            get {
                return this.rE_thres_micField;
            }
            set {
                this.rE_thres_micField = value;
            }
        }
        
        public uint LE_min_acoustic {
            get {
                return this.lE_min_acousticField;
            }
            set {
                this.lE_min_acousticField = value;
            }
        }
        
        public uint LE_max_acoustic {
            get {
                return this.lE_max_acousticField;
            }
            set {
                this.lE_max_acousticField = value;
            }
        }
        
        public uint RE_min_acoustic {
            get {
                return this.rE_min_acousticField;
            }
            set {
                this.rE_min_acousticField = value;
            }
        }
        
        public uint RE_max_acoustic {
            get {
                return this.rE_max_acousticField;
            }
            set {
                this.rE_max_acousticField = value;
            }
        }
        
        public ushort DB_calLevel1 {
            get {
                return this.dB_calLevel1Field;
            }
            set {
                this.dB_calLevel1Field = value;
            }
        }
        
        public uint LE_calLevel1 {
            get {
                return this.lE_calLevel1Field;
            }
            set {
                this.lE_calLevel1Field = value;
            }
        }
        
        public uint RE_calLevel1 {
            get {
                return this.rE_calLevel1Field;
            }
            set {
                this.rE_calLevel1Field = value;
            }
        }
        
        public ushort DB_calLevel2 {
            get {
                return this.dB_calLevel2Field;
            }
            set {
                this.dB_calLevel2Field = value;
            }
        }
        
        public uint LE_calLevel2 {
            get {
                return this.lE_calLevel2Field;
            }
            set {
                this.lE_calLevel2Field = value;
            }
        }
        
        public uint RE_calLevel2 {
            get {
                return this.rE_calLevel2Field;
            }
            set {
                this.rE_calLevel2Field = value;
            }
        }
        
        public ushort DB_calLevel3 {
            get {
                return this.dB_calLevel3Field;
            }
            set {
                this.dB_calLevel3Field = value;
            }
        }
        
        public uint LE_calLevel3 {
            get {
                return this.lE_calLevel3Field;
            }
            set {
                this.lE_calLevel3Field = value;
            }
        }
        
        public uint RE_calLevel3 {
            get {
                return this.rE_calLevel3Field;
            }
            set {
                this.rE_calLevel3Field = value;
            }
        }
        
        public ushort DB_calLevel4 {
            get {
                return this.dB_calLevel4Field;
            }
            set {
                this.dB_calLevel4Field = value;
            }
        }
        
        public uint LE_calLevel4 {
            get {
                return this.lE_calLevel4Field;
            }
            set {
                this.lE_calLevel4Field = value;
            }
        }
        
        public uint RE_calLevel4 {
            get {
                return this.rE_calLevel4Field;
            }
            set {
                this.rE_calLevel4Field = value;
            }
        }
        
        public ushort DB_calLevel5 {
            get {
                return this.dB_calLevel5Field;
            }
            set {
                this.dB_calLevel5Field = value;
            }
        }
        
        public uint LE_calLevel5 {
            get {
                return this.lE_calLevel5Field;
            }
            set {
                this.lE_calLevel5Field = value;
            }
        }
        
        public uint RE_calLevel5 {
            get {
                return this.rE_calLevel5Field;
            }
            set {
                this.rE_calLevel5Field = value;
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
    public partial class ProbeModelType {
        
        private byte versionField;
        
        private string serialNumberField;
        
        private string versionField1;
        
        private byte probeTypeField;
        
        private byte compatibleTypeField;
        
        private System.DateTime calibrationDateField;
        
        private System.DateTime nextCalibrationDateField;
        
        private ATACalibrationDataType calibrationDataField;

        private string uniqueIdField;
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        public string Version {
            get {
                return this.versionField1;
            }
            set {
                this.versionField1 = value;
            }
        }
        
        public byte ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        public byte CompatibleType {
            get {
                return this.compatibleTypeField;
            }
            set {
                this.compatibleTypeField = value;
            }
        }
        
        public System.DateTime CalibrationDate {
            get {
                return this.calibrationDateField;
            }
            set {
                this.calibrationDateField = value;
            }
        }
        
        public System.DateTime NextCalibrationDate {
            get {
                return this.nextCalibrationDateField;
            }
            set {
                this.nextCalibrationDateField = value;
            }
        }
        
        public ATACalibrationDataType CalibrationData {
            get {
                return this.calibrationDataField;
            }
            set {
                this.calibrationDataField = value;
            }
        }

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
    public partial class _ProbeModelType {
        
        private ProbeModelType probeModelField;
        
        private string idField;
        
        public ProbeModelType ProbeModel {
            get {
                return this.probeModelField;
            }
            set {
                this.probeModelField = value;
            }
        }
        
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
    public partial class PreampModelType {
        
        private byte versionField;
        
        private string serialNumberField;
        
        private string versionField1;
        
        private byte preampTypeField;
        
        private byte compatibleTypeField;
        
        private System.DateTime manufacturingDateField;

        private string uniqueIdField;

        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        public string Version {
            get {
                return this.versionField1;
            }
            set {
                this.versionField1 = value;
            }
        }
        
        public byte PreampType {
            get {
                return this.preampTypeField;
            }
            set {
                this.preampTypeField = value;
            }
        }
        
        public byte CompatibleType {
            get {
                return this.compatibleTypeField;
            }
            set {
                this.compatibleTypeField = value;
            }
        }
        
        public System.DateTime ManufacturingDate {
            get {
                return this.manufacturingDateField;
            }
            set {
                this.manufacturingDateField = value;
            }
        }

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
    public partial class _PreampModelType {
        
        private PreampModelType preampModelField;
        
        private string idField;
        
        public PreampModelType PreampModel {
            get {
                return this.preampModelField;
            }
            set {
                this.preampModelField = value;
            }
        }
        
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
    public partial class ESII_LeftTeTestDataType {
        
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
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        public ushort FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        public ushort BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }
        
        public ushort InstFrames {
            get {
                return this.instFramesField;
            }
            set {
                this.instFramesField = value;
            }
        }
        
        public byte MasterVol {
            get {
                return this.masterVolField;
            }
            set {
                this.masterVolField = value;
            }
        }
        
        public byte PeakMax {
            get {
                return this.peakMaxField;
            }
            set {
                this.peakMaxField = value;
            }
        }
        
        public byte BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }

        public byte RelativeTime {
            get {
                return this.relativeTimeField;
            }
            set {
                this.relativeTimeField = value;
            }
        }

        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        public byte EvalStart {
            get {
                return this.evalStartField;
            }
            set {
                this.evalStartField = value;
            }
        }
        
        public byte Crit {
            get {
                return this.critField;
            }
            set {
                this.critField = value;
            }
        }
        
        public ushort TeVersion {
            get {
                return this.teVersionField;
            }
            set {
                this.teVersionField = value;
            }
        }
        
        public sbyte WaveExp {
            get {
                return this.waveExpField;
            }
            set {
                this.waveExpField = value;
            }
        }
        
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
    public partial class ProbeTypeType {
        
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
    public partial class ESII_RightTeTestDataType {
        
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
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        public ushort FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        public ushort BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }
        
        public ushort InstFrames {
            get {
                return this.instFramesField;
            }
            set {
                this.instFramesField = value;
            }
        }
        
        public byte MasterVol {
            get {
                return this.masterVolField;
            }
            set {
                this.masterVolField = value;
            }
        }
        
        public byte PeakMax {
            get {
                return this.peakMaxField;
            }
            set {
                this.peakMaxField = value;
            }
        }
        
        public byte BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }

        public byte RelativeTime {
            get {
                return this.relativeTimeField;
            }
            set {
                this.relativeTimeField = value;
            }
        }

        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        public byte EvalStart {
            get {
                return this.evalStartField;
            }
            set {
                this.evalStartField = value;
            }
        }
        
        public byte Crit {
            get {
                return this.critField;
            }
            set {
                this.critField = value;
            }
        }
        
        public ushort TeVersion {
            get {
                return this.teVersionField;
            }
            set {
                this.teVersionField = value;
            }
        }
        
        public sbyte WaveExp {
            get {
                return this.waveExpField;
            }
            set {
                this.waveExpField = value;
            }
        }
        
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
    public partial class ESII_TEOAEModelType {
        
        private byte versionField;
        
        private ESII_RightTeTestDataType rightEarDataField;
        
        private ESII_LeftTeTestDataType leftEarDataField;

        private string uniqueIdField;

        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public ESII_RightTeTestDataType RightEarData {
            get {
                return this.rightEarDataField;
            }
            set {
                this.rightEarDataField = value;
            }
        }
        
        public ESII_LeftTeTestDataType LeftEarData {
            get {
                return this.leftEarDataField;
            }
            set {
                this.leftEarDataField = value;
            }
        }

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
    public partial class ESII_LeftDpTestDataType {
        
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
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public byte CalLevel {
            get {
                return this.calLevelField;
            }
            set {
                this.calLevelField = value;
            }
        }
        
        public byte CalResult {
            get {
                return this.calResultField;
            }
            set {
                this.calResultField = value;
            }
        }
        
        public string SingleResult {
            get {
                return this.singleResultField;
            }
            set {
                this.singleResultField = value;
            }
        }
        
        public string Winners {
            get {
                return this.winnersField;
            }
            set {
                this.winnersField = value;
            }
        }
        
        public string FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        public string MaxCrits {
            get {
                return this.maxCritsField;
            }
            set {
                this.maxCritsField = value;
            }
        }
        
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        public string Frequencies {
            get {
                return this.frequenciesField;
            }
            set {
                this.frequenciesField = value;
            }
        }
        
        public ushort DpVersion {
            get {
                return this.dpVersionField;
            }
            set {
                this.dpVersionField = value;
            }
        }
        
        public string Vectors {
            get {
                return this.vectorsField;
            }
            set {
                this.vectorsField = value;
            }
        }
        
        public string RelTime {
            get {
                return this.relTimeField;
            }
            set {
                this.relTimeField = value;
            }
        }
        
        public byte LeakSkipFlag {
            get {
                return this.leakSkipFlagField;
            }
            set {
                this.leakSkipFlagField = value;
            }
        }
        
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
    public partial class ESII_RightDpTestDataType {
        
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
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public byte CalLevel {
            get {
                return this.calLevelField;
            }
            set {
                this.calLevelField = value;
            }
        }
        
        public byte CalResult {
            get {
                return this.calResultField;
            }
            set {
                this.calResultField = value;
            }
        }
        
        public string SingleResult {
            get {
                return this.singleResultField;
            }
            set {
                this.singleResultField = value;
            }
        }
        
        public string Winners {
            get {
                return this.winnersField;
            }
            set {
                this.winnersField = value;
            }
        }
        
        public string FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        public string MaxCrits {
            get {
                return this.maxCritsField;
            }
            set {
                this.maxCritsField = value;
            }
        }
        
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        public string Frequencies {
            get {
                return this.frequenciesField;
            }
            set {
                this.frequenciesField = value;
            }
        }
        
        public ushort DpVersion {
            get {
                return this.dpVersionField;
            }
            set {
                this.dpVersionField = value;
            }
        }
        
        public string Vectors {
            get {
                return this.vectorsField;
            }
            set {
                this.vectorsField = value;
            }
        }
        
        public string RelTime {
            get {
                return this.relTimeField;
            }
            set {
                this.relTimeField = value;
            }
        }
        
        public byte LeakSkipFlag {
            get {
                return this.leakSkipFlagField;
            }
            set {
                this.leakSkipFlagField = value;
            }
        }
        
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
    public partial class ESII_DPOAEModelType {
        
        private byte versionField;
        
        private ESII_RightDpTestDataType rightEarDataField;
        
        private ESII_LeftDpTestDataType leftEarDataField;
        
        private string uniqueIdField;

        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public ESII_RightDpTestDataType RightEarData {
            get {
                return this.rightEarDataField;
            }
            set {
                this.rightEarDataField = value;
            }
        }
        
        public ESII_LeftDpTestDataType LeftEarData {
            get {
                return this.leftEarDataField;
            }
            set {
                this.leftEarDataField = value;
            }
        }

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
    public partial class ESII_LeftABRTestDataType {
        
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
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        public ushort FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        public ushort BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }
        
        public ushort InstFrames {
            get {
                return this.instFramesField;
            }
            set {
                this.instFramesField = value;
            }
        }
        
        public byte MasterVol {
            get {
                return this.masterVolField;
            }
            set {
                this.masterVolField = value;
            }
        }
        
        public byte PeakMax {
            get {
                return this.peakMaxField;
            }
            set {
                this.peakMaxField = value;
            }
        }
        
        public byte BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }
        
        public string Impedances {
            get {
                return this.impedancesField;
            }
            set {
                this.impedancesField = value;
            }
        }
        
        public byte CritMax {
            get {
                return this.critMaxField;
            }
            set {
                this.critMaxField = value;
            }
        }

        public byte RelativeTime {
            get {
                return this.relativeTimeField;
            }
            set {
                this.relativeTimeField = value;
            }
        }

        public byte AbrStimLevel {
            get {
                return this.abrStimLevelField;
            }
            set {
                this.abrStimLevelField = value;
            }
        }
        
        public byte AbrCoupler {
            get {
                return this.abrCouplerField;
            }
            set {
                this.abrCouplerField = value;
            }
        }
        
        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        public ushort AbrVersion {
            get {
                return this.abrVersionField;
            }
            set {
                this.abrVersionField = value;
            }
        }
        
        public sbyte WaveExp {
            get {
                return this.waveExpField;
            }
            set {
                this.waveExpField = value;
            }
        }
        
        public string WaveData {
            get {
                return this.waveDataField;
            }
            set {
                this.waveDataField = value;
            }
        }
        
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
    public partial class ESII_RightABRTestDataType {
        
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
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        public ushort FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        public ushort BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }
        
        public ushort InstFrames {
            get {
                return this.instFramesField;
            }
            set {
                this.instFramesField = value;
            }
        }
        
        public byte MasterVol {
            get {
                return this.masterVolField;
            }
            set {
                this.masterVolField = value;
            }
        }
        
        public byte PeakMax {
            get {
                return this.peakMaxField;
            }
            set {
                this.peakMaxField = value;
            }
        }
        
        public byte BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }
        
        public string Impedances {
            get {
                return this.impedancesField;
            }
            set {
                this.impedancesField = value;
            }
        }
        
        public byte CritMax {
            get {
                return this.critMaxField;
            }
            set {
                this.critMaxField = value;
            }
        }

        public byte RelativeTime {
            get {
                return this.relativeTimeField;
            }
            set {
                this.relativeTimeField = value;
            }
        }

        public byte AbrStimLevel {
            get {
                return this.abrStimLevelField;
            }
            set {
                this.abrStimLevelField = value;
            }
        }
        
        public byte AbrCoupler {
            get {
                return this.abrCouplerField;
            }
            set {
                this.abrCouplerField = value;
            }
        }
        
        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        public ushort AbrVersion {
            get {
                return this.abrVersionField;
            }
            set {
                this.abrVersionField = value;
            }
        }
        
        public sbyte WaveExp {
            get {
                return this.waveExpField;
            }
            set {
                this.waveExpField = value;
            }
        }
        
        public string WaveData {
            get {
                return this.waveDataField;
            }
            set {
                this.waveDataField = value;
            }
        }
        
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
    public partial class ESII_ABRModelType {
        
        private byte versionField;
        
        private ESII_RightABRTestDataType rightEarDataField;
        
        private ESII_LeftABRTestDataType leftEarDataField;

        private string uniqueIdField;

        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public ESII_RightABRTestDataType RightEarData {
            get {
                return this.rightEarDataField;
            }
            set {
                this.rightEarDataField = value;
            }
        }
        
        public ESII_LeftABRTestDataType LeftEarData {
            get {
                return this.leftEarDataField;
            }
            set {
                this.leftEarDataField = value;
            }
        }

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

#pragma warning restore 1591
