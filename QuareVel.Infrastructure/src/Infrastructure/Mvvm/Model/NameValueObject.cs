namespace QuareVel.Infrastructure.Mvvm.Model
{
    /// <summary>
    /// Class which can be used to append a name to an value.
    /// </summary>
    /// <typeparam name="TName">The type of the name.</typeparam>
    /// <typeparam name="TValue">The type of the value.</typeparam>
    public class NameValueObject<TName, TValue>
    {
        #region Properties

        /// <summary>
        /// ToString returns this, so list controls show the name rather than the value.
        /// </summary>
        public TName Name { get; set; }

        public TValue Value { get; set; }

        #endregion 
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NameValueObject{TName,TValue}"/> class.
        /// </summary>
        public NameValueObject()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NameValueObject{TName,TValue}"/> class with a name and a value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public NameValueObject(TName name, TValue value) : this()
        {
            Name = name;
            Value = value;
        }

        #endregion
        #region Overrides of Object

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Throws NullReferenceException when Name is null or unset.
            return Name.ToString();
        }

        #endregion
    }
}
