using System.Windows.Forms;
using TelmeRel.Tool;
using Xunit;

namespace TelmeRel.Tests
{
    /// <summary>工具 > 批量注释: the CommentForm that buttonItem32_Click shows.</summary>
    public class CommentFormTests
    {
        [Fact]
        public void CommentEditedInFormIsKeptForDeviceInSecondRange()
        {
            using (MainForm main = new MainForm())
            {
                Project.ProjectForm.Apply();
                CommentForm form = new CommentForm();
                ComboBox types = (ComboBox)form.Controls["TypeComboBox"];
                DataGridView grid = (DataGridView)form.Controls["CommentGrid"];
                types.SelectedItem = "C_32Bit";
                // Row 10 holds C210, so the edit below lands on a device of the second range.
                Assert.Equal("C210", grid.Rows[10].Cells[0].Value);

                grid.Rows[10].Cells[1].Value = "计数";

                Assert.Equal("计数", Project.Read_Variable_Comments("C210"));
                // C010 has the same row offset in the first range; it staying empty shows the
                // comment is stored under the full device name, not under the row.
                Assert.Equal("", Project.Read_Variable_Comments("C010"));
                Assert.True(Project.IsNeedSave);
                form.Dispose();
            }
        }
    }
}
