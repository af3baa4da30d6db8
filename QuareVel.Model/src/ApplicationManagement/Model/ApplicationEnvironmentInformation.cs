/*
 * Holds the logged-in user and the program data and installation folders that describe the running
 * application's environment.
 */
#region

using QuareVel.UserManagement.Contracts.Model;

#endregion

namespace QuareVel.ApplicationManagement.Model;

public class ApplicationEnvironmentInformation
{
	#region Properties

	public IUser LoggedUser { get; set; }

	public string ProgramDataFolder { get; set; }

	public string InstallationFolder { get; set; }

	#endregion
}
