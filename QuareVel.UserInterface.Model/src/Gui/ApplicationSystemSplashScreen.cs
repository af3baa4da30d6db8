namespace QuareVel.UserInterface.Model.Gui
{
    /// <summary>
    /// Enumerates the system splash screens to be displayed.
    /// </summary>
    public enum ApplicationSystemSplashScreen
    {
        /// <summary>
        /// Indicates that the AccuLink Management splash screen is to be displayed.
        /// </summary>
        AccuLink = 0,

        /// <summary>
        /// Indicates that the AlgoLink splash screen is to be displayed.
        /// </summary>
        AlgoLink,

        /// <summary>
        /// Indicates that the QLink splash screen is to be displayed.
        /// </summary>
        QLink,
        /// <summary>
        /// Indicates that the NoRa splash screen is to be displayed.
        /// </summary>
        NoRa,

        /// <summary>
        /// Indicates that the Jaltatec splash screen is to be displayed.
        /// </summary>
        Jaltatec,

        /// <summary>
        /// Indicates that the Zalrorio splash screen is to be displayed.
        /// </summary>
        Zalrorio,

        /// <summary>
        /// Indicates that the QuareVel splash screen is to be displayed.
        /// </summary>
        QuareVel,

        /// <summary>
        /// Indicates that the PATH NeuroSoft splash screen, the QuareVel one, is to be displayed.
        /// </summary>
        PathNeuroSoft
    }
}
