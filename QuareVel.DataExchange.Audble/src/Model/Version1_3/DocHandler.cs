namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    using System.Xml.Serialization;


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
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public int RecordNumber {
            get {
                return this.recordNumberField;
            }
            set {
                this.recordNumberField = value;
            }
        }
        
        public int ChannelNumber {
            get {
                return this.channelNumberField;
            }
            set {
                this.channelNumberField = value;
            }
        }
        
        public int ChannelType {
            get {
                return this.channelTypeField;
            }
            set {
                this.channelTypeField = value;
            }
        }
        
        public double ADConstant {
            get {
                return this.aDConstantField;
            }
            set {
                this.aDConstantField = value;
            }
        }
        
        public double uVBits {
            get {
                return this.uVBitsField;
            }
            set {
                this.uVBitsField = value;
            }
        }
        
        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public double ABAERScore {
            get {
                return this.aBAERScoreField;
            }
            set {
                this.aBAERScoreField = value;
            }
        }
        
        public double AvgsPerBlock {
            get {
                return this.avgsPerBlockField;
            }
            set {
                this.avgsPerBlockField = value;
            }
        }
        
        public double SweepPntSvd1 {
            get {
                return this.sweepPntSvd1Field;
            }
            set {
                this.sweepPntSvd1Field = value;
            }
        }
        
        public double SweepPntSvd2 {
            get {
                return this.sweepPntSvd2Field;
            }
            set {
                this.sweepPntSvd2Field = value;
            }
        }
        
        public double CalcParam1 {
            get {
                return this.calcParam1Field;
            }
            set {
                this.calcParam1Field = value;
            }
        }
        
        public double CalcParam2 {
            get {
                return this.calcParam2Field;
            }
            set {
                this.calcParam2Field = value;
            }
        }
        
        public double CalcParam3 {
            get {
                return this.calcParam3Field;
            }
            set {
                this.calcParam3Field = value;
            }
        }
        
        public double CalcParam4 {
            get {
                return this.calcParam4Field;
            }
            set {
                this.calcParam4Field = value;
            }
        }
        
        public double CalcParam5 {
            get {
                return this.calcParam5Field;
            }
            set {
                this.calcParam5Field = value;
            }
        }
        
        public double CalcParam6 {
            get {
                return this.calcParam6Field;
            }
            set {
                this.calcParam6Field = value;
            }
        }
        
        public double CalcParam7 {
            get {
                return this.calcParam7Field;
            }
            set {
                this.calcParam7Field = value;
            }
        }
        
        public double CalcParam8 {
            get {
                return this.calcParam8Field;
            }
            set {
                this.calcParam8Field = value;
            }
        }
        
        public double CalcParam9 {
            get {
                return this.calcParam9Field;
            }
            set {
                this.calcParam9Field = value;
            }
        }
        
        public double CalcParam10 {
            get {
                return this.calcParam10Field;
            }
            set {
                this.calcParam10Field = value;
            }
        }
        
        public double ShiftsNumber {
            get {
                return this.shiftsNumberField;
            }
            set {
                this.shiftsNumberField = value;
            }
        }
        
        public double PointsToSkip {
            get {
                return this.pointsToSkipField;
            }
            set {
                this.pointsToSkipField = value;
            }
        }
        
        public double NumberOfAbaerPoints {
            get {
                return this.numberOfAbaerPointsField;
            }
            set {
                this.numberOfAbaerPointsField = value;
            }
        }
        
        public double InsertDelay {
            get {
                return this.insertDelayField;
            }
            set {
                this.insertDelayField = value;
            }
        }
        
        public double Rate {
            get {
                return this.rateField;
            }
            set {
                this.rateField = value;
            }
        }
        
        public double Transducer {
            get {
                return this.transducerField;
            }
            set {
                this.transducerField = value;
            }
        }
        
        public double StimType {
            get {
                return this.stimTypeField;
            }
            set {
                this.stimTypeField = value;
            }
        }
        
        public double StimPolarity {
            get {
                return this.stimPolarityField;
            }
            set {
                this.stimPolarityField = value;
            }
        }
        
        public double StimIntensity {
            get {
                return this.stimIntensityField;
            }
            set {
                this.stimIntensityField = value;
            }
        }
        
        public double IntensityScaleOffsetdB {
            get {
                return this.intensityScaleOffsetdBField;
            }
            set {
                this.intensityScaleOffsetdBField = value;
            }
        }
        
        public string IntensityScaleName {
            get {
                return this.intensityScaleNameField;
            }
            set {
                this.intensityScaleNameField = value;
            }
        }
        
        public double StimFrequency {
            get {
                return this.stimFrequencyField;
            }
            set {
                this.stimFrequencyField = value;
            }
        }
        
        public string StimRiseTime {
            get {
                return this.stimRiseTimeField;
            }
            set {
                this.stimRiseTimeField = value;
            }
        }
        
        public double StimPlateauTime {
            get {
                return this.stimPlateauTimeField;
            }
            set {
                this.stimPlateauTimeField = value;
            }
        }
        
        public double StimRampType {
            get {
                return this.stimRampTypeField;
            }
            set {
                this.stimRampTypeField = value;
            }
        }
        
        public double StimEar {
            get {
                return this.stimEarField;
            }
            set {
                this.stimEarField = value;
            }
        }
        
        public double StimClickDuration {
            get {
                return this.stimClickDurationField;
            }
            set {
                this.stimClickDurationField = value;
            }
        }
        
        public double StimMaskType {
            get {
                return this.stimMaskTypeField;
            }
            set {
                this.stimMaskTypeField = value;
            }
        }
        
        public double StimMaskIntensity {
            get {
                return this.stimMaskIntensityField;
            }
            set {
                this.stimMaskIntensityField = value;
            }
        }
        
        public double StimMaskEar {
            get {
                return this.stimMaskEarField;
            }
            set {
                this.stimMaskEarField = value;
            }
        }
        
        public double StimMode {
            get {
                return this.stimModeField;
            }
            set {
                this.stimModeField = value;
            }
        }
        
        public double StimID {
            get {
                return this.stimIDField;
            }
            set {
                this.stimIDField = value;
            }
        }
        
        public double CheckFitStart {
            get {
                return this.checkFitStartField;
            }
            set {
                this.checkFitStartField = value;
            }
        }
        
        public double CheckFitStop {
            get {
                return this.checkFitStopField;
            }
            set {
                this.checkFitStopField = value;
            }
        }
        
        public double SweepsRequested {
            get {
                return this.sweepsRequestedField;
            }
            set {
                this.sweepsRequestedField = value;
            }
        }
        
        public double SweepsAveraged {
            get {
                return this.sweepsAveragedField;
            }
            set {
                this.sweepsAveragedField = value;
            }
        }
        
        public double SweepsRejected {
            get {
                return this.sweepsRejectedField;
            }
            set {
                this.sweepsRejectedField = value;
            }
        }
        
        public double Gain {
            get {
                return this.gainField;
            }
            set {
                this.gainField = value;
            }
        }
        
        public double HighPassFilter {
            get {
                return this.highPassFilterField;
            }
            set {
                this.highPassFilterField = value;
            }
        }
        
        public double LowPassFilter {
            get {
                return this.lowPassFilterField;
            }
            set {
                this.lowPassFilterField = value;
            }
        }
        
        public double NotchFilter {
            get {
                return this.notchFilterField;
            }
            set {
                this.notchFilterField = value;
            }
        }
        
        public bool ArtifactReject {
            get {
                return this.artifactRejectField;
            }
            set {
                this.artifactRejectField = value;
            }
        }
        
        public double NCVDistance {
            get {
                return this.nCVDistanceField;
            }
            set {
                this.nCVDistanceField = value;
            }
        }
        
        public string Montage {
            get {
                return this.montageField;
            }
            set {
                this.montageField = value;
            }
        }
        
        public double ActiveElectrode {
            get {
                return this.activeElectrodeField;
            }
            set {
                this.activeElectrodeField = value;
            }
        }
        
        public double ReferenceElectrode {
            get {
                return this.referenceElectrodeField;
            }
            set {
                this.referenceElectrodeField = value;
            }
        }
        
        public string SmartTag {
            get {
                return this.smartTagField;
            }
            set {
                this.smartTagField = value;
            }
        }
        
        public double ImpedanceActiveStart {
            get {
                return this.impedanceActiveStartField;
            }
            set {
                this.impedanceActiveStartField = value;
            }
        }
        
        public double ImpedanceActiveStop {
            get {
                return this.impedanceActiveStopField;
            }
            set {
                this.impedanceActiveStopField = value;
            }
        }
        
        public double ImpedanceReferenceStart {
            get {
                return this.impedanceReferenceStartField;
            }
            set {
                this.impedanceReferenceStartField = value;
            }
        }
        
        public double ImpedanceReferenceStop {
            get {
                return this.impedanceReferenceStopField;
            }
            set {
                this.impedanceReferenceStopField = value;
            }
        }
        
        public double ImpedanceGroundStart {
            get {
                return this.impedanceGroundStartField;
            }
            set {
                this.impedanceGroundStartField = value;
            }
        }
        
        public double ImpedanceGroundStop {
            get {
                return this.impedanceGroundStopField;
            }
            set {
                this.impedanceGroundStopField = value;
            }
        }
        
        public double Calibration {
            get {
                return this.calibrationField;
            }
            set {
                this.calibrationField = value;
            }
        }
        
        public double NoiseValue {
            get {
                return this.noiseValueField;
            }
            set {
                this.noiseValueField = value;
            }
        }
        
        public double ScaleFactor {
            get {
                return this.scaleFactorField;
            }
            set {
                this.scaleFactorField = value;
            }
        }
        
        public double AverageMode {
            get {
                return this.averageModeField;
            }
            set {
                this.averageModeField = value;
            }
        }
        
        public double StimTable {
            get {
                return this.stimTableField;
            }
            set {
                this.stimTableField = value;
            }
        }
        
        public double ArtifactLevelPercent {
            get {
                return this.artifactLevelPercentField;
            }
            set {
                this.artifactLevelPercentField = value;
            }
        }
        
        public double NumberofChannels {
            get {
                return this.numberofChannelsField;
            }
            set {
                this.numberofChannelsField = value;
            }
        }
        
        public double Window {
            get {
                return this.windowField;
            }
            set {
                this.windowField = value;
            }
        }
        
        public double NumberofPoints {
            get {
                return this.numberofPointsField;
            }
            set {
                this.numberofPointsField = value;
            }
        }
        
        public System.DateTime StartTime1 {
            get {
                return this.startTime1Field;
            }
            set {
                this.startTime1Field = value;
            }
        }
        
        public System.DateTime StopTime {
            get {
                return this.stopTimeField;
            }
            set {
                this.stopTimeField = value;
            }
        }
        
        public double PrePostPoints {
            get {
                return this.prePostPointsField;
            }
            set {
                this.prePostPointsField = value;
            }
        }
        
        public double BlockedPoints {
            get {
                return this.blockedPointsField;
            }
            set {
                this.blockedPointsField = value;
            }
        }
        
        public string Comment1 {
            get {
                return this.comment1Field;
            }
            set {
                this.comment1Field = value;
            }
        }
        
        public double EPVersion {
            get {
                return this.ePVersionField;
            }
            set {
                this.ePVersionField = value;
            }
        }
        
        public double EPModel {
            get {
                return this.ePModelField;
            }
            set {
                this.ePModelField = value;
            }
        }
        
        public double ADBits {
            get {
                return this.aDBitsField;
            }
            set {
                this.aDBitsField = value;
            }
        }
        
        public double P300Ratio {
            get {
                return this.p300RatioField;
            }
            set {
                this.p300RatioField = value;
            }
        }
        
        public double AEPSEPRatio {
            get {
                return this.aEPSEPRatioField;
            }
            set {
                this.aEPSEPRatioField = value;
            }
        }
        
        public double AutoResult {
            get {
                return this.autoResultField;
            }
            set {
                this.autoResultField = value;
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
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public int RecordNumber {
            get {
                return this.recordNumberField;
            }
            set {
                this.recordNumberField = value;
            }
        }
        
        public int ChannelNumber {
            get {
                return this.channelNumberField;
            }
            set {
                this.channelNumberField = value;
            }
        }
        
        public int ChannelType {
            get {
                return this.channelTypeField;
            }
            set {
                this.channelTypeField = value;
            }
        }
        
        public double ADConstant {
            get {
                return this.aDConstantField;
            }
            set {
                this.aDConstantField = value;
            }
        }
        
        public double uVBits {
            get {
                return this.uVBitsField;
            }
            set {
                this.uVBitsField = value;
            }
        }
        
        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public double ABAERScore {
            get {
                return this.aBAERScoreField;
            }
            set {
                this.aBAERScoreField = value;
            }
        }
        
        public double AvgsPerBlock {
            get {
                return this.avgsPerBlockField;
            }
            set {
                this.avgsPerBlockField = value;
            }
        }
        
        public double SweepPntSvd1 {
            get {
                return this.sweepPntSvd1Field;
            }
            set {
                this.sweepPntSvd1Field = value;
            }
        }
        
        public double SweepPntSvd2 {
            get {
                return this.sweepPntSvd2Field;
            }
            set {
                this.sweepPntSvd2Field = value;
            }
        }
        
        public double CalcParam1 {
            get {
                return this.calcParam1Field;
            }
            set {
                this.calcParam1Field = value;
            }
        }
        
        public double CalcParam2 {
            get {
                return this.calcParam2Field;
            }
            set {
                this.calcParam2Field = value;
            }
        }
        
        public double CalcParam3 {
            get {
                return this.calcParam3Field;
            }
            set {
                this.calcParam3Field = value;
            }
        }
        
        public double CalcParam4 {
            get {
                return this.calcParam4Field;
            }
            set {
                this.calcParam4Field = value;
            }
        }
        
        public double CalcParam5 {
            get {
                return this.calcParam5Field;
            }
            set {
                this.calcParam5Field = value;
            }
        }
        
        public double CalcParam6 {
            get {
                return this.calcParam6Field;
            }
            set {
                this.calcParam6Field = value;
            }
        }
        
        public double CalcParam7 {
            get {
                return this.calcParam7Field;
            }
            set {
                this.calcParam7Field = value;
            }
        }
        
        public double CalcParam8 {
            get {
                return this.calcParam8Field;
            }
            set {
                this.calcParam8Field = value;
            }
        }
        
        public double CalcParam9 {
            get {
                return this.calcParam9Field;
            }
            set {
                this.calcParam9Field = value;
            }
        }
        
        public double CalcParam10 {
            get {
                return this.calcParam10Field;
            }
            set {
                this.calcParam10Field = value;
            }
        }
        
        public double ShiftsNumber {
            get {
                return this.shiftsNumberField;
            }
            set {
                this.shiftsNumberField = value;
            }
        }
        
        public double PointsToSkip {
            get {
                return this.pointsToSkipField;
            }
            set {
                this.pointsToSkipField = value;
            }
        }
        
        public double NumberOfAbaerPoints {
            get {
                return this.numberOfAbaerPointsField;
            }
            set {
                this.numberOfAbaerPointsField = value;
            }
        }
        
        public double InsertDelay {
            get {
                return this.insertDelayField;
            }
            set {
                this.insertDelayField = value;
            }
        }
        
        public double Rate {
            get {
                return this.rateField;
            }
            set {
                this.rateField = value;
            }
        }
        
        public double Transducer {
            get {
                return this.transducerField;
            }
            set {
                this.transducerField = value;
            }
        }
        
        public double StimType {
            get {
                return this.stimTypeField;
            }
            set {
                this.stimTypeField = value;
            }
        }
        
        public double StimPolarity {
            get {
                return this.stimPolarityField;
            }
            set {
                this.stimPolarityField = value;
            }
        }
        
        public double StimIntensity {
            get {
                return this.stimIntensityField;
            }
            set {
                this.stimIntensityField = value;
            }
        }
        
        public double IntensityScaleOffsetdB {
            get {
                return this.intensityScaleOffsetdBField;
            }
            set {
                this.intensityScaleOffsetdBField = value;
            }
        }
        
        public string IntensityScaleName {
            get {
                return this.intensityScaleNameField;
            }
            set {
                this.intensityScaleNameField = value;
            }
        }
        
        public double StimFrequency {
            get {
                return this.stimFrequencyField;
            }
            set {
                this.stimFrequencyField = value;
            }
        }
        
        public string StimRiseTime {
            get {
                return this.stimRiseTimeField;
            }
            set {
                this.stimRiseTimeField = value;
            }
        }
        
        public double StimPlateauTime {
            get {
                return this.stimPlateauTimeField;
            }
            set {
                this.stimPlateauTimeField = value;
            }
        }
        
        public double StimRampType {
            get {
                return this.stimRampTypeField;
            }
            set {
                this.stimRampTypeField = value;
            }
        }
        
        public double StimEar {
            get {
                return this.stimEarField;
            }
            set {
                this.stimEarField = value;
            }
        }
        
        public double StimClickDuration {
            get {
                return this.stimClickDurationField;
            }
            set {
                this.stimClickDurationField = value;
            }
        }
        
        public double StimMaskType {
            get {
                return this.stimMaskTypeField;
            }
            set {
                this.stimMaskTypeField = value;
            }
        }
        
        public double StimMaskIntensity {
            get {
                return this.stimMaskIntensityField;
            }
            set {
                this.stimMaskIntensityField = value;
            }
        }
        
        public double StimMaskEar {
            get {
                return this.stimMaskEarField;
            }
            set {
                this.stimMaskEarField = value;
            }
        }
        
        public double StimMode {
            get {
                return this.stimModeField;
            }
            set {
                this.stimModeField = value;
            }
        }
        
        public double StimID {
            get {
                return this.stimIDField;
            }
            set {
                this.stimIDField = value;
            }
        }
        
        public double CheckFitStart {
            get {
                return this.checkFitStartField;
            }
            set {
                this.checkFitStartField = value;
            }
        }
        
        public double CheckFitStop {
            get {
                return this.checkFitStopField;
            }
            set {
                this.checkFitStopField = value;
            }
        }
        
        public double SweepsRequested {
            get {
                return this.sweepsRequestedField;
            }
            set {
                this.sweepsRequestedField = value;
            }
        }
        
        public double SweepsAveraged {
            get {
                return this.sweepsAveragedField;
            }
            set {
                this.sweepsAveragedField = value;
            }
        }
        
        public double SweepsRejected {
            get {
                return this.sweepsRejectedField;
            }
            set {
                this.sweepsRejectedField = value;
            }
        }
        
        public double Gain {
            get {
                return this.gainField;
            }
            set {
                this.gainField = value;
            }
        }
        
        public double HighPassFilter {
            get {
                return this.highPassFilterField;
            }
            set {
                this.highPassFilterField = value;
            }
        }
        
        public double LowPassFilter {
            get {
                return this.lowPassFilterField;
            }
            set {
                this.lowPassFilterField = value;
            }
        }
        
        public double NotchFilter {
            get {
                return this.notchFilterField;
            }
            set {
                this.notchFilterField = value;
            }
        }
        
        public string ArtifactReject {
            get {
                return this.artifactRejectField;
            }
            set {
                this.artifactRejectField = value;
            }
        }
        
        public double NCVDistance {
            get {
                return this.nCVDistanceField;
            }
            set {
                this.nCVDistanceField = value;
            }
        }
        
        public string Montage {
            get {
                return this.montageField;
            }
            set {
                this.montageField = value;
            }
        }
        
        public double ActiveElectrode {
            get {
                return this.activeElectrodeField;
            }
            set {
                this.activeElectrodeField = value;
            }
        }
        
        public double ReferenceElectrode {
            get {
                return this.referenceElectrodeField;
            }
            set {
                this.referenceElectrodeField = value;
            }
        }
        
        public string SmartTag {
            get {
                return this.smartTagField;
            }
            set {
                this.smartTagField = value;
            }
        }
        
        public double ImpedanceActiveStart {
            get {
                return this.impedanceActiveStartField;
            }
            set {
                this.impedanceActiveStartField = value;
            }
        }
        
        public double ImpedanceActiveStop {
            get {
                return this.impedanceActiveStopField;
            }
            set {
                this.impedanceActiveStopField = value;
            }
        }
        
        public double ImpedanceReferenceStart {
            get {
                return this.impedanceReferenceStartField;
            }
            set {
                this.impedanceReferenceStartField = value;
            }
        }
        
        public double ImpedanceReferenceStop {
            get {
                return this.impedanceReferenceStopField;
            }
            set {
                this.impedanceReferenceStopField = value;
            }
        }
        
        public double ImpedanceGroundStart {
            get {
                return this.impedanceGroundStartField;
            }
            set {
                this.impedanceGroundStartField = value;
            }
        }
        
        public double ImpedanceGroundStop {
            get {
                return this.impedanceGroundStopField;
            }
            set {
                this.impedanceGroundStopField = value;
            }
        }
        
        public double Calibration {
            get {
                return this.calibrationField;
            }
            set {
                this.calibrationField = value;
            }
        }
        
        public double NoiseValue {
            get {
                return this.noiseValueField;
            }
            set {
                this.noiseValueField = value;
            }
        }
        
        public double ScaleFactor {
            get {
                return this.scaleFactorField;
            }
            set {
                this.scaleFactorField = value;
            }
        }
        
        public double AverageMode {
            get {
                return this.averageModeField;
            }
            set {
                this.averageModeField = value;
            }
        }
        
        public double StimTable {
            get {
                return this.stimTableField;
            }
            set {
                this.stimTableField = value;
            }
        }
        
        public double ArtifactLevelPercent {
            get {
                return this.artifactLevelPercentField;
            }
            set {
                this.artifactLevelPercentField = value;
            }
        }
        
        public double NumberofChannels {
            get {
                return this.numberofChannelsField;
            }
            set {
                this.numberofChannelsField = value;
            }
        }
        
        public double Window {
            get {
                return this.windowField;
            }
            set {
                this.windowField = value;
            }
        }
        
        public double NumberofPoints {
            get {
                return this.numberofPointsField;
            }
            set {
                this.numberofPointsField = value;
            }
        }
        
        public System.DateTime StartTime1 {
            get {
                return this.startTime1Field;
            }
            set {
                this.startTime1Field = value;
            }
        }
        
        public System.DateTime StopTime {
            get {
                return this.stopTimeField;
            }
            set {
                this.stopTimeField = value;
            }
        }
        
        public double PrePostPoints {
            get {
                return this.prePostPointsField;
            }
            set {
                this.prePostPointsField = value;
            }
        }
        
        public double BlockedPoints {
            get {
                return this.blockedPointsField;
            }
            set {
                this.blockedPointsField = value;
            }
        }
        
        public string Comment1 {
            get {
                return this.comment1Field;
            }
            set {
                this.comment1Field = value;
            }
        }
        
        public double EPVersion {
            get {
                return this.ePVersionField;
            }
            set {
                this.ePVersionField = value;
            }
        }
        
        public double EPModel {
            get {
                return this.ePModelField;
            }
            set {
                this.ePModelField = value;
            }
        }
        
        public double ADBits {
            get {
                return this.aDBitsField;
            }
            set {
                this.aDBitsField = value;
            }
        }
        
        public double P300Ratio {
            get {
                return this.p300RatioField;
            }
            set {
                this.p300RatioField = value;
            }
        }
        
        public double AEPSEPRatio {
            get {
                return this.aEPSEPRatioField;
            }
            set {
                this.aEPSEPRatioField = value;
            }
        }
        
        public double AutoResult {
            get {
                return this.autoResultField;
            }
            set {
                this.autoResultField = value;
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
    public partial class ABaer_ABRTestModelType {
        
        private byte versionField;
        
        private LeftAbrResultType left_Abr_ResultField;
        
        private RightAbrResultType right_Abr_ResultField;
        
        private string uniqueIdField;
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public LeftAbrResultType Left_Abr_Result {
            get {
                return this.left_Abr_ResultField;
            }
            set {
                this.left_Abr_ResultField = value;
            }
        }
        
        public RightAbrResultType Right_Abr_Result {
            get {
                return this.right_Abr_ResultField;
            }
            set {
                this.right_Abr_ResultField = value;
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
    public partial class LeftEarResultType {
        
        private byte versionField;
        
        private int nSweepField;
        
        private int lrField;
        
        private short shiftField;
        
        private string binoRanField;
        
        private string abrSumField;
        
        private string lRValueField;
        
        private ushort lRCountField;
        
        private string typeField;
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public int NSweep {
            get {
                return this.nSweepField;
            }
            set {
                this.nSweepField = value;
            }
        }
        
        public int Lr {
            get {
                return this.lrField;
            }
            set {
                this.lrField = value;
            }
        }
        
        public short Shift {
            get {
                return this.shiftField;
            }
            set {
                this.shiftField = value;
            }
        }
        
        public string BinoRan {
            get {
                return this.binoRanField;
            }
            set {
                this.binoRanField = value;
            }
        }
        
        public string AbrSum {
            get {
                return this.abrSumField;
            }
            set {
                this.abrSumField = value;
            }
        }
        
        public string LRValue {
            get {
                return this.lRValueField;
            }
            set {
                this.lRValueField = value;
            }
        }
        
        public ushort LRCount {
            get {
                return this.lRCountField;
            }
            set {
                this.lRCountField = value;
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
    public partial class RightEarResultType {
        
        private byte versionField;
        
        private int nSweepField;
        
        private int lrField;
        
        private short shiftField;
        
        private string binoRanField;
        
        private string abrSumField;
        
        private string lRValueField;
        
        private ushort lRCountField;
        
        private string typeField;
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public int NSweep {
            get {
                return this.nSweepField;
            }
            set {
                this.nSweepField = value;
            }
        }
        
        public int Lr {
            get {
                return this.lrField;
            }
            set {
                this.lrField = value;
            }
        }
        
        public short Shift {
            get {
                return this.shiftField;
            }
            set {
                this.shiftField = value;
            }
        }
        
        public string BinoRan {
            get {
                return this.binoRanField;
            }
            set {
                this.binoRanField = value;
            }
        }
        
        public string AbrSum {
            get {
                return this.abrSumField;
            }
            set {
                this.abrSumField = value;
            }
        }
        
        public string LRValue {
            get {
                return this.lRValueField;
            }
            set {
                this.lRValueField = value;
            }
        }
        
        public ushort LRCount {
            get {
                return this.lRCountField;
            }
            set {
                this.lRCountField = value;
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
}
