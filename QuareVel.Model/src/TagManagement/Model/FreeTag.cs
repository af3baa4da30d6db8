/*
 * Represents a free-text tag tied to an entity through TagEntityReferenceId, with an optional
 * user, a name, a description and optional extra data.
 */
using System;
using QuareVel.TagManagement.Contracts.Model;
using QuareVel.UserManagement.Contracts.Model;

namespace QuareVel.TagManagement.Model;

public class FreeTag : IProvideTagContent, IProvideEntityWithId, IProvideTagEntityReferenceId,
    IProvideAdditionalTagContentData, IProvideOptionalUserReference
{
    public virtual Guid Id { get; set; }
    public virtual DateTime Created { get; set; }
    public virtual DateTime Modified { get; set; }
    public virtual Guid TagEntityReferenceId { get; set; }
    public virtual Guid? UserAccountId { get; set; }
    public virtual string Name { get; set; }
    public virtual string Description { get; set; }

    /// <summary>
    /// The extra data is raw bytes with a text summary, plus nullable Guids for a checksum and a
    /// type; any of these may be null.
    /// </summary>
    public virtual string AdditionalTagDataSummary { get; set; }
    public virtual byte[] AdditionalTagData { get; set; }
    public virtual Guid? AdditionalTagDataCheckSum { get; set; }
    public virtual Guid? AdditionalTagDataType { get; set; }
}
