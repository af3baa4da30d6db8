/*
 * Stores one configuration entry as a string key and value under a component id, shown as Key:
 * Value in the debugger.
 */
using System;
using System.Diagnostics;

namespace QuareVel.SystemConfigurationManagement.Model;

[DebuggerDisplay("{this.Key}: {this.Value}")]
public class SystemConfiguration
{
    public virtual Guid Id { get; set; }
    public virtual Guid ComponentId { get; set; }
    public virtual string Key { get; set; }
    public virtual string Value { get; set; }
}
