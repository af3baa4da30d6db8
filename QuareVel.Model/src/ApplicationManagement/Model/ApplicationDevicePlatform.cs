/*
 * Lists the device and operating system platforms an application can target.
 */
namespace QuareVel.ApplicationManagement.Model;

public enum ApplicationDevicePlatform
{
	Sentiero,
	AudX_NavPro,
	QScreen,
	Algo7i,
	AccuScreen,
	Alpha,
	AndroidArmOrArm64,
	WindowsArm,
	WindowsX64,
	WindowsX86
}
