namespace PATH.DataExchange.PRISARIA.England.Contracts.Services;

/// <summary>
/// Describes an service to get the manufacturer ID from current sync all message.
/// </summary>
internal interface IProvideS4HManufacturerIdService
{
	/// <summary>
	/// Gets the tablet manufacturer id.
	/// </summary>
	/// <returns>GUID of the current tablet manufacturer from the sync all message.</returns>
	string Get();
}
