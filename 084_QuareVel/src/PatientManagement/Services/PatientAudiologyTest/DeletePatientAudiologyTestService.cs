using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest.PatientAudiologyTestComment;
using QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;

namespace QuareVel.PatientManagement.Services.PatientAudiologyTest;

/// <summary>
///     Implements the patient audiology test service methods.
/// </summary>
internal class DeletePatientAudiologyTestService : IDeletePatientAudiologyTestService
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadPatientAudiologyTestService _loadPatientAudiologyTestService;
    private readonly IEvaluatePatientScreeningInformationService _evaluatePatientScreeningInformationService;

    private readonly IDeletePatientAudiologyTestDataAccessService _deletePatientAudiologyTestDataAccessService;

    private readonly IDeletePatientAudiologyTestFreeTextCommentService
        _deletePatientAudiologyTestFreeTextCommentService;

    private readonly IDeletePatientAudiologyTestPredefinedCommentService
        _deletePatientAudiologyTestPredefinedCommentService;

    private readonly IDeletePredefinedTagAssociationService _predefinedTagAssociationDeleteService;

    /// <summary>
    /// Every dependency is required; a null argument throws ArgumentNullException naming that
    /// parameter.
    /// </summary>
    public DeletePatientAudiologyTestService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPatientAudiologyTestService loadPatientAudiologyTestService,
        IEvaluatePatientScreeningInformationService evaluatePatientScreeningInformationService,
        IDeletePatientAudiologyTestDataAccessService deletePatientAudiologyTestDataAccessService,
        IDeletePatientAudiologyTestFreeTextCommentService deletePatientAudiologyTestFreeTextCommentService,
        IDeletePatientAudiologyTestPredefinedCommentService deletePatientAudiologyTestPredefinedCommentService,
        IDeletePredefinedTagAssociationService predefinedTagAssociationDeleteService)
    {
        // The log factory is only used to create the logger and is not kept, so it is checked
        // here, before the fields are assigned.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService =
            dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _loadPatientAudiologyTestService = loadPatientAudiologyTestService ??
                                           throw new ArgumentNullException(nameof(loadPatientAudiologyTestService));
        _evaluatePatientScreeningInformationService = evaluatePatientScreeningInformationService
                                                      ?? throw new ArgumentNullException(
                                                          nameof(evaluatePatientScreeningInformationService));

        _deletePatientAudiologyTestDataAccessService =
            deletePatientAudiologyTestDataAccessService ??
            throw new ArgumentNullException(nameof(deletePatientAudiologyTestDataAccessService));
        _deletePatientAudiologyTestFreeTextCommentService =
            deletePatientAudiologyTestFreeTextCommentService ??
            throw new ArgumentNullException(nameof(deletePatientAudiologyTestFreeTextCommentService));
        _deletePatientAudiologyTestPredefinedCommentService =
            deletePatientAudiologyTestPredefinedCommentService ??
            throw new ArgumentNullException(nameof(deletePatientAudiologyTestPredefinedCommentService));
        _predefinedTagAssociationDeleteService = predefinedTagAssociationDeleteService ??
                                                 throw new ArgumentNullException(
                                                     nameof(predefinedTagAssociationDeleteService));

        // Uses the shared logger name of this assembly, so entries from this service are grouped
        // with the other patient management services.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }
}
