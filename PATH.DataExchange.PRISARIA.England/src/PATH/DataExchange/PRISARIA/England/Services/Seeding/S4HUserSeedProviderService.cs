/*
 * Builds the seed users for the given culture by resolving the factory default seed provider,
 * taking its users, and appending one local administrator with a fixed id and profile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PATH.DataExchange.PRISARIA.England.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Seeding;

/// <summary>
/// Seeds the users of an S4H installation: the factory default users and the standard local
/// administrator, whose profile S4HActiveAdministrativeUserAccountVerificationService looks for.
/// Screeners come from the S4H sync.
/// </summary>
internal class S4HUserSeedProviderService : IProvideUserSeedService
{
    private readonly ITypeResolverService _typeResolverService;

    public S4HUserSeedProviderService(ITypeResolverService typeResolverService)
    {
        // A missing resolver fails here at construction rather than later in Get.
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
    }

    public IEnumerable<User> Get(CultureInfo cultureInfo)
    {
        // The factory default provider is resolved by signature on every call, and ToList copies
        // its users so the administrator can be appended.
        var users = _typeResolverService.Resolve<IProvideUserSeedService>(QuareVel.Signatures.FactoryDefaultSettings).Get(cultureInfo).ToList();
        // The administrator takes the first default user's language, or null when there are no
        // default users, and must change its password on first login.
        users.Add(new User
        {
            Id = S4HSignatures.StandardLocalAdminId,
            LoginName = "LocalAdmin",
            Language = users.FirstOrDefault()?.Language,
            ProfileId = S4HSignatures.StandardLocalAdminProfileId,
            Password = "1234",
            PasswordSalt = new Guid("0E0B4C39-5F57-4D0A-8D35-3C1A4C6F5E21"),
            IsPasswordChangeRequired = true,
            IsActive = true
        });
        return users;
    }
}
