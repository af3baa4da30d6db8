namespace QuareVel.Dto
{
    /// <summary>
    /// Class defintion for a data-transfer-object (DTO) that represents
    /// a business operation result of an entity.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    public class DtoBusinessResultEntity<T> : DtoBusinessEntity
    {
        #region Properties
        /// <summary>
        /// The entity.
        /// </summary>
        public T Entity { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Entity is left at the default of T, which is null for reference types, so callers must
        /// check it before use.
        /// </summary>
        public DtoBusinessResultEntity(bool isOperationSuccessful) : base(isOperationSuccessful)
        {
        }

        public DtoBusinessResultEntity(bool isOperationSuccessful, Guid? messageId) : base(isOperationSuccessful, messageId)
        {
        }

        /// <summary>
        /// Message id stays null here; use the three-argument overload when a failure message must
        /// travel with the entity.
        /// </summary>
        public DtoBusinessResultEntity(bool isOperationSuccessful, T entity) : this(isOperationSuccessful)
        {
            Entity = entity;
        }

        /// <summary>
        /// Chains through the message-id constructor first, then assigns the entity, so both fields
        /// end up set.
        /// </summary>
        public DtoBusinessResultEntity(bool isOperationSuccessful, Guid? messageId, T entity) : this(isOperationSuccessful, messageId)
        {
            Entity = entity;
        }
        #endregion
    }
}
