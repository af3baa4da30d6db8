// Stand-in for HIMSA's Noah module API: module registration with the in-process host.
using System.Collections.Generic;

namespace Himsa.Noah.Modules
{
    /// <summary>
    /// What a module tells the host about itself when it registers.
    /// </summary>
    public class RegistrationData
    {
        public string ModuleName { get; set; }

        public string Version { get; set; }

        public int ManufacturerId { get; set; }

        public int ManufacturerModuleId { get; set; }

        public int ModuleCategory { get; set; }

        public bool Show { get; set; }

        public string ExePath { get; set; }

        public string ButtonDLLPath { get; set; }

        public string HelpPath { get; set; }

        public string PrintHandler { get; set; }

        public string UninstallCmd { get; set; }

        public string IMCServer { get; set; }

        /// <summary>
        /// Data types that the module writes.
        /// </summary>
        public List<Registration.DataType> ActionMake { get; set; }

        public List<string> Protocols { get; set; }
    }

    public class Registration
    {
        /// <summary>
        /// A data type code and the standard format the module writes it in (0 for none).
        /// </summary>
        public class DataType
        {
            public int DataTypeCode { get; set; }

            public int DataFmtStd { get; set; }
        }

        /// <summary>
        /// Registers the module with the host; a module registered again replaces its earlier
        /// data. False when the data lacks the manufacturer's ids.
        /// </summary>
        public bool RegisterModule(RegistrationData registrationData)
        {
            if (registrationData == null || registrationData.ManufacturerId <= 0 || registrationData.ManufacturerModuleId <= 0)
            {
                return false;
            }

            return NoahHost.Register(registrationData);
        }

        /// <summary>
        /// False when the module was not registered.
        /// </summary>
        public bool UnRegisterModule(int manufacturerId, int manufacturerModuleId)
        {
            return NoahHost.Unregister(NoahHost.GetModuleId(manufacturerId, manufacturerModuleId));
        }
    }
}
