using System;
using System.Runtime.Serialization;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement
{
	/// <summary>
	///		Result data for a certain test.
	///		There is one for each test done.
	/// </summary>
	[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord)]
	public class TestDetailFlashRecord : FlashData.FlashDataRecord, IProvideTestRawData
	{
		/// <summary>
		///		The ear measured
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TestedEar, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public DeviceEarCode? Ear { get; set; }

		/// <summary>
		///		the associated ID of the patient. Only in binaural test this is set as this creates a link between two test where the other side is the regular test id
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.AdditionalTestPatientId, DataExchangeDataType = DataExchangeDataType.Guid)]
		public Guid? BinauralTestInformationId { get; set; }

		/// <summary>
		///		id for a set of tests that form a test sequence. The SequenceGroupType defines the group type and with that it the behaviour of the group (see SequenceGroupType). 
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.SequenceGroupId, DataExchangeDataType = DataExchangeDataType.Guid)]
		public Guid? SequenceGroupId
		{
			// Tests sharing this id form one sequence, and SequenceGroupType defines how that
			// group behaves.
			get;
			set;
		}

		/// <summary>
		///		the type of group. 
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.SequenceGroupType, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public ushort? SequenceGroupType
		{
			// Exchanged as an unsigned byte, so only 0 to 255 fit in the ushort.
			get;
			set;
		}

		/// <summary>
		///		The time stampe the test was done
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TestTimeStamp, DataExchangeDataType = DataExchangeDataType.DateTime)]
		public virtual DateTime? TestTimeStamp
		{
			get;
			set;
		}

		/// <summary>
		///		the optional name for this test
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TestName, DataExchangeDataType = DataExchangeDataType.String)]
		public virtual string TestName
		{
			get;
			set;
		}

		/// <summary>
		///		the optional name of the preset used for this test
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.AbrQuickPresetName, DataExchangeDataType = DataExchangeDataType.String)]
		public virtual string TestPresetName
		{
			get;
			set;
		}

		/// <summary>
		///		the result of the test
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.CommonTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.AssrResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.LippTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeScreeningTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.DpoaeDiagnosticTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.MatchTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.MausTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PtaTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.SunTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TeoaeScreeningTestResult, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public virtual JalrovexTestResultDetail? TestResult
		{
			// This one property collects the result from whichever test-specific field the device
			// record carries. Each test type has its own field number, and all of them map here.
			get;
			set;
		}

		/// <summary>
		///		the version number of the module
		/// </summary>
		[DataMember]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TestModuleVersionNumber, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public virtual int? Version
		{
			// Also marked DataMember, so the value is carried by data-contract serialization as
			// well as by the device exchange. It is one unsigned byte on the device.
			get;
			set;
		}

		/// <summary>
		///		test duration
		/// </summary>
		[DataMember]
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TestDuration, DataExchangeDataType = DataExchangeDataType.UInt32)]
		public virtual int? Duration
		{
			// Also marked DataMember. It is exchanged as LongUnsigned while held in a signed int,
			// so negative values have no device form.
			get;
			set;
		}

		/// <summary>
		///		type of the test done
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.RecordIdentifier, DataExchangeDataType = DataExchangeDataType.UInt16)]
		public virtual FlashDataRecordIdentifier TestTypeCode
		{
			// Bound to the RecordIdentifier field, so the test type is read from the record's own
			// identifier rather than from a separate column.
			get;
			set;
		}

		/// <summary>
		///		The user id that was active at this facility
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.UserId, DataExchangeDataType = DataExchangeDataType.Guid)]
		public virtual System.Guid? UserAccountId
		{
			// Identifies the user who was active at this facility when the test was run.
			get;
			set;
		}

		/// <summary>
		///		The facility guid
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.FacilityId, DataExchangeDataType = DataExchangeDataType.Guid)]
		public virtual System.Guid? FacilityId { get; set; }

		/// <summary>
		///		The location guid
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.LocationId, DataExchangeDataType = DataExchangeDataType.Guid)]
		public virtual System.Guid? LocationId
		{
			get;
			set;
		}

		/// <summary>
		///		serial number of the instrument
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.InstrumentSerialNumberTest, DataExchangeDataType = DataExchangeDataType.UInt64)]
		public virtual UInt64? SerialNumber
		{
			// Exchanged as LongUnsigned into a UInt64.
			get;
			set;
		}

		/// <summary>
		/// Raw Test data data which is not part of every test (e.g. other methods such as dpoae, tympanometry)
		/// </summary>
		public byte[] TestRawData { get; set; }

		/// <summary>
		/// Describes the stored raw test data
		/// </summary>
		public int? TestRawDataType { get; set; }

		/// <summary>
		/// The guid of the serializer that was used to convert the data into the byte array
		/// </summary>
		public Guid? TestRawDataSerializerId { get; set; }

		/// <summary>
		/// The guid of the serializer configuration that was used to convert the data into the byte array
		/// </summary>
		public Guid? TestRawDataSerializerConfigurationId { get; set; }
	}
}
