using System;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.FocusRequest
{
    /// <summary>
    /// The interface for focus request.
    /// </summary>
    /// <typeparam name="T">
    /// requests the focus for different UI items according generic type
    /// </typeparam>
    public interface IFocusRequester<T> where T : struct, IConvertible
    {
        #region Public Events
        /// <summary>
        /// Request focus.
        /// </summary>
        event EventHandler<FocusRequestedEventArgs<T>> FocusRequested;
        #endregion
    }
}
