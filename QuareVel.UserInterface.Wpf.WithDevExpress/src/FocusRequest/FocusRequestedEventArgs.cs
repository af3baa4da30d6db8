using System;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.FocusRequest
{
    /// <summary>
    /// The focus requested event args.
    /// </summary>
    /// <typeparam name="T">
    /// Token Type
    /// </typeparam>
    public class FocusRequestedEventArgs<T>
        : EventArgs where T : struct, IConvertible
    {
        #region Public Properties and Indexers

        /// <summary>
        ///   Gets or sets the entering focus element token .
        /// </summary>
        public T ElementToken { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FocusRequestedEventArgs{T}"/> class. 
        /// </summary>
        /// <param name="elementToken">
        /// The element token.
        /// </param>
        /// <exception cref="ArgumentException">
        /// T must be an enumerated type
        /// </exception>
        public FocusRequestedEventArgs(T elementToken)
        {
          //Runtime type checking required as constraint not sufficiently strict. 
          if (!typeof(T).IsEnum)
          {
              // The generic constraint accepts any IConvertible struct, such as int, so enums are
              // enforced at runtime.
              throw new ArgumentException("T must be an enumerated type");
          }

          this.ElementToken = elementToken;
        }
        #endregion
    }
}
