using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TelmeRel.PLC;
using Xunit;

namespace TelmeRel.Tests
{
    /// <summary>
    /// PLC > 全画面监控 (monitor start/stop) and PLC > 软元件测试 (CellTest) against the controller
    /// stand-in, through the main window's and the device test's own handlers.
    /// </summary>
    public class LadderMonitorTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly MainForm main = new MainForm();
        private readonly CellTest test;

        public LadderMonitorTests()
        {
            PlcLink.Open();
            // Apply must follow the MainForm construction so the window shows the new project's
            // main program.
            Project.ProjectForm.Apply();
            test = new CellTest(main);
        }

        public void Dispose() { test.Dispose(); main.Dispose(); }

        private static object Get(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }


        /// <summary>Types a name (and a value) into the device test and clicks a button; returns the result column.</summary>
        private string Send(string button, string name, string value = null)
        {
            ((ComboBox)Get(test, value == null ? "位元件名" : "字元件名")).Text = name;
            if (value != null) ((TextBox)Get(test, "设置值")).Text = value;
            PlcForms.Click(test, button);
            ListView results = (ListView)Get(test, "执行结果ListView");
            // Each click adds a row; column 2 of the newest row holds the controller's answer.
            return results.Items[results.Items.Count - 1].SubItems[2].Text;
        }

        private static void WaitFor(Func<bool> done)
        {
            // Polls for up to 200 × 10 ms, about 2 s. The final assert turns a timeout into a
            // failure instead of a pass.
            for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(10);
            Assert.True(done());
        }

        /// <summary>Puts the networks of a listing on the main window's page.</summary>
        private ArrayList Show(string listing)
        {
            ArrayList nets = new ArrayList();
            // BeginConvert, DoConvert and EndConvert must run in this order; EndConvert fills
            // nets.
            Cmdlst2FD.BeginConvert();
            Cmdlst2FD.DoConvert(listing);
            Cmdlst2FD.EndConvert(nets);
            main.CurNetList.Clear();
            main.CurNetList.AddRange(nets);
            return nets;
        }

        [Fact]
        public void ForcedContactAndWrittenWordShowOnTheMonitoredLadder()
        {
            ProjectFileTests.Click(main, 1, 2);
            // A contact is placed so the undo below has an edit to take back.
            main.AddAndCell(4);
            PlcForms.Click(main, "buttonItem48_Click");   // an undone edit leaves redo on
            ArrayList nets = Show("LD X0\nOUT Y0\nLD M8000\nMOV K10 D0");
            BaseCell x0 = nets.Cast<Net>().SelectMany(n => n.CellList.Cast<BaseCell>()).First(c => c.CellName == "X0");
            FunCell mov = nets.Cast<Net>().SelectMany(n => n.CellList.OfType<FunCell>()).First();
            // X0 is forced off before monitoring starts, so the first state it shows is known to
            // be 1.
            Assert.Equal("成功", Send("强制Off按钮_Click", "X0"));

            PlcForms.Click(main, "buttonItem61_Click");
            Assert.True(MonitorAll.MonitorState);
            // MonState 1 is off and 2 is on, as the later waits show.
            WaitFor(() => x0.MonState == 1);
            Assert.Equal("成功", Send("强制On按钮_Click", "X0"));
            Assert.Equal("成功", Send("设置按钮_Click", "D0", "55"));
            WaitFor(() => x0.MonState == 2 && (string)mov.DstVList[0] == "55");
            // A constant source shows N instead of a read value.
            Assert.Equal("N", mov.SrcVList[0]);
            // While monitoring, start and redo are both disabled.
            Assert.False(((DevComponents.DotNetBar.ButtonItem)Get(main, "buttonItem61")).Enabled);
            Assert.False(((DevComponents.DotNetBar.ButtonItem)Get(main, "buttonItem49")).Enabled);

            PlcForms.Click(main, "buttonItem62_Click");
            Assert.Equal(1, main.CurModem);
            Assert.True(((DevComponents.DotNetBar.ButtonItem)Get(main, "buttonItem61")).Enabled);
            // Stopping keeps the last monitored state on the cell.
            Assert.Equal(1, x0.MonState);
        }

        [Fact]
        public void GroupedInputsAreWatchedFromTheirOctalStart()
        {
            FunCell mov = Show("LD M8000\nMOV K1X30 D1").Cast<Net>().SelectMany(n => n.CellList.OfType<FunCell>()).First();
            Assert.Equal("成功", Send("强制On按钮_Click", "X30"));

            // K1X30 is X30..X33, so X30 alone on reads as 1.
            PlcForms.Click(main, "buttonItem61_Click");
            // The finally block stops monitoring even on timeout, so later tests do not start with
            // it running.
            try { WaitFor(() => (string)mov.SrcVList[0] == "1"); }
            finally { PlcForms.Click(main, "buttonItem62_Click"); }
        }
    }
}
