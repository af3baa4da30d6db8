/*
 * Exposes the app's merged resource dictionaries as the same live list, so changes made through it
 * change the application's resources. With no app, an empty standalone collection is used instead.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using QuareVel.ANNA.UserInterface.Infrastructure.Contracts;

namespace QuareVel.ANNA.Application
{
    internal sealed class ApplicationResourceDictionaryProviderService : IProvideApplicationResourceDictionaryService
    {
        public IList<ResourceDictionary> ApplicationResourceDictionaries { get; }

        public ApplicationResourceDictionaryProviderService(App app)
        {
            ApplicationResourceDictionaries = app?.Resources.MergedDictionaries ?? new Collection<ResourceDictionary>();
        }
    }
}
