using System;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.FocusRequest
{
    /// <summary>
    /// The focus requester.
    /// </summary>
    /// <typeparam name="T">
    /// Token Type
    /// </typeparam>
    public class FocusRequester<T> : IFocusRequester<T> where T : struct, IConvertible
    {
        public event EventHandler<FocusRequestedEventArgs<T>> FocusRequested;

        /// <summary>
        ///   Requests the focus.
        /// </summary>
        /// <param name="focusToken">
        ///   The focus token.
        /// </param>
        public void RequestFocus(T focusToken) => FocusRequested?.Invoke(this, new FocusRequestedEventArgs<T>(focusToken));
    }
}
