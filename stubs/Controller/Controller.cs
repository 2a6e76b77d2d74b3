// Stands in for the controller (the PLC) that TelmeRel talks to over its serial port. It holds the
// controller's memory and RUN/STOP state and answers every frame that src/ComPort.cs,
// MonitorAll.ConPDU (src/PLC/Monitor.cs), src/CellTest.cs and src/PLC/AddMonitor.cs send,
// computed from that memory.
//
// Usage: mono Controller.exe DEVICE [-v]
//   DEVICE is the controller's end of a pseudo-terminal pair (stubs/link/start.sh makes one);
//   -v prints every frame and reply on stderr.
//
// Frames are STX, ASCII text, ETX and two hex characters holding the sum (mod 256) of the text
// and ETX (ComPort.CalCheck); a single ENQ is the handshake. A frame with a wrong checksum or
// text this controller does not know is answered with NAK.
using System;
using System.IO;
using System.Text;

static class Controller
{
    const byte STX = 0x02, ETX = 0x03, ENQ = 0x05, ACK = 0x06, NAK = 0x15;

    // One 64 KiB address space, addressed as the frames address it:
    //  - bit devices (E7/E8 force frames, bit entries of the watch list): bit n is bit n%8 of
    //    byte n/8 (NCFUNBASE.cs CellBaseAddr: M 0x0000, Y 0x0C00, M8000 0x0E00, C contacts 0x0F00,
    //    T contacts 0x1000, X 0x1200, S 0x1400, C coils 0x2700, T coils 0x2800); byte reads of
    //    0x01C0, where M8000-M8007 lie, answer the status instead (see Status);
    //  - word devices (E00/E10 and the short read form "0"): C 0x0A00, C200.. 0x0C00 (32-bit),
    //    D8000.. 0x0E00, T 0x1000, D 0x4000; the watch list at 0x1400, its results at 0x1790;
    //  - program memory (E01/E11): configuration 0x8000-0x805B, program 0x805C-0xBE9B
    //    (ComPort.cfgbeginaddr .. pgmendaddr).
    static readonly byte[] Mem = new byte[0x10000];

    const int M8037 = 0x0E25;                  // forced STOP: set by SetPLCSTOP (23), reset by SetPLCRUN (24)
    const int M8118 = 0x0E76;                  // program-write mode: set by ReadyForFlash (13), reset by EndFlash (14)
    const int M8000 = 0x0E00, M8001 = 0x0E01;  // RUN and not RUN
    const int StateByte = 0x01C0;              // read by GetPLCState (RspTable 10): see Status()
    const int WatchList = 0x1400, Results = 0x1790;
    const int PgmBegin = 0x805C, PgmEnd = 0xBE9C;

    static bool verbose;

    static int Main(string[] args)
    {
        if (args.Length < 1) { Console.Error.WriteLine("usage: mono Controller.exe DEVICE [-v]"); return 2; }
        verbose = Array.IndexOf(args, "-v") >= 0;
        InitialMemory();
        try
        {
            using (var input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (var output = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                Console.Error.WriteLine("controller stand-in on " + args[0] + ", " + (Running() ? "RUN" : "STOP"));
                var text = new StringBuilder();
                int b;
                while ((b = input.ReadByte()) >= 0)
                {
                    byte[] reply;
                    if (b == ENQ) reply = new[] { ACK };
                    else if (b != STX) continue;        // noise between frames
                    else
                    {
                        text.Clear();
                        while ((b = input.ReadByte()) >= 0 && b != ETX && b != STX) text.Append((char)b);
                        if (b != ETX) continue;          // cut off: drop it
                        int c1 = input.ReadByte(), c2 = input.ReadByte();
                        string sum = Check(text.ToString());
                        reply = (c1 == sum[0] && c2 == sum[1]) ? Answer(text.ToString()) : new[] { NAK };
                    }
                    if (verbose) Console.Error.WriteLine((b == ENQ ? "ENQ" : text.ToString()) + " -> " + Show(reply));
                    output.Write(reply, 0, reply.Length);
                    output.Flush();
                }
            }
        }
        catch (IOException e) { Console.Error.WriteLine("controller stand-in: " + e.Message); }
        return 0;
    }

    // The controller's memory as it is when it is switched on. ComPort compares some replies
    // byte for byte (RspTable entries with check = true, and the state character of command 10):
    // they come from here.
    static void InitialMemory()
    {
        Put(0x0E02, 0xF6, 0x5E);                 // D8001 type and version ("F65E", RspTable 0)
        Put(0x0ECA, 0xF6, 0x5E);                 // D8101 the same (RspTable 1)
        Put(0x0E06, 0x10, 0x00);                 // D8003 memory kind (RspTable 11)
        Put(0x0EE8, 0x87, 0x5D, 0x72, 0x1A);     // read by the baud-rate check (RspTable 17)
        Put(0x0ECC, 0x08, 0x00);                 // D8102 program capacity, compared as "0800" (RspTable 22)
        for (int a = 0x8008; a < 0x8010; a++) Mem[a] = 0x20;   // no password: compared as eight spaces (RspTable 12)
        for (int a = PgmBegin; a < PgmEnd; a++) Mem[a] = 0xFF; // NOP ...
        Put(PgmBegin, 0x0F, 0x00);               // ... after END (0x000F, low byte first)
        SetBit(M8037, true);                     // an empty controller starts in STOP
        UpdateState();
    }

    static bool Running() { return !Bit(M8037) && !Bit(M8118); }

    // The controller runs unless M8037 (forced STOP) or M8118 (program-write mode) is set; M8000
    // is on while it runs and M8001 while it does not (what the monitor and the ladder show).
    static void UpdateState()
    {
        SetBit(M8000, Running());
        SetBit(M8001, !Running());
    }

    // GetPLCState (RspTable 10) reads the byte at 0x01C0 as a status: low digit 'A' (0x0A) is RUN,
    // '9' (0x09) STOP. Reads of that byte answer this status rather than the bits M8000-M8007.
    static byte Status() { return (byte)(Running() ? 0x0A : 0x09); }

    // The answer to one frame; f is the text between STX and ETX.
    static byte[] Answer(string f)
    {
        try
        {
            if (f.StartsWith("E00") || f.StartsWith("E01"))            // read: address, count
                return f.Length == 9 ? Read(Hex(f, 3, 4), Hex(f, 7, 2)) : new[] { NAK };
            if (f.StartsWith("E10") || f.StartsWith("E11"))            // write: address, count, data
            {
                int a = Hex(f, 3, 4), n = Hex(f, 7, 2);
                if (f.Length != 9 + 2 * n || a + n > Mem.Length) return new[] { NAK };
                for (int i = 0; i < n; i++) Mem[a + i] = (byte)Hex(f, 9 + 2 * i, 2);
                UpdateState();
                return new[] { ACK };
            }
            if ((f.StartsWith("E7") || f.StartsWith("E8")) && f.Length == 6)   // force bit on/off
            {
                SetBit(Hex(f, 4, 2) << 8 | Hex(f, 2, 2), f[1] == '7');        // address low byte first
                UpdateState();
                return new[] { ACK };
            }
            if (f.StartsWith("E41") && f.Length == 11)                 // find a word from an address
            {
                int a = Hex(f, 3, 4), lo = Hex(f, 7, 2), hi = Hex(f, 9, 2);
                for (; a + 1 < PgmEnd; a += 2)
                    if (Mem[a] == lo && Mem[a + 1] == hi) return Frame("1" + a.ToString("X4"));
                return Frame("00000");
            }
            if (f.StartsWith("0") && f.Length == 7)                    // short read form (RspTable 0, 1)
                return Read(Hex(f, 1, 4), Hex(f, 5, 2));
            if (f == "B" || f == "A1" || f.StartsWith("48"))           // end, end of baud check, stop reading
                return new[] { ACK };
        }
        catch (FormatException) { }
        return new[] { NAK };
    }

    // STX, n bytes from address a as hex text, ETX, checksum: 2n + 4 bytes, as ComPort expects.
    static byte[] Read(int a, int n)
    {
        if (a + n > Mem.Length) return new[] { NAK };
        if (a + n > Results && a < Results + 0x400) MonitorResults();
        var hex = new StringBuilder();
        for (int i = 0; i < n; i++) hex.Append((a + i == StateByte ? Status() : Mem[a + i]).ToString("X2"));
        return Frame(hex.ToString());
    }

    // The monitor (MonitorAll.ConPDU writes the watch list, InvokFun reads the results):
    // watch list at 0x1400: word count + 0x8080, bit count, then the word addresses (the first
    // frame's words, three fixed words, the other words), then the bit addresses, each two bytes
    // low byte first. Results at 0x1790: each word's bytes as stored (four for C200-C255 at
    // 0x0C00-0x0DFF, else two; GetByteCellValue reads them low byte first), then the bits packed
    // eight to a byte, entry k at bit k%8 of byte k/8.
    static void MonitorResults()
    {
        int words = Math.Max(0, Word(WatchList) - 0x8080), bits = Word(WatchList + 2);
        int p = WatchList + 4, r = Results;
        for (int i = 0; i < words && p < Results; i++, p += 2)
        {
            int a = Word(p), n = (a >= 0x0C00 && a < 0x0E00) ? 4 : 2;
            if (a + n <= Mem.Length) Array.Copy(Mem, a, Mem, r, n);
            r += n;
        }
        for (int i = 0; i < bits && p < Results; i++, p += 2)
        {
            if (i % 8 == 0) Mem[r + i / 8] = 0;
            if (Bit(Word(p))) Mem[r + i / 8] |= (byte)(1 << (i % 8));
        }
    }

    static byte[] Frame(string text)
    {
        return Encoding.ASCII.GetBytes((char)STX + text + (char)ETX + Check(text));
    }

    // ComPort.CalCheck: sum of the text and ETX, mod 256, as two uppercase hex characters.
    static string Check(string text)
    {
        int sum = ETX;
        foreach (char c in text) sum += c;
        return (sum % 256).ToString("X2");
    }

    static int Hex(string s, int start, int len)
    {
        for (int i = start; i < start + len; i++)
            if (Uri.IsHexDigit(s[i]) == false) throw new FormatException();
        return Convert.ToInt32(s.Substring(start, len), 16);
    }

    static int Word(int a) { return Mem[a] | Mem[a + 1] << 8; }
    static bool Bit(int n) { return (Mem[n >> 3] >> (n & 7) & 1) != 0; }
    static void SetBit(int n, bool on)
    {
        if (on) Mem[n >> 3] |= (byte)(1 << (n & 7)); else Mem[n >> 3] &= (byte)~(1 << (n & 7));
    }
    static void Put(int a, params byte[] bytes) { bytes.CopyTo(Mem, a); }

    static string Show(byte[] reply)
    {
        if (reply.Length == 1) return reply[0] == ACK ? "ACK" : "NAK";
        return Encoding.ASCII.GetString(reply, 1, reply.Length - 1).Replace("\x03", " ");
    }
}
