/*
 * Represents a function-block cell of a ladder diagram: an instruction name, lists of source and
 * destination operands, and value lists for monitoring. One constructor builds an empty block
 * inside a net. The other copies another block's operands into a new net, with empty link lists.
 * Draw turns the cell's column and row into pixels through PaintPLC.RC2XY. It then draws the feed
 * wire, a light-yellow box with a title band and two operand lines, and, when MonState is 2, the
 * current values to the right of the box.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeRel
{
    [Serializable]
    public class FunCell : BaseCell
    {
        public string FunType;
        public string Cmd;
        /// <summary>
        /// When true, Draw puts a "D" before Cmd in the title; IsPluse adds a "P" after it, so
        /// DMOVP comes from Cmd MOV with both flags set.
        /// </summary>
        public bool IsD32;
        public bool IsPluse;
        /// <summary>
        /// Number of SrcList entries that Draw and the copy constructor read; if it exceeds
        /// SrcList.Count, indexing throws ArgumentOutOfRangeException.
        /// </summary>
        public int SrcCount;
        public ArrayList SrcList;
        public int DstCount;
        public ArrayList DstList;

        /// <summary>
        /// Shown beside the inputs only when MonState is 2; Draw casts every entry to String, so
        /// other element types throw. The constructors replace this initial list.
        /// </summary>
        public ArrayList SrcVList = new ArrayList();

        public ArrayList DstVList = new ArrayList();

        /// <summary>
        /// Passes the FunBlock type number (17) with 1 and 12 to the base and starts with no
        /// operands.
        /// </summary>
        public FunCell(Net prnt) : base((int)PLCConfig.FunBlock, 1, 12, prnt) 
        {
            this.SrcCount = 0;
            this.SrcList = new ArrayList();
            this.SrcVList = new ArrayList();
            this.DstCount = 0;
            this.DstList = new ArrayList();
            this.DstVList = new ArrayList();
        }

        public FunCell(BaseCell cell, Net prnet)
        {
            // Throws InvalidCastException unless cell is a FunCell. The link lists and value lists
            // start empty, so the copy is not wired to the source cell's neighbours.
            FunCell fcl = (FunCell)cell;
            this.Type = cell.Type;
            this.Row = cell.Row;
            this.Row2 = cell.Row2;
            this.Row3 = cell.Row3;
            this.Index = cell.Index;
            this.Index2 = cell.Index2;
            this.Col = cell.Col;
            this.PrntNet = prnet;
            this.PreNodeList = new ArrayList();
            this.AftNodeList = new ArrayList();
            this.Update = cell.Update;
            this.IsError = cell.IsError;
            this.FunType = fcl.FunType;
            this.Cmd = fcl.Cmd;
            this.IsD32 = fcl.IsD32;
            this.IsPluse = fcl.IsPluse;
            this.SrcCount = fcl.SrcCount;
            this.SrcList = new ArrayList();
            this.SrcVList = new ArrayList();
            for (int i = 0; i < this.SrcCount; i++)
                this.SrcList.Add(fcl.SrcList[i].ToString()); 
            this.DstCount = fcl.DstCount;
            this.DstList = new ArrayList();
            this.DstVList = new ArrayList();
            for (int i = 0; i < this.DstCount; i++)
                this.DstList.Add(fcl.DstList[i].ToString());
        }

        /// <summary>
        /// 绘制功能模块方框
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            int x = this.Col; int y = this.Row;
            PaintPLC.RC2XY(ref x, ref y);
            // The feed wire runs at mid height (y + 30) from one pitch left of the box (x - 63) to
            // its left edge.
            int lx = x - PLCConfig.SIDE - PLCConfig.SLIDE;
            int ly = y + PLCConfig.SIDE/2;
            // Needs at least one predecessor, because an empty PreNodeList throws here. On that
            // predecessor's row the wire starts 3 px further left (x - 66); on any other row it
            // starts 3 px to the right (x - 60).
            BaseCell front = (BaseCell)(this.PreNodeList[0]);
            if(this.Row == front.Row)
                g.DrawLine(Pens.Black, lx - PLCConfig.SLIDE, ly, x, ly);
            else 
                g.DrawLine(Pens.Black, lx + PLCConfig.SLIDE, ly, x, ly);

            // The box spans two cell pitches: 2 * 63 = 126 px wide and SIDE = 60 px high.
            int width = 2 * (PLCConfig.SIDE + PLCConfig.SLIDE);
            int rx = x + width;
            int by = y + PLCConfig.SIDE;

            g.FillRectangle(Brushes.LightYellow, x, y, width, PLCConfig.SIDE); 
            g.DrawLine(Pens.Black, x, y, rx, y);
            g.DrawLine(Pens.Black, rx, y, rx, by);
            g.DrawLine(Pens.Black, rx, by, x, by);
            g.DrawLine(Pens.Black, x, by, x, y);

            string pgmstr = "";
            if (this.IsD32) pgmstr += "D";
            pgmstr += this.Cmd;
            if (this.IsPluse) pgmstr += "P";

            // Divider one third down (y + 20). The title ends just above it, the input line ends
            // at two thirds (y + 40) and the output line at the bottom (y + 60).
            g.DrawLine(Pens.Black, x, y + PLCConfig.SIDE/3, rx, y + PLCConfig.SIDE/3);
            // A new Font is created on every draw and disposed at its end.
            Font f = new Font("Courier", PLCConfig.FONTSIZE, FontStyle.Regular);
            // Centring takes each character as f.Size (10) px wide: "DMOVP" gives x + (126 - 50) /
            // 2 = x + 38.
            int tx = (int)(x + (width - pgmstr.Length*f.Size)/2);
            int ty = (int)(y + PLCConfig.SIDE/3 - f.GetHeight());
            g.DrawString(pgmstr, f, Brushes.Black, tx, ty);
            string fitstr = "I: ";
            // Each operand is followed by ", ", the last included; the rectangle clips text wider
            // than 123 px.
            for (int i = 0; i < this.SrcCount; i++)
                fitstr += this.SrcList[i].ToString()+", ";
            tx = x + PLCConfig.SLIDE; 
            ty = (int)(y + 2*PLCConfig.SIDE/3 - f.GetHeight());
            g.DrawString(fitstr, f, Brushes.Black, 
                new Rectangle(tx, ty, width - PLCConfig.SLIDE, (int)f.GetHeight()));
            string fotstr = "O: ";
            for (int i = 0; i < this.DstCount; i++)
                fotstr += this.DstList[i].ToString() + ", ";
            tx = x + PLCConfig.SLIDE; 
            ty = (int)(y + PLCConfig.SIDE - f.GetHeight());
            g.DrawString(fotstr, f, Brushes.Black, 
                new Rectangle(tx, ty, width - PLCConfig.SLIDE, (int)f.GetHeight()));

            if (this.MonState == 2)
            {
                // x + 126 equals rx, the box's right edge, so values appear just outside the box,
                // clipped to 120 px.
                tx = x + 2*PLCConfig.SLIDE + 120;
                ty = (int)(y + 2*PLCConfig.SIDE/3 - f.GetHeight());
                string tmpstr = "";
                foreach (String tmpV in this.SrcVList)
                    tmpstr += tmpV + ", ";
                g.DrawString(tmpstr, 
                    f, Brushes.Black, 
                    new Rectangle(tx, ty, 
                        2*PLCConfig.SIDE, 
                        (int)f.GetHeight()));

                tmpstr = "";
                foreach (String tmpV in this.DstVList)
                    tmpstr += tmpV + ", ";
                ty = (int)(y + PLCConfig.SIDE - f.GetHeight());
                g.DrawString(tmpstr, f, Brushes.Black,
                    new Rectangle(tx, ty,
                        2 * PLCConfig.SIDE,
                        (int)f.GetHeight()));
            }
            f.Dispose();
        }
    
    }
}
