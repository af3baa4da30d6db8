// Stand-in for HIMSA's Noah host program, which is not rebuilt: an in-process host that keeps
// module registrations, the opened patient and its sessions in memory. A host program (or a test)
// opens a patient here; a module reaches it through ModuleAPI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Himsa.Noah.Modules
{
    /// <summary>
    /// The host's side: registered modules, connected modules and the patient opened for them.
    /// </summary>
    public static class NoahHost
    {
        private static readonly Dictionary<int, RegistrationData> RegisteredModules = new Dictionary<int, RegistrationData>();
        private static readonly List<ModuleAPI> ConnectedModules = new List<ModuleAPI>();
        private static int _lastActionId;

        /// <summary>
        /// The patient opened in the host, or null.
        /// </summary>
        public static Patient CurrentPatient { get; private set; }

        /// <summary>
        /// The session the host started when it opened the current patient, or null.
        /// </summary>
        public static Session CurrentSession { get; private set; }

        /// <summary>
        /// What the host hands to a module it launches; null when none was given.
        /// </summary>
        public static LaunchInfo LaunchInfo { get; set; }

        /// <summary>
        /// Module id as the host computes it: manufacturer id in the high 16 bits, the
        /// manufacturer's module id in the low bits.
        /// </summary>
        public static int GetModuleId(int manufacturerId, int manufacturerModuleId) => (manufacturerId << 16) + manufacturerModuleId;

        /// <summary>
        /// Opens a patient and starts a new session for it. Every connected module is asked first;
        /// when one refuses, nothing changes and false is returned.
        /// </summary>
        public static bool OpenPatient(Patient patient)
        {
            if (patient == null) throw new ArgumentNullException(nameof(patient));
            if (ConnectedModules.Any(m => !m.Callback.CanSwitchPatient()))
            {
                return false;
            }

            CurrentPatient = patient;
            CurrentSession = new Session { CreateDate = DateTime.Now };
            patient.Sessions.Add(CurrentSession);
            Publish(NotificationType.NOTIFICATION_PATIENT_CHANGED);
            return true;
        }

        /// <summary>
        /// Asks every connected module to let go, disconnects those that accept and returns true
        /// when all did.
        /// </summary>
        public static bool Shutdown()
        {
            foreach (var module in ConnectedModules.ToList())
            {
                if (module.Callback.AcceptToDisconnect())
                {
                    ConnectedModules.Remove(module);
                }
            }

            return ConnectedModules.Count == 0;
        }

        /// <summary>
        /// Forgets registrations, connections and the opened patient.
        /// </summary>
        public static void Reset()
        {
            RegisteredModules.Clear();
            ConnectedModules.Clear();
            CurrentPatient = null;
            CurrentSession = null;
            LaunchInfo = null;
        }

        internal static bool Register(RegistrationData registrationData)
        {
            RegisteredModules[GetModuleId(registrationData.ManufacturerId, registrationData.ManufacturerModuleId)] = registrationData;
            return true;
        }

        internal static bool Unregister(int moduleId) => RegisteredModules.Remove(moduleId);

        internal static ConnectRes Connect(ModuleAPI module)
        {
            if (!RegisteredModules.ContainsKey(module.ModuleId))
            {
                return ConnectRes.NotRegistered;
            }

            if (ConnectedModules.Contains(module))
            {
                return ConnectRes.AlreadyConnected;
            }

            ConnectedModules.Add(module);
            WritingModuleId = module.ModuleId;
            return ConnectRes.Success;
        }

        internal static void Disconnect(ModuleAPI module) => ConnectedModules.Remove(module);

        /// <summary>
        /// The module that connected last: actions added to a session are stored as its actions.
        /// </summary>
        internal static int WritingModuleId { get; private set; }

        internal static int NextActionId() => ++_lastActionId;

        private static void Publish(NotificationType notification)
        {
            foreach (var module in ConnectedModules.ToList())
            {
                module.EventPublisher.Publish(notification);
            }
        }
    }

    /// <summary>
    /// Result of a module's connection attempt.
    /// </summary>
    public enum ConnectRes
    {
        Success,
        AlreadyConnected,
        NotRegistered
    }

    /// <summary>
    /// What the host asks a connected module before it switches patient or closes it.
    /// </summary>
    public interface ICallbackHandler
    {
        bool CanSwitchPatient();

        bool AcceptToDisconnect();
    }

    /// <summary>
    /// A module's connection to the host.
    /// </summary>
    public class ModuleAPI
    {
        internal int ModuleId { get; private set; }

        internal ICallbackHandler Callback { get; private set; }

        public EventPublisher EventPublisher { get; } = new EventPublisher();

        public Patient CurrentPatient => IsConnected ? NoahHost.CurrentPatient : null;

        public Session CurrentSession => IsConnected ? NoahHost.CurrentSession : null;

        private bool IsConnected { get; set; }

        public ConnectRes Connect(int moduleId, ICallbackHandler callback, bool connectAsPrintHandler, bool switchPatientWithoutDisconnect)
        {
            if (callback == null) throw new ArgumentNullException(nameof(callback));
            if (IsConnected)
            {
                return ConnectRes.AlreadyConnected;
            }

            ModuleId = moduleId;
            Callback = callback;
            var result = NoahHost.Connect(this);
            IsConnected = result == ConnectRes.Success;

            return result;
        }

        public void Disconnect()
        {
            NoahHost.Disconnect(this);
            IsConnected = false;
        }

        /// <summary>
        /// Selects the host's patient that matches the given information; the host has one opened
        /// patient, which any information (or none) selects. False when no patient is opened.
        /// </summary>
        public bool SetPatientByInfo(int[] patientInfo, out int patientId)
        {
            patientId = CurrentPatient?.Id ?? 0;
            return CurrentPatient != null;
        }

        public LaunchInfo GetLaunchInfo() => IsConnected ? NoahHost.LaunchInfo : null;
    }

    /// <summary>
    /// What the host hands to a module it launches for an existing action.
    /// </summary>
    public class LaunchInfo
    {
        public Action Action { get; set; }
    }
}
