// Stands in for the Wacom STU SDK (COM wgssSTU) and its pad: the USB device list, the tablet (connect,
// capability, information, write image, clear screen, pen data and report exception events) and the
// objects it hands out, all over the one SimulatedPad.
using System;

namespace wgssSTU
{
    public class UsbDevices
    {
        private readonly IUsbDevice[] devices = SimulatedPad.plugged ? new IUsbDevice[] { new UsbDevice() } : new IUsbDevice[0];

        public int Count { get { return devices.Length; } }
        public IUsbDevice this[int index] { get { return devices[index]; } }
    }

    public class Tablet
    {
        public event ITabletEvents2_onPenDataEventHandler onPenData;
        public event ITabletEvents2_onGetReportExceptionEventHandler onGetReportException;

        public IErrorCode usbConnect(IUsbDevice usbDevice, bool exclusiveLock)
        {
            if (!SimulatedPad.plugged || usbDevice.idProduct != SimulatedPad.ProductId)
                return new ErrorCode(1, "The device is not present.");
            SimulatedPad.tablet = this;
            return new ErrorCode(0, "");
        }

        public void disconnect()
        {
            if (SimulatedPad.tablet == this)
                SimulatedPad.tablet = null;
        }

        public ICapability getCapability()
        {
            CheckConnected();
            return new Capability();
        }

        public IInformation getInformation()
        {
            CheckConnected();
            return new Information();
        }

        public void writeImage(byte encodingMode, object imageData)
        {
            CheckConnected();
            SimulatedPad.screen = ProtocolHelper.Unflatten((byte[])imageData, SimulatedPad.ScreenWidth, SimulatedPad.ScreenHeight, encodingMode);
        }

        public void setClearScreen()
        {
            CheckConnected();
            SimulatedPad.screen = SimulatedPad.Blank();
        }

        internal void RaisePenData(IPenData penData)
        {
            if (onPenData != null)
                onPenData(penData);
        }

        internal void RaiseReportException(Exception exception)
        {
            if (onGetReportException != null)
                onGetReportException(new TabletEventsException(exception));
        }

        private void CheckConnected()
        {
            if (SimulatedPad.tablet != this)
                throw new InvalidOperationException("The tablet is not connected.");
        }
    }

    internal class UsbDevice : IUsbDevice
    {
        public ushort idProduct { get { return SimulatedPad.ProductId; } }
    }

    internal class ErrorCode : IErrorCode
    {
        public ErrorCode(int value, string message) { this.value = value; this.message = message; }
        public int value { get; }
        public string message { get; }
    }

    internal class Capability : ICapability
    {
        public ushort tabletMaxX { get { return (ushort)SimulatedPad.TabletMaxX; } }
        public ushort tabletMaxY { get { return (ushort)SimulatedPad.TabletMaxY; } }
        public ushort screenWidth { get { return (ushort)SimulatedPad.ScreenWidth; } }
        public ushort screenHeight { get { return (ushort)SimulatedPad.ScreenHeight; } }
    }

    internal class Information : IInformation
    {
        public string modelName { get { return SimulatedPad.ModelName; } }
    }

    internal class PenData : IPenData
    {
        public PenData(ushort x, ushort y, ushort pressure) { this.x = x; this.y = y; this.pressure = pressure; }
        public ushort pressure { get; }
        public ushort x { get; }
        public ushort y { get; }
    }

    internal class TabletEventsException : ITabletEventsException
    {
        private readonly Exception exception;
        public TabletEventsException(Exception exception) { this.exception = exception; }
        public void getException() { throw exception; }
    }
}
