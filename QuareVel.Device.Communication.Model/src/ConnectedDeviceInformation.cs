using System;

namespace QuareVel.Device.Communication.Model;

public class ConnectedDeviceInformation {
    public string Name { get; set; } // Name of the device
    public Guid? ClientSignature { get; set; } // A Guid that is used to identify the device (previously known as internal device id)
    public Object Details { get; set; } // A stuct that contains implementation specific details
    public string ConnectionString { get; set; } // Connection string for built connection string to the device (Serial or Ftdi)
    public bool IsOnline { get; set; } // Is true when the device is connected with the computer

    /// <summary>
    /// Only the connection string is set here; Name, ClientSignature and Details stay null and
    /// IsOnline stays false until they are assigned.
    /// </summary>
    public ConnectedDeviceInformation(string connectionString) {
        ConnectionString = connectionString;
    }
}
