using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace TelmeRel.Tests
{
    /// <summary>The forms' private handlers, invoked as their buttons do, and a PLC test project.</summary>
    static class PlcForms
    {
        public static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, System.EventArgs.Empty });
        }

        public static string Text(Form form, string control)
        {
            return ((Control)form.GetType().GetField(control, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Text;
        }

        /// <summary>A new project whose main program and sub-program P1 (with its page) hold these listings.</summary>
        public static MainForm Project2(string main, string sub)
        {
            MainForm form = new MainForm();
            Project.ProjectForm.Apply();
            ((PLCProgram)Project.PLCPgmList[0]).NetList = Nets(main);
            PLCProgram p1 = new PLCProgram("SUB:P1", "P1");
            p1.Type = PgmType.Sub;
            p1.NetList = Nets(sub);
            Project.PLCPgmList.Add(p1);
            form.CreateWindow(1);
            return form;
        }

        static ArrayList Nets(string listing)
        {
            ArrayList nets = new ArrayList();
            Cmdlst2FD.BeginConvert();
            Cmdlst2FD.DoConvert(listing);
            Cmdlst2FD.EndConvert(nets);
            AOV.ResetNetList(nets);
            return nets;
        }
    }
}
