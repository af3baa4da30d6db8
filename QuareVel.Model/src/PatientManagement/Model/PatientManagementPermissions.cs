/*
 * Gives each patient management action a permission identifier: thirteen static Guid properties,
 * each set once from a string literal when the class is first used, so every read returns the same
 * value.
 */
namespace QuareVel.PatientManagement.Model;

using System;

/// <summary>
/// The permission Guids have to stay fixed, because granted privileges refer to them.
/// </summary>
public static class PatientManagementPermissions
{
    public static Guid ViewPatients { get; } = new("B194AA38-80E5-4B00-BD34-6AF04A8C3DBD");

    public static Guid AddPatients { get; } = new("A99517DA-0022-4475-8101-5AE60ED01043");

    public static Guid EditPatients { get; } = new("D1216243-F16F-4181-8223-99353A5B1D2C");

    /// <summary>
    /// A separate literal of its own; nothing here derives it from AddPatients or EditPatients.
    /// </summary>
    public static Guid AddAndEditPatients { get; } = new("B3CDEC69-B537-41DE-A6E4-463BA9876405");

    public static Guid DeletePatients { get; } = new("AAAADBE6-988B-4181-93E0-D32BD53782AE");

    /// <summary>
    /// Also a separate literal, distinct from DeletePatients; the two are not linked in this class.
    /// </summary>
    public static Guid DeletePatientsWithoutTests { get; } = new("48315641-8F50-47F5-8421-9F0626770767");

    public static Guid ModifyTests { get; } = new("077489D5-6A7A-43DF-B17A-272B53159D1F");

    public static Guid ReAssignTests { get; } = new("B427C0F5-ECEA-4151-9534-7ECE949CCB48");

    public static Guid MaintainComments { get; } = new("AB7319E6-7717-4060-A0D8-07B23EBBB804");

    public static Guid MaintainRiskIndicators { get; } = new("03D06824-B584-4337-ABFD-0C7773D3DE67");

    public static Guid ViewStatistics { get; } = new("984DEDD1-ACFE-47AD-B2CF-EBC696DB4780");

    public static Guid ConfigurePatientManagement { get; } = new("FD76AF27-609A-4061-8EAF-8A9EFBF8C791");

    public static Guid EditPatientDemographicsLayout { get; } = new("87E29CCD-764E-4354-9402-C31A481440C8");
}
