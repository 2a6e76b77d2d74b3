using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TelmeRel.Tests
{
    /// <summary>帮助 > 关于: buttonItem35_Click shows AboutForm modally.</summary>
    public class AboutFormTests
    {
        [Fact]
        public void AboutShowsProgramVersion()
        {
            using (MainForm main = new MainForm())
            {
                string shown = null;
                EventHandler readAndClose = (s, e) =>
                {
                    AboutForm about = Application.OpenForms.OfType<AboutForm>().FirstOrDefault();
                    // Idle fires again until the dialog has gone; this check keeps the first
                    // reading and a single Close.
                    if (about == null || shown != null) return;
                    shown = about.Controls["VersionLabel"].Text;
                    about.Close();
                };
                // buttonItem35_Click does not return until the dialog closes, but Application.Idle
                // still fires inside its modal loop, so the handler reads the label and closes the
                // form from there.
                Application.Idle += readAndClose;
                typeof(MainForm).GetMethod("buttonItem35_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(main, new object[] { null, EventArgs.Empty });
                Application.Idle -= readAndClose;
                Assert.Equal(ProConfig.ProgramVersion, shown);
            }
        }
    }
}
