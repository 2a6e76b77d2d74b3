/*
 * Models one cell of a ladder-diagram rung and paints it. Each BaseCell holds a grid position (Row
 * and Col, plus Row2 and Row3 for vertical extents), a Type code that selects its drawing, a name,
 * and ArrayLists of predecessor and successor cells that link it into the rung graph of its owning
 * Net. Draw passes the grid position through PaintPLC.RC2XY to get a pixel origin, then switches
 * on Type to paint wires, contacts, coils and labels inside a 60-pixel square. For each named cell
 * it also looks up a variable comment through Project.Read_Variable_Comments. Cells made by the
 * grid constructor start with the placeholder name "???", which Draw skips when looking up
 * comments.
 */
namespace TelmeRel
{
    using System;
    using System.Collections;
    using System.Drawing;

    [Serializable]
    public class BaseCell
    {
        /// <summary>
        /// Node kinds that AOV links a rung with: LINE joins branches, END is the terminal before
        /// the output column, ENDLINE the empty output, BRNB a free spot on a wire, NOTBRNB a spot
        /// off every wire. VNB is a cell placed with no predecessor; no editor cell has that type.
        /// </summary>
        public const int NOTBRNB = PLCConfig.EmptyPLC;
        public const int BRNB = PLCConfig.LinePLC;
        public const int LINE = PLCConfig.VitualPLC;
        public const int END = PLCConfig.OutVirtual;
        public const int ENDLINE = PLCConfig.OutNull;
        public const int VNB = -1;

        /// <summary>
        /// Cell types whose names Project.Check_Name checks against an instruction's ranges.
        /// </summary>
        public static class CellType
        {
            public const int FCS_LD = PLCConfig.OpenPLC;
            public const int FCS_LDI = PLCConfig.ClosePLC;
            public const int FCS_LDP = PLCConfig.PLSPLC;
            public const int FCS_LDF = PLCConfig.PLFPLC;
            public const int FCS_STL = PLCConfig.STLPLC;
            public const int FCS_OUT = PLCConfig.OutPLC;
            public const int FCS_SET = PLCConfig.SetPLC;
            public const int FCS_RST = PLCConfig.RstPLC;
            public const int FCS_PLS = PLCConfig.PLSOut;
            public const int FCS_PLF = PLCConfig.PLFOut;
        }

        /// <summary>
        /// Grid column. Draw hands it to PaintPLC.RC2XY together with Row, and Net.Draw subtracts
        /// the columns of linked cells to size the wires between them.
        /// </summary>
        public int Col;
        public string CellName;
        public int Index;
        public int Index2;
        public bool IsError;
        /// <summary>
        /// Chooses the background in Draw. A value of 1 or below paints white and 2 paints sky
        /// blue. Types 4, 5, 7, 12, 13, 15 and 0x10 paint no background for higher values, while
        /// types 6 and 8 paint sky blue for any value above 1. The other types ignore it.
        /// </summary>
        public int MonState = 0;
        /// <summary>
        /// Successor cells in the rung graph; Net.Draw walks this list to draw the horizontal wire
        /// from the cell to each successor.
        /// </summary>
        public System.Collections.ArrayList AftNodeList;
        /// <summary>
        /// Predecessor cells. Draw reads element 0 for types 11 through 16, so those cells need at
        /// least one entry. Net's copy constructor takes a cell with no entries as the net's AOV.
        /// </summary>
        public System.Collections.ArrayList PreNodeList;
        /// <summary>
        /// Owning net. A Net points this field at itself; cells built by the grid constructor
        /// receive the net passed in.
        /// </summary>
        public Net PrntNet;
        public int Row;
        /// <summary>
        /// Bottom row of a vertical extent. Type 2 draws down to the larger of Row2 and Row3, and
        /// Net.Draw sizes its left rail from Row2 - Row.
        /// </summary>
        public int Row2;
        /// <summary>
        /// Second lower row, read by types 2 and 10. The grid constructor leaves it at 0, so a type
        /// 10 cell needs it set to at least Row, or its line is drawn upward.
        /// </summary>
        public int Row3;
        public int SaveID;
        public int Type;
        public bool Update;

        /// <summary>
        /// Copies layout, name and flags, but starts with empty link lists and does not copy
        /// MonState or SaveID. The caller must rebuild the links between the copies, as Net's copy
        /// constructor does by list position.
        /// </summary>
        public BaseCell(BaseCell cell, Net prnet)
        {
            this.Type = cell.Type;
            this.CellName = cell.CellName;
            this.Row = cell.Row;
            this.Row2 = cell.Row2;
            this.Row3 = cell.Row3;
            this.Index = cell.Index;
            this.Index2 = cell.Index2;
            this.Col = cell.Col;
            this.PrntNet = prnet;
            this.PreNodeList = new System.Collections.ArrayList();
            this.AftNodeList = new System.Collections.ArrayList();
            this.Update = cell.Update;
            this.IsError = cell.IsError;
        }

        /// <summary>
        /// Leaves CellName and both link lists null, so they must be assigned before Draw or any
        /// linking touches them.
        /// </summary>
        public BaseCell()
        {
        }

        /// <summary>
        /// Paints the cell into g at the pixel origin derived from Row and Col. A cell fills a 60
        /// by 60 square, and vertical spans advance 63 pixels per grid row. A Type with no case
        /// here draws nothing.
        /// </summary>
        public virtual void Draw(Graphics g)
        {
            int x = this.Col;
            int y = this.Row;
            // x and y go in as Col and Row and come back by reference; every drawing call below
            // treats them as the cell's top-left pixel.
            PaintPLC.RC2XY(ref x, ref y);
            switch (this.Type)
            {
                // Type 0 only blanks the square, erasing whatever was drawn there.
                case 0:
                    g.FillRectangle(Brushes.White, x, y, 60, 60);
                    return;

                case 1:
                {
                    g.FillRectangle(Brushes.White, x, y, 60, 60);
                    int px = x;
                    int py = y + 30;
                    // A horizontal wire across the full 60-pixel width at mid-height, y + 30.
                    g.DrawLine(Pens.Black, px, py, px + 60, py);
                    return;
                }
                case 2:
                {
                    // The vertical line sits 2 pixels past the cell's right edge, in the gap
                    // before the next column.
                    int px = x + 60 + 2;
                    int py = y + 30;
                    int span = (this.Row3 > this.Row2) ? (this.Row3 - this.Row) : (this.Row2 - this.Row);
                    g.DrawLine(Pens.Black, px, py, px, py + (63 * span));
                    return;
                }
                case 10:
                {
                    // Type 10's vertical line sits 3 pixels inside the left edge and reaches Row3.
                    // When Row3 equals Row, as Net's constructor sets it, the line has zero
                    // length.
                    int px = x + 3;
                    int py = y + 30;
                    int span = this.Row3 - this.Row;
                    g.DrawLine(Pens.Black, px, py, px, py + (63 * span));
                    return;
                }
                case 4:
                    // Type 4 draws two bars with wires on either side. Its background follows
                    // MonState: white up to 1, sky blue at 2, and left unpainted above 2.
                    if (this.MonState <= 1)
                    {
                        g.FillRectangle(Brushes.White, x, y, 60, 60);
                    }
                    else if (this.MonState == 2)
                    {
                        g.FillRectangle(Brushes.SkyBlue, x, y, 60, 60);
                    }
                    {
                        int px = x;
                        int py = y + 30;
                        // The left stub starts 1 pixel before the cell and ends at the bar at x +
                        // 20. The right stub runs from x + 40 to 2 pixels past the right edge, so
                        // it reaches into the next column's gap.
                        g.DrawLine(Pens.Black, px - 1, py, px + 20, py);
                        g.DrawLine(Pens.Black, px + 40, py, (px + 60) + 2, py);
                    }
                    {
                        int px = x + 20;
                        int py = y + 20;
                        // Two 20-pixel vertical bars, at x + 20 and x + 40, between y + 20 and y +
                        // 40.
                        g.DrawLine(Pens.Black, px, py, px, py + 20);
                        g.DrawLine(Pens.Black, px + 20, py, px + 20, py + 20);
                    }
                    {
                        // A fresh Courier font is built on each call and disposed before the case
                        // returns.
                        System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                        // Centers the name by treating each character as Font.Size pixels wide and
                        // adding half a character. For "X0" at size 10: (60 - 20 + 10) / 2 = 25,
                        // so it starts at x + 25; the placeholder "???" starts at x + 20.
                        int px = (int) (x + (((60f - (this.CellName.Length * font.Size)) + font.Size) / 2f));
                        // Places the name above the symbol, ending at y + 20, which is one font
                        // height higher.
                        int py = (int) ((y + 20) - font.GetHeight());
                        // An error cell shows its name in red; the wires and bars stay black.
                        if (!this.IsError)
                        {
                            g.DrawString(this.CellName, font, Brushes.Black, (float) px, (float) py);
                        }
                        else
                        {
                            g.DrawString(this.CellName, font, Brushes.Red, (float) px, (float) py);
                        }
                        // A second font for the variable comment, which is drawn along the bottom
                        // of the square.
                        System.Drawing.Font commentFont = new System.Drawing.Font("幼圆", 10f, FontStyle.Regular);
                        // "???" is the placeholder name from the grid constructor. Such cells name
                        // no variable, so no comment is looked up or drawn.
                        if (this.CellName.CompareTo("???") != 0)
                        {
                            string comment = Project.Read_Variable_Comments(this.CellName);
                            // Width is estimated from the GB2312 byte count. ASCII characters take
                            // one byte and Chinese characters take two, so a Chinese glyph is
                            // budgeted twice the width of a Latin one.
                            int byteCount = System.Text.Encoding.GetEncoding("GB2312").GetByteCount(comment);
                            int width;
                            // Wide comments are pinned to the left edge and boxed to the cell
                            // width. Seven bytes at size 10 give 70, which is over 60, so the box
                            // is x..x + 60.
                            if ((commentFont.Size * byteCount) > 60f)
                            {
                                px = x;
                                width = 60;
                            }
                            else
                            {
                                // Short comments are centered the same way as the name. Four bytes
                                // give width 40 and start (60 - 40 + 10) / 2 = 15 pixels in; six
                                // bytes (three Chinese characters) give exactly 60 and start at x
                                // + 5.
                                px = (int) (x + (((60f - (byteCount * commentFont.Size)) + commentFont.Size) / 2f));
                                width = (int) (commentFont.Size * byteCount);
                            }
                            // The box is one font height tall and ends at the square's bottom
                            // edge, so only one line of comment text fits in it.
                            py = (int) ((y + 60) - commentFont.GetHeight());
                            g.DrawString(comment, commentFont, Brushes.SeaGreen, new System.Drawing.Rectangle(px, py, width, (int) commentFont.GetHeight()));
                        }
                        // Both fonts are disposed here; the early returns in the other cases
                        // dispose their own fonts the same way.
                        font.Dispose(); commentFont.Dispose();
                        return;
                    }
                // Type 5 repeats type 4's contact, its background rule, its name and its comment,
                // and adds a diagonal stroke between the bars.
                case 5:
                    if (this.MonState <= 1)
                    {
                        g.FillRectangle(Brushes.White, x, y, 60, 60);
                    }
                    else if (this.MonState == 2)
                    {
                        g.FillRectangle(Brushes.SkyBlue, x, y, 60, 60);
                    }
                    {
                        int px = x;
                        int py = y + 30;
                        g.DrawLine(Pens.Black, px - 1, py, px + 20, py);
                        g.DrawLine(Pens.Black, px + 40, py, (px + 60) + 2, py);
                    }
                    {
                        int px = x + 20;
                        int py = y + 20;
                        g.DrawLine(Pens.Black, px, py, px, py + 20);
                        g.DrawLine(Pens.Black, px + 20, py, px + 20, py + 20);
                        // The stroke runs from px + 14 at the top down to px + 6 at the bottom,
                        // crossing the space between the bars.
                        g.DrawLine(Pens.Black, (int) ((px + 20) - 6), py, (int) (px + 6), py + 20);
                    }
                    {
                        System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                        // Same name centering as type 4, so a name lines up identically whichever
                        // contact type the cell has.
                        int px = (int) (x + (((60f - (this.CellName.Length * font.Size)) + font.Size) / 2f));
                        int py = (int) ((y + 20) - font.GetHeight());
                        if (!this.IsError)
                        {
                            g.DrawString(this.CellName, font, Brushes.Black, (float) px, (float) py);
                        }
                        else
                        {
                            g.DrawString(this.CellName, font, Brushes.Red, (float) px, (float) py);
                        }
                        System.Drawing.Font commentFont = new System.Drawing.Font("幼圆", 10f, FontStyle.Regular);
                        if (this.CellName.CompareTo("???") != 0)
                        {
                            // A comment is looked up on every repaint; nothing is cached on the
                            // cell.
                            string comment = Project.Read_Variable_Comments(this.CellName);
                            int byteCount = System.Text.Encoding.GetEncoding("GB2312").GetByteCount(comment);
                            int width;
                            if ((commentFont.Size * byteCount) > 60f)
                            {
                                px = x;
                                width = 60;
                            }
                            else
                            {
                                px = (int) (x + (((60f - (byteCount * commentFont.Size)) + commentFont.Size) / 2f));
                                width = (int) (commentFont.Size * byteCount);
                            }
                            py = (int) ((y + 60) - commentFont.GetHeight());
                            g.DrawString(comment, commentFont, Brushes.SeaGreen, new System.Drawing.Rectangle(px, py, width, (int) commentFont.GetHeight()));
                        }
                        font.Dispose(); commentFont.Dispose();
                        return;
                    }
                // Type 9 is a white square with a full-width wire crossed by a red diagonal from
                // (x + 45, y + 15) to (x + 15, y + 45). It ignores MonState, IsError and CellName.
                case 9:
                    g.FillRectangle(Brushes.White, x, y, 60, 60);
                    {
                        int px = x;
                        int py = y + 30;
                        g.DrawLine(Pens.Black, px, py, px + 60, py);
                    }
                    {
                        int px = x + 45;
                        int py = y + 15;
                        g.DrawLine(Pens.Red, px, py, px - 30, py + 30);
                        return;
                    }
                case 8:
                    // Type 8 uses a plain else, so any MonState above 1 paints sky blue, not only
                    // 2.
                    if (this.MonState <= 1)
                    {
                        g.FillRectangle(Brushes.White, x, y, 60, 60);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.SkyBlue, x, y, 60, 60);
                    }
                {
                    int px = x;
                    int py = y + 30;
                    // The left wire starts 3 pixels before the cell and stops at x + 12, where the
                    // left arc begins. The right wire resumes at x + 48 and runs to the edge.
                    g.DrawLine(Pens.Black, px - 3, py, px + 12, py);
                    g.DrawLine(Pens.Black, px + 48, py, px + 60, py);
                    px += 12;
                    py = y + 20;
                    // Both arcs share a 36 by 20 box at (x + 12, y + 20). The first sweeps 48
                    // degrees from 156, around the left side; the second starts at 336 and wraps
                    // through 0 around the right side, so together they form two bracket-shaped
                    // curves.
                    g.DrawArc(Pens.Black, px, py, 36, 20, 156, 48);
                    g.DrawArc(Pens.Black, px, py, 36, 20, 336, 48);
                    System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                    // The cast binds before the division: (int)(36 - 3 × 10) is 6, and halving
                    // gives 3, so a three-letter keyword starts at x + 15 for this 10-point font.
                    px += (int) (36f - (font.Size * 3f)) / 2;
                    // Font.Height is the integer line spacing in pixels. Halving the leftover
                    // centers the keyword vertically in the 20-pixel arc box; a font taller than
                    // 20 pixels moves it up.
                    py += (20 - font.Height) / 2;
                    g.DrawString("STL", font, Brushes.Black, (float) px, (float) py);
                    // Resets px and py to the standard name position above the symbol, replacing
                    // the keyword offsets.
                    px = (int) (x + (((60f - (this.CellName.Length * font.Size)) + font.Size) / 2f));
                    py = (int) ((y + 20) - font.GetHeight());
                    if (!this.IsError)
                    {
                        g.DrawString(this.CellName, font, Brushes.Black, (float) px, (float) py);
                    }
                    else
                    {
                        g.DrawString(this.CellName, font, Brushes.Red, (float) px, (float) py);
                    }
                    System.Drawing.Font commentFont = new System.Drawing.Font("幼圆", 10f, FontStyle.Regular);
                    if (this.CellName.CompareTo("???") != 0)
                    {
                        string comment = Project.Read_Variable_Comments(this.CellName);
                        // The comment layout below is the same as for the contact types: the box
                        // is under this cell's own square.
                        int byteCount = System.Text.Encoding.GetEncoding("GB2312").GetByteCount(comment);
                        int width;
                        if ((commentFont.Size * byteCount) > 60f)
                        {
                            px = x;
                            width = 60;
                        }
                        else
                        {
                            px = (int) (x + (((60f - (byteCount * commentFont.Size)) + commentFont.Size) / 2f));
                            width = (int) (commentFont.Size * byteCount);
                        }
                        py = (int) ((y + 60) - commentFont.GetHeight());
                        g.DrawString(comment, commentFont, Brushes.SeaGreen, new System.Drawing.Rectangle(px, py, width, (int) commentFont.GetHeight()));
                    }
                    font.Dispose(); commentFont.Dispose();
                    return;
                }
                case 6:
                    // Type 6 draws the two-bar contact with a third bar between them, topped by an
                    // upward arrowhead. Any MonState above 1 paints sky blue.
                    if (this.MonState <= 1)
                    {
                        g.FillRectangle(Brushes.White, x, y, 60, 60);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.SkyBlue, x, y, 60, 60);
                    }
                {
                    int px = x;
                    int py = y + 30;
                    g.DrawLine(Pens.Black, px - 1, py, px + 20, py);
                    g.DrawLine(Pens.Black, px + 40, py, (px + 60) + 2, py);
                    // Moves px and py to the symbol's top-left corner, (x + 20, y + 20), so the
                    // bar and arrow coordinates below are relative to it.
                    px += 20;
                    py = y + 20;
                    g.DrawLine(Pens.Black, px, py, px, py + 20);
                    g.DrawLine(Pens.Black, px + 20, py, px + 20, py + 20);
                    g.DrawLine(Pens.Black, px + 10, py, px + 10, py + 20);
                    // The two short strokes meet at the top of the middle bar and spread 5 pixels
                    // down on each side, forming the arrowhead.
                    g.DrawLine(Pens.Black, px + 10, py, px + 5, py + 5);
                    g.DrawLine(Pens.Black, px + 10, py, px + 15, py + 5);
                    System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                    // After the symbol, px and py are recomputed from x and y for the name, so the
                    // offsets above do not carry over.
                    px = (int) (x + (((60f - (this.CellName.Length * font.Size)) + font.Size) / 2f));
                    py = (int) ((y + 20) - font.GetHeight());
                    if (!this.IsError)
                    {
                        g.DrawString(this.CellName, font, Brushes.Black, (float) px, (float) py);
                    }
                    else
                    {
                        g.DrawString(this.CellName, font, Brushes.Red, (float) px, (float) py);
                    }
                    System.Drawing.Font commentFont = new System.Drawing.Font("幼圆", 10f, FontStyle.Regular);
                    if (this.CellName.CompareTo("???") != 0)
                    {
                        string comment = Project.Read_Variable_Comments(this.CellName);
                        int byteCount = System.Text.Encoding.GetEncoding("GB2312").GetByteCount(comment);
                        int width;
                        if ((commentFont.Size * byteCount) > 60f)
                        {
                            px = x;
                            width = 60;
                        }
                        else
                        {
                            px = (int) (x + (((60f - (byteCount * commentFont.Size)) + commentFont.Size) / 2f));
                            width = (int) (commentFont.Size * byteCount);
                        }
                        py = (int) ((y + 60) - commentFont.GetHeight());
                        g.DrawString(comment, commentFont, Brushes.SeaGreen, new System.Drawing.Rectangle(px, py, width, (int) commentFont.GetHeight()));
                    }
                    font.Dispose(); commentFont.Dispose();
                    return;
                }
                case 7:
                    // Type 7 matches type 6 except that the arrowhead sits at the bottom of the
                    // middle bar, pointing down, and MonState above 2 leaves the background
                    // unpainted.
                    if (this.MonState <= 1)
                    {
                        g.FillRectangle(Brushes.White, x, y, 60, 60);
                    }
                    else if (this.MonState == 2)
                    {
                        g.FillRectangle(Brushes.SkyBlue, x, y, 60, 60);
                    }
                {
                    int px = x;
                    int py = y + 30;
                    g.DrawLine(Pens.Black, px - 1, py, px + 20, py);
                    g.DrawLine(Pens.Black, px + 40, py, (px + 60) + 2, py);
                    px += 20;
                    py = y + 20;
                    g.DrawLine(Pens.Black, px, py, px, py + 20);
                    g.DrawLine(Pens.Black, px + 20, py, px + 20, py + 20);
                    g.DrawLine(Pens.Black, px + 10, py, px + 10, py + 20);
                    // The strokes start at the bar's bottom end, py + 20, and rise 5 pixels to
                    // each side.
                    g.DrawLine(Pens.Black, px + 10, py + 20, px + 5, py + 15);
                    g.DrawLine(Pens.Black, px + 10, py + 20, px + 15, py + 15);
                    System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                    px = (int) (x + (((60f - (this.CellName.Length * font.Size)) + font.Size) / 2f));
                    py = (int) ((y + 20) - font.GetHeight());
                    if (!this.IsError)
                    {
                        g.DrawString(this.CellName, font, Brushes.Black, (float) px, (float) py);
                    }
                    else
                    {
                        g.DrawString(this.CellName, font, Brushes.Red, (float) px, (float) py);
                    }
                    System.Drawing.Font commentFont = new System.Drawing.Font("幼圆", 10f, FontStyle.Regular);
                    if (this.CellName.CompareTo("???") != 0)
                    {
                        string comment = Project.Read_Variable_Comments(this.CellName);
                        int byteCount = System.Text.Encoding.GetEncoding("GB2312").GetByteCount(comment);
                        int width;
                        if ((commentFont.Size * byteCount) > 60f)
                        {
                            px = x;
                            width = 60;
                        }
                        else
                        {
                            px = (int) (x + (((60f - (byteCount * commentFont.Size)) + commentFont.Size) / 2f));
                            width = (int) (commentFont.Size * byteCount);
                        }
                        py = (int) ((y + 60) - commentFont.GetHeight());
                        g.DrawString(comment, commentFont, Brushes.SeaGreen, new System.Drawing.Rectangle(px, py, width, (int) commentFont.GetHeight()));
                    }
                    font.Dispose(); commentFont.Dispose();
                    return;
                }
                // Types 11 through 16 sit in the output column. Besides their own square, they
                // paint the wire through the column to their left and a wire running out to the
                // right.
                case 12:
                    if (this.MonState <= 1)
                    {
                        g.FillRectangle(Brushes.White, x, y, 60, 60);
                    }
                    else if (this.MonState == 2)
                    {
                        g.FillRectangle(Brushes.SkyBlue, x, y, 60, 60);
                    }
                {
                    // px steps back one 63-pixel column, so the incoming wire is drawn in the
                    // neighboring column to the left.
                    int px = x - 60 - 3;
                    int py = y + 30;
                    // Requires a non-empty PreNodeList; an empty list makes this indexer throw
                    // ArgumentOutOfRangeException.
                    BaseCell prev = (BaseCell) this.PreNodeList[0];
                    // If the first predecessor is on the same row, the wire starts at x - 66;
                    // otherwise it starts at x - 60. It ends at x - 3 in both cases.
                    if (this.Row == prev.Row)
                    {
                        g.DrawLine(Pens.Black, px - 3, py, px + 60, py);
                    }
                    else
                    {
                        g.DrawLine(Pens.Black, px + 3, py, px + 60, py);
                    }
                    // Runs from the right edge, x + 60, out to x + 126 (0x7e), past this cell.
                    g.DrawLine(Pens.Black, x + 60, py, x + 0x7e, py);
                    px = x;
                    g.DrawLine(Pens.Black, px - 3, py, px + 12, py);
                    // 0x30 is 48, the right end of the arcs, the same value type 8 writes as a
                    // plain literal.
                    g.DrawLine(Pens.Black, px + 0x30, py, px + 60, py);
                    px += 12;
                    py = y + 20;
                    g.DrawArc(Pens.Black, px, py, 36, 20, 156, 48);
                    g.DrawArc(Pens.Black, px, py, 36, 20, 336, 48);
                    System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                    px += (int) (36f - (font.Size * 3f)) / 2;
                    py += (20 - font.Height) / 2;
                    // OUT is centered in the arc box with the same (int)(36 - 30) / 2 = 3 offset
                    // as type 8's keyword.
                    g.DrawString("OUT", font, Brushes.Black, (float) px, (float) py);
                    px = (int) (x + (((60f - (this.CellName.Length * font.Size)) + font.Size) / 2f));
                    py = (int) ((y + 20) - font.GetHeight());
                    if (!this.IsError)
                    {
                        g.DrawString(this.CellName, font, Brushes.Black, (float) px, (float) py);
                    }
                    else
                    {
                        g.DrawString(this.CellName, font, Brushes.Red, (float) px, (float) py);
                    }
                    System.Drawing.Font commentFont = new System.Drawing.Font("幼圆", 10f, FontStyle.Regular);
                    if (this.CellName.CompareTo("???") != 0)
                    {
                        // The comment box sits under this cell's own square, unlike types 14 to
                        // 0x10, which shift it one column right.
                        string comment = Project.Read_Variable_Comments(this.CellName);
                        int byteCount = System.Text.Encoding.GetEncoding("GB2312").GetByteCount(comment);
                        int width;
                        if ((commentFont.Size * byteCount) > 60f)
                        {
                            px = x;
                            width = 60;
                        }
                        else
                        {
                            px = (int) (x + (((60f - (byteCount * commentFont.Size)) + commentFont.Size) / 2f));
                            width = (int) (commentFont.Size * byteCount);
                        }
                        py = (int) ((y + 60) - commentFont.GetHeight());
                        g.DrawString(comment, commentFont, Brushes.SeaGreen, new System.Drawing.Rectangle(px, py, width, (int) commentFont.GetHeight()));
                    }
                    font.Dispose(); commentFont.Dispose();
                    return;
                }
                case 11:
                    // Type 11, the empty output, blanks 123 (0x7b) pixels, clearing its square and
                    // the space to the right. It ignores MonState and draws the keyword Null where
                    // other outputs draw a name and comment.
                    g.FillRectangle(Brushes.White, x, y, 0x7b, 60);
                    {
                        int px = x - 60 - 3;
                        int py = y + 30;
                        // Like the other output types, this needs a predecessor to decide where
                        // the incoming wire starts.
                        BaseCell prev = (BaseCell) this.PreNodeList[0];
                        if (this.Row == prev.Row)
                        {
                            g.DrawLine(Pens.Black, px - 3, py, px + 60, py);
                        }
                        else
                        {
                            g.DrawLine(Pens.Black, px + 3, py, px + 60, py);
                        }
                        g.DrawLine(Pens.Black, x + 60, py, x + 0x7e, py);
                        px = x;
                        g.DrawLine(Pens.Black, px - 3, py, px + 12, py);
                        g.DrawLine(Pens.Black, px + 0x30, py, px + 60, py);
                        px += 12;
                        py = y + 20;
                        g.DrawArc(Pens.Black, px, py, 36, 20, 156, 48);
                        g.DrawArc(Pens.Black, px, py, 36, 20, 336, 48);
                        System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                        px += (int) (36f - (font.Size * 3f)) / 2;
                        py += (20 - font.Height) / 2;
                        // IsError colors the Null keyword red, since this type has no name to
                        // color.
                        if (!this.IsError)
                        {
                            g.DrawString("Null", font, Brushes.Black, (float) px, (float) py);
                        }
                        else
                        {
                            g.DrawString("Null", font, Brushes.Red, (float) px, (float) py);
                        }
                        font.Dispose();
                        return;
                    }
                case 13:
                    // Type 13 follows type 12's layout, with SET as the keyword and the comment
                    // box under its own square.
                    if (this.MonState <= 1)
                    {
                        g.FillRectangle(Brushes.White, x, y, 60, 60);
                    }
                    else if (this.MonState == 2)
                    {
                        g.FillRectangle(Brushes.SkyBlue, x, y, 60, 60);
                    }
                {
                    int px = x - 60 - 3;
                    int py = y + 30;
                    BaseCell prev = (BaseCell) this.PreNodeList[0];
                    if (this.Row == prev.Row)
                    {
                        g.DrawLine(Pens.Black, px - 3, py, px + 60, py);
                    }
                    else
                    {
                        g.DrawLine(Pens.Black, px + 3, py, px + 60, py);
                    }
                    g.DrawLine(Pens.Black, x + 60, py, x + 0x7e, py);
                    px = x;
                    g.DrawLine(Pens.Black, px - 3, py, px + 12, py);
                    g.DrawLine(Pens.Black, px + 0x30, py, px + 60, py);
                    px += 12;
                    py = y + 20;
                    g.DrawArc(Pens.Black, px, py, 36, 20, 156, 48);
                    g.DrawArc(Pens.Black, px, py, 36, 20, 336, 48);
                    System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                    px += (int) (36f - (font.Size * 3f)) / 2;
                    py += (20 - font.Height) / 2;
                    // SET is three letters, so the 3-pixel centering offset fits it the same way
                    // as OUT.
                    g.DrawString("SET", font, Brushes.Black, (float) px, (float) py);
                    px = (int) (x + (((60f - (this.CellName.Length * font.Size)) + font.Size) / 2f));
                    py = (int) ((y + 20) - font.GetHeight());
                    if (!this.IsError)
                    {
                        g.DrawString(this.CellName, font, Brushes.Black, (float) px, (float) py);
                    }
                    else
                    {
                        g.DrawString(this.CellName, font, Brushes.Red, (float) px, (float) py);
                    }
                    System.Drawing.Font commentFont = new System.Drawing.Font("幼圆", 10f, FontStyle.Regular);
                    if (this.CellName.CompareTo("???") != 0)
                    {
                        string comment = Project.Read_Variable_Comments(this.CellName);
                        int byteCount = System.Text.Encoding.GetEncoding("GB2312").GetByteCount(comment);
                        int width;
                        if ((commentFont.Size * byteCount) > 60f)
                        {
                            px = x;
                            width = 60;
                        }
                        else
                        {
                            px = (int) (x + (((60f - (byteCount * commentFont.Size)) + commentFont.Size) / 2f));
                            width = (int) (commentFont.Size * byteCount);
                        }
                        py = (int) ((y + 60) - commentFont.GetHeight());
                        g.DrawString(comment, commentFont, Brushes.SeaGreen, new System.Drawing.Rectangle(px, py, width, (int) commentFont.GetHeight()));
                    }
                    font.Dispose(); commentFont.Dispose();
                    return;
                }
                case 14:
                    // Type 14 always paints a white 123-pixel area, ignoring MonState, then draws
                    // the coil with RST as the keyword.
                    g.FillRectangle(Brushes.White, x, y, 0x7b, 60);
                    {
                        int px = x - 60 - 3;
                        int py = y + 30;
                        BaseCell prev = (BaseCell) this.PreNodeList[0];
                        if (this.Row == prev.Row)
                        {
                            g.DrawLine(Pens.Black, px - 3, py, px + 60, py);
                        }
                        else
                        {
                            g.DrawLine(Pens.Black, px + 3, py, px + 60, py);
                        }
                        g.DrawLine(Pens.Black, x + 60, py, x + 0x7e, py);
                        px = x;
                        g.DrawLine(Pens.Black, px - 3, py, px + 12, py);
                        g.DrawLine(Pens.Black, px + 0x30, py, px + 60, py);
                        px += 12;
                        py = y + 20;
                        g.DrawArc(Pens.Black, px, py, 36, 20, 156, 48);
                        g.DrawArc(Pens.Black, px, py, 36, 20, 336, 48);
                        System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                        px += (int) (36f - (font.Size * 3f)) / 2;
                        py += (20 - font.Height) / 2;
                        g.DrawString("RST", font, Brushes.Black, (float) px, (float) py);
                        px = (int) (x + (((60f - (this.CellName.Length * font.Size)) + font.Size) / 2f));
                        py = (int) ((y + 20) - font.GetHeight());
                        if (!this.IsError)
                        {
                            g.DrawString(this.CellName, font, Brushes.Black, (float) px, (float) py);
                        }
                        else
                        {
                            g.DrawString(this.CellName, font, Brushes.Red, (float) px, (float) py);
                        }
                        System.Drawing.Font commentFont = new System.Drawing.Font("幼圆", 10f, FontStyle.Regular);
                        if (this.CellName.CompareTo("???") != 0)
                        {
                            string comment = Project.Read_Variable_Comments(this.CellName);
                            int byteCount = System.Text.Encoding.GetEncoding("GB2312").GetByteCount(comment);
                            int width;
                            if ((commentFont.Size * byteCount) > 60f)
                            {
                                // This type's comment box starts one column right, at x + 63,
                                // rather than under the cell.
                                px = (x + 60) + 3;
                                width = 60;
                            }
                            else
                            {
                                // Centered inside that shifted column: four bytes give x + 63 + 15
                                // = x + 78, with width 40.
                                px = (int) ((x + 60) + 3 + (((60f - (byteCount * commentFont.Size)) + commentFont.Size) / 2f));
                                width = (int) (commentFont.Size * byteCount);
                            }
                            py = (int) ((y + 60) - commentFont.GetHeight());
                            g.DrawString(comment, commentFont, Brushes.SeaGreen, new System.Drawing.Rectangle(px, py, width, (int) commentFont.GetHeight()));
                        }
                        font.Dispose(); commentFont.Dispose();
                        return;
                    }
                case 15:
                    // Type 15 draws the coil with PLS as the keyword, uses the MonState background
                    // of type 12, and shifts its comment box one column right like type 14.
                    if (this.MonState <= 1)
                    {
                        g.FillRectangle(Brushes.White, x, y, 60, 60);
                    }
                    else if (this.MonState == 2)
                    {
                        g.FillRectangle(Brushes.SkyBlue, x, y, 60, 60);
                    }
                {
                    int px = x - 60 - 3;
                    int py = y + 30;
                    BaseCell prev = (BaseCell) this.PreNodeList[0];
                    if (this.Row == prev.Row)
                    {
                        g.DrawLine(Pens.Black, px - 3, py, px + 60, py);
                    }
                    else
                    {
                        g.DrawLine(Pens.Black, px + 3, py, px + 60, py);
                    }
                    g.DrawLine(Pens.Black, x + 60, py, x + 0x7e, py);
                    px = x;
                    g.DrawLine(Pens.Black, px - 3, py, px + 12, py);
                    g.DrawLine(Pens.Black, px + 0x30, py, px + 60, py);
                    px += 12;
                    py = y + 20;
                    g.DrawArc(Pens.Black, px, py, 36, 20, 156, 48);
                    g.DrawArc(Pens.Black, px, py, 36, 20, 336, 48);
                    System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                    px += (int) (36f - (font.Size * 3f)) / 2;
                    py += (20 - font.Height) / 2;
                    g.DrawString("PLS", font, Brushes.Black, (float) px, (float) py);
                    px = (int) (x + (((60f - (this.CellName.Length * font.Size)) + font.Size) / 2f));
                    py = (int) ((y + 20) - font.GetHeight());
                    if (!this.IsError)
                    {
                        g.DrawString(this.CellName, font, Brushes.Black, (float) px, (float) py);
                    }
                    else
                    {
                        g.DrawString(this.CellName, font, Brushes.Red, (float) px, (float) py);
                    }
                    System.Drawing.Font commentFont = new System.Drawing.Font("幼圆", 10f, FontStyle.Regular);
                    if (this.CellName.CompareTo("???") != 0)
                    {
                        string comment = Project.Read_Variable_Comments(this.CellName);
                        int byteCount = System.Text.Encoding.GetEncoding("GB2312").GetByteCount(comment);
                        int width;
                        if ((commentFont.Size * byteCount) > 60f)
                        {
                            // Long comments are pinned to the left edge of the next column, x +
                            // 63, with a 60-pixel box.
                            px = (x + 60) + 3;
                            width = 60;
                        }
                        else
                        {
                            px = (int) ((x + 60) + 3 + (((60f - (byteCount * commentFont.Size)) + commentFont.Size) / 2f));
                            width = (int) (commentFont.Size * byteCount);
                        }
                        py = (int) ((y + 60) - commentFont.GetHeight());
                        g.DrawString(comment, commentFont, Brushes.SeaGreen, new System.Drawing.Rectangle(px, py, width, (int) commentFont.GetHeight()));
                    }
                    font.Dispose(); commentFont.Dispose();
                    return;
                }
                case 0x10:
                    // Type 0x10 (16) matches type 15, with PLF as the keyword.
                    if (this.MonState <= 1)
                    {
                        g.FillRectangle(Brushes.White, x, y, 60, 60);
                    }
                    else if (this.MonState == 2)
                    {
                        g.FillRectangle(Brushes.SkyBlue, x, y, 60, 60);
                    }
                {
                    int px = x - 60 - 3;
                    int py = y + 30;
                    BaseCell prev = (BaseCell) this.PreNodeList[0];
                    if (this.Row == prev.Row)
                    {
                        g.DrawLine(Pens.Black, px - 3, py, px + 60, py);
                    }
                    else
                    {
                        g.DrawLine(Pens.Black, px + 3, py, px + 60, py);
                    }
                    g.DrawLine(Pens.Black, x + 60, py, x + 0x7e, py);
                    px = x;
                    g.DrawLine(Pens.Black, px - 3, py, px + 12, py);
                    g.DrawLine(Pens.Black, px + 0x30, py, px + 60, py);
                    px += 12;
                    py = y + 20;
                    g.DrawArc(Pens.Black, px, py, 36, 20, 156, 48);
                    g.DrawArc(Pens.Black, px, py, 36, 20, 336, 48);
                    System.Drawing.Font font = new System.Drawing.Font("Courier", 10f, FontStyle.Regular);
                    px += (int) (36f - (font.Size * 3f)) / 2;
                    py += (20 - font.Height) / 2;
                    g.DrawString("PLF", font, Brushes.Black, (float) px, (float) py);
                    px = (int) (x + (((60f - (this.CellName.Length * font.Size)) + font.Size) / 2f));
                    py = (int) ((y + 20) - font.GetHeight());
                    if (!this.IsError)
                    {
                        g.DrawString(this.CellName, font, Brushes.Black, (float) px, (float) py);
                    }
                    else
                    {
                        g.DrawString(this.CellName, font, Brushes.Red, (float) px, (float) py);
                    }
                    System.Drawing.Font commentFont = new System.Drawing.Font("幼圆", 10f, FontStyle.Regular);
                    if (this.CellName.CompareTo("???") != 0)
                    {
                        string comment = Project.Read_Variable_Comments(this.CellName);
                        int byteCount = System.Text.Encoding.GetEncoding("GB2312").GetByteCount(comment);
                        int width;
                        if ((commentFont.Size * byteCount) > 60f)
                        {
                            // The same one-column shift as types 14 and 15 applies to this comment
                            // box.
                            px = (x + 60) + 3;
                            width = 60;
                        }
                        else
                        {
                            px = (int) ((x + 60) + 3 + (((60f - (byteCount * commentFont.Size)) + commentFont.Size) / 2f));
                            width = (int) (commentFont.Size * byteCount);
                        }
                        py = (int) ((y + 60) - commentFont.GetHeight());
                        g.DrawString(comment, commentFont, Brushes.SeaGreen, new System.Drawing.Rectangle(px, py, width, (int) commentFont.GetHeight()));
                    }
                    font.Dispose(); commentFont.Dispose();
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a cell placed on the grid. Row2 starts equal to Row, Row3 stays 0, the name is
        /// the "???" placeholder that Draw treats as naming no variable, and both link lists start
        /// empty.
        /// </summary>
        public BaseCell(int type, int row, int col, Net net)
        {
            this.Type = type;
            this.Row = row;
            this.Row2 = row;
            this.Col = col;
            this.CellName = "???";
            this.PrntNet = net;
            this.IsError = false;
            this.PreNodeList = new System.Collections.ArrayList();
            this.AftNodeList = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Builds an unplaced cell that has only a type and a name: row and column are 0, there is
        /// no owning net, and there are no links.
        /// </summary>
        public BaseCell(int type, string name)
        {
            this.Type = type;
            this.Row = this.Row2 = 0;
            this.Col = 0;
            this.CellName = name;
            this.PrntNet = null;
            this.IsError = false;
            this.PreNodeList = new System.Collections.ArrayList();
            this.AftNodeList = new System.Collections.ArrayList();
            this.Update = false;
        }
    }
}
