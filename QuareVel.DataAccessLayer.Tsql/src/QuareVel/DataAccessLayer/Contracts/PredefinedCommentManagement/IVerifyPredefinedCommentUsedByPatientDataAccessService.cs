namespace QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement
{
    /// <summary>
    /// Verifies whether any patient uses a predefined comment.
    /// </summary>
    public interface IVerifyPredefinedCommentUsedByPatientDataAccessService
    {
        bool IsPredefinedCommentUsedByAnyPatient(Guid predefinedCommentId);
        Task<bool> IsPredefinedCommentUsedByAnyPatientAsync(Guid predefinedCommentId, CancellationToken cancellationToken);
    }
}
