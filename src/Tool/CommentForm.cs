using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeRel.Tool
{
	/// <summary>
	/// 工具 > 批量注释: 选择软元件类型，列出该类型的全部软元件及其注释，在表格中直接修改注释。
	/// </summary>
	public class CommentForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label TypeLabel;
		private System.Windows.Forms.ComboBox TypeComboBox;
		private System.Windows.Forms.DataGridView CommentGrid;
		private System.Windows.Forms.DataGridViewTextBoxColumn NameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn CommentColumn;
		private System.Windows.Forms.Button OKButton;

		public CommentForm()
		{
			InitializeComponent();

			// 软元件类型取自 Project.VariableConfigArray，顺序相同
			foreach (VariableConfig vc in Project.VariableConfigArray)
				TypeComboBox.Items.Add(vc.Name);
			// Setting the index raises SelectedIndexChanged, which fills the grid. With no types
			// the index stays -1 and the handler never runs.
			if (TypeComboBox.Items.Count > 0) TypeComboBox.SelectedIndex = 0;
		}

		private void InitializeComponent()
		{
			this.TypeLabel = new System.Windows.Forms.Label();
			this.TypeComboBox = new System.Windows.Forms.ComboBox();
			this.CommentGrid = new System.Windows.Forms.DataGridView();
			this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CommentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.TypeLabel.Location = new System.Drawing.Point(12, 15);
			this.TypeLabel.Name = "TypeLabel";
			this.TypeLabel.Size = new System.Drawing.Size(70, 20);
			this.TypeLabel.Text = "软元件类型";

			this.TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TypeComboBox.Location = new System.Drawing.Point(85, 12);
			this.TypeComboBox.Name = "TypeComboBox";
			this.TypeComboBox.Size = new System.Drawing.Size(120, 20);
			this.TypeComboBox.TabIndex = 0;
			this.TypeComboBox.SelectedIndexChanged += new System.EventHandler(this.TypeComboBox_SelectedIndexChanged);

			this.NameColumn.HeaderText = "软元件";
			this.NameColumn.Name = "NameColumn";
			this.NameColumn.ReadOnly = true;
			this.NameColumn.Width = 80;

			this.CommentColumn.HeaderText = "注释";
			this.CommentColumn.Name = "CommentColumn";
			this.CommentColumn.Width = 240;

			this.CommentGrid.AllowUserToAddRows = false;
			this.CommentGrid.AllowUserToDeleteRows = false;
			this.CommentGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
																							  this.NameColumn,
																							  this.CommentColumn});
			this.CommentGrid.Location = new System.Drawing.Point(12, 42);
			this.CommentGrid.Name = "CommentGrid";
			this.CommentGrid.RowHeadersVisible = false;
			this.CommentGrid.Size = new System.Drawing.Size(340, 360);
			this.CommentGrid.TabIndex = 1;
			this.CommentGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.CommentGrid_CellValueChanged);

			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(277, 412);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 25);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "确定";

			this.ClientSize = new System.Drawing.Size(364, 449);
			this.Controls.Add(this.TypeLabel);
			this.Controls.Add(this.TypeComboBox);
			this.Controls.Add(this.CommentGrid);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommentForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "批量注释";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 列出所选类型的全部软元件。名称与 Project.Check_Name 给出的相同（类型首字母加至少三位编号），
		/// X、Y 为八进制编号，跳过含 8、9 的编号。
		/// </summary>
		private void TypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			VariableConfig vc = (VariableConfig)Project.VariableConfigArray[TypeComboBox.SelectedIndex];
			char label = vc.Name[0];
			CommentGrid.Rows.Clear();
			// 先建好全部行再一次加入：D 有 8256 个，逐行 Rows.Add 在 Mono 下要几十秒
			ArrayList rows = new ArrayList();
			for (int i = vc.Start; i <= vc.End; i++)
			{
				// "d3" pads to at least three digits, so 7 gives "007" and 1234 stays "1234". For
				// X and Y, skipping digits 8 and 9 makes 010 follow 007.
				string num = i.ToString("d3");
				if ((label == 'X' || label == 'Y') && (num.IndexOf('8') >= 0 || num.IndexOf('9') >= 0))
					continue;
				string name = label + num;
				DataGridViewRow row = new DataGridViewRow();
				// The values follow the column order: name first, then comment.
				row.CreateCells(CommentGrid, name, Project.Read_Variable_Comments(name));
				rows.Add(row);
			}
			CommentGrid.Rows.AddRange((DataGridViewRow[])rows.ToArray(typeof(DataGridViewRow)));
		}

		/// <summary>
		/// 注释改动后立即存入工程（Project.Set_Variable_Comments），并标记工程需要保存。
		/// </summary>
		private void CommentGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// A negative RowIndex is the header row, and only the comment column is editable.
			if (e.RowIndex < 0 || e.ColumnIndex != CommentColumn.Index) return;
			string name = (string)CommentGrid.Rows[e.RowIndex].Cells[NameColumn.Index].Value;
			object value = CommentGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			// An emptied cell is stored as "".
			string comment = value == null ? "" : value.ToString();
			// An unchanged value is not written back and does not mark the project as needing a
			// save.
			if (comment == Project.Read_Variable_Comments(name)) return;
			Project.Set_Variable_Comments(name, comment);
			Project.IsNeedSave = true;
		}
	}
}
