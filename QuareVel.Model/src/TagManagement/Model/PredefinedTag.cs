/*
 * Represents a predefined tag with an id, a name, a description and creation and change
 * timestamps.
 */
using System;
using QuareVel.TagManagement.Contracts.Model;

namespace QuareVel.TagManagement.Model;

public class PredefinedTag : IProvideTagContent, IProvideEntityWithId
{
    public virtual Guid Id { get; set; }
    public virtual DateTime Created { get; set; }
    public virtual DateTime Modified { get; set; }

    public virtual string Name { get; set; }
    public virtual string Description { get; set; }
}
