/*
 * Names three permission ids for viewing and editing configuration as static read-only Guid
 * fields, created once when the class is first used.
 */
using System;

namespace QuareVel.SystemConfigurationManagement.Model;

public class SystemConfigurationPermissions
{
    public static readonly Guid ViewConfiguration = new Guid("3AAE3BDD-F2A1-456b-B042-41F68A12C6CB");

    public static readonly Guid EditConfiguration = new Guid("486BEA8A-EE94-4610-AB58-3E70BFA12BC9");

    public static readonly Guid EditConfigurationLayout = new Guid("6573AC5C-EDE8-4E30-A6AF-59C90540F94D");
}
