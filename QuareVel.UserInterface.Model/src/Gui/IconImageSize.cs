namespace QuareVel.UserInterface.Model.Gui
{
    /// <summary>
    /// Enumerates the sizes of warning icons available.
    /// </summary>
    public enum IconImageSize
    {
        /// <summary>
        /// Indicates an icon with 32x32px.
        /// </summary>
        ImageSize32 = 0,

        /// <summary>
        /// Indicates an icon with 64x64px.
        /// </summary>
        ImageSize64,

        /// <summary>
        /// Indicates an icon with 128x128px.
        /// </summary>
        ImageSize128
    }
}
