/*
 * Contract that checks a possibly null password against complexity rules, returning a flag and an
 * optional error message id.
 */
namespace QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;

public interface IValidatePasswordComplexityService
{
    (bool ComplexityRulesFulfilled, Guid? ErrorMessageId) IsPasswordComplexitySatisfied(string? password);
}
