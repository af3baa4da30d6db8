/*
 * Holds the maximum number of data exchange favorites shown in the main menu; a new instance
 * starts at 3, and callers can overwrite it through the public setter.
 */
namespace QuareVel.DataExchangeManagement.Model
{
    using System.Diagnostics;

    /// <summary>
    ///     Describes allowed data exchange favorite system configuration
    /// </summary>
    [DebuggerDisplay("MaxMainMenuFavoritesCount: {this.MaxMainMenuFavoritesCount}")]
    public class DataExchangeFavoriteSystemConfiguration
    {
        #region Public Fields

        public int MaxMainMenuFavoritesCount { get; set; }

        #endregion

        #region Constructors and Destructors

        public DataExchangeFavoriteSystemConfiguration()
        {
            this.MaxMainMenuFavoritesCount = 3;
        }

        #endregion
    }
}
