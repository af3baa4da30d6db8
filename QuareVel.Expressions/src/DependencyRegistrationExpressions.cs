/*
 * Registers MemberExpressionService as the lifetime-scoped implementation of
 * IMemberExpressionService, throwing ArgumentNullException if no registration service is passed.
 */
using System;
using QuareVel.Expressions.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Expressions.Contracts.Services;

namespace QuareVel.Expressions
{
    public static class DependencyRegistrationExpressions
    {
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMemberExpressionService, MemberExpressionService>();
        }
    }
}
