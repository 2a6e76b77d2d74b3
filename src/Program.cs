/*
 * Runs the main window; any exception escaping the message loop is shown in a message box.
 */
using System;
using System.Windows.Forms;

namespace TelmeRel
{
	static class Program
	{
		///   The main entry point for the application.
		[STAThread]
		static void Main()
		{
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new MainForm());
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
	}
}
