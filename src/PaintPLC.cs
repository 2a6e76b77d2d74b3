/*
 * Converts between panel pixels and ladder grid positions and draws on a WinForms Graphics. It
 * draws the focus box around a selected cell, clears it, sets the panel height and repaints
 * everything. RC2XY and XY2RC share the 63-px pitch from PLCConfig, and each drawing method finds
 * a cell by passing its Col and Row through RC2XY. The focus box shape depends only on cell type:
 * an 819-px band for nets, a three-pitch box for types from OutNull up, and one cell otherwise.
 * CancelFcs whites out the same area and redraws the cell.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace TelmeRel
{
    public static class PaintPLC
    {
        /// <summary>
        /// 将widget坐标系(x, y)，转换为梯形图单元格坐标系(col, row)
        /// XY2RC
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        public static void XY2RC(ref int col, ref int row)
        {
            // Integer division truncates toward zero: x = 80 gives (80 - 12) / 63 + 1 = 2. Any x
            // from -50 to 74, including the margin left of column 1, gives 1 (x = 0 gives -12 / 63
            // = 0, then + 1).
            col = (col - PLCConfig.SX - PLCConfig.BUSWDTH) / (PLCConfig.SIDE + PLCConfig.SLIDE) + 1;
            row = (row - PLCConfig.SY) / (PLCConfig.SIDE + PLCConfig.SLIDE) + 1;
        }

        /// <summary>
        /// 将梯形图坐标系的左上角横纵坐标(x, y)，转化为widget坐标系
        /// RC2XY
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void RC2XY(ref int x, ref int y)
        {
            // Inverse of XY2RC for a cell's top-left corner: column 2, row 1 gives (75, 5).
            x = PLCConfig.SX + PLCConfig.BUSWDTH + (x - 1) * (PLCConfig.SIDE + PLCConfig.SLIDE);
            y = PLCConfig.SY + (y - 1) * (PLCConfig.SIDE + PLCConfig.SLIDE);
        }

        /// <summary>
        /// 绘制编辑状态的选框
        /// </summary>
        /// <param name="fcscell"></param>
        /// <param name="g"></param>
        public static void PaintFcs(BaseCell fcscell, Graphics g)
        {
            int x = fcscell.Col; int y = fcscell.Row;
            PaintPLC.RC2XY(ref x, ref y);
            Pen p = new Pen(Color.Black, 1);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            if (fcscell.Type == (int)PLCConfig.NetPLC)
            {
                g.DrawLine(p, x, y, x + 819, y);
                g.DrawLine(p, x + 819 - 1, y, x + 819 - 1, y + PLCConfig.SIDE);
                g.DrawLine(p, x + 819, y + PLCConfig.SIDE, x, y + PLCConfig.SIDE);
                g.DrawLine(p, x, y + PLCConfig.SIDE, x, y);
            }
            else if (fcscell.Type >= (int)PLCConfig.OutNull)
            {
                // Spans x - 63 to x + 126: one pitch to the left of the cell plus the 126-px box
                // that FunCell draws, 189 px in all.
                g.DrawLine(p, x - PLCConfig.SIDE - PLCConfig.SLIDE, y, x + 2*PLCConfig.SIDE + 2*PLCConfig.SLIDE, y);
                g.DrawLine(p, x + 2*PLCConfig.SIDE + 2*PLCConfig.SLIDE, y, x + 2 * PLCConfig.SIDE + 2*PLCConfig.SLIDE, y + PLCConfig.SIDE);
                g.DrawLine(p, x + 2 * PLCConfig.SIDE + 2*PLCConfig.SLIDE, y + PLCConfig.SIDE,
                    x - PLCConfig.SIDE - PLCConfig.SLIDE, y + PLCConfig.SIDE);
                g.DrawLine(p, x - PLCConfig.SIDE - PLCConfig.SLIDE, y + PLCConfig.SIDE,
                    x - PLCConfig.SIDE - PLCConfig.SLIDE, y);
            }
            else
            { 
                g.DrawLine(p, x, y, x + PLCConfig.SIDE, y);
                g.DrawLine(p, x + PLCConfig.SIDE, y, x + PLCConfig.SIDE, y + PLCConfig.SIDE);
                g.DrawLine(p, x + PLCConfig.SIDE, y + PLCConfig.SIDE, x, y + PLCConfig.SIDE);
                g.DrawLine(p, x, y + PLCConfig.SIDE, x, y);
            }
            p.Dispose();
        }

        /// <summary>
        /// 取消选框绘制
        /// </summary>
        /// <param name="fcscell"></param>
        /// <param name="g"></param>
        public static void CancelFcs(BaseCell fcscell, Graphics g)
        {
            int x = fcscell.Col; int y = fcscell.Row;
            PaintPLC.RC2XY(ref x, ref y);
            if (fcscell.Type == (int)PLCConfig.NetPLC)
                g.FillRectangle(Brushes.White, x, y, 820, PLCConfig.SIDE + 1);
            else if (fcscell.Type >= (int)PLCConfig.OutNull)
            {
                // The 190-px width covers the 189-px focus box plus its right border pixel; the
                // height of SIDE + 1 likewise covers the bottom line.
                g.FillRectangle(Brushes.White, 
                    x - PLCConfig.SIDE - PLCConfig.SLIDE, 
                    y, 
                    190, 
                    PLCConfig.SIDE + 1);
                // The cleared area reaches one pitch to the left and can erase part of the
                // predecessor, so that cell is redrawn; an empty PreNodeList throws.
                BaseCell front = (BaseCell)fcscell.PreNodeList[0];
                front.Draw(g);
            }
            else
            {
                g.FillRectangle(Brushes.White, x, y, PLCConfig.SIDE + 1, PLCConfig.SIDE + 1);
            }
                
            // Redrawing the cell last puts it back over the white fill.
            fcscell.Draw(g);
        }

        /// <summary>
        /// 设置paintpanel大小
        /// </summary>
        /// <param name="netlist"></param>
        /// <param name="paintpanel"></param>
        public static void SetPaintPanel(ArrayList netlist, Panel paintpanel)
        {
            int tmpx = paintpanel.Size.Width;
            Net tmpnet = (Net)netlist[netlist.Count - 1];
            // Height reaches one row past the last net's Row2: Row2 = 4 gives 5 + 63 * 5 = 320 px.
            // An empty netlist throws ArgumentOutOfRangeException.
            int tmpy = PLCConfig.SY + (PLCConfig.SIDE + PLCConfig.SLIDE)*(tmpnet.Row2 + 1); 
            paintpanel.Size = new Size(tmpx, tmpy);
        }

        /// <summary>
        /// Everything is drawn into an off-screen bitmap and then copied in one step to avoid
        /// flicker. The bitmap, its Graphics and the brush are disposed afterwards.
        /// </summary>
        public static void PaintAll(ArrayList netlist, int width, int height, Graphics display)
        {
            Rectangle r = new Rectangle(0, 0, width, height);
            Image ingmap = new Bitmap(r.Width, r.Height);
            Graphics window = Graphics.FromImage(ingmap);
            SolidBrush b = new SolidBrush(Color.White);
            // The bitmap is cleared to white first, so nets draw onto a blank image.
            window.FillRectangle(Brushes.White, r);
            // Nets draw in list order, so a later net paints over any area it shares with an
            // earlier one.
            foreach (Net n in netlist)
            {
                n.Draw(window);
            }
            display.DrawImage(ingmap, r);
            b.Dispose();
            window.Dispose();
            ingmap.Dispose();
        }

    }
}
