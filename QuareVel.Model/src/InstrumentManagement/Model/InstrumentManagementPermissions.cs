/*
 * Constant permission Guids for instrument management, covering viewing, adding and editing,
 * deleting, settings, test modules, individual device entities and resetting instrument users.
 */
namespace QuareVel.InstrumentManagement.Model;

using System;

/// <summary>
/// The permission Guids have to stay fixed, because granted privileges refer to them.
/// </summary>
public static class InstrumentManagementPermissions
{
    /// <summary>
    /// Getter-only properties are initialized once with the type, so every read returns the same
    /// value and callers cannot reassign it.
    /// </summary>
    public static Guid ViewInstruments { get; } = new("93B38CAD-C928-4303-A1DC-A80386565776");

    public static Guid AddAndEditInstruments { get; } = new("B740A091-5826-4B56-BA00-9DBDF12A6E35");

    public static Guid DeleteInstruments { get; } = new("B9F05459-2A85-419F-96ED-A6FC00967184");

    public static Guid ConfigureSettings { get; } = new("FEFBACF9-EC63-4D03-AA16-C40054C6562F");

    public static Guid ConfigureTestModules { get; } = new("01BC5CC3-D0DC-49EC-BF6F-BB8E3EA22778");

    public static Guid MaintainIndividualDeviceEntities { get; } = new("4F6FDA8E-3093-47F3-B103-9C366E3B5F0F");

    public static Guid ResetInstrumentUsers { get; } = new("8FC523A2-E0E9-439A-9306-BC37EDAED966");
}
