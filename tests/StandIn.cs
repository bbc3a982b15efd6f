using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Calvelin.Scaner.SS.Tests
{
	/// <summary>
	/// Runs the scanner's stand-in of stubs/ on a temporary path.
	/// </summary>
	sealed class StandIn : IDisposable
	{
		public readonly string PortName = Path.Combine(Path.GetTempPath(), "scanner-" + Guid.NewGuid().ToString("N"));
		readonly Process process;

		public StandIn(string model = "SR30C")
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "stubs", "scanner.py")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			process = Process.Start(new ProcessStartInfo("python3",
				Path.Combine(dir, "stubs", "scanner.py") + " " + PortName + " " + model) { UseShellExecute = false });
			for (int i = 0; i < 100 && !File.Exists(PortName); i++)
				Thread.Sleep(50);
		}

		public void Dispose()
		{
			process.Kill();
			process.WaitForExit();
			File.Delete(PortName);
		}

		/// <summary>
		/// Runs a form's work as its own worker would, and returns the work's result.
		/// </summary>
		public static DoWorkEventArgs Run(ProgressBox form, BackgroundWorker worker = null)
		{
			DoWorkEventArgs e = new DoWorkEventArgs(null);
			form.AsynchronizeMain(worker ?? Worker(), e);
			return e;
		}
		public static BackgroundWorker Worker()
		{
			return new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
		}
	}
}
