using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace TelmeRel
{
	/// <summary>
	/// PLC > PLC联机: lists the serial ports; 连接 opens the chosen one as ComPort.Com and checks
	/// that the controller answers (ComPort.TestComPort). A port that does not open or a
	/// controller that does not answer leaves no open port, so the other PLC jobs still refuse.
	/// </summary>
	public class PLCConnect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label PortLabel;
		private System.Windows.Forms.ComboBox PortComboBox;
		private System.Windows.Forms.Label StateLabel;
		private System.Windows.Forms.Button ConnectButton;
		private System.Windows.Forms.Button CloseButton;

		public PLCConnect()
		{
			InitializeComponent();
			PortComboBox.Items.AddRange(SerialPort.GetPortNames());
			// Reopening the dialog shows the port already in use, instead of the first port.
			if (ComPort.Com != null && ComPort.Com.IsOpen)
			{
				PortComboBox.SelectedItem = ComPort.Com.PortName;
				StateLabel.Text = ComPort.Com.PortName + " 已连接";
			}
			else if (PortComboBox.Items.Count > 0) PortComboBox.SelectedIndex = 0;
		}

		private void InitializeComponent()
		{
			this.PortLabel = new System.Windows.Forms.Label();
			this.PortComboBox = new System.Windows.Forms.ComboBox();
			this.StateLabel = new System.Windows.Forms.Label();
			this.ConnectButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.PortLabel.Location = new System.Drawing.Point(12, 18);
			this.PortLabel.Name = "PortLabel";
			this.PortLabel.Size = new System.Drawing.Size(50, 20);
			this.PortLabel.Text = "串口";

			this.PortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PortComboBox.Location = new System.Drawing.Point(65, 15);
			this.PortComboBox.Name = "PortComboBox";
			this.PortComboBox.Size = new System.Drawing.Size(200, 21);
			this.PortComboBox.TabIndex = 0;

			this.StateLabel.Location = new System.Drawing.Point(12, 50);
			this.StateLabel.Name = "StateLabel";
			this.StateLabel.Size = new System.Drawing.Size(253, 20);
			this.StateLabel.Text = "未连接";

			this.ConnectButton.Location = new System.Drawing.Point(105, 80);
			this.ConnectButton.Name = "ConnectButton";
			this.ConnectButton.Size = new System.Drawing.Size(75, 25);
			this.ConnectButton.TabIndex = 1;
			this.ConnectButton.Text = "连接";
			this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);

			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.Location = new System.Drawing.Point(190, 80);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(75, 25);
			this.CloseButton.TabIndex = 2;
			this.CloseButton.Text = "关闭";

			this.AcceptButton = this.ConnectButton;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(280, 117);
			this.Controls.Add(this.PortLabel);
			this.Controls.Add(this.PortComboBox);
			this.Controls.Add(this.StateLabel);
			this.Controls.Add(this.ConnectButton);
			this.Controls.Add(this.CloseButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PLCConnect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PLC联机";
			this.ResumeLayout(false);
		}

		private void ConnectButton_Click(object sender, EventArgs e)
		{
			// Nothing is selected when no serial ports were found.
			if (PortComboBox.SelectedItem == null)
			{
				MessageBox.Show("请选择串口!");
				return;
			}
			//先关闭已打开的串口
			if (ComPort.Com != null && ComPort.Com.IsOpen) ComPort.CloseCom();
			ComPort.Com = new SerialPort((string)PortComboBox.SelectedItem, 19200, Parity.Even, 7, StopBits.One);
			//打开失败时OpenCom把Com换成一个未打开的默认串口
			if (!ComPort.OpenCom())
			{
				StateLabel.Text = "未连接";
				MessageBox.Show("串口打开失败!");
				return;
			}
			// The receive handler is attached only once the port has opened.
			ComPort.AttachComRec();
			StateLabel.Text = "正在连接PLC...";
			StateLabel.Refresh();
			Cursor = Cursors.WaitCursor;
			//PLC无回应时约需4秒
			int result = ComPort.TestComPort();
			Cursor = Cursors.Default;
			if (result == 0)
			{
				StateLabel.Text = ComPort.Com.PortName + " 已连接";
				return;
			}
			// The port is closed again so that one with no controller answering is not left open.
			ComPort.CloseCom();
			StateLabel.Text = "未连接";
			MessageBox.Show("PLC无回应, 连接失败!");
		}
	}
}
