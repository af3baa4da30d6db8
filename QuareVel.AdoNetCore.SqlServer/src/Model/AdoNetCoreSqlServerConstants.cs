/*
 * Holds the logger name string shared by the SQL Server services.
 */
namespace QuareVel.AdoNetCore.SqlServer.Model;

internal static class AdoNetCoreSqlServerConstants
{
	public static readonly string LoggerName = "AdoNetCore.SqlServer";
}
