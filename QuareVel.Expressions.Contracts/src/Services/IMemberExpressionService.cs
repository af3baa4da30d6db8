using System.Linq.Expressions;

namespace QuareVel.Expressions.Contracts.Services;

/// <summary>
/// Reads member names from lambdas such as x => x.Name, x => (object)x.Id or x => new { x.Id, x.Name }.
/// </summary>
public interface IMemberExpressionService
{
    string FirstMemberName(Expression expression);

    string[] AllMemberNames(Expression expression);

    /// <summary>
    /// Declaring type's full name and member name, joined by a dot.
    /// </summary>
    string GetFullMemberName(Expression expression);

    /// <summary>
    /// Type of the first property found, or null.
    /// </summary>
    Type GetEntityType(Expression expression);
}
