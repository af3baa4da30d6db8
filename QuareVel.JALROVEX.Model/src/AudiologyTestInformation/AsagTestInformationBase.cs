/*
 * Defines the abstract record base that TympTestInformation and UstTestInformation derive from,
 * holding the metadata every such test shares: ear, binaural and sequence links, timing, user,
 * site, probe, transducer, firmware, instrument and record ids. Most properties pair a private
 * field with a setter that stores the value and calls the inherited OnPropertyChanged only when
 * the value actually differs. The auto-properties (Ear, TestResult, TestTypeCode, the transducer
 * arrays and Serial) store silently with no notification. DataExchangeColumn attributes bind each
 * exchanged property to a UniqueFieldNumber and a wire type. Subclasses must supply the three
 * abstract signature and type members, and the explicit ITestInformation.Ear cast exposes the
 * stored ear through the kernel's enum type.
 */
using System;
using System.Runtime.Serialization;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.TransducerInformation;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.PatientManagement.Contracts.Model;
using QuareVel.SiteManagement.Contracts.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserManagement.Contracts.Model;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation;

/// <summary>
/// 
/// Important:
/// The properties are overwriting the implemented PropertyChanged event (OnPropertyChanged)
/// 
/// </summary>
public abstract class AsagTestInformationBase : ObservableEntity, IJalrovexTestInformation, ITestInformation,
                                                IProvideOptionalPatientReference, IProvideOptionalUserReference,
                                                IProvideOptionalUserName, IProvideOptionalSiteFacilityInformation,
                                                IProvideSerialInformation, IProvideEntityWithId,
                                                ITransducerInformation, IProbeInformation
{
    /// <summary>
    /// Backing value for AudiologyTestId; that property carries no DataExchangeColumn, so it is not
    /// one of the mapped columns.
    /// </summary>
    private Guid _audiologyTestId;

    /// <summary>
    /// Backs BinauralTestInformationId, whose column identifier is AdditionalTestPatientId rather
    /// than one named for binaural tests.
    /// </summary>
    private Nullable<Guid> _binauralTestInformationId;
    /// <summary>
    /// Backs SequenceGroupId, the id shared by the tests of one sequence.
    /// </summary>
    private Nullable<Guid> _sequenceGroupId;
    /// <summary>
    /// Backs SequenceGroupType; it is held as int but declared with the Int8 wire type.
    /// </summary>
    private Nullable<int> _sequenceGroupType;

    #region Common information

    /// <summary>
    ///   Unique ID for this entity.
    /// </summary>
    private Guid _id;

    /// <summary>
    /// Backs PatientId, which is declared much further down among the interface members; it is
    /// nullable because the patient reference is optional.
    /// </summary>
    private Nullable<Guid> _patientId;

    /// <summary>
    ///   Tested ear
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TestedEar,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    public virtual DeviceEarCode? Ear { get; set; }

    /// <summary>The kernel names the ear with its own enum of the same values.</summary>
    QuareVel.AudiologyTestManagement.Model.DeviceEarCode? ITestInformation.Ear => (QuareVel.AudiologyTestManagement.Model.DeviceEarCode?)Ear;

    #endregion


    #region AsagTestInformationBase implementation

    /// <summary>
    ///   Test is performed as binaural test
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AdditionalTestPatientId,
                        DataExchangeDataType = DataExchangeDataType.Guid)]
    public virtual Nullable<Guid> BinauralTestInformationId
    {
        get => _binauralTestInformationId;
        set
        {
            // Nullable<Guid>.Equals(object) boxes the stored value. Two nulls compare equal, and
            // null against a value compares unequal. So going from null to a Guid notifies,
            // setting the same Guid again returns here, and going back to null notifies once.
            if (value.Equals(_binauralTestInformationId))
                return;
            // The field is written before OnPropertyChanged runs, so handlers that read the
            // property already see the new value.
            _binauralTestInformationId = value;
            // The call passes no property name, so OnPropertyChanged itself has to identify which
            // property changed.
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Test is performed as part of a sequence test
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.SequenceGroupId,
                        DataExchangeDataType = DataExchangeDataType.Guid)]
    public virtual Nullable<Guid> SequenceGroupId
    {
        get => _sequenceGroupId;
        set
        {
            // Same guard as BinauralTestInformationId: repeated assignments of an unchanged id
            // raise nothing.
            if (value.Equals(_sequenceGroupId))
                return;
            _sequenceGroupId = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Total number of ear tests in a sequence
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.SequenceGroupType,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    public virtual Nullable<int> SequenceGroupType
    {
        get => _sequenceGroupType;
        set
        {
            // Equality on Nullable<int> matches equal numbers and two nulls. Assigning 2 over 2
            // returns here, while assigning null over 2 notifies.
            if (value.Equals(_sequenceGroupType))
                return;
            _sequenceGroupType = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Time stamp of the test
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TestTimeStamp,
                        DataExchangeDataType = DataExchangeDataType.DateTime)]
    public virtual DateTime? TestTimeStamp
    {
        get => _testTimeStamp;
        set
        {
            // DateTime equality compares ticks only. A value that differs from the stored one only
            // in DateTimeKind therefore counts as unchanged: the early return keeps the old Kind
            // and raises no notification.
            if (value.Equals(_testTimeStamp))
                return;
            _testTimeStamp = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Declared after its property, unlike the fields at the top of the class.
    /// </summary>
    private Nullable<DateTime> _testTimeStamp;

    /// <summary>
    ///   User defined test name
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TestName,
                        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string TestName
    {
        get => _testName;
        set
        {
            // String == compares content ordinally, so assigning a different instance with the
            // same text raises no notification. A case-only change does notify.
            if (value == _testName)
                return;
            _testName = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Backs TestName; null is a valid stored value.
    /// </summary>
    private string _testName;

    /// <summary>
    ///   General test result
    /// </summary>
    /// <remarks>
    ///   Required for lazy loading!
    /// </remarks>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.CommonTestResult,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    [DataMember]
    public virtual JalrovexTestResultDetail? TestResult { get; set; }

    /// <summary>
    ///   Extent of the test (ttc['test_module_version_number'])
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TestModuleVersionNumber,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    [DataMember]
    public virtual Nullable<int> Version
    {
        get => _version;
        set
        {
            // Lifted == on Nullable<int>: null == null is true but null == 0 is false, so clearing
            // a Version of 0 to null notifies.
            if (value == _version)
                return;
            _version = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Backs Version, which is exchanged with the Int8 wire type.
    /// </summary>
    private Nullable<int> _version;

    /// <summary>
    ///   Total duration of the test until it is finished
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TestDuration,
                        DataExchangeDataType = DataExchangeDataType.Int64)]
    [DataMember]
    public virtual Nullable<int> Duration
    {
        get => _duration;
        set
        {
            // Duration uses the same lifted comparison as Version.
            if (value == _duration)
                return;
            _duration = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Backs Duration; it is held as int although the column is declared Int64.
    /// </summary>
    private Nullable<int> _duration;

    /// <summary>
    ///   Name for the test kernel
    ///   The enumeration expresses the state of a module, whether it is a stand- alone module ( 1 ) or
    /// integrated in parent module ( 0 )
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.RecordIdentifier,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    public virtual FlashDataRecordIdentifier TestTypeCode { get; set; }

    /// <summary>
    ///   User account id
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UserId,
                        DataExchangeDataType = DataExchangeDataType.Guid)]
    public virtual Nullable<Guid> UserAccountId
    {
        get => _userAccountId;
        set
        {
            // The user reference is optional, so null is stored and compared like any other value.
            if (value.Equals(_userAccountId))
                return;
            _userAccountId = value;
            OnPropertyChanged();
        }
    }

    private Nullable<Guid> _userAccountId;

    /// <summary>
    ///   Name of the user who performed the test
    /// </summary>
    [DataMember]
    public virtual string UserName
    {
        get => _userName;
        set
        {
            // UserName has only DataMember and no DataExchangeColumn, so it is not mapped to an
            // exchange column.
            if (value == _userName)
                return;
            _userName = value;
            OnPropertyChanged();
        }
    }

    private string _userName;

    /// <summary>
    ///   Facility id
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.FacilityId,
                        DataExchangeDataType = DataExchangeDataType.Guid)]
    public virtual Nullable<Guid> FacilityId
    {
        get => _facilityId;
        set
        {
            // FacilityId and LocationId are set independently; nothing here checks that a location
            // belongs to the facility.
            if (value.Equals(_facilityId))
                return;
            _facilityId = value;
            OnPropertyChanged();
        }
    }

    private Nullable<Guid> _facilityId;

    /// <summary>
    ///   Location id
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.LocationId,
                        DataExchangeDataType = DataExchangeDataType.Guid)]
    public virtual Nullable<Guid> LocationId
    {
        get => _locationId;
        set
        {
            // Same boxed Equals guard as FacilityId.
            if (value.Equals(_locationId))
                return;
            _locationId = value;
            OnPropertyChanged();
        }
    }

    private Nullable<Guid> _locationId;

    /// <summary>
    ///   Serial number of the test probe
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.ProbeSerialNumber,
                        DataExchangeDataType = DataExchangeDataType.Int64)]
    [DataMember]
    public virtual Nullable<long> ProbeSerialNumber
    {
        get => _probeSerialNumber;
        set
        {
            // The long comparison is lifted like the int ones: the same serial assigned twice
            // raises one notification at most.
            if (value == _probeSerialNumber)
                return;
            _probeSerialNumber = value;
            OnPropertyChanged();
        }
    }

    private Nullable<long> _probeSerialNumber;

    /// <summary>
    ///   Type of the probe
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.ProbeType,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    [DataMember]
    public virtual Nullable<int> ProbeType
    {
        get => _probeType;
        set
        {
            // The probe type is held as a plain int code; no range check is made before storing.
            if (value == _probeType)
                return;
            _probeType = value;
            OnPropertyChanged();
        }
    }

    private Nullable<int> _probeType;

    /// <summary>
    ///   Probe test counter
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.ProbeTestCounter,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    [DataMember]
    public virtual Nullable<int> ProbeCounter
    {
        get => _probeCounter;
        set
        {
            // The counter is stored as given; nothing here increments it or rejects negatives.
            if (value == _probeCounter)
                return;
            _probeCounter = value;
            OnPropertyChanged();
        }
    }

    private Nullable<int> _probeCounter;

    /// <summary>
    ///   Calibration date of the last calibration of the probe
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.ProbeCalibrationDate,
                        DataExchangeDataType = DataExchangeDataType.DateTime)]
    [DataMember]
    public virtual Nullable<DateTime> ProbeCalibrationDate
    {
        get => _probeCalibrationDate;
        set
        {
            // ProbeCalibrationDate and ProbeNextCalibrationDate are independent. A next date
            // earlier than the last one is stored without complaint.
            if (value.Equals(_probeCalibrationDate))
                return;
            _probeCalibrationDate = value;
            OnPropertyChanged();
        }
    }

    private Nullable<DateTime> _probeCalibrationDate;

    /// <summary>
    ///   Calibration date of the next calibration of the probe
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.ProbeNextCalibrationDate,
                        DataExchangeDataType = DataExchangeDataType.DateTime)]
    [DataMember]
    public virtual Nullable<DateTime> ProbeNextCalibrationDate
    {
        get => _probeNextCalibrationDate;
        set
        {
            // The ticks-only DateTime comparison applies here as in TestTimeStamp.
            if (value.Equals(_probeNextCalibrationDate))
                return;
            _probeNextCalibrationDate = value;
            OnPropertyChanged();
        }
    }

    private Nullable<DateTime> _probeNextCalibrationDate;


    /// <summary>
    ///   Types of the transducers
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TransducerTypes,
                        DataExchangeDataType = DataExchangeDataType.Int32Array)]
    public virtual Int32[] TransducerTypeList { get; set; }

    /// <summary>
    /// The transducer arrays are auto-properties, so neither assigning them nor changing their
    /// elements raises a notification. Nothing here requires them to have the same length.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TransducerLastServiceDates,
                        DataExchangeDataType = DataExchangeDataType.DateTimeArray)]
    public virtual DateTime[] TransducerLastServiceDateList { get; set; }

    /// <summary>
    /// Exchanged as a DateTimeArray alongside the last-service dates.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TransducerNextServiceDates,
                        DataExchangeDataType = DataExchangeDataType.DateTimeArray)]
    public virtual DateTime[] TransducerNextServiceDateList { get; set; }

    /// <summary>
    /// Serial numbers are Int64 values, matching the long used for ProbeSerialNumber.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TransducerSerialNumbers,
                        DataExchangeDataType = DataExchangeDataType.Int64Array)]
    public virtual Int64[] TransducerSerialNumberList { get; set; }

    /// <summary>
    /// Test counters are held as Int32 and exchanged as an Int32Array.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.TransducerTestCounters,
                        DataExchangeDataType = DataExchangeDataType.Int32Array)]
    public virtual Int32[] TransducerTestCounterList { get; set; }

    /// <summary>
    ///   Firmware version of the device firmware
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.FirmwareVersion,
                        DataExchangeDataType = DataExchangeDataType.Int8)]
    [DataMember]
    public virtual Nullable<int> FirmwareVersion
    {
        get => _firmwareVersion;
        set
        {
            // The firmware version is stored as an int, with the Int8 wire type.
            if (value == _firmwareVersion)
                return;
            _firmwareVersion = value;
            OnPropertyChanged();
        }
    }

    private Nullable<int> _firmwareVersion;

    #endregion

    #region IJalrovexTestInformation implementation

    /// <summary>
    /// Each concrete record supplies these members. TympTestInformation and UstTestInformation both
    /// return their own TestTypeSignature for DataExchangeEntitySignature and for
    /// DetailTestTypeSignature alike.
    /// </summary>
    public abstract Guid DataExchangeEntitySignature { get; }
    public abstract Guid DetailTestTypeSignature { get; }
    /// <summary>
    /// Fixed per subclass, for example TestType.Tymp or TestType.Ust.
    /// </summary>
    public abstract TestType TestType { get; }
    public virtual Guid AudiologyTestId
    {
        get => _audiologyTestId;
        set
        {
            // Guid.Equals on non-nullable values; there is no null case here.
            if (value.Equals(_audiologyTestId))
                return;
            _audiologyTestId = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Created timestamp of the entity.
    ///   Gets set automatically according to actual datetime.
    /// </summary>
    public DateTime Created
    {
        get => _created;
        set
        {
            // Created and Modified are the only change-notifying properties in this class that are
            // not virtual, so derived records cannot override them.
            if (value.Equals(_created))
                return;
            _created = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Starts at the DateTime default, so assigning that same default to a fresh instance raises no
    /// notification.
    /// </summary>
    private DateTime _created;

    /// <summary>
    ///   Modified timestamp of the entity.
    ///   Gets set automatically according to actual datetime.
    /// </summary>
    public DateTime Modified
    {
        get => _modified;
        set
        {
            if (value.Equals(_modified))
                return;
            _modified = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Nothing here keeps Modified at or after Created; each is stored as assigned.
    /// </summary>
    private DateTime _modified;

    /// <summary>
    ///   Serial number of the device.
    /// </summary>
    public string Serial { get; set; }

    /// <summary>
    ///   On which instrument the test was performed
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentSerialNumberTest,
                        DataExchangeDataType = DataExchangeDataType.Int64)]
    [DataMember]
    public virtual Nullable<long> InstrumentSerialNumber
    {
        get => _instrumentSerialNumber;
        set
        {
            // Nullable<long> comparison, as with ProbeSerialNumber.
            if (value == _instrumentSerialNumber)
                return;
            _instrumentSerialNumber = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Backs InstrumentSerialNumber, exchanged with the Int64 wire type.
    /// </summary>
    private Nullable<long> _instrumentSerialNumber;

    /// <summary>
    /// Id is mapped to the PrimaryRecordId column and satisfies IProvideEntityWithId.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.PrimaryRecordId,
                        DataExchangeDataType = DataExchangeDataType.Guid)]
    public virtual Guid Id
    {
        get => _id;
        set
        {
            // Unlike the optional references, Id is a non-nullable Guid, so it always holds some
            // value.
            if (value.Equals(_id))
                return;
            _id = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// PatientId is mapped to the ReferenceId column identifier.
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.ReferenceId,
                        DataExchangeDataType = DataExchangeDataType.Guid)]
    public virtual Nullable<Guid> PatientId
    {
        get => _patientId;
        set
        {
            // Same boxed Equals guard as the other optional Guid references; clearing a set
            // patient reference to null notifies once.
            if (value.Equals(_patientId))
                return;
            _patientId = value;
            OnPropertyChanged();
        }
    }

    #endregion
}
