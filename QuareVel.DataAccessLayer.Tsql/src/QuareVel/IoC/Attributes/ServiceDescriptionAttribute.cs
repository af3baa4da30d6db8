using QuareVel.IoC.Enumerations;

namespace QuareVel.IoC.Attributes
{
    /// <summary>
    /// Describes the service type that a class implements and the lifetime of its instances.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ServiceDescriptionAttribute : Attribute
    {
        public ServiceDescriptionAttribute(Type serviceType, InstanceLifetime instanceLifetime)
        {
            ServiceType = serviceType;
            InstanceLifetime = instanceLifetime;
        }

        public Type ServiceType { get; }

        public InstanceLifetime InstanceLifetime { get; }
    }
}
