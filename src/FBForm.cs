/*
 * Dialog for editing the source and destination operand addresses of a FunCell, checked against
 * the operand descriptions of its FunBlock. SetListView lays out one row per operand under an
 * input header row and an output header row, and tags each operand row 'iN' or 'oN'. Clicking the
 * address cell or pressing Enter opens IOTextBox over it, with a tooltip built by GetTip. The edit
 * is committed through CheckIO on Enter, on the next click or on OK, and only results other than
 * "???" replace the cell text. The OK button copies the address column back into FC's lists,
 * together with the 32-bit and pulse flags.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelmeRel
{
	/// <summary>
	/// FBForm 的摘要说明。
	/// </summary>
	public class FBForm : System.Windows.Forms.Form
	{
		private FunCell FC = null;
		private FunBlock FB = null;
        /// <summary>
        /// Set to 1 while IOTextBox is open over a row and 0 otherwise; every commit path resets
        /// it.
        /// </summary>
        private int IsEidt=0;
		/// <summary>
		/// The row being edited; its Tag picks the operand description that CheckIO validates
		/// against.
		/// </summary>
		private ListViewItem LstItem=null;
		private System.Windows.Forms.ToolTip IOTip;
		private System.Windows.Forms.CheckBox D32CheckBox;
		private System.Windows.Forms.CheckBox PlusCheckBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.ListView FBListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.TextBox IOTextBox;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FBForm(FunCell fc, FunBlock fb)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
            FC=fc;
			FB=fb;
			D32CheckBox.Checked=fc.IsD32;
			PlusCheckBox.Checked=fc.IsPluse;
			// The flags can only be changed when the block supports them, but their saved values
			// are shown either way.
			D32CheckBox.Enabled=FB.IsSptD32;
			PlusCheckBox.Enabled=FB.IsSptPluse;
			components=new System.ComponentModel.Container();
			IOTip=new ToolTip(components);	// Dispose 时随 components 释放
			IOTip.IsBalloon=true;
			IOTip.AutoPopDelay=8000;			
			this.DialogResult=DialogResult.Cancel;

			SetListView();			
		}         

		public void SetListView()
		{
			int i;

			ImageList LstImageList=new ImageList();
			LstImageList.ImageSize = new Size(1, 21);
			FBListView.SmallImageList=LstImageList;			

			// Header rows get an empty Tag, which the click and Enter handlers use to refuse
			// editing them.
			ListViewItem LstItem=new ListViewItem();
			LstItem.SubItems.Add("输入");
			LstItem.Tag="";
			FBListView.Items.Add(LstItem);
			
			for(i=1;i<=FB.SrcList.Count;i++)
			{
				OperandDescription OPD=(OperandDescription)FB.SrcList[i-1];
				LstItem=new ListViewItem();
			    // Column 0 has zero width, so sub-items 1, 2 and 3 hold the terminal name, the
			    // address and the description; the address at index 2 is the one edited and read
			    // back.
			    LstItem.SubItems.Add("S" + i.ToString());
			    LstItem.SubItems.Add(FC.SrcList[i-1].ToString());
			    LstItem.SubItems.Add(OPD.Comment);
			    // The tag is the list letter plus a 1-based index, e.g. "i2" for FB.SrcList[1].
			    LstItem.Tag="i" + i.ToString();
				FBListView.Items.Add(LstItem);			
			}

			LstItem=new ListViewItem();
			LstItem.SubItems.Add("输出");
			LstItem.Tag="";			
			FBListView.Items.Add(LstItem);

			for(i=1;i<=FB.DstList.Count;i++)
			{
				OperandDescription OPD=(OperandDescription)FB.DstList[i-1];
				LstItem=new ListViewItem();
				LstItem.SubItems.Add("D" + i.ToString());
				LstItem.SubItems.Add(FC.DstList[i-1].ToString());
				LstItem.SubItems.Add(OPD.Comment);
				LstItem.Tag="o" + i.ToString();
				FBListView.Items.Add(LstItem);			
			}
		}
		
		/// <summary>
		/// Each scope string becomes one line of the tip; a malformed string makes the whole tip
		/// null instead of being skipped.
		/// </summary>
		public string GetTip(string tag,bool isd32)
		{
		   	// Drops the list letter and converts to a 0-based index: "o3" gives 2.
		   	int i=Convert.ToInt32(tag.Substring(1))-1;
			ArrayList ScropeStrList=null;
			string Tip="";
			string Scopetext="";

			if(tag[0]=='i')
			{
			    OperandDescription OPD=(OperandDescription)FB.SrcList[i];
				ScropeStrList=OPD.ScropeStrList;
			}
			else if(tag[0]=='o')
			{
				OperandDescription OPD=(OperandDescription)FB.DstList[i];
				ScropeStrList=OPD.ScropeStrList;
			}
			
			// t holds the digit from the last {d} seen and is not reset per string, so a string
			// without braces reuses the previous value; it stays -1 until one appears.
			int t=-1;
			foreach(string str in ScropeStrList)
			{
			 	int j=0;
				Scopetext="";
				while(j<str.Length)
				{
				   	char c=str[j++];
					switch(c)
					{
						// H? or K? is shown as Hn or Kn; any other character after the letter
						// returns null.
						case 'H':
						case 'K':
						{
						   	char Encod=c;
							c=str[j++];
                            if(c=='?')Scopetext+=Encod+"n";
							else return null;
							break;
					    }
					// A device letter with a range, e.g. "D0-511", becomes "D0 ~ D511"; a missing
					// '-' after the first number returns null.
					case 'X':
			  		case 'Y':
					case 'M':
					case 'S':
					case 'P':
					case 'T':
					case 'C':
					case 'D':	
					case 'V':
					case 'Z':
                    case 'I':
					{
					    char Encod = c;
						Scopetext += Encod;
						while (str[j]>='0' && str[j] <= '9')
						{
						    Scopetext+=str[j].ToString();
							j++;
						}
						if (str[j++]=='-')Scopetext+=" ~ ";
						else return null;
						Scopetext+=Encod;
						while (j<str.Length && str[j]>='0' && str[j] <= '9')
						{
							Scopetext+=str[j].ToString();
							j++;
						}
						break;
					}
					// Bracketed index ranges are left out of the tip.
					case '[':
					{
						while (str[j++]!=']');
						break;
					}
					case '{':
					{
					    t=str[j++]-'0';
						if(str[j++]!='}')return null;
						break;
					}
					default:
						break;
					}
			    }
					Scopetext+="\n";
		   			// {0} lines show in both modes, {1} lines only in 16-bit mode and {2} lines
		   			// only in 32-bit mode; with t still -1 the line is dropped.
		   			if(isd32 && (t==2 || t==0))Tip+=Scopetext;
					else if(!isd32 && (t==0 || t==1))Tip+=Scopetext;
			} 	
			return Tip;
		}

		/// <param name="lsttag">选中项的标记 </param>
		/// <param name="input">输入的IO描述</param>
		/// <param name="isd32">32位IO还是16位IO</param>
		public string CheckIO(string lsttag,string input,bool isd32)
		{
			// Decodes the tag the same way GetTip does; each scope string is then tried in turn
			// against the input.
			int i=Convert.ToInt32(lsttag.Substring(1))-1;
			ArrayList ScropeStrList=null;
			string ResStr="";
			char tt;
			int TP=0,TP2=0;
			char CT='K',SE='X';
			int SD,ED,SZ,EZ,SV,EV,IDbit=0;
			int t=-1;

			int bytedigit=0;
			int DimLength=0;
			
			bool IsRight=true;
			
            if(lsttag[0]=='i')
			{
				OperandDescription OPD=(OperandDescription)FB.SrcList[i];
                ScropeStrList=OPD.ScropeStrList;
			}
			else if(lsttag[0]=='o')
			{
			    OperandDescription OPD=(OperandDescription)FB.DstList[i];
			    ScropeStrList=OPD.ScropeStrList;
			}
			   
			// Per-string state is reset here, but t, CT and SE carry over from earlier strings
			// until they are overwritten.
			foreach(string ScropeStr in ScropeStrList)
			{
				int i1=0;
				bytedigit=0;
				IDbit=0;
				DimLength=0;
				TP=0;
				TP2=0;
				ResStr="";
				IsRight=true;
				SD=0;ED=0;
				SZ=0;EZ=0;
				SV=0;EV=0;


				while(i1<ScropeStr.Length)
				{
					tt=ScropeStr[i1++];
					switch(tt)
					{					
						case 'H':
						case 'K':
							// bytedigit marks a K? or H? prefix, and CT keeps which of the two
							// letters it was.
							bytedigit=1;
							CT=tt;
							tt=ScropeStr[i1++];
							if(tt!='?')return "???";
							break;
						case 'X':
						case 'Y':
						case 'M':
						case 'S':
						case 'P':
						case 'T':
                        case 'I':
						case 'C':
						case 'D':	                       
						case 'V':
						case 'Z':
							// SE is the device letter and SD..ED its allowed number range, read as
							// decimal.
							IDbit=1;
							SE=tt;
							SD=0;
							while (ScropeStr[i1]>='0' && ScropeStr[i1] <= '9')
							{
								SD=SD*10+ScropeStr[i1]-'0';
								i1++;
							}
							if(ScropeStr[i1++]!='-')return "???";
							ED=0;
                            while (i1<ScropeStr.Length && ScropeStr[i1]>='0' && ScropeStr[i1] <= '9')
							{
								ED=ED*10+ScropeStr[i1]-'0';
								i1++;
							}
							break;
                        // Reads index ranges such as "[V0-7,Z0-7]" into SV..EV and SZ..EZ and sets
                        // DimLength, which permits an index suffix on the input.
                        case '[':
                            {
                                do
                                {
                                    if (ScropeStr[i1] == 'V')
                                    {
                                        DimLength = 1;
                                        i1++;
                                        while (ScropeStr[i1] >= '0' && ScropeStr[i1] <= '9')
                                        {
                                            SV = SV * 10 + ScropeStr[i1] - '0';
                                            i1++;
                                        }
                                        if (ScropeStr[i1] != '-') return "???";
                                        i1++;
                                        while (i1 < ScropeStr.Length && ScropeStr[i1] >= '0' && ScropeStr[i1] <= '9')
                                        {
                                            EV = EV * 10 + ScropeStr[i1] - '0';
                                            i1++;
                                        }
                                    }
                                    if (ScropeStr[i1] == 'Z')
                                    {
                                        DimLength = 1;
                                        i1++;
                                        while (ScropeStr[i1] >= '0' && ScropeStr[i1] <= '9')
                                        {
                                            SZ = SZ * 10 + ScropeStr[i1] - '0';
                                            i1++;
                                        }
                                        if (ScropeStr[i1] != '-') return "???";
                                        i1++;
                                        while (i1 < ScropeStr.Length && ScropeStr[i1] >= '0' && ScropeStr[i1] <= '9')
                                        {
                                            EZ = EZ * 10 + ScropeStr[i1] - '0';
                                            i1++;
                                        }
                                    }
                                    if (ScropeStr[i1] == ',')
                                        i1++;
                                }
                                while (i1 < ScropeStr.Length && ScropeStr[i1] != ']');
                                i1++;
                                break;
                            }
						case '{':
							t=ScropeStr[i1++]-'0';
							if(ScropeStr[i1++]!='}')return "???";
							break;
						// Any character outside this grammar rejects the input outright, not just
						// this scope string.
						default:
							return "???";
                    }
                }
				// A constant-only string such as "K?" turns into the plain form: SE becomes the K
				// or H, and the prefix checks below are skipped.
				if(bytedigit==1 && IDbit == 0) 
					{SE=CT;
				 	 bytedigit=0;
					 IDbit=1;}
				// A string that does not apply in the current mode leaves IsRight false and falls
				// through to the next string.
				if(isd32 && t==1)
					IsRight=false;	
				else if(!isd32 && t==2) 
					IsRight=false;
				else
				{   
                    i1=0;
					int Len=input.Length;
					// Input shorter than two characters fails the whole check at once.
					if(Len<2)return "???";
					tt=input[i1++];
					// Letters match in either case, since CT+32 is the lowercase letter.
					if(bytedigit==1 && tt!=CT && tt!=CT+32)
					{
					 	IsRight=false;
						continue;
				 	}
					if(bytedigit==1)
					{
					    ResStr+=CT;
        				int v=0;
                        tt=input[i1++];
						// The prefix digit must be 1-8 in 32-bit mode or 1-4 in 16-bit mode; it is
						// kept in TP and echoed after the prefix letter.
						if(isd32 && tt<='8' && tt>='1')v=tt-'0';
					    else if(!isd32 && tt<='4' && tt>='1')v=tt-'0';
					    else
					   {
					  	IsRight=false;
						continue;
					   }
					   if(i1>=Len)
					   {
						IsRight=false;
						continue;
					   }
					   tt=input[i1++];
					   ResStr+=v.ToString();
    				   TP=v;
					}
					if(i1>=Len)
					{
						IsRight=false;
						continue;
					}
					if(tt!=SE && tt!=SE+32)
					{
						IsRight=false;
						continue;
					}
					ResStr+=SE;
        			int v2=0;
                    // H constants are read as hex and written back in uppercase, e.g. "h-1f"
                    // checked against "H?" gives "H-1F".
                    if(SE=='H')
					{
			      		if(input[i1]=='-')
						{
						    ResStr+="-";
                            i1++;
						}
                        int Sum=0;
					    while(i1<Len)
						{
							tt=input[i1++];
							if(tt>='0' && tt <= '9')
						     	v2=v2*16+(tt-'0');
					        else if(tt>='a'&&tt<='f')
						     v2=v2*16+(tt-'a')+10;
					        else if(tt>='A'&&tt<='F')
						     v2=v2*16+(tt-'A')+10;						
						    else { i1--; break; }
						    Sum++;
					  }
					  if(Sum==0)
					  	{
						 IsRight=false;
						 continue;
					  	}
					  ResStr+= v2.ToString("X");
					}
				    else 
					{
					    // Only K constants may carry a minus sign; device numbers must also fall
					    // within SD..ED, and rewriting the value drops leading zeros.
					    if(SE=='K' && input[i1]=='-')
						{
                           ResStr+="-";
                           i1++;
						}
					    int Sum=0;
                        while(i1<Len)
						{
							// The loop stops on a non-digit, kept in tt with i1 left on it, so the
							// V or Z checked below is that character.
							tt=input[i1++];
							if(tt>='0' && tt <= '9')
								v2=v2*10+(tt-'0');
					      else { i1--; break; }
					      Sum++;
						}
					   if(Sum==0)
					   	{
						IsRight=false;
						continue;
					   	}
					   if(SE!='K' && (v2<SD || v2>ED))
					   	{
						IsRight=false;
						continue;
					   	}
					   ResStr+=v2.ToString();
					   TP2=v2;
					   // With a prefix, TP*4+TP2 may not exceed ED+1: against "K?X0-17" in 16-bit
					   // mode, "K2X10" gives 8+10=18 and passes, while "K2X11" gives 19 and fails.
					   if(bytedigit==1 && TP*4+TP2>ED+1)
					   	{
						IsRight=false;
						continue;
					   	}
					}
					// Anything after the number must be a V or Z index, allowed only when the
					// scope string had a bracket range; its value must lie in SV..EV or SZ..EZ
					// with nothing after it, e.g. "d012v3" against "D0-511[V0-7]" gives "D12V3".
					if(i1<Len)
					{
						if(DimLength==0)
						{
						    IsRight=false;
							continue;
					 	}					
						i1++;	// past the V or Z in tt
						if(tt=='V'||tt=='v')
						{
						    ResStr+="V";
							v2=0;
							int Sum=0;
						    while(i1<Len)
							{
								tt=input[i1++];
								if(tt>='0' && tt <= '9')
									v2=v2*10+(tt-'0');
							  	 else { i1--; break; }
							     Sum++;
							}
							if(Sum==0)
							{
							    IsRight=false;
								continue;
							}
							if(v2<SV||v2>EV)
							{
							    IsRight=false;
								continue;
							}
							ResStr+=v2.ToString();
							if(i1!=Len)
							{
							    IsRight=false;
								continue;
							}
						}
						else if(tt=='z'||tt=='Z')
						{
						    ResStr+="Z";
							v2=0;
							int Sum=0;
						    while(i1<Len)
							{
								tt=input[i1++];
								if(tt>='0' && tt <= '9')
									v2=v2*10+(tt-'0');
							  	 else { i1--; break; }
                                Sum++;
							}
							if(Sum==0)
							{
							    IsRight=false;
								continue;
							}
							if(v2<SZ||v2>EZ)
							{
							    IsRight=false;
								continue;
							}
							ResStr+=v2.ToString();
							if(i1!=Len)
							{
							    IsRight=false;
								continue;
							}
						}
						else
						{
						    IsRight=false;
							continue;
						}
					}
						
					// The first accepting string ends the search; otherwise the last string tried
					// decides the result.
					if(IsRight)break;
				}
			}
			// With an empty scope list IsRight stays true, and an empty string is returned.
			if(!IsRight) ResStr="???";
			return ResStr;
		}
		
		private void FBListView_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A click anywhere first commits an open edit; an invalid entry leaves the cell's
			// previous text.
			if(IsEidt==1 && this.LstItem!=null)
			{
				string str=CheckIO(this.LstItem.Tag.ToString(),IOTextBox.Text.Trim(),D32CheckBox.Checked);
				if(str.CompareTo("???")!=0)
					this.LstItem.SubItems[2].Text=str;
				IOTextBox.Visible=false;
				IsEidt=0;
			}
			if(FBListView.SelectedItems.Count<=0)return;
            
			ListViewItem LstItem=FBListView.SelectedItems[0];
			Point SubItemPos=LstItem.Position;
			// The address cell starts after the widths of columns 0 and 1, and the height of 21
			// matches the row height set by the image list in SetListView.
			SubItemPos.X+=FBListView.Columns[0].Width+FBListView.Columns[1].Width;

			if(e.X>=SubItemPos.X && e.X<=SubItemPos.X+FBListView.Columns[2].Width
			   && e.Y>=SubItemPos.Y && e.Y<=SubItemPos.Y+ 21)
			{					
				if(LstItem.Tag.ToString().Length!=0)
				{		
					// Shifts from list coordinates to form coordinates, since IOTextBox belongs to
					// the form and not to the list.
					SubItemPos.X+=(FBListView.Location.X-2);					
					SubItemPos.Y+=(FBListView.Location.Y+2);					
					IOTextBox.Location=SubItemPos;
					IOTextBox.Width=FBListView.Columns[2].Width;
					IOTextBox.Text=LstItem.SubItems[2].Text;
					string tip=GetTip(LstItem.Tag.ToString(),D32CheckBox.Checked);
					IOTip.SetToolTip(IOTextBox,tip);
					IOTextBox.Visible=true;
					IOTextBox.Focus();
					IsEidt=1;
					// The local variable shadows the field, so the field is set through this.
					this.LstItem=LstItem;
				}
			}
		}        
		private void IOTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return )
			{
               // Enter commits the edit; this path clears LstItem, while the other commit paths
               // keep it.
               string str=CheckIO(LstItem.Tag.ToString(),IOTextBox.Text.Trim(),D32CheckBox.Checked);
			   if(str.CompareTo("???")!=0)
			   	  LstItem.SubItems[2].Text=str;
			   LstItem=null;			
			   IOTextBox.Visible=false;
			   IsEidt=0;
			}
		}
		
		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			
			// i walks the list rows: row 0 is the input header, so sources start at row 1, and the
			// output header between the two groups is skipped below.
			int i=1;
			if(IsEidt==1 && LstItem!=null)
			{
				string str=CheckIO(LstItem.Tag.ToString(),IOTextBox.Text.Trim(),D32CheckBox.Checked);
				if(str.CompareTo("???")!=0)
					LstItem.SubItems[2].Text=str;

			    IOTextBox.Visible=false;
			    IsEidt=0;
			}

			// Row counts come from FC.SrcCount and FC.DstCount while SetListView used FB's lists,
			// so the two must agree.
			FC.SrcList.Clear();
			for (int j=0;j<FC.SrcCount;j++)
			{	
			 	ListViewItem LstItem=FBListView.Items[i++];
				FC.SrcList.Add(LstItem.SubItems[2].Text);
			}
            FC.DstList.Clear();
			i++;
			for (int j=0;j<FC.DstCount;j++)
			{	
			 	ListViewItem LstItem=FBListView.Items[i++];
				FC.DstList.Add(LstItem.SubItems[2].Text);
			}
			FC.IsD32=D32CheckBox.Checked;
			FC.IsPluse=PlusCheckBox.Checked;
            this.DialogResult=DialogResult.OK;
			this.Close();
		}

		private void FBListView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return )
			{
				// Ignored while an edit is open, so Enter in the list does not reopen the box.
				if(FBListView.SelectedItems.Count==0 || IsEidt==1)return;
                
				ListViewItem LstItem=FBListView.SelectedItems[0];
				Point SubItemPos=LstItem.Position;
				SubItemPos.X+=FBListView.Columns[0].Width+FBListView.Columns[1].Width;
				
				if(LstItem.Tag.ToString().Length!=0)
				{		
					SubItemPos.X+=(FBListView.Location.X-2);					
					SubItemPos.Y+=(FBListView.Location.Y+2);					
					IOTextBox.Location=SubItemPos;
					IOTextBox.Width=FBListView.Columns[2].Width;
					IOTextBox.Text=LstItem.SubItems[2].Text;
					string tip=GetTip(LstItem.Tag.ToString(),D32CheckBox.Checked);
					IOTip.SetToolTip(IOTextBox,tip);
					// Unlike the click path, this one also shows the tip at once for two seconds.
					IOTip.Show(tip,IOTextBox,2000);				
					IOTextBox.Visible=true;
					IOTextBox.Focus();
					IsEidt=1;
                    this.LstItem=LstItem;
				}
			}		
		}
		
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FBForm));
			this.D32CheckBox = new System.Windows.Forms.CheckBox();
			this.PlusCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.FBListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.IOTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// D32CheckBox
			// 
			this.D32CheckBox.AutoSize = true;
			this.D32CheckBox.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.D32CheckBox.Location = new System.Drawing.Point(26, 12);
			this.D32CheckBox.Name = "D32CheckBox";
			this.D32CheckBox.Size = new System.Drawing.Size(62, 21);
			this.D32CheckBox.TabIndex = 0;
			this.D32CheckBox.Text = "32bits";
			this.D32CheckBox.UseVisualStyleBackColor = true;
			// 
			// PlusCheckBox
			// 
			this.PlusCheckBox.AutoSize = true;
			this.PlusCheckBox.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.PlusCheckBox.Location = new System.Drawing.Point(460, 12);
			this.PlusCheckBox.Name = "PlusCheckBox";
			this.PlusCheckBox.Size = new System.Drawing.Size(75, 21);
			this.PlusCheckBox.TabIndex = 1;
			this.PlusCheckBox.Text = "脉冲指令";
			this.PlusCheckBox.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.White;
			this.groupBox1.Controls.Add(this.D32CheckBox);
			this.groupBox1.Controls.Add(this.PlusCheckBox);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.groupBox1.Location = new System.Drawing.Point(12, -1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(560, 41);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.button1.Location = new System.Drawing.Point(416, 345);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "确定";
			this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.button2.Location = new System.Drawing.Point(497, 345);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 5;
			this.button2.Text = "取消";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// FBListView
			// 
			this.FBListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4});
			this.FBListView.FullRowSelect = true;
			this.FBListView.GridLines = true;
			this.FBListView.Location = new System.Drawing.Point(12, 46);
			this.FBListView.MultiSelect = false;
			this.FBListView.Name = "FBListView";
			this.FBListView.Size = new System.Drawing.Size(560, 293);
			this.FBListView.TabIndex = 0;
			this.FBListView.TileSize = new System.Drawing.Size(10, 10);
			this.FBListView.UseCompatibleStateImageBehavior = false;
			this.FBListView.View = System.Windows.Forms.View.Details;
			this.FBListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FBListView_MouseClick);
			this.FBListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FBListView_KeyUp);

			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 0;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "端子";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader2.Width = 82;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "地址";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader3.Width = 129;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "描述";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader4.Width = 343;
			// 
			// IOTextBox
			// 
			this.IOTextBox.Location = new System.Drawing.Point(115, 140);
			this.IOTextBox.Name = "IOTextBox";
			this.IOTextBox.Size = new System.Drawing.Size(150, 21);
			this.IOTextBox.TabIndex = 6;
			this.IOTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.IOTextBox.Visible = false;
			this.IOTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.IOTextBox_KeyUp);
			// 
			// FBForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(592, 383);
			this.Controls.Add(this.IOTextBox);
			this.Controls.Add(this.FBListView);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(600, 418);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 418);
			this.Name = "FBForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
