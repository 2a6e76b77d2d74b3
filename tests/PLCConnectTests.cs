using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TelmeRel.Tests
{
    public class PLCConnectTests
    {
        [Fact]
        public void ConnectOpensThePickedPortWhereTheControllerAnswers()
        {
            PlcLink.Open();
            using (PLCConnect form = new PLCConnect())
            {
                ComboBox ports = (ComboBox)typeof(PLCConnect).GetField("PortComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // Setting SelectedItem only holds if the port is among the listed ones, which the
                // next line checks.
                ports.SelectedItem = PlcLink.Port;
                Assert.Equal(PlcLink.Port, ports.SelectedItem);
                PlcForms.Click(form, "ConnectButton_Click");
                Assert.Equal(PlcLink.Port + " 已连接", PlcForms.Text(form, "StateLabel"));
                Assert.True(ComPort.Com.IsOpen);
                // 0 means the controller answered the test request.
                Assert.Equal(0, ComPort.TestComPort());
            }
        }

        /// <summary>A pseudo-terminal pair with nothing on the other end: no answer.</summary>
        [Fact]
        public void TestComPortGivesOneWhenNothingAnswers()
        {
            // The process ID keeps the link name apart from other runs.
            string dead = Path.Combine(Path.GetTempPath(), "plc-dead" + Process.GetCurrentProcess().Id);
            // socat joins two pseudo-terminals; nothing reads the -end side, so no answer ever
            // comes.
            Process socat = Process.Start("socat", "pty,raw,echo=0,link=" + dead + " pty,raw,echo=0,link=" + dead + "-end");
            try
            {
                // socat creates the link asynchronously, so this waits up to 100 × 50 ms.
                for (int i = 0; i < 100 && !File.Exists(dead); i++) Thread.Sleep(50);
                // Open starts the receive pump before the shared port is closed and replaced by
                // the dead one.
                PlcLink.Open();
                ComPort.CloseCom();
                ComPort.Com = new SerialPort(dead, 19200, Parity.Even, 7, StopBits.One);
                Assert.True(ComPort.OpenCom());
                Assert.Equal(1, ComPort.TestComPort());
            }
            finally
            {
                // The dead port is closed so the next PlcLink.Open finds Com closed and reopens
                // the real port.
                ComPort.CloseCom();
                socat.Kill();
                socat.WaitForExit();
            }
        }
    }
}
