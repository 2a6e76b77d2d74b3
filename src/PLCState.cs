using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeRel
{
	/// <summary>
	/// PLC > 远程操作: shows the controller's state (ComPort.ReadPLCState) and switches it with
	/// RUN (ComPort.SetPLCRUN) and STOP (ComPort.SetPLCSTOP).
	/// </summary>
	public class PLCState : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label StateLabel;
		private System.Windows.Forms.Button RunButton;
		private System.Windows.Forms.Button StopButton;
		private System.Windows.Forms.Button CloseButton;

		public PLCState()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.StateLabel = new System.Windows.Forms.Label();
			this.RunButton = new System.Windows.Forms.Button();
			this.StopButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.StateLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.StateLabel.Location = new System.Drawing.Point(12, 20);
			this.StateLabel.Name = "StateLabel";
			this.StateLabel.Size = new System.Drawing.Size(251, 25);
			this.StateLabel.Text = "PLC状态:";
			this.StateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			this.RunButton.Location = new System.Drawing.Point(20, 65);
			this.RunButton.Name = "RunButton";
			this.RunButton.Size = new System.Drawing.Size(75, 25);
			this.RunButton.TabIndex = 0;
			this.RunButton.Text = "RUN";
			this.RunButton.Click += new System.EventHandler(this.RunButton_Click);

			this.StopButton.Location = new System.Drawing.Point(100, 65);
			this.StopButton.Name = "StopButton";
			this.StopButton.Size = new System.Drawing.Size(75, 25);
			this.StopButton.TabIndex = 1;
			this.StopButton.Text = "STOP";
			this.StopButton.Click += new System.EventHandler(this.StopButton_Click);

			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.Location = new System.Drawing.Point(180, 65);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(75, 25);
			this.CloseButton.TabIndex = 2;
			this.CloseButton.Text = "关闭";

			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(275, 105);
			this.Controls.Add(this.StateLabel);
			this.Controls.Add(this.RunButton);
			this.Controls.Add(this.StopButton);
			this.Controls.Add(this.CloseButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PLCState";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "远程操作";
			this.Load += new System.EventHandler(this.PLCState_Load);
			this.ResumeLayout(false);
		}

		private void PLCState_Load(object sender, EventArgs e)
		{
			ShowState();
		}

		//读取并显示PLC的状态: ComPort.PLCState 0 RUN, 1 STOP, 2 其他
		private void ShowState()
		{
			if (!ComPort.ReadPLCState())
			{
				StateLabel.Text = "PLC状态: 未知";
				MessageBox.Show("PLC无回应!");
				return;
			}
			string[] names = { "RUN", "STOP", "其他" };
			// PLCState indexes names directly, so any value outside 0 to 2 throws
			// IndexOutOfRangeException.
			StateLabel.Text = "PLC状态: " + names[ComPort.PLCState];
		}

		private void RunButton_Click(object sender, EventArgs e)
		{
			if (!ComPort.SetPLCRUN())
			{
				MessageBox.Show("PLC无回应, RUN失败!");
				return;
			}
			// The state is read back after the command, so the label shows what the controller
			// reports rather than what was requested.
			ShowState();
		}

		private void StopButton_Click(object sender, EventArgs e)
		{
			if (!ComPort.SetPLCSTOP())
			{
				MessageBox.Show("PLC无回应, STOP失败!");
				return;
			}
			ShowState();
		}
	}
}
