using System;
using System.Collections;
using System.Linq;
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
        /// <summary>
        /// Private handlers and controls of the forms are reached by reflection, so instance
        /// members of any visibility are searched.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly MainForm main = new MainForm();
        private readonly Monitor monitor = new Monitor();
        private readonly CellTest test;

        public DeviceMonitorTests()
        {
            // The shared port and its receive pump must be up before CellTest exists. Open returns
            // early when the port is already open, so every test class can call it.
            PlcLink.Open();
            test = new CellTest(main);
        }

        /// <summary>
        /// Disposed in reverse order of creation: CellTest was built on main, so main goes last.
        /// </summary>
        public void Dispose() { test.Dispose(); monitor.Dispose(); main.Dispose(); }

        private static object Get(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }


        /// <summary>What the window's 登陆 button opens: AddMonitor on its lists and view, then 登陆.</summary>
        private void Add(string name)
        {
            // AddMonitor is handed the window's own lists and view, so whatever it accepts lands
            // in the watch list that timer1_Tick reads.
            using (AddMonitor add = new AddMonitor((ArrayList)Get(monitor, "ByteCells"), (ArrayList)Get(monitor, "BitCells"), List))
            {
                ((TextBox)Get(add, "textBox1")).Text = name;
                PlcForms.Click(add, "button1_Click");
            }
        }

        private ListView List { get { return (ListView)Get(monitor, "listView1"); } }

        private string Cell(int row, int col) { return List.Items[row].SubItems[col].Text; }

        /// <summary>Runs a handler that shows a message box, closes the box and returns its text.</summary>
        private static string Message(Action handler)
        {
            string text = null;
            // A WinForms timer ticks on the message loop that the modal box runs, so it can close
            // the box while handler() is still blocked in it. If no box appears, text stays null.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The box is found by its type name and its text is read from a private field.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box != null) { text = (string)Get(box, "msgbox_text"); box.Close(); }
                };
                timer.Start();
                handler();
            }
            return text;
        }

        private void Test(string box, string name, string button)
        {
            ((ComboBox)Get(test, box)).Text = name;
            PlcForms.Click(test, button);
        }

        [Fact]
        public void WatchListShowsWordAndBitValues()
        {
            // Rows follow the order of addition: a word, an input bit, an output bit and a timer.
            foreach (string name in new[] { "D0", "X0", "Y1", "T0" }) Add(name);
            ((TextBox)Get(test, "设置值")).Text = "123";
            Test("字元件名", "D0", "设置按钮_Click");
            Test("位元件名", "X0", "强制On按钮_Click");

            // Values appear only after a tick; adding a device shows its name but does not read
            // it.
            PlcForms.Click(monitor, "timer1_Tick");
            // Names are shown padded to four digits, e.g. D0 becomes D0000.
            Assert.Equal(new[] { "D0000", "X0000", "Y0001", "T0000" }, new[] { Cell(0, 1), Cell(1, 1), Cell(2, 1), Cell(3, 1) });
            Assert.Equal("123", Cell(0, 3));
            Assert.Equal("ON", Cell(1, 2));
            // Y1 was never forced, so it reads OFF.
            Assert.Equal("OFF", Cell(2, 2));
            // A timer row fills three value columns: the word, then two bits.
            Assert.Equal(new[] { "0", "OFF", "OFF" }, new[] { Cell(3, 3), Cell(3, 4), Cell(3, 5) });
        }

        [Fact]
        public void SpecialRelaysAndRegistersAreForcedWhereTheMonitorReadsThem()
        {
            Add("M8002");
            Add("D8000");
            Test("位元件名", "M8002", "强制On按钮_Click");
            ((TextBox)Get(test, "设置值")).Text = "7";
            Test("字元件名", "D8000", "设置按钮_Click");
            PlcForms.Click(monitor, "timer1_Tick");
            Assert.Equal("ON", Cell(0, 2));
            Assert.Equal("7", Cell(1, 3));
            Test("位元件名", "M8002", "强制Off按钮_Click");
            PlcForms.Click(monitor, "timer1_Tick");
            Assert.Equal("OFF", Cell(0, 2));
        }

        [Fact]
        public void BadDeviceNamesAndValuesGetTheFormsOwnMessage()
        {
            // An unknown letter is refused with the form's message and nothing reaches the list.
            Assert.Equal("软元件不正确!", Message(() => Add("Q5")));
            Assert.Empty(List.Items);
            Assert.Equal("请输入正确的位元件名", Message(() => Test("位元件名", "Q5", "强制On按钮_Click")));
            // A known letter past its range gets the same message as an unknown one.
            Assert.Equal("请输入正确的位元件名", Message(() => Test("位元件名", "X400", "强制On按钮_Click")));
            // D8000 is accepted in the other test; D8256 is refused.
            Assert.Equal("请输入正确的字元件名", Message(() => Test("字元件名", "D8256", "设置按钮_Click")));
            // 16位整数: a value that does not fit in 16 bits is refused like one that does not parse, and nothing is sent.
            foreach (string value in new[] { "-5", "65536" })
            {
                ((TextBox)Get(test, "设置值")).Text = value;
                Assert.Equal("请输入正确的设置值", Message(() => Test("字元件名", "D0", "设置按钮_Click")));
            }
            // An empty result list proves that no refused request was sent.
            Assert.Empty(((ListView)Get(test, "执行结果ListView")).Items);
        }
    }
}
