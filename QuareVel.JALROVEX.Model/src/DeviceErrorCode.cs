namespace QuareVel.JALROVEX.Model
{
	/// <summary>
	/// Represents possible error codes in the protocol
	/// </summary>
	public enum DeviceErrorCode : int
	{
		/// <summary>No error</summary>
		None = 0x00,

		/// <summary>Operation cancelled</summary>
		OperationCancelled = 0x01,

		/// <summary>No communication license</summary>
		NoCommunicationLicense = 0x0b,

		/// <summary>Device waits for user login</summary>
		DeviceWaitsForUserLogin = 0x8047,

		/// <summary>Device is in measuring mode</summary>
		DeviceInMeasuringMode = 0x8046,

		/// <summary>Communication Error</summary>
		CommunicationError = 0x32,

		/// <summary>Flash Data Error</summary>
		FlashDataError = 0x3C,

		/// <summary>Command execution error</summary>
		CommandExecutionError = 0x46,

		/// <summary>Common error</summary>
		CommonError = 0xff,

		/// <summary>Command not supported</summary>
		CommandNotSupported = 0x48,

		/// <summary>Firmware Update: Copy error additional firmware file</summary>
		CopyAdditionalFirmwareFileError = 0xff01,

		/// <summary>Firmware Update: Update failed</summary>
		FirmwareUpdateFailed = 0xff02,

		/// <summary>Firmware Update: No alive signal after update</summary>
		NoResponseAfterFirmwareUpdate = 0xff03,

		/// <summary>Firmware Update: Firmware update available but power level insufficient</summary>
		FirmwareUpdateAvailableButInsufficientDevicePower = 0xff04
	}
}
