namespace QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement
{
    /// <summary>
    /// Verifies whether any audiology test uses a predefined comment.
    /// </summary>
    public interface IVerifyPredefinedCommentUsedByAudiologyTestDataAccessService
    {
        bool IsPredefinedCommentUsedByAnyAudiologyTest(Guid predefinedCommentId);
        Task<bool> IsPredefinedCommentUsedByAnyAudiologyTestAsync(Guid predefinedCommentId, CancellationToken cancellationToken);
    }
}
