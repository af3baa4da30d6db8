/*
 * Pairs a module name with an untyped parameter, and the debugger view shows both on one line.
 */
using System.Diagnostics;

namespace QuareVel.ANNA.Application.Models
{
    [DebuggerDisplay("ModuleName = {ModuleName} Param = {Param}")]
    public class ModuleNavigationInformationModel
    {
        public string ModuleName { get; set; }

        public object Param { get; set; }
    }
}
