/*
 * Thin wrapper over one Noah ModuleAPI instance, created in the constructor and owned by this
 * object. Each member forwards directly to it. This gives the other services an injectable
 * interface instead of a direct dependency on ModuleAPI. Connect must succeed before the patient,
 * session and launch members have meaning.
 */
using Himsa.Noah.Modules;
using QuareVel.Connectivity.Noah.Contracts.Services;

namespace QuareVel.Connectivity.Noah.Services.Noah
{
    public class NoahApiAccessProviderService : IProvideNoahApiAccessService
    {
        private readonly ModuleAPI _noahModuleApi;

        public NoahApiAccessProviderService()
        {
            _noahModuleApi = new ModuleAPI();
        }

        public ConnectRes Connect(int moduleId, ICallbackHandler callback, bool connectAsPrintHandler, bool switchPatientWithoutDisconnect)
        {
            return _noahModuleApi.Connect(moduleId, callback, connectAsPrintHandler, switchPatientWithoutDisconnect);
        }

        public Patient CurrentPatient => _noahModuleApi.CurrentPatient;

        public bool SetPatientByInfo(int[] patientInfo, out int patientId)
        {
            return _noahModuleApi.SetPatientByInfo(null, out patientId);
        }

        public LaunchInfo GetLaunchInfo()
        {
            return _noahModuleApi.GetLaunchInfo();
        }

        public Session CurrentSession => _noahModuleApi.CurrentSession;

        public EventPublisher EventPublisher => _noahModuleApi.EventPublisher;

        public void Disconnect()
        {
            _noahModuleApi.Disconnect();
        }
    }
}
