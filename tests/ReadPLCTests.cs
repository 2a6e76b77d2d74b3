using System.Collections;
using System.Linq;
using Xunit;

namespace TelmeRel.Tests
{
    public class ReadPLCTests
    {
        /// <summary>
        /// A project written to the controller (PLC写入) comes back into a new empty project
        /// (程序读取) as the same programs with the same machine code; the listing keeps ROR's
        /// destination first, the outputs, the applied instruction and the contact that branch
        /// from the end of an OR block, and a negative 16-bit constant.
        /// </summary>
        [Fact]
        public void ReadBringsBackTheWrittenProject()
        {
            PlcLink.Open();
            string written;
            using (MainForm a = PlcForms.Project2("LD X000\nCALL P1\nLD M8000\nROR D0 K4\nLD X0\nOR X1\nOUT Y0\nOUT Y3\nMOV K-5 D0\nSET Y1\nAND X2\nOUT Y2\n", "LD X001\nOUT Y001\n"))
            using (FlashPLC flash = new FlashPLC())
            {
                PlcForms.Click(flash, "FlashButton_Click");
                Assert.Equal("写入成功!", PlcForms.Text(flash, "StateLabel"));
                written = Project.CmdHexStr;
            }
            using (MainForm b = new MainForm())
            using (ReadPLC read = new ReadPLC())
            {
                Project.ProjectForm.Apply();
                PlcForms.Click(read, "ReadButton_Click");
                Assert.Equal("读取成功!", PlcForms.Text(read, "StateLabel"));
                Assert.Equal(new[] { PgmType.Main, PgmType.Sub }, Project.PLCPgmList.Cast<PLCProgram>().Select(p => p.Type).ToArray());
                Assert.True(Project.GetCmdHexStr());
                Assert.Contains("ROR D000 K4\nLD X000\nOR X001\nOUT Y000\nOUT Y003\nMOV K-5 D000\nSET Y001\nAND X002\nOUT Y002\nFEND\n", Project.CmdListStr);
                Assert.Equal(written, Project.CmdHexStr);
            }
        }

        /// <summary>A program read with no END after its last sub-program still comes in whole.</summary>
        [Fact]
        public void ProgramEndingWithItsLastSubProgramIsRead()
        {
            byte[] buffer = ComPort.PLCPrgm;
            try
            {
                ComPort.PLCPrgm = System.Text.Encoding.ASCII.GetBytes(new Cmdlst2Hex("LD X000\nOUT Y000\nFEND\nLB P1\nLD X001\nOUT Y001\nSRET\n").ToHexFormat());
                using (MainForm main = new MainForm())
                {
                    Project.ProjectForm.Apply();
                    main.ResetFd();
                    Assert.Equal(new[] { PgmType.Main, PgmType.Sub }, Project.PLCPgmList.Cast<PLCProgram>().Select(p => p.Type).ToArray());
                }
            }
            finally { ComPort.PLCPrgm = buffer; }
        }

        /// <summary>ANB of two single contacts, as read from the controller, puts them in series.</summary>
        [Fact]
        public void AnbOfTwoContactsJoinsThemInSeries()
        {
            ArrayList nets = new ArrayList();
            Cmdlst2FD.BeginConvert();
            Cmdlst2FD.DoConvert("LD X000\nLD X001\nANB\nOUT Y000\n");
            Cmdlst2FD.EndConvert(nets);
            Assert.Contains("X001", ((Net)nets[0]).CellList.Cast<BaseCell>().Select(c => c.CellName));
            Assert.Equal("LD X000\nAND X001\nOUT Y000\n", new Fd2Cmdlist().Net2Cmd((Net)nets[0]));
        }

        /// <summary>Reading into the open project replaces its sub-program pages with the ones read.</summary>
        [Fact]
        public void ReadIntoAProjectWithASubProgramReplacesItsPages()
        {
            PlcLink.Open();
            using (MainForm a = PlcForms.Project2("LD X000\nCALL P1\n", "LD X001\nOUT Y001\n"))
            using (FlashPLC flash = new FlashPLC())
            using (ReadPLC read = new ReadPLC())
            {
                PlcForms.Click(flash, "FlashButton_Click");
                a.TabsContainer.SelectedDockTab = 1;
                PlcForms.Click(read, "ReadButton_Click");
                Assert.Equal(Project.PLCPgmList.Count, a.TabsContainer.Items.Count);
                a.TabsContainer.SelectedDockTab = 1;
                Assert.Same(Project.PLCPgmList[1], a.CurPgm);
            }
        }
    }
}
