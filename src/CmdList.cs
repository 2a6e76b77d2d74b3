/*
 * Shows a string in a read-only text box that fills the window; the string constructor sets the
 * text, the parameterless one leaves it empty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelmeRel
{
	public class CmdList : System.Windows.Forms.Form
	{

		private System.Windows.Forms.RichTextBox richTextBox1;

		public CmdList()
		{
			InitializeComponent();
		}
		public CmdList(string cmd)
		{
			InitializeComponent();
			this.richTextBox1.Text = cmd;
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CmdList));
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
		
			this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBox1.Location = new System.Drawing.Point(0, 0);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.Size = new System.Drawing.Size(211, 344);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "";
			this.ClientSize = new System.Drawing.Size(211, 344);
			this.Controls.Add(this.richTextBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CmdList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "代码查看";
			this.Load += new System.EventHandler(this.CmdList_Load);
			this.ResumeLayout(false);

		}
		private void CmdList_Load(object sender, System.EventArgs e)
		{

		}
	}
}
