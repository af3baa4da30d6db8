using System;
using QuareVel.HTML.AgilityPack.Services;
using QuareVel.HTML.Contracts.Contracts;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.HTML.AgilityPack;

/// <summary>
/// Registers the HTML services that work on HtmlAgilityPack with the container.
/// </summary>
public static class DependencyRegistrationHtmlAgilityPack
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertHtml2TextService, Html2TextConversionService>();
    }
}
