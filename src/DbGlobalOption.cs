/*
 * Holds general options such as key lock, volume, squelch, dimmer, priority scan and band plan. In
 * the HPD file they take two lines, "Misc" and "Priority". On the target they are spread over six
 * commands. Each step sets the command and its field list and then calls the base class, so the
 * arrays give the field positions, and reading and writing must list the same fields in the same
 * places.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// Global option Model
	/// </summary>
	public class DbGlobalOption : ParamDb_Node
	{
		#region Field
		public KeyLockItem KeyLock;
		public VolumeItem Volume;
		public SquelchItem Squelch;
		public BacklightDimmerItem Dimmer;
		public PriorityScanItem PriorityScan;
		public BandPlanModeItem BandPlan;
		#endregion
		#region Constructor
		public DbGlobalOption(ParamDb_Node parent) : base(parent)
		{
			Sdbn_Level = SDBN_LEVEL.Root;
			KeyLock	= new KeyLockItem(this);
			PriorityScan = new PriorityScanItem(this);
			Volume = new VolumeItem(this);
			Squelch = new SquelchItem(this);
			Dimmer = new BacklightDimmerItem(this);
			BandPlan = new BandPlanModeItem(this);
		}
		#endregion
		#region HPD access function

        public override void ReadFile(string CmdTag, string[] Parameter)
		{
			FileItems = null;
			switch (CmdTag){
				// Reserved fields keep the positions: key lock is field 2, volume 5, squelch 6,
				// band plan 7 and dimmer 8 (counting from 0).
				case "Misc":
					FileItems = new ItemClass[]{
						Reserve, Reserve, KeyLock, Reserve, Reserve, Volume, Squelch,BandPlan, Dimmer};
					break;
				case "Priority":
					FileItems = new ItemClass[] { PriorityScan };
					break;
			}
			if (FileItems != null){
				// CommandTag is set only for a known tag, so an unknown line leaves it unchanged.
				CommandTag = CmdTag;
				base.ReadFile(CmdTag, Parameter);
			}
		}
		public override void WriteFile(StreamWriter hFile)
		{
			CommandTag = "Misc";
			FileItems = new ItemClass[]{
				Reserve, Reserve, KeyLock, Reserve, Reserve, Volume, Squelch, BandPlan, Dimmer};
			base.WriteFile(hFile);

			CommandTag = "Priority";
			FileItems = new ItemClass[] {PriorityScan};
			base.WriteFile(hFile);
		}
		public override List<string> GetFileItemTags() {
			List<string> list = new List<string>();

			list.Add("Misc");
			list.Add("Priority");

			return list;
		}
		#endregion

		#region Target access function
		public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
		{
			// Six commands go out in a fixed order, each with its own field list. There is no
			// cancel check between them.
			SioCommand = "BPL";
			SioItems = new ItemClass[]{
				BandPlan
			};
			base.WriteToTarget(worker, e, rmt);

			// One reserved field comes before key lock; the dimmer below follows two reserved
			// fields.
			SioCommand = "KBP";
			SioItems = new ItemClass[]{
				Reserve, KeyLock
			};
			base.WriteToTarget(worker, e, rmt);

			SioCommand = "VOL";
			SioItems = new ItemClass[]{
				Volume
			};
			base.WriteToTarget(worker, e, rmt);

			SioCommand = "SQL";
			SioItems = new ItemClass[]{
				Squelch
			};
			base.WriteToTarget(worker, e, rmt);

			SioCommand = "BLT";
			SioItems = new ItemClass[]{
				Reserve, Reserve, Dimmer
			};
			base.WriteToTarget(worker, e, rmt);

			SioCommand = "PRI";
			SioItems = new ItemClass[]{
				PriorityScan
			};
			base.WriteToTarget(worker, e, rmt);
		}
		public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
		{
			// Commands are read back in the same order and with the same layouts as WriteToTarget
			// uses.
			SioCommand = "BPL";
			SioItems = new ItemClass[]{
				BandPlan
			};
			ReceiveFromTarget(rmt, SioCommand, SioItems);

			SioCommand = "KBP";
			SioItems = new ItemClass[]{
				Reserve, KeyLock
			};
			ReceiveFromTarget(rmt, SioCommand, SioItems);

			SioCommand = "VOL";
			SioItems = new ItemClass[]{
				Volume
			};
			ReceiveFromTarget(rmt, SioCommand, SioItems);

			SioCommand = "SQL";
			SioItems = new ItemClass[]{
				Squelch
			};
			ReceiveFromTarget(rmt, SioCommand, SioItems);

			SioCommand = "BLT";
			SioItems = new ItemClass[]{
				Reserve, Reserve, Dimmer
			};
			ReceiveFromTarget(rmt, SioCommand, SioItems);

			SioCommand = "PRI";
			SioItems = new ItemClass[]{
				PriorityScan
			};
			ReceiveFromTarget(rmt, SioCommand, SioItems);
		}
		#endregion

	}
}
