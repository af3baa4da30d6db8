/*
 * Checks the member-expression service on lambdas over a small nested type. The tests cover member
 * names, full names and member types, and what happens when the body holds no member access.
 */
using System.Linq.Expressions;
using QuareVel.Expressions;
using QuareVel.Expressions.Contracts.Services;

namespace QuareVel.Kernel.Tests;

public class ExpressionTests
{
    private class Person
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Person Parent { get; set; }
    }

    private static IMemberExpressionService Resolve() =>
        Container.Resolve<IMemberExpressionService>(DependencyRegistrationExpressions.RegisterServices);

    /// <summary>
    /// Forcing the result type to object wraps value-type members such as Id in a conversion node,
    /// which the service has to look through.
    /// </summary>
    private static Expression<Func<Person, object>> Of(Expression<Func<Person, object>> expression) => expression;

    [Fact]
    public void RegisteredServiceReadsMemberNamesThroughBoxingAndAnonymousTypes()
    {
        var service = Resolve();

        Assert.Equal("Id", service.FirstMemberName(Of(p => p.Id)));
        // For a chain, the outermost member is named, not the one nearest the parameter.
        Assert.Equal("Name", service.FirstMemberName(Of(p => p.Parent.Name)));
        // Members of an anonymous type are listed in the order they are written.
        Assert.Equal(new[] { "Id", "Name" }, service.AllMemberNames(Of(p => new { p.Id, p.Name })));
    }

    [Fact]
    public void FullNameAndEntityTypeComeFromTheLastMember()
    {
        var service = Resolve();

        // The prefix is the declaring type of the last member, here Person, because Parent is also
        // a Person.
        Assert.Equal(typeof(Person).FullName + ".Name", service.GetFullMemberName(Of(p => p.Parent.Name)));
        Assert.Equal(typeof(Guid), service.GetEntityType(Of(p => p.Id)));
    }

    [Fact]
    public void ExpressionWithoutMemberIsRejected()
    {
        var service = Resolve();
        var constant = Of(p => "x");

        Assert.Throws<InvalidOperationException>(() => service.FirstMemberName(constant));
        Assert.Throws<InvalidOperationException>(() => service.AllMemberNames(constant));
        Assert.Throws<InvalidOperationException>(() => service.GetFullMemberName(constant));
        // Unlike the name methods, GetEntityType returns null instead of throwing.
        Assert.Null(service.GetEntityType(constant));
    }
}
