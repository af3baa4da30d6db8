// Stand-in for FTDI's FTD2XX_NET driver wrapper, written from the calls that the program makes.
// No FTDI driver or USB bus is reachable here: the bus holds only the simulated devices that a
// test's own call attaches (FTDI.Attach), so without one the device count is 0 and opening reports
// FT_DEVICE_NOT_FOUND. An open port passes the bytes it writes to its device and keeps what the
// device sends until it is read; a port and a device at different baud rates lose the bytes. The
// user area of the converter's EEPROM is the device's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace FTD2XX_NET;

public class FTDI
{
    public enum FT_STATUS
    {
        FT_OK,
        FT_DEVICE_NOT_FOUND,
        FT_DEVICE_NOT_OPENED,
        FT_INVALID_PARAMETER
    }

    public static class FT_PURGE
    {
        public const byte FT_PURGE_RX = 0x01;
        public const byte FT_PURGE_TX = 0x02;
    }

    public static class FT_EVENTS
    {
        public const uint FT_EVENT_RXCHAR = 0x01;
    }

    /// <summary>
    /// One entry of the driver's device list.
    /// </summary>
    public class FT_DEVICE_INFO_NODE
    {
        /// <summary>
        /// Bit 0 is set while the device is open by another handle.
        /// </summary>
        public uint Flags;
        /// <summary>
        /// Vendor id in the high 16 bits, product id in the low 16 bits.
        /// </summary>
        public uint ID;
        public uint LocId;
        public string SerialNumber;
        public string Description;
    }

    public class FT_EXCEPTION : Exception
    {
        public FT_EXCEPTION(string message) : base(message)
        {
        }
    }

    private static readonly List<SimulatedFtdiDevice> Bus = new();

    private readonly Queue<byte> _received = new();
    private SimulatedFtdiDevice _device;
    private EventWaitHandle _receiveEvent;
    private uint _baudRate;

    /// <summary>
    /// Plugs a simulated device into the bus; only a test's own call does this.
    /// </summary>
    public static void Attach(SimulatedFtdiDevice device)
    {
        lock (Bus)
            Bus.Add(device ?? throw new ArgumentNullException(nameof(device)));
    }

    /// <summary>
    /// Unplugs the device; a port open on it loses it.
    /// </summary>
    public static void Detach(SimulatedFtdiDevice device)
    {
        lock (Bus)
        {
            Bus.Remove(device);
            if (device?.Port != null)
                device.Port._device = null;
            if (device != null)
                device.Port = null;
        }
    }

    public bool IsOpen => _device != null;

    public FT_STATUS GetNumberOfDevices(ref uint devcount)
    {
        lock (Bus)
            devcount = (uint)Bus.Count;
        return FT_STATUS.FT_OK;
    }

    /// <summary>
    /// Fills the list with the attached devices, in the order they were attached.
    /// </summary>
    public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
    {
        lock (Bus)
            for (var i = 0; i < Math.Min(devicelist.Length, Bus.Count); i++)
            {
                var device = Bus[i];
                devicelist[i] = new FT_DEVICE_INFO_NODE
                {
                    Flags = device.Port != null ? 1u : 0u,
                    ID = device.ID,
                    LocId = device.LocId,
                    SerialNumber = device.SerialNumber,
                    Description = device.Description
                };
            }

        return FT_STATUS.FT_OK;
    }

    public FT_STATUS OpenByIndex(uint index)
    {
        lock (Bus)
            return Open(index < Bus.Count ? Bus[(int)index] : null);
    }

    public FT_STATUS OpenByLocation(uint location)
    {
        lock (Bus)
            return Open(Bus.FirstOrDefault(d => d.LocId == location));
    }

    private FT_STATUS Open(SimulatedFtdiDevice device)
    {
        if (device == null)
            return FT_STATUS.FT_DEVICE_NOT_FOUND;
        // A device serves one handle at a time.
        if (device.Port != null)
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        device.Port = this;
        _device = device;
        return FT_STATUS.FT_OK;
    }

    public FT_STATUS Close()
    {
        lock (Bus)
        {
            if (_device == null)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            _device.Port = null;
            _device = null;
            return FT_STATUS.FT_OK;
        }
    }

    /// <summary>
    /// The simulated devices have no virtual COM port driver, so the name is empty.
    /// </summary>
    public FT_STATUS GetCOMPort(out string ComPortName)
    {
        ComPortName = string.Empty;
        return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
    }

    public FT_STATUS Purge(uint purgemask)
    {
        if (!IsOpen)
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        if ((purgemask & FT_PURGE.FT_PURGE_RX) != 0)
            lock (_received)
                _received.Clear();
        return FT_STATUS.FT_OK;
    }

    public FT_STATUS SetBaudRate(uint BaudRate)
    {
        if (!IsOpen)
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        _baudRate = BaudRate;
        return FT_STATUS.FT_OK;
    }

    public FT_STATUS SetEventNotification(uint eventmask, EventWaitHandle eventhandle)
    {
        if (!IsOpen)
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        _receiveEvent = (eventmask & FT_EVENTS.FT_EVENT_RXCHAR) != 0 ? eventhandle : null;
        return FT_STATUS.FT_OK;
    }

    /// <summary>
    /// Bit 0x20 is the DSR line.
    /// </summary>
    public FT_STATUS GetModemStatus(ref byte ModemStatus)
    {
        var device = _device;
        if (device == null)
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        ModemStatus = device.DataSetReady ? (byte)0x20 : (byte)0;
        return FT_STATUS.FT_OK;
    }

    public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
    {
        lock (_received)
            RxQueue = (uint)_received.Count;
        return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
    }

    public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
    {
        numBytesRead = 0;
        if (!IsOpen)
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        lock (_received)
            while (numBytesRead < numBytesToRead && numBytesRead < dataBuffer.Length && _received.Count > 0)
                dataBuffer[numBytesRead++] = _received.Dequeue();
        return FT_STATUS.FT_OK;
    }

    public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
    {
        numBytesWritten = 0;
        var device = _device;
        if (device == null)
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        var data = dataBuffer.Take(numBytesToWrite).ToArray();
        numBytesWritten = (uint)data.Length;
        device.Write(data, _baudRate);
        return FT_STATUS.FT_OK;
    }

    /// <summary>
    /// The size of the user area in the converter's EEPROM.
    /// </summary>
    public FT_STATUS EEUserAreaSize(ref uint UASize)
    {
        var device = _device;
        if (device == null)
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        UASize = (uint)device.UserArea.Length;
        return FT_STATUS.FT_OK;
    }

    public FT_STATUS EEReadUserArea(byte[] UserAreaDataBuffer, ref uint numBytesRead)
    {
        var device = _device;
        numBytesRead = 0;
        if (device == null)
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        numBytesRead = (uint)Math.Min(UserAreaDataBuffer.Length, device.UserArea.Length);
        Array.Copy(device.UserArea, UserAreaDataBuffer, numBytesRead);
        return FT_STATUS.FT_OK;
    }

    /// <summary>
    /// Writes the user area; data longer than the area is refused.
    /// </summary>
    public FT_STATUS EEWriteUserArea(byte[] UserAreaDataBuffer)
    {
        var device = _device;
        if (device == null)
            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        if (UserAreaDataBuffer.Length > device.UserArea.Length)
            return FT_STATUS.FT_INVALID_PARAMETER;
        Array.Copy(UserAreaDataBuffer, device.UserArea, UserAreaDataBuffer.Length);
        return FT_STATUS.FT_OK;
    }

    /// <summary>
    /// Bytes the device sends arrive in the receive queue and raise the receive event.
    /// </summary>
    internal void Deliver(SimulatedFtdiDevice device, byte[] data)
    {
        if (device.BaudRate != _baudRate)
            return;
        lock (_received)
            foreach (var value in data)
                _received.Enqueue(value);
        _receiveEvent?.Set();
    }
}
