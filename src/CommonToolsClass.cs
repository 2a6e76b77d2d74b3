/*
 * Converts instruction-list text into one hex string. Cmdlst2Hex splits a listing into lines and
 * hands each non-blank line to a new Cmdline2Hex. Its constructor splits the line into an opcode
 * and operand tokens and parses each token into an OpNum. ToHexFormat then sorts the opcode into a
 * basic or an application instruction and encodes it. Basic instructions use fixed words plus
 * device numbers from CalcRealAddr; application instructions use a function number from
 * Project.FncNoItemArray plus operand words from OpNum2HexStr. SwapBytes finally reorders the
 * bytes of each word, and any problem is reported through a MessageBox with a null or empty
 * result.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace TelmeRel
{
    /// <summary>
    /// Holds one parsed instruction line. The constructor fills OpCode and OpNumArray, and
    /// ToHexFormat reads them to build the encoding, so a line is parsed once and can be encoded
    /// afterwards.
    /// </summary>
    public class Cmdline2Hex
    {
        /// <summary>
        /// Raw line as given; only the constructor reads it.
        /// </summary>
        private string CmdStr;
        /// <summary>
        /// Set again by every ToHexFormat call from CmdClassification.
        /// </summary>
        private PLCCmdCategory CmdCategory;
        /// <summary>
        /// First token of the line. All comparisons on it are exact and case-sensitive, so "ld"
        /// does not count as a basic instruction and is encoded as an application instruction.
        /// </summary>
        private string OpCode;
        /// <summary>
        /// OpNum objects in source order. Encoders cast items back to OpNum and read index 0 for
        /// the first operand and index 1 for the second.
        /// </summary>
        private ArrayList OpNumArray;

        /// <summary>
        /// Picks the encoder by exact match against the basic-instruction list. Any other string,
        /// including an unknown one or a D/P variant such as "DMOVP", counts as AppCmd and goes
        /// through the function table.
        /// </summary>
        public PLCCmdCategory CmdClassification()
        {
            if (OpCode=="LD"||OpCode=="LDP"||OpCode=="LDI"||OpCode=="LDF"||
                OpCode=="AND"||OpCode=="ANDP"||OpCode=="ANI"||OpCode=="ANDF"||
                OpCode=="OR"||OpCode=="ORP"||OpCode=="ORI"||OpCode=="ORF"||
                OpCode=="PLS"||OpCode=="PLF"||OpCode=="OUT"||OpCode=="SET"||
                OpCode=="RST"||OpCode=="ANB"||OpCode=="ORB"||OpCode=="MPS"||
                OpCode=="MRD"||OpCode=="MPP"||OpCode=="INV"||OpCode=="END"||
                OpCode=="NOP"||OpCode=="STL"||OpCode=="LB"||
                OpCode=="FEND"||OpCode=="RET"||OpCode=="SRET")
                return PLCCmdCategory.BasicCmd;
            else
                return PLCCmdCategory.AppCmd;
        }


        /// <summary>
        /// Swaps the two-digit pairs inside each four-digit group, which swaps the two bytes of
        /// every 16-bit word; for example "2400" becomes "0024" and "80648000" becomes "64800080".
        /// An empty string passes the check and comes back empty.
        /// </summary>
        private string SwapBytes(string src)
        {
            // Every encoder builds whole four-digit words, so another length means the words
            // cannot be split; a message is shown and null returned.
            if (src.Length % 4 != 0)
            {
                MessageBox.Show("生成的字节数应该是4的倍数");
                return null;
            }

            // Convert.ToString gives lowercase digits while the literal prefixes are uppercase;
            // uppercasing makes the whole output uniform.
            src = src.ToUpper();
            string dscStr;
            char[] srcCharArray = src.ToCharArray();
            int i = 0;
            // The multiple-of-four check above keeps i + 3 inside the array on every pass.
            while (i < src.Length)
            {
                char tmpChar = srcCharArray[i];
                srcCharArray[i] = srcCharArray[i + 2];
                srcCharArray[i + 2] = tmpChar;
                tmpChar = srcCharArray[i + 1];
                srcCharArray[i + 1] = srcCharArray[i + 3];
                srcCharArray[i + 3] = tmpChar;

                i += 4;
            }

            dscStr = new string(srcCharArray);
            return dscStr;
        }


        /// <summary>
        /// Maps a bit device to a single number by adding a per-label offset to its index; for
        /// example X10 (octal, Index 8) gives 8 + 1024 = 1032, and Y0 gives 1280. The operand must
        /// have a label and an index and no H, K, V or Z. Otherwise a message is shown and -1
        /// returned. Callers add an instruction base to the result.
        /// </summary>
        private int  CalcRealAddr(OpNum op_num)
        {
            int res = -1;
            // This is why OpNum2HexStr passes a copy holding only Label and Index: an operand such
            // as K2Y0 would otherwise be rejected here.
            if (op_num.H!=int.MinValue||op_num.K!=int.MinValue||op_num.V!=-1||op_num.Z!=-1||op_num.Label==' '||op_num.Index==-1)
            {
                MessageBox.Show("CalcRealAddr 只应用于基本顺控指令");
                return -1;
            }
            switch (op_num.Label)
            {
                case 'S':
                    res = op_num.Index;
                    break;
                case 'X':
                    res = op_num.Index + 1024;
                    break;
                case 'Y':
                    res = op_num.Index+1280;
                    break;
                case 'T':
                    res = op_num.Index + 1536;
                    break;
                case 'M':
                    // M0–M1535 give index + 2048, so M0 gives 2048. M1536–M3071 are shifted down
                    // by 1536 first, so M1536 also gives 2048, and callers tell the two ranges
                    // apart by adding 40960 or 8192. M8000–M8255 give index − 8000 + 3840, for
                    // example M8002 gives 3842. Other M numbers keep -1.
                    if (op_num.Index <= 1535)
                        res = op_num.Index + 2048;
                    else if (op_num.Index<=3071)
                        res = op_num.Index -1536+ 2048;
                    else if (op_num.Index >= 8000 && op_num.Index <= 8255)
                        res = op_num.Index -8000+ 3840;
                    break;
                case 'C':
                    res = op_num.Index + 3584;
                    break;
                // U, V and W, like every label with no case here (D, P, I), leave res at -1.
                case 'U':
                    break;
                case 'V':
                    break;
                case 'W':
                    break;
            }

            return res;
        }



        /// <summary>
        /// Reads one operand token as a run of fields. Each field is one of the listed letters
        /// followed by a number made of digits, A–F, a–f or '-'. Several fields in one token fill
        /// the same OpNum; for example "D10V2" gives Label D, Index 10 and V 2. Because the number
        /// may contain A–F, a C or D right after digits is read as part of that number.
        /// </summary>
        private OpNum GetOpNum(string op_num_str)
        {
            int i = 0;
            OpNum obj=new OpNum();
            int tag = 0;
            while (i < op_num_str.Length)
            {
                char tag_ch = op_num_str[i++];
                // Only uppercase letters start a field. Any other character shows a message, is
                // skipped, and the scan goes on with the next character.
                if (tag_ch == 'M' || tag_ch == 'S' || tag_ch == 'T' || tag_ch == 'C' ||
                        tag_ch == 'D' || tag_ch == 'I' || tag_ch == 'P' || 
                        tag_ch == 'X' || tag_ch == 'Y' || tag_ch == 'Z' ||
                        tag_ch == 'H' || tag_ch == 'K' ||tag_ch=='V')
                {
                    // tag marks where the number begins, just after the letter.
                    tag = i;
                    while (i < op_num_str.Length && (char.IsDigit(op_num_str[i])|| (op_num_str[i] >= 'A' && op_num_str[i] <= 'F') || (op_num_str[i] >= 'a' && op_num_str[i] <= 'f') ||op_num_str[i]=='-'))
                        i++;
                    string num_str = op_num_str.Substring(tag, i - tag);
                    switch (tag_ch)
                    {
                        case 'C':
                        case 'D':
                        case 'I':
                        case 'M':
                        case 'P':
                        case 'S':
                        case 'T':
                            // These labels take a decimal index. int.Parse throws if the number is
                            // empty or holds hex letters, for example "D1A".
                            obj.Label = tag_ch;
                            obj.Index = int.Parse(num_str);
                            break;
                        case 'X':
                        case 'Y':
                            obj.Label = tag_ch;
                            // X and Y are numbered in octal, so "X17" gives Index 15.
                            obj.Index = Convert.ToInt32(num_str, 8);
                            break;
                        case 'H':
                            // H takes a hexadecimal constant, so "H1F" gives 31.
                            obj.H = Convert.ToInt32(num_str, 16);
                            break;
                        case 'K':
                            obj.K = int.Parse(num_str);
                            break;
                        case 'V':
                            obj.V=int.Parse(num_str);
                            break;
                        case 'Z':
                            obj.Z = int.Parse(num_str);
                            break;
                        default:

                            MessageBox.Show("GetOpNum 函数出错：操作数解析出错");
                            break;
                    }
                }
                else
                {
                    MessageBox.Show("GetOpNum 函数出错：操作数的格式正确");
                }
            }
            return obj;
        }



        /// <summary>
        /// Operands are split on single spaces after the line is trimmed. Empty tokens from repeated
        /// spaces are skipped, so "LD  X0" parses the same as "LD X0".
        /// </summary>
        public Cmdline2Hex(string cmd)
        {
            // Operands are parsed here, so a bad token shows its message or throws while the
            // object is built, before ToHexFormat runs.
            CmdStr = cmd;

            // Only the space character separates tokens, so a tab stays inside a token. A line of
            // spaces alone gives an empty OpCode.
            string[] tmp_split_res = CmdStr.Trim().Split(' ');
            OpCode = tmp_split_res[0];
            OpNumArray = new ArrayList();
            int max_num = tmp_split_res.Length;
            int i = 1;
            while (i< max_num)
            {
                if (tmp_split_res[i] != "")
                {
                    OpNum obj = GetOpNum(tmp_split_res[i]);
                    OpNumArray.Add(obj);
                }
                i++;
            }
        }




        /// <summary>
        /// Returns lowercase hex, left-padded with zeros to length; for example (255, 4) gives
        /// "00ff".
        /// </summary>
        private string Decimal2HexStr(int dec, int length)
        {
            string res = Convert.ToString(dec, 16);
            // A negative number comes as eight-digit two's complement; its low length digits are
            // the same number in length digits, for example (-5, 4) gives "fffb".
            if (dec < 0 && res.Length > length)
                res = res.Substring(res.Length - length);
            // One digit more than length is let through, so (65536, 4) returns "10000".
            // OpNum2HexStr relies on that fifth digit to detect a carry. Two or more extra digits
            // show a message and return null.
            if (res.Length > length + 1)
            {
                MessageBox.Show("Decimal2HexStr 函数转换超出范围，给定的十进制数转换后超出长度");
                return null;
            }
            else
            {
                if (res.Length < length)
                {
                    int ins_num = length - res.Length;
                    for (int i = 0; i < ins_num; i++)
                    {
                        res=res.Insert(0, "0");
                    }
                }
            }

            return res;
        }
        /// <summary>
        /// Encodes one operand as two words (length 2, eight digits) or four words (length 4,
        /// sixteen digits) in the byte order used before SwapBytes. Each word is a marker byte
        /// followed by a data byte, with the value's low byte placed in the first word. For example
        /// K100 with length 2: "0064" gives "80" + "64" + "80" + "00" = "80648000".
        /// </summary>
        private string OpNum2HexStr(OpNum op_num, int length)
        {
            string res = "";
            if (length != 2 && length != 4)
            {
                MessageBox.Show("OpNum2HexStr 函数中的length只能为2或4");
                return null;
            }

            // A bare index register with no device or constant. Z0 gives 28 and V0 gives 29; Zn
            // gives 180 + 2n and Vn gives 181 + 2n. The value is then doubled, so V1 becomes 183 *
            // 2 = 366 = "016e" and encodes as "866e8001". This branch returns at once, so the
            // offset stage at the end does not run for it.
            if ((op_num.V != -1 || op_num.Z != -1) && (op_num.H == int.MinValue && op_num.Label == ' ' && op_num.Index == -1 && op_num.K == int.MinValue && op_num.H == int.MinValue))
            {
                //V、Z
                int dec=-1;
                if (op_num.Z == 0)
                {
                    dec = 28;
                }
                if (op_num.V == 0)
                {
                    dec = 29;
                }
                if (op_num.Z >0)
                {
                    dec = 180 + op_num.Z * 2;
                }
                if (op_num.V > 0)
                {

                    dec = 180 + op_num.V * 2 +1;
                }

                if (length == 2)
                {
                    string tmp = Decimal2HexStr(dec *2, 4);
                    res = "86" + tmp.Substring(2, 2) + "80" + tmp.Substring(0, 2);
                }
                else
                {
                    string tmp = Decimal2HexStr(dec * 2, 8);
                    res = "86" + tmp.Substring(6, 2) + "80" + tmp.Substring(4, 2) + "80" + tmp.Substring(2, 2) + "80" +tmp.Substring(0, 2);
                }
                return res;
            }
            else if (op_num.Label == ' ' && (op_num.K != int.MinValue || op_num.H != int.MinValue))
            {
                // A constant with an index register uses marker 90 or A0 for K, and 92 or A2 for
                // H. Its second marker is "8" followed by the register number, so K5V1 with length
                // 2 gives "90058100". V or Z is then cleared on this OpNum, which is the object
                // held in OpNumArray, so the offset stage at the end does not apply the register a
                // second time.
                if (op_num.V != -1 || op_num.Z != -1)
                {
                    //带有V,Z的常数，需要减去相应常数
                    string H1 = "";
                    string H2 = "";
                    if (op_num.K != int.MinValue)
                    {
                        if (op_num.V != -1)
                        {
                            H1 = "90";
                            H2 = "8" + op_num.V.ToString();
                            op_num.V = -1;
                        }
                        else if (op_num.Z != -1)
                        {
                            H1 = "A0";
                            H2 = "8" + op_num.Z.ToString();
                            op_num.Z = -1;
                        }
                        if (length == 2)
                        {
                            string tmp = Decimal2HexStr(op_num.K, 4);
                            res = H1 +tmp.Substring(2, 2) +H2+ tmp.Substring(0, 2);
                        }
                        else
                        {
                            string tmp = Decimal2HexStr(op_num.K, 8);
                            res = H1 + tmp.Substring(6, 2) +H2+ tmp.Substring(4, 2) + "80" + tmp.Substring(2, 2) + "80" +tmp.Substring(0, 2);
                        }
                    }
                    else if (op_num.H != int.MinValue)
                    {
                        if (op_num.V != -1)
                        {
                            H1 = "92";
                            H2 = "8" + op_num.V.ToString();
                            op_num.V = -1;
                        }
                        else if (op_num.Z != -1)
                        {
                            H1 = "A2";
                            H2 = "8" + op_num.Z.ToString();
                            op_num.Z = -1;
                        }
                        if (length == 2)
                        {
                            string tmp = Decimal2HexStr(op_num.H, 4);
                            res = H1 +tmp.Substring(2, 2) +H2+ tmp.Substring(0, 2);
                        }
                        else
                        {
                            string tmp = Decimal2HexStr(op_num.H, 8);
                            res = H1 + tmp.Substring(6, 2) +H2+ tmp.Substring(4, 2) + "80" + tmp.Substring(2, 2) + "80"  + tmp.Substring(0, 2);
                        }
                    }
                }
                else
                {
                    // A plain K constant uses marker 80 in every word, and H uses 82 in the first
                    // word. K-1 with length 2 gives "80ff80ff", because Decimal2HexStr keeps the
                    // low four digits of the two's complement.
                    if (op_num.K != int.MinValue)
                    {
                        if (length == 2)
                        {
                            string tmp = Decimal2HexStr(op_num.K, 4);
                            res = "80" + tmp.Substring(2, 2) + "80" + tmp.Substring(0, 2);
                        }
                        else
                        {
                            string tmp = Decimal2HexStr(op_num.K, 8);
                            res = "80" + tmp.Substring(6, 2) + "80" + tmp.Substring(4, 2) + "80" + tmp.Substring(2, 2) + "80" + tmp.Substring(0, 2);
                        }
                    }
                    else if (op_num.H != int.MinValue)
                    {
                        if (length == 2)
                        {
                            string tmp = Decimal2HexStr(op_num.H, 4);
                            res = "82" + tmp.Substring(2, 2) + "80" + tmp.Substring(0, 2);
                        }
                        else
                        {
                            string tmp = Decimal2HexStr(op_num.H, 8);
                            res = "82" + tmp.Substring(6, 2) + "80" + tmp.Substring(4, 2) + "80" + tmp.Substring(2, 2) + "80" + tmp.Substring(0, 2);
                        }
                    }
                }
            }

            if (op_num.Label == 'T' || op_num.Label == 'C' || op_num.Label == 'D' || op_num.Label == 'P' || op_num.Label == 'I')
            {

                switch (op_num.Label)
                {
                    case 'T':
                        {
                            string tmp = Decimal2HexStr(op_num.Index * 2, 4);
                            res = "86" + tmp.Substring(2, 2) + "82" + tmp.Substring(0, 2);
                        }
                        break;
                    case 'C':
                        {
                            
                                if (op_num.Index <= 199)
                                {
                                    string tmp = Decimal2HexStr(op_num.Index * 2, 4);
                                    res = "86" + tmp.Substring(2, 2) + "84" + tmp.Substring(0, 2);
                                }
                                else if (op_num.Index <= 255)
                                {
                                    //将C200转换为Index=512
                                    string tmp = Decimal2HexStr((op_num.Index - 200) * 4+512, 4);
                                    res = "86" + tmp.Substring(2, 2) + "84" + tmp.Substring(0, 2);
                                }
                            
                        }
                        break;
                    case 'D':
                        {
                            
                                if (op_num.Index <= 999)
                                {
                                    string tmp = Decimal2HexStr(op_num.Index * 2, 4);
                                    res = "86" + tmp.Substring(2, 2) + "86" + tmp.Substring(0, 2);
                                }
                                else if (op_num.Index <= 7999)
                                {
                                    string tmp = Decimal2HexStr((op_num.Index - 1000) * 2, 4);
                                    res = "86" + tmp.Substring(2, 2) + "88" + tmp.Substring(0, 2);
                                }
                                if (op_num.Index >= 8000)
                                {
                                    string tmp = Decimal2HexStr((op_num.Index - 8000) * 2, 4);
                                    res = "86" + tmp.Substring(2, 2) + "80" + tmp.Substring(0, 2);
                                }
                            
                        }
                        break;
                    case 'P':
                        {
                            string tmp = Decimal2HexStr(op_num.Index*2, 4);
                            res = "88" + tmp.Substring(2, 2) + "80" + tmp.Substring(0, 2);
                        }
                        break;
                    case 'I':
                        {
                            string tmp = Decimal2HexStr(op_num.Index*2, 4);
                            res = "88" + tmp.Substring(2, 2) + "82" + tmp.Substring(0, 2);
                        }
                        break;
                    default:
                        break;
                }
                // For the four-word form the value stays in the first two words, and two words of
                // zero data are added.
                if (length == 4)
                    res += "80008000";
            }
            // Bit devices, alone or with a K count such as K2Y0 or K4S0 (S only in that form). The
            // count is doubled into the marker byte 128 + 2K. So K2Y0 takes address 1280 = "0500"
            // and marker 132 = "84", giving "84008405". A bare X, Y or M has count 0 and marker
            // 80.
            if (op_num.Label == 'X' || op_num.Label == 'Y' || op_num.Label=='M' ||( op_num.Label=='S'  &&op_num.K!=int.MinValue))
            {
                int tmp_K=0;
                if (op_num.K == int.MinValue)
                {
                    tmp_K = 0;
                }
                else
                {
                    tmp_K = op_num.K * 2;
                }

                // The copy drops K, which CalcRealAddr would otherwise reject.
                OpNum real_op_num = new OpNum();
                real_op_num.Label = op_num.Label;
                real_op_num.Index = op_num.Index;
                // M1536–M3071 get 8192 added on top of CalcRealAddr, which keeps them apart from
                // M0–M1535, since both ranges map to the same base; M1536 gives 2048 + 8192 =
                // 10240 = "2800".
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    //有锁存特性
                    
                    string tmp = Decimal2HexStr(8192 + CalcRealAddr(real_op_num), 4);
                    res = "84" + tmp.Substring(2,2) + Decimal2HexStr(128 + tmp_K, 2) + tmp.Substring(0, 2);
                }
                else
                {
                    string tmp = Decimal2HexStr(CalcRealAddr(real_op_num), 4);
                    res = "84" + tmp.Substring(2, 2) + Decimal2HexStr(128 + tmp_K, 2) + tmp.Substring(0, 2);
                }
                if(length==4)
                    res+= "80008000";
            }





            //如果含有Z,V则需要增加相应的偏移量
            if (op_num.V != -1 || op_num.Z != -1)
            {
                string H1;
                string H2;
                string H3;
                string H4;
                H1 = res.Substring(0, 2);
                H2 = res.Substring(2, 2);
                H3 = res.Substring(4, 2);
                H4 = res.Substring(6, 2);
                int R1 = Convert.ToInt32(H3 + H1, 16);
                int R2 = Convert.ToInt32(H4 + H2, 16);
                string Other = "";
                // The two extra words of the four-word form are kept aside and put back unchanged
                // after the first two words are rebuilt.
                if (length == 4)
                    Other = res.Substring(8, 8);
                if (op_num.V != -1)
                {
                    R2 += 16384 * op_num.V;
                    R1 += 16;
                }
                if (op_num.Z != -1)
                {
                    R2 += 16384 * op_num.Z;
                    R1 += 32;
                }
                // A fifth hex digit means R2 went past 16 bits; the carry moves into the high
                // marker byte as 256 on R1, and R2 drops back below 65536.
                if (Decimal2HexStr(R2, 4).Length == 5)
                {
                    R1 += 256;
                    R2 -= 65536;
                }
                res = Decimal2HexStr(R1, 4).Substring(2, 2) + Decimal2HexStr(R2, 4).Substring(2, 2) + Decimal2HexStr(R1, 4).Substring(0, 2) + Decimal2HexStr(R2, 4).Substring(0, 2);
                if (length == 4)
                    res += Other;



            }
            return res;
        }




        /// <summary>
        /// Returns a fixed word for instructions without operands. For the others it adds an
        /// instruction base to CalcRealAddr and prints it in hex with no padding. These sums are at
        /// least 8191, so they already have four digits. At least one operand is needed:
        /// OpNumArray[0] throws when there is none.
        /// </summary>
        private string BasicCmdToHex()
        {
            string res = "";

            if (OpCode == "END")
                return "000F";
            else if (OpCode == "ANB")
                return "FFF8";
            else if (OpCode == "ORB")
                return "FFF9";
            else if (OpCode == "MPS")
                return "FFFA";
            else if (OpCode == "MRD")
                return "FFFB";
            else if (OpCode == "MPP")
                return "FFFC";
            else if (OpCode == "INV")
                return "FFFD";
            else if (OpCode == "NOP")
                return "FFFF";
            else if (OpCode == "FEND")
                return "001C";
            else if (OpCode == "RET")
                return "F7FF";
            else if (OpCode == "SRET")
                return "0014";
            
            

            OpNum op_num;
            // LD X0 gives 8192 + 1024 = 9216 = "2400". Latched M1536–M3071 get a two-word form
            // instead, a prefix word and then 40960 + address, so LD M1536 gives "01C2" + "a800".
            if (OpCode == "LD")
            {
                op_num=(OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01C2" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = Convert.ToString(8192 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if(OpCode=="LDI")
            {
                op_num=(OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01C3" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = Convert.ToString(12288 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "LDP")
            {
                // The pulse forms (LDP, LDF, ANDP, ANDF, ORP, ORF) always take two words: a fixed
                // prefix word, then 32768 + address, or 40960 + address for latched M.
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01CA" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = "01CA" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "LDF")
            {
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01CB" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = "01CB" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "AND")
            {
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01C4" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = Convert.ToString(16384 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "ANI")
            {
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01C5" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = Convert.ToString(20480 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "ANDP")
            {
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01CC" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = "01CC" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "ANDF")
            {
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01CD" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = "01CD" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "OR")
            {
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01C6" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = Convert.ToString(24576 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "ORI")
            {
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01C7" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = Convert.ToString(28672 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "ORP")
            {
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01CE" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = "01CE" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "ORF")
            {
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "01CF" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else
                {
                    res = "01CF" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if (OpCode == "OUT")
            {
                op_num = (OpNum)OpNumArray[0];
                // Y and M0–M1535 fit one word with base 49152, so OUT Y0 gives "c500". M8000 and
                // up, latched M and S take a prefix word. An M number in none of these ranges, or
                // another label not handled here, leaves res empty.
                if (op_num.Label == 'Y' || (op_num.Label == 'M' && op_num.Index <= 1535))
                {
                    res = Convert.ToString(49152 + CalcRealAddr(op_num), 16);
                }
                else if (op_num.Label == 'M' && op_num.Index >= 8000)
                {
                    res = "0002" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                else if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "0002" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else if (op_num.Label == 'S')
                {
                    res = "0005" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                else if (op_num.Label == 'T' || (op_num.Label == 'C' && op_num.Index <= 199))
                {
                    if (OpNumArray.Count == 2)
                    {
                        OpNum second_op_num = (OpNum)OpNumArray[1];
                        res = Decimal2HexStr(CalcRealAddr(op_num), 4) + OpNum2HexStr(second_op_num, 2);
                    }
                    else
                    {
                        MessageBox.Show("OUT T 应该有第二个操作数");
                        return "";
                    }

                }
                else if (op_num.Label == 'C' && op_num.Index >= 200)
                {
                    // C200 and up take the setting in the four-word form.
                    if (OpNumArray.Count == 2)
                    {
                        OpNum second_op_num = (OpNum)OpNumArray[1];
                        res = Decimal2HexStr(CalcRealAddr(op_num), 4) +OpNum2HexStr(second_op_num, 4);
                    }
                    else
                    {
                        MessageBox.Show("OUT Cp 应该有第二个操作数");
                        return "";
                    }
                }
                return res;
            }
            else if (OpCode == "SET")
            {
                op_num = (OpNum)OpNumArray[0];
                // Same device layout as OUT with base 53248 and prefix words 0003 and 0006; T, C
                // and D are not encoded by SET and leave res empty.
                if (op_num.Label == 'Y' || (op_num.Label == 'M' && op_num.Index <= 1535))
                {
                    res = Convert.ToString(53248 + CalcRealAddr(op_num), 16);
                }
                else if (op_num.Label == 'M' && op_num.Index >= 8000)
                {
                    res = "0003" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                else if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "0003" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else if(op_num.Label=='S')
                {
                    res = "0006"+Convert.ToString(32768+CalcRealAddr(op_num),16);
                }
                return res;
            }
            else if (OpCode == "RST")
            {
                op_num = (OpNum)OpNumArray[0];
                // Base 57344 for Y and low M. T and C use prefix 000C with 32768 + address. D, or
                // a bare V or Z, uses prefix 000D followed by the two-word operand, so RST D0
                // gives "000D86008600".
                if (op_num.Label == 'Y' || (op_num.Label == 'M' && op_num.Index <= 1535))
                {
                    res = Convert.ToString(57344 + CalcRealAddr(op_num), 16);
                }
                else if (op_num.Label == 'M' && op_num.Index >= 8000)
                {
                    res = "0004" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                else if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "0004" + Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                else if(op_num.Label=='S')
                {
                    res = "0007"+Convert.ToString(32768+CalcRealAddr(op_num),16);
                }
                else if(op_num.Label=='T'||op_num.Label=='C')
                {
                    res = "000C"+Convert.ToString(32768+CalcRealAddr(op_num),16);
                }
                else if (op_num.Label == 'D' || (op_num.Label == ' ' && op_num.V != -1) || (op_num.Label == ' ' && op_num.Z != -1))
                {
                    res = "000D" + OpNum2HexStr(op_num, 2);
                }
                return res;
            }
            else if (OpCode == "PLS")
            {
                op_num = (OpNum)OpNumArray[0];
                // The latched-M test comes first because the Y-or-M test below would otherwise
                // catch M1536–M3071 with the wrong base.
                if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res = "0008"+Convert.ToString(40960+CalcRealAddr(op_num),16);
                }
                else if(op_num.Label=='Y'||op_num.Label=='M')
                {
                    res = "0008" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                }
                return res;
            }
            else if(OpCode=="PLF")
            {
                op_num = (OpNum)OpNumArray[0];
                 if (op_num.Label == 'M' && op_num.Index >= 1536 && op_num.Index <= 3071)
                {
                    res ="0009"+ Convert.ToString(40960 + CalcRealAddr(op_num), 16);
                }
                 else if (op_num.Label == 'Y' || op_num.Label == 'M')
                 {
                     res = "0009" + Convert.ToString(32768 + CalcRealAddr(op_num), 16);
                 }
                return res;
            }
            else if (OpCode == "LB")
            {
                // Uses the raw index, not CalcRealAddr, which has no case for P or I; LB P3 gives
                // 45056 + 3 = "b003".
                op_num = (OpNum)OpNumArray[0];
                if (op_num.Label == 'P')
                {
                    res = Convert.ToString(45056 + op_num.Index, 16);
                }
                else if(op_num.Label=='I')
                {
                    res = Convert.ToString(47104 + op_num.Index, 16);
                }
                return res;
            }
            else if(OpCode=="STL")
            {
                op_num=(OpNum)OpNumArray[0];
                if (op_num.Label != 'S')
                {
                    MessageBox.Show("STL 只能接受S操作数");
                    return null;
                }
                // STL S0 gives 61440 + 0 = "f000".
                res = Convert.ToString(61440 + CalcRealAddr(op_num), 16);
                return res;
            }
            else
            {
                MessageBox.Show("BasicCmdToHex 函数出错");
                return null;
            }
        }





        /// <summary>
        /// True when the code starts with 'D' and the rest matches a CmdCode in
        /// Project.FncNoItemArray exactly.
        /// </summary>
        private bool IsDAppCmd(string op_code)
        {
            if (op_code[0] != 'D')
                return false;
            string tmp_op_code = op_code;
            tmp_op_code=tmp_op_code.Substring(1,tmp_op_code.Length-1);
            foreach (FncNoItem no_item in Project.FncNoItemArray)
            {
                if (tmp_op_code == no_item.CmdCode)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// True when the code ends with 'P' and the part before it matches a CmdCode in the
        /// function table.
        /// </summary>
        private bool IsPAppCmd(string op_code)
        {
            if (op_code[op_code.Length - 1] != 'P')
                return false;
            string tmp_op_code = op_code;
            tmp_op_code = tmp_op_code.Substring(0,tmp_op_code.Length-1);
            foreach (FncNoItem no_item in Project.FncNoItemArray)
            {
                if (tmp_op_code == no_item.CmdCode)
                    return true;
            }
            return false;
        }

        //直接实现对带'D','P'的命令进行判断
        private AppCmdDPOption GetAppCmdOption(string op_code)
        {
            // A code with both a leading D and a trailing P is first checked with both letters
            // removed, so a match sets both flags together.
            AppCmdDPOption option = new AppCmdDPOption();
            if (op_code[0] == 'D' && op_code[op_code.Length - 1] == 'P')
            {
                string tmp_op_code = op_code;
                tmp_op_code=tmp_op_code.Substring(1, tmp_op_code.Length - 1);
                tmp_op_code=tmp_op_code.Substring(0, tmp_op_code.Length - 1);
                foreach (FncNoItem no_item in Project.FncNoItemArray)
                {
                    if (tmp_op_code == no_item.CmdCode)
                    {
                        option.IsD = true;
                        option.IsP = true;
                    }
                }
            }
            // Only when that combined check fails is each letter tried on its own. A code whose
            // single-stripped form is in the table gets just that flag.
            if (!option.IsD)
            {
                option.IsD = IsDAppCmd(op_code);
                option.IsP = IsPAppCmd(op_code);
            }


            return option;
        }


        /// <summary>
        /// Removes the D and P letters, looks up the function number, and builds the first word as
        /// (No + 8) * 2, plus 1 for D and plus 4096 for P. For example No 12 with D and P gives 40
        /// + 1 + 4096 = 4137 = "1029". Operand words follow in source order.
        /// </summary>
        private string AppCmdToHex()
        {
            string res;
            AppCmdDPOption tmp_op_option = new AppCmdDPOption();
            //处理带P,D指令
            tmp_op_option = GetAppCmdOption(OpCode);
            string real_op_code = OpCode;
            if (tmp_op_option.IsD)
                real_op_code = real_op_code.Substring(1, real_op_code.Length - 1);
            if (tmp_op_option.IsP)
                real_op_code = real_op_code.Substring(0, real_op_code.Length - 1);

            // A code not found in the table keeps -1, which gives (−1 + 8) * 2 = 14 with no
            // message.
            int tmp_no = -1;
            foreach (FncNoItem fnc_item in Project.FncNoItemArray)
            {
                if (fnc_item.CmdCode == real_op_code)
                {
                    tmp_no = fnc_item.No;
                    break;
                }
            }
            int con_num = (tmp_no + 8) * 2;
            if (tmp_op_option.IsD)
                con_num = con_num + 1;
            if (tmp_op_option.IsP)
                con_num = con_num + 4096;

            res = Decimal2HexStr(con_num, 4);

            // The D form encodes every operand as four words and the plain form as two, so with a
            // plain code of No 12 the operands K100 and D10 give "0028" + "80648000" + "86148600".
            foreach (OpNum op_num in OpNumArray)
            {
                if(tmp_op_option.IsD)
                    res += OpNum2HexStr(op_num, 4);
                else
                    res += OpNum2HexStr(op_num, 2);
            }

            return res;
        }


        /// <summary>
        /// Classifies, encodes and byte-swaps the line. CmdCategory is set again on each call.
        /// </summary>
        public string ToHexFormat()
        {
            CmdCategory = CmdClassification();
            string res = "";
            if (CmdCategory == PLCCmdCategory.BasicCmd)
            {
                res = BasicCmdToHex();
            }
            else
            {
                res = AppCmdToHex();
            }

            // An instruction that could not be encoded has already shown its message and gives null.
            if (res != null)
                res = SwapBytes(res);

            return res;
        }
    }


    /// <summary>
    /// Converts a whole listing line by line and concatenates the results with no separator. Blank
    /// lines, including a trailing newline, are skipped.
    /// </summary>
    public class Cmdlst2Hex
    {
        /// <summary>
        /// Whole listing text; it is only split when ToHexFormat runs.
        /// </summary>
        private string cmdlst;
        public Cmdlst2Hex(string cmd)
        {
            cmdlst = cmd;
        }
        /// <summary>
        /// Each line gets its own Cmdline2Hex, so no state passes between lines. A line whose
        /// encoding is null adds nothing, because string concatenation treats null as empty, so the
        /// output carries no mark of a line that failed.
        /// </summary>
        public string ToHexFormat()
        {
            string res = "";
            // Lines are split on '\n'. A '\r' from Windows line endings, and spaces around a line,
            // are trimmed off; a line left empty is skipped.
            string[] cmdlst_split_res =cmdlst.Split('\n');
            foreach (string cmd in cmdlst_split_res)
            {
                if (cmd.Trim() != "")
                {
                    Cmdline2Hex tmp_cmdline2hex = new Cmdline2Hex(cmd);
                    res += tmp_cmdline2hex.ToHexFormat();
                }
            }
            return res;
        }
    }

    /// <summary>
    /// One operand as Cmdline2Hex parses it. A part that is absent keeps its default: a blank
    /// label, or -1 for a number; for the constants H and K, which may be -1, int.MinValue.
    /// </summary>
    public class OpNum
    {
        /// <summary>
        /// Encoders test Label == ' ' to tell constants and bare V or Z registers from devices.
        /// </summary>
        public char Label = ' ';
        public int Index = -1;
        public int H = int.MinValue;
        public int K = int.MinValue;
        /// <summary>
        /// OpNum2HexStr sets V or Z back to -1 after it encodes a constant with an index register.
        /// </summary>
        public int V = -1;
        public int Z = -1;
    }

    /// <summary>
    /// Whether an application instruction is written in its 32-bit (D) or pulse (P) form.
    /// </summary>
    public class AppCmdDPOption
    {
        /// <summary>
        /// Set by GetAppCmdOption. IsD adds 1 to the function word and switches every operand to
        /// the four-word form; IsP adds 4096.
        /// </summary>
        public bool IsD;
        public bool IsP;
    }
}
