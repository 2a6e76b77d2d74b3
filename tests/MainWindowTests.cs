using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TelmeRel.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowFillsInstructionTreeFromPLCInfo()
        {
            using (MainForm main = new MainForm())
            {
                // The program-flow group is found under any top-level node, then the order of its
                // siblings is checked.
                TreeNode flow = main.ManagerTreeView.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
                    .First(n => n.Text == FunBlockType.PgmFlow);
                Assert.Equal(new[] { FunBlockType.PgmFlow, FunBlockType.MovCmp, FunBlockType.LogicCal,
                    FunBlockType.CyclicShift, FunBlockType.FloatCal, FunBlockType.SpCmd },
                    flow.Parent.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // MOV sits in the second group, the MovCmp one.
                Assert.Contains("MOV", flow.Parent.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }
    }
}
