/*
 * Models one ABR-family test result that is exchanged as a flash data record. The class attributes
 * bind it to four record identifiers, and each column attribute binds one property to a numbered
 * field and its wire data type. Several properties carry two column attributes, one quick-ABR
 * field and one ECochG field, so either record kind fills the same property. TestResult and
 * TestTypeCode are overridden only to attach field numbers, and the test identity getters all
 * resolve to one static signature. The AbrTraces getter gathers the sixteen main trace arrays, and
 * a group of display-state properties without column attributes raise property-change
 * notifications through the base class.
 */
using System;
using System.Collections.Generic;

using QuareVel.AudiologyTestManagement.Model;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr
{
    /// <summary>
    /// Four record identifiers map to this one class, so an ABR, quick ABR, EABR or ECochG flash
    /// record each becomes an AbrQuickTestInformation. TestTypeCode is the property bound to the
    /// record identifier field, which is how a caller can tell the kinds apart.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.AbrRecord)]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.QuickAbrRecord)]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.EAbrRecord)]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.ECochGRecord)]
    public class AbrQuickTestInformation : AsagTestInformationBase
    {
        #region private members
        /// <summary>
        /// Backing fields for the display-state properties further down. None of those properties
        /// has a column attribute, so these values are not tied to any exchange field and change
        /// only through their setters.
        /// </summary>
        private int? _selectedScalingValue;
        private int? _selectedAbrChartType;
        private int? _abrTracesToShow;
        /// <summary>
        /// This is the only backing field whose setter checks for an unchanged value before it
        /// notifies.
        /// </summary>
        private byte[] _abrTracesYPositions;
        private int? _normAreasToShow;
        #endregion

        #region Implementation overrides
        /// <summary>
        /// Gets TestType
        /// </summary>
        public override AudiologyTestManagement.Model.Enums.TestType TestType
        {
            // The value is fixed, so every record kind mapped to this class reports AbrQuick,
            // including ECochG and EABR records.
            get { return AudiologyTestManagement.Model.Enums.TestType.AbrQuick; }
        }

        /// <summary>
        /// Gets TestTypeSignature
        /// </summary>
        public new static Guid TestTypeSignature
        {
            // The property is static and declared with new, so it hides the base member instead of
            // overriding it. Code that reads TestTypeSignature through the base type gets the base
            // value, while the instance getters below return this one.
            get { return TestTypeSignatures.TestAbrQuick; }
        }

        /// <summary>
        /// Gets DetailTestTypeSignature
        /// </summary>
        public override Guid DetailTestTypeSignature
        {
            // Both the detail signature and the exchange entity signature read this same static
            // property, so for this class the two are always equal.
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// Gets DataExchangeEntitySignature
        /// </summary>
        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// The override exists only to bind the inherited result to the screening result field as a
        /// 32-bit integer. Get and set pass straight through to the base property.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrScreeningTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override JalrovexTestResultDetail? TestResult
        {
            get { return base.TestResult; }
            set { base.TestResult = value; }
        }

        /// <summary>
        /// This follows the same pass-through pattern as TestResult, and the attribute maps the
        /// value to the record identifier field as an unsigned 16-bit number.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.RecordIdentifier, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public override FlashDataRecordIdentifier TestTypeCode
        {
            get { return base.TestTypeCode; }
            set { base.TestTypeCode = value; }
        }
        /// <summary>
        /// Gets or sets NumberOfTraces
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickNumberOfTraces, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? NumberOfTraces { get; set; }

        /// <summary>
        /// The quick-ABR and ECochG interstimulus interval fields both map to this single nullable
        /// value. The EABR array form is held separately in InterStimulusIntervals.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickInterStimulusInterval, DataExchangeDataType = DataExchangeDataType.Int32)]
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.ECochGIsi, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? InterStimulusInterval { get; set; }

        /// <summary>
        /// This array is bound to its own EABR field and is independent of InterStimulusInterval;
        /// neither value is derived from the other.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.EAbrInterstimulusLevel, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] InterStimulusIntervals { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrRateModeLevel, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? RateModeLevel { get; set; }

        /// <summary>
        /// The property name differs from its field, because it receives the AbrRejectVoltage
        /// field.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrRejectVoltage, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? RejectThreshold { get; set; }

        /// <summary>
        /// This is a plain int array. Nothing in this class ties its length to NumberOfTraces or to
        /// the sixteen trace properties, so consumers must check the length themselves.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrRejectedFrames, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] AbrRejectedFramesList { get; set; }

        /// <summary>
        /// Either the quick-ABR or the ECochG plot start field fills this one value, and both are
        /// declared as unsigned bytes.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickPlotStart, DataExchangeDataType = DataExchangeDataType.UInt8)]
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.ECochGPlotStart, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? PlotStart { get; set; }

        /// <summary>
        /// Like PlotStart, one property serves both record kinds. Each attribute declares its own
        /// wire type, so the quick-ABR field is a 32-bit integer and the ECochG field is a byte.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickPlotEnd, DataExchangeDataType = DataExchangeDataType.Int32)]
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.ECochGPlotEnd, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? PlotEnd { get; set; }

        /// <summary>
        /// Unlike most properties here, this one is not virtual, so a derived class cannot override
        /// it.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickImpedanceEvents, DataExchangeDataType = DataExchangeDataType.Int32)]
        public int? ImpedanceBreaks { get; set; }

        /// <summary>
        /// These are unsigned byte arrays, so each stimulus or masking entry ranges from 0 to 255.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickStimulusLevel, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] StimulusLevel { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickMaskingLevel, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] MaskingLevel { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrScreeningEeg, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] EegAmplitudes { get; set; }

        /// <summary>
        /// Like the other double-attributed properties, this one takes the value from whichever of
        /// its two fields the record supplies. The same holds for StimulusPolarity and
        /// MaxFramesPerTrace.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickStimulusType, DataExchangeDataType = DataExchangeDataType.Int32)]
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.ECochGStimType, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? StimulusType { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickStimulusPolarity, DataExchangeDataType = DataExchangeDataType.Int32)]
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.ECochGStimPolarity, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? StimulusPolarity { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickMaxFramesPerTrace, DataExchangeDataType = DataExchangeDataType.Int32)]
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.ECochGMaxFrames, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? MaxFramesPerTrace { get; set; }

        /// <summary>
        /// The value is kept as a raw 32-bit integer, and this class decodes no flags from it.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickOptions, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? Options { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickNoiseStop, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public virtual int? NoiseStop { get; set; }

        /// <summary>
        /// The bytes are stored as received, and no method here parses their layout.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickBurstConfig, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] BurstConfiguration { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrEpromData, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Settings { get; set; }

        /// <summary>
        /// This property is bound to the norm area id field as a signed byte.
        /// Type1077AbrScreeningPreset.DefaultAgeGroup uses the same field identifier.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickNormAreaId, DataExchangeDataType = DataExchangeDataType.Int8)]
        public virtual int? AgeGroup { get; set; }

        /// <summary>
        /// This string is not virtual, unlike most neighbouring properties.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickPresetName, DataExchangeDataType = DataExchangeDataType.String)]
        public string InstrumentPresetName { get; set; }

        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets AbrCriterion
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickAbrCriterion, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] AbrCriterionList { get; set; }

        /// <summary>
        /// The factors are only stored. No method in this class applies them to the trace arrays or
        /// checks their count against the number of traces.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickScalingFactorsForTraces, DataExchangeDataType = DataExchangeDataType.Float)]
        public virtual float[] AbrTraceScalingFactorList { get; set; }

        /// <summary>
        /// Gets or sets AbrTraceWeightSum
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWeightSum, DataExchangeDataType = DataExchangeDataType.Float)]
        public virtual float[] AbrTraceWeightSum { get; set; }

        /// <summary>
        /// Gets or sets ElectrodeImpedance
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AlgoAabrImpedance1, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] ElectrodeImpedance1List { get; set; }

        /// <summary>
        /// The second impedance list is bound to its own field. The two lists are set
        /// independently, and nothing here requires them to have equal length.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AlgoAabrImpedance2, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] ElectrodeImpedance2List { get; set; }

        /// <summary>
        /// Gets or sets NumberOfFrames
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickNumberOfFrames, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.ECochGFrames, DataExchangeDataType = DataExchangeDataType.Int32Array)]        
        public virtual int[] NumberOfFramesList { get; set; }

        /// <summary>
        /// Gets or sets TrafficLightStatus
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickTrafficLightStatus, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] TrafficLightStatusList { get; set; }

        /// <summary>
        /// Gets or sets ResidualNoise
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickResidualNoiseInNv, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.ECochGResidualNoiseInNv, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] ResidualNoiseList { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace1
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave1, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace1 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace2
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave2, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace2 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace3
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave3, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace3 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace4
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave4, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace4 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace5
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave5, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace5 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace6
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave6, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace6 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace7
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave7, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace7 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace8
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave8, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace8 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace9
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave9, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace9 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace10
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave10, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace10 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace11
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave11, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace11 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace12
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave12, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace12 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace13
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave13, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace13 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace14
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave14, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace14 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace15
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave15, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace15 { get; set; }

        /// <summary>
        /// Gets or sets AbrTrace16
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrQuickWave16, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace16 { get; set; }
     
        /// <summary>
        /// These are sixteen further signed-byte traces in their own fields. They are not in the
        /// AbrTraces list, so code that walks AbrTraces never sees them.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr1, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr1 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr2, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr2 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr3, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr3 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr4, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr4 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr5, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr5 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr6, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr6 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr7, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr7 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr8, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr8 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr9, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr9 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr10, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr10 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr11, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr11 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr12, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr12 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr13, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr13 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr14, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr14 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr15, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr15 { get; set; }

        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrWaveCr16, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr16 { get; set; }
        
        /// <summary>
        /// Like Settings, this property is a raw byte array, and nothing in the class interprets
        /// its contents.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrEpromData, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] EpromData { get; set; }

        /// <summary>
        /// Gets AbrTracesList
        /// </summary>
        public List<sbyte[]> AbrTraces
        {
            // The getter builds a new list on every read, always with sixteen entries in order
            // from AbrTrace1 to AbrTrace16. Unset traces appear as null entries, so callers must
            // skip nulls rather than rely on Count. For example, with only AbrTrace1 and AbrTrace2
            // set, Count is still 16 and entries 2 to 15 are null. Adding or removing list items
            // leaves the properties unchanged, but the entries are the same array instances, so
            // writing into a sample changes that trace.
            get
            {
                return new List<sbyte[]>
                       {
                           AbrTrace1,
                           AbrTrace2,
                           AbrTrace3,
                           AbrTrace4,
                           AbrTrace5,
                           AbrTrace6,
                           AbrTrace7,
                           AbrTrace8,
                           AbrTrace9,
                           AbrTrace10,
                           AbrTrace11,
                           AbrTrace12,
                           AbrTrace13,
                           AbrTrace14,
                           AbrTrace15,
                           AbrTrace16
                       };
            }
        }

        /// <summary>
        /// No column attribute binds this property to a field, so it is set only by code.
        /// </summary>
        public virtual Guid? NormAreaId { get; set; }

        /// <summary>
        /// This property is bound to the variable notch frequency field as a double.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrScreeningVariableNotchFrequency, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? MainFrequency { get; set; }

        /// <summary>
        /// Gets or sets SelectedScalingValue
        /// </summary> 
        public virtual int? SelectedScalingValue
        {
            get => _selectedScalingValue;
            set
            {
                // The notification is raised on every assignment, even when the value is
                // unchanged.
                _selectedScalingValue = value;
                // The literal has to equal the property name, because listeners match changes by
                // that string.
                OnPropertyChanged("SelectedScalingValue");
            }
        }

        /// <summary>
        /// Gets or sets SelectedAbrChartType
        /// </summary>
        public virtual int? SelectedAbrChartType
        {
            get => _selectedAbrChartType;
            set
            {
                _selectedAbrChartType = value;
                OnPropertyChanged("SelectedAbrChartType");
            }
        }

        /// <summary>
        /// Gets or sets AbrTracesToShow
        /// </summary>
        public virtual int? AbrTracesToShow
        {
            get => _abrTracesToShow;
            set
            {
                _abrTracesToShow = value;
                OnPropertyChanged("AbrTracesToShow");
            }
        }

        /// <summary>
        /// Gets or sets AbrTracesYPositions
        /// </summary>
        public virtual byte[] AbrTracesYPositions
        {
            get => _abrTracesYPositions;
            set
            {
                // Here Equals is object.Equals, which for arrays compares references. Assigning
                // the same instance, or null when the field is already null, raises nothing, but a
                // new array with identical bytes still notifies. Editing bytes inside the current
                // array raises nothing either, so callers must assign a new array for the change
                // to be seen.
                if (Equals(value, _abrTracesYPositions)) return;
                _abrTracesYPositions = value;
                OnPropertyChanged("AbrTracesYPositions");
            }
        }

        /// <summary>
        /// Gets or sets NormAreasToShow
        /// </summary>
        public virtual int? NormAreasToShow
        {
            get => _normAreasToShow;
            set
            {
                // Like the other nullable setters, this one notifies on every assignment,
                // including a repeat of the same value.
                _normAreasToShow = value;
                OnPropertyChanged("NormAreasToShow");
            }
        }

        /// <summary>
        /// This property is bound to the transducer attenuator field as a 32-bit integer.
        /// </summary>
        [DataExchangeColumn(Identifier = (int)UniqueFieldNumber.AbrTransducerAttenuator, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? TransducerAttenuator { get; set; }

        /// <summary>
        /// This list has no column attribute and no notification, so assigning it raises nothing.
        /// </summary>
        public virtual int[] AbrTraceStyleList { get; set; }
        #endregion
    }
}
