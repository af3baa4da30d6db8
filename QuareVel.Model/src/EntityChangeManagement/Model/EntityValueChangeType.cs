namespace QuareVel.EntityChangeManagement.Model
{
    /// <summary>
    /// Defines the combinations of origin of the source and target values
    /// involved in change conflict.
    /// </summary>
    public enum EntityValueChangeType
    {
        /// <summary>
        /// No combination is assigned. Most values are single bits, but UnexpectedError (255) has
        /// all eight low bits set, so bitwise tests against it also match the other flags.
        /// </summary>
        None = 0,

        /// <summary>
        /// Field should be ignored.
        /// </summary>
        IgnoreField = 2,

        /// <summary>
        /// Both source and target value are empty.
        /// </summary>
        SourceAndTargetEmpty = 4,

        /// <summary>
        /// Source value is empty.
        /// </summary>
        SourceValueEmpty = 8,

        /// <summary>
        /// Source and target value are identical.
        /// </summary>
        SourceAndTargetIdentical = 16,

        /// <summary>
        /// Source and target value are different.
        /// </summary>
        SourceAndTargetDifferent = 32,

        /// <summary>
        /// Target value is empty.
        /// </summary>
        TargetValueEmpty = 64,

        /// <summary>
        /// The field type is not supported, source value taken over.
        /// </summary>
        UnsupportedField = 128,

        /// <summary>
        /// Unexpected error ocurred.
        /// </summary>
        UnexpectedError = 255,

        /// <summary>
        /// Field value overriden
        /// </summary>
        Overwrite = 512
    }
}
