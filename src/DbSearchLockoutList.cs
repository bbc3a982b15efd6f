/*
 * Keeps the list of locked-out search frequencies. It loads the list from "AvoidFreqs" HPD lines
 * or by polling the target one entry at a time, and it writes the list back in lines of sixteen or
 * as one command per frequency. A loaded or received frequency is added only if it passes
 * FrequencyLib validation. The list is sorted after a target read and on request.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Calvelin.Scaner.SS
{
	public class DbSearchLockoutList : ParamDb_Node
	{
		public List<FrequencyItem> FrequenciesList;

		public DbSearchLockoutList() : this(null)
		{
		}
		public DbSearchLockoutList(ParamDb_Node parent) : base(parent)
		{
			Sdbn_Level = SDBN_LEVEL.Root;
			FrequenciesList = new List<FrequencyItem>();
			CommandTag = "AvoidFreqs";
		}

		public override List<string> GetFileItemTags() {
			List<string> list = new List<string>();

			list.Add(CommandTag);

			return list;
		}

		public override void ReadFile(string CmdTag, string[] Parameter) {
			if (CmdTag == CommandTag){
				// Fields from index 2 on are frequencies. Any that fail validation are dropped
				// without notice, and valid ones add to what is already in the list.
				for (int i = 2; i < Parameter.Length; i++) {
					FrequencyItem fq = new FrequencyItem(this);
					fq.FromFile(Parameter[i]);

					if (FrequencyLib.IsValidated(fq.Value, false)) {
						FrequenciesList.Add(fq);
					}
				}
			}
		}

		/// <summary>
		/// Write down parameter to HPD file.
		/// </summary>
		/// <param name="hFile"></param>
		public override void WriteFile(StreamWriter hFile) {
			List<ItemClass> items = new List<ItemClass>();
			// Each line holds one reserved field and sixteen slots. For 20 frequencies, (20+15)/16
			// = 2 lines, and the second holds 4 frequencies and 12 reserved fields. An empty list
			// writes no line.
			int blocks = (this.FrequenciesList.Count + 15) / 16;
			for (int j = 0; j < blocks; j++) {
				items.Clear();
				items.Add(Reserve);
				for (int i = 0; i < 16; i++) {
					if (FrequenciesList.Count > j*16+i) {
						items.Add(FrequenciesList[j*16+i]);
					} else {
						items.Add(Reserve);
					}
				}
				FileItems = items.ToArray();
				base.WriteFile(hFile);
			}
		}

		public void Remove(uint freq)
		{
			// The loop runs backwards so that RemoveAt does not skip the entry after one it
			// removes. All duplicates of the value are removed.
			for (int i = FrequenciesList.Count - 1; i >= 0; i--){
				if (FrequenciesList[i].Value == freq){
					FrequenciesList.RemoveAt(i);
				}
			}
		}

		public void Sort()
		{
			FrequenciesList.Sort(new GllComparer());
		}

		class GllComparer : IComparer<FrequencyItem>
		{
			public int Compare(FrequencyItem x, FrequencyItem y)
			{
				// Null entries sort before any real item.
				if (x == null && y == null) return 0;
				if (x == null) return -1;
				if (y == null) return 1;
				return x.Compare(y);
			}
		}

		public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
		{
			int nTotal = this.FrequenciesList.Count;
			int nLastPercent = 0;
			int n = 0;
			this.SioCommand = "LOF";
			foreach(FrequencyItem fq in FrequenciesList){
				SioItems = new ItemClass[]{
					fq
				};
				base.WriteToTarget(worker, e, rmt);
				//	Progress
				n++;
				// Rounded to the nearest percent; for n = 1 of 3, (333+5)/10 = 33. An empty list
				// never enters the loop, so nTotal is never zero here.
				int nCurrentPercent = (n * 1000 / nTotal + 5) / 10;
				if (nCurrentPercent != nLastPercent){
					nLastPercent = nCurrentPercent;
					worker.ReportProgress(nLastPercent);
				}
			}
		}

		public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
		{
			FrequenciesList.Clear();
			// The target is polled until it returns a frequency that fails validation, which ends
			// the list.
			while(true){
				FrequencyItem fq = new FrequencyItem(this);
				SioCommand = "GLF";
				SioItems = new ItemClass[]{fq};
				this.ReceiveFromTarget(rmt, SioCommand, SioItems);
				if (!FrequencyLib.IsValidated(fq.Value, false)){
					break;
				}
				this.FrequenciesList.Add(fq);
			}
			Sort();
		}
	}
}
