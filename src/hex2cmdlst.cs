/*
 * Decodes hex text of ladder-program machine code into a newline-separated instruction list, shows
 * it in a CmdList window and returns it. DoTransform first calls SwapBytes to put each 16-bit word
 * high byte first. It then cuts the text into instructions, each a leading word plus any following
 * words that start with 8, 9 or A, stopping after the word 000F or at the end. Each instruction is
 * matched by its leading digits to a mnemonic; bit addresses go through GetBitRegName, operand
 * words through GetOpNum, and both use the Decimal2 helpers for zero-padded numbers. Function
 * instruction names come from the shared Project.FncNoItemArray table.
 */
using System;

using System.Collections;
using System.Windows.Forms;

namespace TelmeRel
{
	/// <summary>
	/// HEX机器码转换成梯形图指令表
	/// </summary>
    public class Hex2Cmdlst
    {
    //============================================================================================
    // 函数名:   SwapBytes
    // 函数功能: 交换字节顺序
    //============================================================================================
    private string SwapBytes(string src)
		{

			//字节数应该是4的倍数
			if(src.Length % 4 !=0)
			{
				MessageBox.Show("生成的字节数应该是4的倍数");
				return null;
			}

			// Upper-casing lets every later character test compare only against 'A' to 'F'.
			src=src.ToUpper();

			string des;
			char[] cArraySrc=src.ToCharArray();
			int i=0;
			// Swaps the two byte pairs inside each four-character word, turning low-byte-first
			// words into high-byte-first, so "3412" becomes "1234".
			while(i<src.Length)
			{
				char temp1=cArraySrc[i];
				cArraySrc[i]=cArraySrc[i+2];
				cArraySrc[i+2]=temp1;

				char temp2=cArraySrc[i+1];
				cArraySrc[i+1]=cArraySrc[i+3];
				cArraySrc[i+3]=temp2;

				i=i+4;

			}

			des=new string(cArraySrc);
			return des;
		}

		public string DoTransform(string src)
		{
			// A partial word makes SwapBytes return null, and the whole transform then ends with
			// null without showing anything.
			string src_swaped = SwapBytes(src);
			if(src_swaped == null)
			{
				return null;
			}

			// instArray holds the raw instruction hex strings, and instArray_tmc the decoded lines
			// in the same order; unrecognized instructions are left out of instArray_tmc.
			ArrayList instArray=new ArrayList();

			ArrayList instArray_tmc=new ArrayList();

			//解析机器码
			int startPos=0,endPos=4;

			string cmd;

			// Example: words 0600, 8000 and 800A form the single instruction "06008000800A"
			// because the second and third words start with 8, while a following 2400 starts a new
			// one.
			while(endPos <= src_swaped.Length)
			{
				// The length check keeps the look-ahead inside the text; endPos then equals
				// Length, so the outer condition still lets that last instruction be taken once.
				while(
					endPos < src_swaped.Length && 
					(
					( src_swaped[endPos]=='8' || src_swaped[endPos]=='9') || src_swaped[endPos]=='A' )
					)
				{
					endPos+=4;
				}

				cmd = src_swaped.Substring(startPos,endPos-startPos);
				instArray.Add(cmd);

				startPos=endPos;
				endPos+=4;
				// 000F marks END, and any words after it are not decoded.
				if(cmd =="000F")
				{
					break;
				}
			}
			

			//转换机器码 成助记符
			foreach(string inst in instArray)
			{
				cmd="";
				// The order of the tests below matters: F7FF and FFFx are checked before the
				// single-word branch, where a leading F would otherwise decode them as STL.
				string preStr=inst.Substring(0,3);

				//标准单字指令
				if(inst =="F7FF" && inst.Length == 4 )
				{
					cmd="RET";				  			
				}
				else if(preStr=="FFF" && inst.Length == 4 )
				{
					switch(inst[3])
					{
						case '8':
							cmd="ANB";
							break;
						case '9':
							cmd="ORB";
							break;
						case 'A':
							cmd="MPS";
							break;
						case 'B':
							cmd="MRD";
							break;
						case 'C':
							cmd="MPP";
							break;
						case 'D':
							cmd="INV";
							break;
						case 'F':
							cmd="NOP";
							break;
						default:
							Console.WriteLine("Default case");
							break;
					}
				}
				else if(inst.Length==4 && (  (inst[0]>='2' && inst[0]<='7'  ) || (inst[0]>='B' && inst[0]<='F' ) ))
				{
					//标准单字指令
					switch(inst[0])
					{
						case '2':
							cmd="LD ";
							break;
						case '3':
							cmd="LDI ";
							break;
						case '4':
							cmd="AND ";
							break;
						case '5':
							cmd="ANI ";
							break;
						case '6':
							cmd="OR ";
							break;
						case '7':
							cmd="ORI ";
							break;
						case 'B':
							cmd="P";
							break;
						case 'C':
							cmd="OUT ";
							break;
						case 'D':
							cmd="SET ";
							break;
						case 'E':
							cmd="RST ";
							break;
						case 'F':
							cmd="STL ";
							break;
						default:
							Console.WriteLine("Default case");
							break;
					}

					if(cmd=="P")
					{
						int intAddr = Convert.ToInt32( inst.Substring(1,3),16);

						if(intAddr<2048)
						{
							cmd="LB P"+Decimal2DecStr(intAddr,3);
						}
						else
						{
							cmd="LB I"+Decimal2DecStr(intAddr-2048,3);
						}


					}
					else
					{
						// For the other opcodes the low three digits are a bit address; e.g.
						// "2400" is LD with address 1024, which GetBitRegName renders as X000.
						cmd+= GetBitRegName( Convert.ToInt32( inst.Substring(1,3),16)  );
					}							
				}
				else if(inst =="000F")
				{
					// A lone 000F is END; it reaches this test because a leading 0 fails every
					// test above.
					cmd="END";
				}
				
				//双字指令
				else if(inst.Substring(0,3)=="000" && inst.Length == 8)
				{
					// Two-word coil and edge instructions: the fourth digit picks the operation
					// and the second word holds the address.
					switch(inst[3])
					{							
						case '2':
							cmd="OUT ";
							break;
						case '3':
							cmd="SET ";
							break;
						case '4':
							cmd="RST ";
							break;
						case '5':
							cmd="OUT ";
							break;
						case '6':
							cmd="SET ";
							break;
						case '7':
							cmd="RST ";
							break;
						case '8':
							cmd="PLS ";
							break;
						case '9':
							cmd="PLF ";
							break;
						case 'C':
							cmd="RST ";
							break;
						default:
							Console.WriteLine("Default case");
							break;
					}

					// A second word 8xxx takes the address from its low three digits, while Axxx
					// adds 0x2000; e.g. "A800" gives 0x2800 = 10240, which GetBitRegName maps to
					// M1536.
					if(inst[4]=='8')
					{
						cmd+= GetBitRegName( Convert.ToInt32( inst.Substring(5,3),16)  );
					}
					else if(inst[4]=='A')
					{
						cmd+= GetBitRegName( Convert.ToInt32( "2"+inst.Substring(5,3),16)  );
					}
					else
					{
						Console.WriteLine("双字指令转换错误！");
					}
				}
				else if(inst.Substring(0,3)=="01C" && inst.Length == 8)
				{
					// Two-word contacts with prefix 01C, including the edge forms A to F, with the
					// same address rules as the branch above.
					switch(inst[3])
					{							
						case '2':
							cmd="LD ";
							break;
						case '3':
							cmd="LDI ";
							break;
						case '4':
							cmd="AND ";
							break;
						case '5':
							cmd="ANI ";
							break;
						case '6':
							cmd="OR ";
							break;
						case '7':
							cmd="ORI ";
							break;
						case 'A':
							cmd="LDP ";
							break;
						case 'B':
							cmd="LDF ";
							break;
						case 'C':
							cmd="ANDP ";
							break;
						case 'D':
							cmd="ANDF ";
							break;
						case 'E':
							cmd="ORP ";
							break;
						case 'F':
							cmd="ORF ";
							break;
						default:
							Console.WriteLine("Default case");
							break;
					}

					if(inst[4]=='8')
					{
						cmd+= GetBitRegName( Convert.ToInt32( inst.Substring(5,3),16)  );
					}
					else if(inst[4]=='A')
					{
						cmd+= GetBitRegName( Convert.ToInt32( "2"+inst.Substring(5,3),16)  );
					}
				}
				else if(inst[0]=='0' && (inst[1]=='6' || inst[1]=='7' || inst[1]=='E'))
				{
					// Timer and counter coils with a set value: the whole first word is the coil
					// address, e.g. "0600" = 1536 is T000 and "0E00" = 3584 is C000. The remaining
					// words are the set value, (Length-4)/4 words long, so "06008000800A" yields
					// "OUT T000 K2560".
					cmd="OUT "+GetBitRegName(Convert.ToInt32( inst.Substring(0,4),16))+" ";

					cmd+= GetOpNum( inst.Substring( 4, inst.Length -4 ) , (inst.Length - 4)/4 );

				}
				else if(inst.Substring(0,4)=="000D" && inst.Length == 12)
				{
					// Only a 12-character "000D" reaches this test, because the 8-character form
					// is taken by the 000 branch above.
					cmd="RST "+GetOpNum(inst.Substring(4,8),2);
				}
				//功能指令
				else if(Convert.ToInt32(inst.Substring(0,4),16)>=16)
				{
					string suffix="";
					string prefix="";
					// Function instructions: a leading 1 marks the pulse form, an odd code the
					// 32-bit form, and code/2-8 is the function number; e.g. "1021" gives 33, odd
					// so D and 32, then 32/2-8 = 8.
					int instNO=Convert.ToInt32(inst.Substring(1,3),16);
					string cmdName="";
					if(inst[0]=='1')
					{
						prefix="P";
					}
					if( (instNO&1)==1 )
					{
						instNO--;
						suffix="D";
					}
					instNO=instNO/2-8;

					// The first table entry whose No matches supplies the name.
					foreach(FncNoItem fnc in Project.FncNoItemArray)
					{
						if(fnc.No ==instNO)
						{
							cmdName=fnc.CmdCode;
							break;
						}
					}
					
					if(cmdName!="")
					{
						// "D" goes before the name and "P" after it, so number 8 above becomes
						// "D", the name, then "P".
						cmd = suffix+cmdName+prefix;
					}
					else
					{
						MessageBox.Show("无法识别的指令："+inst);
						// An unknown function number ends the whole transform with null, while
						// other unrecognized instructions are only reported.
						return null;
					}

					// Operands after the first word are 2 words (8 characters) each, or 4 words
					// (16 characters) in the 32-bit form, passed to GetOpNum as length 2 or 4.
					int step=0;
					if(suffix!="")
						step=16;
					else
						step=8;

					for(int j=4;j<inst.Length;j+=step)
					{
						cmd = cmd+" "+GetOpNum( inst.Substring(j,step) ,step/4);
					}
				}


				// An unrecognized instruction is reported and skipped, and decoding goes on with
				// the next one.
				if(cmd!="")
					instArray_tmc.Add(cmd);
				else
					MessageBox.Show("无法识别的指令："+inst);

			}

			//在窗体上显示
			cmd="";
			foreach(string inst in instArray_tmc)
			{
				cmd=cmd+inst+"\n";
			}

			// The window is shown before returning, and the returned text is the same as the text
			// shown.
			CmdList fmCmdList=new CmdList(cmd);
			fmCmdList.Show();

			return cmd;
		}


		//============================================================================================
		// 函数名:   GetOpNum
		// 函数功能: 根据16进制字符串,将其转化为操作数
		//============================================================================================
		private string GetOpNum(string str_hex,int length)
		{
			if(length!=2 && length!=4 && str_hex.Length!=8 && str_hex.Length!=16)
			{
				MessageBox.Show("OpNum2HexStr 函数中的length只能为2或4    str_hex 的长度只能为8或16");
				return null;
			}

			string str_result="";
			string str_result_Vz="";
			// Each operand word is a tag byte then a data byte: v1 and v3 are the tags of the
			// first two words, v2 and v4 the low and high data bytes, and v5 and v6 the data bytes
			// of words three and four.
			string v1=str_hex.Substring(0,2);
			string v2=str_hex.Substring(2,2);
			string v3=str_hex.Substring(4,2);
			string v4=str_hex.Substring(6,2);

			string v5="";
			string v6="";
			if(length ==4 && str_hex.Length==16)
			{
				v5=str_hex.Substring(10,2);
				v6=str_hex.Substring(14,2);
			}
			// A tag starting with 9 or A marks a V or Z index; it is reset to 8 so the normal
			// decoding below applies, and the index is appended at the end.
			if(v1[0]=='A' || v1[0]=='9')
			{
				//V,Z
				char[] cArray = new char[5];
				if(v1[0]=='9')
					str_result_Vz="V";
				else if(v1[0]=='A')
					str_result_Vz="Z";

				cArray = v1.ToCharArray();
				cArray[0]='8';
				v1=new string(cArray);

				// For K and H constants the index number is the low tag digit of the second word,
				// which is then cleared; e.g. v3 "83" gives index 3 and leaves v3 "80".
				if(v1[1]=='0'||v1[1]=='2')
				{
					str_result_Vz+=v3[1];
					cArray = v3.ToCharArray();
					cArray[1]='0';
					v3=new string(cArray);
				}
				else
				{
					// For devices the index is packed into the high data byte: value/64 is the
					// index and value%64 the byte, and an odd v3 adds 4. E.g. v4 "45" = 69 gives
					// index 1 and v4 "05"; with v3 "81" it becomes index 5 and v3 "80".
					int tmp_num = Convert.ToInt32(v4,16);
					int tmp1=tmp_num/64;

					v4=Decimal2HexStr(tmp_num%64,2);

					int tmp2=Convert.ToInt32(v3,16);
					if((tmp2&1) == 1)
					{
						tmp1+=4;
						tmp2--;
						v3=Decimal2HexStr(tmp2,2).ToUpper();
					}

					str_result_Vz+=tmp1;

				}
			}
			// Example: "8002800A" gives v4+v2 = "0A02", which is "K2562". For length 4, v6 v5 v4
			// v2 form the 32-bit value. K values are signed: "80FB80FF" gives "K-5".
			if(v1[1]=='0' && v3[1]=='0')
			{
				str_result="K";
				if(length==2)
				{
					str_result+= Convert.ToInt16(v4+v2,16);
				}
				else if(length==4)
				{
					str_result+= Convert.ToInt32(v6+v5+v4+v2,16);
				}
			}
			else if(v1[1]=='2' && v3[1]=='0')
			{
				// Convert.ToString with base 16 gives lowercase digits with no leading zeros, so
				// "0A12" prints as "Ha12".
				str_result="H";
				if(length==2)
				{
					str_result+= Convert.ToString(Convert.ToInt32(v4+v2,16),16);
				}
				else if(length==4)
				{
					v5=str_hex.Substring(10,2);
					v6=str_hex.Substring(14,2);
					str_result+= Convert.ToString(Convert.ToInt32(v6+v5+v4+v2,16),16);
				}
			}
			else if(v1[1]=='4')
			{
				// Bit-group operand: the low digit of v3 in steps of 2 gives K1 to K7, "90" gives
				// K8 and 0 a plain bit, then the bit address follows; e.g. words "8422" "8404"
				// give K2 and address 0x0422 = 1058, so "K2X042".
				if(v3=="90")
				{
					str_result="K8";
				}
				else
				{
					switch(v3[1])
					{
						case '0':
							str_result="";
							break;
						case '2':
							str_result="K1";
							break;
						case '4':
							str_result="K2";
							break;
						case '6':
							str_result="K3";
							break;
						case '8':
							str_result="K4";
							break;
						case 'A':
							str_result="K5";
							break;
						case 'C':
							str_result="K6";
							break;
						case 'E':
							str_result="K7";
							break;
						default:
							Console.WriteLine("Default case");
							break;
					}
				}
				if(length==2)
				{
					str_result+=GetBitRegName(Convert.ToInt32(v4+v2,16));					
				}
				else
				{
					str_result+=GetBitRegName(Convert.ToInt32(v6+v5+v4+v2,16));					
				}
			}
			else if(v1[1]=='6')
			{
				// The data is a byte offset halved to a register number, two bytes per register;
				// e.g. offset 20 with v3 digit 6 gives D010.
				switch(v3[1])
				{
					case '2':
						str_result="T"+Decimal2DecStr(Convert.ToInt32(v4+v2,16)/2,3);
						break;
					case '4':
						if(Convert.ToInt32(v4,16)<2)
						{
							str_result="C"+Decimal2DecStr(Convert.ToInt32(v4+v2,16)/2,3);
						}
						else
						{
							// From byte offset 512 (high byte 2 or more) counters take four bytes
							// and start at C200, so 516 gives (516-512)/4+200 = C201.
							str_result="C"+Decimal2DecStr((Convert.ToInt32(v4+v2,16)-512)/4+200,3);
						}
						break;
					case '6':
						str_result="D"+Decimal2DecStr(Convert.ToInt32(v4+v2,16)/2,3);
						break;
					case '8':
						str_result="D"+Decimal2DecStr(Convert.ToInt32(v4+v2,16)/2+1000,3);
						break;
					case '0':
						// Without an index, Dn 28 and 29 are Z0 and V0, and 182 to 195 alternate Z
						// and V after subtracting 180, e.g. 182 gives Z1 and 183 gives V1; every
						// other Dn prints as D followed by 8000+Dn.
						int Dn= Convert.ToInt32(v4+v2,16) /2;
						if( str_result_Vz =="" &&
							(
							(Dn>=28 && Dn<=29) || (Dn >=182 && Dn<=195)
							)
							
							)
						{
							if(Dn==28)
								str_result="Z0";
							else if(Dn==29)
								str_result="V0";
							else
							{						
								Dn-=180;
								if(Dn % 2 ==1 )
								{
									str_result="V";
								}
								else
								{
									str_result="Z";
								}
								str_result+=Dn/2;
							}
						}
						else
						{
							str_result="D"+Decimal2DecStr(Convert.ToInt32(v4+v2,16)/2 +8000,3);
						}
						break;
					default:
						Console.WriteLine("Default case");
						break;
				}
			}
			else if(v1[1]=='8')
			{
				if(v3[1]=='0')
				{
					str_result="P"+Decimal2DecStr(Convert.ToInt32(v4+v2,16)/2,3);
				}
				else if(v3[1]=='2')
				{
					str_result="I"+Decimal2DecStr(Convert.ToInt32(v4+v2,16)/2,3);
				}
			}

			// The index suffix, such as "V1", follows the device name.
			return str_result+str_result_Vz;
		}
		//============================================================================================
		// 函数名:   GetBitRegName
		// 函数功能: 根据地址获取数据名字
		//============================================================================================
		private string GetBitRegName(int addr)
		{
			// Maps a flat bit address to a device: S 0-1023, X and Y with 256 each printed in
			// octal, T, M, C, M8000-M8255, and M1536 upward from 10240; any other address gives an
			// empty string. E.g. 1290 is Y 10, printed "Y012".
			string bitRegName="";
			if(addr <=1023)
			{
				bitRegName="S"+Decimal2DecStr(addr,3);
			}
			else if(addr <=1279)
			{
				bitRegName="X"+Decimal2OctalStr(addr-1024,3);
			}
			else if(addr <= 1535)
			{
				bitRegName="Y"+Decimal2OctalStr(addr-1280,3);
			}
			else if(addr <= 2047)
			{
				bitRegName="T"+Decimal2DecStr(addr-1536,3);
			}
			else if(addr <= 3583)
			{
				bitRegName="M"+Decimal2DecStr(addr-2048,3);
			}
			else if(addr <= 3839)
			{
				bitRegName="C"+Decimal2DecStr(addr-3584,3);				
			}
			else if(addr <= 4095)
			{
				bitRegName="M"+Decimal2DecStr(addr-3840+8000,3);
			}
			//特殊
			else if(addr >= 10240 && addr <=11775)
			{
				bitRegName="M"+Decimal2DecStr(addr-10240+1536,3);
			}
			return bitRegName;
		}
		//============================================================================================
		// 函数名:   Decimal2HexStr
		// 函数功能: 将十进制数字转换成16进制字符串
		//============================================================================================
		private string Decimal2HexStr(int dec,int length)
		{
			// Gives lowercase digits zero-padded to length; a message and null come only when
			// there are more than length+1 digits.
			string str=Convert.ToString(dec,16);
			if(str.Length > length+1)
			{
				MessageBox.Show("Decimal2HexStr 函数转换超出范围，给定的十进制数转换后超出长度");
				return null;
			}

			if(str.Length<length)
			{
				int DiffLength=length - str.Length;
				for(int i=0;i<DiffLength;i++)
				{
					str=str.Insert(0,"0");
				}
			}
			return str;

		}
		//============================================================================================
		// 函数名:   Decimal2DecStr
		// 函数功能: 将十进制数字转换成10进制字符串
		//============================================================================================
		private string Decimal2DecStr(int dec,int length)
		{
			// Pads with leading zeros and never truncates: (5,3) gives "005" and (1536,3) gives
			// "1536".
			string str=Convert.ToString(dec,10);

			if(str.Length<length)
			{
				int DiffLength=length - str.Length;
				for(int i=0;i<DiffLength;i++)
				{
					str=str.Insert(0,"0");
				}
			}
			return str;

		}
		//============================================================================================
		// 函数名:   Decimal2OctalStr
		// 函数功能: 将十进制数字转换成8进制字符串
		//============================================================================================
		private string Decimal2OctalStr(int dec,int length)
		{
			// Same padding as Decimal2DecStr in base 8; e.g. 34 gives "042".
			string str=Convert.ToString(dec,8);

			if(str.Length<length)
			{
				int DiffLength=length - str.Length;
				for(int i=0;i<DiffLength;i++)
				{
					str=str.Insert(0,"0");
				}
			}
			return str;

		}
    }
}
