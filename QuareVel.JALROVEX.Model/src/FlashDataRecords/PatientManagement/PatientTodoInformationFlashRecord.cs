using System;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement
{
	/// <summary>
	///		the entry for a new tracking test of a certain patient 
	/// </summary>
	[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, (UInt16)FlashDataRecordIdentifier.PatientScreeningInformation)]
	public class PatientTodoInformationFlashRecord : FlashData.FlashDataRecord
	{
		/// <summary>
		///		The patient specic state
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientTodoState, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public UInt16 State { get; set; }

		/// <summary>
		///		The reason for the last state change
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientToDoStateChangeReason, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public UInt16 StateChangeReason { get; set; }
	}
}
