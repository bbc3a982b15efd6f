/*
 * Holds the program's whole set of scanner settings as a fixed list of root nodes and drives every
 * bulk operation over them. Clear builds fresh roots with no parent. Load, Save and the two
 * scanner transfers walk RootNodes in array order, so that order sets both the file layout and the
 * progress stage numbers. Load and ReadFromTarget call Clear first, so no earlier data survives
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Calvelin.Scaner.SS
{
	public static class Database
	{
		/// <summary>
		/// Set by Clear; this is the order in which every operation below visits the roots.
		/// </summary>
		public static ParamDb_Node[] RootNodes;
		//================================
		public static ChannelDb ChannelDatabase;            // Chapter 4 & Chapter 5
		public static DbGlobalOption GlobalOption;          // Chapter 7-1
		public static DbServiceSearch ServiceSearch;        // Chapter 7-5
		public static BC125AT_SS.DbCustomSearch CustomSearch;          // Chapter 8
		public static DbCloseCall CloseCall;                // Chapter 9
		public static DbSearchOption GeneralSearch;         // Chapter 11
		public static DbSearchLockoutList SearchLockouts;   // Chapter 11
		//---------------------------------------------------------------
		public static void Clear()
		{
			ChannelDatabase = new ChannelDb();
			GlobalOption = new DbGlobalOption(null);
			ServiceSearch = new DbServiceSearch(null);
			CustomSearch = new BC125AT_SS.DbCustomSearch(null);
			CloseCall = new DbCloseCall(null);
			GeneralSearch = new DbSearchOption(null);
			SearchLockouts = new DbSearchLockoutList(null);

			// ChannelDatabase comes last here although it is declared first. The transfer stages
			// follow this order, and the progress form's per-stage shares are sized to match it.
			RootNodes = new ParamDb_Node[] {
					GlobalOption ,
					ServiceSearch,
					CustomSearch,
					CloseCall,
					GeneralSearch,
					SearchLockouts,
					ChannelDatabase
				};
		}
		//---------------------------------------------------------------
		public static void Load(string FileName)
		{
			Clear();
			StreamReader hFile = null;
			try
			{
				hFile = new StreamReader(FileName);
				List<List<string>> FileItemTags = new List<List<string>>();
				foreach (ParamDb_Node node in RootNodes)
					FileItemTags.Add(node.GetFileItemTags());

				string fileLine;
				while ((fileLine = hFile.ReadLine()) != null)   // Read a line from the file
				{
					string[] Parameter = fileLine.Split('\t');
					for (int i = 0; i < FileItemTags.Count; i++)             // for each instance of parameter managers
					{
						List<string> ItemTag = FileItemTags[i];
						if (ItemTag != null)
						{
							// A line goes to every root whose tag list holds its first field, not
							// just the first match. Roots that return null tags are skipped, and
							// lines with unknown tags are ignored.
							if (ItemTag.IndexOf(Parameter[0]) >= 0)   // confirm the word is my parameter
								RootNodes[i].ReadFile(Parameter[0], Parameter);
						}
					}
				}

				return;
			}
			catch (Exception e)
			{
				// Any failure, including a missing file, comes out as an ApplicationException that
				// carries only the original message.
				throw new ApplicationException(e.Message);
			}
			finally
			{
				if (hFile != null)
					hFile.Close();
			}
		}
		//---------------------------------------------------------------
		public static void Save(string FileName)
		{
			StreamWriter hFile = null;
			try
			{
				hFile = new StreamWriter(FileName, false);

				foreach (ParamDb_Node node in RootNodes)
				{
					node.WriteFile(hFile);
					node.Modified = false;
				}
				return;
			}
			catch (Exception e)
			{
				throw new ApplicationException(e.Message);
			}
			finally
			{
				if (hFile != null)
					hFile.Close();
			}
		}

		//---------------------------------------------------------------
		public static void WriteToTarget(BackgroundWorker Worker, DoWorkEventArgs Event, Remote rmt)
		{
			int stage = 1;
			// Stage 1 covers the clear command, the seven roots take stages 2 to 8, and the
			// closing report is stage 9, matching the ten write-mode entries.
			Worker.ReportProgress(0, new Report(stage++));
			rmt.Command("CLR", true, false, 30000);           // CLR

			foreach (ParamDb_Node node in RootNodes)
			{
				// Cancellation is checked only between roots, so a root already being written
				// always finishes. On cancel, no final stage is reported.
				if (Worker.CancellationPending)
				{
					Event.Cancel = true;
					return;
				}
				Worker.ReportProgress(0, new Report(stage++));
				node.WriteToTarget(Worker, Event, rmt);
			}

			Worker.ReportProgress(0, new Report(stage));
			return;
		}
		//---------------------------------------------------------------
		public static void ReadFromTarget(BackgroundWorker Worker, DoWorkEventArgs Event, Remote rmt)
		{
			// There is no clear stage here, so the roots take stages 1 to 7 and the closing report
			// is stage 8, the last of the nine read-mode entries.
			int stage = 1;

			Clear();
			foreach (ParamDb_Node node in RootNodes)
			{
				if (Worker.CancellationPending)
				{
					Event.Cancel = true;
					return;
				}
				Worker.ReportProgress(0, new Report(stage++));
				node.ReadFromTarget(Worker, Event, rmt);
			}

			Worker.ReportProgress(0, new Report(stage));
			return;
		}
		//---------------------------------------------------------------
		public static bool IsModified()
		{
			foreach (ParamDb_Node node in RootNodes)
			{
				if (node.Modified == true)
					return true;
			}
			return false;
		}
		public static void ClearModified()
		{
			foreach (ParamDb_Node node in RootNodes)
				node.Modified = false;
		}
		public static void SetModified()
		{
			foreach (ParamDb_Node node in RootNodes)
				node.Modified = true;
		}
	}
}
