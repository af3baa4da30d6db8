/*
 * Holds the Guids of the audit trail permissions; static readonly fields are parsed once and
 * cannot be reassigned.
 */
#region

using System;

#endregion

namespace QuareVel.AuditTrailManagement;

public class AuditTrailPermissions
{
	#region Constructors

	public AuditTrailPermissions()
	{
	}

	#endregion

	#region Fields

	public static readonly Guid ViewAuditTrail = new("103BEBDB-3CC5-432A-8BA2-D5B1E3DD06D6");
	public static readonly Guid EditAuditTrailConfiguration = new("1513B40A-A7AF-4762-9AD2-E8EDCF158208");

	#endregion
}
