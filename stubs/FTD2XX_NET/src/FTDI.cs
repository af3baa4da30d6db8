// Stand-in for FTDI's FTD2XX_NET driver wrapper, written from the calls that the program makes.
// No FTDI driver or USB bus is reachable here: the device count is 0, opening reports
// FT_DEVICE_NOT_FOUND, and every port operation reports FT_DEVICE_NOT_OPENED.
using System;
using System.Threading;

namespace FTD2XX_NET;

public class FTDI
{
    public enum FT_STATUS
    {
        FT_OK,
        FT_DEVICE_NOT_FOUND,
        FT_DEVICE_NOT_OPENED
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

    /// <summary>
    /// No device can be opened here, so no handle is ever open.
    /// </summary>
    public bool IsOpen => false;

    public FT_STATUS GetNumberOfDevices(ref uint devcount)
    {
        devcount = 0;
        return FT_STATUS.FT_OK;
    }

    /// <summary>
    /// Fills the list with the attached devices; with none attached there is nothing to fill.
    /// </summary>
    public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist) => FT_STATUS.FT_OK;

    public FT_STATUS OpenByIndex(uint index) => FT_STATUS.FT_DEVICE_NOT_FOUND;

    public FT_STATUS OpenByLocation(uint location) => FT_STATUS.FT_DEVICE_NOT_FOUND;

    public FT_STATUS Close() => FT_STATUS.FT_DEVICE_NOT_OPENED;

    public FT_STATUS GetCOMPort(out string ComPortName)
    {
        ComPortName = string.Empty;
        return FT_STATUS.FT_DEVICE_NOT_OPENED;
    }

    public FT_STATUS Purge(uint purgemask) => FT_STATUS.FT_DEVICE_NOT_OPENED;

    public FT_STATUS SetBaudRate(uint BaudRate) => FT_STATUS.FT_DEVICE_NOT_OPENED;

    public FT_STATUS SetEventNotification(uint eventmask, EventWaitHandle eventhandle) => FT_STATUS.FT_DEVICE_NOT_OPENED;

    public FT_STATUS GetModemStatus(ref byte ModemStatus) => FT_STATUS.FT_DEVICE_NOT_OPENED;

    public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
    {
        RxQueue = 0;
        return FT_STATUS.FT_DEVICE_NOT_OPENED;
    }

    public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
    {
        numBytesRead = 0;
        return FT_STATUS.FT_DEVICE_NOT_OPENED;
    }

    public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
    {
        numBytesWritten = 0;
        return FT_STATUS.FT_DEVICE_NOT_OPENED;
    }
}
