/*
 * Checks a candidate password against the rule level read from the user management configuration,
 * returning whether it passes and, on failure, the message id for the rule level that was applied.
 * The Simple level needs more than three characters after trimming, and the Complex level runs one
 * anchored regular expression. Any other configured level lets every password pass with no message
 * id.
 */
using System;
using System.Text.RegularExpressions;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Services.Authentication.Passwords;

internal class PasswordComplexityValidationService : IValidatePasswordComplexityService
{
    private readonly ILoadConfigurationService<UserManagementConfiguration> _userManagementConfigurationService;

    public PasswordComplexityValidationService(ILoadConfigurationService<UserManagementConfiguration> userManagementConfigurationService)
    {
        _userManagementConfigurationService = userManagementConfigurationService ?? throw new ArgumentNullException(nameof(userManagementConfigurationService));
    }

    public (bool ComplexityRulesFulfilled, Guid? ErrorMessageId) IsPasswordComplexitySatisfied(string? password)
    {
        // Load is called on every validation rather than once in the constructor.
        var configuration = _userManagementConfigurationService.Load();
        switch (configuration.PasswordComplexity)
        {
            case PasswordComplexity.Simple:
                var simpleRulesFulfilled = IsSimplePasswordRuleFulfilled(password);
                return (simpleRulesFulfilled, simpleRulesFulfilled ? null : UserManagementMessageIds.PasswordComplexityFailureSimpleRule);
            case PasswordComplexity.Complex:
                var complexRulesFulfilled = IsComplexPasswordRuleFulfilled(password);
                return (complexRulesFulfilled, complexRulesFulfilled ? null : UserManagementMessageIds.PasswordComplexityFailureComplexRule);
            default:
                // ignore configuration fault
                return (true, null);
        }
    }

    private bool IsSimplePasswordRuleFulfilled(string? password)
    {
        // Null, empty and whitespace-only input fails; otherwise the trimmed length must be at
        // least four, e.g. "  abc " trims to three characters and fails while "abcd" passes.
        return password != null && !string.IsNullOrWhiteSpace(password) && password.Trim().Length > 3;
    }

    private bool IsComplexPasswordRuleFulfilled(string? password)
    {
        // Null is rejected before matching because Regex.Match throws ArgumentNullException on
        // null input.
        if (password == null) return false;

        // The lookaheads require a length of at least eight characters plus lower-case, upper-case
        // and digit characters somewhere in the string.
        var regEx = Regex.Match(password,
            @"^.*(?=.{8,})(?=.*[a-z]){2}(?=.*[A-Z])(?=.*[0-9]){2}.*$");
        if (!regEx.Success) return false;

        return true;
    }
}
