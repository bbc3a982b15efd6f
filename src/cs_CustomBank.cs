/*
 * One custom search range whose lower and upper limits, delay and direction are items owned by
 * this node. Three arrays choose which items go to the file, the grid and the scanner, and in what
 * order. Writes and reads set SioCommand before the transfer.
 */
using System.ComponentModel;

namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// One custom search range
	/// </summary>
	public class cs_CustomBank : ParamDb_Node
	{
		public FrequencyItem	Lower;
		public FrequencyItem	Upper;
		public DelayItem		Delay;
		public DirectionItem	Direction;

		public cs_CustomBank() : this(null)
		{
		}
		public cs_CustomBank(ParamDb_Node parent) : base(parent)
		{
			Sdbn_Level	= SDBN_LEVEL.System;
			Lower		= new FrequencyItem(this);
			Upper		= new FrequencyItem(this);
			Delay		= new DelayItem(this);
			Direction	= new DirectionItem(this);

			Lower.Title = "Lower Limit";
			Upper.Title = "Upper Limit";
			CommandTag = "Custom";
		}

		/// <summary>
		/// The order here is the field order of the file line; MyId and NameTag go to the file but
		/// not to the grid.
		/// </summary>
		internal override ItemClass[] FileItems { get { return new ItemClass[] {
							MyId, NameTag, Lower, Upper, Delay, Direction}; } }
		internal override ItemClass[] GuiItems  { get { return new ItemClass[] {
							Lower, Upper, Delay, Direction}; } }
		internal override ItemClass[] SioItems  { get { return new ItemClass[] {
							MyId, Lower, Upper, Delay, Direction}; } }

		public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			// Set on each write because a read leaves the id appended to SioCommand.
			SioCommand = "CSP";
			base.WriteToTarget(worker, e, rmt);
		}
		public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
			// A read sends the range id so that the scanner returns that range.
			SioCommand = "CSP," + MyId.ToRmtString();
			ReceiveFromTarget(rmt, SioCommand, SioItems);
		}

		/// <summary>
		/// Every row gets the node's own name, whatever the row number.
		/// </summary>
		public override string RowHeader(int row)
		{
			return NameTag.ToString();
		}
	}
}
