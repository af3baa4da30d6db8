/*
 * Gives an object a settable, non-nullable Guid that refers to a tag entity.
 */
using System;

namespace QuareVel.TagManagement.Contracts.Model;

public interface IProvideTagEntityReferenceId
{
  Guid TagEntityReferenceId { get; set; }
}
