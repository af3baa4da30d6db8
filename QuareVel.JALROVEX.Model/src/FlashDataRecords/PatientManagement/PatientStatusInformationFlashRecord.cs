using System;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement
{
	/// <summary>
	///		Tracking data per role (parents, CHC, ...)
	/// </summary>
	[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, (UInt16)FlashDataRecordIdentifier.PatientStatusRecord)]
	public class PatientStatusInformationFlashRecord : FlashDataRecord
	{
		/// <summary>
		///		The parent facility guid
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.FacilityId, DataExchangeDataType = DataExchangeDataType.Guid)]
		public Guid? FacilityId { get; set; }

		/// <summary>
		///		role index
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRole, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public Int32? Role { get; set; }

		/// <summary>
		///		Text describing the role index
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRoleText, DataExchangeDataType = DataExchangeDataType.String)]
		public string RoleText { get; set; }

		/// <summary>
		///		Was the attendance tracked (NA, missed, attended)
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingAttendance, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public Int32? Attendance { get; set; }

		/// <summary>
		///		The reassessment state
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingReassessment, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public Int32? Reassessment { get; set; }

		/// <summary>
		///		The hearing test result
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingResultBothEars, DataExchangeDataType = DataExchangeDataType.UInt32Array)]
		public Int32[] Result { get; set; }

		/// <summary>
		///		ICD-10 code of the left ear
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingLeftEarIcdCode, DataExchangeDataType = DataExchangeDataType.String)]
		public string IcdCodeLeftEar { get; set; }

		/// <summary>
		///		ICD-10 code of the right ear
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingRightEarIcdCode, DataExchangeDataType = DataExchangeDataType.String)]
		public string IcdCodeRightEar { get; set; }
		
		/// <summary>
		///		tracking comment
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingComment, DataExchangeDataType = DataExchangeDataType.String)]
		public string Comment { get; set; }

		/// <summary>
		///		TestIds of the tests done for this patients status data
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingTestReferences, DataExchangeDataType = DataExchangeDataType.UInt8Array)] 
		public byte[] TestReferences { get; set; }
	}
}
