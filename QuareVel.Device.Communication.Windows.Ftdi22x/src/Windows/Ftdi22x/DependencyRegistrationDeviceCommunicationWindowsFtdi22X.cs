/*
 * Public entry point of this FTDI module: it rejects a null registration service with
 * ArgumentNullException, then hands the service to the internal registrar that adds the FTDI
 * restriction, option, discovery and channel services.
 */
using System;
using QuareVel.Device.Communication.Windows.Ftdi22x.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Device.Communication.Windows.Ftdi22x
{
    public static class DependencyRegistrationDeviceCommunicationWindowsFtdi22X
    {
        public static void RegisterServices([NotNull] ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            DepedencyRegistrationFtdiServices.Register(typeRegistrationService);
        }
    }
}
