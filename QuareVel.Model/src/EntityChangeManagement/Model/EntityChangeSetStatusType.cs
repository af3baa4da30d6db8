namespace QuareVel.EntityChangeManagement.Model
{
    /// <summary>
    /// Defines the key of an action performed upon a change set.
    /// </summary>
    public enum EntityChangeSetStatusType
    {
        /// <summary>
        /// A manual change was initiated and the change conflict was resolved
        /// for an epxected outcome. A manul change was either not initiated and not
        /// required by user (e.g. no source value).
        /// </summary>
        Open = 0,

        /// <summary>
        /// A manual change was initiated and the change conflict was resolved
        /// for an undepining conflicting change sets. 
        /// (see <see cref="SiteEntityChange" />, <see cref="EntityChange" />)
        /// </summary>
        ResolvedManualy = 1,
        /// <summary>
        /// The values are sequential and stored as numbers, so new states go at the end.
        /// </summary>
        Automatic = 2,
        Ignored = 3,
        /// <summary>
        /// Invalid, Obsolete and Reopen follow the resolution states; Reopen is the highest value.
        /// </summary>
        Invalid = 4,
        Obsolete = 5,
        Reopen = 6
    }
}
