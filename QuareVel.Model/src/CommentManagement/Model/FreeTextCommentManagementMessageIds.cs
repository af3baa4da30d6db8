/*
 * Supplies the free text comment category id and the ids for concurrency failures and for data
 * store load, add and delete failures. Each property builds its Guid from the string on every
 * read, and because the string never changes, every read returns the same value.
 */
#region

using System;

#endregion

// ReSharper disable once CheckNamespace
namespace QuareVel.CommentManagement.Model;

public static class FreeTextCommentManagementMessageIds
{
	#region Fields

	public static Guid CategoryId => new("69CEC24F-C2DD-4574-9BE9-F04ADE876153");

	public static Guid ConcurrencyFailure => new("D82B8BCC-0739-48F8-8890-B865BDD14E2D");

	public static Guid FreeTextCommentLoadDataStoreFailure => new("A5681A59-6015-4AAB-8F4E-431EE524C69C");

	public static Guid FreeTextCommentLoadByReferenceIdsDataStoreFailure => new("07B710C8-8D55-4778-8E26-AEC548D8823D");

	public static Guid FreeTextCommentLoadMissingIdsDataStoreFailure => new("FC847E9B-524D-441C-A09B-F0B48A591FD6");

	public static Guid FreeTextCommentDataStoreAddFailure => new("54C312A9-FD0E-49D6-B08A-BEE349CFA4BA");

	public static Guid FreeTextCommentDataStoreDeleteFailure => new("14903301-9CAD-435C-B080-99F0D5431C7C");

	#endregion
}
