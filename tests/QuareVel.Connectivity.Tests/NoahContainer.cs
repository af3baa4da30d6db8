using System.Globalization;
using System.Text;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.Connectivity.Noah;
using QuareVel.Extensions.Compression.Services;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.Infrastructure.Calendar.Contracts.Services;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Infrastructure.IoC.Services;
using QuareVel.Kernel.Extensions.JsonSerialization;
using QuareVel.Nora.Connectivity;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Services;

namespace QuareVel.Connectivity.Tests;

/// <summary>
/// The container as the NoRa application (122 App) registers the connectivity parts: compression,
/// JSON serialization, Nora and Noah connectivity. The services that its kernel registrations
/// (not in the build) add are handed in: the business services' patient factory and test names
/// (without translated resources), the application information and the clock.
/// </summary>
internal sealed class NoahContainer : IApplicationSystemInformationService, IProvideDateTimeInformation, IConvertFlashToPcDataValueService,
    IProvideStaticResourcesService
{
    public DateTime Now { get; set; } = DateTime.Now;

    public static ITypeResolverService Create(NoahContainer host = null)
    {
        var businessServices = new QuareVel.IoC.AutoFac.Services.AutofacTypeManagementService(Guid.NewGuid());
        DependencyRegistrationServices.RegisterServices(businessServices, Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        var businessResolver = businessServices.RegistrationComplete();

        host ??= new NoahContainer();
        var typeManagement = new AutofacTypeManagementService();
        DependencyRegistrationCompressionServices.RegisterStandardServices(typeManagement);
        JsonSerializationDependencyRegistrationExtensions.RegisterDefaultExtensions(typeManagement);
        DependencyRegistrationNoraConnectivity.RegisterStandardServices(typeManagement);
        DependencyRegistrationNoahConnectivity.RegisterStandardServices(typeManagement);
        typeManagement.TryRegisterTypeWithInstance(businessResolver.Resolve<ICreatePatientService>());
        typeManagement.TryRegisterTypeWithInstance<IProvideTestNameService>(new TestNameService(host));
        typeManagement.TryRegisterTypeWithInstance<IApplicationSystemInformationService>(host);
        typeManagement.TryRegisterTypeWithInstance<IProvideDateTimeInformation>(host);
        typeManagement.TryRegisterTypeWithInstance<IConvertFlashToPcDataValueService>(host);
        return typeManagement.RegistrationComplete();
    }

    public bool TryGet(string resourceName, out string text) => (text = null) != null;
    public bool TryGet(string resourceName, string cultureCode, out string text) => (text = null) != null;
    public bool TryGet(string resourceName, string[] cultureCodes, out Dictionary<string, string> translations) => (translations = null) != null;
    public bool TryGet(Enum enumElement, out string translation, string format = null) => (translation = null) != null;
    public bool TryGet(Enum enumElement, string cultureCode, out string translation, string format = null) => (translation = null) != null;
    public bool TryGet<TEnum>(int? numericEnumValue, out string translation, string format = null) where TEnum : Enum => (translation = null) != null;

    public ApplicationInformation Get() => new() { ApplicationSystem = ApplicationSystem.NoRa, Version = "1.0" };

    public DateTime Today => Now.Date;

    public CultureInfo Culture { get; set; }
    public DateTime EndOfToday => throw new NotSupportedException();
    public DateTime MaxDate => throw new NotSupportedException();
    public DateTime MinDate => throw new NotSupportedException();
    public bool IsLess(DateTime? dateTime1, DateTime? dateTime2) => throw new NotSupportedException();
    public bool IsLessOrEqual(DateTime? dateTime1, DateTime? dateTime2) => throw new NotSupportedException();
    public bool IsLarger(DateTime? dateTime1, DateTime? dateTime2) => throw new NotSupportedException();
    public bool IsLargerOrEqual(DateTime? dateTime1, DateTime? dateTime2) => throw new NotSupportedException();
    public DateTime GetFirstOfMonth(DateTime date) => throw new NotSupportedException();
    public DateTime GetLastOfMonth(DateTime date) => throw new NotSupportedException();
    public DateTime AddMonths(DateTime date, int months) => throw new NotSupportedException();
    public DateTime BeginningOfNextDay(DateTime dateTime) => throw new NotSupportedException();
    public bool IsInFuture(DateTime? dateTime, DateTime? currentDate = null, TimeSpan? delta = null) => throw new NotSupportedException();
    public bool IsBetweenMinMax(DateTime? dateTime) => throw new NotSupportedException();
    public DateTime? GetMax(DateTime? date1, DateTime? date2) => throw new NotSupportedException();

    public byte[] ToUInt8Array(byte[] binaryData, int dimension) => throw new NotSupportedException();
    public string ToString(byte[] binaryData, Encoding encoding) => throw new NotSupportedException();
    public Guid ToGuid(byte[] binaryData, int offset) => throw new NotSupportedException();
    public object GetValue(DataExchangeDataType flashDataType, byte[] flashDataValue) => throw new NotSupportedException();
    public object GetValue(Type targetType, DataExchangeDataType flashDataType, byte[] flashDataValue) => throw new NotSupportedException();
    public byte ToUInt8(byte[] binaryData, int offset) => throw new NotSupportedException();
    public ushort ToUInt16(byte[] flashDataValue, int flashDataValueOffset) => throw new NotSupportedException();
    public uint ToUInt32(byte[] binaryData, int offset) => throw new NotSupportedException();
    public sbyte[] ToInt8Array(byte[] binaryData) => throw new NotSupportedException();
}
