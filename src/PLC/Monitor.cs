/*
 * Builds and runs live monitoring of a ladder diagram against a PLC over the serial port.
 * FindCells walks the rows visible in the current program panel and collects each bit device and
 * word device the cells use, merged by name, into BitCells and ByteCells. ConPDU turns those lists
 * into write frames that register the addresses with the PLC, plus read frames for the results,
 * and sends the write frames. BeginMonitor then starts InvokFun on a worker thread. InvokFun reads
 * the results in a loop, writes values back into the diagram cells and repaints, until EndMonitor
 * clears MonitorState and restores the normal drawing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TelmeRel.PLC
{
    /// <summary>
    /// One monitored device, merged by name. The diagram cells that use it are kept in three
    /// parallel lists that share an index.
    /// </summary>
    public class MonCell
    {
        public string CellName;//监视的单元名
        /// <summary>
        /// Entry k of CellList, SrcDstList and IndexList describe one use. SrcDstList holds 0 for a
        /// function-box source operand, 1 for a destination operand and -1 for a plain contact or
        /// coil. IndexList holds the operand position, or -1. The three lists must always be
        /// appended together or InvokFun pairs the wrong entries.
        /// </summary>
        public ArrayList CellList;
        public ArrayList SrcDstList;
        public ArrayList IndexList;
        /// <summary>
        /// For a word device this is the integer GetByteCellValue decoded. For a bit device it is 0
        /// or 1 after InvokFun masks its bit.
        /// </summary>
        public int Value;//单元的值
        /// <summary>
        /// The value is counted in ASCII hex characters of the reply: 4 or 8, as set by AnalyseStr.
        /// GetByteCellValue advances its read position by exactly this amount. Bit cells leave it
        /// at 0.
        /// </summary>
        public int RBytes;//PLC返回的值的字节数
        /// <summary>
        /// Filled by Name2Addr with the four ASCII hex characters of the address, low byte first,
        /// ready to copy straight into a frame.
        /// </summary>
        public byte[] Addr = new byte[4];//PLC地址

        public MonCell(string name)
        {
            CellName = name.Substring(0);
            CellList = new ArrayList();
            SrcDstList = new ArrayList();
            IndexList = new ArrayList();
        }
    }

    /// <summary>
    /// A device on the monitor window's watch list: Kind 1 is a word and 0 a bit; Sub tells a
    /// timer's or counter's value (0), coil (1) and contact (2) apart.
    /// </summary>
    public class MonitorCell : MonCell
    {
        public int Kind;
        public char Dev;
        public int Sub;

        public MonitorCell(string name, int kind, char dev, int sub) : base(name)
        {
            Kind = kind;
            Dev = dev;
            Sub = sub;
        }
    }

    /// <summary>
    /// Shared state for one monitoring session. The lists are filled by FindCells and ConPDU on the
    /// calling thread and then read by InvokFun on MonThread.
    /// </summary>
    public static class MonitorAll
    {

        /// <summary>
        /// Set by ConPDU to the number of word devices placed in the first write frame. InvokFun
        /// relies on it to know where the 12 extra reply characters sit between word values.
        /// </summary>
        public static int Pos;//监控命令的第一个地址中的位置
        //要监控的所有元（回路图中可见的元）
        public static ArrayList BitCells = new ArrayList();
        /// <summary>
        /// After FindCells, BitCells always starts with M8000. Each name appears at most once in
        /// BitCells or ByteCells, because every add first searches for an existing entry.
        /// </summary>
        public static ArrayList ByteCells = new ArrayList();
        public static ArrayList FunCells = new ArrayList();
        public static MainForm Main;
        /// <summary>
        /// Parallel lists. PDUList holds each write frame and PDULen holds its int[3] of {frame
        /// length, word devices in it, bit devices in it}.
        /// </summary>
        public static ArrayList PDUList = new ArrayList();
        public static ArrayList PDULen = new ArrayList();
        /// <summary>
        /// Parallel lists. RPUDList holds each 13-byte read frame and RTLenList holds the reply
        /// length expected for it, which ComPort.ReadAllRslt uses.
        /// </summary>
        public static ArrayList RPUDList = new ArrayList();
        public static ArrayList RTLenList = new ArrayList();
        /// <summary>
        /// A running count of the ASCII characters the whole reply carries. ConPDU counts it up
        /// while building the write frames and then spends it down to 0 while splitting the reads.
        /// </summary>
        public static int RtLen = 0;
        public static Thread MonThread = null;
        /// <summary>
        /// Polled by the InvokFun loop. Clearing it lets the worker thread finish its current cycle
        /// and exit.
        /// </summary>
        public static bool MonitorState = false;

        /// <summary>
        /// 分析字符串，如果是位元素，加入位元素列表
        /// </summary>
        /// <param name="str"></param>
        /// <param name="cell"></param>
        public static void AnalyseStr(string str, BaseCell cell, int srcdst, int opindex)
        {
            // Registers one function-box operand string so that cell, srcdst and opindex can
            // receive its value. Bit devices M, S, X and Y go to BitCells. K-grouped bits expand
            // into their individual bits in BitCells. C, D, T, V and Z go to ByteCells.
            char type = str[0];
            bool findflag = false;

            //检查是否用了变址寄存器，如果用了则不能监控
            for (int i = 1; i < str.Length; i++)
            {
                // An operand that carries an index register after its first letter, e.g. "D10Z0",
                // has an address only known at run time. It is left out entirely, and its box
                // value stays "N".
                if (str[i] == 'V' || str[i] == 'Z') return;
            }

            switch (type)
            {
                case 'M':
                case 'S':
                case 'X':
                case 'Y':
                    findflag = false;
                    // The name is compared exactly, so a second use of the same device appends a
                    // use to the existing MonCell instead of adding a duplicate address to the
                    // frames.
                    foreach (MonCell mon in BitCells)
                    {
                        if (str.CompareTo(mon.CellName) == 0)
                        {
                            findflag = true;
                            mon.CellList.Add(cell);
                            mon.SrcDstList.Add(srcdst);
                            mon.IndexList.Add(opindex);
                            break;
                        }
                    }
                    if (!findflag)
                    {
                        MonCell mc = new MonCell(str);
                        BitCells.Add(mc);
                        mc.CellList.Add(cell);
                        mc.SrcDstList.Add(srcdst);
                        mc.IndexList.Add(opindex);
                    }
                    break;
                // A K operand names a group of 4×n consecutive bits, e.g. "K2Y10". The loop looks
                // for the bit letter after the digit count.
                case 'K':
                    char subtype = 'x';
                    int innerpos;
                    for (innerpos = 1; innerpos < str.Length; innerpos++)
                    {
                        subtype = str[innerpos];
                        if (subtype == 'X' || subtype == 'Y' || subtype == 'M' || subtype == 'S')
                        {
                            break;
                        }
                    }
                    // A plain constant such as "K100" has no bit letter. The loop runs to the end,
                    // innerpos equals the length, and nothing is registered.
                    if (innerpos < str.Length)
                    {
                        // For "K2Y10": innerpos is 2, num is the octal "10", which is 8, and times
                        // is 2. X and Y numbers are octal, M and S decimal.
                        int num = Convert.ToInt32(str.Substring(innerpos + 1), (subtype == 'X' || subtype == 'Y') ? 8 : 10);
                        int times = Convert.ToInt32(str.Substring(1, innerpos - 1));
                        // For the example, 8 names are produced: Y10 through Y17, rebuilt in
                        // octal. "K4M0" would give M0 through M15. Each name is merged into
                        // BitCells like a single bit.
                        for (int i = 0; i < times * 4; i++)
                        {
                            string str2 = str.Substring(innerpos, 1);
                            int number = num + i;
                            if (subtype == 'X' || subtype == 'Y') str2 += Convert.ToString(number, 8);
                            else str2 += number.ToString();

                            findflag = false;
                            foreach (MonCell mon in BitCells)
                            {
                                if (str2.CompareTo(mon.CellName) == 0)
                                {
                                    findflag = true;
                                    mon.CellList.Add(cell);
                                    mon.SrcDstList.Add(srcdst);
                                    mon.IndexList.Add(opindex);
                                    break;
                                }
                            }
                            if (!findflag)
                            {
                                MonCell mc = new MonCell(str2);
                                BitCells.Add(mc);
                                mc.CellList.Add(cell);
                                mc.SrcDstList.Add(srcdst);
                                mc.IndexList.Add(opindex);
                            }
                        }
                    }
                    break;
                // Counters go to ByteCells. RBytes is decided only when the MonCell is first
                // created, so later uses share it.
                case 'C':
                    findflag = false;
                    foreach (MonCell mon in ByteCells)
                    {
                        if (str.CompareTo(mon.CellName) == 0)
                        {
                            findflag = true;
                            mon.CellList.Add(cell);
                            mon.SrcDstList.Add(srcdst);
                            mon.IndexList.Add(opindex);
                            break;
                        }
                    }
                    if (!findflag)
                    {
                        MonCell mc = new MonCell(str);
                        ByteCells.Add(mc);
                        mc.CellList.Add(cell);
                        mc.SrcDstList.Add(srcdst);
                        mc.IndexList.Add(opindex);
                        //判断字长
                        string str2 = str.Substring(1);
                        int num = Convert.ToInt32(str2);
                        // C0–C199 are read as 4 characters, and C200 and above as 8, i.e. a 32-bit
                        // value, matching the separate address range in Name2Addr.
                        if (num <= 199)
                            mc.RBytes = 4;
                        else
                            mc.RBytes = 8;
                    }
                    break;
                // V and Z reach here only as the first letter. The index-register check above
                // skips only letters after the first.
                case 'D':
                case 'T':
                case 'V':
                case 'Z':
                    findflag = false;
                    foreach (MonCell mon in ByteCells)
                    {
                        if (str.CompareTo(mon.CellName) == 0)
                        {
                            findflag = true;
                            mon.CellList.Add(cell);
                            mon.SrcDstList.Add(srcdst);
                            mon.IndexList.Add(opindex);
                            break;
                        }
                    }
                    if (!findflag)
                    {
                        MonCell mc = new MonCell(str);
                        ByteCells.Add(mc);
                        mc.CellList.Add(cell);
                        mc.SrcDstList.Add(srcdst);
                        mc.IndexList.Add(opindex);
                        mc.RBytes = 4;
                    }
                    break;
                // L, U and W operands, and any letter not listed, are not monitored.
                case 'L':
                    break;
                case 'U':
                    break;
                case 'W':
                    break;
            }
        }

        /// <summary>
        /// 把元素的名称改为地址
        /// </summary>
        /// <param name="mcell"></param>
        /// <param name="type"></param>
        public static void Name2Addr(MonCell mcell, int type)
        {
            // Converts CellName into Addr. The name's digits are parsed as decimal first. type 1
            // selects the word-value address and type 2 the bit address where a device has both.
            // ConPDU passes 1 for ByteCells and 2 for BitCells. Each result is written as four hex
            // digits and stored low byte first, characters 2,3 then 0,1.
            char c = mcell.CellName[0];
            int n = Convert.ToInt32(mcell.CellName.Substring(1));
            int add;
            string str;
            switch (c)
            {
                case 'T':
                    if (type == 1)
                    { add = 0x1000 + 2 * n; str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1]; }
                    else if (type == 2)
                    { add = 0x1000 + n; str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1]; }
                    break;
                case 'C':
                    // Counters below 200 use 2 units each and from 200 up use 4 units from a
                    // second base. C201 gives 0xC00+4 = 0xC04.
                    if (type == 1)//处理数值
                    { if (n < 200) add = 0xA00 + 2 * n; else add = 0xC00 + 4 * (n - 200); str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1]; }
                    else if (type == 2)//处理位值
                    { add = 0xF00 + n; str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1]; }
                    break;
                case 'X':
                    // The decimal-parsed number is re-read as octal, so X17 gives 15 and 0x120F. A
                    // name containing 8 or 9 makes Convert.ToInt32 throw a FormatException.
                    n = Convert.ToInt32(n.ToString(), 8);
                    add = 0x1200 + n; str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1];
                    break;
                case 'Y':
                    n = Convert.ToInt32(n.ToString(), 8);
                    add = 0xC00 + n; str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1];
                    break;
                case 'D':
                    // D100 gives 0x4000+200 = 0x40C8, and Addr becomes 'C','8','4','0'. D8000 and
                    // above map into a separate range, e.g. D8001 gives 0xE02.
                    if (n < 8000)
                    { add = 0x4000 + 2 * n; }
                    else
                    { add = 0xE00 + 2 * (n - 8000); }
                    str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1];
                    break;
                case 'S':
                    add = 0x1400 + n; str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1];
                    break;
                case 'M':
                    // M numbers below 8000 map directly. M8000 and above are offset, so M8000
                    // gives 0xE00.
                    if (n < 8000) { add = 0x0 + n; } else { add = 0xE00 + (n - 8000); }
                    str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1];
                    break;

                //变址寄存器采用的是保持寄存器地址空间，都为16位字长
                case 'V':
                    // V0 and Z0 have their own addresses. From 1 upward they step by 4, e.g. V1
                    // gives 0xF6E and V2 gives 0xF72.
                    if (n == 0)
                    { add = 0xE3A; }
                    else
                    { add = 0xF6E + 4 * (n - 1); }
                    str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1];
                    break;
                case 'Z':
                    if (n == 0)
                    { add = 0xE38; }
                    else
                    { add = 0xF6C + 4 * (n - 1); }
                    str = add.ToString("X4"); mcell.Addr[0] = (byte)str[2]; mcell.Addr[1] = (byte)str[3]; mcell.Addr[2] = (byte)str[0]; mcell.Addr[3] = (byte)str[1];
                    break;
                // U, W and unlisted letters leave Addr unchanged, which is all zeros for a freshly
                // created MonCell.
                case 'U':
                    break;
                case 'W':
                    break;
            }
        }

        /// <summary>
        /// 查找需要监控的元素
        /// </summary>
        /// <param name="mainform">mainform</param>
        public static void FindCells(MainForm mainform)
        {
            // Rebuilds the watch lists from the rows currently visible in the active program
            // panel. It must run before ConPDU, because ConPDU encodes exactly these lists.
            int PageTop, PageBottom;
            int col = 0;
            bool findflag = false;
            Main = mainform;
            int i = 0;
            MonCell mc;
            // Cells registered on the previous page are reset to state 1 before the lists are
            // cleared. Otherwise a cell scrolled out of view would keep its last live colour.
            foreach (MonCell monc in BitCells)
            {
                foreach (BaseCell bc in monc.CellList)
                {
                    bc.MonState = 1;
                }
            }
            foreach (MonCell monc in ByteCells)
            {
                foreach (BaseCell bc in monc.CellList)
                {
                    bc.MonState = 1;
                }
            }
            BitCells.Clear();
            ByteCells.Clear();
            FunCells.Clear();
            // M8000 is added before any diagram cell, so a diagram contact on M8000 merges into
            // this entry.
            mc = new MonCell("M8000");
            BitCells.Add(mc);//M8000 为运行标志，这个始终要监控

            // The visible pixel range is the scroll offset from its minimum down to that plus the
            // panel height.
            PageTop = ((DevComponents.DotNetBar.PanelDockContainer)Main.PDCList[Main.CurPgmPos]).VerticalScroll.Value - ((DevComponents.DotNetBar.PanelDockContainer)Main.PDCList[Main.CurPgmPos]).VerticalScroll.Minimum;
            PageBottom = PageTop + ((DevComponents.DotNetBar.PanelDockContainer)Main.PDCList[Main.CurPgmPos]).Height;
            // XY2RC converts the pixel y values into diagram row numbers in place. col is only a
            // scratch argument.
            PaintPLC.XY2RC(ref col, ref PageTop);
            PaintPLC.XY2RC(ref col, ref PageBottom);
            PageBottom++;//最后一行可能只有一半，也算

            foreach (Net net in Main.CurNetList)
            {
                foreach (BaseCell bcell in net.CellList)
                {
                    // Cells outside the visible rows are skipped and keep whatever MonState they
                    // had.
                    if (bcell.Row >= PageTop && bcell.Row <= PageBottom)
                    {
                        switch (bcell.Type)
                        {
                            // Contact, coil and similar single-bit cells use their own CellName as
                            // the device, with -1 markers since they have no operand slot.
                            case (int)ConstDefine.CellType.FCS:
                            case (int)ConstDefine.CellType.ST:
                            case (int)ConstDefine.CellType.TRA:
                            case (int)ConstDefine.CellType.SET:
                            case (int)ConstDefine.CellType.RST:
                            case (int)ConstDefine.CellType.LTR:
                            case (int)ConstDefine.CellType.BRD:
                            case (int)ConstDefine.CellType.PSHP:
                            case (int)ConstDefine.CellType.PPHP:
                                bcell.MonState = 1;
                                findflag = false;
                                foreach (MonCell mon in BitCells)
                                {
                                    if (bcell.CellName.CompareTo(mon.CellName) == 0)
                                    {
                                        findflag = true;
                                        mon.CellList.Add(bcell);
                                        mon.SrcDstList.Add(-1);
                                        mon.IndexList.Add(-1);
                                        break;
                                    }
                                }
                                if (!findflag)
                                {
                                    mc = new MonCell(bcell.CellName);
                                    BitCells.Add(mc);
                                    mc.CellList.Add(bcell);
                                    mc.SrcDstList.Add(-1);
                                    mc.IndexList.Add(-1);
                                }
                                break;
                            // Before each operand is analysed, its value slot is reset to "N".
                            // SrcVList and DstVList therefore hold exactly SrcCount and DstCount
                            // entries, which InvokFun and GetFBBitsValue index into.
                            case (int)ConstDefine.CellType.FunBox:
                                bcell.MonState = 2;
                                FunCell fCell = (FunCell)bcell;
                                fCell.SrcVList.Clear();
                                fCell.DstVList.Clear();
                                for (i = 0; i < fCell.SrcCount; i++)
                                {
                                    string str = (string)fCell.SrcList[i];
                                    AnalyseStr(str, bcell, 0, i);
                                    fCell.SrcVList.Add("N");//初始值
                                }
                                for (i = 0; i < fCell.DstCount; i++)
                                {
                                    string str = (string)fCell.DstList[i];
                                    AnalyseStr(str, bcell, 1, i);
                                    fCell.DstVList.Add("N");//初始值
                                }
                                FunCells.Add(fCell);
                                break;
                            default:
                                // Any other cell type on a visible row is marked as not monitored.
                                bcell.MonState = 0;//元素的状态置零
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 这个函数形成监控命令的字符串
        /// </summary>
        public static int ConPDU()
        {
            // Builds the write frames that tell the PLC which addresses to collect, and the read
            // frames that fetch the results. It then sends the write frames. It returns 0 on
            // success, and -1 if ComPort.ReadyForMonitor or any ComPort.MonitorAddr call fails,
            // stopping at the first failing frame.
            byte[] pdu;
            int[] len;
            int byteNum = ByteCells.Count;
            int BitNum = BitCells.Count;
            int i, j, k;
            int plen, jy;
            string str;
            // begin is the address the first write frame targets, and each further write frame
            // targets 64 higher. begin1 does the same for the read frames.
            int begin = 0x1400;
            int begin1 = 0x1790;

            PDUList.Clear();
            PDULen.Clear();
            /////////////////////处理要监控的项目所对应的地址。

            //构造监控指令
            pdu = new byte[256];
            j = 0;
            pdu[j++] = 0x02;//STX
            pdu[j++] = (byte)'E';
            pdu[j++] = (byte)'1';
            pdu[j++] = (byte)'0';
            // "X2" is only a minimum width. Both start values and their increments have four hex
            // digits, so characters 0–3 always exist.
            str = begin.ToString("X2");
            pdu[j++] = (byte)str[0];
            pdu[j++] = (byte)str[1];
            pdu[j++] = (byte)str[2];
            pdu[j++] = (byte)str[3];
            // The length field is in bytes. There are 10 fixed bytes (the count word, the
            // bit-count word and three fixed words), plus 2 per address. At 27 addresses it
            // reaches 64 and is capped there. For 3 words and 4 bits the value is 10+14 = 24.
            if ((BitNum + byteNum) <= 27)
                plen = 10 + (BitNum + byteNum) * 2;
            else
                plen = 64;
            // The length goes out as two uppercase hex characters, high nibble first. 24 gives
            // '1','8' and 64 gives '4','0'.
            if (plen / 16 > 9) pdu[j++] = (byte)(plen / 16 - 10 + 0x41); else pdu[j++] = (byte)(plen / 16 + 0x30);
            if (plen % 16 > 9) pdu[j++] = (byte)(plen % 16 - 10 + 0x41); else pdu[j++] = (byte)(plen % 16 + 0x30);
            // The word count is encoded as 0x8083 plus the count, low byte first. byteNum is
            // reloaded right after because the variable is reused.
            byteNum = 0x8083 + byteNum;
            str = byteNum.ToString("X4");
            pdu[j++] = (byte)str[2];
            pdu[j++] = (byte)str[3];
            pdu[j++] = (byte)str[0];
            pdu[j++] = (byte)str[1];
            byteNum = ByteCells.Count;
            str = BitNum.ToString("X4");
            pdu[j++] = (byte)str[2];
            pdu[j++] = (byte)str[3];
            pdu[j++] = (byte)str[0];
            pdu[j++] = (byte)str[1];
            RtLen = 12;
            // The first frame holds at most 27 addresses in total, word devices first. Each word
            // device adds its RBytes to the expected reply length.
            for (i = 0; i < byteNum && i < 27; i++)
            {
                MonCell monCell = (MonCell)ByteCells[i];
                Name2Addr(monCell, 1);
                pdu[j++] = monCell.Addr[0];
                pdu[j++] = monCell.Addr[1];
                pdu[j++] = monCell.Addr[2];
                pdu[j++] = monCell.Addr[3];
                RtLen += monCell.RBytes;
            }
            // Three fixed 4-character words follow the word addresses. They are included in the 10
            // fixed bytes of plen. Their 12 reply characters are what InvokFun skips with index +=
            // 12 and what the initial RtLen of 12 counts.
            pdu[j++] = 0x31;//'1';
            pdu[j++] = 0x34;//'4';
            pdu[j++] = 0x30;//'0';
            pdu[j++] = 0x45;//'E';
            pdu[j++] = 0x31;//'1';
            pdu[j++] = 0x38;//'8';
            pdu[j++] = 0x30;//'0';
            pdu[j++] = 0x45;//'E';
            pdu[j++] = 0x30;// '0';
            pdu[j++] = 0x36;//'6';
            pdu[j++] = 0x30;//'0';
            pdu[j++] = 0x45;//'E';
            // i now equals the number of word devices in the first frame, 27 at most.
            Pos = i;//标记下一次开始的位置

            //两类元素的数量都考虑
            for (k = i, jy = 0; k < 27 && jy < BitNum; k++, jy++)
            {
                MonCell monCell = (MonCell)BitCells[jy];
                Name2Addr(monCell, 2);
                pdu[j++] = monCell.Addr[0];
                pdu[j++] = monCell.Addr[1];
                pdu[j++] = monCell.Addr[2];
                pdu[j++] = monCell.Addr[3];
            }
            // The frame is closed with ETX, and CalCheck is given the range from just after STX up
            // to j.
            pdu[j++] = 0x03;
            ComPort.CalCheck(pdu, 1, j);//校验
            len = new int[3];
            // The recorded length is j+2, two bytes past the ETX. That is the count passed to
            // MonitorAddr when the frame is sent.
            len[0] = j + 2; len[1] = i; len[2] = jy;
            PDUList.Add(pdu);
            PDULen.Add(len);

            // Any word or bit devices that did not fit go into further frames of up to 32
            // addresses each. These frames have no count words or fixed words, so plen is just 2
            // per address, capped at 64.
            while (i < byteNum || jy < BitNum)
            {
                pdu = new byte[256];
                j = 0;
                pdu[j++] = 0x02;//STX
                pdu[j++] = (byte)'E';
                pdu[j++] = (byte)'1';
                pdu[j++] = (byte)'0';
                begin += 64;
                str = begin.ToString("X2");
                pdu[j++] = (byte)str[0];
                pdu[j++] = (byte)str[1];
                pdu[j++] = (byte)str[2];
                pdu[j++] = (byte)str[3];
                if ((BitNum + byteNum - i - jy) <= 32)
                    plen = (BitNum + byteNum - i - jy) * 2;
                else
                    plen = 64;
                if (plen / 16 > 9) pdu[j++] = (byte)(plen / 16 - 10 + 0x41); else pdu[j++] = (byte)(plen / 16 + 0x30);
                if (plen % 16 > 9) pdu[j++] = (byte)(plen % 16 - 10 + 0x41); else pdu[j++] = (byte)(plen % 16 + 0x30);//10字节

                int temp = i;
                // Word devices still come before bits within each frame. k carries over, so bits
                // only take the slots the words left.
                for (k = 0; i < byteNum && k < 32; i++, k++)
                {
                    MonCell monCell = (MonCell)ByteCells[i];
                    Name2Addr(monCell, 1);
                    pdu[j++] = monCell.Addr[0];
                    pdu[j++] = monCell.Addr[1];
                    pdu[j++] = monCell.Addr[2];
                    pdu[j++] = monCell.Addr[3];
                    RtLen += monCell.RBytes;
                }

                int temp1 = jy;
                for (; k < 32 && jy < BitNum; k++, jy++)
                {
                    MonCell monCell = (MonCell)BitCells[jy];
                    Name2Addr(monCell, 2);
                    pdu[j++] = monCell.Addr[0];
                    pdu[j++] = monCell.Addr[1];
                    pdu[j++] = monCell.Addr[2];
                    pdu[j++] = monCell.Addr[3];
                }
                pdu[j++] = 0x03;
                ComPort.CalCheck(pdu, 1, j);//校验位
                len = new int[3];
                len[0] = j + 2; len[1] = i - temp; len[2] = jy - temp1;
                PDUList.Add(pdu);
                PDULen.Add(len);
            }
            //处理读监控结果指令
            if (BitNum % 8 == 0)
                RtLen = RtLen + (BitNum / 8) * 2;
            else
                RtLen = RtLen + (BitNum / 8) * 2 + 2;
            // Bit states come back packed 8 per byte, as two hex characters per byte. 10 bits
            // therefore add (10/8)*2+2 = 4 characters. The total is then split into read frames of
            // at most 128 characters, 64 bytes each.
            while (RtLen > 0)
            {
                pdu = new byte[13];
                pdu[0] = 0x02;
                pdu[1] = (byte)'E';
                pdu[2] = (byte)'0';
                pdu[3] = (byte)'0';
                str = begin1.ToString("X2");
                begin1 += 64;
                pdu[4] = (byte)str[0];
                pdu[5] = (byte)str[1];
                pdu[6] = (byte)str[2];
                pdu[7] = (byte)str[3];
                // For RtLen 300 this produces frames asking for 64, 64 and 22 bytes. An odd
                // remainder is rounded down by the division.
                if (RtLen >= 128)
                {
                    RtLen -= 128;
                    plen = 64;
                }
                else
                {
                    plen = RtLen / 2;
                    RtLen = 0;
                }
                if (plen / 16 > 9) pdu[8] = (byte)(plen / 16 - 10 + 0x41); else pdu[8] = (byte)(plen / 16 + 0x30);
                if (plen % 16 > 9) pdu[9] = (byte)(plen % 16 - 10 + 0x41); else pdu[9] = (byte)(plen % 16 + 0x30);
                pdu[10] = 0x03;
                ComPort.CalCheck(pdu, 1, 11);
                RPUDList.Add(pdu);
                // The expected reply is the data characters (plen*2) plus 4 more per read frame.
                RTLenList.Add(plen * 2 + 4);
            }

            /////////////////////处理要监控的项目。

                //モニタ準備
            if (!ComPort.ReadyForMonitor())
            {

                return -1;
            }
           
            //クラスタ編集(監視クラスタ）
            for (i = 0; i < PDUList.Count; i++)
            {
                // Only the write frames are sent here. The read frames in RPUDList are sent on
                // every cycle by InvokFun through ReadAllRslt.
                pdu = (byte[])PDUList[i];
                len = (int[])PDULen[i];
                    if (!ComPort.MonitorAddr(pdu, len[0]))
                    return -1; 
            }
            return 0;
        }
        /// <summary>
        /// 开始监视线程
        /// </summary>
        public static void BeginMonitor()
        {
            // The flag is set before the thread starts, so the loop in InvokFun does not see false
            // and exit on its first test.
            MonitorState = true;
            MonThread = new Thread(new ThreadStart(InvokFun));
            MonThread.Start();
        }
        /// <summary>
        /// 终止监控
        /// </summary>
        public static void EndMonitor()
        {
            // After clearing the flag, the loop spins until the worker thread has finished its
            // current cycle. The lists are only cleared after that, so InvokFun is never reading
            // them while they are being cleared.
            MonitorState = false;
            do
            {
            }
            while (MonThread.ThreadState != ThreadState.Stopped);

            //清除保存的监控命令
            PDUList.Clear();
            PDULen.Clear();
            RPUDList.Clear();
            RTLenList.Clear();
            // Every cell in the current nets, not only the visible ones, is returned to state 1
            // before the final repaint.
            foreach (Net net in Main.CurNetList)
            {
                foreach (BaseCell basecell in net.CellList) basecell.MonState = 1;
            }
            PaintPLC.SetPaintPanel(Main.CurNetList, Main.CurPanel);
            Graphics MyGraphics = Main.CurPanel.CreateGraphics();
            PaintPLC.PaintAll(Main.CurNetList,
                 Main.CurPanel.Width, Main.CurPanel.Height, MyGraphics);
            if (Main.CurFcsCell != null)
                PaintPLC.PaintFcs(Main.CurFcsCell, MyGraphics);
            MyGraphics.Dispose();
        }

        /// <summary>
        /// 读监控功能并改变相应的元素状态进行重绘
        /// </summary>
        public static void InvokFun()
        {
            // Worker-thread loop. Each cycle reads the whole reply into result, decodes word
            // values and then bit values into the diagram cells, and repaints the current panel.
            // It runs until MonitorState is false or a read fails.
            byte[] result = new byte[1024];

            while (MonitorState)
            {
                // ComPort.ReadAllRslt sends every frame in RPUDList and fills result with the
                // concatenated reply. The 1024-byte buffer bounds how many characters one cycle
                // can hold.
                if (ComPort.ReadAllRslt(RPUDList, ref result, RTLenList))
                {
                    // The box values are reset to "N" each cycle, so slots that no device updates
                    // show "N". K-group bits, which are summed into their slot, also start from
                    // zero every cycle.
                    foreach (FunCell funCell in FunCells)//每次开始前都要清除
                    {
                        for (int i = 0; i < funCell.SrcCount; i++)
                        {
                            funCell.SrcVList[i] = "N";
                        }
                        for (int i = 0; i < funCell.DstCount; i++)
                        {
                            funCell.DstVList[i] = "N";
                        }
                    }
                    //Byte元素首先处理
                    int index = 1;
                    // Reading starts at position 1. result[0] is not part of the value data.
                    int byteindex;
                    int yoffset, xoffset;
                    // Word values come back in ByteCells order. The first Pos of them come before
                    // the 12 characters of the fixed words, and the rest after them.
                    for (byteindex = 0; byteindex < Pos; byteindex++)
                    {
                        MonCell byteCell = (MonCell)ByteCells[byteindex];
                        GetByteCellValue(byteCell, result, ref index);//index is modified

                        for (int k = 0; k < byteCell.CellList.Count; k++)
                        {
                            FunCell funCell = (FunCell)byteCell.CellList[k];
                            yoffset = Convert.ToInt32(byteCell.SrcDstList[k].ToString());
                            xoffset = Convert.ToInt32(byteCell.IndexList[k].ToString());
                            // Word devices are only registered from function-box operands, so
                            // every use can be cast to FunCell. SrcDstList selects the source or
                            // destination list, and IndexList selects the slot.
                            if (yoffset == 0)
                                funCell.SrcVList[xoffset] = byteCell.Value.ToString();
                            else
                                funCell.DstVList[xoffset] = byteCell.Value.ToString();
                        }

                    }
                    // The 12 characters answering the three fixed words of the first write frame
                    // are skipped.
                    index += 12;

                    for (; byteindex < ByteCells.Count; byteindex++)//接下去是第二次下发的数据
                    {
                        MonCell byteCell = (MonCell)ByteCells[byteindex];
                        GetByteCellValue(byteCell, result, ref index);//index is modified

                        for (int k = 0; k < byteCell.CellList.Count; k++)
                        {
                            FunCell funCell = (FunCell)byteCell.CellList[k];
                            yoffset = Convert.ToInt32(byteCell.SrcDstList[k].ToString());
                            xoffset = Convert.ToInt32(byteCell.IndexList[k].ToString());
                            if (yoffset == 0)
                                funCell.SrcVList[xoffset] = byteCell.Value.ToString();
                            else
                                funCell.DstVList[xoffset] = byteCell.Value.ToString();
                        }

                    }

                    //下面处理位元素
                    int bitindex;
                    // index now points at the packed bit bytes. Bit b is read from byte b/8, which
                    // is two hex characters, and masked with 1 << (b % 8).
                    for (bitindex = 0; bitindex < BitCells.Count; bitindex++)
                    {
                        MonCell bitCell = (MonCell)BitCells[bitindex];
                        int j = bitindex / 8;
                        int offset = bitindex % 8;

                        // For bit 10, j is 1 and offset is 2. If result[index+2] and
                        // result[index+3] are "05", the byte is 0x05 and 0x05 & 4 = 4, so Value
                        // becomes 1.
                        bitCell.Value = ASC2Dex(result[index + 2 * j + 1]);
                        bitCell.Value += ASC2Dex(result[index + 2 * j]) << 4;
                        bitCell.Value = bitCell.Value & (1 << offset);
                        if (bitCell.Value > 0)
                            bitCell.Value = 1;
                        else
                            bitCell.Value = 0;
                        for (int k = 0; k < bitCell.CellList.Count; k++)
                        {
                            BaseCell bcell = (BaseCell)bitCell.CellList[k];
                            switch (bcell.Type)
                            {
                                case (int)ConstDefine.CellType.FCS:
                                case (int)ConstDefine.CellType.ST:
                                case (int)ConstDefine.CellType.SET:
                                case (int)ConstDefine.CellType.RST:
                                case (int)ConstDefine.CellType.LTR:
                                case (int)ConstDefine.CellType.BRD:
                                case (int)ConstDefine.CellType.PSHP:
                                case (int)ConstDefine.CellType.PPHP:
                                    // Plain bit cells show 1 when the device is off and 2 when it
                                    // is on.
                                    bcell.MonState = bitCell.Value + 1;
                                    break;
                                // TRA uses the opposite mapping: 2 when off and 1 when on.
                                case (int)ConstDefine.CellType.TRA:
                                    if (bitCell.Value == 0)
                                        bcell.MonState = 2;
                                    else
                                        bcell.MonState = 1;
                                    break;
                                case (int)ConstDefine.CellType.FunBox:
                                    yoffset = Convert.ToInt32(bitCell.SrcDstList[k]);
                                    xoffset = Convert.ToInt32(bitCell.IndexList[k]);
                                    GetFBBitsValue((FunCell)bcell, yoffset, xoffset, bitCell.Value, bitCell.CellName);
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // A failed read shows a message box and leaves the loop without a final
                    // repaint. The thread then ends, and EndMonitor's wait finishes.
                    MessageBox.Show("监控失败!");
                    break;
                }
                // The whole current panel is redrawn every cycle, including the focus cell if
                // there is one.
                PaintPLC.SetPaintPanel(Main.CurNetList, Main.CurPanel);
                Graphics MyGraphics = Main.CurPanel.CreateGraphics();
                PaintPLC.PaintAll(Main.CurNetList,
                     Main.CurPanel.Width, Main.CurPanel.Height, MyGraphics);
                if (Main.CurFcsCell != null)
                    PaintPLC.PaintFcs(Main.CurFcsCell, MyGraphics);
                MyGraphics.Dispose();
            }
        }

        /// <summary>
        /// 转化ASCII到实际值
        /// </summary>
        /// <param name="ascii"></param>
        /// <returns></returns>
        public static int ASC2Dex(byte ascii)
        {
            // Converts one ASCII hex digit. '0'–'9' give 0–9. Any other byte is treated as an
            // uppercase letter, so 'A' gives 10 and 'F' gives 15.
            if (ascii >= 0x30 && ascii <= 0x39)
                return ascii - 0x30;
            else
                return ascii - 0x41 + 0x0A;
        }

        /// <summary>
        /// 实际地址得到的值
        /// </summary>
        /// <param name="mc"></param>
        /// <param name="result"></param>
        /// <param name="index"></param>
        public static void GetByteCellValue(MonCell mc, byte[] result, ref int index)
        {
            // Decodes a word value sent low byte first, with each byte as two hex characters, high
            // nibble first. "3412" gives 0x34 + (0x12 << 8) = 0x1234. index is advanced past the
            // characters consumed, which lets the caller walk ByteCells in order.
            if (mc.RBytes == 4)
            {
                mc.Value = ASC2Dex(result[index + 1]);
                mc.Value += ASC2Dex(result[index]) << 4;
                mc.Value += ASC2Dex(result[index + 3]) << 8;
                mc.Value += ASC2Dex(result[index + 2]) << 12;
                index = index + 4;
            }
            else
            {
                // An 8-character value is decoded the same way across four bytes. A top nibble of
                // 8 or more lands in the sign bit, so Value becomes negative.
                mc.Value = ASC2Dex(result[index + 1]);
                mc.Value += ASC2Dex(result[index]) << 4;
                mc.Value += ASC2Dex(result[index + 3]) << 8;
                mc.Value += ASC2Dex(result[index + 2]) << 12;
                mc.Value += ASC2Dex(result[index + 5]) << 16;
                mc.Value += ASC2Dex(result[index + 4]) << 20;
                mc.Value += ASC2Dex(result[index + 7]) << 24;
                mc.Value += ASC2Dex(result[index + 6]) << 28;

                index = index + 8;
            }
        }

        /// <summary>
        /// 得到功能框参数值
        /// </summary>
        /// <param name="funcell"></param>
        /// <param name="srcdst"></param>
        /// <param name="opindex"></param>
        /// <param name="value"></param>
        /// <param name="str"></param>
        public static void GetFBBitsValue(FunCell funcell, int srcdst, int opindex, int value, string str)
        {
            // Updates one function-box operand slot from a single bit that has just been read. str
            // is the bit device's own name. The slot's current text is the running total, with "N"
            // read as 0. It is then rewritten as a number string.
            int result = 0;
            string str2;
            char subtype = 'x';
            int i;
            int srcindex, dstindex;
            if (srcdst == 0)
            {
                // "N" means no bit has contributed to this slot yet in this cycle.
                if (funcell.SrcVList[opindex].ToString().CompareTo("N") == 0)
                    result = 0;
                else
                    result = Convert.ToInt32(funcell.SrcVList[opindex].ToString());
                str2 = funcell.SrcList[opindex].ToString();
                switch (str2[0])
                {
                    case 'M':
                    case 'S':
                    case 'X':
                    case 'Y':
                        // A single-bit operand simply takes the bit's value, 0 or 1.
                        result = value;
                        break;
                    // For a K group, the bit's position within the group comes from its own number
                    // minus the group's start number. Both are parsed in octal for X and Y, and in
                    // decimal for M and S. The bit is shifted into that position and added.
                    case 'K':
                        for (i = 1; i < str2.Length; i++)
                        {
                            subtype = str2[i];
                            if (subtype == 'X' || subtype == 'Y' || subtype == 'M' || subtype == 'S')
                            {
                                break;
                            }
                        }
                        if (subtype == 'X' || subtype == 'Y')
                        {
                            srcindex = Convert.ToInt32(str.Substring(1), 8);
                            dstindex = Convert.ToInt32(str2.Substring(i + 1), 8);
                        }
                        else
                        {
                            srcindex = Convert.ToInt32(str.Substring(1));
                            dstindex = Convert.ToInt32(str2.Substring(i + 1));
                        }
                        // For operand "K2Y10" with Y13 on, srcindex is 11 and dstindex is 8, so 1
                        // << 3 = 8 is added to the slot. A bit that is off adds nothing.
                        result += (value << (srcindex - dstindex));
                        break;
                    // For L and other letters, the slot keeps its current value, or 0 if it was
                    // "N", and is written back.
                    case 'L':
                        break;
                }
                funcell.SrcVList[opindex] = result.ToString();
            }
            else
            {
                // Destination operands are handled exactly like source operands, but use DstVList
                // and DstList.
                if (funcell.DstVList[opindex].ToString().CompareTo("N") == 0)
                    result = 0;
                else
                    result = Convert.ToInt32(funcell.DstVList[opindex].ToString());
                str2 = funcell.DstList[opindex].ToString();

                switch (str2[0])
                {
                    case 'M':
                    case 'S':
                    case 'X':
                    case 'Y':
                        result = value;
                        break;
                    case 'K':
                        for (i = 1; i < str2.Length; i++)
                        {
                            subtype = str2[i];
                            if (subtype == 'X' || subtype == 'Y' || subtype == 'M' || subtype == 'S')
                            {
                                break;
                            }
                        }
                        if (subtype == 'X' || subtype == 'Y')
                        {
                            srcindex = Convert.ToInt32(str.Substring(1), 8);
                            dstindex = Convert.ToInt32(str2.Substring(i + 1), 8);
                        }
                        else
                        {
                            srcindex = Convert.ToInt32(str.Substring(1));
                            dstindex = Convert.ToInt32(str2.Substring(i + 1));
                        }
                        result += (value << (srcindex - dstindex));
                        break;
                    case 'L':
                        break;
                }
                funcell.DstVList[opindex] = result.ToString();
            }
        }
    }
}
