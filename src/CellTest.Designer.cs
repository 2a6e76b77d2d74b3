namespace TelmeRel
{
    partial class CellTest
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.强制On按钮 = new System.Windows.Forms.Button();
            this.强制Off按钮 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.位元件名 = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.位数 = new System.Windows.Forms.ComboBox();
            this.设置按钮 = new System.Windows.Forms.Button();
            this.进制 = new System.Windows.Forms.ComboBox();
            this.字元件名 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.设置值 = new System.Windows.Forms.TextBox();
            this.关闭按钮 = new System.Windows.Forms.Button();
            this.不显示执行结果按钮 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.清除结果按钮 = new System.Windows.Forms.Button();
            this.执行结果ListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // 强制On按钮
            // 
            this.强制On按钮.Location = new System.Drawing.Point(37, 68);
            this.强制On按钮.Name = "强制On按钮";
            this.强制On按钮.Size = new System.Drawing.Size(65, 23);
            this.强制On按钮.TabIndex = 1;
            this.强制On按钮.Text = "强制ON";
            this.强制On按钮.UseVisualStyleBackColor = true;
            this.强制On按钮.Click += new System.EventHandler(this.强制On按钮_Click);
            // 
            // 强制Off按钮
            // 
            this.强制Off按钮.Location = new System.Drawing.Point(134, 68);
            this.强制Off按钮.Name = "强制Off按钮";
            this.强制Off按钮.Size = new System.Drawing.Size(65, 23);
            this.强制Off按钮.TabIndex = 1;
            this.强制Off按钮.Text = "强制OFF";
            this.强制Off按钮.UseVisualStyleBackColor = true;
            this.强制Off按钮.Click += new System.EventHandler(this.强制Off按钮_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.位元件名);
            this.groupBox1.Controls.Add(this.强制Off按钮);
            this.groupBox1.Controls.Add(this.强制On按钮);
            this.groupBox1.Location = new System.Drawing.Point(13, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(237, 112);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "位软元件";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "元件名";
            // 
            // 位元件名
            // 
            this.位元件名.FormattingEnabled = true;
            this.位元件名.Location = new System.Drawing.Point(65, 28);
            this.位元件名.Name = "位元件名";
            this.位元件名.Size = new System.Drawing.Size(147, 20);
            this.位元件名.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.位数);
            this.groupBox2.Controls.Add(this.设置按钮);
            this.groupBox2.Controls.Add(this.进制);
            this.groupBox2.Controls.Add(this.字元件名);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.设置值);
            this.groupBox2.Location = new System.Drawing.Point(13, 144);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(371, 99);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "字软元件";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "元件名";
            // 
            // 位数
            // 
            this.位数.FormattingEnabled = true;
            this.位数.Items.AddRange(new object[] {
            "16位整数",
            "32位整数"});
            this.位数.Location = new System.Drawing.Point(270, 63);
            this.位数.Name = "位数";
            this.位数.Size = new System.Drawing.Size(79, 20);
            this.位数.TabIndex = 2;
            // 
            // 设置按钮
            // 
            this.设置按钮.Location = new System.Drawing.Point(269, 25);
            this.设置按钮.Name = "设置按钮";
            this.设置按钮.Size = new System.Drawing.Size(79, 23);
            this.设置按钮.TabIndex = 1;
            this.设置按钮.Text = "设置";
            this.设置按钮.UseVisualStyleBackColor = true;
            this.设置按钮.Click += new System.EventHandler(this.设置按钮_Click);
            // 
            // 进制
            // 
            this.进制.FormattingEnabled = true;
            this.进制.Items.AddRange(new object[] {
            "10进制",
            "16进制"});
            this.进制.Location = new System.Drawing.Point(178, 63);
            this.进制.Name = "进制";
            this.进制.Size = new System.Drawing.Size(73, 20);
            this.进制.TabIndex = 2;
            // 
            // 字元件名
            // 
            this.字元件名.FormattingEnabled = true;
            this.字元件名.Location = new System.Drawing.Point(65, 28);
            this.字元件名.Name = "字元件名";
            this.字元件名.Size = new System.Drawing.Size(189, 20);
            this.字元件名.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "设置值";
            // 
            // 设置值
            // 
            this.设置值.Location = new System.Drawing.Point(65, 63);
            this.设置值.Name = "设置值";
            this.设置值.Size = new System.Drawing.Size(99, 21);
            this.设置值.TabIndex = 3;
            // 
            // 关闭按钮
            // 
            this.关闭按钮.Location = new System.Drawing.Point(271, 31);
            this.关闭按钮.Name = "关闭按钮";
            this.关闭按钮.Size = new System.Drawing.Size(97, 28);
            this.关闭按钮.TabIndex = 1;
            this.关闭按钮.Text = "关闭";
            this.关闭按钮.UseVisualStyleBackColor = true;
            this.关闭按钮.Click += new System.EventHandler(this.button3_Click);
            // 
            // 不显示执行结果按钮
            // 
            this.不显示执行结果按钮.Location = new System.Drawing.Point(271, 86);
            this.不显示执行结果按钮.Name = "不显示执行结果按钮";
            this.不显示执行结果按钮.Size = new System.Drawing.Size(97, 28);
            this.不显示执行结果按钮.TabIndex = 1;
            this.不显示执行结果按钮.Text = "不执行显示结果";
            this.不显示执行结果按钮.UseVisualStyleBackColor = true;
            this.不显示执行结果按钮.Click += new System.EventHandler(this.不显示执行结果按钮_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.清除结果按钮);
            this.groupBox3.Controls.Add(this.执行结果ListView);
            this.groupBox3.Location = new System.Drawing.Point(16, 262);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(368, 176);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "执行结果";
            // 
            // 清除结果按钮
            // 
            this.清除结果按钮.Location = new System.Drawing.Point(264, 136);
            this.清除结果按钮.Name = "清除结果按钮";
            this.清除结果按钮.Size = new System.Drawing.Size(83, 28);
            this.清除结果按钮.TabIndex = 1;
            this.清除结果按钮.Text = "清除结果";
            this.清除结果按钮.UseVisualStyleBackColor = true;
            this.清除结果按钮.Click += new System.EventHandler(this.清除结果按钮_Click);
            // 
            // 执行结果ListView
            // 
            this.执行结果ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.执行结果ListView.Location = new System.Drawing.Point(16, 23);
            this.执行结果ListView.Name = "执行结果ListView";
            this.执行结果ListView.Size = new System.Drawing.Size(330, 107);
            this.执行结果ListView.TabIndex = 5;
            this.执行结果ListView.UseCompatibleStateImageBehavior = false;
            this.执行结果ListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "软元件名";
            this.columnHeader1.Width = 104;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "操作";
            this.columnHeader2.Width = 112;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "结果";
            this.columnHeader3.Width = 110;
            // 
            // CellTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(397, 450);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.不显示执行结果按钮);
            this.Controls.Add(this.关闭按钮);
            this.Name = "CellTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "软元件测试";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button 强制On按钮;
        private System.Windows.Forms.Button 强制Off按钮;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox 位元件名;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox 字元件名;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox 设置值;
        private System.Windows.Forms.ComboBox 位数;
        private System.Windows.Forms.Button 设置按钮;
        private System.Windows.Forms.ComboBox 进制;
        private System.Windows.Forms.Button 关闭按钮;
        private System.Windows.Forms.Button 不显示执行结果按钮;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button 清除结果按钮;
        private System.Windows.Forms.ListView 执行结果ListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
    }
}
