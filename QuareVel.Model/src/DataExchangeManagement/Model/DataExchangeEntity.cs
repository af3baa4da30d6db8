/*
 * Persisted row that ties one referenced entity to a DataExchangeTransmission. SourceId and
 * SecondarySourceId are non-virtual aliases over ReferenceId and SecondaryReferenceId, so either
 * name reads and writes the same stored value.
 */
using System;

namespace QuareVel.DataExchangeManagement.Model
{
    public class DataExchangeEntity
    {
        public virtual Guid Id { get; set; }
        public virtual Guid DataExchangeTransmissionId { get; set; }
        /// <summary>
        /// No backing field of its own: assigning SourceId overwrites ReferenceId, and the reverse.
        /// </summary>
        public Guid SourceId
        {
            get => ReferenceId;
            set => ReferenceId = value;
        }

        public Guid? SecondarySourceId
        {
            get => SecondaryReferenceId;
            set => SecondaryReferenceId = value;
        }

        public virtual Guid ReferenceId { get; set; }

        public virtual Guid? SecondaryReferenceId { get; set; }
        public virtual Guid? TargetId { get; set; }
        public virtual Guid? SecondaryTargetId { get; set; }
        public virtual Guid EntitySignature { get; set; }
        public virtual int Operation { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual DateTime Modified { get; set; }

        public virtual DataExchangeTransmission DataExchangeTransmission { get; set; }
    }
}
