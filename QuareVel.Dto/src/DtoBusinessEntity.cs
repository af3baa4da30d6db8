namespace QuareVel.Dto
{
    /// <summary>
    /// Carries only the outcome flag and an optional message id; derived results add the payload
    /// while sharing these two fields.
    /// </summary>
    public class DtoBusinessEntity
    {
        #region Properties
        /// <summary>
        /// Indicates whether the operation was successful.
        /// </summary>
        public bool IsOperationSuccessful { get; set; }

        /// <summary>
        /// An id associated with localization message if exist.
        /// </summary>
        public Guid? MessageId { get; set; }
        #endregion

        #region Constructor
        public DtoBusinessEntity(bool isOperationSuccessful)
        {
            IsOperationSuccessful = isOperationSuccessful;
        }

        /// <summary>
        /// Chains to the flag-only constructor, so the flag is set before the message id; a null
        /// message id leaves MessageId null.
        /// </summary>
        public DtoBusinessEntity(bool isOperationSuccessful, Guid? messageId) : this(isOperationSuccessful)
        {
            MessageId = messageId;
        }
        #endregion
    }
}
