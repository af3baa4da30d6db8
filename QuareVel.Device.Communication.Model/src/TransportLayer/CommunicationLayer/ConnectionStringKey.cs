/*
 * Defines connection string key names as static strings, and only the signature key exists.
 */
namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

public static class ConnectionStringKey {
    public static string Signature = "Signature";
}
