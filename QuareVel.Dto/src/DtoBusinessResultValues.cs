namespace QuareVel.Dto
{
    /// <summary>
    /// Class definition for a data-transfer-object (DTO) that represents a business operation result of an enumerable list of values.
    /// </summary>
    /// <typeparam name="T">The type of the returned value.</typeparam>
    public class DtoBusinessResultValues<T> : DtoBusinessEntity, IEnumerable<T>
        where T : struct
    {
        #region Properties
        /// <summary>
        /// The returned values.
        /// </summary>
        public IEnumerable<T> Values { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Starts with a shared empty array so a result without values enumerates as empty.
        /// </summary>
        public DtoBusinessResultValues(bool isOperationSuccessful) : base(isOperationSuccessful)
        {
            Values = Array.Empty<T>();
        }

        public DtoBusinessResultValues(bool isOperationSuccessful, Guid? messageId) : base(isOperationSuccessful, messageId)
        {
            Values = Array.Empty<T>();
        }

        /// <summary>
        /// A null argument falls back to the empty array, so Values is never null after any
        /// constructor, unlike the entities variant.
        /// </summary>
        public DtoBusinessResultValues(bool isOperationSuccessful, IEnumerable<T> values) : this(isOperationSuccessful)
        {
            Values = values ?? Array.Empty<T>();
        }

        /// <summary>
        /// Same null fallback as the overload without a message id.
        /// </summary>
        public DtoBusinessResultValues(bool isOperationSuccessful, Guid? messageId, IEnumerable<T> values) : this(isOperationSuccessful, messageId)
        {
            Values = values ?? Array.Empty<T>();
        }
        #endregion

        #region IEnumerable implementation
        /// <summary>
        /// Returns an enumerator object, that can be used the enumerate the list.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            // Values can still be set to null through the public setter after construction, in
            // which case this throws.
            return Values.GetEnumerator();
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
