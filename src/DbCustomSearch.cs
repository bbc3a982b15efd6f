/*
 * Holds ten custom search ranges under one root node and passes file lines and scanner transfers
 * on to them. The constructor numbers the ranges 1 to 10 and names them "Custom 1" to "Custom 10".
 * ReadFile sends a "Custom" line to the range whose number is in its second field, while WriteFile
 * and the target methods visit the ranges in list order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Calvelin.Scaner.SS;

namespace BC125AT_SS
{
	/// <summary>
	/// Custom search model: ten search ranges
	/// </summary>
	public class DbCustomSearch : ParamDb_Node
	{
		public List<cs_CustomBank> BankList = new List<cs_CustomBank>();

		#region Constructor
		public DbCustomSearch() : this(null)
		{
		}
		public DbCustomSearch(ParamDb_Node parent) : base(parent) {
			this.Sdbn_Level = SDBN_LEVEL.Root;

			// MyId is 1-based, so BankList[i] holds range i + 1; ReadFile depends on this when it
			// indexes BankList[nRange - 1].
			for (int i = 0; i < 10; i++){
				cs_CustomBank range = new cs_CustomBank(this);
				range.MyId.Value = i + 1;
				range.NameTag.FromFile("Custom " + (i + 1).ToString());
				BankList.Add(range);
			}
		}
		#endregion

		#region HPD access function
		public override List<string> GetFileItemTags() {
			List<string> list = new List<string>();

			list.Add("Custom");

			return list;
		}
		/// <summary>
		/// Parameter[1] holds the range number 1..10; other lines are ignored.
		/// </summary>
		public override void ReadFile(string CmdTag, string[] Parameter){
			int nRange;
			// Example: a "Custom" line of three or more fields with "3" in Parameter[1] goes to
			// BankList[2]; "0", "11" or non-numeric text is dropped silently.
			if (CmdTag=="Custom" && Parameter.Length>2 && int.TryParse(Parameter[1], out nRange)
				&& 1 <= nRange && nRange <= BankList.Count){
				BankList[nRange - 1].ReadFile(CmdTag, Parameter);
			}
		}
		public override void WriteFile(StreamWriter hFile){
			foreach(cs_CustomBank range in BankList){
				range.WriteFile(hFile);
			}
		}
		#endregion

		#region Target access function
		public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			foreach (cs_CustomBank range in BankList) {
				// Cancellation is checked before each range, so a cancel leaves the earlier ranges
				// transferred and the later ones untouched.
				if (worker.CancellationPending) {
					e.Cancel = true;
					return;
				}
				range.ReadFromTarget(worker, e, rmt);
			}
		}
		public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			foreach (cs_CustomBank range in BankList) {
				if (worker.CancellationPending) {
					e.Cancel = true;
					return;
				}
				range.WriteToTarget(worker, e, rmt);
			}
		}
		#endregion
	}
}
