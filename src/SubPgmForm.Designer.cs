namespace TelmeRel
{
    partial class SubPgmForm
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
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.InputTips = new System.Windows.Forms.Label();
            this.PgmName = new System.Windows.Forms.TextBox();
            this.I_tips_image = new System.Windows.Forms.PictureBox();
            this.P_tips_image = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.I_tips_image)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.P_tips_image)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(121, 253);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(253, 253);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 0;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // InputTips
            // 
            this.InputTips.AutoSize = true;
            this.InputTips.Location = new System.Drawing.Point(119, 44);
            this.InputTips.Name = "InputTips";
            this.InputTips.Size = new System.Drawing.Size(77, 12);
            this.InputTips.TabIndex = 1;
            this.InputTips.Text = "程序入口标号";
            // 
            // PgmName
            // 
            this.PgmName.Location = new System.Drawing.Point(226, 41);
            this.PgmName.Name = "PgmName";
            this.PgmName.Size = new System.Drawing.Size(85, 21);
            this.PgmName.TabIndex = 2;
            // 
            // I_tips_image
            // 
            this.I_tips_image.Image = global::TelmeRel.Properties.Resources.I_tips;
            this.I_tips_image.Location = new System.Drawing.Point(48, 77);
            this.I_tips_image.Name = "I_tips_image";
            this.I_tips_image.Size = new System.Drawing.Size(368, 157);
            this.I_tips_image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.I_tips_image.TabIndex = 3;
            this.I_tips_image.TabStop = false;
            // 
            // P_tips_image
            // 
            this.P_tips_image.Image = global::TelmeRel.Properties.Resources.P_tips;
            this.P_tips_image.Location = new System.Drawing.Point(85, 70);
            this.P_tips_image.Name = "P_tips_image";
            this.P_tips_image.Size = new System.Drawing.Size(282, 163);
            this.P_tips_image.TabIndex = 4;
            this.P_tips_image.TabStop = false;
            // 
            // SubPgmForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 305);
            this.Controls.Add(this.P_tips_image);
            this.Controls.Add(this.I_tips_image);
            this.Controls.Add(this.PgmName);
            this.Controls.Add(this.InputTips);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "SubPgmForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "添加程序";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.I_tips_image)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.P_tips_image)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label InputTips;
        private System.Windows.Forms.TextBox PgmName;
        private System.Windows.Forms.PictureBox I_tips_image;
        private System.Windows.Forms.PictureBox P_tips_image;
    }
}
