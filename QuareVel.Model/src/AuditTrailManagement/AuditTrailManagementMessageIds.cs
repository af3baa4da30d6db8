/*
 * Supplies the audit trail category id and the ids for data store load and save failures as Guids.
 */
#region

using System;

#endregion

namespace QuareVel.AuditTrailManagement;

public static class AuditTrailManagementMessageIds
{
	#region Fields

	public static Guid CategoryId => new("72B0554E-C5A5-4C96-B7B9-85A07128C4A9");

	public static Guid DataStoreLoadFailure => new("01A8E3C3-0848-4A9B-BE0F-E3AD431E1272");

	public static Guid DataStoreSaveFailure => new("A7C4A4CA-4333-4B89-862F-A6D82CC3B07C");

	#endregion
}
