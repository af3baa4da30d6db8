/*
 * Turns a BinaryBlockDataPackage into the raw byte array that goes to the channel.
 */
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;

namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Converter;

public interface ICreateCommunicationRawDataService
{
    byte[] Create(BinaryBlockDataPackage binaryBlockDataPackage);
}
