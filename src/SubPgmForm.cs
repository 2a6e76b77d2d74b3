/*
 * Dialog that takes a subprogram (P) or interrupt (I) label and checks its format. It then either
 * adds a new program to Project.PLCPgmList, with its own editor tab and tree entry, or renames the
 * program selected in the main form's tree. The label is stored with a SUB: or INT: prefix, and
 * the duplicate check compares that prefixed name. Every format or duplicate rejection leaves the
 * dialog open for another try.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace TelmeRel
{
    public partial class SubPgmForm : Form
    {
        /// <summary>
        /// FunType values: 0 adds a new program, 1 renames the selected one.
        /// </summary>
        const int FunTypeAdd = 0;
        const int FunTypeRename = 1;
        private PgmType Pgm_Type;
        private int FunType;
        private MainForm mainform;

        public SubPgmForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the hint picture that matches the program type and prefills the label box with
        /// pgmname.
        /// </summary>
        public SubPgmForm(MainForm main_form, PgmType pgmtype , string pgmname, int funtype)
        {
            InitializeComponent();
            mainform = main_form;
            Pgm_Type = pgmtype;
            FunType = funtype;
            if (Pgm_Type == PgmType.Sub)
            {
                P_tips_image.Visible = true;
                I_tips_image.Visible = false;
            }
            else if (Pgm_Type == PgmType.Int)
            {
                P_tips_image.Visible = false;
                I_tips_image.Visible = true;
            }
            PgmName.Text = pgmname;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (Pgm_Type == PgmType.Sub)
            {
                // A sub label is P or p followed by a number with no leading zero. Together with
                // the check below, only P1 to P127 pass, so P0 and P128 are refused.
                Regex R = new Regex("^[pP][1-9]\\d*$");
                if (!R.IsMatch(this.PgmName.Text.Trim()))
                {
                    MessageBox.Show("标号格式不正确，请重新输入");
                    return;
                }
                // The regex guarantees at least one digit after the prefix, so Substring(1) fails to
                // parse only when the digits overflow int, which is out of range as well.
                int num;
                if (!int.TryParse(this.PgmName.Text.Trim().Substring(1), out num) || num > 127)
                {
                    MessageBox.Show("标号超出范围，请重新输入");
                    return;
                }
            }

            if (Pgm_Type == PgmType.Int)
            {
                // An interrupt label must match one of three shapes. The first is I, then 0 to 5,
                // then 0, then 0 or 1 (I001, I501). The second is I6xx to I8xx with a nonzero
                // middle digit (I610, I899). The third is I010 to I060 in steps of ten.
                Regex R1 = new Regex("^[Ii][0-5]0[01]$");
                Regex R2 = new Regex("^[Ii][6-8][1-9][0-9]$");
                Regex R3 = new Regex("^[Ii]0[1-6]0$");
                if (!R1.IsMatch(this.PgmName.Text.Trim()) && !R2.IsMatch(this.PgmName.Text.Trim()) && !R3.IsMatch(this.PgmName.Text.Trim()))
                {
                    MessageBox.Show("标号输入错误，请重新输入");
                    return;
                }
            }

            string pgmname = null;
            if (Pgm_Type == PgmType.Sub)
                pgmname = "SUB:" + PgmName.Text.Trim().ToUpper();
            else if (Pgm_Type == PgmType.Int)
                pgmname = "INT:" + PgmName.Text.Trim().ToUpper();
            //检查程序是否重名
            int flag = 0;
            // Compares the exact prefixed, upper-cased name. Renaming a program to its current
            // label is therefore also refused as a duplicate.
            foreach (object obj in Project.PLCPgmList)
            {
                PLCProgram tmp = (PLCProgram)obj;
                if (tmp.PgmName == pgmname)
                {
                    flag = 1;
                    break;
                }
            }
            if (flag == 1)
            {
                MessageBox.Show("程序重名！ 请重新修改");
            }
            else
            {
                if (FunType == FunTypeAdd)
                {
                    //添加程序清单
                    PLCProgram tmp2 = new PLCProgram(pgmname, PgmName.Text.Trim().ToUpper());
                    tmp2.Type = Pgm_Type;
                    // The new program sits at index Count - 1, and the code relies on its editor
                    // tab having that same index in TabsContainer to show and select it.
                    Project.PLCPgmList.Add(tmp2);

                    //添加对应的窗口
                    mainform.CreateWindow(Project.PLCPgmList.Count - 1);

                    //显示添加的窗口
                    mainform.TabsContainer.Visible = true;
                    mainform.TabsContainer.Items[Project.PLCPgmList.Count - 1].Visible = true;
                    mainform.TabsContainer.SelectedDockTab = Project.PLCPgmList.Count - 1;

                    //添加到树形列表
                    mainform.Update_Sub_Program_Tree();

                    //设置修改标志位
                    Project.IsNeedSave = true;
                }
                else if (FunType == FunTypeRename)
                {
                    //修改程序清单
                    for (int i = 1; i < Project.PLCPgmList.Count; i++)
                    {
                        // The loop starts at 1, so list entry 0 is never renamed. The target is
                        // the entry whose name equals the selected tree node's text, and the tab
                        // with the same index is relabelled.
                        PLCProgram tmp = (PLCProgram)Project.PLCPgmList[i];
                        if (tmp.PgmName == mainform.ManagerTreeView.SelectedNode.Text)
                        {
                            tmp.PgmName = pgmname;
                            tmp.PgmComment = PgmName.Text.Trim().ToUpper();
                            mainform.ManagerTreeView.SelectedNode.Text = pgmname;
                            mainform.TabsContainer.Items[i].Name = pgmname;
                            mainform.TabsContainer.Items[i].Text = pgmname;
                            break;
                        }
                    }
                }

                this.Close();
            }
        }
    }
}
