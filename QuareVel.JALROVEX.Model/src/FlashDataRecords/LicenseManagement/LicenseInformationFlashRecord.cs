using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.LicenseManagement
{
	/// <summary>
	///		The differnt current license states. The license is a 32 bit value which then gets unpacked into feature things. But the raw value is required which is saved in the database
	/// </summary>
	[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = (ushort)FlashDataRecordIdentifier.LicenseInformation)]
	public class LicenseInformationFlashRecord : FlashDataRecord
	{
		/// <summary>
		///		The date when the installed license would have expired
		/// </summary>
		[DataExchangeColumnAttribute(UniqueFieldNumber.LicenseInstallationTimeStamp, DataExchangeDataType.UInt32)]
		public uint InstalledLicenseTimestamp { get; set; }

		/// <summary>
		///		Modules that are currently installed on the instrument
		/// </summary>
		[DataExchangeColumnAttribute(UniqueFieldNumber.LicensedModules, DataExchangeDataType.String)]
		public string InstalledModules { get; set; }

		/// <summary>
		///		modules that are supported by this instrument on a hardware level
		/// </summary>
		[DataExchangeColumnAttribute(UniqueFieldNumber.SupportModules, DataExchangeDataType.String)]
		public string SupportedModules { get; set; }

		/// <summary>
		///		The instrument software license. It determines the instrument hardware features (enables/disables features)
		/// </summary>
		[DataExchangeColumnAttribute(UniqueFieldNumber.InstrumentSoftwareLicense, DataExchangeDataType.UInt32)]
		public uint BasicLicense { get; set; }
	}
}
