/*
 * Supplies the predefined comment category id and the ids for concurrency, general database and
 * load failures. It also supplies ids for deletes refused because a patient or an audiology test
 * still uses the comment. Each property parses its string anew on every read.
 */
#region

using System;

#endregion

// ReSharper disable once CheckNamespace
namespace QuareVel.CommentManagement.Model;

public static class PredefinedCommentManagementMessageIds
{
	#region Fields

	public static Guid CategoryId => new("3C2A974C-8134-4384-AA85-E6B49E69ED36");

	public static Guid ConcurrencyFailure => new("19C81936-5800-484F-9FE7-95C18D4A23B2");

	public static Guid GeneralDatabaseFailure => new("D29F11DF-941F-4085-A7EC-FE9DE37D8D06");

	public static Guid DeletePredefinedCommentFailedPredefinedCommentInUseByPatientId => new("6AC44272-0BD8-45D5-AA64-1A236F326BE4");

	public static Guid DeletePredefinedCommentFailedPredefinedCommentInUseByAudiologyTestInformationTestId => new("70EF9DBA-6860-40BC-9F20-CBD28C259FA5");

	public static Guid PredefinedCommentLoadByIdsDataStoreFailure => new("500C74EB-43D4-42F8-BDB9-1B2B4ADD7B7C");

	#endregion
}
