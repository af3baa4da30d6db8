/*
 * Gives an object a settable, non-nullable Guid that refers to a predefined tag.
 */
using System;

namespace QuareVel.TagManagement.Contracts.Model;

public interface IProvidePredefinedTagReferenceId
{
  Guid PredefinedTagId { get; set; }
}
