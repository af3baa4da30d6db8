namespace QuareVel.IoC.Enumerations
{
    /// <summary>
    /// The lifetime of the instances of a registered service.
    /// </summary>
    internal enum InstanceLifetime
    {
        /// <summary>
        /// One instance is shared by all callers.
        /// </summary>
        Singleton
    }
}
