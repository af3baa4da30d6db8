using DevExpress.Mvvm;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.FocusRequest
{
    /// <summary>
    /// The focus requester view model.
    /// </summary>
    /// <typeparam name="T">
    /// Type of entrys
    /// </typeparam>
    public class FocusRequesterViewModel<T> : ViewModelBase where T : struct, System.IConvertible
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FocusRequesterViewModel{T}"/> class. 
        /// </summary>
        public FocusRequesterViewModel()
        {
            // Created once and exposed read-only, so a view bound to it keeps one requester for
            // the lifetime of the view model.
            this.FocusRequester = new FocusRequester<T>(); 
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the focus requester.
        /// </summary>
        public FocusRequester<T> FocusRequester { get; }
        #endregion
    }
}
