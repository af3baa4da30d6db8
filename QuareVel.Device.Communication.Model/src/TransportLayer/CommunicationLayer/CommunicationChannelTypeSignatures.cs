/*
 * Exposes fixed GUIDs for the serial port and FTDI USB channel types, and each property read
 * parses the same literal, so every call returns an equal value.
 */
using System;

namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

//
// Class that hold all unique GUIDs.
//
public class CommunicationChannelTypeSignatures {
    public static Guid CommunicationChannelTypeSerialPort => new Guid("5CE397B2-4485-4180-8A61-1A3F9F302086");
    public static Guid CommunicationChannelTypeFtdiUsb    => new Guid("FC4A0CC8-1940-4188-AB6D-DCDE64C8B40D");
}
