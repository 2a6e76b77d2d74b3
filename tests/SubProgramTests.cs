using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TelmeRel.Tests.ProjectFileTests;

namespace TelmeRel.Tests
{
    /// <summary>Sub-programs and interrupt programs: add, rename, delete, switch.</summary>
    [Collection("MainForm")]
    public class SubProgramTests
    {
        /// <summary>OK on SubPgmForm as the tree menu opens it (funtype 0 add, 1 rename); returns its messages.</summary>
        internal static string[] Submit(MainForm main, PgmType type, int funtype, string label)
        {
            SubPgmForm form = new SubPgmForm(main, type, null, funtype);
            ((TextBox)form.Controls["PgmName"]).Text = label;
            // Message boxes are answered with OK. An empty result means the form raised no message
            // and took the label.
            return Answer(() => Call(form, "button1_Click", form, EventArgs.Empty), DialogResult.OK);
        }

        internal static void Add(MainForm main, PgmType type, string label)
        {
            Assert.Empty(Submit(main, type, 0, label));
        }

        static TreeNode Node(MainForm main, string name)
        {
            // Find searches the whole tree. Index 0 throws when no node has that name.
            return main.ManagerTreeView.Nodes.Find(name, true)[0];
        }

        static string[] Names()
        {
            return Project.PLCPgmList.Cast<PLCProgram>().Select(p => p.PgmName).ToArray();
        }

        [Fact]
        public void AddedProgramsGetTreeNodesAndTabsOfTheirOwn()
        {
            using (MainForm main = NewProject())
            {
                // A file dialog may leave another current directory behind.
                string dir = Environment.CurrentDirectory;
                Environment.CurrentDirectory = System.IO.Path.GetTempPath();
                // The label is typed lower case and must come out as P1.
                try { Add(main, PgmType.Sub, "p1"); }
                finally { Environment.CurrentDirectory = dir; }
                Add(main, PgmType.Int, "I001");
                Assert.Equal("SUB:P1", Node(main, "子程序").Nodes[0].Text);
                Assert.Equal("INT:I001", Node(main, "中断程序").Nodes[0].Text);
                Assert.Equal(new[] { "主程序", "SUB:P1", "INT:I001" }, Names());
                // The most recently added program's tab, the interrupt program, is the one
                // selected.
                Assert.Equal(2, main.TabsContainer.SelectedDockTab);
                ContactAndCoil(main, "X2", "Y2");

                // Double-click on the sub-program's node.
                main.ManagerTreeView.SelectedNode = Node(main, "子程序").Nodes[0];
                Call(main, "ManagerTreeView_DoubleClick", main, EventArgs.Empty);
                Assert.Same(Project.PLCPgmList[1], main.CurPgm);
                Assert.Equal(2, ((Net)main.CurNetList[0]).CellList.Count);
                // Each program keeps its own edit position. P1 was never edited and stays at -1,
                // while the interrupt program, which took the contact and coil, keeps 1.
                Assert.Equal(-1, main.CurPgm.EditCurPos);
                Assert.Equal(1, ((PLCProgram)Project.PLCPgmList[2]).EditCurPos);
            }
        }

        [Fact]
        public void RenameTakesAWellFormedNewNameOnly()
        {
            using (MainForm main = NewProject())
            {
                Add(main, PgmType.Sub, "P1");
                Add(main, PgmType.Sub, "P3");
                main.ManagerTreeView.SelectedNode = Node(main, "子程序").Nodes[0];
                // One rename must update the tree node, the tab text and PgmComment together.
                Assert.Empty(Submit(main, PgmType.Sub, 1, "P2"));
                Assert.Equal("SUB:P2", main.ManagerTreeView.SelectedNode.Text);
                Assert.Equal("SUB:P2", main.TabsContainer.Items[1].Text);
                Assert.Equal("P2", ((PLCProgram)Project.PLCPgmList[1]).PgmComment);

                // Each rejected name raises exactly one message.
                Assert.Equal(new[] { "程序重名！ 请重新修改" }, Submit(main, PgmType.Sub, 1, "P3"));
                Assert.Equal(new[] { "标号格式不正确，请重新输入" }, Submit(main, PgmType.Sub, 1, "Q9"));
                // P2 and P13 are accepted elsewhere in these tests, while P128 is rejected as out
                // of range.
                Assert.Equal(new[] { "标号超出范围，请重新输入" }, Submit(main, PgmType.Sub, 1, "P128"));
                // None of the three rejected renames changed the program list.
                Assert.Equal(new[] { "主程序", "SUB:P2", "SUB:P3" }, Names());

                // Editing the tree label of a sub-program that follows an interrupt program.
                Add(main, PgmType.Int, "I001");
                Add(main, PgmType.Sub, "P4");
                // Nodes[2] is P4, third under the sub-program node, but fifth in PLCPgmList
                // because I001 sits between. The rename has to find its entry by more than its
                // position under the node.
                Call(main, "ManagerTreeView_AfterLabelEdit", main, new NodeLabelEditEventArgs(Node(main, "子程序").Nodes[2], "SUB:P5"));
                Assert.Equal(new[] { "主程序", "SUB:P2", "SUB:P3", "INT:I001", "SUB:P5" }, Names());
                Assert.Equal("SUB:P5", main.TabsContainer.Items[4].Text);
            }
        }

        [Fact]
        public void DeleteRemovesNodeAndTabAndShowsTheMainProgram()
        {
            using (MainForm main = NewProject())
            {
                Add(main, PgmType.Sub, "P1");
                Add(main, PgmType.Int, "I001");    // its tab is the one shown
                main.ManagerTreeView.SelectedNode = Node(main, "子程序").Nodes[0];
                // The menu item's text picks the action, and OK answers the confirmation.
                Answer(() => Call(main, "contextmenu_Click", new MenuItem("删除子程序"), EventArgs.Empty), DialogResult.OK);
                Assert.Equal(new[] { "主程序", "INT:I001" }, Names());
                Assert.Empty(Node(main, "子程序").Nodes);
                Assert.Equal(new[] { "主程序", "INT:I001" }, main.TabsContainer.Items.Cast<DevComponents.DotNetBar.BaseItem>().Select(i => i.Text));
                // The main program is shown even though the interrupt program's tab was the one
                // shown before the delete.
                Assert.Equal(0, main.TabsContainer.SelectedDockTab);
                Assert.Same(Project.PLCPgmList[0], main.CurPgm);
                Assert.Equal(2, main.PDCList.Count);
            }
        }

        [Fact]
        public void InstructionListPutsSubProgramsAfterFend()
        {
            using (MainForm main = NewProject())
            {
                ContactAndCoil(main, "X0", "Y0");
                Add(main, PgmType.Sub, "P1");
                ContactAndCoil(main, "X1", "Y1");
                Assert.True(Project.GetCmdListStr());
                // The main program ends with FEND. Each sub-program opens with LB and closes with
                // SRET, and END comes last.
                Assert.Equal("LD X000\nOUT Y000\nFEND\nLB P1\nLD X001\nOUT Y001\nSRET\nEND\n", Project.CmdListStr);

                // Renaming by editing the tree label keeps P in the jump label.
                TreeNode node = Node(main, "子程序").Nodes[0];
                Call(main, "ManagerTreeView_AfterLabelEdit", main.ManagerTreeView, new NodeLabelEditEventArgs(node, "SUB:P13"));
                Assert.True(Project.GetCmdListStr());
                Assert.Contains("FEND\nLB P13\n", Project.CmdListStr);
            }
        }
    }
}
