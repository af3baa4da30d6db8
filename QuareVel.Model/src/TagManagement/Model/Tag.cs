using System;

namespace QuareVel.TagManagement.Model
{
    /// <summary>
    /// A tag attached to tagged entities.
    /// </summary>
    public class Tag
    {
        public virtual Guid Id { get; set; }
    }
}
