using System;

namespace QuareVel.DocumentManagement.Model
{
    /// <summary>
    /// Links a document to a site.
    /// </summary>
    public class DocumentSiteAssociation
    {
        public virtual Guid Id { get; set; }
    }
}
