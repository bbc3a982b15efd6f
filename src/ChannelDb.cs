/*
 * Holds the channel memory as ten banks of fifty channels, numbered 1 to 500 across the banks, and
 * moves it between HPD file lines and the target. Reading a file sends each line, by its tag and
 * the number in its second field, to the matching bank or channel. Writing a file lets each bank
 * write its own line and then its channels. A target transfer first exchanges all bank lockout
 * flags in one command and then each channel in bank order, with progress reports and a cancel
 * check.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// Channel model
	/// </summary>
	public class ChannelDb : ParamDb_Node
	{
		public List<hpdbSystem> SystemList = new List<hpdbSystem>();
		public CheckBoxListItem BankLockoutArray;

		#region Constructor
		public ChannelDb() : this(null)
		{
		}

		public ChannelDb(ChannelDb Parent) : base(Parent)
		{
			this.Sdbn_Level = SDBN_LEVEL.Root;
			SystemList.Clear();

			// GetChannel relies on these counts (500 channels, 50 per bank), so they have to
			// change together.
			const int BankCount = 10;
			const int ChannelInBank = 50;
			for (int i=0; i<BankCount; i++){
				hpdbConventional conventionalBank = new hpdbConventional(this);
				for (int j=0; j<ChannelInBank; j++){
					// Numbers run on across banks; bank index 2 with channel index 36 gives
					// 2*50+36+1 = 137, shown as "CH137".
					int n = i * ChannelInBank + j + 1;
					hpdbCFrequency fCh = new hpdbCFrequency(conventionalBank);
					fCh.GridRowHeader = "CH" + n.ToString("d3");
					fCh.MyId.Value = n;
					conventionalBank.ChannelList.Add(fCh);
				}
				SystemList.Add(conventionalBank);
			}

			// The array holds the banks' own Lockout objects, not copies, so the combined item
			// reads and writes each bank's flag directly.
			CheckBoxItem[] bankLockout = new CheckBoxItem[BankCount];
			for (int i = 0; i < BankCount; i++){
				bankLockout[i] = SystemList[i].Lockout;
				SystemList[i].Lockout.Title = "Bank " + (i + 1).ToString();
				SystemList[i].NameTag.FromFile("Bank "+ (i + 1).ToString());
				SystemList[i].MyId.Value = i + 1;
			}
			BankLockoutArray = new CheckBoxListItem(this);
			BankLockoutArray.bands = bankLockout;
		}

		#endregion

		#region HPD access function
		/// <summary>
		/// Returns list of command tag
		/// </summary>
		/// <returns></returns>
		public override List<string> GetFileItemTags() {
			List<string> list = new List<string>();

			list.Add("Conventional");
			list.Add("C-Freq");

			return list;
		}
		public override void ReadFile(string CmdTag, string[] Parameter){
			int bankNo;
			// The second field holds the bank or channel number. Lines with fewer than three
			// fields, a number that will not parse or a number out of range are skipped.
			if (CmdTag=="Conventional" && Parameter.Length>2 && int.TryParse(Parameter[1], out bankNo)){
				hpdbConventional bank = GetBank(bankNo);
				if (bank!=null){
					bank.ReadFile(CmdTag, Parameter);
				}
			}
			int chNo;
			if (CmdTag=="C-Freq" && Parameter.Length>2 && int.TryParse(Parameter[1], out chNo)){
				hpdbCFrequency channel = GetChannel(chNo);
				if (channel!=null){
					channel.ReadFile(CmdTag, Parameter);
				}
			}
		}

		/// <summary>
		/// Write down parameter to HPD file.
		/// </summary>
		/// <param name="hFile"></param>
		public override void WriteFile(StreamWriter hFile){
			foreach (hpdbConventional sys in SystemList) {
				sys.WriteFile(hFile);
			}
		}
		#endregion

		#region Target access functions
		/// <summary>
		/// Getting all parameters from target.
		/// </summary>
		/// <param name="worker"></param>
		/// <param name="e"></param>
		/// <param name="rmt"></param>
		public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			// Progress is worked out against the fixed total of 500 channels and reported only
			// when the whole percent changes.
			const int maximumChannel = 500;
			int nLastPercent = 0;
			int n = 0;

			SioCommand = "SCG";
			SioItems = new ItemClass[] { BankLockoutArray };
			// The bank lockout flags are fetched before any channel.
			ReceiveFromTarget(rmt, SioCommand, SioItems);

			foreach (hpdbConventional sys in SystemList) {
				foreach (hpdbCFrequency chf in sys.ChannelList){
					// The flag is checked before each channel, so a cancel leaves the channels
					// already read in place.
					if (worker.CancellationPending){
						e.Cancel = true;
						return;
					}
					chf.ReadFromTarget(worker, e, rmt);
					n++;
					//	Progress
					int nCurrentPercent = n * 1000 / maximumChannel;
					// The value runs ahead of the true share; for n = 250, 250*1000/500 = 500,
					// then (500+50)/10 = 55. It reaches 100 at n = 455 and is held there.
					nCurrentPercent = (nCurrentPercent + nCurrentPercent / 10) / 10;
					if (nCurrentPercent > 100) {
						nCurrentPercent = 100;
					}
					if (nCurrentPercent != nLastPercent) {
						nLastPercent = nCurrentPercent;
						worker.ReportProgress(nLastPercent);
					}
				}
			}
		}

		/// <summary>
		/// Writing all parameters to target.
		/// </summary>
		/// <param name="worker"></param>
		/// <param name="e"></param>
		/// <param name="rmt"></param>
		public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			const int maximumChannel = 500;
			int nLastPercent = 0;
			int n = 0;

			SioCommand = "SCG";
			SioItems = new ItemClass[] { BankLockoutArray };
			// The lockout command goes out through the base class before the loop sends each
			// channel.
			base.WriteToTarget(worker, e, rmt);
			
			foreach (hpdbConventional sys in SystemList) {
				foreach (hpdbCFrequency chf in sys.ChannelList) {
					if (worker.CancellationPending) {
						e.Cancel = true;
						return;
					}
					chf.WriteToTarget(worker, e, rmt);
					n++;
					//	Progress
					int nCurrentPercent = n * 1000 / maximumChannel;
					nCurrentPercent = (nCurrentPercent + nCurrentPercent / 10) / 10;
					if (nCurrentPercent > 100) {
						nCurrentPercent = 100;
					}
					if (nCurrentPercent != nLastPercent) {
						nLastPercent = nCurrentPercent;
						worker.ReportProgress(nLastPercent);
					}
				}
			}
		}
		#endregion

		#region Base function
		/// <summary>
		/// Returns bank by index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private hpdbConventional GetBank(int index){
			// Bank numbers are 1-based; anything outside 1 to the bank count returns null.
			if (1 <= index && index <= SystemList.Count) {
				index--;
				return SystemList[index] as hpdbConventional;
			}
			return null;
		}
		/// <summary>
		/// Returns channel by index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private hpdbCFrequency GetChannel(int index){
			// For 137, index 136 gives bank 136/50 = 2 and entry 136-100 = 36, which is channel 37
			// of the third bank.
			if (1 <= index && index <= 500){
				index--;
				int b = index / 50;
				index -= b * 50;
				return (SystemList[b] as hpdbConventional).ChannelList[index];
			}
			return null;
		}
		#endregion
	}
}
