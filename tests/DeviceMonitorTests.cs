using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using TelmeRel.PLC;
using Xunit;

namespace TelmeRel.Tests
{
    /// <summary>
    /// PLC > 元件监视 (the Monitor window): devices entered through AddMonitor, read from the
    /// controller stand-in by the window's own timer tick.
    /// </summary>
    public class DeviceMonitorTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly MainForm main = new MainForm();
        private readonly Monitor monitor = new Monitor();
        private readonly CellTest test;

        public DeviceMonitorTests()
        {
            PlcLink.Open();
            test = new CellTest(main);
        }

        public void Dispose() { test.Dispose(); monitor.Dispose(); main.Dispose(); }

        private static object Get(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }

        private static void Do(object o, string handler) { o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { o, EventArgs.Empty }); }

        /// <summary>What the window's 登陆 button opens: AddMonitor on its lists and view, then 登陆.</summary>
        private void Add(string name)
        {
            using (AddMonitor add = new AddMonitor((ArrayList)Get(monitor, "ByteCells"), (ArrayList)Get(monitor, "BitCells"), List))
            {
                ((TextBox)Get(add, "textBox1")).Text = name;
                Do(add, "button1_Click");
            }
        }

        private ListView List { get { return (ListView)Get(monitor, "listView1"); } }

        private string Cell(int row, int col) { return List.Items[row].SubItems[col].Text; }

        private void Test(string box, string name, string button)
        {
            ((ComboBox)Get(test, box)).Text = name;
            Do(test, button);
        }

        [Fact]
        public void WatchListShowsWordAndBitValues()
        {
            foreach (string name in new[] { "D0", "X0", "Y1", "T0" }) Add(name);
            ((TextBox)Get(test, "设置值")).Text = "123";
            Test("字元件名", "D0", "设置按钮_Click");
            Test("位元件名", "X0", "强制On按钮_Click");

            Do(monitor, "timer1_Tick");
            Assert.Equal(new[] { "D0000", "X0000", "Y0001", "T0000" }, new[] { Cell(0, 1), Cell(1, 1), Cell(2, 1), Cell(3, 1) });
            Assert.Equal("123", Cell(0, 3));
            Assert.Equal("ON", Cell(1, 2));
            Assert.Equal("OFF", Cell(2, 2));
            Assert.Equal(new[] { "0", "OFF", "OFF" }, new[] { Cell(3, 3), Cell(3, 4), Cell(3, 5) });
        }
    }
}
