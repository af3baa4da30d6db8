using System;

namespace QuareVel.DocumentManagement.Model
{
    /// <summary>
    /// A document of a site.
    /// </summary>
    public class Document
    {
        public virtual Guid Id { get; set; }
    }
}
