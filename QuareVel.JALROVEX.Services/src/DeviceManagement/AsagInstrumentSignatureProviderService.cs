/*
 * Maps a numeric device type, and for wireless modems a hardware version, to an instrument
 * signature GUID. Many branded variants share one signature; for example, every listed generation
 * 3 Sentiero and AccuScreen type outside BioLogic maps to the QuareVel Sentiero signature. Unknown
 * returns Guid.Empty, and any type without a case throws. A wireless modem whose hardware version
 * matches no listed modem type leaves the switch and reaches the final return.
 */
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.Services.DeviceManagement
{
   internal class AsagInstrumentSignatureProviderService : IProvideAsagInstrumentTypeService
   {
      /// <summary>
      /// hardwareVersion is read only for the two wireless modem types. The int is cast to
      /// DeviceType unchecked, so a value with no case, including one that is not an enum member,
      /// lands in default and throws.
      /// </summary>
      public Guid? Get(int deviceType, uint hardwareVersion = 0)
      {
         switch ((DeviceType)deviceType)
         {
            // Generation 2 and plain instrument types both resolve to the generation 1 signatures.
            case DeviceType.GnoAccuScreenBasicGeneration2:
            case DeviceType.AccuScreenBasicInstrument:
            {
               return Signatures.GnoAccuScreenBasicGeneration1;
            }

            case DeviceType.GnoAccuScreenFeatureGeneration2:
            case DeviceType.AccuScreenFeatureInstrument:
            {
               return Signatures.GnoAccuScreenFeatureGeneration1;
            }

            // All listed BioLogic generation 3 variants, including the AccuScreen one, share one
            // signature.
            case DeviceType.BiologicSentieroGeneration3:
            case DeviceType.BiologicSentieroGeneration3ProOae:
            case DeviceType.BiologicSentieroGeneration3ProPoae:
            case DeviceType.BiolgicAccuScreenGeneration3:
            {
               return Signatures.BiologicSentieroGeneration3;
            }

            // Every branded Sentiero generation 3 and AccuScreen generation 3 variant listed here
            // maps to the single QuareVel Sentiero signature.
            case DeviceType.QuareVelSentieroGeneration3:
            case DeviceType.QuareVelSentieroGeneration3ProOae:
            case DeviceType.QuareVelSentieroGeneration3ProPoae:
            case DeviceType.QuareVelSentieroGeneration3ProBoth:

            case DeviceType.GnoSentieroGeneration3:
            case DeviceType.ZalrorioAccuScreenGeneration3:
            case DeviceType.ZalrorioSentieroGeneration3ProBoth:
            case DeviceType.ZalrorioSentieroGeneration3ProOae:
            case DeviceType.ZalrorioSentieroGeneration3ProPoae:

            case DeviceType.AlvadexSentieroGeneration3:
            case DeviceType.AlvadexSentieroGeneration3ProOae:
            case DeviceType.AlvadexSentieroGeneration3ProPoae:

            case DeviceType.FortunaAccuScreenGeneration3:
            {
               return Signatures.QuareVelSentieroGeneration3;
            }

            case DeviceType.CaliPro:
            {
               return Signatures.QuareVelCaliPro;
            }

            case DeviceType.CaliProT:
            {
               return Signatures.QuareVelCaliProT;
            }

            case DeviceType.EchoScreenClassicInstrument:
            {
               return Signatures.ZalrorioEchoScreen2;
            }

            case DeviceType.Algo7I:
            {
               return Signatures.QuareVelAlgo7iGeneration1;
            }

            case DeviceType.QScreen:
            {
               return Signatures.QuareVelQScreenGeneration1;
            }

            // Both modem device types use the same hardware lookup. For example, hardware version
            // Egs5X returns the Egs5 generation 1 signature for either type.
            case DeviceType.WirelessModemAccuScreen:
            case DeviceType.WirelessModemEchoScreen:
            {
               var wirelessModemHardwareType = (WirelessModemHardwareTypes)hardwareVersion;
               switch (wirelessModemHardwareType)
               {
                  case WirelessModemHardwareTypes.Tc65I:
                  {
                     return Signatures.QuareVelWirelessAccuScreenModemTc65IGeneration1;
                  }

                  case WirelessModemHardwareTypes.Egs5:
                  case WirelessModemHardwareTypes.Egs5X:
                  case WirelessModemHardwareTypes.Tc65Ix:
                  {
                     return Signatures.QuareVelWirelessAccuScreenModemEgs5Generation1;
                  }

                  // Ehs5, Ehs6 and Ehs8 share the Ehsx generation 2 signature.
                  case WirelessModemHardwareTypes.Ehs5:
                  case WirelessModemHardwareTypes.Ehs6:
                  case WirelessModemHardwareTypes.Ehs8:
                  {
                     return Signatures.QuareVelWirelessAccuScreenModemEhsxGeneration2;
                  }

                  case WirelessModemHardwareTypes.Pls62:
                  {
                     return Signatures.QuareVelWirelessModemPLSxGeneration2;
                  }

                  case WirelessModemHardwareTypes.Els61E:
                  {
                     return Signatures.QuareVelWirelessModemELSxGeneration2;
                  }
               }

               // Reached only when the hardware version matches none of the modem cases above.
               break;
            }

            // Unknown is answered with Guid.Empty instead of an exception.
            case DeviceType.Unknown:
            {
               return Guid.Empty;
            }

            // The exception carries the raw int that was passed in.
            default:
            {
               throw new ArgumentOutOfRangeException(nameof(deviceType), deviceType, null);
            }
         }

         // Only the unmatched wireless modem case above reaches this return.
         return new Guid();
      }
   }
}
