namespace QuareVel.DatabaseSynchronizationManagement.Model
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    ///     Contains all information about a Database-Synchronization.<br />
    /// </summary>
    [SuppressMessage(
        "StyleCop.CSharp.NamingRules",
        "SA1300:Element should begin with upper-case letter",
        Justification = "The property must be the same as in the database column and the database access library bugs if the first letter is a capital letter.")]
    [SuppressMessage(
        "StyleCop.CSharp.NamingRules",
        "SA1309:fieldsShouldNotBeginWithUnderscore",
        Justification = "Checked Code Compliance and corrected variable names.")]
    public class DatabaseSynchronization
    {
        /// <summary>
        ///     Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public virtual Guid Id { get; set; }
    }
}
