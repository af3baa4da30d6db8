/*
 * Reads the patient currently open in Noah and turns it into a NoraPatientEntity through the
 * injected converter, returning null when Noah has no patient open.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Connectivity.Noah.Services
{
    /// <summary>
    /// The patient opened in Noah, converted to a <see cref="NoraPatientEntity"/>.
    /// </summary>
    public class ExternalPatientProviderService : IProvideExternalPatientService
    {
        private readonly IProvideCurrentNoahPatientService _noahCurrentPatientService;
        private readonly IConvertNoahPatientRecordService<NoraPatientEntity> _noahPatientConverterService;

        public ExternalPatientProviderService([NotNull] IProvideCurrentNoahPatientService noahCurrentPatientService,
            [NotNull] IConvertNoahPatientRecordService<NoraPatientEntity> noahPatientConverterService)
        {
            // Both dependencies are checked up front, so the lookup methods can use them without
            // null checks.
            if (noahCurrentPatientService == null) throw new ArgumentNullException(nameof(noahCurrentPatientService));
            if (noahPatientConverterService == null) throw new ArgumentNullException(nameof(noahPatientConverterService));

            _noahCurrentPatientService = noahCurrentPatientService;
            _noahPatientConverterService = noahPatientConverterService;
        }

        public NoraPatientEntity GetCurrentPatient()
        {
            var noahPatient = _noahCurrentPatientService.GetCurrentPatient();
            // The converter is called only when Noah reports a patient, so it never receives null.
            return noahPatient == null ? null : _noahPatientConverterService.ConvertPatientFromNoah(noahPatient);
        }

        public Task<NoraPatientEntity> GetCurrentPatientAsync(CancellationToken cancellationToken)
        {
            // Runs the synchronous lookup on a thread-pool thread. The token only prevents the
            // start if it is already cancelled; a lookup that is running is not interrupted.
            return Task.Run(GetCurrentPatient, cancellationToken);
        }

        /// <summary>
        /// The injected services are not owned here, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
