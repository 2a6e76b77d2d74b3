/*
 * Test dialog that forces single bit devices on or off and writes 16- or 32-bit values into word
 * devices over the serial link. Each button handler checks the typed name against
 * Project.VariableConfigArray and turns the letter and number into an address. It then builds an
 * ASCII command text and passes it to SendCmd. SendCmd frames the text, pauses any running
 * monitor, waits for a one-byte reply and reports success when that byte is 0x06. While ShowResult
 * is set, each attempt is appended to the result list as name, operation and success or failure.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
namespace TelmeRel
{
    public partial class CellTest : Form
    {
        /// <summary>
        /// Toggled by the hide/show button. When false, the handlers still send their commands but
        /// append nothing to the result list.
        /// </summary>
        bool ShowResult = true;
        private MainForm MF;
        public CellTest()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Selects the first entry of both combo boxes (decimal, 16-bit), so 设置按钮_Click always
        /// finds a radix and a width chosen.
        /// </summary>
        public CellTest(MainForm mf)
        {
            InitializeComponent();
            进制.SelectedIndex = 0;
            位数.SelectedIndex = 0;
        }

        

        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Flips ShowResult and relabels the button so it offers the opposite action next time.
        /// </summary>
        private void 不显示执行结果按钮_Click(object sender, EventArgs e)
        {
            if (ShowResult)
            {
                ShowResult = false;
                不显示执行结果按钮.Text = "显示执行结果";
            }
            else
            {
                ShowResult = true;
                不显示执行结果按钮.Text = "不显示执行结果";
            }
        }

        /// <summary>
        /// Forces the named bit device on. The base offset for its letter plus its index gives the
        /// address. For example, Y10 is octal 8, so 3072 + 8 = 3080, which is hex 0C08,
        /// byte-swapped to 080C, giving the command E7080C.
        /// </summary>
        private void 强制On按钮_Click(object sender, EventArgs e)
        {
            string name = 位元件名.Text.Trim().ToUpper();
            int index = -1;
            char cell = ' ';
            if (!CheckBitCellName(name, ref cell, ref index))
            {
                MessageBox.Show("请输入正确的位元件名");
                return;
            }

            //Y M L S T C
            string cmd = "";
            int pos = -1;
            switch (cell)
            {
                case 'X':
                    pos = 4608;
                    break;
                case 'Y':
                    pos = 3072;
                    break;
                case 'M':
                    // M8000 and above start at 3584 (M8000 is 3584, as AddMonitor computes); below
                    // that the index is the offset itself.
                    if (index >= 8000)
                        pos = 3584 - 8000;
                    else
                        pos = 0;
                    
                    break;
                case 'S':
                    pos = 5120;
                    break;
                case 'T':
                    pos = 4096;
                    break;
                case 'C':
                    pos = 3840;
                    break;
                case 'U':
                    break;
                case 'V':
                    break;
                case 'W':
                    break;
            }

            // Decimal2HexStr pads the address to four hex digits and SwapBytes puts the low byte
            // first. M100 gives 0064, sent as 6400. M8002 gives 3584 + 2 = 3586, which is 0E02,
            // sent as 020E.
            cmd = "E7" + SwapBytes(Decimal2HexStr(pos + index, 4));
            bool result = SendCmd(cmd);
            if (ShowResult)
            {
                ListViewItem item = new ListViewItem();
                item.Text = 位元件名.Text.Trim().ToUpper();
                item.SubItems.Add("强制On");
                if (result)
                    item.SubItems.Add("成功");
                else
                    item.SubItems.Add("失败");
                执行结果ListView.Items.Add(item);
                item.EnsureVisible();
            }
        }

        /// <summary>
        /// Converts dec to lowercase hex padded with leading zeros to length digits, e.g. (255, 4)
        /// gives 00ff. A result with exactly length + 1 digits is returned as is; more digits than
        /// that shows a message and returns null.
        /// </summary>
        private string Decimal2HexStr(int dec, int length)
        {
            string hex = System.Convert.ToString(dec, 16);
            if (hex.Length > length + 1)
            {
                MessageBox.Show("Decimal2HexStr 函数转换超出范围，给定的十进制数转换后超出长度");
                return null;
            }
            if (hex.Length < length)
            {
                int c = length - hex.Length;
                for (int i = 0; i < c; i++)
                {
                    hex = hex.Insert(0, "0");
                }
            }
            return hex;
        }

        /// <summary>
        /// Swaps the two 2-character halves of each 4-character group, ABCD to CDAB, so a hex word
        /// goes out low byte first (0C08 becomes 080C). The input is upper-cased first. A length
        /// that is not a multiple of 4 shows a message and returns null.
        /// </summary>
        private string SwapBytes(string src)
        {
            if (src.Length % 4 != 0)
            {
                MessageBox.Show("生成的字节数应该是4的倍数");
                return null;
            }
            src = src.ToUpper();
            char[] tmp = src.ToCharArray();
            string swaped;
            char ch;
            int i = 0;
            while (i < src.Length)
            {
                ch = tmp[i];
                tmp[i] = tmp[i + 2];
                tmp[i + 2] = ch;
                ch = tmp[i + 1];
                tmp[i + 1] = tmp[i + 3];
                tmp[i + 3] = ch;
                i += 4;
            }
            swaped = new string(tmp);
            return swaped;
        }

        /// <summary>
        /// Accepts only names that start with X, Y, M, S, T or C. index gets the value used for
        /// addressing, read as octal for X and Y (X17 gives 15). number keeps the same digits read
        /// as decimal (17) for the range check. A bare letter, any non-digit, or an 8 or 9 in an
        /// X/Y name makes parsing throw, and the name is rejected.
        /// </summary>
        private bool CheckBitCellName(string cellname,ref char cell,ref int index)
        {
            if (cellname == "" || (cellname[0] != 'X' && cellname[0] != 'Y' && cellname[0] != 'M' && cellname[0] != 'S'
                && cellname[0] != 'T' && cellname[0] != 'C'))
                return false;

            string str_index = cellname.Substring(1,cellname.Length - 1);
            cell = cellname[0];
            index = 0;
            int number = 0;
            try
            {
                if (cell == 'X' || cell == 'Y')
                    index = Convert.ToInt32(str_index, 8);
                else
                    index = Convert.ToInt32(str_index);
                number = Convert.ToInt32(str_index);
            }
            catch
            {
                return false;
            }

            bool isin = false;
            // The name is only valid if some configured range with the same leading letter
            // contains its digits read as decimal (PLCInfo.cfg writes X and Y ranges as the
            // octal digits, e.g. X 0-377); an empty configuration rejects everything.
            foreach (VariableConfig cfg in Project.VariableConfigArray)
            {
                if (cfg.Name[0] == cell && number >= cfg.Start && number <= cfg.End)
                {
                    isin = true;
                    break;
                }
            }
            return isin;
        }

        /// <summary>
        /// Uses the same validation and addressing as 强制On按钮_Click. Only the command prefix
        /// differs: E8 instead of E7.
        /// </summary>
        private void 强制Off按钮_Click(object sender, EventArgs e)
        {
            string name = 位元件名.Text.Trim().ToUpper();
            int index = -1;
            char cell = ' ';
            if (!CheckBitCellName(name, ref cell,ref index))
            {
                MessageBox.Show("请输入正确的位元件名");
                return;
            }
            //Y M L S T C
            string cmd = "";
            int pos = -1;
            switch (cell)
            {
                case 'X':
                    pos = 4608;
                    break;
                case 'Y':
                    pos = 3072;
                    break;
                case 'M':
                    if (index >= 8000)
                        pos = 3584 - 8000;
                    else
                        pos = 0;
                    break;
                case 'S':
                    pos = 5120;
                    break;
                case 'T':
                    pos = 4096;
                    break;
                case 'C':
                    pos = 3840;
                    break;
                case 'U':
                    break;
                case 'V':
                    break;
                case 'W':
                    break;
            }

            cmd = "E8" + SwapBytes(Decimal2HexStr(pos + index, 4));
            bool result = SendCmd(cmd);
            if (ShowResult)
            {
                ListViewItem item = new ListViewItem();
                item.Text = 位元件名.Text.Trim().ToUpper();
                item.SubItems.Add("强制Off");
                if (result)
                    item.SubItems.Add("成功");
                else
                    item.SubItems.Add("失败");
                执行结果ListView.Items.Add(item);
                item.EnsureVisible();
            }
        }

        /// <summary>
        /// Word-device counterpart of CheckBitCellName. The name must be T, C, D, V or Z followed
        /// by a decimal number inside a configured range for that letter; for example, D100 gives
        /// index 100.
        /// </summary>
        private bool CheckByteCellName(string cellname, ref char cell, ref int index)
        {
            if (cellname == "" || (cellname[0] != 'T' && cellname[0] != 'C'
                && cellname[0] != 'D' && cellname[0] != 'V' && cellname[0] != 'Z'))
                return false;

            string str_index = cellname.Substring(1, cellname.Length - 1);
            cell = cellname[0];
            index = 0;
            try
            {
                  index = Convert.ToInt32(str_index);
            }
            catch
            {
                return false;
            }

            bool isin = false;
            foreach (VariableConfig cfg in Project.VariableConfigArray)
            {
                if (cfg.Name[0] == cell && index >= cfg.Start && index <= cfg.End)
                {
                    isin = true;
                    break;
                }
            }
            return isin;
        }
        /// <summary>
        /// Validates the name and parses the value in the chosen radix. It then encodes the value
        /// as 2 or 4 data bytes, computes the device address and sends an E10 command.
        /// </summary>
        private void 设置按钮_Click(object sender, EventArgs e)
        {
            string name = 字元件名.Text.Trim().ToUpper();
            int index = -1;
            char cell = ' ';
            int set_value = 0;
            string hex_str = "";
            string str_digits = "";
            if (!CheckByteCellName(name, ref cell, ref index))
            {
                MessageBox.Show("请输入正确的字元件名");
                return;
            }
            try
            {
                if (进制.SelectedItem == (object)"10进制")
                    set_value = Convert.ToInt32(设置值.Text);
                else
                    set_value = Convert.ToInt32(设置值.Text, 16);     
                // A 16-bit value must lie in 0..65535 (four hex digits); a larger or negative one
                // is refused here like one that does not parse, so no frame goes out without data.
                if (位数.SelectedItem == (object)"16位整数")
                    Convert.ToUInt16(set_value);
            }
            catch
            {
                MessageBox.Show("请输入正确的设置值");
                return;
            }
            // In 16-bit mode the data-length field is 02 and the data is one swapped word. For
            // example, 1234 decimal is 04D2, sent as D204.
            if (位数.SelectedItem == (object)"16位整数")
            {
                str_digits = "02";
                hex_str = SwapBytes(Decimal2HexStr(set_value, 4));
            }
            else
            {
                // In 32-bit mode the field is 04 and the eight hex digits are split into words,
                // low word first, each byte-swapped, so 0x12345678 goes out as 78563412. A
                // negative value converts to its eight-digit two's complement, so -1 gives
                // FFFFFFFF.
                str_digits = "04";
                hex_str = Decimal2HexStr(set_value, 8);
                hex_str = SwapBytes(hex_str.Substring(4, 4)) + SwapBytes(hex_str.Substring(0, 4));
            }
            //Y M L S T C
            string cmd = "";
            int pos = -1;
            // Picks the base address for each letter. C200 and up have their own base with 4-byte
            // spacing; the other devices use 2-byte spacing. For example, C10 is 2560 + 20 = 2580,
            // C201 is 3072 + 4 = 3076, and D100 is 16384 + 200 = 16584.
            switch (cell)
            {
                case 'T':
                    pos = 4096;
                    break;
                case 'C':
                    if (index < 200)
                        pos = 2560;
                    else
                        pos = 3072;
                    break;
                case 'D':
                    // D8000 and above lie at 3584 + 2*(n-8000), as AddMonitor computes.
                    if (index >= 8000)
                        pos = 3584 - 2 * 8000;
                    else
                        pos = 16384;
                    break;
                case 'V':
                    pos = 3946;
                    break;
                case 'Z':
                    pos = 3944;
                    break;
                case 'U':
                    break;
            }
            // V0 and Z0 use fixed addresses. Other V and Z indexes lie 4 bytes apart from their
            // base, e.g. V1 is 3946 + 4 = 3950, hex 0E6E. Unlike the data, the address is written
            // high digit first, without SwapBytes.
            if (cell == 'V' && index == 0)
                cmd = "E100E3A" + str_digits + hex_str;
            else if (cell == 'Z' && index == 0)
                cmd = "E100E38" + str_digits + hex_str;
            else
            {
                if (cell == 'V' || cell == 'Z')
                    cmd = "E10" + Decimal2HexStr(pos + index * 4, 4) + str_digits + hex_str;
                else if (cell == 'C' && index >= 200)
                {
                    cmd = "E10" + Decimal2HexStr(pos + (index - 200) * 4, 4) + str_digits + hex_str;
                }
                else
                    cmd = "E10" + Decimal2HexStr(pos + index * 2, 4) + str_digits + hex_str;
            }
            // ToUpper is needed because Decimal2HexStr gives lowercase address digits; D100 yields
            // E1040c8 before this call.
            bool result = SendCmd(cmd.ToUpper());
            if (ShowResult)
            {
                ListViewItem item = new ListViewItem();
                item.Text = 字元件名.Text.Trim().ToUpper();
                // The operation column records the radix label and the raw text as typed, not the
                // parsed value.
                item.SubItems.Add(进制.Text + ":" + 设置值.Text.Trim());
                if (result)
                    item.SubItems.Add("成功");
                else
                    item.SubItems.Add("失败");
                执行结果ListView.Items.Add(item);
                item.EnsureVisible();
            }

        }

        private void 清除结果按钮_Click(object sender, EventArgs e)
        {
            执行结果ListView.Items.Clear();
        }

        /// <summary>
        /// Sends one command and returns true only when the first reply byte is 0x06 (ACK). With no
        /// open port it shows a message and returns false, which the callers log as a failure.
        /// </summary>
        private bool SendCmd(String str_cmd)
        {
            //验证串口是否连接
            if (ComPort.Com != null && ComPort.Com.IsOpen)
            {
                // A running monitor is stopped, and this thread spins until the monitor thread
                // reports Stopped. The monitor is restarted on both the timeout path and the reply
                // path after the write.
                bool isStop = PLC.MonitorAll.MonitorState;
                if (isStop)
                {
                    //强制停可能导致串口通信的数据流中断，出现奇数个字节的情况
                    PLC.MonitorAll.MonitorState = false;
                    while (PLC.MonitorAll.MonThread.ThreadState != ThreadState.Stopped) { };
                }
                // Builds the frame: STX 0x02, the command's bytes in the default encoding, then
                // ETX 0x03. CalCheck gets the buffer from index 1 over the command, ETX and two
                // more bytes. count = length + 4 sends STX, the command, ETX and those two bytes.
                // The commands built here are at most 17 characters, well inside 100 bytes.
                byte[] S_buff = new byte[100];
                byte[] cmd = System.Text.Encoding.Default.GetBytes(str_cmd);
                int count = cmd.Length;
                //开始组帧
                S_buff[0] = 0x02;
                int i ;
                for (i = 0; i < cmd.Length; i++)
                {
                    S_buff[i + 1] = cmd[i];
                }
                S_buff[i + 1] = 0x03;
                ComPort.CalCheck(S_buff, 1, cmd.Length + 2);
                count = cmd.Length + 4;
                byte[] tstdata = new byte[1];

                // The receive state is reset before the write, so a reply left over from earlier
                // is not taken as this command's answer.
                ComPort.reover = false;
                ComPort.Buffer.Clear();
                ComPort.rlen = 1; //设定为希望返回的字节数
                ComPort.Com.Write(S_buff,0,count);
                // Polls reover every 10 ms for at most ComPort.time rounds; for example, a time of
                // 100 allows about one second.
                for (i = 0; i < ComPort.time; i++)
                {
                    if (ComPort.reover)
                    {
                         break;
                    }
                    Thread.Sleep(10);
                }
                // On timeout, the buffer is emptied and monitoring resumed before returning
                // failure.
                if (ComPort.reover == false)
                {
                    ComPort.Buffer.Clear();
                    if (isStop)
                    {
                        PLC.MonitorAll.BeginMonitor();
                    }        
                    return false;
                }

                for (i = 0; i < ComPort.rlen; i++)
                    tstdata[i] = ComPort.Buffer[i];
                ComPort.Buffer.Clear();

                if (isStop)
                {
                    PLC.MonitorAll.BeginMonitor();
                }      
                // Only the first reply byte is judged. 0x06 means the command was accepted; any
                // other byte counts as failure.
                if (tstdata[0] == 0x06)
                    return true;
                else
                    return false;
            }
            else
            {
                MessageBox.Show("请先设置串口！");
                return false;
            }
        }

    }
}
