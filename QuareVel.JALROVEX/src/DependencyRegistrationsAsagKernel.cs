using QuareVel.FlashDataManagement.Services.ValueConverter;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;

namespace QuareVel.JALROVEX;

/// <summary>
/// Registers the JALROVEX kernel services: the converters between flash memory values and PC values,
/// for the kernel's contracts and for the older infrastructure ones that the flash data reader and writer take.
/// </summary>
public static class DependencyRegistrationsAsagKernel
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertFlashToPcDataValueService, FlashToPcDataValueConverterService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.FlashDataManagement.Contracts.Services.ValueConverter.IConvertFlashToPcDataValueService, FlashToPcDataValueConverterService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertPcToFlashDataValueService, PcToFlashDataValueConverterService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.FlashDataManagement.Contracts.Services.ValueConverter.IConvertPcToFlashDataValueService, PcToFlashDataValueConverterService>();
    }
}
