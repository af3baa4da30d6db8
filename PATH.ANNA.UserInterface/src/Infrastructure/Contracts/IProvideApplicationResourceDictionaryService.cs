/*
 * Supplies the resource dictionaries the application loads, as a mutable list.
 */
using System.Collections.Generic;
using System.Windows;

namespace QuareVel.ANNA.UserInterface.Infrastructure.Contracts
{
    public interface IProvideApplicationResourceDictionaryService
    {
        IList<ResourceDictionary> ApplicationResourceDictionaries { get; }
    }
}
