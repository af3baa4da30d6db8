namespace QuareVel.Infrastructure.DataLayer.Contracts.Services {
    using System;


    /// <summary>
    /// Interface for persistent classes
    /// </summary>
    public interface IProvideEntityWithId {
        Guid Id { get; set; }

        DateTime Created { get; set; }

        /// <summary>
        /// Nullable, unlike Created, so an entity can exist without a modification time.
        /// </summary>
        DateTime? Modified { get; set; }
    }
}
