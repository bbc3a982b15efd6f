/*
 * One service search bank with delay and direction settings. It gives fixed field lists for the
 * file, the grid and the target, and reading from the target puts the bank id into the command.
 * Lockout is in none of these lists.
 */
using System.ComponentModel;

namespace Calvelin.Scaner.SS
{
    public class ss_ServiceBank : ParamDb_Node
    {
        public  DelayItem           Delay;
        public  DirectionItem       Direction;

        public ss_ServiceBank() : this(null)
        {
        }
        public ss_ServiceBank(ParamDb_Node parent) : base(parent)
        {
            Sdbn_Level = SDBN_LEVEL.System;
            Lockout		= new BankStatusItem(this);
            Delay		= new DelayItem(this);
            Direction	= new DirectionItem(this);

            CommandTag = "Service";
            // Starts unlocked whatever the BankStatusItem constructor sets.
            Lockout.Value = false;
        }

        internal override ItemClass[] FileItems { get { return new ItemClass[] { 
                            MyId, NameTag, Reserve, Delay, Direction}; } }
        internal override ItemClass[] GuiItems  { get { return new ItemClass[] { 
                            Delay, Direction}; } }
        /// <summary>
        /// Neither the name nor a reserved field goes to the target, only the id, delay and
        /// direction.
        /// </summary>
        internal override ItemClass[] SioItems  { get { return new ItemClass[] { 
                            MyId, Delay, Direction}; } }

        public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
            SioCommand = "SSP";
            base.WriteToTarget(worker, e, rmt);
        }
        public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt) {
            // MyId must already hold the bank number (1 to 10 from DbServiceSearch) so the command
            // asks for this bank.
            SioCommand = "SSP," + MyId.ToRmtString();
            ReceiveFromTarget(rmt, SioCommand, SioItems);
        }

		public override string RowHeader(int row)
		{
			return NameTag.ToString();
		}
		public override int RowHeadersWidth
		{
			get
			{
				return 220;
			}
		}
	}
}
