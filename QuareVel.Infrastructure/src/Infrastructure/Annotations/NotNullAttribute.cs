namespace QuareVel.Infrastructure.Annotations {
    using System;


    /// <summary>
    /// The marked element never holds null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
                    AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event |
                    AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute {
    }
}
