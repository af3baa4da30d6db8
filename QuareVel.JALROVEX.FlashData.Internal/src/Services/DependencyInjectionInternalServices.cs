/*
 * Registers each internal flash-data service contract with its implementation, grouped into
 * fields, records, instrument raw data and flash data. This lets services such as the raw-data
 * serializer and the flash-data loader receive these collaborators through their constructors.
 * Every mapping uses the lifetime-scope registration call.
 */
namespace QuareVel.JALROVEX.FlashData.Internal.Services
{
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services;
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataFields;
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataRecords;
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.RawData;
  using QuareVel.JALROVEX.FlashData.Internal.Services.FlashDataFields;
  using QuareVel.JALROVEX.FlashData.Internal.Services.FlashDataRecords;
  using QuareVel.JALROVEX.FlashData.Internal.Services.RawData;
  using QuareVel.Infrastructure.Annotations;
  using QuareVel.Infrastructure.IoC.Contracts.Services;

  internal static class DependencyInjectionInternalServices
  {
    /// <summary>
    /// The registration service must be non-null; a null argument throws before any type is
    /// registered.
    /// </summary>
    public static void Register([NotNull] ITypeRegistrationService typeRegistrationService)
    {
      if (typeRegistrationService == null)
      {
        throw new System.ArgumentNullException(nameof(typeRegistrationService));
      }

      // FlashData Fields      
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateFlashDataFieldService, FlashDataFieldCreationService>();
                  
      // FlashData Records
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertFlashDataRecordsService, FlashDataRecordConverterService>();
      // The loader uses the record creator to start each record. It uses the record validator to
      // check records that carry an obsoletion-state field.
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateFlashDataRecordService, FlashDataRecordCreationService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IValidateFlashDataRecordService, FlashDataRecordValidationService>();

      // Instrument Raw Data
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateInstrumentRawDataService, InstrumentRawDataCreationService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEnlargeInstrumentRawDataService, InstrumentRawDataEnlargeService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateInstrumentRawDataFieldService, InstrumentRawDataFieldCreationService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateInstrumentRawDataRecordService, InstrumentRawDataRecordCreationService>();

      // FlashData
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ICreateFlashDataService, CreateFlashDataService>();            
      // The loader registered here depends on the field creator, record creator, record validator
      // and flash-data creator that are all registered in this method.
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadFlashDataService, FlashDataLoadService>();
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFlashDataReaderService, FlashDataReaderService>();                        
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFlashDataValidationService, FlashDataValidationService>();      
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFlashDataWriterService, FlashDataWriterService>();      
    }
  }
}
