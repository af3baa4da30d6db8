// Stand-in: the far end of a port of the FTDI driver stand-in, a device behind an FTDI USB serial
// converter. No real device is reachable here; a test attaches a simulated one with FTDI.Attach.
// The device gets the bytes the port writes one write after another on a thread of its own, as a
// device answers after the write has left, and sends its answers back to the open port.
using System;
using System.Threading.Tasks;

namespace FTD2XX_NET;

public abstract class SimulatedFtdiDevice
{
    private readonly object _gate = new();
    private Task _processing = Task.CompletedTask;

    /// <param name="id">Vendor id in the high 16 bits, product id in the low 16 bits.</param>
    /// <param name="locationId">The USB location the device is plugged into.</param>
    /// <param name="serialNumber">The converter's serial number.</param>
    /// <param name="description">The description in the converter's EEPROM.</param>
    /// <param name="baudRate">The speed the device's serial line starts with.</param>
    protected SimulatedFtdiDevice(uint id, uint locationId, string serialNumber, string description, uint baudRate)
    {
        ID = id;
        LocId = locationId;
        SerialNumber = serialNumber;
        Description = description;
        BaudRate = DefaultBaudRate = baudRate;
    }

    public uint ID { get; }

    public uint LocId { get; }

    public string SerialNumber { get; }

    public string Description { get; }

    /// <summary>
    /// The speed of the device's serial line; the port must use the same one.
    /// </summary>
    public uint BaudRate { get; protected set; }

    protected uint DefaultBaudRate { get; }

    /// <summary>
    /// The DSR line, on while the device is switched on.
    /// </summary>
    public bool DataSetReady { get; set; } = true;

    /// <summary>
    /// The user area of the converter's EEPROM.
    /// </summary>
    public byte[] UserArea { get; } = new byte[64];

    internal FTDI Port { get; set; }

    /// <summary>
    /// Bytes written at another speed than the device's line has when it gets them are lost.
    /// </summary>
    internal void Write(byte[] data, uint baudRate)
    {
        lock (_gate)
            _processing = _processing.ContinueWith(_ =>
            {
                if (baudRate == BaudRate)
                    Receive(data);
            }, TaskScheduler.Default);
    }

    /// <summary>
    /// Handles bytes the computer wrote.
    /// </summary>
    protected abstract void Receive(byte[] data);

    /// <summary>
    /// Sends bytes to the computer.
    /// </summary>
    protected void Send(byte[] data) => Port?.Deliver(this, data);
}
