namespace QuareVel.DataExchange.Audble.Model.Version2_0;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class RightAbrResultType {
    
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
    public int RecordNumber {
        get {
            return this.recordNumberField;
        }
        set {
            this.recordNumberField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public int ChannelNumber {
        get {
            return this.channelNumberField;
        }
        set {
            this.channelNumberField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public int ChannelType {
        get {
            return this.channelTypeField;
        }
        set {
            this.channelTypeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public double ADConstant {
        get {
            return this.aDConstantField;
        }
        set {
            this.aDConstantField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public double uVBits {
        get {
            return this.uVBitsField;
        }
        set {
            this.uVBitsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public string Data {
        get {
            return this.dataField;
        }
        set {
            this.dataField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=7)]
    public double ABAERScore {
        get {
            return this.aBAERScoreField;
        }
        set {
            this.aBAERScoreField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=8)]
    public double AvgsPerBlock {
        get {
            return this.avgsPerBlockField;
        }
        set {
            this.avgsPerBlockField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=9)]
    public double SweepPntSvd1 {
        get {
            return this.sweepPntSvd1Field;
        }
        set {
            this.sweepPntSvd1Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=10)]
    public double SweepPntSvd2 {
        get {
            return this.sweepPntSvd2Field;
        }
        set {
            this.sweepPntSvd2Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=11)]
    public double CalcParam1 {
        get {
            return this.calcParam1Field;
        }
        set {
            this.calcParam1Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=12)]
    public double CalcParam2 {
        get {
            return this.calcParam2Field;
        }
        set {
            this.calcParam2Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=13)]
    public double CalcParam3 {
        get {
            return this.calcParam3Field;
        }
        set {
            this.calcParam3Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=14)]
    public double CalcParam4 {
        get {
            return this.calcParam4Field;
        }
        set {
            this.calcParam4Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=15)]
    public double CalcParam5 {
        get {
            return this.calcParam5Field;
        }
        set {
            this.calcParam5Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=16)]
    public double CalcParam6 {
        get {
            return this.calcParam6Field;
        }
        set {
            this.calcParam6Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=17)]
    public double CalcParam7 {
        get {
            return this.calcParam7Field;
        }
        set {
            this.calcParam7Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=18)]
    public double CalcParam8 {
        get {
            return this.calcParam8Field;
        }
        set {
            this.calcParam8Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=19)]
    public double CalcParam9 {
        get {
            return this.calcParam9Field;
        }
        set {
            this.calcParam9Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=20)]
    public double CalcParam10 {
        get {
            return this.calcParam10Field;
        }
        set {
            this.calcParam10Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=21)]
    public double ShiftsNumber {
        get {
            return this.shiftsNumberField;
        }
        set {
            this.shiftsNumberField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=22)]
    public double PointsToSkip {
        get {
            return this.pointsToSkipField;
        }
        set {
            this.pointsToSkipField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=23)]
    public double NumberOfAbaerPoints {
        get {
            return this.numberOfAbaerPointsField;
        }
        set {
            this.numberOfAbaerPointsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=24)]
    public double InsertDelay {
        get {
            return this.insertDelayField;
        }
        set {
            this.insertDelayField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=25)]
    public double Rate {
        get {
            return this.rateField;
        }
        set {
            this.rateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=26)]
    public double Transducer {
        get {
            return this.transducerField;
        }
        set {
            this.transducerField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=27)]
    public double StimType {
        get {
            return this.stimTypeField;
        }
        set {
            this.stimTypeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=28)]
    public double StimPolarity {
        get {
            return this.stimPolarityField;
        }
        set {
            this.stimPolarityField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=29)]
    public double StimIntensity {
        get {
            return this.stimIntensityField;
        }
        set {
            this.stimIntensityField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=30)]
    public double IntensityScaleOffsetdB {
        get {
            return this.intensityScaleOffsetdBField;
        }
        set {
            this.intensityScaleOffsetdBField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=31)]
    public string IntensityScaleName {
        get {
            return this.intensityScaleNameField;
        }
        set {
            this.intensityScaleNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=32)]
    public double StimFrequency {
        get {
            return this.stimFrequencyField;
        }
        set {
            this.stimFrequencyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=33)]
    public string StimRiseTime {
        get {
            return this.stimRiseTimeField;
        }
        set {
            this.stimRiseTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=34)]
    public double StimPlateauTime {
        get {
            return this.stimPlateauTimeField;
        }
        set {
            this.stimPlateauTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=35)]
    public double StimRampType {
        get {
            return this.stimRampTypeField;
        }
        set {
            this.stimRampTypeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=36)]
    public double StimEar {
        get {
            return this.stimEarField;
        }
        set {
            this.stimEarField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=37)]
    public double StimClickDuration {
        get {
            return this.stimClickDurationField;
        }
        set {
            this.stimClickDurationField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=38)]
    public double StimMaskType {
        get {
            return this.stimMaskTypeField;
        }
        set {
            this.stimMaskTypeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=39)]
    public double StimMaskIntensity {
        get {
            return this.stimMaskIntensityField;
        }
        set {
            this.stimMaskIntensityField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=40)]
    public double StimMaskEar {
        get {
            return this.stimMaskEarField;
        }
        set {
            this.stimMaskEarField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=41)]
    public double StimMode {
        get {
            return this.stimModeField;
        }
        set {
            this.stimModeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=42)]
    public double StimID {
        get {
            return this.stimIDField;
        }
        set {
            this.stimIDField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=43)]
    public double CheckFitStart {
        get {
            return this.checkFitStartField;
        }
        set {
            this.checkFitStartField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=44)]
    public double CheckFitStop {
        get {
            return this.checkFitStopField;
        }
        set {
            this.checkFitStopField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=45)]
    public double SweepsRequested {
        get {
            return this.sweepsRequestedField;
        }
        set {
            this.sweepsRequestedField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=46)]
    public double SweepsAveraged {
        get {
            return this.sweepsAveragedField;
        }
        set {
            this.sweepsAveragedField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=47)]
    public double SweepsRejected {
        get {
            return this.sweepsRejectedField;
        }
        set {
            this.sweepsRejectedField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=48)]
    public double Gain {
        get {
            return this.gainField;
        }
        set {
            this.gainField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=49)]
    public double HighPassFilter {
        get {
            return this.highPassFilterField;
        }
        set {
            this.highPassFilterField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=50)]
    public double LowPassFilter {
        get {
            return this.lowPassFilterField;
        }
        set {
            this.lowPassFilterField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=51)]
    public double NotchFilter {
        get {
            return this.notchFilterField;
        }
        set {
            this.notchFilterField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=52)]
    public bool ArtifactReject {
        get {
            return this.artifactRejectField;
        }
        set {
            this.artifactRejectField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=53)]
    public double NCVDistance {
        get {
            return this.nCVDistanceField;
        }
        set {
            this.nCVDistanceField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=54)]
    public string Montage {
        get {
            return this.montageField;
        }
        set {
            this.montageField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=55)]
    public double ActiveElectrode {
        get {
            return this.activeElectrodeField;
        }
        set {
            this.activeElectrodeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=56)]
    public double ReferenceElectrode {
        get {
            return this.referenceElectrodeField;
        }
        set {
            this.referenceElectrodeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=57)]
    public string SmartTag {
        get {
            return this.smartTagField;
        }
        set {
            this.smartTagField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=58)]
    public double ImpedanceActiveStart {
        get {
            return this.impedanceActiveStartField;
        }
        set {
            this.impedanceActiveStartField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=59)]
    public double ImpedanceActiveStop {
        get {
            return this.impedanceActiveStopField;
        }
        set {
            this.impedanceActiveStopField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=60)]
    public double ImpedanceReferenceStart {
        get {
            return this.impedanceReferenceStartField;
        }
        set {
            this.impedanceReferenceStartField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=61)]
    public double ImpedanceReferenceStop {
        get {
            return this.impedanceReferenceStopField;
        }
        set {
            this.impedanceReferenceStopField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=62)]
    public double ImpedanceGroundStart {
        get {
            return this.impedanceGroundStartField;
        }
        set {
            this.impedanceGroundStartField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=63)]
    public double ImpedanceGroundStop {
        get {
            return this.impedanceGroundStopField;
        }
        set {
            this.impedanceGroundStopField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=64)]
    public double Calibration {
        get {
            return this.calibrationField;
        }
        set {
            this.calibrationField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=65)]
    public double NoiseValue {
        get {
            return this.noiseValueField;
        }
        set {
            this.noiseValueField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=66)]
    public double ScaleFactor {
        get {
            return this.scaleFactorField;
        }
        set {
            this.scaleFactorField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=67)]
    public double AverageMode {
        get {
            return this.averageModeField;
        }
        set {
            this.averageModeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=68)]
    public double StimTable {
        get {
            return this.stimTableField;
        }
        set {
            this.stimTableField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=69)]
    public double ArtifactLevelPercent {
        get {
            return this.artifactLevelPercentField;
        }
        set {
            this.artifactLevelPercentField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=70)]
    public double NumberofChannels {
        get {
            return this.numberofChannelsField;
        }
        set {
            this.numberofChannelsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=71)]
    public double Window {
        get {
            return this.windowField;
        }
        set {
            this.windowField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=72)]
    public double NumberofPoints {
        get {
            return this.numberofPointsField;
        }
        set {
            this.numberofPointsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=73)]
    public System.DateTime StartTime1 {
        get {
            return this.startTime1Field;
        }
        set {
            this.startTime1Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=74)]
    public System.DateTime StopTime {
        get {
            return this.stopTimeField;
        }
        set {
            this.stopTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=75)]
    public double PrePostPoints {
        get {
            return this.prePostPointsField;
        }
        set {
            this.prePostPointsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=76)]
    public double BlockedPoints {
        get {
            return this.blockedPointsField;
        }
        set {
            this.blockedPointsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=77)]
    public string Comment1 {
        get {
            return this.comment1Field;
        }
        set {
            this.comment1Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=78)]
    public double EPVersion {
        get {
            return this.ePVersionField;
        }
        set {
            this.ePVersionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=79)]
    public double EPModel {
        get {
            return this.ePModelField;
        }
        set {
            this.ePModelField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=80)]
    public double ADBits {
        get {
            return this.aDBitsField;
        }
        set {
            this.aDBitsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=81)]
    public double P300Ratio {
        get {
            return this.p300RatioField;
        }
        set {
            this.p300RatioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=82)]
    public double AEPSEPRatio {
        get {
            return this.aEPSEPRatioField;
        }
        set {
            this.aEPSEPRatioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=83)]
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
