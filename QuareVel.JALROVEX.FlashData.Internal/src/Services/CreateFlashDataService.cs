/*
 * Builds flash-data objects, either empty or around a private copy of raw bytes, so the caller's
 * array stays detached from the result.
 */
namespace QuareVel.JALROVEX.FlashData.Internal.Services
{
  using System;

  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
  using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services;
  using QuareVel.JALROVEX.FlashData.Internal.Model;

  internal class CreateFlashDataService : ICreateFlashDataService 
  {
    public IFlashData CreateEmptyFlashData()  
    {
      return new FlashData();
    }

    public IFlashData Create(byte[] rawData)
    {
      // A null or zero-length array yields the same empty object as CreateEmptyFlashData.
      if ((rawData?.Length ?? 0) != 0)
      {
        byte[] rawDataCopy = new byte[rawData.Length];
        Array.Copy(rawData, rawDataCopy, rawData.Length);

        var flashData = new FlashData(rawDataCopy);
        return flashData;
      } 
      else
      {
        return this.CreateEmptyFlashData();
      }
    }
  }
}
