/*
 * Builds IFlashData objects. An empty input array gives the same result as CreateEmptyFlashData.
 * Any other input is wrapped around a private copy of its bytes.
 */
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FlashData;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal;

/// <inheritdoc />
internal class CreateFlashDataService : ICreateFlashDataService
{
   /// <inheritdoc />
   public IFlashData CreateEmptyFlashData()
   {
      return new FlashData();
   }

   /// <inheritdoc />
   public IFlashData Create(byte[] rawData)
   {
      if (rawData.Length == 0)
      {
         return CreateEmptyFlashData();
      }

      // Copying the bytes means later changes to the caller's array do not reach the created flash
      // data.
      byte[] data = new byte[rawData.Length];
      Array.Copy(rawData, data, rawData.Length);

      return new FlashData(data);
   }
}
