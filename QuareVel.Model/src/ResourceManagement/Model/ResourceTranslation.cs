namespace QuareVel.ResourceManagement.Model
{
    /// <summary>
    /// The text of one resource of a resource set in one culture.
    /// </summary>
    public class ResourceTranslation
    {
        public virtual int ResourceId { get; set; }

        public virtual string ResourceSetName { get; set; }

        public virtual string ResourceName { get; set; }

        public virtual string Culture { get; set; }

        public virtual string ResourceText { get; set; }

        public virtual byte[] ResourceImage { get; set; }

        public virtual string ResourceType { get; set; }
    }
}
