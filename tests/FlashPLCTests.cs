using System.Text;
using Xunit;

namespace TelmeRel.Tests
{
    public class FlashPLCTests
    {
        [Fact]
        public void WriteLeavesTheMachineCodeAndEndInProgramMemory()
        {
            PlcLink.Open();
            // The main program calls P1, so the written code must hold both programs.
            using (MainForm main = PlcForms.Project2("LD X000\nCALL P1\n", "LD X001\nOUT Y001\n"))
            using (FlashPLC flash = new FlashPLC())
            {
                PlcForms.Click(flash, "FlashButton_Click");
                Assert.Equal("写入成功!", PlcForms.Text(flash, "StateLabel"));
                string code = Project.CmdHexStr;
                // The hex listing must close with 0F00, the end that the test name refers to.
                Assert.EndsWith("0F00", code);
                // The read fills PLCPrgm from PgmPos, so it is reset to compare from the buffer
                // start.
                ComPort.PgmPos = 0;
                // Two hex characters make one byte, so a 100-character listing reads 50 bytes. The
                // address goes as four upper-case ASCII hex digits, e.g. 0x1A0 as "01A0".
                Assert.True(ComPort.ReadPgm(code.Length / 2, Encoding.ASCII.GetBytes(ComPort.pgmbeginaddr.ToString("X4"))));
                Assert.Equal(code, Encoding.ASCII.GetString(ComPort.PLCPrgm, 0, code.Length));
            }
        }
    }
}
