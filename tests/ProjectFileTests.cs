using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TelmeRel.Tests
{
    /// <summary>New project, save, open and close.</summary>
    [Collection("MainForm")]
    public class ProjectFileTests
    {
        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(target, args);
        }

        /// <summary>
        /// Runs act, answering the message boxes it shows in turn; returns their texts. Any
        /// further dialog is cancelled and counted, so a wrong path fails instead of blocking.
        /// </summary>
        internal static string[] Answer(Action act, params DialogResult[] answers)
        {
            var texts = new System.Collections.Generic.List<string>();
            Form last = null;
            int ticks = 0;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // A box equal to last was already answered but is still closing, so it is not
                // counted twice.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box == null || box == last) return;
                FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                // Mono's file dialog lists its folder on a thread that fails if the dialog is gone.
                if (text == null && ++ticks < 20) return;
                ticks = 0;
                last = box;
                texts.Add(text == null ? box.Name : (string)text.GetValue(box));
                // Answers are used in the order the boxes appear; any box past the last answer
                // gets Cancel.
                box.DialogResult = texts.Count <= answers.Length ? answers[texts.Count - 1] : DialogResult.Cancel;
            };
            timer.Start();
            act();
            timer.Stop();
            return texts.ToArray();
        }

        /// <summary>A new project as File > 新建程序项目 and OK make it.</summary>
        internal static MainForm NewProject()
        {
            MainForm main = new MainForm();
            Project.ProjectForm.Apply();
            return main;
        }

        /// <summary>Clicks the cell at (col, row) of the shown ladder.</summary>
        internal static void Click(MainForm main, int col, int row)
        {
            // RC2XY turns col and row into pixels in place, and +5 lands inside the cell.
            PaintPLC.RC2XY(ref col, ref row);
            Call(main, "PaintPanel_MouseClick", main, new MouseEventArgs(MouseButtons.Left, 1, col + 5, row + 5, 0));
        }

        /// <summary>Contact (F2) and output coil (F8) on the first network, named as typed.</summary>
        internal static void ContactAndCoil(MainForm main, string contact, string coil)
        {
            Click(main, 1, 2);
            main.AddAndCell(4);
            // Check_Name sets the name directly instead of going through the name box.
            main.CurFcsCell.CellName = Project.Check_Name(main.CurFcsCell, contact);
            Click(main, 12, 2);
            Call(main, "buttonItem64_Click", main, EventArgs.Empty);
            main.CurFcsCell.CellName = Project.Check_Name(main.CurFcsCell, coil);
        }

        [Fact]
        public void NewProjectShowsEditableMainProgramAndAsksForAFile()
        {
            using (MainForm main = new MainForm())
            {
                Project.Path = "/tmp/not-a-project.plc";   // what a failed open leaves behind
                Project.ProjectForm.Apply();
                Assert.True(Project.IsProjectCreated);
                // Apply clears the path left by the failed open, so saving has to ask for a file.
                Assert.Equal("", Project.Path);
                Assert.Same(Project.PLCPgmList[0], main.CurPgm);
                ContactAndCoil(main, "X0", "Y0");
                Assert.True(Project.IsNeedSave);
            }
        }

        [Fact]
        public void SavedProjectWithSubProgramOpensAgain()
        {
            string path = Path.GetTempFileName();
            using (MainForm main = NewProject())
            {
                ContactAndCoil(main, "X0", "Y0");
                SubProgramTests.Add(main, PgmType.Sub, "P1");
                ContactAndCoil(main, "X1", "Y1");
                ((Net)main.CurNetList[0]).Comment = "start";
                Project.Set_Variable_Comments("X001", "motor");
                Project.Path = path;
                // buttonItem8 saves to Project.Path.
                Call(main, "buttonItem8_Click", main, EventArgs.Empty);
                Assert.False(Project.IsNeedSave);

                // Init_Project clears the project so the read alone rebuilds it.
                Project.Init_Project(main);
                Project.Path = path;
                // Read_Project_Info gives 0 on success and 1 on a refused file.
                Assert.Equal(0, Project.Read_Project_Info());
                PLCProgram sub = (PLCProgram)Project.PLCPgmList[1];
                Net net = (Net)sub.NetList[0];
                Assert.Equal(new[] { "主程序", "SUB:P1" }, Project.PLCPgmList.Cast<PLCProgram>().Select(p => p.PgmName));
                Assert.Equal("start", net.Comment);
                Assert.Contains(net.CellList.Cast<BaseCell>(), c => c.Type == 4 && c.CellName == "X001");
                Assert.Contains(net.CellList.Cast<BaseCell>(), c => c.Type == 12 && c.CellName == "Y001");
                Assert.Equal("motor", Project.Read_Variable_Comments("X001"));
            }
            File.Delete(path);
        }

        [Fact]
        public void FileThatIsNotAProjectIsRefused()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "not a project");
            using (new MainForm())
            {
                Project.Path = path;
                int result = 0;
                string[] messages = Answer(() => result = Project.Read_Project_Info(), DialogResult.OK);
                Assert.Equal(1, result);
                Assert.StartsWith("读入文件出错", messages.Single());
            }
            File.Delete(path);
        }

        [Fact]
        public void ProjectFileHoldingAnotherTypeIsRefused()
        {
            string path = Path.GetTempFileName();
            using (new MainForm())
            {
                Project.Path = path;
                // A Version is appended to the comments array so the saved file holds an
                // unexpected type.
                Project.VariableCommentsArray.Add(new Version(1, 0));
                Project.Save_Project_Info();
                // The extra entry is removed again after saving, leaving the shared comments array
                // as it was.
                Project.VariableCommentsArray.RemoveAt(Project.VariableCommentsArray.Count - 1);
                int result = 0;
                Assert.Single(Answer(() => result = Project.Read_Project_Info(), DialogResult.OK));
                Assert.Equal(1, result);
            }
            File.Delete(path);
        }

        [Fact]
        public void CancelAtTheSavePromptKeepsTheModifiedProject()
        {
            using (MainForm main = NewProject())
            {
                ContactAndCoil(main, "X0", "Y0");
                // Cancel at the close prompt leaves the project open.
                Answer(() => Call(main, "buttonItem7_Click", main, EventArgs.Empty), DialogResult.Cancel);
                Assert.True(Project.IsProjectCreated);

                // 新建程序项目: confirm, then Cancel at the save prompt.
                Assert.Equal(2, Answer(() => Call(main, "buttonItem4_Click", main, EventArgs.Empty), DialogResult.OK, DialogResult.Cancel).Length);
                Assert.True(Project.IsProjectCreated);
                Assert.Equal("X000", ((Net)main.CurNetList[0]).CellList.Cast<BaseCell>().First(c => c.Type == 4).CellName);

                // Yes at the save prompt, then Cancel in the file dialog of a never-saved project.
                Assert.Equal(2, Answer(() => Call(main, "buttonItem7_Click", main, EventArgs.Empty), DialogResult.Yes).Length);
                Assert.True(Project.IsProjectCreated);

                // No at the save prompt discards the changes and closes the project.
                Answer(() => Call(main, "buttonItem7_Click", main, EventArgs.Empty), DialogResult.No);
                Assert.False(Project.IsProjectCreated);
            }
        }
    }
}
