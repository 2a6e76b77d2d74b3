/*
 * Registers device names for monitoring through a small dialog: the user types a letter followed
 * by decimal digits, and the confirm handler checks it and turns it into address cells. The
 * handler upper-cases the first letter and looks for the first entry in
 * Project.VariableConfigArray whose name starts with that letter and whose Start..End range holds
 * the number. From that entry it builds MonitorCell objects whose Addr holds a computed address as
 * four hex characters. Cells go into the caller's ByteCells or BitCells list, and a row is added
 * to the caller's list view. The dialog stays open after each add; the second button closes it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeRel.PLC
{
	public class AddMonitor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.ComponentModel.IContainer components = null;
		private System.Collections.ArrayList ByteCells;
		private System.Collections.ArrayList BitCells;
		private System.Windows.Forms.ListView MonitorListView;

		/// <summary>
		/// The two lists and the list view are the caller's own objects, so every cell and row
		/// added here appears in them directly.
		/// </summary>
		public AddMonitor(System.Collections.ArrayList ByteCells, System.Collections.ArrayList BitCells,System.Windows.Forms.ListView MonitorListview)
		{
			InitializeComponent();
			this.ByteCells = ByteCells;
			this.BitCells = BitCells;
			this.MonitorListView = MonitorListview;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// AcceptButton is button1, so pressing Enter in the text box runs the add handler.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMonitor));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Location = new System.Drawing.Point(8, 7);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(252, 58);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "软元件";
			// 
			// textBox1
			// 
            this.textBox1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(16, 20);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(220, 23);
			this.textBox1.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(276, 12);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "登陆";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(276, 42);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 3;
			this.button2.Text = "取消";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// AddMonitor
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(360, 80);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(368, 115);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(368, 115);
			this.Name = "AddMonitor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "软元件登陆";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		private void button1_Click(object sender, System.EventArgs e)
		{
			string name = textBox1.Text.Trim();
			if (name.Length==0)
			{
				MessageBox.Show("软元件名不能为空!");return;
			}
			// The first character is the device letter; the rest must be a non-empty run of
			// decimal digits.
			char bit = name[0];
			string num = name.Substring(1);
			if (num.Length==0)
			{
				MessageBox.Show("软元件不正确!");return;
			}
			for (int i=0;i<num.Length ;i++)
			{
				char c = num[i];
				if (c<'0' || c>'9')
				{
					MessageBox.Show("软元件不正确!");return;
				}
			}
			// Any letter above 'Z' is shifted down by 32, so "d12" is read as D12.
			bit = bit>'Z' ? (char)(((int)bit)-32) : bit;
			int k = Convert.ToInt32(num);
			// The first entry that matches both letter and range wins; after it adds its cells the
			// method returns, so later entries are never tried.
			foreach (VariableConfig VarConfig in Project.VariableConfigArray)
			{
				if (bit==VarConfig.Name[0] &&
					k>=VarConfig.Start &&
					k<=VarConfig.End)
				{
					// X and Y numbers may only use the digits 0 to 7.
					if (bit=='X' || bit=='Y')
					{
						for (int i=0;i<num.Length;i++)
						{
							char c = num[i];
							if (c<'0' || c>'7')
							{
								MessageBox.Show("软元件不正确!");return;
							}
						}
					}
					// Pads the number to four digits, so "t5" is shown as T0005.
					name = bit + k.ToString("d4");
					int j;
					string addr;
					MonitorCell monitorCell;
					switch(bit)
					{
						case 'T':
							monitorCell = new MonitorCell(name,1,bit,0);//T1计时器地址
							// Each Addr stores the low byte's two hex digits before the high
							// byte's. T5 gives 4096+10=4106, hex "100A", stored as
							// '0','A','1','0'.
							j = 4096+2*k;
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							monitorCell.RBytes = 4;
							ByteCells.Add(monitorCell);
					
							monitorCell = new MonitorCell(name,0,bit,1);//T1计时器线圈地址
							j = 10240+k;
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							BitCells.Add(monitorCell);
					
							monitorCell = new MonitorCell(name,0,bit,2);//T1计时器触点地址
							j = 4096+k;
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							BitCells.Add(monitorCell);
							break;
						case 'C':
							monitorCell = new MonitorCell(name,1,bit,0);//C1计数器地址
							// Counters below 200 step by 2 and use 4 read bytes; from 200 on they
							// step by 4 and use 8. C200 gives 3072 with RBytes 8.
							if (k<200)
								j = 2560+2*k;
							else
								j = 3072+4*(k-200);

							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							// num1 is parsed back from the padded name and always equals k.
							int num1 = Convert.ToInt32(name.Substring(1));
							if (num1<200)
								monitorCell.RBytes = 4;
							else
								monitorCell.RBytes = 8;
							ByteCells.Add(monitorCell);

							monitorCell = new MonitorCell(name,0,bit,1);//C1计数器线圈地址
							j = 9984+k;
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							BitCells.Add(monitorCell);

							monitorCell = new MonitorCell(name,0,bit,2);//C1计数器触点地址
							j = 3840+k;
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							BitCells.Add(monitorCell);
							break;
						case 'X':
							// The digits are re-read as octal: X17 gives k=15, so j=4623 (hex
							// "120F"). The displayed name keeps the decimal digits, X0017.
							k = Convert.ToInt32(k.ToString(),8);
							monitorCell = new MonitorCell(name,0,bit,0);
							j = 4608 + k;
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							BitCells.Add(monitorCell);
							break;
						case 'Y':
							k = Convert.ToInt32(k.ToString(),8);
							monitorCell = new MonitorCell(name,0,bit,0);
							j = 3072 + k;
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							BitCells.Add(monitorCell);
							break;
						case 'D':
							monitorCell = new MonitorCell(name,1,bit,0);
							// D10 gives 16384+20=16404, hex "4014", stored as '1','4','4','0';
							// D8000 and up use the 3584 base instead.
							if (k>=8000)
								j = 3584+2*(k-8000);
							else
								j = 16384+2*k;
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							monitorCell.RBytes = 4;
							ByteCells.Add(monitorCell);
							
							break;
						case 'S':
							monitorCell = new MonitorCell(name,0,bit,0);
							j = 5120 + k;
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							BitCells.Add(monitorCell);
							break;
						case 'M':
							monitorCell = new MonitorCell(name,0,bit,0);
							// Only a matching entry named exactly "M_Special" takes the 3584 base
							// with 8000 subtracted; any other M entry uses k itself.
							if (VarConfig.Name.CompareTo("M_Special")==0)
							{
								j = 3584 + (k-8000);
							}
							else
							{
								j = k;
							}
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							BitCells.Add(monitorCell);
							break;
						case 'V':
							monitorCell = new MonitorCell(name,1,bit,0);
							// V0 has its own fixed address; V1 starts at 3950 and each later index
							// adds 4.
							if (k==0)
								j = 3642;
							else
								j = 3950 + 4*(k-1);
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							monitorCell.RBytes = 4;
							ByteCells.Add(monitorCell);
							break;
						case 'Z':
							monitorCell = new MonitorCell(name,1,bit,0);
							// Z follows the same pattern as V, two below it: Z0 is 3640 and Z1 is
							// 3948.
							if (k==0)
								j = 3640;
							else
								j = 3948 + 4*(k-1);
							addr = j.ToString("X4");
							monitorCell.Addr[0] = (byte)addr[2];
							monitorCell.Addr[1] = (byte)addr[3];
							monitorCell.Addr[2] = (byte)addr[0];
							monitorCell.Addr[3] = (byte)addr[1];
							monitorCell.RBytes = 4;
							ByteCells.Add(monitorCell);
							break;
						case 'U':
							break;
						case 'W':
							break;
					}
					textBox1.Text="";
					// The item's own text stays empty, the name goes into the first sub-item, and
					// five blank sub-items follow.
					ListViewItem listVIewItem = new ListViewItem();
						listVIewItem.SubItems.Add(name);
					listVIewItem.SubItems.Add("");
					listVIewItem.SubItems.Add("");
					listVIewItem.SubItems.Add("");
					listVIewItem.SubItems.Add("");
					listVIewItem.SubItems.Add("");
					MonitorListView.Items.Add(listVIewItem);
					return;
				}
			}
		    // Reached only when no configured entry matches the letter and number.
		    MessageBox.Show("软元件不正确!");return;
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
