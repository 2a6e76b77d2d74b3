using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TelmeRel
{
	/// <summary>
	/// PLC > PLC写入: compiles the open project to machine code (Project.GetCmdHexStr), builds the
	/// parameter block (Project.ContrustPgmPara) and writes both to the controller: the parameter
	/// block from ComPort.cfgbeginaddr, the program from ComPort.pgmbeginaddr.
	/// </summary>
	public class FlashPLC : System.Windows.Forms.Form
	{
		//每帧写入的字节数, WritePgm 最多允许68字节
		private const int FrameBytes = 64;

		private System.Windows.Forms.Label StateLabel;
		private System.Windows.Forms.ProgressBar FlashProgressBar;
		private System.Windows.Forms.Button FlashButton;
		private System.Windows.Forms.Button CloseButton;

		public FlashPLC()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.StateLabel = new System.Windows.Forms.Label();
			this.FlashProgressBar = new System.Windows.Forms.ProgressBar();
			this.FlashButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.StateLabel.Location = new System.Drawing.Point(12, 15);
			this.StateLabel.Name = "StateLabel";
			this.StateLabel.Size = new System.Drawing.Size(296, 20);
			this.StateLabel.Text = "将当前工程的程序写入PLC";

			this.FlashProgressBar.Location = new System.Drawing.Point(12, 40);
			this.FlashProgressBar.Name = "FlashProgressBar";
			this.FlashProgressBar.Size = new System.Drawing.Size(296, 20);
			this.FlashProgressBar.Step = 1;

			this.FlashButton.Location = new System.Drawing.Point(148, 72);
			this.FlashButton.Name = "FlashButton";
			this.FlashButton.Size = new System.Drawing.Size(75, 25);
			this.FlashButton.TabIndex = 0;
			this.FlashButton.Text = "写入";
			this.FlashButton.Click += new System.EventHandler(this.FlashButton_Click);

			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.Location = new System.Drawing.Point(233, 72);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(75, 25);
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "关闭";

			this.AcceptButton = this.FlashButton;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(320, 109);
			this.Controls.Add(this.StateLabel);
			this.Controls.Add(this.FlashProgressBar);
			this.Controls.Add(this.FlashButton);
			this.Controls.Add(this.CloseButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FlashPLC";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PLC写入";
			this.ResumeLayout(false);
		}

		private void FlashButton_Click(object sender, EventArgs e)
		{
			//编译不通过时GetCmdHexStr给出提示, 不写入
			if (!Project.GetCmdHexStr())
			{
				StateLabel.Text = "程序未编译通过, 未写入";
				return;
			}
			string cfg = Project.ContrustPgmPara();
			string pgm = Project.CmdHexStr;
			FlashProgressBar.Value = 0;
			// There is one step per frame, plus four for ReadyForFlash, ReadyForCfg, EndCfg and
			// EndFlash. For example, 50 parameter bytes and 150 program bytes give 1 + 3 + 4 = 8.
			FlashProgressBar.Maximum = Frames(cfg) + Frames(pgm) + 4;
			FlashButton.Enabled = false;
			StateLabel.Text = "正在写入...";
			StateLabel.Refresh();
			Cursor = Cursors.WaitCursor;
			string failed = Flash(cfg, pgm);
			Cursor = Cursors.Default;
			FlashButton.Enabled = true;
			if (failed == null)
			{
				StateLabel.Text = "写入成功!";
				return;
			}
			StateLabel.Text = failed + "失败!";
			MessageBox.Show("写入PLC失败: " + failed + "失败!");
		}

		//依次进入写入状态, 写参数块和程序, 结束写入; 返回失败的步骤, 成功时返回null
		private string Flash(string cfg, string pgm)
		{
			if (!Step(ComPort.ReadyForFlash())) return "进入写入状态";
			if (!Step(ComPort.ReadyForCfg())) return "进入写配置状态";
			if (!WriteHex(cfg, ComPort.cfgbeginaddr)) return "写入参数";
			if (!WriteHex(pgm, ComPort.pgmbeginaddr)) return "写入程序";
			if (!Step(ComPort.EndCfg(Encoding.ASCII.GetBytes(cfg)))) return "校验参数";
			if (!Step(ComPort.EndFlash())) return "结束写入";
			return null;
		}

		private static int Frames(string hex)
		{
			// Bytes per frame, rounded up: 130 hex characters are 65 bytes, so 2 frames.
			return (hex.Length / 2 + FrameBytes - 1) / FrameBytes;
		}

		private bool Step(bool ok)
		{
			if (ok)
			{
				FlashProgressBar.PerformStep();
				// The whole write runs on the UI thread, so the bar is repainted here explicitly.
				FlashProgressBar.Refresh();
			}
			return ok;
		}

		//十六进制字符串从addr起分帧写入, 每帧由CheckFlash检查PLC的应答
		private bool WriteHex(string hex, int addr)
		{
			byte[] data = Encoding.ASCII.GetBytes(hex);
			for (int pos = 0; pos < data.Length; pos += FrameBytes * 2)
			{
				// The last frame may be short: 200 characters give 64 bytes, then 36. An odd
				// trailing character is dropped.
				int nbyte = Math.Min(FrameBytes, (data.Length - pos) / 2);
				byte[] frame = new byte[nbyte * 2];
				Array.Copy(data, pos, frame, 0, nbyte * 2);
				// The address advances by bytes, not characters, so from 0x1000 the second frame
				// goes to "1040".
				ComPort.WritePgm(frame, nbyte, Encoding.ASCII.GetBytes((addr + pos / 2).ToString("X4")));
				if (!Step(ComPort.CheckFlash())) return false;
			}
			return true;
		}
	}
}
