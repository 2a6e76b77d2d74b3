using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TelmeRel
{
	/// <summary>
	/// PLC > 程序读取: reads the parameter block into ComPort.PLCCfg and the program area, up to the
	/// END code, into ComPort.PLCPrgm, then hands over to the main window's ResetFd, which turns the
	/// program into the project's main program and sub-programs.
	/// </summary>
	public class ReadPLC : System.Windows.Forms.Form
	{
		//每帧读取的字节数, ReadPgm 的长度字符只对 nbyte/16 <= 9 正确
		private const int FrameBytes = 64;

		private System.Windows.Forms.Label StateLabel;
		private System.Windows.Forms.ProgressBar ReadProgressBar;
		private System.Windows.Forms.Button ReadButton;
		private System.Windows.Forms.Button CloseButton;

		public ReadPLC()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.StateLabel = new System.Windows.Forms.Label();
			this.ReadProgressBar = new System.Windows.Forms.ProgressBar();
			this.ReadButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.StateLabel.Location = new System.Drawing.Point(12, 15);
			this.StateLabel.Name = "StateLabel";
			this.StateLabel.Size = new System.Drawing.Size(296, 20);
			this.StateLabel.Text = "从PLC读取程序到当前工程";

			this.ReadProgressBar.Location = new System.Drawing.Point(12, 40);
			this.ReadProgressBar.Name = "ReadProgressBar";
			this.ReadProgressBar.Size = new System.Drawing.Size(296, 20);
			this.ReadProgressBar.Step = 1;

			this.ReadButton.Location = new System.Drawing.Point(148, 72);
			this.ReadButton.Name = "ReadButton";
			this.ReadButton.Size = new System.Drawing.Size(75, 25);
			this.ReadButton.TabIndex = 0;
			this.ReadButton.Text = "读取";
			this.ReadButton.Click += new System.EventHandler(this.ReadButton_Click);

			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.Location = new System.Drawing.Point(233, 72);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(75, 25);
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "关闭";

			this.AcceptButton = this.ReadButton;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(320, 109);
			this.Controls.Add(this.StateLabel);
			this.Controls.Add(this.ReadProgressBar);
			this.Controls.Add(this.ReadButton);
			this.Controls.Add(this.CloseButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReadPLC";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "程序读取";
			this.ResumeLayout(false);
		}

		private void ReadButton_Click(object sender, EventArgs e)
		{
			ReadProgressBar.Value = 0;
			ReadProgressBar.Maximum = (ComPort.pgmendaddr - ComPort.pgmbeginaddr) / FrameBytes + 3;
			ReadButton.Enabled = false;
			StateLabel.Text = "正在读取...";
			StateLabel.Refresh();
			Cursor = Cursors.WaitCursor;
			string failed = Read();
			Cursor = Cursors.Default;
			ReadButton.Enabled = true;
			if (failed != null)
			{
				StateLabel.Text = failed + "失败!";
				MessageBox.Show("读取PLC失败: " + failed + "失败!");
				return;
			}
			ReadProgressBar.Value = ReadProgressBar.Maximum;
			//把读到的程序转为梯形图
			Project.Main_Form.ResetFd();
			StateLabel.Text = "读取成功!";
		}

		//进入读取状态, 读参数块, 再分帧读程序直到END; 返回失败的步骤, 成功时返回null
		private string Read()
		{
			if (!Step(ComPort.ReadyForRead())) return "进入读取状态";
			// ReadCfg and ReadPgm append at CfgPos and PgmPos. Resetting them makes a second read
			// overwrite the buffers instead of appending after the first.
			ComPort.CfgPos = 0;
			ComPort.PgmPos = 0;
			int cfglen = ComPort.cfgendaddr - ComPort.cfgbeginaddr;
			// The parameter block is read as one full frame and then the remainder, so it must be
			// longer than one frame. Only the second read advances the progress bar.
			if (!ComPort.ReadCfg(FrameBytes, Addr(ComPort.cfgbeginaddr))
				|| !Step(ComPort.ReadCfg(cfglen - FrameBytes, Addr(ComPort.cfgbeginaddr + FrameBytes))))
				return "读取参数";
			for (int addr = ComPort.pgmbeginaddr; addr < ComPort.pgmendaddr; addr += FrameBytes)
			{
				// Only the text this frame added is searched for END, one four-character word at a
				// time.
				int start = ComPort.PgmPos;
				if (!Step(ComPort.ReadPgm(FrameBytes, Addr(addr)))) return "读取程序";
				//END指令 000F 以低字节在前的 "0F00" 存放
				for (int i = start; i < ComPort.PgmPos; i += 4)
					if (Encoding.ASCII.GetString(ComPort.PLCPrgm, i, 4) == "0F00") return null;
			}
			// Reaching pgmendaddr without finding END counts as a failed read.
			return "查找END指令";
		}

		private static byte[] Addr(int addr)
		{
			// Four uppercase hex digits in ASCII, for example 0x1A2B gives "1A2B".
			return Encoding.ASCII.GetBytes(addr.ToString("X4"));
		}

		private bool Step(bool ok)
		{
			if (ok)
			{
				ReadProgressBar.PerformStep();
				ReadProgressBar.Refresh();
			}
			return ok;
		}
	}
}
