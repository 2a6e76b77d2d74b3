using System;
using System.Collections;
using System.Windows.Forms;

namespace TelmeRel.PLC
{
    /// <summary>
    /// 元件监视: the devices entered through AddMonitor are sent to the controller as a watch list
    /// (the layout MonitorAll.ConPDU writes) and their values read back on every timer tick while
    /// the window is open.
    /// </summary>
    public class Monitor : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Timer timer1;

        //AddMonitor 登录的字元件和位元件
        private ArrayList ByteCells = new ArrayList();
        private ArrayList BitCells = new ArrayList();
        //读监控结果的命令和各自的返回长度
        private ArrayList ReadList = new ArrayList();
        private ArrayList ReadLen = new ArrayList();
        private byte[] Result;
        private int Pos;//第一帧中的字元件数
        private bool Ready = false;//监控表已下发

        public Monitor()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(8, 8);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(392, 300);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 20;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "软元件";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "ON/OFF";
            this.columnHeader3.Width = 70;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "当前值";
            this.columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "线圈";
            this.columnHeader5.Width = 60;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "触点";
            this.columnHeader6.Width = 60;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(408, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "登陆";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(408, 40);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "删除";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Monitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 316);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.MaximizeBox = false;
            this.Name = "Monitor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "元件监视";
            this.ResumeLayout(false);

        }

        private void button1_Click(object sender, EventArgs e)//登陆
        {
            //对话框打开期间不读，关闭后重新下发监控表
            timer1.Enabled = false;
            AddMonitor am = new AddMonitor(ByteCells, BitCells, listView1);
            am.ShowDialog();
            // This forces the next tick to resend the watch list with the edited cells.
            Ready = false;
            timer1.Enabled = true;
        }

        private void button2_Click(object sender, EventArgs e)//删除
        {
            if (listView1.SelectedItems.Count == 0) return;
            ListViewItem item = listView1.SelectedItems[0];
            string name = item.SubItems[1].Text;
            //同一软元件可以登陆多次，每种单元只删一个
            foreach (ArrayList list in new ArrayList[] { ByteCells, BitCells })
                for (int sub = 0; sub < 3; sub++)
                    foreach (MonitorCell mc in list)
                        if (mc.CellName == name && mc.Sub == sub) { list.Remove(mc); break; }
            listView1.Items.Remove(item);
            Ready = false;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (ByteCells.Count + BitCells.Count == 0) return;
            if (!Ready) Ready = ConPDU() == 0;
            if (!Ready || !ReadRslt())
            {
                //失败只提示一次，停止读取
                timer1.Enabled = false;
                MessageBox.Show("监控失败!");
                return;
            }
            // Column 2 is ON/OFF, 3 is 当前值, 4 is 线圈 and 5 is 触点. A bit cell with Sub 1 goes to
            // column 4, and one with Sub 2 to column 5.
            foreach (ListViewItem item in listView1.Items)
            {
                foreach (MonitorCell mc in ByteCells)
                    if (mc.CellName == item.SubItems[1].Text)
                        SetText(item, 3, mc.Value.ToString());
                //位元件的值放在ON/OFF列，计时器和计数器的线圈和触点放在各自的列
                foreach (MonitorCell mc in BitCells)
                    if (mc.CellName == item.SubItems[1].Text)
                        SetText(item, mc.Sub == 0 ? 2 : 3 + mc.Sub, mc.Value == 1 ? "ON" : "OFF");
            }
        }

        private void SetText(ListViewItem item, int col, string text)
        {
            if (item.SubItems[col].Text != text) item.SubItems[col].Text = text;
        }

        /// <summary>
        /// 下发监控表：字元件数+0x8083、位元件数、前27个字元件地址、固定的12个字符、其余字元件地址、
        /// 位元件地址，每帧最多64字节，从0x1400起，与MonitorAll.ConPDU下发的相同；再形成读结果的命令
        /// </summary>
        private int ConPDU()
        {
            // The count is added to 0x8083 and sent low byte first. 3 word cells give "8086", sent
            // as "8680", and 10 bit cells give "0A00".
            string str = (0x8083 + ByteCells.Count).ToString("X4");
            string list = str.Substring(2) + str.Substring(0, 2);
            str = BitCells.Count.ToString("X4");
            list += str.Substring(2) + str.Substring(0, 2);
            // The reply carries 12 characters for the fixed entry, and ReadRslt skips them at the
            // same point.
            int rtlen = 12;
            Pos = Math.Min(ByteCells.Count, 27);
            for (int i = 0; i < ByteCells.Count; i++)
            {
                if (i == Pos) list += "140E180E060E";
                list += System.Text.Encoding.ASCII.GetString(((MonitorCell)ByteCells[i]).Addr);
                rtlen += ((MonitorCell)ByteCells[i]).RBytes;
            }
            // With 27 or fewer word cells the loop never reaches Pos, so the fixed entry is
            // appended here.
            if (ByteCells.Count == Pos) list += "140E180E060E";
            foreach (MonitorCell mc in BitCells)
                list += System.Text.Encoding.ASCII.GetString(mc.Addr);
            // Bit results are packed eight per byte, two hex characters each, so 10 bit cells take
            // 4 characters.
            rtlen += (BitCells.Count + 7) / 8 * 2;

            ReadList.Clear();
            ReadLen.Clear();
            for (int k = 0; k < rtlen; k += 128)
            {
                // Results are read at most 128 characters at a time from 0x1790. 140 characters
                // become reads with n = 64 and n = 6, and replies of 132 and 16 bytes.
                int n = Math.Min(128, rtlen - k) / 2;
                ReadList.Add(Frame("E00" + (0x1790 + k / 2).ToString("X4") + n.ToString("X2")));
                ReadLen.Add(n * 2 + 4);
            }
            // Index 0 is unused, because ReadRslt fills from 1.
            Result = new byte[rtlen + 1];

            if (!ComPort.ReadyForMonitor())
                return -1;
            for (int k = 0; k < list.Length; k += 128)
            {
                string data = list.Substring(k, Math.Min(128, list.Length - k));
                // The watch list goes out in chunks of 128 characters, addressed from 0x1400 by
                // byte.
                byte[] pdu = Frame("E10" + (0x1400 + k / 2).ToString("X4") + (data.Length / 2).ToString("X2") + data);
                if (!ComPort.MonitorAddr(pdu, pdu.Length))
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// 读监控结果，按MonitorAll.InvokFun的顺序取出各元件的值
        /// </summary>
        private bool ReadRslt()
        {
            // 132 is the longest reply: a full 128-character read plus 4.
            byte[] reply = new byte[132];
            int index = 1;
            for (int i = 0; i < ReadList.Count; i++)
            {
                int len = (int)ReadLen[i];
                if (!ComPort.ReadMtRslt((byte[])ReadList[i], ref reply, len))
                    return false;
                // Only len - 4 bytes from reply[1] are kept, dropping the leading byte and the
                // last three.
                Array.Copy(reply, 1, Result, index, len - 4);
                index += len - 4;
            }
            index = 1;
            for (int i = 0; i < ByteCells.Count; i++)
            {
                if (i == Pos) index += 12;
                // This must walk the cells in the same order, and with the same 12-character gap,
                // that ConPDU used.
                MonitorAll.GetByteCellValue((MonCell)ByteCells[i], Result, ref index);
            }
            if (ByteCells.Count == Pos) index += 12;
            for (int i = 0; i < BitCells.Count; i++)
            {
                //每8个位元件一个字节，两个十六进制字符，高位在前
                MonCell bitCell = (MonCell)BitCells[i];
                int j = index + 2 * (i / 8);
                // This takes bit i of the byte, counted from the low end. "A5" is 0xA5, so cell 0
                // is ON and cell 1 is OFF.
                bitCell.Value = (MonitorAll.ASC2Dex(Result[j]) << 4 | MonitorAll.ASC2Dex(Result[j + 1])) >> (i % 8) & 1;
            }
            return true;
        }

        private static byte[] Frame(string text)
        {
            // The frame holds 0x02, the text, 0x03, then two bytes not set here. CalCheck gets the
            // span that starts after 0x02.
            byte[] pdu = new byte[text.Length + 4];
            pdu[0] = 0x02;
            System.Text.Encoding.ASCII.GetBytes(text, 0, text.Length, pdu, 1);
            pdu[text.Length + 1] = 0x03;
            ComPort.CalCheck(pdu, 1, text.Length + 2);
            return pdu;
        }
    }
}
