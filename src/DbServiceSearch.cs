/*
 * Holds ten service search banks, each with a fixed service name and a 1-based id, and joins their
 * lockout flags into one checkbox list. File lines tagged "Service" go to a bank by the number in
 * their second field. Target transfers go bank by bank and check for cancel between banks.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
	public class DbServiceSearch : ParamDb_Node
	{
		public List<ss_ServiceBank> BankList = new List<ss_ServiceBank>();

		/// <summary>
		/// The order here sets each bank's id: "WX" is bank 1 and the last entry is bank 10.
		/// </summary>
		string[] ServiceRangeName = new string[] {
			"WX",
			"Police",
			"Fire/Emergency",
			"Marine",
			"Racing",
			"Civil Air",
			"HAM Radio",
			"Railroad",
			"CB Radio",
			"Other (FRS/GMRS/MURS)",
		};
		public CheckBoxListItem	SrchBanksAvoid;
		#region Constructor
		public DbServiceSearch() : this(null)
		{
		}
		public DbServiceSearch(ParamDb_Node parent) : base(parent) {
			this.Sdbn_Level = SDBN_LEVEL.Root;

			// The array holds each bank's own Lockout object, so SrchBanksAvoid edits the banks'
			// flags directly.
			CheckBoxItem[] items = new CheckBoxItem[ServiceRangeName.Length];
			for (int i = 0; i < ServiceRangeName.Length; i++){
				ss_ServiceBank bank = new ss_ServiceBank(this);
				bank.MyId.Value = i + 1;
				bank.NameTag.FromFile(ServiceRangeName[i]);
				BankList.Add(bank);
				items[i] = bank.Lockout;
				bank.Lockout.Title = ServiceRangeName[i];
			}

			this.SrchBanksAvoid = new CheckBoxListItem(this);
			this.SrchBanksAvoid.bands = items;
		}
		#endregion

		#region HPD access function
		/// <summary>
		/// Returns list of command tag
		/// </summary>
		/// <returns></returns>
		public override List<string> GetFileItemTags() {
			List<string> list = new List<string>();

			list.Add("Service");

			return list;
		}
		public override void ReadFile(string CmdTag, string[] Parameter){
			int nSrv;
			if (CmdTag=="Service" && Parameter.Length>2 && int.TryParse(Parameter[1], out nSrv)){
				ss_ServiceBank bank = SearchBank(nSrv);
				if (bank!=null){
					// The fixed service name is saved before the read and put back after it, so a
					// name field in the file never replaces it.
					string nameTag = bank.NameTag.ToFileString();
					bank.ReadFile(CmdTag, Parameter);
					bank.NameTag.FromFile(nameTag);
				}
			}
		}

		/// <summary>
		/// Write down parameter to HPD file.
		/// </summary>
		/// <param name="hFile"></param>
		public override void WriteFile(StreamWriter hFile){
			foreach(ss_ServiceBank sys in BankList){
				sys.WriteFile(hFile);
			}
		}
		#endregion

		#region Base functions
		private ss_ServiceBank SearchBank(int bankno)
		{
			// Numbers outside 1 to the bank count return null, and the line is then ignored.
			if (1 <= bankno && bankno <= BankList.Count){
				return this.BankList[bankno - 1];
			}
			return null;
		}
		#endregion

		#region Target access function
		public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			foreach (ss_ServiceBank bank in BankList) {
				// A cancel between banks leaves the banks already handled as they are.
				if (worker.CancellationPending) {
					e.Cancel = true;
					return;
				}
				bank.ReadFromTarget(worker, e, rmt);
			}
		}
		public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			foreach (ss_ServiceBank bank in BankList) {
				if (worker.CancellationPending) {
					e.Cancel = true;
					return;
				}
				bank.WriteToTarget(worker, e, rmt);
			}
		}
		#endregion
	}
}
