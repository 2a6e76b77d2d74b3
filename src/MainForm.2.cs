/*
 * Sets the Enabled state of the form's toolbar button items and its Copy, Paste, Cut, Delete and
 * Insert menu items from the CurModem value, the focused cell CurFcsCell and its Type, and the
 * CurPstCell field. When CurModem is 1, the state also depends on the VacateLen and RedoLen
 * counters. SetIconButton reads these fields only when it runs and holds no state of its own. It
 * therefore has to be called again after any of them change, or the controls keep showing the
 * previous state. When CurModem is 2, every control it touches is disabled.
 */
namespace TelmeRel
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The CurModem == 1 path picks exactly one branch from CurFcsCell, in this order: null,
        /// Type 0, 11, 1, the range Type &gt;= 12 except 17, then 3, 8, 9, 17, and finally any
        /// other Type. Every branch assigns the same 31 controls, so no control keeps a stale value
        /// from an earlier call. A control added to one branch must be assigned in all of them, or
        /// it will keep whatever state the previous selection left it in.
        /// </summary>
        public void SetIconButton()
        {
            // CurModem is compared only with 1 and 2. Any other value falls through both tests,
            // and the method returns without changing any Enabled or Visible property.
            if (CurModem == 1)
            {
                if (CurFcsCell == null)
                {
                    // The null test comes first so that none of the later branches reads Type from
                    // a null reference. In this case all 31 cell-dependent controls are disabled.
                    // Only the undo/redo pairs below can still be enabled.
                    this.buttonItem2.Enabled = false;
                    this.buttonItem55.Enabled = false;
                    this.buttonItem15.Enabled = false;
                    this.buttonItem27.Enabled = false;
                    this.buttonItem28.Enabled = false;
                    this.buttonItem29.Enabled = false;
                    this.buttonItem31.Enabled = false;
                    this.buttonItem59.Enabled = false;
                    this.buttonItem69.Enabled = false;
                    this.buttonItem70.Enabled = false;
                    this.buttonItem64.Enabled = false;
                    this.buttonItem65.Enabled = false;
                    this.buttonItem66.Enabled = false;
                    this.buttonItem67.Enabled = false;
                    this.buttonItem71.Enabled = false;
                    this.buttonItem57.Enabled = false;
                    this.buttonItem50.Enabled = false;
                    this.buttonItem51.Enabled = false;
                    this.buttonItem52.Enabled = false;
                    this.buttonItem53.Enabled = false;
                    this.buttonItem58.Enabled = false;
                    this.buttonItem68.Enabled = false;
                    this.buttonItem23.Enabled = false;
                    this.buttonItem24.Enabled = false;
                    this.buttonItem25.Enabled = false;
                    this.buttonItem26.Enabled = false;
                    this.CopyStripMenuItem.Enabled = false;
                    this.PasteStripMenuItem.Enabled = false;
                    this.CutStripMenuItem.Enabled = false;
                    this.DeleteMenuItem.Enabled = false;
                    this.InsertStripMenuItem.Enabled = false;
                }
                else if (this.CurFcsCell.Type == 0)
                {
                    // Type 0 matches the null case except for one control: buttonItem58 is enabled
                    // here. That makes buttonItem58 the only control this path enables when the
                    // focused cell is Type 0.
                    this.buttonItem2.Enabled = false;
                    this.buttonItem55.Enabled = false;
                    this.buttonItem15.Enabled = false;
                    this.buttonItem27.Enabled = false;
                    this.buttonItem28.Enabled = false;
                    this.buttonItem29.Enabled = false;
                    this.buttonItem31.Enabled = false;
                    this.buttonItem59.Enabled = false;
                    this.buttonItem69.Enabled = false;
                    this.buttonItem70.Enabled = false;
                    this.buttonItem64.Enabled = false;
                    this.buttonItem65.Enabled = false;
                    this.buttonItem66.Enabled = false;
                    this.buttonItem67.Enabled = false;
                    this.buttonItem71.Enabled = false;
                    this.buttonItem57.Enabled = false;
                    this.buttonItem50.Enabled = false;
                    this.buttonItem51.Enabled = false;
                    this.buttonItem52.Enabled = false;
                    this.buttonItem53.Enabled = false;
                    this.buttonItem58.Enabled = true;
                    this.buttonItem68.Enabled = false;
                    this.buttonItem23.Enabled = false;
                    this.buttonItem24.Enabled = false;
                    this.buttonItem25.Enabled = false;
                    this.buttonItem26.Enabled = false;
                    this.CopyStripMenuItem.Enabled = false;
                    this.PasteStripMenuItem.Enabled = false;
                    this.CutStripMenuItem.Enabled = false;
                    this.DeleteMenuItem.Enabled = false;
                    this.InsertStripMenuItem.Enabled = false;
                }
                else if (this.CurFcsCell.Type == 11)
                {
                    // Type 11 is tested before the Type >= 12 range, but 11 would not match that
                    // range anyway. Unlike the range branch, it keeps buttonItem51, 52, 23 and 25
                    // disabled, along with Copy and Cut. Its paste-related controls need a
                    // CurPstCell whose Type is at least 12. For example, a CurPstCell of Type 3
                    // leaves them disabled here, but the Type 1 branch would enable them.
                    this.buttonItem2.Enabled = false;
                    this.buttonItem55.Enabled = false;
                    this.buttonItem15.Enabled = false;
                    this.buttonItem27.Enabled = false;
                    this.buttonItem28.Enabled = false;
                    this.buttonItem29.Enabled = false;
                    this.buttonItem31.Enabled = false;
                    this.buttonItem59.Enabled = false;
                    this.buttonItem69.Enabled = false;
                    this.buttonItem70.Enabled = false;
                    this.buttonItem64.Enabled = true;
                    this.buttonItem65.Enabled = true;
                    this.buttonItem66.Enabled = true;
                    this.buttonItem67.Enabled = true;
                    this.buttonItem71.Enabled = true;
                    this.buttonItem57.Enabled = false;
                    this.buttonItem50.Enabled = true;
                    this.buttonItem51.Enabled = false;
                    this.buttonItem52.Enabled = false;
                    // The same CurPstCell test is repeated for buttonItem53, buttonItem24 and
                    // PasteStripMenuItem. The three conditions have to be edited together, or
                    // these controls will disagree about whether pasting is possible.
                    if (CurPstCell != null && CurPstCell.Type >= 12)
                        this.buttonItem53.Enabled = true;
                    else
                        this.buttonItem53.Enabled = false;
                    this.buttonItem58.Enabled = true;
                    this.buttonItem68.Enabled = true;
                    this.buttonItem23.Enabled = false;
                    if (CurPstCell != null && CurPstCell.Type >= 12)
                        this.buttonItem24.Enabled = true;
                    else
                        this.buttonItem24.Enabled = false;
                    this.buttonItem25.Enabled = false;
                    this.buttonItem26.Enabled = true;
                    this.CopyStripMenuItem.Enabled = false;
                    if (CurPstCell != null && CurPstCell.Type >= 12)
                        this.PasteStripMenuItem.Enabled = true;
                    else
                        this.PasteStripMenuItem.Enabled = false;
                    this.CutStripMenuItem.Enabled = false;
                    this.DeleteMenuItem.Enabled = true;
                    this.InsertStripMenuItem.Enabled = true;
                }
                else if (this.CurFcsCell.Type == 1)
                {
                    // Type 1 enables buttonItem2, 15, 28, 31 and 57 and keeps the 64 to 67 and 71
                    // group disabled. Delete, Copy and Cut stay disabled, while Insert is enabled.
                    // buttonItem69 and buttonItem70 are the only controls in this path whose state
                    // depends on the cell's neighbours or position.
                    this.buttonItem2.Enabled = true;
                    this.buttonItem55.Enabled = false;
                    this.buttonItem15.Enabled = true;
                    this.buttonItem27.Enabled = false;
                    this.buttonItem28.Enabled = true;
                    this.buttonItem29.Enabled = false;
                    this.buttonItem31.Enabled = true;
                    this.buttonItem59.Enabled = false;
                    // Count is checked first so that reading index 0 stays in range. An empty
                    // PreNodeList disables buttonItem69.
                    if (this.CurFcsCell.PreNodeList.Count == 0)
                        this.buttonItem69.Enabled = false;
                    else
                    {
                        // Only the first element of PreNodeList is inspected; any later entries
                        // have no effect. The explicit cast throws InvalidCastException if that
                        // element is not a BaseCell. buttonItem69 is disabled when this first cell
                        // has Type 8 and enabled for any other Type.
                        BaseCell cell = (BaseCell)this.CurFcsCell.PreNodeList[0];
                        if (cell.Type == 8)
                            this.buttonItem69.Enabled = false;
                        else
                            this.buttonItem69.Enabled = true;
                    }
                    // PrntNet is dereferenced only in this branch, so a Type 1 cell must have one.
                    // For example, if PrntNet.Row is 4, a cell at Col 1, Row 5 enables
                    // buttonItem70. A cell at Col 1, Row 6, or at Col 2, Row 5, disables it.
                    if (this.CurFcsCell.Col == 1 && this.CurFcsCell.Row == this.CurFcsCell.PrntNet.Row + 1)
                        this.buttonItem70.Enabled = true;
                    else
                        this.buttonItem70.Enabled = false;
                    this.buttonItem64.Enabled = false;
                    this.buttonItem65.Enabled = false;
                    this.buttonItem66.Enabled = false;
                    this.buttonItem67.Enabled = false;
                    this.buttonItem71.Enabled = false;
                    this.buttonItem57.Enabled = true;
                    this.buttonItem50.Enabled = false;
                    this.buttonItem51.Enabled = false;
                    this.buttonItem52.Enabled = false;
                    // In this branch any non-null CurPstCell is enough, whatever its Type. The
                    // Type 11 branch is the only one that also requires the pasted cell's Type to
                    // be at least 12.
                    if (CurPstCell != null)
                        this.buttonItem53.Enabled = true;
                    else
                        this.buttonItem53.Enabled = false;
                    this.buttonItem58.Enabled = true;
                    this.buttonItem68.Enabled = true;
                    this.buttonItem23.Enabled = false;
                    if (CurPstCell != null)
                        this.buttonItem24.Enabled = true;
                    else
                        this.buttonItem24.Enabled = false;
                    this.buttonItem25.Enabled = false;
                    this.buttonItem26.Enabled = false;
                    this.CopyStripMenuItem.Enabled = false;
                    if (CurPstCell != null)
                        this.PasteStripMenuItem.Enabled = true;
                    else
                        this.PasteStripMenuItem.Enabled = false;
                    this.CutStripMenuItem.Enabled = false;
                    this.DeleteMenuItem.Enabled = false;
                    this.InsertStripMenuItem.Enabled = true;
                }
                else if (this.CurFcsCell.Type >= 12 && this.CurFcsCell.Type != 17)
                {
                    // The range covers Types 12 to 16 and 18 upward. Type 17 is excluded so that
                    // it reaches its own branch further down. This branch enables the 64 to 67 and
                    // 71 group together with Copy, Cut, Delete and Insert. The three paste-related
                    // controls need only a non-null CurPstCell.
                    this.buttonItem2.Enabled = false;
                    this.buttonItem55.Enabled = false;
                    this.buttonItem15.Enabled = false;
                    this.buttonItem27.Enabled = false;
                    this.buttonItem28.Enabled = false;
                    this.buttonItem29.Enabled = false;
                    this.buttonItem31.Enabled = false;
                    this.buttonItem59.Enabled = false;
                    this.buttonItem69.Enabled = false;
                    this.buttonItem70.Enabled = false;
                    this.buttonItem64.Enabled = true;
                    this.buttonItem65.Enabled = true;
                    this.buttonItem66.Enabled = true;
                    this.buttonItem67.Enabled = true;
                    this.buttonItem71.Enabled = true;
                    this.buttonItem57.Enabled = false;
                    this.buttonItem50.Enabled = true;
                    this.buttonItem51.Enabled = true;
                    this.buttonItem52.Enabled = true;
                    if (CurPstCell != null)
                        this.buttonItem53.Enabled = true;
                    else
                        this.buttonItem53.Enabled = false;
                    this.buttonItem58.Enabled = true;
                    this.buttonItem68.Enabled = true;
                    this.buttonItem23.Enabled = true;
                    if (CurPstCell != null)
                        this.buttonItem24.Enabled = true;
                    else
                        this.buttonItem24.Enabled = false;
                    this.buttonItem25.Enabled = true;
                    this.buttonItem26.Enabled = true;
                    this.CopyStripMenuItem.Enabled = true;
                    if (CurPstCell != null)
                        this.PasteStripMenuItem.Enabled = true;
                    else
                        this.PasteStripMenuItem.Enabled = false;
                    this.CutStripMenuItem.Enabled = true;
                    this.DeleteMenuItem.Enabled = true;
                    this.InsertStripMenuItem.Enabled = true;
                }
                else if (this.CurFcsCell.Type == 3)
                {
                    // Type 3 never enables the paste-related controls, whatever CurPstCell holds.
                    // buttonItem53, buttonItem24 and PasteStripMenuItem are fixed to false. Copy,
                    // Cut, Delete and Insert are enabled.
                    this.buttonItem2.Enabled = false;
                    this.buttonItem55.Enabled = false;
                    this.buttonItem15.Enabled = false;
                    this.buttonItem27.Enabled = false;
                    this.buttonItem28.Enabled = false;
                    this.buttonItem29.Enabled = false;
                    this.buttonItem31.Enabled = false;
                    this.buttonItem59.Enabled = false;
                    this.buttonItem69.Enabled = false;
                    this.buttonItem70.Enabled = false;
                    this.buttonItem64.Enabled = false;
                    this.buttonItem65.Enabled = false;
                    this.buttonItem66.Enabled = false;
                    this.buttonItem67.Enabled = false;
                    this.buttonItem71.Enabled = false;
                    this.buttonItem57.Enabled = false;
                    this.buttonItem50.Enabled = true;
                    this.buttonItem51.Enabled = true;
                    this.buttonItem52.Enabled = true;
                    this.buttonItem53.Enabled = false;
                    this.buttonItem58.Enabled = true;
                    this.buttonItem68.Enabled = true;
                    this.buttonItem23.Enabled = true;
                    this.buttonItem24.Enabled = false;
                    this.buttonItem25.Enabled = true;
                    this.buttonItem26.Enabled = true;
                    this.CopyStripMenuItem.Enabled = true;
                    this.PasteStripMenuItem.Enabled = false;
                    this.CutStripMenuItem.Enabled = true;
                    this.DeleteMenuItem.Enabled = true;
                    this.InsertStripMenuItem.Enabled = true;
                }
                else if (this.CurFcsCell.Type == 8)
                {
                    // Type 8 enables the same set as Type 9 except buttonItem57, which stays
                    // disabled here. It also leaves the 64 to 67 and 71 group disabled.
                    this.buttonItem2.Enabled = true;
                    this.buttonItem55.Enabled = false;
                    this.buttonItem15.Enabled = true;
                    this.buttonItem27.Enabled = false;
                    this.buttonItem28.Enabled = true;
                    this.buttonItem29.Enabled = false;
                    this.buttonItem31.Enabled = true;
                    this.buttonItem59.Enabled = false;
                    this.buttonItem69.Enabled = true;
                    this.buttonItem70.Enabled = false;
                    this.buttonItem64.Enabled = false;
                    this.buttonItem65.Enabled = false;
                    this.buttonItem66.Enabled = false;
                    this.buttonItem67.Enabled = false;
                    this.buttonItem71.Enabled = false;
                    this.buttonItem57.Enabled = false;
                    this.buttonItem50.Enabled = true;
                    this.buttonItem51.Enabled = true;
                    this.buttonItem52.Enabled = true;
                    // This expression form gives the same result as the if/else pairs in the other
                    // branches. A non-null CurPstCell enables the control, and null disables it.
                    this.buttonItem53.Enabled = CurPstCell != null;
                    this.buttonItem58.Enabled = true;
                    this.buttonItem68.Enabled = true;
                    this.buttonItem23.Enabled = true;
                    this.buttonItem24.Enabled = CurPstCell != null;
                    this.buttonItem25.Enabled = true;
                    this.buttonItem26.Enabled = true;
                    this.CopyStripMenuItem.Enabled = true;
                    this.PasteStripMenuItem.Enabled = CurPstCell != null;
                    this.CutStripMenuItem.Enabled = true;
                    this.DeleteMenuItem.Enabled = true;
                    this.InsertStripMenuItem.Enabled = true;
                }
                else if (this.CurFcsCell.Type == 9)
                {
                    // Type 9 enables buttonItem69 without looking at PreNodeList, unlike the Type
                    // 1 branch. The three paste-related controls follow only whether CurPstCell is
                    // null.
                    this.buttonItem2.Enabled = true;
                    this.buttonItem55.Enabled = false;
                    this.buttonItem15.Enabled = true;
                    this.buttonItem27.Enabled = false;
                    this.buttonItem28.Enabled = true;
                    this.buttonItem29.Enabled = false;
                    this.buttonItem31.Enabled = true;
                    this.buttonItem59.Enabled = false;
                    this.buttonItem69.Enabled = true;
                    this.buttonItem70.Enabled = false;
                    this.buttonItem64.Enabled = false;
                    this.buttonItem65.Enabled = false;
                    this.buttonItem66.Enabled = false;
                    this.buttonItem67.Enabled = false;
                    this.buttonItem71.Enabled = false;
                    this.buttonItem57.Enabled = true;
                    this.buttonItem50.Enabled = true;
                    this.buttonItem51.Enabled = true;
                    this.buttonItem52.Enabled = true;
                    if (CurPstCell != null)
                        this.buttonItem53.Enabled = true;
                    else
                        this.buttonItem53.Enabled = false;
                    this.buttonItem58.Enabled = true;
                    this.buttonItem68.Enabled = true;
                    this.buttonItem23.Enabled = true;
                    if (CurPstCell != null)
                        this.buttonItem24.Enabled = true;
                    else
                        this.buttonItem24.Enabled = false;
                    this.buttonItem25.Enabled = true;
                    this.buttonItem26.Enabled = true;
                    this.CopyStripMenuItem.Enabled = true;
                    if (CurPstCell != null)
                        this.PasteStripMenuItem.Enabled = true;
                    else
                        this.PasteStripMenuItem.Enabled = false;
                    this.CutStripMenuItem.Enabled = true;
                    this.DeleteMenuItem.Enabled = true;
                    this.InsertStripMenuItem.Enabled = true;
                }
                else if (this.CurFcsCell.Type == 17)
                {
                    // The Type 17 settings are identical to the Type 3 branch, including the fixed
                    // false values for the paste-related controls. This branch can only be reached
                    // because the range test above excludes 17.
                    this.buttonItem2.Enabled = false;
                    this.buttonItem55.Enabled = false;
                    this.buttonItem15.Enabled = false;
                    this.buttonItem27.Enabled = false;
                    this.buttonItem28.Enabled = false;
                    this.buttonItem29.Enabled = false;
                    this.buttonItem31.Enabled = false;
                    this.buttonItem59.Enabled = false;
                    this.buttonItem69.Enabled = false;
                    this.buttonItem70.Enabled = false;
                    this.buttonItem64.Enabled = false;
                    this.buttonItem65.Enabled = false;
                    this.buttonItem66.Enabled = false;
                    this.buttonItem67.Enabled = false;
                    this.buttonItem71.Enabled = false;
                    this.buttonItem57.Enabled = false;
                    this.buttonItem50.Enabled = true;
                    this.buttonItem51.Enabled = true;
                    this.buttonItem52.Enabled = true;
                    this.buttonItem53.Enabled = false;
                    this.buttonItem58.Enabled = true;
                    this.buttonItem68.Enabled = true;
                    this.buttonItem23.Enabled = true;
                    this.buttonItem24.Enabled = false;
                    this.buttonItem25.Enabled = true;
                    this.buttonItem26.Enabled = true;
                    this.CopyStripMenuItem.Enabled = true;
                    this.PasteStripMenuItem.Enabled = false;
                    this.CutStripMenuItem.Enabled = true;
                    this.DeleteMenuItem.Enabled = true;
                    this.InsertStripMenuItem.Enabled = true;
                }
                else
                {
                    // This branch catches every Type not matched above, such as 2, 4 to 7, 10, and
                    // negative values. It is the only branch that enables buttonItem55, 27, 29 and
                    // 59. The 64 to 67 and 71 group and buttonItem70 stay disabled.
                    this.buttonItem2.Enabled = true;
                    this.buttonItem55.Enabled = true;
                    this.buttonItem15.Enabled = true;
                    this.buttonItem27.Enabled = true;
                    this.buttonItem28.Enabled = true;
                    this.buttonItem29.Enabled = true;
                    this.buttonItem31.Enabled = true;
                    this.buttonItem59.Enabled = true;
                    this.buttonItem64.Enabled = false;
                    this.buttonItem65.Enabled = false;
                    this.buttonItem66.Enabled = false;
                    this.buttonItem67.Enabled = false;
                    this.buttonItem71.Enabled = false;
                    this.buttonItem69.Enabled = true;
                    this.buttonItem70.Enabled = false;
                    this.buttonItem57.Enabled = true;
                    this.buttonItem50.Enabled = true;
                    this.buttonItem51.Enabled = true;
                    this.buttonItem52.Enabled = true;
                    if (CurPstCell != null)
                        this.buttonItem53.Enabled = true;
                    else
                        this.buttonItem53.Enabled = false;
                    this.buttonItem58.Enabled = true;
                    this.buttonItem68.Enabled = true;
                    this.buttonItem23.Enabled = true;
                    if (CurPstCell != null)
                        this.buttonItem24.Enabled = true;
                    else
                        this.buttonItem24.Enabled = false;
                    this.buttonItem25.Enabled = true;
                    this.buttonItem26.Enabled = true;
                    this.CopyStripMenuItem.Enabled = true;
                    if (CurPstCell != null)
                        this.PasteStripMenuItem.Enabled = true;
                    else
                        this.PasteStripMenuItem.Enabled = false;
                    this.CutStripMenuItem.Enabled = true;
                    this.DeleteMenuItem.Enabled = true;
                    this.InsertStripMenuItem.Enabled = true;
                }
                // This runs after whichever cell branch was taken, including the null case. Only a
                // value of exactly 0 disables buttonItem48 and buttonItem21. Any other value,
                // including a negative one, enables both.
                if (VacateLen == 0)
                {
                    this.buttonItem48.Enabled = false;
                    this.buttonItem21.Enabled = false;
                }
                else
                {
                    this.buttonItem48.Enabled = true;
                    this.buttonItem21.Enabled = true;
                }
                // buttonItem49 and buttonItem22 follow RedoLen in the same way: disabled at 0, and
                // enabled for any other value.
                if (RedoLen == 0)
                {
                    this.buttonItem49.Enabled = false;
                    this.buttonItem22.Enabled = false;
                }
                else
                {
                    this.buttonItem49.Enabled = true;
                    this.buttonItem22.Enabled = true;
                }
                // Both text boxes are hidden on every call with CurModem == 1, whatever the
                // focused cell. The CurModem == 2 path does not touch Visible, so these boxes keep
                // whatever visibility they had.
                this.MNTextBox.Visible = false;
                this.MCTextBox.Visible = false;
            }
            else if (CurModem == 2)
            {
                // This path reads neither CurFcsCell nor CurPstCell, so a null focused cell cannot
                // cause an error here. Every control the method manages is disabled.
                this.buttonItem2.Enabled = false;
                this.buttonItem55.Enabled = false;
                this.buttonItem15.Enabled = false;
                this.buttonItem27.Enabled = false;
                this.buttonItem28.Enabled = false;
                this.buttonItem29.Enabled = false;
                this.buttonItem31.Enabled = false;
                this.buttonItem59.Enabled = false;
                this.buttonItem64.Enabled = false;
                this.buttonItem65.Enabled = false;
                this.buttonItem66.Enabled = false;
                this.buttonItem67.Enabled = false;
                this.buttonItem71.Enabled = false;
                this.buttonItem69.Enabled = false;
                this.buttonItem70.Enabled = false;
                this.buttonItem57.Enabled = false;
                this.buttonItem50.Enabled = false;
                this.buttonItem51.Enabled = false;
                this.buttonItem52.Enabled = false;
                this.buttonItem53.Enabled = false;
                this.buttonItem58.Enabled = false;
                this.buttonItem68.Enabled = false;
                this.buttonItem23.Enabled = false;
                this.buttonItem24.Enabled = false;
                this.buttonItem25.Enabled = false;
                this.buttonItem26.Enabled = false;
                this.CopyStripMenuItem.Enabled = false;
                this.PasteStripMenuItem.Enabled = false;
                this.PasteStripMenuItem.Enabled = false;
                this.CutStripMenuItem.Enabled = false;
                this.DeleteMenuItem.Enabled = false;
                this.InsertStripMenuItem.Enabled = false;
                // Here the two undo/redo pairs are disabled unconditionally. In the CurModem == 1
                // path the same pairs are enabled whenever VacateLen or RedoLen is non-zero.
                this.buttonItem48.Enabled = false;
                this.buttonItem21.Enabled = false;
                this.buttonItem49.Enabled = false;
                this.buttonItem22.Enabled = false;
            }
        }
    }
}
