/*
 * Keeps the open project's whole state in static fields and provides the operations around it.
 * These operations set up a new project from the text file PLCInfo.cfg, save and load it as a
 * fixed sequence of binary-serialized objects, check and normalise operand names, and store
 * comments per variable address. They also build instruction text, hex code and a parameter block.
 * Init_Project must run first: it loads the config lists for PLC_Category, sizes the comment
 * arrays from them and creates a program list holding the main program. Read_Project_Info later
 * replaces those same shared lists from a saved file.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


namespace TelmeRel
{
    #region 工程类、公共变量
    /// <summary>
    /// Every member is static, so there is one project per process, and any form that calls in sees
    /// the same lists.
    /// </summary>
    public static class Project
    {
        //模块，变量配置列表
        public static ArrayList VariableConfigArray = null;//用于存储变量及配置变量范围(CX,M,D,T,HC,EVT)
        /// <summary>
        /// One CmdTips per instruction name, each holding scopes of (type prefix, Start, End);
        /// GetCmdTip and Check_Name search it by name.
        /// </summary>
        public static ArrayList CmdTipsArray = null;
        /// <summary>
        /// Parallel to VariableConfigArray: entry k holds one comment slot per address of config
        /// entry k. The comment methods use an index found in this list to reach into
        /// VariableConfigArray, so both lists must keep the same order.
        /// </summary>
        public static ArrayList VariableCommentsArray = null;
        /// <summary>
        /// Element 0 is the main program; GetCmdListStr emits it first and treats every later
        /// element as a labelled block.
        /// </summary>
        public static ArrayList PLCPgmList = null;//用于存储PLC程序列表
        /// <summary>
        /// Command codes paired with a number; Get_FunBlock_From_OpCode uses only the codes, to
        /// decide whether a leading D or trailing P is a modifier.
        /// </summary>
        public static ArrayList FncNoItemArray = null;

        public static bool IsNeedSave = false;//判断工程文件是否已被修改
        public static bool IsProjectCreated = false;//判断是否已经有工程存在
        /// <summary>
        /// The exact header line searched for in PLCInfo.cfg. It is also the first value written to
        /// a project file and is overwritten when one is read.
        /// </summary>
        public static string PLC_Category = "TelmeRel";
        public static string ProjectName = "";
        /// <summary>
        /// Shared by Read_Project_Info and Save_Project_Info, so it must be set before either is
        /// called.
        /// </summary>
        public static string Path = "";//工程文件的路径，用于保存
        public static string UserName = "";
        public static string Designer = "";
        public static string Version = "";
        public static string Comment = "";
        public static string Company = "";
        public static NewProjectForm ProjectForm = null;//第一次建立工程时，显示工程设置窗口
        /// <summary>
        /// Get_FunBlock_From_OpCode searches this form's ManagerTreeView, so it must be assigned
        /// before instructions are looked up.
        /// </summary>
        public static MainForm Main_Form = null;

        //生成的命令行列表
        public static string CmdListStr = null;
        //生成的机器码列表
        public static string CmdHexStr = null;

        /// <summary>
        /// Resets the descriptive fields before the config lists are reloaded. A failed config read
        /// returns a code that is ignored here, leaving that list empty.
        /// </summary>
        static public void Init_Project(MainForm main_form)
        {

            IsNeedSave = false;
            IsProjectCreated = false;
            Path = "";
            Project.ProjectName = "";
            Project.UserName = "";
            Project.Designer = "";
            Project.Version = "";
            Project.Comment = "";
            Project.Company = "";

            // The lists are created before the Read_* calls because those methods clear and fill
            // an existing list rather than allocate one.
            VariableConfigArray = new ArrayList();
            Read_Variable_Configs_From_CFGFile(PLC_Category);

            FncNoItemArray = new ArrayList();
            Read_FncNoItems_From_CFGFile(PLC_Category);

            CmdTipsArray = new ArrayList();
            Read_Cmd_Tips_From_CFGFile(PLC_Category);

            Main_Form = main_form;
            // Main_Form is assigned first so the new form receives the actual main form rather
            // than null.
            ProjectForm = new NewProjectForm(Main_Form);

            VariableCommentsArray = new ArrayList();
            // Must follow the config read: each comment array is sized from End and Start of the
            // matching VariableConfig.
            Init_Variable_Comments_Array();

            PLCPgmList = new ArrayList();

            // The main program has an empty comment and sits at index 0, which GetCmdListStr
            // relies on.
            PLCProgram pgm = new PLCProgram("主程序", "");
            pgm.Type = PgmType.Main;
            PLCPgmList.Add(pgm);

            // Refreshes the program tree so it shows the single main program just created.
            main_form.Update_Sub_Program_Tree();
            
        }
        /// <summary>
        /// Builds one line per scope of every CmdTips whose name equals cmd. For example, scopes
        /// (X,0,7) and (M,0,999) give "X0~X7\nM0~M999\n". An unknown name yields an empty string,
        /// and duplicate names have all their lines appended.
        /// </summary>
        static public string GetCmdTip(string cmd)
        {
            string tip = "";
            foreach (CmdTips cmd_tip in CmdTipsArray)
            {
                if (cmd_tip.CmdName.CompareTo(cmd) == 0)
                {
                    foreach (CmdTipsScope tip_scope in cmd_tip.CmdTipsScopeArray)
                    {
                        tip += tip_scope.Type
                            + tip_scope.Start.ToString()
                            + "~" + tip_scope.Type
                            + tip_scope.End.ToString() + "\n";
                    }
                }
            }
            return tip;
        }
        /// <summary>放入连线管理器中的原件，通过检查名称后，重新调整后返回，需要检查部分包括
        /// “输入输出的范围，整形的范围”
        /// </summary>
        /// <param name="fcs_cell">放入连线管理器中的原件</param>
        /// <param name="name">变量名,ID被重新调整后，通过返回值返回</param>
        /// <returns>如果成功无语法错误则合法，重新调整后返回；否则返回"???"</returns>
        static public string Check_Name(BaseCell fcs_cell, string name)
        {
            // Maps the cell type to an instruction name, finds that name's scopes, then parses
            // name as a letter plus decimal digits and returns the canonical form. Example: an LD
            // cell with " x10 " becomes 'X' and "10"; the digits are all 0-7, so if an X scope
            // covers 10 the result is "X010". Any failure returns "???".
            string cmdName = "";

            // Cell types not listed leave cmdName empty, so the lookup then succeeds only if the
            // config has a CmdTips with an empty name.
            switch (fcs_cell.Type)
            {
                case BaseCell.CellType.FCS_LD:
                    cmdName = "LD";
                    break;
                case BaseCell.CellType.FCS_LDI:
                    cmdName = "LDI";
                    break;
                case BaseCell.CellType.FCS_LDF:
                    cmdName = "LDF";
                    break;
                case BaseCell.CellType.FCS_LDP:
                    cmdName = "LDP";
                    break;
                case BaseCell.CellType.FCS_OUT:
                    cmdName = "OUT";
                    break;
                case BaseCell.CellType.FCS_SET:
                    cmdName = "SET";
                    break;
                case BaseCell.CellType.FCS_RST:
                    cmdName = "RST";
                    break;
                case BaseCell.CellType.FCS_STL:
                    cmdName = "STL";
                    break;
                case BaseCell.CellType.FCS_PLF:
                    cmdName = "PLF";
                    break;
                case BaseCell.CellType.FCS_PLS:
                    cmdName = "PLS";
                    break;
            }

            CmdTips cmd_tips = null;
            int i;
            // If the loop finishes without a match, i equals Count while cmd_tips still holds the
            // last entry. The i test below is therefore what detects absence; the null test covers
            // an empty list.
            for (i = 0; i < CmdTipsArray.Count; i++)
            {
                cmd_tips = (CmdTips)(CmdTipsArray[i]);
                if (cmd_tips.CmdName.CompareTo(cmdName) == 0) break;
            }

            if (cmd_tips == null || i == CmdTipsArray.Count) return "???";

            name = name.Trim();
            // Trimming happens after the instruction lookup, so a blank name is rejected only when
            // the instruction itself is known.
            if (name.Length == 0) return "???";

            //大小写转换和分离属性和ID
            char first = name[0];
            // Subtracting 32 turns a lower-case ASCII letter into upper case ('x' to 'X').
            // Characters at or below 'Z' are left unchanged.
            first = first > 'Z' ? (char)(first - 32) : first;
            string str_index = name.Substring(1);
            // A lone letter such as "M" has no number and is rejected.
            if (str_index.Length <= 0) return "???";

            //第二个字符到末尾应该全部是数字字符
            for (i = 0; i < str_index.Length; i++)
            {
                char index = str_index[i];
                if (index < '0' || index > '9')
                    return "???";
            }

            // The digit check above guarantees the conversion sees only decimal digits; leading
            // zeros vanish here, so "m0012" is later rebuilt as "M012".
            int IndexNum = Convert.ToInt32(str_index);
            foreach (CmdTipsScope cmd_scope in cmd_tips.CmdTipsScopeArray)
            {
                // Only the first character of the scope type is compared, and the range test uses
                // the decimal reading of the digits. The first scope that matches both decides the
                // result.
                if (cmd_scope.Type[0] == first && IndexNum >= cmd_scope.Start && IndexNum <= cmd_scope.End)
                {

                    // X and Y addresses must also use only the digits 0-7. "X8" matches a scope
                    // (X,0,17) but is rejected here, while "X17" passes.
                    if (cmd_scope.Type[0] == 'X' || cmd_scope.Type[0] == 'Y')
                    {
                        for (i = 0; i < str_index.Length; i++)
                        {
                            char index = str_index[i];
                            if (index < '0' || index > '7')
                                return "???";
                        }
                    }

                    // "d3" pads to at least three digits: 5 becomes "005", and 1234 stays "1234".
                    name = cmd_scope.Type + IndexNum.ToString("d3");
                    return name;
                }
            }
            return "???";

        }
        #region 读/写工程文件

        /// <summary>
        /// 从工程文件中读出工程信息
        /// </summary>
        /// <returns>0表示成功，否则失败</returns>
        static public int Read_Project_Info()
        {

            // Values are read back in exactly the order Save_Project_Info writes them; changing
            // the order or count on either side makes existing files unreadable.
            FileStream source = null;
            try
            {
                source = new FileStream(Path, FileMode.Open, FileAccess.Read);

                // Each read uses "as", so a value of an unexpected type becomes null instead of
                // raising an error here.
                BinaryFormatter bf = new BinaryFormatter();
                // The binder is consulted for every type named in the stream and throws for any
                // type outside its allowed set, which sends control to the catch below.
                bf.Binder = new ProjectBinder();   //只读入工程文件自己的类型

                //从文件中依次读入工程基本信息
                PLC_Category = bf.Deserialize(source) as string;
                ProjectName = bf.Deserialize(source) as string;
                UserName = bf.Deserialize(source) as string;
                Designer = bf.Deserialize(source) as string;
                Version = bf.Deserialize(source) as string;
                Company = bf.Deserialize(source) as string;
                Comment = bf.Deserialize(source) as string;

                //从文件里依次读入结构配置信息
                VariableConfigArray = bf.Deserialize(source) as ArrayList;

                // The scope lists come from the file rather than PLCInfo.cfg, so a loaded project
                // keeps the configuration it was saved with.
                CmdTipsArray = bf.Deserialize(source) as ArrayList;

                // 初始化变量注释列表
                VariableCommentsArray = bf.Deserialize(source) as ArrayList;

                //初始化子程序列表
                PLCPgmList = bf.Deserialize(source) as ArrayList;

                source.Close();

                return 0;
            }
            catch (Exception e)
            {
                // Any failure, such as a missing file, a truncated stream or a rejected type, ends
                // here with return code 1. Fields assigned before the failure keep their newly
                // read values.
                if (source != null) source.Close();
                Console.WriteLine(e.ToString());
                MessageBox.Show("读入文件出错，请检查是否为毅天PLC文件，再重新打开！！");
                return 1;
            }

        }
        /// <summary>
        /// 把当前程序数据保存在指定的文件中
        /// </summary>
        static public void Save_Project_Info()
        {
            //写入文件
            FileStream object2file = File.Open(Path, FileMode.OpenOrCreate, FileAccess.Write);
            // OpenOrCreate does not truncate, so without this a shorter save would leave old
            // trailing bytes after the new data.
            object2file.SetLength(0);

            BinaryFormatter bf = new BinaryFormatter();

            // The category goes first because Read_Project_Info reads it first; the order below
            // must match the reader one for one.
            bf.Serialize(object2file, PLC_Category);

            //先依次写入工程基本信息
            bf.Serialize(object2file, ProjectName);
            bf.Serialize(object2file, UserName);
            bf.Serialize(object2file, Designer);
            bf.Serialize(object2file, Version);
            bf.Serialize(object2file, Company);
            bf.Serialize(object2file, Comment);

            //再依次写入结构配置信息
            bf.Serialize(object2file, VariableConfigArray);

            bf.Serialize(object2file, CmdTipsArray);

            //写入变量注释列表
            bf.Serialize(object2file, VariableCommentsArray);

            //写入子程序列表
            bf.Serialize(object2file, PLCPgmList);

            // There is no try block, so an exception while opening or serializing reaches the
            // caller.
            object2file.Close();

        }
        #endregion

        #region 变量注释
        //注释是从变量中按按变量号分离的，根据变量名（如果D500）来读取数据
        static public void Set_Variable_Comments(string variable_name, string comments)
        {
            // Finds the first comment array whose type starts with the same letter as
            // variable_name, with index tracking its position. The number after that letter is
            // then used directly as the slot. Slot n holds address Start+n, so the two agree only
            // when that kind's Start is 0.
            VariableComments vc_array = null;
            int index = -1;
            int i = 0;
            foreach (VariableComments vc in VariableCommentsArray)
            {
                index++;
                if (vc.VariableType[0] == variable_name[0])
                {
                    vc_array = vc;
                    break;
                }
            }
            switch (vc_array.VariableType[0])
            {
                // C and M may spill into the next config entry. For example, with M slots 0-499
                // and the next entry starting at 500, "M520" gives 520 > 499, so slot 520-500 = 20
                // of the next comment array is used.
                case 'C':
                case 'M':
                    i = int.Parse(variable_name.Substring(1, variable_name.Length - 1));
                    if (i > vc_array.Comments.Length - 1)
                    {
                        i -= ((VariableConfig)VariableConfigArray[index + 1]).Start;
                        vc_array = ((VariableComments)VariableCommentsArray[index + 1]);
                    }
                    break;
                case 'I':
                    break;
                default://X, Y, LC, HC, FC, T, TC, D, V, Z, DC
                    i = int.Parse(variable_name.Substring(1, variable_name.Length - 1));
                    break;
            }
            vc_array.Comments[i] = comments;
        }
        /// <summary>
        /// Uses the same lookup as Set_Variable_Comments; the two must stay identical, or a comment
        /// would be read from a different slot than it was stored in.
        /// </summary>
        static public string Read_Variable_Comments(string variable_name)
        {
            VariableComments vc_array = null;
            int index = -1;
            int i = 0;
            foreach (VariableComments vc in VariableCommentsArray)
            {
                index++;
                if (vc.VariableType[0] == variable_name[0])
                {
                    vc_array = vc;
                    break;
                }
            }
            switch (vc_array.VariableType[0])
            {
                case 'C':
                case 'M':
                    i = int.Parse(variable_name.Substring(1, variable_name.Length - 1));
                    if (i > vc_array.Comments.Length - 1)
                    {
                        i -= ((VariableConfig)VariableConfigArray[index + 1]).Start;
                        vc_array = ((VariableComments)VariableCommentsArray[index + 1]);
                    }
                    break;
                case 'I':
                    break;
                default://X, Y, LC, HC, FC, T, TC, D, V, Z, DC
                    i = int.Parse(variable_name.Substring(1, variable_name.Length - 1));
                    break;
            }
            return vc_array.Comments[i];
        }
        #endregion
        #region 读取Cfg文件
        // 从PLCInfo.cfg文件里读取对应的PLC类别,
        static public int Read_Variable_Configs_From_CFGFile(string plc_category)
        {

            // Looks for the exact category line, then the first "VariableConfigArray:" line after
            // it, which may lie in a later section. Next comes a count line followed by that many
            // lines of seven space-separated fields. Returns 1 if the category is missing, 2 if
            // the header is missing, and 0 on success.
            FileStream fs_src = new FileStream("PLCInfo.cfg", FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs_src, System.Text.Encoding.Default);

            //查找 plc_category 标题行
            string redline;
            while ((redline = sr.ReadLine()) != null)
            {
                if (redline == plc_category)
                {
                    break;
                }
            }
            // The list is cleared only after both headers are found, so a failed lookup leaves its
            // current contents unchanged.
            if (redline == null)
                return 0x1;

            //查找 VariableConfigArray 标题行
            while ((redline = sr.ReadLine()) != null)
            {
                if (redline == "VariableConfigArray:")
                {
                    break;
                }
            }
            if (redline == null)
                return 0x2;

            //清除当前缓存
            VariableConfigArray.Clear();

            //VariableConfigArray
            redline = sr.ReadLine();
            // The count line must hold a plain integer; each following line is split on single
            // spaces, and any fields after the seventh are ignored.
            int num = int.Parse(redline);//取出要读取的个数

            VariableConfig vc;
            for (int i = 0; i < num; i++)
            {
                redline = sr.ReadLine();
                // Example line "M 0 499 100 199 0 99" gives Name M, Start 0, End 499, HoldStart
                // 100, HoldEnd 199, DefaultStart 0, DefaultEnd 99.
                string[] strArray = redline.Split(' ');
                vc = new VariableConfig(strArray[0],//Name
                    int.Parse(strArray[1]),//Start
                    int.Parse(strArray[2]),//End
                    int.Parse(strArray[3]),//HoldStart
                    int.Parse(strArray[4]),//HoldEnd
                    int.Parse(strArray[5]),//DefaultStart
                    int.Parse(strArray[6])); //DefaultEnd

                VariableConfigArray.Add(vc);
            }

            sr.Close();
            fs_src.Close();

            return 0;
        }
        // 从PLCInfo.cfg文件里读取对应的PLC类别,
        static public int Read_FncNoItems_From_CFGFile(string plc_category)
        {

            // Same search pattern as the variable configs, using the header "FncNoItemArray:" and
            // lines of two fields, a command code and an integer. It returns 1 for a missing
            // category, 2 for a missing header and 0 on success.
            FileStream fs_src = new FileStream("PLCInfo.cfg", FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs_src, System.Text.Encoding.Default);

            //查找 plc_category 标题行
            string redline;
            while ((redline = sr.ReadLine()) != null)
            {
                if (redline == plc_category)
                {
                    break;
                }
            }
            if (redline == null)
                return 0x1;

            //查找 FncNoItemArray 标题行
            while ((redline = sr.ReadLine()) != null)
            {
                if (redline == "FncNoItemArray:")
                {
                    break;
                }
            }
            if (redline == null)
                return 0x2;

            //清除当前缓存
            FncNoItemArray.Clear();

            //FncNoItemArray:
            redline = sr.ReadLine();
            int num = int.Parse(redline);//取出要读取的个数

            FncNoItem item;
            for (int i = 0; i < num; i++)
            {
                redline = sr.ReadLine();
                string[] strArray = redline.Split(' ');
                item = new FncNoItem(strArray[0],//CmdCode
                    int.Parse(strArray[1]));//FncNo

                FncNoItemArray.Add(item);
            }

            sr.Close();
            fs_src.Close();

            return 0;
        }
        static public int Read_Cmd_Tips_From_CFGFile(string plc_category)
        {

            // Same search pattern, using the header "CmdTipsArray:". Each entry line is an
            // instruction name followed by groups of three fields: type, start and end.
            FileStream fs_src = new FileStream("PLCInfo.cfg", FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs_src, System.Text.Encoding.Default);

            //查找 plc_category 标题行
            string redline;
            while ((redline = sr.ReadLine()) != null)
            {
                if (redline == plc_category)
                {
                    break;
                }
            }
            if (redline == null)
                return 0x1;

            //查找 CmdTipsArray 标题行
            while ((redline = sr.ReadLine()) != null)
            {
                if (redline == "CmdTipsArray:")
                {
                    break;
                }
            }
            if (redline == null)
                return 0x2;

            //清除当前缓存
            CmdTipsArray.Clear();

            //CmdTipsArray:
            redline = sr.ReadLine();
            int num = int.Parse(redline);//取出要读取的个数

            CmdTips item;
            for (int i = 0; i < num; i++)
            {
                redline = sr.ReadLine();
                string[] strArray = redline.Split(' ');
                item = new CmdTips();
                item.CmdName = strArray[0];

                // "LD X 0 7 M 0 999" has 7 fields, so (7-1)/3 = 2 scopes are added; trailing
                // fields that do not fill a whole group are ignored.
                for (int j = 0; j < (strArray.Length - 1) / 3; j++)
                {
                    item.CmdTipsScopeArray.Add(
                        new CmdTipsScope(strArray[3 * j + 1],//Type
                        int.Parse(strArray[3 * j + 2]),//Start
                        int.Parse(strArray[3 * j + 3])));//End
                }

                CmdTipsArray.Add(item);
            }

            sr.Close();
            fs_src.Close();

            return 0;
        }
        #endregion

        #region 变量注释管理

        /// <summary>
        /// Builds one comment array per VariableConfig, in the same order, with End-Start+1 empty
        /// strings. For example, Start 0 and End 499 give 500 slots. It must run after
        /// VariableConfigArray is loaded, because the comment lookups depend on both lists
        /// matching.
        /// </summary>
        public static void Init_Variable_Comments_Array()
        {
            VariableCommentsArray.Clear();
            VariableComments vc_array;
            foreach (VariableConfig vc in VariableConfigArray)
            {
                vc_array = new VariableComments();
                vc_array.VariableType = vc.Name;
                vc_array.Comments = new string[vc.End - vc.Start + 1];
                for (int i = 0; i < vc_array.Comments.Length; i++)
                    vc_array.Comments[i] = "";
                VariableCommentsArray.Add(vc_array);
            }

        }

        #endregion
        /// <summary>
        /// 通过op_code，找到目的型源操作数和其范围
        /// </summary>
        /// <param name="op_code">系统内操作码，如：MOV</param>
        /// <param name="isD">如果是D指令，则操作数按32位数操作</param>
        /// <param name="isP">执行型指令，只执行一次</param>
        /// <returns></returns>
        static public FunBlock Get_FunBlock_From_OpCode(string op_code
            , ref bool isD, ref bool isP)
        {
            // Strips a leading D and/or trailing P from op_code when the remaining text is a known
            // command code, setting isD and isP to match. It then finds the instruction's category
            // in the main form's tree and reads its operand description through Get_FunBlock.
            FunBlock item = new FunBlock();
            isD = false;
            isP = false;
            string type_str = "";
            string item_str = op_code;

            // Both modifiers are tried together first. "DMOVP" reduces to "MOV", and if "MOV" is a
            // listed code, isD and isP are both set.
            if (op_code[0] == 'D' && op_code[op_code.Length - 1] == 'P')
            {
                string op = op_code;
                op = op.Substring(1, op.Length - 1);
                op = op.Substring(0, op.Length - 1);
                foreach (FncNoItem fncItem in Project.FncNoItemArray)
                {

                    if (op == fncItem.CmdCode)
                    {
                        isD = true;
                        isP = true;
                        item_str = op;
                    }
                }
            }
            // This runs only if the combined check failed. "DMOV" fails the combined check because
            // it does not end in P, then passes the D check as "MOV"; "MOVP" passes only the P
            // check.
            if (!isD)
            {
                if (op_code[0] == 'D')
                {
                    string op = op_code;
                    op = op.Substring(1, op.Length - 1);
                    foreach (FncNoItem fncItem in Project.FncNoItemArray)
                    {
                        if (op == fncItem.CmdCode)
                        {
                            isD = true;
                            item_str = op;
                        }
                    }
                }
                if (op_code[op_code.Length - 1] == 'P')
                {
                    string op = op_code;
                    op = op.Substring(0, op.Length - 1);
                    foreach (FncNoItem fncItem in Project.FncNoItemArray)
                    {
                        if (op == fncItem.CmdCode)
                        {
                            isP = true;
                            item_str = op;
                        }
                    }
                }
            }

            // The tree's fixed root node has category nodes as children and instruction names
            // below them. The first category containing a node whose text equals item_str supplies
            // type_str.
            TreeNode[] node = Main_Form.ManagerTreeView.Nodes.Find("毅天PLC指令", true);
            foreach (TreeNode node2 in node[0].Nodes)
            {
                foreach (TreeNode node3 in node2.Nodes)
                {
                    if (item_str.Equals(node3.Text))
                    {
                        type_str = node2.Text;
                        break;
                    }
                }
                if (type_str != "")
                {
                    break;
                }
            }

            //找不到，尝试加上'D'查找
            if (type_str == "")
            {
                // Some instructions appear in the tree only under their D-prefixed name, so a
                // second pass looks for "D" plus the name. That prefixed name is passed to
                // Get_FunBlock even if this pass also fails.
                foreach (TreeNode node2 in node[0].Nodes)
                {
                    foreach (TreeNode node3 in node2.Nodes)
                    {
                        if (("D" + item_str).Equals(node3.Text))
                        {
                            type_str = node2.Text;
                            break;
                        }
                    }
                    if (type_str != "")
                    {
                        break;
                    }
                }
                item = Get_FunBlock(type_str, "D" + item_str);
            }
            else
            {
                item = Get_FunBlock(type_str, item_str);
            }

            return item;
        }

        /// <summary>
        /// 通过type和cmd，找到目的型源操作数和其范围
        /// </summary>
        /// <param name="type">指令类别标题行</param>
        /// <param name="cmd">其一操作码码，如'ADD'</param>
        /// <returns></returns>
        static public FunBlock Get_FunBlock(string type, string cmd)
        {
            // Walks PLCInfo.cfg through a fixed layout: the category line, then "FunBlockCfg:",
            // then the type line, one skipped line, and the cmd line. After these come a line of
            // D/P flags, then a source count with a comment line and a scope line per operand,
            // then a destination count with the same pairs. It returns null as soon as any header
            // is missing.
            FileStream fs_src = new FileStream("PLCInfo.cfg", FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs_src, System.Text.Encoding.Default);
            //查找 plc_category 标题行
            string redline;
            while ((redline = sr.ReadLine()) != null)
            {
                if (redline.CompareTo(PLC_Category) == 0)
                {//找到PLC类型
                    break;
                }
            }
            if (redline == null)
            {
                sr.Close();
                return null;
            }

            //查找 FunBlockArray 标题行
            while ((redline = sr.ReadLine()) != null)
            {
                if (redline.CompareTo("FunBlockCfg:") == 0)
                {//找到块配置
                    break;
                }
            }
            if (redline == null)
            {
                sr.Close();
                return null;
            }

            //查找类型type标题行
            while ((redline = sr.ReadLine()) != null)
            {
                if (redline.CompareTo(type) == 0)
                {//找到类型type
                    break;
                }
            }
            if (redline == null)
            {
                sr.Close();
                return null;
            }

            //忽略一行
            string redline2;
            // The line after the type header is skipped unread, so the instruction search starts
            // one line below it.
            redline2 = sr.ReadLine();

            //查找指令标题行
            while ((redline = sr.ReadLine()) != null)
            {
                if (redline.CompareTo(cmd) == 0)
                {
                    break;
                }
            }
            if (redline == null)
            {
                sr.Close();
                return null;
            }


            FunBlock item = new FunBlock();
            item.Type = type;
            item.Cmd = cmd;

            //从文件中依次读入1行内容的条目,是否支持D，P信息
            int i;
            string str1 = "";
            bool AddtionBlank = false;
            string srcAddtionBlank = "";

            redline = sr.ReadLine();
            string[] strlist = redline.Split(' ');

            // The first two fields are flags; only the value 1 turns the feature on.
            item.IsSptD32 = Convert.ToInt32(strlist[0]) == 1 ? true : false;
            item.IsSptPluse = Convert.ToInt32(strlist[1]) == 1 ? true : false;

            //操作数个数
            int preNum = Convert.ToInt32(sr.ReadLine());

            for (int j = 0; j < preNum; j++)
            {
                OperandDescription preOp = new OperandDescription();

                //写入预置操作数注释
                preOp.Comment = sr.ReadLine();

                //写入预置操作数作用域表达式
                redline = sr.ReadLine();
                string[] str2array = redline.Split(' ');//

                // Each space-separated token becomes one scope string. The characters , 0 1 2 [ ]
                // { } are copied, H and K are followed by '?', variable letters gain "Start-End"
                // from the first config whose name starts with that letter, and any other
                // character is dropped.
                for (int j2 = 0; j2 < str2array.Length; j2++)
                {
                    redline = str2array[j2];
                    str1 = "";
                    for (i = 0; i < redline.Length; i++)
                    {
                        char str = redline[i];
                        #region 字符串循环读取
                        switch (str)
                        {
                            case ',':
                            case '0':
                            case '1':
                            case '2':
                            case '[':
                            case ']':
                            case '{':
                            case '}':
                                str1 = str1 + redline[i];
                                if (AddtionBlank)
                                {
                                    srcAddtionBlank = srcAddtionBlank + redline[i];
                                }
                                break;

                            case 'H'://HC,HP,HEnd,ID,取常数范围,
                            case 'K':
                                str1 = str1 + redline[i];
                                str1 = str1 + '?';
                                break;

                            case 'C'://C前必须有数字 
                                str1 = str1 + redline[i];
                                for (int p = 0; p < VariableConfigArray.Count; p++)
                                {
                                    VariableConfig VC = (VariableConfig)VariableConfigArray[p];
                                    if (VC.Name[0] == redline[i])//C
                                    {
                                        // For C, the range runs from C's own Start to the End of
                                        // the next config entry, joining both C ranges into one.
                                        str1 = str1 + VC.Start.ToString() + "-" + ((VariableConfig)VariableConfigArray[p + 1]).End.ToString();
                                        break;
                                    }
                                }
                                break;
                            //适应Y0<Y007 这种表达方式
                            case 'D': //D C BS BSEnd ID
                            case 'I'://I
                            case 'P'://P
                            case 'S'://S Z前必须有数字
                            case 'T': //T前必须有数字
                            case 'V': //V前必须有数字
                            case 'X': //X
                            case 'Y'://Y
                            case 'Z'://Z
                                str1 = str1 + redline[i];
                                for (int p = 0; p < VariableConfigArray.Count; p++)
                                {
                                    VariableConfig VC = (VariableConfig)VariableConfigArray[p];
                                    if (VC.Name[0] == redline[i])
                                    {
                                        str1 = str1 + VC.Start.ToString() + "-" + VC.End.ToString();

                                        if (AddtionBlank)
                                        {
                                            srcAddtionBlank = srcAddtionBlank + redline[i];
                                            srcAddtionBlank = srcAddtionBlank + VC.Start.ToString()
                                                + "-" + VC.End.ToString();
                                        }
                                        break;
                                    }
                                }
                                break;
                            //适应M100<M999这种表达方式
                            case 'M': //必须跟着一个数字
                                str1 = str1 + redline[i];
                                // M splits the token into two strings: str1 gets M's own range and
                                // srcAddtionBlank gets the next entry's range. For example,
                                // "[D,M]" with D 0-7999, M 0-499 and a next entry 500-999 yields
                                // "[D0-7999,M0-499]" and also "[D0-7999,M500-999]".
                                AddtionBlank = true;
                                srcAddtionBlank = string.Copy(str1);
                                for (int p = 0; p < VariableConfigArray.Count; p++)
                                {
                                    VariableConfig VC = (VariableConfig)VariableConfigArray[p];
                                    if (VC.Name[0] == redline[i])
                                    {
                                        str1 = str1 + VC.Start.ToString() + "-" + VC.End.ToString();
                                        srcAddtionBlank = srcAddtionBlank
                                            + ((VariableConfig)VariableConfigArray[p + 1]).Start.ToString() + "-" + ((VariableConfig)VariableConfigArray[p + 1]).End;
                                        break;
                                    }
                                }
                                break;

                        }
                        #endregion

                    }
                    preOp.ScropeStrList.Add(str1);
                    // The extra M string is added right after its token's main string, and the
                    // flag is reset so the next token starts with one string.
                    if (AddtionBlank)
                    {
                        AddtionBlank = false;
                        preOp.ScropeStrList.Add(srcAddtionBlank);
                    }
                }
                item.SrcList.Add(preOp);
            }

            //目的操作数个数
            preNum = Convert.ToInt32(sr.ReadLine());

            // Destination operands use the same expansion as source operands, so any change to one
            // switch must be mirrored in the other.
            for (int j = 0; j < preNum; j++)
            {
                OperandDescription preOp = new OperandDescription();

                //写入预置操作数注释
                preOp.Comment = sr.ReadLine();

                //写入预置操作数作用域表达式
                redline = sr.ReadLine();
                string[] str2array = redline.Split(' ');//

                for (int j2 = 0; j2 < str2array.Length; j2++)
                {
                    redline = str2array[j2];
                    str1 = "";
                    for (i = 0; i < redline.Length; i++)
                    {
                        char str = redline[i];
                        #region 字符串循环读取
                        switch (str)
                        {
                            case ',':
                            case '0':
                            case '1':
                            case '2':
                            case '[':
                            case ']':
                            case '{':
                            case '}':
                                str1 = str1 + redline[i];
                                if (AddtionBlank)
                                {
                                    srcAddtionBlank = srcAddtionBlank + redline[i];
                                }
                                break;

                            case 'H'://HC,HP,HEnd,ID,取常数范围,
                            case 'K':
                                str1 = str1 + redline[i];
                                str1 = str1 + '?';
                                break;

                            case 'C'://C前必须有数字 
                                str1 = str1 + redline[i];
                                for (int p = 0; p < VariableConfigArray.Count; p++)
                                {
                                    VariableConfig VC = (VariableConfig)VariableConfigArray[p];
                                    if (VC.Name[0] == redline[i])//C
                                    {
                                        str1 = str1 + VC.Start.ToString() + "-" + ((VariableConfig)VariableConfigArray[p + 1]).End.ToString();
                                        break;
                                    }
                                }
                                break;
                            //适应Y0<Y007 这种表达方式
                            case 'D': //D C BS BSEnd ID
                            case 'I'://I
                            case 'P'://P
                            case 'S'://S Z前必须有数字
                            case 'T': //T前必须有数字
                            case 'V': //V前必须有数字
                            case 'X': //X
                            case 'Y'://Y
                            case 'Z'://Z
                                str1 = str1 + redline[i];
                                for (int p = 0; p < VariableConfigArray.Count; p++)
                                {
                                    VariableConfig VC = (VariableConfig)VariableConfigArray[p];
                                    if (VC.Name[0] == redline[i])
                                    {
                                        str1 = str1 + VC.Start.ToString() + "-" + VC.End.ToString();

                                        if (AddtionBlank)
                                        {
                                            srcAddtionBlank = srcAddtionBlank + redline[i];
                                            srcAddtionBlank = srcAddtionBlank + VC.Start.ToString()
                                                + "-" + VC.End.ToString();
                                        }
                                        break;
                                    }
                                }
                                break;
                            //适应M100<M999这种表达方式
                            case 'M': //必须跟着一个数字
                                str1 = str1 + redline[i];
                                AddtionBlank = true;
                                srcAddtionBlank = string.Copy(str1);
                                for (int p = 0; p < VariableConfigArray.Count; p++)
                                {
                                    VariableConfig VC = (VariableConfig)VariableConfigArray[p];
                                    if (VC.Name[0] == redline[i])
                                    {
                                        str1 = str1 + VC.Start.ToString() + "-" + VC.End.ToString();
                                        srcAddtionBlank = srcAddtionBlank
                                            + ((VariableConfig)VariableConfigArray[p + 1]).Start.ToString() + "-" + ((VariableConfig)VariableConfigArray[p + 1]).End;
                                        break;
                                    }
                                }
                                break;

                        }
                        #endregion

                    }

                    preOp.ScropeStrList.Add(str1);

                    if (AddtionBlank)
                    {
                        AddtionBlank = false;
                        preOp.ScropeStrList.Add(srcAddtionBlank);
                    }
                }
                item.DstList.Add(preOp);
            }

            sr.Close();
            return item;
        }

        //产生命令列表
        static public bool GetCmdListStr()
        {
            // Compiles first and stops with false if the compiler reports any errors, leaving
            // CmdListStr as it was.
            Compiler.WrongList.Clear();
            Compiler.Compile();
            if (Compiler.WrongList.Count > 0)
            {
                return false;
            }
            //命令生成
            CmdListStr = "";
            Fd2Cmdlist fd2cmdlist = new Fd2Cmdlist();

            Net netitem;
            //主程序
            foreach (Object obj in ((PLCProgram)PLCPgmList[0]).NetList)
            {
                netitem = (Net)obj;
                CmdListStr += fd2cmdlist.Net2Cmd(netitem);
            }

            // FEND is written only when at least one further block exists. For example, the main
            // program plus one Sub block with comment A gives the main commands, "FEND\n", "LB
            // A\n", the block's commands, "SRET\n" and "END\n".
            if (PLCPgmList.Count > 1)
                CmdListStr += "FEND\n";

            for (int i = 1; i < PLCPgmList.Count; i++)
            {
                PLCProgram pgm = (PLCProgram)PLCPgmList[i];
                CmdListStr += "LB " + pgm.PgmComment + "\n";
                foreach (Object obj in pgm.NetList)
                {
                    netitem = (Net)obj;
                    CmdListStr += fd2cmdlist.Net2Cmd(netitem);
                }
                // Blocks of any type other than Sub or Int get no return line before the next
                // label.
                if (pgm.Type == PgmType.Sub)
                    CmdListStr += "SRET\n";
                else if (pgm.Type == PgmType.Int)
                    CmdListStr += "IRET\n";
            }
            CmdListStr += "END\n";

            Console.WriteLine("命令生成：\n" + CmdListStr);

            return true;
        }
        //将CmdListStr转为CmdHexStr
        static public bool GetCmdHexStr()
        {
            // The command list is rebuilt on every call. If compilation fails, the user sees a
            // message and CmdHexStr is left unchanged.
            if (!GetCmdListStr())
            {
                MessageBox.Show("请先编译程序，并通过！");
                return false;
            }
            Cmdlst2Hex cmdlst2hex = new Cmdlst2Hex(CmdListStr);
            CmdHexStr = cmdlst2hex.ToHexFormat();

            return true;
        }
        //生成程序参数的十六进制字符串
        static public string ContrustPgmPara()
        {
            // Builds a sequence of four-hex-digit words: fixed constants, plus hold ranges taken
            // from config entries at fixed positions. The whole string is then byte-swapped. For
            // example, a HoldStart of 500 in entry 2 gives 500+2048 = 2548, which becomes "9f4",
            // then "09f4", and finally "F409".
            string ProgParaHexString = "";

            ProgParaHexString += "0008"; //字长，计算的机器代码加上两字（FFFF）后的字长，单位为字
            ProgParaHexString += "0000"; //密码“000”+扩展文件寄存器设置
            ProgParaHexString += "0000"; //文本高位
            ProgParaHexString += "0000"; //文本低位
            ProgParaHexString += "20202020202020202020202020202020202020202020202020202020202020202020202020202020";//文本信息
            ProgParaHexString += Decimal2HexStr(((VariableConfig)VariableConfigArray[2]).HoldStart + 2048, 4);//保持辅助继电器起始地址
            ProgParaHexString += Decimal2HexStr(((VariableConfig)VariableConfigArray[2]).HoldEnd + 2048, 4);//保持辅助继电器结束地址
            ProgParaHexString += Decimal2HexStr(((VariableConfig)VariableConfigArray[4]).HoldStart, 4);//保持状态结束地址起始
            ProgParaHexString += Decimal2HexStr(((VariableConfig)VariableConfigArray[4]).HoldEnd, 4);//保持状态结束地址结束
            ProgParaHexString += Decimal2HexStr(((VariableConfig)VariableConfigArray[6]).HoldStart + 3584, 4);//计数器起始地址HC
            ProgParaHexString += Decimal2HexStr(((VariableConfig)VariableConfigArray[6]).HoldEnd + 3584, 4);//计数器结束地址
            ProgParaHexString += Decimal2HexStr(((VariableConfig)VariableConfigArray[7]).HoldStart + 3584, 4);//计数器起始地址用户设置
            ProgParaHexString += Decimal2HexStr(((VariableConfig)VariableConfigArray[7]).HoldEnd + 3584, 4);//计数器结束地址
            // Entry 8 values are doubled before conversion: 200 becomes 400, then "0190", and
            // after swapping "9001".
            ProgParaHexString += Decimal2HexStr(((VariableConfig)VariableConfigArray[8]).HoldStart * 2, 4);//数据寄存器起始地址
            ProgParaHexString += Decimal2HexStr(((VariableConfig)VariableConfigArray[8]).HoldEnd * 2, 4);//数据寄存器结束地址E

            ProgParaHexString += "0000";//采样时间
            ProgParaHexString += "0000";//显示模式文本
            ProgParaHexString += "0000";//厂家菜单密码
            ProgParaHexString += "0000";//采样控制输入起始地址
            ProgParaHexString += "0000";//采样控制输入结束地址
            ProgParaHexString += "0000";//第一端TC
            ProgParaHexString += "0000";//第二端子TC
            ProgParaHexString += "0000";//第三端TC
            ProgParaHexString += "0000";//第四端TC
            ProgParaHexString += "0000";//第五端子TC
            ProgParaHexString += "0000";//第六端子
            ProgParaHexString += "0000";//TC编辑状态

            ProgParaHexString = SwapBytes(ProgParaHexString);
            return ProgParaHexString;
        }
        static private string Decimal2HexStr(int dec, int length)
        {
            // Converts to lower-case hex and left-pads with zeros to length, so 10 with length 4
            // gives "000a". A result one digit longer than length is returned unpadded; anything
            // longer shows a message and returns null.
            string hex = Convert.ToString(dec, 16);
            if (hex.Length > length + 1)
            {
                System.Windows.Forms.MessageBox.Show("Decimal2HexStr 函数转换超出范围，给定的十进制数转换后超出长度");
                return null;
            }
            else
            {
                if (hex.Length < length)
                {
                    int i = length - hex.Length;
                    for (int j = 0; j < i; j++)
                    {
                        hex = hex.Insert(0, "0");
                    }
                }
                return hex;
            }
        }
        //将一个字符串中"1234"，转化为"3412"
        static private string SwapBytes(string src)
        {
            // Works on groups of four characters and exchanges the first pair with the second,
            // after upper-casing: "09f4" becomes "F409". A length that is not a multiple of four
            // shows a message and returns null.
            if (src.Length % 4 != 0)
            {
                System.Windows.Forms.MessageBox.Show("生成的字节数应该是4的倍数");
                return null;
            }
            src = src.ToUpper();
            string str;
            char[] strArray = src.ToCharArray();
            for (int i = 0; i < src.Length; )
            {
                // 交换字节:
                char temp;
                temp = strArray[i];
                strArray[i] = strArray[i + 2];
                strArray[i + 2] = temp;
                temp = strArray[i + 1];
                strArray[i + 1] = strArray[i + 3];
                strArray[i + 3] = temp;
                i += 4;
            }
            str = new string(strArray);
            return str;
        }
    }
    #endregion
    #region 配置类
    /// <summary>
    /// 描述指令及其操作数的类
    /// </summary>
    public class FunBlock
    {
        /// <summary>
        /// Type and Cmd hold the category line and instruction line that Get_FunBlock matched in
        /// the config file.
        /// </summary>
        public string Type;
        public string Cmd;
        public bool IsSptD32;//是否支持D32模式
        public bool IsSptPluse;//是否支持执行脉冲形式
        /// <summary>
        /// Each list holds one OperandDescription per operand, in the order the config file lists
        /// them.
        /// </summary>
        public ArrayList SrcList;
        public ArrayList DstList;

        public FunBlock()
        {
            SrcList = new ArrayList();
            DstList = new ArrayList();
        }
    }
    /// <summary>
    /// 描述操作数的类
    /// </summary>
    public class OperandDescription
    {
        public string Comment;
        /// <summary>
        /// One expanded string per token of the operand's scope line, plus an extra string directly
        /// after any token that contains M.
        /// </summary>
        public ArrayList ScropeStrList;//操作数作用域表达式列表

        public OperandDescription()
        {
            Comment = "";
            ScropeStrList = new ArrayList();
        }
    }
    #endregion
    /// <summary>
    /// 工程文件只能读入本程序自己的类型及其保存的 ArrayList、string；其它类型的文件被拒绝。
    /// </summary>
    class ProjectBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Resolves the name from both parts, then strips array element types so that arrays are
        /// judged by their element type. Only types from this assembly, ArrayList and string are
        /// accepted. An unresolved name or any other type throws SerializationException, which
        /// Read_Project_Info catches.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            Type t = type;
            while (t != null && t.IsArray) t = t.GetElementType();
            if (t == null || (t.Assembly != typeof(ProjectBinder).Assembly && t != typeof(ArrayList) && t != typeof(string)))
                throw new System.Runtime.Serialization.SerializationException("不是工程文件的类型: " + typeName);
            return type;
        }
    }
    #region 编辑操作类
    [Serializable]
    public class EditOP
    {
        /// <summary>
        /// Two net lists, both null until a caller assigns them; marked serializable so instances
        /// can be written with the binary formatter.
        /// </summary>
        public ArrayList NewNetlist;
        public ArrayList OldNetlist;
        public EditOP()
        {
            NewNetlist = null;
            OldNetlist = null;
        }

    }

    public static class CopyClass
    {
        /// <summary>
        /// Empties dst and then fills it with a new Net built from each element of src, in order.
        /// src and dst must be different lists: dst is cleared first, so passing the same list
        /// leaves it empty.
        /// </summary>
        public static void CopyNetList(ArrayList src, ArrayList dst)
        {
            dst.Clear();
            Net net_copy;
            foreach (Net net in src)
            {
                net_copy = new Net(net);
                dst.Add(net_copy);
            }
        }
    }
    #endregion
}
