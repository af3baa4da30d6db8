/*
 * Supplies the predefined comment association category id and the ids for concurrency failures and
 * for data store load, add and delete failures.
 */
#region

using System;

#endregion

// ReSharper disable once CheckNamespace
namespace QuareVel.CommentManagement.Model;

public static class PredefinedCommentAssociationManagementMessageIds
{
	#region Fields

	public static Guid CategoryId => new("E87A1B85-46E6-495D-846D-D9FB1E26FDB7");

	public static Guid ConcurrencyFailure => new("1EA1DF26-1853-4C66-A554-E870E2467C12");

	public static Guid PredefinedCommentAssociationLoadMissingIdsDataStoreFailure => new("2D2EF731-40D8-4C24-8C3D-38827652E3C8");

	public static Guid PredefinedCommentAssociationLoadByReferenceIdsDataStoreFailure => new("AA8DF0B8-1AE5-4A33-8B42-8C4CAE6C2500");

	/// <summary>
	/// These two are plain static fields that are parsed once when the type initializes, unlike the
	/// properties above, which parse on each read.
	/// </summary>
	public static Guid PredefinedCommentAssociationDataStoreAddFailure = new("D5D8A4AC-0EC6-40E2-9D62-9EE5D57EDB6E");
	public static Guid PredefinedCommentAssociationDataStoreDeleteFailure = new("622E1864-FD4C-4C74-9F21-4681E8859A7F");

	#endregion
}
