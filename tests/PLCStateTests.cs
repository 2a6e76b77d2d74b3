using Xunit;

namespace TelmeRel.Tests
{
    public class PLCStateTests
    {
        [Fact]
        public void RunAndStopSwitchTheControllerAndTheShownState()
        {
            PlcLink.Open();
            using (PLCState form = new PLCState())
            {
                PlcForms.Click(form, "RunButton_Click");
                Assert.Equal("PLC状态: RUN", PlcForms.Text(form, "StateLabel"));
                Assert.True(ComPort.ReadPLCState());
                // ReadPLCState refreshes PLCState: 0 after RUN and 1 after STOP.
                Assert.Equal(0, ComPort.PLCState);
                PlcForms.Click(form, "StopButton_Click");
                Assert.Equal("PLC状态: STOP", PlcForms.Text(form, "StateLabel"));
                Assert.True(ComPort.ReadPLCState());
                Assert.Equal(1, ComPort.PLCState);
            }
        }
    }
}
