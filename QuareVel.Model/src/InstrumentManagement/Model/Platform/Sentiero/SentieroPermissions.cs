/*
 * Defines ten Guid permission identifiers for Sentiero devices. They cover adding, editing and
 * deleting patients, deleting tests, changing patient status, diagnosing, editing device and test
 * settings, and modem transfer.
 */
namespace QuareVel.InstrumentManagement.Model.Platform.Sentiero
{
    using System;

    public static class SentieroPermissions
    {
        public static Guid SentieroEditPatients = new ("5ACCBBB2-E7F7-440C-BA64-866D739FCCBC");

        public static Guid SentieroEditPatientWithoutTests = new ("E6035BCB-9194-4501-9BD4-29F83489B1F3");

        public static Guid SentieroAddPatients = new ("3DB289B6-5D3F-4F00-B597-588529A72293");

        public static Guid SentieroDeletePatients = new ("A5F09172-4319-4B29-9FF0-D47D1F9B3A1B");

        /// <summary>
        /// Deleting tests has its own right here, separate from deleting patients.
        /// </summary>
        public static Guid SentieroDeleteTests = new ("EF91C120-55E5-44E1-831B-074B4D936156");

        public static Guid SentieroEditPatientStatus = new ("733F6A4A-14DF-476A-838E-E7E78F767578");

        public static Guid SentieroDiagnosePatient = new ("868F7384-82A2-4210-90DD-B602C93ADC66");

        public static Guid SentieroEditSettings = new ("F75C9958-8A8F-4897-A552-BF92B91F6477");

        /// <summary>
        /// Kept separate from SentieroEditSettings, so test settings can be granted without general
        /// device settings.
        /// </summary>
        public static Guid SentieroEditTestSettings = new ("ECB4F3DA-C08B-4930-B621-1997A0FEC0C3");

        public static Guid SentieroExecuteModemTransfer = new ("E7EC1F23-0E0D-49B7-86F9-64930A69C2E4");
    }
}
