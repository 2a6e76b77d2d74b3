/*
 * Represents one rung as a BaseCell of type 3 that owns a list of cells linked into a graph
 * through their PreNodeList and AftNodeList. A new Net starts with a type 10 cell feeding a type
 * 11 output on the row below its header. The copy constructor clones every cell, then rebuilds the
 * links between the clones by list position. Draw paints the header, the left rail and the first
 * wire, then each cell and the wires between linked cells.
 */
namespace TelmeRel
{
    using System;
    using System.Collections;
    using System.Drawing;

    [Serializable]
    public class Net : BaseCell
    {
        public BaseCell AOV;
        public System.Collections.ArrayList CellList;
        public string Comment;
        public int ID;

        /// <summary>
        /// The header occupies Row, and the first rung row is Row + 1, so Row2 marks the rail's
        /// extent. The base constructor gets a null net, and the field is then set to the Net
        /// itself.
        /// </summary>
        public Net(int id, int row) : base(3, row, 1, (Net) null)
        {
            this.ID = id;
            this.CellList = new System.Collections.ArrayList();
            this.Comment = "";
            this.Row2 = this.Row + 1;
            this.AOV = null;
            this.PrntNet = this;
            BaseCell branch = new BaseCell(10, row + 1, 11, this);
            BaseCell output = new BaseCell(11, row + 1, 12, this);
            branch.AftNodeList.Add(output);
            // Setting Row3 to Row gives the type 10 line zero length; if Row3 were left at 0, it
            // would be drawn upward.
            branch.Row3 = branch.Row;
            output.PreNodeList.Add(branch);
            this.CellList.Add(branch);
            this.CellList.Add(output);
        }

        public Net(Net net)
        {
            this.ID = net.ID;
            this.Type = net.Type;
            this.CellName = net.CellName;
            this.Comment = net.Comment;
            this.Row = net.Row;
            this.Row2 = net.Row2;
            this.Row3 = net.Row3;
            this.Index = net.Index;
            this.Index2 = net.Index2;
            this.Col = net.Col;
            this.PrntNet = this;
            this.CellList = new System.Collections.ArrayList();
            foreach (BaseCell source in net.CellList)
            {
                BaseCell copy;
                if (source.Type != 0x11)
                {
                    copy = new BaseCell(source, this);
                }
                else
                {
                    copy = new FunCell(source, this);
                }
                // A cell with no predecessors becomes AOV; if several qualify, the last one in
                // list order wins.
                if (source.PreNodeList.Count == 0)
                {
                    this.AOV = copy;
                }
                this.CellList.Add(copy);
            }
            int index = 0;
            foreach (BaseCell item in net.CellList)
            {
                BaseCell target = (BaseCell) this.CellList[index++];
                foreach (BaseCell pre in item.PreNodeList)
                {
                    // Copies occupy the same positions as their sources, so IndexOf in the source
                    // list locates the matching copy. Every linked cell must itself be in
                    // CellList, or IndexOf returns -1 and the indexer throws.
                    int preIndex = net.CellList.IndexOf(pre);
                    target.PreNodeList.Add(this.CellList[preIndex]);
                }
                foreach (BaseCell aft in item.AftNodeList)
                {
                    int aftIndex = net.CellList.IndexOf(aft);
                    target.AftNodeList.Add(this.CellList[aftIndex]);
                }
            }
        }

        public override void Draw(Graphics g)
        {
            int col = 1;
            int row = this.Row;
            PaintPLC.RC2XY(ref col, ref row);
            System.Drawing.Font font = new System.Drawing.Font("Verdana", 9f, FontStyle.Regular);
            string s = "//网络" + this.ID.ToString() + "  " + this.Comment;
            g.DrawString(s, font, Brushes.SeaGreen, (float) col, (float) (row + (((60f - font.GetHeight()) / 2f))));
            font.Dispose();
            col = 1;
            row = this.Row + 1;
            PaintPLC.RC2XY(ref col, ref row);
            System.Drawing.Pen pen = new System.Drawing.Pen(Brushes.Black, 3f);
            // A 3-pixel-wide left rail, 60 pixels per row from Row + 1 down to Row2.
            g.DrawLine(pen, col - 3, row, col - 3, row + (60 * (this.Row2 - this.Row)));
            pen.Dispose();
            row += 30;
            g.DrawLine(Pens.Black, col, row, col + 630, row);
            foreach (BaseCell cell in this.CellList)
            {
                cell.Draw(g);
                foreach (BaseCell next in cell.AftNodeList)
                {
                    int span = next.Col - cell.Col;
                    // Draws a horizontal wire when a non-type-2 cell links to a type 2 cell in a
                    // later column, or to a type 10 cell at least two columns on. For example, Col
                    // 3 to a type 10 cell at Col 6 gives span 3 and a wire (3 - 1) × 63 - 1 = 125
                    // pixels long.
                    if ((((cell.Type != 2) && (next.Type == 2)) && (span > 0)) || ((cell.Type != 2) && (next.Type == 10) && (span > 1)))
                    {
                        col = cell.Col + 1;
                        row = cell.Row;
                        PaintPLC.RC2XY(ref col, ref row);
                        if (next.Type == 10)
                        {
                            g.DrawLine(Pens.Black, col, row + 30, col + ((span - 1) * 0x3f) - 1, row + 30);
                        }
                        else
                        {
                            g.DrawLine(Pens.Black, col, row + 30, col + (span * 0x3f) - 1, row + 30);
                        }
                    }
                    else if ((cell.Type == 2) && (next.Type == 10))
                    {
                        col = cell.Col + 1;
                        row = next.Row;
                        PaintPLC.RC2XY(ref col, ref row);
                        // From a type 2 cell, the wire runs along the successor's row to the
                        // right, 63 × (10 - Col) - 1 pixels; Col 7 gives 188.
                        g.DrawLine(Pens.Black, col, row + 30, col + ((0x3f * (10 - cell.Col)) - 1), row + 30);
                    }
                }
            }
        }
    }
}
