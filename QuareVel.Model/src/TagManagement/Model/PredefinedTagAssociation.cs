/*
 * Ties a predefined tag, found through PredefinedTagId, to an entity found through
 * TagEntityReferenceId, with an optional user, a description and optional extra data.
 */
using System;
using QuareVel.TagManagement.Contracts.Model;
using QuareVel.UserManagement.Contracts.Model;

namespace QuareVel.TagManagement.Model;

public class PredefinedTagAssociation : IProvideEntityWithId, IProvideTagEntityReferenceId,
    IProvidePredefinedTagReferenceId, IProvideAdditionalTagContentData, IProvideOptionalUserReference
{
    public virtual Guid Id { get; set; }
    public virtual DateTime Created { get; set; }
    public virtual DateTime Modified { get; set; }

    public virtual Guid PredefinedTagId { get; set; }

    public virtual Guid TagEntityReferenceId { get; set; }
    public virtual Guid? UserAccountId { get; set; }
    public virtual string Description { get; set; }

    /// <summary>
    /// Carries the same raw data, checksum and type fields as FreeTag but no text summary.
    /// </summary>
    public virtual byte[] AdditionalTagData { get; set; }
    public virtual Guid? AdditionalTagDataCheckSum { get; set; }
    public virtual Guid? AdditionalTagDataType { get; set; }
}
