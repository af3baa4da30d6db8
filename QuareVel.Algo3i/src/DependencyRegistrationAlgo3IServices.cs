/*
 * Registers the Algo3i device services with the dependency container so other modules can resolve
 * them through their contracts. Register maps each contract to its implementation with
 * lifetime-scope lifetime. Some registrations carry a key: a serializer signature, a
 * branding-and-code tuple, a test-type signature, or a tuple of settings signature and test type.
 * The container can then tell these implementations apart from others registered for the same
 * contract.
 */
using System;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.Algo3i.Services;
using QuareVel.Algo3i.Services.Converters;
using QuareVel.Algo3i.Services.PatientManagement;
using QuareVel.Algo3i.Services.TestDetails;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Algo3i
{
    public class DependencyRegistrationAlgo3IServices
    {
        /// <summary>
        /// Must be called with a live registration service before any of these contracts is
        /// resolved, since this is where the implementations are bound.
        /// </summary>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // Fails fast instead of throwing a NullReferenceException on the first registration
            // call.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }
            
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISynchronizationAlgo3IDeviceService, Algo3IDeviceSynchronizationService>();
            
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAlgo3IDownloadPatientDataService, Algo3iDownloadPatientDataService>();
            
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAlgo3IPostProcessDownloadedDataService, Algo3IPostProcessDownloadedDataService>();
            
            // The same deserializer class is registered under two contracts and two serializer
            // signatures. Callers asking for either the audiology-test or the test-detail
            // deserializer get this implementation.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAlgo3IDeserializeDeviceRawDataService, Algo3IDeserializeDeviceRawDataService>(Signatures.SerializerAlgo3iDataWithAudiologyTests);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeserializeTestDetailDataService, Algo3IDeserializeDeviceRawDataService>(Signatures.SerializerAlgo3iDataWithTestDetails);
            
            // The flash reader is bound for the PatientStruct record type only.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAlgo3IFlashDataReaderService<PatientStruct>, Algo3IPatientStructFlashDataReaderService>();
            
            // The three converters share one generic contract and are told apart by the target
            // type argument alone, so none of them needs a key.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAlgo3IConvertDataService<DtoPatientInformation>, DtoPatientDataConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAlgo3IConvertDataService<AudiologyTestInformation>, AudiologyTestInformationConverterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAlgo3IConvertDataService<FreeTextComment>, FreeTextCommentDataConverterService>();
            
            // The tuple key pairs the branding with 2, the same manufacturer name and code that
            // Algo3iDeviceInformationService reports in the device information it returns.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IAlgo3IDeviceInformationService, Algo3iDeviceInformationService>((ApplicationBranding.Zalrorio, 2));
            
            // The result-text provider is keyed by both the factory-default settings signature and
            // the ABR screening test type, while the detail-information service below uses the
            // test type alone.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailResultTextService, Algo3ITestDetailResultTextProviderService>((Signatures.FactoryDefaultSettings, TestTypeSignatures.TestAlgo3IAbrScreening));
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideTestDetailInformationService, Algo3ITestDetailInformationService>(TestTypeSignatures.TestAlgo3IAbrScreening);
        }
    }
}
