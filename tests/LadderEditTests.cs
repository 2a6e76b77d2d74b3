using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;

// Every MainForm test draws through libgdiplus, which crashes (SIGSEGV in pango) when two test
// classes draw at once, and they all share the static Project; so the classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelmeRel.Tests
{
    /// <summary>
    /// Ladder editing in a new project's main program, through the main window's own handlers
    /// (toolbar clicks, panel clicks, the cell name box), checked on the instruction list that
    /// Fd2Cmdlist makes of each network.
    /// </summary>
    public class LadderEditTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly MainForm main = new MainForm();

        /// <summary>
        /// Field initialisers run first, so the window exists before Apply makes the new project it
        /// shows.
        /// </summary>
        public LadderEditTests() { Project.ProjectForm.Apply(); }

        public void Dispose() { main.Dispose(); }

        private object Field(string name) { return typeof(MainForm).GetField(name, Any).GetValue(main); }

        private void Call(string handler, params object[] args) { typeof(MainForm).GetMethod(handler, Any).Invoke(main, args); }

        private void Do(string handler) { Call(handler, main, EventArgs.Empty); }

        /// <summary>A left click on the middle of the cell at (col, row).</summary>
        private void Click(int col, int row)
        {
            // Cells are 63 px apart from an origin of (12, 5), and the extra 30 hits the middle.
            // Cell (1, 2) is clicked at (42, 98).
            Call("PaintPanel_MouseClick", main.CurPanel, new MouseEventArgs(MouseButtons.Left, 1, 12 + 63 * (col - 1) + 30, 5 + 63 * (row - 1) + 30, 0));
        }

        /// <summary>Types text into the focused cell: a key opens the name box, Enter commits it.</summary>
        private void Type(string text)
        {
            // The Keys values for A–Z equal the upper-case character codes, so the first letter of
            // the name opens the name box.
            Call("MainForm_KeyUp", main, new KeyEventArgs((Keys)char.ToUpper(text[0])));
            TextBox box = (TextBox)Field("CurCTB");
            box.Text = text;
            Call("MCTextBox_KeyUp", box, new KeyEventArgs(Keys.Return));
        }

        private string Listing()
        {
            // Each network gets its own Fd2Cmdlist, and the listings are joined in network order.
            return string.Concat(main.CurNetList.Cast<Net>().Select(n => new Fd2Cmdlist().Net2Cmd(n)));
        }

        /// <summary>X0 -> OUT Y0 in the last network, which starts at row.</summary>
        private void Rung(int row, string contact, string coil)
        {
            // Column 12 is the output column; the network at row starts its cells on row + 1.
            Click(1, row + 1); Do("buttonItem2_Click"); Type(contact);
            Click(12, row + 1); Do("buttonItem64_Click"); Type(coil);
        }

        [Fact]
        public void SeriesContactsFollowTheFocusedCell()
        {
            Click(1, 2);
            // buttonItem70 places the STL step that heads the listing.
            Do("buttonItem70_Click"); Type("S0");
            foreach (string[] add in new[] { new[] { "buttonItem2_Click", "X0" }, new[] { "buttonItem15_Click", "X1" },
                new[] { "buttonItem28_Click", "X2" }, new[] { "buttonItem31_Click", "X3" } })
            {
                // In order: LD/AND, ANI, ANDP and ANDF, each added after the focused cell.
                Do(add[0]); Type(add[1]);
            }
            // buttonItem69 adds INV, and it lands before the coil.
            Do("buttonItem69_Click");
            Click(12, 2); Do("buttonItem64_Click"); Type("Y0");
            // Typed names are padded to three digits, e.g. X0 becomes X000.
            Assert.Equal("STL S000\nLD X000\nANI X001\nANDP X002\nANDF X003\nINV\nOUT Y000\n", Listing());
        }

        [Fact]
        public void ParallelContactsGoUnderTheFocusedCell()
        {
            Click(1, 2);
            Do("buttonItem2_Click"); Type("X0");
            // buttonItem55, 27, 29 and 59 add OR, ORI, ORP and ORF under the focused cell.
            Do("buttonItem55_Click"); Type("X1");
            Do("buttonItem27_Click"); Type("X2");
            Do("buttonItem29_Click"); Type("X3");
            Do("buttonItem59_Click"); Type("X4");
            // Clicking column 2 puts X5 in series after the whole parallel block.
            Click(2, 2); Do("buttonItem15_Click"); Type("X5");
            Click(12, 2); Do("buttonItem64_Click"); Type("Y0");
            Assert.Equal("LD X000\nOR X001\nORI X002\nORP X003\nORF X004\nANI X005\nOUT Y000\n", Listing());
        }

        [Fact]
        public void EachCoilKindIsAddedAfterTheFocusedOutput()
        {
            Rung(1, "X0", "Y0");
            // buttonItem71, 65, 66 and 67 add SET, RST, PLS and PLF after the focused output.
            Do("buttonItem71_Click"); Type("Y1");
            Do("buttonItem65_Click"); Type("Y2");
            Do("buttonItem66_Click"); Type("Y3");
            Do("buttonItem67_Click"); Type("Y4");
            Assert.Equal("LD X000\nOUT Y000\nSET Y001\nRST Y002\nPLS Y003\nPLF Y004\n", Listing());
        }

        [Fact]
        public void OutputBranchForksBeforeTheFocusedContact()
        {
            Rung(1, "X0", "Y0");
            Click(2, 2); Do("buttonItem2_Click"); Type("X1");
            // The branch forks before X1, giving MPS and MPP around the two outputs.
            Do("buttonItem57_Click");
            Click(12, 3); Do("buttonItem71_Click"); Type("Y1");
            Assert.Equal("LD X000\nMPS\nAND X001\nOUT Y000\nMPP\nSET Y001\n", Listing());
        }

        /// <summary>X3 sits in a parallel block nested in the first of three parallel rows, so no output can branch before it.</summary>
        [Fact]
        public void OutputBranchIsRefusedInsideANestedParallelBlock()
        {
            Click(1, 2); Do("buttonItem2_Click"); Type("X0");
            Do("buttonItem55_Click"); Type("X1");
            Do("buttonItem55_Click"); Type("X2");
            Click(1, 2); Do("buttonItem2_Click"); Type("X3");
            Do("buttonItem2_Click"); Type("X5");
            Click(2, 2); Do("buttonItem55_Click"); Type("X4");
            Click(12, 2); Do("buttonItem64_Click"); Type("Y0");
            Click(2, 2); Do("buttonItem57_Click");
            // The refused branch adds no cells, so the network keeps its 12.
            Assert.Equal(12, ((Net)main.CurNetList[0]).CellList.Count);
            Assert.Equal("LD X000\nLD X003\nOR X004\nANB\nAND X005\nOR X001\nOR X002\nOUT Y000\n", Listing());
        }

        [Fact]
        public void NetworksAreAppendedInsertedAndDeleted()
        {
            Rung(1, "X0", "Y0");
            // buttonItem58 appends a network; the second rung starts at row 3.
            Do("buttonItem58_Click");
            Rung(3, "M0", "Y1");
            Click(1, 2); Do("buttonItem68_Click");
            // After buttonItem68 inserts a network, the IDs are renumbered 1..3 with no gap.
            Assert.Equal(new[] { 1, 2, 3 }, main.CurNetList.Cast<Net>().Select(n => n.ID));
            Assert.Equal(3, ((Net)main.CurNetList[1]).Row);
            Click(3, 1); Do("buttonItem50_Click");
            // After buttonItem50 deletes a network, only the two rungs remain, in their order.
            Assert.Equal("LD X000\nOUT Y000\nLD M000\nOUT Y001\n", Listing());
        }

        [Fact]
        public void CutAndPasteMovesANetworkAndCopyPastesACell()
        {
            Rung(1, "X0", "Y0");
            Do("buttonItem58_Click");
            Rung(3, "M0", "Y1");
            // buttonItem51 cuts the M0 network, and buttonItem53 pastes it before the X0 network.
            Click(3, 3); Do("buttonItem51_Click");
            Click(3, 2); Do("buttonItem53_Click");
            Assert.Equal("LD M000\nOUT Y001\nLD X000\nOUT Y000\n", Listing());
            // A copied contact is pasted in series after the focused one.
            Click(1, 4); Do("buttonItem52_Click"); Do("buttonItem53_Click");
            Assert.Equal("LD M000\nOUT Y001\nLD X000\nAND X000\nOUT Y000\n", Listing());
        }

        [Fact]
        public void UndoAndRedoStepThroughEveryEditIncludingNames()
        {
            Rung(1, "X0", "Y0");
            // Naming is its own undo step, so an unnamed cell shows ??? before the cell itself
            // goes.
            string[] steps = { "LD X000\nOUT Y000\n", "LD X000\nOUT ???\n", "LD X000\n", "LD ???\n" };
            for (int i = 1; i < steps.Length; i++)
            {
                Do("buttonItem48_Click");
                Assert.Equal(steps[i], Listing());
            }
            // Redo walks back from the last undone state to the full rung.
            for (int i = steps.Length - 2; i >= 0; i--)
            {
                Do("buttonItem49_Click");
                Assert.Equal(steps[i], Listing());
            }
        }

        [Fact]
        public void TypedNameStoresItsCommentAndBadNamesBecomeUnknown()
        {
            Click(1, 2); Do("buttonItem2_Click");
            // Text after // becomes the device comment; a lower-case name is accepted and stored
            // upper-case.
            Type("x0//start button");
            Assert.Equal("X000", main.CurFcsCell.CellName);
            Assert.Equal("start button", Project.Read_Variable_Comments("X000"));
            // A refused name does not keep the old one; the cell becomes ???.
            Type("X8");
            Assert.Equal("???", main.CurFcsCell.CellName);
        }

        [Fact]
        public void NameCommittedByAClickIsOneUndoStep()
        {
            Click(1, 2); Do("buttonItem2_Click");
            Call("MainForm_KeyUp", main, new KeyEventArgs(Keys.X));
            ((TextBox)Field("CurCTB")).Text = "X1";
            // The click elsewhere commits the typed name without Enter.
            Click(5, 2);
            Do("buttonItem48_Click");
            Assert.Equal("LD ???\n", Listing());
            Do("buttonItem49_Click");
            Assert.Equal("LD X001\n", Listing());
        }

        [Fact]
        public void NoContactIsAddedPastColumnTen()
        {
            Click(1, 2);
            // Ten additions from column 1 fill columns 1..10.
            for (int i = 0; i < 10; i++) Do("buttonItem2_Click");
            BaseCell last = main.CurFcsCell;
            Net net = last.PrntNet;
            Assert.Equal(10, last.Col);
            // AddCascade answers 1 for the refused addition, and the network keeps its 12 cells.
            Assert.Equal(1, AOV.AddCascade(net, new BaseCell(4, last.Row, last.Col, net), last));
            Assert.Equal(12, net.CellList.Count);

            // Pasting a copied contact there is refused too: focus, undo history and copy stay.
            Do("buttonItem52_Click");
            // VacateLen is compared afterwards to prove the refused paste left no undo step.
            int undo = (int)Field("VacateLen");
            Assert.Single(ProjectFileTests.Answer(() => Do("buttonItem53_Click"), DialogResult.OK));
            Assert.Same(last, main.CurFcsCell);
            Assert.Equal(undo, (int)Field("VacateLen"));
            Assert.NotNull(Field("CurPstCell"));
        }

        [Fact]
        public void PasteIsOffOnAStlStepUntilSomethingIsCopied()
        {
            Click(1, 2); Do("buttonItem70_Click");
            Assert.False(((ButtonItem)Field("buttonItem53")).Enabled);
            Do("buttonItem52_Click");
            Assert.True(((ButtonItem)Field("buttonItem53")).Enabled);

            // A function block takes no paste and no coil, whatever is copied.
            main.ManagerTreeView.SelectedNode = main.ManagerTreeView.Nodes.Cast<TreeNode>()
                .SelectMany(n => n.Nodes.Cast<TreeNode>()).SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "MOV");
            Click(12, 2);
            Do("ManagerTreeView_DoubleClick");
            // The double-click places the MOV block as a cell of type 17.
            Assert.Equal(17, main.CurFcsCell.Type);
            Assert.False(((ButtonItem)Field("buttonItem53")).Enabled);
            Assert.False(((ButtonItem)Field("buttonItem64")).Enabled);
        }
    }
}
