using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.AlgoAbr
{
   /// <summary>
   /// ALGO ABR test information extensions
   /// </summary>
   public static class AlgoAbrTestInformationExtensions
   {
      /// <summary>
      /// Get the stimulus level of the screening method from the test information about a test.
      /// </summary>
      /// <param name="testDetailInformation">
      /// The test detail information.
      /// </param>
      /// <returns>
      /// The stimulus level.
      /// </returns>
      public static int? GetStimulusLevel(this AlgoAbrTestInformation testDetailInformation)
      {
         // The upper 16 bits hold the stimulus level. For example, 0x00460002 gives 0x46, which is
         // 70.
         var upper32Bit = testDetailInformation?.ScreeningMethodAndLevel >> 16;
         if (upper32Bit == null)
         {
            return null;
         }

         return (int)upper32Bit;
      }

      /// <summary>
      /// Get the test procedure information.
      /// </summary>
      /// <param name="testDetailInformation">
      /// The test detail information.
      /// </param>
      /// <returns>
      /// The test procedure information.
      /// </returns>
      public static AlgoScreeningMethod? GetTestProcedure(this AlgoAbrTestInformation testDetailInformation)
      {
         if (testDetailInformation != null)
         {
            if (testDetailInformation.ScreeningMethodAndLevel != null)
            {
               // Shifting left and then right by 16 keeps the low 16 bits, which are the screening
               // method. For example, 0x00460002 gives 2. For a signed value, the right shift
               // copies bit 15 into the upper bits.
               var testProcedure = ((testDetailInformation.ScreeningMethodAndLevel << 16) >> 16);
               return (AlgoScreeningMethod)testProcedure;
            }
         }

         return null;
      }
   }
}
