/*
 * Supplies the Zalrorio icon pack's ResourceManager through IProvideIconPackService, reading
 * ZalrorioIconPackResources.ResourceManager once through a Lazy field and returning that same
 * instance on every later call.
 */
using System;
using System.Resources;
using QuareVel.UserInterface.Contracts.Gui.Services.Theme;
using QuareVel.ANNA.UserInterface.IconPacks.Zalrorio;

namespace QuareVel.ANNA.UserInterface.Services.IconPacks
{
    public class ZalrorioIconPackProviderService : IProvideIconPackService
    {
        public ResourceManager GetResourceManager()
        {
            return _resourceManager.Value;
        }

        /// <summary>
        /// Reads the resource manager on first use.
        /// </summary>
        private readonly Lazy<ResourceManager> _resourceManager =
            new(() => ZalrorioIconPackResources.ResourceManager);
    }
}
