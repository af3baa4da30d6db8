/*
 * Defines an exception for communication channel errors, with three constructors that pass an
 * optional message and inner exception on to the base Exception.
 */
using System;

namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

//
// Communication channel related exception.
//
public class CommunicationChannelException : Exception {
    public CommunicationChannelException() { }

    public CommunicationChannelException(string message)
        : base(message) { }

    public CommunicationChannelException(string message, Exception inner)
        : base(message, inner) { }
}
