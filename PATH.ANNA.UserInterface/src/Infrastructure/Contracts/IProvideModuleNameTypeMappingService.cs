/*
 * Supplies the set of mappings between module names and types.
 */
using System.Collections.Generic;
using QuareVel.ANNA.UserInterface.Models;

namespace QuareVel.ANNA.UserInterface.Infrastructure.Contracts
{
    public interface IProvideModuleNameTypeMappingService
    {
        IEnumerable<ModuleNameTypeMapping> GetModuleNameTypeMappings();
    }
}
