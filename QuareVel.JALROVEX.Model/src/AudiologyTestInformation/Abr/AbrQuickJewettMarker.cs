using System;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.UserInterface.Model.Gui;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.FlashData;

/// <summary>
/// Implements marker text collection for JEWETT type ABR waveforms.
/// </summary>
[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.AbrJewettRecord)]
public class AbrQuickJewettMarker: ObservableEntity, IProvideAdditionalTestDetailData
{
    /// <summary>
    /// Only the fields with a backing field raise change notifications. The wave labels and value
    /// lists are auto-properties, so a user interface bound to them is not told when they change.
    /// </summary>
    private Guid _id;
    private Guid _referenceId;
    /// <summary>
    /// CreationDate is nullable and uses the CreationDate field number, while Created is
    /// non-nullable and has no identifier. Setting one never updates the other.
    /// </summary>
    private DateTime? _creationDate;
    private Guid? _userAccountId;
    private int? _firmwareVersion;
    private byte[] _jewett1ValidFlags;
    /// <summary>
    /// The flag arrays pair by field number, not by the digit in the name. Jewett3ValueList is
    /// stored under AbrQuickJewett2Values and Jewett5ValueList under AbrQuickJewett3Values.
    /// </summary>
    private byte[] _jewett2ValidFlags;
    private byte[] _jewett3ValidFlags;
    private byte[] _jewettSn10ValidFlags;
    private byte[] _ecochgValidFlags;
    /// <summary>
    /// Created and Modified are tagged without an Identifier, unlike every other column here. Until
    /// they are assigned they hold DateTime.MinValue, as they are not nullable.
    /// </summary>
    private DateTime _created;
    private DateTime _modified;
    
    /// <summary>
    /// Gets/sets the primary record identifier
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.PrimaryRecordId,
        DataExchangeDataType = DataExchangeDataType.Guid)]
    public virtual Guid Id
    {
        get => _id;
        set
        {
            _id = value;
            // The notification is raised on every assignment, even when the value is unchanged, so
            // loading a record fires one event per property.
            OnPropertyChanged(nameof(Id));
        }
    }
    /// <summary>
    /// Gets/sets the reference record identifier
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.ReferenceId,
        DataExchangeDataType = DataExchangeDataType.Guid)]
    public virtual Guid ReferenceId
    {
        get => _referenceId;
        set
        {
            _referenceId = value;
            OnPropertyChanged(nameof(ReferenceId));
        }
    }
    
    /// <summary>
    /// Gets/sets the creation date
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.CreationDate,
        DataExchangeDataType = DataExchangeDataType.DateTime)]
    public virtual DateTime? CreationDate
    {
        get => _creationDate;
        set
        {
            _creationDate = value;
            OnPropertyChanged(nameof(CreationDate));
        }
    }
    
    /// <summary>
    /// Gets/sets the user id
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.UserId,
        DataExchangeDataType = DataExchangeDataType.Guid)]
    public virtual Guid? UserAccountId
    {
        // The value is exchanged under the UserId field number. Null is allowed here, while Id and
        // ReferenceId cannot be null.
        get => _userAccountId;
        set
        {
            _userAccountId = value;
            OnPropertyChanged(nameof(UserAccountId));
        }
    }
    
    /// <summary>
    /// Gets/sets the firmware version
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.FirmwareVersion,
        DataExchangeDataType = DataExchangeDataType.UInt16)]
    public virtual int? FirmwareVersion
    {
        // FirmwareVersion is an int in code but goes over as UInt16, so only 0 to 65535 fit.
        get => _firmwareVersion;
        set
        {
            _firmwareVersion = value;
            OnPropertyChanged(nameof(FirmwareVersion));
        }
    }
    
    /// <summary>
    /// Gets/sets if the given value of a JEWETT Marker value is valid/available or not
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrQuickJewett1ValidFlags,
        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual byte[] Jewett1ValidFlags
    {
        get => _jewett1ValidFlags;
        set
        {
            // The array is stored by reference. Changing its elements in place raises no
            // notification; only assigning a new array does. The same holds for every flag array
            // below.
            _jewett1ValidFlags = value;
            OnPropertyChanged(nameof(Jewett1ValidFlags));
        }
    }

    /// <summary>
    /// Gets/sets if the given value of a JEWETT Marker value is valid/available or not
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrQuickJewett2ValidFlags,
        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual byte[] Jewett2ValidFlags
    {
        get => _jewett2ValidFlags;
        set
        {
            _jewett2ValidFlags = value;
            OnPropertyChanged(nameof(Jewett2ValidFlags));
        }
    }

    /// <summary>
    /// Gets/sets if the given value of a JEWETT Marker value is valid/available or not
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrQuickJewett3ValidFlags,
        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual byte[] Jewett3ValidFlags
    {
        get => _jewett3ValidFlags;
        set
        {
            _jewett3ValidFlags = value;
            OnPropertyChanged(nameof(Jewett3ValidFlags));
        }
    }
    
    /// <summary>
    /// Gets/sets if the given value of a JEWETT Marker value is valid/available or not
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrQuickJewettSn10ValidFlags,
        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual byte[] JewettSn10ValidFlags
    {
        get => _jewettSn10ValidFlags;
        set
        {
            _jewettSn10ValidFlags = value;
            OnPropertyChanged(nameof(JewettSn10ValidFlags));
        }
    }
    
    /// <summary>
    /// Gets/sets if the given value of a JEWETT Marker value is valid/available or not
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.ECochGMarkersValidFlags,
        DataExchangeDataType = DataExchangeDataType.UInt8Array)]
    public virtual byte[] EcochgValidFlags
    {
        // These flags use the ECochGMarkersValidFlags field and go with EcochgMarkerValueList,
        // which is stored under ECochGMarkersPos.
        get => _ecochgValidFlags;
        set
        {
            _ecochgValidFlags = value;
            OnPropertyChanged(nameof(EcochgValidFlags));
        }
    }
    
    /// <summary>
    /// Gets/sets wave label 1
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel1,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel1 { get; set; }

    /// <summary>
    /// Gets/sets wave label 2
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel2,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel2 { get; set; }

    /// <summary>
    /// Gets/sets wave label 3
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel3,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel3 { get; set; }

    /// <summary>
    /// Gets/sets wave label 4
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel4,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel4 { get; set; }

    /// <summary>
    /// Gets/sets wave label 5
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel5,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel5 { get; set; }

    /// <summary>
    /// Gets/sets wave label 6
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel6,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel6 { get; set; }

    /// <summary>
    /// Gets/sets wave label 7
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel7,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel7 { get; set; }

    /// <summary>
    /// Gets/sets wave label 8
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel8,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel8 { get; set; }

    /// <summary>
    /// Gets/sets wave label 9
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel9,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel9 { get; set; }

    /// <summary>
    /// Gets/sets wave label 10
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel10,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel10 { get; set; }

    /// <summary>
    /// Gets/sets wave label 11
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel11,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel11 { get; set; }

    /// <summary>
    /// Gets/sets wave label 12
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel12,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel12 { get; set; }

    /// <summary>
    /// Gets/sets wave label 13
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel13,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel13 { get; set; }

    /// <summary>
    /// Gets/sets wave label 14
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel14,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel14 { get; set; }

    /// <summary>
    /// Gets/sets wave label 15
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel15,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel15 { get; set; }

    /// <summary>
    /// Gets/sets wave label 16
    /// </summary>
    [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrWaveLabel16,
        DataExchangeDataType = DataExchangeDataType.String)]
    public virtual string AbrTraceLabel16 { get; set; }

    /// <summary>
    /// Gets/sets the record creation timestamp
    /// </summary>
    [DataExchangeColumn]
    public virtual DateTime Created
    {
        get => _created;
        set
        {
                _created = value;
                OnPropertyChanged(nameof(Created));
        }
    }
    
    /// <summary>
    /// Gets/sets the record modified timestamp
    /// </summary>
    [DataExchangeColumn]
    public virtual DateTime Modified
    {
        get => _modified;
        set
        {
            _modified = value;
            OnPropertyChanged(nameof(Modified));
        }
    }
    
    /// <summary>
    /// Defines the entity signature (entity/class identifer)
    /// </summary>
    public static readonly Guid EntitySignature = TestTypeSignatures.EntityTypeAbrQuickJewettMarker;

    /// <summary>
    /// Gets/sets the jewett1 value list
    /// </summary>
    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array,
        Identifier =  UniqueFieldNumber.AbrQuickJewett1Values)]
    public virtual int[] Jewett1ValueList { get; set; }
    
    /// <summary>
    /// Gets/sets the jewett3 value list
    /// </summary>
    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array,
        Identifier =  UniqueFieldNumber.AbrQuickJewett2Values)]
    public virtual int[] Jewett3ValueList { get; set; }
    
    /// <summary>
    /// Gets/sets the jewett5 value list
    /// </summary>
    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array,
        Identifier =  UniqueFieldNumber.AbrQuickJewett3Values)]
    public virtual int[] Jewett5ValueList { get; set; }
    
    /// <summary>
    /// Gets/sets the jewett SN10 value list
    /// </summary>
    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array,
        Identifier =  UniqueFieldNumber.AbrQuickJewettSn10)]
    public virtual int[] JewettSn10ValueList { get; set; }
    
    /// <summary>
    /// Gets/sets the marker value list
    /// </summary>
    [DataExchangeColumn(DataExchangeDataType = DataExchangeDataType.Int32Array,
        Identifier =  UniqueFieldNumber.ECochGMarkersPos)]
    public virtual int[] EcochgMarkerValueList { get; set; }

    /// <summary>
    /// This returns the static EntitySignature, so the instance value and the type-level value
    /// agree unless a derived class overrides it.
    /// </summary>
    public virtual Guid DataExchangeEntitySignature => EntitySignature;
}
