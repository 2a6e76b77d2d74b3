using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeRel
{
	/// <summary>
	/// 帮助 > 关于: the program's name and version and an OK button.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label VersionLabel;
		private System.Windows.Forms.Button OKButton;

		public AboutForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The version text is read from ProConfig.ProgramVersion once, when the form is
		/// constructed.
		/// </summary>
		private void InitializeComponent()
		{
			this.VersionLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.VersionLabel.Location = new System.Drawing.Point(12, 20);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(236, 40);
			this.VersionLabel.TabIndex = 0;
			this.VersionLabel.Text = ProConfig.ProgramVersion;
			this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(92, 72);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 25);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "确定";

			this.AcceptButton = this.OKButton;
			this.ClientSize = new System.Drawing.Size(260, 110);
			this.Controls.Add(this.VersionLabel);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "关于";
			this.ResumeLayout(false);
		}
	}
}
