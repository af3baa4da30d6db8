/*
 * Pairs a module name with its view Type, which the locator searches in both directions.
 */
using System;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class ModuleNameTypeMapping
    {
        public string Name { get; set; }

        public Type Type { get; set; }
    }
}
