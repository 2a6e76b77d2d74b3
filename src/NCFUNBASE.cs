/*
 * Holds the shared constants of the ladder editor. PLCConfig numbers every cell type and fixes the
 * drawing grid. CellType, CodeNo and ConstDefine.CellType give other names to those same numbers
 * for different callers. The other classes and enums hold section tags, edit action codes, stack
 * operation names, per-device base addresses and steps, function-block category names and program
 * kinds. Because the aliases are consts built from PLCConfig consts, changing a PLCConfig number
 * changes every alias with it on the next build.
 */
namespace TelmeRel
{
    public static class PLCConfig
    {
        /// <summary>
        /// Cell, the minimal element of PLC program.
        /// </summary>
        public const int EmptyPLC = 0;              // 空的方框
        public const int LinePLC = 1;               // 横线连接
        public const int VitualPLC = 2;             // 纵线连接
        public const int NetPLC = 3;                // 人时网络
        public const int OpenPLC = 4;               // 常开接点
        public const int ClosePLC = 5;              // 常闭接点
        public const int PLSPLC = 6;                // 上升沿脉冲
        public const int PLFPLC = 7;                // 下降沿脉冲
        public const int STLPLC = 8;                // 逻辑运算 AND
        public const int INVPLC = 9;                // 逻辑运算取反

        public const int OutVirtual = 10;           // 辅助输出虚拟接点，用作显示输出终端
        public const int OutNull = 11;              // 辅助输出终端，用作画网路横线
        public const int OutPLC = 12;               // 输出，OUT
        public const int SetPLC = 13;              // 输出，SET
        public const int RstPLC = 14;              // 输出，RST
        public const int PLSOut = 15;              // 输出，PLS
        public const int PLFOut = 16;              // 输出，PLF
        /// <summary>
        /// FunCell passes this value to its base constructor.
        /// </summary>
        public const int FunBlock = 17;             // 功能模块

        /// <summary>
        /// for the paint of PLC program
        /// </summary>
        public const int SX = 10;
        public const int SY = 5;
        public const int SIDE = 60;
        public const int SLIDE = 3;
        public const int BUSWDTH = 2;
        /// <summary>
        /// Point size of the Courier font FunCell draws with; FunCell also takes it as the width of
        /// one character when centring the title.
        /// </summary>
        public const int FONTSIZE = 10;

    }

    public enum LogicTreeNodeType { AND = 0, OR, LEAF }

    /// <summary>
    /// 基本指令单元
    /// </summary>
    public enum PLCCmdCategory : uint { BasicCmd = 0, AppCmd }

    /// <summary>
    /// A value type, so copying a Respon copies the two array references and not the arrays; copies
    /// share the same buffers.
    /// </summary>
    public struct Respon
    {
        public byte[] cmd;
        public byte[] rsp;
        public bool  check;
        public int rsplen;
    }

    public static class ProConfig
    {
        public const string ProgramVersion = "WinPE 4.0";
        public const string VariableConfigArray = "VariableConfigArray:";
        public const string CmdTipsArray = "CmdTipsArray:";
        public const string FunBlockCfg = "FunBlockCfg:";

        /// <summary>
        /// These take PgmType's values: Main 0, Sub 1, Int 2.
        /// </summary>
        public const int MAINPGM = (int)PgmType.Main;
        public const int SUBPGM = (int)PgmType.Sub;
        public const int INTPGM = (int)PgmType.Int;
    }

    public static class EditConfig
    {
        public const int EditCell = 1;
        public const int AddNet = 2;
        public const int DelNet = 3;
        public const int EditLength = 10;
    }

    public static class StackOpType
    {
        public const string MPS = "MPS";
        public const string MRD = "MRD";
        public const string MPP = "MPP";
        /// <summary>
        /// NULL is the empty string, not a null reference, so a null string does not compare equal
        /// to it with ==.
        /// </summary>
        public const string NULL = "";
    }

    public static class CellBaseAddr
    {
        public const int XBaseAddr = 0x1200;
        public const int XStep = 1;

        public const int YBaseAddr = 0xC00;
        public const int YStep = 1;

        public const int T0BaseAddr = 0x1000;
        public const int T0Step = 2;

        public const int T1BaseAddr = 0x2800;
        public const int T1Step = 1;

        public const int T2BaseAddr = 0x1000;
        public const int T2Step = 1;

        public const int C0BaseAddr = 0xA00;
        public const int C0Step = 2;

        /// <summary>
        /// The comment below gives the form index * step + base: CS 3 gives 3 * 4 + 0xC00 = 0xC0C.
        /// </summary>
        public const int CSBaseAddr = 0xC00;
        public const int CSStep = 4;            /* CS * 4 + CSBaseAddr */

        public const int C1BaseAddr = 0x2700;
        public const int C1Step = 1;

        public const int C2BaseAddr = 0xF00;
        public const int C2Step = 1;

        public const int DBaseAddr = 0x4000;
        public const int DStep = 2;

        public const int DSBaseAddr = 0x0E00;
        public const int DSStep = 2;

        public const int SBaseAddr = 0x1400;
        public const int SStep = 1;

        public const int MBaseAddr = 0x0000;
        public const int MStep = 1;

        public const int MSBaseAddr = 0xE00;
        public const int MSStep = 1;

        public const int V0 = 0xE3A;
        public const int VBaseAddr = 0xF6E;
        public const int VStep = 4;

        public const int Z0 = 0xE38;
        public const int ZBaseAddr = 0xF6C;
        public const int ZStep = 4;
    }

    /// <summary>
    /// Names the main form uses for the focused cell's type, in the PLCConfig numbering.
    /// </summary>
    public static class CellType
    {
        /// <summary>
        /// COMMENT and NetType are both 3, and FUNC and FunType are both 17, so both names of a
        /// pair match the same cells. A switch cannot list both names of a pair as separate cases,
        /// since duplicate case labels do not compile.
        /// </summary>
        public const int COMMENT = PLCConfig.NetPLC;        // 网络注释即网络本身
        public const int NetType = PLCConfig.NetPLC;
        public const int FUNC = PLCConfig.FunBlock;
        public const int FunType = PLCConfig.FunBlock;
        public const int LoadType = PLCConfig.OpenPLC;
        public const int LoadType_N = PLCConfig.ClosePLC;
        public const int LoadPType = PLCConfig.PLSPLC;
        public const int LoadType_F = PLCConfig.PLFPLC;
        public const int SType = PLCConfig.STLPLC;
        public const int OutType = PLCConfig.OutPLC;
        public const int SetType = PLCConfig.SetPLC;
        public const int ResetType = PLCConfig.RstPLC;
        public const int PlsType = PLCConfig.PLSOut;
        public const int PFType = PLCConfig.PLFOut;
        public const int PowerType = PLCConfig.EmptyPLC;    // 不能输入指令名的列项
        public const int LineType = PLCConfig.LinePLC;
        public const int ColType = PLCConfig.VitualPLC;
        public const int RetType = PLCConfig.OutNull;
    }

    /// <summary>
    /// Cell types that Cmdlst2FD builds from an instruction list, in the PLCConfig numbering.
    /// </summary>
    public static class CodeNo
    {
        /// <summary>
        /// CodeNo.FunCell is 10 (OutVirtual), not the FunBlock number 17 that the FunCell class
        /// uses, so the two names are not interchangeable.
        /// </summary>
        public const int VectorCell = PLCConfig.VitualPLC;  // 分支点
        public const int NormalCell = PLCConfig.OpenPLC;
        public const int AntiCell = PLCConfig.ClosePLC;
        public const int RisingCell = PLCConfig.PLSPLC;
        public const int FallCell = PLCConfig.PLFPLC;
        public const int StateCell = PLCConfig.STLPLC;
        public const int FunCell = PLCConfig.OutVirtual;    // 输出前的终端
        public const int OutCell = PLCConfig.OutPLC;
        public const int LatchFunCell = PLCConfig.SetPLC;
        public const int ResetFunCell = PLCConfig.RstPLC;
        public const int PlusFunCell = PLCConfig.PLSOut;
        public const int MinusFunCell = PLCConfig.PLFOut;
    }

    /// <summary>
    /// Cell types that the ladder monitor reads as bits (TRA conducts when its bit is off) or as a
    /// function box, in the PLCConfig numbering.
    /// </summary>
    public static class ConstDefine
    {
        /// <summary>
        /// Nesting lets this class reuse the name CellType without clashing with the outer CellType
        /// class; callers qualify it as ConstDefine.CellType.
        /// </summary>
        public static class CellType
        {
            public const int FCS = PLCConfig.OpenPLC;
            public const int TRA = PLCConfig.ClosePLC;
            public const int PSHP = PLCConfig.PLSPLC;
            public const int PPHP = PLCConfig.PLFPLC;
            public const int ST = PLCConfig.STLPLC;
            public const int LTR = PLCConfig.OutPLC;
            public const int SET = PLCConfig.SetPLC;
            public const int RST = PLCConfig.RstPLC;
            public const int BRD = PLCConfig.PLSOut;
            public const int FunBox = PLCConfig.FunBlock;
        }
    }

    public static class FunBlockType
    {
        public const string PgmFlow = "程序流程";
        public const string MovCmp = "传送与比较";
        public const string LogicCal = "四则逻辑运算";
        public const string CyclicShift = "循环与移位";
        public const string FloatCal = "浮点运算";
        public const string SpCmd = "专家指令";
    }

    /// <summary>
    /// Internal, so only this assembly can use it.
    /// </summary>
    internal enum PLC_Category : int { FX1N = 0x0000, FX2N = 0x0001 }

    public enum PgmType { Main = 0, Sub, Int }

}
