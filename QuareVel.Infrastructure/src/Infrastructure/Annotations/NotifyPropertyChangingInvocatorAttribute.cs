namespace QuareVel.Infrastructure.Annotations {
    using System;


    /// <summary>
    /// The marked method raises PropertyChanging for the property named by its string parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangingInvocatorAttribute : Attribute {
    }
}
