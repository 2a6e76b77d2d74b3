using System;
using DevComponents.DotNetBar;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using System.Runtime;
using System.Threading;

namespace TelmeRel
{
    public static class ComPort
    {
        /// <summary>
        /// Command table indexed by the numbers used in SendCmd and CheckRslt; each entry pairs a
        /// frame with the reply length that marks completion and, when check is true, the exact
        /// reply to compare.
        /// </summary>
        public static Respon[] RspTable = new Respon[29] 
            {                                
                //0:读取PLC类型的命令,即PLC版本信息命令 
                new Respon{cmd=new byte[]{0x02, 0x30, 0x30, 0x45, 0x30, 0x32, 0x30, 0x32, 0x03, 0x36, 0x43},rsp=new byte[]{0x02,0x46,0x36,0x35,0x45,0x03,0x46,0x39},check=false,rsplen=0x08}
                //1:检查PLC是否回应
                ,new Respon{cmd=new byte[]{0x02, 0x30, 0x30, 0x45, 0x43, 0x41, 0x30, 0x32, 0x03, 0x38, 0x45},rsp=new byte[]{0x02,0x46,0x36,0x35,0x45,0x03,0x46,0x39},check=false,rsplen=0x08}
                //2:PLC STOP命令
                ,new Respon{cmd=new byte[]{0x02, 0x34, 0x38, 0x30, 0x30, 0x30, 0x30, 0x46, 0x30, 0x30, 0x03, 0x44, 0x35},rsp=new byte[]{0x06},check=false,rsplen=0x01}
                //3:读取可编程存储区的数据 即SHOP的内容
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x31, 0x38, 0x30, 0x30, 0x30, 0x34, 0x30, 0x03, 0x44, 0x35},rsp=new byte[]{0x00},check=false,rsplen=0x84}
                //4:配置数据
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x31, 0x38, 0x30, 0x34, 0x30, 0x31, 0x43, 0x03, 0x45, 0x39},rsp=new byte[]{0x00},check=false,rsplen=0x3C}
                //5:读取CONFIG的数据
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x30, 0x30, 0x34, 0x30, 0x03, 0x45, 0x31},rsp=new byte[]{0x00},check=false,rsplen=0x84}
                //6:继续读
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x34, 0x30, 0x34, 0x30, 0x03, 0x45, 0x35},rsp=new byte[]{0x00},check=false,rsplen=0x84}
                //7:继续读
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x38, 0x30, 0x34, 0x30, 0x03, 0x45, 0x39},rsp=new byte[]{0x00},check=false,rsplen=0x84}
                //8:读取数据结束
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x43, 0x30, 0x34, 0x30, 0x03, 0x46, 0x34},rsp=new byte[]{0x00},check=false,rsplen=0x84}
                //9:读时间的命令,需要CONFIG配置完已经进入到正确程序才行，才能得到响应数据
		//得到10个16bit的数据
        	//这其实就是特殊内部信息存储器的内容KN901-KN910
		//这些特殊信息包括了时间和程序运行时间
	        ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x31, 0x34, 0x30, 0x36, 0x03, 0x45, 0x38},rsp=new byte[]{0x02, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x03, 0x34, 0x33},check=false,rsplen=0x10}
                //10:读命令的状态命令
        ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x30, 0x30, 0x31, 0x43, 0x30, 0x30, 0x31, 0x03, 0x44, 0x44},rsp=new byte[]{0x02, 0x30, 0x41, 0x03, 0x37, 0x34},check=false,rsplen=0x06}
                //11:读状态命令
        ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x30, 0x36, 0x30, 0x32, 0x03, 0x45, 0x35},rsp=new byte[]{0x02, 0x31, 0x30, 0x30, 0x30, 0x03, 0x43, 0x34},check=false,rsplen=0x08}
                //12:读运行程序数据第一页
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x31, 0x38, 0x30, 0x30, 0x38, 0x30, 0x38, 0x03, 0x45, 0x31},rsp=new byte[]{0x02, 0x32, 0x30, 0x32, 0x30, 0x32, 0x30, 0x32, 0x30, 0x32, 0x30, 0x32, 0x30, 0x32, 0x30, 0x32, 0x30, 0x03, 0x31, 0x33},check=true,rsplen=20}                
                //13:强制输入运行模式
                //写特殊内部信息继存器的UUKN712
        ,new Respon{cmd=new byte[]{0x02, 0x45, 0x37, 0x37, 0x36, 0x30, 0x45, 0x03, 0x36, 0x31},rsp=new byte[]{0x06},check=true,rsplen=0x01}
                //14:强制输出运行模式
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x38, 0x37, 0x36, 0x30, 0x45, 0x03, 0x36, 0x32},rsp=new byte[]{0x06},check=true,rsplen=0x01}
                //15:读END命令，即FR4命令
                ,new Respon{cmd=new byte[]{0x02, 0x42, 0x03, 0x34, 0x35},rsp=new byte[]{0x06},check=true,rsplen=0x01}
                //16:双Enq,建立连接前的联络
                ,new Respon{cmd=new byte[]{0x05},rsp=new byte[]{0x06},check=true,rsplen=0x01}          
                //17,波特率检测命令
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x45, 0x38, 0x30, 0x34, 0x03, 0x46, 0x45},rsp=new byte[]{0x02, 0x38, 0x37, 0x35, 0x44, 0x37, 0x32, 0x31, 0x41, 0x03, 0x43, 0x36},check=false,rsplen=0x0c}
        //18,波特率检测命令
	        ,new Respon{cmd=new byte[]{0x02, 0x45, 0x31, 0x30, 0x30, 0x45, 0x45, 0x43, 0x30, 0x34, 0x43, 0x35, 0x34, 0x30, 0x34, 0x39, 0x35, 0x38, 0x03, 0x43, 0x30},rsp=new byte[]{0x06},check=true,rsplen=0x01}
     //19,波特率检测结束命令
	        ,new Respon{cmd=new byte[]{0x02, 0x41, 0x31, 0x03, 0x37, 0x35},rsp=new byte[]{0x06},check=true,rsplen=0x01}
       //20,波特率检测命令
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x45, 0x38, 0x30, 0x34, 0x03, 0x46, 0x45},rsp=new byte[]{0x02, 0x30, 0x39, 0x45, 0x35, 0x44, 0x36, 0x35, 0x35, 0x03, 0x43, 0x41},check=false,rsplen=0x0c}
	//21,波特率检测命令
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x31, 0x30, 0x30, 0x45, 0x45, 0x43, 0x30, 0x34, 0x39, 0x41, 0x31, 0x34, 0x32, 0x36, 0x46, 0x32, 0x03, 0x43, 0x39},rsp=new byte[]{0x06},check=true,rsplen=0x01}
       //22,开始写CONFIG命令
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x30, 0x30, 0x45, 0x43, 0x43, 0x30, 0x32, 0x03, 0x30, 0x35},rsp=new byte[]{0x02, 0x30, 0x38, 0x30, 0x30, 0x03, 0x43, 0x42},check=true,rsplen=0x08}
       //23,写STOP命令
		,new Respon{cmd=new byte[]{0x02, 0x45, 0x37, 0x32, 0x35, 0x30, 0x45, 0x03, 0x35, 0x42},rsp=new byte[]{0x06},check=true,rsplen=0x01}
       //24,写RUN命令
        ,new Respon{cmd=new byte[]{0x02, 0x45, 0x38, 0x32, 0x35, 0x30, 0x45, 0x03, 0x35, 0x43},rsp=new byte[]{0x06},check=true,rsplen=0x01}
       //25,RUN状态下的结束命令
        ,new Respon{cmd=new byte[]{0x02, 0x45, 0x37, 0x32, 0x33, 0x30, 0x45, 0x03, 0x35, 0x39},rsp=new byte[]{0x06},check=true,rsplen=0x01}
       //26,读运行模式命令
		,new Respon{cmd=new byte[]{0x02, 0x45, 0x37, 0x32, 0x34, 0x30, 0x45, 0x03, 0x35, 0x41},rsp=new byte[]{0x06},check=true,rsplen=0x01}
       //27
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x34, 0x31, 0x38, 0x30, 0x35, 0x43, 0x30, 0x46, 0x30, 0x30, 0x03, 0x36, 0x33},rsp=new byte[]{0x02, 0x31, 0x38, 0x30, 0x39, 0x38, 0x03, 0x30, 0x44},check=true,rsplen=0x09}
       //28
                ,new Respon{cmd=new byte[]{0x02, 0x45, 0x30, 0x31, 0x38, 0x30, 0x39, 0x41, 0x30, 0x32, 0x03, 0x45, 0x44},rsp=new byte[]{0x00},check=false,rsplen=0x08}
                
            };
        
       
        /// <summary>
        /// Program memory starts where configuration memory ends, at 0x805C.
        /// </summary>
        public static int pgmbeginaddr = 0x805C;
        public static int pgmendaddr = 0xBE9C;
        public static int cfgbeginaddr = 0x8000;
        public static int cfgendaddr = 0x805C;        
        public static SerialPort Com = null;
        public static List<byte> Buffer=new List<byte>(1024);
        /// <summary>
        /// The number of polling iterations used by the wait loops; it is multiplied by 10 ms or
        /// 100 ms depending on the loop.
        /// </summary>
        public static int time = 100;
        /// <summary>
        /// Expected reply length for the pending command, read by the receive handler to decide
        /// when the reply is complete.
        /// </summary>
        public static int rlen = 0;
        /// <summary>
        /// Set by the receive handler on another thread and polled by the senders; the field is not
        /// volatile and has no lock.
        /// </summary>
        public static Boolean reover = false;
        //PLC的状态，可以有三种,0表示RUN，1表示STOP，2表示其他
        public static int PLCState = 0;
        //PLC的程序数据
        public static byte[] PLCPrgm = new byte[102400];
        //配置
        public static byte[] PLCCfg = new byte[184];
        public static int PgmPos = 0;
        public static int CfgPos = 0;

        public static void AttachComRec()
        {
            Com.DataReceived += Com_DataRecieve;
        }
        public static void DetachComRec()
        {
            Com.DataReceived -= Com_DataRecieve;
        }
        //打开端口
        public static Boolean OpenCom()
        {
            try
            {    
                Com.Open();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                // After a failed open the port is replaced with a new default SerialPort, so
                // earlier settings and any DataReceived handler attached to the old object are
                // lost.
                Com = new SerialPort();
            }
            if (Com.IsOpen) return true;
            else return false;
        }
        //关闭端口
        public static void CloseCom()
        {
            if (Com.IsOpen) Com.Close();
        }

        //在波特率9600下，能够与模块通信成功
        public	static Boolean FR96T0192()
	    {
	        //无端口
            if (Com == null) return false;
		        
	        //设置9600波特率
	        Com.BaudRate =9600;
	        Com.StopBits = StopBits.One;
	        Com.DataBits = 7;
	        Com.Parity = Parity.Even;
	        Com.Handshake = Handshake.None;
	        Com.RtsEnable = false;
            Com.DtrEnable = false;
	        //检测PLC能否回应，3次之内如果不能与PLC通信成功，则返回错误，使用的是9600波特率,如果能够和PLC通信上，则需要把端口转换到19200波特率
	        int i = 0;
		    for (i = 0; i < 3; i++)
	        {
	            if (!TouchCmd())
	                continue;
	
	            //发送读类型命令
	            if (!GetPLCVersion())
	                continue;
	            // Commands 17 and 20 are tried in turn; whichever one answers picks the matching
	            // follow-up, 18 or 21, before command 19 ends the check.
	            SendCmd(17);
                if (CheckRslt(17))
                {
                    SendCmd(18);
                    if (!CheckRslt(18)) continue;
                }
                else
                {
                    SendCmd(20);
                    if (CheckRslt(20))
                    {
                        SendCmd(21);
                        if (!CheckRslt(21)) continue;
                    }
                    else
                        continue;
                }
                //再次发送传送结束命令，这样就通过了波特率的检测
                SendCmd(19);
                if (CheckRslt(19))
                    break;
	
	        }
	        // Reaching i == 3 means all three tries failed; any earlier break leaves i below 3.
	        if (i >= 3)
	             return false;
	        else
            {
               //与PLC通信成功后把波特率转换到19200，用于监控
                Com.BaudRate =19200;
                Com.StopBits = StopBits.One;
                Com.DataBits = 7;
                Com.Parity = Parity.Even;
                Com.Handshake = Handshake.None;
                Com.RtsEnable = false;
                Com.DtrEnable = false;
                return true;
	        }
	    }
        //发送联络命令，试探PLC模块是否有回应，有则返回TRUE，无则返回FALSE
        public	static Boolean TouchCmd()
        {
            SendCmd(16);
            if (CheckRslt(16)) return true;
            return false;
        }
        //读取PLC模块的版本信息
        public	static Boolean GetPLCVersion()
        {
		//发送读版本命令
            SendCmd(0);
            if (!CheckRslt(0))
                return false;
            //发送传送命令，传送结束
            SendCmd(1);
            if (!CheckRslt(1))
                return false;			
            return true;
        }
        //读取PLC模块的配置参数信息，即config的配置参数出厂设置
        public	static Boolean GetPLCPara()
        {
            SendCmd(3);
            if (!CheckRslt(3))
                return false;
            SendCmd(4);
            if (!CheckRslt(4))
                return false;
            return true;
        }
        //从PLC中读取PLC的配置信息
        public	static Boolean GetPLCCfg()
        {
            //发送PLC读操作数据命令
            SendCmd(5);
            if (!CheckRslt(5))
                return false;
	
            SendCmd(6);
            if (!CheckRslt(6))
                return false;
            SendCmd(7);
            if (!CheckRslt(7))
                return false;
            SendCmd(8);
            if (!CheckRslt(8))
                return false;
            SendCmd(9);
            if (!CheckRslt(9))
                return false;
            return true;
        }

        //读取PLC的状态
        public	static Boolean ReadPLCState()
        {
            //进行连接
            int i = 0;
            // Each try repeats the whole sequence from the handshake, so a failure at any step
            // starts over rather than resuming.
            for (; i < 3; i++)
            {
                //联络PLC模块，测试PLC模块是否有回应
                if (!TouchCmd())
                    continue;
                //读取模块类型
                if (!GetPLCVersion ())
                    continue;
                //读取模块的配置参数出厂设置值
                if (!GetPLCPara ())
                    continue;
                //发送读数据终止命令
                SendCmd(2);
                if (!CheckRslt(2))
                    continue;
                //读取模块配置
                if (!GetPLCCfg())
                    continue;
                if (!GetPLCState())
                    continue;
                break;
            }
            if (i >= 3)
               return false;
		//读取了PLC的状态
            return true;
       }
        public	static Boolean GetPLCState()
        {
            SendCmd(10);
            for (int i = 0; i < time; i++)
            {
                if (reover) break;
                Thread.Sleep(10);
            }
            if (!reover)
            {
                Buffer.Clear();
                return false;
            }
            // Buffer[2] is the state character of the reply to command 10: 0x39 gives STOP (1),
            // 0x41 gives RUN (0), and any other value gives 2.
            if (Buffer[2] == 0x39)
                PLCState = 1;	//发送读命令的状态命令收到的数据是39，则PLC状态为STOP
            else if (Buffer[2] == 0x41)
                PLCState = 0;		//发送读命令的状态命令收到的数据是41，则PLC状态为RUN
            else PLCState = 2;		//如果既不是RUN也不是STOP的话，则是一些其他的状态，比如某个程序执行出错等
            Buffer.Clear();
            return true;
        }
        //写STOP命令
        public	static Boolean SetPLCSTOP()
        {
            int i = 0;
	        //进行连接
	        for (i = 0; i < 3; i++)
	        {
		        //联络PLC模块，测试PLC模块是否有回应
                if (!TouchCmd())
			        continue;
		        //读取模块类型
                if (!GetPLCVersion())
			        continue;
		        //读取模块的配置参数出厂设置值
                if (!GetPLCPara())
			        continue;
		        //发送读数据终止命令
		        SendCmd(2);
                if (!CheckRslt(2))
			        continue;
		        //读取模块配置
                if (!GetPLCCfg())
			        continue;			
		        //写STOP命令
		        SendCmd(23);
                if (!CheckRslt(23))
			        continue;
		        break;
	        }
	        //写STOP命令失败
	        if (i >= 3)
                return false;
	        return true;
        }
        //写RUN命令
        public static Boolean SetPLCRUN()
        {
            int i = 0;
	        //进行连接
	        for (i = 0; i < 3; i++)
	        {
		        //联络PLC模块，测试PLC模块是否有回应
                if (!TouchCmd())
			        continue;
		        //读取模块类型
                if (!GetPLCVersion())
			        continue;
		        //读取模块的配置参数出厂设置值
                if (!GetPLCPara())
			        continue;
		        //发送读数据终止命令
		        SendCmd(2);
                if (!CheckRslt(2))
			        continue;
		        //读取模块配置
                if (!GetPLCCfg())
			        continue;			
		        //写RUN命令
		        SendCmd(24);
                if (!CheckRslt(24))
			        continue;
		        //只有当状态为RUN时，才发送下列两个命令
		        if(!GetPLCState())
			        continue;
		        // The end and read-mode commands are sent only when the controller reports RUN
		        // after the write.
		        if (PLCState == 0)
		        {
			        //发送结束命令
			        SendCmd(25);
                    if (!CheckRslt(25))
				        continue;
			        //发送读运行模式命令
			        SendCmd(26);
                    if (!CheckRslt(26))
				        continue;
		        }
		        break;
	        }
	    if (i >= 3)
                return false;
	    return true;
        }
        //读程序命令
        public	static bool GetPLCCode()
        {
            SendCmd(12);
            if (!CheckRslt(12))
		        return false;
            return true;
        }
        //测试以判断端口设置能否使得通信成功
        public	static int TestComPort()
	    {
            // Returns 0 when the controller answers and 1 when the port is closed or every try
            // fails.
            if (!Com.IsOpen) return 1;
	        int i = 0;
		for(i=0;i<3;i=i+1)
		{
	        SendCmd(16);
            if (!CheckRslt(16))
            {

                //如果出错,则检测波特率
                if (Com.BaudRate == 19200)
                {
                    // A handshake failure at 19200 falls back to the 9600 detection, which
                    // switches the port back to 19200 on success; a failure there ends the test at
                    // once.
                    if (!FR96T0192()) return 1;
                    else continue;
                }
                else continue;
            }
	        //发送读类型命令
            if (!GetPLCVersion())
		        continue;
	        //发送读类型命令
            if (!GetPLCVersion())
		        continue;
	        //发送传送命令，传送结束
	        SendCmd(2);
            if (CheckRslt(2))
		        break;
		}
        if (i >= 3)
                return 1;
	        return 0;
	    }

        //发送命令
        public	static void SendCmd(int index)
        {
            // Cleared before writing so a completion flag, or late bytes of a reply that timed out,
            // left from the previous command cannot satisfy or spoil the next wait.
            reover = false;
            Buffer.Clear();
            // rlen must be set before the write, because the receive handler may complete on
            // another thread as soon as bytes arrive.
            rlen = RspTable[index].rsplen;
            Com.Write(RspTable[index].cmd, 0, RspTable[index].cmd.Length);
        }
        //采用新的方式检测模块的回应与命令
        public	static Boolean CheckRslt(int index)
        {
            // Polls up to time iterations of 10 ms, so with time = 100 a reply must arrive within
            // about one second.
            int i = 0;
            for (; i < time; i++)
            {
                if (reover) break;
                Thread.Sleep(10);
            }
            if (!reover)
            {
                Buffer.Clear();
                return false;
            }
            // Entries with check == false accept any reply of the expected length, so their rsp
            // bytes are never compared.
            if (!RspTable[index].check)
            {
                Buffer.Clear();
                return true;
            }

            // Compares the first rlen bytes, where rlen was set by the preceding SendCmd; the
            // check is only valid when SendCmd(index) was the last call before this one.
            for (i = 0; i < rlen; i++)
                if (RspTable[index].rsp[i] != Buffer[i])
                {
                    Buffer.Clear();
                    return false;
                }
            Buffer.Clear();
            return true;
        }

        //检查写FLASH命令
        public static Boolean CheckFlash()
        {
            int i = 0;
            for (; i < time; i++)
            {
                if (reover) break;
                Thread.Sleep(10);
            }
            if (!reover)
            {
                Buffer.Clear();
                return false;
            }
            else if (Buffer[0] == 0x06)
            {
                Buffer.Clear();
                return true;
            }
            else
            {
                Buffer.Clear();
                return false;
            }
        }
        //检查写配置返回结果
        public	static Boolean CheckCfg(byte[] cfg, int size)
        {
	        int i = 0;
            for (; i < time; i++)
            {
                if (reover) break;
                Thread.Sleep(10);
            }
            if (!reover)
            {
                Buffer.Clear();
                return false;
            }
	        //如果校验的字节数和接收到的字节数不符合，则校验结果出错
		if(rlen != size+4)
		return false;
	        //对于写CFG命令，需要把Buffer的校验位清除掉
		if(size == 128)
		{
	        Buffer[5] =0;
	                Buffer[6] =0;
	                Buffer[7] =0;
	                Buffer[8] =0;
		}

            // Buffer[i] is compared with cfg[i-1] to skip the leading STX, and the last three
            // bytes (ETX and checksum) are excluded.
            for (i = 1; i < rlen - 3; i++)
                if (cfg[i - 1] != Buffer[i])
                {
                    Buffer.Clear();
                    return false;
                }
            Buffer.Clear();
            return true;
        }
        //设置PLC处于待写CONFIG状态
        public	static Boolean ReadyForCfg()
        {
            int i=0;
	        //进行连接
	        for(i=0;i<3;i++)
	        {
    	        //联络PLC模块，测试PLC模块是否有回应
  		        if(!TouchCmd())
			        continue;
		        //读取模块类型
		        if(!GetPLCVersion())
			        continue;
		        //读取模块的配置参数出厂设置值
		        if(!GetPLCPara())
			        continue;
		        //发送读数据终止命令
		        SendCmd(2);
		        if(!CheckRslt(2))
			        continue;			
		        //读取模块配置
		        if(!GetPLCCfg())
			        continue;			
		        if(!GetPLCState())
			        continue;
		        // The state read by GetPLCState is followed here by command 11, in the same order
		        // as in ReadyForFlash.
		        SendCmd(11);
		        if(!CheckRslt(11))
			        continue;
		        //读程序命令
		        if(!GetPLCCode())
			        continue;
		        //开始写CONFIG命令
		        SendCmd(22);	
		        if(!CheckRslt(22))
			        continue;			
		        break;
	        }
	        //设置PLC处于待写CONFIG状态
	        if(i>=3)
		        return false;
	        return true;            
        }

        //设置PLC处于待读取状态
        public	static Boolean ReadyForRead()
        {
            int i=0;
	        //进行连接
	        for(i=0;i<3;i++)
	        {	      	           
		        //联络PLC模块，测试PLC模块是否有回应
  		        if(!TouchCmd())
			        continue;
		        //读取模块类型
		        if(!GetPLCVersion())
			        continue;
		        //读取模块的配置参数出厂设置值
		        if(!GetPLCPara())
			        continue;
		        //发送读数据终止命令
		        SendCmd(2);
		        if(!CheckRslt(2))
			        continue;			
		        //读取模块配置
		        if(!GetPLCCfg())
			        continue;			
		        //读程序命令
		        if(!GetPLCCode())
			        continue;				      
		        break;
	        }
	        //设置PLC处于待读取状态
	        if(i>=3)
		        return false;
	        return true;
        }
        //通知进入监控的程序运行状态
        public	static Boolean EnterMonitor()
        {
            return true;
        }

        //设置PLC处于待监控状态
        public	static Boolean ReadyForMonitor()
        {
            int i=0;
	        //进行连接
	        for(i=0;i<3;i++)
	        {
		        //联络PLC模块，测试PLC模块是否有回应
  		        if(!TouchCmd())
			        continue;
		        //读取模块类型
		        if(!GetPLCVersion())
			        continue;
		        //读取模块的配置参数出厂设置值
		        if(!GetPLCPara())
			        continue;
		        //发送读数据终止命令
		        SendCmd(2);
		        if(!CheckRslt(2))
			        continue;			
		        //读取模块配置
		SendCmd(5);
		if(!CheckRslt(5))
			continue;
		SendCmd(6);
		if(!CheckRslt(6))
			continue;
		SendCmd(7);
		if(!CheckRslt(7))
			continue;
		SendCmd(8);
		if(!CheckRslt(8))
			continue;
		break;
}
	//设置PLC处于待监控状态
if(i>=3)
	return false;
return true;            
        }
        //发送监控指令buf
        public	static Boolean MonitorAddr(byte[] buf, int len)
        {
            reover=false;
            Buffer.Clear();
	// A monitor frame expects a one-byte acknowledge, 0x06.
	rlen=1;
	Com.Write(buf,0,len);
            for (int i = 0; i < time; i++)
            {
                if (reover) break;
                Thread.Sleep(10);
            }
            if (!reover)
            {
                Buffer.Clear();
                return false;
            }
            else if (Buffer[0] == 0x06)
            {
                Buffer.Clear();
                return true;
            }
            else
            {
                Buffer.Clear();
                return false;
            }
	}

	//批量读取命令集结果
//sbuflist表示发送命令的序列，result表示结果数组，rtlenlist表示每条命令对应的返回报文长度
        public	static Boolean ReadAllRslt(System.Collections.ArrayList sbuflist, ref byte[] result, System.Collections.ArrayList rtlenlist)
        {
            int k = 1;
            for (int i = 0; i < sbuflist.Count; i++)
            {
                byte[] mbuf = (byte[])sbuflist[i];
                int len = (int)rtlenlist[i];
                reover = false;
                Buffer.Clear();
                rlen = len;
                // Every frame is sent as exactly 13 bytes, whatever the array length.
                Com.Write(mbuf, 0, 13);
                int j = 0;
                for (; j < time; j++)
                {
                    if (reover) break;
                    Thread.Sleep(10);
                }
                if (!reover)
                {
                    Buffer.Clear();
                    return false;
                }
                // Skips STX and drops ETX and checksum, appending to result starting at index 1;
                // result must hold the sum of (len - 4) over all commands, plus one.
                for (j = 1; j < len - 3; j++, k++)
                    result[k] = Buffer[j];
                Buffer.Clear();
            }
            return true;
        }

        //读取单条监控命令结果
        public	static Boolean ReadMtRslt(byte[] sbuf, ref byte[] result, int rtlen)
        {
	reover=false;
	Buffer.Clear();
	rlen=rtlen;							
	Com.Write(sbuf,0,13);
	int i;
            for (i = 0; i < time; i++)
            {
                if (reover) break;
                Thread.Sleep(10);
            }
            if (!reover)
            {
                Buffer.Clear();
                return false;
            }
            // Copies the whole reply, framing bytes included, so result must hold at least rtlen
            // bytes.
            for (i = 0; i < rlen; i++)
                result[i] = Buffer[i];
            Buffer.Clear();
            return true;
        }
        //设置PLC处于待下载工作状态
        public	static Boolean ReadyForFlash()
        {
            int i=0;
	        //进行连接
	    for(i=0;i<3;i++)
	    {
		    //联络PLC模块，测试PLC模块是否有回应
  		    if(!TouchCmd())
			    continue;
		    //读取模块类型
            if (!GetPLCVersion())
			    continue;
		    //读取模块的配置参数出厂设置值
            if (!GetPLCPara())
			    continue;
		    //发送读数据终止命令
		    SendCmd(2);
            if (!CheckRslt(2))
			    continue;
		    //读取模块配置
            if (!GetPLCCfg())
			    continue;	
		    //发送状态命令
		    SendCmd(10);
            if (!CheckRslt(10))
			    continue;
		    SendCmd(11);
            if (!CheckRslt(11))
			    continue;
		    //读程序命令
		    if(!GetPLCCode())
			    continue;	
		    //强制进入PROM模式,这样就可以写入了
		SendCmd(13);
            if (!CheckRslt(13))
			continue;
		break;
	}
	//设置PLC处于待下载工作状态
	if(i>=3)
		return false;
	return true;                     
        }
        /// <summary>
        /// Ends a configuration download: sends the end command, reads the version again, then
        /// reads both configuration blocks and checks them against cfgbuf, with up to three tries
        /// for each stage.
        /// </summary>
        public	static Boolean EndCfg(byte[] cfgbuf)
        {
            int i;
            byte[] cfg = new byte[128];
	//发送下载配置结束命令失败
	for(i=0;i<3;i++)
	{
		SendCmd(15);
	            if(CheckRslt(15))
			break;
	}
		 if(i>=3)
		 return false;

	//重新读取PLC版本信息
	for(i=0;i<3;i++)
	{
		if(GetPLCVersion())
			break;
	}
	if(i >=3)
		return false;
        // Zeroed to match the reply positions CheckCfg clears, so the comparison of the 128-byte
        // block ignores these four bytes.
        cfgbuf[4] = 0;
        cfgbuf[5] = 0;
        cfgbuf[6] = 0;
        cfgbuf[7] = 0;
	          //写配置数据并检查结果
            for (i = 0; i < 3; i++)
            {
                // cfgbuf must hold at least 184 bytes: 128 compared after command 3, then 56 after
                // command 4.
                for (int j = 0; j < 128; j++) cfg[j] = cfgbuf[j];
                SendCmd(3);
                /*检查配置结果*/
                if (!CheckCfg(cfg, 128))
                    continue;

                for (int j = 0; j < 56; j++) cfg[j] = cfgbuf[128 + j];
                SendCmd(4);
                /*检查配置结果*/
                if (!CheckCfg(cfg, 56))
                    continue;
                break;
            }
            if (i >= 3)
                return false;
            return true;
        }

    //发送写FALSH命令，如果成功，则进入本函数
        public	static Boolean EndFlash()
        {
            int i;
	//发送写FLASH命令失败
            for(i=0;i<3;i++)
	    {
	        SendCmd(14);
	        if(CheckRslt(14))
		        break;
	    }
	    if(i>=3)
		    return false;
	//发送下载配置结束命令失败
	    for(i=0;i<3;i++)
	    {
	        SendCmd(15);
	        if(CheckRslt(15))
		        break;
	    }
	     if(i>=3)
		    return false;
	    return true;
        }

        //单独读取CFG命令
        public	static Boolean ReadCfg(int nbyte,byte[] addr)
        {
            byte[] mbuf = new byte[13];
            int i = 0, j;

            mbuf[i++] = 0x02;
            mbuf[i++] = 0x45;
            mbuf[i++] = 0x30;
            mbuf[i++] = 0x31;
            for (j = 0; j < 4; j++) mbuf[i++] = addr[j];
            // The length goes out as two hex characters; the high digit is only correct while
            // nbyte / 16 is at most 9, so for example nbyte = 0x40 gives "40".
            int data1 = nbyte / 16;
            int data2 = nbyte % 16;
            mbuf[i++] = (byte)(data1 + 0x30);
            if (data2 > 0x09) mbuf[i++] = (byte)((data2 - 0x0A) + 0x41);
            else mbuf[i++] = (byte)(data2 + 0x30);
            mbuf[i++] = 0x03;
            // The checksum covers everything after STX up to and including ETX, and its two
            // characters are written at mbuf[i] and mbuf[i+1], so the frame sent is i + 2 bytes
            // long.
            CalCheck(mbuf, 1, i);
	//发送读数据命令
            reover = false;
            Buffer.Clear();
            // Each data byte arrives as two ASCII hex characters, plus STX, ETX and two checksum
            // characters; for nbyte = 0x40 that is 64*2 + 4 = 132 bytes.
            rlen = nbyte*2 + 4;
            Com.Write(mbuf,0,i+2);
            // Sleeps 100 ms per iteration rather than 10 ms, so with time = 100 this waits up to
            // about ten seconds.
            for (j = 0; j < time; j++)
            {
                if (reover) break;
                Thread.Sleep(100);
            }
	    if(!reover)
	    {
		    Buffer.Clear();
		    return false;
	    }	

		//Buffer长度nbyte*2+4
            for (i = 1; i <= nbyte * 2; i++)
                PLCCfg[CfgPos++] = Buffer[i];
            Buffer.Clear(); 
                  return true;
        }
        //单独读取PGM命令
        public	static Boolean ReadPgm(int nbyte,byte[] addr)
      {
            byte[] mbuf = new byte[13];
            int i = 0, j;

            mbuf[i++] = 0x02;
            mbuf[i++] = 0x45;
            mbuf[i++] = 0x30;
            mbuf[i++] = 0x31;
            for (j = 0; j < 4; j++) mbuf[i++] = addr[j];
            int data1 = nbyte / 16;
            int data2 = nbyte % 16;
            mbuf[i++] = (byte)(data1 + 0x30);
            if (data2 > 0x09) mbuf[i++] = (byte)((data2 - 0x0A) + 0x41);
            else mbuf[i++] = (byte)(data2 + 0x30);
            mbuf[i++] = 0x03;
            CalCheck(mbuf, 1, i);
	//发送读数据命令
            reover = false;
            Buffer.Clear();
            rlen = nbyte * 2 + 4;
            Com.Write(mbuf,0,i+2);

            for (j = 0; j < time; j++)
            {
                if (reover) break;
                Thread.Sleep(100);
            }
            if (!reover)
            {
                Buffer.Clear();
                return false;
            }
		//Buffer长度nbyte*2+4
            for (i = 1; i <= nbyte * 2; i++)
                PLCPrgm[PgmPos++] = Buffer[i];
            Buffer.Clear(); 
		return true;
}

        //单独写PGM命令
        public	static void WritePgm(byte[] pgm,int nbyte,byte[] addr)
        {
            // A 150-byte frame holds 8 header bytes, 2 length characters, 2*nbyte data characters,
            // ETX and 2 checksum characters, so nbyte must not exceed 68.
            byte[] mbuf = new byte[150];
            int i = 0, j;

            mbuf[i++] = 0x02;
            mbuf[i++] = 0x45;
            mbuf[i++] = 0x31;
            mbuf[i++] = 0x31;
            for (j = 0; j < 4; j++)
                mbuf[i++] = addr[j];
		//写数据长度
		if(nbyte/16 >9)
			mbuf[i++]=(byte)((nbyte/16 - 0x0A)+0x41);
		else
			mbuf[i++]=(byte)(nbyte/16+0x30);
            
		if(nbyte%16>0x09)
			mbuf[i++]=(byte)((nbyte%16 - 0x0A)+0x41);
		else 
			mbuf[i++]=(byte)(nbyte%16+0x30);

                // pgm must already hold the data as 2*nbyte ASCII hex characters; no conversion is
                // done here.
                for (j = 0; j < nbyte * 2; j++)
                    mbuf[i++] = pgm[j];
            mbuf[i++] = 0x03; CalCheck(mbuf, 1, i);
            reover = false;
            Buffer.Clear();
           rlen = 1;
            // Only sends the frame; the caller waits for the single acknowledge byte, for example
            // with CheckFlash.
            Com.Write(mbuf,0,i+2);
        }

        //校验
        public static void CalCheck(byte[] buf, int start, int end)
        {
            int i;

            // The running sum is reduced mod 256 and emitted as two uppercase hex characters; a
            // sum of 0x16C becomes 0x6C, written as "6C".
            int TMP = 0;
            for (i = start; i < end; i++)
            {
                TMP += buf[i];
                TMP = TMP % 256;
            }

            if (TMP / 16 > 9) buf[end] = (byte)(TMP / 16 - 0x0A + 0x41);
            else buf[end] = (byte)(TMP / 16 + 0x30);
            if (TMP % 16 > 9) buf[end + 1] = (byte)(TMP % 16 - 0x0A + 0x41);
            else buf[end + 1] = (byte)(TMP % 16 + 0x30);
        }

        //串口接收中断函数
        public static void Com_DataRecieve(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                int length = Com.BytesToRead;
                byte[] buf=new byte[length];
                Com.Read(buf, 0, length);
                Buffer.AddRange(buf);
                // Completion is signalled only when the accumulated count equals rlen exactly; a
                // reply that overshoots rlen never sets reover and the waiting caller times out.
                if (Buffer.Count == rlen)
                    reover = true;
            }
            catch (Exception er)
            {
                Console.WriteLine(er.ToString());
                Buffer.Clear();
            }
        }
    }
    }
