/*
 * Holds one selectable race type as a plain data class: its identifier, name, code, optional sort
 * position, a nullable active flag, and creation and modification times.
 */
using System;

namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// A race type selectable for patients and contacts.
    /// </summary>
    public class RaceType
    {
        public virtual Guid Id { get; set; }

        public virtual string Name { get; set; }

        public virtual string Code { get; set; }

        public virtual int? OrderNumber { get; set; }

        /// <summary>
        /// Nullable, so an unset value is distinct from false, and callers must decide how to treat
        /// null.
        /// </summary>
        public virtual bool? IsActive { get; set; }

        public virtual DateTime Created { get; set; }

        public virtual DateTime Modified { get; set; }
    }
}
