/*
 * Holds one ABR-family test record for the data exchange layer, which reads and writes it through
 * attributes rather than through code in this class. Each exchanged property carries a
 * DataExchangeColumn attribute that binds it to a unique field number and a declared wire data
 * type. Some properties carry two identifiers, so one property serves both a quick ABR field and
 * an ECochG field. Display choices such as scaling, chart type and which traces or norm areas to
 * show sit in backing fields and raise OnPropertyChanged from the base class. Sixteen trace slots,
 * plus sixteen Cr slots, store the waveforms, and AbrTraces gathers the first set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
 
using QuareVel;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Abr
{
    /// <summary>
    /// The four DataExchangeRecord attributes tie this single class to four flash record
    /// identifiers (ABR, quick ABR, EABR and ECochG), so all four record kinds share the property
    /// set below.
    /// </summary>
    [DebuggerDisplay("AbrQuick {Id} Patient {PatientId}")]
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.AbrRecord)]
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.QuickAbrRecord)]
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.EAbrRecord)]
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.ECochGRecord)]
    public class AbrQuickTestInformation : TestInformationBase
    {
        #region Private Fields

        /// <summary>
        /// Backing fields for the display settings exposed further down; they are nullable, so "not
        /// chosen" stays distinct from a stored zero.
        /// </summary>
        private int? _selectedScalingValue;
        private int? _selectedAbrChartType;
        private int? _abrTracesToShow;
        /// <summary>
        /// Compared by reference in its setter, not by content, which decides when a change
        /// notification fires.
        /// </summary>
        private byte[] _abrTracesYPositions;
        private int? _normAreasToShow;
        #endregion // Private Fields

        #region Public Properties
        #region QuickABR
        /// <summary>
        /// Static so callers can get the signature without an instance; the detail signature and
        /// the data exchange entity signature below both return this same Guid.
        /// </summary>
        public static Guid TestTypeSignature => Signatures.TestAbrQuick;
        public override Guid DetailTestTypeSignature => TestTypeSignature;
        /// <summary>
        /// Fixed at AbrQuick whichever of the four record identifiers filled the object.
        /// </summary>
        public override TestType TestType => TestType.AbrQuick;
        public override Guid DataExchangeEntitySignature => TestTypeSignature;

        /// <summary>
        /// Overridden only to attach the column mapping; the value itself is stored by the base
        /// class and travels as Int32.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrScreeningTestResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override AudiologyTestResultDetail? TestResult
        {
            get => base.TestResult;
            set => base.TestResult = value;
        }

        /// <summary>
        /// Same pattern as TestResult, mapping the base value to the RecordIdentifier column;
        /// because TestType above is constant, this is the property that holds a
        /// FlashDataRecordIdentifiers value.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.RecordIdentifier, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override FlashDataRecordIdentifiers TestTypeCode
        {
            get => base.TestTypeCode;
            set => base.TestTypeCode = value;
        }

        /// <summary>
        /// Nothing in this class ties this count to how many of the sixteen trace slots are
        /// non-null.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickNumberOfTraces, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? NumberOfTraces { get; set; }

        /// <summary>
        /// The two identifiers let one property receive either the quick ABR or the ECochG
        /// inter-stimulus field, both as Int32.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickInterStimulusInterval, DataExchangeDataType = DataExchangeDataType.Int32)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ECochGIsi, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? InterStimulusInterval { get; set; }

        /// <summary>
        /// Held as int elements although the column is declared UInt8Array on the exchange side;
        /// AbrRejectedFramesList and the other int[] lists below follow the same pairing.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.EAbrInterstimulusLevel, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] InterStimulusIntervals { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrRateModeLevel, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? RateModeLevel { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrRejectVoltage, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? RejectThreshold { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrRejectedFrames, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] AbrRejectedFramesList { get; set; }

        /// <summary>
        /// Both identifiers declare Int16 for the start value.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickPlotStart, DataExchangeDataType = DataExchangeDataType.Int16)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ECochGPlotStart, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? PlotStart { get; set; }

        /// <summary>
        /// Each identifier carries its own declared width: Int32 for the quick ABR field and Int16
        /// for the ECochG field.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickPlotEnd, DataExchangeDataType = DataExchangeDataType.Int32)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ECochGPlotEnd, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? PlotEnd { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickImpedanceEvents, DataExchangeDataType = DataExchangeDataType.Int32)]
        public int? ImpedanceBreaks { get; set; }

        /// <summary>
        /// Stimulus and masking levels are kept as raw byte arrays exactly as declared for the
        /// column, with no conversion here.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickStimulusLevel, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] StimulusLevel { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickMaskingLevel, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] MaskingLevel { get; set; }


        /// <summary>
        /// Marked DataMember and left without a DataExchangeColumn. The setter raises
        /// OnPropertyChanged on every assignment, including when the new value equals the old one.
        /// </summary>
        [DataMember]
        public virtual int? SelectedScalingValue
        {
            get => _selectedScalingValue;
            set
            {
                _selectedScalingValue = value;
                OnPropertyChanged(nameof(SelectedScalingValue));
            }
        }

        /// <summary>
        /// Same pattern as SelectedScalingValue: DataMember, backing field, and a notification on
        /// every set.
        /// </summary>
        [DataMember]
        public virtual int? SelectedAbrChartType
        {
            get => _selectedAbrChartType;
            set
            {
                _selectedAbrChartType = value;
                OnPropertyChanged(nameof(SelectedAbrChartType));
            }
        }

        /// <summary>
        /// Same unconditional notification pattern as the other display settings.
        /// </summary>
        [DataMember]
        public virtual int? AbrTracesToShow
        {
            get => _abrTracesToShow;
            set
            {
                _abrTracesToShow = value;
                OnPropertyChanged(nameof(AbrTracesToShow));
            }
        }

        /// <summary>
        /// Unlike the other display settings this has no DataMember attribute. Equals on two arrays
        /// compares references, so assigning the same instance, even after changing its bytes in
        /// place, raises nothing. A new array with identical contents still raises a notification,
        /// so code that edits positions must assign a fresh array to be noticed.
        /// </summary>
        public virtual byte[] AbrTracesYPositions
        {
            get => _abrTracesYPositions;
            set
            {
                if (Equals(value, _abrTracesYPositions)) return;
                _abrTracesYPositions = value;
                OnPropertyChanged(nameof(AbrTracesYPositions));
            }
        }

        /// <summary>
        /// Same pattern as SelectedScalingValue: DataMember, backing field, and a notification on
        /// every set.
        /// </summary>
        [DataMember]
        public virtual int? NormAreasToShow
        {
            get => _normAreasToShow;
            set
            {
                _normAreasToShow = value;
                OnPropertyChanged(nameof(NormAreasToShow));
            }
        }

        /// <summary>
        /// Has no exchange or serialization attribute, so it is kept only on the object.
        /// </summary>
        public virtual int[] AbrTraceStyleList { get; set; }

        /// <summary>
        /// Stored as int elements under a UInt8Array column, like the other per-trace lists.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrScreeningEeg, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] EegAmplitudes { get; set; }

        /// <summary>
        /// Stimulus type, polarity and maximum frames each accept either the quick ABR or the
        /// ECochG identifier, all as Int32.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickStimulusType, DataExchangeDataType = DataExchangeDataType.Int32)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ECochGStimType, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? StimulusType { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickStimulusPolarity, DataExchangeDataType = DataExchangeDataType.Int32)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ECochGStimPolarity, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? StimulusPolarity { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickMaxFramesPerTrace, DataExchangeDataType = DataExchangeDataType.Int32)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ECochGMaxFrames, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? MaxFramesPerTrace { get; set; }

        /// <summary>
        /// Kept as a single Int32 value; this class gives no meaning to its bits.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickOptions, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? Options { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickNoiseStop, DataExchangeDataType = DataExchangeDataType.Int16)]
        public virtual int? NoiseStop { get; set; }

        /// <summary>
        /// Kept as opaque bytes exactly as exchanged.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickBurstConfig, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] BurstConfiguration { get; set; }

        /// <summary>
        /// Uses the same AbrEpromData column identifier as EpromData further down, so both
        /// properties are bound to that field.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrEpromData, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Settings { get; set; }

        /// <summary>
        /// The column identifier names a norm area, while the property is called AgeGroup and
        /// travels as UInt16; NormAreaId below is a separate Guid with no column mapping.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickNormAreaId, DataExchangeDataType = DataExchangeDataType.UInt16)]
        public virtual int? AgeGroup { get; set; }

        public virtual Guid? NormAreaId { get; set; }

        /// <summary>
        /// Exchanged as a string and, unlike most properties here, not virtual.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickPresetName, DataExchangeDataType = DataExchangeDataType.String)]
        public string InstrumentPresetName { get; set; }

        /// <summary>
        /// The column attribute gives no identifier or data type, and the property is also a
        /// DataMember. The collection is observable, so additions and removals of markers can be
        /// watched without replacing the property.
        /// </summary>
        [DataExchangeColumn]
        [DataMember]
        public virtual System.Collections.ObjectModel.ObservableCollection<AbrQuickJewettMarker> AbrQuickJewettMarkers { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickAbrCriterion, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] AbrCriterionList { get; set; }

        /// <summary>
        /// Per-trace float values travel with the Float data type; AbrTraceWeightSum below uses the
        /// same layout.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickScalingFactorsForTraces, DataExchangeDataType = DataExchangeDataType.Float)]
        public virtual float[] AbrTraceScalingFactorList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWeightSum, DataExchangeDataType = DataExchangeDataType.Float)]
        public virtual float[] AbrTraceWeightSum { get; set; }

        /// <summary>
        /// Impedance readings for the two electrodes are kept as separate per-trace int lists.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickElectrodeImpedance1, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] ElectrodeImpedance1List { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickElectrodeImpedance2, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] ElectrodeImpedance2List { get; set; }

        /// <summary>
        /// Accepts either the quick ABR or the ECochG frame-count field into one list.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickNumberOfFrames, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ECochGFrames, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] NumberOfFramesList { get; set; }

        // traffic light status for each trace
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickTrafficLightStatus, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] TrafficLightStatusList { get; set; }

        // residual noise for each trace
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickResidualNoiseInNv, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ECochGResidualNoiseInNv, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual int[] ResidualNoiseList { get; set; }

        /// <summary>
        /// Sixteen fixed waveform slots, each a signed byte array under the Int8Array type, so
        /// samples can be negative. A slot stays null until its field is read or assigned.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave1, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace1 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave2, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace2 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave3, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace3 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave4, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace4 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave5, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace5 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave6, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace6 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave7, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace7 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave8, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace8 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave9, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace9 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave10, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace10 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave11, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace11 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave12, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace12 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave13, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace13 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave14, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace14 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave15, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace15 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickWave16, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTrace16 { get; set; }
        /// <summary>
        /// Builds a new 16-entry list on every read, in slot order 1 to 16, with null kept for
        /// unset slots. For example, with only AbrTrace1 and AbrTrace2 set, Count is 16, entries 0
        /// and 1 hold arrays, and entries 2 to 15 are null. Adding to or removing from the list
        /// changes no property, but the arrays in it are the same references, so editing their
        /// elements edits the traces.
        /// </summary>
        public List<sbyte[]> AbrTraces => new List<sbyte[]>
        {
            AbrTrace1, AbrTrace2, AbrTrace3, AbrTrace4, AbrTrace5, AbrTrace6, AbrTrace7, AbrTrace8,
            AbrTrace9, AbrTrace10, AbrTrace11, AbrTrace12, AbrTrace13, AbrTrace14, AbrTrace15, AbrTrace16
        };

        /// <summary>
        /// A second set of sixteen signed waveform slots on the Cr identifiers; AbrTraces does not
        /// include them.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr1, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr1 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr2, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr2 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr3, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr3 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr4, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr4 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr5, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr5 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr6, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr6 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr7, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr7 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr8, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr8 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr9, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr9 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr10, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr10 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr11, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr11 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr12, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr12 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr13, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr13 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr14, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr14 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr15, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr15 { get; set; }
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrWaveCr16, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AbrTraceCr16 { get; set; }

        /// <summary>
        /// Raw bytes bound to the same AbrEpromData identifier as Settings above.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrEpromData, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] EpromData { get; set; }

        /// <summary>
        /// Mapped to the variable notch frequency column and exchanged as a Double.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrScreeningVariableNotchFrequency, DataExchangeDataType = DataExchangeDataType.Double)]
        public virtual double? MainFrequency { get; set; }

        /// <summary>
        /// The last Int32 column in the record, kept as a nullable integer.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrTransducerAttenuator, DataExchangeDataType = DataExchangeDataType.Int32)]
        public virtual int? TransducerAttenuator { get; set; }

        #endregion // QuickABR
        #endregion
    }
}
