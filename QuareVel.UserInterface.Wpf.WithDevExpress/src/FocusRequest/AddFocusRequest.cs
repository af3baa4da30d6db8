using System;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.FocusRequest
{
    /// <summary>
    /// The add focus request.
    /// </summary>
    /// <typeparam name="T">
    /// Type of entrys
    /// </typeparam>
    public class AddFocusRequest<T> : Behavior<FrameworkElement> where T : struct, IConvertible
    {
        #region Public Properties and Indexers

        /// <summary>
        ///   Gets or sets the focus requester.
        /// </summary>
        public IFocusRequester<T> FocusRequester
        {
            get
            {
                return (IFocusRequester<T>)GetValue(FocusRequesterProperty);
            }

            set
            {
                SetValue(FocusRequesterProperty, value);
            }
        }

        /// <summary>
        ///   Gets or sets the token.
        /// </summary>
        public T Token
        {
            // An unset value, or one returned as null, is read as default(T) so the unboxing cast
            // does not throw.
            get
            {
                var result = this.GetValue(TokenProperty);
                //If result is null cast would fail. 
                if (result == null)
                {
                    result = default(T);
                }
                return (T)result; 
            }
            set
            {
                SetValue(TokenProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Attaches to the new requester; the change callback has already detached the previous
        /// one, so a behavior never listens to two requesters.
        /// </summary>
        private void OnFocusRequesterChanged(IFocusRequester<T> focusRequester)
        {
            if (this.FocusRequester != null)
            {
                this.FocusRequester.FocusRequested -= this.OnFocusRequested;
            }

            // Called from the property-changed callback, where the value is already stored;
            // assigning the same value again does not trigger the callback a second time.
            this.FocusRequester = focusRequester;

            if (this.FocusRequester != null)
            {
                this.FocusRequester.FocusRequested += this.OnFocusRequested;
            }
        }

        /// <summary>
        /// The on focus requested.
        /// </summary>
        /// <param name="sender">
        /// Object that sends the focus request
        /// </param>
        /// <param name="e">
        /// Focus request event
        /// </param>
        /// <exception cref="ArgumentException">
        /// T must enumerated
        /// </exception>
        private void OnFocusRequested(object sender, FocusRequestedEventArgs<T> e)
        {
            //Runtime type checking required as constraint not sufficiently strict. 
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            // Only the behavior whose Token equals the requested token focuses its element; all
            // others ignore the request.
            if (object.Equals(this.Token, e?.ElementToken))
            {
                this.AssociatedObject?.Focus();
            }
        }

        /// <summary>
        /// The change callback keeps the event subscription in step with the bound requester.
        /// </summary>
        public static DependencyProperty FocusRequesterProperty = DependencyProperty.Register(
            "FocusRequester", 
            typeof(IFocusRequester<T>), 
            typeof(AddFocusRequest<T>), 
            new PropertyMetadata((d,e) =>
            {
                var behavior = d as AddFocusRequest<T>;
                var oldRequester = e.OldValue as IFocusRequester<T>;
                if (behavior != null && oldRequester != null)
                {
                    oldRequester.FocusRequested -= behavior.OnFocusRequested;
                }

                behavior?.OnFocusRequesterChanged(e.NewValue as IFocusRequester<T>);
            }));

        public static DependencyProperty TokenProperty = DependencyProperty.Register(
            "Token", 
            typeof(T), 
            typeof(AddFocusRequest<T>));
        #endregion
    }
}
