/*
 * Contract over the Noah module API: Connect takes a module id and callback handler; after that,
 * the nullable patient, session, launch info and event publisher are read, and Disconnect ends the
 * connection.
 */
using Himsa.Noah.Modules;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IProvideNoahApiAccessService
    {
        ConnectRes Connect(int moduleId, [NotNull] ICallbackHandler callback, bool connectAsPrintHandler = false, bool switchPatientWithoutDisconnect = false);

        [CanBeNull]
        Patient CurrentPatient { get; }
        /// <summary>
        /// Returns a bool and sets patientId; patientInfo may be null.
        /// </summary>
        bool SetPatientByInfo([CanBeNull] int[] patientInfo, out int patientId);

        [CanBeNull]
        LaunchInfo GetLaunchInfo();

        [CanBeNull]
        Session CurrentSession { get; }

        [CanBeNull]
        EventPublisher EventPublisher { get; }

        /// <summary>
        /// Ends the connection made by Connect.
        /// </summary>
        void Disconnect();
    }
}
