/*
 * Checks that the reflection service maps each public property name of a type to its PropertyInfo;
 * the internal Hidden property is left out.
 */
using QuareVel.Reflection;
using QuareVel.Reflection.Contracts.Services;

namespace QuareVel.Kernel.Tests;

public class ReflectionTests
{
    private class Entity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        internal int Hidden { get; set; }
    }

    [Fact]
    public void RegisteredServiceMapsEachPublicPropertyByName()
    {
        var service = Container.Resolve<IProvidePropertyNameReflectionService>(DependencyRegistrationReflection.RegisterServices);

        var properties = service.Get<Entity>();

        // The keys are sorted so the assertion does not depend on the map's order.
        Assert.Equal(new[] { "Id", "Name" }, properties.Keys.OrderBy(k => k));
        Assert.Equal(typeof(string), properties["Name"].PropertyType);
    }
}
