/*
 * Configures the messaging notification system; the constructor sets
 * NotificationFlyoutDisplayDuration to 5000, which stays in effect unless a caller overrides it.
 */
#region

using System.Diagnostics;

#endregion

namespace QuareVel.ApplicationManagement.Model;

[DebuggerDisplay("MaxMainMenuFavoritesCount: {this.NotificationFlyoutDisplayDuration}")]
public class MessagingNotificationSystemConfiguration
{
	#region Constructors

	public MessagingNotificationSystemConfiguration()
	{
		NotificationFlyoutDisplayDuration = 5000;
	}

	#endregion

	#region Properties

	public int NotificationFlyoutDisplayDuration { get; set; }

	#endregion
}
