using System.IO.Ports;
using Xunit;

namespace TelmeRel.Tests
{
    /// <summary>
    /// Opens the program's serial port on the controller stand-in that .ci/test starts through
    /// stubs/link/start.sh, with the receive loop that Mono's missing DataReceived needs.
    /// </summary>
    static class PlcLink
    {
        public static readonly string Port = System.Environment.GetEnvironmentVariable("PLC_PORT") ?? "/dev/ttyUSB7";
        static bool pumping;

        public static void Open()
        {
            if (!pumping)
            {
                Host.StartPump();
                pumping = true;
            }
            if (ComPort.Com != null && ComPort.Com.IsOpen) return;
            ComPort.Com = new SerialPort(Port, 19200, Parity.Even, 7, StopBits.One);
            Assert.True(ComPort.OpenCom());
        }
    }
}
