namespace QuareVel.InstrumentManagement.Model
{
    using System;

    /// <summary>
    ///     Provides instrument type signatures of known instruments.
    /// </summary>
    public class InstrumentTypeSignatures
    {
        #region Public Fields

        /// <summary>
        ///     EchoScreen generation 1 (without extended screening)
        /// </summary>
        public static readonly Guid GnoAccuScreenFeatureGeneration1 =
            new ("BAC087B8-331E-4CD3-8F6E-12A9C13E7E61");

        /// <summary>
        ///     EchoScreen generation 1 (with extended screening)
        /// </summary>
        public static readonly Guid GnoAccuScreenBasicGeneration1 =
            new ("B8E5F3E8-F579-4f58-B3C6-72A082C05430");

        /// <summary>
        ///     THIS IS A DUMMY AND WILL DIE SOON
        /// </summary>
        public static readonly Guid QuareVelCaliPro = new ("44CBFBE4-6E0D-46C4-849F-0082A7EFBAC6");

        /// <summary>
        ///     THIS IS A DUMMY AND WILL DIE SOON
        /// </summary>
        public static readonly Guid QuareVelCaliProT = new ("6BA5372F-BF1B-46BE-A314-459FB6E0DCEB");

        /// <summary>
        ///     Sentiero Generation 1
        /// </summary>
        public static readonly Guid QuareVelSentieroGeneration1 =
            new ("89637017-7985-457a-B6E3-D03A09F635B1");

        /// <summary>
        ///     Sentiero Generation 2
        /// </summary>
        public static readonly Guid QuareVelSentieroGeneration2 =
            new ("E5C84BC2-B0E8-47BE-90D9-393CF15BDFEE");

        /// <summary>
        ///     Sentiero Generation 3
        /// </summary>
        public static readonly Guid QuareVelSentieroGeneration3 =
            new ("0A5948F0-2012-44F8-B070-9B82C96CE529");

        /// <summary>
        ///     Sentiero Generation 3
        /// </summary>
        public static readonly Guid BiologicSentieroGeneration3 = new ("58F04B58-BCBF-462F-B185-EE61E818463B");

        /// <summary>
        ///     PM Veros generation 1
        /// </summary>
        public static readonly Guid QuareVelVeroGeneration1 =
            new ("E0CC4106-9E7B-48FC-84FB-EF6AC139DFA7");

        /// <summary>
        ///     Sentiero generation 3 with tymp support
        /// </summary>
        public static readonly Guid QuareVelSentieroTympGeneration1 =
            new ("AEA75424-5C4E-4225-B1D6-17A03ACB801C");

        /// <summary>
        ///     EchoScree Modem generation 1
        /// </summary>
        public static readonly Guid QuareVelWirelessAccuScreenModemTc65IGeneration1 =
            new ("DCAFA4C1-97BA-46C1-A968-E626584274FF");

        /// <summary>
        ///     Accusreen Modem unit based on the Sony Ericsson EGS5 EDGE modem.
        /// </summary>
        public static readonly Guid QuareVelWirelessAccuScreenModemEgs5Generation1 =
            new ("EE5AE213-332D-40A5-8FE0-DFBD5FAFBE53");

        /// <summary>
        ///     AccuScreen: EHS Modem (EHSx) version.
        /// </summary>
        public static readonly Guid QuareVelWirelessAccuScreenModemEhsxGeneration1 =
            new ("568FB9EB-6D78-4259-AB7A-5BA01ABFCE46");

        /// <summary>
        ///     AccuScreen: EHS Modem (EHSx) version, PICCOLO
        /// </summary>
        public static readonly Guid QuareVelWirelessAccuScreenModemEhsxGeneration2 =
            new ("E62B9254-E617-4BED-8DB1-3B263B3523F5");

        /// <summary>
        ///     EchoScreen: EHS Modem (ELSx) version, PICCOLO
        /// </summary>
        public static readonly Guid QuareVelWirelessModemELSxGeneration2 =
            new ("102B2BDB-32BE-4509-815D-C71D73494FEF");

        /// <summary>
        ///     EchoScreen: EHS Modem (PLSx) version, PICCOLO
        /// </summary>
        public static readonly Guid QuareVelWirelessModemPLSxGeneration2 =
            new ("A92AA249-763F-4B3D-B4CC-881E35CB86F6");

        /// <summary>
        ///     EchoScreen 2
        /// </summary>
        public static readonly Guid ZalrorioEchoScreen2 = new ("B4BD4E11-904C-436F-B884-8C3B506CE874");

        /// <summary>
        ///     EchoScreen 3
        /// </summary>
        public static readonly Guid ZalrorioEchoScreen3 = new ("1C86AEC0-5E1D-4254-9FF8-F68421C32436");

        /// <summary>
        ///     Algo 7i
        /// </summary>
        public static readonly Guid ZalrorioAlgo7i = new ("8CA32BFE-2B5F-4640-BF5D-19EC2A18A89D");

        /// <summary>
        ///     Algo 7i (QuareVel Edition)
        /// </summary>
        public static readonly Guid QuareVelAlgo7iGeneration1 = new ("2DE31AB8-6E81-48A2-9CE2-55FAFC6693B7");

        /// <summary>
        ///     Algo 3i
        /// </summary>
        public static readonly Guid ZalrorioAlgo3i = new ("6EB85DFA-A915-4A50-AA7D-47305F08686B");

        #endregion
    }
}
