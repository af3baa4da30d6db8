namespace QuareVel.Infrastructure.Annotations {
    using System;


    /// <summary>
    /// The marked symbol is public API and is kept even where this code does not call it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PublicAPIAttribute : Attribute {
    }
}
