/*
 * One conventional channel. It returns freshly built field lists for the HPD file, the grid and
 * the target command, each in its own order. Reading from the target puts the channel id into the
 * command so that only this channel comes back.
 */
using System.ComponentModel;

namespace Calvelin.Scaner.SS
{
	public class hpdbCFrequency : ParamDb_Node
	{
		public FrequencyItem	Frequency;
		public DelayItem		Delay;
		public PriorityChannelItem	PriChannel;

		#region Constructor
		public hpdbCFrequency() : this(null)
		{
		}
		public hpdbCFrequency(hpdbConventional parent) : base(parent) {
			this.Frequency	= new FrequencyItem(this, true);
			this.Delay		= new DelayItem(this);
			this.PriChannel	= new PriorityChannelItem(this);

			this.Title      = "Channel";
			this.CommandTag = "C-Freq";
			this.SioCommand = "CIN";
			this.NameTag.Title = "Name";
			this.Frequency.DuplicationLevel = DuplicateAlert.Warning;
		}
		#endregion
		#region HPD access function

		/// <summary>
		/// A new array on each call, with the id first. Lockout comes before Delay here, while the
		/// target layout has Delay first.
		/// </summary>
		internal override ItemClass[] FileItems {
			get {
				return new ItemClass[]{
					this.MyId, this.Reserve, Frequency, this.Reserve, this.Reserve,
					Lockout, Delay, PriChannel};
			}
		}
		#endregion
		#region Window property
		internal override ItemClass[] GuiItems {
			get {
				return new ItemClass[]{
					Frequency, Lockout, Delay, PriChannel};
			}
		}
		#endregion
		
		#region Target access function
		internal override ItemClass[] SioItems {
			get {
				// Same positions as the file layout except that Delay and Lockout change places.
				return new ItemClass[]{
					MyId, this.Reserve, Frequency, this.Reserve, this.Reserve,
					Delay, Lockout, PriChannel};
			}
		}
		public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			this.SioCommand = "CIN";
			base.WriteToTarget(worker, e, rmt);
		}
		public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			// The id goes into the read command, so MyId must be set before this is called.
			this.SioCommand = "CIN," + MyId.ToRmtString();
			ReceiveFromTarget(rmt, SioCommand, SioItems);
		}
		#endregion

		public string GridRowHeader { get; set; }
		public override string RowHeader(int row)
		{
			return this.GridRowHeader;
		}
	}
}
