using System;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
	static class Program
	{
		/// <summary>
		/// The program's start: an empty database in the main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Database.Clear();
				Application.Run(new MainForm());
			}
			catch (Exception e)
			{
				SentinelMessage.Show(SntlMsgId.FailureExecSS, e.Message);
			}
		}
	}
}
