namespace QuareVel.Dto
{
    /// <summary>
    /// Class defintion for a data-transfer-object (DTO) that represents
    /// a business operation result of an enumerable list of entities.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    public class DtoBusinessResultEntities<T> : DtoBusinessEntity, IEnumerable<T>
        where T : class
    {
        #region Properties
        /// <summary>
        /// The entities.
        /// </summary>
        public IEnumerable<T> Entities { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with an empty list so enumerating a result built without entities yields nothing
        /// instead of throwing.
        /// </summary>
        public DtoBusinessResultEntities(bool isOperationSuccessful) : base(isOperationSuccessful)
        {
            Entities = new List<T>();
        }

        public DtoBusinessResultEntities(bool isOperationSuccessful, Guid? messageId) : base(isOperationSuccessful, messageId)
        {
            Entities = new List<T>();
        }

        /// <summary>
        /// The passed sequence replaces the empty default as given, so a null argument leaves
        /// Entities null and enumeration then throws.
        /// </summary>
        public DtoBusinessResultEntities(bool isOperationSuccessful, IEnumerable<T> entities) : this(isOperationSuccessful)
        {
            Entities = entities;
        }

        /// <summary>
        /// Same as the overload without a message id: a null sequence replaces the empty list and
        /// is not guarded.
        /// </summary>
        public DtoBusinessResultEntities(bool isOperationSuccessful, Guid? messageId, IEnumerable<T> entities) : this(isOperationSuccessful, messageId)
        {
            Entities = entities;
        }
        #endregion

        #region IEnumerable implementation
        /// <summary>
        /// Returns an enumerator object, that can be used the enumerate the list.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates the stored sequence directly, so a lazy query is re-evaluated each time
            // the result is iterated.
            return Entities.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator object, that can be used the enumerate the list.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
