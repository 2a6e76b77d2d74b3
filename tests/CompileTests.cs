using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TelmeRel.Tests
{
    /// <summary>调试 > 编译程序 and 代码生成; ladders are built with the toolbar handlers' own calls.</summary>
    public class CompileTests
    {
        static MainForm NewProject()
        {
            MainForm main = new MainForm();
            Project.ProjectForm.Apply();
            return main;
        }

        static Net AddNet(MainForm main)
        {
            PlcForms.Click(main, "buttonItem58_Click");
            // buttonItem58_Click appends the new network, so it is the last entry of CurNetList.
            return (Net)main.CurNetList[main.CurNetList.Count - 1];
        }

        // 串联开元件 (F2) at the start of the network's first row.
        static BaseCell Contact(MainForm main, Net net, int type, string name)
        {
            BaseCell at = null;
            AOV.GetCell(net, net.Row + 1, 1, ref at);
            main.CurFcsCell = at;
            main.AddAndCell(type);
            main.CurFcsCell.CellName = name;
            return main.CurFcsCell;
        }

        static void FocusOutput(MainForm main, Net net)
        {
            // The coil and block handlers act on the focused cell, so this focuses the last cell
            // of the net whose Type is above 10.
            main.CurFcsCell = net.CellList.Cast<BaseCell>().Last(c => c.Type > 10);
        }

        static BaseCell Coil(MainForm main, Net net, string handler, string name)
        {
            FocusOutput(main, net);
            PlcForms.Click(main, handler);
            main.CurFcsCell.CellName = name;
            return main.CurFcsCell;
        }

        // Double-click on the instruction tree, then the operands as FBForm would store them.
        static FunCell Block(MainForm main, Net net, string cmd, params string[] ops)
        {
            main.ManagerTreeView.SelectedNode = main.ManagerTreeView.Nodes.Cast<TreeNode>()
                .SelectMany(n => n.Nodes.Cast<TreeNode>()).SelectMany(n => n.Nodes.Cast<TreeNode>())
                .First(n => n.Text == cmd);
            FocusOutput(main, net);
            PlcForms.Click(main, "ManagerTreeView_DoubleClick");
            FunCell fun = (FunCell)main.CurFcsCell;
            for (int i = 0; i < ops.Length; i++)
                if (i < fun.SrcCount) fun.SrcList[i] = ops[i]; else fun.DstList[i - fun.SrcCount] = ops[i];
            return fun;
        }

        static void AddSub(MainForm main, string label)
        {
            // After this, CurNetList holds the networks of the new subprogram, which is why
            // callers read CurNetList[0] again.
            PlcForms.Click(new SubPgmForm(main, PgmType.Sub, label, 0), "button1_Click");
        }

        [Fact]
        public void CompileListsErrorAndChoosingItShowsItsProgramAndFocusesCell()
        {
            using (MainForm main = NewProject())
            {
                Net net = (Net)main.CurNetList[0];
                Contact(main, net, 4, "X000");
                // buttonItem64_Click places an OUT coil; type 4 in Contact gives LD and type 5
                // gives LDI, as the listing in the next test shows.
                Coil(main, net, "buttonItem64_Click", "Y000");
                AddSub(main, "P1");
                // The name "???" leaves the contact without a device type, which gives the one
                // compile error.
                BaseCell unnamed = Contact(main, (Net)main.CurNetList[0], 4, "???");
                Coil(main, (Net)main.CurNetList[0], "buttonItem64_Click", "Y001");
                // The main program is shown before compiling, so CurPgmPos being 1 afterwards
                // proves the double-click switched to the subprogram.
                main.TabsContainer.SelectedDockTab = 0;

                PlcForms.Click(main, "buttonItem72_Click");
                ListView list = (ListView)main.CF.Controls["ResultListView"];
                Assert.Equal(3, list.Items.Count);
                Assert.Equal("SUB:P1  Net1:行2列1  没有指明元件类型;", list.Items[1].SubItems[1].Text);
                list.Items[1].Selected = true;
                PlcForms.Click(main.CF, "ResultListView_DoubleClick");
                Assert.Equal(1, main.CurPgmPos);
                Assert.Same(unnamed, main.CurFcsCell);

                unnamed.CellName = "X001";
                PlcForms.Click(main, "buttonItem46_Click");
                // The result list is fetched again after the second compile instead of reusing the
                // earlier reference.
                list = (ListView)main.CF.Controls["ResultListView"];
                Assert.Equal("编译完成,共0个错误!", list.Items.Cast<ListViewItem>().Last().SubItems[1].Text);
                main.CF.Close();
            }
        }

        [Fact]
        public void CodeGenerationShowsInstructionListAndBuildsMachineCode()
        {
            using (MainForm main = NewProject())
            {
                Net net = (Net)main.CurNetList[0];
                Contact(main, net, 4, "X000");
                main.AddORCell(4);
                main.CurFcsCell.CellName = "X001";
                Coil(main, net, "buttonItem64_Click", "Y000");
                Block(main, net, "MOV", "K10", "D100");
                AddSub(main, "P1");
                net = (Net)main.CurNetList[0];
                Contact(main, net, 5, "X002");
                // buttonItem69_Click gives INV and buttonItem71_Click gives SET, as the expected
                // listing below shows.
                PlcForms.Click(main, "buttonItem69_Click");
                Coil(main, net, "buttonItem71_Click", "M000");

                PlcForms.Click(main, "buttonItem56_Click");
                Assert.Equal("LD X000\nOR X001\nOUT Y000\nMOV K10 D100\nFEND\nLB P1\nLDI X002\nINV\nSET M000\nSRET\nEND\n",
                    main.CL.Controls["richTextBox1"].Text);
                Assert.Equal("0024" + "0164" + "00C5" + "2800" + "0A800080" + "C8860086" + "1C00" + "01B0"
                    + "0234" + "FDFF" + "00D8" + "1400" + "0F00", Project.CmdHexStr);
                main.CL.Close();
            }
        }

        /// <summary>
        /// A listing with Windows line endings, indented and blank lines and the 16-bit constants
        /// K-5 and K-1 (two's complement words FFFB and FFFF) gives the same code as a plain one.
        /// </summary>
        [Fact]
        public void MachineCodeOfAWindowsListingWithNegativeConstants()
        {
            // Only the project that NewProject sets up is needed here, so the form is disposed at
            // once.
            NewProject().Dispose();
            string hex = null;
            // Answer returns the texts of the message boxes shown during the action; none may
            // appear for this listing.
            Assert.Empty(ProjectFileTests.Answer(() => hex = new Cmdlst2Hex("MOV K-5 D0\r\n  MOV K-1 D1\r\n \r\n\r\nEND\r\n").ToHexFormat()));
            Assert.Equal("2800" + "FB80FF80" + "00860086" + "2800" + "FF80FF80" + "02860086" + "0F00", hex);
        }

        /// <summary>An STL step on a device that is not S is refused with a message and gives no code.</summary>
        [Fact]
        public void StlOnAnotherDeviceGivesNoCode()
        {
            string hex = "";
            Assert.Equal(new[] { "STL 只能接受S操作数" }, ProjectFileTests.Answer(() => hex = new Cmdline2Hex("STL X0").ToHexFormat(), DialogResult.OK));
            // A refused line gives null, so the starting "" must be overwritten for this to pass.
            Assert.Null(hex);
        }

        [Fact]
        public void EachRuleReportsItsErrorAndCodeGenerationRefuses()
        {
            using (MainForm main = NewProject())
            {
                Net net = (Net)main.CurNetList[0];
                Contact(main, net, 4, "???");
                Coil(main, net, "buttonItem64_Click", "Y000");
                Coil(main, AddNet(main), "buttonItem64_Click", "Y001");
                net = AddNet(main);
                Contact(main, net, 4, "X000");
                // A MOV with no operands reports both its missing input and its missing output.
                Block(main, net, "MOV");
                AddNet(main);
                net = AddNet(main);
                Contact(main, net, 4, "X001");
                Block(main, net, "FOR", "K3");
                // Two NEXTs follow the FOR and a second FOR follows with no NEXT, so each pairing
                // rule reports once.
                Block(main, AddNet(main), "NEXT");
                Block(main, AddNet(main), "NEXT");
                Block(main, AddNet(main), "FOR", "K2");
                net = AddNet(main);
                Contact(main, net, 4, "X002");
                Block(main, net, "ROR", "K17", "D0");
                net = AddNet(main);
                Contact(main, net, 4, "X003");
                Block(main, net, "CALL", "P5");
                Block(main, AddNet(main), "LB", "P1");
                // The repeated label is reported at its second network, row 24.
                Block(main, AddNet(main), "LB", "P1");

                // False means code generation refuses while the error list is not empty.
                Assert.False(Project.GetCmdListStr());
                // Row is twice the network's number (the ROR network, the ninth, reports row 18)
                // and outputs are in column 12. The list is in the compiler's reporting order, not
                // row order: row 10 follows row 16, and row 20 follows row 24.
                Assert.Equal(new[] {
                    "2,1 没有指明元件类型;", "4,12 OUT元件不能直接输出;",
                    "6,12 MOV的输入参数不完整;", "6,12 MOV的输出参数不完整;", "8,12 输出类型不能为空;",
                    "10,12 FOR要放在一个单独的网络中;", "14,12 NEXT不能再FOR前面;", "16,12 FOR没有与之配对的NEXT;",
                    "10,12 FOR不能有前置元件;", "18,12 ROR指令的移位位数超过限定位数;",
                    "24,12 P1在多处指明;", "20,12 CALL找不到P5位置;" },
                    Compiler.WrongList.Cast<Error>().Select(e => e.ErrCell.Row + "," + e.ErrCell.Col + " " + e.ErrComment));
            }
        }
    }
}
