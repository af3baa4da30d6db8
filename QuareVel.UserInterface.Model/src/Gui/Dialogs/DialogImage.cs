namespace QuareVel.UserInterface.Model.Gui.Dialogs
{
    /// <summary>
    /// the image type that is used
    /// the values corespond two the Xceed.Wpf.Toolkit.MessageImage enum
    /// </summary>
    public enum DialogImage
    {
        /// <summary>
        /// The about message type.
        /// </summary>
        Asterisk = 0,

        /// <summary>
        /// An error message type.
        /// </summary>        
        Error = 1,

        /// <summary>
        /// A question message type.
        /// </summary>
        Exclamation = 2,

        /// <summary>
        /// A critical warning message type.
        /// </summary>
        Hand = 3,

        /// <summary>
        /// A information message type.
        /// </summary>
        Information = 4,

        /// <summary>
        /// A non-presence of any message type.
        /// </summary>
        None = 5,

        /// <summary>
        /// A question message type.
        /// </summary>
        Question = 6,

        /// <summary>
        /// A critical warning message type.
        /// </summary>
        Stop = 7,

        /// <summary>
        /// A warning message type.
        /// </summary>
        Warning = 8,

        /// <summary>
        /// A cancelled operation message type.
        /// </summary>
        Cancel = 9
    }

}
