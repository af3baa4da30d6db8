/*
 * Supplies the contact management category id and three ids for failures when loading contacts by
 * relation type.
 */
#region

using System;

#endregion

// ReSharper disable once CheckNamespace
namespace QuareVel.ContactManagement.Model;

public static class ContactManagementMessageIds
{
	#region Fields

	public static Guid CategoryId => new("A522C14F-8511-4D08-BE10-2E0BFABA9BCD");

	/// <summary>
	/// These fields are initialized once with the type, while the category id above is rebuilt on
	/// each read.
	/// </summary>
	public static Guid ContactLoadByRelationTypeLoadContactTypeByRelationTypeDataStoreFailure = new("4BC24C70-3CF4-48B7-A4C2-96F882FC3F36");
	public static Guid ContactLoadByRelationTypeLoadContactTypeByRelationTypeUnsuccessful = new("9B4C8611-92CD-4487-B6AA-2CA34C6CDFE8");
	public static Guid ContactLoadByRelationTypeLoadContactByIdsDataStoreFailure = new("2FEBC006-F563-4B26-BADC-00F847217DA3");

	#endregion
}
