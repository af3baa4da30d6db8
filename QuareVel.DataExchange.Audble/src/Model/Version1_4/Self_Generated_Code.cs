namespace QuareVel.DataExchange.Audble.Model.Version1_4 {
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class LeftDpResultType {
        
        private byte versionField;
        
        private double artifactsField;
        
        private double aUDXSerialField;
        
        private double audxTestIDField;
        
        private string printedField;
        
        private double protocolIDField;
        
        private double stabilityField;
        
        private double sweepsField;
        
        private string testOriginField;
        
        private string typeField;
        
        /// <remarks/>
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public double Artifacts {
            get {
                return this.artifactsField;
            }
            set {
                this.artifactsField = value;
            }
        }
        
        /// <remarks/>
        public double AUDXSerial {
            get {
                return this.aUDXSerialField;
            }
            set {
                this.aUDXSerialField = value;
            }
        }
        
        /// <remarks/>
        public double AudxTestID {
            get {
                return this.audxTestIDField;
            }
            set {
                this.audxTestIDField = value;
            }
        }
        
        /// <remarks/>
        public string Printed {
            get {
                return this.printedField;
            }
            set {
                this.printedField = value;
            }
        }
        
        /// <remarks/>
        public double ProtocolID {
            get {
                return this.protocolIDField;
            }
            set {
                this.protocolIDField = value;
            }
        }
        
        /// <remarks/>
        public double Stability {
            get {
                return this.stabilityField;
            }
            set {
                this.stabilityField = value;
            }
        }
        
        /// <remarks/>
        public double Sweeps {
            get {
                return this.sweepsField;
            }
            set {
                this.sweepsField = value;
            }
        }
        
        /// <remarks/>
        public string TestOrigin {
            get {
                return this.testOriginField;
            }
            set {
                this.testOriginField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class ABaer_DPOAETestModelType {
        
        private byte versionField;
        
        private LeftDpResultType left_Dp_ResultField;
        
        private RightDpResultType right_Dp_ResultField;
        
        private string uniqueIdField;
        
        /// <remarks/>
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public LeftDpResultType Left_Dp_Result {
            get {
                return this.left_Dp_ResultField;
            }
            set {
                this.left_Dp_ResultField = value;
            }
        }
        
        /// <remarks/>
        public RightDpResultType Right_Dp_Result {
            get {
                return this.right_Dp_ResultField;
            }
            set {
                this.right_Dp_ResultField = value;
            }
        }
        
        /// <remarks/>
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class RightAbrResultType {
        
        private byte versionField;
        
        private int recordNumberField;
        
        private int channelNumberField;
        
        private int channelTypeField;
        
        private double aDConstantField;
        
        private double uVBitsField;
        
        private string dataField;
        
        private double aBAERScoreField;
        
        private double avgsPerBlockField;
        
        private double sweepPntSvd1Field;
        
        private double sweepPntSvd2Field;
        
        private double calcParam1Field;
        
        private double calcParam2Field;
        
        private double calcParam3Field;
        
        private double calcParam4Field;
        
        private double calcParam5Field;
        
        private double calcParam6Field;
        
        private double calcParam7Field;
        
        private double calcParam8Field;
        
        private double calcParam9Field;
        
        private double calcParam10Field;
        
        private double shiftsNumberField;
        
        private double pointsToSkipField;
        
        private double numberOfAbaerPointsField;
        
        private double insertDelayField;
        
        private double rateField;
        
        private double transducerField;
        
        private double stimTypeField;
        
        private double stimPolarityField;
        
        private double stimIntensityField;
        
        private double intensityScaleOffsetdBField;
        
        private string intensityScaleNameField;
        
        private double stimFrequencyField;
        
        private string stimRiseTimeField;
        
        private double stimPlateauTimeField;
        
        private double stimRampTypeField;
        
        private double stimEarField;
        
        private double stimClickDurationField;
        
        private double stimMaskTypeField;
        
        private double stimMaskIntensityField;
        
        private double stimMaskEarField;
        
        private double stimModeField;
        
        private double stimIDField;
        
        private double checkFitStartField;
        
        private double checkFitStopField;
        
        private double sweepsRequestedField;
        
        private double sweepsAveragedField;
        
        private double sweepsRejectedField;
        
        private double gainField;
        
        private double highPassFilterField;
        
        private double lowPassFilterField;
        
        private double notchFilterField;
        
        private bool artifactRejectField;
        
        private double nCVDistanceField;
        
        private string montageField;
        
        private double activeElectrodeField;
        
        private double referenceElectrodeField;
        
        private string smartTagField;
        
        private double impedanceActiveStartField;
        
        private double impedanceActiveStopField;
        
        private double impedanceReferenceStartField;
        
        private double impedanceReferenceStopField;
        
        private double impedanceGroundStartField;
        
        private double impedanceGroundStopField;
        
        private double calibrationField;
        
        private double noiseValueField;
        
        private double scaleFactorField;
        
        private double averageModeField;
        
        private double stimTableField;
        
        private double artifactLevelPercentField;
        
        private double numberofChannelsField;
        
        private double windowField;
        
        private double numberofPointsField;
        
        private System.DateTime startTime1Field;
        
        private System.DateTime stopTimeField;
        
        private double prePostPointsField;
        
        private double blockedPointsField;
        
        private string comment1Field;
        
        private double ePVersionField;
        
        private double ePModelField;
        
        private double aDBitsField;
        
        private double p300RatioField;
        
        private double aEPSEPRatioField;
        
        private double autoResultField;
        
        private string typeField;
        
        /// <remarks/>
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public int RecordNumber {
            get {
                return this.recordNumberField;
            }
            set {
                this.recordNumberField = value;
            }
        }
        
        /// <remarks/>
        public int ChannelNumber {
            get {
                return this.channelNumberField;
            }
            set {
                this.channelNumberField = value;
            }
        }
        
        /// <remarks/>
        public int ChannelType {
            get {
                return this.channelTypeField;
            }
            set {
                this.channelTypeField = value;
            }
        }
        
        /// <remarks/>
        public double ADConstant {
            get {
                return this.aDConstantField;
            }
            set {
                this.aDConstantField = value;
            }
        }
        
        /// <remarks/>
        public double uVBits {
            get {
                return this.uVBitsField;
            }
            set {
                this.uVBitsField = value;
            }
        }
        
        /// <remarks/>
        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        /// <remarks/>
        public double ABAERScore {
            get {
                return this.aBAERScoreField;
            }
            set {
                this.aBAERScoreField = value;
            }
        }
        
        /// <remarks/>
        public double AvgsPerBlock {
            get {
                return this.avgsPerBlockField;
            }
            set {
                this.avgsPerBlockField = value;
            }
        }
        
        /// <remarks/>
        public double SweepPntSvd1 {
            get {
                return this.sweepPntSvd1Field;
            }
            set {
                this.sweepPntSvd1Field = value;
            }
        }
        
        /// <remarks/>
        public double SweepPntSvd2 {
            get {
                return this.sweepPntSvd2Field;
            }
            set {
                this.sweepPntSvd2Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam1 {
            get {
                return this.calcParam1Field;
            }
            set {
                this.calcParam1Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam2 {
            get {
                return this.calcParam2Field;
            }
            set {
                this.calcParam2Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam3 {
            get {
                return this.calcParam3Field;
            }
            set {
                this.calcParam3Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam4 {
            get {
                return this.calcParam4Field;
            }
            set {
                this.calcParam4Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam5 {
            get {
                return this.calcParam5Field;
            }
            set {
                this.calcParam5Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam6 {
            get {
                return this.calcParam6Field;
            }
            set {
                this.calcParam6Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam7 {
            get {
                return this.calcParam7Field;
            }
            set {
                this.calcParam7Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam8 {
            get {
                return this.calcParam8Field;
            }
            set {
                this.calcParam8Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam9 {
            get {
                return this.calcParam9Field;
            }
            set {
                this.calcParam9Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam10 {
            get {
                return this.calcParam10Field;
            }
            set {
                this.calcParam10Field = value;
            }
        }
        
        /// <remarks/>
        public double ShiftsNumber {
            get {
                return this.shiftsNumberField;
            }
            set {
                this.shiftsNumberField = value;
            }
        }
        
        /// <remarks/>
        public double PointsToSkip {
            get {
                return this.pointsToSkipField;
            }
            set {
                this.pointsToSkipField = value;
            }
        }
        
        /// <remarks/>
        public double NumberOfAbaerPoints {
            get {
                return this.numberOfAbaerPointsField;
            }
            set {
                this.numberOfAbaerPointsField = value;
            }
        }
        
        /// <remarks/>
        public double InsertDelay {
            get {
                return this.insertDelayField;
            }
            set {
                this.insertDelayField = value;
            }
        }
        
        /// <remarks/>
        public double Rate {
            get {
                return this.rateField;
            }
            set {
                this.rateField = value;
            }
        }
        
        /// <remarks/>
        public double Transducer {
            get {
                return this.transducerField;
            }
            set {
                this.transducerField = value;
            }
        }
        
        /// <remarks/>
        public double StimType {
            get {
                return this.stimTypeField;
            }
            set {
                this.stimTypeField = value;
            }
        }
        
        /// <remarks/>
        public double StimPolarity {
            get {
                return this.stimPolarityField;
            }
            set {
                this.stimPolarityField = value;
            }
        }
        
        /// <remarks/>
        public double StimIntensity {
            get {
                return this.stimIntensityField;
            }
            set {
                this.stimIntensityField = value;
            }
        }
        
        /// <remarks/>
        public double IntensityScaleOffsetdB {
            get {
                return this.intensityScaleOffsetdBField;
            }
            set {
                this.intensityScaleOffsetdBField = value;
            }
        }
        
        /// <remarks/>
        public string IntensityScaleName {
            get {
                return this.intensityScaleNameField;
            }
            set {
                this.intensityScaleNameField = value;
            }
        }
        
        /// <remarks/>
        public double StimFrequency {
            get {
                return this.stimFrequencyField;
            }
            set {
                this.stimFrequencyField = value;
            }
        }
        
        /// <remarks/>
        public string StimRiseTime {
            get {
                return this.stimRiseTimeField;
            }
            set {
                this.stimRiseTimeField = value;
            }
        }
        
        /// <remarks/>
        public double StimPlateauTime {
            get {
                return this.stimPlateauTimeField;
            }
            set {
                this.stimPlateauTimeField = value;
            }
        }
        
        /// <remarks/>
        public double StimRampType {
            get {
                return this.stimRampTypeField;
            }
            set {
                this.stimRampTypeField = value;
            }
        }
        
        /// <remarks/>
        public double StimEar {
            get {
                return this.stimEarField;
            }
            set {
                this.stimEarField = value;
            }
        }
        
        /// <remarks/>
        public double StimClickDuration {
            get {
                return this.stimClickDurationField;
            }
            set {
                this.stimClickDurationField = value;
            }
        }
        
        /// <remarks/>
        public double StimMaskType {
            get {
                return this.stimMaskTypeField;
            }
            set {
                this.stimMaskTypeField = value;
            }
        }
        
        /// <remarks/>
        public double StimMaskIntensity {
            get {
                return this.stimMaskIntensityField;
            }
            set {
                this.stimMaskIntensityField = value;
            }
        }
        
        /// <remarks/>
        public double StimMaskEar {
            get {
                return this.stimMaskEarField;
            }
            set {
                this.stimMaskEarField = value;
            }
        }
        
        /// <remarks/>
        public double StimMode {
            get {
                return this.stimModeField;
            }
            set {
                this.stimModeField = value;
            }
        }
        
        /// <remarks/>
        public double StimID {
            get {
                return this.stimIDField;
            }
            set {
                this.stimIDField = value;
            }
        }
        
        /// <remarks/>
        public double CheckFitStart {
            get {
                return this.checkFitStartField;
            }
            set {
                this.checkFitStartField = value;
            }
        }
        
        /// <remarks/>
        public double CheckFitStop {
            get {
                return this.checkFitStopField;
            }
            set {
                this.checkFitStopField = value;
            }
        }
        
        /// <remarks/>
        public double SweepsRequested {
            get {
                return this.sweepsRequestedField;
            }
            set {
                this.sweepsRequestedField = value;
            }
        }
        
        /// <remarks/>
        public double SweepsAveraged {
            get {
                return this.sweepsAveragedField;
            }
            set {
                this.sweepsAveragedField = value;
            }
        }
        
        /// <remarks/>
        public double SweepsRejected {
            get {
                return this.sweepsRejectedField;
            }
            set {
                this.sweepsRejectedField = value;
            }
        }
        
        /// <remarks/>
        public double Gain {
            get {
                return this.gainField;
            }
            set {
                this.gainField = value;
            }
        }
        
        /// <remarks/>
        public double HighPassFilter {
            get {
                return this.highPassFilterField;
            }
            set {
                this.highPassFilterField = value;
            }
        }
        
        /// <remarks/>
        public double LowPassFilter {
            get {
                return this.lowPassFilterField;
            }
            set {
                this.lowPassFilterField = value;
            }
        }
        
        /// <remarks/>
        public double NotchFilter {
            get {
                return this.notchFilterField;
            }
            set {
                this.notchFilterField = value;
            }
        }
        
        /// <remarks/>
        public bool ArtifactReject {
            get {
                return this.artifactRejectField;
            }
            set {
                this.artifactRejectField = value;
            }
        }
        
        /// <remarks/>
        public double NCVDistance {
            get {
                return this.nCVDistanceField;
            }
            set {
                this.nCVDistanceField = value;
            }
        }
        
        /// <remarks/>
        public string Montage {
            get {
                return this.montageField;
            }
            set {
                this.montageField = value;
            }
        }
        
        /// <remarks/>
        public double ActiveElectrode {
            get {
                return this.activeElectrodeField;
            }
            set {
                this.activeElectrodeField = value;
            }
        }
        
        /// <remarks/>
        public double ReferenceElectrode {
            get {
                return this.referenceElectrodeField;
            }
            set {
                this.referenceElectrodeField = value;
            }
        }
        
        /// <remarks/>
        public string SmartTag {
            get {
                return this.smartTagField;
            }
            set {
                this.smartTagField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceActiveStart {
            get {
                return this.impedanceActiveStartField;
            }
            set {
                this.impedanceActiveStartField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceActiveStop {
            get {
                return this.impedanceActiveStopField;
            }
            set {
                this.impedanceActiveStopField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceReferenceStart {
            get {
                return this.impedanceReferenceStartField;
            }
            set {
                this.impedanceReferenceStartField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceReferenceStop {
            get {
                return this.impedanceReferenceStopField;
            }
            set {
                this.impedanceReferenceStopField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceGroundStart {
            get {
                return this.impedanceGroundStartField;
            }
            set {
                this.impedanceGroundStartField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceGroundStop {
            get {
                return this.impedanceGroundStopField;
            }
            set {
                this.impedanceGroundStopField = value;
            }
        }
        
        /// <remarks/>
        public double Calibration {
            get {
                return this.calibrationField;
            }
            set {
                this.calibrationField = value;
            }
        }
        
        /// <remarks/>
        public double NoiseValue {
            get {
                return this.noiseValueField;
            }
            set {
                this.noiseValueField = value;
            }
        }
        
        /// <remarks/>
        public double ScaleFactor {
            get {
                return this.scaleFactorField;
            }
            set {
                this.scaleFactorField = value;
            }
        }
        
        /// <remarks/>
        public double AverageMode {
            get {
                return this.averageModeField;
            }
            set {
                this.averageModeField = value;
            }
        }
        
        /// <remarks/>
        public double StimTable {
            get {
                return this.stimTableField;
            }
            set {
                this.stimTableField = value;
            }
        }
        
        /// <remarks/>
        public double ArtifactLevelPercent {
            get {
                return this.artifactLevelPercentField;
            }
            set {
                this.artifactLevelPercentField = value;
            }
        }
        
        /// <remarks/>
        public double NumberofChannels {
            get {
                return this.numberofChannelsField;
            }
            set {
                this.numberofChannelsField = value;
            }
        }
        
        /// <remarks/>
        public double Window {
            get {
                return this.windowField;
            }
            set {
                this.windowField = value;
            }
        }
        
        /// <remarks/>
        public double NumberofPoints {
            get {
                return this.numberofPointsField;
            }
            set {
                this.numberofPointsField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime StartTime1 {
            get {
                return this.startTime1Field;
            }
            set {
                this.startTime1Field = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime StopTime {
            get {
                return this.stopTimeField;
            }
            set {
                this.stopTimeField = value;
            }
        }
        
        /// <remarks/>
        public double PrePostPoints {
            get {
                return this.prePostPointsField;
            }
            set {
                this.prePostPointsField = value;
            }
        }
        
        /// <remarks/>
        public double BlockedPoints {
            get {
                return this.blockedPointsField;
            }
            set {
                this.blockedPointsField = value;
            }
        }
        
        /// <remarks/>
        public string Comment1 {
            get {
                return this.comment1Field;
            }
            set {
                this.comment1Field = value;
            }
        }
        
        /// <remarks/>
        public double EPVersion {
            get {
                return this.ePVersionField;
            }
            set {
                this.ePVersionField = value;
            }
        }
        
        /// <remarks/>
        public double EPModel {
            get {
                return this.ePModelField;
            }
            set {
                this.ePModelField = value;
            }
        }
        
        /// <remarks/>
        public double ADBits {
            get {
                return this.aDBitsField;
            }
            set {
                this.aDBitsField = value;
            }
        }
        
        /// <remarks/>
        public double P300Ratio {
            get {
                return this.p300RatioField;
            }
            set {
                this.p300RatioField = value;
            }
        }
        
        /// <remarks/>
        public double AEPSEPRatio {
            get {
                return this.aEPSEPRatioField;
            }
            set {
                this.aEPSEPRatioField = value;
            }
        }
        
        /// <remarks/>
        public double AutoResult {
            get {
                return this.autoResultField;
            }
            set {
                this.autoResultField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class LeftAbrResultType {
        
        private byte versionField;
        
        private int recordNumberField;
        
        private int channelNumberField;
        
        private int channelTypeField;
        
        private double aDConstantField;
        
        private double uVBitsField;
        
        private string dataField;
        
        private double aBAERScoreField;
        
        private double avgsPerBlockField;
        
        private double sweepPntSvd1Field;
        
        private double sweepPntSvd2Field;
        
        private double calcParam1Field;
        
        private double calcParam2Field;
        
        private double calcParam3Field;
        
        private double calcParam4Field;
        
        private double calcParam5Field;
        
        private double calcParam6Field;
        
        private double calcParam7Field;
        
        private double calcParam8Field;
        
        private double calcParam9Field;
        
        private double calcParam10Field;
        
        private double shiftsNumberField;
        
        private double pointsToSkipField;
        
        private double numberOfAbaerPointsField;
        
        private double insertDelayField;
        
        private double rateField;
        
        private double transducerField;
        
        private double stimTypeField;
        
        private double stimPolarityField;
        
        private double stimIntensityField;
        
        private double intensityScaleOffsetdBField;
        
        private string intensityScaleNameField;
        
        private double stimFrequencyField;
        
        private string stimRiseTimeField;
        
        private double stimPlateauTimeField;
        
        private double stimRampTypeField;
        
        private double stimEarField;
        
        private double stimClickDurationField;
        
        private double stimMaskTypeField;
        
        private double stimMaskIntensityField;
        
        private double stimMaskEarField;
        
        private double stimModeField;
        
        private double stimIDField;
        
        private double checkFitStartField;
        
        private double checkFitStopField;
        
        private double sweepsRequestedField;
        
        private double sweepsAveragedField;
        
        private double sweepsRejectedField;
        
        private double gainField;
        
        private double highPassFilterField;
        
        private double lowPassFilterField;
        
        private double notchFilterField;
        
        private string artifactRejectField;
        
        private double nCVDistanceField;
        
        private string montageField;
        
        private double activeElectrodeField;
        
        private double referenceElectrodeField;
        
        private string smartTagField;
        
        private double impedanceActiveStartField;
        
        private double impedanceActiveStopField;
        
        private double impedanceReferenceStartField;
        
        private double impedanceReferenceStopField;
        
        private double impedanceGroundStartField;
        
        private double impedanceGroundStopField;
        
        private double calibrationField;
        
        private double noiseValueField;
        
        private double scaleFactorField;
        
        private double averageModeField;
        
        private double stimTableField;
        
        private double artifactLevelPercentField;
        
        private double numberofChannelsField;
        
        private double windowField;
        
        private double numberofPointsField;
        
        private System.DateTime startTime1Field;
        
        private System.DateTime stopTimeField;
        
        private double prePostPointsField;
        
        private double blockedPointsField;
        
        private string comment1Field;
        
        private double ePVersionField;
        
        private double ePModelField;
        
        private double aDBitsField;
        
        private double p300RatioField;
        
        private double aEPSEPRatioField;
        
        private double autoResultField;
        
        private string typeField;
        
        /// <remarks/>
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public int RecordNumber {
            get {
                return this.recordNumberField;
            }
            set {
                this.recordNumberField = value;
            }
        }
        
        /// <remarks/>
        public int ChannelNumber {
            get {
                return this.channelNumberField;
            }
            set {
                this.channelNumberField = value;
            }
        }
        
        /// <remarks/>
        public int ChannelType {
            get {
                return this.channelTypeField;
            }
            set {
                this.channelTypeField = value;
            }
        }
        
        /// <remarks/>
        public double ADConstant {
            get {
                return this.aDConstantField;
            }
            set {
                this.aDConstantField = value;
            }
        }
        
        /// <remarks/>
        public double uVBits {
            get {
                return this.uVBitsField;
            }
            set {
                this.uVBitsField = value;
            }
        }
        
        /// <remarks/>
        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        /// <remarks/>
        public double ABAERScore {
            get {
                return this.aBAERScoreField;
            }
            set {
                this.aBAERScoreField = value;
            }
        }
        
        /// <remarks/>
        public double AvgsPerBlock {
            get {
                return this.avgsPerBlockField;
            }
            set {
                this.avgsPerBlockField = value;
            }
        }
        
        /// <remarks/>
        public double SweepPntSvd1 {
            get {
                return this.sweepPntSvd1Field;
            }
            set {
                this.sweepPntSvd1Field = value;
            }
        }
        
        /// <remarks/>
        public double SweepPntSvd2 {
            get {
                return this.sweepPntSvd2Field;
            }
            set {
                this.sweepPntSvd2Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam1 {
            get {
                return this.calcParam1Field;
            }
            set {
                this.calcParam1Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam2 {
            get {
                return this.calcParam2Field;
            }
            set {
                this.calcParam2Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam3 {
            get {
                return this.calcParam3Field;
            }
            set {
                this.calcParam3Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam4 {
            get {
                return this.calcParam4Field;
            }
            set {
                this.calcParam4Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam5 {
            get {
                return this.calcParam5Field;
            }
            set {
                this.calcParam5Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam6 {
            get {
                return this.calcParam6Field;
            }
            set {
                this.calcParam6Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam7 {
            get {
                return this.calcParam7Field;
            }
            set {
                this.calcParam7Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam8 {
            get {
                return this.calcParam8Field;
            }
            set {
                this.calcParam8Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam9 {
            get {
                return this.calcParam9Field;
            }
            set {
                this.calcParam9Field = value;
            }
        }
        
        /// <remarks/>
        public double CalcParam10 {
            get {
                return this.calcParam10Field;
            }
            set {
                this.calcParam10Field = value;
            }
        }
        
        /// <remarks/>
        public double ShiftsNumber {
            get {
                return this.shiftsNumberField;
            }
            set {
                this.shiftsNumberField = value;
            }
        }
        
        /// <remarks/>
        public double PointsToSkip {
            get {
                return this.pointsToSkipField;
            }
            set {
                this.pointsToSkipField = value;
            }
        }
        
        /// <remarks/>
        public double NumberOfAbaerPoints {
            get {
                return this.numberOfAbaerPointsField;
            }
            set {
                this.numberOfAbaerPointsField = value;
            }
        }
        
        /// <remarks/>
        public double InsertDelay {
            get {
                return this.insertDelayField;
            }
            set {
                this.insertDelayField = value;
            }
        }
        
        /// <remarks/>
        public double Rate {
            get {
                return this.rateField;
            }
            set {
                this.rateField = value;
            }
        }
        
        /// <remarks/>
        public double Transducer {
            get {
                return this.transducerField;
            }
            set {
                this.transducerField = value;
            }
        }
        
        /// <remarks/>
        public double StimType {
            get {
                return this.stimTypeField;
            }
            set {
                this.stimTypeField = value;
            }
        }
        
        /// <remarks/>
        public double StimPolarity {
            get {
                return this.stimPolarityField;
            }
            set {
                this.stimPolarityField = value;
            }
        }
        
        /// <remarks/>
        public double StimIntensity {
            get {
                return this.stimIntensityField;
            }
            set {
                this.stimIntensityField = value;
            }
        }
        
        /// <remarks/>
        public double IntensityScaleOffsetdB {
            get {
                return this.intensityScaleOffsetdBField;
            }
            set {
                this.intensityScaleOffsetdBField = value;
            }
        }
        
        /// <remarks/>
        public string IntensityScaleName {
            get {
                return this.intensityScaleNameField;
            }
            set {
                this.intensityScaleNameField = value;
            }
        }
        
        /// <remarks/>
        public double StimFrequency {
            get {
                return this.stimFrequencyField;
            }
            set {
                this.stimFrequencyField = value;
            }
        }
        
        /// <remarks/>
        public string StimRiseTime {
            get {
                return this.stimRiseTimeField;
            }
            set {
                this.stimRiseTimeField = value;
            }
        }
        
        /// <remarks/>
        public double StimPlateauTime {
            get {
                return this.stimPlateauTimeField;
            }
            set {
                this.stimPlateauTimeField = value;
            }
        }
        
        /// <remarks/>
        public double StimRampType {
            get {
                return this.stimRampTypeField;
            }
            set {
                this.stimRampTypeField = value;
            }
        }
        
        /// <remarks/>
        public double StimEar {
            get {
                return this.stimEarField;
            }
            set {
                this.stimEarField = value;
            }
        }
        
        /// <remarks/>
        public double StimClickDuration {
            get {
                return this.stimClickDurationField;
            }
            set {
                this.stimClickDurationField = value;
            }
        }
        
        /// <remarks/>
        public double StimMaskType {
            get {
                return this.stimMaskTypeField;
            }
            set {
                this.stimMaskTypeField = value;
            }
        }
        
        /// <remarks/>
        public double StimMaskIntensity {
            get {
                return this.stimMaskIntensityField;
            }
            set {
                this.stimMaskIntensityField = value;
            }
        }
        
        /// <remarks/>
        public double StimMaskEar {
            get {
                return this.stimMaskEarField;
            }
            set {
                this.stimMaskEarField = value;
            }
        }
        
        /// <remarks/>
        public double StimMode {
            get {
                return this.stimModeField;
            }
            set {
                this.stimModeField = value;
            }
        }
        
        /// <remarks/>
        public double StimID {
            get {
                return this.stimIDField;
            }
            set {
                this.stimIDField = value;
            }
        }
        
        /// <remarks/>
        public double CheckFitStart {
            get {
                return this.checkFitStartField;
            }
            set {
                this.checkFitStartField = value;
            }
        }
        
        /// <remarks/>
        public double CheckFitStop {
            get {
                return this.checkFitStopField;
            }
            set {
                this.checkFitStopField = value;
            }
        }
        
        /// <remarks/>
        public double SweepsRequested {
            get {
                return this.sweepsRequestedField;
            }
            set {
                this.sweepsRequestedField = value;
            }
        }
        
        /// <remarks/>
        public double SweepsAveraged {
            get {
                return this.sweepsAveragedField;
            }
            set {
                this.sweepsAveragedField = value;
            }
        }
        
        /// <remarks/>
        public double SweepsRejected {
            get {
                return this.sweepsRejectedField;
            }
            set {
                this.sweepsRejectedField = value;
            }
        }
        
        /// <remarks/>
        public double Gain {
            get {
                return this.gainField;
            }
            set {
                this.gainField = value;
            }
        }
        
        /// <remarks/>
        public double HighPassFilter {
            get {
                return this.highPassFilterField;
            }
            set {
                this.highPassFilterField = value;
            }
        }
        
        /// <remarks/>
        public double LowPassFilter {
            get {
                return this.lowPassFilterField;
            }
            set {
                this.lowPassFilterField = value;
            }
        }
        
        /// <remarks/>
        public double NotchFilter {
            get {
                return this.notchFilterField;
            }
            set {
                this.notchFilterField = value;
            }
        }
        
        /// <remarks/>
        public string ArtifactReject {
            get {
                return this.artifactRejectField;
            }
            set {
                this.artifactRejectField = value;
            }
        }
        
        /// <remarks/>
        public double NCVDistance {
            get {
                return this.nCVDistanceField;
            }
            set {
                this.nCVDistanceField = value;
            }
        }
        
        /// <remarks/>
        public string Montage {
            get {
                return this.montageField;
            }
            set {
                this.montageField = value;
            }
        }
        
        /// <remarks/>
        public double ActiveElectrode {
            get {
                return this.activeElectrodeField;
            }
            set {
                this.activeElectrodeField = value;
            }
        }
        
        /// <remarks/>
        public double ReferenceElectrode {
            get {
                return this.referenceElectrodeField;
            }
            set {
                this.referenceElectrodeField = value;
            }
        }
        
        /// <remarks/>
        public string SmartTag {
            get {
                return this.smartTagField;
            }
            set {
                this.smartTagField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceActiveStart {
            get {
                return this.impedanceActiveStartField;
            }
            set {
                this.impedanceActiveStartField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceActiveStop {
            get {
                return this.impedanceActiveStopField;
            }
            set {
                this.impedanceActiveStopField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceReferenceStart {
            get {
                return this.impedanceReferenceStartField;
            }
            set {
                this.impedanceReferenceStartField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceReferenceStop {
            get {
                return this.impedanceReferenceStopField;
            }
            set {
                this.impedanceReferenceStopField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceGroundStart {
            get {
                return this.impedanceGroundStartField;
            }
            set {
                this.impedanceGroundStartField = value;
            }
        }
        
        /// <remarks/>
        public double ImpedanceGroundStop {
            get {
                return this.impedanceGroundStopField;
            }
            set {
                this.impedanceGroundStopField = value;
            }
        }
        
        /// <remarks/>
        public double Calibration {
            get {
                return this.calibrationField;
            }
            set {
                this.calibrationField = value;
            }
        }
        
        /// <remarks/>
        public double NoiseValue {
            get {
                return this.noiseValueField;
            }
            set {
                this.noiseValueField = value;
            }
        }
        
        /// <remarks/>
        public double ScaleFactor {
            get {
                return this.scaleFactorField;
            }
            set {
                this.scaleFactorField = value;
            }
        }
        
        /// <remarks/>
        public double AverageMode {
            get {
                return this.averageModeField;
            }
            set {
                this.averageModeField = value;
            }
        }
        
        /// <remarks/>
        public double StimTable {
            get {
                return this.stimTableField;
            }
            set {
                this.stimTableField = value;
            }
        }
        
        /// <remarks/>
        public double ArtifactLevelPercent {
            get {
                return this.artifactLevelPercentField;
            }
            set {
                this.artifactLevelPercentField = value;
            }
        }
        
        /// <remarks/>
        public double NumberofChannels {
            get {
                return this.numberofChannelsField;
            }
            set {
                this.numberofChannelsField = value;
            }
        }
        
        /// <remarks/>
        public double Window {
            get {
                return this.windowField;
            }
            set {
                this.windowField = value;
            }
        }
        
        /// <remarks/>
        public double NumberofPoints {
            get {
                return this.numberofPointsField;
            }
            set {
                this.numberofPointsField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime StartTime1 {
            get {
                return this.startTime1Field;
            }
            set {
                this.startTime1Field = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime StopTime {
            get {
                return this.stopTimeField;
            }
            set {
                this.stopTimeField = value;
            }
        }
        
        /// <remarks/>
        public double PrePostPoints {
            get {
                return this.prePostPointsField;
            }
            set {
                this.prePostPointsField = value;
            }
        }
        
        /// <remarks/>
        public double BlockedPoints {
            get {
                return this.blockedPointsField;
            }
            set {
                this.blockedPointsField = value;
            }
        }
        
        /// <remarks/>
        public string Comment1 {
            get {
                return this.comment1Field;
            }
            set {
                this.comment1Field = value;
            }
        }
        
        /// <remarks/>
        public double EPVersion {
            get {
                return this.ePVersionField;
            }
            set {
                this.ePVersionField = value;
            }
        }
        
        /// <remarks/>
        public double EPModel {
            get {
                return this.ePModelField;
            }
            set {
                this.ePModelField = value;
            }
        }
        
        /// <remarks/>
        public double ADBits {
            get {
                return this.aDBitsField;
            }
            set {
                this.aDBitsField = value;
            }
        }
        
        /// <remarks/>
        public double P300Ratio {
            get {
                return this.p300RatioField;
            }
            set {
                this.p300RatioField = value;
            }
        }
        
        /// <remarks/>
        public double AEPSEPRatio {
            get {
                return this.aEPSEPRatioField;
            }
            set {
                this.aEPSEPRatioField = value;
            }
        }
        
        /// <remarks/>
        public double AutoResult {
            get {
                return this.autoResultField;
            }
            set {
                this.autoResultField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class ABaer_ABRTestModelType {
        
        private byte versionField;
        
        private LeftAbrResultType left_Abr_ResultField;
        
        private RightAbrResultType right_Abr_ResultField;
        
        private string uniqueIdField;
        
        /// <remarks/>
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public LeftAbrResultType Left_Abr_Result {
            get {
                return this.left_Abr_ResultField;
            }
            set {
                this.left_Abr_ResultField = value;
            }
        }
        
        /// <remarks/>
        public RightAbrResultType Right_Abr_Result {
            get {
                return this.right_Abr_ResultField;
            }
            set {
                this.right_Abr_ResultField = value;
            }
        }
        
        /// <remarks/>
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
