namespace QuareVel.AuditTrail.Contracts.Model
{
    public enum AuditTrailOperation
    {
        /// <summary>
        /// Zero is the default of the enum, so an entry whose operation was never set reads as
        /// Unspecified.
        /// </summary>
        Unspecified = 0,
        Select = 1,
        Insert = 2,
        Update = 3,
        Delete = 4,

        // Names the callers use for the operations above.
        None = Unspecified,
        Unknown = Unspecified,
        Read = Select,
        Create = Insert,
        Edit = Update,
        Modification = Update,
        System = 5,
    }
}
