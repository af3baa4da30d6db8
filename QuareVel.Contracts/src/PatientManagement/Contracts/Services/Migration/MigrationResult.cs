namespace QuareVel.PatientManagement.Contracts.Services.Migration
{
    /// <summary>
    /// Represents a migration result.
    /// </summary>
    /// <typeparam name="T">Type of the migrated entity.</typeparam>
    public class MigrationResult<T>
    {
        /// <summary>
        /// Gets or sets the migrated entity.
        /// </summary>
        public T Result { get; set; }
    }
}
